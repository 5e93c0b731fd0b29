/*
 * Hosts six tab pages (general, compounds, pure, binary, ternary, pair), each wrapping a child
 * control, and shows or hides pages depending on what the caller supplies. A caller stores either
 * a databank pair or a database pair through SetDatabank or SetDatabase, then calls SetTabPages to
 * pick the visible pages. Whenever a page is chosen, its Text picks which child fills itself from
 * the stored source, with the databank taking priority over the database. The constructor also
 * records the starting layout, so later resizes scale the children proportionally and the control
 * never shrinks below its designer size.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedDatabankTabCtl : System.Windows.Forms.UserControl
	{
		// Resize Stuff
		private System.Drawing.Rectangle	m_initBounds;
		private System.Drawing.Rectangle	m_prevBounds;
		/// <summary>
		/// Snapshot of the direct children taken in SaveOrigBounds; it stays null until that runs,
		/// which OnResize checks before rescaling.
		/// </summary>
		private System.Windows.Forms.Control.ControlCollection controls;
		/// <summary>
		/// Both lists are keyed by each child's TabIndex, mapping it to the child's array slot and
		/// to its original Bounds.
		/// </summary>
		private System.Collections.SortedList		controlIndexs;
		private System.Collections.SortedList		controlBounds;
		/// <summary>
		/// Per-child fractions of the parent's width or height, indexed in the order the children
		/// were enumerated.
		/// </summary>
		private double[]			controlLefts;
		private double[]			controlWidths;
		private double[]			controlRights;
		private double[]			controlTops;
		private double[]			controlHeights;
		private double[]			controlBottoms;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabPage tabPageCompounds;
		private System.Windows.Forms.TabPage tabPagePure;
		private System.Windows.Forms.TabPage tabPageBinary;
		private System.Windows.Forms.TabPage tabPageTernary;
		private System.Windows.Forms.TabPage tabPagePair;
		private ApedDatabankGeneralCtl apedDatabankGeneralCtl1;
		private ApedDatabankCompoundsCtl apedDatabankCompoundsCtl1;
		private ApedPropertiesAndParametersPureCtl apedPropertiesAndParametersPureCtl1;
		private ApedPropertiesAndParametersBinaryCtl apedPropertiesAndParametersBinaryCtl1;
		private ApedPropertiesAndParametersTernaryCtl apedPropertiesAndParametersTernaryCtl1;
		private ApedPropertiesAndParametersPairCtl apedPropertiesAndParametersPairCtl1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// At most one source pair is expected in use: when myDatabank is non-null it wins in every
		/// dispatch, and myDatabase is consulted only otherwise.
		/// </summary>
		private IDatabank myDatabank;
		private IDatabase myDatabase;
		private IApedDatabank myApedDatabank;
		private IApedDatabase myApedDatabase;

		/// <summary>
		/// Last flags passed to SetTabPages.
		/// </summary>
		private bool mybPure;
		private bool mybBinary;
		private bool mybTernary;
		private bool mybPair;

		/// <summary>
		/// Records each child's edges as fractions of this control's size, e.g. tabControl1 at
		/// (0,0) sized 544x416 inside 544x416 gives left 0, width 1, right 0, top 0, height 1,
		/// bottom 0. Two children sharing a TabIndex make SortedList.Add throw. A zero width or
		/// height yields Infinity or NaN rather than an exception, because the divisions are done
		/// in double.
		/// </summary>
		private void	SaveOrigBounds()
		{
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			
			double w = this.Bounds.Width;
			double h = this.Bounds.Height;
			int i = 0;
			
			foreach(Control c in controls)
			{
				int key = c.TabIndex;
				controlIndexs.Add(key,i);
				controlBounds.Add(key,c.Bounds);
				controlLefts[i] = c.Left / w;
				controlWidths[i] = c.Width / w;
				controlRights[i] = (w - c.Left - c.Width) / w;
				controlTops[i] = c.Top / h;
				controlHeights[i] = c.Height / h;
				controlBottoms[i] = (h - c.Top - c.Height) / h;
				i++;
			}
		}
		/// <summary>
		/// Acts only on a real size change: it first clamps the width and height to no less than
		/// the initial bounds, then stores the clamped size before rescaling the children from the
		/// saved fractions.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			Rectangle cur = this.Bounds;

			if (cur.Height != m_prevBounds.Height || cur.Width != m_prevBounds.Width)
			{
				// Height and width are clamped separately, each SetBounds naming only the
				// dimension it changes.
				if (cur.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left,this.Bounds.Top,
						this.Bounds.Width,m_initBounds.Height,BoundsSpecified.Height);
				}
				if (cur.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left,this.Bounds.Top,
						m_initBounds.Width,this.Bounds.Height,BoundsSpecified.Width);
				}
				
				// Taken after clamping, so the stored size matches what is actually shown.
				m_prevBounds = this.Bounds;

				if (controls != null)
				{
					ApedGlobal.ResizeControls(this,this.controls,
						this.controlIndexs,
						this.controlBounds,
						this.controlLefts,
						this.controlWidths,
						this.controlRights,
						this.controlTops,
						this.controlHeights,
						this.controlBottoms);
					this.Refresh();
				}
			}
		}
		/// <summary>
		/// Forwards to the compounds child, the only one holding that connection here.
		/// </summary>
		public void ReleaseExcel()
		{
			// Disconnect from Excel
			apedDatabankCompoundsCtl1.ReleaseExcel();
		}
		/// <summary>
		/// SaveOrigBounds must follow InitializeComponent so that the children exist and
		/// this.Bounds already has the designer size of 544x416.
		/// </summary>
		public ApedDatabankTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Save the original size of the form and the original size of the controls
			// on the form so that anchoring and resizing of the actual objects will work.
			SaveOrigBounds();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned by InitializeComponent here, so the null check skips it
			// and base.Dispose does the remaining work.
			if( disposing )
			{
				if( components != null )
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.tabPageCompounds = new System.Windows.Forms.TabPage();
			this.tabPagePure = new System.Windows.Forms.TabPage();
			this.tabPageBinary = new System.Windows.Forms.TabPage();
			this.tabPageTernary = new System.Windows.Forms.TabPage();
			this.tabPagePair = new System.Windows.Forms.TabPage();
			this.apedDatabankGeneralCtl1 = new BelneLia.APED.Controls.ApedDatabankGeneralCtl();
			this.apedDatabankCompoundsCtl1 = new BelneLia.APED.Controls.ApedDatabankCompoundsCtl();
			this.apedPropertiesAndParametersPureCtl1 = new BelneLia.APED.Controls.ApedPropertiesAndParametersPureCtl();
			this.apedPropertiesAndParametersBinaryCtl1 = new BelneLia.APED.Controls.ApedPropertiesAndParametersBinaryCtl();
			this.apedPropertiesAndParametersTernaryCtl1 = new BelneLia.APED.Controls.ApedPropertiesAndParametersTernaryCtl();
			this.apedPropertiesAndParametersPairCtl1 = new BelneLia.APED.Controls.ApedPropertiesAndParametersPairCtl();
			this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageGeneral);
            this.tabControl1.Controls.Add(this.tabPageCompounds);
            this.tabControl1.Controls.Add(this.tabPagePure);
            this.tabControl1.Controls.Add(this.tabPageBinary);
            this.tabControl1.Controls.Add(this.tabPageTernary);
            this.tabControl1.Controls.Add(this.tabPagePair);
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
            this.tabPageGeneral.Controls.Add(this.apedDatabankGeneralCtl1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(536, 390);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.Click += new System.EventHandler(this.tabPageGeneral_Click);
            // 
            // tabPageCompounds
            // 
            this.tabPageCompounds.Controls.Add(this.apedDatabankCompoundsCtl1);
            this.tabPageCompounds.Location = new System.Drawing.Point(4, 22);
            this.tabPageCompounds.Name = "tabPageCompounds";
            this.tabPageCompounds.Size = new System.Drawing.Size(536, 390);
            this.tabPageCompounds.TabIndex = 1;
            this.tabPageCompounds.Text = "Compounds";
            this.tabPageCompounds.Click += new System.EventHandler(this.tabPageCompounds_Click);
            // 
            // tabPagePure
            // 
            this.tabPagePure.Controls.Add(this.apedPropertiesAndParametersPureCtl1);
            this.tabPagePure.Location = new System.Drawing.Point(4, 22);
            this.tabPagePure.Name = "tabPagePure";
            this.tabPagePure.Size = new System.Drawing.Size(536, 390);
            this.tabPagePure.TabIndex = 2;
            this.tabPagePure.Text = "Pure";
            this.tabPagePure.Click += new System.EventHandler(this.tabPagePure_Click);
            //
            // tabPageBinary
            //
            this.tabPageBinary.Controls.Add(this.apedPropertiesAndParametersBinaryCtl1);
            this.tabPageBinary.Location = new System.Drawing.Point(4, 22);
            this.tabPageBinary.Name = "tabPageBinary";
            this.tabPageBinary.Size = new System.Drawing.Size(536, 390);
            this.tabPageBinary.TabIndex = 3;
            this.tabPageBinary.Text = "Binary";
            this.tabPageBinary.Click += new System.EventHandler(this.tabPageBinary_Click);
            // 
            // tabPageTernary
            // 
            this.tabPageTernary.Controls.Add(this.apedPropertiesAndParametersTernaryCtl1);
            this.tabPageTernary.Location = new System.Drawing.Point(4, 22);
            this.tabPageTernary.Name = "tabPageTernary";
            this.tabPageTernary.Size = new System.Drawing.Size(536, 390);
            this.tabPageTernary.TabIndex = 4;
            this.tabPageTernary.Text = "Ternary";
            this.tabPageTernary.Click += new System.EventHandler(this.tabPageTernary_Click);
            // 
            // tabPagePair
            // 
            this.tabPagePair.Controls.Add(this.apedPropertiesAndParametersPairCtl1);
            this.tabPagePair.Location = new System.Drawing.Point(4, 22);
            this.tabPagePair.Name = "tabPagePair";
            this.tabPagePair.Size = new System.Drawing.Size(536, 390);
            this.tabPagePair.TabIndex = 5;
            this.tabPagePair.Text = "Pair";
            this.tabPagePair.Click += new System.EventHandler(this.tabPagePair_Click);
            // 
            // apedDatabankGeneralCtl1
            // 
			this.apedDatabankGeneralCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.apedDatabankGeneralCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedDatabankGeneralCtl1.Name = "apedDatabankGeneralCtl1";
            this.apedDatabankGeneralCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedDatabankGeneralCtl1.TabIndex = 0;
            // 
            // apedDatabankCompoundsCtl1
            // 
			this.apedDatabankCompoundsCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.apedDatabankCompoundsCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedDatabankCompoundsCtl1.Name = "apedDatabankCompoundsCtl1";
            this.apedDatabankCompoundsCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedDatabankCompoundsCtl1.TabIndex = 0;
            // 
            // apedPropertiesAndParametersPureCtl1
            // 
			this.apedPropertiesAndParametersPureCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.apedPropertiesAndParametersPureCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPropertiesAndParametersPureCtl1.Name = "apedPropertiesAndParametersPureCtl1";
            this.apedPropertiesAndParametersPureCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPropertiesAndParametersPureCtl1.TabIndex = 0;
            // 
            // apedPropertiesAndParametersBinaryCtl1
            // 
            this.apedPropertiesAndParametersBinaryCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.apedPropertiesAndParametersBinaryCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPropertiesAndParametersBinaryCtl1.Name = "apedPropertiesAndParametersBinaryCtl1";
			this.apedPropertiesAndParametersBinaryCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPropertiesAndParametersBinaryCtl1.TabIndex = 0;
            // 
            // apedPropertiesAndParametersTernaryCtl1
            // 
			this.apedPropertiesAndParametersTernaryCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.apedPropertiesAndParametersTernaryCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPropertiesAndParametersTernaryCtl1.Name = "apedPropertiesAndParametersTernaryCtl1";
            this.apedPropertiesAndParametersTernaryCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPropertiesAndParametersTernaryCtl1.TabIndex = 0;
            //
            // apedPropertiesAndParametersPairCtl1
            //
			this.apedPropertiesAndParametersPairCtl1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.apedPropertiesAndParametersPairCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPropertiesAndParametersPairCtl1.Name = "apedPropertiesAndParametersPairCtl1";
            this.apedPropertiesAndParametersPairCtl1.Size = new System.Drawing.Size(520, 376);
            this.apedPropertiesAndParametersPairCtl1.TabIndex = 0;
            // 
            // ApedDatabankTabCtl
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "ApedDatabankTabCtl";
            this.Size = new System.Drawing.Size(544, 416);
            this.Resize += new System.EventHandler(this.OnResize);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Stores the pair and, when a databank is given, shows the Compounds page only if
		/// CompoundIds is positive. A non-null databank requires a non-null apedDatabank, since its
		/// CompoundIds is read. A null databank leaves the pages as they are.
		/// </summary>
		public void SetDatabank(IDatabank databank, IApedDatabank apedDatabank)
		{
			myDatabank = databank;
			myApedDatabank = apedDatabank;

			if (myDatabank != null)
			{
				if (myApedDatabank.CompoundIds > 0)
				{
					if (tabControl1.TabPages.Contains(tabPageCompounds) == false)
					{
						// TabPages.Add appends, so a re-added Compounds page appears after
						// whatever pages are already present.
						tabControl1.TabPages.Add(tabPageCompounds);
					}
				}
				else
				{
					if (tabControl1.TabPages.Contains(tabPageCompounds) == true)
						tabControl1.TabPages.Remove(tabPageCompounds);
				}
			}
		}
		/// <summary>
		/// Only stores the pair; unlike SetDatabank, it neither adds nor removes pages.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
		}
		/// <summary>
		/// Adds or removes each optional page to match its flag, then selects the first present
		/// page in the fixed order General, Compounds, Pure, Binary, Ternary, Pair, and fills it
		/// from the stored source. Because removed pages are re-appended at the end, the visible
		/// tab order depends on the sequence of earlier calls.
		/// </summary>
		public void SetTabPages(bool bPure, bool bBinary, bool bTernary, bool bPair)
		{
			mybPure = bPure;
			mybBinary = bBinary;
			mybTernary = bTernary;
			mybPair = bPair;

			if (bPure == false)
			{
				if (tabControl1.TabPages.Contains(tabPagePure) == true)
					tabControl1.TabPages.Remove(tabPagePure);
			}
			else
			{
				if (tabControl1.TabPages.Contains(tabPagePure) == false)
				{
					tabControl1.TabPages.Add(tabPagePure);
				}
			}
			if (bBinary == false)
			{
				if (tabControl1.TabPages.Contains(tabPageBinary) == true)
					tabControl1.TabPages.Remove(tabPageBinary);
			}
			else
			{
				if (tabControl1.TabPages.Contains(tabPageBinary) == false)
				{
					tabControl1.TabPages.Add(tabPageBinary);
				}
			}
			if (bTernary == false)
			{
				if (tabControl1.TabPages.Contains(tabPageTernary) == true)
					tabControl1.TabPages.Remove(tabPageTernary);
			}
			else
			{
				if (tabControl1.TabPages.Contains(tabPageTernary) == false)
				{
					tabControl1.TabPages.Add(tabPageTernary);
				}
			}
			if (bPair == false)
			{
				if (tabControl1.TabPages.Contains(tabPagePair) == true)
					tabControl1.TabPages.Remove(tabPagePair);
			}
			else
			{
				if (tabControl1.TabPages.Contains(tabPagePair) == false)
				{
					tabControl1.TabPages.Add(tabPagePair);
				}
			}
			// General is never removed by this class, so this branch normally wins, and the
			// fallbacks apply only if it was taken out from elsewhere.
			if (tabControl1.TabPages.Contains(tabPageGeneral) == true)
			{
				tabControl1.SelectedTab = tabPageGeneral;
			}
			else
			{
				if (tabControl1.TabPages.Contains(tabPageCompounds) == true)
				{
					tabControl1.SelectedTab = tabPageCompounds;
				}
				else
				{
					if (tabControl1.TabPages.Contains(tabPagePure) == true)
					{
						tabControl1.SelectedTab = tabPagePure;
					}
					else
					{
						if (tabControl1.TabPages.Contains(tabPageBinary) == true)
						{
							tabControl1.SelectedTab = tabPageBinary;
						}
						else
						{
							if (tabControl1.TabPages.Contains(tabPageTernary) == true)
							{
								tabControl1.SelectedTab = tabPageTernary;
							}
							else
							{
								if (tabControl1.TabPages.Contains(tabPagePair) == true)
								{
									tabControl1.SelectedTab = tabPagePair;
								}
							}
						}
					}
				}
			}
			// Dispatch goes by Text rather than position, because page indexes shift as pages are
			// removed and re-added.
			TabPage page = tabControl1.SelectedTab;
			string sPage = page.Text;

			if (myDatabank != null)
				ShowIndexPageWithDatabank(sPage);
			else
			{
				if (myDatabase != null)
					ShowIndexPageWithDatabase(sPage);
			}
		}
		/// <summary>
		/// Resolves the selected index to a page, then to its Text. With Compounds removed, Pure
		/// sits at index 1, which the int overloads would treat as Compounds, while the Text lookup
		/// still gives "Pure".
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = tabControl1.SelectedIndex;
			TabPage page = tabControl1.TabPages[index];
			string sPage = page.Text;

			if (myDatabank != null)
				ShowIndexPageWithDatabank(sPage);
			else
			{
				if (myDatabase != null)
					ShowIndexPageWithDatabase(sPage);
			}
		}
		private void tabControl1_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// TabIndexChanged reports a change to the tab control's own TabIndex property, not a page
		/// switch; it refreshes whichever page is currently selected.
		/// </summary>
		private void tabControl1_TabIndexChanged(object sender, System.EventArgs e)
		{
			TabPage page = tabControl1.SelectedTab;
			string sPage = page.Text;

			if (myDatabank != null)
				ShowIndexPageWithDatabank(sPage);
			else
			{
				if (myDatabase != null)
					ShowIndexPageWithDatabase(sPage);
			}
		}
		private void tabPageGeneral_Click(object sender, System.EventArgs e)
		{
		}
		private void tabPageCompounds_Click(object sender, System.EventArgs e)
		{
		}
		private void tabPagePure_Click(object sender, System.EventArgs e)
		{
		}
		private void tabPageBinary_Click(object sender, System.EventArgs e)
		{
		}
		private void tabPageTernary_Click(object sender, System.EventArgs e)
		{
		}
		private void tabPagePair_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Maps the designer positions 0 to 5 to their children, which matches the visible tabs
		/// only while all six pages are present in their original order. Other values just refresh.
		/// </summary>
		private void ShowIndexPageWithDatabank(int index)
		{
			switch (index)
			{
				case 0:
					apedDatabankGeneralCtl1.ShowProperties(myApedDatabank);
					break;
				case 1:
					// Grid-based pages get their column widths set before their content is loaded,
					// and the General page has no such step.
					apedDatabankCompoundsCtl1.SetGridColumnWidth();
					apedDatabankCompoundsCtl1.ShowProperties(myApedDatabank);
					break;
				case 2:
					apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabank);
					break;
				case 3:
					apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabank);
					break;
				case 4:
					apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabank);
					break;
				case 5:
					apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabank);
					break;
				default:
					break;
			}
			this.Refresh();
		}
		/// <summary>
		/// Same positional mapping as the databank variant, but filled from myApedDatabase.
		/// </summary>
		private void	ShowIndexPageWithDatabase(int index)
		{
			switch (index)
			{
				case 0:
					apedDatabankGeneralCtl1.ShowProperties(myApedDatabase);
					break;
				case 1:
					apedDatabankCompoundsCtl1.SetGridColumnWidth();
					apedDatabankCompoundsCtl1.ShowProperties(myApedDatabase);
					break;
				case 2:
					apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabase);
					break;
				case 3:
					apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabase);
					break;
				case 4:
					apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabase);
					break;
				case 5:
					apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabase);
					break;
				default:
					break;
			}
			this.Refresh();
		}
		/// <summary>
		/// Matches the exact designer page Text; any other string loads nothing but still
		/// refreshes.
		/// </summary>
		private void ShowIndexPageWithDatabank(string page)
		{
			if (page == "General")
			{
				apedDatabankGeneralCtl1.ShowProperties(myApedDatabank);
			}
			else if (page == "Compounds")
			{
				apedDatabankCompoundsCtl1.SetGridColumnWidth();
				apedDatabankCompoundsCtl1.ShowProperties(myApedDatabank);
			}
			else if (page == "Pure")
			{
				apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabank);
			}
			else if (page == "Binary")
			{
				apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabank);
			}
			else if (page == "Ternary")
			{
				apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabank);
			}
			else if (page == "Pair")
			{
				apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabank);
			}
			this.Refresh();
		}
		/// <summary>
		/// Mirrors the databank string dispatch, reading from myApedDatabase, so both methods must
		/// be changed together if page texts change.
		/// </summary>
		private	void	ShowIndexPageWithDatabase(string page)
		{
			if (page == "General")
			{
				apedDatabankGeneralCtl1.ShowProperties(myApedDatabase);
			}
			else if (page == "Compounds")
			{
				apedDatabankCompoundsCtl1.SetGridColumnWidth();
				apedDatabankCompoundsCtl1.ShowProperties(myApedDatabase);
			}
			else if (page == "Pure")
			{
				apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabase);
			}
			else if (page == "Binary")
			{
				apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabase);
			}
			else if (page == "Ternary")
			{
				apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabase);
			}
			else if (page == "Pair")
			{
				apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
				apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabase);
			}
			this.Refresh();
		}
		/// <summary>
		/// Forwards the flag only to the General page child.
		/// </summary>
		public void	ToggleDescription(bool flag)
		{
			apedDatabankGeneralCtl1.ToggleDescription(flag);
		}
	}
}
