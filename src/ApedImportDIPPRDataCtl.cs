/*
 * Lays out a fixed 470 by 300 wizard page with a title band, a path text box and a Browse button.
 * It also starts the page's open-file dialog in the folder held by GlobalControl.sharedFilePath.
 * All layout is built in InitializeComponent, and the constructor adds only the dialog's start
 * folder.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ApedImportDIPPRDataCtl.
	/// </summary>
	public class ApedImportDIPPRDataCtl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The title group box sits at (-2, -6) and is as wide as the page, so its left and top
		/// edges fall outside the visible area.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox textBoxDIPPRData;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;

		public ApedImportDIPPRDataCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, which creates openFileDialog1. The path is read
			// once here, so later changes to sharedFilePath do not reach this dialog.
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
            this.textBoxDIPPRData = new System.Windows.Forms.TextBox();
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
            this.labelTitle.Text = "Import DIPPR Database:";
            // 
            // textBoxDIPPRData
            // 
            this.textBoxDIPPRData.Location = new System.Drawing.Point(40, 136);
            this.textBoxDIPPRData.Name = "textBoxDIPPRData";
            this.textBoxDIPPRData.Size = new System.Drawing.Size(312, 20);
            this.textBoxDIPPRData.TabIndex = 1;
            this.textBoxDIPPRData.Text = "";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(360, 136);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // ApedImportDIPPRDataCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonBrowse,
            this.textBoxDIPPRData,
            this.groupBoxTitle});
            this.Name = "ApedImportDIPPRDataCtl";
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
