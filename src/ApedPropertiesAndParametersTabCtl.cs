/*
 * Hosts a tab control with four pages, each embedding a grid control that lists properties or
 * parameters from an APED database. SetDatabase stores the databases, and SetTabPages picks which
 * pages appear, selects one and loads it through ShowIndexPage. Later page switches also reach
 * ShowIndexPage by way of the tab's Text, which fits the grid columns and passes the stored
 * database to ShowProperties. Resizing relies on proportions captured by SaveOrigBounds in the
 * constructor, keeps the control at least its initial size and hands layout to
 * ApedGlobal.ResizeControls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersTabCtl.
	/// </summary>
	public class ApedPropertiesAndParametersTabCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPagePure;
		private System.Windows.Forms.TabPage tabPageBinary;
		private System.Windows.Forms.TabPage tabPageTernary;
		private System.Windows.Forms.TabPage tabPagePair;
		private ApedPropertiesAndParametersPureCtl apedPropertiesAndParametersPureCtl1;
		private ApedPropertiesAndParametersBinaryCtl apedPropertiesAndParametersBinaryCtl1;
		private ApedPropertiesAndParametersTernaryCtl apedPropertiesAndParametersTernaryCtl1;
		private ApedPropertiesAndParametersPairCtl apedPropertiesAndParametersPairCtl1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		////////////////////////////////////////////////////
		// Following code segment is to add resize field.
		////////////////////////////////////////////////////

		private IDatabase myDatabase;
		/// <summary>
		/// Passed to every page's ShowProperties and set only by SetDatabase, so it is null until
		/// that call.
		/// </summary>
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Record the arguments of the last SetTabPages call; mybOnce is also exposed through
		/// bOnce.
		/// </summary>
		private bool mybOnce;
		private bool mybPure;
		private bool mybBinary;
		private bool mybTernary;
		private bool mybPair;

		/// <summary>
		/// m_initBounds is the designer size and acts as the minimum size; m_prevBounds is the last
		/// size handled, so events that only move the control can be skipped.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;
		private System.Windows.Forms.Control.ControlCollection controls;
		/// <summary>
		/// Both lists are keyed by each child's TabIndex: controlIndexs maps it to the array slot,
		/// and controlBounds to the original bounds. SortedList.Add throws on a duplicate key, so
		/// two direct children sharing a TabIndex would fail here.
		/// </summary>
		private System.Collections.SortedList controlIndexs;
		private System.Collections.SortedList controlBounds;
		/// <summary>
		/// Each array holds, per child, one edge or size as a fraction of this control's width or
		/// height.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// Must run after InitializeComponent so that Controls already holds tabControl1 and Bounds
		/// is the designer size of 544 by 416.
		/// </summary>
		private void SaveOrigBounds()
		{
			//Save original bounds of the form
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			//Save the bounds of all controls on the form
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = this.Controls;

			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int width1 = this.Bounds.Width;
			int height1 = this.Bounds.Height;

			int i = 0;
			foreach (Control control in controls)
			{
				int TabIndex = control.TabIndex;
				controlIndexs.Add(TabIndex, i);
				controlBounds.Add(TabIndex, control.Bounds);

				// For tabControl1 at Left 0 and Width 544 in a 544-wide control, this gives left
				// 0, width 1.0 and right 0; the heights work the same way against 416.
				controlLefts[i] = (double) control.Left / (double) width1;
				controlWidths[i] = (double) control.Width / (double) width1;
				controlRights[i] = (double) (width1 - control.Left - control.Width) / (double) width1;
				controlTops[i] = (double) control.Top / (double) height1;
				controlHeights[i] = (double) control.Height / (double) height1;
				controlBottoms[i] = (double) (height1 - control.Top - control.Height) / (double) height1;

				i++;
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			Rectangle newBounds = Bounds;
			// A move without a size change leaves both dimensions equal to m_prevBounds, so
			// nothing is recomputed.
			if (newBounds.Height != m_prevBounds.Height || newBounds.Width != m_prevBounds.Width)
			{
				// Clamps to the initial size: a drag to height 300 is set back to 416. SetBounds
				// raises Resize again, so this handler can re-enter before m_prevBounds is
				// updated.
				if (newBounds.Height < m_initBounds.Height)
				{
					SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}

				if (newBounds.Width < m_initBounds.Width)
				{
					SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}

				// Read after the clamps so the stored size is the enforced one.
				m_prevBounds = Bounds;

				// Null until SaveOrigBounds has run, so a Resize raised earlier skips the layout
				// step.
				if (controls != null)
				{
					ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);

					// Only the visible page's grid refits its columns here; the other grids are
					// refitted when ShowIndexPage shows them.
					TabPage selectedTab = tabControl1.SelectedTab;

					// Matches the designer Text values, so renaming a page's Text stops it from
					// being refitted.
					switch (selectedTab.Text)
					{
						case "Pure":
							apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
							break;

						case "Binary":
							apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
							break;

						case "Pair":
							apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
							break;

						case "Ternary":
							apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
							break;
					}

					this.Refresh();
				}
			}
		}

		////////////////////////////////////////////////////

		public ApedPropertiesAndParametersTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Following code segment is to add resize field.
			SaveOrigBounds();

			////////////////////////////////////////////////////
			// Following code segment is to set display title.
			////////////////////////////////////////////////////

			apedPropertiesAndParametersPureCtl1.SetGroupBoxTitle("Pure properties defined in this database");
			apedPropertiesAndParametersBinaryCtl1.SetGroupBoxTitle("Binary parameters defined in this database");
			apedPropertiesAndParametersTernaryCtl1.SetGroupBoxTitle("Ternary parameters defined in this database");
			apedPropertiesAndParametersPairCtl1.SetGroupBoxTitle("Pair parameters defined in this database");

			////////////////////////////////////////////////////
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPagePure = new System.Windows.Forms.TabPage();
			this.tabPageBinary = new System.Windows.Forms.TabPage();
			this.tabPageTernary = new System.Windows.Forms.TabPage();
			this.tabPagePair = new System.Windows.Forms.TabPage();
			this.apedPropertiesAndParametersPureCtl1 = new ApedPropertiesAndParametersPureCtl();
			this.apedPropertiesAndParametersBinaryCtl1 = new ApedPropertiesAndParametersBinaryCtl();
			this.apedPropertiesAndParametersTernaryCtl1 = new ApedPropertiesAndParametersTernaryCtl();
			this.apedPropertiesAndParametersPairCtl1 = new ApedPropertiesAndParametersPairCtl();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
			// tabPagePure
			// 
			this.tabPagePure.Controls.Add(this.apedPropertiesAndParametersPureCtl1);
			this.tabPagePure.Location = new System.Drawing.Point(4, 22);
			this.tabPagePure.Name = "tabPagePure";
			this.tabPagePure.Size = new System.Drawing.Size(536, 390);
			this.tabPagePure.TabIndex = 0;
			this.tabPagePure.Text = "Pure";
			this.tabPagePure.Click += new System.EventHandler(this.tabPagePure_Click);
			// 
			// tabPageBinary
			// 
			this.tabPageBinary.Controls.Add(this.apedPropertiesAndParametersBinaryCtl1);
			this.tabPageBinary.Location = new System.Drawing.Point(4, 22);
			this.tabPageBinary.Name = "tabPageBinary";
			this.tabPageBinary.Size = new System.Drawing.Size(536, 390);
			this.tabPageBinary.TabIndex = 1;
			this.tabPageBinary.Text = "Binary";
			this.tabPageBinary.Click += new System.EventHandler(this.tabPageBinary_Click);
			// 
			// tabPageTernary
			// 
			this.tabPageTernary.Controls.Add(this.apedPropertiesAndParametersTernaryCtl1);
			this.tabPageTernary.Location = new System.Drawing.Point(4, 22);
			this.tabPageTernary.Name = "tabPageTernary";
			this.tabPageTernary.Size = new System.Drawing.Size(536, 390);
			this.tabPageTernary.TabIndex = 2;
			this.tabPageTernary.Text = "Ternary";
			this.tabPageTernary.Click += new System.EventHandler(this.tabPageTernary_Click);
			// 
			// tabPagePair
			// 
			this.tabPagePair.Controls.Add(this.apedPropertiesAndParametersPairCtl1);
			this.tabPagePair.Location = new System.Drawing.Point(4, 22);
			this.tabPagePair.Name = "tabPagePair";
			this.tabPagePair.Size = new System.Drawing.Size(536, 390);
			this.tabPagePair.TabIndex = 3;
			this.tabPagePair.Text = "Pair";
			this.tabPagePair.Click += new System.EventHandler(this.tabPagePair_Click);
			// 
			// apedPropertiesAndParametersPureCtl1
			// 
			this.apedPropertiesAndParametersPureCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.apedPropertiesAndParametersPureCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPropertiesAndParametersPureCtl1.Name = "apedPropertiesAndParametersPureCtl1";
			this.apedPropertiesAndParametersPureCtl1.Size = new System.Drawing.Size(520, 376);
			this.apedPropertiesAndParametersPureCtl1.TabIndex = 0;
			// 
			// apedPropertiesAndParametersBinaryCtl1
			// 
			this.apedPropertiesAndParametersBinaryCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.apedPropertiesAndParametersBinaryCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPropertiesAndParametersBinaryCtl1.Name = "apedPropertiesAndParametersBinaryCtl1";
			this.apedPropertiesAndParametersBinaryCtl1.Size = new System.Drawing.Size(520, 376);
			this.apedPropertiesAndParametersBinaryCtl1.TabIndex = 0;
			// 
			// apedPropertiesAndParametersTernaryCtl1
			// 
			this.apedPropertiesAndParametersTernaryCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.apedPropertiesAndParametersTernaryCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPropertiesAndParametersTernaryCtl1.Name = "apedPropertiesAndParametersTernaryCtl1";
			this.apedPropertiesAndParametersTernaryCtl1.Size = new System.Drawing.Size(520, 376);
			this.apedPropertiesAndParametersTernaryCtl1.TabIndex = 0;
			// 
			// apedPropertiesAndParametersPairCtl1
			// 
			this.apedPropertiesAndParametersPairCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.apedPropertiesAndParametersPairCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPropertiesAndParametersPairCtl1.Name = "apedPropertiesAndParametersPairCtl1";
			this.apedPropertiesAndParametersPairCtl1.Size = new System.Drawing.Size(520, 376);
			this.apedPropertiesAndParametersPairCtl1.TabIndex = 0;
			// 
			// ApedPropertiesAndParametersTabCtl
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "ApedPropertiesAndParametersTabCtl";
			this.Size = new System.Drawing.Size(544, 416);
			this.Resize += new System.EventHandler(this.OnResize);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// SetTabPages sets this to true; callers can read it or clear it.
		/// </summary>
		public bool bOnce
		{
			get { return mybOnce; }
			set { mybOnce = value; }
		}

		/// <summary>
		/// Stores the references only; nothing loads until a page is shown, so a page already on
		/// screen keeps its old contents until the next page switch or SetTabPages call.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
		}

		/// <summary>
		/// Removing a page and adding it back appends it at the end. For example, hiding and then
		/// showing Pure gives the order Binary, Ternary, Pair, Pure.
		/// </summary>
		public void SetTabPages(bool bPure, bool bBinary, bool bTernary, bool bPair)
		{
			mybOnce = true;
			mybPure = bPure;
			mybBinary = bBinary;
			mybTernary = bTernary;
			mybPair = bPair;

			if (!bPure)
			{
				if (tabControl1.TabPages.Contains(tabPagePure))
				{
					tabControl1.TabPages.Remove(tabPagePure);
				}
			}
			else
			{
				if (!tabControl1.TabPages.Contains(tabPagePure))
				{
					tabControl1.TabPages.Add(tabPagePure);
				}
			}

			if (!bBinary)
			{
				if (tabControl1.TabPages.Contains(tabPageBinary))
				{
					tabControl1.TabPages.Remove(tabPageBinary);
				}
			}
			else
			{
				if (!tabControl1.TabPages.Contains(tabPageBinary))
				{
					tabControl1.TabPages.Add(tabPageBinary);
				}
			}

			if (!bTernary)
			{
				if (tabControl1.TabPages.Contains(tabPageTernary))
				{
					tabControl1.TabPages.Remove(tabPageTernary);
				}
			}
			else
			{
				if (!tabControl1.TabPages.Contains(tabPageTernary))
				{
					tabControl1.TabPages.Add(tabPageTernary);
				}
			}

			if (!bPair)
			{
				if (tabControl1.TabPages.Contains(tabPagePair))
				{
					tabControl1.TabPages.Remove(tabPagePair);
				}
			}
			else
			{
				if (!tabControl1.TabPages.Contains(tabPagePair))
				{
					tabControl1.TabPages.Add(tabPagePair);
				}
			}

			// Selection follows a fixed priority of Pure, Binary, Ternary, Pair, whatever the
			// current page order. If the selection changes, SelectedIndexChanged also loads that
			// page, so it can load twice.
			if (tabControl1.TabPages.Contains(tabPagePure))
			{
				tabControl1.SelectedTab = tabPagePure;
			}
			else if (tabControl1.TabPages.Contains(tabPageBinary))
			{
				tabControl1.SelectedTab = tabPageBinary;
			}
			else if (tabControl1.TabPages.Contains(tabPageTernary))
			{
				tabControl1.SelectedTab = tabPageTernary;
			}
			else if (tabControl1.TabPages.Contains(tabPagePair))
			{
				tabControl1.SelectedTab = tabPagePair;
			}

			TabPage tabPage = tabControl1.SelectedTab;
			// Null when all four flags are false; ShowIndexPage then matches no case and only
			// refreshes.
			string page = tabPage != null ? tabPage.Text : null;

			ShowIndexPage(page);
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = tabControl1.SelectedIndex;
			// SelectedIndex is -1 when no pages remain, and indexing TabPages with it would throw.
			if (index < 0) return;
			TabPage tabPage = tabControl1.TabPages[index];
			string page = tabPage.Text;

			ShowIndexPage(page);
		}

		private void tabControl1_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// TabIndexChanged fires when the tab control's own TabIndex property changes, not when the
		/// user picks another page.
		/// </summary>
		private void tabControl1_TabIndexChanged(object sender, System.EventArgs e)
		{
			TabPage tabPage = tabControl1.SelectedTab;
			string page = tabPage.Text;

			ShowIndexPage(page);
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
		/// Maps positions 0 to 3 to the designer page order. After SetTabPages removes or re-adds
		/// pages, positions no longer match this mapping.
		/// </summary>
		private void ShowSelectedPage(int index)
		{
			switch (index)
			{
				case 0:
					apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabase);
					break;

				case 1:
					apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabase);
					break;

				case 2:
					apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabase);
					break;

				case 3:
					apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabase);
					break;
			}

			this.Refresh();
		}

		/// <summary>
		/// Dispatching on the page Text keeps the mapping correct after pages are removed or
		/// reordered. Any other text, including null, skips loading and only refreshes.
		/// </summary>
		private void ShowIndexPage(string page)
		{
			switch (page)
			{
				case "Pure":
					apedPropertiesAndParametersPureCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPureCtl1.ShowProperties(myApedDatabase);
					break;

				case "Binary":
					apedPropertiesAndParametersBinaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersBinaryCtl1.ShowProperties(myApedDatabase);
					break;

				case "Ternary":
					apedPropertiesAndParametersTernaryCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersTernaryCtl1.ShowProperties(myApedDatabase);
					break;

				case "Pair":
					apedPropertiesAndParametersPairCtl1.SetGridColumnWidth();
					apedPropertiesAndParametersPairCtl1.ShowProperties(myApedDatabase);
					break;
			}

			this.Refresh();
		}
	}
}
