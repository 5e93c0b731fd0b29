/*
 * Lets the user confirm or enter SQL Server connection details and, when focus leaves the control,
 * validates them and copies them onto the IApedDatabase given to the constructor. TextChanged
 * handlers mirror the login, password and database name boxes into private string fields, and the
 * Leave handler reads those fields rather than the boxes. ApedGlobal.bCheck gates that Leave
 * validation: the constructor sets it true and hovering the mouse over the type, login or password
 * fields sets it false. The IApedDatabases members that do real work (checking a database name, a
 * server, a login, or creating a database) go through SQLDMO, ApedApplication and
 * SqlServerDatabase.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpgradeDatabaseCtl.
	/// </summary>
	public class ApedUpgradeDatabaseCtl : System.Windows.Forms.UserControl, IApedDatabases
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

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Cached input values; an empty string means "not entered", which is exactly what
		/// ValidateInput1 tests for.
		/// </summary>
		private string databaseName = "";
		private string databaseAlias = "";
		private string databaseType = "";
		private string userName = "";
		private string userPassword = "";
		private string serverName = "";

		private System.Collections.SortedList myApedDatabases = null;
		/// <summary>
		/// Receives the validated values in the Leave handler; stays null when the parameterless
		/// constructor is used.
		/// </summary>
		private IApedDatabase myApedDatabase = null;
		private IDatabase myDatabase = null;
		
		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";
		private const string LOCAL_SERVER = "localhost";

		private bool mybServers = false;
			
		/// <summary>
		/// Builds the control for an existing database: when one is supplied, its type, name and
		/// server are shown read-only, so only login and password remain editable.
		/// </summary>
		public ApedUpgradeDatabaseCtl(IApedDatabase apedDatabase)
		{

			InitializeComponent();			

			if(apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
				if (myApedDatabase.Database  != null)
				{
					myDatabase = myApedDatabase.Database ;
				}
			}

			// The SQL Server option is the only valid option for the upgrade tool
			comboBoxDatabaseType.Items.Add(ApedUpgradeDatabaseCtl.DBTYPE_SQLSERVER);

			// Without an existing database, serverName stays empty, because the server box has no
			// TextChanged handler; only this block or the ServerName property can fill it.
			if (myDatabase != null)
			{
				this.databaseType = ApedUpgradeDatabaseCtl.DBTYPE_SQLSERVER;
				comboBoxDatabaseType.Text = this.databaseType;

				// Setting the box text fires textBoxName_TextChanged, which re-trims and
				// uppercases the same value into databaseName.
				this.databaseName = myDatabase.Alias.ToUpperInvariant();
				textBoxName.Text = this.databaseName;
				textBoxName.Enabled = false;

				this.serverName = myDatabase.DataSource.ToUpperInvariant();
				textBoxServerName.Text = this.serverName;
				textBoxServerName.Enabled = false;

				groupBoxConnection.Text = "Identification and Connection for the properties database";
			}
			
			textBoxUserName.Focus();

			// Arms validation for the next time focus leaves this control.
			ApedGlobal.bCheck = true;  

		}

		/// <summary>
		/// Designer-only path: no combo items are added and myApedDatabase stays null.
		/// </summary>
		public ApedUpgradeDatabaseCtl ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.labelTitle.Location = new System.Drawing.Point(64, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(344, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Verify the identification and connection for the properties database:";
			// 
			// groupBoxConnection
			// 
			this.groupBoxConnection.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.textBoxServerName,
																							 this.comboBoxDatabaseType,
																							 this.labelDatabaseType,
																							 this.textBoxName,
																							 this.labelName,
																							 this.labelServerName,
																							 this.labelPassword,
																							 this.labelLoginName,
																							 this.textBoxPassword,
																							 this.textBoxUserName});
			this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
			this.groupBoxConnection.Name = "groupBoxConnection";
			this.groupBoxConnection.Size = new System.Drawing.Size(440, 240);
			this.groupBoxConnection.TabIndex = 1;
			this.groupBoxConnection.TabStop = false;
			this.groupBoxConnection.Text = "Identification and Connection for the new database";
			// 
			// textBoxServerName
			// 
			this.textBoxServerName.Location = new System.Drawing.Point(136, 72);
			this.textBoxServerName.Name = "textBoxServerName";
			this.textBoxServerName.Size = new System.Drawing.Size(288, 20);
			this.textBoxServerName.TabIndex = 10;
			this.textBoxServerName.Text = "";
			// 
			// comboBoxDatabaseType
			// 
			this.comboBoxDatabaseType.Location = new System.Drawing.Point(136, 32);
			this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
			this.comboBoxDatabaseType.Size = new System.Drawing.Size(288, 21);
			this.comboBoxDatabaseType.TabIndex = 3;
			this.comboBoxDatabaseType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
			this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
			// 
			// labelDatabaseType
			// 
			this.labelDatabaseType.Location = new System.Drawing.Point(24, 32);
			this.labelDatabaseType.Name = "labelDatabaseType";
			this.labelDatabaseType.Size = new System.Drawing.Size(100, 16);
			this.labelDatabaseType.TabIndex = 5;
			this.labelDatabaseType.Text = "Database Type:";
			// 
			// textBoxName
			// 
			this.textBoxName.CharacterCasing = CharacterCasing.Upper;
			this.textBoxName.Location = new System.Drawing.Point(136, 192);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(288, 20);
			this.textBoxName.TabIndex = 4;
			this.textBoxName.Text = "";
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(24, 192);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(100, 16);
			this.labelName.TabIndex = 6;
			this.labelName.Text = "Database Name:";
			// 
			// labelServerName
			// 
			this.labelServerName.Location = new System.Drawing.Point(24, 72);
			this.labelServerName.Name = "labelServerName";
			this.labelServerName.Size = new System.Drawing.Size(100, 16);
			this.labelServerName.TabIndex = 7;
			this.labelServerName.Text = "Local Server:";
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(24, 152);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(100, 16);
			this.labelPassword.TabIndex = 8;
			this.labelPassword.Text = "Password:";
			// 
			// labelLoginName
			// 
			this.labelLoginName.Location = new System.Drawing.Point(24, 112);
			this.labelLoginName.Name = "labelLoginName";
			this.labelLoginName.Size = new System.Drawing.Size(100, 16);
			this.labelLoginName.TabIndex = 9;
			this.labelLoginName.Text = "Login Name:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(136, 152);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(288, 20);
			this.textBoxPassword.TabIndex = 1;
			this.textBoxPassword.Text = "";
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
			this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
			this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(136, 112);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(288, 20);
			this.textBoxUserName.TabIndex = 0;
			this.textBoxUserName.Text = "";
			this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
			this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
			this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
			this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
			// 
			// ApedUpgradeDatabaseCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxConnection,
																		  this.groupBoxTitle});
			this.Name = "ApedUpgradeDatabaseCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedUpgradeDatabaseCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedUpgradeDatabaseCtl_Load);
			this.Leave += new System.EventHandler(this.ApedUpgradeDatabaseCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxConnection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Runs on Load and again each time the control becomes visible, so the password box gets
		/// focus even after the constructor focused the login box.
		/// </summary>
		private void ApedUpgradeDatabaseCtl_Load(object sender, System.EventArgs e)
		{
			textBoxPassword.Focus();
		}

		/// <summary>
		/// Three stages in order: the bCheck gate, cheap checks on the cached fields, and then a
		/// live login to the server. The five values are written to myApedDatabase only after all
		/// of them pass. DatabaseAlias is never written here.
		/// </summary>
		private void ApedUpgradeDatabaseCtl_Leave(object sender, System.EventArgs e)
		{		
			if (ApedGlobal.bCheck == true)
			{
				if (ValidateInput1() == true)
				{
					if (ValidateLinkAndServer() == true)
					{				
						myApedDatabase.Name = databaseName;
						myApedDatabase.UserName = userName;
						myApedDatabase.Password = userPassword;

						myApedDatabase.ServerName = serverName;
						myApedDatabase.ServerType = databaseType;
					}
				}
			}			
		}

		private void ApedUpgradeDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{		
			if (this.Visible == true)
			{
				ApedUpgradeDatabaseCtl_Load(sender, e);
			}		
		}

		/// <summary>
		/// Hovering over the type, login or password fields clears bCheck. In this class only the
		/// constructor sets it back to true.
		/// </summary>
		private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;

		}

		private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{			
		}

		/// <summary>
		/// Stores the trimmed text of the selected item as databaseType, and warns and clears the
		/// combo when that text is the Oracle constant.
		/// </summary>
		private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxDatabaseType.SelectedItem != null)
			{
				databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
				if (databaseType == ApedUpgradeDatabaseCtl.DBTYPE_ORACLE)
				{
					MessageBox.Show("It is not supported for Oracle databases", "APED", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxDatabaseType.Text = "";
					comboBoxDatabaseType.Focus();
				}
			}
		}

		private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
		{			
		}

		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{			
		}

		/// <summary>
		/// Whitespace-only input counts as empty; for example "  sa " is stored as "sa".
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

		private void textBoxPassword_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxPassword_Enter(object sender, System.EventArgs e)
		{			
		}

		/// <summary>
		/// Leading and trailing spaces are dropped before the password is validated or stored; for
		/// example "  pw  " becomes "pw".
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

		private void textBoxName_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores the name trimmed and invariant-uppercased; for example " test db " becomes "TEST
		/// DB".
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

		/// <summary>
		/// Checks the cached fields in a fixed order: type, server, login, password, then name.
		/// Only the first empty one is reported; it gets a warning and focus, and the method
		/// returns false.
		/// </summary>
		private bool ValidateInput1()
		{
			if (databaseType == "")
			{
				MessageBox.Show("A database type must be specified", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}
			else if (serverName == "")
			{
				MessageBox.Show("A server must be selected", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxServerName.Focus();
				return false;
			}				
			else if (userName == "")
			{
				MessageBox.Show("The login name is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			else if (userPassword == "")
			{
				MessageBox.Show("The password is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}
			else if (databaseName == "")
			{
				MessageBox.Show("A database name is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxName.Focus();
				return false;
			}	
			return true;
		}

		/// <summary>
		/// Runs the same checks as ValidateInput1 but reads the controls' text directly, and does
		/// not check the database name.
		/// </summary>
		private bool ValidateInput2()
		{
			if (comboBoxDatabaseType.Text.Trim() == "")
			{
				MessageBox.Show("A database type must be specified", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxDatabaseType.Focus();
				return false;
			}
			else if (textBoxServerName.Text.Trim() == "")
			{
				MessageBox.Show("A server must be selected", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxServerName.Focus();
				return false;
			}
			else if (textBoxUserName.Text.Trim() == "")
			{
				MessageBox.Show("The login name is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxUserName.Focus();
				return false;
			}
			else if (textBoxPassword.Text.Trim() == "")
			{
				MessageBox.Show("The password is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}	
			return true;
		}

		/// <summary>
		/// Any false from ValidateUser is reported as a password problem, including an unrecognised
		/// database type.
		/// </summary>
		private bool ValidateLinkAndServer()
		{
			if (ValidateUser(databaseType, serverName, userName, userPassword)==false)
			{
				string message = System.String.Concat("Linking to the server failed. Check your input for Password.");
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxPassword.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Linear scan over the SortedList keys: each key is uppercased, but the argument is
		/// compared as given, so it must already be uppercase to match.
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			for (int i = 0; i < myApedDatabases.Count; i++)
			{
				string name = myApedDatabases.GetKey(i).ToString();
				if (name.ToUpperInvariant() == databaseName)
				{
					return true;
				}
			}
			return false;
		}

		#region IApedDatabases Related Stuff

		/// <summary>
		/// These properties read and write the raw fields with no trimming or uppercasing, and
		/// setting them does not update the text boxes.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return databaseName;
			}
			set
			{
				databaseName = value;
			}
		}

		public string DatabaseAlias
		{
			get
			{
				return databaseAlias;
			}
			set
			{
				databaseAlias = value;
			}
		}

		public string DatabaseType
		{
			get
			{
				return databaseType;
			}
			set
			{
				databaseType = value;
			}
		}
		
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}

		public string UserPassword
		{
			get
			{
				return userPassword;
			}
			set
			{
				userPassword = value;
			}
		}

		public string ServerName
		{
			get
			{
				return serverName;
			}
			set
			{
				serverName = value;
			}
		}

		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
		}
		
		public void GetUserPassword (IDatabase database, out string userPassword)
		{
			userPassword = null;		
		}

		/// <summary>
		/// Returns true only when the type is SQL Server, the login succeeds, and no database on
		/// the server has the same name, compared case-insensitively; true therefore means the name
		/// is free.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, 
			string userName, string userPassword, string databaseName)
		{
			// The type match is case-insensitive, so "sql server" is accepted here, unlike the
			// exact comparison in CreateNewDatabase.
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();
	
				SQLDMO.SQLServer sqlServer =null;
				// This overload fills sqlServer with the connected server object whose Databases
				// are enumerated below.
				bool result = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);

				if (result == false)
				{
					return false;
				}

				System.Collections.IEnumerator myEnumr = sqlServer.Databases.GetEnumerator();
				while (myEnumr.MoveNext())
				{
					SQLDMO.Database oDB = (SQLDMO.Database) myEnumr.Current;
			
					string name = oDB.Name;
					name = name.ToUpperInvariant();
					if (name.CompareTo(databaseName) == 0)
					{
						return false;
					}					
				}
				return true;
			}
			return false;
		}

		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}
		
		/// <summary>
		/// Looks for serverName among the SQL Servers that SQLDMO reports as available, ignoring
		/// case; any exception while listing them yields false.
		/// </summary>
		public bool ValidateServerName(string databaseType, string serverName)
		{		
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList list = null;
				try
				{
					SQLDMO.ApplicationClass apClass = new SQLDMO.ApplicationClass();
					list = apClass.ListAvailableSQLServers();

					// The SQLDMO name list is indexed from 1 through Count, so the loop starts at
					// 1.
					for (int i = 1; i <= list.Count; i++)
					{
						string name = list.Item(i);
						if (name != null)
						{
							if (name.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant())== 0)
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
		/// Only SQL Server logins are attempted; any other type returns false without contacting a
		/// server.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				return ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
			}				
			else
			{
				return false;
			}			
		}	
					
		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{			
			return false;
		}

		/// <summary>
		/// Leaves database null on every failure path; errors are shown in a message box rather
		/// than thrown to the caller.
		/// </summary>
		public void CreateNewDatabase(string databaseType, string serverName, 	
			string databaseName, string userName, string userPassword, 	
			string creator_Pwd, out IDatabase database)			
		{
			database = null;
			try
			{				
				// This is an exact, case-sensitive match against "SQL Server"; any other value,
				// including "sql server", gets the Oracle message.
				if (databaseType.CompareTo(ApedUpgradeDatabaseCtl.DBTYPE_SQLSERVER) == 0)
				{
					SqlServerDatabase sqlServerDB = new SqlServerDatabase();
					string databasePath = "";
					string logPath = "";
					string aspen_appl_Pwd = creator_Pwd;
					// databaseName is passed twice, as the first and the fifth argument, and
					// creator_Pwd is passed as the last one.
					sqlServerDB.CreateNew(databaseName,  serverName, 
						userName,  userPassword, databaseName, databasePath, logPath, 
						aspen_appl_Pwd);
					database = (IDatabase)sqlServerDB;			
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases", "APED", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}			
			catch (GatewayException e)
			{
				MessageBox.Show(e.Message, "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			catch (Exception e)
			{
				MessageBox.Show("An error occurred creating the database: " + e.Message, "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		public void RegisterDatabase(string databaseType, string databaseAlias, 
			string serverName,
			string databaseName, string userName, string userPassword, out IDatabase database)
		{			
			database = null;

		}

		public void DeleteDatabase(IDatabase database)
		{
		}

        public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, 
			string databaseName, string userName, string userPassword, 
			string backupToFileName)
		{
			return false;
		}

		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, 
			string databaseName, string userName, string userPassword, 
			string restoreFromFileName)
		{
			return false;
		}

		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, 
			string sourceDatabaseName, string sourceUserName, string sourceUserPassword,
			string destServerName, string destDatabaseName, string destUserName, 
			string destUserPassword)
		{
			return false;
		}
		
		#endregion IApedDatabases Related Stuff		
			
	}
}
