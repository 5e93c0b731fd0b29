using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// First page of the Create New Database wizard: create the database and import legacy data
	/// files, create it from a data transfer script, or clone it from a source database.
	/// </summary>
	public class ApedDatabasesFirstCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelPurpose;
		private System.Windows.Forms.RadioButton radioButtonImportData;
		private System.Windows.Forms.Label labelRegional;
		private System.Windows.Forms.RadioButton radioButtonNewDatabanks;
		private System.Windows.Forms.RadioButton radioButtonClone;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApedNewDatabaseWizardType myNewDatabaseWizardType = ApedNewDatabaseWizardType.Unknown;
		private SortedList myApedDatabases;
		/// <summary>
		/// Keyed by control Name, so every child needs a distinct Name.
		/// </summary>
		private SortedList m_Controls = new SortedList();

		/// <summary>
		/// Raised with the chosen ApedNewDatabaseWizardType, boxed, whenever the choice is made or
		/// the page is shown again.
		/// </summary>
		public event ApedSelectEventHandler RadioButtonClicked;

		/// <summary>
		/// The registered databases (keyed by alias). Cloning is offered only when the list is
		/// given, because the later clone pages look the source up in it.
		/// </summary>
		public ApedDatabasesFirstCtl(SortedList apedDatabases)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true;
			myApedDatabases = apedDatabases;
			radioButtonClone.Enabled = (myApedDatabases != null);

			// After InitializeComponent, so the fractions are taken from the designer layout.
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				m_Controls.Add(ctrl.Name, new ChildControl(this, ctrl));
			}
		}

		/// <summary>
		/// Places every child at its stored fractions of the given size.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			foreach (IChildControl childControl in m_Controls.Values)
			{
				childControl.Child.SetBounds((int)(childControl.X * width), (int)(childControl.Y * height),
					(int)(childControl.W * width), (int)(childControl.H * height));
			}
			this.Refresh();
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
			this.labelRegional = new System.Windows.Forms.Label();
			this.radioButtonNewDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonClone = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(64, 32);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(427, 23);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Welcome to Create New Database Wizard";
			// 
			// labelPurpose
			// 
			this.labelPurpose.Location = new System.Drawing.Point(96, 80);
			this.labelPurpose.Name = "labelPurpose";
			this.labelPurpose.Size = new System.Drawing.Size(395, 24);
			this.labelPurpose.TabIndex = 1;
			this.labelPurpose.Text = "With this wizard you will create a new database and:";
			// 
			// radioButtonImportData
			// 
			this.radioButtonImportData.Location = new System.Drawing.Point(96, 112);
			this.radioButtonImportData.Name = "radioButtonImportData";
			this.radioButtonImportData.Size = new System.Drawing.Size(395, 24);
			this.radioButtonImportData.TabIndex = 2;
			this.radioButtonImportData.TabStop = true;
			this.radioButtonImportData.Text = "Import legacy data files (or leave it empty)";
			this.radioButtonImportData.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// labelRegional
			// 
			this.labelRegional.AutoSize = true;
			this.labelRegional.Location = new System.Drawing.Point(110, 139);
			this.labelRegional.Name = "labelRegional";
			this.labelRegional.Size = new System.Drawing.Size(192, 13);
			this.labelRegional.TabIndex = 3;
			this.labelRegional.Text = "(Regional settings must be US English.)";
			// 
			// radioButtonNewDatabanks
			// 
			this.radioButtonNewDatabanks.Location = new System.Drawing.Point(96, 162);
			this.radioButtonNewDatabanks.Name = "radioButtonNewDatabanks";
			this.radioButtonNewDatabanks.Size = new System.Drawing.Size(395, 24);
			this.radioButtonNewDatabanks.TabIndex = 4;
			this.radioButtonNewDatabanks.Text = "Import a data transfer script (.aprdts) file";
			this.radioButtonNewDatabanks.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonClone
			// 
			this.radioButtonClone.Location = new System.Drawing.Point(96, 202);
			this.radioButtonClone.Name = "radioButtonClone";
			this.radioButtonClone.Size = new System.Drawing.Size(395, 24);
			this.radioButtonClone.TabIndex = 5;
			this.radioButtonClone.Text = "Clone a source database, its databanks or its compounds";
			this.radioButtonClone.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// ApedDatabasesFirstCtl
			// 
			this.BackColor = System.Drawing.SystemColors.HighlightText;
			this.Controls.Add(this.radioButtonClone);
			this.Controls.Add(this.radioButtonNewDatabanks);
			this.Controls.Add(this.labelRegional);
			this.Controls.Add(this.radioButtonImportData);
			this.Controls.Add(this.labelPurpose);
			this.Controls.Add(this.labelTitle);
			this.Name = "ApedDatabasesFirstCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedDatabasesFirstCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabasesFirstCtl_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The first showing checks the import choice, which reports it through CheckedChanged;
		/// the wizard routes nothing until it has a type.
		/// </summary>
		private void ApedDatabasesFirstCtl_Load(object sender, System.EventArgs e)
		{
			if (myNewDatabaseWizardType == ApedNewDatabaseWizardType.Unknown)
			{
				radioButtonImportData.Checked = true;
			}
			OnRadioButtonClicked();
		}

		/// <summary>
		/// Load fires once only; the choice kept from the last visit is sent again when the page
		/// is shown after Back.
		/// </summary>
		private void ApedDatabasesFirstCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible && myNewDatabaseWizardType != ApedNewDatabaseWizardType.Unknown)
			{
				OnRadioButtonClicked();
			}
		}

		/// <summary>
		/// CheckedChanged fires for the button unchecked too; only the checked one sets the type.
		/// </summary>
		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!((RadioButton)sender).Checked)
			{
				return;
			}
			if (sender == radioButtonImportData)
			{
				myNewDatabaseWizardType = ApedNewDatabaseWizardType.ImportData;
			}
			else if (sender == radioButtonNewDatabanks)
			{
				myNewDatabaseWizardType = ApedNewDatabaseWizardType.NewDatabanks;
			}
			else
			{
				myNewDatabaseWizardType = ApedNewDatabaseWizardType.Clone;
			}
			OnRadioButtonClicked();
		}

		private void OnRadioButtonClicked()
		{
			if (RadioButtonClicked != null)
			{
				RadioButtonClicked(this, myNewDatabaseWizardType);
			}
		}

		/// <summary>
		/// The route chosen on this page; Unknown until the page has been shown.
		/// </summary>
		public ApedNewDatabaseWizardType NewDatabaseWizardType
		{
			get { return myNewDatabaseWizardType; }
		}
	}
}
