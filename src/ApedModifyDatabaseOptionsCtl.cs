/*
 * Lets the user pick an existing database and one of three modification options, and maps the
 * choice to a wizard case: Add new databanks to CaseFive, Clone to CaseSix, Import data to
 * CaseSeven. Every radio or combo change stores the case and a matching databanks option, then
 * raises RadioButtonClicked with the case. WizardCase returns the last stored case.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ApedModifyDatabaseOptionsCtl.
	/// </summary>
	public class ApedModifyDatabaseOptionsCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxSelectDatabase;
		private System.Windows.Forms.ComboBox comboBoxExistingDatabases;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBoxModificationOptions;
		private System.Windows.Forms.RadioButton radioButtonAddNewDatabanks;
		private System.Windows.Forms.RadioButton radioButtonCloneDatabanks;
		private System.Windows.Forms.RadioButton radioButtonImportData;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays Unknown until a selection changes. Import data is checked in InitializeComponent
		/// before its CheckedChanged handler is attached, so no event fires at start-up.
		/// </summary>
		private ApedWizardCase myWizardCase = ApedWizardCase.Unknown;
		private ApedDatabanksOption myDatabanksOption = ApedDatabanksOption.Unknown;

		public event ApedSelectEventHandler RadioButtonClicked;

		public ApedModifyDatabaseOptionsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.groupBoxSelectDatabase = new System.Windows.Forms.GroupBox();
			this.groupBoxModificationOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonImportData = new System.Windows.Forms.RadioButton();
			this.radioButtonCloneDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonAddNewDatabanks = new System.Windows.Forms.RadioButton();
			this.comboBoxExistingDatabases = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSelectDatabase.SuspendLayout();
			this.groupBoxModificationOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.labelTitle});
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(80, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(304, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Modify an existing database:";
			// 
			// groupBoxSelectDatabase
			// 
			this.groupBoxSelectDatabase.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.groupBoxModificationOptions,
																								 this.label1,
																								 this.comboBoxExistingDatabases});
			this.groupBoxSelectDatabase.Location = new System.Drawing.Point(16, 56);
			this.groupBoxSelectDatabase.Name = "groupBoxSelectDatabase";
			this.groupBoxSelectDatabase.Size = new System.Drawing.Size(440, 224);
			this.groupBoxSelectDatabase.TabIndex = 1;
			this.groupBoxSelectDatabase.TabStop = false;
			this.groupBoxSelectDatabase.Text = "Select an existing database";
			// 
			// groupBoxModificationOptions
			// 
			this.groupBoxModificationOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.radioButtonImportData,
																									  this.radioButtonCloneDatabanks,
																									  this.radioButtonAddNewDatabanks});
			this.groupBoxModificationOptions.Location = new System.Drawing.Point(40, 80);
			this.groupBoxModificationOptions.Name = "groupBoxModificationOptions";
			this.groupBoxModificationOptions.Size = new System.Drawing.Size(240, 128);
			this.groupBoxModificationOptions.TabIndex = 2;
			this.groupBoxModificationOptions.TabStop = false;
			this.groupBoxModificationOptions.Text = "Modification option";
			// 
			// radioButtonImportData
			// 
			this.radioButtonImportData.Checked = true;
			this.radioButtonImportData.Location = new System.Drawing.Point(24, 88);
			this.radioButtonImportData.Name = "radioButtonImportData";
			this.radioButtonImportData.Size = new System.Drawing.Size(200, 24);
			this.radioButtonImportData.TabIndex = 2;
			this.radioButtonImportData.TabStop = true;
			this.radioButtonImportData.Text = "Import data to build new databanks";
			this.radioButtonImportData.CheckedChanged += new System.EventHandler(this.radioButtonImportData_CheckedChanged);
			// 
			// radioButtonCloneDatabanks
			// 
			this.radioButtonCloneDatabanks.Location = new System.Drawing.Point(24, 56);
			this.radioButtonCloneDatabanks.Name = "radioButtonCloneDatabanks";
			this.radioButtonCloneDatabanks.Size = new System.Drawing.Size(160, 24);
			this.radioButtonCloneDatabanks.TabIndex = 1;
			this.radioButtonCloneDatabanks.Text = "Clone selected databanks";
			this.radioButtonCloneDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonCloneDatabanks_CheckedChanged);
			// 
			// radioButtonAddNewDatabanks
			// 
			this.radioButtonAddNewDatabanks.Location = new System.Drawing.Point(24, 24);
			this.radioButtonAddNewDatabanks.Name = "radioButtonAddNewDatabanks";
			this.radioButtonAddNewDatabanks.Size = new System.Drawing.Size(128, 16);
			this.radioButtonAddNewDatabanks.TabIndex = 0;
			this.radioButtonAddNewDatabanks.Text = "Add new databanks";
			this.radioButtonAddNewDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonAddNewDatabanks_CheckedChanged);
			// 
			// comboBoxExistingDatabases
			// 
			this.comboBoxExistingDatabases.Location = new System.Drawing.Point(40, 48);
			this.comboBoxExistingDatabases.Name = "comboBoxExistingDatabases";
			this.comboBoxExistingDatabases.Size = new System.Drawing.Size(240, 21);
			this.comboBoxExistingDatabases.TabIndex = 0;
			this.comboBoxExistingDatabases.SelectedIndexChanged += new System.EventHandler(this.comboBoxExistingDatabases_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Existing databases:";
			// 
			// ApedModifyDatabaseOptionsCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxSelectDatabase,
																		  this.groupBoxTitle});
			this.Name = "ApedModifyDatabaseOptionsCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.Load += new System.EventHandler(this.ApedModifyDatabaseOptionsCtl_Load);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectDatabase.ResumeLayout(false);
			this.groupBoxModificationOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private void ApedModifyDatabaseOptionsCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void comboBoxExistingDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Choosing a database resets the option to Import data. The assignments below make the
			// final case CaseSeven whatever the radio handlers set. If Import data was already
			// checked, only the call below reports it.
			radioButtonImportData.Checked = true;
			myDatabanksOption = ApedDatabanksOption.Data;
			myWizardCase = ApedWizardCase.CaseSeven;
			OnRadioButtonClicked();
		}

		/// <summary>
		/// RadioButton raises CheckedChanged on both checking and unchecking, and these handlers do
		/// not test Checked. One switch between options therefore runs two handlers and raises
		/// RadioButtonClicked twice.
		/// </summary>
		private void radioButtonAddNewDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			myWizardCase = ApedWizardCase.CaseFive;
			myDatabanksOption = ApedDatabanksOption.New;
			OnRadioButtonClicked();
		}

		private void radioButtonCloneDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			myWizardCase = ApedWizardCase.CaseSix;
			myDatabanksOption = ApedDatabanksOption.Clone;
			OnRadioButtonClicked();
		}

		private void radioButtonImportData_CheckedChanged(object sender, System.EventArgs e)
		{
			myWizardCase = ApedWizardCase.CaseSeven;
			myDatabanksOption = ApedDatabanksOption.Data;
			OnRadioButtonClicked();
		}

		private void OnRadioButtonClicked()
		{
			if(RadioButtonClicked != null)
			{
				RadioButtonClicked(this,myWizardCase );
			}
		}
		/// <summary>
		/// Read-only and not raised as an event; callers read it to learn the case last reported.
		/// </summary>
		public ApedWizardCase WizardCase
		{
			get
			{
				return myWizardCase;
			}
		}
	}
}
