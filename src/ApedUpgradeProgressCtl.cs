/*
 * Runs a database upgrade on a BackgroundWorker and shows its progress in a progress bar and
 * status text box. StartProgressBar packs a user name and password into a list for DoWork, which
 * upgrades the schema and then the content off the UI thread; ProgressChanged moves updates onto
 * the controls. On success, the completion handler records each databank as a creation, stores the
 * list on the aped database and raises ProgressBarSent. Load, VisibleChanged and Leave clear or
 * publish the same list when ApedGlobal.bCheck is set. StopProgressThread confirms, requests
 * cancellation and closes the parent form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for ApedUpgradeProgressCtl.
    /// </summary>
    public class ApedUpgradeProgressCtl : System.Windows.Forms.UserControl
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
        private System.ComponentModel.IContainer components = null;

        // APED database   
        private IDatabase myDatabase = null;

        // Aped databases
        private IApedDatabase myApedDatabase = null;

        // User password object
        private string myUserPassword;

        // Data conversion worker thread
        private BackgroundWorker backgroundWorker1;

        // Highest percentage reached
        private int highestPercentageReached;

        // Aped creation 
        private ArrayList myCreations = new ArrayList();

        /// <summary>
        /// Progress bar Control Constructor
        /// </summary>
        /// <param name="database">database</param>
        /// <param name="apedDatabase">apedDatabase</param>
        public ApedUpgradeProgressCtl(IDatabase database, IApedDatabase apedDatabase)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Initialize the backgroundworker component
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            // This must follow the creation of backgroundWorker1, since it subscribes the handlers
            // on that instance.
            InitializeBackgoundWorker();

            // The shared flag enables the Load and Leave handlers that clear and publish
            // myCreations.
            ApedGlobal.bCheck = true;

            // For DBEnv program
            if (database != null)
            {
                // DoWork and the completion handler call myDatabase, so StartProgressBar needs a
                // control built with a non-null database.
                myDatabase = database;
            }

            // For each aped database
            if (apedDatabase != null)
            {
                myApedDatabase = apedDatabase;
                // The name is upper-cased invariantly, so "sales" gives "Upgrading Database SALES
                // in progress ".
                groupBoxDataConversion.Text = "Upgrading Database " + myApedDatabase.Name.ToUpperInvariant() + " in progress ";
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ApedUpgradeProgressCtl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Initialize the backgroundworker component
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            // No database is set here, so myDatabase and myApedDatabase stay null.
            InitializeBackgoundWorker();
            ApedGlobal.bCheck = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true only on an explicit Dispose, which is when owned components may be
            // released.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Initialization
        // Secion that include code for background worker component

        private void InitializeBackgoundWorker()
        {
            // The progress bar supports cancellation
            backgroundWorker1.WorkerSupportsCancellation = true;

            // The progress bar reports any progress
            backgroundWorker1.WorkerReportsProgress = true;

            // Bind three events
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);

            // Handle the complete event
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

            // Handle the progress changed event
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        /// <summary>
        /// This runs on a thread-pool thread, so it touches no controls; the worker and e are
        /// passed on to the content upgrade.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            // The sender is BackgroundWorker and pass two parameters
            BackgroundWorker worker = sender as BackgroundWorker;
            // This is the two-item list built by StartProgressBar: index 0 is the user name and
            // index 1 is the password.
            ArrayList upTable = (ArrayList)e.Argument;

            //try-catch block to handle errors 
            try
            {
                // The schema step runs before the content step for the fixed version pair.
                myDatabase.UpgradeDatabaseSchema(2006.0, 2006.5);
                myDatabase.UpgradeDatabaseContent(upTable, worker, e);
            }
            catch
            {
                // Rethrowing lets BackgroundWorker deliver the exception as e.Error in
                // RunWorkerCompleted.
                throw;
            }
        }

        /// <summary>
        /// Of the three outcomes, only success goes on to collect creations and raise
        /// ProgressBarSent.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // After a failure it returns early, so no creations are stored and no event is
                // raised.
                MessageBox.Show(e.Error.Message);
                return;
            }
            else if (e.Cancelled == true)
            {
                // Cancelled is true only when DoWork set e.Cancel.
                textBoxCurrentFile.Text = "Canceled";
                return;
            }
            else
            {
                textBoxCurrentFile.Text = "Database has been successfully upgraded.";
                // The bar is forced to full (the default Maximum of 100) in case the last report
                // was lower.
                progressBar1.Value = 100;
            }

            //Update status in scenario
            this.ParentForm.Refresh();

            // Update databank in Aped creations if any
            IDatabankCollection myDatabanks = null;
            // The collection comes back through an out parameter and may be null, hence the check.
            myDatabase.EnumerateDatabanks(out myDatabanks);
            if (myDatabanks != null)
            {
                foreach (IDatabank databank in (IEnumerable)myDatabanks)
                {
                    IApedCreation creation = new ApedCreation();
                    creation.Name = databank.Name;
                    creation.Type = ApedCreationType.Databank;
                    creation.Database = myDatabase.Alias;
                    creation.Status = true;
                    // Check whether the same creation has existed in collection
                    if (!(myCreations.Contains(creation)))
                    {
                        myCreations.Add(creation);
                    }
                }
            }

            // This is raised last so that listeners see the updated Creations.
            OnProgressBarSent();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Not show negative percent
            if (e.ProgressPercentage != -1)
            {
                // -1 marks a message-only update; any other value must lie in 0 to 100, or the
                // assignment throws.
                progressBar1.Value = e.ProgressPercentage;
            }

            // UserState must be a string or null, or the cast throws.
            string message = (string)e.UserState;
            if (!string.IsNullOrEmpty(message))
            {
                textBoxCurrentFile.Text = message;
            }
        }

        #endregion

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
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(128, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(208, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Upgrade the database to newer version:";
            // 
            // groupBoxDataConversion
            // 
            this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.progressBar1);
            this.groupBoxDataConversion.Controls.Add(this.label1);
            this.groupBoxDataConversion.Location = new System.Drawing.Point(24, 48);
            this.groupBoxDataConversion.Name = "groupBoxDataConversion";
            this.groupBoxDataConversion.Size = new System.Drawing.Size(424, 240);
            this.groupBoxDataConversion.TabIndex = 1;
            this.groupBoxDataConversion.TabStop = false;
            this.groupBoxDataConversion.Text = "Database upgrade is in progress";
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(40, 104);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.Size = new System.Drawing.Size(344, 20);
            this.textBoxCurrentFile.TabIndex = 5;
            this.textBoxCurrentFile.Text = "";
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(40, 88);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(344, 16);
            this.labelCurrentFile.TabIndex = 4;
            this.labelCurrentFile.Text = "Currently upgrading:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(40, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(344, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while upgrading the database is in progress:";
            // 
            // ApedUpgradeProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedUpgradeProgressCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.VisibleChanged += new System.EventHandler(this.ApedUpgradeProgressCtl_VisibleChanged);
            this.Load += new System.EventHandler(this.ApedUpgradeProgressCtl_Load);
            this.Leave += new System.EventHandler(this.ApedUpgradeProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region APED Creation handling
        // Clear the Aped creations
        private void ApedUpgradeProgressCtl_Load(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
            {
                // The list is emptied on load and again on each showing, but only while bCheck is
                // set.
                myCreations.Clear();
            }
        }

        // Update databank to databases
        private void ApedUpgradeProgressCtl_Leave(object sender, System.EventArgs e)
        {
            if (ApedGlobal.bCheck)
            {
                // This hands over the list reference itself and needs myApedDatabase to be
                // non-null.
                myApedDatabase.Creations = myCreations;
            }
        }

        // Clear the Aped creations when shown
        private void ApedUpgradeProgressCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            // VisibleChanged also fires on hide; the list is cleared only when the control becomes
            // visible.
            if (this.Visible)
            {
                ApedUpgradeProgressCtl_Load(sender, e);
            }
        }
        #endregion

        #region HandleUI
        private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void progressBar1_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Helper Method
        // Display progress bar
        public void StartProgressBar(string uname, string upwd)
        {
            // The order is fixed because DoWork reads the items by position.
            ArrayList theTable = new ArrayList();
            theTable.Add(uname);
            theTable.Add(upwd);
            // RunWorkerAsync throws if the worker is still busy, so this must not be called again
            // before completion.
            backgroundWorker1.RunWorkerAsync(theTable);
        }

        // Stop progress bar
        public void StopProgressThread()
        {
            // Confirm whether user wants to cancel upgrading
            string message = "Upgrading the database is in progress. If you cancel Upgrading this database now it may lead to a corrupt database. Are you sure you want to abort the progress ?";
            // Button1 makes Yes the default answer.
            DialogResult result = MessageBox.Show(message, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            if (result == DialogResult.Yes)
            {
                // Cancel upgrading thread
                string currentmessage = "Upgrading the database is not complete. This database now is in a corrupt state.";
                textBoxCurrentFile.Text = currentmessage;
                //Update status in scenario
                this.ParentForm.Refresh();
                // CancelAsync only sets CancellationPending, and the upgrade stops only where its
                // code checks it.
                backgroundWorker1.CancelAsync();
                // The form closes straight away, without waiting for RunWorkerCompleted.
                this.ParentForm.Close();
            }
        }
        #endregion
        #region Sent Event
        /// <summary>
        /// Progress bar sent event handler
        /// </summary>
        public event ApedSelectEventHandler ProgressBarSent;

        /// <summary>
        /// Raise the progress bar sent event
        /// </summary>
        private void OnProgressBarSent()
        {
            // Update databank to databases
            if (myCreations != null && myCreations.Count > 0)
            {
                // Because of the count check, an empty list never replaces existing creations.
                myApedDatabase.Creations = myCreations;
            }
            if (ProgressBarSent != null)
            {
                // Subscribers get this control as the sender and true as the argument.
                ProgressBarSent(this, true);
            }
        }
        #endregion
    }
}
