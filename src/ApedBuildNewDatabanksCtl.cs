/*
 * A user control that asks how new databanks are built, either as new compounds or as a clone of
 * selected compounds, and reports the choice through the RadioButtonClicked event. The Load
 * handler and both radio button handlers write the option field and then raise the event, so
 * subscribers get the option once when the control loads and again whenever a button's state
 * changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BelneLia.APED.Controls
{
    //============================================================================
    // Name:		ApedBuildNewDatabanksCtl(UserControl)
    //
    // Description:  This control will present two radio buttons to user for builing a new databank
    //               that need to select one type
    //
    //============================================================================
 
    public class ApedBuildNewDatabanksCtl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.RadioButton radioButtonNewCompounds;
        private System.Windows.Forms.RadioButton radioButtonSelectedCompounds;
        private System.ComponentModel.Container components = null;
       
        /// <summary>
        /// Holds Unknown until Load or a radio button handler runs; this is the value passed to
        /// RadioButtonClicked subscribers.
        /// </summary>
        ApedBuildNewDatabanksOption myBuildNewDatabanksOption = ApedBuildNewDatabanksOption.Unknown;
    

        public ApedBuildNewDatabanksCtl()
        {
            InitializeComponent();
        }
 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.radioButtonNewCompounds = new System.Windows.Forms.RadioButton();
            this.radioButtonSelectedCompounds = new System.Windows.Forms.RadioButton();
            this.groupBoxTitle.SuspendLayout();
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
            this.labelTitle.Location = new System.Drawing.Point(152, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(112, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Build new databanks:";
            // 
            // radioButtonNewCompounds
            // 
            this.radioButtonNewCompounds.Checked = true;
            this.radioButtonNewCompounds.Location = new System.Drawing.Point(144, 96);
            this.radioButtonNewCompounds.Name = "radioButtonNewCompounds";
            this.radioButtonNewCompounds.Size = new System.Drawing.Size(144, 24);
            this.radioButtonNewCompounds.TabIndex = 1;
            this.radioButtonNewCompounds.TabStop = true;
            this.radioButtonNewCompounds.Text = "Create new compounds";
            this.radioButtonNewCompounds.CheckedChanged += new System.EventHandler(this.radioButtonNewCompounds_CheckedChanged);
            // 
            // radioButtonSelectedCompounds
            // 
            this.radioButtonSelectedCompounds.Location = new System.Drawing.Point(144, 160);
            this.radioButtonSelectedCompounds.Name = "radioButtonSelectedCompounds";
            this.radioButtonSelectedCompounds.Size = new System.Drawing.Size(160, 24);
            this.radioButtonSelectedCompounds.TabIndex = 2;
            this.radioButtonSelectedCompounds.Text = "Clone selected compounds";
            this.radioButtonSelectedCompounds.CheckedChanged += new System.EventHandler(this.radioButtonSelectedCompounds_CheckedChanged);
            // 
            // ApedBuildNewDatabanksCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.radioButtonSelectedCompounds);
            this.Controls.Add(this.radioButtonNewCompounds);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedBuildNewDatabanksCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.Load += new System.EventHandler(this.ApedBuildNewDatabanksCtl_Load);
            this.Leave += new System.EventHandler(this.ApedBuildNewDatabanksCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void ApedBuildNewDatabanksCtl_Load(object sender, System.EventArgs e)
        {
            // The designer already checks this button, so this assignment raises no
            // CheckedChanged; the next two lines report the default option directly instead.
            radioButtonNewCompounds.Checked = true;
            myBuildNewDatabanksOption = ApedBuildNewDatabanksOption.NewCompounds;
            OnRadioButtonClicked();
        }

        private void ApedBuildNewDatabanksCtl_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// CheckedChanged fires when a button is unchecked as well as when it is checked, and
        /// neither handler reads Checked, so one switch between the buttons raises the event twice.
        /// </summary>
        private void radioButtonNewCompounds_CheckedChanged(object sender, System.EventArgs e)
        {
            myBuildNewDatabanksOption = ApedBuildNewDatabanksOption.NewCompounds;
            OnRadioButtonClicked();
        }

        private void radioButtonSelectedCompounds_CheckedChanged(object sender, System.EventArgs e)
        {
            myBuildNewDatabanksOption = ApedBuildNewDatabanksOption.CloneCompounds;
            OnRadioButtonClicked();
        }

        private void OnRadioButtonClicked()
        {
            if (this.RadioButtonClicked != null)
                this.RadioButtonClicked(this, myBuildNewDatabanksOption);
        }

        public event ApedSelectEventHandler RadioButtonClicked;
    }
}
