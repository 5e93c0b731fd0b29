/*
 * A user control that records its direct children's bounds and fractional positions at
 * construction, and on each later Resize passes them to ApedGlobal.ResizeControls and repaints.
 * InitializeComponent adds no children, so at construction the ratio arrays have length zero,
 * while controls still refers to the live Controls collection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelneLia.APED.Controls {
	/// <summary>
	/// Summary description for ApedBinaryDataGeneralCtl.
	/// </summary>
	public class ApedBinaryDataGeneralCtl : System.Windows.Forms.UserControl {
		private System.ComponentModel.Container components;
        private System.Windows.Forms.Control.ControlCollection controls;
        /// <summary>
        /// Keyed by child TabIndex: controlIndexs maps to the array slot and controlBounds to the
        /// bounds at save time, so TabIndex values must be distinct or SortedList.Add throws.
        /// </summary>
        private SortedList controlIndexs;
        private SortedList controlBounds;
        /// <summary>
        /// One fraction of the control's width or height per child present at construction; only
        /// SaveOrigBounds allocates these arrays, so they keep that length if children are added
        /// later.
        /// </summary>
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        private void SaveOrigBounds() {
            controlIndexs = new SortedList();
            controlBounds = new SortedList();

            controls = this.Controls;
            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];

            int width = this.Bounds.Width;
            int height = this.Bounds.Height;

            int index = 0;
            foreach (Control item in controls) {
                int looksFunny = item.TabIndex;
                controlIndexs.Add(looksFunny, index);
                controlBounds.Add(looksFunny, item.Bounds);

                controlLefts[index] = (double)item.Left / width;
                controlWidths[index] = (double)item.Width / width;
                // For a child at Left 8 with Width 504 in a 520-wide control, this gives left
                // 8/520 ≈ 0.015, width ≈ 0.969 and right 8/520 ≈ 0.015.
                controlRights[index] = (double)(width - item.Left - item.Width) / width;
                controlTops[index] = (double)item.Top / height;
                controlHeights[index] = (double)item.Height / height;
                controlBottoms[index] = (double)(height - item.Top - item.Height) / height;
                index++;
            }
        }

		private void OnResize(object sender, System.EventArgs e) {
            // Skips any Resize raised before SaveOrigBounds has assigned controls.
            if (controls != null) {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts,
                        controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
        }

		public ApedBinaryDataGeneralCtl() {
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();
            SaveOrigBounds();

		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
this.Name = "ApedBinaryDataGeneralCtl";
this.Size = new System.Drawing.Size(520, 376);
this.Resize += new System.EventHandler(this.OnResize);

		}
		#endregion
	}
}
