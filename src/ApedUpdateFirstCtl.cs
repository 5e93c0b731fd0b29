/*
 * Collects the connection details for a source SQL Server database (type, server, sign-in mode,
 * login and password) and, when focus leaves the control, connects to a database on that server
 * with the same name as the local one and stores it as the ApedSourceDatabase of the IApedDatabase
 * passed in. Text and selection handlers keep trimmed copies of the inputs in string fields.
 * Validation and connection code read those copies rather than the controls. Entering the database
 * combo validates the sign-in, rejects local servers, lists the server's non-system databases that
 * pass a schema-version check, and requires the local name to be among them. The shared flag
 * ApedGlobal.bCheck decides whether the Leave handlers validate: hovering over an input clears it,
 * and the constructors and entering the database combo set it. The public IApedDatabases members
 * are independent helpers that take all their inputs as arguments.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SQLDMO;

#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpdateFirstCtl.
	/// </summary>
	public class ApedUpdateFirstCtl : System.Windows.Forms.UserControl,IApedDatabases
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private string LOCAL_SERVER="";
		/// <summary>
		/// The type strings are matched against databaseType by exact, case-sensitive equality,
		/// while the public validation members upper-case the type and compare it with "SQL
		/// SERVER".
		/// </summary>
		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";

		private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.Windows.Forms.TextBox textBoxUserName;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelLoginName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelServerName;
		private System.Windows.Forms.ComboBox comboBoxServerName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelDatabaseType;
		private System.Windows.Forms.ComboBox comboBoxDatabaseType;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.ComboBox comboBoxDatabase;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;

		/// <summary>
		/// myDatabase supplies the alias that becomes databaseName, and myApedDatabase is the
		/// object whose ApedSourceDatabase the Leave handler fills in.
		/// </summary>
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;

		/// <summary>
		/// These are the names IsALocalServer treats as local. They come from the constructor's
		/// list or, when that is absent, are looked up once through GetLocalServerName.
		/// </summary>
		private System.Collections.ArrayList myServerNames = null;
		/// <summary>
		/// Makes the SQL Server branch of comboBoxServerName_Enter call RefreshSQLServerList only
		/// on the first entry.
		/// </summary>
		private bool mybServers = false;
		private System.Collections.ArrayList myLocalServerNames=null;

		/// <summary>
		/// Trimmed copies of the inputs: the text handlers write them, and ValidateInput1,
		/// ValidateLinkAndServer, GetDatabaseList and the Leave handler read them.
		/// </summary>
		private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword = "";
		private string serverName = "";
		/// <summary>
		/// Holds the first local server name passed in, or the network name found by
		/// GetLocalServerName.
		/// </summary>
		private string myServerName = "";
		/// <summary>
		/// Set true only when the local database name is found in the source server's list; text
		/// edits and failed checks reset it.
		/// </summary>
		private bool mybMatch = false;
		private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.RadioButton authRadio1;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="localServerNames"></param>
		/// <param name="database"></param>
		/// <param name="apedDatabase"></param>
		public ApedUpdateFirstCtl(System.Collections.ICollection localServerNames, 
			IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			LOCAL_SERVER = GlobalControl.serverName;

			// Only SQL Server is offered. Setting SelectedIndex also raises the wired
			// SelectedIndexChanged handler, which writes the same value into databaseType.
			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;

			if(comboBoxServerName.Text != "")
			{
				serverName = comboBoxServerName.Text;
			}
			
			// The collection must be an ArrayList with at least one element: any other ICollection
			// type throws InvalidCastException, and an empty list throws
			// ArgumentOutOfRangeException at index 0.
			if(localServerNames != null )
			{
				myLocalServerNames = (ArrayList)localServerNames;
				myServerNames = myLocalServerNames;
				myServerName = (string)myServerNames[0];
			}

			if ( database != null )
			{
				myDatabase = database;

				// The source database must have the local database's name, so the upper-cased
				// alias becomes databaseName and the box is locked. For example, alias "Props"
				// gives "PROPS".
				textBoxName.Text = myDatabase.Alias.ToUpperInvariant();
				textBoxName.Enabled = false;
				databaseName = myDatabase.Alias.ToUpperInvariant();
				comboBoxDatabase.Items.Clear();
			}
			if ( apedDatabase != null )
			{
				myApedDatabase = apedDatabase;
			}

			// Starting with bCheck set means a Leave that happens before the user hovers over any
			// input still runs the full validation.
			ApedGlobal.bCheck = true;
			textBoxUserName.Focus();
			// Checking authRadio2 raises its CheckedChanged handler, which disables the login
			// fields and records Windows mode. Checking authRadio1 from the initial state raises
			// no such event, so GlobalControl.authenticationMode is left as it was.
			if (ApedApplication.GetSQLAuthPreference()==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				this.authRadio1.Checked=true;
			}
			else
			{
				this.authRadio2.Checked=true;
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		public ApedUpdateFirstCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Same setup as the other constructor, but without a local server list, alias or
			// target object: myServerNames stays null so IsALocalServer looks up the local name
			// itself, databaseName stays empty unless set through DatabaseName, and myApedDatabase
			// stays null.
			LOCAL_SERVER = GlobalControl.serverName;

			comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
			comboBoxDatabaseType.SelectedIndex = 0;
			databaseType = DBTYPE_SQLSERVER;

			if(comboBoxServerName.Text != "")
			{
				serverName = comboBoxServerName.Text;
			}
	
			ApedGlobal.bCheck = true;
			textBoxUserName.Focus();
			if (ApedApplication.GetSQLAuthPreference()==(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
			{
				this.authRadio1.Checked=true;
			}
			else
			{
				this.authRadio2.Checked=true;
			}
	
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
			this.labelDatabase = new System.Windows.Forms.Label();
			this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
			this.labelDatabaseType = new System.Windows.Forms.Label();
			this.comboBoxServerName = new System.Windows.Forms.ComboBox();
			this.labelServerName = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelLoginName = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.labelTitle});
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(128, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(224, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Identify the source database from a server:";
			// 
			// groupBoxConnection
			// 
			this.groupBoxConnection.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.authRadio2,
																							 this.authRadio1,
																							 this.label1,
																							 this.textBoxName,
																							 this.labelName,
																							 this.comboBoxDatabase,
																							 this.labelDatabase,
																							 this.comboBoxDatabaseType,
																							 this.labelDatabaseType,
																							 this.comboBoxServerName,
																							 this.labelServerName,
																							 this.labelPassword,
																							 this.labelLoginName,
																							 this.textBoxPassword,
																							 this.textBoxUserName});
			this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
			this.groupBoxConnection.Name = "groupBoxConnection";
			this.groupBoxConnection.Size = new System.Drawing.Size(440, 282);
			this.groupBoxConnection.TabIndex = 1;
			this.groupBoxConnection.TabStop = false;
			this.groupBoxConnection.Text = "Identification and Connection for the database from the server";
			// 
			// authRadio2
			// 
			this.authRadio2.AutoSize = true;
			this.authRadio2.Location = new System.Drawing.Point(252, 133);
			this.authRadio2.Name = "authRadio2";
			this.authRadio2.Size = new System.Drawing.Size(69, 17);
			this.authRadio2.TabIndex = 14;
			this.authRadio2.TabStop = true;
			this.authRadio2.Text = "Windows";
			this.authRadio2.UseVisualStyleBackColor = true;
			this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
			// 
			// authRadio1
			// 
			this.authRadio1.AutoSize = true;
			this.authRadio1.Location = new System.Drawing.Point(136, 133);
			this.authRadio1.Name = "authRadio1";
			this.authRadio1.Size = new System.Drawing.Size(46, 17);
			this.authRadio1.TabIndex = 13;
			this.authRadio1.TabStop = true;
			this.authRadio1.Text = "SQL";
			this.authRadio1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(27, 138);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "Authentication Mode:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(136, 24);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(288, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(24, 28);
			this.labelName.Name = "labelName";
			this.labelName.TabIndex = 6;
			this.labelName.Text = "Local Database:";
			this.labelName.Size = new System.Drawing.Size(100, 16);
			// 
			// comboBoxDatabase
			// 
			this.comboBoxDatabase.Location = new System.Drawing.Point(136, 246);
			this.comboBoxDatabase.Name = "comboBoxDatabase";
			this.comboBoxDatabase.Size = new System.Drawing.Size(288, 21);
			this.comboBoxDatabase.TabIndex = 5;
			this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
			this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
			this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
			this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
			// 
			// labelDatabase
			// 
			this.labelDatabase.Location = new System.Drawing.Point(24, 246);
			this.labelDatabase.Name = "labelDatabase";
			this.labelDatabase.Size = new System.Drawing.Size(96, 16);
			this.labelDatabase.TabIndex = 11;
			this.labelDatabase.Text = "Source Database:";
			// 
			// comboBoxDatabaseType
			// 
			this.comboBoxDatabaseType.Location = new System.Drawing.Point(136, 60);
			this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
			this.comboBoxDatabaseType.Size = new System.Drawing.Size(288, 21);
			this.comboBoxDatabaseType.TabIndex = 1;
			this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
			this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
			// 
			// labelDatabaseType
			// 
			this.labelDatabaseType.Location = new System.Drawing.Point(24, 64);
			this.labelDatabaseType.Name = "labelDatabaseType";
			this.labelDatabaseType.Size = new System.Drawing.Size(100, 16);
			this.labelDatabaseType.TabIndex = 7;
			this.labelDatabaseType.Text = "Database Type:";
			// 
			// comboBoxServerName
			// 
			this.comboBoxServerName.Location = new System.Drawing.Point(136, 97);
			this.comboBoxServerName.Name = "comboBoxServerName";
			this.comboBoxServerName.Size = new System.Drawing.Size(288, 21);
			this.comboBoxServerName.TabIndex = 2;
			this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
			this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxServerName_SelectedValueChanged);
			this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
			this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
			this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
			this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
			this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
			// 
			// labelServerName
			// 
			this.labelServerName.Location = new System.Drawing.Point(24, 100);
			this.labelServerName.Name = "labelServerName";
			this.labelServerName.Size = new System.Drawing.Size(100, 16);
			this.labelServerName.TabIndex = 8;
			this.labelServerName.Text = "Server:";
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(24, 212);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(100, 16);
			this.labelPassword.TabIndex = 10;
			this.labelPassword.Text = "Password:";
			// 
			// labelLoginName
			// 
			this.labelLoginName.Location = new System.Drawing.Point(24, 175);
			this.labelLoginName.Name = "labelLoginName";
			this.labelLoginName.Size = new System.Drawing.Size(100, 16);
			this.labelLoginName.TabIndex = 9;
			this.labelLoginName.Text = "Login Name:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(136, 209);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(288, 20);
			this.textBoxPassword.TabIndex = 4;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
			this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
			this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(136, 172);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(288, 20);
			this.textBoxUserName.TabIndex = 3;
			this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
			this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
			this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
			this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
			// 
			// ApedUpdateFirstCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxConnection,
																		  this.groupBoxTitle});
			this.Name = "ApedUpdateFirstCtl";
			this.Size = new System.Drawing.Size(470, 343);
			this.Load += new System.EventHandler(this.ApedUpdateFirstCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedUpdateFirstCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedUpdateFirstCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxConnection.ResumeLayout(false);
			this.groupBoxConnection.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Also run from VisibleChanged each time the control becomes visible, so focus returns to
		/// the type combo on every showing.
		/// </summary>
		private void ApedUpdateFirstCtl_Load(object sender, System.EventArgs e)
		{
			comboBoxDatabaseType.Focus();
		}

		/// <summary>
		/// Runs only while bCheck is set. Input is checked from the cached fields, the sign-in is
		/// tested, local servers are refused, and then the same-named database is opened. A failed
		/// connection leaves myApedDatabase untouched and shows no message.
		/// </summary>
		private void ApedUpdateFirstCtl_Leave(object sender, System.EventArgs e)
		{
			if(ApedGlobal.bCheck)
			{
				if(ValidateInput1())
				{
					if(ValidateLinkAndServer())
					{
						IDatabase sourceDatabase;
						// databaseName is used both as the database to open and as the last
						// Connect argument.
						GetSourceDatabase(databaseName,
							userName,
							userPassword,
							databaseType,
							serverName,
							out sourceDatabase);

						if ( sourceDatabase != null )
						{
							// The new wrapper carries the cached credentials and type alongside
							// the open connection, so later code can reconnect with the same
							// values.
							IApedDatabase apedDatabase = new ApedDatabase();
							apedDatabase.Name = databaseName;
							apedDatabase.UserName = userName;
							apedDatabase.Password = userPassword;
							apedDatabase.ServerName = serverName;
							apedDatabase.ServerType =databaseType;
							apedDatabase.Database = sourceDatabase;

							myApedDatabase.ApedSourceDatabase = apedDatabase;
						}
					}
				}
			}
		}

		private void ApedUpdateFirstCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				ApedUpdateFirstCtl_Load(sender, e);
			}
		}

		private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		/// <summary>
		/// Hovering over an input clears bCheck, so leaving the control afterwards skips validation
		/// until the database combo is entered again and sets the flag back.
		/// </summary>
		private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		/// <summary>
		/// When "Oracle" is picked, a message is shown and the combo text is cleared. databaseType
		/// still holds "Oracle", so the server combo's Enter handler takes its empty Oracle branch.
		/// </summary>
		private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxDatabaseType.SelectedItem != null)
			{
				databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
				if(databaseType == DBTYPE_ORACLE)
				{
					MessageBox.Show("It is not supported for Oracle databases","APED",MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					comboBoxDatabaseType.Text = "";
					comboBoxDatabaseType.Focus();
				}
			}
		}

		private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
		{
			//do nothing
		}

		private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		/// <summary>
		/// Entering the server combo discards the database list, since that list belongs to
		/// whichever server was used before. An empty or unknown databaseType prompts for a type
		/// and moves focus back to the type combo.
		/// </summary>
		private void comboBoxServerName_Enter(object sender, System.EventArgs e)
		{
			comboBoxDatabase.Enabled = true;
			comboBoxDatabase.Text = "";
			comboBoxDatabase.Items.Clear();

			string strDatabaseType = databaseType.ToString();

			switch (strDatabaseType)
			{
				case DBTYPE_ORACLE:
					//not supported
					break;
				case DBTYPE_SQLSERVER:
					if(!mybServers)
					{
						// The wait cursor covers the list refresh, and mybServers stops the
						// refresh from running again on later entries.
						this.Cursor = Cursors.WaitCursor;
						RefreshSQLServerList();
						this.Cursor = Cursors.Default;
						mybServers = true;
					}
					break;
				default:
					MessageBox.Show("Please select a database type before continuing.",
						"APED",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					comboBoxDatabaseType.Focus();
					break;
			}
		}

		/// <summary>
		/// Clears the database list only when the selection differs from the cached server, or when
		/// none is cached. This avoids a second clear after TextChanged has already recorded the
		/// same name.
		/// </summary>
		private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxServerName.SelectedItem != null)
			{
				if(serverName != "")
				{
					if(serverName != comboBoxServerName.SelectedItem.ToString())
					{
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Items.Clear();
						serverName = comboBoxServerName.SelectedItem.ToString();
					}
				}
				else
				{	
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Items.Clear();
					serverName = comboBoxServerName.SelectedItem.ToString();
				}
			}
		}

		private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Every non-blank edit records the trimmed text and discards the database list. Blank text
		/// empties serverName, which makes ValidateInput1 report that a server is missing.
		/// </summary>
		private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
		{
			if(comboBoxServerName.Text.Trim() != "")
			{
				comboBoxDatabase.Text = "";
				comboBoxDatabase.Items.Clear();
				serverName = comboBoxServerName.Text.Trim();
			}
			else
			{
				serverName = "";
			}
		}

		/// <summary>
		/// Marking Return as handled stops the key's default processing. The typed server is then
		/// applied with the same compare-and-clear rule as a selection change.
		/// </summary>
		private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled =true;

				if(comboBoxServerName.Text.Trim() != "")
				{
					if(serverName != "")
					{
						if(serverName != comboBoxServerName.Text.Trim())
						{
							comboBoxDatabase.Text = "";
							comboBoxDatabase.Items.Clear();
							serverName = comboBoxServerName.Text.Trim();
						}
					}	
					else
					{
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Items.Clear();
						serverName = comboBoxServerName.Text.Trim();
						return;
					}
				}
				else
				{
					serverName = "";
				}
			}
		}
		private void comboBoxServerName_Leave(object sender, System.EventArgs e)
		{
			//do nothing
		}


		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{
			//do nothing
		}

		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			// A login such as "  sa " is cached as "sa".
			if(textBoxUserName.Text.Trim() != "")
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
			//do nothing
		}

		private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{
			//do nothing
		}

		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			// The password is trimmed as well, so leading and trailing spaces never reach the
			// server.
			if(textBoxPassword.Text.Trim() != "")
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
			//do nothing
		}

		/// <summary>
		/// Sets bCheck so that leaving this combo or the control validates. The source list is
		/// fetched only after the control-text check passes, because &amp;&amp; skips the link test
		/// when ValidateInput2 fails.
		/// </summary>
		private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;

			if(ValidateInput2() && ValidateLinkAndServer())
			{
				System.Collections.ArrayList databaseList = null;

				try
				{
					// A GatewayException is reported and the combo is disabled. Any other
					// exception propagates after the finally block has run with a null list.
					GetDatabaseList(out databaseList);
				}
				catch(GatewayException gwx)
				{
					MessageBox.Show(gwx.Message,"APED",MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
					databaseList = null;
					comboBoxDatabase.Enabled = false;
				}
				finally
				{
					// GetDatabaseList returns an empty list when the link fails, so a bad sign-in
					// at this point shows the "does not have any properties database" message.
					if(databaseList != null)
					{
						if(databaseList.Count >0)
						{
							if(!CheckAndSetDatabase( databaseList))
							{
								string message = "Server " + serverName.ToUpperInvariant() +
									" does not have Database " + databaseName.ToUpperInvariant() +
									". Select a different server.";
					
								MessageBox.Show(message,"APED",MessageBoxButtons.OK, 
									MessageBoxIcon.Exclamation);
								mybMatch = false;
						
								comboBoxServerName.Focus();
							}
							else
							{
								// On a match the combo is left holding only the upper-cased local
								// name, and the server is remembered in upper case in the server
								// list if it is not there yet.
								mybMatch = true;
								comboBoxDatabase.Items.Clear();
								comboBoxDatabase.Items.Add(databaseName);
								comboBoxDatabase.SelectedText = databaseName;

								string server = serverName.ToUpperInvariant();
								if(!comboBoxServerName.Items.Contains(server))
								{
									comboBoxServerName.Items.Add(server);
								}
							}
						}
						else
						{
							string message = "Server " + serverName.ToUpperInvariant() +
								" does not have any properties database. Select a different server.";
					
							MessageBox.Show(message,"APED",MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
							mybMatch = false;
						
							comboBoxServerName.Focus();
						}
					}
				}
			}
		}

		private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//do nothing
		}

		private void comboBoxDatabase_TextChanged(object sender, System.EventArgs e)
		{
			// Any change to the database text, typed or set in code, clears mybMatch.
			mybMatch = false;
		}

		private void comboBoxDatabase_Leave(object sender, System.EventArgs e)
		{
			// The comparison is exact and case-sensitive: with databaseName "PROPS", typing
			// "props" is rejected. The name filled in on a match is already upper-cased, so that
			// case passes.
			if(ApedGlobal.bCheck)
			{
				if(comboBoxDatabase.Text.Trim() != "")
				{
					if(databaseName != comboBoxDatabase.Text.Trim())
					{
						string message = 
							"The name of the source database is different from that of the local database.";
					
						MessageBox.Show(message,"APED",MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
						mybMatch = false;
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Focus();
					}
				}
				else
				{
					// Blank text is refused as well, and focus returns to the combo, keeping the
					// user there until a matching name is entered.
					string message = "A source database with the same name of the local database must be selected.";
					MessageBox.Show(message,"APED",MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
					comboBoxDatabase.Text = "";
					comboBoxDatabase.Focus();
				}
			}
		}

		#region Private methods
		/// <summary>
		/// This checks the cached fields in order: type, server, login and password. The first gap
		/// found gets focus and a message. Under Windows sign-in, the login and password are not
		/// required.
		/// </summary>
		private bool ValidateInput1()
		{
			if(databaseType == "")
			{
				MessageBox.Show("A database type must be specified",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxDatabaseType.Focus();
				return false;
			}
			if(serverName == "")
			{
				MessageBox.Show("A server must be selected",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxServerName.Focus();
				return false;
			}

			if(!authRadio2.Checked && userName == "")
			{
				MessageBox.Show("The login name is required",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxUserName.Focus();
				return false;
			}
			if(!authRadio2.Checked && userPassword == "")
			{
				MessageBox.Show("The password is required",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Produces a connection only for the exact type "SQL Server" and a successful Connect. In
		/// every other case sourceDatabase stays null.
		/// </summary>
		private void GetSourceDatabase(string databaseName,
			string userName,
			string userPassword,
			string databaseType,
			string serverName,
			out IDatabase sourceDatabase)
		{
			sourceDatabase = null;

			if ( databaseType == DBTYPE_SQLSERVER )
			{
				SqlServerDatabase sqlServerSourceDatabase = new SqlServerDatabase();
				bool bOk = sqlServerSourceDatabase.Connect(databaseName,
					serverName,userName,userPassword,databaseName);

				if ( bOk )
				{
					sourceDatabase = sqlServerSourceDatabase;
				}
			}
		}

		private void RefreshSQLServerList()
		{
		}

		/// <summary>
		/// Same order and messages as ValidateInput1, but it reads the trimmed control text. A type
		/// combo cleared after choosing Oracle therefore fails here even though databaseType is not
		/// empty.
		/// </summary>
		private bool ValidateInput2()
		{
			if(comboBoxDatabaseType.Text.Trim() == "")
			{
				MessageBox.Show("A database type must be specified",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxDatabaseType.Focus();
				return false;
			}
			if(comboBoxServerName.Text.Trim() == "")
			{
				MessageBox.Show("A server must be selected",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxServerName.Focus();
				return false;
			}

			if(!authRadio2.Checked && textBoxUserName.Text.Trim() == "")
			{
				MessageBox.Show("The login name is required",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxUserName.Focus();
				return false;
			}
			if(!authRadio2.Checked && textBoxPassword.Text.Trim() == "")
			{
				MessageBox.Show("The password is required",
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// The sign-in is tested before the local check, so a local server with wrong credentials
		/// reports a link failure first. Any type other than "SQL Server", ignoring case, fails the
		/// link test.
		/// </summary>
		private bool ValidateLinkAndServer()
		{
			if(!ValidateUser(databaseType, serverName, userName, userPassword))
			{
				string msg = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
				MessageBox.Show(msg, "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxUserName.Focus();
				return false;
			}
			
			if(IsALocalServer(serverName))
			{
				string msg = serverName.ToUpperInvariant() + " is a local server. A network server must be selected.";
				MessageBox.Show(msg, "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				comboBoxServerName.Focus();
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Compares names without regard to case. When no list exists it looks up the local
		/// server's network name with the current credentials. If that lookup fails, myServerNames
		/// stays null and the lookup is tried again on the next call.
		/// </summary>
		private bool IsALocalServer(string selectedServerName)
		{
			string serverNameUpper = selectedServerName.ToUpperInvariant();

			if ( myServerNames == null )
			{
				myServerName = "";
				GetLocalServerName(ref myServerName);
				if ( myServerName != "" )
				{
					myServerNames = new ArrayList();
					myServerNames.Add(myServerName);
				}
			}

			if (myServerNames != null && myServerNames.Count > 0)
			{
				foreach(string name in myServerNames)
				{
					if(serverNameUpper == name.ToUpperInvariant())
					{
						return true;
					}
				}
			}
			if(selectedServerName == "localhost" || selectedServerName == "(local)")
			{
				return true;
			}
			// Upper-casing also makes spellings such as "LocalHost" and "(Local)" count as local.
			if(serverNameUpper == "LOCALHOST" || serverNameUpper == "(LOCAL)")
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Connects to GlobalControl.serverName with the login and password typed for the source.
		/// If linking fails, the ref argument keeps the empty value the caller set.
		/// </summary>
		private void GetLocalServerName(ref string localServerName)
		{
			//get server name of the local server
			string localSvrName = GlobalControl.serverName;
			SQLDMO.SQLServer sqlServer=null;
			bool bOk = ApedApplication.LinkingToSQLServer(localSvrName,
				userName,userPassword,ref sqlServer);

			if(! bOk)
			{
				return;
			}

			localServerName = sqlServer.NetName;
		}
		/// <summary>
		/// Starts with an empty list, which is what the caller gets if linking fails. Each
		/// non-system database is opened and kept, upper-cased, when its Version is 0 or compares
		/// to ApedGlobal.phase1SchemaVersion as LESSTHAN or EQUALTO. A database that throws while
		/// being opened or read is left out silently.
		/// </summary>
		private void GetDatabaseList(out System.Collections.ArrayList databaseList)
		{
			databaseList =  new ArrayList();
			SQLDMO.SQLServer sqlServer=null;
			bool bOk = ApedApplication.LinkingToSQLServer(serverName,
				userName,userPassword,ref sqlServer);

			if(! bOk)
			{
				return;
			}


			System.Collections.IEnumerator iEmDatabases = sqlServer.Databases.GetEnumerator();
			while(iEmDatabases.MoveNext())
			{
				SQLDMO.Database database = (SQLDMO.Database)iEmDatabases.Current;
				if(!database.SystemObject)
				{
					string dbName = database.Name.ToUpperInvariant();

					SqlServerDatabase sourceSqlServerDatabase = new SqlServerDatabase();
					try
					{
						// The ServerName, UserName and UserPassword properties return the same
						// cached fields as the direct reads above.
						bOk = sourceSqlServerDatabase.Connect(dbName,ServerName,
							UserName,UserPassword,dbName);

						if(bOk)
						{
							int phase2Index = sourceSqlServerDatabase.Version;
							if(phase2Index != 0 )
							{
								int CompValue = phase2Index.CompareTo(ApedGlobal.phase1SchemaVersion);
								if(CompValue == ApedGlobal.LESSTHAN || CompValue == ApedGlobal.EQUALTO)
								{
									databaseList.Add(dbName);
								}
							}
							else
							{
								databaseList.Add(dbName);
							}
						}
					}
					catch
					{
						
					}
				}
			}
		}
		
		
		/// <summary>
		/// A case-insensitive membership test that changes nothing. An empty list gives false.
		/// </summary>
		private bool CheckAndSetDatabase(System.Collections.ArrayList databaseList)
		{
			//returns true if Database is found

			foreach(string db in databaseList)
			{
				if(databaseName.ToUpperInvariant() == db.ToUpperInvariant())
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		/// <summary>
		/// These accessors read and write the cached fields directly. Setting one does not update
		/// the matching control, but it changes what the validation and connection code use.
		/// </summary>
		public string DatabaseName
		{
			get {return databaseName;}
			set {databaseName = value;}
		}

		public string DatabaseAlias
		{
			get {return databaseAlias;}
			set {databaseAlias = value;}
		}

		public string DatabaseType
		{
			get {return databaseType;}
			set {databaseType = value;}
		}

		public string UserName
		{
			get {return userName;}
			set {userName = value;}
		}

		public string UserPassword
		{
			get {return userPassword;}
			set {userPassword = value;}
		}

		public string ServerName
		{
			get {return serverName;}
			set {serverName = value;}
		}

		/// <summary>
		/// not implemented yet
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="localServerNames"></param>
		public void GetLocalServerNames(string databaseType,out System.Collections.ICollection localServerNames)
		{
			localServerNames = null;
		}

		/// <summary>
		/// not implemented yet
		/// </summary>
		/// <param name="database"></param>
		/// <param name="userPassword"></param>
		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="databaseName"></param>
		/// <returns></returns>
		public bool ValidateDatabaseName(string databaseType, string serverName, 
			string userName, string userPassword, string databaseName)
		{
			// Returns true only when the name is free on the server, ignoring case; an existing
			// "PROPS" makes "props" fail. A failed link or a type other than SQL Server also gives
			// false.
			if(databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();
				SQLDMO.SQLServer sqlServer=null;

				bool bOk = ApedApplication.LinkingToSQLServer(serverName,
						userName,userPassword,ref sqlServer);

				if(! bOk)
				{
					return false;
				}

				System.Collections.IEnumerator iEmDatabase = sqlServer.Databases.GetEnumerator();
				while(iEmDatabase.MoveNext())
				{
					SQLDMO.Database database = (SQLDMO.Database)iEmDatabase.Current;
					string dbName = database.Name.ToUpperInvariant();

					if(dbName.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// not implemented yet
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="userName"></param>
		/// <returns></returns>
		public bool ValidateUserName(string databaseType, 
			string serverName, string userName)
		{
			return false;
		}

		/// <summary>
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			// Searches the servers that SQL-DMO reports as available. NameList is 1-based, hence
			// the loop from 1 to Count. Any exception during the search gives false.
			if(databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList nameList = null;
				try 
				{
					SQLDMO.Application app = new SQLDMO.ApplicationClass();
					nameList = app.ListAvailableSQLServers();
					for(int i=1;i<=nameList.Count;i++)
					{
						string item = nameList.Item(i);
						if(item != null)
						{
							if(item.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
							{
								return true;
							}
						}
					}
				}
				catch(Exception)
				{
					return false;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <returns></returns>
		public bool ValidateUser(string databaseType, 
			string serverName, string userName, string userPassword)
		{
			// The type check ignores case, so "sql server" passes here, whereas GetSourceDatabase
			// requires exactly "SQL Server".
			if( databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				return ApedApplication.LinkingToSQLServer(
					serverName,userName,userPassword);
			}

			return false;	
		}

		/// <summary>
		/// </summary>
		/// <param name="database"></param>
		/// <param name="afwSecurityOptions"></param>
		/// <returns></returns>
		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="database"></param>
		public void CreateNewDatabase(string databaseType, string serverName,
			string databaseName, string userName, string userPassword,
			string creator_Pwd, out IDatabase database)
		{
			database = null;
			try
			{
				// The type must match "SQL Server" exactly. Any other value shows the Oracle
				// message. The empty data and log paths are passed through to CreateNew, and
				// databaseName is used for both name arguments. On failure the exception message
				// is shown and database stays null.
				if ( databaseType.CompareTo(DBTYPE_SQLSERVER) == 0 )
				{
					SqlServerDatabase sqlDatabase = new SqlServerDatabase();

					string logFilePath = "";
					string dataFilePath = "";
					sqlDatabase.CreateNew(
						databaseName,serverName,userName,userPassword,
						databaseName,dataFilePath,logFilePath,creator_Pwd);

					database = sqlDatabase;
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases",
						"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch(GatewayException gwx)
			{
				MessageBox.Show(gwx.Message,
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch(System.Exception x)
			{
				MessageBox.Show("An error occurred creating the database: " + x.Message,
					"APED",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}


		/// <summary>
		/// not implemented yet
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="databaseAlias"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="database"></param>
		public void RegisterDatabase(string databaseType, string databaseAlias,
			string serverName, string databaseName, string userName, string userPassword,
			out IDatabase database)
		{
			database = null;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="database"></param>
		public void DeleteDatabase(IDatabase database)
		{

		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="backupToFileName"></param>
		/// <returns></returns>
		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName,
			string databaseName, string userName, string userPassword,
			string backupToFileName)
		{
			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="restoreFromFileName"></param>
		/// <returns></returns>
		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName,
			string databaseName, string userName, string userPassword,
			string restoreFromFileName)
		{
			return false;
		}

		/// <summary>
		/// Copies a source database to a new destination database
		/// This is for copying databases on the same or different servers.
		/// Presumes that the source database must exist.
		/// Presumes that the destination database does not exist.
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="sourceServerName"></param>
		/// <param name="sourceDatabaseName"></param>
		/// <param name="sourceUserName"></param>
		/// <param name="sourceUserPassword"></param>
		/// <param name="destServerName"></param>
		/// <param name="destDatabaseName"></param>
		/// <param name="destUserName"></param>
		/// <param name="destUserPassword"></param>
		/// <returns></returns>
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName,
			string sourceDatabaseName, string sourceUserName, string sourceUserPassword,
			string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
		{
			return false;
		}

		private void authRadio2_CheckedChanged(object sender, EventArgs e)
		{
			// The handler runs for both checking and unchecking, so choosing SQL after Windows
			// re-enables the fields and records SQL mode. Disabling the fields leaves their text
			// and the cached userName and userPassword unchanged.
			if (authRadio2.Checked==true)
			{
				this.labelLoginName.Enabled=false;
				this.labelPassword.Enabled=false;
				this.textBoxUserName.Enabled=false;
				this.textBoxPassword.Enabled=false;
				GlobalControl.authenticationMode=(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
			}
			else
			{
				this.labelLoginName.Enabled=true;
				this.labelPassword.Enabled=true;
				this.textBoxUserName.Enabled=true;
				this.textBoxPassword.Enabled=true;
				GlobalControl.authenticationMode=(int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
			}
		}
	}
}
