/*
 * Copies a SQL Server database into a local one and shows the copy's progress on a wizard page.
 * StartProgressBar posts the work to the page's thread, where StartProgressThread calls
 * CopyCompleteDatabase; the DTS callbacks OnProgress, OnError and OnFinish update the label, text
 * box and bar, and OnFinish records each source databank as a creation. Listeners learn the
 * outcome through ProgressBarSent as a boolean. When that happens, a non-empty creations list is
 * pushed to the destination's Creations, and Leave pushes it too. StopProgressThread asks for
 * confirmation, sets ApedGlobal.bAbort so later copy errors stay silent, and tries to delete the
 * destination database. The other members validate names and create, back up, restore and delete
 * databases through SQLDMO and the SqlServerDatabase wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using System.Threading;
using System.Globalization;
using System.Resources;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Wizard page that copies a whole SQL Server database from a server into a local one on its
    /// own thread. It shows DTS progress, supports an abort that removes the partial copy, and
    /// records the copied databanks.
    /// </summary>
    public class ApedDownloadProgressCtl : System.Windows.Forms.UserControl, BelneLia.APED.Controls.IApedDatabases, DTS.PackageEvents, DTS.IDTSStdObject
    {
        #region Controls

        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBoxDataConversion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelCurrentFile;
        private System.Windows.Forms.TextBox textBoxCurrentFile;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Declarations

        /// <summary>
        /// Destination database: after a confirmed abort StopProgressThread deletes it, and its
        /// Alias names the database on every creation that OnFinish records.
        /// </summary>
        private IDatabase myDatabase = null;
        private IApedDatabase myApedDatabase = null;
        private IDatabase mySourceDatabase = null;
        /// <summary>
        /// Filled once by the constructor from the source database, so OnFinish can record the
        /// databanks without another query.
        /// </summary>
        private IDatabankCollection mySourceDatabanks = null;
        private string myUserPassword = null;
        private IApedDatabase myApedSourceDatabase = null;
        /// <summary>
        /// True only after OnFinish; it is the value sent with ProgressBarSent and stops
        /// StartProgressThread from sending a second, failed notice.
        /// </summary>
        private bool mybProgress = false;
        private bool mybAbort = false;
        private Thread threadProgress;
        private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
        /// <summary>
        /// Creations recorded by OnFinish; cleared each time the page loads or becomes visible
        /// while ApedGlobal.bCheck is set.
        /// </summary>
        private ArrayList myCreations = new ArrayList();
        /// <summary>
        /// Layout records keyed by control name; SortedList.Add throws on a repeated key, so every
        /// registered control needs a distinct Name.
        /// </summary>
        private SortedList m_Controls = new SortedList();

        #endregion

        #region Event Handling

        /// <summary>
        /// Raised with the page as sender and a boxed bool as the argument object: true when the
        /// download finished, false when it failed or was aborted.
        /// </summary>
        public event ApedSelectEventHandler ProgressBarSent;

        #endregion

        #region Initialization

        /// <summary>
        /// Places each registered control by multiplying its stored X, Y, W and H factors by the
        /// new size; e.g. X 0.05 with width 600 gives x 30, and W 0.8 gives width 480.
        /// </summary>
        public void ResizeAllControls( int width, int height )
        {
            if (this.m_Controls != null)
            {
                if (this.m_Controls.Count > 0)
                {
                    foreach(IChildControl childCtl in this.m_Controls.Values)
                    {
                        Control ctl = childCtl.Child;
                        // The casts truncate, e.g. 0.333 times 100 is 33.3 and becomes 33.
                        int new_x = (int)(childCtl.X * width);
                        int new_y = (int)(childCtl.Y * height);
                        int new_width = (int)(childCtl.W * width);
                        int new_height = (int)(childCtl.H * height);
                        ctl.SetBounds(new_x , new_y , new_width , new_height);
                    }
                }
            }

            this.Refresh();
       }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Reads the source from apedDatabase.ApedSourceDatabase and enumerates its databanks up
        /// front. The heading needs the source's name and server, both upper-cased with the
        /// invariant culture.
        /// </summary>
        public ApedDownloadProgressCtl(IDatabase database, IApedDatabase apedDatabase) 
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Set so the Load and Leave handlers clear and publish the creations list.
            ApedGlobal.bCheck = true;
            
			if (database != null)
			{
                myDatabase = database;
            }
            if (apedDatabase != null)
            {
                this.myApedDatabase = apedDatabase;
                if (myApedDatabase.ApedSourceDatabase != null)
                {
                    myApedSourceDatabase = (IApedDatabase)myApedDatabase.ApedSourceDatabase;
                }
                groupBoxDataConversion.Text = "Downloading Database " + myApedSourceDatabase.Name.ToUpper(CultureInfo.InvariantCulture) + " from Server " + myApedSourceDatabase.ServerName.ToUpper(CultureInfo.InvariantCulture) + " in progress ";
                if (myApedSourceDatabase.Database != null)
                {
                    mySourceDatabase = myApedSourceDatabase.Database;
                    mySourceDatabase.EnumerateDatabanks(out mySourceDatabanks);
                }
            }

            // Captured after InitializeComponent, so the bounds reflect the designer size of 536
            // by 300.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            // Registers each top-level control and its direct children only; here that covers both
            // group boxes and the labels, text box and progress bar inside them.
            if (this.Controls != null )
            {
                if (this.Controls.Count > 0 )
                {
                    foreach (Control ctl in this.Controls)
                    {
                        IChildControl childCtl = new ChildControl(this, ctl);
                        this.m_Controls.Add(ctl.Name, childCtl);
                        if (ctl != null)
                        {
                            if (ctl.Controls.Count > 0)
                            {
                                foreach (Control childctl in ctl.Controls)
                                {
                                    IChildControl child = new ChildControl(this, childctl);
                                    this.m_Controls.Add(childctl.Name, child);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No databases are set here, so the fields used by the copy and by OnFinish stay null and
        /// only the layout records are built.
        /// </summary>
        public ApedDownloadProgressCtl() 
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ApedGlobal.bCheck = true;

            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null )
            {
                if (this.Controls.Count > 0 )
                {
                    foreach (Control ctl in this.Controls)
                    {
                        IChildControl childCtl = new ChildControl(this, ctl);
                        this.m_Controls.Add(ctl.Name, childCtl);
                        if (ctl != null)
                        {
                            if (ctl.Controls.Count > 0)
                            {
                                foreach (Control childctl in ctl.Controls)
                                {
                                    IChildControl child = new ChildControl(this, childctl);
                                    this.m_Controls.Add(childctl.Name, child);
                                }
                            }
                        }
                    }
                }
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

      
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBoxDataConversion = new System.Windows.Forms.GroupBox();
            this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
            this.labelCurrentFile = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxTitle.SuspendLayout();
            this.groupBoxDataConversion.SuspendLayout();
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
            this.labelTitle.Location = new System.Drawing.Point(24, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(487, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Download the database from the server:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxDataConversion
            // 
            this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.progressBar1);
            this.groupBoxDataConversion.Controls.Add(this.label1);
            this.groupBoxDataConversion.Location = new System.Drawing.Point(24, 48);
            this.groupBoxDataConversion.Name = "groupBoxDataConversion";
            this.groupBoxDataConversion.Size = new System.Drawing.Size(487, 240);
            this.groupBoxDataConversion.TabIndex = 1;
            this.groupBoxDataConversion.TabStop = false;
            this.groupBoxDataConversion.Text = "Download the database in progress";
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(25, 104);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.Size = new System.Drawing.Size(437, 21);
            this.textBoxCurrentFile.TabIndex = 5;
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(25, 88);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(437, 16);
            this.labelCurrentFile.TabIndex = 4;
            this.labelCurrentFile.Text = "Currently downloading:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(25, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(437, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(25, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(437, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while downloading the database in progress:";
            this.label1.Visible = false;
            // 
            // ApedDownloadProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedDownloadProgressCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedDownloadProgressCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedDownloadProgressCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedDownloadProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.groupBoxDataConversion.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs on Load and again whenever the page becomes visible, so each new showing starts
        /// with an empty creations list.
        /// </summary>
        private void ApedDownloadProgressCtl_Load(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck == true)
            {
                myCreations.Clear();
            }
        }

        /// <summary>
        /// Publishes the list when focus leaves the page, assigning it even when empty, unlike
        /// OnProgressBarSent.
        /// </summary>
        private void ApedDownloadProgressCtl_Leave(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck == true)
            {
                myApedDatabase.Creations = myCreations;
            }
        }

        #endregion

        /// <summary>
        /// Only the change to visible matters; hiding the page keeps the recorded creations.
        /// </summary>
        private void ApedDownloadProgressCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                ApedDownloadProgressCtl_Load(sender, e);
            }
        }

        private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        #region Event handling

        private void progressBar1_Click(object sender, System.EventArgs e)
        {
        
        }
        
        /// <summary>
        /// Assigns the creations to the destination only when there are some, then tells listeners
        /// whether the download finished.
        /// </summary>
        private void OnProgressBarSent()
        {
            if (myCreations != null && myCreations.Count > 0)
            {
                myApedDatabase.Creations = myCreations;
            }
            if (ProgressBarSent != null)
            {
                // The flag is boxed because the handler takes its argument as object.
                object bProgress = mybProgress;
                ProgressBarSent(this, bProgress);
            }
        }

        #endregion

        public void StartProgressBar()
        {
            // The 0 to 100 range matches the PercentComplete values that OnProgress writes into
            // the bar.
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            threadProgress = new Thread(new ThreadStart(ApedThreadProc));
            // Only exceptions raised by the posting itself land in these handlers. Errors inside
            // the copy surface through CopyCompleteDatabase and the DTS callbacks below.
            try
            {
                // The work is posted to the page's own thread, because it sets the page's and the
                // form's controls throughout (from another thread that races with their painting).
                // The thread is never started, so StopProgressThread's Abort of it does nothing.
                BeginInvoke(new ThreadStart(ApedThreadProc));
            }
            catch (GatewayException gex)
            {
                // A gateway error without text is looked up through ApedGlobal.GatewayError; if
                // that is empty too, nothing is shown.
                if (gex.Message == "")
                {
                    String sgex = ApedGlobal.GatewayError();
                    if (sgex != "")
                    {
                        MessageBox.Show(sgex, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(gex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Errors saying the control was already disposed are not shown, so a page closed
                // before the post stays silent.
                if (!(ex.Message.Contains("Cannot access a disposed object")))
                {
                    MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }
            }
        }

        private void ApedThreadProc()
        {
            StartProgressThread();
        }

        /// <summary>
        /// Copies from the source's server, name and credentials to the destination's, all taken
        /// from the two IApedDatabase objects set in the constructor.
        /// </summary>
        private void StartProgressThread()
        {
            try
            {
                if (!CopyCompleteDatabase(DatabaseProviderType.SqlServer, myApedSourceDatabase.ServerName, myApedSourceDatabase.Name, myApedSourceDatabase.UserName, myApedSourceDatabase.Password, myApedDatabase.ServerName, myApedDatabase.Name, myApedDatabase.UserName, myApedDatabase.Password) && !mybProgress)
                {
                    // The copy failed before any finish event: listeners learn it did not finish.
                    OnProgressBarSent();
                }
            }
            catch (ThreadAbortException threadAbortException)
            {
                String strException = threadAbortException.Message;
            }
        }

        /// <summary>
        /// Aborting needs the user's confirmation; answering No leaves the copy running untouched.
        /// </summary>
        public void StopProgressThread()
        {
            String szMessage = "Downloading the database is in progress. " + "Are you sure you want to abort the progress ?";

            DialogResult dia = MessageBox.Show(szMessage, "APED Warning",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (dia == DialogResult.Yes)
            {
                String szCurrentFile = "Downloading the database is not completed.";
                // Refresh paints the message at once, before the blocking delete calls below.
                textBoxCurrentFile.Text = szCurrentFile;
                ParentForm.Refresh();
                // Set before anything else happens, so errors raised from here on are not shown by
                // CopyCompleteDatabase and OnError; listeners then get false before the
                // destination is removed.
                ApedGlobal.bAbort = true;
                OnAbort();
                threadProgress.Abort();
                mybProgress = false;
                OnProgressBarSent();
                if (myDatabase != null)
                {
                    String message = "";
                    // The not-in-use delete is tried first; any failure message makes it fall back
                    // to DeleteDatabase, which reports its own failure in a message box.
                    DeleteDatabaseIfNotInUse(myDatabase, out message);
                    if (message != "")
                    {
                        DeleteDatabase(myDatabase);
                    }
                }
            }
        }

        private void OnAbort()
        {
        }

        #region IApedDatabases Members

        /// <summary>
        /// Deletes through the SqlServerDatabase wrapper and turns any exception, a failed cast of
        /// another database kind included, into message; an empty message means the call returned
        /// normally.
        /// </summary>
        public void DeleteDatabaseIfNotInUse(IDatabase database, out string message)
        {
            message = "";
            try
            {
                ((SqlServerDatabase)database).DeleteDatabaseIfNotInUse();
            }
            catch (Exception ex)
            {
                message = ex.Message;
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
        /// Returns true only when the type is SQL Server in any letter case, the login to the
        /// server succeeds, and no database there has the same name ignoring case; true thus means
        /// the name is free. E.g. "sales" against an existing "SALES" returns false.
        /// </summary>
        public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
        {
            if (databaseType.ToUpper(CultureInfo.InvariantCulture).CompareTo("SQL SERVER") == 0)
            {
                databaseName = databaseName.ToUpper(CultureInfo.InvariantCulture);
                SQLDMO.SQLServer sqlServer = null;
                Boolean result = BelneLia.APED.Controls.ApedApplication.LinkingToSQLServer(serverName, userName,
                    userPassword, ref sqlServer);
                if (!result)
                {
                    return false;
                }
                IEnumerator databases = sqlServer.Databases.GetEnumerator();
                while (databases.MoveNext())
                {
                    SQLDMO.Database sqlDatabase
                        = (SQLDMO.Database)databases.Current;
                    // Both sides are upper-cased with the invariant culture before comparing.
                    String szName = sqlDatabase.Name.ToUpper(CultureInfo.InvariantCulture);
                    if (szName.CompareTo(databaseName) == 0)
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
        /// Returns true only when the SQLDMO server list contains serverName ignoring case; an
        /// error while listing gives false, as does any type other than SQL Server.
        /// </summary>
        public bool ValidateServerName(string databaseType, string serverName)
        {
            if (databaseType.ToUpper(CultureInfo.InvariantCulture).CompareTo("SQL SERVER") == 0)
            {
                SQLDMO.NameList list = null;

                try
                {
                    SQLDMO.ApplicationClass applicationClass = new SQLDMO.ApplicationClass();
                    list = applicationClass.ListAvailableSQLServers();
                    // SQLDMO lists are indexed from 1, so the loop runs from 1 through Count
                    // inclusive.
                    for (int i = 1; i <= list.Count; i++)
                    {
                        String listName = list.Item(i);
                        if (listName != null)
                        {
                            if (listName.ToUpper(CultureInfo.InvariantCulture).CompareTo(serverName.ToUpper(CultureInfo.InvariantCulture)) == 0)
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
        /// Reports whether a login to the server succeeds with the given name and password; other
        /// database types give false.
        /// </summary>
        public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
        {
            if (databaseType.ToUpper(CultureInfo.InvariantCulture).CompareTo("SQL SERVER") == 0)
            {
                return BelneLia.APED.Controls.ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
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
        /// Unlike the Validate methods, the type must equal "SQL Server" exactly, so "SQL SERVER"
        /// reaches the Oracle message. Errors are shown rather than thrown and database stays null,
        /// so callers must check it.
        /// </summary>
        public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
        {
            database = null;
            try
            {
                if (databaseType.CompareTo("SQL Server") == 0)
                {
                    SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();
                    string conversationTableAsString = "";
                    string conversationTableUnitsFactors = "";
                    string creator_pwd = creator_Pwd;
                    // The database name fills two arguments, and both conversion tables are passed
                    // as empty strings.
                    sqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword
                        , databaseName, conversationTableAsString, conversationTableUnitsFactors
                        , creator_pwd);
                    database = sqlServerDatabase;
                }
                else
                {
                    MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (GatewayException gex)
            {
                MessageBox.Show(gex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred creating the database: " + ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
        {
            database = null;
        }

        /// <summary>
        /// Errors, a failed cast included, are reported in a message box with the database alias
        /// instead of being thrown.
        /// </summary>
        public void DeleteDatabase(IDatabase database)
        {
            try
            {
                ((SqlServerDatabase)database).Delete();
            }
            catch (Exception ex)
            {
                string message = "Error occurred while trying to delete Database " + database.Alias + " permanently from this server.\n" + ex.Message;
                MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Logs in through LinkingToSQLServer, which fills sqlServer, then backs databaseName up to
        /// backupToFileName. Returns true once SQLBackup returns. A login failure or other error
        /// returns false with a message box; a thread abort or another database type returns false
        /// silently.
        /// </summary>
        public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
        {
            if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
            {
                try
                {
                    SQLDMO.SQLServer sqlServer = null;
                    Boolean result = BelneLia.APED.Controls.ApedApplication.LinkingToSQLServer(serverName, userName,
                    userPassword, ref sqlServer);
                    if (!result)
                    {
                        string message = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode." ;
                        MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    SQLDMO.Backup backupObject
                        = new SQLDMO.BackupClass();
                    backupObject.Devices = backupObject.Files;
                    backupObject.Files = backupToFileName;
                    backupObject.Database = databaseName;
                    backupObject.SQLBackup(sqlServer);
                    return true;
                }
                catch (ThreadAbortException)
                {
                    return false;
                }
                catch (Exception)
                {
                    string message = "Error occurred while trying to backup the database from this server."; 
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Restores databaseName from restoreFromFileName, with the same results as BackupDatabase
        /// for login failure, errors, aborts and other types.
        /// </summary>
        public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
        {
            if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
            {
                try
                {
                    SQLDMO.SQLServer sqlServer = null;
                    Boolean result = BelneLia.APED.Controls.ApedApplication.LinkingToSQLServer(serverName, userName,
                    userPassword, ref sqlServer);
                    if (!result)
                    {
                        string message = "Linking to the server " + serverName + " failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
                        MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    SQLDMO.Restore restoreObject
                        = new SQLDMO.RestoreClass();
                    restoreObject.Devices = restoreObject.Files;
                    restoreObject.Files = restoreFromFileName;
                    restoreObject.Database = databaseName;
                    // Lets the restore overwrite an existing database of the same name.
                    restoreObject.ReplaceDatabase = true;
                    restoreObject.SQLRestore(sqlServer);
                    return true;
                }
                catch (ThreadAbortException)
                {
                    return false;
                }
                catch (Exception)
                {
                    string message = "Error occurred while trying to restore the database from this file.";
                    MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the type is SQL Server and CopyEntireDatabase reports success.
        /// The page goes into the copy object as its last argument and implements
        /// DTS.PackageEvents. Any exception yields false, and its message box is skipped once an
        /// abort has set ApedGlobal.bAbort.
        /// </summary>
        public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
        {
            CopyDatabaseClass copyDatabase = null;
            try
            {
                if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
                {
                    copyDatabase = new CopyDatabaseClass(databaseType, sourceServerName, sourceDatabaseName, sourceUserName, sourceUserPassword,
                        destServerName, destDatabaseName, destUserName, destUserPassword, this);
                    if (copyDatabase != null && copyDatabase.CopyEntireDatabase())
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                if (!ApedGlobal.bAbort)
                {
                    MessageBox.Show(ex.Message, "Error Copying APED Database.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
        }

        #endregion

        #region PackageEvents Members

        public void OnQueryCancel(string EventSource, ref bool pbCancel)
        {
            // Never asks the package to cancel; the page's abort path is StopProgressThread.
            pbCancel = false;
        }

        public void OnStart(string EventSource)
        {
            
        }

        /// <summary>
        /// Shows the text before the first colon in the label, e.g. "Copying:orders" gives
        /// "Currently : Copying", while the box shows the whole text.
        /// </summary>
        public void OnProgress(string EventSource, string ProgressDescription
            , int PercentComplete, int ProgressCountLow, int ProgressCountHigh)
        {
            int iColon = ProgressDescription.IndexOf(":");
            if (iColon != -1)
            {
                labelCurrentFile.Text = "Currently : " + ProgressDescription.Substring(0, iColon);
            }
            textBoxCurrentFile.Text = ProgressDescription;
            // ProgressBar.Value throws ArgumentOutOfRangeException for a value outside the 0 to
            // 100 range set in StartProgressBar.
            progressBar1.Value = PercentComplete;
            // While the copy occupies the page's thread, paint messages wait; Refresh paints the
            // form at once so the new text and value appear.
            ParentForm.Refresh();
        }
        
        public void OnError(string EventSource, int ErrorCode, string Source
            , string Description, string HelpFile, int HelpContext
            , string IDofInterfaceWithError, ref bool pbCancel)
        {
            // Six of the error fields are formatted; IDofInterfaceWithError is not included.
            String szMessage = "Error Copying APED Database. {0}, {1}, {2}, {3}, {4}, {5}";
            szMessage = String.Format(szMessage, EventSource, ErrorCode, Source, Description,
                HelpFile, HelpContext);
            if (!ApedGlobal.bAbort)
            {
                MessageBox.Show(szMessage, "Error Copying APED Database.",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Asks the package to carry on after the error.
            pbCancel = false;
        }

        /// <summary>
        /// Marks success: shows the completion text and records each source databank as a Databank
        /// creation for the destination alias with Status true. It then sets mybProgress and
        /// notifies listeners, which also pushes the list to the destination.
        /// </summary>
        public void OnFinish(string EventSource)
        {
            String szCurrentFile = "Downloading database completed with no errors.";
            textBoxCurrentFile.Text = szCurrentFile;
            ParentForm.Refresh();
            if (mySourceDatabanks != null)
            {
                foreach (IDatabank databank in (IEnumerable)mySourceDatabanks)
                {
                    IApedCreation apedCreation = new ApedCreation();
                    apedCreation.Name = databank.Name;
                    apedCreation.Type = ApedCreationType.Databank;
                    apedCreation.Database = myDatabase.Alias;
                    apedCreation.Status = true;
                    // Contains uses the creation type's Equals, so whether a repeated finish adds
                    // duplicates depends on that type.
                    if (!myCreations.Contains(apedCreation))
                    {
                        myCreations.Add(apedCreation);
                    }
                }
            }
            // Set before notifying, so listeners get true and StartProgressThread skips its
            // failure notice.
            mybProgress = true;
            OnProgressBarSent();
        }

        #endregion
    }
}
