using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedBinaryParameterCtl.
	/// </summary>
	public class ApedBinaryParameterCtl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>Contained controls </summary>
		Control.ControlCollection	 controls;
		/// <summary>for resize - sorted collection. Uses form.TabIndex as key and control Index as value in the controls ordered collection </summary>
		private System.Collections.SortedList	controlIndexs;
		/// <summary>for resize - sorted collection. Uses form.TabIndex as key and control Bounds for the value </summary>
		private System.Collections.SortedList	controlBounds;
		/// <summary>for resize -collection - ordered same as the controls ordered collection. 
		///  = Control::Left / form::Width </summary>
		private double[]						controlLefts;
		/// <summary>for resize -collection - ordered same as the controls ordered collection. 
		///  = Control::Width / form::Width </summary>
		private double[]						controlWidths;
		/// <summary>for resize -collectionordered same as the controls ordered collection. 
		///  = (form.Width - Control::Left - Control::Width ) / form::Width </summary>
		private double[]						controlRights;
		/// <summary>for resize -collection - ordered same as the controls ordered collection. 
		///  = Control::Top / form::Height </summary>
		private double[]						controlTops;
		/// <summary>for resize -collection - ordered same as the controls ordered collection. 
		///  = Control::Height / form::Height </summary>
		private double[]						controlHeights;
		/// <summary>for resize -collectionordered same as the controls ordered collection. 
		///  = (form.Height - Control::Top - Control::Height ) / form::Height</summary>
		private double[]						controlBottoms;

		/// <summary> 
		/// save original bounds of all controls on the tab - for resize! </summary>
		private void SaveOrigBounds( )
		{
			controlIndexs  = new SortedList( );
			controlBounds  = new SortedList( );
			controls = this.Controls;
			controlLefts	= new double[controls.Count];
			controlWidths	= new double[controls.Count];
			controlRights	= new double[controls.Count];
			controlTops		= new double[controls.Count];
			controlHeights	= new double[controls.Count];
			controlBottoms	= new double[controls.Count];
			// A zero width or height makes every ratio below NaN or infinity, so the panel must
			// have a non-empty size when this runs.
			int w = this.Bounds.Width;
			int h = this.Bounds.Height;
			int i = 0;
			// The index i follows the enumeration order of Controls, so the six ratio arrays share
			// that order with controlIndexs values.
			foreach( Control ctl in controls ) 
			{
				int tabIndex = ctl.TabIndex;
				// SortedList.Add throws ArgumentException on a duplicate key, so every child
				// control must have a distinct TabIndex or construction fails.
				controlIndexs.Add( tabIndex, i );
				controlBounds.Add( tabIndex, ctl.Bounds );
				// The cast to double comes before the divide; without it integer division would
				// give 0 for every control narrower than the panel. Example: Left 136 on the
				// designer width 544 gives 0.25.
				controlLefts [i]	= (double)ctl.Left/w;
				controlWidths[i]	= (double)ctl.Width/w;
				// Left, width and right shares add up to 1 for each control, e.g. 0.25 + 0.5 +
				// 0.25 on a 544 wide panel.
				controlRights[i]	= (double)(w - ctl.Left - ctl.Width)/w;
				controlTops  [i]	= (double)ctl.Top/h;
				controlHeights[i]	= (double)ctl.Height/h;
				controlBottoms[i]	= (double)(h - ctl.Top - ctl.Height)/h;
				i++;
			}
		}

		/// <summary> 
		/// resize controls, in response to resize of the Tab page - 
		/// called from windows event handler (resize) </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
            // Resize can fire inside InitializeComponent when Size is set, before SaveOrigBounds
            // has filled the collections; this guard skips that call.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
                    controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                Refresh();
            }
		}

		public ApedBinaryParameterCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent so the ratios come from the designer size and
			// layout; later edits to that method change the baseline for all resizing.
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
		// Note: Do not modify the contents of this method with the code editor; the control resizing
		// uses the component designer generated bounds(!) for bounds calculations

		private void InitializeComponent()
		{
			// 
			// ApedBinaryParameterCtl
			// 
			this.Name = "ApedBinaryParameterCtl";
			this.Size = new System.Drawing.Size(544, 416);
			this.Resize += new EventHandler(this.OnResize);
		}
		#endregion
	}
}
