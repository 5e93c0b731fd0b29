/*
 * A wizard page with a two-line title label and nothing else. Building it sets the shared
 * ApedGlobal.bCheck flag to true, and the Load handler runs again whenever the page becomes
 * visible.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ApedNextTwoLinesCtl.
	/// </summary>
	public class ApedNextTwoLinesCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.ComponentModel.Container components = null;

		public ApedNextTwoLinesCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs for every new instance, so constructing this page sets the global flag back to
			// true regardless of earlier changes.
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
			this.labelTitle.Location = new System.Drawing.Point(80, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(304, 32);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Import DFMS/MMTBS files, Molecular Structure Database, and DIPPR Database to buil" +
				"d new databanks:";
			// 
			// ApedNextTwoLinesCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBoxTitle});
			this.Name = "ApedNextTwoLinesCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedNextTwoLinesCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedNextTwoLinesCtl_Load);
			this.Leave += new System.EventHandler(this.ApedNextTwoLinesCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Events
		private void ApedNextTwoLinesCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedNextTwoLinesCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedNextTwoLinesCtl_VisibleChanged(object sender, EventArgs e)
		{
			// Visible is tested because VisibleChanged is also raised when the page is hidden.
			// Each showing repeats the Load work, not only the first.
			if(this.Visible == true)
			{
				ApedNextTwoLinesCtl_Load(sender,e);
			}
		}
		#endregion
	}
}
