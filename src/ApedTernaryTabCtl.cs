/*
 * Keeps this user control's children in proportion to its size. The constructor sizes the control
 * and wires OnResize, then SaveOrigBounds stores each child's margins and size as fractions of the
 * control. Each resize passes those fractions and the TabIndex-keyed lists to
 * ApedGlobal.ResizeControls and then repaints.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedTernaryTabCtl.
	/// </summary>
    public class ApedTernaryTabCtl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Null until SaveOrigBounds runs, which is what the guard in OnResize tests.
        /// </summary>
        private Control.ControlCollection controls;
        private SortedList controlIndexs;
        /// <summary>
        /// Keyed by TabIndex and holding each child's bounds as they were at capture time.
        /// </summary>
        private SortedList controlBounds;
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        /// <summary>
        /// Records only the children that exist when it is called; any child added afterwards is
        /// not in the arrays.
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
                // A second child with an equal TabIndex makes SortedList.Add throw
                // ArgumentException.
                controlIndexs.Add(tabIndex, i);
                controlBounds.Add(tabIndex, control.Bounds);

                controlLefts[i] = (double)control.Left / globalWidth;
                controlWidths[i] = (double)control.Width / globalWidth;
                // The right and bottom margins are what remains after position plus size. For
                // example, a 544-wide control with a child at Left 0 and Width 272 gives a right
                // fraction of 0.5.
                controlRights[i] = (double)(globalWidth - control.Left - control.Width) / globalWidth;
                controlTops[i] = (double)control.Top / globalHeight;
                controlHeights[i] = (double)control.Height / globalHeight;
                controlBottoms[i] = (double)(globalHeight - control.Top - control.Height) / globalHeight;
                i++;
            }
        }

        private void OnResize(object sender, System.EventArgs e)
        {
            // Skips the call until the fractions exist.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, 
                    controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                // Repaints the control once the children have been repositioned.
                this.Refresh();
            }
        }

        public ApedTernaryTabCtl()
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
            this.Name = "ApedTernaryTabCtl";
            this.Size = new System.Drawing.Size(544, 416);
            this.Resize += new System.EventHandler(OnResize);
        }
        #endregion
	}
}
