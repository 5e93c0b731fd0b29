/*
 * A Windows Forms user control for choosing compounds and databanks from two list boxes, finding
 * the reactions that involve them and showing those reactions in a grid. SetCompounds supplies the
 * working name lists and their name-keyed lookups. SetupListBoxs rebuilds the list boxes and the
 * grid from them, and the two search buttons refill the working reaction and databank collections,
 * then hand the reactions to the owning tab control. Ticking reactions in grid column 1 collects
 * their species in a third list box, which can be passed on through NewCompoundsAdded. Layout
 * fractions are captured once in the constructor and reapplied on every resize.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Stingray.Grid;
using System.Linq;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// TabControl has to be assigned before SetCompounds or a search runs, because the reaction
	/// manager, compound manager, database and equation text all come from it.
	/// </summary>
	public class ApedReactionsViewCtl : System.Windows.Forms.UserControl,
		IFindCompoundLauncher
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listBoxCompounds;
		private System.Windows.Forms.ListBox listBoxDatabanks;
		private System.Windows.Forms.Label labelCompounds;
		private System.Windows.Forms.Label labelDatabanks;
		private System.Windows.Forms.GroupBox groupBox2;
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ListBox selectedCompListBox;
		private System.Windows.Forms.Button buttonAddSelectedComps;
		private System.Windows.Forms.Button buttonElecWizard;
		private System.Windows.Forms.Button buttonAddCompounds;
		private System.Windows.Forms.Button buttonSearchReactions;
		private System.Windows.Forms.ToolTip toolTipAdd;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Owning tab control, read through the TabControl property; it is never created here.
		/// </summary>
		private ApedReactionsTabCtl myTabControl = null;
		private ArrayList myWorkingCompoundList;
		private ArrayList myWorkingDatabankList;
		private ArrayList myWorkingReactionsList;
		/// <summary>
		/// Compound lookup keyed by the name shown in listBoxCompounds; the "All" entry has no key
		/// here, so lookups for it return null.
		/// </summary>
		private SortedList myWorkingICompounds = null;
		/// <summary>
		/// Databank lookup keyed by databank name; both search handlers clear it and refill it from
		/// the databanks of the reactions they find.
		/// </summary>
		private SortedList myWorkingIDatabanks = null;
		/// <summary>
		/// Reactions keyed by name; grid row r shows the entry at GetByIndex(r - 1), so rows follow
		/// this list's sorted key order.
		/// </summary>
		private SortedList myWorkingIReactions = null;
		private IReactionManager myReactionManager = null;
		/// <summary>
		/// Only read by GetSelectedDatabanks, which wraps it in a one-element collection.
		/// </summary>
		private IDatabank myDatabank = null;

		/// <summary>
		/// The last collection captured by a SaveOrigBounds method; OnResize treats a non-null
		/// value as proof that the layout arrays exist.
		/// </summary>
		private Control.ControlCollection controls;

		/// <summary>
		/// Set 0 describes this control's direct children; sets 1, 2 and 3 describe the children of
		/// groupBox1, groupBox2 and groupBox3.
		/// </summary>
		private SortedList controlIndexs0;
		private SortedList controlBounds0;
		private double[] controlLefts0;
		private double[] controlWidths0;
		private double[] controlRights0;
		private double[] controlTops0;
		private double[] controlHeights0;
		private double[] controlBottoms0;

		private SortedList controlIndexs1;
		private SortedList controlBounds1;
		private double[] controlLefts1;
		private double[] controlWidths1;
		private double[] controlRights1;
		private double[] controlTops1;
		private double[] controlHeights1;
		private double[] controlBottoms1;

		private SortedList controlIndexs2;
		private SortedList controlBounds2;
		private double[] controlLefts2;
		private double[] controlWidths2;
		private double[] controlRights2;
		private double[] controlTops2;
		private double[] controlHeights2;
		private double[] controlBottoms2;

		private SortedList controlIndexs3;
		private SortedList controlBounds3;
		private double[] controlLefts3;
		private double[] controlWidths3;
		private double[] controlRights3;
		private double[] controlTops3;
		private double[] controlHeights3;
		private double[] controlBottoms3;

		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		/// <summary>
		/// Records each direct child's bounds keyed by TabIndex, along with its edges and size as
		/// fractions of this control's size. For groupBox1 (Left 16, Width 592) in the 624-wide
		/// control: left 16/624 ≈ 0.026, width 592/624 ≈ 0.949, right (624 - 16 - 592)/624 ≈ 0.026.
		/// Two children with the same TabIndex would make SortedList.Add throw. Because of the cast
		/// to double, a zero width or height gives infinities or NaN rather than an exception.
		/// </summary>
		private void SaveOrigBounds0()
		{
			controlIndexs0 = new SortedList();
			controlBounds0 = new SortedList();

			controls = Controls;
			controlLefts0   = new double[controls.Count];
			controlWidths0  = new double[controls.Count];
			controlRights0  = new double[controls.Count];
			controlTops0    = new double[controls.Count];
			controlHeights0 = new double[controls.Count];
			controlBottoms0 = new double[controls.Count];
			int fWidth  = Bounds.Width;
			int fHeight = Bounds.Height;
			int counter = 0;

			foreach (Control c in controls)
			{
				int index = c.TabIndex;
				// Maps TabIndex to the array position, so ResizeControls can find a control's
				// fractions from its tab index.
				controlIndexs0.Add(index, counter);
				controlBounds0.Add(index, c.Bounds);
				controlLefts0[counter]   = (double)c.Left / fWidth;
				controlWidths0[counter]  = (double)c.Width / fWidth;
				controlRights0[counter]  = (double)(fWidth - c.Left - c.Width) / fWidth;
				controlTops0[counter]    = (double)c.Top / fHeight;
				controlHeights0[counter] = (double)c.Height / fHeight;
				controlBottoms0[counter] = (double)(fHeight - c.Top - c.Height) / fHeight;
				counter++;
			}
		}

		/// <summary>
		/// Same capture for groupBox1's children, but the fractions are divided by this user
		/// control's size, not by the group box's size.
		/// </summary>
		private void SaveOrigBounds1()
		{
			controlIndexs1 = new SortedList();
			controlBounds1 = new SortedList();

			controls = groupBox1.Controls;
			controlLefts1   = new double[controls.Count];
			controlWidths1  = new double[controls.Count];
			controlRights1  = new double[controls.Count];
			controlTops1    = new double[controls.Count];
			controlHeights1 = new double[controls.Count];
			controlBottoms1 = new double[controls.Count];
			int fWidth  = Bounds.Width;
			int fHeight = Bounds.Height;
			int counter = 0;

			foreach (Control c in controls)
			{
				int index = c.TabIndex;
				controlIndexs1.Add(index, counter);
				controlBounds1.Add(index, c.Bounds);
				controlLefts1[counter]   = (double)c.Left / fWidth;
				controlWidths1[counter]  = (double)c.Width / fWidth;
				controlRights1[counter]  = (double)(fWidth - c.Left - c.Width) / fWidth;
				controlTops1[counter]    = (double)c.Top / fHeight;
				controlHeights1[counter] = (double)c.Height / fHeight;
				controlBottoms1[counter] = (double)(fHeight - c.Top - c.Height) / fHeight;
				counter++;
			}
		}

		/// <summary>
		/// Same capture for groupBox2's single child, the grid, again as fractions of this user
		/// control's size.
		/// </summary>
		private void SaveOrigBounds2()
		{
			controlIndexs2 = new SortedList();
			controlBounds2 = new SortedList();

			controls = groupBox2.Controls;
			controlLefts2   = new double[controls.Count];
			controlWidths2  = new double[controls.Count];
			controlRights2  = new double[controls.Count];
			controlTops2    = new double[controls.Count];
			controlHeights2 = new double[controls.Count];
			controlBottoms2 = new double[controls.Count];
			int fWidth  = Bounds.Width;
			int fHeight = Bounds.Height;
			int counter = 0;

			foreach (Control c in controls)
			{
				int index = c.TabIndex;
				controlIndexs2.Add(index, counter);
				controlBounds2.Add(index, c.Bounds);
				controlLefts2[counter]   = (double)c.Left / fWidth;
				controlWidths2[counter]  = (double)c.Width / fWidth;
				controlRights2[counter]  = (double)(fWidth - c.Left - c.Width) / fWidth;
				controlTops2[counter]    = (double)c.Top / fHeight;
				controlHeights2[counter] = (double)c.Height / fHeight;
				controlBottoms2[counter] = (double)(fHeight - c.Top - c.Height) / fHeight;
				counter++;
			}

		}

		/// <summary>
		/// Same capture for groupBox3's list box and button, as fractions of this user control's
		/// size.
		/// </summary>
		private void SaveOrigBounds3()
		{
			controlIndexs3 = new SortedList();
			controlBounds3 = new SortedList();

			controls = groupBox3.Controls;
			controlLefts3   = new double[controls.Count];
			controlWidths3  = new double[controls.Count];
			controlRights3  = new double[controls.Count];
			controlTops3    = new double[controls.Count];
			controlHeights3 = new double[controls.Count];
			controlBottoms3 = new double[controls.Count];
			int fWidth  = Bounds.Width;
			int fHeight = Bounds.Height;
			int counter = 0;

			foreach (Control c in controls)
			{
				int index = c.TabIndex;
				controlIndexs3.Add(index, counter);
				controlBounds3.Add(index, c.Bounds);
				controlLefts3[counter]   = (double)c.Left / fWidth;
				controlWidths3[counter]  = (double)c.Width / fWidth;
				controlRights3[counter]  = (double) (fWidth - c.Left - c.Width) / fWidth;
				controlTops3[counter]    = (double)c.Top / fHeight;
				controlHeights3[counter] = (double)c.Height / fHeight;
				controlBottoms3[counter] = (double) (fHeight - c.Top - c.Height) / fHeight;
				counter++;
			}
		}

		/// <summary>
		/// Order matters here. InitializeComponent must create the controls before their bounds can
		/// be recorded, and the bounds are taken at designer size before any resize. The three
		/// action buttons stay disabled until SetupListBoxs finds at least one compound to list.
		/// </summary>
		public ApedReactionsViewCtl()
		{
			InitializeComponent();
			SaveOrigBounds0();
			SaveOrigBounds1();
			SaveOrigBounds2();
			SaveOrigBounds3();

			// The grid is initialized once here; ClearUpCompareGrid and ShowAllReactions later
			// reshape its rows and columns.
			gridControl1.Initialize();

            buttonSearchReactions.Enabled = false;
			buttonElecWizard.Enabled = false;
			buttonAddSelectedComps.Enabled = false;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedReactionsViewCtl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonAddSelectedComps = new System.Windows.Forms.Button();
            this.selectedCompListBox = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.labelDatabanks = new System.Windows.Forms.Label();
            this.labelCompounds = new System.Windows.Forms.Label();
            this.buttonSearchReactions = new System.Windows.Forms.Button();
            this.buttonElecWizard = new System.Windows.Forms.Button();
            this.buttonAddCompounds = new System.Windows.Forms.Button();
            this.listBoxDatabanks = new System.Windows.Forms.ListBox();
            this.listBoxCompounds = new System.Windows.Forms.ListBox();
            this.toolTipAdd = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.labelDatabanks);
            this.groupBox1.Controls.Add(this.labelCompounds);
            this.groupBox1.Controls.Add(this.buttonSearchReactions);
            this.groupBox1.Controls.Add(this.buttonElecWizard);
            this.groupBox1.Controls.Add(this.buttonAddCompounds);
            this.groupBox1.Controls.Add(this.listBoxDatabanks);
            this.groupBox1.Controls.Add(this.listBoxCompounds);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 480);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Reactions";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox3.Controls.Add(this.buttonAddSelectedComps);
            this.groupBox3.Controls.Add(this.selectedCompListBox);
            this.groupBox3.Location = new System.Drawing.Point(24, 336);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(544, 128);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Compounds from Selected Reactions";
            // 
            // buttonAddSelectedComps
            // 
            this.buttonAddSelectedComps.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonAddSelectedComps.Location = new System.Drawing.Point(382, 24);
            this.buttonAddSelectedComps.Name = "buttonAddSelectedComps";
            this.buttonAddSelectedComps.Size = new System.Drawing.Size(147, 40);
            this.buttonAddSelectedComps.TabIndex = 1;
            this.buttonAddSelectedComps.Text = "Add to Selected Compounds";
            this.buttonAddSelectedComps.Click += new System.EventHandler(this.addSelectedComps_Click);
            // 
            // selectedCompListBox
            // 
            this.selectedCompListBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.selectedCompListBox.ItemHeight = 16;
            this.selectedCompListBox.Location = new System.Drawing.Point(16, 24);
            this.selectedCompListBox.Name = "selectedCompListBox";
            this.selectedCompListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.selectedCompListBox.Size = new System.Drawing.Size(344, 68);
            this.selectedCompListBox.TabIndex = 0;
            this.selectedCompListBox.SelectedIndexChanged += new System.EventHandler(this.selectedCompListBox_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Location = new System.Drawing.Point(24, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(544, 160);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reaction Information";
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gridControl1.ColCount = 11;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 15;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 2;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(8, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.NumberedColHeaders = false;
            this.gridControl1.Param.NumberedRowHeaders = false;
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 1;
            this.gridControl1.Size = new System.Drawing.Size(528, 136);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelDatabanks.Location = new System.Drawing.Point(240, 24);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(100, 16);
            this.labelDatabanks.TabIndex = 6;
            this.labelDatabanks.Text = "Databanks";
            // 
            // labelCompounds
            // 
            this.labelCompounds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompounds.Location = new System.Drawing.Point(24, 24);
            this.labelCompounds.Name = "labelCompounds";
            this.labelCompounds.Size = new System.Drawing.Size(100, 16);
            this.labelCompounds.TabIndex = 5;
            this.labelCompounds.Text = "Compounds";
            // 
            // buttonSearchReactions
            // 
            this.buttonSearchReactions.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSearchReactions.Location = new System.Drawing.Point(446, 88);
            this.buttonSearchReactions.Name = "buttonSearchReactions";
            this.buttonSearchReactions.Size = new System.Drawing.Size(131, 23);
            this.buttonSearchReactions.TabIndex = 4;
            this.buttonSearchReactions.Text = "Search Reactions";
            this.buttonSearchReactions.Click += new System.EventHandler(this.buttonSearchReactions_Click);
            // 
            // buttonElecWizard
            // 
            this.buttonElecWizard.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonElecWizard.Location = new System.Drawing.Point(446, 128);
            this.buttonElecWizard.Name = "buttonElecWizard";
            this.buttonElecWizard.Size = new System.Drawing.Size(131, 23);
            this.buttonElecWizard.TabIndex = 3;
            this.buttonElecWizard.Text = "Elec Reactions";
            this.buttonElecWizard.Click += new System.EventHandler(this.elecWizardButton_Click);
            // 
            // buttonAddCompounds
            // 
            this.buttonAddCompounds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonAddCompounds.Location = new System.Drawing.Point(446, 48);
            this.buttonAddCompounds.Name = "buttonAddCompounds";
            this.buttonAddCompounds.Size = new System.Drawing.Size(131, 23);
            this.buttonAddCompounds.TabIndex = 2;
            this.buttonAddCompounds.Text = "Add Compounds";
            this.buttonAddCompounds.Click += new System.EventHandler(this.buttonAddCompounds_Click);
            // 
            // listBoxDatabanks
            // 
            this.listBoxDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listBoxDatabanks.ItemHeight = 16;
            this.listBoxDatabanks.Location = new System.Drawing.Point(240, 48);
            this.listBoxDatabanks.Name = "listBoxDatabanks";
            this.listBoxDatabanks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxDatabanks.Size = new System.Drawing.Size(200, 100);
            this.listBoxDatabanks.TabIndex = 1;
            this.listBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.listBoxDatabanks_SelectedIndexChanged);
            // 
            // listBoxCompounds
            // 
            this.listBoxCompounds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listBoxCompounds.ItemHeight = 16;
            this.listBoxCompounds.Location = new System.Drawing.Point(24, 48);
            this.listBoxCompounds.Name = "listBoxCompounds";
            this.listBoxCompounds.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxCompounds.Size = new System.Drawing.Size(192, 100);
            this.listBoxCompounds.TabIndex = 0;
            this.listBoxCompounds.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBoxCompounds_MouseClick);
            this.listBoxCompounds.SelectedIndexChanged += new System.EventHandler(this.listBoxCompounds_SelectedIndexChanged);
            // 
            // ApedReactionsViewCtl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "ApedReactionsViewCtl";
            this.Size = new System.Drawing.Size(624, 512);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Item 0 is the "All" entry added by SetupListBoxs. While it is the lowest selected index,
		/// the box drops to single selection so "All" can't be combined with named compounds; any
		/// other selection restores extended multi-selection.
		/// </summary>
		private void listBoxCompounds_SelectedIndexChanged(object sender,
			System.EventArgs e)
		{
			if (listBoxCompounds.SelectedIndex == 0)
			{
				listBoxCompounds.SelectionMode = SelectionMode.One;
			}
			else
			{
				listBoxCompounds.SelectionMode = SelectionMode.MultiExtended;
			}
		}

		/// <summary>
		/// Scrolling the grid repaints both the owning tab control and this control.
		/// </summary>
		private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
		{
			TabControl.Refresh();
			Refresh();
		}

		private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
		{
			TabControl.Refresh();
			Refresh();
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
			Refresh();
		}

		private void gridControl1_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The guard skips resizing until the constructor has captured the layout. Each call pairs
		/// one control collection with the fraction arrays that were recorded from that same
		/// collection.
		/// </summary>
		private void OnResize(object sender, System.EventArgs e)
		{
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, Controls, controlIndexs0, controlBounds0,
					controlLefts0, controlWidths0, controlRights0, controlTops0,
					controlHeights0, controlBottoms0);
				ApedGlobal.ResizeControls(this, groupBox1.Controls, controlIndexs1, controlBounds1,
					controlLefts1, controlWidths1, controlRights1, controlTops1,
					controlHeights1, controlBottoms1);
				ApedGlobal.ResizeControls(this, groupBox2.Controls, controlIndexs2, controlBounds2,
					controlLefts2, controlWidths2, controlRights2, controlTops2,
					controlHeights2, controlBottoms2);
				ApedGlobal.ResizeControls(this, groupBox3.Controls, controlIndexs3, controlBounds3,
					controlLefts3, controlWidths3, controlRights3, controlTops3,
					controlHeights3, controlBottoms3);

				Refresh();
			}
		}

		/// <summary>
		/// Builds a self-consistent reaction set by repeated expansion. It starts from the chosen
		/// compounds plus H2O and asks the reaction manager for their reactions by alias. Every
		/// species of each accepted reaction is added to the search list (for DISS reactions, only
		/// those with positive coefficients), and the query is repeated until a pass adds no new
		/// name. Reactions accumulate across passes, keyed by name, so a reaction found again is
		/// kept once. Nothing happens unless a compound is selected.
		/// </summary>
		private void elecWizardButton_Click(object sender, System.EventArgs e)
		{
			//Compare Reactions
			IIdentifier myIIdentifier = null;
			if (listBoxCompounds.SelectedIndex != -1)
			{
				if (selectedCompListBox.Items != null)
				{
					selectedCompListBox.Items.Clear();
				}

				Array myArray = null;
				if (myWorkingIReactions == null)
				{
					myWorkingIReactions = new SortedList();
				}

				// "All" alone means every listed compound. The array is one shorter than the item
				// count, which counts on exactly one "All" item: items All, A, B give [A, B].
				if (listBoxCompounds.SelectedItems.Count == 1 && listBoxCompounds.SelectedIndex == 0)
				{
					myArray = Array.CreateInstance(typeof (System.String), listBoxCompounds.Items.Count - 1);
					int index = 0;
					foreach (Object selectedObject in listBoxCompounds.Items)
					{
						if (selectedObject.ToString().ToLowerInvariant().CompareTo("all") != 0)
						{
							myArray.SetValue(selectedObject, index);
							index++;
						}
					}
				}
				else
				{
					myArray = Array.CreateInstance(typeof (System.String), listBoxCompounds.SelectedItems.Count);
					listBoxCompounds.SelectedItems.CopyTo(myArray, 0);
				}

				//Create ArrayList to Compare to
				ArrayList myCompoundList = new ArrayList();
				// Keeps only the user's own choice, without H2O or discovered species;
				// isValidReaction checks dissolution reactants against it.
				ArrayList myOriginalCompoundList = new ArrayList();
				foreach (string compounds in myArray)
				{
					myCompoundList.Add(compounds);
					myOriginalCompoundList.Add(compounds);
				}
				//Always want water assoc with rxns
				if (!myCompoundList.Contains("H2O"))
				{
					myCompoundList.Add("H2O");
				}

				//Create Databank array
				Array myDatabankArray = null;
				ArrayList myDatabankNamesList = null;

				// When only "All" is selected, the names list stays null and is passed as null.
				// With no databank selected, the count is 0, so an empty list is sent.
				if (listBoxDatabanks.SelectedItems.Count != 1 || listBoxDatabanks.SelectedIndex != 0)
				{
					myDatabankNamesList = new ArrayList();
					myDatabankArray = Array.CreateInstance(typeof (System.String), listBoxDatabanks.SelectedItems.Count);
					listBoxDatabanks.SelectedItems.CopyTo(myDatabankArray, 0);

					foreach (string databanks in myDatabankArray)
					{
						myDatabankNamesList.Add(databanks);
					}
				}
				// Clearing the databank collections relies on SetCompounds having supplied them.
				myWorkingIReactions.Clear();
				myWorkingIDatabanks.Clear();
				myWorkingDatabankList.Clear();
				int listCount = -1;
				// Starting listCount at -1 forces at least one query. The loop ends on the first
				// pass that leaves the compound count unchanged.
				while (myCompoundList.Count != listCount)
				{
					listCount = myCompoundList.Count;
					if (myReactionManager == null)
					{
						myReactionManager = TabControl.ReactionManager;
					}
					ICollection myRIReactions = null;
					myReactionManager.GetCompoundsReactions(myCompoundList,
						"ALIAS", myDatabankNamesList, ref myRIReactions);
					if (myRIReactions != null)
					{
						foreach (IReaction rn in myRIReactions)
						{
							if (isValidReaction(rn, myCompoundList, myOriginalCompoundList))
							{
								if (!myWorkingIReactions.ContainsKey(rn.Name))
								{
									myWorkingIReactions.Add(rn.Name, rn);
								}
								if (!myWorkingIDatabanks.ContainsKey(rn.Databank.Name))
								{
									myWorkingDatabankList.Add(rn.Databank.Name);
									myWorkingIDatabanks.Add(rn.Databank.Name, rn.Databank);
								}
								// The cast expects the manager's reactions to be ReactionObject
								// instances, because species and coefficients are read from that
								// type.
								ReactionObject rnThis = (ReactionObject) rn;
								for (int i = 0; i < rnThis.Synonyms.Count; i++)
								{
									// only the products of a dissolution are followed
									if (rnThis.Type == "DISS")
									{
										// Example: a DISS reaction with coefficient -1 for a salt
										// and +1 for each of two ions adds only the two ions.
										if ((double) rnThis.Coefficients[i] > 0)
										{
											if (!myCompoundList.Contains(rnThis.Synonyms[i]))
											{
												myCompoundList.Add(rnThis.Synonyms[i]);
											}
										}
									}
									else
									{
										if (!myCompoundList.Contains(rnThis.Synonyms[i]))
										{
											myCompoundList.Add(rnThis.Synonyms[i]);
										}
									}
								}
							}
						}
					}
				}

				// The list boxes are rebuilt from myWorkingCompoundList, not from the expanded
				// local list, so discovered species appear only in the grid and the tab control.
				SetupListBoxs();
				TabControl.SetWorkingReactionsForEditCtl(myWorkingIReactions.Values);
			}
			// Runs even when nothing was selected, so the add button is always off after this
			// click.
			buttonAddSelectedComps.Enabled = false;
		}

		/// <summary>
		/// A dissolution passes only if every species with a negative coefficient is among the
		/// user's original compounds; names found during expansion and the added H2O don't count
		/// unless the user chose them. Any other reaction passes if all negative-coefficient
		/// species, or all positive-coefficient species, are in compoundList. With A + B -&gt; C
		/// (A, B negative) and list {A}, both sides fail and the reaction is rejected. With {A, B},
		/// it passes. Zero coefficients are ignored.
		/// </summary>
		private bool isValidReaction(IReaction rn, ArrayList compoundList, ArrayList originalCompList)
		{
			ReactionObject rnThis = (ReactionObject) rn;
			bool return_value = true;
			if (rn.Type == "DISS")
			{
				for (int i = 0; i < rnThis.Synonyms.Count; i++)
				{
					if ((double) rnThis.Coefficients[i] < 0)
					{
						if (!originalCompList.Contains(rnThis.Synonyms[i]))
						{
							return_value = false;
							break;
						}
					}
				}
			}
			else
			{
				bool rvalue = true;
				bool lvalue = true;
				for (int i = 0; i < rnThis.Synonyms.Count; i++)
				{
					if ((double) rnThis.Coefficients[i] < 0)
					{
						if (!compoundList.Contains(rnThis.Synonyms[i]))
						{
							rvalue = false;
						}
					}
					if ((double) rnThis.Coefficients[i] > 0)
					{
						if (!compoundList.Contains(rnThis.Synonyms[i]))
						{
							lvalue = false;
						}
					}
				}
				if (rvalue == false && lvalue == false)
				{
					return_value = false;
				}
			}
			return return_value;
		}

		/// <summary>
		/// A single left click shows the compound's Compound1Name as the list box tooltip. Clicking
		/// "All" finds no lookup entry, because SortedList returns null for a missing key, so the
		/// tooltip stays as it was.
		/// </summary>
		private void listBoxCompounds_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.Clicks == 1)
			{
				int currentIndex = listBoxCompounds.IndexFromPoint(e.X, e.Y);
				if (currentIndex != -1)
				{
					object itemSelected = listBoxCompounds.Items[currentIndex];
					if (itemSelected != null)
					{
						string selectedString = itemSelected.ToString();
						ICompound selectedCompound = (ICompound) myWorkingICompounds[selectedString];
						if (selectedCompound != null)
						{
							string toolTip = selectedCompound.Compound1Name;
							toolTipAdd.SetToolTip(listBoxCompounds, toolTip);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only clicks in column 1 matter. The value read is treated as the state before the click:
		/// "2" or "0" adds the clicked reaction's species to selectedCompListBox, while "1"
		/// rebuilds the list from every other row still at "1", leaving out the clicked row. Row r
		/// maps to reaction index r - 1, because row 0 holds the headers.
		/// </summary>
		private void gridControl1_LButtonClickedRowCol(object sender,
			Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			//Set the reactions Compound ListBox
			//Need to know if user has clicked on checkbox

			if (e.Col == 1)
			{
				if ((gridControl1.get_Cell(e.Row, 1).Style.Value == "2") ||
					(gridControl1.get_Cell(e.Row, 1).Style.Value == "0"))
				{
					ReactionObject currentReactionObject =
						(ReactionObject) myWorkingIReactions.GetByIndex(e.Row - 1);
					ArrayList AlreadyListed = currentReactionObject.Synonyms;
					for (int i = 0; i < AlreadyListed.Count; i++)
					{
						if (!(selectedCompListBox.Items.Contains(AlreadyListed[i])))
						{
							selectedCompListBox.Items.Add(AlreadyListed[i]);
						}
					}
				}
				else if (gridControl1.get_Cell(e.Row, 1).Style.Value == "1")
				{
					//Clear out the listbox
					selectedCompListBox.Items.Clear();

					// Rows 1 to RowCount are checked. ShowAllReactions sets RowCount to the
					// reaction count, so i runs over every reaction index.
					for (int i = 0; i < gridControl1.RowCount; i++)
					{
						if (i + 1 != e.Row) //current row is being set
						{
							if (gridControl1.get_Cell(i + 1, 1).Style.Value == "1")
							{
								//Add other reaction Compounds to listbox
								ReactionObject currentReactionObject =
									(ReactionObject) myWorkingIReactions.GetByIndex(i);
								ArrayList AlreadyListed = currentReactionObject.Synonyms;
								for (int s = 0; s < AlreadyListed.Count; s++)
								{
									if (!(selectedCompListBox.Items.Contains(AlreadyListed[s])))
									{
										selectedCompListBox.Items.Add(AlreadyListed[s]);
									}
								}
							}
						}
					}
				}

				// The add button is on exactly while the collected list holds something.
				if (selectedCompListBox != null && selectedCompListBox.Items.Count > 0)
				{
					buttonAddSelectedComps.Enabled = true;
				}
				else
				{
					buttonAddSelectedComps.Enabled = false;
				}
				TabControl.Refresh();
				Refresh();
			}
		}

		private void gridControl1_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Copies the database's bMW and bTB settings into ApedGlobal flags while the compound
		/// dialog runs, then clears all four flags once it returns. The button is disabled during
		/// the dialog to block a second launch. The finally block enables and refocuses it even if
		/// the launch throws.
		/// </summary>
		private void buttonAddCompounds_Click(object sender, EventArgs e)
		{
			try
			{
				buttonAddCompounds.Enabled = false;
				IDatabase myIDatabase = TabControl.Database;
				IApedDatabase myApedDatabase = TabControl.ApedDatabase;

				ApedGlobal.bAdvancedSearch = true;
				ApedGlobal.bDataManager = true;

				if (myApedDatabase.bMW)
				{
					ApedGlobal.bMW = true;
				}
				else
				{
					ApedGlobal.bMW = false;
				}

				if (myApedDatabase.bTB)
				{
					ApedGlobal.bTB = true;
				}
				else
				{
					ApedGlobal.bTB = false;
				}

				LaunchSelectCompoundsDlg();
				ApedGlobal.bAdvancedSearch = false;
				ApedGlobal.bDataManager = false;
				ApedGlobal.bMW = false;
				ApedGlobal.bTB = false;
			}
			finally
			{
				buttonAddCompounds.Enabled = true;
				buttonAddCompounds.Focus();
			}
			// Runs only after a normal return, asking the data manager for a node update once the
			// dialog has finished.
			ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
		}

		/// <summary>
		/// The dialog receives this control as its argument and is not stored here.
		/// </summary>
		private void LaunchSelectCompoundsDlg()
		{
			DbankCompoundDialogBox selectCompDialogBox = new DbankCompoundDialogBox(this);
		}

		/// <summary>
		/// A single direct query, with no expansion or validity filter. Each chosen name is turned
		/// into its compound Id through myWorkingICompounds and looked up by "CompoundIndex". Names
		/// missing from the lookup, such as "All", are skipped, so a selection with no known
		/// compounds sends an empty list.
		/// </summary>
		private void buttonSearchReactions_Click(object sender, System.EventArgs e)
		{
			ArrayList compoundList = new ArrayList();
			if (listBoxCompounds.SelectedIndex != -1)
			{
				if (selectedCompListBox.Items != null)
				{
					selectedCompListBox.Items.Clear();
				}

				Array myArray = null;
				if (myWorkingIReactions == null)
				{
					myWorkingIReactions = new SortedList();
				}

				if (listBoxCompounds.SelectedItems.Count == 1 && listBoxCompounds.SelectedIndex == 0)
				{
					myArray = Array.CreateInstance(typeof (System.String), listBoxCompounds.Items.Count - 1);
					int index = 0;
					foreach (Object selectedObject in listBoxCompounds.Items)
					{
						if (selectedObject.ToString().ToLowerInvariant().CompareTo("all") != 0)
						{
							myArray.SetValue(selectedObject, index);
							index++;
						}
					}
				}
				else
				{
					myArray = Array.CreateInstance(typeof (System.String), listBoxCompounds.SelectedItems.Count);
					listBoxCompounds.SelectedItems.CopyTo(myArray, 0);
				}

				//Create Databank array
				Array myDatabankArray = null;
				ArrayList myDatabankNamesList = null;

				if (listBoxDatabanks.SelectedItems.Count != 1 || listBoxDatabanks.SelectedIndex != 0)
				{
					myDatabankNamesList = new ArrayList();
					myDatabankArray = Array.CreateInstance(typeof (System.String), listBoxDatabanks.SelectedItems.Count);
					listBoxDatabanks.SelectedItems.CopyTo(myDatabankArray, 0);

					foreach (string databanks in myDatabankArray)
					{
						myDatabankNamesList.Add(databanks);
					}
				}

				//Sending compound ids
				myWorkingIReactions.Clear();
				myWorkingIDatabanks.Clear();
				myWorkingDatabankList.Clear();
				// myArray is still sized and filled exactly as in elecWizardButton_Click, so this
				// loop sees the same names.
				for (int i = 0; i < myArray.Length; i++)
				{
					object myObject = myArray.GetValue(i);
					ICompound myCompound = (ICompound) myWorkingICompounds[myObject.ToString()];
					if (myCompound != null)
					{
						compoundList.Add(myCompound.Id.ToString());
					}
				}
				if (myReactionManager == null)
				{
					myReactionManager = TabControl.ReactionManager;
				}
				ICollection myRIReactions = null;
				myReactionManager.GetCompoundsReactions(compoundList,
					"CompoundIndex", myDatabankNamesList, ref myRIReactions);
				if (myRIReactions != null)
				{
					foreach (IReaction rn in myRIReactions)
					{
						if (!myWorkingIReactions.ContainsKey(rn.Name))
						{
							myWorkingIReactions.Add(rn.Name, rn);
						}
						if (!myWorkingIDatabanks.ContainsKey(rn.Databank.Name))
						{
							myWorkingDatabankList.Add(rn.Databank.Name);
							myWorkingIDatabanks.Add(rn.Databank.Name, rn.Databank);
						}
					}
				}

				// The list boxes and grid are rebuilt from the working lists cleared above, also
				// when the manager returns no collection.
				SetupListBoxs();
				TabControl.SetWorkingReactionsForEditCtl(myWorkingIReactions.Values);
			}
			buttonAddSelectedComps.Enabled = false;
		}

		/// <summary>
		/// Resolves each selected species by alias through the compound manager. Only compounds
		/// whose Compound1Name is not already in myWorkingICompounds are used: each one is added to
		/// that lookup and wrapped in a DbankCompound whose alias and name are both Compound1Name.
		/// Names that can't be resolved, or are already known, are skipped.
		/// </summary>
		private void addSelectedComps_Click(object sender, System.EventArgs e)
		{
			//Check listBox
			//If item not in myWorkingICompound then it is not in the system
			//Need to find ICompound
			//Add to end of myWorking Lists

			ArrayList newCompounds = new ArrayList();

			foreach (object selected in selectedCompListBox.SelectedItems)
			{
				IIdentifier myIIdentifier = null;
				ICompound myICompound = null;
				TabControl.CompoundManager.GetIdentifier("ALIAS", ref myIIdentifier);
				TabControl.CompoundManager.GetCompound(selected.ToString(), myIIdentifier, ref myICompound);
				if (myICompound != null)
				{
					if (!(myWorkingICompounds.ContainsKey(myICompound.Compound1Name)))
					{
						myWorkingICompounds.Add(myICompound.Compound1Name, myICompound);
						IDbankCompound dbcn = new DbankCompound();
						dbcn.AspenAlias = myICompound.Compound1Name;
						dbcn.AspenName = myICompound.Compound1Name;
						dbcn.Compound = myICompound;
						newCompounds.Add(dbcn);

						buttonAddSelectedComps.Enabled = false;
					}
				}
			}
			// UpdateRxns is switched off while NewCompoundsAdded is raised and switched back on
			// afterwards. The list box is cleared only when something new was added.
			if (newCompounds.Count > 0)
			{
				TabControl.UpdateRxns = false;
				object o;
				o = newCompounds;
				OnCompoundsAdded(o);

				selectedCompListBox.Items.Clear();
				TabControl.UpdateRxns = true;
			}
		}

		private void selectedCompListBox_SelectedIndexChanged(object sender,
			System.EventArgs e)
		{
		}

		/// <summary>
		/// Same "All"-first selection rule as listBoxCompounds_SelectedIndexChanged.
		/// </summary>
		private void listBoxDatabanks_SelectedIndexChanged(object sender,
			System.EventArgs e)
		{
			if (listBoxDatabanks.SelectedIndex == 0)
			{
				listBoxDatabanks.SelectionMode = SelectionMode.One;
			}
			else
			{
				listBoxDatabanks.SelectionMode = SelectionMode.MultiExtended;
			}
		}

		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		private void hScrollBar2_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		/// <summary>
		/// Each name list is stored by reference and sorted in place, so the caller's list is
		/// reordered too. Its keyed lookup is taken along with it, even if that lookup is null. A
		/// null list leaves the current pair unchanged. The reaction manager is fetched from
		/// TabControl on first use.
		/// </summary>
		public void SetCompounds(ArrayList workingCompoundList, SortedList workingICompounds,
			ArrayList workingDatabankList, SortedList workingIDatabanks,
			ArrayList workingReactionsList, SortedList workingIReactions, ICollection reactionsList)
		{
			if (myReactionManager == null)
			{
				myReactionManager = TabControl.ReactionManager;
			}
			if (workingCompoundList != null)
			{
				myWorkingCompoundList = workingCompoundList;
				myWorkingICompounds = workingICompounds;
				// sort it here, instead of in upper layer
				myWorkingCompoundList.Sort();

			}

			if (workingDatabankList != null)
			{
				myWorkingDatabankList = workingDatabankList;
				myWorkingIDatabanks = workingIDatabanks;
				myWorkingDatabankList.Sort();
			}

			if (workingReactionsList != null)
			{
				myWorkingReactionsList = workingReactionsList;
				myWorkingIReactions = workingIReactions;
				myWorkingReactionsList.Sort();
			}
		}
		/// <summary>
		/// Resets the grid to its header row only.
		/// </summary>
		public void ActivateAddCompounds()
		{
			ClearUpCompareGrid();
		}

		public ApedReactionsTabCtl TabControl
		{
			set
			{
				myTabControl = value;
			}
			get
			{
				return myTabControl;
			}
		}

	    /// <summary>
	    /// Snapshots of the selected item strings, taken before SetupListBoxs clears and refills
	    /// the list boxes, so the selections can be restored.
	    /// </summary>
	    private Hashtable mySelectedCompoundHT = new Hashtable();
        private Hashtable mySelectedDatabankHT = new Hashtable();

		/// <summary>
		/// Records the current selections, rebuilds each list box with "All" first, then restores
		/// the selection. An empty snapshot, or one containing "All", selects "All"; otherwise each
		/// listed name found in the snapshot is selected again. A null or empty working list leaves
		/// that list box and its label as they were. The grid is then cleared and refilled from
		/// myWorkingIReactions.
		/// </summary>
		public void SetupListBoxs()
		{
			mySelectedCompoundHT.Clear();
			mySelectedDatabankHT.Clear();
			IEnumerator en = listBoxCompounds.SelectedItems.GetEnumerator();
			while (en.MoveNext())
			{
				if (!mySelectedCompoundHT.Contains(en.Current.ToString()))
				{
					mySelectedCompoundHT.Add(en.Current.ToString(), en.Current.ToString());
				}
			}
			IEnumerator en2 = listBoxDatabanks.SelectedItems.GetEnumerator();
			while (en2.MoveNext())
			{
				if (!mySelectedDatabankHT.Contains(en2.Current.ToString()))
				{
					mySelectedDatabankHT.Add(en2.Current.ToString(), en2.Current.ToString());
				}
			}
			if (myWorkingCompoundList != null && myWorkingCompoundList.Count > 0)
			{
				listBoxCompounds.Items.Clear();
				listBoxCompounds.Items.Add("All");
				for (int i = 0; i < myWorkingCompoundList.Count; i++)
				{
					listBoxCompounds.Items.Add(myWorkingCompoundList[i]);
				}
				if (mySelectedCompoundHT.Count == 0 || mySelectedCompoundHT.Contains("All"))
				{
					listBoxCompounds.SelectedItem = "All";
				}
				else
				{
					for (int i = 0; i < myWorkingCompoundList.Count; i++)
					{
						if (mySelectedCompoundHT.Contains(myWorkingCompoundList[i]))
						{
							listBoxCompounds.SelectedItem = myWorkingCompoundList[i];
						}
					}
				}
				labelCompounds.Text = "Compounds: " + myWorkingCompoundList.Count.ToString();
			}

			if (myWorkingDatabankList != null && myWorkingDatabankList.Count > 0)
			{
				listBoxDatabanks.Items.Clear();
				listBoxDatabanks.Items.Add("All");
				for (int i = 0; i < myWorkingDatabankList.Count; i++)
				{
					listBoxDatabanks.Items.Add(myWorkingDatabankList[i]);
				}
				if (mySelectedDatabankHT.Count == 0 || mySelectedDatabankHT.Contains("All"))
				{
					listBoxDatabanks.SelectedItem = "All";
				}
				else
				{
					for (int i = 0; i < myWorkingDatabankList.Count; i++)
					{
						if (mySelectedDatabankHT.Contains(myWorkingDatabankList[i]))
						{
							listBoxDatabanks.SelectedItem = myWorkingDatabankList[i];
						}
					}
				}
				labelDatabanks.Text = "Databanks: " + myWorkingDatabankList.Count.ToString();
			}

			// More than one item means at least one compound besides "All". The buttons are only
			// ever enabled here, never disabled.
			if (listBoxCompounds.Items != null && listBoxCompounds.Items.Count > 1)
			{
				buttonSearchReactions.Enabled = true;
				buttonElecWizard.Enabled = true;
			}

			ClearUpCompareGrid();
			ShowAllReactions();
		}

		private void ClearUpCompareGrid()
		{
			// Rows 0 and 1 are cleared and row 0 gets the column titles. Column 1 has an empty
			// title because it holds the check boxes.
			Range clearRange = Range.Rows(0, 1);
			gridControl1.ClearCells(clearRange);
			gridControl1.get_Cell(0, 1).Style.Value = "";
			gridControl1.get_Cell(0, 2).Style.Value = "Reaction";
			gridControl1.get_Cell(0, 3).Style.Value = "Type";
			gridControl1.get_Cell(0, 4).Style.Value = "Unsymmetric Reaction Constants";
			gridControl1.get_Cell(0, 5).Style.Value = "Unsymmetric Basis";
			gridControl1.get_Cell(0, 6).Style.Value = "Symmetric Reaction Constants";
			gridControl1.get_Cell(0, 7).Style.Value = "Symmetric Basis";

			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			gridControl1.SetColWidth(0, 0, 14);
			gridControl1.SetColWidth(1, 1, 14);
			gridControl1.SetColWidth(2, 2, 300);
			gridControl1.SetColWidth(3, 3, 50);
			gridControl1.SetColWidth(4, 4, 300);
			gridControl1.SetColWidth(5, 5, 150);
			gridControl1.SetColWidth(6, 6, 300);
			gridControl1.SetColWidth(7, 7, 100);

			// Leaves only the header row, and 7 columns where the designer set 11.
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 7;
			groupBox2.Text = "Reaction Information ";
		}

        /// <summary>
        /// Writes one row per reaction at row i + 1: check box, equation text from the tab control,
        /// type, constant text in columns 4 and 6, and bases in columns 5 and 7. Nothing is written
        /// when there are no reactions, so the cleared header grid stays.
        /// </summary>
        private void ShowAllReactions()
		{
			if (myWorkingIReactions != null && myWorkingIReactions.Count > 0)
			{
				gridControl1.Param.NumberedColHeaders = false;
				gridControl1.Param.NumberedRowHeaders = false;

				gridControl1.SetColWidth(0, 0, 14);
				gridControl1.SetColWidth(1, 1, 14);
				gridControl1.SetColWidth(2, 2, 300);
				gridControl1.SetColWidth(3, 3, 50);
				gridControl1.SetColWidth(4, 4, 300);
				gridControl1.SetColWidth(5, 5, 150);
				gridControl1.SetColWidth(6, 6, 300);
				gridControl1.SetColWidth(7, 7, 100);

				gridControl1.RowCount = myWorkingIReactions.Count;
				gridControl1.ColCount = 7;

				groupBox2.Text = "Reaction Information (" + myWorkingIReactions.Count.ToString() + ")";

				for (int i = 0; i < myWorkingIReactions.Count; i++)
				{
					//Setting style for checkBox
					Style myStyle = new Style();
					myStyle.Control = (ControlType) 52516;
					myStyle.HorzAlign = (Stingray.Grid.HorizontalAlignment) (1);
					myStyle.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
					gridControl1.SetStyleRange(Range.Cols(1, 1), myStyle);

					// Every row starts at "2", which gridControl1_LButtonClickedRowCol handles the
					// same way as "0".
					gridControl1.get_Cell(i + 1, 1).Style.Value = "2";
					gridControl1.SetRowHeight(1, myWorkingIReactions.Count, 18);
					ReactionObject currentReactionObject =
						(ReactionObject) myWorkingIReactions.GetByIndex(i);
					ArrayList Compounds = currentReactionObject.Synonyms;
					ArrayList Coefficients = currentReactionObject.Coefficients;
					ArrayList EqConst = currentReactionObject.EqConsts;
					ArrayList SymmetricEqConst = currentReactionObject.SymmetricEqConsts;
					gridControl1.get_Cell(i + 1, 2).Style.Value = TabControl.GetReactionEquation(currentReactionObject);
					gridControl1.get_Cell(i + 1, 3).Style.Value = currentReactionObject.Type;
					gridControl1.get_Cell(i + 1, 5).Style.Value = currentReactionObject.Basis;
					string eqParams = "";
					// Kinetic and DISS reactions are excluded here; the comparisons ignore case.
					if (currentReactionObject.Type.ToLowerInvariant().CompareTo("kinetic") != 0)
					{
						if (currentReactionObject.Type.ToLowerInvariant().CompareTo("diss") != 0)
						{
							if (EqConst != null && EqConst.Count > 0)
							{
								if (EqConst[0] != null && (double) EqConst[0] != 0)
								{
									// Only non-zero terms appear, formatted with the current
									// culture. For EqConst [2.5, -1000, 0, 0.01], eqParams becomes
									// "2.5  -  1000/T   +  0.01T  ", with the zero lnT term left
									// out.
									eqParams += ((double) EqConst[0]).ToString();
								}
								if (EqConst.Count > 1 && EqConst[1] != null && (double) EqConst[1] != 0)
								{
									if ((double) EqConst[1] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) EqConst[1]).ToString() + "/T" + " ";
								}
								if (EqConst.Count > 2 && EqConst[2] != null && (double) EqConst[2] != 0)
								{
									if ((double) EqConst[2] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) EqConst[2]).ToString() + "lnT" + " ";
								}
								if (EqConst.Count > 3 && EqConst[3] != null && (double) EqConst[3] != 0)
								{
									if ((double) EqConst[3] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) EqConst[3]).ToString() + "T" + "  ";
								}
							}
							// If every constant is zero or missing, the cell is not written.
							if (!(string.IsNullOrEmpty(eqParams)))
							{
								gridControl1.get_Cell(i + 1, 4).Style.Value = "ln(Keq) = " + eqParams;
							}
						}
					}
					// Kinetic
					if (currentReactionObject.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
					{
						// Kinetic rows show the rate expression followed by k, n, E and To, taken
						// from the first four constants that are present. The cell is written only
						// if there is at least one constant.
						string sEqs = @"r = k(T/To)^n * e^{(-E/R)(1/T - 1/To)} ";
						if (EqConst.Count > 0)
						{
							sEqs += @" where k =" + ((double) EqConst[0]);
						}
						if (EqConst.Count > 1)
						{
							sEqs += @" n = " + ((double) EqConst[1]);
						}
						if (EqConst.Count > 2)
						{
							sEqs += @" E = " + ((double) EqConst[2]);
						}
						if (EqConst.Count > 3)
						{
							sEqs += @" To = " + ((double) EqConst[3]);
						}
						if (EqConst.Count > 0)
						{
							gridControl1.get_Cell(i + 1, 4).Style.Value = sEqs;
						}
					}

					// The same formatting repeats for the symmetric constants, which go into
					// column 6.
					eqParams = "";
					gridControl1.get_Cell(i + 1, 7).Style.Value = currentReactionObject.SymmetricEqConstBasis;
					if (currentReactionObject.Type.ToLowerInvariant().CompareTo("kinetic") != 0)
					{
						if (currentReactionObject.Type.ToLowerInvariant().CompareTo("diss") != 0)
						{
							if (SymmetricEqConst != null && SymmetricEqConst.Count > 0)
							{
								if (SymmetricEqConst[0] != null && (double) SymmetricEqConst[0] != 0)
								{
									eqParams += ((double) SymmetricEqConst[0]).ToString();
								}
								if (SymmetricEqConst.Count > 1 && SymmetricEqConst[1] != null && (double) SymmetricEqConst[1] != 0)
								{
									if ((double) SymmetricEqConst[1] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) SymmetricEqConst[1]).ToString() + "/T" + " ";
								}
								if (SymmetricEqConst.Count > 2 && SymmetricEqConst[2] != null && (double) SymmetricEqConst[2] != 0)
								{
									if ((double) SymmetricEqConst[2] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) SymmetricEqConst[2]).ToString() + "lnT" + " ";
								}
								if (SymmetricEqConst.Count > 3 && SymmetricEqConst[3] != null && (double) SymmetricEqConst[3] != 0)
								{
									if ((double) SymmetricEqConst[3] < 0)
									{
										eqParams += "  " + "-" + "  ";
									}
									else
									{
										eqParams += "  " + "+" + "  ";
									}
									eqParams += Math.Abs((double) SymmetricEqConst[3]).ToString() + "T" + "  ";
								}
							}
							if (!(string.IsNullOrEmpty(eqParams)))
							{
								gridControl1.get_Cell(i + 1, 6).Style.Value = "ln(Keq) = " + eqParams;
							}
						}
					}
					// Kinetic
					if (currentReactionObject.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
					{
						string sEqs = @"r = k(T/To)^n * e^{(-E/R)(1/T - 1/To)} ";
						if (SymmetricEqConst.Count > 0)
						{
							sEqs += @" where k = " + ((double) SymmetricEqConst[0]);
						}
						if (SymmetricEqConst.Count > 1)
						{
							sEqs += @" n = " + ((double) SymmetricEqConst[1]);
						}
						if (SymmetricEqConst.Count > 2)
						{
							sEqs += @" E = " + ((double) SymmetricEqConst[2]);
						}
						if (SymmetricEqConst.Count > 3)
						{
							sEqs += @" To = " + ((double) SymmetricEqConst[3]);
						}
						if (SymmetricEqConst.Count > 0)
						{
							gridControl1.get_Cell(i + 1, 6).Style.Value = sEqs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Raises NewCompoundsAdded with the given list as its payload, the same event
		/// addSelectedComps_Click raises.
		/// </summary>
		public void CompoundsAdded(IList AddedCompounds)
		{
			Object o = AddedCompounds;
			OnCompoundsAdded(o);
		}

		#region IFindCompoundLauncher members
		/// <summary>
		/// Fixed answers for the launcher interface: databank lists can't be changed and the
		/// databanks tab is hidden.
		/// </summary>
		public bool CanModifyDatabankLists()
		{
			return false;
		}

		public bool CanShowDatabanksTab()
		{
			return false;
		}

		/// <summary>
		/// Returns a one-element collection holding myDatabank, or null when it is unset.
		/// </summary>
		public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
		{
			if (myDatabank != null)
			{
				selectedDbanks = new DatabankCollection(new IDatabank[]
				{
					myDatabank
				});
			}
			else
			{
				selectedDbanks = null;
			}
		}

		/// <summary>
		/// Selected and available databanks pushed in are ignored, and no available databanks are
		/// offered.
		/// </summary>
		public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
		{
		}

		public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
		{
			availableDbanks = null;
		}

		public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
		{
		}

		/// <summary>
		/// Filtering is always enabled and the search starts from an empty string.
		/// </summary>
		public bool FilterEnabled()
		{
			return true;
		}

		public string GetInitialSearchString()
		{
			return "";
		}

		/// <summary>
		/// Forwards to the tab control, so it needs TabControl to be assigned.
		/// </summary>
		public IDatabase Database
		{
			get
			{
				return myTabControl.Database;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// The null check means that with no subscribers, raising the event does nothing; the
		/// payload is passed on untyped.
		/// </summary>
		private void OnCompoundsAdded(Object compounds)
		{
			if (NewCompoundsAdded != null)
			{
				NewCompoundsAdded(this, compounds);
			}
		}
		#endregion
	}
}
