/*
 * Keeps this user control's child controls in proportion to its size, and implements IApedEdit
 * with members that change nothing. The constructor runs InitializeComponent, which sets the size
 * and wires OnResize. It then runs SaveOrigBounds, which records each child's margins and size as
 * fractions of the control. On every later resize those fractions and the TabIndex-keyed lists go
 * to ApedGlobal.ResizeControls. The IApedEdit members report no pending changes and no named
 * values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedTernaryEditCtl.
	/// </summary>
    public class ApedTernaryEditCtl : System.Windows.Forms.UserControl, IApedEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Reference to this control's Controls collection. It stays null until SaveOrigBounds
        /// runs, and OnResize uses that to skip early resizes.
        /// </summary>
        private Control.ControlCollection controls;
        /// <summary>
        /// Both lists are keyed by each child's TabIndex. controlIndexs maps that key to the
        /// child's slot in the fraction arrays, and controlBounds maps it to the child's bounds
        /// when they were captured.
        /// </summary>
        private SortedList controlIndexs;
        private SortedList controlBounds;
        /// <summary>
        /// Parallel arrays in the order the children are enumerated. Each holds a distance or size
        /// divided by the control's width or height.
        /// </summary>
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        /// <summary>
        /// Captures only the children present when it runs, so a child added later has no slot in
        /// the arrays or lists.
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
                // SortedList.Add throws ArgumentException on a repeated key, so two children with
                // the same TabIndex stop the capture.
                controlIndexs.Add(tabIndex, i);
                controlBounds.Add(tabIndex, control.Bounds);

                // For a 520-wide control and a child at Left 52 with Width 104, this gives 0.1,
                // then 0.2, then a right margin of 364/520 = 0.7, so the three fractions sum to 1.
                // A zero width or height makes these double divisions yield NaN or infinity rather
                // than throw.
                controlLefts[i] = (double)control.Left / globalWidth;
                controlWidths[i] = (double)control.Width / globalWidth;
                controlRights[i] = (double)(globalWidth - control.Left - control.Width) / globalWidth;
                controlTops[i] = (double)control.Top / globalHeight;
                controlHeights[i] = (double)control.Height / globalHeight;
                controlBottoms[i] = (double)(globalHeight - control.Top - control.Height) / globalHeight;
                i++;
            }
        }

        private void OnResize(object sender, System.EventArgs e)
        {
            // No resizing happens until SaveOrigBounds has set controls.
            if(controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, 
                    controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
        }

        public ApedTernaryEditCtl()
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
			// ApedTernaryEditCtl
			// 
			this.Name = "ApedTernaryEditCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Resize += new System.EventHandler (OnResize);
		}
		#endregion

        //
        // IApedEdit
        //    

        public bool IsAnyPendingChanges()
        {
            // Always false, so callers see nothing to save or cancel here.
            return false;
        }

        public void CreateAndSaveApedPropertyChange()
        {
        }

        public void RemoveChangedProperties()
        {
        }

        public void OnCreateAndSaveApedPropertyChange()
        {
        }

        public void OnSaveChangedPropertiesToApedDatabase()
        {
        }

        public void OnCancelChangedApedProperties()
        {
        }

        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
        }

        public bool IsAnyValueWithName(string name)
        {
            return false;
        }

        public void RemoveAnyValueWithName(string name)
        {
        }

        public bool IsNameAlreadyExisted(string name, out string nameType)
        {
            // An out parameter must be assigned before returning, so it is set to null alongside
            // the false result.
            nameType = null;
            return false;
        }

        public void OnCleanChangedProperties()
        {
        }
	}
}
