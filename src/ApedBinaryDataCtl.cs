/*
 * Lays out a tab control with a single General page that holds an ApedBinaryDataGeneralCtl, and
 * keeps the direct children proportionally placed when the control is resized. The constructor
 * builds the children in InitializeComponent. SaveOrigBounds then records each child's original
 * bounds and its position as fractions of the control's size. OnResize passes that recorded state
 * to ApedGlobal.ResizeControls and repaints. SaveOrigBounds must run after InitializeComponent,
 * because it reads the children and the designer size that are in place by then.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelneLia.APED.Controls {
	/// <summary>
	/// Summary description for ApedBinaryDataCtl.
	/// </summary>
	public class ApedBinaryDataCtl : System.Windows.Forms.UserControl {
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageGeneral;
        private BelneLia.APED.Controls.ApedBinaryDataGeneralCtl apedBinaryDataGeneralCtl1;
		private System.ComponentModel.Container components;

        private System.Windows.Forms.Control.ControlCollection controls;
        /// <summary>
        /// Both lists are keyed by each child's TabIndex: controlIndexs gives the child's slot in
        /// the ratio arrays, and controlBounds gives its bounds at save time.
        /// </summary>
        private SortedList controlIndexs;
        private SortedList controlBounds;
        /// <summary>
        /// Each array holds one fraction per direct child, in collection order; left, width and
        /// right are divided by the control's width, and top, height and bottom by its height.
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
                // SortedList.Add throws on a key already present, so direct children must have
                // distinct TabIndex values.
                controlIndexs.Add(looksFunny, index);
                controlBounds.Add(looksFunny, item.Bounds);

                controlLefts[index] = (double)item.Left / width;
                controlWidths[index] = (double)item.Width / width;
                // Right is the gap to the right edge; the only child here, tabControl1 at (0,0)
                // sized 544x416 in a 544x416 control, gives left 0, width 1 and right 0.
                controlRights[index] = (double)(width - item.Left - item.Width) / width;
                controlTops[index] = (double)item.Top / height;
                controlHeights[index] = (double)item.Height / height;
                controlBottoms[index] = (double)(height - item.Top - item.Height) / height;
                index++;
            }
        }

		private void OnResize(object sender, System.EventArgs e) {
            // controls stays null until SaveOrigBounds runs, so a Resize raised before that point
            // is ignored.
            if (controls != null) {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts,
                        controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
        }

		public ApedBinaryDataCtl() {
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
this.tabControl1 = new System.Windows.Forms.TabControl();
this.tabPageGeneral = new System.Windows.Forms.TabPage();
this.apedBinaryDataGeneralCtl1 = new BelneLia.APED.Controls.ApedBinaryDataGeneralCtl();
this.tabControl1.SuspendLayout();
this.SuspendLayout();
// 
// tabControl1
// 
this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
this.tabControl1.Controls.Add(this.tabPageGeneral);
this.tabControl1.Location = new System.Drawing.Point(0, 0);
this.tabControl1.Name = "tabControl1";
this.tabControl1.SelectedIndex = 0;
this.tabControl1.Size = new System.Drawing.Size(544, 416);
this.tabControl1.TabIndex = 0;
this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
// 
// tabPageGeneral
// 
this.tabPageGeneral.Controls.Add(this.apedBinaryDataGeneralCtl1);
this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
this.tabPageGeneral.Name = "tabPageGeneral";
this.tabPageGeneral.Size = new System.Drawing.Size(536, 390);
this.tabPageGeneral.TabIndex = 0;
this.tabPageGeneral.Text = "General";
this.tabPageGeneral.Click += new System.EventHandler(this.tabPageGeneral_Click);
// 
// apedBinaryDataGeneralCtl1
// 
this.apedBinaryDataGeneralCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
this.apedBinaryDataGeneralCtl1.Location = new System.Drawing.Point(8, 8);
this.apedBinaryDataGeneralCtl1.Name = "apedBinaryDataGeneralCtl1";
this.apedBinaryDataGeneralCtl1.Size = new System.Drawing.Size(520, 376);
this.apedBinaryDataGeneralCtl1.TabIndex = 0;
// 
// ApedBinaryDataCtl
// 
this.Controls.Add(this.tabControl1);
this.Name = "ApedBinaryDataCtl";
this.Size = new System.Drawing.Size(544, 416);
this.Resize += new System.EventHandler(this.OnResize);
this.tabControl1.ResumeLayout(false);
this.ResumeLayout(false);

		}
		#endregion
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tabControl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabControl1_TabIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void tabPageGeneral_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
