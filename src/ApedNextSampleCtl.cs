/*
 * A wizard page that shows only a title band. Constructing it sets the shared ApedGlobal.bCheck
 * flag to true, and each time the page becomes visible it reruns its Load handler.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ApedNextSampleCtl.
	/// </summary>
	public class ApedNextSampleCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.ComponentModel.Container components = null;

		public ApedNextSampleCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Set on every construction, after the controls exist, so creating any instance of
			// this page resets the flag for all readers of ApedGlobal.
			ApedGlobal.bCheck = true;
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
			this.labelTitle.Text = "This is a title label.";
			// 
			// ApedNextSampleCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxTitle});
			this.Name = "ApedNextSampleCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedNextSampleCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedNextSampleCtl_Load);
			this.Leave += new System.EventHandler(this.ApedNextSampleCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		 private void ApedNextSampleCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedNextSampleCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedNextSampleCtl_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged fires on both show and hide. Only showing reruns the Load handler, so
			// its work repeats each time the page is displayed rather than once.
			if(this.Visible == true)
			{
				ApedNextSampleCtl_Load(sender,e);
			}
		}
	}
}
