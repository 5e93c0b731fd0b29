/*
 * Forms a wizard frame: Back, Next, Finish and Cancel buttons sit under a group box that hosts the
 * step panels. ShowFirstCtl and ShowNextCtl each create their panel on the first call, add it to
 * the group box at 0,0 with size 470x300, and on later calls only re-enable and unhide it.
 * OnFinishClicked raises FinishClicked for subscribers. OnProgressBarSent treats its argument as a
 * boolean: true relabels Cancel to "Close" and false closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for ApedWizardSampleForm.
    /// </summary>
    public class ApedWizardSampleForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        /// <summary>
        /// The box sits at x = -8 in the form, and the step panels are added to it.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxFrame;

        /// <summary>
        /// Created on the first ShowFirstCtl call and reused afterwards.
        /// </summary>
        private ApedFirstSampleCtl apedFirstSampleCtl1 = null;

        /// <summary>
        /// Created on the first ShowNextCtl call and reused afterwards.
        /// </summary>
        private ApedNextSampleCtl apedNextSampleCtl1 = null;

        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised only through OnFinishClicked.
		/// </summary>
		public event ApedClickEventHandler FinishClicked;

		public ApedWizardSampleForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedWizardSampleForm));
            this.groupBoxFrame = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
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
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(200, 312);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.Text = "Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(128, 312);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Text = "< Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
            // 
            // ApedWizardSampleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(456, 341);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ApedWizardSampleForm";
            this.Text = "ApedWizardSampleForm";
            this.VisibleChanged += new System.EventHandler(this.ApedWizardSampleForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApedWizardSampleForm_FormClosing);
            this.Leave += new System.EventHandler(this.ApedWizardSampleForm_Leave);
            this.Load += new System.EventHandler(this.ApedWizardSampleForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

        private void ApedWizardSampleForm_Load(object sender, System.EventArgs e)
        {
        }

        private void ApedWizardSampleForm_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedWizardSampleForm_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        private void ApedWizardSampleForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonBack_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonNext_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void OnFinishClicked()
        {
            // The null check skips raising when there are no subscribers; subscribers get this
            // form as sender and null event arguments.
            if (FinishClicked != null)
                FinishClicked(this, null);
        }

        private void OnProgressBarSent(object sender, object selectType)
        {
            // A null selectType does nothing; a value that is not a boxed bool throws
            // InvalidCastException at the unboxing cast.
            if (selectType != null)
            {
                bool bReport = (bool) selectType;
                if (bReport == true)
                {
                    this.buttonCancel.Text = "Close";
                    // Repaints at once so the new "Close" label shows without waiting for the next
                    // paint.
                    this.Refresh();
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Gives its panel the HighlightText background, unlike the Control colour used by
        /// ShowNextCtl.
        /// </summary>
        private void ShowFirstCtl()
        {
            if (apedFirstSampleCtl1 == null)
            {
                apedFirstSampleCtl1 = new ApedFirstSampleCtl();
                this.apedFirstSampleCtl1.BackColor = System.Drawing.SystemColors.HighlightText;
                this.apedFirstSampleCtl1.Location = new System.Drawing.Point(0, 0);
                this.apedFirstSampleCtl1.Name = "apedFirstSampleCtl1";
                this.apedFirstSampleCtl1.Size = new System.Drawing.Size(470, 300);
                this.groupBoxFrame.Controls.Add(this.apedFirstSampleCtl1);
            }
            else
            {
                // The re-show branch restores both Enabled and Visible, because a panel may have
                // been hidden by setting either or both.
                if (apedFirstSampleCtl1.Enabled == false)
                {
                    apedFirstSampleCtl1.Enabled = true;
                }
                if (apedFirstSampleCtl1.Visible == false)
                {
                    apedFirstSampleCtl1.Visible = true;
                }
            }
            apedFirstSampleCtl1.Show();
        }

        /// <summary>
        /// Neither this method nor ShowFirstCtl hides the other panel, and both panels share the
        /// group box at 0,0.
        /// </summary>
        private void ShowNextCtl()
        {
            if (apedNextSampleCtl1 == null)
            {
                apedNextSampleCtl1 = new ApedNextSampleCtl();

                this.apedNextSampleCtl1.BackColor = System.Drawing.SystemColors.Control;
                this.apedNextSampleCtl1.Location = new System.Drawing.Point(0,0);
                this.apedNextSampleCtl1.Name = "apedNextSampleCtl1";
                this.apedNextSampleCtl1.Size = new System.Drawing.Size(470,300);

                this.groupBoxFrame.Controls.Add(this.apedNextSampleCtl1);
            }
            else
            {
                if (apedNextSampleCtl1.Enabled == false)
                {
                    apedNextSampleCtl1.Enabled = true;
                }
                if (apedNextSampleCtl1.Visible == false)
                {
                    apedNextSampleCtl1.Visible = true;
                }
            }
            apedNextSampleCtl1.Show();
        }
    }
}
