/*
 * Runs a database upgrade as three steps, each a panel hosted in one group box: choose the
 * database, watch progress, then read the report. Load shows the selection panel. Finish hides
 * that panel and starts the progress panel with the user name and password typed into it. When the
 * progress panel raises ProgressBarSent, Cancel is relabelled "Report"; clicking it swaps in the
 * report panel and relabels the button "Close". The Cancel button's text is the dialog's only
 * state record, and buttonCancel_Click branches on it. Each panel is created on its first show,
 * then kept and later re-enabled and unhidden rather than rebuilt.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;



namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for ApedUpgradeDatabaseForm.
    /// </summary>
    public class ApedUpgradeDatabaseForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        /// <summary>
        /// Every step panel is added to this box at 0,0 with size 470x300, so only the visibility
        /// of the panels decides which step the user sees.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxFrame;

        private System.ComponentModel.Container components = null;

        private IDatabase myDatabase = null;
        /// <summary>
        /// Passed to the progress and report panels when they are first created; the report panel's
        /// constructor reads its Name, so this must be non-null before the report step.
        /// </summary>
        private IApedDatabase myApedDatabase = null;

        private System.Collections.ICollection myLocalServerNames = null;

		private string LOCAL_SERVER = "";

		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";

		/// <summary>
		/// Each panel field stays null until its Show method first runs, and from then on it holds
		/// that one instance for the life of the form.
		/// </summary>
		private ApedUpgradeDatabaseCtl apedUpgradeDatabaseCtl1  = null;
        private ApedUpgradeProgressCtl apedUpgradeProgressCtl1  = null;
        private ApedUpgradeReportCtl apedUpgradeReportCtl1      = null;

        public event ApedClickEventHandler OKClicked;
		
        /// <summary>
        /// A null argument is skipped, so the matching field keeps its null initial value.
        /// </summary>
        public ApedUpgradeDatabaseForm(IDatabase database, IApedDatabase apedDatabase)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

	    // Copies the global server name once at construction; later changes to
	    // GlobalControl.serverName are not seen by this form.
	    LOCAL_SERVER	= GlobalControl.serverName;

            if (database != null)
            {
                myDatabase           = database;
            }

            if (apedDatabase != null)
            {
                myApedDatabase       = apedDatabase;
            }
        }

        /// <summary>
        /// Leaves myDatabase and myApedDatabase null, so the progress, report and Close paths get
        /// null database objects.
        /// </summary>
        public ApedUpgradeDatabaseForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            LOCAL_SERVER = GlobalControl.serverName;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedUpgradeDatabaseForm));
            this.groupBoxFrame = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupBoxFrame
            // 
            this.groupBoxFrame.Location = new System.Drawing.Point(-8, 0);
            this.groupBoxFrame.Name = "groupBoxFrame";
            this.groupBoxFrame.Size = new System.Drawing.Size(472, 304);
            this.groupBoxFrame.TabIndex = 0;
            this.groupBoxFrame.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(376, 312);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(288, 312);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(75, 23);
            this.buttonFinish.TabIndex = 2;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
            // 
            // ApedUpgradeDatabaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(456, 341);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ApedUpgradeDatabaseForm";
            this.Text = "Upgrade Aspen Physical Properties Database to newer version";
            this.VisibleChanged += new System.EventHandler(this.ApedUpgradeDatabaseForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedUpgradeDatabaseForm_Leave);
            this.Load += new System.EventHandler(this.ApedUpgradeDatabaseForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The selection panel must exist before Finish, because ShowUpgradeProgressCtl reads the
        /// credentials from it.
        /// </summary>
        private void ApedUpgradeDatabaseForm_Load(object sender, System.EventArgs e)
        {
			ShowDatabaseCtl();
        }

        private void ApedUpgradeDatabaseForm_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedUpgradeDatabaseForm_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
        {
			// Shared flag: hovering over Finish sets it true and hovering over Cancel sets it
			// false, so it follows the button the pointer last entered.
			ApedGlobal.bCheck = true;
        }

        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
			// Hiding before showing keeps the two panels from both being visible in the shared
			// group box.
			HideDatabaseCtl();
			ShowUpgradeProgressCtl();
        }

        private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
        {
			ApedGlobal.bCheck = false;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The labels follow this order: "Cancel" during selection and upgrade, "Report" once
            // progress signals, "Close" after the report is shown.
            if (this.buttonCancel.Text == "Report")
            {
                HideUpgradeProgressCtl();
                ShowUpgradeReportCtl();
            }
            else if (this.buttonCancel.Text == "Cancel")
            {
                // Finish is hidden only by ShowUpgradeProgressCtl, so a visible Finish means no
                // upgrade has started and the dialog can simply close; otherwise the progress
                // panel exists and its thread is stopped, but the form stays open.
                if (buttonFinish.Visible == true)
                {
                    this.Close();
                }
                else
                {
                    apedUpgradeProgressCtl1.StopProgressThread();
                }
            }
            else if (this.buttonCancel.Text == "Close")
            {
				//Update database after copying the complete content
                if (myApedDatabase.Creations != null)
                {
                    IDatabase database = null;
                    // Returns a database only for the SQL Server type with a successful Connect;
                    // in every other case database stays null and myDatabase is left unchanged.
                    UpdateDatabase(myApedDatabase.Name, myApedDatabase.UserName, myApedDatabase.Password, myApedDatabase.ServerType, myApedDatabase.ServerName, out database);
                    if (database != null)
                    {
                        this.myDatabase = database;
                        IDatabankCollection databankCollection;

                        // Runs on the new connection that has just replaced myDatabase, before the
                        // form closes.
                        myDatabase.EnumerateDatabanks(out databankCollection);
                    }
                }
                this.Close();
            }
        }

        /// <summary>
        /// Ignores selectType: any raise of ProgressBarSent relabels Cancel to "Report", and
        /// Refresh repaints the new label at once.
        /// </summary>
        private void OnProgressBarSent(object sender, object selectType)
        {
			this.buttonCancel.Visible = true;
			this.buttonCancel.Text = "Report";
			
			this.Refresh();
        }

        /// <summary>
        /// Finish is enabled on every call, whether the panel is being created or only re-shown.
        /// </summary>
        private void ShowDatabaseCtl()
        {
			buttonFinish.Enabled = true;
            if (apedUpgradeDatabaseCtl1 == null)
            {
				apedUpgradeDatabaseCtl1 = new ApedUpgradeDatabaseCtl(myApedDatabase);

				this.apedUpgradeDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedUpgradeDatabaseCtl1.Location = new System.Drawing.Point(0,0);
				this.apedUpgradeDatabaseCtl1.Name = "apedUpgradeDatabaseCtl1";
				this.apedUpgradeDatabaseCtl1.Size = new System.Drawing.Size(470,300);

				this.groupBoxFrame.Controls.Add(this.apedUpgradeDatabaseCtl1);
            }
            else
            {
                if (apedUpgradeDatabaseCtl1.Enabled == false)
                {
                    apedUpgradeDatabaseCtl1.Enabled = true;
                }
                if (apedUpgradeDatabaseCtl1.Visible == false)
                {
                    apedUpgradeDatabaseCtl1.Visible = true;
                }
            }
            apedUpgradeDatabaseCtl1.Show();
        }

        private void HideDatabaseCtl()
        {
            if (apedUpgradeDatabaseCtl1 != null)
            {
                // The panel is disabled and hidden, not removed, so ShowUpgradeProgressCtl can
                // still read the user name and password entered in it.
                apedUpgradeDatabaseCtl1.Enabled = false;
                apedUpgradeDatabaseCtl1.Visible = false;
            }
        }

        private void ShowUpgradeProgressCtl()
        {
			// Hiding Finish is what buttonCancel_Click later reads to tell that an upgrade is
			// running.
			buttonFinish.Visible = false;
			buttonCancel.Visible = true;

			if (apedUpgradeProgressCtl1 == null)
            {
				apedUpgradeProgressCtl1 = new ApedUpgradeProgressCtl(myDatabase, myApedDatabase);
				// Subscribed only in the creation branch, so re-showing the panel does not add the
				// handler a second time.
				apedUpgradeProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(this.OnProgressBarSent);

				this.apedUpgradeProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedUpgradeProgressCtl1.Location = new System.Drawing.Point(0,0);
				this.apedUpgradeProgressCtl1.Name = "apedUpgradeProgressCtl1";
				this.apedUpgradeProgressCtl1.Size = new System.Drawing.Size(470,300);

				this.groupBoxFrame.Controls.Add(this.apedUpgradeProgressCtl1);
            }
            else
            {
                if (apedUpgradeProgressCtl1.Enabled == false)
                {
                    apedUpgradeProgressCtl1.Enabled = true;
                }
                if (apedUpgradeProgressCtl1.Visible == false)
                {
                    apedUpgradeProgressCtl1.Visible = true;
                }
            }
            apedUpgradeProgressCtl1.Show();
            // Runs on every call, so each time this step is shown the upgrade starts again with
            // the current credentials.
            apedUpgradeProgressCtl1.StartProgressBar(apedUpgradeDatabaseCtl1.UserName, apedUpgradeDatabaseCtl1.UserPassword);
        }

        private void HideUpgradeProgressCtl()
        {
            if (apedUpgradeProgressCtl1 != null)
            {
                apedUpgradeProgressCtl1.Enabled = false;
                apedUpgradeProgressCtl1.Visible = false;
            }
        }

        private void ShowUpgradeReportCtl()
        {
			buttonFinish.Visible = false;
			// From here the next Cancel click takes the reconnect-and-close branch.
			this.buttonCancel.Text = "Close";

			if (apedUpgradeReportCtl1 == null)
			{
				// The constructor builds its title from myApedDatabase.Name, so a null
				// myApedDatabase throws here.
				apedUpgradeReportCtl1 = new ApedUpgradeReportCtl(myDatabase, myApedDatabase);

				this.apedUpgradeReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedUpgradeReportCtl1.Location = new System.Drawing.Point(0,0);
				this.apedUpgradeReportCtl1.Name = "apedUpgradeReportCtl1";
				this.apedUpgradeReportCtl1.Size = new System.Drawing.Size(470,300);

				this.groupBoxFrame.Controls.Add(this.apedUpgradeReportCtl1);
			}
			else
			{
				if (apedUpgradeReportCtl1.Enabled == false)
				{
					apedUpgradeReportCtl1.Enabled = true;
				}
				if (apedUpgradeReportCtl1.Visible == false)
				{
					apedUpgradeReportCtl1.Visible = true;
				}
			}
			apedUpgradeReportCtl1.Show();
        }

        public System.Collections.ICollection LocalServerNames
        {
            get{ return myLocalServerNames;}
            set{ myLocalServerNames = value;}
        }

		/// <summary>
		/// Any databaseType other than DBTYPE_SQLSERVER, or a Connect that returns false, leaves
		/// sourceDatabase null. databaseName is passed as both the first and the last argument to
		/// Connect.
		/// </summary>
		private void UpdateDatabase(string databaseName, string userName, string userPassword, string databaseType, string serverName, out IDatabase sourceDatabase)
		{
			sourceDatabase = null;

			if (databaseType == DBTYPE_SQLSERVER)
			{
				SqlServerDatabase database = new SqlServerDatabase();
				if (database.Connect(databaseName, serverName, userName, userPassword, databaseName) == true)
				{
					sourceDatabase = database;
				}
			}
		}

   }
}
