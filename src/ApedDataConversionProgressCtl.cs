/*
 * Runs the conversion of imported data files into an APED database and shows its progress, as a
 * Windows Forms page of a wizard. The host passes in the file groups, the log file and an optional
 * merge databank, then calls StartProgressBar, which posts ProcessDataConversion to the control's
 * own thread. That method counts the work, sizes the progress bar and hands each group of files to
 * the processor or to the DIPPR and citation transfers. Each converted item is recorded in
 * myCreations, which goes to the APED database and is announced through ProgressBarSent when the
 * run ends or fails. StopProgressThread lets the user abort, after which the new database is
 * deleted or the databanks added during the run are removed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Permissions;

using BelneLia.APED.APropDataConvertor;
using BelneLia.APED.DipprData;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedDataConversionProgressCtl.
	/// </summary>
	public class ApedDataConversionProgressCtl : System.Windows.Forms.UserControl, IApedDataConversion
	{
		/// <summary>
		/// Designer-created controls; all of them are built in InitializeComponent, which each
		/// constructor calls before anything else reads them.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Stays null unless the designer adds components, which is why Dispose checks it before
		/// disposing.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Rectangle m_initBounds;
		private Rectangle m_prevBounds;

		/// <summary>
		/// Target database of the conversion; StopProgressThread and DeleteDatabase cast it to
		/// SqlServerDatabase to close, reconnect or delete it.
		/// </summary>
		private IDatabase myDatabase = null;
		private IApedDatabase myApedDatabase = null;
		/// <summary>
		/// Stored by SendImportData and passed on to every conversion call.
		/// </summary>
		private string myUserPassword = null;
		private ICollection myDatabankCollection = null;
		/// <summary>
		/// File groups keyed by names such as "inp_datFiles", "lstFiles" or "DIPPRFiles", each
		/// value an ArrayList of paths; as a SortedList it yields its keys in sorted order, not in
		/// the order they were added.
		/// </summary>
		private SortedList myPackedDataFiles = null;
		private string myrcunitsFile = null;
        private string mypplcdefsFile = null;
		/// <summary>
		/// Becomes true once any conversion step reports success, or when an error has been
		/// acknowledged; it is the argument sent with ProgressBarSent and gates the completion step
		/// of ProcessDataConversion.
		/// </summary>
		private bool mybProgress = false;
		private bool mybAbort = false;
		/// <summary>
		/// Databanks that existed before the run, captured only when adding to an existing
		/// database; RemoveDatabanks compares against it to find the ones this run created.
		/// </summary>
		private IDatabankCollection myExistingDatabanks = null;
        /// <summary>
        /// Set when a list file was expanded by this control; it enables the list rewriting, the
        /// "vxxx" name mapping, the system DIPPR path, citation transfer and the clean-up of the
        /// rewritten list.
        /// </summary>
        private bool mybAPlst = false;
        /// <summary>
        /// Records of what was converted, one per file or per databank; handed to
        /// myApedDatabase.Creations on Leave and whenever ProgressBarSent is raised.
        /// </summary>
        private ArrayList myCreations = new ArrayList();
        /// <summary>
        /// Main conversion log, appended to by UpdateLogFile and given to each Processor; stays
        /// empty until SendLogFileName is called.
        /// </summary>
        private string myLogFileName = "";
        /// <summary>
        /// Timing log placed beside the main log, written by ReportProcessFileTime.
        /// </summary>
        private string myLogFileName1 = "";
        /// <summary>
        /// Turned off for apvxx and factvxx lists, so those runs write no per-file timing lines.
        /// </summary>
        private bool myReportTime = true;
        private bool mybNewDatabase = true;
        /// <summary>
        /// Seconds since midnight around one ProcessFile call; ReportProcessFileTime writes their
        /// difference.
        /// </summary>
        private int myStart = 0;
        private int myEnd = 0;
        /// <summary>
        /// The thread that runs ApedThreadProc; both the error handlers and StopProgressThread
        /// abort it.
        /// </summary>
        private Thread threadProgress = null;
        /// <summary>
        /// The most recently created Processor, kept so OnAbort can close its error log.
        /// </summary>
        private APropDataConvertor.Processor processor = null;
        /// <summary>
        /// Set through SetDatabankToMergeData and passed to each new Processor before files are
        /// processed.
        /// </summary>
        private IDatabank myMergeDataToThisDbank = null;
        /// <summary>
        /// Raised by OnProgressBarSent with mybProgress boxed as the argument.
        /// </summary>
        public event ApedSelectEventHandler ProgressBarSent;
        /// <summary>
        /// Layout records for the child controls, keyed by control name; filled in the constructors
        /// and read by ResizeAllControls.
        /// </summary>
        private SortedList m_Controls = new SortedList();

        /// <summary>
        /// Each recorded child's X and W are multiplied by width and its Y and H by height,
        /// truncated to int, and applied with SetBounds; with no records only the refresh happens.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl child in m_Controls.Values)
                {
                    Control ctrl = child.Child;

                    int x = (int)(child.X * width);
                    int y = (int)(child.Y * height);
                    int w = (int)(child.W * width);
                    int h = (int)(child.H * height);

                    ctrl.SetBounds(x, y, w, h);
                }
            }

            this.Refresh();
        }
        /// <summary>
        /// Databank names chosen for DIPPR data; its count is what the DIPPR group adds to the
        /// progress total, and ConvertDIPPRDataForSystemDatabases replaces it from GlobalControl.
        /// </summary>
        ArrayList AddDipprDataToTheseDbanks = new ArrayList();
        /// <summary>
        /// Filled from GlobalControl.CitationInfo_Databanks just before the citation transfer.
        /// </summary>
        ArrayList AddCitationInfoToTheseDbanks = new ArrayList();

        /// <summary>
        /// bNewDatabase decides what an abort cleans up: the whole new database, or only the
        /// databanks not present when this constructor ran.
        /// </summary>
        public ApedDataConversionProgressCtl(IDatabase database, IApedDatabase apedDatabase, bool bNewDatabase)
		{
            InitializeComponent();

            // To allow validation in APED
            ApedGlobal.bCheck = true;

            mybAPlst = false;
			myDatabase = database;
			myApedDatabase = apedDatabase;
            mybNewDatabase = bNewDatabase;
            if (myDatabase != null)
            {
                // A database whose alias is in GlobalControl.APNames is treated as a system
                // database, which makes the error handlers copy the global error texts into the
                // log; this constructor never sets the flag back to false.
                if (GlobalControl.APNames.Contains(myDatabase.Alias))
                {
                   GlobalControl.bSystemDB = true;
                }
            }

            // The snapshot must be taken here, before any conversion, so that RemoveDatabanks can
            // tell old databanks from new ones; it dereferences database, so a non-null database
            // is required when bNewDatabase is false.
            if (!mybNewDatabase)
			    myDatabase.EnumerateDatabanks(out myExistingDatabanks);

            // Both rectangles start as the designed bounds of the control.
            m_initBounds    = this.Bounds;
            m_prevBounds    = m_initBounds;

            // Only two levels are recorded: the top-level controls and their direct children, here
            // the two group boxes and the five controls inside them, seven entries in all.
            if (this.Controls != null && this.Controls.Count > 0)
            {

                foreach (Control c in this.Controls)
                {
                    IChildControl cc = new ChildControl(this, c);
                    // SortedList.Add throws ArgumentException on a repeated key, so every recorded
                    // control needs a distinct Name.
                    m_Controls.Add(c.Name, cc);

                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (Control d in c.Controls)
                        {
                            IChildControl cd = new ChildControl(this, d);
                            m_Controls.Add(d.Name, cd);

                        }
                    }
                }

            }

        }

		/// <summary>
		/// Same set-up as the other constructor but with no database, so myDatabase, myApedDatabase
		/// and myExistingDatabanks stay null.
		/// </summary>
		public ApedDataConversionProgressCtl()
		{
            InitializeComponent();

            // To allow validation in APED
            ApedGlobal.bCheck = true;
            mybAPlst = false;

            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null && this.Controls.Count > 0)
            {

                foreach (Control c in this.Controls)
                {
                    IChildControl cc = new ChildControl(this, c);
                    m_Controls.Add(c.Name, cc);

                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (Control d in c.Controls)
                        {
                            IChildControl cd = new ChildControl(this, d);
                            m_Controls.Add(d.Name, cd);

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
			// Only managed components are released here; the base call disposes the child
			// controls.
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.groupBoxDataConversion = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
            this.labelCurrentFile = new System.Windows.Forms.Label();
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
            this.labelTitle.Location = new System.Drawing.Point(16, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(498, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Run Data Conversion:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBoxDataConversion
            // 
            this.groupBoxDataConversion.Controls.Add(this.progressBar1);
            this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.label1);
            this.groupBoxDataConversion.Location = new System.Drawing.Point(19, 48);
            this.groupBoxDataConversion.Name = "groupBoxDataConversion";
            this.groupBoxDataConversion.Size = new System.Drawing.Size(498, 240);
            this.groupBoxDataConversion.TabIndex = 1;
            this.groupBoxDataConversion.TabStop = false;
            this.groupBoxDataConversion.Text = "Data conversion in progress";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(22, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(455, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(22, 96);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.ReadOnly = true;
            this.textBoxCurrentFile.Size = new System.Drawing.Size(455, 22);
            this.textBoxCurrentFile.TabIndex = 2;
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(22, 80);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(128, 16);
            this.labelCurrentFile.TabIndex = 1;
            this.labelCurrentFile.Text = "Currently converting:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while specified data being converted into APED...";
            this.label1.Visible = false;
            // 
            // ApedDataConversionProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedDataConversionProgressCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedDataConversionProgressCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedDataConversionProgressCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedDataConversionProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.groupBoxDataConversion.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// With ApedGlobal.bCheck set, the creation list restarts empty each time the page loads or
        /// becomes visible again.
        /// </summary>
        private void ApedDataConversionProgressCtl_Load(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
                myCreations.Clear();
        }

        /// <summary>
        /// Leaving the page publishes the creation list to the APED database; myApedDatabase must
        /// be set by then.
        /// </summary>
        private void ApedDataConversionProgressCtl_Leave(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
                myApedDatabase.Creations = myCreations;
        }

        /// <summary>
        /// Reuses the Load logic so a page that is hidden and shown again starts with an empty
        /// creation list.
        /// </summary>
        private void ApedDataConversionProgressCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
                ApedDataConversionProgressCtl_Load(sender, e);
        }

		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
        
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
        
		}

        /// <summary>
        /// The collection must be a SortedList, or the cast throws InvalidCastException; a null
        /// collection keeps any earlier file set.
        /// </summary>
        public void SendImportData(string userPassword, ICollection importDataFiles)
		{
			myUserPassword = userPassword;
			if (importDataFiles != null)
			{
				myPackedDataFiles = (SortedList)importDataFiles;
			}
		}

        /// <summary>
        /// The timing log is always named DataConversionTime.log in the same folder as the main
        /// log; an existing copy is passed to ApedApplication.CanTheFileBeDeleted first, and its
        /// result is not used.
        /// </summary>
        public void SendLogFileName(string logFileName)
        {
            myLogFileName = logFileName;
            myLogFileName1 = Path.GetDirectoryName(myLogFileName) + "\\DataConversionTime.log";
            if (File.Exists(myLogFileName1))
            {
                string bOK = ApedApplication.CanTheFileBeDeleted(myLogFileName1);
            }
        }

        /// <summary>
        /// Creations are published only when there are some, so an empty run leaves the database's
        /// list as it was; the event is raised only when a handler is attached.
        /// </summary>
        private void OnProgressBarSent()
        {
            if (myCreations != null && myCreations.Count > 0)
                myApedDatabase.Creations = myCreations;
            if (ProgressBarSent != null)
            {
                object pArg = mybProgress;
                ProgressBarSent(this, pArg);
            }
        }

        /// <summary>
        /// The work is posted to the page's own thread, because it sets the page's and the
        /// wizard's controls throughout (from another thread that races with their painting).
        /// This try only covers the posting; errors in the work are handled in
        /// StartProgressThread.
        /// </summary>
        public void StartProgressBar()
        {
            try 
            {
                // ApedThreadProc therefore runs later, on the thread that owns the control's
                // handle, and this call returns at once.
                BeginInvoke(new ThreadStart(ApedThreadProc));
            }
            catch (GatewayException ex)
            {
                // A GatewayException with an empty message defers to ApedGlobal.GatewayError for
                // its text, and nothing is shown when that is empty too.
                if (ex.Message == "")
                {
                    string ge_msg = ApedGlobal.GatewayError();
                    if (ge_msg != "")
                        System.Windows.Forms.MessageBox.Show(ge_msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (System.Exception ex)
            {
                // Errors from a control that has already been disposed, such as after the wizard
                // closed, are not shown.
                if (!ex.Message.Contains("Cannot access a disposed object"))
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ApedThreadProc()
        {
            // Recorded so the error handlers and StopProgressThread abort this particular thread.
            threadProgress = Thread.CurrentThread;
            // A run starts unaborted; an abort of an earlier progress page leaves the flag set.
            ApedGlobal.bAbort = false;
            StartProgressThread();
        }

        /// <summary>
        /// Runs the conversion and turns any failure into a message box and a hand-off to the
        /// wizard, so the user can move on to the report after an error.
        /// </summary>
        private void StartProgressThread()
        {
            try
            {
                ProcessDataConversion();
            }
            catch (GatewayException ex)
            {
                // For system databases and add-data runs, the global error texts are appended to
                // the log before the user sees the message.
                if (GlobalControl.bSystemDB || GlobalControl.bAddData)
                {
                    if (!string.IsNullOrEmpty(GlobalControl.geError))
                        UpdateLogFile(GlobalControl.geError);
                    if (!string.IsNullOrEmpty(GlobalControl.eError))
                        UpdateLogFile(GlobalControl.eError);
                }

                // After a user abort, StopProgressThread has already dealt with the page, so no
                // error message is shown.
                if (!ApedGlobal.bAbort)
                {
                    string strMsg = "";
                    string strTitle = "";

                    // Any message containing "Fatal error", such as the one thrown by
                    // ConvertDFMSAndMMTBSFiles, gets the resume instructions and a separate title.
                    if (ex.Message.Contains("Fatal error"))
                    {
                        strTitle = "APED Fatal Error";
                        strMsg = ex.Message + "\n\nNote - Please refer to the data conversion log file to locate the exact error from the file.\n" +
                           "Once you fix the error you can resume data conversion using 'Add Databanks Wizard' on this database.\n" +
                           "You will need to import all unconverted legacy files starting at this file in which you need to fix this fatal error.";
                    }
                    else
                    {
                        strTitle = "APED Error";
                        strMsg = ex.Message + "\n\nNote - Please refer to the data conversion log file to locate the exact error(s) from the input file(s).";
                    }

                    // The box offers only OK, so the steps below run once the user dismisses it.
                    DialogResult result = System.Windows.Forms.MessageBox.Show(strMsg, strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            threadProgress.Abort();
                        }
                        catch (ThreadAbortException)
                        {
                            // This is the thread being aborted: the abort is reset so that the
                            // lines below still take the wizard on to its report.
                            Thread.ResetAbort();
                        }
                        // Restore back because in threadProc, it was set to false.
                        ApedGlobal.bAbort = false;
                        // Reporting progress as done makes the wizard proceed even though the
                        // conversion stopped early.
                        mybProgress = true;
                        OnProgressBarSent();
                    }
                }

			}
            catch (System.Exception ex)
            {
                // Same handling as the GatewayException branch above, for every other exception
                // type.
                if (GlobalControl.bSystemDB || GlobalControl.bAddData)
                {
                    if (!string.IsNullOrEmpty(GlobalControl.geError))
                        UpdateLogFile(GlobalControl.geError);
                    if (!string.IsNullOrEmpty(GlobalControl.eError))
                        UpdateLogFile(GlobalControl.eError);
                }

                if (!ApedGlobal.bAbort)
                {
                    string strMsg = "";
                    string strTitle = "";
                    if (ex.Message.Contains("Fatal error"))
                    {
                        strTitle = "APED Fatal Error";
                        strMsg = ex.Message + "\n\nNote - Please refer to the data conversion log file to locate the exact error from the file.\n" +
                           "Once you fix the error you can resume data conversion using 'Add Databanks Wizard' on this database.\n" +
                           "You will need to import all unconverted legacy files starting at this file in which you need to fix this fatal error.";
                    }
                    else
                    {
                        strTitle = "APED Error";
                        strMsg = ex.Message + "\n\nNote - Please refer to the data conversion log file to locate the exact error(s) from the input file(s).";
                    }

                    DialogResult result = System.Windows.Forms.MessageBox.Show(strMsg, strTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            threadProgress.Abort();
                        }
                        catch (ThreadAbortException)
                        {
                            // This is the thread being aborted: the abort is reset so that the
                            // lines below still take the wizard on to its report.
                            Thread.ResetAbort();
                        }
                        // Restore back because in threadProc, it was set to false.
                        ApedGlobal.bAbort = false;
                        mybProgress = true;
                        OnProgressBarSent();
                    }
                }
            }

		}

        /// <summary>
        /// Asks for confirmation, then stops the run and undoes what it wrote; answering No leaves
        /// the run going and changes nothing.
        /// </summary>
        public void StopProgressThread()
        {
            // The error counts gathered so far are written to the log before asking, so they are
            // kept whether or not the user aborts.
            if (GlobalControl.bSystemDB ||GlobalControl.bAddData)
            {
                if (!string.IsNullOrEmpty(GlobalControl.geError))
                    UpdateLogFile(GlobalControl.geError);
                if (!string.IsNullOrEmpty(GlobalControl.eError))
                    UpdateLogFile(GlobalControl.eError);
            }
            string strMsg1 = "Data Conversion is in progress. Are you sure you want to abort the progress ?";
            DialogResult r = System.Windows.Forms.MessageBox.Show(strMsg1, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (r == DialogResult.Yes)
            {
                // Set first so that the error handlers reached by the abort skip their messages;
                // both StartProgressThread and ConvertDFMSAndMMTBSFiles check this flag.
                ApedGlobal.bAbort = true;
                // The parent form is closed before the thread is stopped.
                this.ParentForm.Close();
                try
                {
                    ((SqlServerDatabase)myDatabase).CloseConnection();
                    // Closing the connection first makes pending database work fail; any exception
                    // from either call is ignored.
                    threadProgress.Abort();
                }
                catch
                {
                    // If the thread is aborted, just ignore it.
                    // It is OK.
                }
                // Waits for the run to end before the processor log is closed and data is removed.
                threadProgress.Join();

                // Writes the cancellation line to the log, when a Processor was created.
                OnAbort();

                try
                {
                    // The connection was closed above, so an existing database is reconnected with
                    // the stored alias, data source, user and password before its new databanks
                    // are removed.
                    if (myDatabase != null)
                    {
                        // A database created by this wizard is deleted outright, so nothing from
                        // the run is left behind.
                        if (mybNewDatabase)
                            DeleteDatabase(myDatabase);
                        else
                        {
                            ((SqlServerDatabase)myDatabase).Connect(myDatabase.Alias, myDatabase.DataSource, myDatabase.UserName, myApedDatabase.Password, myApedDatabase.Name);
                             RemoveDatabanks();
                        }
                    }
                }
                catch
                {
                    // It is OK because the user cancel the programs.
                }
            }
        }

        /// <summary>
        /// Runs as posted by StartProgressBar. All databank choices are made in
        /// a first pass over the keys, because the DIPPR step counts toward the progress total by
        /// the number of chosen databanks, not by the number of files. Nothing happens when no
        /// import files were sent.
        /// </summary>
        private void ProcessDataConversion()
		{
			if (myPackedDataFiles != null && myPackedDataFiles.Count > 0)
			{
				ArrayList inp_datFiles = null;
				ArrayList lstFiles = null;
				ArrayList NistFiles = null;
				ArrayList MolStructFiles = null;
				ArrayList DIPPRFiles = null;
				ArrayList CitationInfoFiles = null;
				ArrayList DataTransferFiles = null;
				
				// Shown while the DIPPR choice and the counting below run.
				textBoxCurrentFile.Text = "Initializing database.";
				this.ParentForm.Refresh();

                // A first pass just for the DIPPR group, so that its dialog is answered before the
                // progress total is computed.
                for (int i = 0; i < myPackedDataFiles.Count; ++i)
                {
                    string key = myPackedDataFiles.GetKey(i).ToString();
                    if (key == "DIPPRFiles")
                    {
                        IDatabankCollection myDbanks = null;
                        ICollection allDBs_hh, allDBs_dz, allDBs_mhsp, allDBs_mmtb, allDBs_other;
                        // Only the first out collection is offered as a DIPPR target; when it is
                        // null or empty the dialog gets a null collection.
                        myDatabase.GetDbanksByContentDataTypes(out allDBs_hh, out allDBs_dz, out allDBs_mhsp, out allDBs_mmtb, out allDBs_other);

                        if (allDBs_hh != null && allDBs_hh.Count > 0)
                        {
                            myDbanks = new DatabankCollection();
                            foreach (IDatabank db in allDBs_hh)
                            {
                                myDbanks.Add(db);
                            }
                        }

                        // The dialog is modal; its result is not checked, only its
                        // SelectedDatabanks list is kept.
                        ApedDIPPRDatabankForm DipprDbs_frm = new ApedDIPPRDatabankForm(myDbanks);
                        DialogResult r = DipprDbs_frm.ShowDialog();

                        AddDipprDataToTheseDbanks = DipprDbs_frm.SelectedDatabanks;
                    }
                }
                // The total counts files for most groups and chosen databanks for DIPPR; for
                // example 3 inp files, 1 NIST file and 2 chosen DIPPR databanks give 6.
                int totalCount = 0;
				for (int i = 0; i < myPackedDataFiles.Count; ++i)
				{
					string key = myPackedDataFiles.GetKey(i).ToString();
					// Unknown keys are skipped; because the keys arrive sorted, a later case can
					// replace lists set by an earlier one, such as the out values of
					// ProcessLstFile.
					switch (key)
					{
						case "inp_datFiles":
							inp_datFiles = (ArrayList)myPackedDataFiles.GetByIndex(i);
                            totalCount += inp_datFiles.Count;
							break;
						case "lstFiles":
							ArrayList lstFile = (ArrayList)myPackedDataFiles.GetByIndex(i);
							string lstFile1 = lstFile[0].ToString();

                            // apvxx and factvxx lists are rewritten into a single list file, and
                            // their NIST, DIPPR and citation entries are split out. Per-file
                            // timing is not reported for these lists. apvxx1.lst is left to the
                            // next branch, which takes each include as a bare path.
                            if ((lstFile1.Contains("apvxx") && !lstFile1.Contains("apvxx1.lst")) || lstFile1.Contains("factvxx"))
                            {
                                mybAPlst = true;
                                this.myReportTime = false;
                                // The out count is set to zero inside ProcessLstFile, so the total
                                // restarts at this key; lstFile1 comes back as the rewritten list
                                // when any include lines were kept.
                                ProcessLstFile(ref lstFile1, out inp_datFiles, out NistFiles, out MolStructFiles, out DIPPRFiles, out CitationInfoFiles, out totalCount);
                                if (lstFile1 != null)
                                {
                                    lstFile.Clear();
                                    lstFile.Add(lstFile1);
                                    lstFiles = lstFile;
                                    totalCount += lstFiles.Count;
                                }
                                else if (NistFiles != null && NistFiles.Count > 0)
                                    totalCount += NistFiles.Count;

                            }
                            else if (lstFile1.Contains("apvxx1.lst"))
                            {
                                mybAPlst = true;
                                // Each include of apvxx1.lst becomes its own file to convert,
                                // replacing any list set by the inp_datFiles key.
                                ProcessLstFile1(lstFile1, out inp_datFiles);
                                totalCount += inp_datFiles.Count;
                            }
                            else if (lstFile1.Contains("apldb.lst"))
                            {
                                mybAPlst = true;
                                // Only apedtop includes are expanded; the list is rewritten with
                                // full paths and counted as a single file.
                                ProcessAPLDBLstFile(ref lstFile1, out inp_datFiles);
                                if (lstFile1 != null)
                                {
                                    lstFile.Clear();
                                    lstFile.Add(lstFile1);
                                    lstFiles = lstFile;
                                    totalCount += lstFiles.Count;
                                }
                            }

                            else
                            {
                                // Any other list file is converted as given, one step per entry.
                                lstFiles = lstFile;
                                totalCount += lstFiles.Count;
                            }
							break;
						case "MolStructFiles":
							MolStructFiles = (ArrayList)myPackedDataFiles.GetByIndex(i);
							totalCount += MolStructFiles.Count;
							break;

						case "DIPPRFiles":
							DIPPRFiles = (ArrayList)myPackedDataFiles.GetByIndex(i);
                            // DIPPR progress is one step per chosen databank, matching the
                            // PerformStep calls of ConvertDIPPRData.
                            totalCount += AddDipprDataToTheseDbanks.Count;
							break;

                        case "NistFiles":
                            NistFiles = (ArrayList)myPackedDataFiles.GetByIndex(i);
                            totalCount += NistFiles.Count;
                            break;
                          

						case "DataTransferScriptFiles":
							DataTransferFiles = (ArrayList)myPackedDataFiles.GetByIndex(i);
							totalCount += DataTransferFiles.Count;
							break;
					}
				}
				
				// initialize the progress bar
				this.progressBar1.Visible = true;
				// The bar runs from 1 to the total, starting at 1; a total of 5 gives Minimum 1,
				// Maximum 5 and Value 1.
				progressBar1.Minimum = 1;
				if (totalCount == 0)
					progressBar1.Maximum = 1;
				else
					progressBar1.Maximum = totalCount;	

				progressBar1.Value = 1;
				progressBar1.Step = 1;

				// With nothing counted the maximum is raised to 2 and stepped once, so the bar
				// shows as full.
				if (progressBar1.Maximum == 1)
				{
					progressBar1.Maximum = progressBar1.Maximum + 1;
					progressBar1.PerformStep();
				}

				// Groups are converted in a fixed order: input files, list, NIST, molecular
				// structure, DIPPR, citation and then data transfer scripts; all but DIPPR and
				// citation go through ConvertInp_DatFiles.
				if (inp_datFiles != null)
				{
					ConvertInp_DatFiles(inp_datFiles);
				}

				if (lstFiles != null)
				{
					ConvertInp_DatFiles(lstFiles);
				}

				if (NistFiles != null)
				{
					ConvertInp_DatFiles(NistFiles);
				}

				if (MolStructFiles != null)
				{
					ConvertInp_DatFiles(MolStructFiles);
				}

				if (DIPPRFiles != null)
				{
                    // For list-driven runs the DIPPR target databanks come from GlobalControl
                    // rather than from the dialog answer.
                    if (mybAPlst)
                    {
                        textBoxCurrentFile.Text = "DIPPR Access database";
                        this.ParentForm.Refresh();
                        ConvertDIPPRFilesForSystemDatabases(DIPPRFiles);
                    }
                    else
                    {
                        textBoxCurrentFile.Text = "DIPPR Access database";
                        this.ParentForm.Refresh();
                        // Without a chosen databank the DIPPR files are skipped with a notice, and
                        // the run goes on.
                        if (AddDipprDataToTheseDbanks != null && AddDipprDataToTheseDbanks.Count > 0)
                        {
                            ConvertDIPPRFiles(AddDipprDataToTheseDbanks, DIPPRFiles);
                        }
                        else
                        {
                            string strMsg = "There is no databank available for converting DIPPR Access database.";
                            System.Windows.Forms.MessageBox.Show(strMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                        }
                    }
				}

				// Citation files come only from an expanded list, so this step runs only when
				// mybAPlst is set.
				if (CitationInfoFiles != null && mybAPlst)
				{
					AddCitationInfoToTheseDbanks = GlobalControl.CitationInfo_Databanks;
					textBoxCurrentFile.Text = "Citation Access database";
					this.ParentForm.Refresh();
					if (AddCitationInfoToTheseDbanks != null && AddCitationInfoToTheseDbanks.Count > 0)
					{
						if (ConvertCitationInfoFiles(AddCitationInfoToTheseDbanks, myUserPassword, CitationInfoFiles) && !mybProgress)
						{
							mybProgress = true;
						}
					}
					else
					{
                        string strMsg = "There is no databank available for converting Citation Access database.";
                        System.Windows.Forms.MessageBox.Show(strMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					}
				}

				// Data transfer scripts go through the same processor path as the input files.
				if (DataTransferFiles != null)
				{
					ConvertInp_DatFiles(DataTransferFiles);
				}

                // delete the single files provided through lstFiles.
                // We don't need them any more.
                if (mybAPlst && lstFiles != null && lstFiles.Count > 0)
                {
                    string strFileName = lstFiles[0].ToString();
                    if (File.Exists(strFileName))
                    {
                        string bOK = ApedApplication.CanTheFileBeDeleted(strFileName);
                    }
                }

				// When no step succeeded, nothing is logged here and ProgressBarSent is not raised
				// from this method.
				if (mybProgress)
				{
                    if (GlobalControl.bSystemDB || GlobalControl.bAddData)
                    {
                        if (!string.IsNullOrEmpty(GlobalControl.geError))
                            UpdateLogFile(GlobalControl.geError);
                        if (!string.IsNullOrEmpty(GlobalControl.eError))
                            UpdateLogFile(GlobalControl.eError);
                    }

                    textBoxCurrentFile.Text = "The data conversion is completed.";
                    // Incrementing by the maximum is clamped at the maximum, so the bar ends full
                    // whatever it showed before.
                    progressBar1.Increment(progressBar1.Maximum);
					this.ParentForm.Refresh();

                    OnProgressBarSent();
				}
			}
		}


        /// <summary>
        /// Expands the variables of an apvxx or factvxx list, keeps .inp, .dat and the first .mdb
        /// include as lines of a new list, and splits .xml files into NistFiles, the second .mdb
        /// into DIPPRFiles and the third into CitationInfoFiles; further .mdb files and other
        /// endings are dropped, and inp_datFiles and MolStructFiles always come back null.
        /// </summary>
        private void ProcessLstFile(ref string lstFile, out ArrayList inp_datFiles,  out ArrayList NistFiles, out ArrayList MolStructFiles, out ArrayList DIPPRFiles, out ArrayList CitationInfoFiles, out int totalFileCount)
        {
            inp_datFiles = null;
            NistFiles = null;
            MolStructFiles = null;
            DIPPRFiles = null;
            CitationInfoFiles = null;
            totalFileCount = 0;
            
            int accessCount = 0;
            
            string aptop = "";
            string mmtop = "";
            string apedtop = "";

            StreamReader srdr = File.OpenText(lstFile);
            string textLine = null;
            string currentLine = "";
            string actualDataFile = "";
            ArrayList lines = new ArrayList();
            while ((textLine = srdr.ReadLine()) != null)
            {
                // The value is read after a fixed prefix: ten characters for the aptop and mmtop
                // lines and twelve for apedtop, which is the length of "set apedtop=".
                if (textLine.StartsWith("set"))
                {
                    if (textLine.Contains("aptop"))
                        aptop = textLine.Substring(10);
                    else if (textLine.Contains("mmtop"))
                        mmtop = textLine.Substring(10);
                    else if (textLine.Contains("apedtop"))
                        apedtop = textLine.Substring(12);
                }
                // The length check keeps the seven-character prefix test below from throwing on
                // short lines; "include" is matched case-insensitively.
                if (textLine.Length >= 10)
                {
                    if (String.Compare(textLine.Substring(0, 7), "include", true) == 0)
                    {
                        // The offsets skip the text include followed by a quote and the
                        // placeholder, and the last character is cut; with aptop set to C:\d, the
                        // line include "%aptop%\a.inp" yields C:\d\a.inp.
                        string temp = "";
                        if (textLine.Contains("%aptop%"))
                        {
                            temp = textLine.Substring(16);
                            actualDataFile = aptop + temp.Substring(0, temp.Length - 1);
                        }
                        else if (textLine.Contains("%mmtop%"))
                        {
                            temp = textLine.Substring(16);
                            actualDataFile = mmtop + temp.Substring(0, temp.Length - 1);
                        }
                        else if (textLine.Contains("%apedtop%"))
                        {
                            temp = textLine.Substring(18);
                            actualDataFile = apedtop + temp.Substring(0, temp.Length - 1);
                        }
                        // When no placeholder matched, actualDataFile still holds the previous
                        // include's path.
                        currentLine = "include " + "\"" + actualDataFile + "\"";
                        if (actualDataFile.EndsWith(".inp"))
                        {
                            lines.Add(currentLine);
                        }
                        else if (actualDataFile.EndsWith(".dat"))
                        {
                            lines.Add(currentLine);
                        }
                        else if (actualDataFile.EndsWith(".xml"))
                        {
                            // NIST XML files are converted separately rather than through the
                            // rewritten list.
                            if (NistFiles == null)
                                NistFiles = new ArrayList();

                            NistFiles.Add(actualDataFile);
                        }
                        else if (actualDataFile.EndsWith(".mdb"))
                        {
                            // Access files are told apart only by their order in the list: first
                            // kept in the list, second DIPPR, third citation.
                            ++accessCount;
                            if (accessCount == 1)
                            {
                                lines.Add(currentLine);
                            }
                            else if (accessCount == 2)
                            {
                                if (DIPPRFiles == null)
                                    DIPPRFiles = new ArrayList();

                                DIPPRFiles.Add(actualDataFile);
                            }
                            else if (accessCount == 3)
                            {
                                if (CitationInfoFiles == null)
                                    CitationInfoFiles = new ArrayList();

                                CitationInfoFiles.Add(actualDataFile);
                            }
                        }
                    }
                }
            }

            srdr.Close();

            // When no lines were kept, lstFile is left as passed in, so the caller converts the
            // original list.
            if (mybAPlst && lines.Count > 0)
            {
                string dir = Path.GetDirectoryName(lstFile);
                string ext = Path.GetExtension(lstFile);

                // The new list gets an x before its extension, so apvxx.lst becomes apvxxx.lst
                // beside it; ConvertDFMSAndMMTBSFiles maps such names back for display.
                string filename = Path.GetFileNameWithoutExtension(lstFile) + "x" + ext;
                string newFile = Path.Combine(dir, filename);
                if (File.Exists(newFile))
                {
                    string bOK = ApedApplication.CanTheFileBeDeleted(newFile);
                }

                FileInfo f = new FileInfo(newFile);
                // AppendText adds to any file already there; an existing copy is first passed to
                // ApedApplication.CanTheFileBeDeleted.
                StreamWriter w = f.AppendText();

                for (int i = 0; i < lines.Count; ++i)
                {
                    textLine = lines[i].ToString();
                    w.WriteLine(textLine);
                }

                // The ref parameter now points at the written list, which ProcessDataConversion
                // later hands to CanTheFileBeDeleted.
                lstFile = newFile;
                if (w != null)
                {
                    w.Flush();
                    w.Close();
                    w = null;
                }

            }
        }

        /// <summary>
        /// Same variable expansion as ProcessLstFile, but every include becomes a separate path in
        /// inp_datFiles, whatever its ending; no file is written.
        /// </summary>
        private void ProcessLstFile1(string lstFile, out ArrayList inp_datFiles)
        {
            inp_datFiles = null;

            string aptop = "";
            string mmtop = "";
            string apedtop = "";

            StreamReader srdr = File.OpenText(lstFile);
            string textLine = null;
            string actualDataFile = "";
            while ((textLine = srdr.ReadLine()) != null)
            {
                if (textLine.StartsWith("set"))
                {
                    if (textLine.Contains("aptop"))
                        aptop = textLine.Substring(10);
                    else if (textLine.Contains("mmtop"))
                        mmtop = textLine.Substring(10);
                    else if (textLine.Contains("apedtop"))
                        apedtop = textLine.Substring(12);
                }
                if (textLine.Length >= 10)
                {
                    if (String.Compare(textLine.Substring(0, 7), "include", true) == 0)
                    {
                        string temp = "";

                        if (textLine.Contains("%aptop%"))
                        {
                            temp = textLine.Substring(16);
                            actualDataFile = aptop + temp.Substring(0, temp.Length - 1);
                        }
                        else if (textLine.Contains("%mmtop%"))
                        {
                            temp = textLine.Substring(16);
                            actualDataFile = mmtop + temp.Substring(0, temp.Length - 1);
                        }
                        else if (textLine.Contains("%apedtop%"))
                        {
                            temp = textLine.Substring(18);
                            actualDataFile = apedtop + temp.Substring(0, temp.Length - 1);
                        }

                        if (inp_datFiles == null)
                            inp_datFiles = new ArrayList();

                        // The list is created on the first include, so a list without includes
                        // gives a null out value.
                        inp_datFiles.Add(actualDataFile);
                    }
                }
            }

            srdr.Close();
        }

        /// <summary>
        /// Rewrites an apldb list into a new list of full include paths, expanding only the apedtop
        /// variable; inp_datFiles always comes back null.
        /// </summary>
        private void ProcessAPLDBLstFile(ref string lstFile, out ArrayList inp_datFiles)
        {
            inp_datFiles = null;

            string apedtop = "";

            StreamReader srdr = File.OpenText(lstFile);
            string textLine = null;
            string currentLine = "";
            string actualDataFile = "";
            ArrayList lines = new ArrayList();
            while ((textLine = srdr.ReadLine()) != null)
            {
                if (textLine.StartsWith("set"))
                {
                    if (textLine.Contains("apedtop"))
                        apedtop = textLine.Substring(12);
                   
                }
                if (textLine.Length >= 10)
                {
                    string temp = "";
                    if (String.Compare(textLine.Substring(0, 7), "include", true) == 0)
                    {
                        
                        // Includes without %apedtop% are still written, with the previous path or
                        // an empty one.
                        if (textLine.Contains("%apedtop%"))
                        {
                            temp = textLine.Substring(18);
                            actualDataFile = apedtop + temp.Substring(0, temp.Length - 1);
                        }

                        // Each include is written back quoted with its full path, the same form
                        // ProcessLstFile produces.
                        currentLine = "include " + "\"" + actualDataFile + "\"";
                        lines.Add(currentLine);
                    }
                }
            }

            srdr.Close();

            if (mybAPlst && lines.Count > 0)
            {
                string dir = Path.GetDirectoryName(lstFile);
                string ext = Path.GetExtension(lstFile);

                string filename = Path.GetFileNameWithoutExtension(lstFile) + "x" + ext;
                string newFile = Path.Combine(dir, filename);
                if (File.Exists(newFile))
                {
                    string bOK = ApedApplication.CanTheFileBeDeleted(newFile);
                }

                FileInfo f = new FileInfo(newFile);
                StreamWriter w = f.AppendText();

                for (int i = 0; i < lines.Count; ++i)
                {
                    textLine = lines[i].ToString();
                    w.WriteLine(textLine);
                }

                lstFile = newFile;
                if (w != null)
                {
                    w.Flush();
                    w.Close();
                    w = null;
                }

            }
        }

		/// <summary>
		/// Any failure is reported in a message box naming the alias and is not rethrown.
		/// </summary>
		public void DeleteDatabase(IDatabase database)
		{
			// Remove databases
			try
			{
				((SqlServerDatabase) database).Delete();
			}
			catch (System.Exception exc)
			{
				string strMsg = "Error occurred while trying to delete Database " + database.Alias + " permanently from this server.\n" + exc.Message;
				System.Windows.Forms.MessageBox.Show( strMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
			}
		}

		/// <summary>
		/// Deletes every databank of the database when no earlier snapshot exists, otherwise only
		/// those whose names are not in the snapshot; each failure is shown and the loop goes on.
		/// </summary>
		private void RemoveDatabanks()
		{
			// Remove databank
			IDatabankCollection newlyCreatedDatabanks;
			this.myDatabase.EnumerateDatabanks(out newlyCreatedDatabanks);
			if (newlyCreatedDatabanks != null && newlyCreatedDatabanks.Count > 0)
			{
				// A snapshot that is null or empty means every databank now present came from this
				// run.
				if (myExistingDatabanks == null || myExistingDatabanks.Count == 0)
				{
					foreach (IDatabank d in newlyCreatedDatabanks)
					{
						try
						{
							((Database)d.Database).DeleteDatabank(d);
						}
						catch (GatewayException ex)
						{
							if (ex.Message == "")
							{
								string ge_msg = ApedGlobal.GatewayError();
								if (ge_msg != "")
									System.Windows.Forms.MessageBox.Show(ge_msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
								System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						catch (System.Exception ex)
						{
							if (!ex.Message.Contains("Cannot access a disposed object"))
								System.Windows.Forms.MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
				}
				else  
				{
					// Equal counts are taken to mean nothing was added, and no databank is
					// deleted.
					if (newlyCreatedDatabanks.Count != myExistingDatabanks.Count)
					{
						foreach (IDatabank d in newlyCreatedDatabanks)
						{
							if (!ContainThisDatabank(myExistingDatabanks, d))
							{
								try
								{
									((Database)d.Database).DeleteDatabank(d);
								}
								catch (GatewayException ex)
								{
									if (ex.Message == "")
									{
										string ge_msg = ApedGlobal.GatewayError();
										if (ge_msg != "")
											System.Windows.Forms.MessageBox.Show(ge_msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									}
									else
										System.Windows.Forms.MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
								catch (System.Exception ex)
								{
									if (!ex.Message.Contains("Cannot access a disposed object"))
										System.Windows.Forms.MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								}
							}
						}
					}
				}
				newlyCreatedDatabanks = null;
				this.myDatabase.EnumerateDatabanks(out newlyCreatedDatabanks);
			}
		}

		/// <summary>
		/// Names are compared with ==, so the match is exact and case-sensitive.
		/// </summary>
		private bool ContainThisDatabank(IDatabankCollection databanks, IDatabank thisDatabank)
		{
			foreach (IDatabank d in databanks)
			{
				if (d.Name == thisDatabank.Name)
					return true;  
			}

			return false;
		}

        /// <summary>
        /// The global counters are appended to the message; with iAlready 3 and the others 0,
        /// "Done" becomes "Done. Properties already exist: 3.".
        /// </summary>
        private void UpdateLogFile(string errMeg)
        {
            if (GlobalControl.iAlready > 0)
                errMeg = errMeg + ". Properties already exist: " + GlobalControl.iAlready.ToString() + ".";
            if (GlobalControl.iObject > 0)
                errMeg = errMeg + " Object reference not set to an instance of an object: " + GlobalControl.iObject.ToString() + ".";
            if (GlobalControl.iAll > 0)
                errMeg = errMeg + " Other warning or error: " + GlobalControl.iAll.ToString() + ".";
            
            // write file
            try
            {
                // Any failure, including an empty log file name that was never sent, is swallowed.
                FileInfo info = new FileInfo(myLogFileName);
                StreamWriter w = info.AppendText();
                if (w != null)
                {
                    w.WriteLine(errMeg);
                    w.Flush();
                    w.Close();
                }
            }
            catch 
            {
                // Log file issue should NOT interfere users from using APED
            }
        }

        /// <summary>
        /// Nothing is logged when no Processor was created, since no file had started.
        /// </summary>
        private void OnAbort()
        {
            if (processor != null)
            {
                processor.CloseErrorLog();
                UpdateLogFile("Data Conversion has been cancelled by the user.");
            }
        }

        /// <summary>
        /// Seconds since midnight; 13:05:20 gives 13*3600 + 5*60 + 20 = 47120.
        /// </summary>
        public int GetCurrentTime()
        {
            // Holds current date and time.
            DateTime CurrentDT = DateTime.Now;

            int totalSeconds = CurrentDT.Hour * 3600 + CurrentDT.Minute * 60 + CurrentDT.Second;

            return totalSeconds;
        }

        /// <summary>
        /// Writes the difference of myEnd and myStart, so it must follow the timed ProcessFile
        /// call.
        /// </summary>
        public void ReportProcessFileTime(string fileName)
        {
            // write file
            try
            {
                FileInfo info = new FileInfo(myLogFileName1);
                StreamWriter w = info.AppendText();
                string strTemp = "The seconds to process file: " + fileName + " are " + (myEnd - myStart).ToString() + ".";
                if (w != null)
                {
                    w.WriteLine(strTemp);
                    w.Flush();
                    w.Close();
                }
            }
            catch 
            {
                // Log file issue should NOT interfere users from using APED
            }
        }

		/// <summary>
		/// Builds the list handed to the processor: the rcunits and pplcdefs files first when the
		/// database has no properties yet, then the given files without any copy of those two
		/// names.
		/// </summary>
		private void ConvertInp_DatFiles(ArrayList dataFiles)
		{
			if (dataFiles.Count > 0)
			{
				ArrayList sortedByNameList = new ArrayList();
                // The two extra files each add one step, so the maximum grows by 2 on every call
                // where bProperty is false.
                if (!myApedDatabase.bProperty)
                {
                    sortedByNameList.Add(GlobalControl.rcunitsFile);
                    sortedByNameList.Add(GlobalControl.pplcdefsFile);
                    progressBar1.Maximum += 2;
                }
                myrcunitsFile = Path.GetFileName(GlobalControl.rcunitsFile);
                mypplcdefsFile = Path.GetFileName(GlobalControl.pplcdefsFile);

                // Matching is on file name only, so an rcunits or pplcdefs file from any folder is
                // dropped from the input.
                for (int i = 1; i <= dataFiles.Count; ++i)
                {
                    string thisFileName = Path.GetFileName(dataFiles[i - 1].ToString());
                    if (thisFileName != myrcunitsFile && thisFileName != mypplcdefsFile)
                    {
                        string thisFilePath = dataFiles[i - 1].ToString();
                        sortedByNameList.Add(thisFilePath);
                    }
                }

				// A failed conversion leaves mybProgress as it was; a GatewayException from the
				// call passes through to StartProgressThread.
				if (ConvertDFMSAndMMTBSFiles(ref myDatabase, myUserPassword, sortedByNameList, out myDatabankCollection) && !mybProgress)
				{
					mybProgress = true;
				}

                
			}
		}

		private void ConvertDatFiles(ArrayList dataFiles)
		{
		}

		private void ConvertLstFiles(ArrayList dataFiles)
		{
			if (dataFiles.Count > 0 && ConvertLSTFiles(ref myDatabase, myUserPassword, dataFiles, out myDatabankCollection) && !mybProgress)
			{
				mybProgress = true;
			}	
		}

		private void ConvertMolStructFiles(ArrayList dataFiles)
		{
			if (dataFiles.Count > 0 && ConvertMoleStructData(ref myDatabase, myUserPassword, dataFiles) && !mybProgress)
			{
				mybProgress = true;
			}	
		}

		/// <summary>
		/// Returns without work for an empty file list.
		/// </summary>
		private void ConvertDIPPRFiles(ArrayList databankLst, ArrayList dataFiles)
		{
			if (dataFiles.Count > 0 && ConvertDIPPRData(databankLst, myUserPassword, dataFiles) && !mybProgress)
			{
				mybProgress = true;
			}	
		}
         
        /// <summary>
        /// The target databanks come from GlobalControl inside the called method, not from a
        /// parameter.
        /// </summary>
        private void ConvertDIPPRFilesForSystemDatabases(ArrayList dataFiles)
        {
            if (dataFiles.Count > 0 && ConvertDIPPRDataForSystemDatabases(myUserPassword, dataFiles) && !mybProgress)
            {
                mybProgress = true;
            }	
        }

		/// <summary>
		/// Transfers extra citations from every file ending in citations.mdb into each listed
		/// databank found in the database, with one creation record and one progress step per
		/// databank; returns false only when the database reports no databanks.
		/// </summary>
		public bool ConvertCitationInfoFiles(ArrayList databankLst, string userPassword, ICollection citationFiles)
		{
			IApedCreation thisCreation = null;
			IDatabankCollection pureCompoundDatabanks = new DatabankCollection();
			ICollection allDatabanks__anyType, allDatabanks__pureHH, allDatabanks__pureDZ, allDatabanks__pureMHSP, allDatabanks__pureMMTB;
			// Only the first out collection is used as the set of possible target databanks.
			myDatabase.GetDbanksByContentDataTypes(out allDatabanks__anyType, out allDatabanks__pureHH, out allDatabanks__pureDZ, out allDatabanks__pureMHSP, out allDatabanks__pureMMTB);
			if (allDatabanks__anyType == null)
			{
				string strMsg = "There are no pure databanks available for converting Citation Access database.";
				System.Windows.Forms.MessageBox.Show(strMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

				return false;
			}
			else
			{
				if (allDatabanks__anyType != null && allDatabanks__anyType.Count > 0)
				{
					foreach (IDatabank db in allDatabanks__anyType)
					{
						pureCompoundDatabanks.Add(db);
					}

					// Names are trimmed and matched with CompareTo, which is case-sensitive; a
					// name with no match is skipped silently.
					foreach (string name in databankLst)
					{
						string databankName = name.Trim();

						bool bFound = false;
						foreach (IDatabank db in pureCompoundDatabanks)
						{
							if (databankName.CompareTo(db.Name) == 0)
							{
								bFound = true;
								break;
							}
						}
						if (bFound)
						{
							IDatabank validDatabank = pureCompoundDatabanks[databankName];
							if (validDatabank != null)
							{
								textBoxCurrentFile.Text = "Citation data to " + name;
								this.ParentForm.Refresh();

								IDatabase dbase = validDatabank.Database;
								string strFileName = "";
								string strDatabankName = validDatabank.Name;

								BelneLia.APED.DipprData.Connections dipprConnections;
								// The files are copied into an array so they can be read by index
								// from any ICollection.
								Array fileArray = Array.CreateInstance(typeof(string), citationFiles.Count);
								citationFiles.CopyTo(fileArray, 0);
								dipprConnections = new BelneLia.APED.DipprData.Connections();
								for (int i = 0; i < fileArray.Length; ++i)
								{
									strFileName = (string)fileArray.GetValue(i);
									// Files with other endings are passed over but still end up in
									// strFileName if they come last.
									if (strFileName.EndsWith("citations.mdb"))
									{
										dipprConnections.SetDbConnections(strFileName, dbase, strDatabankName);
										dipprConnections.TransferExtraCitations();
									}
								}

								// The record is named after the last file in the list, not after
								// the citation file that was transferred.
								thisCreation = new ApedCreation();
								thisCreation.Name = Path.GetFileName(strFileName);
								thisCreation.Type = ApedCreationType.Citation;
								thisCreation.Database = myDatabase.Alias;
								thisCreation.Databank = validDatabank.Name;
								if (!myCreations.Contains(thisCreation))
								    myCreations.Add(thisCreation);

								// One step per databank, not per file.
								progressBar1.PerformStep();
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Converts one file with a fresh Processor; returns false when the database writer cannot
		/// be created or when any exception occurs, after showing its message; databank always
		/// comes back null.
		/// </summary>
		public bool ConvertDFMSAndMMTBSFile(ref IDatabase database, string userPassword, string dataFile, out IDatabank databank)
		{
			databank = null;
			string errorString = null;

			try
			{
				processor = new APropDataConvertor.Processor(myLogFileName);
				processor.SetErrorLog( ReaderLog.LogType.All, false, "");
				// A false result leaves nothing to process, so the log is closed and false
				// returned.
				if ( !processor.CreateDBwriter(database, false)) // if datasource in manifest is not found
				{
					processor.CloseErrorLog();					
					return false;
				}
				processor.ProcessFile(dataFile, ref errorString);
				processor.CloseErrorLog();

				return true;
			}
			catch (System.Exception exc)
			{
                processor.CloseErrorLog();

				System.Windows.Forms.MessageBox.Show( exc.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );

				return false;
			}
		}

		/// <summary>
		/// Converts each file in order with one Processor, records a creation per file and steps
		/// the bar per file; a fatal error in any file, or any other error once all files are done,
		/// is raised as a GatewayException for StartProgressThread to report.
		/// </summary>
		public bool ConvertDFMSAndMMTBSFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;
			IApedCreation thisCreation = null;
			string errorString = null;
            int errorCount = 0;

			try
			{
				processor = new APropDataConvertor.Processor(myLogFileName);
				if (processor == null) return false;

				processor.SetErrorLog(ReaderLog.LogType.All, false, "");
				if (!processor.CreateDBwriter(database, false)) // if datasource in manifest is not found
				{
					processor.CloseErrorLog();
					return false;
				}

                // merge data to existing databank.
                processor.SetDatabankToMergeData(myMergeDataToThisDbank);

				// The files are copied into an array so they can be read by index from any
				// ICollection.
				Array dataFileArray = Array.CreateInstance(typeof(string), dataFiles.Count);
				dataFiles.CopyTo(dataFileArray, 0);
				for (int i = 0; i < dataFileArray.Length; ++i)
				{
					string fileName = (string)dataFileArray.GetValue(i);
					string shotFileNameOnly = Path.GetFileName(fileName);
                    string shortFileNameOnly_WithOutExtension = Path.GetFileNameWithoutExtension(fileName);
                    // Names containing vxxx come from a rewritten list; the x added there is cut
                    // off, so apvxxx.lst shows and is recorded as apvxx.lst, while the rewritten
                    // file is the one processed.
                    if (mybAPlst && shotFileNameOnly.Contains("vxxx"))
                    {
                        shortFileNameOnly_WithOutExtension = shortFileNameOnly_WithOutExtension.Substring(0, shortFileNameOnly_WithOutExtension.Length - 1) + Path.GetExtension(fileName);
                        fileName = Path.Combine(Path.GetDirectoryName(fileName), shortFileNameOnly_WithOutExtension);
                    }
                    textBoxCurrentFile.Text = fileName;
                    this.ParentForm.Refresh();
                    // The rcunits and pplcdefs files are processed without timing, error checks or
                    // a creation record.
                    if (shotFileNameOnly != myrcunitsFile && shotFileNameOnly != mypplcdefsFile)
                    {
                        thisCreation = new ApedCreation();
                        if (mybAPlst && shotFileNameOnly.Contains("vxxx"))
                            thisCreation.Name = shortFileNameOnly_WithOutExtension;
                        else
                            thisCreation.Name = Path.GetFileName(shotFileNameOnly);
                        // The .aprdts ending picks the record type; every other file is recorded
                        // as a plain file.
                        if (shotFileNameOnly.EndsWith(".aprdts"))
                            thisCreation.Type = ApedCreationType.APRDTS;
                        else
                            thisCreation.Type = ApedCreationType.File;
                        thisCreation.Database = myDatabase.Alias;

                        // Timing covers only the ProcessFile call and is written to the timing log
                        // under the file's name.
                        if (myReportTime)
                        {
                            myStart = GetCurrentTime();
                            processor.ProcessFile((string)dataFileArray.GetValue(i), ref errorString);
                            myEnd = GetCurrentTime();
                            ReportProcessFileTime(Path.GetFileName((string)dataFileArray.GetValue(i)));
                        }
                        else
                            processor.ProcessFile((string)dataFileArray.GetValue(i), ref errorString);

                        // A non-empty errorString means the file had errors; only a fatal one
                        // stops the loop, the rest are counted.
                        if (!string.IsNullOrEmpty(errorString))
                        {
                            if (errorString.Contains("Fatal error"))
                            {
                                if (thisCreation != null)
                                    thisCreation.Status = false;

                                // The record is marked failed and the throw skips the remaining
                                // files; this record is not added to myCreations.
                                throw (new GatewayException(String.Format((errorString + "\n" + "Data Conversion will terminate now."), "")));
                            }
                            else
                                errorCount += 1;
                        }
                        // Files with non-fatal errors are still recorded, and keep their status.
                        if (!myCreations.Contains(thisCreation))
                            myCreations.Add(thisCreation);
                    }
                    else
                        processor.ProcessFile((string)dataFileArray.GetValue(i), ref errorString);
					// Every file steps the bar, including the rcunits and pplcdefs files.
					progressBar1.PerformStep();
				}
				processor.CloseErrorLog();

                // Any counted error makes the method throw after the whole list is done, so it
                // never returns true when a file reported errors.
                if (errorCount > 0)
                    throw (new GatewayException(String.Format("Error(s) are catched in input file(s).", "")));

				return true;
			}
            catch (GatewayException)
            {
                // The last record is marked failed before the exception goes on to the caller.
                if (thisCreation != null)
                    thisCreation.Status = false;
                
                throw;
            }
            catch (System.Exception exc)
			{
                if (thisCreation != null)
                    thisCreation.Status = false;

                // During a user abort the exception is swallowed without a message and false is
                // returned.
                if (!ApedGlobal.bAbort)
                    System.Windows.Forms.MessageBox.Show( exc.Message, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                
                return false;
			}
            finally
            {
                // Runs on every exit path, so the error log is closed even after a throw.
                if (processor != null)
                    processor.CloseErrorLog();
            }
		}

		public bool ConvertLSTFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;
			return false;
		}

		public bool ConvertMoleStructData(ref IDatabase database, string userPassword, ICollection moleStructData)
		{
			return false;
		}

		/// <summary>
		/// For each listed databank found in the database, transfers extra citations from
		/// citations.mdb files and notes, references and errors for the components of the other
		/// files, then records one creation and steps the bar once; returns false only when the
		/// database reports no databanks.
		/// </summary>
		public bool ConvertDIPPRData(ArrayList databankLst, string userPassword, ICollection DIPPRData)
		{
			IApedCreation thisCreation = null;
			IDatabankCollection pureCompoundDatabanks = new DatabankCollection();
			ICollection allDatabanks__anyType, allDatabanks__pureHH, allDatabanks__pureDZ, allDatabanks__pureMHSP, allDatabanks__pureMMTB;
			myDatabase.GetDbanksByContentDataTypes(out allDatabanks__anyType, out allDatabanks__pureHH, out allDatabanks__pureDZ, out allDatabanks__pureMHSP, out allDatabanks__pureMMTB);
			if (allDatabanks__anyType == null)
			{
				string strMsg = "There are no pure databanks available for converting DIPPR Access database.";
				System.Windows.Forms.MessageBox.Show(strMsg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

				return false;
			}

            string strMsg1 = "Following specified databanks were not found in the specified database to contain any pure compound data : ";
            ArrayList existingList = new ArrayList();
            // Names are lowered so the not-found check ignores case.
            foreach (IDatabank db in allDatabanks__anyType)
            {
                existingList.Add(db.Name.ToLowerInvariant());
            }
            string notFoundNames = "";
            foreach (string name in databankLst)
            {
                if (!existingList.Contains(name.ToLowerInvariant()))
                    notFoundNames += name + ",";
            }
            // The missing names are listed in one warning, each followed by a comma, such as
            // "A,B,"; the transfer still goes on for the names that exist.
            if (notFoundNames != "")
                System.Windows.Forms.MessageBox.Show(strMsg1 + notFoundNames, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

			if (allDatabanks__anyType != null && allDatabanks__anyType.Count > 0)
			{
				foreach (IDatabank db in allDatabanks__anyType)
				{
					pureCompoundDatabanks.Add(db);
				}

				foreach (string name in databankLst)
				{
					string databankName = name.Trim();
					// The trimmed name is looked up through the collection indexer; a null result
					// skips the databank without a step.
					IDatabank validDatabank = pureCompoundDatabanks[databankName];

					if (validDatabank != null)
					{
						textBoxCurrentFile.Text = "DIPPR data to " + name;
						this.ParentForm.Refresh();

                        IDatabase dbase = validDatabank.Database;
                        string strFileName = "";
                        string strDatabankName = validDatabank.Name;
                        string strClientProgramName = "Aped";

                        Array fileArray = Array.CreateInstance(typeof(string), DIPPRData.Count);
                        DIPPRData.CopyTo(fileArray, 0);
                        BelneLia.APED.DipprData.Connections dipprConnections = new BelneLia.APED.DipprData.Connections();
                        for (int i = 0; i < fileArray.Length; ++i)
                        {
                            strFileName = (string)fileArray.GetValue(i);
                            // Citation files take the extra-citation path; every other file is
                            // read for its components.
                            if (strFileName.EndsWith("citations.mdb"))
                            {
                                dipprConnections.SetDbConnections(strFileName, dbase, strDatabankName);
                                dipprConnections.TransferExtraCitations();
                            }
                            else
                            {
                                dipprConnections.SetDbConnections(strFileName, dbase, strDatabankName);

                                ArrayList cidList = null;
                                // cidList is filled by GetComponents; each entry is a string
                                // array.
                                dipprConnections.GetComponents(strClientProgramName, strDatabankName, ref cidList);
                                for (int j = 0; j < cidList.Count; j++)
                                {
                                    string[] cidArray = (string[])cidList[j];
                                    // Components whose second element is empty get no sundry data.
                                    if (cidArray[1] != "")
                                    {
                                        dipprConnections.TransferSundryData("Notes", strDatabankName, cidArray);
                                        dipprConnections.TransferSundryData("References", strDatabankName, cidArray);
                                        dipprConnections.TransferSundryData("Errors", strDatabankName, cidArray);
                                    }
                                }
                            }
                        }

                        // The record is named after the last file in the list.
                        thisCreation = new ApedCreation();
                        thisCreation.Name = Path.GetFileName(strFileName);
                        thisCreation.Type = ApedCreationType.DIPPR;
                        thisCreation.Database = myDatabase.Alias;
                        thisCreation.Databank = validDatabank.Name;
                        if (!myCreations.Contains(thisCreation))
                            myCreations.Add(thisCreation);

						// One step per databank, which is what the DIPPR group added to the
						// progress total.
						progressBar1.PerformStep();
					}
				}
			}

			return true;
        }

        /// <summary>
        /// For list-driven runs: for each DIPPR file, transfers notes, references and errors into
        /// each databank named in GlobalControl.SingleDipprDataInfo_Databanks that exists in the
        /// database, recording one creation and one step per file and databank.
        /// </summary>
        public bool ConvertDIPPRDataForSystemDatabases(string userPassword, ICollection DIPPRData)
        {
            IApedCreation thisCreation = null;

            string strFileName = "";
            string strClientProgramName = "Aped";
            BelneLia.APED.DipprData.Connections dipprConnections = new BelneLia.APED.DipprData.Connections();
            ArrayList cidList = null;
            IDatabankCollection allDBs = null;
            
            myDatabase.EnumerateDatabanks(out allDBs);

            Array fileArray = Array.CreateInstance(typeof(string), DIPPRData.Count);
            DIPPRData.CopyTo(fileArray, 0);
            for (int i = 0; i < fileArray.Length; ++i)
            {
                strFileName = (string)fileArray.GetValue(i);
                // The field is reloaded from GlobalControl for each file, replacing the dialog's
                // choice.
                AddDipprDataToTheseDbanks = GlobalControl.SingleDipprDataInfo_Databanks;

                if (AddDipprDataToTheseDbanks != null && AddDipprDataToTheseDbanks.Count > 0)
                {
                    foreach (string name in AddDipprDataToTheseDbanks)
                    {
                        string databankName = name.Trim();

                        bool bFound = false;
                        // Names are trimmed and compared exactly; databanks that are not found are
                        // skipped.
                        foreach (IDatabank db in allDBs)
                        {
                            if (databankName.CompareTo(db.Name) == 0)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound)
                        {
                            IDatabank validDatabank = allDBs[databankName];

                            if (validDatabank != null)
                            {
                                textBoxCurrentFile.Text = "DIPPR data to " + name;
                                this.ParentForm.Refresh();

                                // The connection uses the whole database and the name as listed,
                                // untrimmed.
                                dipprConnections.SetDbConnections(strFileName, myDatabase, name);

                                dipprConnections.GetComponents(strClientProgramName, name, ref cidList);
                                for (int j = 0; j < cidList.Count; j++)
                                {
                                    string[] cidArray = (string[])cidList[j];
                                    if (cidArray[1] != "")
                                    {
                                        dipprConnections.TransferSundryData("Notes", name, cidArray);
                                        dipprConnections.TransferSundryData("References", name, cidArray);
                                        dipprConnections.TransferSundryData("Errors", name, cidArray);
                                    }
                                }

                                thisCreation = new ApedCreation();
                                thisCreation.Name = Path.GetFileName(strFileName);
                                thisCreation.Type = ApedCreationType.DIPPR;

                                thisCreation.Database = myDatabase.Alias;
                                thisCreation.Databank = name;
                                if (!myCreations.Contains(thisCreation))
                                    myCreations.Add(thisCreation);

                                // The step count here is files times found databanks, while the
                                // DIPPR total counted chosen databanks.
                                progressBar1.PerformStep();
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Must be called before StartProgressBar to affect the run, since each new Processor reads
        /// the value when ConvertDFMSAndMMTBSFiles starts.
        /// </summary>
        public void SetDatabankToMergeData(IDatabank mergeDataToThisDbank)
        {
            myMergeDataToThisDbank = mergeDataToThisDbank;
        }
    }
}
