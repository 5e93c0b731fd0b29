/*
 * Runs a two-step restore wizard dialog. It first hosts a selection control inside a group box
 * frame, then on OK swaps it for a progress control that performs the restore. State moves through
 * shared flags (ApedGlobal.bCheck, ApedGlobal.bAbort, GlobalControl.bRestore) and through
 * myApedDatabase and myRestoreFileName, which the OK handler copies from the selection control
 * before the progress control is built from them. The progress control reports back via
 * ProgressBarSent: true marks completion and turns Cancel into Close, false marks an abort and
 * closes the form. Afterwards, callers read bComplete, bAbort and RestoreFileName through
 * IApedDatabaseObject.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using BelneLia.APED;

namespace BelneLia.APED.Controls
{
    public class ApedRestoreDatabaseForm : Form, IApedDatabaseObject
    {
        #region Variables
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.GroupBox groupBoxFrame;
        private ApedRestoreDatabaseCtl apedRestoreDatabaseCtl1;
        private ApedRestoreDatabaseProgressCtl apedRestoreDatabaseProgressCtl1;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Returned and set through the Database property; setting it also pushes the value onto
        /// myApedDatabase.
        /// </summary>
        private IDatabase myDatabase;
        /// <summary>
        /// Filled from the selection control when OK is clicked, or through the ApedDatabase
        /// setter.
        /// </summary>
        private IApedDatabase myApedDatabase;
        /// <summary>
        /// Stays null when the parameterless constructor is used or a null list is passed, and is
        /// handed as-is to the selection control.
        /// </summary>
        private SortedList myApedDatabases;
        /// <summary>
        /// Starts empty because the OK handler moves on only when the name is non-empty.
        /// </summary>
        private string myRestoreFileName = "";
        /// <summary>
        /// Set only by OnProgressBarSent and read back through bComplete and bAbort.
        /// </summary>
        private bool mybComplete = false, mybAbort = false;

        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;
        /// <summary>
        /// Keyed by control Name; SortedList.Add throws on a duplicate key, so every direct child
        /// of the form needs a distinct Name.
        /// </summary>
        private SortedList m_Controls = new SortedList();
        #endregion

        #region Events
        /// <summary>
        /// Raised only on the early exit in buttonFinish_Click, when a shared .mdf file already
        /// exists.
        /// </summary>
        public event ApedClickEventHandler FinishClicked;
        #endregion
              
        /// <summary>
        /// Places each tracked child by multiplying its stored X, Y, W and H factors by the given
        /// size, truncating toward zero; e.g. X = 0.5 with width 536 gives left 268.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl control in m_Controls.Values)
                {
                    Control doControl = control.Child;
                    int left = (int)(control.X * width);
                    int top = (int)(control.Y * height);
                    int ctrlWidth = (int)(control.W * width);
                    int ctrlHeight = (int)(control.H * height);
                    doControl.SetBounds(left, top, ctrlWidth, ctrlHeight);
                }
            }
            this.Refresh();
        }
                #region Constructors
        /// <summary>
        /// Also resets shared flags: bCheck is set and bRestore cleared, so a previous wizard run's
        /// result does not carry over.
        /// </summary>
        public ApedRestoreDatabaseForm(SortedList apedDatabases)
        {
            InitializeComponent();
            ApedGlobal.bCheck = true;
            GlobalControl.bRestore = false;
            if (apedDatabases != null)
            {
                myApedDatabases = apedDatabases;
            }
            // Resizing...
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                // Only direct children are tracked: the two buttons and groupBoxFrame. Controls
                // added later inside groupBoxFrame are resized separately.
                foreach (Control ctrl in this.Controls)
                {
                    IChildControl control = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, control);
                }
            }
        }

        /// <summary>
        /// Leaves the shared flags untouched and myApedDatabases null.
        /// </summary>
        public ApedRestoreDatabaseForm()
        {
            InitializeComponent();
            // Resizing...
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control ctrl in this.Controls)
                {
                    IChildControl control = new ChildControl(this, ctrl);
                    m_Controls.Add(ctrl.Name, control);
                }
            }
        }
        #endregion
              
        #region Destructor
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

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedRestoreDatabaseForm));
            this.groupBoxFrame = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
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
            this.buttonCancel.Location = new System.Drawing.Point(441, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(336, 308);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(90, 25);
            this.buttonFinish.TabIndex = 2;
            this.buttonFinish.Text = "OK";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
            // 
            // ApedRestoreDatabaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(536, 341);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApedRestoreDatabaseForm";
            this.Text = "Restore Database Wizard";
            this.Load += new System.EventHandler(this.ApedRestoreDatabaseForm_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedRestoreDatabaseForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedRestoreDatabaseForm_Leave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApedRestoreDatabaseForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
              
        #region Event Methods 
        private void ApedRestoreDatabaseForm_Load(object sender, System.EventArgs e)
        {
            // Resizes first so that groupBoxFrame already has its final size when the selection
            // control is sized from it.
            ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            ShowRestoreDatabaseCtl1();
        }

        private void ApedRestoreDatabaseForm_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedRestoreDatabaseForm_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        private void ApedRestoreDatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
            // The selection control is created in Load, so it exists by the time OK can be
            // clicked.
            myApedDatabase = apedRestoreDatabaseCtl1.ApedDatabase;
            myRestoreFileName = apedRestoreDatabaseCtl1.RestoreFileName;
            // On a non-local server, an existing "<sharedFilePath>\<Name>.mdf" skips the restore.
            // For example, Name "Lab" checks sharedFilePath + "\Lab.mdf". In that case bRestore is
            // cleared, bAbort is set, FinishClicked is raised and the form closes.
            if (!GlobalControl.localDBServer && myApedDatabase != null)
            {
                string backupFilePath = GlobalControl.sharedFilePath + "\\" + myApedDatabase.Name + ".mdf";
                if (File.Exists(backupFilePath))
                {
                    GlobalControl.bRestore = false;
                    ApedGlobal.bAbort = true;
                    
                    OnFinishClicked();
                    Close();

                    return;
                }
            }
            // Needs both a database and a file name; otherwise the click does nothing and the
            // wizard stays on the selection step.
            if (myApedDatabase != null && myRestoreFileName != "")
            {
                GlobalControl.bRestore = true;

                // The selection step is hidden before the progress step appears. Showing progress
                // hides both buttons and starts the restore.
                HideRestoreDatabaseCtl();
                ShowRestoreDatabaseProgressCtl();
            }
        }
        
        private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
        {
            // bCheck is set on hover, so it holds true just before an OK click and false after the
            // pointer enters Cancel.
            ApedGlobal.bCheck = true;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The button text tells the phase apart: "Cancel" before completion, "Close" once
            // OnProgressBarSent reports success.
            if (buttonCancel.Text == "Cancel")
            {
                // A hidden OK button means the progress step has begun, so the click asks the
                // progress control to stop its thread rather than closing.
                if (!buttonFinish.Visible)
                {
                    apedRestoreDatabaseProgressCtl1.StopProgressThread();
                }
                else
                {
                    GlobalControl.bRestore = false;
                    Close();
                }
            }
            else
            {
                if (buttonCancel.Text == "Close")
                {
                    Close();
                }
            }
        }

        private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
        {
            ApedGlobal.bCheck = false;
        }


        /// <summary>
        /// Triggers the <see cref="FinishClicked"/> event.
        /// </summary>
        private void OnFinishClicked()
        {
            // Check if there are subscribers
            if (FinishClicked != null)
            {
                // Raises the FinishClicked event
                FinishClicked(this, null);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Expects a boxed bool. Null is ignored, and any other type makes the cast throw.
        /// </summary>
        private void OnProgressBarSent( object sender, object selectType )
        {
            if (selectType != null)
            {
                bool bOK = (bool)(selectType);
                if (bOK)
                {
                    mybComplete = true;
                    // OK stays hidden, so only the relabelled Close button remains, and clicking
                    // it closes the form.
                    buttonCancel.Visible = true;
                    buttonCancel.Text = "Close";
                    this.Refresh();
                }
                else
                {
                    // mybComplete stays false, so callers see bAbort true and bComplete false.
                    mybAbort = true;
                    Close();
                }
            }
        }
        #endregion
              
        #region Private Methods
        /// <summary>
        /// Creates the selection control on first use; on later calls it re-enables and re-shows
        /// the existing instance. In both cases it is sized to the frame and then lays out its own
        /// children.
        /// </summary>
        private void ShowRestoreDatabaseCtl1()
        {
            if (apedRestoreDatabaseCtl1 == null)
            {
                apedRestoreDatabaseCtl1 = new ApedRestoreDatabaseCtl(myApedDatabases);
                apedRestoreDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
                apedRestoreDatabaseCtl1.Name = "apedRestoreDatabaseCtl1";
                apedRestoreDatabaseCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);		// now resizing

                groupBoxFrame.Controls.Add (apedRestoreDatabaseCtl1);
            }
            else
            {
                if (!apedRestoreDatabaseCtl1.Enabled)
                {
                    apedRestoreDatabaseCtl1.Enabled = true;
                }
                if (!apedRestoreDatabaseCtl1.Visible)
                {
                    apedRestoreDatabaseCtl1.Visible = true;
                }
            }

            apedRestoreDatabaseCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
            apedRestoreDatabaseCtl1.Show();
        }

        private void HideRestoreDatabaseCtl()
        {
            if (apedRestoreDatabaseCtl1 != null)
            {
                apedRestoreDatabaseCtl1.Enabled = false;
                apedRestoreDatabaseCtl1.Visible = false;
            }
        }

        /// <summary>
        /// Creates the progress control once, with the file name and database current at that
        /// moment. Later calls reuse that instance unchanged.
        /// </summary>
        private void ShowRestoreDatabaseProgressCtl()
        {
            buttonFinish.Visible = false;
            buttonCancel.Visible = false;

            if (apedRestoreDatabaseProgressCtl1 == null)
            {
                apedRestoreDatabaseProgressCtl1 = new ApedRestoreDatabaseProgressCtl(myRestoreFileName, myApedDatabase);
                // Subscribed before StartProgressBar, so the result reported at the end of the
                // restore reaches OnProgressBarSent.
                apedRestoreDatabaseProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(OnProgressBarSent);
                apedRestoreDatabaseProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
                apedRestoreDatabaseProgressCtl1.Location = new System.Drawing.Point(0, 0);
                apedRestoreDatabaseProgressCtl1.Name = "apedRestoreDatabaseProgressCtl1";
                apedRestoreDatabaseProgressCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);	// resizing

                groupBoxFrame.Controls.Add (apedRestoreDatabaseProgressCtl1);
            }
            else
            {
                if (!apedRestoreDatabaseProgressCtl1.Enabled)
                {
                    apedRestoreDatabaseProgressCtl1.Enabled = true;
                }
                if (!apedRestoreDatabaseProgressCtl1.Visible)
                {
                    apedRestoreDatabaseProgressCtl1.Visible = true;
                }
            }

            apedRestoreDatabaseProgressCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
            apedRestoreDatabaseProgressCtl1.Show();
            // Started last, after the control has been sized and shown.
            apedRestoreDatabaseProgressCtl1.StartProgressBar();
        }

        private void HideRestoreDatabaseProgressCtl()
        {
            // Disables and hides the progress control if it was ever created.
            if (apedRestoreDatabaseProgressCtl1 != null)
            {
                apedRestoreDatabaseProgressCtl1.Enabled = false;
                apedRestoreDatabaseProgressCtl1.Visible = false;
            }
        }
        #endregion

        #region IApedDatabaseObject Members
        /// <summary>
        /// Gets the value indicating whether restoring database is completed.
        /// </summary>
        public bool bComplete
        {
            get
            {                
                // True only after the progress control reported success.
                return mybComplete;                
            }
        }

        /// <summary>
        /// Gets the value indicating whether restoring database is aborted.
        /// </summary>
        public bool bAbort
        {
            get
            {
                return mybAbort;
            }
        }

        /// <summary>
        /// Gets the restore file name.
        /// </summary>
        public string RestoreFileName
        {
            get
            {
                // Empty until OK is clicked, then the name copied from the selection control.
                return myRestoreFileName;
            }
        }

        public string DatabaseName
        {
            get
            {
                // Returns null because this form holds no database name of its own.
                return null;
            }
        }

        public string DatabaseAlias
        {
            get
            {
                return null;
            }
        }

        public string DatabaseType
        {
            get
            {
                return null;
            }
        }

        public string UserName
        {
            get
            {
                return null;
            }
        }

        public string UserPassword
        {
            get
            {
                // The getter returns null and the setter discards the value.
                return null;
            }
            set
            {
            }
        }

        public string ServerName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// myApedDatabase must be set first, through ApedDatabase or an OK click, or the setter
        /// throws NullReferenceException.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                return myDatabase;
            }
            set
            {
                myDatabase = value;
                myApedDatabase.Database = myDatabase;
            }
        }

        public IApedDatabase ApedDatabase
        {
            get
            {
                return myApedDatabase;
            }
            set
            {
                // Replaces the database that the next OK click would otherwise overwrite with the
                // selection control's value.
                myApedDatabase = value;
            }
        }

        public bool bDatabanksChanged
        {
            get
            {
                // The getter returns false and the setter ignores its value; the same holds for
                // bCompoundsChanged and bDatabaseChanged.
                return false;
            }
            set
            {
            }
        }

        public bool bCompoundsChanged
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public bool bDatabaseChanged
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion
    }
}
