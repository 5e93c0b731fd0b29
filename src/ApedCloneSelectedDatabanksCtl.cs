/*
 * Lays out a title band above two list boxes, placed side by side at the left and right, for
 * choosing databanks from a source database to clone; no code here fills the lists or responds to
 * them.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCloneSelectedDatabanksCtl.
	/// </summary>
	public class ApedCloneSelectedDatabanksCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.ListBox listBox1;
 		private System.Windows.Forms.ListBox listBox2;
        private System.ComponentModel.Container components;

		public ApedCloneSelectedDatabanksCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// components is never assigned in InitializeComponent, so the null check skips it and only
		/// base.Dispose runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.groupBoxTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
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
            this.labelTitle.Text = "Select databanks from the source database to be cloned:";
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(24, 56);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 225);
            this.listBox1.TabIndex = 1;
            // 
            // listBox2
            // 
            this.listBox2.Location = new System.Drawing.Point(288, 56);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(120, 225);
            this.listBox2.TabIndex = 2;
            // 
            // ApedCloneSelectedDatabanksCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCloneSelectedDatabanksCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.groupBoxTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
