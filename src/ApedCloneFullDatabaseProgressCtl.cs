/*
 * Copies an entire SQL Server source database into a target database while showing progress, and
 * records each source databank as a creation of the target. The copy starts when a caller invokes
 * StartProgressBar, which queues StartProgressThread onto the control's thread and calls
 * CopyCompleteDatabase. That method hands this control to CopyDatabaseClass as the DTS event sink,
 * so OnProgress, OnError and OnFinish update the labels and bar during the copy. OnFinish and the
 * failure and abort paths report the outcome through the ProgressBarSent event, passing the
 * mybProgress flag, and store the collected creations on the target database. The remaining
 * IApedDatabases members offer SQL Server checks, creation, backup, restore and deletion.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using BelneLia;


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Panel that clones a whole source database into the target database on its own thread,
    /// shows DTS progress and records the copied databanks as creations. It is also the DTS event
    /// sink for the copy.
    /// </summary>
    public class ApedCloneFullDatabaseProgressCtl : System.Windows.Forms.UserControl,IApedDatabases, DTS.PackageEvents, DTS.IDTSStdObject
	{
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.GroupBox groupBoxDataConversion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelCurrentFile;
        private System.Windows.Forms.TextBox textBoxCurrentFile;
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Raised by OnProgressBarSent with a boxed bool as its second argument: true after
		/// OnFinish, false when the copy failed or was aborted.
		/// </summary>
		public event ApedSelectEventHandler ProgressBarSent;

        #region "Private Data"
        /// <summary>
        /// Target database, used for the creations' Database alias and deleted when the user
        /// aborts.
        /// </summary>
        IDatabase myDatabase = null;
        IApedDatabase myApedDatabase = null;
        IDatabase mySourceDatabase = null;
        /// <summary>
        /// Databanks of the source, enumerated once in the constructor; OnFinish turns each of them
        /// into a creation.
        /// </summary>
        IDatabankCollection mySourceDatabanks = null;
        
		string myUserPassword = null;
		IApedDatabase myApedSourceDatabase = null;
		/// <summary>
		/// Set to true only by OnFinish and back to false by StopProgressThread;
		/// StartProgressThread checks it so a finished copy does not raise a second, failing
		/// notification.
		/// </summary>
		bool mybProgress = false;
		bool mybAbort = false;
        private Thread threadProgress = null;
        
		
		#endregion


        /// <summary>
        /// Lays out every registered child from its stored fractions of the panel size: for a width
        /// of 536, a stored X of 0.5 gives a left edge of 268. Only controls added to m_Controls in
        /// the constructor are moved.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl c in m_Controls.Values)
                {
                    Control con = c.Child;

                    int startingX = (int)(c.X * width);
                    int startingY = (int)(c.Y * height);
                    int nWidth = (int)(c.W * width);
                    int nHeight = (int)(c.H * height);

                    con.SetBounds(startingX, startingY, nWidth, nHeight);

                }
            }

            this.Refresh();
        }

        private Rectangle m_initBounds = new System.Drawing.Rectangle();
        private Rectangle m_prevBounds = new System.Drawing.Rectangle();
		/// <summary>
		/// Creations gathered by OnFinish. Load empties the list and Leave or OnProgressBarSent
		/// hands it to the target database.
		/// </summary>
		private System.Collections.ArrayList myCreations = new System.Collections.ArrayList();
		/// <summary>
		/// Registered children keyed by control Name. SortedList.Add throws on a repeated key, so
		/// every registered control needs a unique name.
		/// </summary>
		private System.Collections.SortedList m_Controls = new SortedList();
        
        /// <summary>
        /// Builds the page for a target database whose ApedSourceDatabase supplies the source's
        /// name, connection values and databanks. The caption uses both databases' names in upper
        /// case.
        /// </summary>
        public ApedCloneFullDatabaseProgressCtl(IDatabase database,IApedDatabase apedDatabase)
		{
            InitializeComponent();

            // A true bCheck lets Load clear and Leave publish the creation list.
            ApedGlobal.bCheck = true;

			if (database!= null)
			{
				myDatabase = database;
			}

			if (apedDatabase!= null)
			{
				myApedDatabase = apedDatabase;
				if (myApedDatabase.ApedSourceDatabase!= null)
				{
					myApedSourceDatabase = (IApedDatabase) myApedDatabase.ApedSourceDatabase;
				}
				groupBoxDataConversion.Text = "Cloning Database " + myApedSourceDatabase.Name.ToUpperInvariant()+" to Database " + myApedDatabase.Name.ToUpperInvariant() +" in progress " ;
				if (myApedSourceDatabase.Database!= null)
				{
					mySourceDatabase = myApedSourceDatabase.Database;
					// The databank list is taken now, so OnFinish records the databanks that
					// existed when the page was built.
					mySourceDatabase.EnumerateDatabanks(out mySourceDatabanks);
				}
			}

            // Save the initial bounds to use as a gauge for how to resize the controls.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds; // the previous bounds are initially the starting bounds

            //Copy all the child controls for initializing resizable, with percentage weightage of width,height and starting X,Y loction.
            //for the given control
            if (this.Controls != null && this.Controls.Count > 0)
            {

                // Registers the panel's direct children and one level of their children; controls
                // nested any deeper are not resized by ResizeAllControls.
                foreach (Control con in this.Controls)
                {

                    IChildControl c = new ChildControl(this, con);
                    m_Controls.Add(con.Name, c);

                    if (con != null && con.Controls.Count > 0)
                    {
                        foreach (Control childCon in con.Controls)
                        {
                            IChildControl childC = new ChildControl(this, childCon);
                            m_Controls.Add(childCon.Name, childC);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Parameterless form used without databases: the layout registration is the same, but no
        /// source, target or databank list is set.
        /// </summary>
        public ApedCloneFullDatabaseProgressCtl()
        {
            InitializeComponent();

            ApedGlobal.bCheck = true;

            // Save the initial bounds to use as a gauge for how to resize the controls.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds; // the previous bounds are initially the starting bounds

            //Copy all the child controls for initializing resizable, with percentage weightage of width,height and starting X,Y loction.
            //for the given control
            if (this.Controls != null && this.Controls.Count > 0)
            {

                foreach (Control con in this.Controls)
                {

                    IChildControl c = new ChildControl(this, con);
                    m_Controls.Add(con.Name, c);

                    if (con != null && con.Controls.Count > 0)
                    {
                        foreach (Control childCon in con.Controls)
                        {
                            IChildControl childC = new ChildControl(this, childCon);
                            m_Controls.Add(childCon.Name, childC);
                        }
                    }

                }
            }
        }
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
            this.labelTitle.Size = new System.Drawing.Size(490, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Clone a source database:";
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
            this.groupBoxDataConversion.Size = new System.Drawing.Size(490, 240);
            this.groupBoxDataConversion.TabIndex = 1;
            this.groupBoxDataConversion.TabStop = false;
            this.groupBoxDataConversion.Text = "Clone a source database in progress";
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(30, 104);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.Size = new System.Drawing.Size(431, 21);
            this.textBoxCurrentFile.TabIndex = 5;
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(30, 88);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(431, 16);
            this.labelCurrentFile.TabIndex = 4;
            this.labelCurrentFile.Text = "Currently cloning:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(30, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(431, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(431, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while cloning the source database in progress:";
            this.label1.Visible = false;
            // 
            // ApedCloneFullDatabaseProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCloneFullDatabaseProgressCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedCloneFullDatabaseProgressCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedCloneFullDatabaseProgressCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedCloneFullDatabaseProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.groupBoxDataConversion.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Each showing starts with an empty creation list, because VisibleChanged calls this again
        /// whenever the page becomes visible.
        /// </summary>
        private void ApedCloneFullDatabaseProgressCtl_Load(object sender, System.EventArgs e)
        {
			if (ApedGlobal.bCheck)
			{
				myCreations.Clear();
			}
        }

		/// <summary>
		/// Leaving the page stores the gathered creations on the target database, even when none
		/// were added.
		/// </summary>
		private void ApedCloneFullDatabaseProgressCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				myApedDatabase.Creations = myCreations;

			}
		}

		private void ApedCloneFullDatabaseProgressCtl_VisibleChanged(object sender, System.EventArgs e)
		{
				if (this.Visible)
				{
					ApedCloneFullDatabaseProgressCtl_Load(sender,e);
				}
        }

        private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void progressBar1_Click(object sender, System.EventArgs e)
        {

        }
		/// <summary>
		/// Stores the creations only when there is at least one, then raises ProgressBarSent with
		/// the current mybProgress value.
		/// </summary>
		private void OnProgressBarSent()
		{
			if (myCreations != null && myCreations.Count > 0)
			{
				myApedDatabase.Creations = myCreations;
			}
			if (ProgressBarSent != null)
			{
				object bResult = mybProgress;

				ProgressBarSent(this, bResult);
			}
		}
		/// <summary>
		/// Sets the bar to a 0–100 range to match the PercentComplete values from OnProgress, then
		/// runs the copy.
		/// </summary>
		public void StartProgressBar()
		{
			progressBar1.Visible = true;
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			threadProgress = new Thread(new ThreadStart(ApedThreadProc));
			try
			{
				// The work is posted to the page's own thread, because it sets the page's and the
				// form's controls throughout (from another thread that races with their painting).
				// The thread is never started, so StopProgressThread's Abort of it does nothing.
				BeginInvoke(new ThreadStart(ApedThreadProc));
			}
			catch (GatewayException gwException)
			{
				// A gateway error with an empty message is looked up through
				// ApedGlobal.GatewayError, and a box is shown only when that lookup returns text.
				if (gwException.Message == "")
				{
					string errorString = ApedGlobal.GatewayError();
					if (errorString != "")
					{
						MessageBox.Show(errorString,"APED",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(gwException.Message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
			}

			catch(Exception exception)
			{
				// Errors about a disposed object are not shown.
				if (!exception.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(exception.Message,"Aped",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
			}

		}
		/// <summary>
		/// Entry point handed to BeginInvoke; it just runs StartProgressThread.
		/// </summary>
		private void ApedThreadProc()
		{
			StartProgressThread();
		}
		private void StartProgressThread()
		{
			try
			{

					// Runs on the page's thread and blocks until the DTS copy ends. Progress and
					// finish arrive through the DTS.PackageEvents methods below, on this same
					// thread.
					if (!CopyCompleteDatabase(DatabaseProviderType.SqlServer, myApedSourceDatabase.ServerName,myApedSourceDatabase.Name,myApedSourceDatabase.UserName,myApedSourceDatabase.Password,myApedDatabase.ServerName,myApedDatabase.Name,myApedDatabase.UserName,myApedDatabase.Password) && !mybProgress)
					{
						// The copy failed before the finish event: listeners learn it did not
						// finish.
						OnProgressBarSent();
					}
				
			}
			catch(System.Threading.ThreadAbortException threadAbortException)
			{
				// The abort is absorbed here so it does not reach the caller.
				string exceptionMessage =threadAbortException.Message;
			}
		}
		/// <summary>
		/// Asks for confirmation before aborting. On Yes the steps run in order: the status text is
		/// shown, the global abort flag is set so CopyCompleteDatabase and OnError show no further
		/// error boxes, listeners are told the copy did not finish, and the partly built target is
		/// deleted.
		/// </summary>
		public void StopProgressThread()
		{
			string strMessage =  "Cloning the database is in progress. Are you sure you want to abort the progress ?";
			DialogResult resultButton = MessageBox.Show(strMessage,"APED Warning",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
			if (resultButton == DialogResult.Yes)
			{
				string strcopytext = "Cloning the database is not completed.";
				textBoxCurrentFile.Text = strcopytext;
				this.ParentForm.Refresh();
				ApedGlobal.bAbort = true;
				OnAbort();
				threadProgress.Abort();
				mybProgress = false;
				OnProgressBarSent();
				if (myDatabase!= null)
				{
					string strMessage1 = "";
					// The first attempt removes the target only if it is not in use. A non-empty
					// message means it failed, and DeleteDatabase is then called.
					DeleteDatabaseIfNotInUse(myDatabase, out strMessage1);
					if (strMessage1 != "")
					{
						DeleteDatabase(myDatabase);
					}

				}
			}
		}
		private void OnAbort()
		{
		}
		#region "Implementation of IApedDatabases"
		/// <summary>
		/// Returns an empty message on success, or the exception text when the deletion throws,
		/// including when the database is not a SqlServerDatabase.
		/// </summary>
		public void DeleteDatabaseIfNotInUse(IDatabase database, out string message)
		{
			message = "";
			try
			{
				((SqlServerDatabase)database).DeleteDatabaseIfNotInUse();
			}
			catch(Exception exception)
			{
				message = exception.Message;
			}
		}
		public void GetLocalServerNames(string databaseType, out System.Collections.ICollection localServerNames)
		{
			localServerNames = null;
			return;
		}

		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
			return;
		}
		/// <summary>
		/// Returns true only when the server type is SQL Server, the login succeeds and no database
		/// on that server has the given name. Names are compared case-insensitively, so "sales"
		/// clashes with an existing "SALES". Any exception gives false.
		/// </summary>
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();
				try
				{
					SQLDMO.SQLServer mySqlServer = null;
					bool bResult = ApedApplication.LinkingToSQLServer(serverName,userName,userPassword,ref mySqlServer);
					if (!bResult)
					{
						return false;
					}
					else
					{
						foreach (SQLDMO.Database database in mySqlServer.Databases)
						{
							string name = database.Name.ToUpperInvariant();
							if (name.CompareTo(databaseName) == 0)
							{
								return false;
							}
						}
					}
				}
				catch(Exception exception)
				{
					return false;
				}
				return true;
			}
			return false;
		}
        public bool ValidateUserName(string databaseType,string serverName,string userName)
		{
			return false;
		}

		/// <summary>
		/// Searches the SQL Servers that SQLDMO can see for the given name, ignoring case.
		/// </summary>
		public bool ValidateServerName(string databaseType,string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList myServerList=null;
				try
				{
					SQLDMO.ApplicationClass myApplication = new SQLDMO.ApplicationClass();
					myServerList = myApplication.ListAvailableSQLServers();
					// The SQLDMO name list is indexed from 1 through Count.
					for (int i =1;i<= myServerList.Count;i++)
					{
						string servername = myServerList.Item(i);
						if (servername !=null)
						{
							if (servername.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
							{
								return true;
							}
						}
					}
				}
				catch(Exception exception)
				{
					return false;
				}
				return false;
			}
            return false;
		}
		/// <summary>
		/// Any type other than SQL Server gives false without trying to connect.
		/// </summary>
		public bool ValidateUser(string databaseType,string serverName, string userName,string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				return (ApedApplication.LinkingToSQLServer(serverName,userName,userPassword));
			}
			return false;
		}

		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

		/// <summary>
		/// The type test is case-sensitive, so only "SQL Server" creates a database and any other
		/// spelling shows the unsupported message. Empty data and log file paths are passed to
		/// CreateNew, and database stays null when creation fails.
		/// </summary>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
		{
			database = null;
			try
			{
				if (databaseType.CompareTo("SQL Server")== 0)
				{
					SqlServerDatabase mySqlServerDatabase = new SqlServerDatabase();
                    string dataFilePath = "";
                    string logFilePath = "";
                    string creatorPass = creator_Pwd;
                    mySqlServerDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, dataFilePath, logFilePath, creatorPass);
					database = mySqlServerDatabase;

				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases","APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
			}
			catch(GatewayException gwException)
			{
				MessageBox.Show(gwException.Message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			catch(Exception exception)
			{
				if (!exception.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(exception.Message,"Aped",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
			}
		}
		public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
		{
			database = null;
			return;
		}

		/// <summary>
		/// Failures are shown in a message box naming the database alias and are not rethrown.
		/// </summary>
		public void DeleteDatabase(IDatabase database)
		{
			try
			{
				((SqlServerDatabase)database).Delete();
			}
			catch(Exception exception)
			{
				string msg = "Error occurred while trying to delete Database " + database.Alias + " permanently from this server.\n"+ exception.Message;
				MessageBox.Show(msg,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}

			
		}
		/// <summary>
		/// Writes a full SQL Server backup of the named database to backupToFileName. It returns
		/// false when the login fails, when an error occurs (both show a box), when the thread is
		/// aborted, or when the provider is not SQL Server.
		/// </summary>
		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName)
		{
			if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
			{
				try
				{
					SQLDMO.SQLServer mySqlServer = null;
					bool bResult = ApedApplication.LinkingToSQLServer(serverName,userName,userPassword,ref mySqlServer);
					if (!bResult)
					{
						string message = "Linking to the server " + serverName +" failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode." ;
						MessageBox.Show(message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						return false;
					}
					else
					{
						SQLDMO.Backup myBackupDatabase = new SQLDMO.BackupClass();
						myBackupDatabase.Devices = myBackupDatabase.Files;
						myBackupDatabase.Files = backupToFileName;
						myBackupDatabase.Database = databaseName;
						myBackupDatabase.SQLBackup(mySqlServer);
						return true;
					}
				}
				catch(System.Threading.ThreadAbortException threadAbortException)
				{
					return false;
				}
				catch(Exception exception)
				{
					string message = "Error occurred while trying to backup the database from this server.";
					MessageBox.Show(message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return false;
				}
			}
			return false;

		}
		/// <summary>
		/// Restores the named database from restoreFromFileName. ReplaceDatabase is set, so an
		/// existing database with that name is overwritten. Failures return false in the same cases
		/// as BackupDatabase.
		/// </summary>
		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName)
		{
			if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
			{
				try
				{
					SQLDMO.SQLServer mySqlServer = null;
					bool bResult = ApedApplication.LinkingToSQLServer(serverName,userName,userPassword,ref mySqlServer);
					if (!bResult)
					{
						string message = "Linking to the server " + serverName +" failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode." ;
						MessageBox.Show(message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						return false;
					}
					else
					{
						SQLDMO.Restore myRestoreDatabase = new SQLDMO.RestoreClass();
						myRestoreDatabase.Devices = myRestoreDatabase.Files;
						myRestoreDatabase.Files = restoreFromFileName;
						myRestoreDatabase.Database = databaseName;
						myRestoreDatabase.ReplaceDatabase = true;
						myRestoreDatabase.SQLRestore(mySqlServer);
						return true;
					}
				}
				catch(System.Threading.ThreadAbortException threadAbortException)
				{
					return false;
				}
				catch(Exception exception)
				{
					string message = "Error occurred while trying to restore the database from this file.";
					MessageBox.Show(message,"APED",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return false;
				}
				
			}
			return false;
		}
		/// <summary>
		/// Runs the full copy and blocks until CopyEntireDatabase returns. Passing this as the
		/// DTS.PackageEvents sink routes progress, errors and finish to the methods below. The
		/// method returns true only when CopyEntireDatabase reports success.
		/// </summary>
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, 
			            string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName, 
			            string destUserName, string destUserPassword)
		{
			CopyDatabaseClass myCopyDatabase = null;
			try
			{
				if (databaseType.CompareTo(DatabaseProviderType.SqlServer) == 0)
				{
					myCopyDatabase = new CopyDatabaseClass(DatabaseProviderType.SqlServer, sourceServerName, sourceDatabaseName, sourceUserName, sourceUserPassword,destServerName,destDatabaseName, destUserName, destUserPassword, (DTS.PackageEvents)this);
					if ((myCopyDatabase!= null) && (myCopyDatabase.CopyEntireDatabase()))
					{
						return true;
					}
					return false;
				}
				return false;
			}
			catch(Exception exception)
			{
				// After an abort the exception is expected, so no box is shown.
				if (!ApedGlobal.bAbort)  
				{
					MessageBox.Show(exception.Message,"Error Copying APED Database.",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				}
				return false;
			}
		}
		#endregion				

		#region "Implementation of DTS.PackageEvents"
        /// <summary>
        /// Never asks DTS to cancel; aborting goes through StopProgressThread instead.
        /// </summary>
        public void OnQueryCancel(string EventSource,ref bool pbCancel)
		{
			pbCancel = false;
		}
		public void OnStart(string EventSource)
		{
		}
		/// <summary>
		/// The text before the first colon becomes the label: "Copying table: Orders" shows
		/// "Currently : Copying table", while a description with no colon leaves the label as it
		/// was. The full text goes to the text box.
		/// </summary>
		public void OnProgress(string EventSource, string ProgressDescription, int PercentComplete, int ProgressCountLow, int ProgressCountHigh)
		{
            int index = ProgressDescription.IndexOf(":");
            if (index != -1)
            {
                string description = ProgressDescription.Substring(0, index);
                labelCurrentFile.Text = "Currently : " + description;
            }
			textBoxCurrentFile.Text = ProgressDescription;
			// PercentComplete must stay in the bar's 0–100 range, because ProgressBar.Value throws
			// outside Minimum..Maximum.
			progressBar1.Value = PercentComplete;
			// The refresh repaints the form, because the copy occupies the control's thread until
			// it ends.
			this.ParentForm.Refresh();
		}
		public void OnError(string EventSource, int ErrorCode, string Source, string Description, string HelpFile, int HelpContext, string IDofInterfaceWithError, ref bool pbCancel)
		{
			string strError = "Error Copying APED Database. {0}, {1}, {2}, {3}, {4}, {5}";
			strError = string.Format(strError,new object[] {EventSource, ErrorCode,Source, Description, HelpFile, HelpContext});
			// The error is reported but never cancels the package; during an abort no box is
			// shown.
			if (!ApedGlobal.bAbort)
			{
				MessageBox.Show(strError,"Error Copying APED Database.",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
			pbCancel = false;
		}
		/// <summary>
		/// Marks success, adds one Databank creation per source databank under the target's alias,
		/// then notifies listeners with mybProgress set to true.
		/// </summary>
		public void OnFinish(string EventSource)
		{
			string strcopytext = "Cloning database completed with no errors.";
			textBoxCurrentFile.Text = strcopytext;
			this.ParentForm.Refresh();
			if (mySourceDatabanks != null)
			{
				foreach (IDatabank myDatabank in mySourceDatabanks)
				{	
					IApedCreation myCreation = new ApedCreation();
					myCreation.Name = myDatabank.Name;
					myCreation.Type = ApedCreationType.Databank;
					myCreation.Database = myDatabase.Alias;
					myCreation.Status = true;
					// Contains relies on the creations' Equals, so a databank already listed is
					// skipped only if ApedCreation treats equal fields as equal objects.
					if (!myCreations.Contains(myCreation))
					{
						myCreations.Add(myCreation);
					}

				}
			}
			mybProgress = true;
			OnProgressBarSent();
		}
		#endregion	
	}
}
