/*
 * Shows source and target database combo boxes and a choice between full-database and
 * selected-databank synchronization. It keeps the current choice in an ApedCloneOption field and
 * passes it to RadioButtonClicked subscribers when the control loads and whenever either radio
 * button changes state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedSynchronizeDatabaseOptionsCtl.
	/// </summary>

	public class ApedSynchronizeDatabaseOptionsCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxSourceDatabases;
		private System.Windows.Forms.Label labelSourceDatabases;
		private System.Windows.Forms.ComboBox comboBoxSourceDatabases;
		private System.Windows.Forms.GroupBox groupBoxSynchronizeOptions;
		private System.Windows.Forms.RadioButton radioButtonFullDatabase;
		private System.Windows.Forms.RadioButton radioButtonSelectedDatabanks;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds Unknown only until Load sets it to Full, before any subscriber is told.
		/// </summary>
		private ApedCloneOption mySynchronizeDatabaseOption = ApedCloneOption.Unknown;

		private System.Windows.Forms.Label labelTargetDatabases;
		private System.Windows.Forms.ComboBox comboBoxTargetDatabases;
		/// <summary>
		/// Subscribers receive this control as sender and the current ApedCloneOption, boxed, as
		/// the second argument.
		/// </summary>
		public event ApedSelectEventHandler RadioButtonClicked;

        /// <summary>
        /// Class constructor
        /// </summary>
		public ApedSynchronizeDatabaseOptionsCtl()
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
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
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
			this.groupBoxSourceDatabases = new System.Windows.Forms.GroupBox();
			this.groupBoxSynchronizeOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonSelectedDatabanks = new System.Windows.Forms.RadioButton();
			this.radioButtonFullDatabase = new System.Windows.Forms.RadioButton();
			this.comboBoxSourceDatabases = new System.Windows.Forms.ComboBox();
			this.labelSourceDatabases = new System.Windows.Forms.Label();
			this.labelTargetDatabases = new System.Windows.Forms.Label();
			this.comboBoxTargetDatabases = new System.Windows.Forms.ComboBox();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSourceDatabases.SuspendLayout();
			this.groupBoxSynchronizeOptions.SuspendLayout();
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
			this.labelTitle.Text = "Select a source database and a target database:";
			// 
			// groupBoxSourceDatabases
			// 
			this.groupBoxSourceDatabases.Controls.AddRange(new System.Windows.Forms.Control[] {
																								  this.comboBoxTargetDatabases,
																								  this.labelTargetDatabases,
																								  this.groupBoxSynchronizeOptions,
																								  this.comboBoxSourceDatabases,
																								  this.labelSourceDatabases});
			this.groupBoxSourceDatabases.Location = new System.Drawing.Point(16, 56);
			this.groupBoxSourceDatabases.Name = "groupBoxSourceDatabases";
			this.groupBoxSourceDatabases.Size = new System.Drawing.Size(440, 224);
			this.groupBoxSourceDatabases.TabIndex = 1;
			this.groupBoxSourceDatabases.TabStop = false;
			this.groupBoxSourceDatabases.Text = "Select databases";
			// 
			// groupBoxSynchronizeOptions
			// 
			this.groupBoxSynchronizeOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																									  this.radioButtonSelectedDatabanks,
																									  this.radioButtonFullDatabase});
			this.groupBoxSynchronizeOptions.Location = new System.Drawing.Point(56, 128);
			this.groupBoxSynchronizeOptions.Name = "groupBoxSynchronizeOptions";
			this.groupBoxSynchronizeOptions.Size = new System.Drawing.Size(200, 80);
			this.groupBoxSynchronizeOptions.TabIndex = 2;
			this.groupBoxSynchronizeOptions.TabStop = false;
			this.groupBoxSynchronizeOptions.Text = "Synchronization option:";
			// 
			// radioButtonSelectedDatabanks
			// 
			this.radioButtonSelectedDatabanks.Location = new System.Drawing.Point(16, 48);
			this.radioButtonSelectedDatabanks.Name = "radioButtonSelectedDatabanks";
			this.radioButtonSelectedDatabanks.Size = new System.Drawing.Size(136, 24);
			this.radioButtonSelectedDatabanks.TabIndex = 1;
			this.radioButtonSelectedDatabanks.Text = "Selected databanks";
			this.radioButtonSelectedDatabanks.CheckedChanged += new System.EventHandler(this.radioButtonSelectedDatabanks_CheckedChanged);
			// 
			// radioButtonFullDatabase
			// 
			this.radioButtonFullDatabase.Checked = true;
			this.radioButtonFullDatabase.Location = new System.Drawing.Point(16, 24);
			this.radioButtonFullDatabase.Name = "radioButtonFullDatabase";
			this.radioButtonFullDatabase.Size = new System.Drawing.Size(104, 16);
			this.radioButtonFullDatabase.TabIndex = 0;
			this.radioButtonFullDatabase.TabStop = true;
			this.radioButtonFullDatabase.Text = "Full database";
			this.radioButtonFullDatabase.CheckedChanged += new System.EventHandler(this.radioButtonFullDatabase_CheckedChanged);
			// 
			// comboBoxSourceDatabases
			// 
			this.comboBoxSourceDatabases.Location = new System.Drawing.Point(56, 40);
			this.comboBoxSourceDatabases.Name = "comboBoxSourceDatabases";
			this.comboBoxSourceDatabases.Size = new System.Drawing.Size(200, 21);
			this.comboBoxSourceDatabases.TabIndex = 1;
			this.comboBoxSourceDatabases.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabases_SelectedIndexChanged);
			// 
			// labelSourceDatabases
			// 
			this.labelSourceDatabases.Location = new System.Drawing.Point(56, 24);
			this.labelSourceDatabases.Name = "labelSourceDatabases";
			this.labelSourceDatabases.Size = new System.Drawing.Size(100, 16);
			this.labelSourceDatabases.TabIndex = 0;
			this.labelSourceDatabases.Text = "Source databases:";
			// 
			// labelTargetDatabases
			// 
			this.labelTargetDatabases.Location = new System.Drawing.Point(56, 72);
			this.labelTargetDatabases.Name = "labelTargetDatabases";
			this.labelTargetDatabases.Size = new System.Drawing.Size(100, 16);
			this.labelTargetDatabases.TabIndex = 3;
			this.labelTargetDatabases.Text = "Target databases:";
			// 
			// comboBoxTargetDatabases
			// 
			this.comboBoxTargetDatabases.Location = new System.Drawing.Point(56, 88);
			this.comboBoxTargetDatabases.Name = "comboBoxTargetDatabases";
			this.comboBoxTargetDatabases.Size = new System.Drawing.Size(200, 21);
			this.comboBoxTargetDatabases.TabIndex = 4;
			this.comboBoxTargetDatabases.SelectedIndexChanged += new System.EventHandler(this.comboBoxTargetDatabases_SelectedIndexChanged);
			// 
			// ApedSynchronizeDatabaseOptionsCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxSourceDatabases,
																		  this.groupBoxTitle});
			this.Name = "ApedSynchronizeDatabaseOptionsCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.Load += new System.EventHandler(this.ApedSynchronizeDatabaseOptionsCtl_Load);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSourceDatabases.ResumeLayout(false);
			this.groupBoxSynchronizeOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBoxSourceDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void ApedSynchronizeDatabaseOptionsCtl_Load(object sender, System.EventArgs e)
		{
			// The designer already checks this button, so assigning true again raises no
			// CheckedChanged; the option is therefore set and announced explicitly here.
			radioButtonFullDatabase.Checked = true;
			mySynchronizeDatabaseOption = ApedCloneOption.Full;
			OnRadioButtonClicked();
		}

		/// <summary>
		/// Checked is not tested, so this runs both when the button becomes checked and when it
		/// becomes unchecked. Switching buttons can therefore raise RadioButtonClicked more than
		/// once.
		/// </summary>
		private void radioButtonFullDatabase_CheckedChanged(object sender, System.EventArgs e)
		{
			mySynchronizeDatabaseOption = ApedCloneOption.Full;
			OnRadioButtonClicked();
		}

		private void radioButtonSelectedDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			mySynchronizeDatabaseOption = ApedCloneOption.Databanks;
			OnRadioButtonClicked();
		}


		private void OnRadioButtonClicked()
		{
			// Nothing is raised when no handler is attached.
			if(RadioButtonClicked != null)
			{
				object obj = mySynchronizeDatabaseOption;
				RadioButtonClicked(this, obj);
			}
		}

		private void comboBoxTargetDatabases_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
