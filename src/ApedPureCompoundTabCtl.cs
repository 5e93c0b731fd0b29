/*
 * Hosts a TabControl that fills the control, with one page holding an ApedPureCompoundScalarCtl
 * and another holding an ApedPureCompoundTDependentCtl. The TabControl is kept in proportion on
 * resize. The constructor builds the layout and then caches the proportional bounds of the direct
 * children; each Resize event passes that cache to ApedGlobal.ResizeControls and repaints. The
 * controls on the pages are not in this cache, and each of them is anchored on all four sides.
 */
namespace BelneLia.APED.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ApedPureCompoundTabCtl : UserControl
    {
        private TabControl tabControl1;
        private TabPage tabPageScalar;
        private TabPage tabPageTDependent;
        private ApedPureCompoundScalarCtl apedPureCompoundScalarCtl1;
        private ApedPureCompoundTDependentCtl apedPureCompoundTDependentCtl1;
        private Container components;
        private Control.ControlCollection controls;
        private SortedList controlIndexs;
        private SortedList controlBounds;
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        // Save original sizes and locations of controls
        private void SaveOrigBounds()
        {
            // Child bounds are keyed by TabIndex, so duplicate tab indexes among the direct
            // children make SortedList.Add throw an ArgumentException.
            controlIndexs = new SortedList();
            controlBounds = new SortedList();
            controls = Controls;
            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];
            int width = this.Bounds.Width;
            int height = this.Bounds.Height;
            int index = 0;

            // Save original bounds and tabIndexes
            foreach (Control aControl in controls)
            {
                int tabIndex = aControl.TabIndex;
                controlIndexs.Add(tabIndex, index);
                controlBounds.Add(tabIndex, aControl.Bounds);
                // With tabControl1 as the only direct child, at 0,0 and 544 by 416 in a 544 by 416
                // parent, this stores left 0, width 1, right 0, top 0, height 1 and bottom 0.
                controlLefts[index]   = (double) aControl.Left / (double) width;
                controlWidths[index]  = (double) aControl.Width / (double) width;
                controlRights[index]  = (double) (width - aControl.Left - aControl.Width) / (double) width;
                controlTops[index]    = (double) aControl.Top / (double) height;
                controlHeights[index] = (double) aControl.Height / (double) height;
                controlBottoms[index] = (double) (height - aControl.Top - aControl.Height) / (double) height;

                index++;
            }
        }

      // Reposition and resize controls after the form is resized
      private void OnResize(object sender, EventArgs e)
        {
            // Resize handling is skipped until SaveOrigBounds has assigned controls.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls,
                        controlIndexs, controlBounds,
                        controlLefts, controlWidths, controlRights,
                        controlTops, controlHeights, controlBottoms);

                this.Refresh();
            }
        }

        public ApedPureCompoundTabCtl()
        {
            // Order matters: SaveOrigBounds measures the child that InitializeComponent adds, so
            // swapping the two calls would size the ratio arrays for no children.
            InitializeComponent();
            SaveOrigBounds();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageScalar = new System.Windows.Forms.TabPage();
            this.tabPageTDependent = new System.Windows.Forms.TabPage();
            this.apedPureCompoundScalarCtl1 = new BelneLia.APED.Controls.ApedPureCompoundScalarCtl();
            this.apedPureCompoundTDependentCtl1 = new BelneLia.APED.Controls.ApedPureCompoundTDependentCtl();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageScalar);
            this.tabControl1.Controls.Add(this.tabPageTDependent);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(544, 416);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageScalar
            // 
            this.tabPageScalar.Controls.Add(this.apedPureCompoundScalarCtl1);
            this.tabPageScalar.Location = new System.Drawing.Point(4, 22);
            this.tabPageScalar.Name = "tabPageScalar";
            this.tabPageScalar.Size = new System.Drawing.Size(536, 390);
            this.tabPageScalar.TabIndex = 0;
            this.tabPageScalar.Text = "Scalar";
            this.tabPageScalar.Click += new System.EventHandler(this.tabPageScalar_Click);
            // 
            // tabPageTDependent
            // 
            this.tabPageTDependent.Controls.Add(this.apedPureCompoundTDependentCtl1);
            this.tabPageTDependent.Location = new System.Drawing.Point(4, 22);
            this.tabPageTDependent.Name = "tabPageTDependent";
            this.tabPageTDependent.Size = new System.Drawing.Size(536, 390);
            this.tabPageTDependent.TabIndex = 1;
            this.tabPageTDependent.Text = "T-Dependent";
            this.tabPageTDependent.Click += new System.EventHandler(this.tabPageTDependent_Click);
            // 
            // apedPureCompoundScalarCtl1
            // 
            this.apedPureCompoundScalarCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apedPureCompoundScalarCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPureCompoundScalarCtl1.Name = "apedPureCompoundScalarCtl1";
            this.apedPureCompoundScalarCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPureCompoundScalarCtl1.TabIndex = 0;
            // 
            // apedPureCompoundTDependentCtl1
            // 
            this.apedPureCompoundTDependentCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apedPureCompoundTDependentCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPureCompoundTDependentCtl1.Name = "apedPureCompoundTDependentCtl1";
            this.apedPureCompoundTDependentCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPureCompoundTDependentCtl1.TabIndex = 0;
            // 
            // ApedPureCompoundTabCtl
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "ApedPureCompoundTabCtl";
            this.Size = new System.Drawing.Size(544, 416);
            this.Resize += new System.EventHandler(this.OnResize);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabControl1_Click(object sender, EventArgs e)
        {
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabPageScalar_Click(object sender, EventArgs e)
        {
        }

        private void tabPageTDependent_Click(object sender, EventArgs e)
        {
        }
    }
}
