/*
 * A blank user control that carries only proportional-resize logic. It re-captures the layout of
 * its children each time one is added.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    public class ApedPureCompoundScalarCtl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;

        public ApedPureCompoundScalarCtl()
        {
            InitializeComponent();
            SaveOrigBounds();
        }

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

        #region Code region for the form to be resized properly
        Control.ControlCollection  controls;
        System.Collections.SortedList controlIndexs,controlBounds;
        private double[] controlLefts,controlWidths,controlRights; 
        private double[] controlTops,controlHeights,controlBottoms; 
			
        /// <summary>
        /// Stores each child's left, width, right, top, height and bottom as fractions of the
        /// current size. Children are keyed by TabIndex, so a duplicate TabIndex makes
        /// SortedList.Add throw.
        /// </summary>
        private void SaveOrigBounds() 
        {
            int formWidth, formHeight;
            controlIndexs	  =new System.Collections.SortedList();
            controlBounds	  =new System.Collections.SortedList();
            controls        =this.Controls;
            controlLefts	  =new double[controls.Count];
            controlWidths	  =new double[controls.Count];
            controlRights	  =new double[controls.Count];
            controlTops		  =new double[controls.Count];
            controlHeights	=new double[controls.Count];
            controlBottoms	=new double[controls.Count];


            formWidth =this.Bounds.Width;
            formHeight=this.Bounds.Height;
            int index=0;
            foreach (Control c in controls)
            {
                int tab=c.TabIndex;
                controlIndexs.Add(tab,index);
                controlBounds.Add(tab,c.Bounds);
				
                controlLefts[index]   =(double) c.Left/ (double) formWidth;
                controlWidths[index]  =(double) c.Width / (double) formWidth;
                controlRights[index]  =(double) (formWidth- c.Left-c.Width) / (double) formWidth;					
                controlTops[index]    =(double) c.Top/ (double) formHeight;
                controlHeights[index] =(double) c.Height/(double) formHeight;
                controlBottoms[index] =(double) (formHeight- c.Top-c.Height) / (double) formHeight;							
                index++;
            }
        } 

        /// <summary>
        /// Recapturing on every add means children added after construction are also scaled. Their
        /// fractions are measured against the size at the moment they are added, not the designed
        /// size.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            SaveOrigBounds();
        }
			
        void OnResize(object sender, EventArgs e)
        {
            // Controls stays null until the first SaveOrigBounds call, so early Resize events are
            // ignored.
            if(controls!=null)
            {
                ApedGlobal.ResizeControls(this,controls,controlIndexs,controlBounds,controlLefts,
                                          controlWidths,controlRights, controlTops,controlHeights,controlBottoms);

                this.Refresh();
            }
        }
        #endregion
			#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Name = "ApedPureCompoundScalarCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Resize += new System.EventHandler(this.OnResize);

		}
		#endregion
    }
}
