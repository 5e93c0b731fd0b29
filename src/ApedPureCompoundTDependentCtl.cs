/*
 * Keeps the child controls of a user control in proportion when it is resized. After the designer
 * setup, the constructor records each child's tab index and original bounds, plus its left, width,
 * right, top, height and bottom as fractions of the parent's size. Each later Resize event hands
 * those cached values to ApedGlobal.ResizeControls and repaints. The cached state is written once,
 * by the constructor, and only read afterwards.
 */
namespace BelneLia.APED.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ApedPureCompoundTDependentCtl : UserControl
    {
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
            // Each child is keyed by its TabIndex in both sorted lists, so two children sharing a
            // tab index make SortedList.Add throw an ArgumentException; the arrays are sized from
            // the child count at this moment.
            controlIndexs = new SortedList();
            controlBounds = new SortedList();
            controls = Controls;
            controlLefts   = new double[controls.Count];
            controlWidths  = new double[controls.Count];
            controlRights  = new double[controls.Count];
            controlTops    = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];
            int width = Bounds.Width;
            int height = Bounds.Height;
            int index = 0;

            // Save original bounds and tabIndexes
            foreach (Control aControl in controls)
            {
                int tabIndex = aControl.TabIndex;
                controlIndexs.Add(tabIndex, index);
                controlBounds.Add(tabIndex, aControl.Bounds);
                // Each ratio is a fraction of the parent's Bounds; for example a child at Left 8
                // and Width 504 in a 520-wide parent stores 8/520 ≈ 0.015, 504/520 ≈ 0.969 and a
                // right margin of 8/520 ≈ 0.015.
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
            // controls stays null until SaveOrigBounds has run, so a Resize raised before the
            // ratios exist is ignored.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls,
                        controlIndexs, controlBounds,
                        controlLefts, controlWidths, controlRights,
                        controlTops, controlHeights, controlBottoms);

                this.Refresh();
            }
        }

        public ApedPureCompoundTDependentCtl()
        {
            // InitializeComponent must run first so that the 520 by 376 size and any children are
            // in place before SaveOrigBounds measures them.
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
            // 
            // ApedPureCompoundTDependentCtl
            // 
            this.Name = "ApedPureCompoundTDependentCtl";
            this.Size = new System.Drawing.Size(520, 376);
            this.Resize += new System.EventHandler(this.OnResize);
        }
    }
}
