/*
 * Runs a database backup to a file inside a resizable progress page and reports it through a
 * progress bar, a status text box and the ProgressBarSent event. The host calls StartProgressBar
 * with the licence and token options. That posts ApedThreadProc to the control's own thread, which
 * connects, optionally writes tokens, runs either the SMO or the SQL-DMO backup depending on
 * GlobalControl.bSMO, and then resets the tokens. Each path's progress callbacks update the same
 * bar and text box. Completion callbacks raise ProgressBarSent with true, and failures go through
 * OnError, which raises it with false and sets ApedGlobal.bAbort. The IApedDatabases members add
 * SQL Server validation, create, backup, restore and copy helpers, and several of them return
 * fixed results.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using SQLDMO;
using DTS;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Panel that runs a database backup on its own thread and reports progress from the SMO
	/// events, the SQL-DMO BackupSink and the DTS package events. It also answers the
	/// IApedDatabases calls.
	/// </summary>
	public class ApedBackupDatabaseProgressCtl : System.Windows.Forms.UserControl, IApedDatabases, DTS.PackageEvents, DTS.IDTSStdObject, SQLDMO.BackupSink
	{
    private System.Windows.Forms.GroupBox groupBoxTitle;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.GroupBox groupBoxDataConversion;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Label labelCurrentFile;
    private System.Windows.Forms.TextBox textBoxCurrentFile;
    /// <summary>
    /// Dispose disposes this container only when it is non-null; the designer code shown never
    /// creates it, so it stays null.
    /// </summary>
    private System.ComponentModel.IContainer components;


		/// <summary>
		/// Raised by OnProgressBarSent with the boxed mybProgress as its argument: true after a
		/// completion callback, false after OnError.
		/// </summary>
		public event ApedSelectEventHandler ProgressBarSent;

    /// <summary>
    /// Supplies the name, server and credentials for every backup step. Only the two-argument
    /// constructor sets it, so the work started by StartProgressBar needs that constructor.
    /// </summary>
    private IApedDatabase myApedDatabase;
    /// <summary>
    /// Outcome handed to ProgressBarSent; each caller sets it just before raising the event.
    /// </summary>
    private bool mybProgress;
    private bool mybAbort;
    private bool myAccessDataMgr;
    private bool myAccessAPlus;
    private bool myWithinMyCompany;
    /// <summary>
    /// Backup target file, set by the two-argument constructor. The licence string and database
    /// identity below it are copied in by StartProgressBar before any backup work runs.
    /// </summary>
    private string myBackupFileName = "";
    private string myVendorLicStr = "";
    private string myOriginalDbIdentity = "";

    
    /// <summary>
    /// Only StartProgressBar creates this and only StopProgressThread uses it, so calling
    /// StopProgressThread before StartProgressBar finds it null.
    /// </summary>
    System.Threading.Thread threadProgress;

    /// <summary>
    /// SQL-DMO backup object held in a field so OnQueryCancel can call Abort on it. Only the
    /// SQL-DMO BackupDatabase assigns it, so it is null on the SMO path.
    /// </summary>
    private SQLDMO.Backup bak;

    /// <summary>
    /// Captured right after InitializeComponent, so it holds the designer size of 536 by 300.
    /// </summary>
    private System.Drawing.Rectangle m_initBounds;
    private System.Drawing.Rectangle m_prevBounds;

		/// <summary>
		/// Places every recorded child by multiplying its stored X, Y, W and H by the given width
		/// and height and truncating to int; for example, an X of 0.5 with width 536 gives 268.
		/// Controls not in m_Controls keep their bounds, and Refresh repaints even when nothing was
		/// recorded.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
		if (m_Controls != null && m_Controls.Count > 0)
			{	
				foreach (IChildControl childcontrol in m_Controls.Values)
				{
					Control cntrl = childcontrol.Child;
					int X = (int)(childcontrol.X * width);
					int Y = (int)(childcontrol.Y * height);
					int W = (int)(childcontrol.W * width);
					int H = (int)(childcontrol.H * height);
					cntrl.SetBounds(X, Y, W, H);
				}						   
			}
			this.Refresh();
		}

		          
		/// <summary>
		/// Keyed by control Name. This initializer runs before either constructor body fills the
		/// list. SortedList.Add throws on a duplicate or null key, so each recorded control needs a
		/// distinct, non-null Name.
		/// </summary>
		private System.Collections.SortedList m_Controls = new SortedList();
				
	

    public ApedBackupDatabaseProgressCtl(string BackupFileName, IApedDatabase apedDatabase) : base()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Dialog box cannot be closed while conversion is in progress.
      ApedGlobal.bCheck = true;

      myBackupFileName = BackupFileName;
      myApedDatabase = apedDatabase;


      // Upper-cases both names for the caption; for example, database aped and file c:\b.bak give
      // "Backup Database APED to File C:\B.BAK in progress ".
      groupBoxDataConversion.Text = "Backup Database " + myApedDatabase.Name.ToUpperInvariant() + " to File " + 
        myBackupFileName.ToUpperInvariant() + " in progress ";

			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			// Records the direct children and their own children only, two levels deep: the two
			// group boxes plus the labels, text box and progress bar inside them. Anything nested
			// deeper is never recorded, so ResizeAllControls does not move it.
			if (Controls != null && Controls.Count > 0)
			{
				foreach (Control oldControl in Controls)
				{
					IChildControl child = new ChildControl(this, oldControl);
					m_Controls.Add (oldControl.Name, child);
					if (oldControl != null && oldControl.Controls.Count > 0)
					{
						foreach (Control childControl in oldControl.Controls)
						{
							IChildControl child1 = new ChildControl(this, childControl);
							m_Controls.Add (childControl.Name, child1);
						}	
						
					}
				}
			}
    }

    public ApedBackupDatabaseProgressCtl() : base()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Dialog box cannot be closed while conversion is in progress.
      ApedGlobal.bCheck = true;

			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			// Same recording as the two-argument constructor; the backup file name and database
			// stay unset here.
			if (Controls != null && Controls.Count > 0)
			{
				foreach (Control oldControl in Controls)
				{
					IChildControl child = new ChildControl(this, oldControl);
					m_Controls.Add (oldControl.Name, child);
					if (oldControl != null && oldControl.Controls.Count > 0)
					{
						foreach (Control childControl in oldControl.Controls)
						{
							IChildControl child1 = new ChildControl(this, childControl);
							m_Controls.Add (childControl.Name, child1);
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
            this.labelTitle.Size = new System.Drawing.Size(493, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Backup a database to a file:";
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
            this.groupBoxDataConversion.Text = "Backup the database in progress";
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(28, 104);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.Size = new System.Drawing.Size(437, 21);
            this.textBoxCurrentFile.TabIndex = 5;
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(28, 88);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(437, 16);
            this.labelCurrentFile.TabIndex = 4;
            this.labelCurrentFile.Text = "Currently:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(28, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(437, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(28, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(437, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while backup the source database in progress:";
            this.label1.Visible = false;
            // 
            // ApedBackupDatabaseProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedBackupDatabaseProgressCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedBackupDatabaseProgressCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedBackupDatabaseProgressCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedBackupDatabaseProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.groupBoxDataConversion.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    #region Events
    private void ApedBackupDatabaseProgressCtl_Load(object sender, System.EventArgs e)
    {
    }

    private void ApedBackupDatabaseProgressCtl_Leave(object sender, System.EventArgs e)
    {
    }
    private void ApedBackupDatabaseProgressCtl_VisibleChanged(object sender, System.EventArgs e)
    {
      // Calls the Load handler each time the control becomes visible, not only on first load; that
      // handler's body is empty.
      if (this.Visible == true)
      {
        ApedBackupDatabaseProgressCtl_Load(sender, e); 
      }
    }

    private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void progressBar1_Click(object sender, System.EventArgs e)
    {
    
    }

    private void OnProgressBarSent()
    {
      // Without subscribers nothing is raised. mybProgress is boxed at this moment, so callers
      // must set it first.
      if (ProgressBarSent != null)
      {
        object pArg = mybProgress;
        ProgressBarSent(this, pArg);
      }
    }

    #endregion

    #region DataConversion Methods

    /// <summary>
    /// Stores the licence and token options for the backup, resets the bar to 0-100 and posts the
    /// backup. It returns without waiting for the backup to finish.
    /// </summary>
    public void StartProgressBar(string originalDbIdentity,bool accessDataMgr, bool accessAPlus, 
      bool myCompany, string vendorLicStr, bool myShouldChangeTokens)
    {
      // Before we start anything, let's see if we can overwrite the file.
      if ( System.IO.File.Exists( myBackupFileName ) )
      {
        string lastError = ApedApplication.CanTheFileBeDeleted( myBackupFileName );
      }

      // update token into the database.
      shouldChangeTokens = myShouldChangeTokens;

      // Kept in fields because the posted ApedThreadProc takes no arguments and reads its inputs
      // from here.
      myOriginalDbIdentity = originalDbIdentity;
      myAccessDataMgr = accessDataMgr;
      myAccessAPlus = accessAPlus;
      myWithinMyCompany = myCompany;
      myVendorLicStr = vendorLicStr;

      // This 0 to 100 range matches the percent values that the SMO, SQL-DMO and DTS callbacks
      // assign to Value. A value outside it makes ProgressBar throw ArgumentOutOfRangeException.
      progressBar1.Visible = true;
      progressBar1.Minimum = 0;
      progressBar1.Maximum = 100;

      // Create thread for data conversion progress.
      threadProgress = new System.Threading.Thread( new System.Threading.ThreadStart (ApedThreadProc ) );
      // The work is posted to the page's own thread, because it sets the page's and the form's
      // controls throughout (from another thread that races with their painting). The thread is
      // never started, so StopProgressThread's Abort of it does nothing.
      BeginInvoke(new System.Threading.ThreadStart(ApedThreadProc));

    }

    /// <summary>
    /// Entry point of the posted work. Only ThreadAbortException is caught here and logged through
    /// UpdateErrorReports; any other exception from StartProgressThread is not caught in this
    /// method.
    /// </summary>
    private void ApedThreadProc()
    {
        try
		{
          StartProgressThread(); 
        }
        catch(System.Threading.ThreadAbortException e)
        {
          ApedApplication.UpdateErrorReports(e.Message,false);
        }

    }

	/// <summary>
	/// Set by StartProgressBar. When true, tokens are written before the backup and reset after it.
	/// </summary>
	bool shouldChangeTokens;

    private void StartProgressThread()
    {
      // Start data conversion progress.
      SqlServerDatabase database = new SqlServerDatabase();

      // The selected database's name is passed as both the first and the last argument. When
      // Connect returns false nothing below runs, so neither OnError nor ProgressBarSent is
      // raised.
      if ( database.Connect( myApedDatabase.Name, 
        myApedDatabase.ServerName, 
        myApedDatabase.UserName,
        myApedDatabase.Password,
        myApedDatabase.Name ) == true )
      {

        string lastLicMgrStr = "";

        // The licence-manager string is read only inside the company case; otherwise SetTokens
        // receives an empty string.
        if ( myWithinMyCompany )
        {
          lastLicMgrStr = database.GetLicMgrString();
        }

        database.OriginalDbId = myOriginalDbIdentity;

        // Tokens are set before either backup runs, so the backup is taken with them in place.
        // Both backup methods catch their own exceptions, so ResetTokens below is reached after
        // either path returns.
        if (shouldChangeTokens)
          database.SetTokens(lastLicMgrStr,myVendorLicStr,myAccessDataMgr,myAccessAPlus,"NO3RDPARTY");

        // The SMO method reports its own failures through OnError, while the SQL-DMO method
        // returns false and OnError is called here.
        if ( GlobalControl.bSMO )
        {
          BackupDatabase(myApedDatabase.ServerName,myApedDatabase.UserName,myApedDatabase.Password,myBackupFileName);
        }
        else
        { 
          if ( !BackupDatabase( DatabaseProviderType.SQLServer, myApedDatabase.ServerName, myApedDatabase.Name, myApedDatabase.UserName, 
            myApedDatabase.Password, myBackupFileName ) )
          {
            OnError();
          }
        }

        if (shouldChangeTokens)
          database.ResetTokens();
      }

    }

    /// <summary>
    /// On No nothing changes. On Yes, ApedGlobal.bAbort is set first, which stops the DTS OnError
    /// handler from showing dialogs, and then the parent form is closed before the thread object is
    /// aborted.
    /// </summary>
    public void StopProgressThread()
    {
      string sMessage = "Backup the database in progress. Are you sure you want to abort the progress ?";

        DialogResult userChoice = MessageBox.Show (sMessage, "APED Warning", MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

        if (userChoice == DialogResult.Yes)
        {
          ApedGlobal.bAbort = true;
          this.ParentForm.Close();

          threadProgress.Abort();

          OnAbort();
        }
    }

    /// <summary>
    /// Called last by StopProgressThread; the body is empty.
    /// </summary>
    private void OnAbort()
    {
    }

    /// <summary>
    /// Runs a full database backup with SMO to backupFile. A failed server link, an inaccessible
    /// database and a failed backup each end in OnError. Success is reported through
    /// OnProgressComplete.
    /// </summary>
    private void BackupDatabase( string serverName, string userName, string userPassword, string backupFile )
    {
      Microsoft.SqlServer.Management.Smo.Server myServer = null;

      // check if a pipe, tsql and query is passed in as part of serverName. 
      // if so we need to use the PIPE name and not IP or IP , port
      // we also need to use Integrated Security to connect to the server

      if ( serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"))
      {
         APEDSMOGlobal.LinkingToSQLServer( serverName, "", "",ref myServer );
      }
      else
      {
         APEDSMOGlobal.LinkingToSQLServer ( serverName, userName, userPassword, ref myServer );
      }

      if (myServer == null)
      {
        OnError();
        return;
      }

      // The database to back up is the selected database.
      string dbName = myApedDatabase.Name;

      // If the selected database is not accessible, the backup is not attempted.
      bool backup_success = APEDSMOGlobal.IsDBAccessible( myServer, dbName ) ;
      
      // An inaccessible database stops here, before the cursor changes or any backup object is
      // built.
      if ( backup_success == false )
      {
        OnError();
        return;
      }

      bool is_ok = true;

      string error = string.Empty;

      // The finally block restores the default cursor whatever the outcome.
      this.Cursor = Cursors.WaitCursor;
      try
      {
        // Add the device to back up to.
		Microsoft.SqlServer.Management.Smo.Backup backup = new Microsoft.SqlServer.Management.Smo.Backup();
		backup.Devices.AddDevice(backupFile, Microsoft.SqlServer.Management.Smo.DeviceType.File);

		// Specify the type of backup and the name of the database to be backed up.
		backup.Action = Microsoft.SqlServer.Management.Smo.BackupActionType.Database;
		backup.Database = dbName;
        
		// You can Log the Backup Events by adding a event handler to percent complete. 
		backup.PercentCompleteNotification = 10;
		// With PercentCompleteNotification at 10, OnProgressReport is called in steps of about ten
		// percent: 10, 20 and so on up to 100.
		backup.PercentComplete += new Microsoft.SqlServer.Management.Smo.PercentCompleteEventHandler(OnProgressReport);

		// Fires when the server reports the backup finished; OnProgressComplete then raises
		// ProgressBarSent with true.
		backup.Complete += new Microsoft.SqlServer.Management.Common.ServerMessageEventHandler(OnProgressComplete);

        // Backup the Database 
        backup.SqlBackup(myServer);
      }
	  catch (Microsoft.SqlServer.Management.Smo.SmoException ex)
      {
        is_ok = false;

        // GetBaseException returns the innermost exception, so its message is normally the one
        // shown. The inner or outer message is used only when that one is empty, and a fixed text
        // when all of them are empty.
        if (ex.GetBaseException() != null && ! string.IsNullOrEmpty(ex.GetBaseException().Message ) )
        {
          error = ex.GetBaseException().Message;
        }
        else
        {
          error = (ex.InnerException!=null) ? ex.InnerException.Message : ex.Message;
        }

        if (string.IsNullOrEmpty(error))
        {
          error = "BACKUP DATABASE failed";
        }

        // SMO failures show a warning icon and other exceptions show an error icon. Both set is_ok
        // false, so finally calls OnError after the box is dismissed.
        MessageBox.Show(error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (Exception ex)
      {
        is_ok = false;

        if (ex.GetBaseException() != null && ! string.IsNullOrEmpty(ex.GetBaseException().Message ) )
        {
          error = ex.GetBaseException().Message;
        }
        else
        {
          error = (ex.InnerException!=null) ? ex.InnerException.Message : ex.Message;
        }

        if (string.IsNullOrEmpty(error))
        {
          error = "BACKUP DATABASE failed";
        }

        MessageBox.Show(error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        myServer = null;

        this.Cursor = Cursors.Default;

        if (is_ok == false)
        {
          OnError();
        }
      }

    }

    /// <summary>
    /// Assigns e.Percent straight to Value and relies on the 0 to 100 range set by
    /// StartProgressBar. ParentForm.Refresh forces an immediate repaint instead of waiting for a
    /// paint message.
    /// </summary>
    private void OnProgressReport(object sender, Microsoft.SqlServer.Management.Smo.PercentCompleteEventArgs e)
	{
      labelCurrentFile.Text = "Currently:";
      textBoxCurrentFile.Text = string.Format("BACKUP DATABASE : {0}% Complete",e.Percent);
      progressBar1.Value = e.Percent;
      ParentForm.Refresh();
	}

	void OnProgressComplete(object sender,Microsoft.SqlServer.Management.Common.ServerMessageEventArgs e)
	{
		// Keeps the text from the success phrase onward and drops everything from the first '('.
		// For example, "... BACKUP DATABASE successfully processed 120 pages in 0.2 seconds (4.6
		// MB/sec)." becomes "BACKUP DATABASE successfully processed 120 pages in 0.2 seconds ".
		// Other messages are shown whole.
		string message = e.ToString();

		if ( message.Contains("BACKUP DATABASE successfully processed" ) )
		{
          int xx = message.IndexOf("BACKUP DATABASE successfully processed");
          message = message.Substring(xx);
		  string [] tokens = message.Split('(');
		  message = tokens[0];
		}

	    textBoxCurrentFile.Text = message;
        ParentForm.Refresh();

		mybProgress = true;
        OnProgressBarSent();
	}

    /// <summary>
    /// Shared failure end for both backup paths: it marks the status text, sets ApedGlobal.bAbort,
    /// which silences the DTS error dialog, and raises ProgressBarSent with false.
    /// </summary>
    private void OnError()
    {

      textBoxCurrentFile.Text = "BACKUP DATABASE failed";
      ParentForm.Refresh();

      ApedGlobal.bAbort = true;
      mybProgress = false;
      OnProgressBarSent();
    }
    #endregion


		#region IApedDatabases Members

		/// <summary>
		/// Returns null whatever the database type.
		/// </summary>
		public void GetLocalServerNames(string databaseType, out ICollection localServerNames)
		{
			localServerNames = null;
		}

		/// <summary>
		/// Returns a null password for any database.
		/// </summary>
		public void GetUserPassword(IDatabase database, out string userPassword)
		{
			userPassword = null;		
		}

    /// <summary>
    /// Despite its name, this returns true only when the type is SQL Server (compared
    /// case-insensitively), the server link succeeds, and no database on the server already has
    /// this name ignoring case. A link failure or any exception gives false.
    /// </summary>
    public bool ValidateDatabaseName(string databaseType, string serverName, string userName, 
      string userPassword, string databaseName)
    {
      if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
      {
        //Verify if the databaseName already exists in the server.
        databaseName = databaseName.ToUpperInvariant();
        try
        {
          SQLServer myServer = null;
          bool success = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref myServer);
          if (success == false)
          {
            return false;
          }

          // Any case-insensitive match means the name is already taken, so the method returns
          // false at once.
          System.Collections.IEnumerator myEnumerator = myServer.Databases.GetEnumerator();
          while (myEnumerator.MoveNext())
          {
            SQLDMO.Database mdb = ((SQLDMO.Database) myEnumerator.Current);
            string dbName = mdb.Name.ToUpperInvariant();
            if (dbName.CompareTo(databaseName) == 0)
            {
              return false;
            }
          }
        }
        catch (System.Exception)
        {
          return false;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns false for every input.
    /// </summary>
    public bool ValidateUserName(string databaseType, string serverName, string userName)
    {
      return false;
    }

    /// <summary>
    /// True only when the type is SQL Server and serverName matches, ignoring case, one of the
    /// servers that SQL-DMO lists as available. No match or any exception gives false.
    /// </summary>
    public bool ValidateServerName(string databaseType, string serverName)
		{
      if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
      {
        //Verify if the serverName is a valid SQL Server in the network.
        NameList nl = null;
        try
        {
          ApplicationClass app = new ApplicationClass();
          nl = app.ListAvailableSQLServers();

          // The SQL-DMO NameList is indexed from 1, so i runs from 1 to Count inclusive. Null
          // entries are skipped by the check below.
          for (int i = 1 ; i <= nl.Count ; ++i)
          {
            string s = nl.Item(i);

            if (s != null && s.ToUpperInvariant().CompareTo(serverName.ToUpperInvariant()) == 0)
            {
              return true;
            }
          }
        }
        catch (System.Exception)
        {
          return false;
        }
        return false;
      }
      return false;
		}

    /// <summary>
    /// For SQL Server the result is whether a link with these credentials succeeds; any other type
    /// gives false.
    /// </summary>
    public bool ValidateUser(string databaseType, string serverName, string userName, string userPassword)
    {
      if (databaseType.ToUpperInvariant().CompareTo("SQL SERVER") == 0)
      {
        return ApedApplication.LinkingToSQLServer(serverName, userName, userPassword);
      }
      return false;
    }

    /// <summary>
    /// Returns false without applying any options.
    /// </summary>
    public bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions)
		{
			return false;
		}

    /// <summary>
    /// Creates a SQL Server database through SqlServerDatabase with empty data and log file names.
    /// database stays null on any failure or on another type.
    /// </summary>
    public void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName,
      string userPassword,string creator_Pwd, out IDatabase database)
    {
      database = null;

      try
      {
        // This comparison is case-sensitive, unlike the other members, so "SQL SERVER" falls
        // through to the Oracle message.
        if (databaseType.CompareTo("SQL Server") == 0)
        {
          SqlServerDatabase newdb = new SqlServerDatabase();
          string mdfFileName = "";
          string ldfFileName = "";
          string strCreatorPwd = creator_Pwd;
          newdb.CreateNew(databaseName, serverName, userName, userPassword, databaseName, mdfFileName, 
            ldfFileName, strCreatorPwd);
          database = newdb;
        }
        else
        {
          MessageBox.Show("This function is not supported for Oracle databases", "APED",
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      catch (GatewayException ge)
      {
        MessageBox.Show(ge.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch (System.Exception ex)
      {
        // An exception whose message mentions a disposed object is swallowed without a dialog.
        if (!ex.Message.Contains("Cannot access a disposed object"))
        {
          MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    public void RegisterDatabase(string databaseType, string databaseAlias, string serverName,
      string databaseName, string userName, string userPassword, out IDatabase database)
		{
			// Do nothing. You cannot register an empty database.
			database = null;
		}

		public void DeleteDatabase(IDatabase database)
		{
			// Do nothing. You cannot delete empty database.
		}

    /// <summary>
    /// Runs the SQL-DMO backup with this control advised as the BackupSink, so Complete and
    /// PercentComplete drive the bar. A failed link shows a message and returns false, as does any
    /// other exception.
    /// </summary>
    public bool BackupDatabase(DatabaseProviderType databaseType, string serverName, 
      string databaseName, string userName, string userPassword, string BackupToFileName)
    {
      // Wraps the name in brackets before it is assigned to Files; for example, C:\b.bak becomes
      // [C:\b.bak].
      BackupToFileName = "[" + BackupToFileName + "]";

      try
      {
        if (databaseType == DatabaseProviderType.SQLServer)
        {
          SQLServer mySQLServer = null;
          bool success = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref mySQLServer);
          if (success == false)
          {
            string smessage = "Linking to the server " + serverName + " failed. " + 
              "Check your input for Login Name, Password, and Server. " + 
              "The failure might be also caused by not running in SQL Server Authentication Mode.";
            MessageBox.Show(smessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }
          
          bak = new BackupClass();
          bak.Files = BackupToFileName;
          bak.Database = databaseName;

          IConnectionPointContainer container = (IConnectionPointContainer) bak;
          // Interface id passed to FindConnectionPoint to locate the event source that this
          // control is advised on.
          Guid riid = new Guid("10021F09-E260-11CF-AE68-00AA004A34D5");

          IConnectionPoint connectionPoint;
          container.FindConnectionPoint(ref riid,out connectionPoint);
          int cookie = 0;
          connectionPoint.Advise(this, out cookie);

            bak.SQLBackup(mySQLServer);

          // Unadvise runs after SQLBackup returns, so the callbacks stop before true is returned.
          connectionPoint.Unadvise(cookie);

          return true;
        }
        else
        {
          return false;
        }
      }
      catch (System.Threading.ThreadAbortException te)
      {
        return false;
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
    }

    /// <summary>
    /// Restores a SQL Server database from the file and returns true when SQLRestore returns. A
    /// failed link or any other exception shows a warning and returns false.
    /// </summary>
    public bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, 
      string databaseName, string userName, string userPassword, string restoreFromFileName)
    {

      if (databaseType == DatabaseProviderType.SQLServer)
      {
        try
        {
          SQLServer mySQLServer = null;
          bool success = ApedApplication.LinkingToSQLServer(serverName, userName, userPassword, ref mySQLServer);
          if (success == false)
          {
            string smessage = "Linking to the server " + serverName + " failed. " + 
              "Check your input for Login Name, Password, and Server. " + 
              "The failure might be also caused by not running in SQL Server Authentication Mode.";
            MessageBox.Show(smessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }

          Restore restore = new RestoreClass();
          restore.Devices = restore.Files;
          restore.Files = restoreFromFileName;
          restore.Database = databaseName;
          // This lets the restore overwrite an existing database named databaseName.
          restore.ReplaceDatabase = true;
          restore.SQLRestore( mySQLServer );
          return true;
        }
        catch (System.Threading.ThreadAbortException te)
        {
          return false;
        }
        catch (System.Exception)
        {
          string smessage="Error occurred while trying to restore the database from this file.";
          MessageBox.Show(smessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }
      else
      {
        return false;
      }

    }

    /// <summary>
    /// Copies a whole SQL Server database through CopyDatabaseClass, passing this control along.
    /// Any other type, a false result or an exception gives false; exceptions also show their
    /// message.
    /// </summary>
    public bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, 
      string sourceDatabaseName, string sourceUserName, string sourceUserPassword, 
      string destServerName, string destDatabaseName, string destUserName, string destUserPassword)
    {
      CopyDatabaseClass copyDatabase = null;

      try
      {
        if (databaseType == DatabaseProviderType.SQLServer)
        {
          copyDatabase = new CopyDatabaseClass(DatabaseProviderType.SQLServer, sourceServerName, 
            sourceDatabaseName, sourceUserName, sourceUserPassword,
            destServerName, destDatabaseName, destUserName, destUserPassword, this);
          if (copyDatabase != null)
          {
            bool success = copyDatabase.CopyEntireDatabase();
            if (success == true)
            {
              return true;
            }
          }
          return false;
        }
        else
        {
          return false;
        }
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, "Error Backup APED Database.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

    }

    #endregion

		#region DTS.PackageEvents

    /// <summary>
    /// Never asks DTS to cancel, but it does call Abort on the SQL-DMO backup held in bak, which is
    /// null unless the SQL-DMO BackupDatabase has run.
    /// </summary>
    public void OnQueryCancel(String EventSource, ref bool pbCancel)
    {
      //called on Query Cancel
      pbCancel = false;

      bak.Abort();
    }

    public void OnStart(String EventSource)
    {
      //called on Start
    }

    /// <summary>
    /// Shows the text before the first colon as the label; for example, "Copying table A: 40 rows"
    /// gives "Currently : Copying table A". PercentComplete goes straight to the 0 to 100 bar.
    /// </summary>
    public void OnProgress(String EventSource, String ProgressDescription,
      Int32 PercentComplete, Int32 ProgressCountLow, Int32 ProgressCountHigh)
    {
      //Called on Progress
      int index = ProgressDescription.IndexOf(":");

      if (index != -1)
      {
        labelCurrentFile.Text = "Currently : " + ProgressDescription.Substring(0, index);
      }

      textBoxCurrentFile.Text = ProgressDescription;
      progressBar1.Value = PercentComplete;
      ParentForm.Refresh();
    }

    /// <summary>
    /// Builds one message from the event fields and shows it only while ApedGlobal.bAbort is false,
    /// so it stays quiet after a user abort or a prior OnError. It never cancels the package.
    /// </summary>
    public void OnError(String EventSource, Int32 ErrorCode,
      String Source, String Description,
      String HelpFile, Int32 HelpContext,
      String IDofInterfaceWithError, ref bool pbCancel)
    {
      //called on Error
      string strError = "Error Backup APED Database. {0}, {1}, {2}, {3}, {4}, {5}";
      strError = string.Format(strError,
        EventSource,
        ErrorCode,
        Source,
        Description,
        HelpFile,
        HelpContext);

      if (ApedGlobal.bAbort == false)
      {
        MessageBox.Show(strError, "Error Backup APED Database.", MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
      }
      pbCancel = false;
    }

    /// <summary>
    /// Reports success and raises ProgressBarSent with true.
    /// </summary>
    public void OnFinish(String EventSource)
    {
      //Called on Finish
      string smessage = "Backup database completed with no errors.";
      textBoxCurrentFile.Text = smessage;
      ParentForm.Refresh();

      mybProgress = true;
      OnProgressBarSent();
    }
		#endregion

		#region SQLDMO.BackupSink
		/// <summary>
		/// SQL-DMO completion callback. It trims the text to begin at the success phrase but,
		/// unlike OnProgressComplete, keeps any text after '('. It then raises ProgressBarSent with
		/// true.
		/// </summary>
		public void Complete(string Message)
		{
			if (Message.Contains("BACKUP DATABASE successfully processed" ) )
			{
				int xx = Message.IndexOf("BACKUP DATABASE successfully processed");
				Message = Message.Substring(xx);
			}
			textBoxCurrentFile.Text = Message;
			ParentForm.Refresh();
			
			mybProgress = true;
			OnProgressBarSent();
		}

		/// <summary>
		/// Message is ignored; only Percent is shown, and it is written to the 0 to 100 bar.
		/// </summary>
		public void PercentComplete(string Message, int Percent)
		{				
			labelCurrentFile.Text = "Currently :";
			textBoxCurrentFile.Text = string.Format("BACKUP DATABASE : {0}% Complete",Percent);
			progressBar1.Value = Percent;
			ParentForm.Refresh();
		}

		/// <summary>
		/// Called by SQL-DMO when another medium is needed; the body is empty.
		/// </summary>
		public void NextMedia(string Message)
		{}

		#endregion
	}
}
