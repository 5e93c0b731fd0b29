/*
 * Collects what is needed to restore a SQL Server database from a backup file: the target server
 * (LocalDB or a listed instance), the authentication mode, a login and password, a new database
 * name of at most nine characters, and the path of the file. The login, password, server and name
 * inputs copy their trimmed values into private fields on each change, and most validators read
 * those fields rather than the controls. When focus leaves the whole control and the shared
 * ApedGlobal.bCheck flag is true, a fixed chain of checks runs: credentials and name present, then
 * the file path, then the server connection, then the database-name rules. Mouse-enter handlers on
 * most inputs set that flag false, and those on the Browse button and file box set it true. A full
 * pass builds a new ApedDatabase, which callers read through a public property along with the file
 * path; the control also reads and writes shared settings on GlobalControl and scales its children
 * through ResizeAllControls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Holds two kinds of state: mirrors of the inputs, and flags for one-time scans; the
	/// APLDB-name flags only go from false to true within one instance.
	/// </summary>
	public class ApedRestoreDatabaseCtl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Only DBTYPE_SQLSERVER is added to comboBoxDatabaseType by the constructors; the Oracle
		/// text is matched in comboBoxDatabaseType_SelectedIndexChanged and
		/// comboBoxServerName_Enter.
		/// </summary>
		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelLoginName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.GroupBox groupBoxConnection;
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ComboBox comboBoxDatabaseType;
        private System.Windows.Forms.Label labelDatabase;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Display name for the current server choice: GlobalControl.localSQLShareName in LocalDB
		/// mode, GlobalControl.serverName otherwise, while serverName holds the value used to
		/// connect.
		/// </summary>
		private string LOCAL_SERVER = "";
        /// <summary>
        /// The fields from here to restoreFileName mirror the inputs. databaseName stays "" until
        /// the name box holds one to nine trimmed characters, and it is reset to "" whenever the
        /// server changes, so the name gets checked again against the new server.
        /// </summary>
        private string databaseName = "";
        private string databaseAlias = "";
        private string databaseType = "";
        private string userName = "";
        private string userPassword = "";
        private string serverName = "";
        /// <summary>
        /// Set by Browse and overwritten from the trimmed file box in SetupRestoreFileName; exposed
        /// through RestoreFileName.
        /// </summary>
        private string restoreFileName = "";
		/// <summary>
		/// Null until ApedRestoreDatabaseCtl_Leave passes every check; each such pass replaces it
		/// with a new object.
		/// </summary>
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Registered databases passed to the first constructor, keyed by name; IsInSnapIn compares
		/// the upper-cased keys. With the parameterless constructor it stays null and no name
		/// counts as registered.
		/// </summary>
		private System.Collections.SortedList myApedDatabases;
		/// <summary>
		/// Set after the first SQL Server entry into comboBoxServerName, so RefreshSQLServerList is
		/// called at most once per instance.
		/// </summary>
		private bool mybServers = false;		

        /// <summary>
        /// Static, so every instance shares it. Each constructor increments it only after setting
        /// checkBoxLocalDBServer, and the CheckedChanged handlers act only while it is above zero.
        /// In the first instance ever built, the checkbox and radio changes made during
        /// construction are therefore ignored by those handlers; in later instances it is already
        /// positive, so they run.
        /// </summary>
        private static int init1 = 0;
        /// <summary>
        /// Set on the first IsInSnapIn call that has a list, so the registered names are scanned
        /// for APLDB names once per instance.
        /// </summary>
        private bool bSnapIn = false;
        /// <summary>
        /// Cleared whenever a server is picked from the list; the next successful CheckDBWithSMO
        /// call then rescans that server's databases for APLDB names.
        /// </summary>
        private bool bServer = false;
        /// <summary>
        /// Set by CheckAPLDB when an exact name match turns up in the registered list or a server's
        /// list; nothing in the control sets these back to false.
        /// </summary>
        private bool bAPLDB = false;
        private bool bAPLDB84 = false;
        private bool bAPLDB88 = false;
        private bool bAPLDB120 = false;
        /// <summary>
        /// Whether LocalDB is the target. Both constructors overwrite it from
        /// GlobalControl.localDBServer, and the LocalDB checkbox toggles it.
        /// </summary>
        private bool bUserLocalDB = true;
        /// <summary>
        /// Holds an APED_AUTHENTICATION_MODE value as an int and is -1 only until the constructor
        /// copies GlobalControl.authenticationMode. AUTHENT_LOCAL_SQL makes login and password
        /// required, and AUTHENT_LOCAL_WIN makes ValidateLinkAndServer clear userName.
        /// </summary>
        private int localMode = -1;
        private Rectangle m_initBounds;
        private System.Windows.Forms.RadioButton authRadio2;
        private System.Windows.Forms.RadioButton authRadio1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLocalDBServer;
        private System.Windows.Forms.ComboBox comboBoxServerName;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.Label labelSQLInstance;
        private Rectangle m_prevBounds;

        /// <summary>
        /// Places each control recorded by ResizeControls by multiplying the X, Y, W and H stored
        /// in its ChildControl by the new size and truncating to int. If X were 0.25 with width
        /// 536, x would be 134; a W of 0.5 with width 601 gives (int)300.5 = 300. With nothing
        /// recorded, only Refresh runs.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl ctl in m_Controls.Values)
                {
                    Control chd = ctl.Child;
                    int x = (int)(ctl.X * width);
                    int y = (int)(ctl.Y * height);
                    int w = (int)(ctl.W * width);
                    int h = (int)(ctl.H * height);

                    chd.SetBounds(x, y, w, h);
                }
            }
            Refresh();
        }

        /// <summary>
        /// Records the current bounds and wraps each direct child, and each child of a direct
        /// child, in a ChildControl keyed by the control's Name; deeper levels are not recorded.
        /// SortedList.Add throws ArgumentException on a duplicate key, so two recorded controls
        /// with the same Name would make the constructor throw. This must run after
        /// InitializeComponent, when the controls exist.
        /// </summary>
        private void ResizeControls()
        {
            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            if (Controls != null && Controls.Count > 0)
            {
                foreach (Control ctl in Controls)
                {
                    IChildControl chdCtl = (IChildControl)new ChildControl(this, ctl);
                    m_Controls.Add(ctl.Name, chdCtl);
                    if (ctl != null && ctl.Controls.Count > 0)
                    {
                        foreach (Control ctl1 in ctl.Controls)
                        {
                            IChildControl tmpchdCtl = (IChildControl)new ChildControl(this, ctl1);
                            m_Controls.Add(ctl1.Name, tmpchdCtl);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Filled once by ResizeControls during construction; the keys are control Names and the
        /// values are the IChildControl wrappers that ResizeAllControls reads.
        /// </summary>
        SortedList m_Controls = new SortedList();

        /// <summary>
        /// Builds the controls, copies the LocalDB and authentication preferences into
        /// GlobalControl and the local fields, and then applies the server mode through the
        /// checkbox. ApedGlobal.bCheck is set true at the end, so the first Leave of the control
        /// runs validation. When LocalDB is not started, the checkbox is disabled only after its
        /// state is applied, so the stored preference still decides the mode.
        /// </summary>
        public ApedRestoreDatabaseCtl(System.Collections.SortedList apedDatabases)
		{
			InitializeComponent();
            this.bUserLocalDB = GlobalControl.localDBServer;
            // The preference is written to the shared GlobalControl.authenticationMode before it
            // is copied. checkBoxLocalDBServer_CheckedChanged restores localMode from that shared
            // value when LocalDB is turned off.
            GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();
            this.localMode = GlobalControl.authenticationMode;
            this.labelSQLInstance.Visible = false;
            this.ResizeControls();

            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            // Setting SelectedIndex fires comboBoxDatabaseType_SelectedIndexChanged, which sets
            // databaseType as well; the next line sets it directly in any case.
            comboBoxDatabaseType.SelectedIndex = 0;
            databaseType = DBTYPE_SQLSERVER;

            openFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;

            // A null list leaves myApedDatabases null, so IsInSnapIn treats every name as
            // unregistered.
            if (apedDatabases != null)
            {
                myApedDatabases = apedDatabases;
            }

            // The checkbox starts unchecked, so setting it true fires its CheckedChanged handler,
            // which, when init1 > 0, calls SetControlWithLocalDB before the explicit call here
            // runs it again. Setting it false raises no event, so SetControlWithSQL runs once.
            if (bUserLocalDB)
            {
                this.checkBoxLocalDBServer.Checked = true;
                this.SetControlWithLocalDB();
            }
            else
            {
                this.checkBoxLocalDBServer.Checked = false;
                this.SetControlWithSQL();
            }

            // Incremented only after the mode is applied; see the init1 field.
            init1++;
            ApedGlobal.bCheck = true;
            if (!GlobalControl.localDBServerStart)
            {
                this.checkBoxLocalDBServer.Enabled = false;
            }
        }        
        
        /// <summary>
        /// Follows the same sequence as the other constructor, but without a registered-database
        /// list, so myApedDatabases stays null. It also does not hide labelSQLInstance or set the
        /// dialog's initial directory; buttonBrowse_Click sets that directory before each use.
        /// </summary>
        public ApedRestoreDatabaseCtl()
		{
			InitializeComponent();
            this.bUserLocalDB = GlobalControl.localDBServer;
            GlobalControl.authenticationMode = ApedApplication.GetSQLAuthPreference();
            this.localMode = GlobalControl.authenticationMode;
            this.ResizeControls();

            comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            comboBoxDatabaseType.SelectedIndex = 0;
            databaseType = DBTYPE_SQLSERVER;

            if (this.bUserLocalDB)
            {
                this.checkBoxLocalDBServer.Checked = true;
                this.SetControlWithLocalDB();
            }
            else
            {
                this.checkBoxLocalDBServer.Checked = false;
                this.SetControlWithSQL();
            }

            init1++;
            ApedGlobal.bCheck = true;
            if (!GlobalControl.localDBServerStart)
            {
                this.checkBoxLocalDBServer.Enabled = false;
            }
		}
		
		/// <summary>
		/// Disposes the designer container only on the disposing path, then lets the base
		/// UserControl finish.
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
        
        /// <summary>
        /// Designer layout and event wiring. textBoxName upper-cases typed text, textBoxDestination
        /// is read-only so only Browse fills it, comboBoxDatabaseType is hidden and
        /// comboBoxServerName starts disabled. Only authRadio2 has a CheckedChanged handler;
        /// because both radios sit in groupBoxConnection, checking authRadio1 also raises it.
        /// </summary>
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
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelDestination = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.comboBoxDatabaseType = new System.Windows.Forms.ComboBox();
            this.comboBoxServerName = new System.Windows.Forms.ComboBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelLoginName = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
            this.labelTitle.Location = new System.Drawing.Point(18, 17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(503, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Restore a database from a file:";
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
            this.groupBoxConnection.Controls.Add(this.textBoxName);
            this.groupBoxConnection.Controls.Add(this.labelDestination);
            this.groupBoxConnection.Controls.Add(this.buttonBrowse);
            this.groupBoxConnection.Controls.Add(this.textBoxDestination);
            this.groupBoxConnection.Controls.Add(this.labelDatabase);
            this.groupBoxConnection.Controls.Add(this.comboBoxDatabaseType);
            this.groupBoxConnection.Controls.Add(this.comboBoxServerName);
            this.groupBoxConnection.Controls.Add(this.labelPassword);
            this.groupBoxConnection.Controls.Add(this.labelLoginName);
            this.groupBoxConnection.Controls.Add(this.textBoxPassword);
            this.groupBoxConnection.Controls.Add(this.textBoxUserName);
            this.groupBoxConnection.Location = new System.Drawing.Point(18, 48);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(503, 261);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the database to a server";
            // 
            // labelSQLInstance
            // 
            this.labelSQLInstance.AutoSize = true;
            this.labelSQLInstance.Location = new System.Drawing.Point(130, 32);
            this.labelSQLInstance.Name = "labelSQLInstance";
            this.labelSQLInstance.Size = new System.Drawing.Size(109, 13);
            this.labelSQLInstance.TabIndex = 18;
            this.labelSQLInstance.Text = "SQL Server Instance:";
            // 
            // labelServerName
            // 
            this.labelServerName.AutoSize = true;
            this.labelServerName.Location = new System.Drawing.Point(11, 58);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(72, 13);
            this.labelServerName.TabIndex = 17;
            this.labelServerName.Text = "Server Name:";
            // 
            // checkBoxLocalDBServer
            // 
            this.checkBoxLocalDBServer.AutoSize = true;
            this.checkBoxLocalDBServer.Location = new System.Drawing.Point(11, 27);
            this.checkBoxLocalDBServer.Name = "checkBoxLocalDBServer";
            this.checkBoxLocalDBServer.Size = new System.Drawing.Size(89, 17);
            this.checkBoxLocalDBServer.TabIndex = 16;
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
            this.authRadio2.Location = new System.Drawing.Point(260, 84);
            this.authRadio2.Name = "authRadio2";
            this.authRadio2.Size = new System.Drawing.Size(69, 17);
            this.authRadio2.TabIndex = 15;
            this.authRadio2.TabStop = true;
            this.authRadio2.Text = "Windows";
            this.authRadio2.UseVisualStyleBackColor = true;
            this.authRadio2.CheckedChanged += new System.EventHandler(this.authRadio2_CheckedChanged);
            this.authRadio2.MouseEnter += new System.EventHandler(this.authRadio2_MouseEnter);
            // 
            // authRadio1
            // 
            this.authRadio1.AutoSize = true;
            this.authRadio1.Location = new System.Drawing.Point(150, 82);
            this.authRadio1.Name = "authRadio1";
            this.authRadio1.Size = new System.Drawing.Size(46, 17);
            this.authRadio1.TabIndex = 14;
            this.authRadio1.TabStop = true;
            this.authRadio1.Text = "SQL";
            this.authRadio1.UseVisualStyleBackColor = true;
            this.authRadio1.MouseEnter += new System.EventHandler(this.authRadio1_MouseEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Authentication Mode:";
            // 
            // textBoxName
            // 
            this.textBoxName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxName.Location = new System.Drawing.Point(130, 171);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(352, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Enter += new System.EventHandler(this.textBoxName_Enter);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            this.textBoxName.MouseEnter += new System.EventHandler(this.textBoxName_MouseEnter);
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(11, 209);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(71, 13);
            this.labelDestination.TabIndex = 7;
            this.labelDestination.Text = "File Directory:";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(130, 204);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(85, 23);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.Enter += new System.EventHandler(this.buttonBrowse_Enter);
            this.buttonBrowse.Leave += new System.EventHandler(this.buttonBrowse_Leave);
            this.buttonBrowse.MouseEnter += new System.EventHandler(this.buttonBrowse_MouseEnter);
            this.buttonBrowse.MouseLeave += new System.EventHandler(this.buttonBrowse_MouseLeave);
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new System.Drawing.Point(8, 235);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(477, 20);
            this.textBoxDestination.TabIndex = 3;
            this.textBoxDestination.TextChanged += new System.EventHandler(this.textBoxDestination_TextChanged);
            this.textBoxDestination.Enter += new System.EventHandler(this.textBoxDestination_Enter);
            this.textBoxDestination.Leave += new System.EventHandler(this.textBoxDestination_Leave);
            this.textBoxDestination.MouseEnter += new System.EventHandler(this.textBoxDestination_MouseEnter);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(11, 175);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(108, 16);
            this.labelDatabase.TabIndex = 8;
            this.labelDatabase.Text = "Database Name:";
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(382, 21);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(103, 21);
            this.comboBoxDatabaseType.TabIndex = 5;
            this.comboBoxDatabaseType.Visible = false;
            this.comboBoxDatabaseType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabaseType_SelectedIndexChanged);
            this.comboBoxDatabaseType.MouseEnter += new System.EventHandler(this.comboBoxDatabaseType_MouseEnter);
            // 
            // comboBoxServerName
            // 
            this.comboBoxServerName.Enabled = false;
            this.comboBoxServerName.Location = new System.Drawing.Point(130, 55);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(352, 21);
            this.comboBoxServerName.TabIndex = 6;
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
            this.labelPassword.Location = new System.Drawing.Point(11, 145);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(108, 16);
            this.labelPassword.TabIndex = 11;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(11, 111);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(108, 16);
            this.labelLoginName.TabIndex = 12;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(130, 141);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(352, 20);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(130, 107);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(352, 20);
            this.textBoxUserName.TabIndex = 0;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "All Files|*.*";
            // 
            // ApedRestoreDatabaseCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedRestoreDatabaseCtl";
            this.Size = new System.Drawing.Size(536, 325);
            this.Load += new System.EventHandler(this.ApedRestoreDatabaseCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedRestoreDatabaseCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedRestoreDatabaseCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Focuses comboBoxDatabaseType, which the designer creates hidden;
        /// ApedRestoreDatabaseCtl_VisibleChanged calls this again each time the control is shown.
        /// </summary>
        private void ApedRestoreDatabaseCtl_Load(object sender, EventArgs e)
        {
            this.comboBoxDatabaseType.Focus();
        }

        /// <summary>
        /// Runs only while ApedGlobal.bCheck is true. The &amp;&amp; chain stops at the first check
        /// that fails, and each check shows its own message: login and password (in SQL mode) and
        /// database name present, then the file path, then the server connection and permissions,
        /// then the database-name rules. Only when all pass is a new ApedDatabase built from the
        /// mirrored fields; otherwise the ApedDatabase property keeps returning the previous
        /// object, or null.
        /// </summary>
        private void ApedRestoreDatabaseCtl_Leave(object sender, EventArgs e)
        {
            if (ApedGlobal.bCheck && this.ValidateUser() && this.ValidateFileName() && this.ValidateLinkAndServer() && this.ValidateDatabaseName1())
            {
                this.myApedDatabase = new ApedDatabase();
                this.myApedDatabase.Name = this.databaseName;
                this.myApedDatabase.UserName = this.userName;
                this.myApedDatabase.Password = this.userPassword;
                this.myApedDatabase.ServerName = this.serverName;
                this.myApedDatabase.ServerType = this.databaseType;

                // The new database object is already assigned before this test, so a blank file
                // box here skips only SetupRestoreFileName.
                if (this.textBoxDestination.Text.Trim() == "")
                {
                    MessageBox.Show("A file directory must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.buttonBrowse.Focus();
                    return;
                }

                this.SetupRestoreFileName();
            }
        }

        /// <summary>
        /// Repeats the Load focus step each time the control becomes visible; hiding it does
        /// nothing.
        /// </summary>
        private void ApedRestoreDatabaseCtl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                ApedRestoreDatabaseCtl_Load(sender, e);
            }
        }

        /// <summary>
        /// Clearing ApedGlobal.bCheck makes the next textBoxName_Leave and
        /// ApedRestoreDatabaseCtl_Leave skip validation, until the file box, the Browse button or
        /// leaving the LocalDB checkbox sets the flag true again.
        /// </summary>
        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Stores the chosen type trimmed. Choosing Oracle shows a message and clears the combo
        /// text, but databaseType keeps the Oracle value, so comboBoxServerName_Enter then takes
        /// its empty Oracle case.
        /// </summary>
        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)			
        {
            if (comboBoxDatabaseType.SelectedItem != null)
            {
                databaseType = comboBoxDatabaseType.SelectedItem.ToString().Trim();
                if (databaseType == DBTYPE_ORACLE)
                {
                    MessageBox.Show("It is not supported for Oracle databases",
                        "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);						
                    comboBoxDatabaseType.Text = "";
                    comboBoxDatabaseType.Focus();
                }
            }
        }

        private void comboBoxDatabaseType_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Same effect as the other mouse-enter handlers: validation on leave is suspended.
        /// </summary>
        private void comboBoxServerName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        /// <summary>
        /// Each entry into the server box first clears the login, password and database name, both
        /// fields and text boxes, so they must be typed again after the server is revisited. For
        /// SQL Server, RefreshSQLServerList runs only on the first entry, under a wait cursor. A
        /// databaseType matching neither constant shows a prompt and moves focus to the type combo.
        /// </summary>
        private void comboBoxServerName_Enter(object sender, System.EventArgs e)
        {
            this.EmptyAll();
            switch (databaseType.ToString())
            {
                case DBTYPE_ORACLE:
                    break;
                case DBTYPE_SQLSERVER:
                    if (!this.mybServers)
                    {
                        Cursor = Cursors.WaitCursor;
                        this.RefreshSQLServerList();
                        Cursor = Cursors.Default;
                        this.mybServers = true;
                    }
                    break;
                default:
                    MessageBox.Show("Please select a database type before continuing.",
                        "APED", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);						
                    comboBoxDatabaseType.Focus();
                    break;
            }
        }

        /// <summary>
        /// Picking a list entry first resets bServer so the next SMO name check rescans for APLDB
        /// names, and then stops in LocalDB mode. Otherwise, a server different from the stored one
        /// replaces serverName and clears databaseName, while picking the same server keeps the
        /// name. The instance label shows what GetSQLInstanceNameFromServer returns. SetWindowsMode
        /// is called with the fixed value 2, which takes its non-1 branch and enables both
        /// authentication radios.
        /// </summary>
        private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.SelectedItem == null)
            {
                return;
            }

            bServer = false;
            if (this.bUserLocalDB)
            {
                return;
            }

            if (this.comboBoxServerName.SelectedItem != null)
            {
                if (serverName != "")
                {
                    if (serverName != this.comboBoxServerName.SelectedItem.ToString())
                    {
                        this.databaseName = "";
                        this.serverName = this.comboBoxServerName.SelectedItem.ToString();
                    }
                }
                else
                {
                    this.databaseName = "";
                    this.serverName = this.comboBoxServerName.SelectedItem.ToString();
                }
            }
            int isSysAdmin = 2;
            string instanceName = ApedApplication.GetSQLInstanceNameFromServer(this.serverName);
            this.labelSQLInstance.Visible = true;
            this.labelSQLInstance.Text = instanceName;
            this.SetWindowsMode(isSysAdmin);
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text and gives 0 for null; 0 then
        /// takes the same branch as 2.
        /// </summary>
        private void SetWindowsMode(string strIsSysAdmin)
        {
            int isSysAdmin = Convert.ToInt32(strIsSysAdmin);
            this.SetWindowsMode(isSysAdmin);
        }

        /// <summary>
        /// A value of 1 hides and disables the Windows radio and forces the SQL radio; any other
        /// value shows and enables both. Checking authRadio1 changes localMode only through
        /// authRadio2_CheckedChanged, when init1 &gt; 0 and authRadio2 was checked.
        /// SetAuthentication then applies whatever localMode holds.
        /// </summary>
        private void SetWindowsMode(int isSysAdmin)
        {
            if (isSysAdmin == 1)
            {
                this.authRadio2.Visible = false;
                this.authRadio2.Enabled = false;
                this.authRadio1.Enabled = false;

                if (!this.authRadio1.Checked) this.authRadio1.Checked = true;
            }
            else
            {
                this.authRadio2.Visible = true;
                this.authRadio2.Enabled = true;
                this.authRadio1.Enabled = true;
            }
            this.SetAuthentication();
        }

        private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs on each keystroke and on Text set in code, such as by SetControlWithLocalDB or a
        /// list pick. Any non-blank change becomes serverName and clears databaseName; blank text
        /// clears serverName but keeps databaseName.
        /// </summary>
        private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.Text.Trim() != "")
            {
                this.databaseName = "";
                this.serverName = this.comboBoxServerName.Text.Trim();
            }
            else
            {
                this.serverName = "";
            }
        }

        /// <summary>
        /// Enter is marked handled, and the rest repeats the server-change rule of a list pick: a
        /// new server name clears databaseName, the same name keeps it. Because TextChanged has
        /// usually copied the text already, the stored name often matches by the time Enter is
        /// pressed.
        /// </summary>
        private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true; 
                if (this.comboBoxServerName.Text.Trim() != "")
                {
                    if (serverName != "")
                    {
                        if (serverName != this.comboBoxServerName.Text.Trim())
                        {
                            this.databaseName = "";
                            this.serverName = this.comboBoxServerName.Text.Trim();
                        }
                    }
                    else
                    {
                        this.databaseName = "";
                        this.serverName = this.comboBoxServerName.Text.Trim();
                    }
                }
                else
                {
                    this.serverName = "";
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

        /// <summary>
        /// Copies the trimmed login, so a login of only spaces is stored as "". This also runs when
        /// code clears the box, which empties the field too.
        /// </summary>
        private void textBoxUserName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxUserName.Text.Trim() != "")
            {
                this.userName = this.textBoxUserName.Text.Trim();
            }
            else
            {
                this.userName = "";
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
        /// Same rule for the password: surrounding spaces are dropped, so "  pw " is stored as "pw"
        /// and a password of only spaces as "".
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

        private void textBoxName_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        /// <summary>
        /// Runs the credential presence check first. Then, if the server is named, is not
        /// GlobalControl.localSQLShareName and passes the connection check, its upper-cased name is
        /// added to the list if missing. The &amp;&amp; chain evaluates ValidateLinkAndServer
        /// before the !bUserLocalDB test, so the connection attempt and its messages run whenever
        /// the first two server conditions hold, in LocalDB mode too.
        /// </summary>
        private void textBoxName_Enter(object sender, System.EventArgs e)
        {
            if (this.ValidateUser1(userName, userPassword))
            {
                if (!String.IsNullOrEmpty(this.serverName) && this.serverName != GlobalControl.localSQLShareName
                    && this.ValidateLinkAndServer() && !this.bUserLocalDB)
                {
                    string serName = this.serverName.ToUpperInvariant();
                    if (!comboBoxServerName.Items.Contains(serName))
                    {
                        comboBoxServerName.Items.Add(serName);
                    }
                }
            }
        }

        /// <summary>
        /// Trimmed length is what counts: "  AB12  " is stored as "AB12", a blank box clears
        /// databaseName, and the message appears on the keystroke that makes the trimmed text ten
        /// characters long.
        /// </summary>
        private void textBoxName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName.Text.Trim() != "")
            {
                // While typing, an over-long name shows a message and clears the stored
                // databaseName. Only names of nine characters or fewer are copied.
                if (this.textBoxName.Text.Trim().Length <= 9)
                {
                    this.databaseName = this.textBoxName.Text.Trim().ToUpperInvariant();
                }
                else
                {
                    this.databaseName = "";
                    string message = "Database name cannot exceed nine characters.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxName.Focus();

                }
            }
            else
            {
                this.databaseName = "";
            }
        }

        /// <summary>
        /// Applies the full name rules only while ApedGlobal.bCheck is true. The result is ignored
        /// here, because each failing rule has already shown a message, cleared the name and
        /// returned focus to the box.
        /// </summary>
        private void textBoxName_Leave(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
            {
                bool b = this.CheckAndSetDatabaseName();
            }
        }

        /// <summary>
        /// Applies the name rules in order and stops at the first failure: blank, longer than nine
        /// characters, first character not a letter, a special character or space, already
        /// registered in the snap-in list, already on the server, or a reserved keyword. Only a
        /// name that passes them all is stored upper-cased in databaseName, and the method returns
        /// true. Most failures also clear the box, which through textBoxName_TextChanged clears
        /// databaseName again.
        /// </summary>
        private bool CheckAndSetDatabaseName()
        {
            if (this.textBoxName.Text.Trim() == "")
            {
                MessageBox.Show("The database name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.databaseName = "";
                this.textBoxName.Focus();
                return false;
            }
            else
            {
                string message;
                if (this.textBoxName.Text.Trim().Length > 9)
                {
                    this.databaseName = "";
                    message = "Database name cannot exceed nine characters.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxName.Focus();
                    return false;
                }

                // The first-letter and special-character rules come from ApedSharedMethods; a
                // failure shows the offending character, and a space is reported in words.
                if (!ApedSharedMethods.IsFirstALetter(this.textBoxName.Text.Trim()))
                {
                    char firstLetter = ' ';
                    ApedSharedMethods.GetFirstLetter(this.textBoxName.Text.Trim(), out firstLetter);
                    MessageBox.Show("A database name cannot begin with \"" + firstLetter.ToString() + "\"", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return false;
                }

                char specialCharacter;
                if (ApedSharedMethods.IsAnySpecialCharacter(this.textBoxName.Text.Trim(), out specialCharacter))
                {
                    if (specialCharacter == ' ')
                    {
                        MessageBox.Show("A database name cannot contain a white space", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        string specialC = "A database name cannot contain \"" + specialCharacter.ToString() + "\"";
                        MessageBox.Show(specialC, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return false;
                }

                // The later checks use the trimmed, upper-cased name; " prop1 " becomes "PROP1"
                // for the snap-in, server and keyword lookups.
                string db = this.textBoxName.Text.Trim().ToUpperInvariant();
                // The first IsInSnapIn call also records which APLDB names are registered.
                if (this.IsInSnapIn(db))
                {
                    message = "A database with this name is already registered in MMC Snap-in. Enter a different database name.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return false;
                }

                // ValidateDatabaseName returns true only when the server listing succeeded and the
                // name was not found. A failed listing, or a database type other than SQL Server,
                // also returns false and lands in this branch.
                if (!this.ValidateDatabaseName(this.databaseType, this.serverName, this.userName, this.userPassword, db))
                {
                    message = "A database with this name already exists in the server. Enter a different database name.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return false;
                }

                // This branch does not set databaseName itself; clearing the box fires
                // textBoxName_TextChanged, which sets it to "".
                if (GlobalControl.DBKeyWords.Contains(db))
                {
                    message = db + " is a reserved keyword and cannot be used as database name.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return false;
                }

                this.databaseName = db;
                return true;
            }
        }

        /// <summary>
        /// Setting ApedGlobal.bCheck true here, and on the Browse button, turns validation on leave
        /// back on once the pointer reaches the file controls.
        /// </summary>
        private void textBoxDestination_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void textBoxDestination_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Entering the read-only file box runs the credential, connection and name checks. Only
        /// when they pass and no file has been chosen does it prompt to use Browse and move focus
        /// there.
        /// </summary>
        private void textBoxDestination_Enter(object sender, System.EventArgs e)
        {
            if (this.ValidateUser() && this.ValidateLinkAndServer() && this.ValidateDatabaseName1())
            {
                if (string.IsNullOrEmpty(this.textBoxDestination.Text.Trim().ToString()))
                {
                    string message = "Use Browse to specify a file directory.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.buttonBrowse.Focus();
                }
            }
        }

        private void textBoxDestination_Leave(object sender, System.EventArgs e)
        {
        }

        private void buttonBrowse_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void buttonBrowse_MouseLeave(object sender, System.EventArgs e)
        {

        }

        private void CheckAPLDBWithDBName(string backupFileName)
        {
            if (this.databaseName.CompareTo("APLDB") == 0)
            {
                this.textBoxDestination.Text = this.openFileDialog1.FileName;
                this.restoreFileName = this.textBoxDestination.Text;
            }
            else if (GlobalControl.bFIPS)
            {
                if (this.databaseName.CompareTo("APLDB88") == 0)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;
                    return;
                }
                if (this.databaseName.CompareTo("APLDB120") == 0)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;
                    return;
                }

                if (!this.bAPLDB && !this.bAPLDB88)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB or APLDB88 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }

                if (!this.bAPLDB && !this.bAPLDB120)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB or APLDB120 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }


                if (!this.bAPLDB)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
                else if (!this.bAPLDB88)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB88 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
                else if (!this.bAPLDB120)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB120 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
                else
                {
                    string message = "Databases restored from APLDB already exist.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
            }
            else if (this.databaseName.CompareTo("APLDB84") == 0)
            {
                this.textBoxDestination.Text = this.openFileDialog1.FileName;
                this.restoreFileName = this.textBoxDestination.Text;
            }
            else
            {
                if (!this.bAPLDB && !this.bAPLDB84)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;
                    
                    string message = "The database name must be APLDB or APLDB84 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }

                if (!this.bAPLDB)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
                else if (!this.bAPLDB84)
                {
                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;

                    string message = "The database name must be APLDB84 from restoring APLDB.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
                else
                {
                    string message = "Databases restored from APLDB already exist.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.databaseName = "";
                    this.textBoxName.Text = "";
                    this.textBoxName.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Repeats the credential, connection and name checks first, so a file can be picked only
        /// after they pass. The dialog opens in GlobalControl.sharedFilePath, and any result other
        /// than Cancel copies the full chosen path into both the file box and restoreFileName.
        /// </summary>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            if (this.ValidateUser() && this.ValidateLinkAndServer() && this.ValidateDatabaseName1())
            {
                this.openFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;
                if (this.openFileDialog1.ShowDialog() != DialogResult.Cancel)
                {
                    string fileName = Path.GetFileName(this.openFileDialog1.FileName);

                    this.textBoxDestination.Text = this.openFileDialog1.FileName;
                    this.restoreFileName = this.textBoxDestination.Text;
                }
            }
        }

        private void buttonBrowse_Enter(object sender, System.EventArgs e)
        {
        }

        private void buttonBrowse_Leave(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Returns false when no list was supplied. On the first call with a list, every registered
        /// key goes to CheckAPLDB to set the APLDB flags, and later calls skip that scan. Each key
        /// is upper-cased and compared exactly with databaseName, so the caller must pass an
        /// upper-case name: "PROP1" matches a key "prop1", but "Prop1" matches nothing.
        /// </summary>
        private bool IsInSnapIn(string databaseName)
        {
            if (myApedDatabases == null)
            {
                return false;
            }
            if (!this.bSnapIn)
            {
                this.bSnapIn = true;
                for (int j = 0; j < myApedDatabases.Count; j++)
                {
                    string dbName = myApedDatabases.GetKey(j).ToString();
                    this.CheckAPLDB(dbName);
                }
            }
            for (int i = 0; i < myApedDatabases.Count; i++)
            {
                string temp = myApedDatabases.GetKey(i).ToString();
                if (temp.ToUpperInvariant() == databaseName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches are exact and case-sensitive: "APLDB84" sets bAPLDB84, while "apldb84" or
        /// "APLDB840" set nothing. A name sets at most one flag.
        /// </summary>
        private void CheckAPLDB(string databaseName)
        {
            if (databaseName.CompareTo("APLDB") == 0)
            {
                this.bAPLDB = true;
            }

            if (databaseName.CompareTo("APLDB84") == 0)
            {
                this.bAPLDB84 = true;
            }

            if (databaseName.CompareTo("APLDB88") == 0)
            {
                this.bAPLDB88 = true;
            }

            if (databaseName.CompareTo("APLDB120") == 0)
            {
                this.bAPLDB120 = true;
            }
        }
        /// <summary>
        /// Upper-cases the name and asks CheckDBWithSMO or CheckDBWithDMO, chosen by
        /// GlobalControl.bSMO, whether it is free. The type comparison ignores case, so "sql
        /// server" also counts; any other type returns false.
        /// </summary>
        public bool ValidateDatabaseName(string databaseType, string serverName,
            string userName, string userPassword, string databaseName)
        {
            bool bcheck = false;
            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                databaseName = databaseName.ToUpperInvariant();
                if (GlobalControl.bSMO)
                {
                    bcheck = this.CheckDBWithSMO(databaseName);
                }
                else
                {
                    bcheck = this.CheckDBWithDMO(databaseName);
                }
            }
            return bcheck;
        }

        /// <summary>
        /// Reloads restoreFileName from the trimmed file box, then stops at once if the directory
        /// contains "http" or does not exist, or if the name has an extension; "D:\bak\prop.bak"
        /// stops because of ".bak". For an existing file with no extension, it opens and closes a
        /// FileStream, swallows any exception and reports nothing; the lasting effect is the
        /// restoreFileName assignment.
        /// </summary>
        private void SetupRestoreFileName()
        {
            this.restoreFileName = this.textBoxDestination.Text.Trim();
            string directory = Path.GetDirectoryName(this.restoreFileName);
            string extension = Path.GetExtension(this.restoreFileName);
            string fileName = Path.GetFileName(this.restoreFileName);

            if (directory.Contains("http") || !Directory.Exists(directory) || extension != "")
            {
                return;
            }
            FileStream fStream = null;
            try
            {
                if (File.Exists(this.restoreFileName))
                {
                    fStream = new FileStream(this.restoreFileName, FileMode.Open);
                } 
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                if (fStream != null)
                {
                    fStream.Flush();
                    fStream.Close();
                }
            }
        }

        /// <summary>
        /// A name already stored in databaseName passes without being checked again. Otherwise,
        /// text in the box goes through the full rules of CheckAndSetDatabaseName, and an empty box
        /// shows a message and fails. The emptiness test here is untrimmed, so a box holding only
        /// spaces reaches CheckAndSetDatabaseName and fails there as blank.
        /// </summary>
        private bool ValidateDatabaseName1()
        {
            if (this.databaseName != "")
            {
                return true;
            }
            else if (textBoxName.Text != "")
            {
                return this.CheckAndSetDatabaseName();
            }
            else
            {
                string message = "The database name is required.";
                MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxName.Focus();
                return false;
            }
        }

        /// <summary>
        /// Accepts drive-letter paths whose second character is ':' and third is '\' (for example
        /// "D:\bak\prop.bak") and other rooted paths (for example "/home/me/prop.bak"). "D:"
        /// (length 2) fails.
        /// </summary>
        private bool ValidateFileName()
        {
            if (this.restoreFileName != "")
            {
                if (this.restoreFileName.Length <= 2)
                {
                    string message = "The file directory is not specified correctly.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }

                // Rooted paths skip both character tests; for any other path the second character
                // must be ':' and the third '\'. The length is at least 3 after the previous
                // check, so Substring(2, 1) stays in range. For example, "ab\c.bak" fails here on
                // 'b'.
                if (!Path.IsPathRooted(this.restoreFileName) && this.restoreFileName.Substring(1, 1) != ":")
                {
                    string message = "The file directory is not specified correctly.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }

                if (!Path.IsPathRooted(this.restoreFileName) && this.restoreFileName.Substring(2, 1) != @"\")
                {
                    string message = "The file directory is not specified correctly.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }

                // FileInfo splits the path. A path ending in a separator, such as "D:\bak\", gives
                // an empty Name and fails the next check; after that, the directory must exist and
                // then the file itself.
                FileInfo fileInfo = new FileInfo(this.restoreFileName);
                string directory = fileInfo.DirectoryName;
                string fileName = fileInfo.Name;

                if (fileName == "")
                {
                    string message = "A file name must be specified.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }

                if (!Directory.Exists(directory))
                {
                    string message = "The directory, " + directory + ", does not exist.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }

                if (!File.Exists(this.restoreFileName))
                {
                    string message = "The file, " + fileName + ", does not exist.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxDestination.Focus();
                    return false;
                }
            }
            else
            {
                MessageBox.Show("A file directory must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.buttonBrowse.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears both the fields and the boxes; clearing a box also fires its TextChanged handler,
        /// which sets the same field to "" again. The server name and file path are kept.
        /// </summary>
        private void EmptyAll()
        {
            userName = "";
            textBoxUserName.Text = "";
            userPassword = "";
            textBoxPassword.Text = "";

            databaseName = "";
            textBoxName.Text = "";

        }


        private void RefreshSQLServerList()
        {
        }

        /// <summary>
        /// In Windows mode the login is cleared first, which sends ValidateWithSMO down its
        /// empty-login branch, a Windows connection check. GlobalControl.bSMO chooses between the
        /// SMO and DMO paths.
        /// </summary>
        private bool ValidateLinkAndServer()
        {
            if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN)
            {
                if (this.userName != string.Empty)
                {
                    this.userName = string.Empty;
                }
            }
            if (GlobalControl.bSMO)
            {
                return this.ValidateWithSMO();
            }
            else
            {
                return this.ValidateWithDMO();
            }
        }

        /// <summary>
        /// Checks presence only and makes no connection. In SQL mode the login and then the
        /// password must be non-empty, and in every mode databaseName must be set. databaseName is
        /// non-empty once the box holds one to nine trimmed characters, and any failing name rule
        /// clears it. Each failure shows a message and focuses the matching box.
        /// </summary>
        private bool ValidateUser()
        {
            if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                if (userName == "")
                {
                    MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxUserName.Focus();
                    return false;
                }

                if (userPassword == "")
                {
                    MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxPassword.Focus();
                    return false;
                }

            }
            if (databaseName == "")
            {
                MessageBox.Show("The database name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxName.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// With SMO this returns true at once without connecting. Otherwise it returns true only
        /// for a SQL Server type when ApedApplication.LinkingToSQLServer succeeds.
        /// </summary>
        public bool ValidateUser(string databaseType, string serverName,
            string userName, string userPassword)
        {
            if (GlobalControl.bSMO)
            {
                return true;
            }
            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                if (ApedApplication.LinkingToSQLServer(serverName, userName, userPassword))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The credential half of ValidateUser: it takes the values as parameters and does not
        /// check the database name. In Windows mode it returns true.
        /// </summary>
        public bool ValidateUser1(string userName, string userPassword)
        {
            if (userName == "" && this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }

            if (userPassword == "" && this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxPassword.Focus();
                return false;
            }
            return true;
        }

        private void GetDatabaseList(out System.Collections.ArrayList databaseList)
        {
            databaseList = new System.Collections.ArrayList();
            SQLDMO.SQLServer mySQLServer = null;
            bool done = ApedApplication.LinkingToSQLServer(serverName, userName,
                 userPassword, ref mySQLServer);
            if (!done)
            {
                return;
            }

            foreach (SQLDMO.Database myDatabase in mySQLServer.Databases)
            {
                if (!myDatabase.SystemObject)
                {
                    string databaseName = myDatabase.Name.ToUpperInvariant();
                    SqlServerDatabase sqlSerDtabase = new SqlServerDatabase();
                    try
                    {
                        if (sqlSerDtabase.Connect(databaseName, serverName, userName,
                            userPassword, databaseName))
                        {
                            int v = sqlSerDtabase.Version;
                            if (v != 0)
                            {
                                int resVer120 = v.CompareTo((int)APED_MINOR_VERSIONS.VERSION_38);
                                if (resVer120 == -1 || resVer120 == 0)
                                {
                                    databaseList.Add(databaseName);
                                }
                            }
                            else
                            {
                                databaseList.Add(databaseName);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        
        private bool IsValidateDatabaseName(string newDatabaseName)
        {
            if (GlobalControl.bSMO)
            {
                return true;
            }

            SQLDMO.SQLServer mySQLServer = null;
            bool done = ApedApplication.LinkingToSQLServer(serverName, userName,
                  userPassword, ref mySQLServer);
            if (!done)
            {
                return false;
            }

            foreach (SQLDMO.Database myDatabase in mySQLServer.Databases)
            {
                if (!myDatabase.SystemObject)
                {
                    string databaseName = myDatabase.Name;
                    if (newDatabaseName.ToUpperInvariant() == databaseName.ToUpperInvariant())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Full path of the backup file as last set by Browse or SetupRestoreFileName; "" until
        /// then.
        /// </summary>
        public string RestoreFileName
        {
            get { return this.restoreFileName; }
        }

        /// <summary>
        /// Null until ApedRestoreDatabaseCtl_Leave passes all checks.
        /// </summary>
        public IApedDatabase ApedDatabase
        {
            get { return this.myApedDatabase; }
        }

        /// <summary>
        /// Handles both radios, since checking authRadio1 unchecks authRadio2 and raises this
        /// event. It does nothing until init1 is positive, and increments init1 each time it acts.
        /// The Windows choice sets GlobalControl.bLocalDBSQL false, switches localMode, and
        /// disables and empties the credential boxes and fields. The SQL choice sets the shared
        /// flag true, switches localMode and enables the boxes again.
        /// </summary>
        private void authRadio2_CheckedChanged(object sender, EventArgs e)
        {
            if (ApedRestoreDatabaseCtl.init1 > 0)
            {
                ApedRestoreDatabaseCtl.init1++;
                if (this.authRadio2.Checked)
                {
                    GlobalControl.bLocalDBSQL = false;
                    this.localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
                    // Disable the  SQL username and password textboxes
                    this.textBoxUserName.Enabled = false;
                    this.textBoxPassword.Enabled = false;

                    this.textBoxUserName.Text = string.Empty;
                    this.textBoxPassword.Text = string.Empty;
                    this.userName = "";
                    this.userPassword = "";
                    this.textBoxName.Focus();
                }
                else
                {
                    GlobalControl.bLocalDBSQL = true;
                    this.localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
                    // Enable the  SQL username and password textboxes
                    this.textBoxUserName.Enabled = true;
                    this.textBoxPassword.Enabled = true;

                    this.textBoxUserName.Focus();
                }
            }

        }

        /// <summary>
        /// Also gated by init1. Turning LocalDB on forces Windows mode and hides the instance label
        /// before SetControlWithLocalDB runs. Turning it off restores localMode from the shared
        /// GlobalControl.authenticationMode before SetControlWithSQL sets up the radios and the
        /// server list again.
        /// </summary>
        private void checkBoxLocalDBServer_CheckedChanged(object sender, EventArgs e)
        {
            if (ApedRestoreDatabaseCtl.init1 > 0)
            {
                ApedRestoreDatabaseCtl.init1++;
                if (this.checkBoxLocalDBServer.Checked)
                {
                    this.bUserLocalDB = true;
                    this.localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
                    this.labelSQLInstance.Visible = false;
                    this.SetControlWithLocalDB();
                }
                else
                {
                    this.bUserLocalDB = false;
                    this.localMode = GlobalControl.authenticationMode;
                    this.SetControlWithSQL();
                }
            }
        }

        /// <summary>
        /// The server box shows GlobalControl.localSQLShareName, but serverName is set to
        /// GlobalControl.InstancePipeNname for connections. Order matters: setting the box text
        /// fires comboBoxServerName_TextChanged, which copies that text into serverName and clears
        /// databaseName, so serverName must be assigned afterwards. Both radios are disabled, and
        /// SetAuthentication applies Windows mode.
        /// </summary>
        private void SetControlWithLocalDB()
        {
            this.localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN;
            this.LOCAL_SERVER = GlobalControl.localSQLShareName;
            this.comboBoxServerName.Text = this.LOCAL_SERVER;
            this.comboBoxServerName.Enabled = false;
            this.serverName = GlobalControl.InstancePipeNname;
            this.authRadio1.Enabled = false;
            this.authRadio2.Enabled = false;
            this.SetAuthentication();
        }

        /// <summary>
        /// Empties the server list and refills it from the keys of
        /// GlobalControl.listOfSQLInstances, each shown as APEDSMOGlobal.GetServerName returns it.
        /// It then sets SelectedItem to GlobalControl.serverName and copies the box text into
        /// serverName. When GlobalControl.isSysAdminH is 2, both radios are offered and the current
        /// localMode picks one; any other value forces SQL mode and hides the Windows radio.
        /// </summary>
        private void SetControlWithSQL()
        {
            this.comboBoxServerName.Enabled = true;

            this.LOCAL_SERVER = GlobalControl.serverName;
            if (this.comboBoxServerName.Items != null && this.comboBoxServerName.Items.Count > 0)
            {
                this.comboBoxServerName.Items.Clear();
            }
            if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.Count > 0)
            {
                foreach (string servInstance in GlobalControl.listOfSQLInstances.Keys)
                {
                    string instNameCaptionOnly = string.Empty;
                    string[] serverStr = GlobalControl.listOfSQLInstances[servInstance].ToString().Split(';');
                    instNameCaptionOnly = APEDSMOGlobal.GetServerName(servInstance);
                    this.comboBoxServerName.Items.Add(instNameCaptionOnly);
                }
                this.comboBoxServerName.SelectedItem = GlobalControl.serverName;
            }
            this.serverName = this.comboBoxServerName.Text;
            if (GlobalControl.isSysAdminH == 2)
            {
                this.authRadio1.Enabled = true;
                this.authRadio2.Enabled = true;
                this.authRadio2.Visible = true;
                if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    this.authRadio1.Checked = true;
                    this.textBoxUserName.Focus();
                }
                else
                {
                    this.authRadio2.Checked = true;
                    this.textBoxUserName.Text = string.Empty;
                    this.textBoxPassword.Text = string.Empty;
                    this.textBoxUserName.Enabled = false;
                    this.textBoxPassword.Enabled = false;
                    this.userName = "";
                    this.userPassword = "";
                    this.labelDatabase.Focus();
                }
            }
            else
            {
                this.localMode = (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
                this.authRadio1.Checked = true;
                this.authRadio1.Enabled = false;
                this.authRadio2.Visible = false;
                this.textBoxUserName.Focus();
            }
        }

        /// <summary>
        /// In SQL mode, checks authRadio1 and focuses the login box; in any other mode, checks
        /// authRadio2 and disables and empties the credential boxes and fields. Enabling the boxes
        /// for SQL mode happens only in authRadio2_CheckedChanged, which runs when the checked
        /// radio actually changes and init1 is above zero.
        /// </summary>
        public void SetAuthentication()
        {
            if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
            {
                this.authRadio1.Checked = true;
                
                this.textBoxUserName.Focus();
            }
            else
            {
                this.authRadio2.Checked = true;

                this.textBoxUserName.Text = string.Empty;
                this.textBoxPassword.Text = string.Empty;
                this.textBoxUserName.Enabled = false;
                this.textBoxPassword.Enabled = false;
                this.userName = "";
                this.userPassword = "";
                this.textBoxName.Focus();
            }
        }

        /// <summary>
        /// Entering or hovering over the LocalDB checkbox suspends validation on leave; unlike the
        /// other inputs, moving the pointer off it turns validation back on.
        /// </summary>
        private void checkBoxLocalDBServer_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void checkBoxLocalDBServer_MouseHover(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void checkBoxLocalDBServer_MouseLeave(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void authRadio1_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void authRadio2_MouseEnter(object sender, EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        /// <summary>
        /// Lists the server's databases through APEDSMOGlobal. A server name containing all of
        /// "pipe", "tsql" and "query" is listed with empty credentials, and any other with the
        /// stored login. A non-empty message is reported and the method returns false. On the first
        /// successful call after a server pick, each listed name goes to CheckAPLDB. The result is
        /// false when a listed name equals databaseName exactly; with the list {"SALES", "APLDB"},
        /// "SALES" gives false and "PROP1" gives true.
        /// </summary>
        private bool CheckDBWithSMO(string databaseName)
        {
            string message = string.Empty;
            int isSysAdmin = -1;
            System.Collections.ArrayList databaseList = null;
            if (this.serverName.Contains("pipe") && this.serverName.Contains("tsql") && this.serverName.Contains("query"))
            {
                databaseList = APEDSMOGlobal.GetSQLDatabaseList(this.serverName, "", "",
                    ref message, ref isSysAdmin);
            }
            else
            {
                databaseList = APEDSMOGlobal.GetSQLDatabaseList(this.serverName, this.userName, this.userPassword,
                    ref message, ref isSysAdmin);
            }

            if (!string.IsNullOrEmpty(message))
            {
                APEDSMOGlobal.LinkingToServerFailed(message, this.bUserLocalDB, this.serverName, true);
                return false;
            }

            if (!this.bServer)
            {
                this.bServer = true;
                foreach (string mydatabaseName in databaseList)
                {
                    this.CheckAPLDB(mydatabaseName);
                }
            }

            foreach (string mydatabaseName in databaseList)
            {
                if (mydatabaseName.CompareTo(databaseName) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Connects with DMO, using a trusted login when the Windows radio is checked, and compares
        /// each upper-cased database name with databaseName. False means either a match or any
        /// exception, including a failed connection; true comes only after a full scan finds no
        /// match.
        /// </summary>
        private bool CheckDBWithDMO(string databaseName)
        {
            try
            {
                SQLDMO.SQLServer mySQLServer = new SQLDMO.SQLServer();
                if (this.authRadio2.Checked)
                {
                    mySQLServer.LoginSecure = true;
                }
                else
                {
                    mySQLServer.LoginSecure = false;
                }

                mySQLServer.Connect(this.serverName, this.userName, this.userPassword);
                foreach (SQLDMO.Database myDatabase in mySQLServer.Databases)
                {
                    string temp = myDatabase.Name.ToUpperInvariant();
                    if (temp.CompareTo(databaseName) == 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// With a login set, the login is checked; the "pipe"/"tsql"/"query" server is checked with
        /// empty credentials, and success there also sets isSysAdmin to 0. A message is reported
        /// and fails the check, and an isSysAdmin of 2 or more fails with a permission message.
        /// Without a login, a Windows connection is tried. On failure a Windows note is appended to
        /// the message, the message is reported, and authRadio1 is checked. That goes through
        /// authRadio2_CheckedChanged, which, when init1 &gt; 0 and the Windows radio was checked,
        /// switches localMode to SQL, so the focus step after it moves to the login box.
        /// </summary>
        private bool ValidateWithSMO()
        {
            string message = string.Empty;
            if (!string.IsNullOrEmpty(userName))
            {
                int isSysAdmin = -1;
                if (this.serverName.Contains("pipe") && this.serverName.Contains("tsql") && this.serverName.Contains("query"))
                {
                    message = APEDSMOGlobal.CheckLogin(this.serverName, "", "", ref isSysAdmin);
                    if (string.IsNullOrEmpty(message)) isSysAdmin = 0;
                }
                else
                {
                    message = APEDSMOGlobal.CheckLogin(this.serverName, this.userName, this.userPassword, ref isSysAdmin);
                }
                if (!string.IsNullOrEmpty(message))
                {
                    APEDSMOGlobal.LinkingToServerFailed(message, this.bUserLocalDB, this.serverName, true);
                    if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                    {
                        this.textBoxUserName.Focus();
                    }
                    return false;
                }
                if (isSysAdmin > 1)
                {
                    string temp = "The login '" + this.userName + "' does not have permission to restore a database to the server '" + this.serverName + "'.";
                    MessageBox.Show(temp, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                    {
                        this.textBoxUserName.Focus();
                    }
                    return false;
                }
            }
            else
            {
                int isSysAdmin = -1;
                message = APEDSMOGlobal.LinkingToSQLServer(this.serverName, "", "", ref isSysAdmin);
                if (!string.IsNullOrEmpty(message))
                {
                    message += " You do not have permission with Windows authentication.";
                    APEDSMOGlobal.LinkingToServerFailed(message, this.bUserLocalDB, this.serverName, true);
                    this.authRadio1.Checked = true;
                    if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                    {
                        this.textBoxUserName.Focus();
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Used when SMO is off. ValidateUser with type, server, login and password connects
        /// through ApedApplication. On failure the message depends on the mode: SQL mode names the
        /// inputs to check and focuses the login box, LocalDB mode names the share, and any other
        /// case names the server.
        /// </summary>
        private bool ValidateWithDMO()
        {
            if (!this.ValidateUser(this.databaseType, this.serverName, this.userName, this.userPassword))
            {
                if (this.localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL)
                {
                    string message = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBoxUserName.Focus();
                }
                else if (bUserLocalDB)
                {
                    string message = "Linking to " + GlobalControl.localSQLShareName + " failed.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    string message = "Linking to the server " + serverName + " failed.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }

            return true;
        }
	}
}
