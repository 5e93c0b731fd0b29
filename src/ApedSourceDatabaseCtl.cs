/*
 * Lets the user pick a source SQL Server database, either through a local LocalDB share or a
 * listed server instance, with SQL or Windows authentication, and stores the connected result in
 * the IApedDatabase handed in by the caller. The constructors fill the controls from that object
 * and from GlobalControl settings. Focus events then load the database list, and leaving the
 * control validates the input and connects. The static init1 counter keeps the checkbox and radio
 * handlers idle while a constructor is still setting controls. The ApedGlobal.bCheck flag, cleared
 * by MouseEnter handlers, suppresses the leave-time validation. The remaining public methods
 * create, register, validate, back up, restore and copy SQL Server databases through SQLDMO or SMO
 * helpers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using SQLDMO;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Also implements IApedDatabases, so the same instance serves both as the wizard page and as
	/// the database-operations provider; most of those operations only act when the type string or
	/// provider enum names SQL Server.
	/// </summary>
	public class ApedSourceDatabaseCtl : System.Windows.Forms.UserControl, IApedDatabases
	{		
        /// <summary>
        /// Compared with the trimmed text of the selected type item; only DBTYPE_SQLSERVER is ever
        /// added to comboBoxDatabaseType, so the Oracle branches are reached only through a caller
        /// passing that string.
        /// </summary>
        private const string DBTYPE_ORACLE =		"Oracle";
        private const string DBTYPE_SQLSERVER =		"SQL Server";

        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;

        /// <summary>
        /// Holds the server shown in the server combo: the LocalDB share name in local mode or
        /// GlobalControl.serverName in SQL mode; it is reassigned on every mode switch.
        /// </summary>
        private string	LOCAL_SERVER = "";

        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelLoginName;
        private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.Windows.Forms.ComboBox comboBoxServerName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ComboBox comboBoxDatabaseType;
		private System.Windows.Forms.Label labelDatabase;
		private System.Windows.Forms.ComboBox comboBoxDatabase;

		/// <summary>
		/// Not assigned anywhere in this class; the Leave handler declares a local of the same name
		/// that hides it.
		/// </summary>
		private IDatabase		myDatabase =				null;

		private string			databaseName =				"";
		private string			databaseAlias =				"";

		private string			databaseType =				"";

		private string			userName =					"";
		private string			userPassword =				"";

		/// <summary>
		/// Name actually used for connections; in LocalDB mode it is the instance pipe name, which
		/// differs from the share name shown in comboBoxServerName.
		/// </summary>
		private string			serverName =				"";

        /// <summary>
        /// Replaced by the constructor argument when one is given, so the caller and this control
        /// share the object; the Leave handler writes the chosen source database into it, and
        /// SetDefault reads its stored values back into the controls.
        /// </summary>
        private IApedDatabase	myApedDatabase =			new ApedDatabase();

		/// <summary>
		/// Keys are registered database names; IsInSnapIn walks them and needs this to be non-null,
		/// which holds only when the two-argument or three-argument constructor received a list.
		/// </summary>
		private System.Collections.SortedList
								myApedDatabases =			null;

		/// <summary>
		/// Lazily built cache of local server names used by IsALocalServer; it stays null while the
		/// local name lookup returns an empty string, so the lookup is retried on each call.
		/// </summary>
		private System.Collections.ArrayList
								myServerNames =				null;

		private string			myServerName =				"";

		/// <summary>
		/// Cleared when listing databases throws a GatewayException; while false, leaving the
		/// control only reports the failed link and does not validate or connect.
		/// </summary>
		private bool			mybLinking =				true;
		/// <summary>
		/// Set after the first server-list refresh so that later entries into the server combo skip
		/// RefreshSQLServerList for the life of this instance.
		/// </summary>
		private bool			mybServers =				false;

        private System.Collections.ArrayList
                                myLocalServerNames =        null;

        /// <summary>
        /// Wizard constructor. The order matters: InitializeComponent creates the controls,
        /// SetDefault copies the stored values into them, and ResizeControls records the designer
        /// layout. The mode setup then runs with init1 at zero so that setting
        /// checkBoxLocalDBServer.Checked does not re-enter SetControlWithLocalDB or
        /// SetControlWithSQL through its CheckedChanged handler.
        /// </summary>
        public ApedSourceDatabaseCtl(ApedNewDatabaseWizardType databaseWizardType, IApedDatabase apedDatabase, System.Collections.SortedList apedDatabases)
        {
            InitializeComponent();

            labelSQLInstance.Visible = false;

            // Taken from the global setting here, and later flipped by the LocalDB checkbox; Load
            // consults it to decide which server name to fill in.
            bUserLocalDB = GlobalControl.localDBServer;

            if (apedDatabase != null)
            {
                this.myApedDatabase = apedDatabase;
            }

            if (apedDatabases != null)
            {
                this.myApedDatabases = apedDatabases;
            }

            // Only item in the type list; SetDefault may then set the combo text to the stored
            // ServerType.
            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);

            SetDefault();

            //Resiza corrrections
            this.ResizeControls();

            init1 = 0;
            // A Clone wizard always starts in SQL Server mode even when LocalDB is configured, and
            // its checkbox is locked below, so the source of a clone cannot be a LocalDB share.
            if (bUserLocalDB && databaseWizardType != ApedNewDatabaseWizardType.Clone)
            {
                SetControlWithLocalDB();
                this.checkBoxLocalDBServer.Checked = true;
            }
            else
            {
                SetControlWithSQL();
                this.checkBoxLocalDBServer.Checked = false;
                if (databaseWizardType == ApedNewDatabaseWizardType.Clone)
                {
                    this.checkBoxLocalDBServer.Enabled = false;
                }
            }
            // From here on the CheckedChanged handlers react to user changes; init1 is static, so
            // every new instance resets it to zero during its own setup.
            init1++;
            ApedGlobal.bCheck = true;
            // Without a started LocalDB server the checkbox cannot be toggled, whichever mode was
            // chosen above.
            if (!GlobalControl.localDBServerStart)
            {
                this.checkBoxLocalDBServer.Enabled = false;
            }
            // When LocalDB is not configured, the authentication choice is frozen: SQL cannot be
            // clicked and the Windows option is hidden.
            if (!GlobalControl.localDBServer)
            {
                this.authRadio1.Enabled = false;
                this.authRadio2.Visible = false;
            }
        }
       
        //Used in import, copy database
        public ApedSourceDatabaseCtl(IApedDatabase apedDatabase, System.Collections.SortedList apedDatabases)
        {
            InitializeComponent();
            labelSQLInstance.Visible = false;

            bUserLocalDB = GlobalControl.localDBServer;

            if (apedDatabase != null)
            {
                this.myApedDatabase = apedDatabase;
            }

            if (apedDatabases != null)
            {
                this.myApedDatabases = apedDatabases;
            }

            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);

            SetDefault();

            //Resiza corrrections
            this.ResizeControls();

            init1 = 0;
            if (bUserLocalDB)
            {
                SetControlWithLocalDB();
                this.checkBoxLocalDBServer.Checked = true;
            }
            else
            {
                SetControlWithSQL();
                this.checkBoxLocalDBServer.Checked = false;
            }
            init1++;
            ApedGlobal.bCheck = true;
            if (!GlobalControl.localDBServerStart)
            {
                this.checkBoxLocalDBServer.Enabled = false;
            }
            if (!GlobalControl.localDBServer)
            {
                this.authRadio1.Enabled = false;
                this.authRadio2.Visible = false;
            }

        }

        //default on Top-Panel properties form
        public ApedSourceDatabaseCtl()
        {
            InitializeComponent();
            labelSQLInstance.Visible = false;
            bUserLocalDB = GlobalControl.localDBServer;

            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            // Selecting the item raises SelectedIndexChanged, which already stores the trimmed
            // type text; the next assignment sets the same value.
            comboBoxDatabaseType.SelectedIndex = 0;

            databaseType = DBTYPE_SQLSERVER;

            //Resiza corrrections
            this.ResizeControls();

            init1 = 0;
            if (bUserLocalDB)
            {
                SetControlWithLocalDB();
                this.checkBoxLocalDBServer.Checked = true;
            }
            else
            {
                SetControlWithSQL();
                this.checkBoxLocalDBServer.Checked = false;
            }
            init1++;
            ApedGlobal.bCheck = true;
            if (!GlobalControl.localDBServerStart)
            {
                this.checkBoxLocalDBServer.Enabled = false;
            }
            if (!GlobalControl.localDBServer)
            {
                this.authRadio1.Enabled = false;
                this.authRadio2.Visible = false;
            }

        }
		
        #region bSizeSOP: Resize controls
        /// <summary>
        /// Maps each control's Name to its ChildControl; SortedList.Add throws on a duplicate name,
        /// so ResizeControls must run only once per instance and the names it visits must be
        /// unique.
        /// </summary>
        private System.Collections.SortedList  m_Controls = new System.Collections.SortedList();
        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;
        private Label label1;
        private RadioButton authRadio1;
        private RadioButton authRadio2;
        private CheckBox checkBoxLocalDBServer;
        private Label labelServerName;
        private Label labelSQLInstance;

        /// <summary>
        /// Places every recorded control by multiplying its stored X, Y, W and H by the new size
        /// and truncating to int. For example, X = 0.25 with width 800 gives left 200. Does nothing
        /// to layout when ResizeControls has not recorded anything, but still refreshes.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if ((m_Controls != null) && (m_Controls.Count > 0))
            {
                foreach (IChildControl child in m_Controls.Values)
                {
                    Control ctrl = child.Child;

                    int left = (int)(child.X * width);
                    int top = (int)(child.Y * height);
                    int widthN = (int)(child.W * width);
                    int heightN = (int)(child.H * height);

                    ctrl.SetBounds(left, top, widthN, heightN);
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Records this control and two levels of children (the group boxes and the controls inside
        /// them) into m_Controls; deeper nesting is not recorded, so it will not be rescaled by
        /// ResizeAllControls.
        /// </summary>
        private void ResizeControls()
        {
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if ((this.Controls != null) && (this.Controls.Count > 0))
            {
                foreach (Control ctrl in this.Controls)
                {
                    IChildControl cc = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, cc);

                    if ((ctrl != null) && (ctrl.Controls.Count > 0))
                    {
                        foreach (Control tmpctrl in ctrl.Controls)
                        {
                            IChildControl tmpcc = new ChildControl(this, tmpctrl);
                            m_Controls.Add(tmpctrl.Name, tmpcc);
                        }
                    }
                }
            }
        }
        #endregion

        #region bLocalDB
        /// <summary>
        /// Switches to LocalDB: the combo shows the share name but is locked, and serverName is set
        /// after the text so that any value stored by the TextChanged handler is replaced by the
        /// instance pipe name used for connecting.
        /// </summary>
        private void SetControlWithLocalDB()
        {
            LOCAL_SERVER = GlobalControl.localSQLShareName;

            comboBoxServerName.Text = LOCAL_SERVER;
            comboBoxServerName.Enabled = false;
            serverName = GlobalControl.InstancePipeNname;

            SetAuthentication();

            // An instance list that exists but is empty disables the checkbox, so the user cannot
            // leave LocalDB mode; a null list leaves it as it was.
            if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count == 0)
            {
                checkBoxLocalDBServer.Enabled = false;
            }
        }

        /// <summary>
        /// Switches to SQL Server mode. It rebuilds the server combo from
        /// GlobalControl.listOfSQLInstances, keeping only instances whose version number is below
        /// 11. It preselects the one with the highest version, and then copies the combo text into
        /// serverName.
        /// </summary>
        private void SetControlWithSQL()
        {
            comboBoxServerName.Enabled = true;
            LOCAL_SERVER = GlobalControl.serverName;
            if (comboBoxServerName.Items != null && comboBoxServerName.Items.Count > 0)
            {
                comboBoxServerName.Items.Clear();
            }

            string latestServerName = string.Empty;
            int maxV = 0;
            string instantName = string.Empty;
            if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
            {
                // Each value must have at least six ';'-separated fields with an integer in the
                // sixth; integer division by 1000000 turns, for example, 10500000 into 10, which
                // passes the test, while 11000000 gives 11 and is skipped.
                foreach (string key in GlobalControl.listOfSQLInstances.Keys)
                {
                    instantName = string.Empty;
                    string[] strArray = GlobalControl.listOfSQLInstances[key].ToString().Split(';');
                    int verNo = (Convert.ToInt32(strArray[5])) / 1000000;
                    if (verNo < 11)
                    {
                        instantName = APEDSMOGlobal.GetServerName(key);
                        comboBoxServerName.Items.Add(instantName);
                        // The comparison is strict, so among instances with equal numbers the
                        // first one in key order stays selected; maxV starting at 0 means a
                        // computed 0 is listed but never preselected.
                        if (verNo > maxV)
                        {
                            maxV = verNo;
                            latestServerName = instantName;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(latestServerName))
                {
                    // Setting SelectedItem raises SelectedIndexChanged, which updates serverName,
                    // clears the database list and shows the instance label.
                    comboBoxServerName.SelectedItem = latestServerName;
                }
            }

            SetAuthentication();

            // Read after SetAuthentication; if nothing was selected the combo text may be empty,
            // and ValidateInput1 then rejects the empty server.
            serverName = comboBoxServerName.Text;
        }

        #endregion

        //Called to set the authentication mode display according to the global.
        public void SetAuthentication()
        {
            if (GlobalControl.authenticationMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                authRadio1.Checked = true;
                this.textBoxUserName.Focus();
            }
            else
            {
                authRadio2.Checked = true;
                this.textBoxUserName.Text = string.Empty;
                this.textBoxPassword.Text = string.Empty;
                this.textBoxUserName.Enabled = false;
                this.textBoxPassword.Enabled = false;
                this.userName = "";
                this.userPassword = "";
                this.labelDatabase.Focus();
            }
        }

        /// <summary>
        /// Static, so shared by all instances; zero means a constructor is still configuring
        /// controls and the CheckedChanged handlers must ignore the events they receive.
        /// </summary>
        private static int init1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// 
        private void InitializeComponent()
        {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBoxConnection = new System.Windows.Forms.GroupBox();
            this.labelSQLInstance = new System.Windows.Forms.Label();
            this.labelServerName = new System.Windows.Forms.Label();
            this.checkBoxLocalDBServer = new System.Windows.Forms.CheckBox();
            this.authRadio2 = new System.Windows.Forms.RadioButton();
            this.authRadio1 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDatabase = new System.Windows.Forms.ComboBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
            this.comboBoxServerName = new System.Windows.Forms.ComboBox();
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
            this.labelTitle.Text = "Select a source database from a server:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.labelSQLInstance);
            this.groupBoxConnection.Controls.Add(this.labelServerName);
            this.groupBoxConnection.Controls.Add(this.checkBoxLocalDBServer);
            this.groupBoxConnection.Controls.Add(this.authRadio2);
            this.groupBoxConnection.Controls.Add(this.authRadio1);
            this.groupBoxConnection.Controls.Add(this.label1);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabase);
            this.groupBoxConnection.Controls.Add(this.labelDatabase);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabaseType);
            this.groupBoxConnection.Controls.Add(this.comboBoxServerName);
            this.groupBoxConnection.Controls.Add(this.labelPassword);
            this.groupBoxConnection.Controls.Add(this.labelLoginName);
            this.groupBoxConnection.Controls.Add(this.textBoxPassword);
            this.groupBoxConnection.Controls.Add(this.textBoxUserName);
            this.groupBoxConnection.Location = new System.Drawing.Point(16, 48);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(503, 279);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the source database from the server";
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(150, 52);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(109, 13);
            this.labelSQLInstance.TabIndex = 15;
            this.labelSQLInstance.Text = "SQL Server Instance:";
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Location = new System.Drawing.Point(27, 82);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(72, 13);
            this.labelServerName.TabIndex = 14;
            this.labelServerName.Text = "Server Name:";
            // 
            // checkBoxLocalDBServer
            // 
            this.checkBoxLocalDBServer.AutoSize = true;
            this.checkBoxLocalDBServer.Location = new System.Drawing.Point(27, 36);
            this.checkBoxLocalDBServer.Name = "checkBoxLocalDBServer";
            this.checkBoxLocalDBServer.Size = new System.Drawing.Size(89, 17);
            this.checkBoxLocalDBServer.TabIndex = 13;
            this.checkBoxLocalDBServer.Text = "Use LocalDB";
            this.checkBoxLocalDBServer.UseVisualStyleBackColor = true;
            this.checkBoxLocalDBServer.CheckedChanged += new System.EventHandler(this.checkBoxLocalDBServer_CheckedChanged);
            this.checkBoxLocalDBServer.MouseEnter += new System.EventHandler(this.checkBoxLocalDBServer_MouseEnter);
            this.checkBoxLocalDBServer.MouseLeave += new System.EventHandler(this.checkBoxLocalDBServer_MouseLeave);
            this.checkBoxLocalDBServer.MouseHover += new System.EventHandler(this.checkBoxLocalDBServer_MouseHover);
            // 
            // authRadio2
            // 
            this.authRadio2.AutoSize = true;
            this.authRadio2.Location = new System.Drawing.Point(236, 116);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(69, 17);
            this.authRadio2.TabIndex = 12;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
            this.authRadio2.MouseEnter += new System.EventHandler(this.authRadio2_MouseEnter);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(150, 116);
            this.authRadio1.Name = "authRadio1";
            this.authRadio1.Size = new System.Drawing.Size(46, 17);
            this.authRadio1.TabIndex = 11;
            this.authRadio1.TabStop = true;
            this.authRadio1.Text = "SQL";
            this.authRadio1.UseVisualStyleBackColor = true;
            this.authRadio1.MouseEnter += new System.EventHandler(this.authRadio1_MouseEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Authentication Mode";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // comboBoxDatabase
            // 
            this.comboBoxDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabase.Location = new System.Drawing.Point(150, 239);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.Size = new System.Drawing.Size(336, 21);
            this.comboBoxDatabase.TabIndex = 4;
            this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
            this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
            this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
            this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(27, 239);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(108, 16);
            this.labelDatabase.TabIndex = 9;
            this.labelDatabase.Text = "Source Database:";
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(406, 32);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(79, 21);
            this.comboBoxDatabaseType.TabIndex = 0;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // comboBoxServerName
            // 
            this.comboBoxServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxServerName.Location = new System.Drawing.Point(150, 74);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(336, 21);
            this.comboBoxServerName.TabIndex = 1;
            this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
            this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxServerName_SelectedValueChanged);
            this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
            this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
            this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
            this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
            this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(27, 199);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(108, 16);
            this.labelPassword.TabIndex = 8;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(27, 157);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(108, 16);
            this.labelLoginName.TabIndex = 7;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(150, 199);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(336, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(150, 157);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(336, 20);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // ApedSourceDatabaseCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedSourceDatabaseCtl";
            this.Size = new System.Drawing.Size(536, 342);
            this.Load += new System.EventHandler(this.ApedSourceDatabaseCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedSourceDatabaseCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedSourceDatabaseCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Also called from VisibleChanged, so it runs each time the control is shown. It fills a
		/// server only when serverName is still empty, using the LocalDB pipe name or the global
		/// server name. It then focuses the login box for SQL authentication or the database label
		/// for Windows authentication.
		/// </summary>
		private void ApedSourceDatabaseCtl_Load(object sender, System.EventArgs e)
		{
            if (string.IsNullOrEmpty(this.serverName))
            {
                if (this.bUserLocalDB)
                {
                    this.comboBoxServerName.Text = GlobalControl.localSQLShareName;
                    this.serverName = GlobalControl.InstancePipeNname;
                }
                else
                {
                    this.comboBoxServerName.Text = GlobalControl.serverName;
                    this.serverName = this.comboBoxServerName.Text;
                }

                if (GlobalControl.authenticationMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    this.textBoxUserName.Focus();
                }
                else
                {
                    this.labelDatabase.Focus();
                }
            }

            // This focus step runs on every call, even when serverName was already set, so a later
            // show of the page always moves focus by the current global authentication mode.
            if (GlobalControl.authenticationMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
            {
                labelDatabase.Focus();
            }
            else
            {
                textBoxUserName.Focus();
            }
		}

        /// <summary>
        /// Runs when focus leaves the whole control, unless a MouseEnter handler cleared
        /// ApedGlobal.bCheck. It validates the stored fields and checks the login against the
        /// server. If the source database connects, it wraps it in a new ApedDatabase and stores it
        /// in the shared myApedDatabase, both as ApedSourceDatabase and SourceDatabase. A failed
        /// connect leaves the shared object unchanged.
        /// </summary>
        private void ApedSourceDatabaseCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				if (!mybLinking)
				{
					string	lpszText = "The linking to the source databases from the server, " +
                                       serverName + ", fails.";

					MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					this.textBoxUserName.Focus();

					return;
				}

				if (ValidateInput1() && (ValidateLinkAndServer()))
                {
                    IDatabase sourceDatabase;
                    // databaseName, userName and the rest come from the fields kept in sync by the
                    // TextChanged and SelectedIndexChanged handlers, not from the control texts.
                    GetSourceDatabase(databaseName, userName, userPassword, databaseType, serverName, out sourceDatabase);
					if (sourceDatabase != null)
					{
						IApedDatabase myDatabase = new ApedDatabase();
						myDatabase.Name = databaseName;
						myDatabase.UserName = userName;
						myDatabase.Password = userPassword;
						myDatabase.ServerName = serverName;
						myDatabase.ServerType = databaseType;
						myDatabase.Database = sourceDatabase;

                        this.myApedDatabase.ApedSourceDatabase = myDatabase;
                        this.myApedDatabase.SourceDatabase = sourceDatabase;
					}
				}
			}
        }

		/// <summary>
		/// Re-running Load on each show restores the server and focus after the wizard returns to
		/// this page.
		/// </summary>
		private void ApedSourceDatabaseCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible == true)
			{
				ApedSourceDatabaseCtl_Load(sender, e);
			}
		}

        /// <summary>
        /// Clearing bCheck when the pointer enters an input control keeps the Leave handlers from
        /// validating while the user is still working inside this control; comboBoxDatabase_Enter
        /// and the checkbox MouseLeave set it back to true.
        /// </summary>
        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Stores the trimmed type text; choosing Oracle shows a refusal and blanks the combo text,
        /// but databaseType keeps the Oracle value already assigned.
        /// </summary>
        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (this.comboBoxDatabaseType.SelectedItem != null)
            {
                databaseType = this.comboBoxDatabaseType.SelectedItem.ToString().Trim();

                if (databaseType == DBTYPE_ORACLE)
                {
                    MessageBox.Show("It is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    this.comboBoxDatabaseType.Text = "";
                    this.comboBoxDatabaseType.Focus();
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

		/// <summary>
		/// Copies each non-empty value from myApedDatabase into both the field and its control; an
		/// empty stored value leaves the current field untouched, so this only ever fills in and
		/// never clears.
		/// </summary>
		private void SetDefault()
		{
			if (myApedDatabase.ServerType != "")
			{
				this.databaseType = myApedDatabase.ServerType;
				this.comboBoxDatabaseType.Text = databaseType;
			}

			if (myApedDatabase.ServerName != "")
			{
				this.serverName = myApedDatabase.ServerName;
				this.comboBoxServerName.Text = serverName;
			}

			if (myApedDatabase.UserName != "")
			{
				this.userName = myApedDatabase.UserName;
				this.textBoxUserName.Text = userName;
			}

			if (myApedDatabase.Password != "")
			{
				this.userPassword = myApedDatabase.Password;
				this.textBoxPassword.Text = userPassword;
			}
		}

		/// <summary>
		/// Clears the credentials and the database choice and its list, in both fields and
		/// controls, so no login or database left from another server stays selected.
		/// </summary>
		private void EmptyAll()
		{
			this.userName = "";
			this.textBoxUserName.Text = "";

			this.userPassword = "";
			this.textBoxPassword.Text = "";

			this.databaseName = "";
			this.comboBoxDatabase.Text = "";
			this.comboBoxDatabase.Items.Clear();
		}

        /// <summary>
        /// Every time the server combo gains focus the login, password and database are wiped, so
        /// the user re-enters credentials after revisiting the server. For SQL Server the server
        /// list is refreshed only on the first entry, with a wait cursor around it; an empty type
        /// shows a prompt and moves focus back to the type combo.
        /// </summary>
        private void comboBoxServerName_Enter(object sender, System.EventArgs e)
		{
			EmptyAll();

			comboBoxDatabase.Enabled = true;

			string databasetype = this.databaseType.ToString();

			if (databasetype == DBTYPE_ORACLE)
			{
			}
			else if (databasetype == DBTYPE_SQLSERVER)
			{
				if (!mybServers)
				{
					this.Cursor = Cursors.WaitCursor;

					RefreshSQLServerList();

					this.Cursor = Cursors.Default;
					mybServers = true;
				}
			}
			else
			{
				MessageBox.Show("Please select a database type before continuing.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);

				this.comboBoxDatabaseType.Focus();
			}
		}

        /// <summary>
        /// Reacts to a new selection. If it differs from serverName, or serverName was empty, the
        /// database list is cleared and serverName is updated. Picking the server stored in
        /// myApedDatabase restores its saved credentials through SetDefault. The instance label
        /// then shows the name that ApedApplication derives from the server name.
        /// </summary>
        private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.SelectedItem != null)
            {
                if (serverName != "")
                {
                    if (serverName != this.comboBoxServerName.SelectedItem.ToString())
                    {
                        databaseName = "";
                        comboBoxDatabase.Text = "";
                        comboBoxDatabase.Items.Clear();

                        serverName = this.comboBoxServerName.SelectedItem.ToString();
                    }
                }
                else 
                {
                    databaseName = "";
                    comboBoxDatabase.Text = "";
                    comboBoxDatabase.Items.Clear();

                    serverName = this.comboBoxServerName.SelectedItem.ToString();
                }

                if (myApedDatabase.ServerName != "" && myApedDatabase.ServerName == serverName)
                {
                    this.SetDefault();
                }

                // Passed by reference with a starting value of 1; whatever the call writes back is
                // not read here.
                int comboBoxIndexFound = 1;
                string instanceName = ApedApplication.GetSQLInstanceNameFromDataSource(serverName, ref comboBoxIndexFound);
                this.labelSQLInstance.Visible = true;
                this.labelSQLInstance.Text = instanceName;
            }
        }

        private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Any non-blank text change clears the database choice and list, even when the text equals
        /// the current server; blank text only empties serverName.
        /// </summary>
        private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.Text.Trim() != "")
            {
                databaseName = "";
                comboBoxDatabase.Text = "";
                comboBoxDatabase.Items.Clear();

                serverName = this.comboBoxServerName.Text.Trim();
            }
            else
            {
                serverName = "";
            }
        }

		/// <summary>
		/// Enter is marked handled so the key does not reach default processing. A non-blank text
		/// that differs from serverName, or a first name entered while serverName is empty, clears
		/// the database list and becomes the new server.
		/// </summary>
		private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;

				if (this.comboBoxServerName.Text.Trim() != "")
				{
					if (serverName != "")
					{
						if (serverName != this.comboBoxServerName.Text.Trim())
						{
							databaseName = "";
							comboBoxDatabase.Text = "";
							comboBoxDatabase.Items.Clear();

							serverName = this.comboBoxServerName.Text.Trim();
						}
					}
					else
					{
						databaseName = "";
						comboBoxDatabase.Text = "";
						comboBoxDatabase.Items.Clear();

						serverName = this.comboBoxServerName.Text.Trim();

						return;
					}
                }
                else
                {
                    serverName = "";
                }
			}
		}

		/// <summary>
		/// Leaving the server combo on the server stored in myApedDatabase restores its saved
		/// credentials, undoing the wipe done by comboBoxServerName_Enter.
		/// </summary>
		private void comboBoxServerName_Leave(object sender, System.EventArgs e)
		{
			if (serverName != "" && myApedDatabase.ServerName != "" && myApedDatabase.ServerName == serverName)
			{
				SetDefault();
			}
		}

		private void textBoxUserName_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void textBoxUserName_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores the trimmed text, so a login of only spaces counts as empty in ValidateInput1.
		/// </summary>
		private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
		{
			if (this.textBoxUserName.Text.Trim() != "")
			{
				userName = this.textBoxUserName.Text.Trim();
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
        /// The password is trimmed as well, so leading or trailing spaces are never sent to the
        /// server.
        /// </summary>
        private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxPassword.Text.Trim() != "")
            {
                this.userPassword = this.textBoxPassword.Text.Trim();
            }
            else
            {
                this.userPassword = "";
            }
        }

		private void textBoxPassword_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Loads the database list when the database combo gains focus. It first re-enables
		/// leave-time checks, then validates the control texts and the server login. The list comes
		/// from APEDSMOClass when GlobalControl.bSMO is set, otherwise from GetDatabaseList through
		/// SQLDMO. A GatewayException marks the link as failed and disables the combo. Exceptions
		/// of other types are not caught here and leave this method.
		/// </summary>
		private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;

            //test for user to make sure it has alredy been clicked, if user was not toggled 
            //and it is empty, shows message box and focus is set to it
            if (ValidateInput2() && (ValidateLinkAndServer()))
            {
                System.Collections.ArrayList databaseList = null;
                string providerType = string.Empty;
                int serverType = -1;
                mybLinking = true;
				try
				{
					if (GlobalControl.bSMO)
					{
						this.Cursor = Cursors.WaitCursor;

						// serverType is passed by reference and providerType comes back as an out
						// value; neither is used after the call.
						databaseList = APEDSMOClass.GetAPEDDatabaseList(serverName, userName, userPassword, out providerType, ref serverType);

						this.Cursor = Cursors.Default;
					}
					else
					{
						GetDatabaseList(out databaseList);
					}
				}
				catch (GatewayException ge)
                {
                    MessageBox.Show(ge.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    databaseList = null;
                    mybLinking = false;
                    databaseName = "";
                    comboBoxDatabase.Enabled = false;
                    // The finally block still runs after this return, but databaseList was just
                    // set to null, so it changes nothing.
                    return;
                }
                finally
                {
                    if (databaseList != null)
                    {
                        if (databaseList.Count > 0)
                        {
                            // A server that returned databases is added to the server combo in
                            // upper case, once; Contains compares exact strings, so a differently
                            // cased entry already present does not stop the add.
                            string uSN = serverName.ToUpperInvariant();
                            if (!comboBoxServerName.Items.Contains(uSN))
                            {
                                comboBoxServerName.Items.Add(uSN);
                            }
                            comboBoxDatabase.Items.Clear();
                            foreach (string item in databaseList)
                            {
                                comboBoxDatabase.Items.Add(item);
                            }
                        }
                        else
                        {
                            // An empty list also results when GetDatabaseList cannot link to the
                            // server, so this message covers that case as well.
                            string sText = "Server " + serverName.ToUpperInvariant() + " does not have any properties database. Select a different server.";

                            MessageBox.Show(sText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            databaseName = "";
                            comboBoxDatabase.Text = "";
                            comboBoxDatabase.Items.Clear();
                            comboBoxServerName.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the selected name upper-cased in databaseName; TextChanged stores the trimmed text
        /// without changing its case, so whichever of the two handlers runs last sets the stored
        /// casing.
        /// </summary>
        private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxDatabase.SelectedItem == null)
            {
                return;
            }

            string selecteditem = comboBoxDatabase.SelectedItem.ToString().ToUpperInvariant();

            if (selecteditem != "")
            {
                this.databaseName = selecteditem;
            }
        }

        private void comboBoxDatabase_TextChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxDatabase.Text.Trim() != "")
            {
                this.databaseName = this.comboBoxDatabase.Text.Trim();
            }
            else
            {
                databaseName = "";
            }
        }

		/// <summary>
		/// With bCheck set, a chosen name that is not a non-system database on the server is
		/// reported and the combo text is blanked. Under SMO, IsValidateDatabaseName accepts every
		/// name, so the check passes.
		/// </summary>
		private void comboBoxDatabase_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				if (databaseName != "" && !IsValidateDatabaseName(databaseName))
				{
					string lpszText = "Database " + databaseName.ToUpperInvariant() + " does not exist in Server " +
                                      serverName.ToUpperInvariant();

					MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					this.comboBoxDatabase.SelectedText = "";
					this.comboBoxDatabase.Text = "";
					this.comboBoxDatabase.Focus();
				}
			}
		}

        /// <summary>
        /// Validating user input for clicking on Other Databases on new Wizard
        /// </summary>
        /// <returns></returns>
        private bool ValidateInput1()
        {
            if (databaseType == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                this.comboBoxDatabaseType.Focus();

                return false;
            }

            if (serverName == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                this.comboBoxServerName.Focus();

                return false;
            }

            if (authRadio1.Checked && string.IsNullOrEmpty(userName))
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                textBoxUserName.Focus();
                return false;
            }

            if (authRadio1.Checked && string.IsNullOrEmpty(userPassword))
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                textBoxPassword.Focus();
                return false;
            }

            if (databaseName == "")
            {
                MessageBox.Show("A database must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                labelDatabase.Focus();

                return false;
            }

            return true;
        }
		
		/// <summary>
		/// Handles only the SQL Server type; otherwise, or when the connection fails,
		/// sourceDatabase stays null. databaseName is passed both as the first and the last Connect
		/// argument. ConfirmApplicationPwd is called on the connected database before it is
		/// returned.
		/// </summary>
		private void GetSourceDatabase(string databaseName, string userName, string userPassword, string databaseType, string serverName, out IDatabase sourceDatabase)
		{
            sourceDatabase = null;

            if (databaseType == DBTYPE_SQLSERVER)
            {
                SqlServerDatabase database = new SqlServerDatabase();

                if (database.Connect(databaseName, serverName, userName, userPassword, databaseName))
                {
                    database.ConfirmApplicationPwd("<application-password>");
                    sourceDatabase = database;
                }
            }
		}

		private void RefreshSQLServerList()
		{
        }


		/// <summary>
		/// Validating user input for clicking on other Databases in snap-in
		/// </summary>
		/// <returns></returns>
        private bool ValidateInput2()
        {
            if (this.comboBoxDatabaseType.Text.Trim() == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                this.comboBoxDatabaseType.Focus();

                return false;
            }

            if (this.comboBoxServerName.Text.Trim() == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBoxServerName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (this.textBoxUserName.Text.Trim() == ""))
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }

            if ((authRadio1.Checked) && (this.textBoxPassword.Text.Trim() == ""))
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxPassword.Focus();
                return false;
            }

            return true;
        }

		/// <summary>
		/// Check the link to the server
		/// </summary>
		/// <returns></returns>
        private bool ValidateLinkAndServer()
        {

            if (!ValidateUser(databaseType, serverName, userName, userPassword))
            {
                string lpszText = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";

                MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }

            return true;
        }

		/// <summary>
		/// Returns true when the upper-cased name equals a cached local server name, or is
		/// localhost or (local) in any letter case. The cache is filled on the first call from
		/// GetLocalServerName.
		/// </summary>
		private bool IsALocalServer(string selectedServerName)
		{
			string Name = selectedServerName.ToUpperInvariant();

			//Local server name is the same as the physical server name in case the instance name is not specified
			if (myServerNames == null)
			{
				myServerName = "";
				GetLocalServerName(ref myServerName);

				if (myServerName != "")
				{
					myServerNames = new System.Collections.ArrayList();
					myServerNames.Add(myServerName);
				}
			}

			if (myServerNames != null && myServerNames.Count > 0)
			{
				foreach (string knownServerName in myServerNames)
				{
					if (Name == knownServerName.ToUpperInvariant())
					{
						return true;
					}
				}
			}
			if (selectedServerName == "localhost" || selectedServerName == "(local)")
			{
				return true;
			}

			if (Name == "LOCALHOST" || Name == "(LOCAL)")
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Links to GlobalControl.serverName with the current credentials and returns the machine's
		/// NetName; on a failed link localServerName is left as passed in.
		/// </summary>
		private void GetLocalServerName(ref string localServerName)
		{
            string sqlServername = GlobalControl.serverName;

			SQLDMO.SQLServer sqlServer = null;
			bool bRtn = ApedApplication.LinkingToSQLServer (sqlServername, userName, userPassword, ref sqlServer);

			if (!bRtn) {return;}

			localServerName = sqlServer.NetName;
		}

		/// <summary>
		/// Lists the non-system databases on serverName through SQLDMO. It tries to connect to each
		/// database and keeps those whose schema version is 0 or no higher than
		/// ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER. Names are upper-cased. A failed server
		/// link returns an empty list, and an exception while probing one database skips only that
		/// database.
		/// </summary>
		private void GetDatabaseList(out System.Collections.ArrayList databaseList)
		{
            databaseList = new System.Collections.ArrayList();

            SQLDMO.SQLServer sqlServer = null;
            bool bRtn = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
          
            if (!bRtn) { return; }

            System.Collections.IEnumerator rowEnmr = sqlServer.Databases.GetEnumerator();
            while (rowEnmr.MoveNext())
            {
                SQLDMO.Database row = (SQLDMO.Database)rowEnmr.Current;
                if (!row.SystemObject)
                {
                    string dbName = row.Name.ToUpperInvariant();
                    IDatabase tmpDatabase = new SqlServerDatabase();

                    try
                    {
                        if (tmpDatabase.Connect(dbName, serverName, userName, userPassword, dbName))
                        {
							// This window only shows the databases within the allowed range
							int currentDatabaseVersion = tmpDatabase.Version;
							if (currentDatabaseVersion != 0)
							{
								// Int32.CompareTo gives -1, 0 or 1; for a maximum of 5, version 4
								// gives -1 and is listed, version 5 gives 0 and is listed, version
								// 6 gives 1 and is dropped.
								int releaseNumberMax = currentDatabaseVersion.CompareTo(ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER);
								if (releaseNumberMax == -1 || releaseNumberMax == 0)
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
		/// Compares upper-cased keys with databaseName as given, so the caller must pass an
		/// upper-case name for a match; requires myApedDatabases to be non-null.
		/// </summary>
		private bool IsInSnapIn(string databaseName)
		{
			for (int i = 0; i < myApedDatabases.Count; i++)
			{
				string Name = myApedDatabases.GetKey(i).ToString();
				
				if (Name.ToUpperInvariant() == databaseName)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Case-insensitive match against non-system databases only; a failed link returns false.
		/// </summary>
		private bool IsValidateDatabaseName(string newDatabaseName)
		{
			if( GlobalControl.bSMO )
			{
				return true;
			}

			SQLDMO.SQLServer sqlServer = null;
			bool bRtn = ApedApplication.LinkingToSQLServer (serverName, userName, userPassword, ref sqlServer);

			if (!bRtn) {return false;}

			IEnumerator rowEnmr = sqlServer.Databases.GetEnumerator();
			while (rowEnmr.MoveNext())
			{
				SQLDMO.Database row = (SQLDMO.Database)rowEnmr.Current;
				if (!row.SystemObject)
				{
					string rowName = row.Name;

					if (newDatabaseName.ToUpperInvariant() == rowName.ToUpperInvariant())
					{
						return true;
					}

				}
			}
			return false;
		}

		/// <summary>
		/// These properties read and write the fields directly; setting one does not update the
		/// matching control, and later handler events may overwrite the value.
		/// </summary>
		public string DatabaseName
		{
			get {return this.databaseName;}
			set {this.databaseName = value;}
		}

		public string DatabaseAlias
		{
			get {return this.databaseAlias;}
			set {this.databaseAlias = value;}
		}

		public string DatabaseType
		{
			get {return this.databaseType;}
			set {this.databaseType = value;}
		}

		public string UserName
		{
			get {return userName;}
			set {this.userName = value;}
		}

		public string UserPassword
		{
			get {return this.userPassword;}
			set {this.userPassword = value;}
		}

		public string ServerName
		{
			get {return this.serverName;}
			set {this.serverName = value;}
		}

		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;

			try
			{
				SQLDMO.SQLServer2 sqlserver = new SQLServer2Class();
				// Entries are read from index 1 here, as in the 1-based loop in
				// ValidateServerName, and any failure leaves localServerNames null instead of an
				// empty list.
				SQLDMO.NameList serversList = sqlserver.ListInstalledInstances("(local)");
				System.Collections.ArrayList serverNames = new ArrayList();
				if (serversList != null && serversList.Count > 0)
				{
					for (int i = 1; i <= serversList.Count; i++)
					{
						serverNames.Add(serversList.Item(i).ToString());
					}
				}
				localServerNames = serverNames;
			}
			catch (Exception)
			{
			}
		}

		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}

		/// <summary>
		/// Returns true only when no database on the server, system ones included, has the name, so
		/// true means the name is free. Example: "master" becomes "MASTER", matches the system
		/// database and gives false. A failed link also gives false, and Oracle and any other type
		/// always give false.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			// The type is compared case-insensitively with the literal "SQL SERVER", unlike
			// CreateNewDatabase, which requires the exact DBTYPE_SQLSERVER casing.
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();

				SQLDMO.SQLServer sqlServer = null;
				bool bRtn = ApedApplication.LinkingToSQLServer (serverName, userName, userPassword, ref sqlServer);

				if (!bRtn) {return false;}

				IEnumerator rowEnmr = sqlServer.Databases.GetEnumerator();
				while (rowEnmr.MoveNext())
				{
					SQLDMO.Database row = (SQLDMO.Database)rowEnmr.Current;
					string rowName = row.Name.ToUpperInvariant();

					if (rowName.CompareTo(databaseName) == 0)
					{
						return false;
					}
				}
				return true;
			}
			else if (databaseType.ToUpperInvariant().CompareTo("ORACLE") == 0)
			{
				return false;
			}

			return false;
		}

		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;
		}

		/// <summary>
		/// Databases in Server List
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{

				SQLDMO.NameList allServerNames = null;
				try
				{
					SQLDMO.Application sqlApp = new SQLDMO.ApplicationClass();
					allServerNames = sqlApp.ListAvailableSQLServers();
					for (int i = 1; i <= allServerNames.Count; i++)
					{
						string compServerName = allServerNames.Item(i);
						if (compServerName != null && compServerName.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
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
			return false;
		}

		/// <summary>
		/// Checks that a login to the server works. Under SMO the type is ignored and the SMO
		/// helper decides. Otherwise only SQL Server is tried: the Windows radio chooses integrated
		/// security, and a thrown Connect error turns into false.
		/// </summary>
		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			
			if( GlobalControl.bSMO )
			{
				return APEDSMOGlobal.LinkingToSQLServer(serverName, userName, userPassword);
			}
			
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				try
				{
					SQLDMO.SQLServer sqlserver = new SQLServerClass();
                    if (authRadio2.Checked)
                    {
                        sqlserver.LoginSecure = true;
                    }
                    else
                    {
                        sqlserver.LoginSecure = false;
                    }
					sqlserver.Connect(serverName, userName, userPassword);
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
			return false;
		}

        public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
        {
            return false;
        }

        /// <summary>
        /// Creating a new database
        /// </summary>
        /// <param name="databaseType"></param>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="creator_Pwd"></param>
        /// <param name="database"></param>
        public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
        {
            database = null;

            try
            {
                if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
                {
                    SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();

                    string mdfDataFileName = "";
                    string ldfLogFileName = "";
                    string creator_pwd = creator_Pwd;

                    sqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, mdfDataFileName, ldfLogFileName, creator_pwd);

                    database = sqlServerDatabase;
                }
                else
                {
                    MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

            }
            catch (GatewayException ge)
            {
                MessageBox.Show(ge.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred creating the database: " + ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }


        }

        /// <summary>
        /// Register database to APED properties
        /// </summary>
        /// <param name="databaseType"></param>
        /// <param name="databaseAlias"></param>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="database"></param>
        public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
        {
            // Connects with the alias and the real name kept separate; database stays null for
            // non-SQL Server types or a failed connection.
            database = null;

            if (databaseType == DBTYPE_SQLSERVER)
            {
                SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();

                if (sqlServerDatabase.Connect(databaseAlias, serverName, userName, userPassword, databaseName))
                {
                    database = sqlServerDatabase;
                }
            }
        }

        /// <summary>
        /// Any exception, including a database that is not a SqlServerDatabase, produces the same
        /// permission message; nothing is returned, so callers cannot tell whether the drop
        /// happened.
        /// </summary>
        public void DeleteDatabase(IDatabase database)
        {
            try
            {
                SqlServerDatabase sqlServerDatabase = (SqlServerDatabase)database;

                sqlServerDatabase.Delete();
            }
            catch (Exception)
            {
				string lpszText = "Error occurred while trying to delete the database permanently from this server. Make sure you have permission to drop databases from this server.";
				MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

        /// <summary>
        /// Links with SQLDMO and backs databaseName up to the given file, returning true once
        /// SQLBackup returns. A failed link and a failed backup each show their own message and
        /// return false. A ThreadAbortException returns false without a message, and the runtime
        /// raises it again at the end of that catch block.
        /// </summary>
        public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
        {
            if (databaseType.CompareTo(DatabaseProviderType.DatabaseProviderSqlServer) == 0)
            {
                try
				{
                   
                    SQLDMO.SQLServer sqlServer = null;
                    bool bRtn = ApedApplication.LinkingToSQLServer (serverName, userName, userPassword, ref sqlServer);

                    if (!bRtn) 
					{
						string lpszText = "Linking to the server " + serverName + 
                                          " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";

                        MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						return false;
                    }

                    SQLDMO.Backup backup = new SQLDMO.BackupClass();

                    backup.Devices = backup.Files;
                    backup.Files = backupToFileName;
                    backup.Database = databaseName;

                    backup.SQLBackup(sqlServer);
                    return true;
                }
                catch (ThreadAbortException)
                {
                    return false;
                }
                catch (Exception)
                {
                    string lpszText = "Error occurred while trying to backup the database from this server.";

                    MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as BackupDatabase, but ReplaceDatabase is set, so an existing database with
        /// the same name on the server is overwritten by the file contents.
        /// </summary>
        public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
        {
            if (databaseType.CompareTo(DatabaseProviderType.DatabaseProviderSqlServer) == 0)
            {
                try
				{
                    SQLDMO.SQLServer sqlServer = null;
                    bool bRtn = ApedApplication.LinkingToSQLServer (serverName, userName, userPassword, ref sqlServer);

                    if (!bRtn) 
					{
						string lpszText = "Linking to the server " + serverName + 
                                          " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";

                        MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						return false;
                    }

                    SQLDMO.Restore restore = new SQLDMO.RestoreClass();
                   
                    restore.Devices = restore.Files;
                    restore.Files = restoreFromFileName;
                    restore.Database = databaseName;
                    restore.ReplaceDatabase = true;

                    restore.SQLRestore(sqlServer);

                    return true;
                }
                catch (ThreadAbortException)
                {
                    return false;
                }
                catch (Exception)
                {
                    string lpszText = "Error occurred while trying to restore the database from this file.";

                    MessageBox.Show(lpszText, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Delegates the whole copy to CopyDatabaseClass for SQL Server only; any other provider
		/// gives false, and an exception is shown with its message and also gives false.
		/// </summary>
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, 
                                         string sourceDatabaseName, string sourceUserName, string sourceUserPassword, 
                                         string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
        {
            CopyDatabaseClass copyDatabase = null;

            try
            {
                if (databaseType.CompareTo(DatabaseProviderType.DatabaseProviderSqlServer) == 0)
                {
                    copyDatabase = new CopyDatabaseClass(DatabaseProviderType.DatabaseProviderSqlServer, sourceServerName, 
                                                         sourceDatabaseName, sourceUserName, sourceUserPassword,
                                                         destServerName, destDatabaseName, destUserName, destUserPassword);
                            
                    if (copyDatabase != null && copyDatabase.CopyEntireDatabase())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
               
                else
                {
                    return false;
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Copying APED Database.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;

            }
        }
        
       
        /// <summary>
        /// Starts as true but every constructor overwrites it from GlobalControl.localDBServer
        /// before use; the LocalDB checkbox handler keeps it in step with the check state.
        /// </summary>
        private bool bUserLocalDB = true;
        #region radioButton
        private void label1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only authRadio2 has this handler, but checking authRadio1 unchecks authRadio2 in the
        /// same container, so this one handler covers both directions. After construction it writes
        /// the choice into the application-wide GlobalControl.authenticationMode. Windows mode
        /// clears and locks the login fields, and SQL mode unlocks them and focuses the login box.
        /// </summary>
        private void authRadio2_CheckedChanged(object sender, EventArgs e)
        {
            if (init1 > 0)
            {
                // init1 keeps counting here; the handlers only test whether it is above zero.
                init1++;
                if (authRadio2.Checked == true)
                {
                    GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
                    this.textBoxUserName.Text = string.Empty;
                    this.textBoxPassword.Text = string.Empty;
                    this.textBoxUserName.Enabled = false;
                    this.textBoxPassword.Enabled = false;
                    this.userName = "";
                    this.userPassword = "";

                    this.labelDatabase.Focus();
                }
                else
                {
                    GlobalControl.authenticationMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
                    this.textBoxUserName.Enabled = true;
                    this.textBoxPassword.Enabled = true;
                    this.textBoxUserName.Focus();
                }
            }
        }
        #endregion
        #region bChangeDB_New

        #region bLocalDBCheckBox
        /// <summary>
        /// After construction, checking the box switches to LocalDB and hides the instance label,
        /// and unchecking rebuilds the SQL Server list; both paths also reapply the global
        /// authentication mode.
        /// </summary>
        private void checkBoxLocalDBServer_CheckedChanged(object sender, EventArgs e)
        {
            if (init1 > 0)
            {
                init1++;

                if (checkBoxLocalDBServer.Checked)
                {
                    bUserLocalDB = true;
                    this.labelSQLInstance.Visible = false;
                    SetControlWithLocalDB();
                }
                else
                {
                    bUserLocalDB = false;
                    SetControlWithSQL();
                }
            }
        }

        private void checkBoxLocalDBServer_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void checkBoxLocalDBServer_MouseHover(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        /// <summary>
        /// Only the checkbox restores bCheck on mouse leave; for the other controls it stays false
        /// until comboBoxDatabase_Enter sets it again.
        /// </summary>
        private void checkBoxLocalDBServer_MouseLeave(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }
        #endregion
        #endregion

        private void authRadio1_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void authRadio2_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }
    }
}
