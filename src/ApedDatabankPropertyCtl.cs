/*
 * Gives a 520x376 user control that keeps child controls in proportion when it is resized. The
 * constructor builds the designer layout, which has no children, and then records fractional
 * bounds. OnResize forwards those records, here all empty, to ApedGlobal.ResizeControls and
 * repaints.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedDatabankPropertyCtl.
	/// </summary>
	public class ApedDatabankPropertyCtl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Remains null until SaveOrigBounds, so OnResize knows whether proportions exist yet.
		/// </summary>
		private Control.ControlCollection controls = null;
		private SortedList controlIndexs = null;		
		private SortedList controlBounds = null;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;		
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;		
		/// <summary>
		/// Stores every direct child's bounds keyed by TabIndex, plus its edges divided by this
		/// control's width or height. With zero children the arrays are empty.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;			
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];			
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];			
			int formWidth = this.Bounds.Width;
			int formHeight = this.Bounds.Height;			
			int i = 0;			
			foreach(Control c in controls)
			{
				// A repeated TabIndex among direct children would make SortedList.Add throw
				// ArgumentException.
				int tb = c.TabIndex;
				controlIndexs.Add(tb, i);
				controlBounds.Add(tb, c.Bounds);
				controlLefts[i] = (double)c.Left / formWidth;
				controlWidths[i] = (double)c.Width / formWidth;
				controlRights[i] = (double)(formWidth - c.Left - c.Width) / formWidth;
				controlTops[i] = (double)c.Top / formHeight;
				controlHeights[i] = (double)c.Height / formHeight;
				controlBottoms[i] = (double)(formHeight - c.Top - c.Height) / formHeight;
				i++;
			}			
		}
		private void OnResize(object sender, EventArgs e)
		{			
			// Resize events before SaveOrigBounds has run are ignored.
			if(controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
					controlLefts, controlWidths, controlRights, controlTops,
					controlHeights, controlBottoms);
				Refresh();			
			}
		}

		/// <summary>
		/// Constructor: Initilaizes ApedDatabankPropertyCtrl.
		/// </summary>
		public ApedDatabankPropertyCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Has to follow InitializeComponent, so the recorded fractions come from the designer
			// size.
			SaveOrigBounds();			
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			// 
			// ApedDatabankPropertyCtl
			// 
			this.Name = "ApedDatabankPropertyCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Resize += new System.EventHandler(this.OnResize);

		}
		#endregion

	}
}
