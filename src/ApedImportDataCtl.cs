/*
 * Turns three check boxes into three bool flags and reports them together. Each box's
 * CheckedChanged handler copies its state into its field and raises CheckedBoxClicked with an
 * ArrayList of all three flags, in the order DFMS/MMTBS, molecular structure, DIPPR. On Load the
 * DFMS/MMTBS box is checked, so the listener starts with that import selected.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
  
	/// <summary>
	/// Summary description for ApedImportDataCtl.
	/// </summary>
	public class ApedImportDataCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.CheckBox checkBoxDFMSFiles;
		private System.Windows.Forms.CheckBox checkBoxMoleStruct;
		private System.Windows.Forms.CheckBox checkBoxDIPPRData;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These mirror the three boxes and fix the event list's order: index 0, 1 and 2
		/// respectively.
		/// </summary>
		private bool mybDFMSFiles;
		private bool mybMoleStruct;
		private bool mybDIPPRData;

		public event ApedCheckEventHandler CheckedBoxClicked;

		public ApedImportDataCtl()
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
			this.checkBoxDFMSFiles = new System.Windows.Forms.CheckBox();
			this.checkBoxMoleStruct = new System.Windows.Forms.CheckBox();
			this.checkBoxDIPPRData = new System.Windows.Forms.CheckBox();
			this.groupBoxTitle.SuspendLayout();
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
			this.labelTitle.Location = new System.Drawing.Point(80, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(304, 32);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Import DFMS/MMTBS files, Molecular Structure Database, and DIPPR Database to buil" +
				"d new databanks:";
			// 
			// checkBoxDFMSFiles
			// 
			this.checkBoxDFMSFiles.Location = new System.Drawing.Point(128, 80);
			this.checkBoxDFMSFiles.Name = "checkBoxDFMSFiles";
			this.checkBoxDFMSFiles.Size = new System.Drawing.Size(176, 24);
			this.checkBoxDFMSFiles.TabIndex = 1;
			this.checkBoxDFMSFiles.Text = "Import DFMS/MMTBS files";
			this.checkBoxDFMSFiles.CheckedChanged += new System.EventHandler(this.checkBoxDFMSFiles_CheckedChanged);
			// 
			// checkBoxMoleStruct
			// 
			this.checkBoxMoleStruct.Location = new System.Drawing.Point(128, 140);
			this.checkBoxMoleStruct.Name = "checkBoxMoleStruct";
			this.checkBoxMoleStruct.Size = new System.Drawing.Size(216, 24);
			this.checkBoxMoleStruct.TabIndex = 2;
			this.checkBoxMoleStruct.Text = "Import Molecular Structure Database";
			this.checkBoxMoleStruct.CheckedChanged += new System.EventHandler(this.checkBoxMoleStruct_CheckedChanged);
			// 
			// checkBoxDIPPRData
			// 
			this.checkBoxDIPPRData.Location = new System.Drawing.Point(128, 200);
			this.checkBoxDIPPRData.Name = "checkBoxDIPPRData";
			this.checkBoxDIPPRData.Size = new System.Drawing.Size(160, 24);
			this.checkBoxDIPPRData.TabIndex = 3;
			this.checkBoxDIPPRData.Text = "Import DIPPR Data";
			this.checkBoxDIPPRData.CheckedChanged += new System.EventHandler(this.checkBoxDIPPRData_CheckedChanged);
			// 
			// ApedImportDataCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.checkBoxDIPPRData,
																		  this.checkBoxMoleStruct,
																		  this.checkBoxDFMSFiles,
																		  this.groupBoxTitle});
			this.Name = "ApedImportDataCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.Load += new System.EventHandler(this.ApedImportDataCtl_Load);
			this.Enter += new System.EventHandler(this.ApedImportDataCtl_Enter);
			this.Leave += new System.EventHandler(this.ApedImportDataCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		#region Activate DFMSFile Checkbox 
		private void checkBoxDFMSFiles_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxDFMSFiles.Checked == true)
			{
				mybDFMSFiles = true;
			}
			else
			{
				mybDFMSFiles = false;
			}

			// Raised on unchecking as well as checking, so listeners get the full current set, not
			// just the box that changed.
			this.OnCheckedBoxClicked();
		}
		#endregion
		#region Activate MoleStruct Checkbox
		private void checkBoxMoleStruct_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxMoleStruct.Checked == true)
			{
				mybMoleStruct = true;
			}
			else
			{
				mybMoleStruct = false;
			}

			this.OnCheckedBoxClicked();
		}
		#endregion
		#region Activate DIPPRData Checkbox
		private void checkBoxDIPPRData_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBoxDIPPRData.Checked == true)
			{
				mybDIPPRData = true;
			}
			else
			{
				mybDIPPRData = false;
			}

			this.OnCheckedBoxClicked();
		
		}
		#endregion
		private void OnCheckedBoxClicked()
		  {

		    if(CheckedBoxClicked != null)
			  {
			    // A new list is built for each call, so a listener that kept an earlier list is
			    // not affected. With only DFMS/MMTBS checked, the list holds true, false, false.
			    ArrayList myArray = new ArrayList();
				myArray.Add(mybDFMSFiles);
				myArray.Add(mybMoleStruct);
				myArray.Add(mybDIPPRData);
			    CheckedBoxClicked(this,myArray);
			  }
        }

		private void ApedImportDataCtl_Leave(object sender, System.EventArgs e)
		{
		}

	
		private void ApedImportDataCtl_Load(object sender, System.EventArgs e)
		{
			// When the box starts unchecked, this assignment raises CheckedChanged, whose handler
			// already sets the field and raises the event. Listeners are therefore notified twice
			// on Load with the same values.
			checkBoxDFMSFiles.Checked = true;
			mybDFMSFiles = true;
			this.OnCheckedBoxClicked();
		}

		private void ApedImportDataCtl_Enter(object sender, System.EventArgs e)
		{
		}
		

	}  // end of class
}  // end of namespace
