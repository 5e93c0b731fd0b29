using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;



namespace BelneLia.APED.Controls
{
	public class ApedSelectedCompoundsTabCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControlCompounds;
		private System.Windows.Forms.TabPage tabPageCompounds;
		public ApedSelectedCompoundsCtl apedSelectedCompoundsCtl1;
		/// <summary>
		/// Required designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ApedSelectedCompoundsTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must run after InitializeComponent, because it records the designer size as the
			// minimum and the child layout as the base for every later rescale; called earlier it
			// would see no children and a default size.
			SaveOrigBounds();
			// Gives the inner control a reference back to this panel.
			this.apedSelectedCompoundsCtl1.TabControl = this;
		}

		#region Compounds part
		/// <summary>
		/// Holds the caller's list itself, not a copy, so later changes the caller makes are seen
		/// here.
		/// </summary>
		SortedList myCompounds; 
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		public event ApedSelectedCompoundsCtlEventHandler CompoundsRemoved;
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;
		private Rectangle m_initBounds;		/* Initial Bounds of the Element */
		private Rectangle m_prevBounds;		/* Previous Bounds of the Element */
		private Control.ControlCollection controls;
		private SortedList controlIndexs;	/* Real index of the control in Controls collection
											   array of all elements (children) of the instance 
											   of Element class;
											   the key of SortedList is TabIndex property 
											   and it is sorted by TabIndex;
											   so index is always distinct - 0...Controls.Count-1
											   (if exist), and not always tabIndex can be 0...Controls.Count-1
											*/
		private SortedList controlBounds;	/* Initial Bounds of the Controls
											   were set in Constructor
											   the key of SortedList is TabIndex property 
											   and it is sorted by TabIndex;
											*/
		private Double[] controlLefts;		/* the initial ratio between the left side of the control
											   and the left side of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the left side of the control = this.Bounds.Width * ratio;
											*/
		private Double[] controlWidths;		/* the initial ratio between the width of the control
											   and the width of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the width of the control = this.Bounds.Width * ratio;
											*/
		private Double[] controlRights;		/* the initial ratio between the right side of the control
											   and the right side of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the right side of the control = this.Bounds.Width * ratio;
											*/
		private Double[] controlTops;		/* the initial ratio between the top side of the control
											   and the top side of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the top side of the control = this.Bounds.Height * ratio;
											*/
		private Double[] controlHeights;	/* the initial ratio between the height of the control
											   and the height of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the height of the control = this.Bounds.Height * ratio;
											*/
		private Double[] controlBottoms;	/* the initial ratio between the bottom side of the control
											   and the bottom side of the parent ctl;
											   and the index of the array = index of Controls
											   In runtime the bottom side of the control = 
											   this.Bounds.Height * ratio;
											*/
		private void SaveOrigBounds()
		{
			/* Save initial Bounds of the Element */
			this.m_initBounds = this.Bounds;
			/* Save previous Bounds of the Element */
			this.m_prevBounds = this.m_initBounds;

			/* new SortedLists for the child controls */
			this.controlIndexs = new SortedList();
			this.controlBounds = new SortedList();

			this.controls = this.Controls;

			/* save ratios of the left side of each control in respect to the parent ctl */
			this.controlLefts = new Double[controls.Count];

			/* save ratios of the width of each control in respect to the parent ctl */
			this.controlWidths = new Double[controls.Count];

			/* save ratios of the right side of each control in respect to the parent ctl */
			this.controlRights = new Double[controls.Count];

			/* save ratios of the top side of each control in respect to the parent ctl */
			this.controlTops = new Double[controls.Count];

			/* save ratios of the height of each control in respect to the parent ctl */
			this.controlHeights = new Double[controls.Count];

			/* save ratios of the bottom side of each control in respect to the parent ctl */
			this.controlBottoms = new Double[controls.Count];

			int width = this.Bounds.Width;
			int height = this.Bounds.Height;
			int i = 0;
			// The child's position in Controls is stored under its TabIndex key; SortedList.Add
			// throws if two direct children share a TabIndex.
			foreach (Control child in controls)
			{
				/* get Tab Index of each control is the key for the backup buffer */
				Int32 tabIndex = child.TabIndex;
				/* backup the control index value in respect to the tab index; tab index is the default index */
				this.controlIndexs.Add(tabIndex, i);
				/* backup the Bounds value of each control */
				this.controlBounds.Add(tabIndex, child.Bounds);

				/* save ratio of the left side of each control in respect to the parent ctl */
				this.controlLefts[i] = (Double)child.Left / (Double)width;

				/* save ratio of the width of each control in respect to the parent ctl */
				this.controlWidths[i] = (Double)child.Width / (Double)width;

				/* save ratio of the right side of each control in respect to the parent ctl */
				this.controlRights[i] = (Double)(width - child.Right) / (Double)width;

				/* save ratio of the top side of each control in respect to the parent ctl */
				this.controlTops[i] = (Double)child.Top / (Double)height;

				/* save ratio of the height of each control in respect to the parent ctl */
				this.controlHeights[i] = (Double)child.Height / (Double)height;

				/* save ratio of the bottom side of each control in respect to the parent ctl */
				this.controlBottoms[i] = (Double)(height - child.Bottom) / (Double)height;

				i++;
			}
		}
		/// <summary>
		/// Called when the Control is resized
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnResize(object sender, System.EventArgs e)
		{
			Rectangle bounds = this.Bounds;

			// A move without a size change raises nothing here, which avoids rescaling children
			// when only the position changed.
			if (bounds.Height != this.m_prevBounds.Height || bounds.Width != this.m_prevBounds.Width)
			{
				// The panel never shrinks below the size captured at construction; each axis is
				// clamped on its own, so only the undersized dimension is reset.
				if (bounds.Height < this.m_initBounds.Height)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, this.m_initBounds.Height, BoundsSpecified.Height);
				if (bounds.Width < this.m_initBounds.Width)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);

				// Recorded after clamping so that the clamped size, not the requested one, is what
				// the next resize is compared against.
				this.m_prevBounds = this.Bounds;

				if (this.controls != null)
				{
					// Child positions come from the ratios taken at construction, so a child added
					// later has no entry in the arrays or sorted lists.
					ApedGlobal.ResizeControls(this, this.controls, this.controlIndexs, this.controlBounds,
						this.controlLefts, this.controlWidths, this.controlRights, 
						this.controlTops, this.controlHeights, this.controlBottoms);
                    // The grid columns are resized only after the children have their new bounds,
                    // so the widths follow the rescaled grid.
                    this.apedSelectedCompoundsCtl1.SetGridColumnWidth();
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Passes the call straight to the inner control.
		/// </summary>
		public void ReleaseExcel()
		{
			apedSelectedCompoundsCtl1.ReleaseExcel();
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
			this.tabControlCompounds = new System.Windows.Forms.TabControl();
			this.tabPageCompounds = new System.Windows.Forms.TabPage();
			this.apedSelectedCompoundsCtl1 = new BelneLia.APED.Controls.ApedSelectedCompoundsCtl();
			this.tabControlCompounds.SuspendLayout();
			this.tabPageCompounds.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlCompounds
			// 
			this.tabControlCompounds.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlCompounds.Controls.Add(this.tabPageCompounds);
			this.tabControlCompounds.Location = new System.Drawing.Point(8, 8);
			this.tabControlCompounds.Name = "tabControlCompounds";
			this.tabControlCompounds.SelectedIndex = 0;
			this.tabControlCompounds.Size = new System.Drawing.Size(528, 400);
			this.tabControlCompounds.TabIndex = 0;
			this.tabControlCompounds.Click += new System.EventHandler(this.tabControlCompounds_Click);
			this.tabControlCompounds.TabIndexChanged += new System.EventHandler(this.tabControlCompounds_TabIndexChanged);
			// 
			// tabPageCompounds
			// 
			this.tabPageCompounds.Controls.Add(this.apedSelectedCompoundsCtl1);
			this.tabPageCompounds.Location = new System.Drawing.Point(4, 22);
			this.tabPageCompounds.Name = "tabPageCompounds";
			this.tabPageCompounds.Size = new System.Drawing.Size(520, 374);
			this.tabPageCompounds.TabIndex = 0;
			this.tabPageCompounds.Text = "Compounds";
			this.tabPageCompounds.Click += new System.EventHandler(this.tabPageCompounds_Click);
			// 
			// apedSelectedCompoundsCtl1
			// 
			this.apedSelectedCompoundsCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.apedSelectedCompoundsCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedSelectedCompoundsCtl1.Name = "apedSelectedCompoundsCtl1";
			this.apedSelectedCompoundsCtl1.Size = new System.Drawing.Size(504, 360);
			this.apedSelectedCompoundsCtl1.TabIndex = 0;
			this.apedSelectedCompoundsCtl1.CompoundsRemoved += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsRemoved);
			this.apedSelectedCompoundsCtl1.NewCompoundsAdded += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);


			// 
			// ApedSelectedCompoundsTabCtl
			// 
			this.Controls.Add(this.tabControlCompounds);
			this.Name = "ApedSelectedCompoundsTabCtl";
			this.Size = new System.Drawing.Size(544, 416);
			this.Resize += new System.EventHandler(this.OnResize);
			this.tabControlCompounds.ResumeLayout(false);
			this.tabPageCompounds.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void tabControlCompounds_Click(object sender, System.EventArgs e)
		{
			this.Refresh();
		}

		private void tabPageCompounds_Click(object sender, System.EventArgs e)
		{
			this.Refresh();
		}

		private void tabControlCompounds_TabIndexChanged(object sender, System.EventArgs e)
		{
			int i = this.tabControlCompounds.TabIndex;
		}
		/// <summary>
		/// Re-raises the inner control's notification with this panel as sender, so owners
		/// subscribe here rather than to the inner control. Nothing happens when no handler is
		/// attached.
		/// </summary>
		private void OnCompoundsRemoved(object sender, object compounds)
		{
			if (CompoundsRemoved != null)
				this.CompoundsRemoved(this, compounds);
		}
		/// <summary>
		/// Same forwarding as for removals, passing the payload on unchanged.
		/// </summary>
		private void OnCompoundsAdded(object sender, object compound)
		{
			if (NewCompoundsAdded != null)
				this.NewCompoundsAdded(this, compound);
		}

		/// <summary>
		/// The list is stored before the inner control draws it. The refresh repaints the whole
		/// panel, not only the grid.
		/// </summary>
		public void ShowCompounds(SortedList compounds)
		{
			myCompounds = compounds;
			apedSelectedCompoundsCtl1.ShowCompounds(myCompounds);
			this.Refresh();
		}
		/// <summary>
		/// Only keeps the references for the Database and ApedDatabase getters; this panel neither
		/// opens nor disposes them.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase )
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
		}
		public IDatabase Database
		{
			get {return myDatabase;}
		}
		public IApedDatabase ApedDatabase
		{
			get {return myApedDatabase;}
		}
		#endregion
	}
}
