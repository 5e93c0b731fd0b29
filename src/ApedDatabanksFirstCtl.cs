/*
 * Runs the first page of the Create New Databanks wizard, where the user picks how databanks will
 * be created. Each radio button's CheckedChanged handler records the matching
 * ApedNewDatabanksWizardType and then raises RadioButtonClicked with that value. Load, and each
 * time the page becomes visible, raise the event again so the host hears the current choice. The
 * host limits the choices through EnableRadioButtons, which also checks a default. Child controls
 * are captured once at construction, and ResizeAllControls rescales them.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;  

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// First page of the Create New Databanks wizard.
	/// </summary>
	public class ApedDatabanksFirstCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelPurpose;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private System.Windows.Forms.RadioButton radioButtonImportData;
		private System.Windows.Forms.RadioButton radioButtonNewDatabanks;
		private System.Windows.Forms.RadioButton radioButtonCloneDatabanks;
		private System.Windows.Forms.RadioButton radioButtonCloneCompounds;
		private System.Drawing.Rectangle m_initBounds;
		private System.Windows.Forms.Label label1;
        /// <summary>
        /// Stays Unknown until a radio handler runs, so a Load before any button is checked reports
        /// Unknown.
        /// </summary>
        private ApedNewDatabanksWizardType myNewDatabanksWizardType = ApedNewDatabanksWizardType.Unknown;
		private Rectangle m_prevBounds;

        /// <summary>
        /// Raised when a radio button is clicked.
        /// </summary>
        public event ApedSelectEventHandler RadioButtonClicked;
        #region ResizeAllControls
        /// <summary>
        /// Resize all controls in the user control  
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl childControl in m_Controls.Values)
                {
                    System.Windows.Forms.Control control = childControl.Child;

                    // Each stored factor is multiplied by the new size and truncated by the cast,
                    // e.g. X = 0.5 with width 536 gives x = 268.
                    int x = (int)(childControl.X * width);
                    int y = (int)(childControl.Y * height);
                    int w = (int)(childControl.W * width);
                    int h = (int)(childControl.H * height);

                    control.SetBounds(x, y, w, h);
                }
            }
            this.Refresh();
        }
        #endregion
        /// <summary>
        /// Keyed by control Name; SortedList.Add throws on a duplicate key, so child names must
        /// stay distinct.
        /// </summary>
        private SortedList m_Controls = new SortedList();
 
		public ApedDatabanksFirstCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true; 
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			// Runs after InitializeComponent so that Controls already holds the designer's
			// children; only direct children are captured, not nested ones.
			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (System.Windows.Forms.Control ctrl in this.Controls)
				{
					IChildControl childControl = new ChildControl(this, ctrl);
					m_Controls.Add(ctrl.Name, childControl);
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
				{
					components.Dispose();
				}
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
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelPurpose = new System.Windows.Forms.Label();
			this.radioButtonImportData = new System.Windows.Forms.RadioButton();
			this.radioButtonNewDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonCloneDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonCloneCompounds = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(64, 32);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(427, 23);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Welcome to Create New Databanks Wizard";
			// 
			// labelPurpose
			// 
			this.labelPurpose.Location = new System.Drawing.Point(96, 80);
			this.labelPurpose.Name = "labelPurpose";
			this.labelPurpose.Size = new System.Drawing.Size(395, 24);
			this.labelPurpose.TabIndex = 1;
			this.labelPurpose.Text = "With this wizard you will:";
			// 
			// radioButtonImportData
			// 
			this.radioButtonImportData.Location = new System.Drawing.Point(96, 112);
			this.radioButtonImportData.Name = "radioButtonImportData";
			this.radioButtonImportData.Size = new System.Drawing.Size(395, 24);
			this.radioButtonImportData.TabIndex = 2;
			this.radioButtonImportData.TabStop = true;
			this.radioButtonImportData.Text = "Import legacy data files";
			this.radioButtonImportData.CheckedChanged += new System.EventHandler(this.radioButtonImportData_CheckedChanged);
			// 
			// radioButtonNewDatabanks
			// 
			this.radioButtonNewDatabanks.Location = new System.Drawing.Point(96, 162);
			this.radioButtonNewDatabanks.Name = "radioButtonNewDatabanks";
			this.radioButtonNewDatabanks.Size = new System.Drawing.Size(395, 24);
			this.radioButtonNewDatabanks.TabIndex = 3;
			this.radioButtonNewDatabanks.Text = "Add new databanks manually";
			this.radioButtonNewDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonNewDatabanks_CheckedChanged);
			// 
			// radioButtonCloneDatabanks
			// 
			this.radioButtonCloneDatabanks.Enabled = false;
			this.radioButtonCloneDatabanks.Location = new System.Drawing.Point(96, 202);
			this.radioButtonCloneDatabanks.Name = "radioButtonCloneDatabanks";
			this.radioButtonCloneDatabanks.Size = new System.Drawing.Size(395, 24);
			this.radioButtonCloneDatabanks.TabIndex = 4;
			this.radioButtonCloneDatabanks.Text = "Import Aspen Properties data transfer script (.aprdts) file.";
			this.radioButtonCloneDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonCloneDatabanks_CheckedChanged);
			// 
			// radioButtonCloneCompounds
			// 
			this.radioButtonCloneCompounds.Enabled = false;
			this.radioButtonCloneCompounds.Location = new System.Drawing.Point(96, 242);
			this.radioButtonCloneCompounds.Name = "radioButtonCloneCompounds";
			this.radioButtonCloneCompounds.Size = new System.Drawing.Size(395, 24);
			this.radioButtonCloneCompounds.TabIndex = 5;
			this.radioButtonCloneCompounds.Text = "Clone compounds and properties from a source database";
			this.radioButtonCloneCompounds.Visible = false;
			this.radioButtonCloneCompounds.CheckedChanged += new System.EventHandler(this.radioButtonCloneCompounds_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(110, 139);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "(Regional settings must be US English.)";
			// 
			// ApedDatabanksFirstCtl
			// 
			this.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.radioButtonCloneCompounds);
			this.Controls.Add(this.radioButtonCloneDatabanks);
			this.Controls.Add(this.radioButtonNewDatabanks);
			this.Controls.Add(this.radioButtonImportData);
			this.Controls.Add(this.labelPurpose);
			this.Controls.Add(this.labelTitle);
			this.Name = "ApedDatabanksFirstCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedDatabanksFirstCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabanksFirstCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedDatabanksFirstCtl_Leave);
			this.ResumeLayout(false);
			this.PerformLayout();

		}		
		#endregion

		private void ApedDatabanksFirstCtl_Load(object sender, System.EventArgs e) 
		{
            OnRadioButtonClicked();
		}

		private void ApedDatabanksFirstCtl_Leave(object sender, System.EventArgs e) 
		{
			if (!ApedGlobal.bCheck) return;		
		}

		private void ApedDatabanksFirstCtl_VisibleChanged(object sender, System.EventArgs e) 
		{	
			// VisibleChanged fires when the page is hidden too; only showing it re-announces the
			// choice, e.g. when the user returns to this page.
			if (this.Visible)
				ApedDatabanksFirstCtl_Load(sender, e); 
		}
 
		private void radioButtonImportData_CheckedChanged(object sender, System.EventArgs e)
		{
			// The handler ignores Checked, so it also runs when this button is unchecked; the
			// recorded type is whichever handler ran last.
			myNewDatabanksWizardType = ApedNewDatabanksWizardType.ImportData;

            OnRadioButtonClicked();
		}

		private void radioButtonNewDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			myNewDatabanksWizardType = ApedNewDatabanksWizardType.NewDatabanks;

            OnRadioButtonClicked();
		}

		private void radioButtonCloneDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			myNewDatabanksWizardType = ApedNewDatabanksWizardType.CloneDatabanks;

            OnRadioButtonClicked();
		}

		private void radioButtonCloneCompounds_CheckedChanged(object sender, System.EventArgs e)
		{
			myNewDatabanksWizardType = ApedNewDatabanksWizardType.CloneCompounds;

            OnRadioButtonClicked();
		}

        private void OnRadioButtonClicked()
        {
            // The event is null when nothing has subscribed, and then the choice is only recorded.
            if (RadioButtonClicked != null)
            {
                // The enum value is boxed because the handler takes an object argument.
                object obj = (object)myNewDatabanksWizardType;
                RadioButtonClicked(this, obj);
            }
        }

        /// <summary>
        /// DatabanksOption
        /// </summary>
		public ApedNewDatabanksWizardType DatabanksOption
		{
			// Returns the last recorded choice, or Unknown if no radio handler has run.
			get{return myNewDatabanksWizardType;}
		}

		/// <summary>
		/// Each list item must be a boxed int; any other boxed type makes the unboxing cast throw,
		/// and ints outside 0 to 3 are ignored.
		/// </summary>
		public void EnableRadioButtons( System.Collections.ArrayList RadioButtonsToEnableList )
		{
			// Every button is disabled first, so only the ones in the list end up enabled, and
			// duplicates do no harm.
			radioButtonImportData.Enabled = false;
			radioButtonNewDatabanks.Enabled = false;
			radioButtonCloneDatabanks.Enabled = false;
			radioButtonCloneCompounds.Enabled = false;

			for( int i = 0; i < RadioButtonsToEnableList.Count; i++ )
			{
				if( (int)RadioButtonsToEnableList[i] == 0 ) radioButtonImportData.Enabled = true;
				if( (int)RadioButtonsToEnableList[i] == 1 ) radioButtonNewDatabanks.Enabled = true;			
				if( (int)RadioButtonsToEnableList[i] == 2 ) radioButtonCloneDatabanks.Enabled = true;
				if( (int)RadioButtonsToEnableList[i] == 3 ) radioButtonCloneCompounds.Enabled = true;
			}

			// Import is preferred; if it is not permitted the script-import button is checked, unless
			// it is disabled and the manual option is enabled, in which case that one is checked.
			if( radioButtonImportData.Enabled ) radioButtonImportData.Checked = true;
			else if( !radioButtonCloneDatabanks.Enabled && radioButtonNewDatabanks.Enabled ) radioButtonNewDatabanks.Checked = true;
			else radioButtonCloneDatabanks.Checked = true;
		}
	}
}
