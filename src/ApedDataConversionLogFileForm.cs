/*
 * A Windows Forms window that reads a text log file line by line when constructed with a path, and
 * lists those lines in a list box when ShowLogFile is called. Each constructor wraps every child
 * control in a ChildControl keyed by control name. ResizeAllControls then multiplies each
 * wrapper's X, Y, W and H by the current client width and height. The Resize handler stops the
 * form from shrinking below its size right after InitializeComponent, then rescales the controls.
 * Lines wait in myLines until ShowLogFile copies them into the list box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedDataConversionLogFileForm : System.Windows.Forms.Form
	{
		private string myLogFileName = "";
		private string myLogFile = "";
		/// <summary>
		/// Filled only by the constructor that takes a file name, one entry per line, so it stays
		/// empty when the name is "".
		/// </summary>
		private ArrayList myLines = new ArrayList();
		private System.Windows.Forms.Label labelLogFile;
		private System.Windows.Forms.ListBox listBoxLogFile;
		private System.ComponentModel.Container components;
		/////////////////////////////////////////////////////////////////////////
		// Resizing Variables
		private SortedList m_Controls = new SortedList();
		private System.Windows.Forms.Control.ControlCollection controls;
		private SortedList controlIndexs;
		private SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;
		/// <summary>
		/// Form bounds captured right after InitializeComponent; OnResize treats their width and
		/// height as the minimum size.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		/// <summary>
		/// Last size OnResize handled, so a call whose size matches it does nothing.
		/// </summary>
		private System.Drawing.Rectangle m_prevBounds;
		/////////////////////////////////////////////////////////////////////////
		
		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl c in m_Controls.Values)
				{
					Control ctl = c.Child;
					// The cast truncates toward zero, so if X were 0.5 with a width of 634, newX
					// would be 317.
					int newX = (int) (c.X * width);
					int newY = (int) (c.Y * height);
					int newW = (int) (c.W * width);
					int newH = (int) (c.H * height);

					ctl.SetBounds(newX, newY, newW, newH);
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// SaveOrigBounds: Saves bounds for all of the controls on the form.
		/// </summary>
		void SaveOrigBounds()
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

			int w = this.Bounds.Width;
			int h = this.Bounds.Height;

			int k = 0;
			foreach(Control c in controls)
			{
				int i = c.TabIndex;
				// SortedList.Add throws ArgumentException if two controls share a TabIndex.
				controlIndexs.Add(i, k);
				controlBounds.Add(i, c.Bounds);
				// Fractions are taken against the outer form bounds, not the client size; a Left
				// of 14 on a 650-wide form gives about 0.0215.
				controlLefts[k] = (double) c.Left / (double) w;
				controlWidths[k] = (double) c.Width / (double) w;
				controlRights[k] = (double) (w - c.Left - c.Width) / (double) w;
				controlTops[k] = (double) c.Top / (double) h;
				controlHeights[k] = (double) c.Height / (double) h;
				controlBottoms[k] = (double) (h - c.Top - c.Height) / (double) h;

				k++;
			}
		}

		/// <summary>
		/// Form Level OnResize event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnResize(object sender, EventArgs e)
		{
			Rectangle r = this.Bounds;
			if(r.Height != m_prevBounds.Height ||  r.Width != m_prevBounds.Width)
			{
				// Height is clamped before width, and each SetBounds can raise Resize again,
				// entering this handler before m_prevBounds is updated.
				if(r.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}
				if(r.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}
				m_prevBounds = this.Bounds;
				// Client size, not outer bounds, so controls scale within the area inside the
				// borders.
				ResizeAllControls(ClientSize.Width, ClientSize.Height);
			}
		}
		
		public ApedDataConversionLogFileForm(string logFileName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			myLogFileName = logFileName;
			// Only "" skips reading; a null name is passed to StreamReader, which throws.
			if(myLogFileName != "")
			{
				// A missing file makes the constructor throw FileNotFoundException before any
				// resize setup runs.
				TextReader trTemp = new StreamReader(myLogFileName);
				using(trTemp)
				{
					string sTextRead = null;
					// ReadLine returns null at end of file and strips line terminators from each
					// line.
					while( (sTextRead = trTemp.ReadLine()) != null)
					{
						myLines.Add(sTextRead);
					}
					trTemp.Close();
				}
			}

			////////////////////////////////////////////////////////////////////////////////
			// Resize Switch
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					// Keyed by control Name, so two controls with the same name make Add throw.
					m_Controls.Add(c.Name, child);
				}
			}
			// Applies the wrapper values once, before the form is shown.
			ResizeAllControls(ClientSize.Width, ClientSize.Height);
			// End of Resize Switch
			////////////////////////////////////////////////////////////////////////////////
		}

		/// <summary>
		/// Same resize setup with no file read, so ShowLogFile shows nothing.
		/// </summary>
		public ApedDataConversionLogFileForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			////////////////////////////////////////////////////////////////////////////////
			// Resize Switch
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					m_Controls.Add(c.Name, child);
				}
			}
			ResizeAllControls(ClientSize.Width, ClientSize.Height);
			// End of Resize Switch
			////////////////////////////////////////////////////////////////////////////////
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDataConversionLogFileForm));
			this.labelLogFile = new System.Windows.Forms.Label();
			this.listBoxLogFile = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// labelLogFile
			// 
			this.labelLogFile.AutoSize = true;
			this.labelLogFile.Location = new System.Drawing.Point(14, 9);
			this.labelLogFile.Name = "labelLogFile";
			this.labelLogFile.Size = new System.Drawing.Size(129, 13);
			this.labelLogFile.TabIndex = 0;
			this.labelLogFile.Text = "Data Conversion Log File:";
			// 
			// listBoxLogFile
			// 
			this.listBoxLogFile.FormattingEnabled = true;
			this.listBoxLogFile.HorizontalScrollbar = true;
			this.listBoxLogFile.Location = new System.Drawing.Point(14, 25);
			this.listBoxLogFile.Name = "listBoxLogFile";
			this.listBoxLogFile.Size = new System.Drawing.Size(605, 251);
			this.listBoxLogFile.TabIndex = 1;
			// 
			// ApedDataConversionLogFileForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(634, 301);
			this.Controls.Add(this.listBoxLogFile);
			this.Controls.Add(this.labelLogFile);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedDataConversionLogFileForm";
			this.Text = "Data Conversion Log File";
			this.Load += new System.EventHandler(this.ApedDataConversionLogFileForm_Load);
			this.Resize += new System.EventHandler(this.OnResize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void ShowLogFile()
		{
			// With no lines, the label keeps its designer text; each call appends every line
			// again, so two calls list each line twice.
			if(myLines.Count > 0)
			{
				labelLogFile.Text = myLogFileName + ":";
				foreach (String sLogLines in myLines )
				{
					listBoxLogFile.Items.Add( sLogLines );
				}

			}
		}

		private void ApedDataConversionLogFileForm_Load(object sender, System.EventArgs e)
		{
			// Reapplies scaling at load, in case the client size changed after construction.
			ResizeAllControls(ClientSize.Width, ClientSize.Height);
		}
	}
}
