/*
 * Shows a molecular structure in a fixed-size window built around an ActiveX MoleStruct control.
 * Only the constructor that takes a structure string creates and places that control. The
 * parameterless constructor leaves it null, and the Load, Paint and Closing handlers then do
 * nothing. On Load the control is set up and, given a non-empty string, filled from it; Paint
 * clears the control's surface and shows it; Closing disposes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedMoleStructForm.
	/// </summary>
	public class ApedMoleStructForm : System.Windows.Forms.Form
	{
			/// <summary>
			/// Null unless the string constructor ran; every handler checks it before use.
			/// </summary>
			private AxMOLESTRUCTLib.AxMoleStruct axMoleStruct1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// An empty string means no structure is imported on Load.
		/// </summary>
		private string myMoleStr = "";

		public ApedMoleStructForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		public ApedMoleStructForm(string moleStr)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// An empty argument leaves the field empty; a null argument passes this test and is
			// stored, so Load would hand null to the control.
			if (moleStr != "")
			{
				myMoleStr = moleStr;
			}
			// Built outside InitializeComponent and added to Controls by hand; its bounds at (8,
			// 8) with size 344 by 184 fit inside the 360 by 197 client area.
			this.axMoleStruct1 = new AxMOLESTRUCTLib.AxMoleStruct();
			this.axMoleStruct1.AfterImportStructure += new AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEventHandler(this.axMoleStruct1_AfterImportStructure);
			this.axMoleStruct1.TabIndex = 0;
			this.axMoleStruct1.TabStop = true;
			this.axMoleStruct1.SetBounds(8, 8, 344, 184);
			this.Controls.Add( this.axMoleStruct1);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedMoleStructForm));
			this.SuspendLayout();
			// 
			// ApedMoleStructForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 197);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedMoleStructForm";
			this.Text = "Molecular Structure";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedMoleStructForm_Paint);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedMoleStructForm_Closing);
			this.Load += new System.EventHandler(this.ApedMoleStructForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApedMoleStructForm_Load(object sender, System.EventArgs e)
		{
			if (axMoleStruct1 == null)
			{
				return;
			}
			// Setup runs before any structure is imported from the stored string.
			axMoleStruct1.SetupForAped();
			if (myMoleStr != "")
			{
				axMoleStruct1.GetMoleStructFromString(myMoleStr);
			}
		}

		private void ApedMoleStructForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (axMoleStruct1 != null)
			{
				System.Drawing.Rectangle rrr = axMoleStruct1.Bounds;
				//Get a reference to the control's Graphics object
				System.Drawing.Graphics g;
				// A Graphics from CreateGraphics is not owned by the control, so it is disposed
				// right after the clear.
				g = axMoleStruct1.CreateGraphics();
				g.Clear(System.Drawing.SystemColors.Control);
				g.Dispose();
				axMoleStruct1.Show();
			}
		}

		private void ApedMoleStructForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (axMoleStruct1 != null)
			{
				// The handler never sets e.Cancel, so the control is disposed on every close
				// attempt.
				axMoleStruct1.Dispose();
			}
		}

		private void axMoleStruct1_AfterImportStructure(object sender, AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEvent e)
		{
		
		}
	}
}
