/*
 * Keeps this user control's children in proportion to its size. The constructor sets the size and
 * wires OnResize, then SaveOrigBounds stores each child's position and size as fractions of the
 * control. Each resize passes those fractions, with the TabIndex-keyed lists, to
 * ApedGlobal.ResizeControls before repainting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedTernaryViewCtl.
	/// </summary>
    public class ApedTernaryViewCtl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays null until SaveOrigBounds has run, so OnResize ignores resizes before then.
        /// </summary>
        private Control.ControlCollection controls;
        /// <summary>
        /// Maps each child's TabIndex to its slot in the six fraction arrays.
        /// </summary>
        private SortedList controlIndexs;
        private SortedList controlBounds;
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        /// <summary>
        /// Children added after this call have no saved fractions.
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

            int globalWidth = this.Bounds.Width;
            int globalHeight = this.Bounds.Height;
            int i = 0;

            foreach (Control control in controls)
            {
                int tabIndex = control.TabIndex;
                // Adding a TabIndex that is already present throws ArgumentException.
                controlIndexs.Add(tabIndex, i);
                controlBounds.Add(tabIndex, control.Bounds);

                controlLefts[i] = (double)control.Left / globalWidth;
                controlWidths[i] = (double)control.Width / globalWidth;
                controlRights[i] = (double)(globalWidth - control.Left - control.Width) / globalWidth;
                // Vertical fractions mirror the horizontal ones. With a height of 376, a child at
                // Top 94 with Height 188 gives 0.25, then 0.5, then a bottom of 0.25. A zero
                // height yields NaN or infinity here instead of an exception.
                controlTops[i] = (double)control.Top / globalHeight;
                controlHeights[i] = (double)control.Height / globalHeight;
                controlBottoms[i] = (double)(globalHeight - control.Top - control.Height) / globalHeight;
                i++;
            }
        }

        private void OnResize(object sender, System.EventArgs e)
        {
            // Does nothing until the fractions have been captured.
            if(controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, 
                    controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
        }

        public ApedTernaryViewCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Save control bounds
            SaveOrigBounds();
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

		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			// 
			// ApedTernaryViewCtl
			// 
			this.Name = "ApedTernaryViewCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Resize += new System.EventHandler (OnResize);
		}
		#endregion
	}
}
