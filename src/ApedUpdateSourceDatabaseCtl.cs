/*
 * A Windows Forms user control that collects where a source SQL Server database lives on a network
 * server and how to log in to it. That database must carry the same name as the local database
 * given to the constructor. When focus leaves the control, it hands a connected ApedDatabase
 * record to the shared IApedDatabase. Text and selection handlers copy the server, login and
 * password inputs into private fields, which the validators, the link check and the database
 * listing then read. The static ApedGlobal.bCheck flag gates the Leave checks: mouse-enter
 * handlers clear it, while the constructors and entering the database box set it. The class also
 * implements IApedDatabases, of whose members ValidateDatabaseName, ValidateServerName,
 * ValidateUser and CreateNewDatabase reach a server, and it rescales its registered child controls
 * in ResizeAllControls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	public class ApedUpdateSourceDatabaseCtl : System.Windows.Forms.UserControl, IApedDatabases
	{
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelLoginName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.GroupBox groupBoxConnection;
        private System.Windows.Forms.ComboBox comboBoxServerName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Provider names compared against databaseType; only the SQL Server name is added to the
        /// type combo box, so it is the one both constructors select.
        /// </summary>
        private const string DBTYPE_ORACLE = "Oracle";
        private const string DBTYPE_SQLSERVER = "SQL Server";
        
        private System.Windows.Forms.Label labelDatabaseType;
        private System.Windows.Forms.ComboBox comboBoxDatabaseType;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.ComboBox comboBoxDatabase;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        /// <summary>
        /// Local database passed to the first constructor; its upper-cased Alias becomes
        /// databaseName, the name the source database must match.
        /// </summary>
        private IDatabase myDatabase;
        /// <summary>
        /// Receives the built source record in ApedSourceDatabase when focus leaves the control
        /// with valid input; with the parameterless constructor it stays null and nothing is
        /// stored.
        /// </summary>
        private IApedDatabase myApedDatabase;
        /// <summary>
        /// Server names passed to the constructor; the first one becomes myServerName.
        /// </summary>
        private ArrayList myServerNames;
        /// <summary>
        /// Set after the first SQL Server entry into the server box, so the server list refresh
        /// runs once per control instance.
        /// </summary>
        private bool mybServers;
        private ArrayList myLocalServerNames;
        /// <summary>
        /// Copied from GlobalControl.serverName in both constructors.
        /// </summary>
        private string LOCAL_SERVER = "";
        /// <summary>
        /// Name of the local database the source must share; if it is still empty when focus leaves
        /// the control, a failed link is reported instead of connecting.
        /// </summary>
        private string databaseName = "";
        private string databaseAlias = "";
        private string databaseType = "";
        private string userName = "";
        private string userPassword = "";
        private string serverName = "";
        /// <summary>
        /// True only after comboBoxDatabase_Enter found databaseName on the server; any text change
        /// in the database box clears it again.
        /// </summary>
        private bool mybMatch;
        private string myServerName = "";
        /// <summary>
        /// True while the server box holds non-blank text, false when it is blank.
        /// </summary>
        private bool bRemote = false;

        /// <summary>
        /// Bounds read just after InitializeComponent, so the size part is the designer's 536 by
        /// 333.
        /// </summary>
        private Rectangle m_initBounds;
        /// <summary>
        /// Child layout records keyed by control Name; SortedList.Add throws on a duplicate key, so
        /// every registered control needs a distinct name.
        /// </summary>
        private SortedList m_Controls = new SortedList();
        private System.Windows.Forms.RadioButton authRadio2;
        private System.Windows.Forms.RadioButton authRadio1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSQLInstance;
        private Rectangle m_prevBounds;

        /// <summary>
        /// Builds the control for an existing local database: the type is fixed to SQL Server, the
        /// local alias is locked into the name box, the authentication choice follows the
        /// application preference, and the child controls are registered for scaling.
        /// </summary>
        public ApedUpdateSourceDatabaseCtl(ICollection localServerNames, IDatabase database, IApedDatabase apedDatabase)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            LOCAL_SERVER = GlobalControl.serverName;
			/*
			* Add database provider types supported
			*/
            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            comboBoxDatabaseType.SelectedIndex = 0;
            databaseType = DBTYPE_SQLSERVER;
            if (comboBoxServerName.Text != "") serverName = comboBoxServerName.Text;

            if (localServerNames != null && localServerNames.Count > 0)
            {
                // The collection must really be an ArrayList, since any other ICollection makes
                // this cast throw InvalidCastException.
                myLocalServerNames = (ArrayList)localServerNames;
                myServerNames = myLocalServerNames;
                myServerName = (string)myServerNames[0];
            }

            if (database != null)
            {
                myDatabase = database;
                // The name box shows the alias upper-cased and is disabled, so the user cannot
                // change which database the source must match.
                textBoxName.Text = myDatabase.Alias.ToUpperInvariant();
                textBoxName.Enabled = false;
                databaseName = myDatabase.Alias.ToUpperInvariant();
                comboBoxDatabase.Items.Clear();
            }

            /*
            * Check that ApedDatabase is non NULL
            */
            if (apedDatabase != null)
            {
                myApedDatabase = apedDatabase;
            }

            // Turns the Leave validations on until a mouse-enter handler clears the flag.
            ApedGlobal.bCheck = true;
            this.textBoxUserName.Focus();

            //Get VS user control original bounds
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            // Registers the direct children and one level below them; in this layout that covers
            // both group boxes and every control inside them, while anything nested deeper would
            // not be rescaled.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (Control cc in c.Controls)
                        {
                            IChildControl childchild = new ChildControl(this, cc);
                            m_Controls.Add(cc.Name, childchild);
                        }
                    }
                }
            }
            // SQL login mode is preselected when the preference equals AUTHENT_LOCAL_SQL; any
            // other value selects Windows authentication.
            if (ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                authRadio1.Checked = true;
            else
                authRadio2.Checked = true;

            //Cannot use windows authentication on remote SQL Server
            if (!GlobalControl.localDBServer)
            {
                // With a remote database server the Windows choice is hidden and the SQL choice
                // greyed out, keeping whichever Checked state was set just above.
                authRadio1.Enabled = false;
                authRadio2.Visible = false;
            }
        }
        /// <summary>
        /// Same setup as the other constructor but without server names, a local database or an
        /// IApedDatabase to update; databaseName stays empty unless set through DatabaseName.
        /// </summary>
        public ApedUpdateSourceDatabaseCtl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            LOCAL_SERVER = GlobalControl.serverName;
            /*
            * Add database provider types supported
            */
            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            comboBoxDatabaseType.SelectedIndex = 0;
            databaseType = DBTYPE_SQLSERVER;
            if (comboBoxServerName.Text != "") serverName = comboBoxServerName.Text;

            ApedGlobal.bCheck = true;
            this.textBoxUserName.Focus();

            //Get VS user control original bounds
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (Control cc in c.Controls)
                        {
                            IChildControl childchild = new ChildControl(this, cc);
                            m_Controls.Add(cc.Name, childchild);
                        }
                    }
                }
            }
            if (ApedApplication.GetSQLAuthPreference() == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                authRadio1.Checked = true;
            else
                authRadio2.Checked = true;

            //Cannot use windows authentication on remote SQL Server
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
			// Only the designer container is disposed here; base.Dispose releases the child
			// controls.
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
            this.labelSQLInstance = new System.Windows.Forms.Label();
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
            this.labelTitle.Size = new System.Drawing.Size(503, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Identify the source database from a remote server:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.labelSQLInstance);
            this.groupBoxConnection.Controls.Add(this.authRadio2);
            this.groupBoxConnection.Controls.Add(this.authRadio1);
            this.groupBoxConnection.Controls.Add(this.label1);
            this.groupBoxConnection.Controls.Add(this.textBoxName);
            this.groupBoxConnection.Controls.Add(this.labelName);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabase);
            this.groupBoxConnection.Controls.Add(this.labelDatabase);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabaseType);
            this.groupBoxConnection.Controls.Add(this.labelDatabaseType);
            this.groupBoxConnection.Controls.Add(this.comboBoxServerName);
            this.groupBoxConnection.Controls.Add(this.labelServerName);
            this.groupBoxConnection.Controls.Add(this.labelPassword);
            this.groupBoxConnection.Controls.Add(this.labelLoginName);
            this.groupBoxConnection.Controls.Add(this.textBoxPassword);
            this.groupBoxConnection.Controls.Add(this.textBoxUserName);
            this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(503, 271);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the database from the remote server";
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(153, 68);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(0, 13);
            this.labelSQLInstance.TabIndex = 15;
            // 
            // authRadio2
            // 
            this.authRadio2.AutoSize = true;
            this.authRadio2.Location = new System.Drawing.Point(240, 130);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(69, 17);
            this.authRadio2.TabIndex = 14;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(153, 130);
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
            this.label1.Location = new System.Drawing.Point(24, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Authentication Mode:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(153, 35);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(327, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(24, 39);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(112, 16);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Local Database:";
            // 
            // comboBoxDatabase
            // 
            this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabase.Location = new System.Drawing.Point(153, 235);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.Size = new System.Drawing.Size(327, 21);
            this.comboBoxDatabase.TabIndex = 5;
            this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
            this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
            this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
            this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(24, 235);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(112, 16);
            this.labelDatabase.TabIndex = 11;
            this.labelDatabase.Text = "Source Database:";
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(418, 61);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(62, 21);
            this.comboBoxDatabaseType.TabIndex = 1;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // labelDatabaseType
            // 
            this.labelDatabaseType.Location = new System.Drawing.Point(24, 67);
            this.labelDatabaseType.Name = "labelDatabaseType";
            this.labelDatabaseType.Size = new System.Drawing.Size(112, 16);
            this.labelDatabaseType.TabIndex = 7;
            this.labelDatabaseType.Text = "Database Type:";
            this.labelDatabaseType.Visible = false;
            // 
            // comboBoxServerName
            // 
            this.comboBoxServerName.Location = new System.Drawing.Point(153, 87);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(327, 21);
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
            this.labelServerName.Location = new System.Drawing.Point(24, 90);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(112, 16);
            this.labelServerName.TabIndex = 8;
            this.labelServerName.Text = "Server Name:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 200);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(112, 16);
            this.labelPassword.TabIndex = 10;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(24, 164);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(112, 16);
            this.labelLoginName.TabIndex = 9;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(153, 200);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(327, 20);
            this.textBoxPassword.TabIndex = 4;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(153, 164);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(327, 20);
            this.textBoxUserName.TabIndex = 3;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // ApedUpdateSourceDatabaseCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedUpdateSourceDatabaseCtl";
            this.Size = new System.Drawing.Size(536, 333);
            this.Load += new System.EventHandler(this.ApedUpdateSourceDatabaseCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedUpdateSourceDatabaseCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedUpdateSourceDatabaseCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#region Private event handlers

        #region Event Handlers
        private void ApedUpdateSourceDatabaseCtl_Load(object sender, System.EventArgs e)
        {
            // Tries to give focus to the database type box, which the designer hides.
            comboBoxDatabaseType.Focus();
        }

        private void ApedUpdateSourceDatabaseCtl_Leave(object sender, System.EventArgs e)
        {
            // Final check when focus leaves the control: it runs only while ApedGlobal.bCheck is
            // set, and ValidateInput1 and then ValidateLinkAndServer must both pass before any
            // connection is made.
            if (ApedGlobal.bCheck)
            {
                if (ValidateInput1())
                {
                    if (ValidateLinkAndServer())
                    {
                        // An empty databaseName reports a failed link and sends focus back to the
                        // login box instead of connecting.
                        if (databaseName == "")
                        {
                            string messageStr = "The linking to the source database, " + (myDatabase != null ? myDatabase.Alias.ToUpperInvariant() : databaseName) + ", from the server, " +
                                serverName + ", fails.";
                            MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            textBoxUserName.Focus();
                        }
                        else
                        {
                            IDatabase sourceDatabase;
                            // Connects with the cached fields; a failed connection leaves
                            // sourceDatabase null, and then nothing is stored and no message is
                            // shown.
                            GetSourceDatabase(databaseName, userName, userPassword, databaseType, serverName, out sourceDatabase);
                            if (sourceDatabase != null)
                            {
                                // Bundles the connection details and the live connection into a
                                // new record for the caller's IApedDatabase.
                                IApedDatabase aSource = new ApedDatabase();
                                aSource.Name = databaseName;
                                aSource.UserName = userName;
                                aSource.Password = userPassword;
                                aSource.ServerName = serverName;
                                aSource.ServerType = databaseType;
                                aSource.Database = sourceDatabase;

                                if (myApedDatabase != null) myApedDatabase.ApedSourceDatabase = aSource;
                            }
                        }
                    }
                }
            }
        }

        private void ApedUpdateSourceDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            // Re-runs the load focus step each time the control becomes visible.
            if (this.Visible) ApedUpdateSourceDatabaseCtl_Load(sender, e);
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
        {
            // Clearing bCheck here and in the mouse-enter handlers suppresses the Leave
            // validations until comboBoxDatabase_Enter sets the flag again.
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxDatabaseType.SelectedItem != null)
            {
                // Records the chosen type; choosing Oracle warns, blanks the box and puts focus
                // back on it.
                databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
                if (databaseType == DBTYPE_ORACLE)
                {
                    MessageBox.Show("It is not supported for Oracle databases", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    comboBoxDatabaseType.Text = "";
                    comboBoxDatabaseType.Focus();
                    return;
                }
            }
        }

        private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
        {
        }

        private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxServerName_Enter(object sender, System.EventArgs e)
        {
            // Entering the server box always empties the database box; for SQL Server the list
            // refresh runs only on the first entry, and a type matching neither known name asks
            // the user to pick a type first.
            comboBoxDatabase.Enabled = true;
            comboBoxDatabase.Text = "";
            comboBoxDatabase.Items.Clear();
            switch (databaseType)
            {
                case DBTYPE_ORACLE:
                    break;
                case DBTYPE_SQLSERVER:
                    if (!mybServers)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        RefreshSQLServerList();
                        this.Cursor = Cursors.Default;
                        mybServers = true;
                    }
                    break;
                default:
                    {
                        MessageBox.Show("Please select a database type before continuing.", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        comboBoxDatabaseType.Focus();
                        break;
                    }
            }
        }
        //Detect Selected Text
        private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A newly selected server clears the database list only when it differs from
            // serverName; an empty serverName always counts as a change.
            if (comboBoxServerName.SelectedItem != null)
            {
                if (serverName != "")
                {
                    if (serverName != comboBoxServerName.SelectedItem.ToString())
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

        private void comboBoxServerName_TextChanged(object sender, EventArgs e) 
        {
            // Any edit to the server text clears the version label and both credential boxes,
            // whose own TextChanged handlers then empty userName and userPassword as well.
            labelSQLInstance.Text = "";
            textBoxUserName.Text = "";
            textBoxPassword.Text = "";

            // Blank or whitespace-only text leaves no server selected; otherwise the trimmed text
            // becomes serverName.
            if (comboBoxServerName.Text.Trim() != "")
            {
                    comboBoxDatabase.Text = "";
                    comboBoxDatabase.Items.Clear();
                    serverName = comboBoxServerName.Text.Trim();
                    bRemote = true;
            }
            else
            {
                serverName = "";
                bRemote = false;
            }
        }
        private void comboBoxServerName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed server name with the same change rule as a list selection;
            // setting e.Handled marks the key as dealt with by this handler.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;

                if (comboBoxServerName.Text.Trim() != "")
                {
                    if (serverName != "")
                    {
                        if (serverName != comboBoxServerName.Text.Trim())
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
        }

        private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void textBoxUserName_Enter(object sender, System.EventArgs e)
        {
        }

        private void textBoxUserName_TextChanged(object sender, EventArgs e)
        {
            // userName always holds the trimmed box text, or an empty string when the box is
            // blank.
            if (textBoxUserName.Text.Trim() != "")
            {
                userName = textBoxUserName.Text.Trim();
            }
            else
            {
                userName = "";
            }

        }
        /// <summary>
        /// Links with the application-wide credentials from GlobalControl and shows the name for
        /// the server's major version; returns false, leaving the label unchanged, when linking
        /// fails.
        /// </summary>
        private bool SetSQLInstance(string serverName)
        {
            SQLDMO.SQLServer SQLServer = null;
            bool linkResult = ApedApplication.LinkingToSQLServer(serverName, GlobalControl.userName, GlobalControl.password, ref SQLServer);
            if (!linkResult) return false;
            int versionMajor = SQLServer.VersionMajor;
            labelSQLInstance.Text = ApedApplication.GetSQLVersionName(versionMajor);
            return true;
        }



        /// <summary>
        /// Same as the other overload, but with the credentials typed into this control and no
        /// result: a failed link leaves the label as it was.
        /// </summary>
        private void SetSQLInstance(string serverName, string userName, string password)
        {
            SQLDMO.SQLServer SQLServer = null;

            bool linkResult = ApedApplication.LinkingToSQLServer(serverName, userName, password, ref SQLServer);
            if (!linkResult) return;

            int versionMajor = SQLServer.VersionMajor;

            labelSQLInstance.Text = ApedApplication.GetSQLVersionName(versionMajor);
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

        private void textBoxPassword_TextChanged(object sender, EventArgs e) 
        {
            // The password is trimmed too, so leading or trailing spaces typed into the box are
            // never passed on.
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

        private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
        {
            // Entering the database box switches bCheck on, checks the raw inputs and the server
            // link, shows the server version, and then fills the list with at most the single
            // database whose name matches databaseName.
            ApedGlobal.bCheck = true;
            if (ValidateInput2() && ValidateLinkAndServer())
            {
                    SetSQLInstance(serverName, userName, userPassword);
                    ArrayList databaseList = null;
                    try
                    {
                        // If GetDatabaseList throws GatewayException, the catch shows it, clears
                        // databaseName and disables the database box; the finally block then sees
                        // a null list and does nothing.
                        GetDatabaseList(out databaseList);
                    }
                    catch (GatewayException ex)
                    {
                        MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        databaseList = null;
                        databaseName = "";
                        comboBoxDatabase.Enabled = false;
                    }
                    finally
                    {
                        if (databaseList != null)
                        {
                            if (databaseList.Count > 0)
                            {
                                // A non-empty list without the local name warns and returns focus
                                // to the server box; a match leaves that single name as the only
                                // item and selects it.
                                if (!CheckAndSetDatabase(databaseList))
                                {
                                    string messageStr = "Server " + serverName.ToUpperInvariant() +
                                    " does not have Database " + databaseName.ToUpperInvariant() +
                                    ". Select a different server.";
                                    MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    mybMatch = false;
                                    comboBoxServerName.Focus();
                                }
                                else
                                {
                                    mybMatch = true;
                                    comboBoxDatabase.Items.Clear();
                                    comboBoxDatabase.Items.Add(databaseName);
                                    comboBoxDatabase.SelectedText = databaseName;
                                }
                            }
                            else
                            {
                                // An empty list also comes back when GetDatabaseList cannot link
                                // to the server, because it then returns early with no names.
                                string messageStr = "Server " + serverName.ToUpperInvariant() +
                                " does not have any properties database. Select a different server.";
                                MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                mybMatch = false;
                                comboBoxServerName.Focus();
                            }
                        }
                    }
            }

        }

        private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void comboBoxDatabase_TextChanged(object sender, EventArgs e) 
        {
            // Any change of the database text, including changes made by this class, drops an
            // earlier match.
            mybMatch = false;
        }

        private void comboBoxDatabase_Leave(object sender, System.EventArgs e)
        {
            // While bCheck is set, leaving the database box requires text equal to databaseName
            // after trimming, compared case-sensitively; blank text or a different name warns,
            // clears the box and refocuses it.
            if (ApedGlobal.bCheck)
            {
                if (comboBoxDatabase.Text.Trim() != "")
                {
                    if (databaseName != comboBoxDatabase.Text.Trim())
                    {
                        string messageStr = "The name of the source database is different from that of the local database.";
                        MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        mybMatch = false;
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Focus();
                    }
                }
                else
                {
                    string messageStr = "A source database with the same name of the local database must be selected.";
                    MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBoxDatabase.Text = "";
                    comboBoxDatabase.Focus();
                }

            }
        }
        #endregion


        #region Input Validation
        //Validating Input 1
        private bool ValidateInput1()
        {
            // Checks the cached fields in the order type, server, login, password, warning about
            // and focusing the first one missing; login and password are required only when the
            // SQL authentication choice is checked.
            if (databaseType == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxDatabaseType.Focus();
                return false;
            }

            if (serverName == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxServerName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (userName == ""))
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxUserName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (userPassword == ""))
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxPassword.Focus();
                return false;
            }


            return true;
        }



        private void GetSourceDatabase(string databaseName, string userName, string userPassword, string databaseType,
            string serverName, out IDatabase sourceDatabase)
        {
            // Opens a SqlServerDatabase on serverName, passing databaseName as both the first and
            // last argument of Connect; any other type, or a false result from Connect, leaves
            // sourceDatabase null.
            sourceDatabase = null;
            if (databaseType == DBTYPE_SQLSERVER)
            {
                SqlServerDatabase database = new SqlServerDatabase();
                if (database.Connect(databaseName, serverName, userName,
                    userPassword, databaseName))
                {
                    sourceDatabase = database;
                }
            }
        }
        #endregion

        //Refresh SQL Server List
        private void RefreshSQLServerList()
        {
        }

        private bool ValidateInput2()
        {
            // Same checks as ValidateInput1, but read straight from the controls instead of the
            // cached fields; whitespace-only text counts as empty.
            if (comboBoxDatabaseType.Text.Trim() == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxDatabaseType.Focus();
                return false;
            }

            if (comboBoxServerName.Text.Trim() == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxServerName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (textBoxUserName.Text.Trim() == ""))
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxUserName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (textBoxPassword.Text.Trim() == ""))
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxPassword.Focus();
                return false;
            }


            return true;
        }


        private bool ValidateLinkAndServer()
        {
            // Rejects a local server name first, then tries to link with the cached credentials;
            // either failure warns, moves focus and returns false.
            if (IsALocalServer(serverName))
            {
                string messageStr = serverName.ToUpperInvariant() + " is a local server. A network server must be selected.";
                MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxServerName.Focus();
                return false;
            }

            if (!ValidateUser(databaseType, serverName, userName, userPassword))
            {
                string messageStr = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                MessageBox.Show(messageStr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxUserName.Focus();
                return false;
            }

            return true;
        }

        private bool IsALocalServer(string selectedServerName)
        {
            // Only the part before the first backslash is compared. For example, ".\SQLEXPRESS"
            // splits into "." and "SQLEXPRESS", and "." counts as local. "(local)", "localhost"
            // and this machine's name, compared ignoring case, also count as local. A null name
            // returns false.
            if (selectedServerName != null)
            {
                string[] serverField = selectedServerName.Split(new char[] { '\\' });
                if (serverField != null)
                {
                    if ((serverField[0] == ".") ||
                        (serverField[0].ToLowerInvariant().CompareTo("(local)") == 0) ||
                        (serverField[0].ToLowerInvariant().CompareTo("localhost") == 0) ||
                        (serverField[0].ToLowerInvariant().CompareTo(Environment.MachineName.ToLowerInvariant()) == 0))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void GetDatabaseList(out ArrayList databaseList)
        {
            // Links with the cached credentials, walks every non-system database on the server,
            // and keeps the upper-cased name of each one it can connect to whose Version is zero
            // or not above GlobalControl.MINDBVERSION.
            databaseList = new ArrayList();
            #region SQL SERVER 2000
            if (databaseType == DBTYPE_SQLSERVER)
            {
                SQLDMO.SQLServer aSQLServer = null;

                bool linkResult = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref aSQLServer);
                // A failed link returns the empty list rather than throwing.
                if (!linkResult) return;

                IEnumerator iEnum = aSQLServer.Databases.GetEnumerator();
                while (iEnum.MoveNext())
                {
                    SQLDMO.Database aDB = (SQLDMO.Database)iEnum.Current;
                    if (aDB.SystemObject == false)
                    {
                        string databaseName = aDB.Name.ToUpperInvariant();
                        SqlServerDatabase database1 = new SqlServerDatabase();
                        try
                        {
                            // ServerName, UserName and UserPassword are this control's properties
                            // over the same cached fields; a failed connection or any exception
                            // simply skips that database.
                            if (database1.Connect(databaseName, ServerName, UserName, UserPassword, databaseName))
                            {
                                int version = database1.Version;
                                if (version == 0)
                                {
                                    databaseList.Add(databaseName);
                                }
                                else
                                {
                                    // Int32.CompareTo yields -1, 0 or 1, so versions below or
                                    // equal to the minimum are kept and any above it are dropped.
                                    int iVer = version.CompareTo(GlobalControl.MINDBVERSION);
                                    if (iVer == -1 || iVer == 0)
                                    {
                                        databaseList.Add(databaseName);
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_ORACLE) == 0)
            {
                throw new GatewayException("For Oracle, GetDatabaseList method has not been implemented.");
            }
            #endregion
        }

        private bool CheckAndSetDatabase(ArrayList databaseList)
        {
            // Case-insensitive search of the list for databaseName; an empty list gives false.
            foreach (string aDatabase in databaseList)
            {
                if (databaseName.ToUpperInvariant() == aDatabase.ToUpperInvariant())
                {
                    return true;
                }
            }

            return false;
        }
		#endregion

        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            // This handler is wired only to authRadio2, but both radio buttons share a group box,
            // so checking either one changes authRadio2 and runs it. Windows mode greys out the
            // login and password inputs.
            if (authRadio2.Checked)
            {
                labelLoginName.Enabled = false;
                labelPassword.Enabled = false;
                textBoxUserName.Enabled = false;
                textBoxPassword.Enabled = false;
            }
            else
            {
                labelLoginName.Enabled = true;
                labelPassword.Enabled = true;
                textBoxUserName.Enabled = true;
                textBoxPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Scale all child controls to the given size
        /// </summary>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        public void ResizeAllControls(int width, int height)
        {
            // Each registered child's X, Y, W and H are multiplied by the new width or height and
            // truncated to int. For example, X of 0.5 with width 1000 puts the left edge at 500.
            // Only controls registered in the constructors are moved.
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl child in m_Controls.Values)
                {
                    Control c = child.Child;
                    int left = (int)(child.X * width);
                    int top = (int)(child.Y * height);
                    int childWidth = (int)(child.W * width);
                    int childHeight = (int)(child.H * height);
                    c.SetBounds(left, top, childWidth, childHeight);
                }
            }
            // Repaints once after all children have been moved.
            this.Refresh();
        }

        #region Nonprivate event handlers
		/// <summary>
		/// Properties
		/// </summary>
		public string DatabaseName
		{
			// Setting this after construction replaces the alias taken from the local database as
			// the name the source must match.
			set{databaseName = value;}
			get{return databaseName;}
		}

		public string DatabaseAlias
		{
			set{databaseAlias = value;}
			get{return databaseAlias;}
		}

		public string DatabaseType
		{
			// Compared exactly with "SQL Server" by GetSourceDatabase and GetDatabaseList, but
			// ignoring case by ValidateUser and ValidateDatabaseName.
			set{databaseType = value;} 
			get{return databaseType;}
		}
		public string UserName
		{
			set{userName = value;}
			get{return userName;}
		}
		public string UserPassword
		{
			set{userPassword = value;}
			get{return userPassword;}
		}
		public string ServerName
		{
			// Setting this does not change the text shown in the server box.
			set{serverName = value;} 
			get{return serverName;}
		}
		#region Methods of IApedDatabases

		/// <summary>
		/// Get the different list of server names per database type
		/// </summary>
		/// <param name="databaseType">The database provider type</param>
		/// <param name="localServerNames">The list of server names</param>
		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
		}

		/// <summary>
		/// Get user password
		/// </summary>
		/// <param name="database">database</param>
		/// <param name="userPassword">userPassword</param>
		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// Validate database name
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
		/// <param name="databaseName">databaseName</param>
		/// <returns>bool</returns>
        public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
        {
            // Returns true only when no database on the server already has the given name,
            // compared upper-cased; an existing name, a failed link or a type other than SQL
            // Server gives false.
            if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
            {
                databaseName = databaseName.ToUpperInvariant();
                SQLDMO.SQLServer aSQLServer = null;

                bool linkResult = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref aSQLServer);
                if (!linkResult) return false;

                IEnumerator iEnum = aSQLServer.Databases.GetEnumerator();
                while (iEnum.MoveNext())
                {
                    SQLDMO.Database aDB = (SQLDMO.Database)iEnum.Current;
                    string dbName = aDB.Name.ToUpperInvariant();
                    if (dbName.CompareTo(databaseName) == 0)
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

		/// <summary>
		/// Validate user name
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="userName">userName</param>
		/// <returns>bool</returns>
		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}


		/// <summary>
		/// Validate database server
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <returns>bool</returns>
        public bool ValidateServerName(string databaseType, string serverName)
        {
            if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
            {
                /*
                * List available SQL Servers
                */

                SQLDMO.NameList nameList = null;
                try
                {
                    SQLDMO.Application app = new SQLDMO.ApplicationClass();
                    nameList = app.ListAvailableSQLServers();
                    // The SQL-DMO name list is indexed from 1, hence the loop from 1 to Count
                    // inclusive; the match ignores case, and any exception gives false.
                    for (int rowIndex = 1; rowIndex <= nameList.Count; rowIndex++)
                    {
                        string sList = nameList.Item(rowIndex);
                        if (sList != null)
                        {
                            if (sList.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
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
            else
            {
                return false;
            }

        }

		/// <summary>
		/// Validate user 
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
		/// <returns>bool</returns>
        public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
        {
            // The type match ignores case, so "sql server" also links; any other type returns
            // false without contacting a server.
            if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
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
		/// Create new database
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="databaseName">databaseName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
        /// <param name="creator_Pwd">creator_Pwd</param>
		/// <param name="database">database</param>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd,
			out IDatabase database)
		{
			database = null;
			try
			{
                // Exact, case-sensitive type match; any other type shows the Oracle message and
                // leaves database null.
                if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
                {
                    SqlServerDatabase aSqlServerDatabase = new SqlServerDatabase();
                    string scriptFilesLocation = "";
                    string dataFilesLocation = "";
                    string creatorPassword = creator_Pwd;
                    // Empty script and data file locations are passed as they are to CreateNew,
                    // and databaseName is given twice, as for Connect.
                    aSqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword,databaseName,scriptFilesLocation, dataFilesLocation, creatorPassword);
                    database = aSqlServerDatabase;
                }
                else
                {
                    MessageBox.Show("This function is not supported for Oracle databases", "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
			}
			catch(GatewayException ex)
			{
				// Both catches only report the error and leave database null, so callers learn of
				// a failure by testing for null rather than by catching an exception.
				MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception ex)
			{
				MessageBox.Show("An error occurred creating the database: " + ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Register new database in the same server instance
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="databaseAlias">databaseAlias</param>
		/// <param name="serverName">serverName</param>
		/// <param name="databaseName">databaseName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
		/// <param name="database">database</param>
		public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword,
			out IDatabase database)
		{
			database = null;
		}

		/// <summary>
		/// Delete database
		/// </summary>
		/// <param name="database">database</param>
		public void DeleteDatabase(IDatabase database)
		{
		}

		/// <summary>
		/// Backup a database on the local SQLServer instance
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="databaseName">databaseName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
		/// <param name="backupToFileName">backupToFileName</param>
		/// <returns>bool</returns>
        public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
        {
            return false;
        }

		/// <summary>
		/// Restore a database on the local SQLServer instance
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="serverName">serverName</param>
		/// <param name="databaseName">databaseName</param>
		/// <param name="userName">userName</param>
		/// <param name="userPassword">userPassword</param>
		/// <param name="restoreFromFileName">restoreFromFileName</param>
		/// <returns>bool</returns>
		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
		{
			return false;
		}

		/// <summary>
		/// Copy a complete database
		/// </summary>
		/// <param name="databaseType">databaseType</param>
		/// <param name="sourceServerName">sourceServerName</param>
		/// <param name="sourceDatabaseName">sourceDatabaseName</param>
		/// <param name="sourceUserName">sourceUserName</param>
		/// <param name="sourceUserPassword">sourceUserPassword</param>
		/// <param name="destServerName">destServerName</param>
		/// <param name="destDatabaseName">destDatabaseName</param>
		/// <param name="destUserName">destUserName</param>
		/// <param name="destUserPassword">destUserPassword</param>
		/// <returns>bool</returns>
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
		{
			return false;
		}

		#endregion

		#endregion

	}
}
