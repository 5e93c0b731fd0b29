/*
 * Three event-argument classes carry a databank list, the compounds added from the search tab, and
 * whether the dialog closed with OK or Cancel. TabDialogCtl hosts a tab with a FindCompoundCtl and
 * a tab with a DatabankSpecCtl. It re-raises their CompoundsAdded and DatabanksChanged events to
 * its own subscribers and raises ClosedTabDialog when OK, Close or the host form's closing ends
 * the dialog. TabDialogForm wraps one TabDialogCtl and a status bar, can reparent itself into a
 * native window found by class and window name, and calls the control's OnClosing when it is
 * closing. Both classes record each direct child in a ChildControl at construction and on resize
 * rescale the children from it, restoring the size captured at construction whenever a dimension
 * drops below it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Event data for DatabanksChanged; it keeps the reference to the list it is given rather than
	/// a copy of it.
	/// </summary>
	public class DatabankSpecChangeEventArgs : EventArgs
	{
		private IList listDatabanks_ = null;

		/// <summary>
		/// Sets the databank list into this event.
		/// </summary>
		/// <param name="databankList">a list of databank being set.</param>
		public DatabankSpecChangeEventArgs(IList databankList)
		{
			listDatabanks_ = databankList;
		}

		/// <summary>
		/// Gets the databank list in this eventargs.
		/// </summary>
		/// <returns>an IList, with the databanks being retrieved.</returns>
		public IList DatabankList
		{
			get { return listDatabanks_; }
		}
	}

	/// <summary>
	/// This event is raised when new compounds are added from the dialog's "Find Compound" tab. 
	/// </summary>
	public class FindCompoundChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Compounds from the most recent addition only, while listCumulativeAdditions_ holds
		/// everything added so far; both are kept by reference.
		/// </summary>
		private IList listLastAdditions_;
		private IList listCumulativeAdditions_;

		/// <summary>
		/// Constructor of the event arguments
		/// listLastAdditions_  (ArrayList)  List the CompoundRecord objects added at the last "Add to Flowsheet" invocation
		/// listCumulativeAdditions_  (ArrayList)  List the cupulated compounds to date
		/// </summary>
		public FindCompoundChangeEventArgs(IList lastAdditions, IList cumulativeAdditions)
		{
			listLastAdditions_ = lastAdditions;
			listCumulativeAdditions_ = cumulativeAdditions;
		}

		/// <summary>
		/// List the CompoundRecord objects added at the last "Add to Flowsheet" invocation
		/// </summary>
		public IList LastAddedCompounds
		{
			get { return listLastAdditions_; }
		}

		/// <summary>
		/// List the cupulated compounds to date
		/// </summary>
		public IList AllAddedCompounds
		{
			get { return listCumulativeAdditions_; }
		}

	}//end defining class
	

	/// <summary>
	/// This event is raised when the dialog closes with either an "OK" or a "Cancel."
	/// </summary>
	public class DbankFindTabDialogCloseEventArgs : EventArgs
	{
		/// <summary>
		/// The two ways the dialog can end; TabDialogCtl.OKorCancel reports one of these.
		/// </summary>
		public enum Close_Type { Close_Type_OK, Close_Type_Cancel }
		
		private Close_Type closeType_;
		/// <summary>
		/// Sets the close type into this event.
		/// </summary>
		/// <param name="closeType">a Close_Type being set.</param>
		/// 
		public DbankFindTabDialogCloseEventArgs(Close_Type closeType)
		{
			closeType_ = closeType;
		}

		/// <summary>
		/// Indicates the type of close that the event invokes.
		/// </summary>
		public Close_Type OKorCancel
		{
			get { return closeType_; }
		}

	}//end defining class



	/// <summary>
	/// Two-tab user control that forwards child events upward and converts button clicks or a host
	/// close into a single ClosedTabDialog event.
	/// </summary>
	public class TabDialogCtl : System.Windows.Forms.UserControl, IDbankFindTabDialogCtl
	{
		private System.Windows.Forms.TabControl tabControlDbankComps;
		private System.Windows.Forms.TabPage tabPageFindCompound;
		private System.Windows.Forms.TabPage tabPageDatabanks;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Starts as Cancel, so OKorCancel reports Cancel until OnCloseTabDialog records another
		/// value.
		/// </summary>
		private DbankFindTabDialogCloseEventArgs.Close_Type m_CloseType = DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel;
		/// <summary>
		/// True while ClosedTabDialog is raised, when the host closes the form.
		/// </summary>
		private bool m_bClosing = false;
		/// <summary>
		/// Keyed by each direct child's Name; SortedList.Add throws on a duplicate key, so two
		/// direct children sharing a Name would make the constructor fail.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Filled only by GetInitialLayout; the resize logic works from m_Controls and m_initBounds
		/// instead.
		/// </summary>
		private System.Drawing.Rectangle bound_Original_TabDialogCtl;
		private System.Drawing.Rectangle bound_Original_tabControlDbankComps;
		private System.Drawing.Rectangle bound_Original_buttonOK;
		private System.Drawing.Rectangle bound_Original_buttonCancel;
		private System.Drawing.Rectangle bound_Original_databankSpecs;
		private System.Drawing.Rectangle bound_Original_findCompounds;
		private FindCompoundCtl findCompounds;
		private DatabankSpecCtl databankSpecs;
		/// <summary>
		/// m_initBounds is the size after InitializeComponent and acts as the minimum; m_prevBounds
		/// is the last size that was rescaled, so a Resize with no change in size is ignored.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

		public event FindCompoundChangeEventHandler CompoundsAdded;
		public event DatabankSpecChangeEventHandler DatabanksChanged;

		public TabDialogCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Taken after InitializeComponent, so the designer size of 509 by 530 becomes the
			// smallest size the control keeps.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					// Only direct children are recorded here (the tab control and the two
					// buttons); the tab pages and their contents follow through their Anchor
					// settings instead.
					IChildControl ctl = new ChildControl(this, c);
					m_Controls.Add(c.Name, ctl);
				}
			}
		}

		private void GetInitialLayout()
		{
			bound_Original_TabDialogCtl = this.Bounds;
			bound_Original_tabControlDbankComps = tabControlDbankComps.Bounds;
			bound_Original_buttonOK = buttonOK.Bounds;
			bound_Original_buttonCancel = buttonCancel.Bounds;
			bound_Original_databankSpecs = databankSpecs.Bounds;
			bound_Original_findCompounds = findCompounds.Bounds;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.tabPageFindCompound = new System.Windows.Forms.TabPage();
            this.findCompounds = new BelneLia.APED.Controls.FindCompoundCtl();
            this.tabPageDatabanks = new System.Windows.Forms.TabPage();
            this.databankSpecs = new BelneLia.APED.Controls.DatabankSpecCtl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlDbankComps.SuspendLayout();
            this.tabPageFindCompound.SuspendLayout();
            this.tabPageDatabanks.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlDbankComps
            // 
            this.tabControlDbankComps.Controls.Add(this.tabPageFindCompound);
            this.tabControlDbankComps.Controls.Add(this.tabPageDatabanks);
            this.tabControlDbankComps.Location = new System.Drawing.Point(5, 9);
            this.tabControlDbankComps.Name = "tabControlDbankComps";
            this.tabControlDbankComps.SelectedIndex = 0;

            this.tabControlDbankComps.Size = new System.Drawing.Size(498, 463);

            this.tabControlDbankComps.TabIndex = 0;
            this.tabControlDbankComps.Click += new System.EventHandler(this.tabControlDbankComps_Click);
            this.tabControlDbankComps.Resize += new System.EventHandler(this.tabControlDbankComps_Resize);
            this.tabControlDbankComps.SelectedIndexChanged += new System.EventHandler(this.tabControlDbankComps_SelectedIndexChanged);

            // 
            // tabPageFindCompound
            // 
            this.tabPageFindCompound.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.tabPageFindCompound.Controls.Add(this.findCompounds);
            this.tabPageFindCompound.Location = new System.Drawing.Point(4, 22);
            this.tabPageFindCompound.Name = "tabPageFindCompound";
            this.tabPageFindCompound.Size = new System.Drawing.Size(490, 437);

            this.tabPageFindCompound.TabIndex = 0;
            this.tabPageFindCompound.Text = "Compounds";
            this.tabPageFindCompound.Resize += new System.EventHandler(this.tabPageFindCompound_Resize);

            // 
            // findCompounds
            // 
            this.findCompounds.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.findCompounds.IsAdvanced = true;
            this.findCompounds.Location = new System.Drawing.Point(4, 4);
            this.findCompounds.Name = "findCompounds";
            this.findCompounds.Size = new System.Drawing.Size(490, 430);

            this.findCompounds.TabIndex = 0;
            this.findCompounds.Resize += new System.EventHandler(this.findCompounds_Resize);
            this.findCompounds.CompoundsAdded += new BelneLia.APED.Controls.FindCompoundChangeEventHandler(this.findCompounds_CompoundsAdded);
            // 
            // tabPageDatabanks
            // 
            this.tabPageDatabanks.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.tabPageDatabanks.Controls.Add(this.databankSpecs);
            this.tabPageDatabanks.Location = new System.Drawing.Point(4, 22);
            this.tabPageDatabanks.Name = "tabPageDatabanks";
            this.tabPageDatabanks.Size = new System.Drawing.Size(490, 437);
            this.tabPageDatabanks.TabIndex = 1;
            this.tabPageDatabanks.Text = "Databanks";
            this.tabPageDatabanks.Resize += new System.EventHandler(this.tabPageDatabanks_Resize);
            // 
            // databankSpecs
            // 
            this.databankSpecs.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.databankSpecs.Location = new System.Drawing.Point(3, 3);
            this.databankSpecs.Name = "databankSpecs";
            this.databankSpecs.Size = new System.Drawing.Size(490, 430);
            this.databankSpecs.TabIndex = 0;
            this.databankSpecs.Resize += new System.EventHandler(this.databankSpecs_Resize);
            this.databankSpecs.DatabanksChanged += new BelneLia.APED.Controls.DatabankSpecChangeEventHandler(this.databankSpecs_DatabanksChanged);

            // 
            // buttonOK
            // 
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(141, 498);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Visible = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(415, 498);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // TabDialogCtl
            // 
            this.Controls.Add(this.tabControlDbankComps);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "TabDialogCtl";
            this.Size = new System.Drawing.Size(509, 530);
            this.Load += new System.EventHandler(this.TabDialogCtl_Load);
            this.Resize += new System.EventHandler(this.TabDialogCtl_Resize);
            this.tabControlDbankComps.ResumeLayout(false);
            this.tabPageFindCompound.ResumeLayout(false);
            this.tabPageDatabanks.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void TabDialogCtl_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// If the new height or width is below the construction size, SetBounds restores that
		/// dimension, e.g. a height of 400 against an initial 530 is set back to 530. Children are
		/// then rescaled to the client area.
		/// </summary>
		private void TabDialogCtl_Resize(object sender, EventArgs e)
		{
			Rectangle rCurrent = this.Bounds;
			if(rCurrent.Height != m_prevBounds.Height || rCurrent.Width != m_prevBounds.Width)
			{
				if(rCurrent.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}
				if(rCurrent.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}
				// Recorded before rescaling, so a later Resize that reports the same size skips
				// the work.
				m_prevBounds = this.Bounds;
				ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
			}
		}

		/// <summary>
		/// Each child's scale factors from ChildControl are multiplied by the given size and
		/// truncated by the int cast, e.g. a factor of 0.01 at width 509 gives 5.09, placed at 5.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count > 0)
			{
				foreach(IChildControl ctlChild in m_Controls.Values)
				{
					Control ctl = ctlChild.Child;
					int l = (int)(ctlChild.X * width);
					int t = (int)(ctlChild.Y * height);
					int w = (int)(ctlChild.W * width);
					int h = (int)(ctlChild.H * height);
					ctl.SetBounds(l, t, w, h);
				}
			}
			this.Refresh();
		}

		private void tabControlDbankComps_Resize(object sender, System.EventArgs e)
		{
		}

		private void tabPageFindCompound_Resize(object sender, System.EventArgs e)
		{
		}

		private void findCompounds_Resize(object sender, System.EventArgs e)
		{
		}

		private void tabPageDatabanks_Resize(object sender, System.EventArgs e)
		{
		}

		private void databankSpecs_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Matches the page by its Text "Databanks"; renaming that tab's caption would stop the
		/// button reset and the inner rescale here. A negative index means no page is selected.
		/// </summary>
		private void tabControlDbankComps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int iTabIndex = tabControlDbankComps.SelectedIndex;
			if (iTabIndex < 0)
				return;
			TabPage tabPageDbanks = tabControlDbankComps.TabPages[iTabIndex];
			string strTabText = tabPageDbanks.Text;

			if(strTabText == "Databanks")
			{
				// Resets the databank buttons, then rescales the databank control to the page's
				// current client size, because it may have changed while the page was hidden.
				databankSpecs.SetInitialButtons();
				databankSpecs.ResizeAllControls(this.tabPageDatabanks.ClientSize.Width, this.tabPageDatabanks.ClientSize.Height);
			}
		}

		private void tabControlDbankComps_Click(object sender, EventArgs e)
		{
			// Every click on the tab strip copies the current databank selection into the search
			// control when the selected page has a caption, so a search uses whatever was chosen
			// on the Databanks tab.
			TabPage tabPageDbanks = tabControlDbankComps.SelectedTab;
			if (!string.IsNullOrEmpty(tabPageDbanks.Text))
				findCompounds.SetSelectedDatabanks(databankSpecs.GetSelectedDatabanks());
		}

		/// <summary>
		/// Called by TabDialogForm while the form is closing. m_bClosing is true only while
		/// ClosedTabDialog is being raised, so a handler that closes the form from inside that
		/// event does not produce a second close event.
		/// </summary>
		public void OnClosing()
		{
			// The form closing after OK or Cancel has had its close routine already.
			if (m_bClosing)
				return;
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_OK);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type.Close_Type_Cancel);
		}

		/// <summary>
		/// Any running search is stopped and findCompounds.ReleaseExcel is called before
		/// subscribers hear of the close. ClosedTabDialog is raised with m_bClosing set, and the
		/// finally block clears the flag even if a handler throws. Last, if DatabanksChanged has
		/// subscribers, the databank control is given its current selection once more.
		/// </summary>
		private void OnCloseTabDialog(DbankFindTabDialogCloseEventArgs.Close_Type closeType)
		{
			if (findCompounds.bSearchActive || findCompounds.bThreadActive)
			{
				findCompounds.StopSearchThread();
			}

			findCompounds.ReleaseExcel();
			
			m_CloseType = closeType;
			// A global flag that is set on every close, whether OK or Cancel.
			ApedGlobal.bAdvancedSearch = true;

			if (ClosedTabDialog != null)
			{
				DbankFindTabDialogCloseEventArgs eventArgs;

				eventArgs = new DbankFindTabDialogCloseEventArgs(closeType);

				m_bClosing = true;
				try
				{
					ClosedTabDialog( this, eventArgs );
				}
				finally
				{
					m_bClosing = false;
				}
			}

			if (DatabanksChanged != null)
			{
				databankSpecs.OnDatabanksChanged(databankSpecs.GetSelectedDatabanks());
			}
		}

		/// <summary>
		/// Passes the original sender through, so subscribers receive the FindCompoundCtl as sender
		/// rather than this control.
		/// </summary>
		private void findCompounds_CompoundsAdded(System.Object sender, FindCompoundChangeEventArgs e)
		{
			if(CompoundsAdded != null)
			{
				CompoundsAdded( sender, e );
			}
		}

		#region IDbankFindTabDlgCtl Members

		public IDatabankSpecCtl DatabankSpecificationsControl
		{
			get 
			{
				return databankSpecs;
			}
		}

		public IFindCompoundCtl FindCompoundControl
		{
			get
			{
				return findCompounds;
			}
		}

		/// <summary>
		/// Returns null, so callers of this and ApedNISTMixDataControl must handle a null control.
		/// </summary>
		public IApedNISTDataCtl ApedNISTDataControl
		{
			get
			{
				return null;
			}
		}
		public IApedNISTMixDataCtl ApedNISTMixDataControl
		{
			get
			{
				return null;
			}
		}
		
		public DbankFindTabDialogCloseEventArgs.Close_Type OKorCancel
		{
			get
			{
				return m_CloseType;
			}
		}

		public event DbankFindTabDialogCloseEventHandler ClosedTabDialog;
		public event NISTDataButtonClickedEventHandler ButtonClicked;

		public void NISTData_ButtonClicked(object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			if(ButtonClicked != null)
				ButtonClicked(sender, propNames, tabName, TDEReevalT, iHelpCode);
		}
		#endregion IDbankFindTabDlgCtl Members

		/// <summary>
		/// Adding clears every page and re-adds Databanks first and Compounds second, so the
		/// Compounds tab reappears too even if ShowFindCompoundTab(false) had hidden it. Hiding
		/// removes only the Databanks page.
		/// </summary>
		public void ShowDatabankSpecTab(bool bVisable)
		{
			if (bVisable)
			{
				if (!tabControlDbankComps.TabPages.Contains(this.tabPageDatabanks))
				{
					tabControlDbankComps.TabPages.Clear();
					tabControlDbankComps.TabPages.Add(tabPageDatabanks);
					tabControlDbankComps.TabPages.Add(tabPageFindCompound);
				}
			}
			else
			{
				if (tabControlDbankComps.TabPages.Contains(this.tabPageDatabanks))
					tabControlDbankComps.TabPages.Remove(this.tabPageDatabanks);
			}
		}

		/// <summary>
		/// A re-added Compounds page goes to the end of the tab list, after Databanks if that page
		/// is present.
		/// </summary>
		public void ShowFindCompoundTab(bool bVisable)
		{
			if (bVisable)
			{
				if (!this.tabControlDbankComps.TabPages.Contains(this.tabPageFindCompound))
					this.tabControlDbankComps.TabPages.Add(this.tabPageFindCompound);
			}
			else
			{
				if (tabControlDbankComps.TabPages.Contains(this.tabPageFindCompound))
					tabControlDbankComps.TabPages.Remove(this.tabPageFindCompound);
			}
		}

		/// <summary>
		/// Returns false without changing the selection when the Databanks page has been removed;
		/// SetFindCompoundTabAsActive follows the same rule for its page.
		/// </summary>
		public bool SetDatabankSpecTabAsActive()
		{
			if (this.tabControlDbankComps.TabPages.Contains(tabPageDatabanks))
			{
				tabControlDbankComps.SelectedTab = tabPageDatabanks;
				return true;
			}
			return false;
		}

		public bool SetFindCompoundTabAsActive()
		{
			if (tabControlDbankComps.TabPages.Contains(tabPageFindCompound))
			{
				tabControlDbankComps.SelectedTab = tabPageFindCompound;
				return true;
			}
			return false;
		}

		private void databankSpecs_DatabanksChanged(object sender, DatabankSpecChangeEventArgs e)
		{
			if (DatabanksChanged != null)
			{
				DatabanksChanged(sender, e);
			}
		}

		#region IDbankFindTabDlgCtl_Databank_Init
		/// <summary>
		/// Passes the fixed extension name "ATVIEWER" along with the stream to the databank
		/// control.
		/// </summary>
		public void InitializeDBFromConfigFile(Stream streamConfig)
		{
			string extensionName = "ATVIEWER";
			databankSpecs.InitializeDBFromConfigFile(streamConfig, extensionName);
		}
		
		public void InitializeDatabase(string strAlias, string strSource, string strUserName, string strPassword, DatabaseProviderType dbType)
		{
			databankSpecs.InitializeDatabase(strAlias, strSource, strUserName, strPassword, dbType);
		}
		/// <summary>
		/// a wrapper function of databank spec ctl.
		/// </summary>
		/// <param name="dbase"></param>
		public void InitializeFromIDatabase(IDatabase dbase)
		{
			databankSpecs.InitializeFromIDatabase(dbase);
		}

		/// <summary>
		/// a warpper function of databank spec ctl. 
		/// connect by the engine's default configure file.
		/// </summary>
		public void InitializeFromDefaultConfigFile()
		{
			databankSpecs.InitializeFromDefaultConfigFile();
		}

		public void InitializeFromNamedConfigFile(string fileName)
		{
			databankSpecs.InitializeFromNamedConfigFile(fileName);
		}
		#endregion IDbankFindTabDlgCtl_Databank_Init
		public void ShowNISTDataTab(bool bVisable, int PureOrMix, string comp1, string comp2)
		{
			return;
		}
	//end class
	}

	/// <summary>
	/// Form hosting one TabDialogCtl above a status bar, either standalone or embedded as a child
	/// of another window.
	/// </summary>
	public class TabDialogForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.StatusBar statusBarTabDialog;
		private TabDialogCtl tabDialogControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public event NISTDataButtonClickedEventHandler ButtonClicked;

		/// <summary>
		/// The out handle stays zero unless windowName is non-empty. If FindWindow finds a window
		/// and SetParent succeeds, that window becomes m_hwnd, and the form is moved to (0,
		/// m_toolBar) and sized later from the parent's client area. In every other case the form
		/// shows in the taskbar.
		/// </summary>
		public TabDialogForm(string title, string className, string windowName, out System.IntPtr hwnd)
		{
			InitializeComponent();
			this.Text = title;
			hwnd = (System.IntPtr)0;

			m_hwnd = (System.IntPtr)0;			// default initial value
			if (windowName != null && windowName.Length > 0)
			{
				hwnd = TabDialogForm.Win32.FindWindow(className, windowName);

				if (hwnd == System.IntPtr.Zero)
				{
					this.ShowInTaskbar = true;
				}
				else
				{
					// Reading this.Handle creates the form's window handle if it does not yet
					// exist, so SetParent has a native window to reparent.
					System.IntPtr nResult = TabDialogForm.Win32.SetParent(this.Handle, hwnd);
					if (nResult == System.IntPtr.Zero)
					{
						this.ShowInTaskbar = true;
					}
					else
					{
						m_hwnd = hwnd;

						TabDialogForm.Win32.GetClientRect(m_hwnd, ref m_client_rc);
						m_width = m_client_rc.Width;
						// The parent's client height minus the status bar allowance, e.g. a client
						// height of 700 gives 658; TabDialogForm_Resize later uses this as the
						// target height.
						m_height = m_client_rc.Height - m_statusBar;

						// Only places the form at y = 23 and keeps its current size; the final
						// argument asks for no repaint.
						TabDialogForm.Win32.MoveWindow(this.Handle, 0, m_toolBar, this.Width, this.Height, false);
					}
				}
			}
			else
			{
				this.ShowInTaskbar = true;
			}

			this.TopLevel = true;
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					IChildControl ctl = new ChildControl(this, c);
					m_Controls.Add(c.Name, ctl);
				}
			}

			this.Refresh();
		}

		/// <summary>
		/// The handle found is stored without any SetParent call, so m_hwnd may be zero when no
		/// window matches, and TabDialogForm_Resize then skips its parent-fitting step.
		/// </summary>
		public TabDialogForm(string className, string windowName, out System.IntPtr hwnd)
		{
			InitializeComponent();

			hwnd = TabDialogForm.Win32.FindWindow(className, windowName);
			m_hwnd = hwnd;

			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					IChildControl ctl = new ChildControl(this, c);
					m_Controls.Add(c.Name, ctl);
				}
			}

			this.Refresh();
		}

		public TabDialogForm()
		{
			InitializeComponent();

			m_hwnd = (System.IntPtr)0;

			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					IChildControl ctl = new ChildControl(this, c);
					m_Controls.Add(c.Name, ctl);
				}
			}

			this.Refresh();
		}

		public void SetFormStyle(bool bFixed)
		{
			return;
		}

		/// <summary>
		/// Records the form, the embedded control and the status bar bounds.
		/// </summary>
		private void SaveInitialBounds()
		{
			m_initBounds = this.Bounds;
			m_initBoundsTab = this.tabDialogControl.Bounds;
			m_initBoundsStatus = this.statusBarTabDialog.Bounds;
		}
    
		private System.Drawing.Rectangle m_initBoundsTab;
		private System.Drawing.Rectangle m_initBoundsStatus;
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;
		private System.Drawing.Rectangle m_window_rc;
		private System.Drawing.Rectangle m_client_rc;
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();		 
		private System.IntPtr m_hwnd = System.IntPtr.Zero;
		/// <summary>
		/// m_toolBar is the y offset where the embedded form is placed, and m_statusBar is
		/// subtracted from the parent's client height; field initializers run before any
		/// constructor body, so both are set when the constructors use them.
		/// </summary>
		private int m_toolBar = 23;
		private int m_statusBar = 42;
		private int m_top;
		private int m_left;
		private int m_width;
		private int m_height;

		/// <summary>
		/// Exposes the embedded control through its interface to derived classes and to code in the
		/// same assembly.
		/// </summary>
		protected internal IDbankFindTabDialogCtl InternalTabControl
		{
			get
			{
				return tabDialogControl;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabDialogForm));
			this.statusBarTabDialog = new System.Windows.Forms.StatusBar();
			this.tabDialogControl = new BelneLia.APED.Controls.TabDialogCtl();
			this.SuspendLayout();
			// 
			// statusBarTabDialog
			// 
			this.statusBarTabDialog.Location = new System.Drawing.Point(0, 543);
			this.statusBarTabDialog.Name = "statusBarTabDialog";
			this.statusBarTabDialog.ShowPanels = true;
			this.statusBarTabDialog.Size = new System.Drawing.Size(517, 20);
			this.statusBarTabDialog.TabIndex = 1;
			this.statusBarTabDialog.Resize += new System.EventHandler(this.statusBarTabDialog_Resize);
			// 
			// tabDialogControl
			// 
			this.tabDialogControl.Location = new System.Drawing.Point(6, 0);
			this.tabDialogControl.Name = "tabDialogControl";
			this.tabDialogControl.Size = new System.Drawing.Size(509, 530);
			this.tabDialogControl.TabIndex = 0;
			this.tabDialogControl.Resize += new System.EventHandler(this.tabDialogControl_Resize);
			// 
			// TabDialogForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(517, 563);
			this.Controls.Add(this.tabDialogControl);
			this.Controls.Add(this.statusBarTabDialog);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TabDialogForm";
			this.ShowInTaskbar = false;
			this.Text = "Find Compounds";
			this.MinimumSizeChanged += new System.EventHandler(this.TabDialogForm_MinimumSizeChanged);
			this.Load += new System.EventHandler(this.TabDialogForm_Load);
			this.RegionChanged += new System.EventHandler(this.TabDialogForm_RegionChanged);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TabDialogForm_MouseClick);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TabDialogForm_DragDrop);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TabDialogForm_FormClosed);
			this.DockChanged += new System.EventHandler(this.TabDialogForm_DockChanged);
			this.Move += new System.EventHandler(this.TabDialogForm_Move);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TabDialogForm_FormClosing);
			this.Resize += new System.EventHandler(this.TabDialogForm_Resize);
			this.LocationChanged += new System.EventHandler(this.TabDialogForm_LocationChanged);
			this.MaximumSizeChanged += new System.EventHandler(this.TabDialogForm_MaximumSizeChanged);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Rescales the children once at load, from the client size the form has at that moment.
		/// </summary>
		private void TabDialogForm_Load(object sender, System.EventArgs e)
		{
			ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
		}

		/// <summary>
		/// When embedded, the parent's client rectangle is read again on every resize. If the form
		/// is at least as large as the parent area, it is moved and sized to fill it, e.g. an 820
		/// by 660 form in an 800 by 700 parent becomes 800 by 658 at (0, 23). The same minimum-size
		/// rule and rescale as in TabDialogCtl follow.
		/// </summary>
		private void TabDialogForm_Resize(object sender, System.EventArgs e)
		{
			Rectangle rCurrent;
			if (m_hwnd != System.IntPtr.Zero)
			{
				Rectangle rBounds = this.Bounds;
				TabDialogForm.Win32.GetClientRect(m_hwnd, ref m_client_rc);
				m_width = m_client_rc.Width;
				m_height = m_client_rc.Height - m_statusBar;

				if (rBounds.Width >= m_width && rBounds.Height >= m_height)
				{
					TabDialogForm.Win32.MoveWindow(this.Handle, 0, m_toolBar, m_width, m_height, true);
				}
			}

			rCurrent = this.Bounds;
			if(rCurrent.Height != m_prevBounds.Height || rCurrent.Width != m_prevBounds.Width)
			{
				if(rCurrent.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}
				if(rCurrent.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}
				m_prevBounds = this.Bounds;
				ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
			}
		}

		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count > 0)
			{
				foreach(IChildControl ctlChild in m_Controls.Values)
				{
					Control ctl = ctlChild.Child;
					int l = (int)(ctlChild.X * width);
					int t = (int)(ctlChild.Y * height);
					int w = (int)(ctlChild.W * width);
					int h = (int)(ctlChild.H * height);
					ctl.SetBounds(l, t, w, h);
				}
			}
			this.Refresh();
		}

		private void tabDialogControl_Resize(object sender, System.EventArgs e)
		{
		}

		private void statusBarTabDialog_Resize(object sender, System.EventArgs e)
		{
		}

		public void UpdateDialog()
		{
		}

		/// <summary>
		/// Forwards to the embedded control, which raises ClosedTabDialog as a Cancel unless that
		/// event is already being raised.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			tabDialogControl.OnClosing();
		}

		/// <summary>
		/// After the form has closed, subscribers of ButtonClicked receive null lists, an empty tab
		/// name and the fixed code 5.
		/// </summary>
		private void TabDialogForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (ButtonClicked != null)
			{
				int iHelpCode = 5;
				ButtonClicked(sender, null, "", null, iHelpCode);
			}
		}

		private void TabDialogForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			OnClosing(sender, e);
		}

		private void TabDialogForm_MouseClick(object sender, MouseEventArgs e)
		{
		}

		private void TabDialogForm_DragDrop(object sender, DragEventArgs e)
		{
		}

		private void TabDialogForm_MinimumSizeChanged(object sender, System.EventArgs e)
		{
		}

		private void TabDialogForm_MaximumSizeChanged(object sender, System.EventArgs e)
		{
		}

		private void TabDialogForm_Move(object sender, System.EventArgs e)
		{
		}

		private void TabDialogForm_RegionChanged(object sender, System.EventArgs e)
		{
		}

		private void TabDialogForm_LocationChanged(object sender, System.EventArgs e)
		{
		}

		private void TabDialogForm_DockChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// user32 entry points; SetLastError is set, so after a failed call ThrowLastError can turn
		/// the last Win32 error into an exception through its HRESULT.
		/// </summary>
		public class Win32
		{
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
			public static extern System.IntPtr FindWindow
				(
					string lpClassName,
					string lpWindowName
				) ;

            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
			public static extern System.IntPtr SetParent
				(
					System.IntPtr hWndDialog,
					System.IntPtr hWndNewParent
				);

            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
			public static extern int GetWindowRect(System.IntPtr hwnd, ref System.Drawing.Rectangle rc);

            /// <summary>
            /// The native call writes left, top, right and bottom into the four int fields of
            /// Rectangle. For a client rectangle left and top are zero, so right and bottom end up
            /// in Width and Height, which is how the Resize handler reads them.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
			public static extern int GetClientRect(System.IntPtr hwnd, ref System.Drawing.Rectangle rc);

            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
			public static extern bool MoveWindow
				(
					System.IntPtr hWndDialog,
					int x, 
					int y, 
					int w,
					int h,
					bool bValue
				);

			public static void ThrowLastError()
			{
				System.Runtime.InteropServices.Marshal.ThrowExceptionForHR(System.Runtime.InteropServices.Marshal.GetHRForLastWin32Error());
			}
		}

		/// <summary>
		/// Four ints in native order: left, top, right, bottom.
		/// </summary>
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
	}//end class
	
}//end namespace
