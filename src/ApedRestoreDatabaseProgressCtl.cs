/*
 * Restores an APED database from a backup file inside a Windows Forms page, showing progress in a
 * text box and a progress bar. StartProgressBar posts the restore to the control's own thread,
 * where StartProgressThread chooses the SMO path (RestoreDataBase) or the SQL-DMO path
 * (RestoreDatabase) by GlobalControl.bSMO. Their percent and completion callbacks, like the DTS
 * package callbacks used by CopyCompleteDatabase, write to the same controls. Completion, failure
 * and abort raise ProgressBarSent with mybProgress. StopProgressThread lets the user abort, sets
 * ApedGlobal.bAbort to suppress later error dialogs, and drops the partly restored database. The
 * constructors record every child's bounds so ResizeAllControls can rescale the layout.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using SQLDMO;
using DTS;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using DTSPackage = global::DTS.Package;
using Step = global::DTS.Step;
using Task = global::DTS.Task;


namespace BelneLia.APED.Controls
{
	public class ApedRestoreDatabaseProgressCtl : System.Windows.Forms.UserControl, IApedDatabases, DTS.PackageEvents, DTS.IDTSStdObject, SQLDMO.RestoreSink
	{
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
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Backup file path passed to both restore paths; it stays empty when the parameterless
		/// constructor is used.
		/// </summary>
		string myRestoreFileName   = "";
		/// <summary>
		/// Shared directory with a trailing backslash, prefixed directly to the physical file names
		/// in the SQL-DMO relocation string.
		/// </summary>
		string myFileDirectory = "";

		IApedDatabase myApedDatabase;	// Aped database to be restored
		/// <summary>
		/// Result flag sent with ProgressBarSent: true after a completion callback, false after
		/// OnError or an abort.
		/// </summary>
		bool mybProgress					 = false;		// Boolean value to check progress
		bool mybAbort						 = false;		// Boolean value to check abort
        private const String SQL_PATH_REGKEY = "SOFTWARE\\Microsoft\\MSSQLServer\\Setup";
        private const String SQL_PATH_REGVALUE = "SQLPath";

		/// <summary>
		/// Created in StartProgressBar and aborted in StopProgressThread, so StopProgressThread
		/// needs StartProgressBar to have run first.
		/// </summary>
		Thread threadProgress;
		public event ApedSelectEventHandler ProgressBarSent;

		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;
		/// <summary>
		/// Keyed by control Name, holding a ChildControl per top-level control and per direct child
		/// of those, built once in the constructors.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

		/// <summary>
		/// Scales each recorded child's stored X, Y, W and H by the new width and height,
		/// truncating to int. For example, a factor of 0.5 with width 536 gives x = 268.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
			
				foreach (ChildControl child in m_Controls.Values)
				{
					System.Windows.Forms.Control control = child.Child;
					int x = (int)(child.X * width);
					int y = (int)(child.Y * height);
					int w = (int)(child.W * width);
					int h = (int)(child.H * height);
					control.SetBounds(x,y,w,h);
				}
			}

			// Repaints at once so the new bounds show without waiting for the next paint message.
			this.Refresh();
		}

		/// <summary>
		/// apedDatabase and RestoreFileName must be non-null, because their members are read below
		/// to build the group box title.
		/// </summary>
		public ApedRestoreDatabaseProgressCtl(string RestoreFileName, IApedDatabase apedDatabase)
		{
			InitializeComponent();

			// Sets the shared check flag that the Load and Leave handlers read.
			ApedGlobal.bCheck = true;

			myRestoreFileName = RestoreFileName;
			myApedDatabase = apedDatabase;

			string filePath = String.Empty;
			myFileDirectory = GlobalControl.sharedFilePath + "\\";

        	groupBoxDataConversion.Text =  "Restore Database " + myApedDatabase.Name.ToUpperInvariant() 
												+ " from File " + myRestoreFileName.ToUpperInvariant() + " in progress ";

			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control control in this.Controls)
				{
					ChildControl child1 = new ChildControl(this, control);
					
					// SortedList.Add throws on a duplicate key, so control names must be unique
					// across both levels. Grandchildren deeper than one nested level are not
					// recorded and so are not resized.
					m_Controls.Add(control.Name, child1);

					if (control != null && control.Controls.Count > 0)
					{
						foreach (Control control1 in control.Controls)
						{
							ChildControl child2 = new ChildControl(this, control1);
							m_Controls.Add(control1.Name, child2);
						}
					}
				}
			}
		}

        /// <summary>
        /// Sets up only the layout tracking. The database, the file name and myFileDirectory are
        /// left unset, so the restore methods cannot run meaningfully from this instance.
        /// </summary>
        public ApedRestoreDatabaseProgressCtl()
		{
			InitializeComponent();

			ApedGlobal.bCheck = true;

			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control control in this.Controls)
				{
					ChildControl child1 = new ChildControl(this, control);
					m_Controls.Add(control.Name, child1);

					if (control != null && control.Controls.Count > 0)
					{
						foreach (Control control1 in control.Controls)
						{
							ChildControl child2 = new ChildControl(this, control1);
							m_Controls.Add(control1.Name, child2);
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
					components.Dispose();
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
			this.groupBoxTitle.Location = new System.Drawing.Point(3, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(533, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(19, 17);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(495, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Restore a database from a file:";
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
			this.groupBoxDataConversion.Size = new System.Drawing.Size(493, 240);
			this.groupBoxDataConversion.TabIndex = 1;
			this.groupBoxDataConversion.TabStop = false;
			this.groupBoxDataConversion.Text = "Restore the database in progress";
			// 
			// textBoxCurrentFile
			// 
			this.textBoxCurrentFile.Location = new System.Drawing.Point(29, 104);
			this.textBoxCurrentFile.Name = "textBoxCurrentFile";
			this.textBoxCurrentFile.Size = new System.Drawing.Size(441, 21);
			this.textBoxCurrentFile.TabIndex = 5;
			this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
			// 
			// labelCurrentFile
			// 
			this.labelCurrentFile.Location = new System.Drawing.Point(29, 88);
			this.labelCurrentFile.Name = "labelCurrentFile";
			this.labelCurrentFile.Size = new System.Drawing.Size(344, 16);
			this.labelCurrentFile.TabIndex = 4;
			this.labelCurrentFile.Text = "Currently:";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(29, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(441, 23);
			this.progressBar1.TabIndex = 3;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(29, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(441, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please wait while restore the database in progress:";
			this.label1.Visible = false;
			// 
			// ApedRestoreDatabaseProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxDataConversion);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedRestoreDatabaseProgressCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedRestoreDatabaseProgressCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedRestoreDatabaseProgressCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedRestoreDatabaseProgressCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxDataConversion.ResumeLayout(false);
			this.groupBoxDataConversion.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Only reads the global flag into a local; there are no other effects.
		/// </summary>
		private void ApedRestoreDatabaseProgressCtl_Load(object sender, System.EventArgs e)
		{
			bool bCheck = ApedGlobal.bCheck;
		}
		private void ApedRestoreDatabaseProgressCtl_Leave(object sender, System.EventArgs e)
		{
			bool bCheck = ApedGlobal.bCheck;
		}

		/// <summary>
		/// Re-runs the Load handler each time the control becomes visible.
		/// </summary>
		private void ApedRestoreDatabaseProgressCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				this.ApedRestoreDatabaseProgressCtl_Load(sender, e);
			}
		}
		
		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Sends mybProgress to subscribers. Nothing happens when no handler is attached.
		/// </summary>
		private void OnProgressBarSent()
		{
			if (ProgressBarSent != null)
			{
				ProgressBarSent(this, mybProgress);
			}
		}
		public void StartProgressBar()
		{
			progressBar1.Visible = true;
			// The 0 to 100 range matches the percentages the SMO and DMO callbacks assign directly
			// to Value.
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
			catch(GatewayException g)
			{
				// An empty gateway message falls back to ApedGlobal.GatewayError, and a dialog
				// appears only when that text is non-empty too.
				if (g.Message == "")
				{
					string sError = ApedGlobal.GatewayError();
					if (sError != "")
						MessageBox.Show(sError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
					MessageBox.Show(g.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception ex) 
			{
				// Errors from a control already disposed during shutdown are dropped without a
				// dialog.
				if (!ex.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		private void ApedThreadProc()
		{
			this.StartProgressThread();
		}


		private void StartProgressThread()
		{
			try
			{
				// GlobalControl.bSMO picks the library. The SMO method reports its own failures
				// through OnError, while the DMO method returns false and OnError is called here.
				if(GlobalControl.bSMO)
				{
					RestoreDataBase(myApedDatabase.ServerName, myApedDatabase.UserName, myApedDatabase.Password, myApedDatabase.Name, myRestoreFileName, GlobalControl.sharedFilePath);

				}
				else
				{
					if (!RestoreDatabase(DatabaseProviderType.SQLServer, myApedDatabase.ServerName, myApedDatabase.Name, 
																myApedDatabase.UserName, myApedDatabase.Password,  myRestoreFileName))
						OnError();
				}
			}
			catch (ThreadAbortException tae)
			{
				// An abort ends the restore silently; the message is read but not shown.
				string Message = tae.Message;
			}
		}

		public void StopProgressThread()
		{
            string sMessage = "Restore the database in progress. Are you sure you want to abort the progress ?";
            System.Windows.Forms.DialogResult result = MessageBox.Show(sMessage, "APED Warning",
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            // Only a Yes answer aborts. On No the restore carries on untouched.
            if (result == System.Windows.Forms.DialogResult.Yes)
			{
				string sCurrentFile = "Restore the database is not completed.";
				textBoxCurrentFile.Text = sCurrentFile;
				ParentForm.Refresh();

				// Set before the later steps so that RestoreDatabase's catch block and the DTS
				// OnError callback skip their dialogs for errors caused by the abort.
				ApedGlobal.bAbort = true;

				this.OnAbort();

				threadProgress.Abort();

				// Subscribers learn of the abort through a false result before the cleanup starts.
				mybProgress = false;
				OnProgressBarSent();

				this.DeleteRestoredDatabase();
			} 
		}
		private void OnAbort()
		{
		}

		private void DeleteRestoredDatabase()
		{
			// ValidateUser returns false for any ServerType other than "SQL Server" (compared
			// case-insensitively), which leads to the link-failed dialog.
			bool bCanLink = ValidateUser(myApedDatabase.ServerType, myApedDatabase.ServerName, myApedDatabase.UserName, myApedDatabase.Password);
			if (bCanLink)
			{
				SqlServerDatabase database = new SqlServerDatabase();
                try
                {
                    bool bConnect = database.Connect(myApedDatabase.Name, myApedDatabase.ServerName, myApedDatabase.UserName, myApedDatabase.Password, myApedDatabase.Name);
                    if (bConnect)
                    {
                        IDatabase BackupDatabase = (IDatabase)database;
                        string Message;
                        // An empty Message means the not-in-use delete succeeded. Any exception
                        // text leads to the unconditional DeleteDatabase call as a fallback.
                        DeleteDatabaseIfNotInUse(BackupDatabase, out Message);
                        if (Message != "")
                            DeleteDatabase(BackupDatabase);
                    }
                }
				catch (GatewayException ge)
                {
					MessageBox.Show(ge.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				string Message = "Linking to the server, " + myApedDatabase.ServerName + ", failed.";
				MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public void DeleteDatabaseIfNotInUse(IDatabase database, out string message)
		{
			// Empty on success. It holds the exception text when the cast or the delete throws,
			// and callers test it for that.
			message = "";
			try
			{
				SqlServerDatabase baseDB = (SqlServerDatabase) database; 
				baseDB.DeleteDatabaseIfNotInUse();
			}
            catch (Exception exp)
            {
				message = exp.Message;
			}
		}

		private void RestoreDataBase(string serverName, string userName, string userPassword, string destinationDatabaseName, 
											string backupFile, string databaseFilePath)
		{
			Microsoft.SqlServer.Management.Smo.Server sqlServer = null;
			// The test is case-sensitive, and a name containing all three substrings is linked
			// with empty login and password.
			if (serverName.Contains("pipe") == true && serverName.Contains("tsql") == true && serverName.Contains("query") == true)
			{
				APEDSMOGlobal.LinkingToSQLServer(serverName, "", "", ref sqlServer);
			}
			else
				APEDSMOGlobal.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);

			// LinkingToSQLServer leaves the reference null when it cannot connect, so the failure
			// is reported and the restore is skipped.
			if (sqlServer == null)
			{
				OnError();
				return;
			}

			bool bSuccess = true;
			string Message = string.Empty;

			this.Cursor = Cursors.WaitCursor;
			try 
			{ 	
				Microsoft.SqlServer.Management.Smo.Restore restore = new Microsoft.SqlServer.Management.Smo.Restore();

				restore.Database	 = destinationDatabaseName;

				Microsoft.SqlServer.Management.Smo.Database sdb = sqlServer.Databases[destinationDatabaseName];

				// Connections to an existing database of that name are killed so that
				// ReplaceDatabase can overwrite it.
				if (sdb != null)
				{
					sqlServer.KillAllProcesses(destinationDatabaseName);
				}

				restore.Devices.AddDevice(backupFile, Microsoft.SqlServer.Management.Smo.DeviceType.File); 
				string backupFilePath        = Path.GetDirectoryName( backupFile );
				string backupFileName        = Path.GetFileName( backupFile );

				RelocateFile file = new RelocateFile();	
				// Column 0 of the first two rows of the backup's file list gives the two logical
				// names moved below. A backup listing fewer than two files throws here, and the
				// general catch reports it.
				string file1 = restore.ReadFileList(sqlServer).Rows[0][0].ToString();
				RelocateFile logFile = new RelocateFile();
				string file2 = restore.ReadFileList(sqlServer).Rows[1][0].ToString();

				// The physical names come from the destination name. For example, path C:\Shared
				// and name Aped1 give C:\Shared\Aped1.mdf and C:\Shared\Aped1_log.ldf.
				string newdata = databaseFilePath + "\\" + destinationDatabaseName + ".mdf";
				string newlog  = databaseFilePath + "\\" + destinationDatabaseName + "_log.ldf";

				restore.RelocateFiles.Add( new RelocateFile(file1,	newdata) );
				restore.RelocateFiles.Add( new RelocateFile(file2,	newlog) );

				restore.ReplaceDatabase = true;
				// Asks for a PercentComplete event at every 10 percent step, each handled by
				// OnProgressReport.
				restore.PercentCompleteNotification = 10;
				restore.PercentComplete += new PercentCompleteEventHandler(this.OnProgressReport);
				restore.Complete += new ServerMessageEventHandler (this.OnProgressComplete);
				// SqlRestore blocks until done. The finally block still runs after this return and
				// resets the cursor, and bSuccess stays true so OnError is skipped.
				restore.SqlRestore(sqlServer);
				return;
			}
			catch (SmoException smo)
			{
				bSuccess = false;
				// The innermost exception's message is preferred, then the inner one, then the
				// outer, and finally fixed text if all are empty.
				if (smo.GetBaseException() != null && !string.IsNullOrEmpty(smo.GetBaseException().Message))
					Message = smo.GetBaseException().Message;
				else
					Message = smo.InnerException != null ? smo.InnerException.Message : smo.Message;

				if (string.IsNullOrEmpty(Message)) Message = "RESTORE DATABASE failed";

				MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				bSuccess = false;
				if (ex.GetBaseException() != null && !string.IsNullOrEmpty(ex.GetBaseException().Message))
					Message = ex.GetBaseException().Message;
				else
					Message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;

				if (string.IsNullOrEmpty(Message)) Message = "RESTORE DATABASE failed";
				// With Windows authentication (empty userName) this text replaces the message
				// entirely. The access-denied branch needs a userName, so this text is what gets
				// shown.
				if (string.IsNullOrEmpty(userName))
				{
					Message = "Failed to restore the database with the server '" + serverName + "'. You do not have the permission using Windows authentication.";
				}
				string[] backupPath = backupFile.Split('\\');
				string backupFileName = System.IO.Path.GetFileName(backupFile);
				string backupFileFolder = System.IO.Path.GetDirectoryName(backupFile);

				// Access denied on a path containing both "users" and "desktop" (case-insensitive)
				// suggests moving the file to the shared folder.
				if (Message.Contains("Operating system error 5(Access is denied.)") && !string.IsNullOrEmpty(userName) && backupFile.ToLowerInvariant().Contains("users") && backupFile.ToLowerInvariant().Contains("desktop"))
				{
					Message = "The SQL server login '" + userName + "' does not have permission to access the folder '" + backupFileFolder + "'. You can move the backup file to '"
						+ GlobalControl.sharedFilePath + "' and restore it again.";
				}
				else if (Message.Contains("is incorrectly formed"))
				{
					Message = "Failed to restore the database with the server '" + serverName + "'. The server version is lower than the server version used to create the backup file '" + backupFileName + "'.";
				}
				MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
			finally
			{
				sqlServer = null;
				this.Cursor = Cursors.Default;
				// Both catch blocks clear bSuccess, so every caught failure ends in OnError after
				// its dialog.
				if (!bSuccess)
				{
					OnError();
				}
			}
		}

		/// <summary>
		/// For example, e.Percent 30 shows "RESTORE DATABASE : 30% Complete" and moves the bar to
		/// 30.
		/// </summary>
		private void OnProgressReport(object sender, PercentCompleteEventArgs e)
		{
			labelCurrentFile.Text = "Currently:";
			textBoxCurrentFile.Text = String.Format("RESTORE DATABASE : {0}% Complete", e.Percent);
			progressBar1.Value = e.Percent;
			// Forces a repaint while SqlRestore still holds the thread. ParentForm must be
			// non-null, so the control has to be hosted on a form.
			ParentForm.Refresh();
		}

		private void OnProgressComplete(object sender, ServerMessageEventArgs e)
		{
			// The server message text is cut to start at the success phrase and to end before the
			// first '('. For example, "... RESTORE DATABASE successfully processed 200 pages in
			// 0.5 seconds (3.1 MB/sec)." becomes "RESTORE DATABASE successfully processed 200
			// pages in 0.5 seconds ".
			string Message = e.ToString();

			if (Message.Contains("RESTORE DATABASE successfully processed"))
			{
				int index = Message.IndexOf("RESTORE DATABASE successfully processed");
				Message = Message.Substring(index);
				String[] sp = Message.Split(new char[] { '(' });
				Message = sp[0];
			}
			textBoxCurrentFile.Text = Message;
			ParentForm.Refresh();

			// Only this path and the DMO and DTS completion callbacks set the result to true.
			mybProgress = true;
			OnProgressBarSent();
		}


		private void OnError()
		{
			textBoxCurrentFile.Text = "RESTORE DATABASE failed";
			ParentForm.Refresh();

			// Also sets the global abort flag, so later DMO and DTS error dialogs for this run are
			// suppressed.
			ApedGlobal.bAbort = true;
			mybProgress = false;
			OnProgressBarSent();
		}

		/// <summary>
		/// Stub interface members: no names, no password and false results.
		/// </summary>
		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
		}
		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;
		}
		public bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName)
		{
			// Returns true only when the type is SQL Server, the link succeeds and no existing
			// database matches the name case-insensitively, meaning the name is free.
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				databaseName = databaseName.ToUpperInvariant();

				SQLDMO.SQLServer sqlServer = null;
				bool bSuccess = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
				if (!bSuccess)
					return false;

				IEnumerator enumerator = sqlServer.Databases.GetEnumerator();
				while (enumerator.MoveNext()) 
				{
					SQLDMO.Database db = (SQLDMO.Database)enumerator.Current;
					string findName = db.Name.ToUpperInvariant();
					if (findName.CompareTo(databaseName) == 0) 
					{
						return false;
					}
				}
				return true;
			}
			else
				return false;
		}
		public bool ValidateUserName(string databaseType, string serverName, string userName)
		{
			return false;

		}
		public bool ValidateServerName(string databaseType, string serverName)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				SQLDMO.NameList databaseServers = null; ;
				try
				{
					SQLDMO.Application app = new SQLDMO.ApplicationClass();
					databaseServers = app.ListAvailableSQLServers();
					// The SQL-DMO name list is 1-based, hence the loop runs from 1 to Count
					// inclusive.
					for (int i = 1; i <= databaseServers.Count; i ++)
					{
						string dbserver = databaseServers.Item(i);
						if (dbserver != null && dbserver.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
						{
							return true;
						}
					}
				}
                catch (Exception)
                {
					// Any failure while listing servers counts as the server not being found.
					return false;
				}
				return false;
			}
			else
				return false;
		}

		public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
		{
			if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
			{
				// The same bSMO switch as the restore selects which library checks the login.
				if (GlobalControl.bSMO) 
					return APEDSMOGlobal.LinkingToSQLServer(serverName, userName, userPassword);
				else
					return ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
			}
			else
				return false;
		}

		public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}
		/// <summary>
		/// Creates the new Database on SQL Server
		/// </summary>
		/// <param name="databaseType"></param>
		/// <param name="serverName"></param>
		/// <param name="databaseName"></param>
		/// <param name="userName"></param>
		/// <param name="userPassword"></param>
		/// <param name="database"></param>
		public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creator_Pwd, out IDatabase database)
		{
			database = null;

			try
			{
				// This comparison is case-sensitive, unlike the ToUpperInvariant checks in the
				// other methods, so "SQL SERVER" takes the unsupported branch.
				if (databaseType.CompareTo("SQL Server") == 0)
				{
					SqlServerDatabase SQLDatabase = new SqlServerDatabase();

					string partOfFilename = "";
					string APEDFilePath   = "";
					string userPwd        = creator_Pwd;
					// creator_Pwd is passed as the user password argument, and the file name part
					// and path are left empty.
					SQLDatabase.CreateNew(databaseName, serverName, userName, userPassword, databaseName, partOfFilename, APEDFilePath, userPwd);
					// Assigned only after CreateNew returns. On any exception, database stays
					// null.
					database = (IDatabase) SQLDatabase;			
				}
				else
				{
					MessageBox.Show("This function is not supported for Oracle databases", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			catch (GatewayException kge) 
			{
				MessageBox.Show(kge.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}
			catch(Exception ex) 
			{
				if (!ex.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

		}

		public void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database)
		{
			database = null;
		}

		public void DeleteDatabase(IDatabase database)
		{
			try
            {
				SqlServerDatabase sqlServerDatabase = (SqlServerDatabase)database;
				sqlServerDatabase.Delete();
			}
			catch(System.Exception exp)
			{
				// The failure text includes the database's alias, and the exception is reported
				// rather than rethrown.
				string Message = "Error occurred while trying to delete Database " + database.Alias
												+ " permanently from this server." + "\n" + exp.Message;
                MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

		}


		public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, 
								string userName, string userPassword,
								string BackupToFileName)
		{

			if (databaseType.CompareTo(DatabaseProviderType.SQLServer) == 0)
			{
				try
				{
					SQLDMO.SQLServer sqlServer = null;

					bool bSuccess = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
					if (!bSuccess)
					{
						string Message = "Linking to the server " + serverName + 
										" failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
						MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}

					// Back up the database
					SQLDMO.Backup backup = new SQLDMO.BackupClass();
					backup.Devices = backup.Files;
					// SQLBackup below is synchronous, so true means the backup finished.
					backup.Files = BackupToFileName;
					backup.Database = databaseName;
					backup.SQLBackup(sqlServer);

					return true;
				}
				catch (ThreadAbortException)
				{
					return false;
				}
				catch (System.Exception)
				{
					string Message = "Error occurred while trying to Backup the database from this server.";
					MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			else
				return false;

		}
		public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, 
								string userName, string userPassword,
								string restoreFromFileName)
		{
			// SQL-DMO's Files and RelocateFiles properties take bracketed, comma-separated lists,
			// so the file name is wrapped in brackets.
			restoreFromFileName = "[" + restoreFromFileName + "]";
			if (databaseType.CompareTo(DatabaseProviderType.SQLServer) == 0)
			{
				try
				{
					SQLDMO.SQLServer sqlServer = null;

					bool bSuccess = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref sqlServer);
					if (!bSuccess)
					{
						string Message = "Linking to the server " + serverName + 
											" failed. Check your input for Login Name, Password, and Server. The failure might be also caused by not running in SQL Server Authentication Mode.";
						MessageBox.Show(Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}

					SQLDMO.Restore restore = new SQLDMO.RestoreClass();
					restore.Files = restoreFromFileName;
					restore.Database = databaseName;
					restore.ReplaceDatabase = true;

					// Column 1 of rows 1 and 2 of the 1-based file list gives the logical data and
					// log names.
					string ItemName = restore.ReadFileList(sqlServer).GetColumnString(1, 1);
					string LogicalFilename = restore.ReadFileList(sqlServer).GetColumnString(2, 1);
					// Physical names come from the logical names, unlike the SMO path. For
					// example, names AD and AD_log with directory C:\Shared\ give
					// [AD],[C:\Shared\AD.mdf],[AD_log],[C:\Shared\AD_log.ldf].
					restore.RelocateFiles = string.Format(@"[{0}],[{1}{0}.mdf],[{2}],[{1}{2}.ldf]", ItemName, myFileDirectory, LogicalFilename);
	
					// Find Progress from Complete
					System.Runtime.InteropServices.ComTypes.IConnectionPointContainer container = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)restore;	
					Guid Guid = new Guid("10023206-E260-11CF-AE68-00AA004A34D5");
					System.Runtime.InteropServices.ComTypes.IConnectionPoint connectPoint;
							
					container.FindConnectionPoint(ref Guid, out connectPoint);
					int Cookie;
					// Advise registers this control on the connection point the container returned
					// for that GUID. The cookie it gives is needed to Unadvise once SQLRestore
					// returns.
					connectPoint.Advise(this, out Cookie);
																									
					restore.SQLRestore(sqlServer);
					connectPoint.Unadvise(Cookie);
					return true;
				}
				catch (Exception exp)
				{
					string Message = "Error occurred while trying to restore the database from this file.\n";
					// This text gets a hint about read permission on the backup file for the SQL
					// engine's account.
					if (exp.Message.Contains("This cache contains no result sets"))
					{
						Message = Message + "Please make sure the database backup file you are using to restore this database has read permission granted to the account under which your SQL engine is running.\n";
					}
					if (!ApedGlobal.bAbort)
					{
						MessageBox.Show(Message+exp.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}

					return false;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Passes this control as the DTS event sink, so the package's progress, finish and error
		/// callbacks below update the same text box and bar.
		/// </summary>
		public bool CopyCompleteDatabase(DatabaseProviderType databaseType, 
			string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword,
			string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
		{

			CopyDatabaseClass copyDatabase = null;

			try
			{
				if (databaseType == DatabaseProviderType.SQLServer) 
				{
					copyDatabase = new CopyDatabaseClass(DatabaseProviderType.SQLServer,
						sourceServerName, sourceDatabaseName, sourceUserName, sourceUserPassword, 
						destServerName, destDatabaseName, destUserName, destUserPassword,
						(DTS.PackageEvents) this);
				}
				else 
				{
					return false;
				}

				if (copyDatabase != null) 
				{
					if (copyDatabase.CopyEntireDatabase()) 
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
			catch(Exception exp) 
			{
				MessageBox.Show(exp.Message, "Error Restore APED Database.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}


		#region PackageEvents Interface
		public void OnError(string EventSource, int ErrorCode, string Source, string Description, string HelpFile, 
									int HelpContext, string IDofInterfaceWithError, ref bool pbCancel) 
		{
			string ErrMsg = "Error Restore APED Database. {0}, {1}, {2}, {3}, {4}, {5}";
			// Formats the first six arguments into one dialog line, leaving out the interface id.
			ErrMsg = String.Format(ErrMsg, EventSource, ErrorCode, Source, Description,
										HelpFile, HelpContext);


			if (!ApedGlobal.bAbort)
			{
				MessageBox.Show(ErrMsg, "Error Restore APED Database.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// Keeps pbCancel false, so the package goes on after an error.
			pbCancel = false;
		}


		public void OnFinish(string EventSource)
		{
			string sCurrentFile = "Restore database completed with no errors.";
			textBoxCurrentFile.Text = sCurrentFile;
			ParentForm.Refresh();

			mybProgress = true;
			OnProgressBarSent();
		}
		public void OnProgress(string EventSource, string ProgressDescription, int PercentComplete,  
										int ProgressCountLow, int ProgressCountHigh) 
		{
			// The text before the first colon goes into the label. For example, "Copying table:
			// Users" shows "Currently : Copying table".
			int i = ProgressDescription.IndexOf(":");
			if (i != -1)
			{
				labelCurrentFile.Text = "Currently : " + ProgressDescription.Substring(0, i);
			}
			textBoxCurrentFile.Text = ProgressDescription;
			// PercentComplete must lie within 0 to 100, or the ProgressBar throws.
			progressBar1.Value = PercentComplete;
			
			ParentForm.Refresh();

		}				
		public void OnQueryCancel(string EventSource, ref bool pbCancel) 
		{
			// Never asks the package to cancel.
			pbCancel =false;
		}
		
		public void OnStart(string EventSource)
		{

		}



		#endregion

		#region RestoreSink Interface
		public void Complete(string Message) 
		{
			// Unlike OnProgressComplete, the text is trimmed only at the front, so any part in
			// parentheses stays.
			if (Message.Contains("RESTORE DATABASE successfully processed"))
			{
				int index = Message.IndexOf("RESTORE DATABASE successfully processed");
				Message = Message.Substring(index);
			}
			textBoxCurrentFile.Text = Message;
			ParentForm.Refresh();
			mybProgress = true;
			OnProgressBarSent();
		}

		public void NextMedia(string Message) 
		{

		}

		/// <summary>
		/// The SQL-DMO counterpart of OnProgressReport, which sets the same label, text and bar
		/// value from Percent.
		/// </summary>
		public void PercentComplete(string Message, int Percent) 
		{
			labelCurrentFile.Text = "Currently :";
			textBoxCurrentFile.Text = String.Format("RESTORE DATABASE : {0}% Complete", Percent);
			progressBar1.Value = Percent;
			ParentForm.Refresh();
		}


		#endregion
	}
}
