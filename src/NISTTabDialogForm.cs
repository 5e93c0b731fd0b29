/*
 * Form that hosts NISTTabDialogCtl and a hidden status bar, and can embed itself as a child of an
 * existing window found through user32 window searches. The full constructor looks up the host
 * window by class and title, trying several title rewrites, then descends two child levels. It
 * reparents the form with SetParent and remembers the host handle; if any step fails, the form
 * stays unparented and shows in the taskbar. Children are laid out by proportion from ChildControl
 * records, and ApedTEDResultFormResize resizes the form only while it is embedded. Closing the
 * form is reported through ButtonClicked with help code 5.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BelneLia.APED.Controls
{
	public class NISTTabDialogForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.StatusBar statusBarTabDialog;
		private NISTTabDialogCtl tabDialogControl;

		private int m_statusBar = 42;

        /// <summary>
        /// Win32 window functions imported from user32; SetLastError is set so Marshal can read the
        /// error code of a failed call.
        /// </summary>
        public class Win32
        {
            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChild, string lpClassName, string lpWindowName);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern IntPtr SetParent(IntPtr hWndDialog, IntPtr hWndNewParent);
            [DllImport("user32.dll", SetLastError = true)]
            public static extern int GetWindowRect(IntPtr hwnd, ref Rectangle rc);

            /// <summary>
            /// The four ints the API writes (left, top, right, bottom) land in Rectangle's X, Y,
            /// Width and Height in that order. A client rectangle has left and top of 0, so Width
            /// and Height come out as the client width and height.
            /// </summary>
            [DllImport("user32.dll", SetLastError = true)]
            public static extern int GetClientRect(IntPtr hwnd, ref Rectangle rc);

            [DllImport("user32.dll", SetLastError = true)]
            public static extern bool MoveWindow(IntPtr hWndDialog, int x, int y, int w, int h, bool bValue);

            /// <summary>
            /// Turns the thread's last Win32 error into an HRESULT and throws the matching
            /// exception.
            /// </summary>
            public static void ThrowLastError()
            {
                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
            }
        }
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        private Container components = null;

        private Rectangle   m_initBoundsTab;
        private Rectangle   m_initBoundsStatus;

        private Rectangle   m_initBounds;
        private Rectangle   m_prevBounds;

        private Rectangle   m_window_rc;
        /// <summary>
        /// Filled by GetClientRect with the host window's client size once embedding succeeds.
        /// </summary>
        private Rectangle   m_client_rc;

        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

        private int m_toolBar = 0;
        private int m_top = 0;
        private int m_left = 0;
        private int m_width = 0;
        private int m_height = 0;

        /// <summary>
        /// Host window handle, non-zero only after SetParent succeeded; ApedTEDResultFormResize
        /// checks it before resizing.
        /// </summary>
        private IntPtr m_hwnd = IntPtr.Zero;

        public event NISTDataButtonClickedEventHandler ButtonClicked;

        /// <summary>
        /// The out hwnd returns the handle that was found even if SetParent then fails, and zero if
        /// no search ran or nothing was found.
        /// </summary>
        public NISTTabDialogForm(string title, string className, string windowName, string className2, string windowName2, string className3, string windowName3, string className4, string windowName4,string DataNodeName, out IntPtr hwnd)
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            Text = title;

            hwnd = IntPtr.Zero;

            IntPtr windowHwnd = IntPtr.Zero;
            IntPtr windowHwnd2 = IntPtr.Zero;
            IntPtr windowHwnd3 = IntPtr.Zero;
            IntPtr windowHwnd4 = IntPtr.Zero;

            m_hwnd = IntPtr.Zero;

            // With no window name the search is skipped and the form stays a stand-alone window
            // shown in the taskbar.
            if (!string.IsNullOrEmpty(windowName))
            {
                windowHwnd = NISTTabDialogForm.Win32.FindWindow(className, windowName);
				if(windowHwnd==IntPtr.Zero)
				{
                    // Each retry rewrites one known title suffix into the result-window suffix and
                    // searches again. The rewrites act on the already changed name, so once one
                    // suffix has matched, the later Replace calls change nothing.
                    windowName=windowName.Replace(" - [NIST/TDE (version 5.0) Property Evaluation/Data Retrieval]"," - [TDE Result]");
                    windowHwnd = NISTTabDialogForm.Win32.FindWindow(className, windowName);

                    if (windowHwnd==IntPtr.Zero)
                    {
                        windowName=windowName.Replace(" - [Components Specifications - Data Browser]"," - [TDE Result]");
                        windowHwnd = NISTTabDialogForm.Win32.FindWindow(className, windowName);
                        if (windowHwnd==IntPtr.Zero)
                        {
                            windowName=windowName.Replace(" - [Components - Data Browser]"," - [TDE Result]");
                            windowHwnd = NISTTabDialogForm.Win32.FindWindow(className, windowName);
                            if(windowHwnd==IntPtr.Zero)
                            {
                                // The mixture suffix embeds DataNodeName, so this retry matches
                                // only when the caller passes the same node name that appears in
                                // the host title.
                                string s=" - [Properties Data "+DataNodeName+" (MIXTURE) - Data Browser]";
                                windowName=windowName.Replace(s," - [TDE Result]");
                                windowHwnd = NISTTabDialogForm.Win32.FindWindow(className, windowName);
                            }
                        }
                    }
                }
                // windowHwnd4 is always zero here, so each FindWindowEx starts at the first child.
                // The search goes one level to a child titled "TDEResultform", then into that
                // child for windowName2.
                windowHwnd2 = NISTTabDialogForm.Win32.FindWindowEx(windowHwnd, windowHwnd4, className2, "TDEResultform");
                windowHwnd3 = NISTTabDialogForm.Win32.FindWindowEx(windowHwnd2, windowHwnd4, className2, windowName2);

                hwnd = windowHwnd3;

                if (hwnd == IntPtr.Zero)
                {
                    ShowInTaskbar = true;
                }
                else if (NISTTabDialogForm.Win32.SetParent(Handle, hwnd) == IntPtr.Zero)
                {
                    ShowInTaskbar = true;
                }
                else
                {
                    m_hwnd = hwnd;
                    NISTTabDialogForm.Win32.GetClientRect(m_hwnd, ref m_client_rc);
                }
			}
			else
			{
                ShowInTaskbar = true;
            }

            // Set after SetParent, so the form is a non-top-level window in both the embedded and
            // the stand-alone cases.
            TopLevel = false;

            m_initBounds = Bounds;

            m_prevBounds = m_initBounds;

            //for dynamic resizing
            if (this.Controls != null && this.Controls.Count > 0)
            {
                // Direct children here are the tab dialog control and the status bar; records are
                // keyed by Name and a duplicate Name would throw.
                foreach (Control child in this.Controls)
                {
                    IChildControl cont = new ChildControl(this, child);

                    m_Controls.Add(child.Name, cont);
                }
            }

            //Set initial size
            m_width = this.Bounds.Width;
            m_height = this.Bounds.Height;
            // Re-applies the current size with BoundsSpecified.Size, leaving the location
            // unchanged, before the first proportional layout.
            this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_width, m_height, System.Windows.Forms.BoundsSpecified.Size);

            ResizeAllControls(ClientSize.Width, ClientSize.Height);

            this.Refresh();
        }

        /// <summary>
        /// Lets derived classes and the same assembly reach the hosted tab control through its
        /// interface.
        /// </summary>
        protected internal IDbankFindTabDialogCtl InternalTabControl
		{
			get
			{
				return tabDialogControl;
			}
		}

		/// <summary>
		/// Designer path: no window search or embedding, and unlike the full constructor it does no
		/// initial layout pass.
		/// </summary>
		public NISTTabDialogForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_hwnd = IntPtr.Zero;

			m_initBounds = Bounds;

			m_prevBounds = m_initBounds;

            //for dynamic resizing
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control child in this.Controls)
                {
                    IChildControl cont = new ChildControl(this, child);

                    m_Controls.Add(child.Name, cont);
                }
            }

            this.Refresh();
        }
		/// <summary>
		/// Fixed style pins the client area at 508 by 525 with a single fixed border; otherwise the
		/// form becomes borderless. The minimize and maximize boxes are off in both cases.
		/// </summary>
		public void SetFormStyle(bool bFixed)
		{
			if(bFixed)
			{
				MaximizeBox = false;
				MinimizeBox = false;
				ClientSize = new Size(508, 525);
				FormBorderStyle = FormBorderStyle.FixedSingle;
			}
			else
			{
				MaximizeBox = false;
				MinimizeBox = false;
				// in case toolBar and status bar are missing
				// we want the resized dialog to be same size
				// need to change form style in major resize routine
				FormBorderStyle = FormBorderStyle.None;
			}
		}
		private void SaveInitialBounds()
		{
			// save original sizes for resizing purposes
			m_initBounds = Bounds;
			m_initBoundsTab = tabDialogControl.Bounds;
			m_initBoundsStatus = statusBarTabDialog.Bounds;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NISTTabDialogForm));
            this.statusBarTabDialog = new System.Windows.Forms.StatusBar();
            this.tabDialogControl = new BelneLia.APED.Controls.NISTTabDialogCtl();
            this.SuspendLayout();
            // 
            // statusBarTabDialog
            // 
            this.statusBarTabDialog.Location = new System.Drawing.Point(0, 505);
            this.statusBarTabDialog.Name = "statusBarTabDialog";
            this.statusBarTabDialog.ShowPanels = true;
            this.statusBarTabDialog.Size = new System.Drawing.Size(498, 20);
            this.statusBarTabDialog.TabIndex = 1;
            this.statusBarTabDialog.Visible = false;
            // 
            // tabDialogControl
            // 
            this.tabDialogControl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tabDialogControl.Location = new System.Drawing.Point(0, 0);
            this.tabDialogControl.Name = "tabDialogControl";
            this.tabDialogControl.Size = new System.Drawing.Size(498, 495);
            this.tabDialogControl.TabIndex = 0;
            this.tabDialogControl.Resize += new System.EventHandler(this.tabDialogControl_Resize);
            // 
            // NISTTabDialogForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(498, 525);
            this.Controls.Add(this.tabDialogControl);
            this.Controls.Add(this.statusBarTabDialog);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NISTTabDialogForm";
            this.TopLevel = false;
            this.ShowInTaskbar = false;
            this.Text = "Find Compounds";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NISTTabDialogForm_FormClosed);
            this.Load += new System.EventHandler(this.NISTTabDialogForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.NISTTabDialogForm_DragDrop);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NISTTabDialogForm_MouseClick);
            this.Resize += new System.EventHandler(this.NISTTabDialogForm_Resize);
            this.MinimumSizeChanged += new System.EventHandler(this.NISTTabDialogForm_MinimumSizeChanged);
            this.Move += new System.EventHandler(this.NISTTabDialogForm_Move);
            this.DockChanged += new System.EventHandler(this.NISTTabDialogForm_DockChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NISTTabDialogForm_FormClosing);
            this.RegionChanged += new System.EventHandler(this.NISTTabDialogForm_RegionChanged);
            this.LocationChanged += new System.EventHandler(this.NISTTabDialogForm_LocationChanged);
            this.MaximumSizeChanged += new System.EventHandler(this.NISTTabDialogForm_MaximumSizeChanged);
            this.ResumeLayout(false);

		}
		#endregion

		private void NISTTabDialogForm_Load(object sender, System.EventArgs e)
		{
            ResizeAllControls(ClientSize.Width, ClientSize.Height);
        }

        /// <summary>
        /// Re-lays out the tab control's own children to its new client size; the control also
        /// handles its own Resize, so its layout can run twice for one change.
        /// </summary>
        private void tabDialogControl_Resize(object sender, System.EventArgs e)
        {
            tabDialogControl.ResizeAllControls(tabDialogControl.ClientSize.Width, tabDialogControl.ClientSize.Height);

            this.Refresh();
        }

        /// <summary>
        /// Same proportional layout as the tab control's: each record's fractions times the form's
        /// client size, truncated to int.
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
        private void NISTTabDialogForm_Resize(object sender, System.EventArgs e)
        {

        }

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			tabDialogControl.OnClosing();
		}

		private void NISTTabDialogForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{

            if (ButtonClicked != null)
            {
                // Subscribers must accept null propNames and TDEReevalT and an empty tab name on
                // this close notification, and the sender is the form.
                int iHelpCode = 5;   //5 represents Close form
                ButtonClicked(sender, null, "", null, iHelpCode);
            }
		}

		private void NISTTabDialogForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

		}

		private void NISTTabDialogForm_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		private void NISTTabDialogForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{

		}

		private void NISTTabDialogForm_MinimumSizeChanged(object sender, System.EventArgs e)
		{

		}

		private void NISTTabDialogForm_MaximumSizeChanged(object sender, System.EventArgs e)
		{

		}

		private void NISTTabDialogForm_Move(object sender, System.EventArgs e)
		{

		}

		private void NISTTabDialogForm_RegionChanged(object sender, System.EventArgs e)
		{

		}

		private void NISTTabDialogForm_LocationChanged(object sender, System.EventArgs e)
		{

		}

		private void NISTTabDialogForm_DockChanged(object sender, System.EventArgs e)
		{

		}

        /// <summary>
        /// Ignored unless the form is embedded. The sizes are truncated, so 640.7 by 480.9 becomes
        /// 640 by 480, and only the size changes, not the location.
        /// </summary>
        public void ApedTEDResultFormResize(double x, double y)
        {
            if(m_hwnd != IntPtr.Zero )
            {
                m_width = (int)x;
                m_height = (int)y;

                this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_width, m_height, System.Windows.Forms.BoundsSpecified.Size);

                ResizeAllControls(ClientSize.Width, ClientSize.Height);

            }
        }
    }
}
