/*
 * A WinForms user control collects a SQL Server login and a source server, then lists the eligible
 * databases on that server. When focus leaves the control, it connects to the chosen database and
 * fills in a shared IApedDatabase object. Each input event copies its control's trimmed text into
 * a private field (serverName, userName, userPassword, databaseName), and the validators and
 * SQLDMO lookups read those fields rather than the controls. Entering the database box checks the
 * input and the login, rejects local servers, and fills the list with non-system databases whose
 * schema version is within the supported maximum. Picking a name is refused if it is already a
 * snap-in key or exists on the local server. The static ApedGlobal.bCheck flag decides whether
 * leaving runs validation at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SQLDMO;

namespace BelneLia.APED.Controls
{
    public class ApedDownloadFirstCtl : System.Windows.Forms.UserControl, IApedDatabases
    {
        /// <summary>
        /// Labels compared against the type combo's selected text and the databaseType field; the
        /// constructors add only the SQL Server label to the combo.
        /// </summary>
        private const string DBTYPE_ORACLE = "Oracle";
        private const string DBTYPE_SQLSERVER = "SQL Server";
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelLoginName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelServerName;
        private System.Windows.Forms.GroupBox groupBoxConnection;
        private System.Windows.Forms.ComboBox comboBoxServerName;
        private System.ComponentModel.Container components = null;
        private Label labelDatabaseType;
        private ComboBox comboBoxDatabaseType;
        private Label labelDatabase;
        private ComboBox comboBoxDatabase;
        private IDatabase myDatabase;
        /// <summary>
        /// Snap-in databases keyed by name; IsInSnapIn reads its keys, so it must be set through
        /// the first constructor before a database is picked from the list.
        /// </summary>
        private SortedList myApedDatabases;
        /// <summary>
        /// Names that IsALocalServer treats as this machine's servers, taken from the constructor
        /// argument or discovered lazily from the local server's NetName.
        /// </summary>
        private System.Collections.ArrayList myServerNames;
        /// <summary>
        /// Set once the server list refresh has run in comboBoxServerName_Enter, so later visits to
        /// the server box skip it.
        /// </summary>
        private bool mybServers;
        private System.Collections.ArrayList myLocalServerNames;
        private string LOCAL_SERVER = "";

        // Input data
        private string databaseName = "";
        /// <summary>
        /// Set equal to databaseName when the control is left with valid input.
        /// </summary>
        private string databaseAlias = "";
        private string databaseType = "";
        private string userName = "";
        private string userPassword = "";
        /// <summary>
        /// Server picked or typed in the server combo, trimmed; this is the source server, unlike
        /// myServerName.
        /// </summary>
        private string serverName = "";
        /// <summary>
        /// Handed to the caller through the constructor's out parameter and filled in place by
        /// ApedDownloadFirstCtl_Leave, so the caller sees the values only after a successful leave.
        /// </summary>
        private IApedDatabase myApedDatabase = new ApedDatabase();
        /// <summary>
        /// First local server name; it becomes the result's ServerName, while serverName becomes
        /// its SourceServerName.
        /// </summary>
        private string myServerName = "";

        /// <summary>
        /// When localServerNames is given, it must be an ArrayList with at least one entry: it is
        /// cast directly and its first item is read, so another collection type throws
        /// InvalidCastException and an empty one throws on the index. A null apedDatabases leaves
        /// myApedDatabases unset.
        /// </summary>
        public ApedDownloadFirstCtl(ICollection localServerNames, SortedList apedDatabases, out IApedDatabase apedDatabase)
        {
            InitializeComponent();

            LOCAL_SERVER = GlobalControl.serverName;
            // Setting index 0 raises SelectedIndexChanged, which stores the type; the next line
            // sets databaseType again regardless.
            this.comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            this.comboBoxDatabaseType.SelectedIndex = 0;
            this.databaseType = DBTYPE_SQLSERVER;
            if (this.comboBoxServerName.Text != "")
            {
                this.serverName = this.comboBoxServerName.Text;
            }
            if (localServerNames != null)
            {
                this.myLocalServerNames = (ArrayList)localServerNames;
                this.myServerNames = this.myLocalServerNames;
                this.myServerName = (string)this.myServerNames[0];
            }
            if (apedDatabases != null)
            {
                this.myApedDatabases = apedDatabases;
            }
            // Hands out the same object that the Leave handler fills later.
            apedDatabase = this.myApedDatabase;

            // Validation on leave starts enabled; the MouseEnter handlers clear it.
            ApedGlobal.bCheck = true;
            this.textBoxUserName.Focus();
        }

        /// <summary>
        /// Leaves myApedDatabases and myServerNames unset, so IsALocalServer discovers the local
        /// server name on its first call, and no caller receives myApedDatabase.
        /// </summary>
        public ApedDownloadFirstCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            LOCAL_SERVER = GlobalControl.serverName;
            this.comboBoxDatabaseType.Items.Add(DBTYPE_SQLSERVER);
            this.comboBoxDatabaseType.SelectedIndex = 0;
            this.databaseType = DBTYPE_SQLSERVER;
            if (this.comboBoxServerName.Text != "")
            {
                this.serverName = this.comboBoxServerName.Text;
            }
            ApedGlobal.bCheck = true;
            this.textBoxUserName.Focus();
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
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(120, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(224, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Select a properties database from a server:";
            // 
            // groupBoxConnection
            // 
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
            this.groupBoxConnection.Size = new System.Drawing.Size(440, 240);
            this.groupBoxConnection.TabIndex = 1;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Identification and Connection for the database from the server";
            // 
            // comboBoxDatabase
            // 
            this.comboBoxDatabase.Location = new System.Drawing.Point(136, 198);
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.Size = new System.Drawing.Size(288, 21);
            this.comboBoxDatabase.TabIndex = 4;
            this.comboBoxDatabase.TextChanged += new System.EventHandler(this.comboBoxDatabase_TextChanged);
            this.comboBoxDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabase_SelectedIndexChanged);
            this.comboBoxDatabase.Leave += new System.EventHandler(this.comboBoxDatabase_Leave);
            this.comboBoxDatabase.Enter += new System.EventHandler(this.comboBoxDatabase_Enter);
            // 
            // labelDatabase
            // 
            this.labelDatabase.Location = new System.Drawing.Point(24, 200);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(88, 16);
            this.labelDatabase.TabIndex = 9;
            this.labelDatabase.Text = "Database:";
            // 
            // comboBoxDatabaseType
            // 
            this.comboBoxDatabaseType.Location = new System.Drawing.Point(136, 32);
            this.comboBoxDatabaseType.Name = "comboBoxDatabaseType";
            this.comboBoxDatabaseType.Size = new System.Drawing.Size(288, 21);
            this.comboBoxDatabaseType.TabIndex = 0;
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
            // comboBoxServerName
            // 
            this.comboBoxServerName.Location = new System.Drawing.Point(136, 74);
            this.comboBoxServerName.Name = "comboBoxServerName";
            this.comboBoxServerName.Size = new System.Drawing.Size(288, 21);
            this.comboBoxServerName.TabIndex = 1;
            this.comboBoxServerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxServerName_KeyDown);
            this.comboBoxServerName.TextChanged += new System.EventHandler(this.comboBoxServerName_TextChanged);
            this.comboBoxServerName.SelectedValueChanged += new System.EventHandler(this.comboBoxServerName_SelectedValueChanged);
            this.comboBoxServerName.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerName_SelectedIndexChanged);
            this.comboBoxServerName.MouseEnter += new System.EventHandler(this.comboBoxServerName_MouseEnter);
            this.comboBoxServerName.Leave += new System.EventHandler(this.comboBoxServerName_Leave);
            this.comboBoxServerName.Enter += new System.EventHandler(this.comboBoxServerName_Enter);
            // 
            // labelServerName
            // 
            this.labelServerName.Location = new System.Drawing.Point(24, 74);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Size = new System.Drawing.Size(100, 16);
            this.labelServerName.TabIndex = 6;
            this.labelServerName.Text = "Server:";
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(24, 158);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(100, 16);
            this.labelPassword.TabIndex = 8;
            this.labelPassword.Text = "Password:";
            // 
            // labelLoginName
            // 
            this.labelLoginName.Location = new System.Drawing.Point(24, 116);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.Size = new System.Drawing.Size(100, 16);
            this.labelLoginName.TabIndex = 7;
            this.labelLoginName.Text = "Login Name:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(136, 157);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(288, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.Text = "";
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBoxPassword_MouseEnter);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            this.textBoxPassword.Enter += new System.EventHandler(this.textBoxPassword_Enter);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(136, 116);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(288, 20);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.Text = "";
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.MouseEnter += new System.EventHandler(this.textBoxUserName_MouseEnter);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            this.textBoxUserName.Enter += new System.EventHandler(this.textBoxUserName_Enter);
            // 
            // ApedDownloadFirstCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedDownloadFirstCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.VisibleChanged += new EventHandler(ApedDownloadFirstCtl_VisibleChanged);
            this.Load += new System.EventHandler(this.ApedDownloadFirstCtl_Load);
            this.Leave += new System.EventHandler(this.ApedDownloadFirstCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Puts focus on the type combo whenever the control loads or becomes visible again.
        /// </summary>
        private void ApedDownloadFirstCtl_Load(object sender, System.EventArgs e)
        {
            this.comboBoxDatabaseType.Focus();
        }

        /// <summary>
        /// Runs only while bCheck is set. It checks the cached fields with ValidateInput1, rechecks
        /// the login and that the server is not local, and then opens the chosen database. Only a
        /// successful connection writes into myApedDatabase; a failed Connect writes nothing and
        /// shows no message.
        /// </summary>
        private void ApedDownloadFirstCtl_Leave(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
            {
                if (ValidateInput1())
                {
                    if (ValidateLinkAndServer())
                    {
                        databaseAlias = databaseName;
                        IDatabase databaseTemplate = null;
                        GetSourceDatabase(databaseName, userName, userPassword, databaseType, serverName, out databaseTemplate);
                        if (databaseTemplate != null)
                        {
                            this.myApedDatabase.Name = this.databaseName;
                            this.myApedDatabase.UserName = this.userName;
                            this.myApedDatabase.Password = this.userPassword;
                            // ServerName gets the local server name, and SourceServerName gets the
                            // server on which the database was chosen.
                            this.myApedDatabase.ServerName = this.myServerName;
                            this.myApedDatabase.SourceServerName = this.serverName;
                            this.myApedDatabase.ServerType = this.databaseType;
                            this.myApedDatabase.SourceDatabase = databaseTemplate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the Load focus rule each time the control is shown.
        /// </summary>
        private void ApedDownloadFirstCtl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                ApedDownloadFirstCtl_Load(sender,e);
            }
        }

        /// <summary>
        /// Hovering over any of the earlier input fields clears bCheck, so going back to edit does
        /// not raise validation messages when the database box or the control loses focus.
        /// </summary>
        private void comboBoxDatabaseType_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        private void comboBoxDatabaseType_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Stores the trimmed selected text as databaseType; the Oracle label shows a message and
        /// clears the combo text.
        /// </summary>
        private void comboBoxDatabaseType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxDatabaseType.SelectedItem != null)
            {
                this.databaseType = this.comboBoxDatabaseType.SelectedItem.ToString().Trim();
                if (this.databaseType == DBTYPE_ORACLE)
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
        /// Entering the server box discards any database choice, because the list belongs to the
        /// previous server. It also re-enables the database box, which a failed listing may have
        /// disabled.
        /// </summary>
        private void comboBoxServerName_Enter(object sender, System.EventArgs e)
        {
            this.databaseName = "";
            this.comboBoxDatabase.Enabled = true;
            this.comboBoxDatabase.Text = "";
            this.comboBoxDatabase.Items.Clear();
            switch (this.databaseType.ToString())
            {
                case DBTYPE_ORACLE:
                    break;
                case DBTYPE_SQLSERVER:
                    // mybServers makes the refresh run once per control instance.
                    if (!this.mybServers)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        this.RefreshSQLServerList();
                        this.Cursor = Cursors.Default;
                        this.mybServers = true;
                    }
                    break;
                // Any databaseType other than the two labels, such as an empty one, sends the user
                // back to the type box.
                default:
                    MessageBox.Show("Please select a database type before continuing.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.comboBoxDatabaseType.Focus();
                    break;
            }           
        }

        /// <summary>
        /// Resets the database choice only when no server was set or the selected server differs
        /// from serverName; reselecting the same server keeps the choice.
        /// </summary>
        private void comboBoxServerName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.SelectedItem != null)
            {
                if (this.serverName != "")
                {
                    if (this.serverName != this.comboBoxServerName.SelectedItem.ToString())
                    {
                        this.databaseName = "";
                        this.comboBoxDatabase.Text = "";
                        this.comboBoxDatabase.Items.Clear();
                        this.serverName = this.comboBoxServerName.SelectedItem.ToString();
                    }
                }
                else
                {
                    this.databaseName = "";
                    this.comboBoxDatabase.Text = "";
                    this.comboBoxDatabase.Items.Clear();
                    this.serverName = this.comboBoxServerName.SelectedItem.ToString();
                }
            }
        }
        
        private void comboBoxServerName_SelectedValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Any non-empty text replaces serverName and resets the database choice, even when the
        /// trimmed text equals the current server. Clearing the box empties serverName without
        /// touching the database fields.
        /// </summary>
        private void comboBoxServerName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxServerName.Text.Trim() != "")
            {
                this.databaseName = "";
                this.comboBoxDatabase.Text = "";
                this.comboBoxDatabase.Items.Clear();
                this.serverName = this.comboBoxServerName.Text.Trim();
            }
            else
            {
                this.serverName = "";
            }
        }

        /// <summary>
        /// Pressing Enter applies the same change test as SelectedIndexChanged to the typed text
        /// and marks the key as handled. For example, with serverName "SRV1", typing " srv2 " sets
        /// serverName to "srv2" and clears the database list, while typing "SRV1" keeps it.
        /// </summary>
        private void comboBoxServerName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((int)e.KeyCode == (int)Keys.Enter)
            {
                e.Handled = true;
                if (this.comboBoxServerName.Text.Trim() != "")
                {
                    if (this.serverName != "")
                    {
                        if (this.serverName != this.comboBoxServerName.Text.Trim())
                        {
                            this.databaseName = "";
                            this.comboBoxDatabase.Text = "";
                            this.comboBoxDatabase.Items.Clear();
                            this.serverName = this.comboBoxServerName.Text.Trim();
                        }
                    }
                    else
                    {
                        this.databaseName = "";
                        this.comboBoxDatabase.Text = "";
                        this.comboBoxDatabase.Items.Clear();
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
        /// The login is stored trimmed, and whitespace-only input counts as empty, which
        /// ValidateInput1 rejects.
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
        /// The password is trimmed the same way, so spaces typed around it are dropped before it is
        /// used to log in.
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
        /// Sets bCheck again so that a later leave validates. It checks the raw control texts, then
        /// the login and that the server is not local, and only then lists the databases on
        /// serverName.
        /// </summary>
        private void comboBoxDatabase_Enter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
            if (ValidateInput2())
            {
                if (ValidateLinkAndServer())
                {
                    ArrayList databaseList = null;
                    try
                    {
                            GetDatabaseList(out databaseList);
                    }
                    catch(GatewayException ex)
                    {
                        // A GatewayException disables the database box until the server box is
                        // entered again; databaseList is set to null so the finally block adds
                        // nothing.
                        MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        databaseList = null;
                        this.comboBoxDatabase.Enabled = false;
                    }
                    finally
                    {
                        if (databaseList != null)
                        {
                            if (databaseList.Count>0)
                            {                    
                                // A server that yields databases is added to the server combo
                                // items once, upper-cased, so it can be picked later.
                                string server = this.serverName.ToUpperInvariant();
                                if (!this.comboBoxServerName.Items.Contains(server))
                                {
                                    this.comboBoxServerName.Items.Add(server);
                                }
                                // The items come from GetDatabaseList already upper-cased and
                                // filtered by schema version.
                                this.comboBoxDatabase.Items.Clear();
                                foreach (string database in databaseList)
                                {
                                    this.comboBoxDatabase.Items.Add(database);
                                }
                            }
                            else
                            {
                                // An empty list also results when the link inside GetDatabaseList
                                // fails, or when every database is a system one, too new, or fails
                                // to connect.
                                string msg = "Server " + this.serverName.ToUpperInvariant() + " does not have any properties database. Select a different server."; 
                                MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this.databaseName = "";
                                this.comboBoxDatabase.Text = "";
                                this.comboBoxDatabase.Items.Clear();
                                this.comboBoxServerName.Focus();
                            }                
                        }
                    }
                }    
            }
        }

        /// <summary>
        /// Names are upper-cased before comparing, because both the snap-in keys and the local
        /// database names are compared in upper case. A null SelectedItem is treated as no choice.
        /// </summary>
        private void comboBoxDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string name = this.comboBoxDatabase.SelectedItem == null ? "" : this.comboBoxDatabase.SelectedItem.ToString().ToUpperInvariant();
            if (name != "")
            {
                if (IsInSnapIn(name))
                {
                    string msg = "A database with this name already registers in MMC Snap-in. Use \"Update Database from Server\" from Database Node or select a different database.";
                    MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.comboBoxDatabase.SelectedText = "";
                    this.comboBoxDatabase.Text = "";
                    this.comboBoxDatabase.Focus();
                    return;
                }
                
                // ValidateDatabaseName returns true only when no database with this name exists on
                // the local server GlobalControl.serverName. It also returns false when linking
                // there fails, which shows this same message.
                if (!ValidateDatabaseName(databaseType, GlobalControl.serverName, userName, userPassword, name))
                {
                    string msg = "A database with this name already exists in the local server. Use \"Update Database from Server\" from Database Node or select a different database.";
                    MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.comboBoxDatabase.SelectedText = "";
                    this.comboBoxDatabase.Text = "";
                    this.comboBoxDatabase.Focus();
                    return;
                }
                // The upper-cased name is stored only after both checks pass.
                this.databaseName = name;
            }
        }
        
        /// <summary>
        /// Typed names are stored directly here. The snap-in and local-server checks run only on
        /// selection, while comboBoxDatabase_Leave checks that the name exists on the source
        /// server.
        /// </summary>
        private void comboBoxDatabase_TextChanged(object sender, System.EventArgs e)
        {
            if (this.comboBoxDatabase.Text.Trim() != "")
            {
                databaseName = this.comboBoxDatabase.Text.Trim();
            }
            else
            {
                databaseName = "";
            }
        }

        /// <summary>
        /// Runs only while bCheck is set. A non-empty name must match a non-system database on
        /// serverName, ignoring case, otherwise the text is cleared and focus returns; an empty
        /// name also keeps focus here.
        /// </summary>
        private void comboBoxDatabase_Leave(object sender, System.EventArgs e)
        {
            if(ApedGlobal.bCheck)
            {
                if (databaseName != "")
                {
                    if (!IsValidateDatabaseName(databaseName))
                    {
                        string msg = "Database " + databaseName.ToUpperInvariant() + " does not exist in Server " + serverName.ToUpperInvariant();
                        MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.comboBoxDatabase.SelectedText = "";
                        this.comboBoxDatabase.Text = "";
                        this.comboBoxDatabase.Focus();
                    }
                }
                else
                {
                    string msg = "A database must be selected.";
                    MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.comboBoxDatabase.Focus();
                }
            }
        }

        /// <summary>
        /// Checks the cached fields in the order type, server, login, password, database; the first
        /// empty one shows a message, takes focus and stops the check.
        /// </summary>
        private bool ValidateInput1()
        {
            if (databaseType == "")
            {
                MessageBox.Show("A database type must be specified", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBoxDatabaseType.Focus();
                return false;
            }
            if (this.serverName == "")
            {
                MessageBox.Show("A server must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBoxServerName.Focus();
                return false;
            }
            if (this.userName == "")
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }
            if (this.userPassword == "")
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxPassword.Focus();
                return false;
            }
            if (databaseName == "")
            {
                MessageBox.Show("A database must be selected", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBoxDatabase.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a SqlServerDatabase on serverName, passing the database name both as the name and
        /// as the last Connect argument. Any other type, or a failed Connect, yields null.
        /// </summary>
        private void GetSourceDatabase(string databaseName, string userName, string userPassword, string databaseType, string serverName, out IDatabase sourceDatabase)
        {
            IDatabase _sourceDatabase = null;
            if (databaseType == DBTYPE_SQLSERVER)
            {
                SqlServerDatabase database = new SqlServerDatabase();
                if (database.Connect(databaseName, serverName, userName, userPassword, databaseName))
                {
                    _sourceDatabase = database;
                }
            }
            sourceDatabase = _sourceDatabase;
        }

        private void RefreshSQLServerList()
        {
        }

        /// <summary>
        /// Like ValidateInput1, but reads the controls' trimmed text directly and does not require
        /// a database, because it runs before the list is filled.
        /// </summary>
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
            if (this.textBoxUserName.Text.Trim() == "")
            {
                MessageBox.Show("The login name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }
            if (this.textBoxPassword.Text.Trim() == "")
            {
                MessageBox.Show("The password is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxPassword.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The login is tested first, so bad credentials are reported before the local-server
        /// check, which may itself need to link to the local server.
        /// </summary>
        private bool ValidateLinkAndServer()
        {
            if (!ValidateUser(databaseType, serverName, userName, userPassword))
            {
                string msg = "Linking to the server failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.textBoxUserName.Focus();
                return false;
            }
            
            if (IsALocalServer(this.serverName))
            {
                string msg = serverName.ToUpperInvariant() + " is a local server. A network server must be selected.";
                MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.comboBoxServerName.Focus();
                return false;
            }
           return true;
        }

        /// <summary>
        /// The comparison ignores case: "(Local)" becomes "(LOCAL)" and matches the final test, and
        /// "srv1" matches a stored "SRV1".
        /// </summary>
        private bool IsALocalServer(string selectedServerName)
        {            
            string selectedServer = selectedServerName.ToUpperInvariant();
            // Builds the list lazily from the local server's NetName; if that link fails, the list
            // stays null and the lookup is retried on the next call.
            if (myServerNames == null)
            {
                myServerName = "";
                GetLocalServerName(ref this.myServerName);
                if (myServerName != "")
                {
                    myServerNames = new ArrayList();
                    myServerNames.Add(myServerName);
                }        
            }
                   
            if ((myServerNames != null) && (myServerNames.Count > 0))
            {
                foreach (string serverName in myServerNames)
                {
                    if (selectedServer == serverName.ToUpperInvariant())
                    {
                       return true;
                    }
                }
            }
            if (selectedServerName == "localhost" || selectedServerName == "(local)")
            {
                return true;
            } 
            if (selectedServer == "LOCALHOST" || selectedServer == "(LOCAL)")
            {
                return true;
            } 
            return false;
        }

        /// <summary>
        /// Links to GlobalControl.serverName with the login typed for the source server and reads
        /// its network name; on a failed link, localServerName is left unchanged.
        /// </summary>
        private void GetLocalServerName(ref string localServerName)
        {             
            string serverName = GlobalControl.serverName;
            SQLDMO.SQLServer sqlServer = null;
            // Link to server with given information
            bool bStatus = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
            if (!bStatus)
            {
                return;
            }
            localServerName = sqlServer.NetName;
        }

        /// <summary>
        /// Returns an empty list, not null, when linking fails.
        /// </summary>
        private void GetDatabaseList(out ArrayList databaseList)
        {
            databaseList = new ArrayList();
            SQLDMO.SQLServer sqlServer = null;
            // Link to server with given information
            bool bStatus = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
            if (!bStatus)
            {
                return;
            }
            
            System.Collections.IEnumerator enumerator = sqlServer.Databases.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SQLDMO.Database database = (SQLDMO.Database)enumerator.Current;
                // System databases are skipped, and each remaining one is opened with the same
                // login to read its schema version.
                if (!database.SystemObject)
                {
                    string tempdatabaseName = database.Name.ToUpperInvariant();
                    SqlServerDatabase sourceDb = new SqlServerDatabase();
                    // A database that throws while connecting or while its version is read is left
                    // out silently, and the loop continues.
                    try
                    { 
                        if (sourceDb.Connect(tempdatabaseName, this.ServerName, this.UserName, this.UserPassword, tempdatabaseName))
                        {
                            // A version of 0 is accepted as is; otherwise the version must not
                            // exceed ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER. With a maximum
                            // of 5, versions 3 and 5 are listed and version 6 is dropped.
                            int version = sourceDb.Version;
                            if (version != 0)
                            {
                                int k = version.CompareTo(ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER);
                                if (k == -1 || k == 0)
                                {
                                    databaseList.Add(tempdatabaseName);			
                                }
                            }
                            else
                            {
                                databaseList.Add(tempdatabaseName);			
                            }
                        }
                    }
                    catch {}
                }
            }
        }

        /// <summary>
        /// Compares each snap-in key, upper-cased, against databaseName, which the caller has
        /// already upper-cased; myApedDatabases must be set.
        /// </summary>
        private bool IsInSnapIn(string databaseName)
        { 
            for (int i = 0; i < myApedDatabases.Count; i++)
            {
                string tempApedName = myApedDatabases.GetKey(i).ToString();
                if (tempApedName.ToUpperInvariant() == databaseName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when a non-system database on serverName matches the name, ignoring case; a
        /// failed link returns false, which the caller reports as a missing database.
        /// </summary>
        private bool IsValidateDatabaseName(string newDatabaseName)
        {
            SQLDMO.SQLServer sqlServer = null;
            // Link to server with given information
            bool bStatus = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
            if (!bStatus)
            {
                return false;
            }
            System.Collections.IEnumerator enumerator = sqlServer.Databases.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SQLDMO.Database database = (SQLDMO.Database)enumerator.Current;
                if (!database.SystemObject)
                {
                    string tempDatabaseName = database.Name;
                    if (newDatabaseName.ToUpperInvariant() == tempDatabaseName.ToUpperInvariant())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

       
        // IApedDatabases implementation

        #region IApedDatabases Members

        public string DatabaseName
        {
            get
            {
                return this.databaseName;
            }
            set
            {
                this.databaseName = value;
            }
        }

        /// <summary>
        /// Set by ApedDownloadFirstCtl_Leave to the database name before connecting.
        /// </summary>
        public string DatabaseAlias
        {
            get
            {
                return this.databaseAlias;
            }
            set
            {
                this.databaseAlias = value;
            }
        }

        public string DatabaseType
        {
            get
            {
                return this.databaseType;
            }
            set
            {
                this.databaseType = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        public string UserPassword
        {
            get
            {
                return this.userPassword;
            }
            set
            {
                this.userPassword = value;
            }
        }

        /// <summary>
        /// Exposes the source server field; GetDatabaseList reads it through this property.
        /// </summary>
        public string ServerName
        {
            get
            {
                return this.serverName;
            }
            set
            {
                this.serverName = value;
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
        /// Returns true only for the SQL Server type when linking succeeds and no database on that
        /// server, system ones included, has the upper-cased name. For example, if "Sales" exists,
        /// "sales" returns false.
        /// </summary>
        public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
        {
            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                databaseName = databaseName.ToUpperInvariant();
                SQLDMO.SQLServer sqlServer = null;
                bool bStatus = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
                if (!bStatus)
                {
                    return false;
                }
                System.Collections.IEnumerator enumerator = sqlServer.Databases.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    SQLDMO.Database database = (SQLDMO.Database)enumerator.Current;
                    string temp = database.Name.ToUpperInvariant();
                    if (temp.CompareTo(databaseName) == 0)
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
        /// Asks SQLDMO for the SQL Servers it can see and matches names ignoring case; NameList is
        /// indexed from 1, hence the loop bounds. Any exception returns false.
        /// </summary>
        public bool ValidateServerName(string databaseType, string serverName)
        {
            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                SQLDMO.NameList nameList = null;
                try
                {
                    SQLDMO.Application main = new SQLDMO.ApplicationClass(); 
                    nameList = main.ListAvailableSQLServers() ;			
                    for ( int i=1; i <= nameList.Count; i++ )
                    {       
                        string tempServerName = nameList.Item(i);
                        if (tempServerName != null)
                        {
                            if (tempServerName.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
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
            return false;
        }

        /// <summary>
        /// Only the SQL Server type is checked, by a link attempt with the given login; any other
        /// type returns false.
        /// </summary>
        public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
        {
            if (databaseType.ToUpperInvariant().CompareTo(DBTYPE_SQLSERVER.ToUpperInvariant()) == 0)
            {
                return (ApedApplication.LinkingToSQLServer(serverName, userName, userPassword));
            }
            return false;
        }

        public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
        {
            return false;
        }

        /// <summary>
        /// Creates the database through SqlServerDatabase.CreateNew with empty data and log file
        /// names, passing creator_Pwd as its last argument. Errors are shown in a message box and
        /// leave database null; other types show the Oracle message.
        /// </summary>
        public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd,  out IDatabase database)
        {
            database = null;
            try
            {
                if (databaseType.CompareTo(DBTYPE_SQLSERVER) == 0)
                {
                    SqlServerDatabase sqlDatabase = new SqlServerDatabase();
                    string mdfFileName = "";
                    string logFileName = "";
                    string creator_user = creator_Pwd;
                    sqlDatabase.CreateNew(databaseName, serverName, userName, userPassword,  databaseName, mdfFileName, logFileName, creator_user);
                    database = sqlDatabase;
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
            catch (Exception exp)
            {
                MessageBox.Show("An error occurred creating the database: " + exp.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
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

        public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword,
                                         string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
        {
            return false;
        }
        #endregion
    }
}
