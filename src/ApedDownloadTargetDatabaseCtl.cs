/*
 * A WinForms user control that collects the identity and connection details for a new SQL Server
 * database on the local server: server, authentication mode, login, password and database name.
 * TextChanged handlers copy each field's trimmed text into a private field. When focus leaves the
 * control and the shared ApedGlobal.bCheck flag is still true, it checks the fields, confirms the
 * server is local, links to it and makes sure the name is unused. Only then does it write the
 * values into the IApedDatabase given to the constructor. Entering the server box, or moving the
 * mouse over the type, login or password fields, clears bCheck and so skips that check. The
 * control also implements IApedDatabases, though several of those members only return null or
 * false.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SQLDMO;

namespace BelneLia.APED.Controls
{
    /// <summary>
	/// Summary description for ApedDownloadTargetDatabaseCtl.
	/// </summary>
	public class ApedDownloadTargetDatabaseCtl : UserControl, IApedDatabases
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
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The combo box is filled only with DBTYPE_SQLSERVER, in the two-argument constructor.
		/// DBTYPE_ORACLE is used only to reject a selection.
		/// </summary>
		private const string DBTYPE_ORACLE      = "Oracle";
		private const string DBTYPE_SQLSERVER   = "SQL Server";
        /// <summary>
        /// Set from GlobalControl.serverName in each constructor. When it is non-empty it is shown
        /// in the server box, and that box is locked.
        /// </summary>
        private string LOCAL_SERVER = "";

        /// <summary>
        /// These hold trimmed copies of the text boxes and are kept in step by the TextChanged
        /// handlers. An empty string means "not given", which is what ValidateInput1 tests for.
        /// </summary>
        private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword = "";
		private string serverName = "";

		private System.Collections.SortedList myApedDatabases = null;
		/// <summary>
		/// Set only by the two-argument constructor, and only when its argument is non-null. The
		/// Leave handler writes the checked values into this object.
		/// </summary>
		private IApedDatabase myApedDatabase = null;

		private bool mybServers=false;

        #region autoResize
        /// <summary>
        /// Keyed by control Name, with one IChildControl for each top-level control and each of its
        /// direct children. SortedList.Add throws on a duplicate key, so every recorded control
        /// needs a unique Name.
        /// </summary>
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
		/// <summary>
		/// Captured once in the constructor, after InitializeComponent has sized the control to 536
		/// by 341.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

        /// <summary>
        /// Multiplies each stored X, Y, W and H by the new width or height and truncates the result
        /// to int, so the stored values act as fractions of the control's size. For example, X of
        /// 0.25 at width 536 gives 134.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl cntlItem in m_Controls.Values)
                {
                    Control childControl = cntlItem.Child;

                    int childX = (int)((double)cntlItem.X * (double)width);
                    int childY = (int)((double)cntlItem.Y * (double)height);
                    int childW = (int)((double)cntlItem.W * (double)width);
                    int childH = (int)((double)cntlItem.H * (double)height);

                    childControl.SetBounds(childX, childY, childW, childH);
                }
            }

            // Repaints after all children have been moved, including when no controls were
            // recorded.
            this.Refresh();
        }
        #endregion

        private System.Windows.Forms.RadioButton authRadio2;
        private System.Windows.Forms.RadioButton authRadio1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSQLInstance;
        
       


        /// <summary>
        /// Does nothing for a null or empty name, which leaves the label with its designer text.
        /// Otherwise the label shows the instance name found for that data source.
        /// </summary>
        public void SetupSQLInstance(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return;
            }
            
            // The value written back through ref is not read afterwards.
            int nVersion = 1;// only connect server, no need res, just set this
            string sqlinst = ApedApplication.GetSQLInstanceNameFromDataSource(serverName, ref nVersion);

            labelSQLInstance.Visible = true;
            labelSQLInstance.Text =  sqlinst;            
        }
        

		/// <summary>
		/// Unlike the two-argument constructor, this one adds no database type, sets no target,
		/// leaves ApedGlobal.bCheck alone and ignores the saved authentication preference. Unless
		/// DatabaseType is set from outside, databaseType stays empty, so ValidateInput1 stops any
		/// Leave check before myApedDatabase is used.
		/// </summary>
		public ApedDownloadTargetDatabaseCtl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            LOCAL_SERVER = GlobalControl.serverName;
            // Must come after InitializeComponent, because it writes to labelSQLInstance.
            this.SetupSQLInstance(LOCAL_SERVER);
            #region autoResize
			
			m_initBounds=this.Bounds;
            m_prevBounds =m_initBounds;

			// Walks two levels only: the two group boxes and their direct children. That gives 2 +
			// 1 + 14 = 17 entries for this layout.
			if(this.Controls !=null && this.Controls.Count>0)
			{
				foreach(Control item in this.Controls)
				{
					IChildControl cntlItem= new ChildControl(this, item);
					m_Controls.Add(item.Name, cntlItem);

					if(item!=null && item.Controls.Count>0)
						foreach(Control itemChild in item.Controls)
						{
 							IChildControl cntlChild= new ChildControl(this, itemChild);
							m_Controls.Add(itemChild.Name, cntlChild);
						}					
				}
            }
			#endregion

            // A known local server fixes the server field, so focus moves on to the database name.
            if (!String.IsNullOrEmpty(LOCAL_SERVER))
            {
                textBoxServerName.Text = LOCAL_SERVER;
                textBoxServerName.Enabled = false;
                textBoxName.Focus();
            }
            else
			    textBoxUserName.Focus();
            
            // When there is no local database server, SQL authentication is disabled and the
            // Windows option is hidden.
            if (!GlobalControl.localDBServer)
            {
                authRadio1.Enabled = false;
                authRadio2.Visible = false;                                
            }
		}

		/// <summary>
		/// Fixes the type to SQL Server and takes the name from the target database. It arms the
		/// Leave check, stores the starting server and type in the target, then applies the saved
		/// authentication preference.
		/// </summary>
		public ApedDownloadTargetDatabaseCtl(System.Collections.SortedList apedDatabases, IApedDatabase apedDatabase)
		{
			InitializeComponent();

			LOCAL_SERVER = GlobalControl.serverName;
            this.SetupSQLInstance(LOCAL_SERVER);

            if (apedDatabase != null)
            {
                myApedDatabase = apedDatabase;
            }

			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);

			//isnull because for remote use it is null
			if(myApedDatabase != null)
			{		
				//Default Database Type
				databaseType = DBTYPE_SQLSERVER;
				// On a DropDownList, setting Text selects the matching item, the only one added
				// above.
				comboBoxDatabaseType.Text = databaseType;

				//Database Name
				databaseName = myApedDatabase.Name;
				// This raises TextChanged, which stores the upper-cased name in databaseName. The
				// box is then disabled so the name cannot be edited.
				textBoxName.Text = databaseName;
				textBoxName.Enabled = false;
				groupBoxConnection.Text = "Identification and Connection for the new database in the local server";
			}

            // Arms the Leave validation. In this class, only this constructor sets the flag back
            // to true after an Enter or MouseEnter handler clears it.
            ApedGlobal.bCheck = true;

            #region autoResize
			
			m_initBounds=this.Bounds;
            m_prevBounds = m_initBounds;

			if(this.Controls !=null && this.Controls.Count>0)
			{
				foreach(Control item in this.Controls)
				{
					IChildControl cntlItem= new ChildControl(this, item);
					m_Controls.Add(item.Name, cntlItem);

					if(item!=null && item.Controls.Count>0)
						foreach(Control itemChild in item.Controls)
						{
							IChildControl cntlChild= new ChildControl(this, itemChild);
							m_Controls.Add(itemChild.Name, cntlChild);
						}					
				}
            }
			#endregion

            if (!String.IsNullOrEmpty(LOCAL_SERVER))
            {
                // Raises TextChanged, which fills serverName. The target below therefore receives
                // the trimmed LOCAL_SERVER, or an empty string when there is no local server.
                textBoxServerName.Text = LOCAL_SERVER;
                textBoxServerName.Enabled = false;
                textBoxName.Focus();
            }
            else
			    textBoxUserName.Focus();

            // The fixed target (type, local server) stands until leaving the page stores a checked one.
            if (myApedDatabase != null)
            {
                myApedDatabase.ServerType = databaseType;
                myApedDatabase.ServerName = serverName;
            }

            // Both radios start unchecked, so checking authRadio1 leaves authRadio2 unchanged and
            // raises no CheckedChanged on it. The handler is therefore called directly to enable
            // the login fields and record SQL mode.
            if (ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {                                       
                authRadio1.Checked = true;                
                authRadio2_CheckedChanged(authRadio2, EventArgs.Empty);
            }
            else
            {                
                // Checking authRadio2 raises its CheckedChanged, which disables the login fields
                // and records Windows mode.
                authRadio2.Checked = true;
            }

            // Runs after the preference is applied, so a Windows choice can stay checked while its
            // radio is hidden.
            if (!GlobalControl.localDBServer)
            {
                authRadio1.Enabled = false;
                authRadio2.Visible = false;                
            }            
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
            this.labelTitle.Location = new System.Drawing.Point(14, 17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(505, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Create the identification and connection for the new database:";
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
            this.groupBoxConnection.Size = new System.Drawing.Size(503, 274);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the new database";
            // 
            // authRadio2
            // 
            this.authRadio2.AutoSize = true;
            this.authRadio2.Location = new System.Drawing.Point(244, 119);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(69, 17);
            this.authRadio2.TabIndex = 13;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(165, 119);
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
            this.label1.Location = new System.Drawing.Point(24, 119);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Authentication Mode:";
            // 
            // textBoxServerName
            // 
            this.textBoxServerName.Location = new System.Drawing.Point(165, 72);
            this.textBoxServerName.Name = "textBoxServerName";
            this.textBoxServerName.Size = new System.Drawing.Size(314, 20);
            this.textBoxServerName.TabIndex = 10;
            this.textBoxServerName.TextChanged += new System.EventHandler(this.textBoxServerName_TextChanged);
            this.textBoxServerName.Enter += new System.EventHandler(this.textBoxServerName_Enter);
            this.textBoxServerName.Leave += new System.EventHandler(this.textBoxServerName_Leave);
            this.textBoxServerName.MouseEnter += new System.EventHandler(this.textBoxServerName_MouseEnter);
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(404, 32);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(75, 21);
            this.comboBoxDatabaseType.TabIndex = 0;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // labelDatabaseType
            // 
            this.labelDatabaseType.Location = new System.Drawing.Point(24, 32);
            this.labelDatabaseType.Name = "labelDatabaseType";
            this.labelDatabaseType.Size = new System.Drawing.Size(116, 16);
            this.labelDatabaseType.TabIndex = 5;
            this.labelDatabaseType.Text = "Database Type:";
            this.labelDatabaseType.Visible = false;
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(165, 234);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(314, 20);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 234);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(116, 16);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Database Name:";
            // 
            // labelServerName
            // 
            this.labelServerName.Location = new System.Drawing.Point(24, 72);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(116, 16);
            this.labelServerName.TabIndex = 7;
            this.labelServerName.Text = "Local Server:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 199);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(116, 16);
            this.labelPassword.TabIndex = 8;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(24, 156);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(116, 16);
            this.labelLoginName.TabIndex = 9;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(165, 195);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(314, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(165, 156);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(314, 20);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(165, 53);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(109, 13);
            this.labelSQLInstance.TabIndex = 14;
            this.labelSQLInstance.Text = "SQL Server Instance:";
            // 
            // ApedDownloadTargetDatabaseCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedDownloadTargetDatabaseCtl";
            this.Size = new System.Drawing.Size(536, 341);
            this.Load += new System.EventHandler(this.ApedDownloadTargetDatabaseCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedDownloadTargetDatabaseCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedDownloadTargetDatabaseCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

        #region Server
        /// <summary>
        /// Clears the flag, so leaving the control afterwards skips validation and leaves the
        /// target unchanged.
        /// </summary>
        private void textBoxServerName_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void textBoxServerName_Leave(object sender, System.EventArgs e)
        {
        }

        private void textBoxServerName_MouseEnter(object sender, System.EventArgs e)
        {
        }
		
		/// <summary>
		/// Text made only of spaces counts as no server.
		/// </summary>
		private void textBoxServerName_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxServerName.Text.Trim() != "")
				serverName = textBoxServerName.Text.Trim();
			else
				serverName = "";
		}	
		
		/// <summary>
		/// Also called from VisibleChanged, so the server box gets focus each time the control is
		/// shown.
		/// </summary>
		private void ApedDownloadTargetDatabaseCtl_Load(object sender, System.EventArgs e)
		{
			this.textBoxServerName.Focus();
		}

		/// <summary>
		/// Runs the checks in a fixed order: field presence, then locality, link and name clash.
		/// The target is updated only if every check passes; any failure returns with the target
		/// unchanged.
		/// </summary>
		private void ApedDownloadTargetDatabaseCtl_Leave(object sender, System.EventArgs e)
		{
            if (ApedGlobal.bCheck == true)
            {
                if (!ValidateInput1())
                    return;
                if (!ValidateLinkAndServer())
                    return;
                // databaseName is already upper-cased by textBoxName_TextChanged.
                myApedDatabase.Name = databaseName;
                myApedDatabase.UserName = userName;
                myApedDatabase.Password = userPassword;
                myApedDatabase.ServerName = serverName;
                myApedDatabase.ServerType = databaseType;
            }
		}

		#endregion 

        #region Database Type
        private void ApedDownloadTargetDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{
            if (Visible == true)
            {
                ApedDownloadTargetDatabaseCtl_Load(sender, e); 
            }
		}

        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Choosing Oracle shows a warning, clears the visible selection and returns focus to the
        /// combo box.
        /// </summary>
        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxDatabaseType.SelectedItem != null)
            {
                databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
                if (databaseType == DBTYPE_ORACLE)
                {
                    MessageBox.Show("It is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxDatabaseType.Text = "";
                    comboBoxDatabaseType.Focus();
                }
            }
        }

        private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Login Name
        private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Whitespace-only input is stored as an empty string, which ValidateInput1 treats as
		/// missing.
		/// </summary>
		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxUserName.Text.Trim() != "")
				userName = textBoxUserName.Text.Trim();
			else
				userName = "";
		}	
		
		private void textBoxUserName_Leave(object sender, System.EventArgs e)
		{
		}

		#endregion 

        #region Password
        private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Leading and trailing spaces typed in the password are removed before it is stored.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxPassword.Text.Trim() != "")
				userPassword = textBoxPassword.Text.Trim();
			else
				userPassword = "";
		}	
		
		private void textBoxPassword_Leave(object sender, System.EventArgs e)
		{
		}

		#endregion 

        #region Database
		private void textBoxName_Enter(object sender, System.EventArgs e)
		{
		}
	
		/// <summary>
		/// The box already upper-cases what is typed. ToUpperInvariant also covers text set from
		/// code, so later comparisons against upper-cased names match.
		/// </summary>
		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			if(textBoxName.Text.Trim() != "")
				databaseName = textBoxName.Text.Trim().ToUpperInvariant();
			else
				databaseName = "";
		}	

		private void textBoxName_Leave(object sender, System.EventArgs e)
		{
		}
		#endregion 

        #region Utility Function


		/// <summary>
		/// Input Validation1 before link to server
		/// </summary>
		/// <returns></returns>

        private bool ValidateInput1()
		{
			// Checks the stored fields in this order: type, server, login and password (SQL mode
			// only), then name. The first gap shows a message, moves focus and returns false. With
			// SQL mode and both login and password empty, only the login message appears.
			if(databaseType == "")
			{ 
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxDatabaseType.Focus();
				return false;
			}

			if(serverName == "")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxServerName.Focus();
				return false;
			}

            // In Windows mode the login and password are not required.
            if (authRadio1.Checked == true)
            {
                if (userName == "")
                {
                    MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    textBoxUserName.Focus();
                    return false;
                }

                if (userPassword == "")
                {
                    MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    textBoxPassword.Focus();
                    return false;
                }
            }
			
			if(databaseName == "")
			{
				MessageBox.Show("A database name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxName.Focus();
				return false;
			}
			return true;
		}

        /// <summary>
        /// Looks only at the text before the first backslash, so "(local)\SQLEXPRESS" is tested as
        /// "(local)" and returns true. That part is compared with ".", "(local)", "localhost" and
        /// the machine name, ignoring case except for ".". A null name returns false.
        /// </summary>
        private bool IsALocalServer(string selectedServerName)
        {
            if (selectedServerName != null)
            {
                string[] splitsv = selectedServerName.Split(new char[] { '\\' });
                if (splitsv != null)
                {
                    if (splitsv[0] == "." || splitsv[0].ToLowerInvariant().CompareTo("(local)") == 0 ||
                        splitsv[0].ToLowerInvariant().CompareTo("localhost") == 0 ||
                        splitsv[0].ToLowerInvariant().CompareTo(System.Environment.MachineName.ToLowerInvariant()) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        #endregion 

		/// <summary>
		/// Input Validation2 before create database
		/// </summary>
		/// <returns></returns>
        private bool ValidateInput2()
		{
			// Runs the same checks as ValidateInput1, but reads the controls' text directly and
			// does not check the database name.
			if(comboBoxDatabaseType.Text.Trim() == "")
			{ 
				MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxDatabaseType.Focus();
				return false;
			}

			if(textBoxServerName.Text.Trim() == "")
			{
				MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxServerName.Focus();
				return false;
			}		
	
			if(authRadio1.Checked==true)
			{
				if(textBoxUserName.Text.Trim() == "")
				{
                    MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxUserName.Focus();
					return false;
				}

				if(textBoxPassword.Text.Trim() == "")
				{
					MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					textBoxPassword.Focus();
					return false;
				}
			}
			return true;
		}	

		/// <summary>
		/// Link to the server security check
		/// </summary>
		/// <returns></returns>
        private bool ValidateLinkAndServer()
		{
			//check again
			if(!IsALocalServer(serverName))
			{
				// The rejected name is shown upper-cased. Clearing the box raises TextChanged,
				// which also empties serverName, so the user must enter the server again.
				string message = serverName.ToUpperInvariant() + " is not a local server. A local server must be selected.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				serverName = "";
				textBoxServerName.Text = "";
				textBoxServerName.Focus();
				return false;
			}

			if(!ValidateUser(databaseType, serverName, userName, userPassword))
			{
				string message = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxUserName.Focus();
				return false;
			}

			// ValidateDatabaseName returns false for a name clash, a failed link or a non-SQL
			// Server type. All three reach this branch and get this message.
			if (!ValidateDatabaseName(databaseType, serverName, userName, userPassword, databaseName))
			{
				// The hosting form is closed before the message box is shown.
				this.FindForm().Close();
				string message = "A database with this name already exists in the local server. If this database has not been registered please register it and then Use \"Update Database from Server\" from Database Node or select a different database.";
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}
		#endregion

		#region IApedDatabases Interface

		/// <summary>
		/// Upper-cases each key but not the argument, so the argument must already be upper case to
		/// match. For example, "abc" never matches the key "ABC".
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			for (int i = 0; i < myApedDatabases.Count; i++)
			{
				string databaseInRegistry = myApedDatabases.GetKey(i).ToString();
				if (databaseInRegistry.ToUpperInvariant() == databaseName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// These setters write only the backing fields, not the text boxes. A later TextChanged on
		/// the matching box overwrites the value.
		/// </summary>
		public string DatabaseName
		{
			set
			{
				databaseName = value;
			}
			get
			{
				return databaseName;
			}
		}

		public string DatabaseAlias
		{
			set
			{
				databaseAlias = value;
			}
			get
			{
				return databaseAlias;
			}
		}

		public string DatabaseType
		{
			set
			{
					databaseType = value;
			}
			get
			{
				return databaseType;
			}
		}

		public string UserName
		{
			set
			{
				userName = value;
			}
			get
			{
				return userName;
			}
		}

		public string UserPassword
		{
			set
			{
				userPassword = value;
			}
			get
			{
				return userPassword;
			}
		}

		
		public string ServerName
		{
			set
			{
				serverName = value;
			}
			get
			{
				return serverName;
			}
		}	

		/// <summary>
		/// Returns null without looking at its arguments, as does GetUserPassword below.
		/// </summary>
		public void GetLocalServerNames(string databaseType, out System.Collections.ICollection localServerNames)
		{
			localServerNames = null;
		}

		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// Returns true only when the type is SQL Server (ignoring case), the link succeeds and no
		/// database on the server has the same name ignoring case. For example, "sales" against an
		/// existing "Sales" becomes "SALES" on both sides and returns false.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
                databaseName = databaseName.ToUpperInvariant();
                SQLDMO.SQLServer sqlserver = null;
                // The ref overload fills sqlserver with the linked server object whose Databases
                // are enumerated below.
                bool pass = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlserver);
                if (!pass)
                {
                    return false;
                }

                System.Collections.IEnumerator enDatabases = sqlserver.Databases.GetEnumerator();
				while ( enDatabases.MoveNext())
				{ 
					SQLDMO.Database db = (SQLDMO.Database) enDatabases.Current;
					string dbName = db.Name.ToUpperInvariant();
					if (dbName.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
            return false;
		}
	
		/// <summary>
		/// Asks SQL-DMO for the SQL Servers it can see and returns true on an exact match ignoring
		/// case. Any exception while listing returns false.
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
				SQLDMO.NameList nlist = null;
				try
				{
					SQLDMO.ApplicationClass app = new SQLDMO.ApplicationClass();
					nlist = app.ListAvailableSQLServers();

                    // A SQL-DMO NameList is indexed from 1, so the loop runs from 1 to Count
                    // inclusive.
                    for (int i = 1; i <= nlist.Count; i++)
                    {
                        string name = nlist.Item(i);

                        if (name != null && name.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
                        {
                            return true;
                        }
                    }                    
				}
				catch (System.Exception)
				{
					return false;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Uses the overload without a server object, so only the success of the link matters.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
			{
                return ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
            }
			return false;
		}
  
		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// Unlike the other checks, this type comparison is case-sensitive, so "sql server" falls
		/// through to the Oracle message. Every failure is reported in a message box, and database
		/// stays null.
		/// </summary>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
		{
			database = null;

			try
			{
				//only for SQLServer local server
				if (databaseType.CompareTo(DBTYPE_SQLSERVER) ==0)
				{
					SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();
					string adoConnectionString = "";
					string oledbProvider = "";
					string creator_password = creator_Pwd; 
					sqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, adoConnectionString, oledbProvider, creator_password);
					database = sqlServerDatabase;
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);;
				}
			}
			catch (GatewayException ex)
			{
				MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);;
			}
            catch (System.Exception ex)
			{
				MessageBox.Show("An error occurred creating the database: " + ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);;
			}
		}
		 
		/// <summary>
		/// Sets database to null and does nothing else. DeleteDatabase, BackupDatabase,
		/// RestoreDatabase and CopyCompleteDatabase below likewise do nothing, or return false.
		/// </summary>
		public void RegisterDatabase(
			string databaseType,
			string databaseAlias,
			string serverName,
			string databaseName,
			string userName,
			string userPassword,
			out IDatabase database)
		{
			database = null;
		}

		public void DeleteDatabase(IDatabase database)
		{
		}

		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
		{
			return false;
		}
 
		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
		{
			return false;
		}

		public bool CopyCompleteDatabase(
			DatabaseProviderType databaseType, 
			string sourceServerName, 
			string sourceDatabaseName,
			string sourceUserName,
			string sourceUserPassword,
			string destServerName, 
			string destDatabaseName,
			string destUserName,
			string destUserPassword
			)
		{
			return false;
		}

		#endregion

		/// <summary>
		/// Only authRadio2 is wired to this handler. Checking authRadio1 reaches it when authRadio2
		/// unchecks, which re-enables the login fields and records SQL mode in
		/// GlobalControl.authenticationMode.
		/// </summary>
		private void authRadio2_CheckedChanged(object sender, EventArgs e)
		{
			if(authRadio2.Checked==true)
			{
				labelLoginName.Enabled=false;
				labelPassword.Enabled=false;
				textBoxUserName.Enabled=false;
				textBoxPassword.Enabled=false;
				GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN; // WINDOWS authentication
			}
			else
			{
				labelLoginName.Enabled=true;
				labelPassword.Enabled=true;
				textBoxUserName.Enabled=true;
				textBoxPassword.Enabled=true;
				GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL; // SQL authentication
			}
		}
	}
}
