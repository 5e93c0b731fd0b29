/*
 * A wizard dialog that moves through pages hosted in one group box: a source-database page, a
 * target-database page, a download-progress page and a report page. Next and Back change a step
 * counter that DownloadRoute maps to the first two pages. Finish raises OKClicked so a subscriber
 * can supply the Database, then starts the progress page. The progress control reports its outcome
 * through an event that either turns Cancel into a Report button or closes the form, and Cancel's
 * current text decides what its next click does. Each page control is created on its first show
 * and afterwards only hidden and re-shown, so the values given to its constructor are fixed at
 * that first creation.
 */
namespace BelneLia.APED.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ApedDownloadDatabaseForm : System.Windows.Forms.Form, IApedDatabaseObject
    {
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxFrame;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        public event ApedClickEventHandler OKClicked;
        /// <summary>
        /// Holds one entry per direct child of the form, keyed by control Name; SortedList.Add
        /// throws on a duplicate key, so these names must stay distinct.
        /// </summary>
        private SortedList m_Controls = new SortedList();

        /// <summary>
        /// Null until a Finish handler or a caller sets the Database property; buttonOK_Click uses
        /// null to mean no database has been chosen yet.
        /// </summary>
        private IDatabase   myDatabase;
        private IApedDatabase myApedDatabase;

        private SortedList  myApedDatabases;
        private ICollection myLocalServerNames;
        /// <summary>
        /// Set only when the progress control reports an unfinished run; read through bAbort.
        /// </summary>
        private bool        mybAbort;

        private bool        mybDatabanksChanged;
        private bool        mybCompoundsChanged;
        /// <summary>
        /// Becomes true only when the form is closed from the report page's Close button.
        /// </summary>
        private bool        mybDatabaseChanged;

        /// <summary>
        /// Wizard step: 0 is the source page and 1 the target page. It stays in that range because
        /// the source page disables Back and the target page disables Next.
        /// </summary>
        private int         myNext;
        /// <summary>
        /// Direction of the last move, which DownloadRoute uses to decide which page to hide before
        /// showing the new one.
        /// </summary>
        private bool        mybNext;
        private bool        mybBack;

        private ApedDownloadSourceDatabaseCtl apedDownloadSourceDatabaseCtl1;
        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;

        private ApedDownloadTargetDatabaseCtl apedDownloadTargetDatabaseCtl1;
        private ApedDownloadProgressCtl apedDownloadProgressCtl1;
        private ApedDownloadReportCtl apedDownloadReportCtl1;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonNext;

        /// <summary>
        /// Places each recorded child at its stored X, Y, W, H factors times the given size,
        /// truncating to whole pixels; for example, a factor of 0.5 with width 536 gives 268. Only
        /// the controls recorded in the constructor are moved; page controls added later to the
        /// group box are sized by their own ResizeAllControls calls.
        /// </summary>
        public void ResizeAllControls(Int32 width, Int32 height)
        {
            if ((m_Controls != null) && (m_Controls.Count > 0))
            {
                foreach (IChildControl oControl in m_Controls.Values)
                {
                    Control oChild = oControl.Child;
                    Int32 iLocationX = (Int32)(oControl.X * width);
                    Int32 iLocationY = (Int32)(oControl.Y * height);
                    Int32 iWidth     = (Int32)(oControl.W * width);
                    Int32 iHeight    = (Int32)(oControl.H * height);
                    oChild.SetBounds(iLocationX, iLocationY, iWidth, iHeight);
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// A null list leaves myApedDatabases null, and that null is what the page constructors
        /// receive.
        /// </summary>
        public ApedDownloadDatabaseForm(SortedList apedDatabases)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (apedDatabases != null)
            {
                myApedDatabases = apedDatabases;
            }

            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            // This must follow InitializeComponent, because only then does Controls hold the
            // designer's buttons and group box to record.
            if ((this.Controls != null) && (this.Controls.Count > 0))
            {
                foreach (Control oControl in this.Controls)
                {
                    IChildControl oChildControl = new ChildControl(this, oControl);
                    m_Controls.Add(oControl.Name, oChildControl);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDownloadDatabaseForm));
            this.groupBoxFrame = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupBoxFrame
            // 
            this.groupBoxFrame.Location = new System.Drawing.Point(0, 0);
            this.groupBoxFrame.Name = "groupBoxFrame";
            this.groupBoxFrame.Size = new System.Drawing.Size(536, 300);
            this.groupBoxFrame.TabIndex = 0;
            this.groupBoxFrame.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(439, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(334, 308);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Finish";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.MouseEnter += new System.EventHandler(this.buttonOK_MouseEnter);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(142, 308);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(90, 25);
            this.buttonBack.TabIndex = 3;
            this.buttonBack.Text = "<Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(228, 308);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 25);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Text = "Next>";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            // 
            // ApedDownloadDatabaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(536, 341);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApedDownloadDatabaseForm";
            this.Text = "Download A Properties Database From Server Wizard";
            this.Load += new System.EventHandler(this.ApedDownloadDatabaseForm_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedDownloadDatabaseForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedDownloadDatabaseForm_Leave);
            this.ResumeLayout(false);

        }
        #endregion

        private void ApedDownloadDatabaseForm_Load(object sender, System.EventArgs e)
        {
            // myNext starts at 0, so showing the source page here matches the step counter.
            ResizeAllControls(ClientSize.Width, ClientSize.Height);
            ShowSourceDatabaseCtl();
        }

        private void ApedDownloadDatabaseForm_Leave(object sender, EventArgs e)
        {
        }

        private void ApedDownloadDatabaseForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            // The counter changes before routing so DownloadRoute sees the step being moved to.
            myNext--;
            mybBack = true;
            mybNext = false;
            DownloadRoute();
        }

        private void buttonBack_MouseEnter(object sender, System.EventArgs e)
        {
            // MouseEnter fires before Click, so this flag is already false when Back or Cancel is
            // clicked and true when Next or Finish is clicked.
            ApedGlobal.bCheck = false;
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            myNext++;
            mybBack = false;
            mybNext = true;
            DownloadRoute();
        }

        private void buttonNext_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        private void buttonOK_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = true;
        }

        /// <summary>
        /// Subscribers are called synchronously before the progress panel is built. A Database set
        /// by a handler here is therefore what that panel receives; without one the page stays.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // OKClicked is raised only while no Database is held; if one was already set, Finish
            // goes straight on.
            if (myDatabase == null)
                OnOKClicked();
            if (myDatabase == null)
                return;
            // The target page is hidden directly here because Finish is enabled only while the
            // target page is showing.
            HideTargetDatabaseCtl();
            ShowDownloadProgressCtl();
        }

        private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }

        /// <summary>
        /// Cancel's text works as a state: "Cancel" before the download, "Report" after a finished
        /// download, and "Close" once the report page is shown.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            if (buttonCancel.Text == "Report")
            {
                HideDownloadProgressCtl();
                ShowDownloadReportCtl();
            }
            else if (buttonCancel.Text == "Cancel")
            {
                // Finish is hidden only after the progress page is shown, so in that state Cancel
                // stops the progress thread instead of closing the form.
                if (!buttonOK.Visible)
                {
                    apedDownloadProgressCtl1.StopProgressThread();
                }
                else
                {
                    Close();
                }
            }
            else if (buttonCancel.Text == "Close")
            {
                //Assume database was downloaded
                mybDatabaseChanged = true;
                Close();
            }
        }

        private void OnOKClicked()
        {
            // Handlers receive null for the event arguments and must not read them.
            if (OKClicked != null)
                OKClicked(this, null);
        }

        /// <summary>
        /// selectType must be a boxed bool, or the cast throws; null is ignored. True marks the
        /// properties flag on myApedDatabase, which must not be null at this point, and brings
        /// Cancel back as Report. False records an abort and closes the form.
        /// </summary>
        private void OnProgressBarSent(object sender, System.Object selectType)
        {
            if (selectType != null)
            {
                bool bFinished = (bool)selectType;
                if (bFinished)
                {
                    myApedDatabase.bProperty = true;
                    buttonCancel.Visible = true;
                    buttonCancel.Text = "Report";
                    Refresh();
                }
                else
                {
                    mybAbort = true;
                    Close();
                }
            }
        }

        private void DownloadRoute()
        {
            // Any step other than 0 or 1 changes nothing. Only the page being left is hidden:
            // coming back to 0 hides the target page, and going forward to 1 hides the source
            // page.
            if (myNext == 0)
            {
                if (mybBack)
                    HideTargetDatabaseCtl();
                ShowSourceDatabaseCtl();
            }
            else if (myNext == 1)
            {
                if (mybNext)
                    HideSourceDatabaseCtl();
                ShowTargetDatabaseCtl();
            }
        }

        private void ShowSourceDatabaseCtl()
        {
            buttonBack.Enabled = false;
            buttonNext.Enabled = true;
            buttonOK.Enabled = false;

            if (apedDownloadSourceDatabaseCtl1 == null)
            {
                // The constructor assigns myApedDatabase through its out parameter, replacing any
                // value set earlier through ApedDatabase. This happens only on the first show,
                // because later shows reuse the control.
                apedDownloadSourceDatabaseCtl1 = new ApedDownloadSourceDatabaseCtl(myLocalServerNames,
                                                   myApedDatabases, out myApedDatabase);
                apedDownloadSourceDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
                apedDownloadSourceDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
                apedDownloadSourceDatabaseCtl1.Name = "apedDownloadSourceDatabaseCtl1";
                apedDownloadSourceDatabaseCtl1.Size = new System.Drawing.Size(
                    this.groupBoxFrame.Width,
                    this.groupBoxFrame.Height);
                this.groupBoxFrame.Controls.Add(this.apedDownloadSourceDatabaseCtl1);
            }
            else
            {
                if (apedDownloadSourceDatabaseCtl1.Enabled != true)
                    apedDownloadSourceDatabaseCtl1.Enabled = true;
                if (apedDownloadSourceDatabaseCtl1.Visible != true)
                    apedDownloadSourceDatabaseCtl1.Visible = true;
            }
            // The page is fitted to the group box on every show, not only when it is created.
            apedDownloadSourceDatabaseCtl1.ResizeAllControls(
                groupBoxFrame.Width,
                groupBoxFrame.Height);
            apedDownloadSourceDatabaseCtl1.Show();
        }

        private void HideSourceDatabaseCtl()
        {
            if (apedDownloadSourceDatabaseCtl1 != null)
            {
                apedDownloadSourceDatabaseCtl1.Enabled = false;
                apedDownloadSourceDatabaseCtl1.Visible = false;
            }
        }

        private void ShowTargetDatabaseCtl()
        {
            buttonBack.Enabled = true;
            buttonNext.Enabled = false;
            buttonOK.Enabled = true;

            if (apedDownloadTargetDatabaseCtl1 == null)
            {
                // The target page receives the myApedDatabase value held when it is first created;
                // a later reassignment of the field is not passed to the existing control.
                apedDownloadTargetDatabaseCtl1 = new ApedDownloadTargetDatabaseCtl(
                                                        myApedDatabases, myApedDatabase);
                apedDownloadTargetDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
                apedDownloadTargetDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
                apedDownloadTargetDatabaseCtl1.Name = "apedDownloadTargetDatabaseCtl1";
                apedDownloadTargetDatabaseCtl1.Size = new System.Drawing.Size(
                    this.groupBoxFrame.Width,
                    this.groupBoxFrame.Height);
                this.groupBoxFrame.Controls.Add(this.apedDownloadTargetDatabaseCtl1);
            }
            else
            {
                if (apedDownloadTargetDatabaseCtl1.Enabled != true)
                    apedDownloadTargetDatabaseCtl1.Enabled = true;
                if (apedDownloadTargetDatabaseCtl1.Visible != true)
                    apedDownloadTargetDatabaseCtl1.Visible = true;
            }

            apedDownloadTargetDatabaseCtl1.ResizeAllControls(
                groupBoxFrame.Width,
                groupBoxFrame.Height);
            apedDownloadTargetDatabaseCtl1.Show();
        }

        private void HideTargetDatabaseCtl()
        {
            if (apedDownloadTargetDatabaseCtl1 != null)
            {
                apedDownloadTargetDatabaseCtl1.Enabled = false;
                apedDownloadTargetDatabaseCtl1.Visible = false;
            }
        }

        private void ShowDownloadProgressCtl()
        {
            // All four buttons are hidden during the download, so the user cannot navigate;
            // OnProgressBarSent is what makes Cancel visible again.
            buttonBack.Visible = false;
            buttonNext.Visible = false;
            buttonOK.Visible = false;
            buttonCancel.Visible = false;
                    
            if (apedDownloadProgressCtl1 == null)
            {
                apedDownloadProgressCtl1 = new ApedDownloadProgressCtl(
                                             myDatabase, myApedDatabase);
                // The control is created once, so this handler is attached only once, and repeated
                // shows do not raise OnProgressBarSent more than once per event.
                apedDownloadProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(OnProgressBarSent);
                apedDownloadProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
                apedDownloadProgressCtl1.Location = new System.Drawing.Point(0, 0);
                apedDownloadProgressCtl1.Name = "apedDownloadProgressCtl1";
                apedDownloadProgressCtl1.Size = new System.Drawing.Size(
                    this.groupBoxFrame.Width,
                    this.groupBoxFrame.Height);
                this.groupBoxFrame.Controls.Add(this.apedDownloadProgressCtl1);
            }
            else
            {
                if (apedDownloadProgressCtl1.Enabled != true)
                    apedDownloadProgressCtl1.Enabled = true;
                if (apedDownloadProgressCtl1.Visible != true)
                    apedDownloadProgressCtl1.Visible = true;
            }

            apedDownloadProgressCtl1.ResizeAllControls(
                groupBoxFrame.Width,
                groupBoxFrame.Height);
            apedDownloadProgressCtl1.Show();
            // The progress bar is started again on every show, not only when the control is
            // created.
            apedDownloadProgressCtl1.StartProgressBar();
        }

        private void HideDownloadProgressCtl()
        {
            if (apedDownloadProgressCtl1 != null)
            {
                apedDownloadProgressCtl1.Enabled = false;
                apedDownloadProgressCtl1.Visible = false;
            }
        }

        private void ShowDownloadReportCtl()
        {
            buttonBack.Visible = false;
            buttonNext.Visible = false;
            buttonOK.Visible = false;
            // Changing the text to Close sends the next Cancel click to the branch that sets
            // mybDatabaseChanged and closes the form.
            buttonCancel.Text = "Close";

            if (apedDownloadReportCtl1 == null)
            {
                apedDownloadReportCtl1 = new ApedDownloadReportCtl(myDatabase, myApedDatabase);
                apedDownloadReportCtl1.BackColor = System.Drawing.SystemColors.Control;
                apedDownloadReportCtl1.Location = new System.Drawing.Point(0, 0);
                apedDownloadReportCtl1.Name = "apedDownloadReportCtl1";
                apedDownloadReportCtl1.Size = new System.Drawing.Size(
                    this.groupBoxFrame.Width,
                    this.groupBoxFrame.Height);
                this.groupBoxFrame.Controls.Add(this.apedDownloadReportCtl1);
            }
            else
            {
                if (apedDownloadReportCtl1.Enabled != true)
                    apedDownloadReportCtl1.Enabled = true;
                if (apedDownloadReportCtl1.Visible != true)
                    apedDownloadReportCtl1.Visible = true;
            }

            apedDownloadReportCtl1.ResizeAllControls(
                groupBoxFrame.Width,
                groupBoxFrame.Height);
            apedDownloadReportCtl1.Show();
        }


        public ICollection LocalServerNames
        {
            get { return myLocalServerNames; }
            set { myLocalServerNames = value; }
        }

        /// <summary>
        /// True only after the progress control has reported an unfinished run.
        /// </summary>
        public bool bAbort
        {
            get { return mybAbort; }
        }

        /// <summary>
        /// DatabaseName, DatabaseAlias, DatabaseType, UserName, UserPassword and ServerName all
        /// answer null, because the form holds none of these values itself.
        /// </summary>
        public string DatabaseName
        {
            get { return null; }
        }

        public string DatabaseAlias
        {
            get { return null; }
        }

        public string DatabaseType
        {
            get { return null; }
        }

        public string UserName
        {
            get { return null; }
        }

        public string UserPassword
        {
            get { return null; }
            // Assigned passwords are discarded.
            set { }
        }

        public string ServerName
        {
            get { return null; }
        }

        public IDatabase Database
        {
            get { return myDatabase; }
            // myApedDatabase must already be non-null, either assigned by the source page's
            // constructor or set through ApedDatabase, or this setter throws.
            set 
            {
                myDatabase = value;
                myApedDatabase.Database = myDatabase;
            }
        }

        public IApedDatabase ApedDatabase
        {
            get { return myApedDatabase; }
            set { myApedDatabase = value; }
        }

        /// <summary>
        /// Always false; assigned values are discarded, and the same holds for bCompoundsChanged.
        /// </summary>
        public bool bDatabanksChanged
        {
            get { return false; }
            set { }
        }

        public bool bCompoundsChanged
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Reflects only the Close-button path; assigned values are discarded.
        /// </summary>
        public bool bDatabaseChanged
        {
            get { return mybDatabaseChanged; }
            set { }
        }
    }
}
