/*
 * Tab dialog user control that hosts four pages: databank selection, compound search,
 * single-compound results and mixture results. It shows only the subset the caller picks through
 * the Show...Tab methods. Initialization calls go straight to the databank page, and events from
 * the child pages are re-raised from this control's own events with the child still as sender.
 * Closing through a button or OnClosing stops any active compound search, records the close type
 * for OKorCancel and raises ClosedTabDialog. On resize the control is held at no less than its
 * designed size, and its direct children are repositioned by stored proportions.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace BelneLia.APED.Controls
{
	public class NISTTabDialogCtl : System.Windows.Forms.UserControl, IDbankFindTabDialogCtl
	{
		private System.Windows.Forms.TabControl tabControlDbankComps;
		private System.Windows.Forms.TabPage tabPageFindCompound;
		private System.Windows.Forms.TabPage tabPageDatabanks;
		private System.Windows.Forms.TabPage tabPageNISTData;
		private System.Windows.Forms.TabPage tabPageNISTMixData;
		private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private DatabankSpecCtl databankSpecs;
		private FindCompoundCtl findCompounds;
		private ApedNISTDataCtl NISTData;
		private ApedNISTMixDataCtl NISTMixData;

        private Rectangle   bound_Original_TabDialogCtl;
        private Rectangle   bound_Original_tabControlDbankComps;
        private Rectangle   bound_Original_buttonOK;
        private Rectangle   bound_Original_buttonCancel;
        private Rectangle   bound_Original_databankSpecs;
        private Rectangle   bound_Original_findCompounds;
        private Rectangle   bound_Original_NISTData;
        private Rectangle   bound_Original_NISTMixData;

        /// <summary>
        /// Starts as Cancel, so OKorCancel reports Cancel until OnCloseTabDialog records another
        /// close type.
        /// </summary>
        private DbankFindTabDialogCloseEventArgs.Close_Type m_CloseType = DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel;

        
        // storing the controls and associated data
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        /// <summary>
        /// Per-child layout records keyed by child name, built in the constructor and read by
        /// ResizeAllControls.
        /// </summary>
        private System.Collections.SortedList m_parentControls = new System.Collections.SortedList();

        /// <summary>
        /// Size right after InitializeComponent (498 by 495); NISTTabDialogCtl_Resize never lets
        /// the control shrink below it.
        /// </summary>
        private Rectangle        m_initBounds;
        /// <summary>
        /// Last size handled by NISTTabDialogCtl_Resize, so a Resize that changes no dimension does
        /// no layout work.
        /// </summary>
        private Rectangle        m_prevBounds;

        private string myLevel = "level1";


        private Container components = null;

		/// <summary>
		/// These events forward the child pages' events unchanged, so handlers receive the inner
		/// control as sender, not this control.
		/// </summary>
		public event FindCompoundChangeEventHandler CompoundsAdded;
        public event DbankFindTabDialogCloseEventHandler ClosedTabDialog; 
        public event NISTDataButtonClickedEventHandler ButtonClicked;
        public event DatabankSpecChangeEventHandler DatabanksChanged;

        # region IDbankFindTabDialogCtl Members

        public IDatabankSpecCtl DatabankSpecificationsControl
		{
			get {return databankSpecs;}
		}
		public IFindCompoundCtl FindCompoundControl
		{
			get {return findCompounds; }
		}
		public IApedNISTDataCtl ApedNISTDataControl
		{
			get {return NISTData; }
		}
		public IApedNISTMixDataCtl ApedNISTMixDataControl
		{
			get {return NISTMixData; }
		}
		public DbankFindTabDialogCloseEventArgs.Close_Type OKorCancel
		{
			get { return m_CloseType; }
        }
        #endregion IDbankFindTabDialogCtl Members

        /// <summary>
        /// Showing the databank page drops both result pages; if the databank page is missing, the
        /// collection is rebuilt as Databanks then Compounds, which keeps Databanks first and also
        /// brings back a hidden Compounds page. Hiding removes only the databank page.
        /// </summary>
        public void ShowDatabankSpecTab(bool bVisable)
		{
			if(bVisable)
			{
				if (tabControlDbankComps.TabPages.Contains(tabPageNISTData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTData);
				}
				if (tabControlDbankComps.TabPages.Contains(tabPageNISTMixData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTMixData);
				}

				if (!tabControlDbankComps.TabPages.Contains(tabPageDatabanks))
				{
					tabControlDbankComps.TabPages.Clear();
					tabControlDbankComps.TabPages.Add(tabPageDatabanks);
					tabControlDbankComps.TabPages.Add(tabPageFindCompound);
				}
			}
			else
			{
				if (tabControlDbankComps.TabPages.Contains(tabPageDatabanks))
				{
					tabControlDbankComps.TabPages.Remove(tabPageDatabanks);
				}
			}
		}
		/// <summary>
		/// Showing drops both result pages and appends the Compounds page at the end if it is
		/// missing; hiding removes only that page.
		/// </summary>
		public void ShowFindCompoundTab(bool bVisable)
		{
			if(bVisable)
			{
				if (tabControlDbankComps.TabPages.Contains(tabPageNISTData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTData);
				}
				if (tabControlDbankComps.TabPages.Contains(tabPageNISTMixData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTMixData);
				}
				if (!tabControlDbankComps.TabPages.Contains(tabPageFindCompound))
				{
					tabControlDbankComps.TabPages.Add(tabPageFindCompound);
				}
			}
			else
			{
				if (tabControlDbankComps.TabPages.Contains(tabPageFindCompound))
				{
					tabControlDbankComps.TabPages.Remove(tabPageFindCompound);
				}
			}
		}
		/// <summary>
		/// Returns false and leaves the selection unchanged when the page has been removed from the
		/// tab control; the Find Compound variant below works the same way.
		/// </summary>
		public bool SetDatabankSpecTabAsActive()
		{
			if (tabControlDbankComps.TabPages.Contains(tabPageDatabanks))
			{
				tabControlDbankComps.SelectedTab = tabPageDatabanks;
				return true;
			}
			else
				return false;
		}
		public bool SetFindCompoundTabAsActive()
		{
			if (tabControlDbankComps.TabPages.Contains(tabPageFindCompound))
			{
				tabControlDbankComps.SelectedTab = tabPageFindCompound;
				return true;
			}
			else
				return false;
		}
        public void InitializeDBFromConfigFile(Stream streamConfig)
        {
            // A fixed calling-assembly name is passed along with the stream; the databank page
            // receives both.
            string callingAssemblyName = "ATVIEWER";
            databankSpecs.InitializeDBFromConfigFile(streamConfig, callingAssemblyName);

        }

        public void InitializeDatabase(string strAlias, string strSource, string strUserName, string strPassword, DatabaseProviderType dbType)
        {
            databankSpecs.InitializeDatabase(strAlias, strSource, strUserName, strPassword, dbType);
        }
        public void InitializeFromIDatabase(IDatabase dbase)
        {
            databankSpecs.InitializeFromIDatabase(dbase);
        }

        public void InitializeFromDefaultConfigFile()
        {

            databankSpecs.InitializeFromDefaultConfigFile();
        }


        public void InitializeFromNamedConfigFile(string fileName)
        {
            databankSpecs.InitializeFromNamedConfigFile(fileName);
        }

		/// <summary>
		/// Showing clears every page first, so afterwards only one results page is present.
		/// PureOrMix 1 adds the single-compound page, 2 adds the mixture page, and any other value
		/// leaves the tab control empty. comp1 and comp2 are used only for the mixture caption.
		/// </summary>
		public void ShowNISTDataTab(bool bVisable, int PureOrMix, string comp1, string comp2)
		{
				if (bVisable)
				{
				tabControlDbankComps.TabPages.Clear();
				if(PureOrMix==1)
				tabControlDbankComps.TabPages.Add(tabPageNISTData);
				if(PureOrMix==2)
				{
					if (!string.IsNullOrEmpty(comp1) && !string.IsNullOrEmpty(comp2))
					{
						// For example, comp1 "water" and comp2 "ethanol" give "Mixture results:
						// WATER (1) and ETHANOL (2)"; if either is null or empty, the generic
						// caption is used.
						tabPageNISTMixData.Text = "Mixture results: " + comp1.ToUpperInvariant() + " (1) and " + comp2.ToUpperInvariant() + " (2)";
					}
					else
					{
						tabPageNISTMixData.Text = "Mixture results";
					}
					tabControlDbankComps.TabPages.Add(tabPageNISTMixData);
				}
				
			}
			else
			{
				// Hiding removes only the two result pages and leaves the databank and compound
				// pages as they are.
				if (tabControlDbankComps.TabPages.Contains(tabPageNISTData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTData);
				}
					if (tabControlDbankComps.TabPages.Contains(tabPageNISTMixData))
				{
					tabControlDbankComps.TabPages.Remove(tabPageNISTMixData);
				}
			}
		}


		public NISTTabDialogCtl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // Captured after InitializeComponent, so the designed size becomes both the minimum
            // size and the starting previous size.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            //for dynamic resizing
            if (this.Controls != null && this.Controls.Count > 0)
            {
                // Only direct children are recorded (the tab control and the two buttons);
                // SortedList.Add throws if two children share a Name.
                foreach (Control child in this.Controls)
                {
                    IChildControl cont = new ChildControl(this, child);

                    m_Controls.Add(child.Name, cont);
                }
            }

        }
        private void GetInitialLayout()
        {
            // Save Original Boundries for Inital Resizing
            bound_Original_TabDialogCtl = Bounds;
            bound_Original_tabControlDbankComps = tabControlDbankComps.Bounds;
            bound_Original_buttonOK = buttonOK.Bounds;
            bound_Original_buttonCancel = buttonCancel.Bounds;
            bound_Original_databankSpecs = databankSpecs.Bounds;
            bound_Original_findCompounds = findCompounds.Bounds;
            bound_Original_NISTData = NISTData.Bounds;
            bound_Original_NISTMixData = NISTMixData.Bounds;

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
            this.tabControlDbankComps = new System.Windows.Forms.TabControl();
            this.tabPageDatabanks = new System.Windows.Forms.TabPage();
            this.databankSpecs = new BelneLia.APED.Controls.DatabankSpecCtl();
            this.tabPageFindCompound = new System.Windows.Forms.TabPage();
            this.findCompounds = new BelneLia.APED.Controls.FindCompoundCtl();
            this.tabPageNISTData = new System.Windows.Forms.TabPage();
            this.tabPageNISTMixData = new System.Windows.Forms.TabPage();
            this.NISTData = new BelneLia.APED.Controls.ApedNISTDataCtl();
            this.NISTMixData = new BelneLia.APED.Controls.ApedNISTMixDataCtl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlDbankComps.SuspendLayout();
            this.tabPageDatabanks.SuspendLayout();
            this.tabPageFindCompound.SuspendLayout();
            this.tabPageNISTData.SuspendLayout();
            this.tabPageNISTMixData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlDbankComps
            // 
            this.tabControlDbankComps.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tabControlDbankComps.Controls.Add(this.tabPageFindCompound);
            this.tabControlDbankComps.Controls.Add(this.tabPageDatabanks);
            this.tabControlDbankComps.Controls.Add(this.tabPageNISTData);
            this.tabControlDbankComps.Controls.Add(this.tabPageNISTMixData);
            this.tabControlDbankComps.Location = new System.Drawing.Point(0, 0);
            this.tabControlDbankComps.Name = "tabControlDbankComps";
            this.tabControlDbankComps.SelectedIndex = 0;
            this.tabControlDbankComps.Size = new System.Drawing.Size(498, 456);
            this.tabControlDbankComps.TabIndex = 0;
            this.tabControlDbankComps.Click += new System.EventHandler(this.tabControlDbankComps_Click);
            this.tabControlDbankComps.SelectedIndexChanged += new System.EventHandler(this.tabControlDbankComps_SelectedIndexChanged);
            // 
            // tabPageDatabanks
            // 
            this.tabPageDatabanks.Controls.Add(this.databankSpecs);
            this.tabPageDatabanks.Location = new System.Drawing.Point(4, 22);
            this.tabPageDatabanks.Name = "tabPageDatabanks";
            this.tabPageDatabanks.Size = new System.Drawing.Size(490, 430);
            this.tabPageDatabanks.TabIndex = 1;
            this.tabPageDatabanks.Text = "Databanks";
            // 
            // databankSpecs
            // 
            this.databankSpecs.Location = new System.Drawing.Point(0, 0);
            this.databankSpecs.Name = "databankSpecs";
            this.databankSpecs.Size = new System.Drawing.Size(490, 430);
            this.databankSpecs.TabIndex = 0;
            this.databankSpecs.DatabanksChanged += new BelneLia.APED.Controls.DatabankSpecChangeEventHandler(this.databankSpecs_DatabanksChanged);
            // 
            // tabPageFindCompound
            // 
            this.tabPageFindCompound.Controls.Add(this.findCompounds);
            this.tabPageFindCompound.Location = new System.Drawing.Point(4, 22);
            this.tabPageFindCompound.Name = "tabPageFindCompound";
            this.tabPageFindCompound.Size = new System.Drawing.Size(490, 430);
            this.tabPageFindCompound.TabIndex = 0;
            this.tabPageFindCompound.Text = "Compounds";
            // 
            // findCompounds
            // 
            this.findCompounds.IsAdvanced = true;
            this.findCompounds.Location = new System.Drawing.Point(0, 0);
            this.findCompounds.Name = "findCompounds";
            this.findCompounds.Size = new System.Drawing.Size(490, 430);
            this.findCompounds.TabIndex = 0;
            this.findCompounds.CompoundsAdded += new BelneLia.APED.Controls.FindCompoundChangeEventHandler(this.findCompounds_CompoundsAdded);
            // 
            // tabPageNISTData
            // 
            this.tabPageNISTData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabPageNISTData.Controls.Add(this.NISTData);
            this.tabPageNISTData.Location = new System.Drawing.Point(4, 22);
            this.tabPageNISTData.Name = "tabPageNISTData";
            this.tabPageNISTData.Size = new System.Drawing.Size(490, 430);
            this.tabPageNISTData.TabIndex = 2;
            this.tabPageNISTData.Text = "Results";
            // 
            // tabPageNISTMixData
            // 
            this.tabPageNISTMixData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabPageNISTMixData.Controls.Add(this.NISTMixData);
            this.tabPageNISTMixData.Location = new System.Drawing.Point(4, 22);
            this.tabPageNISTMixData.Name = "tabPageNISTMixData";
            this.tabPageNISTMixData.Size = new System.Drawing.Size(490, 430);
            this.tabPageNISTMixData.TabIndex = 3;
            this.tabPageNISTMixData.Text = "Mixture Results";
            // 
            // NISTData
            // 
            this.NISTData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NISTData.Location = new System.Drawing.Point(0, 0);
            this.NISTData.Name = "NISTData";
            this.NISTData.Size = new System.Drawing.Size(490, 430);
            this.NISTData.TabIndex = 0;
            this.NISTData.ButtonClicked += new BelneLia.APED.Controls.NISTDataButtonClickedEventHandler(this.NISTData_ButtonClicked);
            // 
            // NISTMixData
            // 
            this.NISTMixData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NISTMixData.Location = new System.Drawing.Point(0, 0);
            this.NISTMixData.Name = "NISTMixData";
            this.NISTMixData.Size = new System.Drawing.Size(490, 430);
            this.NISTMixData.TabIndex = 0;
            this.NISTMixData.ButtonClicked += new BelneLia.APED.Controls.NISTDataButtonClickedEventHandler(this.NISTData_ButtonClicked);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(136, 468);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Visible = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.Location = new System.Drawing.Point(410, 468);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Visible = false;
            // 
            // NISTTabDialogCtl
            // 
            this.Controls.Add(this.tabControlDbankComps);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "NISTTabDialogCtl";
            this.Size = new System.Drawing.Size(498, 495);
            this.Resize += new System.EventHandler(this.NISTTabDialogCtl_Resize);
            this.tabControlDbankComps.ResumeLayout(false);
            this.tabPageDatabanks.ResumeLayout(false);
            this.tabPageFindCompound.ResumeLayout(false);
            this.tabPageNISTData.ResumeLayout(false);
            this.tabPageNISTMixData.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        private void tabControlDbankComps_Click(object sender, System.EventArgs e)
        {

        }
        private void NISTTabDialogCtl_Resize(object sender, System.EventArgs e)
        {
            Rectangle c_temp = this.Bounds;
            // A Resize caused only by a move, with no change in width or height, is ignored.
            if ((c_temp.Height != m_prevBounds.Height) || (c_temp.Width != m_prevBounds.Width))
            {
                // Each dimension is clamped on its own; for example, a height of 400 is set back
                // to 495 while any width at or above 498 is kept.
                if (c_temp.Height < m_initBounds.Height)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, System.Windows.Forms.BoundsSpecified.Height);
                }
                if (c_temp.Width < m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, System.Windows.Forms.BoundsSpecified.Width);
                }

                m_prevBounds = this.Bounds;

                // Uses ClientSize, which is read after the clamping SetBounds calls have run.
                ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            }
        }

        /// <summary>
        /// Each record's X, Y, W and H are multiplied by the given size and truncated to int; for
        /// example, X 0.25 with width 600 puts the child at 150.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl cont in m_Controls.Values)
                {
                    Control child = cont.Child;

                    int X1 = (int)(cont.X * (double)width);
                    int Y1 = (int)(cont.Y * (double)height);

                    int W1 = (int)(cont.W * (double)width);
                    int H1 = (int)(cont.H * (double)height);

                    child.SetBounds(X1, Y1, W1, H1);
                }
            }

            this.Refresh();
        }
        /// <summary>
        /// Public close path that always counts as Cancel, with the same cleanup as the Close
        /// button.
        /// </summary>
        public void OnClosing()
		{
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// all clean up is performed in OnCloseTabDialog()
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_OK);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			//all clean up is performed in OnCloseTabDialog()
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel);
		}

		private void OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type closeType)
		{
			//also stop search thread if still running
			// need to abort outstanding Thread because search form 
			// will still be available
			if(findCompounds.bSearchActive || findCompounds.bThreadActive )
				findCompounds.StopSearchThread();
			// Stored before the event is raised, so handlers that read OKorCancel see the current
			// close type.
			m_CloseType = closeType;

			ApedGlobal.bAdvancedSearch = true;
			if(ClosedTabDialog!=null)
			{
				DbankFindTabDialogCloseEventArgs c = new DbankFindTabDialogCloseEventArgs(closeType);
				ClosedTabDialog(this, c);
			}

			//we need to tell TED controls
			//which databases are selected
            if(DatabanksChanged!=null)
            {
                  // Only when this control's DatabanksChanged has subscribers, the databank page
                  // is asked to announce its current selection through OnDatabanksChanged.
                  databankSpecs.OnDatabanksChanged(databankSpecs.GetSelectedDatabanks());        
            }
        }

		private void tabControlDbankComps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            
		}

		private void findCompounds_CompoundsAdded(object sender, FindCompoundChangeEventArgs e)
		{
			if(CompoundsAdded!=null)
				CompoundsAdded(sender, e);
		}
		/// <summary>
		/// Both the single-compound and the mixture result pages are wired to this one handler, so
		/// subscribers cannot tell them apart except by sender.
		/// </summary>
		public void NISTData_ButtonClicked(object sender, ArrayList propNames, string tabName,ArrayList TDEReevalT ,int iHelpCode)
		{
			if(ButtonClicked!=null)
				ButtonClicked(sender, propNames, tabName, TDEReevalT, iHelpCode);
		}
		private void databankSpecs_DatabanksChanged(object sender, DatabankSpecChangeEventArgs e)
		{
			//pass on Databank Specification event to subscribers
			if(DatabanksChanged!=null)
				DatabanksChanged(sender, e);
		}

	}
}
