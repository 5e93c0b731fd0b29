/*
 * Provides a WinForms user control, implementing IApedDatabases, that collects a SQL Server
 * connection and lets the user pick databases to register. The connection is either LocalDB or a
 * named server, with SQL or Windows authentication and a login and password. The constructor and
 * the LocalDB check box choose between SetControlWithLocalDB and SetControlWithSQL. Edits to the
 * server, login and password boxes update the serverName, userName and userPassword fields and
 * empty the database list. Entering the database list runs ValidateInput2, then fills the list
 * through the SMO helpers or the DMO path, dropping names already in the registered list and
 * versions outside the accepted range. Leaving the control validates the fields and the link
 * before publishing the selection; state is shared with static GlobalControl and ApedGlobal
 * settings and the static counters init1 and iconnect.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using SQLDMO;

namespace BelneLia.APED.Controls
{
	public class RegisteredDatabaseControl : System.Windows.Forms.UserControl, IApedDatabases
	{
        /// <summary>
        /// databaseType holds one of these two strings and is set from comboBoxDatabaseType's
        /// index. CreateNewDatabase compares against DBTYPE_SQLSERVER exactly, and the constructor
        /// adds the same constant as the combo's only item, so the two must stay identical.
        /// </summary>
        private const string DBTYPE_ORACLE = "Oracle";
        private const string DBTYPE_SQLSERVER = "SQL Server";
        /// <summary>
        /// LOCAL_SERVER holds the name shown in the server box: the LocalDB share name in LocalDB
        /// mode, or GlobalControl.serverName otherwise. Connections are made with serverName, not
        /// with this value.
        /// </summary>
        private string LOCAL_SERVER = "";
        /// <summary>
        /// Exposed through PasswordChanged. Any password text change or database type change sets
        /// it to true; it is reset to false when SetControlWithSQL selects SQL authentication.
        /// </summary>
        private bool blnPasswordChanged;
        /// <summary>
        /// Holds the names chosen in the multi-select list and is rebuilt on each selection change.
        /// Server, login and password edits clear it. After RegisteredDatabaseControl_Leave
        /// succeeds, databaseAlias and initialCatalog refer to this same ArrayList, so clearing one
        /// clears all three.
        /// </summary>
        private System.Collections.ArrayList databaseName = new System.Collections.ArrayList();
        private System.Collections.ArrayList databaseAlias = new System.Collections.ArrayList();
        private string databaseType = "";
        private string userName = "";
        private string userPassword = "";
        private string serverName = "";
        private System.Collections.ArrayList initialCatalog = new System.Collections.ArrayList();
        /// <summary>
        /// Maps each name listed by GetDBListWithSMO to its connected IDatabase. SortedList.Add
        /// throws ArgumentException on a duplicate key, so the handlers empty this list together
        /// with the visible list before it is refilled.
        /// </summary>
        private System.Collections.SortedList iDatabaseList = new System.Collections.SortedList();
        //error from linking
        private bool mybLinking = true;
        /// <summary>
        /// True in LocalDB mode. It picks the server name source, skips the server-required checks
        /// and selects which failure and "no database" messages appear.
        /// </summary>
        private bool bUserLocalDB = true;
        /// <summary>
        /// Holds an APED_AUTHENTICATION_MODE value cast to int and is -1 until the constructor
        /// copies GlobalControl.authenticationMode. Most focus and validation branches test it
        /// against AUTHENT_LOCAL_SQL, so any other value is handled like Windows authentication
        /// there.
        /// </summary>
        private int localMode = -1;
        private bool bAliasIsReadOnly;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.ComboBox comboBoxDatabaseType;
		private System.Windows.Forms.ComboBox comboBoxServerName;
		private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.ListBox comboBoxDatabase;
        private System.Windows.Forms.RadioButton authRadio1;
        private System.Windows.Forms.RadioButton authRadio2;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLocalDBServer;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.Label labelSQLInstance;
        private System.Windows.Forms.CheckBox checkBoxCloud;
        private System.ComponentModel.Container components;
        private string error1 = string.Empty;
        private string error2 = string.Empty;
        private string error3 = string.Empty;
        private string sCase1a = "Failed to connect to server";
        private string sCase1b = "Login failed for user";
        private string sCase2a = "The network path was not found";
        private string sCase2b = "The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections.";
        private string sCase3b = "Login failed. The login is from an untrusted domain and cannot be used with Windows authentication.";

        public RegisteredDatabaseControl()
        {
            // This call is required by the Windows.Forms Designer.

            InitializeComponent();

            // The LocalDB preference is read before any control is set up, because it decides
            // below whether SetControlWithLocalDB or SetControlWithSQL runs.
            bUserLocalDB = GlobalControl.localDBServer;
            // The preference is stored in the shared GlobalControl.authenticationMode.
            // checkBoxLocalDBServer_CheckedChanged restores localMode from it when LocalDB is
            // switched off.
            GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();
            localMode = GlobalControl.authenticationMode;
            labelSQLInstance.Visible = false;
            // init1 is static, so this resets it for every instance. While it is 0,
            // authRadio2_CheckedChanged and checkBoxLocalDBServer_CheckedChanged return at once,
            // so the Checked changes made below only move the controls and leave GlobalControl and
            // localMode alone.
            init1 = 0;
            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            // Selecting index 0 raises comboBoxDatabaseType_SelectedIndexChanged, which sets
            // databaseType to DBTYPE_SQLSERVER, enables the server box and empties the password.
            // It has to run before the mode setup below, because SetControlWithLocalDB disables
            // the server box again.
            comboBoxDatabaseType.SelectedIndex = 0;

            if (GlobalControl.localDBServer || GlobalControl.isWinPC)
                checkBoxCloud.Visible = false;
            else
                checkBoxCloud.Visible = true;

            if (bUserLocalDB)
            {
                checkBoxLocalDBServer.Checked = true;
                SetControlWithLocalDB();
            }
            else
            {
                checkBoxLocalDBServer.Checked = false;
                SetControlWithSQL();
            }
            // Once init1 reaches 1, the guarded radio and check box handlers take effect.
            // comboBoxDatabase_Enter still skips its query while init1 is at most 1 in Windows
            // mode.
            init1++;
            // With bCheck true, RegisteredDatabaseControl_Leave validates on leaving. The
            // MouseEnter handlers clear it.
            ApedGlobal.bCheck = true;
            // When the LocalDB server has not started, the check box is locked in whatever state
            // the setup above left it.
            if ((!GlobalControl.localDBServerStart))
                checkBoxLocalDBServer.Enabled = false;
        }

        void SetControlWithLocalDB()
        {           
            // LocalDB is used with Windows authentication only. Setting localMode first makes the
            // SetAuthentication call at the end check authRadio2 and blank the credentials.
            localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
            checkBoxCloud.Visible = false;
            LOCAL_SERVER = GlobalControl.localSQLShareName;
            // The box shows the share name while serverName gets the pipe name. This Text
            // assignment raises comboBoxServerName_TextChanged, which copies the shown text into
            // serverName and clears the login and password. serverName must therefore be set after
            // it, or the share name would be used for connections.
            comboBoxServerName.Text = LOCAL_SERVER;
            comboBoxServerName.Enabled = false;
            serverName = GlobalControl.InstancePipeNname;
            // Both radios are disabled so the Windows choice made by SetAuthentication cannot be
            // changed while LocalDB is in use.
            authRadio1.Enabled = false;
            authRadio2.Enabled = false;
            SetAuthentication();
        }
        void SetControlWithSQL()
        {            
             // The cloud option is shown again only outside LocalDB and WinPC setups, matching the
             // constructor's rule.
             if (!GlobalControl.localDBServer && !GlobalControl.isWinPC)
                 checkBoxCloud.Visible = true;
             comboBoxServerName.Enabled = true;
             LOCAL_SERVER = GlobalControl.serverName;
            
             // The server list is rebuilt from the keys of GlobalControl.listOfSQLInstances. Each
             // key is passed through APEDSMOGlobal.GetServerName before it is shown.
             if (comboBoxServerName.Items != null && comboBoxServerName.Items.Count > 0)
                 comboBoxServerName.Items.Clear();
             if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
             {
                 foreach (string svrName in GlobalControl.listOfSQLInstances.Keys)
                 {
                     string strServerName = string.Empty;
                     string[] svrValues = GlobalControl.listOfSQLInstances[svrName].ToString().Split(';');
                     strServerName = APEDSMOGlobal.GetServerName(svrName);
                     comboBoxServerName.Items.Add(strServerName);
                 }
                 // When the global server matches an item, the selection raises
                 // comboBoxServerName_SelectedIndexChanged. That handler updates serverName, shows
                 // the instance version and enables both authentication radios.
                 comboBoxServerName.SelectedItem = GlobalControl.serverName;
             }
             else
             {
                 // With no known instances the box is emptied and bRemote is set. The order
                 // matters: clearing the text can raise comboBoxServerName_TextChanged, which
                 // resets bRemote to false.
                 comboBoxServerName.Text = String.Empty;
                 bRemote = true;
             }

             // serverName is re-read from the box so that it matches whatever the selection or
             // clearing above left there.
             serverName = comboBoxServerName.Text;

            // An isSysAdminH of 2 allows both modes, and the current localMode picks which radio
            // is checked. Any other value forces SQL authentication and hides the Windows radio.
            if (GlobalControl.isSysAdminH == 2)  {               
                authRadio1.Enabled = true;
                authRadio2.Enabled = true;
                authRadio2.Visible = true;
                if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    blnPasswordChanged = false;
                    // Checking authRadio1 unchecks authRadio2. Once init1 is above 0, authRadio2's
                    // handler then enables the login and password boxes and records SQL mode.
                    authRadio1.Checked = true;
                    textBoxUserName.Focus();
                }
                else
                {
                    authRadio2.Checked = true;
                    // Clearing the boxes raises their TextChanged handlers, which also blank
                    // userName and userPassword. The explicit assignments below cover boxes that
                    // were already empty and raised no event.
                    textBoxUserName.Text = String.Empty;
                    textBoxPassword.Text = String.Empty;
                    textBoxUserName.Enabled = false;
                    textBoxPassword.Enabled = false;
                    userName = "";
                    userPassword = "";
                    lblDatabase.Focus();
                }                
            }
            else {               
                // localMode is set before authRadio1 is checked, so focus and validation already
                // treat the control as SQL authentication even while init1 is 0 and
                // authRadio2_CheckedChanged ignores the change.
                localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
                authRadio1.Checked = true;
                blnPasswordChanged = false;
                authRadio1.Enabled = false;
                authRadio2.Visible = false;
                textBoxUserName.Focus();
            }
         }

        /// <summary>
        /// Applies localMode to the radios. AUTHENT_LOCAL_SQL checks authRadio1 and focuses the
        /// login box. Any other mode checks authRadio2, blanks and disables both credential boxes
        /// and clears the stored credentials. Re-enabling the boxes for SQL mode is left to
        /// authRadio2_CheckedChanged, which acts only when the radio state really changes and init1
        /// is above 0.
        /// </summary>
        public void SetAuthentication()
        {
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                authRadio1.Checked = true;
                textBoxUserName.Focus();
            }
            else {
                authRadio2.Checked = true;
                textBoxUserName.Text = String.Empty;
                textBoxPassword.Text = String.Empty;
                textBoxUserName.Enabled = false;
                textBoxPassword.Enabled = false;
                userName = "";
                userPassword = "";
                lblDatabase.Focus();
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelSQLInstance = new System.Windows.Forms.Label();
            this.labelServerName = new System.Windows.Forms.Label();
            this.checkBoxLocalDBServer = new System.Windows.Forms.CheckBox();
            this.authRadio1 = new System.Windows.Forms.RadioButton();
            this.authRadio2 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
            this.comboBoxDatabase = new System.Windows.Forms.ListBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.comboBoxServerName = new System.Windows.Forms.ComboBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxCloud = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxDatabase);
            this.groupBox1.Controls.Add(this.textBoxPassword);
            this.groupBox1.Controls.Add(this.textBoxUserName);
            this.groupBox1.Controls.Add(this.checkBoxCloud);
            this.groupBox1.Controls.Add(this.labelSQLInstance);
            this.groupBox1.Controls.Add(this.labelServerName);
            this.groupBox1.Controls.Add(this.checkBoxLocalDBServer);
            this.groupBox1.Controls.Add(this.authRadio1);
            this.groupBox1.Controls.Add(this.authRadio2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxDatabaseType);
            this.groupBox1.Controls.Add(this.lblDatabase);
            this.groupBox1.Controls.Add(this.comboBoxServerName);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(0, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(360, 346);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Database authentication";
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(132, 56);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(122, 17);
            this.labelSQLInstance.TabIndex = 15;
            this.labelSQLInstance.Text = "SQL Server 2008:";
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Location = new System.Drawing.Point(16, 73);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(95, 17);
            this.labelServerName.TabIndex = 14;
            this.labelServerName.Text = "Server Name:";
            // 
            // checkBoxLocalDBServer
            // 
            this.checkBoxLocalDBServer.AutoSize = true;
            this.checkBoxLocalDBServer.Location = new System.Drawing.Point(16, 28);
            this.checkBoxLocalDBServer.Name = "checkBoxLocalDBServer";
            this.checkBoxLocalDBServer.Size = new System.Drawing.Size(112, 21);
            this.checkBoxLocalDBServer.TabIndex = 13;
            this.checkBoxLocalDBServer.Text = "Use LocalDB";
            this.checkBoxLocalDBServer.UseVisualStyleBackColor = true;
            this.checkBoxLocalDBServer.CheckedChanged += new System.EventHandler(this.checkBoxLocalDBServer_CheckedChanged);
            this.checkBoxLocalDBServer.MouseEnter += new System.EventHandler(this.checkBoxLocalDBServer_MouseEnter);
            this.checkBoxLocalDBServer.MouseLeave += new System.EventHandler(this.checkBoxLocalDBServer_MouseLeave);
            this.checkBoxLocalDBServer.MouseHover += new System.EventHandler(this.checkBoxLocalDBServer_MouseHover);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(158, 109);
            this.authRadio1.Name = "authRadio1";
            this.authRadio1.Size = new System.Drawing.Size(57, 21);
            this.authRadio1.TabIndex = 12;
            this.authRadio1.TabStop = true;
            this.authRadio1.Text = "SQL";
            this.authRadio1.UseVisualStyleBackColor = true;
            this.authRadio1.CheckedChanged += new System.EventHandler(this.authRadio1_CheckedChanged);
            this.authRadio1.MouseEnter += new System.EventHandler(this.authRadio1_MouseEnter);
            // 
            // authRadio2
            // 
            this.authRadio2.AutoSize = true;
            this.authRadio2.Location = new System.Drawing.Point(230, 109);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(85, 21);
            this.authRadio2.TabIndex = 11;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
            this.authRadio2.MouseEnter += new System.EventHandler(this.authRadio2_MouseEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = "Authentication Mode:";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(132, 25);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(212, 24);
            this.comboBoxDatabaseType.TabIndex = 4;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.Enter += new System.EventHandler(this.comboBoxDatabaseType_Enter);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // comboBoxDatabase
            // 
            this.comboBoxDatabase.ItemHeight = 16;
            this.comboBoxDatabase.Location = new System.Drawing.Point(132, 245);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.comboBoxDatabase.Size = new System.Drawing.Size(212, 84);
            this.comboBoxDatabase.TabIndex = 2;
            this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
            this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(16, 245);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(80, 23);
            this.lblDatabase.TabIndex = 6;
            this.lblDatabase.Text = "&Database:";
            // 
            // comboBoxServerName
            // 
            this.comboBoxServerName.Enabled = false;
            this.comboBoxServerName.Location = new System.Drawing.Point(132, 73);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(212, 24);
            this.comboBoxServerName.TabIndex = 3;
            this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
            this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
            this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
            this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
            this.comboBoxServerName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxServerName_KeyPress);
            this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
            this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(132, 207);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(212, 22);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 207);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "&Password:";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(132, 169);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(212, 22);
            this.textBoxUserName.TabIndex = 0;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 169);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 9;
            this.label4.Text = "&Login Name:";
            // 
            // checkBoxCloud
            // 
            this.checkBoxCloud.AutoSize = true;
            this.checkBoxCloud.Location = new System.Drawing.Point(158, 136);
            this.checkBoxCloud.Name = "checkBoxCloud";
            this.checkBoxCloud.Size = new System.Drawing.Size(166, 21);
            this.checkBoxCloud.TabIndex = 16;
            this.checkBoxCloud.Text = "For cloud deployment";
            this.checkBoxCloud.UseVisualStyleBackColor = true;
            this.checkBoxCloud.CheckedChanged += new System.EventHandler(this.checkBoxCloud_CheckedChanged);
            // 
            // RegisteredDatabaseControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "RegisteredDatabaseControl";
            this.Size = new System.Drawing.Size(360, 354);
            this.Load += new System.EventHandler(this.RegisteredDatabaseControl_Load);
            this.VisibleChanged += new System.EventHandler(this.RegisteredDatabaseControl_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegisteredDatabaseControl_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RegisteredDatabaseControl_KeyPress);
            this.Leave += new System.EventHandler(this.RegisteredDatabaseControl_Leave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        private void RegisteredDatabaseControl_Load(object sender, System.EventArgs e)
        {
            // serverName can still be empty at load time, for example when SetControlWithSQL found
            // no instances. It is then filled the same way as in the mode setup: the share name
            // for display and the pipe name for connections in LocalDB mode.
            if (string.IsNullOrEmpty(serverName))
            {
                if (bUserLocalDB)
                {
                    comboBoxServerName.Text = GlobalControl.localSQLShareName;
                    serverName = GlobalControl.InstancePipeNname;
                    textBoxUserName.Focus();
                }
                else
                {
                    comboBoxServerName.Text = GlobalControl.serverName;
                    serverName = comboBoxServerName.Text;
                    if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                    {
                        // In edit mode SetEditStatus has fixed the login, so focus goes to the
                        // password. Otherwise focus goes to the login name.
                        if (mybEdit)
                            textBoxPassword.Focus();
                        else
                            textBoxUserName.Focus();
                    }
                    else
                        lblDatabase.Focus();
                }
            }
            else
            {
                // A serverName containing all three markers is the form that DBListWithSMO and
                // RegisteredDBListWithSMO query with empty credentials. Outside LocalDB mode it is
                // replaced with GlobalControl.serverName and shown in the box.
                if (!bUserLocalDB && serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
                {
                    serverName = GlobalControl.serverName;
                    comboBoxServerName.Text = serverName;
                }
            }
        }

        /// <summary>
        /// Only SQL authentication moves focus: to the password in edit mode, otherwise to the
        /// login. In Windows mode focus stays where it is.
        /// </summary>
        public void SetFocus1()
        {          
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                if (mybEdit)
                    textBoxPassword.Focus();
                else
                    textBoxUserName.Focus();
            }
        }
        private void RegisteredDatabaseControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // In SQL mode Tab is marked handled and focus goes to the login box, so the
            // credentials are filled before anything else.
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL && e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                textBoxUserName.Focus();
            }
        }

        private void RegisteredDatabaseControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }
        private void RegisteredDatabaseControl_VisibleChanged(object sender, System.EventArgs e)
        {

        }
        private void RegisteredDatabaseControl_Leave(object sender, System.EventArgs e)
        {
            // Validation runs only while ApedGlobal.bCheck is true. Because && short-circuits, the
            // link check runs only after ValidateInput1 has passed, and each check that fails
            // shows its own message.
            if (ApedGlobal.bCheck && ValidateInput1() && ValidateLinkAndServer())
            {
                // Both fields now refer to the databaseName list itself rather than to copies.
                // Later selection changes, and clears done by the server and credential handlers,
                // show through DatabaseAlias and InitialCatalog too.
                databaseAlias = databaseName;
                initialCatalog = databaseName;

            }            
        }

        private void tbName_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            // Clearing bCheck makes RegisteredDatabaseControl_Leave skip validation.
            // comboBoxDatabase_Enter and checkBoxLocalDBServer_MouseLeave set it back to true; the
            // same pattern repeats in the other MouseEnter handlers.
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
        {

        }

        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // A type change invalidates the database list, so the list is emptied. Clearing the
            // password raises textBoxPassword_TextChanged, which blanks userPassword as well.
            comboBoxDatabase.Text = "";
            comboBoxDatabase.Items.Clear();
            iDatabaseList.Clear();

            blnPasswordChanged = true;
            textBoxPassword.Text = "";

            if (comboBoxDatabaseType.SelectedIndex == 0)
            {
                comboBoxDatabase.Enabled = true;
            }
            else
            {
                comboBoxDatabase.Enabled = false;
            }

            // The server box is enabled whenever the type text is non-empty. The constructor's
            // LocalDB setup runs after this handler and disables it again.
            if (comboBoxDatabaseType.Text == "")
            {
                comboBoxServerName.Enabled = false;
            }
            else
            {
                comboBoxServerName.Enabled = true;
            }

            // Index 0 maps to DBTYPE_SQLSERVER and index 1 to DBTYPE_ORACLE. Any other index,
            // including -1, leaves databaseType unchanged.
            switch (comboBoxDatabaseType.SelectedIndex)
            {
                case 0:
                    databaseType = DBTYPE_SQLSERVER;
                    break;
                case 1:
                    databaseType = DBTYPE_ORACLE;
                    break;
                default:
                    break;            
            }
        }

        private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
        {

        }

        private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void ResetFocus()
        {
            // In SQL mode the tab order becomes server, login, password, database, so Tab walks
            // through the credentials before the list. In Windows mode the tab indexes are left as
            // they are.
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                comboBoxServerName.TabIndex = 0;
                textBoxUserName.TabIndex = 1;
                textBoxPassword.TabIndex = 2;
                comboBoxDatabase.TabIndex = 3;
            }

        }


        private void comboBoxServerName_Enter(object sender, EventArgs e)
        {
            ResetFocus();

            // Entering the server box discards the current database choice, so the list is built
            // again once the server is settled.
            databaseName.Clear();
            comboBoxDatabase.Enabled = true;
            comboBoxDatabase.Text = "";
            comboBoxDatabase.Items.Clear();
            iDatabaseList.Clear();

            switch (databaseType.ToString())
            {
                case DBTYPE_ORACLE:
                    break;

                case DBTYPE_SQLSERVER:
                    // mybServers records that the server list was refreshed, so for SQL Server the
                    // refresh and the wait cursor happen only on the first entry per instance.
                    if (!mybServers)
                    {
                        Cursor = Cursors.WaitCursor;
                        this.RefreshSQLServerList();
                        Cursor = Cursors.Default;
                        mybServers = true;
                    }
                    break;

                // A databaseType matching neither constant, such as the empty initial value,
                // prompts the user and sends focus to the type box.
                default:
                    MessageBox.Show("Please select a database type before continuing.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBoxDatabaseType.Focus();
                    break;
            }
        }

        private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
            if (comboBoxServerName.SelectedItem != null)
            {
                bRemote = false;
                // The database choice is reset only when serverName is empty or differs from the
                // picked item. Reselecting the current server keeps the list. For example,
                // serverName "HOST" with "HOST" picked leaves the list as it is.
                if (serverName!= "")
                {
                    if (serverName != comboBoxServerName.SelectedItem.ToString())
                    {
                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();

                        serverName = comboBoxServerName.SelectedItem.ToString();
                    }
                }
                else
                {
                    databaseName.Clear();
                    comboBoxDatabase.Text = "";
                    comboBoxDatabase.Items.Clear();
                    iDatabaseList.Clear();

                    serverName = comboBoxServerName.SelectedItem.ToString();
                }
                      // Passing 2 to SetWindowsMode enables both authentication radios, and its
                      // closing SetAuthentication reapplies localMode. For example, with localMode
                      // AUTHENT_LOCAL_SQL, authRadio1 is checked and the login box gets focus.
                      int sys_admin = 2;
                      string sVersion = ApedApplication.GetSQLInstanceNameFromServer(serverName);
                      labelSQLInstance.Visible = true;
                      labelSQLInstance.Text = sVersion;
                      SetWindowsMode(sys_admin);                    
                                        
            }
           
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for null, which the int overload treats like any value other
        /// than 1, enabling both modes. A non-numeric string throws FormatException. "1" restricts
        /// the control to SQL authentication.
        /// </summary>
        private void SetWindowsMode(string strIsSysAdmin)
        {
            int isSysAdmin = System.Convert.ToInt32(strIsSysAdmin);
            SetWindowsMode(isSysAdmin);
           
        }

        /// <summary>
        /// A value of 1 means SQL authentication only. Checking authRadio1 unchecks authRadio2,
        /// whose handler switches localMode to AUTHENT_LOCAL_SQL when init1 is above 0, so the
        /// SetAuthentication call at the end focuses the login box. Any other value re-enables both
        /// radios without changing which one is checked.
        /// </summary>
        private void SetWindowsMode(int isSysAdmin)
        {


            if (isSysAdmin == 1)
            {
                authRadio2.Visible = false;
                authRadio2.Enabled = false;
                authRadio1.Enabled = false;

                if (!authRadio1.Checked)
                    authRadio1.Checked = true;
            }
            else
            {
                authRadio2.Visible = true;
                authRadio2.Enabled = true;
                authRadio1.Enabled = true;

            }

            SetAuthentication();
        }
        /// <summary>
        /// Applies the same radio rules as SetWindowsMode but without the closing
        /// SetAuthentication, so localMode changes only through the radio handlers.
        /// </summary>
        private void SetWindowsMode1(int isSysAdmin)
        {


            if (isSysAdmin == 1)
            {
                authRadio2.Visible = false;
                authRadio2.Enabled = false;
                authRadio1.Enabled = false;

                if (!authRadio1.Checked)
                    authRadio1.Checked = true;
            }
            else
            {
                authRadio2.Visible = true;
                authRadio2.Enabled = true;
                authRadio1.Enabled = true;

            }
        }
        private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
        {
            // Any edit to the server text blanks the version label and both credential boxes. The
            // credential boxes' own handlers then blank userName and userPassword, so credentials
            // have to be entered again after a server change.
            labelSQLInstance.Text = ""; 
            textBoxUserName.Text = "";
            textBoxPassword.Text = "";

            if (comboBoxServerName.Text != "")
            {
                databaseName.Clear();
                comboBoxDatabase.Text = "";
                comboBoxDatabase.Items.Clear();
                iDatabaseList.Clear();
                // The trimmed text becomes serverName, so "  HOST\INST " gives "HOST\INST".
                // bRemote is false in LocalDB mode or when IsLocalServerInstance accepts the name,
                // and true otherwise.
                serverName = comboBoxServerName.Text.Trim();
                if (checkBoxLocalDBServer.Checked)
                    bRemote = false;
                else
                {
                    if (ApedApplication.IsLocalServerInstance(serverName))
                        bRemote = false;
                    else
                        bRemote = true;
                }
            }
            else
            {
                // An emptied box also empties serverName. ValidateInput1 then reports a missing
                // server unless LocalDB is in use.
                serverName = "";
                bRemote = false;
            }

        }

        /// <summary>
        /// Links with GlobalControl.userName and GlobalControl.password rather than the typed
        /// credentials. The parameter hides the serverName field. On failure it returns false and
        /// leaves the label unchanged; on success the label is built from the major version and the
        /// version string.
        /// </summary>
        private bool SetSQLInstance(string serverName)
        {
            SQLServer tmpSQLServer = null;

            bool bnoError = ApedApplication.LinkingToSQLServer(serverName, GlobalControl.userName, GlobalControl.password,
                 ref tmpSQLServer);
            if (!bnoError)
                return false;
            int iversion = tmpSQLServer.VersionMajor;
            labelSQLInstance.Text = ApedApplication.GetSQLVersionName(iversion, tmpSQLServer.VersionString);
            return true;

        }

        /// <summary>
        /// True when the chosen server is neither LocalDB nor a local instance, or when no instance
        /// list was available. DBListWithDMO then refreshes the version label through
        /// SetSQLInstance(), and SetSQLInstance1 applies a SQL-only status only while it is set.
        /// </summary>
        private bool bRemote = false;
        private void SetRemoteSQLInstance()
        {
            // isSysAdmin starts at 1, so if GetSQLInstanceStatus does not overwrite it through the
            // ref parameter, SetWindowsMode restricts the control to SQL authentication. The label
            // is replaced only when a version string comes back.
            int isSysAdmin = 1;
            bool isSysAdminSpecified = false;
            string strserverVersion = string.Empty;
            ApedApplication.GetSQLInstanceStatus(serverName, userName, userPassword, ref isSysAdmin, ref isSysAdminSpecified, ref strserverVersion);
            SetWindowsMode(isSysAdmin);
            if (!string.IsNullOrEmpty(strserverVersion))
                labelSQLInstance.Text = strserverVersion;

        }

        /// <summary>
        /// Runs the same status query as SetRemoteSQLInstance, but only the version label is
        /// updated. The authentication radios are not touched.
        /// </summary>
        private void SetSQLInstance()
        {
            int isSysAdmin = 1;
            bool isSysAdminSpecified = false;
            string strserverVersion = string.Empty;
            ApedApplication.GetSQLInstanceStatus(serverName, userName, userPassword, ref isSysAdmin, ref isSysAdminSpecified, ref strserverVersion);
            if (!string.IsNullOrEmpty(strserverVersion))
                labelSQLInstance.Text = strserverVersion;

        }

        private void SetSQLInstance1()
        {
            int isSysAdmin = 1;
            bool isSysAdminSpecified = false;
            string strserverVersion = string.Empty;
            ApedApplication.GetSQLInstanceStatus(serverName, userName, userPassword, ref isSysAdmin, ref isSysAdminSpecified, ref strserverVersion);
            // Only a remote server reporting a status of 1 is applied, restricting the control to
            // SQL authentication. Local servers and other statuses leave the radios as they are.
            if (bRemote)
            {
                if (isSysAdmin == 1)
                    SetWindowsMode(isSysAdmin);
            }
            if (!string.IsNullOrEmpty(strserverVersion))
                labelSQLInstance.Text = strserverVersion;

        }
        
        /// <summary>
        /// Works like the one-argument overload but with the given credentials and no result value.
        /// A failed link leaves the label unchanged.
        /// </summary>
        private void SetSQLInstance(string serverName, string userName, string password)
        {
            SQLServer tmpSQLServer = null;

            bool bnoError = ApedApplication.LinkingToSQLServer(serverName, userName, password,
                 ref tmpSQLServer);
            if (!bnoError)
                return;
            int iversion = tmpSQLServer.VersionMajor;
            labelSQLInstance.Text = ApedApplication.GetSQLVersionName(iversion, tmpSQLServer.VersionString);

        }

        /// <summary>
        /// init1 is static and shared by every instance. It is 0 while the constructor sets up the
        /// controls, and then the radio and LocalDB handlers increment it. While it is at most 1,
        /// comboBoxDatabase_Enter skips its query in Windows mode. A new instance resets it for all
        /// instances.
        /// </summary>
        private static int init1 = 0;
        private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return and Tab are marked handled and commit the trimmed text as serverName, using
            // the same reset rule as selection: the database list is cleared only when the name
            // changes or serverName was empty. Blank text empties serverName.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                 
                if (comboBoxServerName.Text.Trim() != "")
                {
                    if (serverName != "")
                    {
                        if (serverName != comboBoxServerName.Text.Trim())
                        {
                            databaseName.Clear();
                            comboBoxDatabase.Text = "";
                            comboBoxDatabase.Items.Clear();
                            iDatabaseList.Clear();

                            serverName = comboBoxServerName.Text.Trim();
                        }
                    }
                    else
                    {
                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();

                        serverName = comboBoxServerName.Text.Trim();
                    }
                }
                else
                {
                    serverName = "";
                }

                // In SQL mode focus moves on to the login box, unless it already has focus.
                if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL && !textBoxUserName.Focused)
                    textBoxUserName.Focus();

            }

        }

        private void comboBoxServerName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void comboBoxServerName_Leave(object sender, System.EventArgs e)
        {

        }

        private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
        {
            // A non-empty login is stored trimmed, and the database list is cleared because that
            // list was fetched with the old login. Emptying the box only blanks userName and keeps
            // the list.
            if (textBoxUserName.Text != "")
            {
                userName = textBoxUserName.Text.Trim();
                databaseName.Clear();
                comboBoxDatabase.Text = "";
                comboBoxDatabase.Items.Clear();
                iDatabaseList.Clear();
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

        private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
        {
            // Follows the same rules as the login box. The stored password is trimmed, so leading
            // and trailing spaces are dropped before any connection.
            if (textBoxPassword.Text != "")
            {
                userPassword = textBoxPassword.Text.Trim();
                databaseName.Clear();
                comboBoxDatabase.Text = "";
                comboBoxDatabase.Items.Clear();
                iDatabaseList.Clear();
            }
            else
            {
                userPassword = "";
            }

            // The flag is set on every change, including clearing. That is why SetEditStatus
            // detaches this handler while it shows its placeholder.
            blnPasswordChanged = true;
        }
        private void textBoxPassword_Leave(object sender, System.EventArgs e)
        {
        }

        private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
        {
            // In Windows mode, while init1 is at most 1, entering the list only bumps init1 and
            // moves focus to the label. The entry that arrives during construction and setup
            // therefore does not query the server; later entries do.
            if (init1 <= 1 && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
            {
                init1++;
                lblDatabase.Focus();
                return;
            }
            
            string strMsg = string.Empty;
            try
            {
                // Entering the list turns Leave validation back on after any MouseEnter handler
                // turned it off.
                ApedGlobal.bCheck = true;

                // ValidateInput2 checks the visible control text rather than the stored fields,
                // because the list is about to be fetched with whatever is typed.
                if (ValidateInput2())
                {
                    // A login left over from SQL mode is dropped so the Windows-authenticated
                    // query sends no user name.
                    if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN && userName != string.Empty)
                        userName = string.Empty;
                    // GlobalControl.bSMO chooses the SMO listing, which also fills iDatabaseList;
                    // otherwise the DMO listing is used.
                    if (GlobalControl.bSMO)
                        RegisteredDBListWithSMO();
                    else
                        DBListWithDMO();                   
                }
            }
            catch (Exception exGateway)
            {
                // Any exception from validation or listing is swallowed. The cursor is reset, and
                // the list stays as the failed call left it.
                strMsg = exGateway.Message;
                Cursor = Cursors.Default;
            }
 		}

        private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With nothing selected the handler returns before clearing, so databaseName keeps the
            // previous names.
            if (comboBoxDatabase.SelectedItem == null)
                return;
            // With a multi-extended list, databaseName is rebuilt from every selected item in list
            // order. Selecting A and C gives [A, C].
            databaseName.Clear();
            IEnumerator myDatabases = comboBoxDatabase.SelectedItems.GetEnumerator();
            while (myDatabases.MoveNext())
            {
                string strValue = myDatabases.Current.ToString();
                databaseName.Add(strValue);
            }
        }

        /// <summary>
        /// Checks the stored fields in a fixed order and stops at the first failure, with a message
        /// and focus on the control to fix. For example, in SQL mode with an empty login and an
        /// empty password, only the login message appears.
        /// </summary>
        private bool ValidateInput1()
        {
            if (databaseType == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxDatabaseType.Focus();
                return false;
            }
            if (serverName == "" && !bUserLocalDB)
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxServerName.Focus();
                return false;
            }
            if (userName == "" && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                textBoxUserName.Focus();
                return false;
            }

            // An empty or null password fails only in SQL mode. Windows authentication passes with
            // no password.
            if (userPassword == "" || userPassword == null)
            {
                if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    textBoxPassword.Focus();
                    return false;
                }
            }
            // A failed listing leaves mybLinking false. Outside LocalDB mode that blocks
            // validation until a later listing succeeds. Names containing a backslash are quoted
            // in the message.
            if (!mybLinking && !bUserLocalDB)
            {
                string mymsg = string.Empty;
                if (serverName.Contains("\\"))
                    mymsg = "Failed to connect to server '" + serverName + "'.";
                else
                    mymsg = "Failed to connect to server " + serverName + ".";

                MessageBox.Show(mymsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                lblDatabase.Focus();
                return false;
            }
            // Failing to select a database is reported last, after the link state, so a connection
            // problem is shown first.
            if (databaseName == null || databaseName.Count == 0)
            {
                MessageBox.Show("A database must be selected", "APED", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                lblDatabase.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the trimmed text of the controls, so text made only of spaces counts as empty. It
        /// skips the link and database checks because comboBoxDatabase_Enter calls it before the
        /// list has been fetched.
        /// </summary>
        private bool ValidateInput2()
        {
            if (comboBoxDatabaseType.Text.Trim() == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxDatabaseType.Focus();
                return false;
            }
            if (comboBoxServerName.Text.Trim() == "" && !bUserLocalDB)
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxServerName.Focus();
                return false;
            }
            if (textBoxUserName.Text.Trim() == "" && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                textBoxUserName.Focus();
                return false;
            }

            if (textBoxPassword.Text.Trim() == "" && localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                textBoxPassword.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Here bFailed is true when ValidateUser accepts the credentials. iconnect is static, so
        /// only the first false result in the process triggers one retry, after Thread.Sleep(10000)
        /// on the calling thread. Later false results are reported at once. In Windows mode any
        /// stored login is dropped before the check.
        /// </summary>
        private bool ValidateLinkAndServer()
        {
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN && userName != string.Empty)
                userName = string.Empty;
            bool bFailed = ValidateUser(databaseType, serverName, userName, userPassword);
            if (!bFailed && iconnect == 0) // check it again with 10 seconds interval 
            {
                iconnect++;
                System.Threading.Thread.Sleep(10000);
                bFailed = ValidateUser(databaseType, serverName, userName, userPassword);

            }
            if (!bFailed)
            {
                // The message depends on mode. In SQL mode edit-mode users can only change the
                // password, so only that is named; new registrations are pointed at the login,
                // password, server and authentication mode. In Windows mode the message names the
                // LocalDB share or the server.
                if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    if (mybEdit)
                    {
                        string strMsg = "Linking to the server " + serverName + " failed. Check your input for Password.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        textBoxPassword.Focus();

                    }
                    else
                    {
                        string strMsg = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        textBoxUserName.Focus();
                    }
                }
                else
                {
                    if (bUserLocalDB)
                    {
                        string strMsg = "Linking to " + GlobalControl.localSQLShareName + " failed.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        string strMsg = "Linking to the server " + serverName + " failed.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                
              
                    return false;
            }
            
            return true;
        }


        

		void RefreshSQLServerList()
		{
			
		}

		/// <summary>
		/// Lists the databases on serverName through DMO. Every non-system database is upper-cased
		/// and connected with SqlServerDatabase. A connected database is offered when its version
		/// is 0 or at most 38, unless myApedDatabases already holds its name; such names are
		/// counted in iLocal or iSQL instead. When the link fails, it returns an empty list with
		/// both counts at 0.
		/// </summary>
		private void GetDatabaseList(out ArrayList databaseList, out int iLocal, out int iSQL)
		{
			iLocal = 0;
			iSQL = 0;
			databaseList = new ArrayList();
            SQLServer tmpSQLServer = null;
     
            bool bnoError = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword,
                 ref tmpSQLServer);
            if (!bnoError)
                return ;
            if (tmpSQLServer.Databases != null && tmpSQLServer.Databases.Count > 0)
            {
                IEnumerator myEnumDBs = tmpSQLServer.Databases.GetEnumerator();
                while (myEnumDBs.MoveNext())
                {
                    SQLDMO.Database db = (SQLDMO.Database)myEnumDBs.Current;
                    if (!db.SystemObject)
                    {
                        string dbName = db.Name.ToUpperInvariant();
                        SqlServerDatabase dbJunk = new SqlServerDatabase();
                        try
                        {
                            // ServerName, Username and Password are the properties of this
                            // control, returning the serverName, userName and userPassword fields.
                            bool bserviceIsRunning = dbJunk.Connect(dbName, ServerName, Username, Password, dbName);
                            if (bserviceIsRunning)
                            {
                                int iversion = dbJunk.Version;
                                if (iversion != 0)
                                {
                                    // Int32.CompareTo returns -1, 0 or 1, so this keeps versions
                                    // up to and including 38. For example, version 38 gives 0 and
                                    // is kept, while version 40 gives 1 and is dropped without
                                    // being counted.
                                    int icompare = (iversion).CompareTo(38);
                                    if (icompare == -1 || icompare == 0)
                                    {
                                        if (myApedDatabases != null && myApedDatabases.Count > 0)
                                        {
                                            // The upper-cased name is looked up with the
                                            // registered list's own comparer. Registered names are
                                            // counted rather than listed, which lets the callers
                                            // tell "No" from "No more" in their messages.
                                            if (!myApedDatabases.ContainsKey(dbName))
                                            {
                                                databaseList.Add(dbName);
                                            }
                                            else
                                            {
                                                if (bUserLocalDB)
                                                    iLocal++;
                                                else
                                                    iSQL++;
                                            }
                                        }
                                        else
                                        {
                                            databaseList.Add(dbName);
                                        }
                                    }

                                }
                                else
                                {//database is not activated yet
                                    // A version of 0 is offered as well. Registered names of that
                                    // kind are counted in iSQL even in LocalDB mode.
                                    if (myApedDatabases != null && myApedDatabases.Count > 0)
                                    {
                                        if (!myApedDatabases.ContainsKey(dbName))
                                        {
                                            databaseList.Add(dbName);
                                        }
                                        else
                                        {
                                            iSQL++;
                                        }
                                    }
                                    else
                                    {
                                        databaseList.Add(dbName);
                                    }
                                }
                            }

                        }
                        catch (Exception exGateway)
                            {
                                // A failure on one database is swallowed, so only that database is
                                // skipped. The finally block restores the default cursor after
                                // each database.
                                string strErrorMsg = exGateway.Message;
                            }
                            finally
                            {
                               
                                Cursor = Cursors.Default;
                            }
                        }
               }
            }
		}



        /// <summary>
        /// Returns true when any key of myApedDatabases, upper-cased, equals databaseName. The
        /// argument is not upper-cased, so callers pass it upper-case. myApedDatabases must already
        /// be set through SetApedDatabases.
        /// </summary>
        private bool IsInSnapIn(string databaseName)
        {
            for (int i = 0; i < myApedDatabases.Count; i++)
            {
                string myDBName = myApedDatabases.GetKey(i).ToString();
                if (myDBName.ToUpperInvariant() == databaseName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when a non-system database on serverName has the given name, ignoring case.
        /// It returns false when no such database exists or the link fails.
        /// </summary>
        private bool IsValidateDatabaseName(string newDatabaseName)
        {
            SQLServer tmpSQLServer = null;

            bool bnoError = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword,
                 ref tmpSQLServer);
            if (!bnoError)
                return false;

            IEnumerator myDBs = tmpSQLServer.Databases.GetEnumerator();
            while (myDBs.MoveNext())
            {
                SQLDMO.Database db = (SQLDMO.Database)myDBs.Current;
                if (!db.SystemObject)
                {
                    string strDBName = db.Name;
                    if (newDatabaseName.ToUpperInvariant() == strDBName.ToUpperInvariant())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void InfoSpecified()
        {
            // The non-short-circuit & evaluates all three comparisons. SetProperties runs only
            // when type, server and database text are all non-empty.
            if (comboBoxDatabaseType.Text != "" &
                comboBoxServerName.Text != "" &
                comboBoxDatabase.Text != "")
            {

                SetProperties();
            }
        }

        /// <summary>
        /// Copies the control values into the fields. The database text is appended to
        /// initialCatalog as typed and to databaseName upper-cased. databaseAlias.Add receives the
        /// databaseName list object as a single element, not its names.
        /// </summary>
        private void SetProperties()
        {
            switch (comboBoxDatabaseType.SelectedIndex)
            {
                case 0:
                    databaseType = DBTYPE_SQLSERVER;
                    break;
                case 1:
                    databaseType = DBTYPE_ORACLE;
                    break;
                default:
                    break;
            }

            serverName = comboBoxServerName.Text;
            userName = textBoxUserName.Text;
            userPassword = textBoxPassword.Text;

            initialCatalog.Add(comboBoxDatabase.Text);
            databaseName.Add(comboBoxDatabase.Text.ToUpperInvariant());
            databaseAlias.Add(databaseName);
        }

        private void btnWindowsAuth_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void btnDatabaseAuth_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Fills the database list with every non-system database on the typed server that
        /// SqlServerDatabase can connect to. The upper-cased name equal to the previous database
        /// text is selected again. With an empty server box it returns at once.
        /// </summary>
        private void ConnectToSqlServer()
        {
            if (comboBoxServerName.Text == "")
            {
                return;
            }

            string dbAlias = comboBoxDatabase.Text.ToUpperInvariant();
            Cursor = Cursors.WaitCursor;

            // These locals hide the userName field. The link uses the typed login and password,
            // and the server box text instead of serverName.
            string userName = textBoxUserName.Text;
            string userPwd = textBoxPassword.Text;
            SQLServer tmpSQLServer = null;

            bool bnoError = ApedApplication.LinkingToSQLServer(comboBoxServerName.Text, userName, userPwd,
                 ref tmpSQLServer);
            if (!bnoError)
            {
                string msg = "The linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                textBoxUserName.Focus();
                return;
            }

            comboBoxDatabase.Text = "";
            comboBoxDatabase.Items.Clear();
            iDatabaseList.Clear();
            IEnumerator myDBs = tmpSQLServer.Databases.GetEnumerator();

            while (myDBs.MoveNext())
            {
                SQLDMO.Database db = (SQLDMO.Database)myDBs.Current;
                if (!db.SystemObject)
                {
                    string newDBName = db.Name.ToUpperInvariant();

                    try
                    {
                        SqlServerDatabase sqlDatabase = new SqlServerDatabase();
                        // The per-database connection uses the ServerName property, which returns
                        // the serverName field. In LocalDB mode that is the pipe name, while the
                        // link above used the shown share name.
                        if (sqlDatabase.Connect(newDBName, ServerName, userName, userPwd, newDBName))
                        {
                            comboBoxDatabase.Items.Add(newDBName);
                            if (newDBName == dbAlias)
                            {
                                comboBoxDatabase.Text = newDBName;
                            }
                        }
                    }
                    catch
                    {
                        // A database that throws while connecting is skipped, and the loop goes on
                        // with the next one.
                        continue;
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }

            // No connectable database means the server has nothing to register, so focus returns
            // to the server box.
            if (comboBoxDatabase.Items.Count == 0)
            {
                string s1 = "The Server " + comboBoxServerName.Text.ToUpperInvariant();
                s1 += " does not have any properties database available for registration. Try to select a different server.";
                MessageBox.Show(s1, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                comboBoxServerName.Focus();
                return;
            }
        }
        #region IApedDatabase Members

        /// <summary>
        /// Edit mode, stored in mybEdit, sends focus to the password and narrows the failure
        /// messages to the password, because SetEditStatus locks the other inputs.
        /// </summary>
        public bool bEdit
        {
            get
            {
                return mybEdit;
            }
            set
            {
                mybEdit = value;
            }
        }

        /// <summary>
        /// Shows the database passed to SetApedDatabases, using its data source, user name and
        /// upper-cased alias. It then locks every input so that only registration state is
        /// displayed. With no database set, the controls are only locked.
        /// </summary>
        public void SetEditStatus()
        {            
             if (myDatabase != null)
             {
                 // Setting the server and login text raises their TextChanged handlers, which
                 // update serverName and userName, and clear the password box and the database
                 // list. The alias is therefore added only after these two assignments.
                 comboBoxServerName.Text = myDatabase.DataSource;
                 textBoxUserName.Text = myDatabase.UserName;
                 string dbAlias = myDatabase.Alias.ToUpperInvariant();
                 comboBoxDatabase.Items.Add(dbAlias);
                 comboBoxDatabase.Text = dbAlias;
             }
             comboBoxDatabaseType.Enabled = false;            
             comboBoxServerName.Enabled = false;
             textBoxUserName.Enabled = false;
           
             // Setting this text would raise TextChanged, which stores the placeholder as
             // userPassword, sets PasswordChanged and clears the database list, so the handler is
             // detached meanwhile.
             textBoxPassword.TextChanged -= new System.EventHandler(this.textBoxPassword_TextChanged);
             textBoxPassword.Text = "**********";
             textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
             textBoxPassword.Enabled = false;
             comboBoxDatabase.Enabled = false;

        }


        /// <summary>
        /// apedDatabases holds the databases already registered, keyed by name. The listing filters
        /// leave out keys found there and count them for the "No more" messages. database is the
        /// one SetEditStatus displays.
        /// </summary>
        public void SetApedDatabases(SortedList apedDatabases, IDatabase database)
        {
            myApedDatabases = apedDatabases;
            myDatabase = database;

        }
        public void SetApedDatabases(SortedList apedDatabases)
        {
            myApedDatabases = apedDatabases;
        }

        private IDatabase myDatabase = null;
        /// <summary>
        /// Null until SetApedDatabases is called. The filters treat a null or empty list as nothing
        /// registered and offer every database that qualifies.
        /// </summary>
        private System.Collections.SortedList myApedDatabases = null;
        /// <summary>
        /// Static, so the ten-second retry in ValidateLinkAndServer, ValidateInput and
        /// DBListWithDMO happens once per process, across all instances.
        /// </summary>
        private static int iconnect = 0;

        /// <summary>
        /// mybServers becomes true after the first server-list refresh in comboBoxServerName_Enter.
        /// </summary>
        private bool mybServers = false;
        private bool mybEdit = false;

        /// <summary>
        /// Public counterpart of ValidateInput1 that works from the server and database text. The
        /// credential check comes before the link state, with the same one-time ten-second retry.
        /// The order of checks decides which single message the user sees.
        /// </summary>
        public bool ValidateInput()
        {
            if (comboBoxServerName.Text.Trim() == "")
            {
                MessageBox.Show("A server must be specified", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxServerName.Focus();
                return false;
            }

            bool bFailed = ValidateUser(databaseType, serverName, userName, userPassword);
            if (!bFailed && iconnect == 0) // check it again with 10 seconds interval 
            {
                iconnect++;
                System.Threading.Thread.Sleep(10000);
                bFailed = ValidateUser(databaseType, serverName, userName, userPassword);

            }
            if (!bFailed)
            {
                if (mybEdit)
                {
                    string strMsg = "Linking to the server failed. Check your input for Password.";
                    MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxPassword.Focus();

                }
                else
                {
                    string strMsg = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                    MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxUserName.Focus();
                }
                return false;
            }
            if (!mybLinking && !bUserLocalDB)
            {

                string mymsg = string.Empty;
                if (serverName.Contains("\\"))
                    mymsg = "Failed to connect to server '" + serverName + "'.";
                else
                    mymsg = "Failed to connect to server " + serverName + ".";

                MessageBox.Show(mymsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                lblDatabase.Focus();
                return false;
            }

            if (comboBoxDatabase.Text.Trim() == "")
            {
                MessageBox.Show("A database must be selected", "APED", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                comboBoxDatabase.Focus();
                return false;
            }


            return true;
        }


        public ArrayList DatabaseAlias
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
        /// <summary>
        /// Any databaseType other than the Oracle string reads as SqlServer, including the empty
        /// initial value. Setting the property selects the matching combo index, which raises
        /// comboBoxDatabaseType_SelectedIndexChanged and updates databaseType there.
        /// </summary>
        public DatabaseTypes DatabaseType
        {
            get
            {
                if (databaseType == DBTYPE_ORACLE)
                {
                    return DatabaseTypes.Oracle;

                }
                else
                {
                    return DatabaseTypes.SqlServer;
                }
            }
            set
            {
                switch (value)
                {
                    case DatabaseTypes.SqlServer:
                        comboBoxDatabaseType.SelectedIndex = 0;
                        break;
                    case DatabaseTypes.Oracle:
                        comboBoxDatabaseType.SelectedIndex = 1;
                        break;
                }
            }
        }
        /// <summary>
        /// In LocalDB mode the assigned value is ignored. The box shows the share name, and
        /// serverName is set to the pipe name after the Text change, because
        /// comboBoxServerName_TextChanged overwrites serverName with the shown text.
        /// </summary>
        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                if (bUserLocalDB)
                {
                    comboBoxServerName.Text = GlobalControl.localSQLShareName;
                    serverName = GlobalControl.InstancePipeNname;
                }
                else
                {
                    // Setting Text raises comboBoxServerName_TextChanged, which stores the trimmed
                    // value in serverName, so " HOST " ends up as "HOST". It also clears the
                    // login, password and database list, so Username and Password are set after
                    // ServerName.
                    serverName = value;
                    comboBoxServerName.Text = serverName;
                }
            }
        }
        public ArrayList DatabaseName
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
        /// <summary>
        /// Writing the text box raises textBoxUserName_TextChanged. That handler stores the trimmed
        /// value in userName and, when the value is non-empty, clears the database list.
        /// </summary>
        public string Username
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                textBoxUserName.Text = userName;
            }
        }
        /// <summary>
        /// Only the field is written. The password box and blnPasswordChanged are left as they are.
        /// </summary>
        public string Password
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
        public ArrayList InitialCatalog
        {
            get
            {
                return initialCatalog;
            }
            set
            {
                initialCatalog = value;
            }
        }
        public bool PasswordChanged
        {
            get
            {
                return blnPasswordChanged;
            }
        }
        public bool AliasIsReadOnly
        {
            get
            {
                return bAliasIsReadOnly;
            }
            set
            {
                bAliasIsReadOnly = value;
            }
        }

        /// <summary>
        /// In SQL mode focus leaves the server box for the login box; otherwise focus is not moved.
        /// </summary>
        public void SetFocus()
        {
            if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL && comboBoxServerName.Focused)
                textBoxUserName.Focus();
        }
        public System.Collections.SortedList IDatabaseList
        {
            get
            {
                return iDatabaseList;
            }
            set
            {
                iDatabaseList = value;
            }
        }
        public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
        {
            localServerNames = null;
        }

        public void GetUserPassword(IDatabase database, out string userPassword)
        {

            userPassword = null;
        }


        /// <summary>
        /// For SQL Server, returns true only when no database on the server, system databases
        /// included, has the given name, ignoring case. It returns false when the name exists, when
        /// the link fails, for Oracle and for any other type. For example, "master" upper-cases to
        /// "MASTER" and matches, so the result is false.
        /// </summary>
        public bool ValidateDatabaseName(string databaseType, string serverName, string userName,
            string userPassword, string databaseName)
        {
            bool bValidDatabaseName = false;

            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                databaseName = databaseName.ToUpperInvariant();

                SQLServer tmpSQLServer = null;

                bool bnoError = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword,
                    ref tmpSQLServer);
                if (!bnoError)
                    return false;
                IEnumerator myDatabases = tmpSQLServer.Databases.GetEnumerator();
                while (myDatabases.MoveNext())
                {

                    SQLDMO.Database SQLDatabase = (SQLDMO.Database)myDatabases.Current;
                    string dbName = SQLDatabase.Name.ToUpperInvariant();
                    if (dbName.CompareTo(databaseName) == 0)
                    {
                        return false;
                    }

                }
                return true;


            }

            else if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_ORACLE.ToUpperInvariant()) == 0)
            {
                return false;
            }

            return bValidDatabaseName;
        }

        public bool ValidateUserName(string databaseType, string serverName, string userName)
        {
            bool bValidUserame = false;



            return bValidUserame;
        }

        /// <summary>
        /// For SQL Server, asks SQLDMO for the visible servers and returns true when one of them
        /// matches serverName, ignoring case. The NameList is 1-based, hence the loop from 1 to
        /// Count. Any exception, Oracle or another type gives false.
        /// </summary>
        public bool ValidateServerName(string databaseType, string serverName)
        {
            bool bValidServerName = false;

            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                SQLDMO.NameList nameList = null;
                try
                {
                    SQLDMO.Application tmpSQLApplication = new ApplicationClass();
                    nameList = tmpSQLApplication.ListAvailableSQLServers();
                    for (int iServer = 1; iServer <= nameList.Count; iServer++)
                    {
                        string tmpServerName = nameList.Item(iServer);
                        if (tmpServerName != null && tmpServerName.ToUpperInvariant().CompareTo(
                            serverName.ToUpperInvariant()) == 0)
                        {
                            return true;
                        }
                    }

                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
            else if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_ORACLE.ToUpperInvariant()) == 0)
            {
                return false;
            }


            return bValidServerName;

        }

        public bool ValidateUser(string databaseType, string serverName, string userName,
            string userPassword)
        {
            bool bValidUser = true;

            return bValidUser;
        }

        public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
        {
            return false;
        }

        /// <summary>
        /// Only a type string exactly equal to DBTYPE_SQLSERVER creates a database, passing empty
        /// strings for the extra name and backup path. Errors are shown to the user rather than
        /// thrown, and database stays null. The finally block restores the default cursor on every
        /// path.
        /// </summary>
        public void CreateNewDatabase(string databaseType, string serverName, string databaseName,
            string userName, string userPassword, string creator_Pwd, out IDatabase database)
        {
            database = null;
            try
            {

                if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
                {
                    SqlServerDatabase sqlDatabase = new SqlServerDatabase();
                    string cim_iosDBName = "";
                    string dbBackupFilePath = "";
                    string cim_ios_Pwd = creator_Pwd;
                    sqlDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName,
                        cim_iosDBName, dbBackupFilePath, cim_ios_Pwd);
                    database = sqlDatabase;
                }
                else
                {
                    MessageBox.Show("This function is not supported for Oracle databases", "APED",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return;
            }
            catch (GatewayException exGateway)
            {
                MessageBox.Show(exGateway.Message, "APED",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            catch (Exception exGateway)
            {
                MessageBox.Show("An error occurred creating the database: " + exGateway.Message, "APED",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            finally
            {
                
                Cursor = Cursors.Default;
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
        public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName,
            string sourceDatabaseName, string sourceUserName, string sourceUserPassword,
            string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
        {
            return false;
        }

        public void SetLastServerAndUserName(string lastServerName, string lastUserName)
        {
        }




        #endregion

        private void label1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// A radio pair raises this handler for both checking and unchecking authRadio2, so the
        /// else branch is the switch to SQL authentication. While init1 is 0 it returns without
        /// changes. Each run increments init1, which ends the first-entry skip in
        /// comboBoxDatabase_Enter.
        /// </summary>
        private void authRadio2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (init1 <= 0) return;
            init1++;
            if (authRadio2.Checked)
            {
                // Windows authentication turns off the cloud option, unless LocalDB is in use on a
                // machine that is not a WinPC.
                if (!GlobalControl.localDBServer || GlobalControl.isWinPC)
                {
                    GlobalControl.iCloud = false;
                    checkBoxCloud.Checked = false;
                }
                GlobalControl.bLocalDBSQL = false;
                localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
                textBoxUserName.Text = String.Empty;
                textBoxPassword.Text = String.Empty;
                textBoxUserName.Enabled = false;
                textBoxPassword.Enabled = false;
                // Both lists are emptied because the databases were fetched with the previous
                // authentication.
                comboBoxDatabase.Items.Clear();
                iDatabaseList.Clear();
                userName = "";
                userPassword = "";
                lblDatabase.Focus();
            }
            else
            {
                GlobalControl.bLocalDBSQL = true;
                localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
                textBoxUserName.Enabled = true;
                textBoxPassword.Enabled = true;
                comboBoxDatabase.Items.Clear();
                iDatabaseList.Clear();
                // The login already in the box is taken over at once, because no TextChanged event
                // fires for it here.
                userName = textBoxUserName.Text.Trim();
                textBoxUserName.Focus();

            }
        }

        private void checkBoxCloud_CheckedChanged(object sender, System.EventArgs e)
        {
            // The cloud option requires SQL authentication. Checking authRadio1 makes
            // authRadio2_CheckedChanged switch localMode to SQL. RegisteredDBListWithSMO later
            // reads GlobalControl.iCloud to rewrite the server name.
            if (checkBoxCloud.Checked)
            {
                GlobalControl.iCloud = true;
                if (!authRadio1.Checked)
                    authRadio1.Checked = true;
            }
            else
            {
                GlobalControl.iCloud = false;
            }
        }

        private void checkBoxLocalDBServer_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ignored while init1 is 0, so the constructor's own Checked change does not run the
            // mode setup twice. bRemote is reset because LocalDB is not remote and the SQL setup
            // decides it again.
            if (init1 <= 0) return;
            bRemote = false;            
            init1++;
            if (checkBoxLocalDBServer.Checked)
            {
                bUserLocalDB = true;
                localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;                
                labelSQLInstance.Visible = false;
                SetControlWithLocalDB();
            }
            else
            {
                // Leaving LocalDB restores the stored authentication preference before
                // SetControlWithSQL uses localMode to choose the radio.
                localMode = GlobalControl.authenticationMode;
                bUserLocalDB = false;
                SetControlWithSQL();
            }
            
        }

 
        private void checkBoxLocalDBServer_Click(object sender, System.EventArgs e)
        {

        }

        private void authRadio1_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void checkBoxLocalDBServer_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void authRadio1_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void authRadio2_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void checkBoxLocalDBServer_MouseHover(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void checkBoxLocalDBServer_MouseLeave(object sender, System.EventArgs e)
        {
            // Moving off the LocalDB check box turns Leave validation back on; the MouseEnter and
            // MouseHover handlers turn it off.
            ApedGlobal.bCheck = true;
        }



        /// <summary>
        /// Fetches the server's database names through APEDSMOClass and passes them to
        /// GetDBListWithSMO for filtering. Any error text marks the link as failed and reports it.
        /// On success, the version label is set for remote or local servers before the list is
        /// filled, or a "No" or "No more" message explains why it is empty.
        /// </summary>
        private void DBListWithSMO()
        {
            string strErrorMsg = string.Empty;
            int iversion = -1;
            ArrayList serverDBList = null;
            ArrayList dbList = null;
            Cursor = Cursors.WaitCursor;
            // A pipe-style name is queried with empty credentials, as for LocalDB. Any other name
            // uses the stored login and password.
            if (serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
            {
                serverDBList = APEDSMOClass.GetAPEDDatabaseList(serverName, string.Empty, string.Empty, out strErrorMsg, ref iversion);
            }
            else
                serverDBList = APEDSMOClass.GetAPEDDatabaseList(serverName, userName, userPassword, out strErrorMsg, ref iversion);
            Cursor = Cursors.Default;


            if (!string.IsNullOrEmpty(strErrorMsg))
            {
                mybLinking = false;
                if (bUserLocalDB)
                {
                    APEDSMOGlobal.LinkingToServerFailed(strErrorMsg, bUserLocalDB, serverName, true);
                    lblDatabase.Focus();
                }
                else
                {
                    APEDSMOGlobal.LinkingToServerFailed(strErrorMsg, bUserLocalDB, serverName, true, localMode);
                    if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                        textBoxUserName.Focus();
                    else
                    {
                        // Checking authRadio1 makes authRadio2_CheckedChanged set localMode to SQL
                        // when init1 is above 0, so the check that follows moves focus to the
                        // login box.
                        authRadio1.Checked = true;
                        if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                            textBoxUserName.Focus();
                    }
                }
            }
            else
            {
                mybLinking = true;
                bool bLocal = false;
                if (ApedApplication.IsLocalServerInstance(serverName))
                    bLocal = true;

                if (!bLocal)
                    SetRemoteSQLInstance(serverName, userName, userPassword);
                else
                {
                    if (string.IsNullOrEmpty(labelSQLInstance.Text))
                    {
                        string strServerVersion = ApedApplication.GetSQLInstanceNameFromServer(serverName);
                        labelSQLInstance.Visible = true;
                        labelSQLInstance.Text = strServerVersion;

                    }
                }
                int iLocal = 0;
                int iSQL = 0;
                dbList = GetDBListWithSMO(serverDBList,out iLocal, out iSQL);
                // iLocal and iSQL count names skipped because they are already registered. A zero
                // count gives "No properties database", and a positive one "No more". When no
                // login is stored, the SQL server message suggests missing Windows permissions.
                if (dbList.Count > 0)
                {
                    comboBoxDatabase.Items.Clear();
                    foreach (string s in dbList)
                    {
                        comboBoxDatabase.Items.Add(s);
                    }
                }
                else
                {
                    string msg = string.Empty;
                    if (bUserLocalDB)
                    {
                        if (iLocal == 0)
                            msg = "No properties database is available in " + GlobalControl.localSQLShareName;
                        else
                            msg = "No more properties database is available in " + GlobalControl.localSQLShareName;

                        MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();
                        lblDatabase.Focus();
                    }
                    else
                    {
                        if (iSQL == 0)
                        {
                            if (string.IsNullOrEmpty(userName))
                                msg = "No properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". You may not have permission to access databases using Windows authentication.";
                            else
                                msg = "No properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(userName))
                                msg = "No more properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". You may not have permission to access databases using Windows authentication.";
                            else
                                msg = "No more properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";
                        }

                        MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();
                        comboBoxServerName.Focus();
                    }

                }

            }
        }

        /// <summary>
        /// DMO listing path: ValidateUser is checked first, with the same one-time ten-second
        /// retry, then GetDatabaseList fills the list. A false check reports the failure by mode
        /// and returns before any listing.
        /// </summary>
        private void DBListWithDMO()
        {
            bool bFailed = ValidateUser(databaseType, serverName, userName, userPassword);
            if (!bFailed && iconnect == 0) // check it again with 10 seconds interval 
            {
                iconnect++;
                System.Threading.Thread.Sleep(10000);
                bFailed = ValidateUser(databaseType, serverName, userName, userPassword);
            }
            if (!bFailed)
            {
                if (bUserLocalDB)
                {
                    string strMsg = "Linking to " + GlobalControl.localSQLShareName + " failed.";
                    MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    lblDatabase.Focus();
                }
                else
                {
                    if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                    {
                        string strMsg = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        textBoxUserName.Focus();
                    }
                    else
                    {
                        string strMsg = "Linking to the server " + serverName + " failed. You may not have the permission with the Windows authentication mode. Try the SQL server authentication mode instead.";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        lblDatabase.Focus();
                    }

                }

                return;
            }

            // For a remote server the version label is refreshed before listing.
            if (bRemote)
                SetSQLInstance();

            ArrayList dbList = null;
            int iLocal = 0;
            int iSQL = 0;
            try
            {
                GetDatabaseList(out dbList, out iLocal, out iSQL);
            }
            catch (GatewayException exGateway)
            {
                MessageBox.Show(exGateway.Message, "APED",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // After a gateway error dbList is set to null, so the finally block shows neither
                // a list nor a "no database" message.
                dbList = null;
                mybLinking = false;

                databaseName.Clear();
                comboBoxDatabase.Enabled = false;
                lblDatabase.Focus();
            }
            finally
            {
                if (dbList != null )
                {
                    if (dbList.Count > 0)
                    {
                        // The part before any backslash is compared with "." and the local machine
                        // name, so "HOST\INST" on machine HOST is added to the server box if it is
                        // missing.
                        string strServer = serverName.ToUpperInvariant();
                        string strMachine = strServer;
                        if (strMachine.Contains("\\"))
                            strMachine = strMachine.Substring(0, strMachine.IndexOf('\\'));
                        if (strMachine.CompareTo(".") == 0 || strMachine.CompareTo(Environment.MachineName.ToUpperInvariant()) == 0)
                        {
                            if (!comboBoxServerName.Items.Contains(strServer))
                                comboBoxServerName.Items.Add(strServer);
                        }

                        comboBoxDatabase.Items.Clear();
                        foreach (string s in dbList)
                        {
                            comboBoxDatabase.Items.Add(s);
                        }

                    }
                    else
                    {

                        string msg = string.Empty;
                        if (bUserLocalDB)
                        {
                            if (iLocal == 0)
                                msg = "No properties database is available in " + GlobalControl.localSQLShareName;
                            else
                                msg = "No more properties database is available in " + GlobalControl.localSQLShareName;

                            MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            databaseName.Clear();
                            comboBoxDatabase.Text = "";
                            comboBoxDatabase.Items.Clear();
                            iDatabaseList.Clear();
                            lblDatabase.Focus();
                        }
                        else
                        {
                            // Unlike the SMO paths, this message is the same whether or not a
                            // login is stored; only the zero or positive iSQL count changes the
                            // wording.
                            if (iSQL == 0)
                                msg = "No properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";
                            else
                                msg = "No more properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";

                            MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            databaseName.Clear();
                            comboBoxDatabase.Text = "";
                            comboBoxDatabase.Items.Clear();
                            iDatabaseList.Clear();
                            comboBoxServerName.Focus();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rules as GetDatabaseList to objects that already carry a version.
        /// Aliases with version 0 or at most 38 are kept unless myApedDatabases already has them.
        /// Registered version-0 aliases count toward iSQL in every mode.
        /// </summary>
        private ArrayList GetDBList(ArrayList dbList, out int iLocal, out int iSQL)
        {
            iLocal = 0;
            iSQL = 0;
            ArrayList listDatabase = new ArrayList();
            foreach (IDBVersion dbVersion in dbList)
            {
                int iversion = dbVersion.Version;
                if (iversion != 0)
                {
                    int icompare = (iversion).CompareTo(38);
                    if (icompare == -1 || icompare == 0)
                    {
                        if (myApedDatabases != null && myApedDatabases.Count > 0)
                        {
                            if (!myApedDatabases.ContainsKey(dbVersion.Alias))
                            {
                                listDatabase.Add(dbVersion.Alias);
                            }
                            else
                            {
                                if (bUserLocalDB)
                                    iLocal++;
                                else
                                    iSQL++;
                            }
                        }
                        else
                        {
                            listDatabase.Add(dbVersion.Alias);
                        }
                    }

                }
                else
                {//database is not activated yet
                    if (myApedDatabases != null && myApedDatabases.Count > 0)
                    {
                        if (!myApedDatabases.ContainsKey(dbVersion.Alias))
                        {
                            listDatabase.Add(dbVersion.Alias);
                        }
                        else
                        {
                            iSQL++;
                        }
                    }
                    else
                    {
                        listDatabase.Add(dbVersion.Alias);
                    }

                }
            }
            return listDatabase;
        }

        /// <summary>
        /// Filters the SMO name list. Each name not yet registered is connected through
        /// APEDDatabase and kept only when its version is between 22 and 38 inclusive: 21 and 39
        /// are dropped, while 22 and 38 are kept. Kept names are also stored in iDatabaseList with
        /// their IDatabase. Registered names are counted without connecting.
        /// </summary>
        private ArrayList GetDBListWithSMO(ArrayList dbList, out int iLocal, out int iSQL)
        {
            iLocal = 0;
            iSQL = 0;
            ArrayList listDatabase = new ArrayList();
            foreach (string dbName in dbList)
            {
                if (myApedDatabases != null && myApedDatabases.Count > 0)
                {
                    if (!myApedDatabases.ContainsKey(dbName))
                    {
                        IDatabase database = APEDDatabase(dbName, serverName, userName, userPassword, dbName);
                        if (database != null)
                        {
                            int iversion = database.Version;
                            int icompare = (iversion).CompareTo(38);
                            if (iversion >= 22 && icompare <= 0)
                            {
                                listDatabase.Add(dbName);
                                // SortedList.Add throws ArgumentException for a name that is
                                // already a key, so iDatabaseList must be empty of these names
                                // before the filter runs.
                                iDatabaseList.Add(dbName, database);
                            }
                        }
                    }
                    else
                    {
                        if (bUserLocalDB)
                            iLocal++;
                        else
                            iSQL++;
                    }
                }
                else
                {
                    IDatabase database = APEDDatabase(dbName, serverName, userName, userPassword, dbName);
                    if (database != null)
                    {
                        int iversion = database.Version;
                        int icompare = (iversion).CompareTo(38);
                        if (iversion >= 22 && icompare <= 0)
                        {
                            listDatabase.Add(dbName);
                            iDatabaseList.Add(dbName, database);
                        }
                    }
                }
            }
            return listDatabase;
        }
        
        /// <summary>
        /// Sets the version label returned by APEDSMOGlobal for a remote server and makes it
        /// visible. An empty result leaves the label as it was.
        /// </summary>
        private void SetRemoteSQLInstance(string serverName, string userName, string userPassword)
        {
            string strServerVersion = APEDSMOGlobal.SetRemoteSQLInstance(serverName, userName, userPassword);
            if (!string.IsNullOrEmpty(strServerVersion))
            {
                
                labelSQLInstance.Text = strServerVersion;
                if (!labelSQLInstance.Visible)
                    labelSQLInstance.Visible = true;
            }      
        }
        /// <summary>
        /// SMO listing of registered-format databases. Pipe-style names are queried without
        /// credentials. For other names, the cloud option first rewrites serverName, and the
        /// service status must come back empty before the list is requested. Errors are reported by
        /// mode; on success the label is set if it is still blank, then the list is filtered and
        /// filled as in DBListWithSMO.
        /// </summary>
        private void RegisteredDBListWithSMO()
        {
            
            string strErrorMsg = string.Empty;
            int iversion = -1;
            string strSQLInstance = string.Empty;
            ArrayList serverDBList = null;
            ArrayList dbList = null;
            Cursor = Cursors.WaitCursor;
            if (serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
            {
                serverDBList = APEDSMOGlobal.GetRegisteredDatabaseList(serverName, string.Empty, string.Empty, ref strErrorMsg,
                    ref iversion, ref strSQLInstance);
            }

            else
            {
                // This assignment changes the serverName field itself, so later validation and
                // messages use the rewritten name.
                if (GlobalControl.iCloud)
                    serverName = ApedApplication.GetGenricServiceName(serverName);

                strErrorMsg = ApedApplication.GetServiceStatus(serverName);
                if (string.IsNullOrEmpty(strErrorMsg))
                    serverDBList = APEDSMOGlobal.GetRegisteredDatabaseList(serverName, userName, userPassword, ref strErrorMsg,
                    ref iversion, ref strSQLInstance);
            }
             

            if (!string.IsNullOrEmpty(strErrorMsg))
            {
                Cursor = Cursors.Default;
                APEDSMOGlobal.LinkingToServerFailed(strErrorMsg, bUserLocalDB, serverName, true, localMode);
                if (bUserLocalDB)
                    lblDatabase.Focus();
                else
                {
                    if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                        textBoxUserName.Focus();
                    else
                        lblDatabase.Focus();
                }
            }

            else
            {
                mybLinking = true;
                // The label is filled only when it is still blank; comboBoxServerName_TextChanged
                // blanks it on every server edit.
                if (string.IsNullOrEmpty(labelSQLInstance.Text))
                    SetSQLInstance(iversion, strSQLInstance);
                
                int iLocal = 0;
                int iSQL = 0;
                dbList = GetDBListWithSMO(serverDBList, out iLocal, out iSQL);
                if (dbList.Count > 0)
                {
                    comboBoxDatabase.Items.Clear();
                    foreach (string s in dbList)
                    {
                        comboBoxDatabase.Items.Add(s);
                    }
                    Cursor = Cursors.Default;
                }
                else
                {
                    string msg = string.Empty;
                    if (bUserLocalDB)
                    {
                        if (iLocal == 0)
                            msg = "No properties database is available in " + GlobalControl.localSQLShareName;
                        else
                            msg = "No more properties database is available in " + GlobalControl.localSQLShareName;

                        Cursor = Cursors.Default;
                        MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();
                        lblDatabase.Focus();
                    }
                    else
                    {
                        if (iSQL == 0)
                        {
                            if (string.IsNullOrEmpty(userName))
                                msg = "No properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". You may not have permission to access databases using Windows authentication.";
                            else
                                msg = "No properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(userName))
                                msg = "No more properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". You may not have permission to access databases using Windows authentication.";
                            else
                                msg = "No more properties database is available in Server " +
                                    serverName.ToUpperInvariant() + ". Select a different server.";
                        }
                        Cursor = Cursors.Default;
                        MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        databaseName.Clear();
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();
                        iDatabaseList.Clear();
                        comboBoxServerName.Focus();
                    }

                }
            }
        }
        /// <summary>
        /// Builds the label from the version number and version text, then makes it visible.
        /// </summary>
        private void SetSQLInstance(int version, string sqlVersion)
        {
            labelSQLInstance.Text = APEDSMOGlobal.GetSQLVersionName(version, sqlVersion);
            if (!labelSQLInstance.Visible)
                labelSQLInstance.Visible = true;
        }

        /// <summary>
        /// Connects a SqlServerDatabase and returns it as IDatabase. The bool returned by Connect
        /// is not examined, so a null result comes only from an exception, which is swallowed. The
        /// finally block restores the default cursor.
        /// </summary>
        private IDatabase APEDDatabase(string dbName, string serverName, string userName, string userPassword,
             string initialCatalog)
        {
            
            IDatabase database = null;
            string strMsg = string.Empty;
            try
            {
                SqlServerDatabase dbtemp = new SqlServerDatabase();
                dbtemp.Connect(dbName, serverName, userName, userPassword, initialCatalog);
                database = (IDatabase)dbtemp;
            }
            catch (GatewayException exGateway)
            {
                strMsg = exGateway.Message;
            }
            catch (Exception exGateway)
            {
                strMsg = exGateway.Message;
            }
            finally
            {
                
                Cursor = Cursors.Default;
            }
            return database;
        }
        
        /// <summary>
        /// Applies the registration filter without connecting or checking versions. Every
        /// unregistered name is kept, and registered ones are counted in iLocal in LocalDB mode or
        /// in iSQL otherwise.
        /// </summary>
        private ArrayList GetDBList1WithSMO(ArrayList dbList, out int iLocal, out int iSQL)
        {
            iLocal = 0;
            iSQL = 0;
            ArrayList listDatabase = new ArrayList();
            foreach (string dbName in dbList)
            {
                if (myApedDatabases != null && myApedDatabases.Count > 0)
                {
                    if (!myApedDatabases.ContainsKey(dbName))
                    {
                        listDatabase.Add(dbName);
                    }
                    else
                    {
                        if (bUserLocalDB)
                            iLocal++;
                        else
                            iSQL++;
                    }
                }
                else
                {
                    listDatabase.Add(dbName);
                }
            }
            return listDatabase;
        }

        /// <summary>
        /// The values match the comboBoxDatabaseType indexes used by the DatabaseType setter: 0 for
        /// SQL Server and 1 for Oracle.
        /// </summary>
        public enum DatabaseTypes
        {
            SqlServer = 0,
            Oracle = 1
        }
	}
}
