/*
 * Shows the first page of the new-compounds wizard, where a pair of radio buttons chooses between
 * adding compounds by hand and cloning them from a source database. Each change, load or reshow
 * raises RadioButtonClicked with the chosen ApedNewCompoundsWizardType, and every load or reshow
 * resets the choice to New. The constructor records each child control in a list keyed by name,
 * and ResizeAllControls later places each of them at its stored proportions times a given width
 * and height.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCompoundsFirstCtl.
	/// </summary>
	public class ApedCompoundsFirstCtl : System.Windows.Forms.UserControl
	{
		// Main controls
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelPurpose;
		private System.Windows.Forms.RadioButton radioButtonNewCompounds;
		private System.Windows.Forms.RadioButton radioButtonCloneCompounds;

		// The parameters have been assigned a default value.

		private ApedNewCompoundsWizardType myNewCompoundsWizardType = ApedNewCompoundsWizardType.Unknown;
		/// <summary>
		/// Keyed by control Name, so child controls must have distinct names or the constructor's
		/// Add throws.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

		private System.ComponentModel.Container components;
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

		public event ApedSelectEventHandler RadioButtonClicked;

		public ApedCompoundsFirstCtl()
		{
			InitializeComponent();

			// Turn on error checking
			ApedGlobal.bCheck = true;
			
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			
			if (this.Controls != null && this.Controls.Count > 0)
			{
				// Runs once after InitializeComponent, so only the designer-created children are
				// recorded for resizing.
				foreach (Control cView in this.Controls)
				{
					IChildControl oView = new ChildControl(this, cView);
					m_Controls.Add(cView.Name, oView);
				}
			}
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelPurpose = new System.Windows.Forms.Label();
			this.radioButtonNewCompounds = new System.Windows.Forms.RadioButton();
			this.radioButtonCloneCompounds = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(56, 32);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(414, 23);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Welcome to Create New Compounds Wizard";
			// 
			// labelPurpose
			// 
			this.labelPurpose.Location = new System.Drawing.Point(88, 88);
			this.labelPurpose.Name = "labelPurpose";
			this.labelPurpose.Size = new System.Drawing.Size(382, 24);
			this.labelPurpose.TabIndex = 1;
			this.labelPurpose.Text = "With this wizard you will:";
			// 
			// radioButtonNewCompounds
			// 
			this.radioButtonNewCompounds.Checked = true;
			this.radioButtonNewCompounds.Location = new System.Drawing.Point(88, 136);
			this.radioButtonNewCompounds.Name = "radioButtonNewCompounds";
			this.radioButtonNewCompounds.Size = new System.Drawing.Size(382, 24);
			this.radioButtonNewCompounds.TabIndex = 2;
			this.radioButtonNewCompounds.TabStop = true;
			this.radioButtonNewCompounds.Text = "Add new compounds manually";
			this.radioButtonNewCompounds.CheckedChanged += new System.EventHandler(this.radioButtonNewCompounds_CheckedChanged);
			// 
			// radioButtonCloneCompounds
			// 
			this.radioButtonCloneCompounds.Enabled = false;
			this.radioButtonCloneCompounds.Location = new System.Drawing.Point(88, 192);
			this.radioButtonCloneCompounds.Name = "radioButtonCloneCompounds";
			this.radioButtonCloneCompounds.Size = new System.Drawing.Size(382, 24);
			this.radioButtonCloneCompounds.TabIndex = 3;
			this.radioButtonCloneCompounds.Text = "Clone compounds and properties from a source database";
			this.radioButtonCloneCompounds.CheckedChanged += new System.EventHandler(this.radioButtonCloneCompounds_CheckedChanged);
			// 
			// ApedCompoundsFirstCtl
			// 
			this.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Controls.Add(this.radioButtonCloneCompounds);
			this.Controls.Add(this.radioButtonNewCompounds);
			this.Controls.Add(this.labelPurpose);
			this.Controls.Add(this.labelTitle);
			this.Name = "ApedCompoundsFirstCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedCompoundsFirstCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedCompoundsFirstCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedCompoundsFirstCtl_Leave);

			this.ResumeLayout(false);

		}
		#endregion

		// ---------------------------
		// Functions used for resizin
		// ---------------------------

		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl cView in m_Controls.Values)
				{
					Control c = cView.Child;

					// X, Y, W and H act as scale factors; for example X = 0.1 with width 536 gives
					// 53.6, truncated to 53 by the int cast.
					int x = (int) (cView.X * width);
					int y = (int) (cView.Y * height);

					int w = (int) (cView.W * width);
					int h = (int) (cView.H * height);

					c.SetBounds(x, y, w, h);
				}
			}

			this.Refresh();
		}

		// ----------------------------------
		// Control function - Compounds Load.
		// ----------------------------------

		private void ApedCompoundsFirstCtl_Load(object sender, System.EventArgs e)
		{
			// Default settings.

			radioButtonNewCompounds.Checked = true;
			myNewCompoundsWizardType = ApedNewCompoundsWizardType.New;

			// First response (add new compounds)

			OnRadioButtonClicked();
		}

		// ------------------------------------
		// Control function - Compounds Leaving
		// ------------------------------------

		private void ApedCompoundsFirstCtl_Leave(object sender, System.EventArgs e)
		{
		}

		// -------------------------------------
		// Control function - Compounds Visible.
		// -------------------------------------

		private void ApedCompoundsFirstCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible == true)
			{
				ApedCompoundsFirstCtl_Load(sender, e);
			}
		}

		// ---------------------------------
		// Radio button change function ...
		// ---------------------------------

		private void radioButtonNewCompounds_CheckedChanged(object sender, System.EventArgs e)
		{
			// Neither radio handler reads Checked, so each one runs when its button is checked and
			// when it is unchecked; a switch between buttons raises RadioButtonClicked twice.
			myNewCompoundsWizardType = ApedNewCompoundsWizardType.New;

			OnRadioButtonClicked();
		}

		// ------------------------------------
		// Radio button change function ...
		// ------------------------------------

		private void radioButtonCloneCompounds_CheckedChanged(object sender, System.EventArgs e)
		{
			myNewCompoundsWizardType = ApedNewCompoundsWizardType.Clone;

			OnRadioButtonClicked();
		}

		// ------------------------------------
		// On radio button clicked function ...
		// ------------------------------------

		private void OnRadioButtonClicked()
		{	
			if (RadioButtonClicked != null)
			{
				// The wizard type is boxed and passed as the second handler argument.
				Object sender = myNewCompoundsWizardType;

				RadioButtonClicked(this, sender);
			}	
		}

		// ------------
		// Properties.
		// ------------

		public ApedNewCompoundsWizardType NewCompoundsWizardType
		{
			get 
			{ 
				return myNewCompoundsWizardType; 
			}
		}
	}
}
