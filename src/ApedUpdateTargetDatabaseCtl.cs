/*
 * A Windows Forms control that collects connection details for a SQL Server database and, when
 * focus leaves it, validates them and copies them into the supplied IApedDatabase. Each
 * TextChanged handler copies trimmed text into a private string field. ValidateInput1,
 * ValidateLinkAndServer and the Leave handler read those fields, not the boxes. The shared flag
 * ApedGlobal.bCheck gates that Leave step: the database-aware constructor sets it true, and moving
 * the mouse over the type combo, login box or password box sets it false. ResizeControls records
 * child controls by Name so that ResizeAllControls can later rescale them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpdateTargetDatabaseCtl.
	/// </summary>
	public class ApedUpdateTargetDatabaseCtl : System.Windows.Forms.UserControl, IApedDatabases
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxUserName;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelLoginName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelServerName;
		private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelDatabaseType;
        private System.Windows.Forms.ComboBox comboBoxDatabaseType;
        private System.Windows.Forms.TextBox textBoxServerName;
        private System.ComponentModel.Container components;
		private System.Collections.SortedList myApedDatabases;
		/// <summary>
		/// Record that the Leave handler writes validated values into; stays null when the
		/// constructor gets null or the parameterless constructor is used.
		/// </summary>
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Existing database taken from myApedDatabase; when present, the constructor pre-fills and
		/// locks the name and server fields.
		/// </summary>
		private IDatabase myDatabase;
		private bool mybServers;

		#region ApedFramework Implimentation
		/// <summary>
		/// Copied from GlobalControl.serverName in both constructors.
		/// </summary>
		private string LOCAL_SERVER = "";
		/// <summary>
		/// These strings mirror the text boxes after trimming; an empty string means "not entered",
		/// which is what ValidateInput1 tests for.
		/// </summary>
		private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword= "";
		private string serverName = "";
		/// <summary>
		/// Only the SQL Server value is ever added to the combo; the Oracle value is caught by
		/// comboBoxDatabaseType_SelectedIndexChanged.
		/// </summary>
		const string DBTYPE_ORACLE = "Oracle";
		const string DBTYPE_SQLSERVER = "SQL Server";
		private Rectangle m_initBounds;
		private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.RadioButton authRadio1;
		private System.Windows.Forms.Label label1;
		private Rectangle m_prevBounds;
		private System.Windows.Forms.Label labelSQLInstance;
		/// <summary>
		/// Keyed by control Name; SortedList.Add throws on a duplicate key, so the child controls
		/// must be recorded only once per instance.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

		/// <summary>
		/// Wraps each direct child and each child of those children in a ChildControl and stores it
		/// under its Name; controls nested three or more levels deep are not recorded.
		/// </summary>
		private void ResizeControls()
		{
			this.m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			
			if ( Controls != null && Controls.Count > 0 )
			{				
				foreach (Control c in Controls)
				{										
					IChildControl child = new ChildControl(this, c);
					m_Controls.Add(c.Name, child);
					if((c != null) && (c.Controls.Count > 0))
					{
						foreach(Control d in c.Controls)
						{
							IChildControl child1 = new ChildControl(this, d);
							m_Controls.Add(d.Name, child1);
						}

					}
				
				}
				
			}
		}

		/// <summary>
		/// Each recorded control gets x and w from its X and W multiplied by width, and y and h
		/// from its Y and H multiplied by height, with the cast truncating; for example, X = 0.25
		/// and width = 800 give x = 200.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if ( m_Controls != null && m_Controls.Count > 0 )
			{				
				foreach (IChildControl cc in m_Controls.Values)
				{		
					Control c = cc.Child;
					int x  = (int)(cc.X * width);
					int y  = (int)(cc.Y * height);
					int w = (int)(cc.W *  width);
					int h = (int)(cc.H *  height);					
					c.SetBounds(x, y, w, h);
				}				
			}
			Refresh();
		}

		#endregion


		/// <summary>
		/// InitializeComponent must run first so the controls exist before the fields are filled in
		/// below.
		/// </summary>
		public ApedUpdateTargetDatabaseCtl(IApedDatabase apedDatabase)
		{						
			InitializeComponent();

			LOCAL_SERVER = GlobalControl.serverName;

			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
				if (myApedDatabase.Database != null)
				{
					myDatabase = myApedDatabase.Database;
				}
			}

			this.comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);

			// Setting the combo and text boxes here fires their change handlers, which store the
			// same values again into databaseType, databaseName and serverName.
			if(myDatabase != null)
			{
				databaseType = DBTYPE_SQLSERVER;
                comboBoxDatabaseType.Text = databaseType;

				databaseName = myDatabase.Alias.ToUpperInvariant();
                this.textBoxName.Text = databaseName;
                this.textBoxName.Enabled = false;

                this.serverName = myDatabase.DataSource.ToUpperInvariant();
                this.textBoxServerName.Text = this.serverName;
                this.textBoxServerName.Enabled = false;

                // flag starts at 1 and is passed by reference; its value afterwards is not read
                // here.
                int flag = 1;
                var sqlInsName = ApedApplication.GetSQLInstanceNameFromDataSource(this.serverName, ref flag);
                labelSQLInstance.Visible = true;
                labelSQLInstance.Text = sqlInsName;

                // A stored login means SQL authentication, with the login locked but the password
                // still editable. With no stored login, Windows is chosen, and its CheckedChanged
                // handler disables and clears both credential boxes.
                if (!String.IsNullOrEmpty(myDatabase.UserName))
				{
					this.UserName = myDatabase.UserName;
					this.textBoxUserName.Text = this.UserName;
					this.textBoxUserName.Enabled = false;
                    this.authRadio1.Checked = true;                    
                }
                else
				{                    
                    this.textBoxUserName.Text = "";
                    this.textBoxUserName.Enabled = false;
                    this.textBoxPassword.Text = "";
                    this.textBoxPassword.Enabled = false;
                    this.authRadio2.Checked = true;
                }
                this.groupBoxConnection.Text = "Identification and Connection for the properties database";
			}
            // Focus has no effect while the control is not yet shown; the Load and VisibleChanged
            // handlers focus the password box again later.
            this.textBoxPassword.Focus();

			// Turns on validation in the Leave handler until a MouseEnter handler turns it off.
			ApedGlobal.bCheck = true;
            
            // Called after the fields are set, and only once, because a second pass would add
            // duplicate keys to m_Controls.
            this.ResizeControls();
            // Without a local database server, SQL cannot be chosen and the Windows option is
            // hidden; whichever radio was checked above stays checked.
            if (!GlobalControl.localDBServer)
            {
                authRadio1.Enabled = false;
                authRadio2.Visible = false;
            }
		}

        /// <summary>
        /// Records the child controls the same way ResizeControls does, but does not set
        /// ApedGlobal.bCheck and adds no database type to the combo.
        /// </summary>
        public ApedUpdateTargetDatabaseCtl()
		{
			InitializeComponent();

			LOCAL_SERVER = GlobalControl.serverName;

            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if ( Controls != null && Controls.Count > 0 )
            {				
                foreach (Control c in Controls)
                {										
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                    if((c != null) && (c.Controls.Count > 0))
                    {
                        foreach(Control d in c.Controls)
                        {
                            IChildControl child1 = new ChildControl(this, d);
                            m_Controls.Add(d.Name, child1);
                        }

                    }
				
                }
				
            }

            // By default, use the SQL authentication preference
            if (ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                this.authRadio1.Checked = true;
            }
            else
            {
                // Checking this radio fires radioButton2_CheckedChanged, which disables and
                // empties the credential boxes.
                this.authRadio2.Checked = true;
            }

            if (!GlobalControl.localDBServer)
            {
                authRadio1.Enabled = false;
                authRadio2.Visible = false;
            }

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBoxConnection = new System.Windows.Forms.GroupBox();
            this.authRadio2 = new System.Windows.Forms.RadioButton();
            this.authRadio1 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
            this.labelDatabaseType = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelServerName = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelLoginName = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelSQLInstance = new System.Windows.Forms.Label();
            this.groupBoxTitle.SuspendLayout();
            this.groupBoxConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(16, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(505, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Verify the identification and connection for the properties database:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.labelSQLInstance);
            this.groupBoxConnection.Controls.Add(this.authRadio2);
            this.groupBoxConnection.Controls.Add(this.authRadio1);
            this.groupBoxConnection.Controls.Add(this.label1);
            this.groupBoxConnection.Controls.Add(this.textBoxServerName);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabaseType);
            this.groupBoxConnection.Controls.Add(this.labelDatabaseType);
            this.groupBoxConnection.Controls.Add(this.textBoxName);
            this.groupBoxConnection.Controls.Add(this.labelName);
            this.groupBoxConnection.Controls.Add(this.labelServerName);
            this.groupBoxConnection.Controls.Add(this.labelPassword);
            this.groupBoxConnection.Controls.Add(this.labelLoginName);
            this.groupBoxConnection.Controls.Add(this.textBoxPassword);
            this.groupBoxConnection.Controls.Add(this.textBoxUserName);
            this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(505, 263);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the new database";
            // 
            // authRadio2
            // 
            this.authRadio2.AutoSize = true;
            this.authRadio2.Location = new System.Drawing.Point(256, 112);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(69, 17);
            this.authRadio2.TabIndex = 13;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(164, 112);
            this.authRadio1.Name = "authRadio1";
            this.authRadio1.Size = new System.Drawing.Size(46, 17);
            this.authRadio1.TabIndex = 12;
            this.authRadio1.TabStop = true;
            this.authRadio1.Text = "SQL";
            this.authRadio1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Authentication Mode:";
            // 
            // textBoxServerName
            // 
            this.textBoxServerName.Location = new System.Drawing.Point(164, 64);
            this.textBoxServerName.Name = "textBoxServerName";
            this.textBoxServerName.Size = new System.Drawing.Size(321, 20);
            this.textBoxServerName.TabIndex = 10;
            this.textBoxServerName.TextChanged += new System.EventHandler(this.textBoxServerName_TextChanged);
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(411, 22);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(72, 21);
            this.comboBoxDatabaseType.TabIndex = 3;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // labelDatabaseType
            // 
            this.labelDatabaseType.Location = new System.Drawing.Point(24, 22);
            this.labelDatabaseType.Name = "labelDatabaseType";
            this.labelDatabaseType.Size = new System.Drawing.Size(119, 16);
            this.labelDatabaseType.TabIndex = 5;
            this.labelDatabaseType.Text = "Database Type:";
            this.labelDatabaseType.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(164, 224);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(321, 20);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 224);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(119, 16);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Database Name:";
            // 
            // labelServerName
            // 
            this.labelServerName.Location = new System.Drawing.Point(24, 64);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(119, 16);
            this.labelServerName.TabIndex = 7;
            this.labelServerName.Text = "Local Server:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 190);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(119, 16);
            this.labelPassword.TabIndex = 8;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(24, 154);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(119, 16);
            this.labelLoginName.TabIndex = 9;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(164, 186);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(321, 20);
            this.textBoxPassword.TabIndex = 0;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(164, 150);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(321, 20);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(164, 45);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(109, 13);
            this.labelSQLInstance.TabIndex = 14;
            this.labelSQLInstance.Text = "SQL Server Instance:";
            // 
            // ApedUpdateTargetDatabaseCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedUpdateTargetDatabaseCtl";
            this.Size = new System.Drawing.Size(536, 330);
            this.Load += new System.EventHandler(this.ApedUpdateTargetDatabaseCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedUpdateTargetDatabaseCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedUpdateTargetDatabaseCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void ApedUpdateTargetDatabaseCtl_Load(object sender, System.EventArgs e)
		{
            this.textBoxPassword.Focus();
		}

		/// <summary>
		/// Runs in order: the bCheck gate, field checks, then a live login test. Each failure shows
		/// a message and returns, so myApedDatabase is updated only when every step passes.
		/// </summary>
		private void ApedUpdateTargetDatabaseCtl_Leave(object sender, System.EventArgs e)
		{
			if(!ApedGlobal.bCheck)
				return;
			if(!this.ValidateInput1())
				return;
			if(!this.ValidateLinkAndServer())
				return;

			if (myApedDatabase != null)
			{
				myApedDatabase.Name = databaseName;
				myApedDatabase.UserName = userName;
				myApedDatabase.Password = userPassword;
                myApedDatabase.ServerName = serverName;
				myApedDatabase.ServerType = databaseType;
			}
		}

		/// <summary>
		/// Repeats the Load focus step each time the control becomes visible again.
		/// </summary>
		private void ApedUpdateTargetDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{				
				ApedUpdateTargetDatabaseCtl_Load(sender, e);
			}
		}
		
		#region comboBoxDatabaseType
		/// <summary>
		/// Clearing the flag makes the next Leave skip all validation and write-back; nothing in
		/// this control sets it back to true except the database-aware constructor.
		/// </summary>
		private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{
		}
			
		/// <summary>
		/// The type comes from the selected item; choosing Oracle shows a warning, blanks the combo
		/// text and returns focus to it.
		/// </summary>
		private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxDatabaseType.SelectedItem != null)
			{
				databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
				if (databaseType == DBTYPE_ORACLE)
				{
					MessageBox.Show("It is not supported for Oracle databases",
						"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxDatabaseType.Text = "";
					comboBoxDatabaseType.Focus();
					return;
				}
			}
		}

		private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
		{    
		}
		#endregion

		#region textBoxUserName
		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Whitespace-only input leaves userName empty, which ValidateInput1 treats as missing.
		/// </summary>
		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxUserName.Text.Trim() != "")
			{
				userName = textBoxUserName.Text.Trim();
			}
			else
			{
				userName = "";
			}
		}

		private void textBoxUserName_Leave(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region textBoxPassword
		private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Trimming means a password with leading or trailing spaces is stored without them.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxPassword.Text.Trim() != "")
			{
				userPassword = textBoxPassword.Text.Trim();
			}
			else
			{
				userPassword = "";
			}
		}

		private void textBoxPassword_Leave(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region textBoxName
		private void textBoxName_Enter(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Stored in upper case, so "sales " becomes "SALES".
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			if (textBoxName.Text.Trim() != "")
			{
				databaseName = textBoxName.Text.Trim().ToUpperInvariant();
			}
			else
			{
				databaseName = "";
			}
		}

		private void textBoxName_Leave(object sender, System.EventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Stored trimmed and upper case; whitespace-only input gives an empty string, which fails
		/// the server check in ValidateInput1.
		/// </summary>
		private void textBoxServerName_TextChanged(object sender, System.EventArgs e)
		{
			serverName = textBoxServerName.Text.Trim().ToUpperInvariant();
		}
		#endregion


		#region Private Function
		/// <summary>
		/// Checks type, server, login, password and name in that order; only the first failure is
		/// reported, with focus moved to the matching control. Login and password are required only
		/// when SQL authentication is checked.
		/// </summary>
		private bool ValidateInput1()
		{
			if (this.databaseType == "")
			{
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.comboBoxDatabaseType.Focus();
				return false;
			}

            if (this.serverName == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.textBoxServerName.Focus();
                return false;
            }

			if (this.authRadio1.Checked && this.userName == "")
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxUserName.Focus();
				return false;
			}
            if (this.authRadio1.Checked && this.userPassword == "")
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxPassword.Focus();
				return false;
			}
			if (this.databaseName == "")
			{
				MessageBox.Show("A database name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxName.Focus();
				return false;
            }

			return true;
		}

		/// <summary>
		/// Same checks as ValidateInput1, but it reads the controls directly rather than the
		/// mirrored fields and does not check the database name.
		/// </summary>
		private bool ValidateInput2()
		{
		    if (this.comboBoxDatabaseType.Text.Trim() == "")
			{
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.comboBoxDatabaseType.Focus();
				return false;
			}
			if (this.textBoxServerName.Text.Trim() == "")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxServerName.Focus();
				return false;
			}
			if (this.authRadio1.Checked && this.textBoxUserName.Text.Trim() == "")
			{
				MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxUserName.Focus();
				return false;
			}
			if (this.authRadio1.Checked && this.textBoxPassword.Text.Trim() == "")
			{
				MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxPassword.Focus();
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Tries a real connection with the current fields; any failure is reported as a password
		/// problem and focus goes to the password box.
		/// </summary>
		private bool ValidateLinkAndServer()
		{
            if (!this.ValidateUser(this.databaseType, this.serverName, userName, userPassword))
			{
				string msg = "Linking to the server failed. Check your input for Password.";
				MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBoxPassword.Focus();
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Each key is upper-cased but the argument is not, so the caller must pass upper case: key
		/// "Db1" matches "DB1" but not "db1".
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			string dbName;
			for (int i = 0; i < myApedDatabases.Count; i++)
			{
				dbName = myApedDatabases.GetKey(i).ToString();
				if (dbName.ToUpperInvariant() == databaseName)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Accessor

        /// <summary>
        /// These setters change only the backing fields; the text boxes are not updated, and a
        /// later edit in a box overwrites the value.
        /// </summary>
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }

        public string DatabaseAlias
        {
            get { return databaseAlias; }
            set { databaseAlias = value; }
        }

		public string DatabaseType
		{
			get { return databaseType; }
			set { databaseType = value; }
		}
		
		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public string UserPassword
		{
			get { return userPassword; }
			set { userPassword = value; }
		}

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}
		#endregion
		
		#region IApedDatabases
		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
		}

		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// Returns true only when the type is SQL Server (ignoring case), the login succeeds, and
		/// no database on the server has the same name ignoring case. For example, "sales" against
		/// an existing "Sales" compares "SALES" with "SALES" and returns false. Any other type
		/// returns false.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
				databaseName = databaseName.ToUpperInvariant();
				SQLDMO.SQLServer sqlServer = null;
                // The ref argument receives the connected server object whose Databases are
                // enumerated below.
                bool success = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
				if (!success) return false;

				IEnumerator enumDatabase = sqlServer.Databases.GetEnumerator();
				while (enumDatabase.MoveNext())
				{
					SQLDMO.Database db = (SQLDMO.Database)enumDatabase.Current;
					string sDBName = db.Name.ToUpperInvariant();
					if (sDBName.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}

		/// <summary>
		/// Asks SQL-DMO for the available servers and compares each name with serverName ignoring
		/// case; the loop indexes from 1 through Count. Any exception, no match, or a type other
		/// than SQL Server gives false.
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
				SQLDMO.NameList serverList = null;
				try
				{
					SQLDMO.ApplicationClass appClass = new SQLDMO.ApplicationClass();
					serverList = appClass.ListAvailableSQLServers();
					for (int i = 1; i <= serverList.Count; i++)
					{
						string server = serverList.Item(i);
						if (server != null)
						{
							if (server.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
							{
								return true;
							}
						}
					}
				}
				catch (Exception)
				{
					return false;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The type test ignores case; only SQL Server is tried, and the result is whatever the
		/// login attempt reports.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
                bool success = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
				return success;
			}
			return false;
		}

		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// On success database holds the new SqlServerDatabase; otherwise it stays null and the
		/// error is shown in a message box, not rethrown. This type comparison is case-sensitive,
		/// unlike the validators, so "sql server" takes the else branch.
		/// </summary>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName,
			string userPassword, string creator_Pwd, out IDatabase database)
		{
			database = null;
			try
			{
				if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
				{
					SqlServerDatabase sqlDb = new SqlServerDatabase();
					string dataPath = "";
					string logPath = "";
					string user1Password = creator_Pwd;
					// databaseName is passed both as the first and the fifth argument, with empty
					// data and log paths and creator_Pwd last.
					sqlDb.CreateNew(databaseName, serverName, userName, userPassword, databaseName, dataPath, logPath, user1Password);
					database = sqlDb;
					return;
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases",
						"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (GatewayException gEx)
			{
				MessageBox.Show(gEx.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show("An error occurred creating the database: " + ex.Message,
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, 
			string userName, string userPassword, out IDatabase database)
		{
			database = null;
		}

		public void DeleteDatabase(IDatabase database)
		{
		}

		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName,
			string userName, string userPassword, string backupToFileName)
		{
			return false;
		}

		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName,
			string userName, string userPassword, string restoreFromFileName)
		{
			return false;
		}

		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName,
			string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName,
			string destUserName, string destUserPassword)
		{
			return false;
        }
        #endregion

        /// <summary>
        /// Wired only to authRadio2, but it also fires when that radio is unchecked because SQL was
        /// chosen. Clearing the boxes fires their TextChanged handlers, which empty userName and
        /// userPassword. Switching back re-enables both boxes, including a login box the
        /// constructor had locked, but does not restore the earlier text.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.authRadio2.Checked)
            {
                labelLoginName.Enabled = false;
                labelPassword.Enabled = false;
                textBoxUserName.Enabled = false;
                textBoxPassword.Enabled = false;
                textBoxUserName.Text = "";
                textBoxPassword.Text = "";
            }
            else
            {
                labelLoginName.Enabled = true;
                labelPassword.Enabled = true;
                textBoxUserName.Enabled = true;
                textBoxPassword.Enabled = true;
            }

        }
    }
}
