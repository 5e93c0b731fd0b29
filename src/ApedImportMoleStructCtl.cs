/*
 * Lays out a fixed 470 by 300 wizard page with a title band, a path text box and a Browse button
 * for the molecular structure database. The constructor points the page's open-file dialog at the
 * folder held by GlobalControl.sharedFilePath.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ApedImportMoleStructCtl.
	/// </summary>
	public class ApedImportMoleStructCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxMoleStruct;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;
		
		public ApedImportMoleStructCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
           // Must come after InitializeComponent, which creates openFileDialog1. The folder is
           // copied once at construction, so later changes to sharedFilePath do not affect this
           // page.
           openFileDialog1.InitialDirectory = GlobalControl.sharedFilePath;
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
			this.textBoxMoleStruct = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
			this.labelTitle.Location = new System.Drawing.Point(80, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(304, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Import Molecular Structure Database:";
			// 
			// textBoxMoleStruct
			// 
			this.textBoxMoleStruct.Location = new System.Drawing.Point(48, 136);
			this.textBoxMoleStruct.Name = "textBoxMoleStruct";
			this.textBoxMoleStruct.Size = new System.Drawing.Size(296, 20);
			this.textBoxMoleStruct.TabIndex = 1;
			this.textBoxMoleStruct.Text = "";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(352, 136);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// ApedImportMoleStructCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonBrowse,
																		  this.textBoxMoleStruct,
																		  this.groupBoxTitle});
			this.Name = "ApedImportMoleStructCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.groupBoxTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
		}
	
	}
}
