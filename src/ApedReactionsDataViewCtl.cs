/*
 * A Windows Forms user control for browsing reactions by compound. Its host hands it the working
 * compound, databank and reaction lists through SetCompounds. SetupListBoxs then fills the
 * compound list box and shows the reactions in a Stingray grid with a marker column. Two buttons
 * query the reaction manager: one by compound index in a single pass, and one that keeps adding
 * species until no new ones appear. Clicking marker cells gathers the species of the marked
 * reactions into a second list, and "Add to Selected Compounds" raises NewCompoundsAdded with
 * them. Child bounds are stored as fractions of the control size in the constructor and reapplied
 * on every Resize, so TabControl must be assigned before any button or grid handler runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using Stingray.Grid;
using Microsoft.Win32;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// This view control displays a set of data for a reaction
    /// </summary>
    public class ApedReactionsDataViewCtl : UserControl, IFindCompoundLauncher
    {
        #region Fields

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox listBoxCompounds;
        private System.Windows.Forms.ListBox listBoxDatabanks;
        private System.Windows.Forms.Label labelCompounds;
        private System.Windows.Forms.Label labelDatabanks;
        /// <summary>
        /// The owning tab control, from which the handlers read the current Databank,
        /// ReactionManager, CompoundManager, reaction equations and the UpdateRxns flag; every use
        /// dereferences it without a null check.
        /// </summary>
        private ApedReactionsDataTabCtl myTabControl;
        /// <summary>
        /// Compound names shown in listBoxCompounds after "All"; SetCompounds sorts it in place, so
        /// the caller's own list gets reordered too.
        /// </summary>
        private ArrayList myWorkingCompoundList;
        private ArrayList myWorkingDatabankList;
        private ArrayList myWorkingReactionsList;
        /// <summary>
        /// Compound objects keyed by the text shown in listBoxCompounds; lookups pass a list item's
        /// ToString, and a missing key yields null from the SortedList indexer rather than an
        /// exception.
        /// </summary>
        private SortedList myWorkingICompounds;
        private SortedList myWorkingIDatabanks;
        /// <summary>
        /// Reactions keyed by reaction name, so a name that comes back twice keeps only its first
        /// object. Grid row r shows the entry at index r-1 in key order, and the click handler
        /// relies on that mapping.
        /// </summary>
        private SortedList myWorkingIReactions;
        /// <summary>
        /// Fetched lazily from TabControl the first time a handler needs it, then kept for the life
        /// of the control.
        /// </summary>
        private IReactionManager myReactionManager;

        /// <summary>
        /// Snapshots of the list-box selections taken at the start of SetupListBoxs, so the
        /// selection survives the lists being cleared and refilled.
        /// </summary>
        private Hashtable mySelectedCompoundHT = new Hashtable();
        private Hashtable mySelectedDatabankHT = new Hashtable();

        /// <summary>
        /// Databank used as the search scope; the button handlers refresh it from TabControl, and
        /// GetSelectedDatabanks reports it to the compound dialog.
        /// </summary>
        private IDatabank myDatabank;

        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private ListBox selectedCompListBox;
        private Button buttonAddSelectedComps;
        private Button buttonElecWizard;
        private Button buttonAddCompounds;
        private Button buttonSearchReactions;
        private GridControl gridControl1;
        private ToolTip toolTipAdd;
        private IContainer components;

        #region Various bounds-saving code

        /// <summary>
        /// Holds whichever collection the last SaveOrigBounds call walked. OnResize only tests it
        /// for null, to tell whether the constructor has finished saving bounds.
        /// </summary>
        private System.Windows.Forms.Control.ControlCollection controls;

        /// <summary>
        /// Each numbered set (0 for this control, 1 to 3 for the three group boxes) maps TabIndex
        /// to array slot and keeps the original Rectangle, plus six arrays of fractions indexed by
        /// that slot.
        /// </summary>
        private SortedList controlIndexs0;
        private SortedList controlBounds0;
        /// <summary>
        /// Every fraction is taken against this user control's own width or height, including those
        /// for controls nested inside the group boxes.
        /// </summary>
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

        /// <summary>
        /// Records, for each direct child of this control, its left, width, right gap, top, height
        /// and bottom gap as fractions of this control's size. It must run after
        /// InitializeComponent so the designer sizes are in place.
        /// </summary>
        private void SaveOrigBounds0()
        {
            // Remember the bounds of all our child controls
            controlIndexs0 = new SortedList();
            controlBounds0 = new SortedList();

            // Only groupBox1 is a direct child, so this set holds a single entry.
            controls = this.Controls;

            controlLefts0 = new double[controls.Count];
            controlWidths0 = new double[controls.Count];
            controlRights0 = new double[controls.Count];
            controlTops0 = new double[controls.Count];
            controlHeights0 = new double[controls.Count];
            controlBottoms0 = new double[controls.Count];

            // A zero width or height is not caught; double division then yields Infinity or NaN
            // rather than throwing.
            int dw = this.Bounds.Width;
            int dh = this.Bounds.Height;

            int count = 0;

            foreach (Control c in controls)
            {
                int tabIndex = c.TabIndex;

                // SortedList.Add throws on a duplicate key, so the children in one collection must
                // keep distinct TabIndex values.
                controlIndexs0.Add(tabIndex, count);
                controlBounds0.Add(tabIndex, c.Bounds);

                // For listBoxCompounds at left 24 and width 192 in a 624-wide control, left is
                // 24/624 ≈ 0.038 and width 192/624 ≈ 0.308.
                controlLefts0[count] = (double)c.Left / dw;
                controlWidths0[count] = (double)c.Width / dw;
                // The right gap is the width left over after the control: (624 - 24 - 192)/624 =
                // 408/624 ≈ 0.654 in the example above. The bottom gap is worked out the same way
                // from the height.
                controlRights0[count] = (double)(dw - c.Left - c.Width) / dw;
                controlTops0[count] = (double)c.Top / dh;
                controlHeights0[count] = (double)c.Height / dh;
                controlBottoms0[count] = (double)(dh - c.Top - c.Height) / dh;

                count++;
            }
        }

        /// <summary>
        /// Same recording for the children of groupBox1: the list boxes, labels, buttons and the
        /// two inner group boxes.
        /// </summary>
        private void SaveOrigBounds1()
        {
            // Remember the bounds of all our child controls
            controlIndexs1 = new SortedList();
            controlBounds1 = new SortedList();

            controls = this.groupBox1.Controls;

            controlLefts1 = new double[controls.Count];
            controlWidths1 = new double[controls.Count];
            controlRights1 = new double[controls.Count];
            controlTops1 = new double[controls.Count];
            controlHeights1 = new double[controls.Count];
            controlBottoms1 = new double[controls.Count];

            // The divisor is this control's size, not groupBox1's, so these fractions are relative
            // to the whole view.
            int dw = this.Bounds.Width;
            int dh = this.Bounds.Height;

            int count = 0;

            foreach (Control c in controls)
            {
                int tabIndex = c.TabIndex;

                controlIndexs1.Add(tabIndex, count);
                controlBounds1.Add(tabIndex, c.Bounds);

                controlLefts1[count] = (double)c.Left / dw;
                controlWidths1[count] = (double)c.Width / dw;
                controlRights1[count] = (double)(dw - c.Left - c.Width) / dw;
                controlTops1[count] = (double)c.Top / dh;
                controlHeights1[count] = (double)c.Height / dh;
                controlBottoms1[count] = (double)(dh - c.Top - c.Height) / dh;

                count++;
            }
        }

        /// <summary>
        /// Same recording for groupBox2, whose only child is the grid.
        /// </summary>
        private void SaveOrigBounds2()
        {
            // Remember the bounds of all our child controls
            controlIndexs2 = new SortedList();
            controlBounds2 = new SortedList();

            // Bounds of the grid are recorded relative to this control's size, like the other
            // sets.
            controls = this.groupBox2.Controls;

            controlLefts2 = new double[controls.Count];
            controlWidths2 = new double[controls.Count];
            controlRights2 = new double[controls.Count];
            controlTops2 = new double[controls.Count];
            controlHeights2 = new double[controls.Count];
            controlBottoms2 = new double[controls.Count];

            int dw = this.Bounds.Width;
            int dh = this.Bounds.Height;

            int count = 0;

            foreach (Control c in controls)
            {
                int tabIndex = c.TabIndex;

                controlIndexs2.Add(tabIndex, count);
                controlBounds2.Add(tabIndex, c.Bounds);

                controlLefts2[count] = (double)c.Left / dw;
                controlWidths2[count] = (double)c.Width / dw;
                controlRights2[count] = (double)(dw - c.Left - c.Width) / dw;
                controlTops2[count] = (double)c.Top / dh;
                controlHeights2[count] = (double)c.Height / dh;
                controlBottoms2[count] = (double)(dh - c.Top - c.Height) / dh;

                count++;
            }
        }

        /// <summary>
        /// Same recording for groupBox3, which holds the extracted-compound list and its add
        /// button.
        /// </summary>
        private void SaveOrigBounds3()
        {
            // Remember the bounds of all our child controls
            controlIndexs3 = new SortedList();
            controlBounds3 = new SortedList();

            // The last collection walked, so the controls field ends up pointing at groupBox3's
            // children.
            controls = this.groupBox3.Controls;

            controlLefts3 = new double[controls.Count];
            controlWidths3 = new double[controls.Count];
            controlRights3 = new double[controls.Count];
            controlTops3 = new double[controls.Count];
            controlHeights3 = new double[controls.Count];
            controlBottoms3 = new double[controls.Count];

            int dw = this.Bounds.Width;
            int dh = this.Bounds.Height;

            int count = 0;

            foreach (Control c in controls)
            {
                int tabIndex = c.TabIndex;

                controlIndexs3.Add(tabIndex, count);
                controlBounds3.Add(tabIndex, c.Bounds);

                controlLefts3[count] = (double)c.Left / dw;
                controlWidths3[count] = (double)c.Width / dw;
                controlRights3[count] = (double)(dw - c.Left - c.Width) / dw;
                controlTops3[count] = (double)c.Top / dh;
                controlHeights3[count] = (double)c.Height / dh;
                controlBottoms3[count] = (double)(dh - c.Top - c.Height) / dh;

                count++;
            }
        }
        #endregion

        #endregion
        #region Constructor and Destructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ApedReactionsDataViewCtl()
        {

            // Required for Windows Form Designer support
            InitializeComponent();

            // Remember the original bounds of all our child controls, so
            // we can later re-size in proportion
            SaveOrigBounds0();
            // Each later call overwrites the controls field, and OnResize checks that field, so
            // resizing stays disabled until the first of these calls has run.
            SaveOrigBounds1();
            SaveOrigBounds2();
            SaveOrigBounds3();



            // The grid is initialized before ClearUpCompareGrid writes headers and column widths
            // into it.
            gridControl1.Initialize();

            // The search and Elec buttons stay disabled until SetupListBoxs finds at least one
            // compound besides "All". The add button stays disabled until a grid click collects
            // compounds.
            buttonSearchReactions.Enabled = false;
            buttonElecWizard.Enabled = false;
            buttonAddSelectedComps.Enabled = false;

            // Puts the header row and fixed column widths in place so the grid is formatted before
            // any reactions are loaded.
            ClearUpCompareGrid();
        }

  
        /// <summary>
        /// Reapplies the saved fractions to all four control collections on every Resize event,
        /// then repaints the view.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            // InitializeComponent sets Size and may raise Resize before the bounds are saved; the
            // null test skips that case.
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, this.Controls, controlIndexs0,
                    controlBounds0, controlLefts0, controlWidths0, controlRights0,
                    controlTops0, controlHeights0, controlBottoms0);
                ApedGlobal.ResizeControls(this, groupBox1.Controls, controlIndexs1,
                    controlBounds1, controlLefts1, controlWidths1, controlRights1,
                    controlTops1, controlHeights1, controlBottoms1);
                ApedGlobal.ResizeControls(this, groupBox2.Controls, controlIndexs2,
                    controlBounds2, controlLefts2, controlWidths2, controlRights2,
                    controlTops2, controlHeights2, controlBottoms2);
                ApedGlobal.ResizeControls(this, groupBox3.Controls, controlIndexs3,
                    controlBounds3, controlLefts3, controlWidths3, controlRights3,
                    controlTops3, controlHeights3, controlBottoms3);

                // Refresh forces an immediate repaint after all four sets have been repositioned.
                this.Refresh();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are handled by the
            // base Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ApedReactionsDataViewCtl));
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
            this.buttonAddSelectedComps.Location = new System.Drawing.Point(366, 24);
            this.buttonAddSelectedComps.Name = "buttonAddSelectedComps";
            this.buttonAddSelectedComps.Size = new System.Drawing.Size(167, 40);
            this.buttonAddSelectedComps.TabIndex = 1;
            this.buttonAddSelectedComps.Text = "Add to Selected Compounds";
            this.buttonAddSelectedComps.Click += new
 System.EventHandler(this.addSelectedComps_Click);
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
            this.selectedCompListBox.SelectedIndexChanged += new
 System.EventHandler(this.selectedCompListBox_SelectedIndexChanged);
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
            this.gridControl1.ColCount = 10;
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
            this.gridControl1.LButtonClickedRowCol +=
                new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelDatabanks.Location = new System.Drawing.Point(240, 24);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(100, 16);
            this.labelDatabanks.TabIndex = 6;
            this.labelDatabanks.Text = "Databanks";
            this.labelDatabanks.Visible = false;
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
            this.listBoxDatabanks.Visible = false;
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
            // ApedReactionsDataViewCtl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "ApedReactionsDataViewCtl";
            this.Size = new System.Drawing.Size(624, 512);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Picking "All" switches the list to single selection, so it cannot be combined with named
        /// compounds.
        /// </summary>
        private void listBoxCompounds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is the lowest selected index, so this is true whenever "All" is among
            // the selection.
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
        /// The grid repaint is forced so marker cells toggled by a click show their new state.
        /// </summary>
        private void gridControl1_Click(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Scrolling repaints both the owning tab control and this view so they stay in step with
        /// the grid.
        /// </summary>
        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            this.Refresh();
        }

        private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// Starting from the chosen compounds plus H2O, this handler queries reactions by alias
        /// repeatedly. Each pass adds the species of the accepted reactions to the search list,
        /// until a pass adds nothing. The results replace the working reactions and databanks and
        /// are then shown.
        /// </summary>
        private void elecWizardButton_Click(object sender, EventArgs e)
        {
            IIdentifier identifier = null;
            // The scope is taken from the tab control on each click, and GetSelectedDatabanks
            // reports the same databank afterwards.
            myDatabank = TabControl.Databank;

            // With nothing selected the whole search is skipped, but the add button below is still
            // disabled.
            if (listBoxCompounds.SelectedIndex != -1)
            {
                if (selectedCompListBox.Items != null)
                {
                    // The extracted compounds refer to the previous reaction set, so they are
                    // discarded before a new search.
                    selectedCompListBox.Items.Clear();
                }

                Array inputArray = null;

                if (myWorkingIReactions == null)
                {
                    myWorkingIReactions = new SortedList();
                }

                // "All" counts only when it is the sole selection. The array then gets one slot
                // for every item except "All", matched case-insensitively: with items All, A, B it
                // becomes [A, B].
                if (listBoxCompounds.SelectedItems.Count == 1 && listBoxCompounds.SelectedIndex == 0)
                {
                    // Is All was selected, then append all items in listBoxCompounds
                    inputArray = Array.CreateInstance(typeof(string), listBoxCompounds.Items.Count - 1);
                    int n = 0;
                    foreach (object item in listBoxCompounds.Items)
                    {
                        if (item.ToString().ToLowerInvariant().CompareTo("all") != 0)
                        {
                            inputArray.SetValue(item, n);
                            n++;
                        }
                    }

                }
                else
                {
                    // Otherwise the selected names are copied as they are; if "All" is part of a
                    // multi-selection it is copied in as a name.
                    inputArray = Array.CreateInstance(typeof(string), listBoxCompounds.SelectedItems.Count);
                    listBoxCompounds.SelectedItems.CopyTo(inputArray, 0);
                }

                // compoundList grows during the search, while originalCompList keeps the user's
                // own choice for the DISS test in isValidReaction.
                ArrayList compoundList = new ArrayList();
                ArrayList originalCompList = new ArrayList();
                //Add original compound List
                foreach (string compoundName in inputArray)
                {
                    compoundList.Add(compoundName);
                    originalCompList.Add(compoundName);
                }

                // Water is always part of the search list, even when the user did not choose it.
                if (!compoundList.Contains("H2O"))
                {
                    compoundList.Add("H2O");
                }

                object reactions = null;
                ArrayList searchResultList = new ArrayList();
                // Only the current databank's name is passed as the search scope.
                searchResultList.Add(myDatabank.Name);
                // The previous working reactions and databanks are replaced, not merged. These
                // lists must have been supplied by SetCompounds before this runs.
                myWorkingIReactions.Clear();
                myWorkingIDatabanks.Clear();
                myWorkingDatabankList.Clear();

                // Starting at -1 guarantees at least one pass. The loop stops after the first pass
                // that adds no new name to compoundList.
                int count = -1;

                //while list is added
                while (compoundList.Count != count)
                {
                    // Example: choosing A makes the list [A, H2O]. If pass one accepts a reaction
                    // listing A, H2O and B, then B is appended and count (2) no longer matches, so
                    // pass two searches [A, H2O, B].
                    count = compoundList.Count;

                    if (myReactionManager == null)
                    {
                        myReactionManager = TabControl.ReactionManager;
                    }

                    ICollection iReactions = null;
                    // The names are matched as "ALIAS" identifiers within the databanks named in
                    // searchResultList, and the matches come back through the ref argument.
                    myReactionManager.GetCompoundsReactions(compoundList, "ALIAS", searchResultList, ref iReactions);
                    if (iReactions != null)
                    {
                        //Gather all reactions in IReactionCollection
                        foreach (IReaction rn in iReactions)
                        {
                            //Check whether the "rn" is a valid reaction
                            if (isValidReaction(rn, compoundList, originalCompList))
                            {
                                // A reaction found again in a later pass keeps its first entry.
                                if (!myWorkingIReactions.ContainsKey(rn.Name))
                                {
                                    myWorkingIReactions.Add(rn.Name, rn);
                                }

                                // Each distinct databank name goes once into both the display list
                                // and the keyed map.
                                if (!myWorkingIDatabanks.ContainsKey(rn.Databank.Name))
                                {
                                    myWorkingDatabankList.Add(rn.Databank.Name);
                                    myWorkingIDatabanks.Add(rn.Databank.Name, rn.Databank);
                                }

                                // The cast assumes the manager returns ReactionObject instances;
                                // any other IReaction would throw here.
                                ReactionObject rnObj = (ReactionObject)rn;

                                for (int i = 0; i < rnObj.Synonyms.Count; i++)
                                {
                                    // For DISS reactions only species with a positive coefficient
                                    // widen the search; other types contribute every species.
                                    if (rnObj.Type == "DISS")
                                    {
                                        if (((double)rnObj.Coefficients[i]) > 0 &&
                                            !compoundList.Contains(rnObj.Synonyms[i]))
                                        {
                                            compoundList.Add(rnObj.Synonyms[i]);
                                        }
                                    }
                                    else if (!compoundList.Contains(rnObj.Synonyms[i]))
                                    {
                                        compoundList.Add(rnObj.Synonyms[i]);
                                    }
                                }
                            }//end of if
                        }
                    }

                }

                // Rebuilds the list boxes and grid from the new working reactions; when the query
                // finds nothing, the grid is left empty.
                SetupListBoxs();
            }
            // Any earlier extraction was cleared above, so there is nothing to add until the grid
            // is clicked again.
            buttonAddSelectedComps.Enabled = false;
        }

        //used by elecWizardButton_Click
        //This function will decide if the "rn" reaction is added depending on
        //To be a valid reaction, the reaction should contain
        //atlease compounds that are selected by the user
        //All selected compounds exist in one reaction 
        //WET RXN will also be included
        private bool isValidReaction(IReaction rn, ArrayList compoundList, ArrayList originalCompList)
        {
            // The DISS and non-DISS rules differ. For DISS, any negative-coefficient species
            // outside the user's original choice rejects the reaction. For other types, the
            // reaction is rejected only when both a negative-coefficient species and a
            // positive-coefficient species are missing from the growing search list.
            ReactionObject rxnObj = (ReactionObject)rn;
            bool result = true;
            // The type test here is case-sensitive, unlike the case-insensitive tests in
            // ShowAllReactions.
            if (rn.Type == "DISS")
            {
                //Any of the products are not from original list, then return false
                for (int i = 0; i < rxnObj.Synonyms.Count; i++)
                {
                    // One negative-coefficient species outside the user's own choice is enough to
                    // reject, so the loop stops at the first such species.
                    if (((double)rxnObj.Coefficients[i]) < 0 &&
                        !originalCompList.Contains(rxnObj.Synonyms[i]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            else
            {
                //check if all selected compounds are exist
                bool selectedRectExist = true;

                //it the reaction does not contain any of the selected compounds, then return false
                bool notContainingCompExist = true;
                // Every species is scanned without stopping early, because both flags must be
                // settled before the test below.
                for (int i = 0; i < rxnObj.Synonyms.Count; i++)
                {
                    // Any negative-coefficient species not yet in the search list clears the first
                    // flag.
                    if (((double)rxnObj.Coefficients[i]) < 0 &&
                        !compoundList.Contains(rxnObj.Synonyms[i]))
                    {
                        selectedRectExist = false;
                    }

                    // Any positive-coefficient species not yet in the search list clears the
                    // second flag.
                    if (((double)rxnObj.Coefficients[i]) > 0 &&
                        !compoundList.Contains(rxnObj.Synonyms[i]))
                    {
                        notContainingCompExist = false;
                    }
                }

                // A reaction survives if either side is fully covered. With search list [A, H2O],
                // the reaction -A -H2O +B passes, but -C +D fails because both sides have a
                // missing name.
                if (!selectedRectExist && !notContainingCompExist)
                {
                    result = false;
                }
            }//end of if
            return result;

        }

        /// <summary>
        /// On a single left click the list's tooltip is set to the clicked compound's
        /// Compound1Name.
        /// </summary>
        private void listBoxCompounds_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // IndexFromPoint returns -1 when the click lands below the last item, and that
                // case is ignored.
                int iSel = listBoxCompounds.IndexFromPoint(e.X, e.Y);
                if (iSel != -1)
                {
                    object strSel = listBoxCompounds.Items[iSel];
                    if (strSel != null)
                    {
                        string compoundName = strSel.ToString();
                        // "All" is not a key in the working compounds, so clicking it leaves the
                        // previous tooltip in place.
                        ICompound iCompound = (ICompound)myWorkingICompounds[compoundName];
                        if (iCompound != null)
                        {
                            string text = iCompound.Compound1Name;
                            toolTipAdd.SetToolTip(listBoxCompounds, text);
                        }
                    }
                }
            }
        }

        #region reaction Comparison

        /// <summary>
        /// Only clicks in column 1 act. A cell reading "2" or "0" appends the species of that row's
        /// reaction to the extracted list. A cell reading "1" rebuilds the list from every other
        /// row whose cell reads "1". The add button is then enabled only when the list is
        /// non-empty.
        /// </summary>
        private void gridControl1_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
            if (e.Col == 1)
            {
                // Cell values are compared as strings. ShowAllReactions sets every row to "2"; any
                // other values come from the grid's cell control.
                if (gridControl1[e.Row, 1].Style.Value == "2" || gridControl1[e.Row, 1].Style.Value == "0")
                {
                    // Row 1 holds the reaction at index 0, matching the order ShowAllReactions
                    // used.
                    ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(e.Row - 1);
                    ArrayList compoundList = rn.Synonyms;
                    for (int i = 0; i < compoundList.Count; i++)
                    {
                        if (!selectedCompListBox.Items.Contains(compoundList[i]))
                        {
                            selectedCompListBox.Items.Add(compoundList[i]);
                        }
                    }

                }
                else if (gridControl1[e.Row, 1].Style.Value == "1")
                {
                    // The list is rebuilt from scratch, so the species of the clicked row drop out
                    // unless another marked row also lists them.
                    selectedCompListBox.Items.Clear();
                    for (int i = 0; i < gridControl1.RowCount; i++)
                    {
                        // Grid row i+1 pairs with reaction index i; the clicked row is skipped
                        // whatever its value.
                        if (i + 1 != e.Row && gridControl1[i + 1, 1].Style.Value == "1")
                        {
                            ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(i);
                            ArrayList compoundList = rn.Synonyms;
                            for (int j = 0; j < compoundList.Count; j++)
                            {
                                if (!selectedCompListBox.Items.Contains(compoundList[j]))
                                {
                                    selectedCompListBox.Items.Add(compoundList[j]);
                                }
                            }
                        }
                    }
                }

                // The button tracks the list content, so an empty rebuild disables it again.
                if (selectedCompListBox != null && selectedCompListBox.Items.Count > 0)
                {
                    buttonAddSelectedComps.Enabled = true;
                }
                else
                {
                    buttonAddSelectedComps.Enabled = false;
                }
                // Both the tab control and this view repaint so the marker change shows at once.
                TabControl.Refresh();
                this.Refresh();
            }
        }


        private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        #endregion
        /// <summary>
        /// This method will be called when the user pressed Add Compound 
        /// button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddCompounds_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The button is disabled while the dialog runs, and the finally block re-enables
                // and refocuses it even if the dialog throws.
                buttonAddCompounds.Enabled = false;
                myDatabank = TabControl.Databank;

                // These global flags are set only for the time the dialog is open and cleared when
                // it returns.
                ApedGlobal.bAdvancedSearch = true;
                ApedGlobal.bDataManager = true;

                LaunchSelectCompoundsDlg();

                ApedGlobal.bAdvancedSearch = false;
                ApedGlobal.bDataManager = false;

            }
            finally
            {
                buttonAddCompounds.Enabled = true;
                buttonAddCompounds.Focus();
            }

            // The data manager is notified only when no exception has escaped the try block.
            ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
        }

        /// <summary>
        /// Constructs the compound search dialog and passes this control to its constructor; the
        /// local reference is not used after that.
        /// </summary>
        private void LaunchSelectCompoundsDlg()
        {
            // Create the search dialog box.
            // searchDlg is the object that's hooking into the search results and
            //syncing it up with the proper spot on the grid.
            DbankCompoundDialogBox searchDlg = new DbankCompoundDialogBox(this);
        }
        #region Searching on the Compound Name

        /// <summary>
        /// Maps the chosen compound names to their Id values and asks the reaction manager for
        /// reactions by "CompoundIndex" within the current databank. The results replace the
        /// working reactions and databanks, are shown, and are passed to the tab control.
        /// </summary>
        private void buttonSearchReactions_Click(object sender, EventArgs e)
        {
            // Holds compound Ids as strings, because the search type is "CompoundIndex" rather
            // than alias names.
            ArrayList compoundIndexList = new ArrayList();
            ArrayList searchResultList = new ArrayList();
            myDatabank = TabControl.Databank;
            // Throws if the tab control has no current databank, because its Name is read before
            // any check.
            searchResultList.Add(myDatabank.Name);


            if (listBoxCompounds.SelectedIndex != -1)
            {
                if (selectedCompListBox.Items != null)
                {
                    selectedCompListBox.Items.Clear();
                }

                Array inputArray = null;

                if (myWorkingIReactions == null)
                {
                    myWorkingIReactions = new SortedList();
                }

                // "All" alone expands to every listed compound except "All", the same way as in
                // the Elec handler.
                if (listBoxCompounds.SelectedItems.Count == 1 && listBoxCompounds.SelectedIndex == 0)
                {
                    // Is All was selected, then append all items in listBoxCompounds
                    inputArray = Array.CreateInstance(typeof(string), listBoxCompounds.Items.Count - 1);
                    int n = 0;
                    foreach (object item in listBoxCompounds.Items)
                    {
                        if (item.ToString().ToLowerInvariant().CompareTo("all") != 0)
                        {
                            inputArray.SetValue(item, n);
                            n++;
                        }
                    }

                }
                else
                {
                    inputArray = Array.CreateInstance(typeof(string), listBoxCompounds.SelectedItems.Count);
                    listBoxCompounds.SelectedItems.CopyTo(inputArray, 0);
                }
                // The old results are cleared before the query runs, so a null result leaves the
                // view with no working reactions or databanks.
                myWorkingIReactions.Clear();
                myWorkingIDatabanks.Clear();
                myWorkingDatabankList.Clear();
                for (int n = 0; n < inputArray.Length; n++)
                {
                    object item = inputArray.GetValue(n);
                    // Names missing from the working compounds are skipped silently, so an empty
                    // Id list can still be sent to the manager.
                    ICompound comp = (ICompound)myWorkingICompounds[item.ToString()];
                    if (comp != null)
                    {
                        compoundIndexList.Add(comp.Id.ToString());
                    }
                }

                ICollection iReactions = null;
                if (myReactionManager == null)
                {
                    myReactionManager = TabControl.ReactionManager;
                }
                // Unlike the Elec handler, this is a single query with no H2O and no follow-up
                // passes.
                myReactionManager.GetCompoundsReactions(compoundIndexList, "CompoundIndex", searchResultList, ref iReactions);

                // When the manager returns null, the list boxes, grid and tab control are not
                // refreshed.
                if (iReactions != null)
                {
                    foreach (IReaction rn in iReactions)
                    {
                        // Reactions with the same name keep their first entry.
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
                    // Refreshes the list boxes and redraws the grid from the new working
                    // reactions.
                    SetupListBoxs();
                    // The tab control receives the reactions in the same name order the grid
                    // shows.
                    TabControl.SetWorkingReactionsForEditCtl(myWorkingIReactions.Values);

                }
            }
            // Extracted compounds were cleared at the start, so the add button is disabled again.
            buttonAddSelectedComps.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Each selected extracted name is resolved as an alias through the compound manager.
        /// Resolved compounds not yet in the working set are wrapped in DbankCompound objects and
        /// sent out through NewCompoundsAdded.
        /// </summary>
        private void addSelectedComps_Click(object sender, EventArgs e)
        {
            ArrayList compoundArray = new ArrayList();

            foreach (object ob in selectedCompListBox.SelectedItems)
            {
                IIdentifier identifier = null;
                ICompound returnCompound = null;
                // The alias identifier is fetched again on every loop pass.
                TabControl.CompoundManager.GetIdentifier("ALIAS", ref identifier);
                TabControl.CompoundManager.GetCompound(ob.ToString(), identifier, ref returnCompound);
                // Compounds that fail to resolve, or whose Compound1Name is already a working key,
                // are skipped, so repeated clicks do not add duplicates.
                if (returnCompound != null && !myWorkingICompounds.ContainsKey(returnCompound.Compound1Name))
                {
                    myWorkingICompounds.Add(returnCompound.Compound1Name, returnCompound);

                    // Both the alias and the name are filled from Compound1Name, the same key used
                    // in the working compounds.
                    IDbankCompound dbComp = new DbankCompound();
                    dbComp.AspenAlias = returnCompound.Compound1Name;
                    dbComp.AspenName = returnCompound.Compound1Name;
                    dbComp.Compound = returnCompound;

                    compoundArray.Add(dbComp);

                    buttonAddSelectedComps.Enabled = false;
                }

            }

            // Nothing is raised and the list is kept when every selection was skipped.
            if (compoundArray.Count > 0)
            {
                // UpdateRxns is turned off while subscribers handle the new compounds and turned
                // back on once the list is cleared.
                TabControl.UpdateRxns = false;
                OnCompoundsAdded(compoundArray);
                selectedCompListBox.Items.Clear();
                TabControl.UpdateRxns = true;

            }
        }

        private void selectedCompListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void listBoxDatabanks_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void hScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
        }

        #endregion

        #region IFindCompoundLauncher implementation

        /// <summary>
        /// Replaces each working list and its keyed map only when that ArrayList is non-null. The
        /// paired SortedList is taken as given, even if null. The list boxes are not refreshed
        /// here; SetupListBoxs does that.
        /// </summary>
        public void SetCompounds(ArrayList workingCompoundList, SortedList workingICompounds,
            ArrayList workingDatabankList, SortedList workingIDatabanks,
            ArrayList workingReactionsList, SortedList workingIReactions, ICollection reactionsList)
        {
            if (myReactionManager == null)
            {
                myReactionManager = TabControl.ReactionManager;
            }

            // A null compound list leaves the previous compound list and map unchanged.
            if (workingCompoundList != null)
            {
                myWorkingCompoundList = workingCompoundList;
                myWorkingICompounds = workingICompounds;
                // Sorting in place reorders the caller's list too, because the same reference is
                // kept.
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
        /// Opening the compound search only resets the grid to its header row.
        /// </summary>
        public void ActivateAddCompounds()
        {
            ClearUpCompareGrid();
        }

        /// <summary>
        /// Must be assigned before any button handler, grid click or Database read, because all of
        /// them dereference it.
        /// </summary>
        public ApedReactionsDataTabCtl TabControl
        {
            get
            {
                return myTabControl;
            }
            set
            {
                myTabControl = value;
            }
        }

        /// <summary>
        /// Snapshots the current selections, refills both list boxes with "All" followed by the
        /// working names, and restores the selection. It then updates the count labels, enables the
        /// search buttons when compounds exist, and redraws the grid.
        /// </summary>
        public void SetupListBoxs()
        {
            // The tables are rebuilt on every call, so each snapshot reflects only the selection
            // at this moment.
            mySelectedCompoundHT.Clear();
            mySelectedDatabankHT.Clear();

            // Selections are read before Items.Clear below, which would otherwise lose them.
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

            // An empty or null compound list leaves the list box and label exactly as they were.
            if (myWorkingCompoundList != null && myWorkingCompoundList.Count > 0)
            {

                listBoxCompounds.Items.Clear();
                // "All" always sits at index 0, which the selection handler and both search
                // handlers rely on.
                listBoxCompounds.Items.Add("All");
                for (int i = 0; i < myWorkingCompoundList.Count; i++)
                {
                    listBoxCompounds.Items.Add(myWorkingCompoundList[i]);
                }
                // "All" is selected again when nothing was chosen before or when "All" was part of
                // the choice. Otherwise each previously chosen name that still exists is selected.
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
                // The count excludes the "All" entry.
                labelCompounds.Text = "Compounds: " + myWorkingCompoundList.Count;
            }

            // The databank list is filled the same way, but it and its label are hidden in the
            // designer.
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
                labelDatabanks.Text = "Databanks: " + myWorkingDatabankList.Count;
            }
            // More than one item means at least one compound besides "All". The buttons are only
            // enabled here, never disabled.
            if (listBoxCompounds.Items != null && listBoxCompounds.Items.Count > 1)
            {
                buttonSearchReactions.Enabled = true;
                buttonElecWizard.Enabled = true;
            }


            // The grid is cleared first so rows from a larger earlier result do not remain under
            // the new ones.
            ClearUpCompareGrid();
            ShowAllReactions();
        }

        /// <summary>
        /// Clears the first two grid rows, writes the column headers into row 0, fixes the column
        /// widths, and shrinks the grid to RowCount 1 and ColCount 7. Any exception from the grid
        /// is swallowed.
        /// </summary>
        private void ClearUpCompareGrid()
        {
            //Clear Compare Grid
            try
            {
                // Only rows 0 and 1 are cleared explicitly; rows past the new RowCount are dropped
                // by the count change below.
                Range deletedRange = Range.Rows(0, 1);
                gridControl1.ClearCells(deletedRange);

                //Headers
                gridControl1[0, 1].Style.Value = "";
                // Columns 2 to 7 are reaction, type, unsymmetric constants, unsymmetric basis,
                // symmetric constants and symmetric basis; column 1 holds the marker cell.
                gridControl1[0, 2].Style.Value = "Reaction";
                gridControl1[0, 3].Style.Value = "Type";
                gridControl1[0, 4].Style.Value = "Unsymmetric Reaction Constants";
                gridControl1[0, 5].Style.Value = "Unsymmetric Basis";
                gridControl1[0, 6].Style.Value = "Symmetric Reaction Constants";
                gridControl1[0, 7].Style.Value = "Symmetric Basis";

                gridControl1.Param.NumberedColHeaders = false;
                gridControl1.Param.NumberedRowHeaders = false;

                // Columns 0 and 1 stay narrow at 14 pixels, while the equation columns get 300.
                gridControl1.SetColWidth(0, 0, 14);
                gridControl1.SetColWidth(1, 1, 14);
                gridControl1.SetColWidth(2, 2, 300);
                gridControl1.SetColWidth(3, 3, 50);
                gridControl1.SetColWidth(4, 4, 300);
                gridControl1.SetColWidth(5, 5, 150);
                gridControl1.SetColWidth(6, 6, 300);
                gridControl1.SetColWidth(7, 7, 100);

                // The designer's ColCount of 10 is reduced to 7, matching the headers above.
                gridControl1.RowCount = 1;
                gridControl1.ColCount = 7;
                groupBox2.Text = "Reaction Information ";
            }
            catch
            {
            }
        }
        /// <summary>
        /// Writes one grid row per working reaction, in key order, into rows 1 to Count. Each row
        /// gets a marker set to "2", the equation text, the type, and both bases. Constants are
        /// formatted by type: ln(Keq) form for anything other than KINETIC or DISS, rate form for
        /// KINETIC, and nothing for DISS. Any exception stops the fill and is swallowed, leaving
        /// later rows blank.
        /// </summary>
        private void ShowAllReactions()
        {
            try
            {
                // With no working reactions the grid keeps the bare header state set by
                // ClearUpCompareGrid.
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

                    // Row count equals the number of reactions; the loop writes row i+1 for each
                    // reaction index i.
                    gridControl1.RowCount = myWorkingIReactions.Count;
                    gridControl1.ColCount = 7;
                    groupBox2.Text = "Reaction Information (" + myWorkingIReactions.Count.ToString() + ")";

                    for (int i = 0; i < myWorkingIReactions.Count; i++)
                    {
                        // The same column-1 style is applied on every pass of the loop; the result
                        // equals applying it once.
                        Style style = new Style();
                        style.Control = (ControlType)52516;
                        style.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
                        style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
                        // The whole of column 1 gets the control type, centered text and
                        // control-colored background.
                        gridControl1.SetStyleRange(Stingray.Grid.Range.Cols(1, 1), style);

                        // Every reaction starts with its marker at "2", which the click handler
                        // treats like "0".
                        gridControl1[i + 1, 1].Style.Value = "2";
                        gridControl1.SetRowHeight(1, myWorkingIReactions.Count, 18);

                        // Index i in the name-sorted list matches row i+1, the mapping the click
                        // handler depends on.
                        ReactionObject rn = (ReactionObject)myWorkingIReactions.GetByIndex(i);

                        ArrayList compoundList = rn.Synonyms;
                        ArrayList coefficients = rn.Coefficients;
                        ArrayList eqConsts = rn.EqConsts;
                        ArrayList symEqConsts = rn.SymmetricEqConsts;

                        // The equation text comes from the tab control, so its wording matches
                        // what the tab control shows.
                        gridControl1[i + 1, 2].Style.Value = TabControl.GetReactionEquation(rn);
                        gridControl1[i + 1, 3].Style.Value = rn.Type;
                        gridControl1[i + 1, 5].Style.Value = rn.Basis;

                        // Type tests here ignore case, so "Kinetic" and "KINETIC" take the same
                        // branch.
                        if (rn.Type.ToLowerInvariant().CompareTo("kinetic") != 0)
                        {
                            if (rn.Type.ToLowerInvariant().CompareTo("diss") != 0)
                            {
                                // Each zero or null constant is skipped, so the text lists only
                                // the non-zero terms, and a missing leading term makes it start
                                // with a sign.
                                string equation = "";
                                if (eqConsts != null && eqConsts.Count > 0)
                                {
                                    // A boxed value that is not a double throws on this cast,
                                    // which ends the fill through the outer catch.
                                    if (eqConsts[0] != null && (double)eqConsts[0] != 0)
                                    {
                                        equation += ((double)eqConsts[0]).ToString();
                                    }

                                    // The sign goes into the separator, and the term is written
                                    // using its absolute value.
                                    if (eqConsts.Count > 1 && eqConsts[1] != null && (double)eqConsts[1] != 0)
                                    {
                                        if ((double)eqConsts[1] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        // Example: constants [1.5, -2000, 0, 0.01] give "ln(Keq) =
                                        // 1.5  -  2000/T   +  0.01T  "; the zero third term is
                                        // left out.
                                        equation += Math.Abs((double)eqConsts[1]) + "/T ";
                                    }

                                    if (eqConsts.Count > 2 && eqConsts[2] != null && (double)eqConsts[2] != 0)
                                    {
                                        if ((double)eqConsts[2] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        equation += Math.Abs((double)eqConsts[2]) + "lnT ";
                                    }

                                    if (eqConsts.Count > 3 && eqConsts[3] != null && (double)eqConsts[3] != 0)
                                    {
                                        if ((double)eqConsts[3] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        equation += Math.Abs((double)eqConsts[3]) + "T  ";
                                    }
                                }
                                // When all four constants are zero or absent, column 4 stays
                                // blank.
                                if (!string.IsNullOrEmpty(equation))
                                {
                                    gridControl1[i + 1, 4].Style.Value = "ln(Keq) = " + equation;
                                }
                            }

                        }

                        // Kinetic rows show a fixed rate expression followed by whichever of k, n,
                        // E and To are present, in that order.
                        if (rn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            // The expression text is shown as written; the constants are printed
                            // after it, not substituted into it.
                            string equation = "r = k(T/To)^n * e^{(-E/R)(1/T - 1/To)} ";
                            if (eqConsts.Count > 0)
                            {
                                equation += " where k =" + ((double)eqConsts[0]);
                            }

                            if (eqConsts.Count > 1)
                            {
                                equation += " n = " + ((double)eqConsts[1]);
                            }

                            if (eqConsts.Count > 2)
                            {
                                equation += " E = " + ((double)eqConsts[2]);
                            }

                            if (eqConsts.Count > 3)
                            {
                                equation += " To = " + ((double)eqConsts[3]);
                            }

                            // The column stays blank when no kinetic constants exist; a null list
                            // throws here and ends the fill.
                            if (eqConsts.Count > 0)
                            {
                                gridControl1[i + 1, 4].Style.Value = equation;
                            }

                        }

                        // The symmetric basis column is written for every type, including DISS.
                        gridControl1[i + 1, 7].Style.Value = rn.SymmetricEqConstBasis;

                        // The symmetric constants use the same formatting rules as the unsymmetric
                        // ones, but go into column 6.
                        if (rn.Type.ToLowerInvariant().CompareTo("kinetic") != 0)
                        {
                            if (rn.Type.ToLowerInvariant().CompareTo("diss") != 0)
                            {

                                string equation = "";
                                if (symEqConsts != null && symEqConsts.Count > 0)
                                {
                                    if (symEqConsts[0] != null && (double)symEqConsts[0] != 0)
                                    {
                                        equation += ((double)symEqConsts[0]).ToString();
                                    }

                                    if (symEqConsts.Count > 1 && symEqConsts[1] != null && (double)symEqConsts[1] != 0)
                                    {
                                        if ((double)symEqConsts[1] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        equation += Math.Abs((double)symEqConsts[1]) + "/T ";
                                    }

                                    if (symEqConsts.Count > 2 && symEqConsts[2] != null && (double)symEqConsts[2] != 0)
                                    {
                                        if ((double)symEqConsts[2] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        equation += Math.Abs((double)symEqConsts[2]) + "lnT ";
                                    }

                                    if (symEqConsts.Count > 3 && symEqConsts[3] != null && (double)symEqConsts[3] != 0)
                                    {
                                        if ((double)symEqConsts[3] < 0)
                                        {
                                            equation += "  -  ";
                                        }
                                        else
                                        {
                                            equation += "  +  ";
                                        }

                                        equation += Math.Abs((double)symEqConsts[3]) + "T  ";
                                    }
                                }
                                if (!string.IsNullOrEmpty(equation))
                                {
                                    gridControl1[i + 1, 6].Style.Value = "ln(Keq) = " + equation;
                                }
                            }
                        }

                        // The kinetic text for symmetric constants differs from column 4 only in
                        // the spacing after "k =".
                        if (rn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            string equation = "r = k(T/To)^n * e^{(-E/R)(1/T - 1/To)} ";
                            if (symEqConsts.Count > 0)
                            {
                                equation += " where k = " + ((double)symEqConsts[0]);
                            }

                            if (symEqConsts.Count > 1)
                            {
                                equation += " n = " + ((double)symEqConsts[1]);
                            }

                            if (symEqConsts.Count > 2)
                            {
                                equation += " E = " + ((double)symEqConsts[2]);
                            }

                            if (symEqConsts.Count > 3)
                            {
                                equation += " To = " + ((double)symEqConsts[3]);
                            }

                            if (symEqConsts.Count > 0)
                            {
                                gridControl1[i + 1, 6].Style.Value = equation;
                            }

                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Event Handler Code
        //
        // This event is raised when new compounds are added from the
        // CompoundsDialogBox.
        //
        public void CompoundsAdded(System.Collections.IList AddedCompounds)
        {
            // Forwards to the event raiser, so a dialog's added compounds reach the same
            // subscribers as the add button.
            OnCompoundsAdded(AddedCompounds);
        }
        public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        /// <summary>
        /// Raises NewCompoundsAdded with this control as the sender; nothing happens when there are
        /// no subscribers.
        /// </summary>
        private void OnCompoundsAdded(object compounds)
        {
            // The delegate is tested and called through the field directly, so a handler that
            // unsubscribes in between is not guarded against.
            if (NewCompoundsAdded != null)
            {
                NewCompoundsAdded(this, compounds);
            }
        }
        #endregion

        #region Implementation of IFindCompoundLauncher

        /// <summary>
        /// Returns whether databanks can be added/deleted in this control.  Triggers
        /// whether an 'Add Databank' button is displayed to Launch DatabanksTabDlg
        /// from this control.  When using 'Select Compounds' with NO Advanced, 
        /// ONLY ONE databank can be searched in, so no 'Add Databank' button is displayed.
        /// </summary>
        /// <returns>true if databanks can be added/deleted</returns>
        public bool CanModifyDatabankLists()
        {
            // Always false, so the dialog offers no way to add or remove databanks from this view.
            return false;
        }

        /// <summary>
        /// Returns whether the databanks for the search can be gleaned from the control.
        /// PropertyDataManager returns the databank of the currently selected node.
        /// </summary>
        /// <returns>true if the databank can be obtained</returns>
        public bool CanShowDatabanksTab()
        {
            // Always false, so the dialog takes its databank from GetSelectedDatabanks instead of
            // showing a databanks tab.
            return false;
        }

        /// <summary>
        /// Returns in an IDatabankCollection all databanks the calling control would
        /// like to be searched.  For efficiency, the caller may return a NEW 
        /// IDatabankCollection object created via the IDatabaseManager's 
        /// CreateDatabankCollection method.  The purpose of the CreateDatabankCollection
        /// method is that it has the type="IDatabankCollection" argument passed in.
        /// We want to return an IDatabankCollection object that has an Item(int index)
        /// that returns typed IDatabank items in the collection.
        /// </summary>
        /// <param name="selectedDbanks"></param>
        public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
        {
            // myDatabank is set only by the button handlers, so before any of them runs the dialog
            // receives null.
            if (myDatabank != null)
            {
                selectedDbanks = new DatabankCollection(new IDatabank[] { myDatabank });
            }
            else
            {
                selectedDbanks = null;
            }
        }

        /// <summary>
        /// This method is only called if the TabControl for this control has been
        /// hidden and the databank(s) must be obtained from the calling control.
        /// </summary>
        /// <param name="selectedDbanks">The IDatabankCollection of databanks selected</param>
        public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
        {
        }
        /// <summary>
        /// Returns an IDatabankCollection of all available databanks, typically
        /// all databanks in the IDatabase, not just those selected for this search.
        /// For efficiency, the caller may return a NEW IDatabankCollection object
        /// created via the IDatabaseManager's CreateDatabankCollection method.  The
        /// purpose of the CreateDatabankCollection method is that it has the 
        /// type="IDatabankCollection" argument passed in.  We want to return an
        /// IDatabankCollection object that has an Item(int index) that returns
        /// typed IDatabank items in the collection.
        /// </summary>
        /// <param name="availableDbanks"></param>
        public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
        {
            // No list of available databanks is offered; the caller gets null.
            availableDbanks = null;
        }

        /// <summary>
        /// This method is only called if the TabControl for this control has been
        /// hidden and the calling control requires the entire available list 
        /// of databanks.  Rarely used since the IDatabankDialogBox gets the entire
        /// list directly from the IDatabase and the CanModifyDatabankLists == false;
        /// </summary>
        /// <param name="availableDbanks">The IDatabankCollection of all available databanks</param>
        public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
        {
        }

        /// <summary>
        /// Returns whether the calling control wants the filter enabled.  If true,
        /// the filtering for compound search represented on SearchTabCtl by "Contains"
        /// and "Starts With" is visible by the user, otherwise it is disabled and the
        /// search is performed over whole words only.
        /// </summary>
        /// <returns></returns>
        public bool FilterEnabled()
        {
            // Always true, so the "Contains" and "Starts With" filter options stay available in
            // the search.
            return true;
        }

        /// <summary>
        /// GetInitialSearchString is called in FindCompoundsControl::InitializeGridView
        /// to get any text the calling control would like to put in the search text box
        /// when it is first initialized.  This method has been added, because any GRID
        /// that has a styletype in the STRING data family will have getinitialcellstring
        /// called.  The default style getinitialcellstring implementation returns nothing.
        /// The pedatapropertyitem style getinitialcellstring implementation returns the 
        /// name of the property in the compound search box.  The name of the property
        /// is intelligible to the user.
        /// </summary>
        /// <returns></returns>
        public string GetInitialSearchString()
        {
            return "";
        }

        public IDatabase Database
        {
            get
            {
                // Reads straight from the tab control, so this throws if TabControl has not been
                // assigned.
                return myTabControl.Database;
            }
        }
        #endregion
    } //end of class

}
