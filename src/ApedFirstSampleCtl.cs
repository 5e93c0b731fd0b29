using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedFirstSampleCtl.
	/// </summary>
	public class ApedFirstSampleCtl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ApedFirstSampleCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released; there are no unmanaged resources to free.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			// 
			// ApedFirstSampleCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ApedFirstSampleCtl";
			this.Size = new System.Drawing.Size(470, 300);
		}
		#endregion
	}
}
