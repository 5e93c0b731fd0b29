/*
 * A user control edits binary parameter values for one compound pair (I, J) in one databank. Combo
 * boxes pick compound I, compound J, the databank and the parameter, and a Stingray grid shows
 * that parameter's values followed by Regression Info, Citation and Note rows. Each selection
 * change goes through MakeFinalDecision, which builds or reuses a cached list of ApedGUIProperty
 * objects for the key databank + I + J and draws the chosen one with DealWithProperty. Grid edits,
 * pastes, notes and the Add, Change and Remove buttons change those cached objects and raise
 * mybChange. IsAnyPendingChanges turns pressed entries into change records merged into the
 * database's AllChangedProperties, and the Save, Submit, View and Cancel buttons build on it. The
 * owner must set TabControl and call SetCompounds, SetDatabanks and SetEditedParameters before
 * SetupComboBoxs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stingray.Grid;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for ApedBinaryEditCtl.
    /// </summary>
    public class ApedBinaryEditCtl : UserControl, IApedEdit
    {
        #region Private Variables
        private Label labelDatabanks;
        private ComboBox comboBoxDatabanks;
        private Label labelPropertys;
        private ComboBox comboBoxPropertys;
        private GroupBox groupBoxView;
        private GridControl gridControl1;
        private GroupBox groupBoxDescription;
        private TextBox textBoxDescription;
        private Label labelCompoundsI;
        private ComboBox comboBoxCompoundsI;
        private ComboBox comboBoxCompoundsJ;
        private Label labelCompoundsJ;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonViewChanges;
        private Button buttonSave;
        private Button buttonAdd;
        private Button buttonChange;
        private Button buttonRemove;
        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        /// <summary>
        /// Host tab control set through the TabControl property. Database lookups, most refreshes
        /// and change submission all go through it, so it must be assigned before SetDatabanks or
        /// any selection handler runs.
        /// </summary>
        private ApedBinaryTabCtl myTabControl;
        private ArrayList myWorkingCompoundList;
        private ArrayList myWorkingDatabankList;
        private SortedList myWorkingICompounds;
        /// <summary>
        /// Maps a databank name to its IDatabank. SetDatabanks rebuilds it on each call, and the
        /// databank combo box and UpdatePropertyList look databanks up in it by name.
        /// </summary>
        private SortedList myWorkingIDatabanks;
        private IPropertyValueManager myPropertyValueManager;
        private IIdentifier myIdentifier;
        private SortedList myPropertyUnitsList;
        private ArrayList myApedDatabanks;
        /// <summary>
        /// Reference to the database's shared AllChangedProperties list, fetched lazily; records
        /// from this control are merged into it. OnSubmitOKClicked sets it back to null so the next
        /// use reads the database list again.
        /// </summary>
        private SortedList myAllChangedProperties;
        /// <summary>
        /// Change records made by this control, keyed by parameter name followed by the databank +
        /// I + J key; it is rebuilt by CreateAndSaveApedPropertyChange and emptied by save, submit
        /// and cancel.
        /// </summary>
        private SortedList myChangedProperties = new SortedList();
        /// <summary>
        /// Raised by every edit path (grid edit, paste, button press); IsAnyPendingChanges,
        /// OnCreateAndSaveApedPropertyChange and OnSaveChangedPropertiesToApedDatabase turn pending
        /// edits into records only while it is set, then clear it.
        /// </summary>
        private bool mybChange;
        /// <summary>
        /// When true, SetupComboBoxs refills all combo boxes from the working lists instead of
        /// refreshing the parameter list; it is cleared once that fill is done.
        /// </summary>
        private bool mybSetup;
        /// <summary>
        /// Set when the compound or databank selection changes; MakeFinalDecision then rebuilds the
        /// parameter list for the new key before drawing, and clears it.
        /// </summary>
        private bool mybProperties;
        /// <summary>
        /// The three press flags mirror the selected entry's bPress for the current change type;
        /// SetButtons disables Add or Change while the matching flag is set, so a confirmed change
        /// cannot be pressed twice.
        /// </summary>
        private bool mybAddPress;
        private bool mybChangePress;
        private bool mybRemovePress;
        private bool mybAnyChange;
        /// <summary>
        /// The database's EditedBinaryParameters, IApedProperty objects keyed by name; every cached
        /// per-pair list starts with one ApedGUIProperty for each entry here.
        /// </summary>
        private SortedList myEditedParameters;
        /// <summary>
        /// The cached list for the current selection, the same SortedList object stored in
        /// myEditParameterList under myKey, so changes through either reference are shared.
        /// </summary>
        private SortedList myCompoundEditedParameters;
        private bool mybRegress;
        private ICitation myCitation;
        /// <summary>
        /// One empty line; assigning it to textBoxDescription.Lines blanks the description box.
        /// </summary>
        private static string[] arrEmptyStrArray = new string[] { "" };
        private int mynTitile;
        /// <summary>
        /// Passed to HideCols and HideRows for grid column 0 and row 0 when the grid initializes.
        /// </summary>
        private bool mybShow;
        /// <summary>
        /// Value that marks a missing entry in value arrays; cells holding it show RMISS, and a
        /// typed -DMISS is folded into DMISS before it is stored.
        /// </summary>
        private double DMISS;

        /// <summary>
        /// Combo box handlers return at once while this is false, so changes to the item lists made
        /// in code do not start a redraw.
        /// </summary>
        private bool mybRepeat = true;
        /// <summary>
        /// False while ShowView redraws, so textBoxDescription_TextChanged ignores text set by code
        /// and does not record it as a note edit.
        /// </summary>
        private bool mybEnd = true;
        /// <summary>
        /// Set by the grid's Cut, Copy, Paste and Undo events. The next EndEditing sees a value
        /// other than Unknown, resets it and skips its edit handling; the paste menu path reads the
        /// cells itself through CheckProperty.
        /// </summary>
        private GridContextMenu myContextMenu = GridContextMenu.Unknown;
        private string mySelectedCompoundI = "";
        private string mySelectedCompoundJ = "";
        private string mySelectedDatabank = "";
        private string mySelectedProperty = "";
        private string myKey = "";
        /// <summary>
        /// Cache of per-pair parameter lists, keyed like myKey; edits made to one pair survive
        /// while the user looks at another, and CreateAndSaveApedPropertyChange walks every list in
        /// it.
        /// </summary>
        private SortedList myEditParameterList = new SortedList();

        /// <summary>
        /// Number of value labels of the parameter on screen, set by DealWithProperty; the "+" and
        /// "-" toggles hide or show the myCount rows below the toggle cell.
        /// </summary>
        private int myCount = 1;
        private string myNotes = "";
        private string myHistory = "";
        /// <summary>
        /// Per-parameter lookups for the drawn parameter, cleared in ShowView and filled by
        /// DealWithProperty; the left-click handler reads the citation, note and regression info
        /// entries.
        /// </summary>
        private Hashtable myHashPropertyElements = new Hashtable();
        private Hashtable myHashPropertyOffsets = new Hashtable();
        private Hashtable myHashPropertyCitations = new Hashtable();
        private Hashtable myHashPropertyNotes = new Hashtable();
        private Hashtable myHashPropertyRegressionInfo = new Hashtable();

        /// <summary>
        /// Grid columns of the row labels and of the values; SetViewColumnIndex recomputes both
        /// from the title row before each use.
        /// </summary>
        private int nPropertyDescCol = 1;
        private int nPropertyValCol = 2;
        /// <summary>
        /// Cell of the Note row opened for editing by a left click; the text box handler and
        /// SetNewNote read and colour this cell.
        /// </summary>
        private int nSelectedCol = -1;
        private int nSelectedRow = -1;
        /// <summary>
        /// Text shown in a cell whose value is missing.
        /// </summary>
        private string RMISS = "0.0";
        /// <summary>
        /// An entered value equal to plus or minus this is rejected, and the cell goes back to its
        /// stored value or RMISS.
        /// </summary>
        private double DMISS1 = 1.0E35;

        /// <summary>
        /// Static, so shared by every instance of the control; Add, Change and a first Remove raise
        /// it, and undoing through Remove lowers it.
        /// </summary>
        private static int myChangeCount = 0;
        #endregion

        #region Binary Tab Refresh Methods
        /// <summary>
        /// Control originial left, top, width, height
        /// </summary>
        private Control.ControlCollection controls;
        /// <summary>
        /// The saved layout is keyed by TabIndex; controlIndexs maps a TabIndex to the position in
        /// the fraction arrays below, and controlBounds keeps the designer bounds.
        /// </summary>
        private SortedList controlIndexs;
        private SortedList controlBounds;
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;

        /// <summary>
        /// Records each top-level control's designer layout as fractions of this control's size, so
        /// ApedGlobal.ResizeControls can rescale in proportion. It must run after
        /// InitializeComponent and before the first resize is handled.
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
            int cliWidth = this.Bounds.Width;
            int cliHeight = this.Bounds.Height;
            int ii = 0;
            foreach (Control control in controls)
            {
                int tabIndex = control.TabIndex;
                // SortedList.Add throws on a repeated key; the 14 top-level controls have TabIndex
                // 0 to 13 with no repeats, so a control added with a taken TabIndex would break
                // this.
                controlIndexs.Add(tabIndex, ii);
                controlBounds.Add(tabIndex, control.Bounds);
                // Example: comboBoxCompoundsI at left 28 and width 120 in a 545 wide control gives
                // a left fraction of 0.051, a width of 0.220 and a right margin of (545 - 28 -
                // 120) / 545 = 0.728.
                controlLefts[ii] = (double)control.Left / (double)cliWidth;
                controlWidths[ii] = (double)control.Width / (double)cliWidth;
                controlRights[ii] = (double)(cliWidth - control.Left - control.Width) / (double)cliWidth;
                controlTops[ii] = (double)control.Top / (double)cliHeight;
                controlHeights[ii] = (double)control.Height / (double)cliHeight;
                controlBottoms[ii] = (double)(cliHeight - control.Top - control.Height) / (double)cliHeight;
                ii++;
            }
        }

        //Called when form is resizing
        private void OnResize(object sender, System.EventArgs e)
        {
            // Resizes that arrive before SaveOrigBounds has stored the layout are ignored.
            if (controls != null)
            {
                // Rescales every saved control from its stored fractions, then repaints so the
                // grid and labels redraw at the new size.
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
                    controlLefts, controlWidths, controlRights,
                    controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
        }
        #endregion
        #region Constructor and Dispose

        /// <summary>
        /// Builds the controls, stores the designer layout for resizing, sets the header row index
        /// before the grid is initialized, and sets the menu items to their starting state.
        /// </summary>
        public ApedBinaryEditCtl()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because it reads the bounds that call sets.
            SaveOrigBounds();
            //
            mynTitile = 0;
            // mynTitile is set first because the GridInitialized handler and every row offset use
            // it.
            gridControl1.Initialize();
            //
            copyToolStripMenuItem.Enabled = false;
            // Copy stays disabled until a right click on a non-empty editable cell enables it;
            // Undo is hidden from the context menu.
            undoToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; base.Dispose runs in both
            // cases.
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
        #region Windows Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedBinaryEditCtl));
            this.labelCompoundsI = new System.Windows.Forms.Label();
            this.comboBoxCompoundsI = new System.Windows.Forms.ComboBox();
            this.labelDatabanks = new System.Windows.Forms.Label();
            this.comboBoxDatabanks = new System.Windows.Forms.ComboBox();
            this.labelPropertys = new System.Windows.Forms.Label();
            this.comboBoxPropertys = new System.Windows.Forms.ComboBox();
            this.groupBoxView = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.comboBoxCompoundsJ = new System.Windows.Forms.ComboBox();
            this.labelCompoundsJ = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonViewChanges = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // labelCompoundsI
            // 
            this.labelCompoundsI.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompoundsI.Location = new System.Drawing.Point(28, 7);
            this.labelCompoundsI.Name = "labelCompoundsI";
            this.labelCompoundsI.Size = new System.Drawing.Size(95, 29);
            this.labelCompoundsI.TabIndex = 0;
            this.labelCompoundsI.Text = "Compounds (I):";
            // 
            // comboBoxCompoundsI
            // 
            this.comboBoxCompoundsI.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxCompoundsI.Location = new System.Drawing.Point(28, 32);
            this.comboBoxCompoundsI.Name = "comboBoxCompoundsI";
            this.comboBoxCompoundsI.Size = new System.Drawing.Size(120, 24);
            this.comboBoxCompoundsI.TabIndex = 1;
            this.comboBoxCompoundsI.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundsI_SelectedIndexChanged);
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelDatabanks.Location = new System.Drawing.Point(284, 7);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(95, 29);
            this.labelDatabanks.TabIndex = 2;
            this.labelDatabanks.Text = "Databanks:";
            // 
            // comboBoxDatabanks
            // 
            this.comboBoxDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxDatabanks.Location = new System.Drawing.Point(284, 32);
            this.comboBoxDatabanks.Name = "comboBoxDatabanks";
            this.comboBoxDatabanks.Size = new System.Drawing.Size(112, 24);
            this.comboBoxDatabanks.TabIndex = 3;
            this.comboBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabanks_SelectedIndexChanged);
            // 
            // labelPropertys
            // 
            this.labelPropertys.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelPropertys.Location = new System.Drawing.Point(404, 7);
            this.labelPropertys.Name = "labelPropertys";
            this.labelPropertys.Size = new System.Drawing.Size(95, 29);
            this.labelPropertys.TabIndex = 4;
            this.labelPropertys.Text = "Parameters:";
            // 
            // comboBoxPropertys
            // 
            this.comboBoxPropertys.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxPropertys.Location = new System.Drawing.Point(404, 32);
            this.comboBoxPropertys.Name = "comboBoxPropertys";
            this.comboBoxPropertys.Size = new System.Drawing.Size(112, 24);
            this.comboBoxPropertys.TabIndex = 5;
            this.comboBoxPropertys.SelectedIndexChanged += new System.EventHandler(this.comboBoxPropertys_SelectedIndexChanged);
            // 
            // groupBoxView
            // 
            this.groupBoxView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxView.Controls.Add(this.buttonRemove);
            this.groupBoxView.Controls.Add(this.buttonChange);
            this.groupBoxView.Controls.Add(this.buttonAdd);
            this.groupBoxView.Controls.Add(this.gridControl1);
            this.groupBoxView.Location = new System.Drawing.Point(28, 57);
            this.groupBoxView.Name = "groupBoxView";
            this.groupBoxView.Size = new System.Drawing.Size(488, 204);
            this.groupBoxView.TabIndex = 6;
            this.groupBoxView.TabStop = false;
            this.groupBoxView.Text = "Edit binary parameter values";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemove.Location = new System.Drawing.Point(184, 168);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonChange.Location = new System.Drawing.Point(96, 168);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(75, 23);
            this.buttonChange.TabIndex = 2;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdd.Location = new System.Drawing.Point(8, 168);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 2;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(8, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(472, 144);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControl1_ClickedButtonRowCol);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(28, 261);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(488, 80);
            this.groupBoxDescription.TabIndex = 7;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxDescription.Location = new System.Drawing.Point(8, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(472, 56);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // comboBoxCompoundsJ
            // 
            this.comboBoxCompoundsJ.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxCompoundsJ.Location = new System.Drawing.Point(156, 32);
            this.comboBoxCompoundsJ.Name = "comboBoxCompoundsJ";
            this.comboBoxCompoundsJ.Size = new System.Drawing.Size(120, 24);
            this.comboBoxCompoundsJ.TabIndex = 8;
            this.comboBoxCompoundsJ.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompoundsJ_SelectedIndexChanged);
            // 
            // labelCompoundsJ
            // 
            this.labelCompoundsJ.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompoundsJ.Location = new System.Drawing.Point(156, 7);
            this.labelCompoundsJ.Name = "labelCompoundsJ";
            this.labelCompoundsJ.Size = new System.Drawing.Size(88, 25);
            this.labelCompoundsJ.TabIndex = 9;
            this.labelCompoundsJ.Text = "Compounds (J):";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new System.Drawing.Point(401, 351);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(121, 27);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel Changes";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new System.Drawing.Point(178, 351);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(125, 27);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "Submit Changes";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonViewChanges
            // 
            this.buttonViewChanges.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonViewChanges.AutoSize = true;
            this.buttonViewChanges.Location = new System.Drawing.Point(73, 351);
            this.buttonViewChanges.Name = "buttonViewChanges";
            this.buttonViewChanges.Size = new System.Drawing.Size(107, 27);
            this.buttonViewChanges.TabIndex = 12;
            this.buttonViewChanges.Text = "View Changes";
            this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(298, 351);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 13;
            this.buttonSave.Text = "Save Changes";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.undoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(115, 76);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(114, 24);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // ApedBinaryEditCtl
            // 
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonViewChanges);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelCompoundsJ);
            this.Controls.Add(this.comboBoxCompoundsJ);
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxView);
            this.Controls.Add(this.comboBoxPropertys);
            this.Controls.Add(this.labelPropertys);
            this.Controls.Add(this.comboBoxDatabanks);
            this.Controls.Add(this.labelDatabanks);
            this.Controls.Add(this.comboBoxCompoundsI);
            this.Controls.Add(this.labelCompoundsI);
            this.Name = "ApedBinaryEditCtl";
            this.Size = new System.Drawing.Size(545, 403);
            this.Load += new System.EventHandler(this.ApedBinaryEditCtl_Load);
            this.Click += new System.EventHandler(this.ApedBinaryEditCtl_Click);
            this.Resize += new System.EventHandler(this.OnResize);
            this.groupBoxView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region GridControl Key Event Handler
        /// <summary>
        /// Called when a key is pressed
        /// </summary>
        private void gridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C
            if (e.Control && e.KeyCode == Keys.C)
            {
                // Ctrl+C goes to the control's own key handling and returns without setting
                // Handled, so the grid still performs its copy.
                base.OnKeyDown(e);
                return;
            }
            // Every key other than Ctrl+C is marked handled.
            e.Handled = true;
            // Ctrl+V
            if (e.Control && e.KeyCode == Keys.V)
            {
                // On Ctrl+V, Unicode text on the clipboard is kept in GlobalControl.ClipboardData
                // and the system clipboard is cleared. The right-click handler can later put that
                // text back on the clipboard so the Paste menu item works.
                if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent
                        (DataFormats.UnicodeText))
                    GlobalControl.ClipboardData =
                        Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                Clipboard.Clear();
                pasteToolStripMenuItem.Enabled = false;
                return;
            }
        }
        #endregion

        #region Public Variables
        /// <summary>
        /// The host tab control; it must be set before any method that reads the database, the
        /// property value manager or the identifier.
        /// </summary>
        public ApedBinaryTabCtl TabControl
        {
            set { myTabControl = value; }
            get { return myTabControl; }
        }

        /// <summary>
        /// Keeps the caller's compound list and name-to-compound map only when the list has
        /// entries; a null or empty list leaves the previous lists in place. Sort reorders the
        /// caller's ArrayList in place.
        /// </summary>
        public void SetCompounds(ArrayList workingCompoundList, 
            SortedList workingICompounds)
        {
            if (workingCompoundList != null && workingCompoundList.Count > 0)
            {
                myWorkingCompoundList = workingCompoundList;
                myWorkingICompounds = workingICompounds;
                myWorkingCompoundList.Sort();
            }

        }
        /// <summary>
        /// Fetches the databanks, property value manager, identifier and units list from the tab
        /// control once and caches them. It rebuilds the databank name list and the
        /// name-to-databank map on every call.
        /// </summary>
        public void SetDatabanks()
        {
            if (myApedDatabanks == null)
                myApedDatabanks = (ArrayList)TabControl.ApedDatabase.ApedDatabanks;
            if (myApedDatabanks != null)
            {
                myWorkingDatabankList = new ArrayList();
                myWorkingIDatabanks = new SortedList();

                foreach (IApedDatabank apedDb in myApedDatabanks)
                {
                    myWorkingDatabankList.Add(apedDb.Name);
                    // SortedList.Add throws if two databanks have the same name.
                    myWorkingIDatabanks.Add(apedDb.Name, apedDb.Databank);
                }
                myWorkingDatabankList.Sort();
            }
            if (myPropertyValueManager == null)
                myPropertyValueManager = TabControl.PropertyValueManager;
            //
            if (myIdentifier == null)
                myIdentifier = TabControl.Identifier;
            if (myPropertyUnitsList == null)
                myPropertyUnitsList = (SortedList)TabControl.ApedDatabase.PropertyUnitsList;
        }
        /// <summary>
        /// Takes the current edited binary parameter set and clears the per-pair cache, so every
        /// pair's list is rebuilt from the new set on its next selection.
        /// </summary>
        public void SetEditedParameters()
        {
            myEditedParameters = (SortedList)TabControl.ApedDatabase.EditedBinaryParameters;
            myEditParameterList.Clear();
        }
        public bool bSetup
        {
            set { mybSetup = value; }
            get { return mybSetup; }
        }
        /// <summary>
        /// Works in two modes. With bSetup set, it refills the combo boxes and selects first items,
        /// which fires the selection handlers. Otherwise it refreshes the parameter list for the
        /// current selection, either by reconciling the cached list with the edited parameter set
        /// or by rebuilding it.
        /// </summary>
        public void SetupComboBoxs()
        {
            if (mybSetup)
            {
                // Forces the next MakeFinalDecision to rebuild the parameter list once all three
                // selections are set.
                mybProperties = true;
                ClearUpViewGrid();
                comboBoxCompoundsI.Items.Clear();
                for (int i = 0; i < myWorkingCompoundList.Count; i++)
                {
                    comboBoxCompoundsI.Items.Add(myWorkingCompoundList[i]);
                }
                int nCounts = comboBoxCompoundsI.Items.Count;
                labelCompoundsI.Text = "Compounds (I): " + nCounts.ToString();
                if (comboBoxCompoundsI.Items.Count > 0)
                {
                    // The selection field is set before SelectedIndex, so the handler this fires
                    // sees no change for I, and MakeFinalDecision returns early while J or the
                    // databank is still empty.
                    mySelectedCompoundI = myWorkingCompoundList[0].ToString();
                    comboBoxCompoundsI.SelectedIndex = 0;
                }
                comboBoxCompoundsJ.Items.Clear();
                for (int i = 0; i < myWorkingCompoundList.Count; i++)
                {
                    if (myWorkingCompoundList[i] != mySelectedCompoundI)
                    {
                        comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
                    }
                }
                nCounts = comboBoxCompoundsJ.Items.Count;
                labelCompoundsJ.Text = "Compounds (J): " + nCounts.ToString();
                if (comboBoxCompoundsJ.Items.Count > 0)
                {
                    mySelectedCompoundJ = myWorkingCompoundList[0].ToString();
                    comboBoxCompoundsJ.SelectedIndex = 0;
                }
                // The databank selection is made last; once its handler runs, compound I, compound
                // J and the databank are all set, so MakeFinalDecision can build the list and
                // draw.
                if (myWorkingDatabankList != null && myWorkingDatabankList.Count > 0)
                {
                    comboBoxDatabanks.Items.Clear();
                    for (int i = 0; i < myWorkingDatabankList.Count; i++)
                    {
                        comboBoxDatabanks.Items.Add(myWorkingDatabankList[i]);
                    }
                    if (comboBoxDatabanks.Items.Count > 0)
                    {
                        mySelectedDatabank = myWorkingDatabankList[0].ToString();
                        comboBoxDatabanks.SelectedIndex = 0;
                    }
                    nCounts = comboBoxDatabanks.Items.Count;
                    labelDatabanks.Text = "Databanks: " + nCounts.ToString();
                }
                mybSetup = false;
                return;
            }
            ClearUpViewGrid();
            if (TabControl.ApedDatabase.bAllChangedProperties)
            {
                // Reconciliation runs only when a current list exists and the cache is empty, as
                // after SetEditedParameters. The current list is then made to match the edited set
                // before it is put back under myKey.
                if (myCompoundEditedParameters != null && myEditParameterList.Count == 0)
                {
                    // Names are collected first and removed afterwards, because removing during
                    // the index loop would shift the remaining keys.
                    ArrayList alPropName1 = new ArrayList();
                    for (int i = 0; i < myCompoundEditedParameters.Count; i++)
                    {
                        string key = myCompoundEditedParameters.GetKey(i).ToString();
                        if (!myEditedParameters.ContainsKey(key))
                        {
                            alPropName1.Add(key);
                        }
                    }
                    if (alPropName1.Count > 0)
                    {
                        foreach (string propName1 in alPropName1)
                        {
                            myCompoundEditedParameters.Remove(propName1);
                        }
                    }

                    ArrayList alPropName2 = new ArrayList();
                    for (int i = 0; i < myEditedParameters.Count; i++)
                    {
                        string key = myEditedParameters.GetKey(i).ToString();
                        if (!myCompoundEditedParameters.ContainsKey(key))
                        {
                            alPropName2.Add(key);
                        }
                    }
                    if (alPropName2.Count > 0)
                    {
                        IDatabank myDatabank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];
                        ICompound comp1 = null;
                        IPropertyValue pv = null;
                        IApedCompound myApedCompound = new ApedCompound();
                        myApedCompound.Name = mySelectedCompoundI + mySelectedCompoundJ;
                        myApedCompound.Compound1Name = mySelectedCompoundI;
                        myApedCompound.Compound2Name = mySelectedCompoundJ;
                        foreach (string propName2 in alPropName2)
                        {
                            IApedProperty apedProp = (IApedProperty)myEditedParameters[propName2];
                            ApedGUIProperty myApedGUIProperty = 
                                new ApedGUIProperty(apedProp.Name, apedProp, myApedCompound, pv, comp1, myDatabank);
                            myCompoundEditedParameters.Add(propName2, myApedGUIProperty);
                        }
                    }
                    //
                    if (myKey != "" && myCompoundEditedParameters.Count > 0)
                    {
                        // The reconciled list is stored back under the current key. The selected
                        // parameter is kept if it still exists, else the first name in sort order
                        // is chosen, and the combo box is refilled.
                        myEditParameterList.Add(myKey, myCompoundEditedParameters);
                        if (!myCompoundEditedParameters.ContainsKey(mySelectedProperty))
                            mySelectedProperty = myCompoundEditedParameters.GetKey(0).ToString();
                        UpdatePropertyComboBox();
                    }
                    else
                    {
                        // With no key or an empty list, the selections are blanked before each
                        // combo box is set back to its first item, so any handler that runs sees a
                        // changed value and marks the list for rebuild.
                        mySelectedCompoundI = "";
                        mySelectedCompoundJ = "";
                        mySelectedDatabank = "";
                        mySelectedProperty = "";
                        comboBoxCompoundsI.SelectedIndex = 0;
                        comboBoxCompoundsJ.SelectedIndex = 0;
                        comboBoxDatabanks.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                // Rebuilds or fetches the cached list for the current key, and clears
                // mybProperties so the MakeFinalDecision started by the combo box refill does not
                // rebuild it again.
                UpdatePropertyList();
                mybProperties = false;
                UpdatePropertyComboBox();
            }
        }

        #endregion

        #region Combo Box Selections
        /// <summary>
        /// The grid is cleared on every accepted selection. Only a different compound marks the
        /// list for rebuild and refreshes the J list, and MakeFinalDecision then draws whatever
        /// selection is complete.
        /// </summary>
        private void comboBoxCompoundsI_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!mybRepeat)
                return;
            ClearUpViewGrid();
            string tempComp = comboBoxCompoundsI.SelectedItem.ToString();
            if (tempComp != mySelectedCompoundI)
            {
                mybProperties = true;
                mySelectedCompoundI = tempComp;
                UpdateCompoundJList();
            }
            MakeFinalDecision();
        }
        private void UpdateCompoundJList()
        {
            // Mono raises SelectedIndexChanged while an item is removed; the handler waits.
            mybRepeat = false;
            if (comboBoxCompoundsJ.Items.Contains(mySelectedCompoundI))
                comboBoxCompoundsJ.Items.Remove(mySelectedCompoundI);
            mybRepeat = true;
            for (int i = 0; i < myWorkingCompoundList.Count; i++)
            {
                if (myWorkingCompoundList[i] != mySelectedCompoundI && 
                    !comboBoxCompoundsJ.Items.Contains(myWorkingCompoundList[i]))
                    comboBoxCompoundsJ.Items.Add(myWorkingCompoundList[i]);
            }
            // If J equalled the new I, the stored J becomes the first remaining item; the J combo
            // box's selected index is not changed here.
            if (mySelectedCompoundI == mySelectedCompoundJ && comboBoxCompoundsJ.Items.Count > 0)
                mySelectedCompoundJ = comboBoxCompoundsJ.Items[0].ToString();
        }
        private void comboBoxCompoundsJ_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!mybRepeat)
                return;

            ClearUpViewGrid();
            string tempComp = comboBoxCompoundsJ.SelectedItem.ToString();
            if (tempComp != mySelectedCompoundJ)
            {
                mybProperties = true;
                mySelectedCompoundJ = tempComp;
                UpdateCompoundIList();
            }
            MakeFinalDecision();
        }
        private void UpdateCompoundIList()
        {
            // Mono raises SelectedIndexChanged while an item is removed; the handler waits.
            mybRepeat = false;
            if (comboBoxCompoundsI.Items.Contains(mySelectedCompoundJ))
                comboBoxCompoundsI.Items.Remove(mySelectedCompoundJ);
            mybRepeat = true;
            for (int i = 0; i < myWorkingCompoundList.Count; i++)
            {
                if (myWorkingCompoundList[i] != mySelectedCompoundJ &&  
                    !comboBoxCompoundsI.Items.Contains(myWorkingCompoundList[i]))
                    comboBoxCompoundsI.Items.Add(myWorkingCompoundList[i]);
            }
            if (mySelectedCompoundI == mySelectedCompoundJ && comboBoxCompoundsI.Items.Count > 0)
                mySelectedCompoundI = comboBoxCompoundsI.Items[0].ToString();
        }
        private void comboBoxDatabanks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!mybRepeat)
                return;
            ClearUpViewGrid();
            string tempDatabank = comboBoxDatabanks.SelectedItem.ToString();
            // Only a different databank changes the key, so only then is the parameter list marked
            // for rebuild.
            if (tempDatabank != mySelectedDatabank)
            {
                mybProperties = true;
                mySelectedDatabank = tempDatabank;
            }
            MakeFinalDecision();
        }
        private void comboBoxPropertys_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!mybRepeat)
                return;
            ClearUpViewGrid();
            // A parameter change keeps the same pair and databank, so the list is not rebuilt and
            // MakeFinalDecision only redraws.
            mySelectedProperty = comboBoxPropertys.SelectedItem.ToString();
            MakeFinalDecision();
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Confirms a pending add on the selected parameter. Only an entry that already has a
        /// change type acts; bPress marks it for CreateAndSaveApedPropertyChange, and mybAddPress
        /// makes SetButtons disable Add on the redraw.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            ApedGUIProperty myApedGUIProperty = 
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty != null && myApedGUIProperty.ChangeType != ApedChangeType.NoChange)
            {
                myChangeCount++;
                mybChange = true;
                mybAddPress = true;
                myApedGUIProperty.bPress = true;
                // Normalizes the change type: an entry with no value, or one pending removal, has
                // its attribute edits cleared first.
                SetPropertyChangeType1(myApedGUIProperty);
                myCompoundEditedParameters[mySelectedProperty] = myApedGUIProperty;
                ShowView();
            }
        }

        /// <summary>
        /// Confirms a pending change the same way Add does, with mybChangePress disabling the
        /// Change button after the redraw.
        /// </summary>
        private void buttonChange_Click(object sender, System.EventArgs e)
        {
            ApedGUIProperty myApedGUIProperty =
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty != null && myApedGUIProperty.ChangeType != ApedChangeType.NoChange)
            {
                myChangeCount++;
                mybChange = true;
                mybChangePress = true;
                myApedGUIProperty.bPress = true;
                SetPropertyChangeType1(myApedGUIProperty);
                myCompoundEditedParameters[mySelectedProperty] = myApedGUIProperty;
                ShowView();
            }
        }

        /// <summary>
        /// The button's text picks the action. "Remove" marks the stored value for removal and
        /// presses it. "Cancel" or "Restore" drops any new values, returns the entry to NoChange
        /// and clears every press flag.
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            ApedGUIProperty myApedGUIProperty =
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty != null)
            {
                mybChange = true;
                mybRemovePress = true;
                if (buttonRemove.Text == "Remove")
                {
                    myChangeCount++;
                    myApedGUIProperty.ChangeType = ApedChangeType.Remove;
                    myApedGUIProperty.bPress = true;
                }
                else
                {
                    myChangeCount--;
                    RemoveAllNewValues(ref myApedGUIProperty);
                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                    myApedGUIProperty.bPress = false;
                    mybAddPress = false;
                    mybChangePress = false;
                }
                // Copies the Remove or NoChange state into the value flags and clears the
                // attribute, citation, note and history edits for this parameter.
                SetPropertyValueChangeType(myApedGUIProperty);
                myCompoundEditedParameters[mySelectedProperty] = myApedGUIProperty;
                ShowView();
            }
        }
        #endregion

        #region MakeFinalChoice
        /// <summary>
        /// Runs once compound I, compound J and a databank are all chosen. It rebuilds the
        /// parameter list if marked, picks a parameter if none is selected, restores the button
        /// press flags from that entry and redraws.
        /// </summary>
        [System.Security.Permissions.StrongNameIdentityPermission(
           System.Security.Permissions.SecurityAction.Assert, PublicKey =
           "00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
        public void MakeFinalDecision()
        {
            // Selection handlers that fire during setup, before all three selections exist, stop
            // here.
            if (mySelectedCompoundI == "" || mySelectedCompoundJ == "" || mySelectedDatabank == "")
                return;

            if (mybProperties)
            {
                UpdatePropertyList();
                mybProperties = false;
                if (mySelectedProperty == "" && myCompoundEditedParameters.Count > 0)
                {
                    // The first parameter name in sort order is picked. An empty list leaves
                    // nothing selected.
                    mySelectedProperty = myCompoundEditedParameters.GetKey(0).ToString();
                    UpdatePropertyComboBox();
                }
            }
            if (mySelectedProperty == "")
                return;
            // Press flags are reset and then set again from the selected entry's bPress, so button
            // state follows whichever parameter is shown.
            mybAddPress = false;
            mybChangePress = false;
            mybRemovePress = false;
            ApedGUIProperty myApedGUIProperty = 
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty != null)
                SetbPress(myApedGUIProperty);
            ShowView();
        }

        /// <summary>
        /// Builds the cached parameter list for the current key, or reuses it when already cached.
        /// A new list starts with one empty ApedGUIProperty per edited parameter, then takes the
        /// pair's stored values from the property value manager, then pending changes recorded in
        /// AllChangedProperties for the same key.
        /// </summary>
        private void UpdatePropertyList()
        {
            // The old reference is dropped first; the last line always sets it from the cache.
            myCompoundEditedParameters = null;
            IPropertyValue pv = null;
            IDatabank myDatabank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];
            ICompound comp1 = null;
            ICompound comp2 = (ICompound)myWorkingICompounds[mySelectedCompoundI];
            ICompound comp3 = (ICompound)myWorkingICompounds[mySelectedCompoundJ];
            //
            IApedCompound myApedCompound = new ApedCompound();
            myApedCompound.Name = mySelectedCompoundI + mySelectedCompoundJ;
            myApedCompound.Compound1Name = mySelectedCompoundI;
            myApedCompound.Compound2Name = mySelectedCompoundJ;
            //
            myKey = mySelectedDatabank + mySelectedCompoundI + mySelectedCompoundJ;
            if (!myEditParameterList.ContainsKey(myKey))
            {
                SortedList myDefaultPropertyList = new SortedList();
                foreach (IApedProperty apedProp in myEditedParameters.Values)
                {
                    ApedGUIProperty myApedGUIProperty = 
                        new ApedGUIProperty(apedProp.Name, apedProp, myApedCompound, pv, comp1, myDatabank);
                    // Keyed by the GUI property's name; two edited parameters giving the same name
                    // would make Add throw.
                    myDefaultPropertyList.Add(myApedGUIProperty.PropName, myApedGUIProperty);
                }
                ICollection col = null;
                try
                {
                    ArrayList myDatabankList = new ArrayList();
                    myDatabankList.Add(myDatabank);
                    ArrayList myCompoundList1 = new ArrayList();
                    myCompoundList1.Add(comp2);
                    ArrayList myCompoundList2 = new ArrayList();
                    myCompoundList2.Add(comp3);
                    ICollection outDatabanks = null;
                    ICollection outCompounds1 = null;
                    ICollection outCompounds2 = null;
                    ICollection outPropertyUnits = null;
                    // Asks for every binary value of this one databank and compound pair; col
                    // receives the property values.
                    myPropertyValueManager.GetAllBinaryPropertyValues(myDatabankList, myCompoundList1, myCompoundList2,
                        null, myIdentifier, out outDatabanks, out outCompounds1, out outCompounds2, out outPropertyUnits,
                        true, out col);
                }
                catch (GatewayException ex)
                {
                    // A gateway error with an empty message falls back to ApedGlobal.GatewayError,
                    // and nothing is shown if that is empty too. After any failure col stays null,
                    // so the list keeps its empty defaults.
                    if (ex.Message == "")
                    {
                        string errMessage = ApedGlobal.GatewayError();
                        if (errMessage != "")
                        {
                            MessageBox.Show(errMessage, "APED",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "APED",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception ex)
                {
                    // Other failures are shown unless the message names a disposed object.
                    if (!ex.Message.Contains("Cannot access a disposed object"))
                    {
                        MessageBox.Show(ex.Message, "Aped",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                if (col != null && col.Count > 0)
                {
                    foreach (IPropertyValue propVal in col)
                    {
                        IProperty prop = propVal.Property;
                        // Only values whose property is in the edited parameter set are attached;
                        // others are ignored.
                        if (myDefaultPropertyList.ContainsKey(prop.Name))
                        {
                            ApedGUIProperty myApedGUIProperty = (ApedGUIProperty)myDefaultPropertyList[prop.Name];
                            myApedGUIProperty.PropertyValue = propVal;
                            myApedGUIProperty.ApedPropertyValue.PropertyValue = propVal;
                            myApedGUIProperty.ApedPropertyValue.Compounds = propVal.Compound;
                            myApedGUIProperty.ApedPropertyValue.ApedCompound.Compounds = propVal.Compound;
                        }
                    }
                }
                // The shared change list is fetched once and kept; OnSubmitOKClicked drops it.
                if (myAllChangedProperties == null)
                {
                    if (TabControl.ApedDatabase.AllChangedProperties != null)
                        myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;
                }
                if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
                {
                    foreach (IApedPropertyChange apedPropertyChange in myAllChangedProperties.Values)
                    {
                        // Only value changes to binary, non-identifier, non-global properties are
                        // carried over.
                        if (apedPropertyChange.Type == ApedPropertyChangeType.Value)
                        {
                            IApedProperty apedProp = apedPropertyChange.ApedProperty;
                            if (!apedProp.bIdentifier && !apedProp.bGlobal && apedProp.InteractionType == ApedInteractionType.Binary)
                            {
                                string propName = apedPropertyChange.PropertyName;
                                string key = apedPropertyChange.DatabankName;
                                ICompound apedComp = (ICompound)apedPropertyChange.Compounds;
                                // A record without compounds takes the pair from its GUI
                                // property's ApedCompound. Either way the key is databank + I + J,
                                // the same form as myKey.
                                if (apedComp == null)
                                {
                                    ApedGUIProperty myApedGUIProperty = (ApedGUIProperty)apedPropertyChange.GUIProperty;
                                    IApedCompound myApedCompound1 = myApedGUIProperty.ApedPropertyValue.ApedCompound;
                                    key = key + myApedCompound1.Compound1Name + myApedCompound1.Compound2Name;
                                }
                                else
                                {
                                    key = key + apedComp.Compound1Name + apedComp.Compound2Name;
                                }                                        
                                // A pending change for this pair replaces the default entry with
                                // the recorded GUI object, so edits recorded earlier show again
                                // after the cache was cleared.
                                if (myKey == key && myDefaultPropertyList.ContainsKey(propName))
                                {
                                    int index = myDefaultPropertyList.IndexOfKey(propName);
                                    ApedGUIProperty myNewGUIProperty = 
                                        (ApedGUIProperty)apedPropertyChange.GUIProperty;
                                    myDefaultPropertyList.SetByIndex(index, myNewGUIProperty);
                                }
                            }
                        }
                    }
                }
                myEditParameterList.Add(myKey, myDefaultPropertyList);
            }
            myCompoundEditedParameters = (SortedList)myEditParameterList[myKey];
        }

        /// <summary>
        /// Fills the parameter combo box in sort order of names and reselects the current
        /// parameter. If that changes the selected index, the handler runs MakeFinalDecision, which
        /// does not rebuild because mybProperties is already false.
        /// </summary>
        private void UpdatePropertyComboBox()
        {
            comboBoxPropertys.Items.Clear();
            foreach (ApedGUIProperty myApedGUIProperty in myCompoundEditedParameters.Values)
            {
                comboBoxPropertys.Items.Add(myApedGUIProperty.PropName);
            }
            comboBoxPropertys.SelectedItem = mySelectedProperty;
            int nCounts = myCompoundEditedParameters.Count;
            labelPropertys.Text = "Parameters: " + nCounts.ToString();
        }
        #endregion

        #region GridControl
        /// <summary>
        /// Resets the grid to its empty state: more than two rows shrink to one, row 1 is cleared,
        /// the column indexes return to 1 and 2, the title is rewritten and every column is made
        /// read-only.
        /// </summary>
        private void ClearUpViewGrid()
        {
            if (gridControl1.RowCount > 2)
                gridControl1.RowCount = 1;
            Range myRang = Range.Row(1);
            gridControl1.ClearCells(myRang);
            nPropertyDescCol = 1;
            nPropertyValCol = 2;
            gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";
            SetReadyOnly(gridControl1.ColCount);
        }

        /// <summary>
        /// Finds the label column by scanning the title row for "Compound I", keeping the last
        /// match; the value column is 2 when labels are in column 1, otherwise 1.
        /// </summary>
        private void SetViewColumnIndex()
        {
            for (int i = 1; i <= gridControl1.ColCount; i++)
            {
                string strTitle = gridControl1.get_Cell(mynTitile, i).Style.Value.ToString();
                if (strTitle == "Compound I")
                    nPropertyDescCol = i;
            }
            if (nPropertyDescCol == 1)
                nPropertyValCol = 2;
            else
                nPropertyValCol = 1;
        }

        private void ShowView()
        {
            // Clears the description box and the per-property lookup tables before drawing. A name
            // missing from the list leaves the grid as ClearUpViewGrid left it. mybEnd is false
            // meanwhile, so blanking the box is not taken for a typed note.
            mybEnd = false;
            groupBoxDescription.Text = "";
            textBoxDescription.Lines = arrEmptyStrArray;
            textBoxDescription.Enabled = false;
            myHashPropertyElements.Clear();
            myHashPropertyOffsets.Clear();
            myHashPropertyCitations.Clear();
            myHashPropertyNotes.Clear();
            myHashPropertyRegressionInfo.Clear();

            ApedGUIProperty myApedGUIProperty = null;
            if (myCompoundEditedParameters.ContainsKey(mySelectedProperty))
                myApedGUIProperty = (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty != null)
                DealWithProperty(myApedGUIProperty);
            mybEnd = true;
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Sets up the grid once it is initialized: the title row is frozen and used as header,
        /// column 0 and row 0 are hidden or shown by mybShow, and the grid starts with 1 row and 9
        /// columns, all read-only.
        /// </summary>
        private void gridControl1_GridInitialized(object sender, EventArgs e)
        {
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            gridControl1.FrozenRows = mynTitile + 1;
            gridControl1.HeaderRows = mynTitile + 1;
            gridControl1.HideCols(0, 0, mybShow);
            gridControl1.HideRows(0, 0, mybShow);
            gridControl1.RowCount = 1;
            gridControl1.ColCount = 9;
            SetGridColumnWidth();

            gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";
            SetReadyOnly(gridControl1.ColCount);
        }

        public void SetGridColumnWidth()
        {
            ApedSharedMethods.SetGridColumnWidth(ref gridControl1);
        }

        /// <summary>
        /// Set the cells read only
        /// </summary>
        private void SetReadyOnly(int nCols)
        {
            // Colours columns 1 to nCols grey and disables them. DealWithProperty later enables
            // value cells with a white interior, and the right-click handler treats white cells as
            // editable.
            Range myRange = Range.Cols(1, nCols);
            Style myStyle = new Style();
            myStyle.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
            myStyle.Enabled = false;
            gridControl1.SetStyleRange(myRange, myStyle);
        }

        /// <summary>
        /// Called when gridControl1 has been clicked
        /// </summary>
        private void gridControl1_Click(object sender, System.EventArgs e)
        {
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Called when gridControl1 has been resized
        /// </summary>
        private void gridControl1_Resize(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Called when gridControl1 has been paint
        /// </summary>
        private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Called when a cells ending to edit.  
        /// </summary>
        private void gridControl1_EndEditing(object sender, EndEditingEventArgs e)
        {
            // Invalid edits are ignored, and an edit caused by cut, copy, paste or undo is skipped
            // once while the flag is reset.
            if (!e.IsValid)
                return;
            if (myContextMenu != GridContextMenu.Unknown)
            {
                myContextMenu = GridContextMenu.Unknown;
                return;
            }
            SetViewColumnIndex();
            //
            if (e.Col == nPropertyValCol)
            {
                // Marks the session as edited; OnCancelChangedApedProperties checks this global
                // flag to choose how to cancel.
                if (!ApedGlobal.bEdit)
                    ApedGlobal.bEdit = true;
                IApedProperty apedProp = (IApedProperty)myEditedParameters[mySelectedProperty];
                IProperty prop = (IProperty)apedProp.Property;
                string[] LabelList = null;
                if (apedProp.Property == null)
                    LabelList = (string[])apedProp.LabelList;
                else
                    LabelList = prop.LabelList;
                // With several labels, rows up to mynTitile + 2 hold the headers and the "-"/"+"
                // toggle row; with one label the value sits on row mynTitile + 2, so only the two
                // header rows are excluded.
                if (LabelList.Length > 1)
                {
                    if (e.Row <= (mynTitile + 2) || e.Row > gridControl1.RowCount)
                        return;
                }
                else
                {
                    if (e.Row <= (mynTitile + 1) || e.Row > gridControl1.RowCount)
                        return;
                }
                // After the cell is read into the working array, the change type is normalized,
                // the press flag for that type is cleared so the button can confirm again, and the
                // parameter is redrawn.
                EditProperty(e);
                mybChange = true;
                //
                ApedGUIProperty myApedGUIProperty = 
                    (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
                SetPropertyChangeType1(myApedGUIProperty);
                SetPressChange(myApedGUIProperty);
                DealWithProperty(myApedGUIProperty);
            }
        }

        /// <summary>
        /// Reads one edited cell into the working value array, colours it, and sets the entry's
        /// change type. Blue marks a new value, red marks a stored value pending removal, and the
        /// normal text colour means unchanged.
        /// </summary>
        private void EditProperty(EndEditingEventArgs e)
        {
            Cell c = gridControl1.CurrentCell;
            int nRow = e.Row;
            //
            ApedGUIProperty myApedGUIProperty =
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty == null)
            {
                TabControl.Refresh();
                Refresh();
                return;
            }
            IPropertyValue myPropertyValue = null;
            double[] origVal = null;
            if (myApedGUIProperty.PropertyValue != null)
            {
                myPropertyValue = (IPropertyValue)myApedGUIProperty.PropertyValue;
                origVal = (double[])myPropertyValue.Value;
            }
            //
            IApedPropertyValue myApedPropertyValue = myApedGUIProperty.ApedPropertyValue;
            // The working array is the pending value if any, else a copy of the stored array, else
            // an array of missing values sized to the label list.
            double[] newVal = (double[])myApedPropertyValue.Value;
            if (newVal == null)
            {
                if (origVal == null)
                {
                    IApedProperty apedProp = myApedPropertyValue.ApedProperty;
                    string[] labelList = null;
                    if (apedProp.Property == null)
                    {
                        labelList = (string[])apedProp.LabelList;
                    }
                    else
                    {
                        IProperty myProperty = (IProperty)apedProp.Property;
                        labelList = myProperty.LabelList;
                    }
                    newVal = new double[labelList.Length];
                    for (int i = 0; i < newVal.Length; i++)
                        newVal[i] = DMISS;
                }
                else
                {
                    newVal = new double[origVal.Length];
                    origVal.CopyTo(newVal, 0);
                }
            }
            // Row to array index: with mynTitile 0, a multi-value parameter's row 3 maps to index
            // 0 and row 5 to index 2; a single value on row 2 gives -1 + 1 = 0.
            int nIndex1 = nRow - (mynTitile + 2) - 1;
            if (newVal.Length == 1)
            {
                nIndex1 = nIndex1 + 1;
            }
            string strChange = gridControl1.get_Cell(e.Row, e.Col).Style.Value;
            if (strChange != "")
            {
                double myValue = 0;
                try
                {
                    // Text that is not a number or does not fit a double puts back the stored
                    // value, or RMISS, and returns without changing the array or the change type.
                    myValue = Convert.ToDouble(strChange);
                }
                catch (OverflowException)
                {
                    if (origVal != null)
                    {
                        if (origVal[nIndex1] != DMISS)
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = origVal[nIndex1].ToString();
                        else
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    }
                    else
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    return;
                }
                catch (FormatException)
                {
                    if (origVal != null)
                    {
                        if (origVal[nIndex1] != DMISS)
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = origVal[nIndex1].ToString();
                        else
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    }
                    else
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    return;
                }
                // An exact plus or minus DMISS1 is refused the same way as unreadable text.
                if (myValue == DMISS1 || myValue == -DMISS1)
                {
                    if (origVal != null)
                    {
                        if (origVal[nIndex1] != DMISS)
                        {
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = origVal[nIndex1].ToString();
                        }
                        else
                        {
                            gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                        }
                    }
                    else
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    return;
                }

                if (origVal != null)
                {
                    // Typing the stored value back restores that entry unless the cell is red; a
                    // red cell keeps its removal mark.
                    if (myValue == origVal[nIndex1])
                    {
                        if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor != System.Drawing.Color.Red)
                        {
                            newVal[nIndex1] = origVal[nIndex1];
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                        }
                    }
                    else
                    {
                        // Typing a different value into a red cell cancels the removal: the stored
                        // value comes back and the typed value is dropped.
                        if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor == System.Drawing.Color.Red)
                        {
                            newVal[nIndex1] = origVal[nIndex1];
                            if (origVal[nIndex1] != DMISS)
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = origVal[nIndex1].ToString();
                            else
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                        }
                        else
                        {
                            if (myValue == -DMISS)
                                myValue = DMISS;
                            newVal[nIndex1] = myValue;
                            if (myValue == DMISS)
                                gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.Color.Blue;
                        }
                    }
                }
                else
                {
                    // With no stored value, any entered number becomes pending and shows blue; a
                    // missing value shows as RMISS in the normal colour.
                    if (myValue == -DMISS)
                        myValue = DMISS;
                    newVal[nIndex1] = myValue;
                    if (myValue == DMISS)
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    if (newVal[nIndex1] == DMISS)
                        gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                    else
                        gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.Color.Blue;
                }
            }
            else
            {
                // Clearing a cell with no stored property value sets the entry to missing.
                if (myPropertyValue == null)
                {
                    gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;
                    newVal[nIndex1] = DMISS;
                    gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                }
                else
                {
                    if (origVal[nIndex1] != DMISS)
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = origVal[nIndex1].ToString();
                    else
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = RMISS;

                    // Clearing one entry of a multi-value stored parameter is refused: the stored
                    // value is shown again, a warning names the Remove button, the data manager is
                    // told to update, and the method returns before changing the array.
                    if (origVal.Length > 1)
                    {
                        string strInfo =
                            "To remove values from a Temperature-dependent property, use \"Remove\" button";
                        MessageBox.Show(strInfo, "APED",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ApedGlobal.DataManager.Update(ApedUpdateType.Node, TabControl.ApedDatabase.Name);
                        return;
                    }
                    // For a single stored value, clearing a red cell unmarks it; otherwise the
                    // entry becomes missing and turns red unless the stored value was already
                    // missing.
                    if (gridControl1.get_Cell(e.Row, e.Col).Style.TextColor == System.Drawing.Color.Red)
                    {
                        newVal[nIndex1] = origVal[nIndex1];
                        gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        newVal[nIndex1] = DMISS;
                        if (origVal[nIndex1] == DMISS)
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                        else
                            gridControl1.get_Cell(e.Row, e.Col).Style.TextColor = System.Drawing.Color.Red;
                    }
                }
            }
            myApedPropertyValue.Value = newVal;
            //
            bool bRemove = true;
            if (origVal != null)
            {
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (newVal[i] != DMISS)
                    {
                        bRemove = false;
                        break;
                    }
                }
            }
            else
                bRemove = false;
            if (bRemove)
            {
                myApedGUIProperty.ChangeType = ApedChangeType.Remove;
                myApedPropertyValue.bPropertyValue = ApedChangeType.Remove;
                myApedPropertyValue.bValue = ApedChangeType.Remove;
            }
            else if (origVal != null)
            {
                bool bChange = false;
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (origVal[i] != DMISS || newVal[i] != DMISS)
                    {
                        if (newVal[i] != origVal[i])
                        {
                            bChange = true;
                            break;
                        }
                    }
                }
                if (bChange)
                {
                    myApedGUIProperty.ChangeType = ApedChangeType.Change;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.Change;
                    myApedPropertyValue.bValue = ApedChangeType.Change;
                }
                else
                {
                    myApedPropertyValue.Value = null;
                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                    myApedPropertyValue.bValue = ApedChangeType.NoChange;
                }
            }
            else
            {
                bool bAdd = false;
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (newVal[i] != DMISS)
                    {
                        bAdd = true;
                        break;
                    }
                }
                if (bAdd)
                {
                    myApedGUIProperty.ChangeType = ApedChangeType.Add;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.Add;
                    myApedPropertyValue.bValue = ApedChangeType.Add;
                }
                else
                {
                    myApedPropertyValue.Value = null;
                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                    myApedPropertyValue.bValue = ApedChangeType.NoChange;
                }
            }
            // The entry is written back under its own name in the current cached list.
            myApedGUIProperty.ApedPropertyValue = myApedPropertyValue;
            myCompoundEditedParameters[myApedGUIProperty.PropName] = myApedGUIProperty;
            //
            gridControl1.Refresh();
        }

        /// <summary>
        /// Right-clicking any "+" or "-" toggles every toggle cell in the value column at once.
        /// Right-clicking an editable (white) cell sets up Copy and Paste and opens the context
        /// menu at the click point.
        /// </summary>
        private void gridControl1_RButtonClickedRowCol(object sender, RButtonClickedRowColEventArgs e)
        {
            SetViewColumnIndex();
            if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
            {
                for (int i = mynTitile + 2; i <= gridControl1.RowCount; i++)
                {
                    if (gridControl1.get_Cell(i, nPropertyValCol).Style.Value == "+")
                    {
                        gridControl1.get_Cell(i, nPropertyValCol).Style.Value = "-";
                        // Shows the myCount value rows under each toggle; the "-" branch below
                        // hides them again.
                        gridControl1.HideRows(i + 1, i + myCount, false);
                    }
                }
            }
            else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
            {
                for (int i = mynTitile + 2; i <= gridControl1.RowCount; i++)
                {
                    if (gridControl1.get_Cell(i, nPropertyValCol).Style.Value == "-")
                    {
                        gridControl1.get_Cell(i, nPropertyValCol).Style.Value = "+";
                        gridControl1.HideRows(i + 1, i + myCount, true);
                    }
                }
            }
            else
            {
                if (gridControl1.get_Cell(e.Row, e.Col).Style.Interior.ForeColor == Color.White)
                {
                    // Copy is enabled only when the clicked cell holds text.
                    if (String.IsNullOrEmpty(gridControl1.get_Cell(e.Row, e.Col).Style.Value))
                        copyToolStripMenuItem.Enabled = false;
                    else
                        copyToolStripMenuItem.Enabled = true;
                    //
                    if (Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                        pasteToolStripMenuItem.Enabled = true;
                    else
                        if (Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                            pasteToolStripMenuItem.Enabled = true;
                        else
                            if (GlobalControl.ClipboardData != null)
                            {
                                // Text kept by the Ctrl+V handler is put back on the clipboard so
                                // the Paste menu item has data to paste.
                                object o = GlobalControl.ClipboardData;
                                Clipboard.SetData(DataFormats.UnicodeText, o);
                                pasteToolStripMenuItem.Enabled = true;
                            }
                            else
                                pasteToolStripMenuItem.Enabled = false;
                    //
                    contextMenuStrip1.Show((Control)sender, e.Point.X, e.Point.Y);
                }
            }
        }

        /// <summary>
        /// Handles a left click below the headers. It always blanks the description box first, then
        /// toggles one "+"/"-" block or opens the regression info, citations or note of the shown
        /// parameter, depending on the row label.
        /// </summary>
        private void gridControl1_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
            if (e.Row <= mynTitile + 1 || e.Row > gridControl1.RowCount)
            {
                return;
            }
            groupBoxDescription.Text = "";
            textBoxDescription.Lines = arrEmptyStrArray;
            textBoxDescription.Enabled = false;
            textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
            //
            string propertyName = mySelectedProperty;
            //
            SetViewColumnIndex(); 
            nSelectedRow = -1;
            if (e.Col == nPropertyValCol)
            {
                // Unlike the right-click path, only the clicked toggle changes.
                if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+" ||
                    gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
                {
                    if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = "-";
                        gridControl1.HideRows(e.Row + 1, e.Row + myCount, false);
                    }
                    else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = "+";
                        gridControl1.HideRows(e.Row + 1, e.Row + myCount, true);
                    }
                }
                else
                {
                    ApedGUIProperty myApedGUIProperty =
                        (ApedGUIProperty)myCompoundEditedParameters[propertyName];
                    IPropertyValue myPropValue = (IPropertyValue)myApedGUIProperty.PropertyValue;
                    IApedPropertyValue myApedPropertyValue = myApedGUIProperty.ApedPropertyValue;
                    //
                    if (gridControl1.get_Cell(e.Row, nPropertyDescCol).Style.Value == "Regression Info")
                    {
                        // Attribute rows do nothing when the parameter has no value at all or its
                        // stored value is pending removal; DealWithProperty greys these rows in
                        // the same cases.
                        if (myPropValue == null && (int)myApedPropertyValue.bValue == (int)ApedChangeType.NoChange ||
                            myPropValue != null && myApedPropertyValue.bValue == ApedChangeType.Remove)
                            return;
                        if (!ApedGlobal.bEdit)
                            ApedGlobal.bEdit = true;
                        // Regression info opens only when DealWithProperty stored an entry for
                        // this parameter.
                        if (myHashPropertyRegressionInfo.Contains(propertyName))
                        {
                            IpHelpInfoObject myIpHelpInfoObject =
                                (IpHelpInfoObject)myHashPropertyRegressionInfo[propertyName];
                            ShowRegressionInfo(myPropValue, myIpHelpInfoObject);
                        }
                    }
                    if (gridControl1.get_Cell(e.Row, nPropertyDescCol).Style.Value == "Citation")
                    {
                        if (myPropValue == null && (int)myApedPropertyValue.bValue == (int)ApedChangeType.NoChange ||
                            myPropValue != null && myApedPropertyValue.bValue == ApedChangeType.Remove)
                            return;
                        if (!ApedGlobal.bEdit)
                            ApedGlobal.bEdit = true;
                        // Citations are listed by citation name; SortedList.Add throws if two
                        // citations share a name. DealWithProperty adds citation lookups only when
                        // a stored value exists, so myPropValue is set here.
                        SortedList myList = new SortedList();
                        if (myHashPropertyCitations.ContainsKey(propertyName))
                        {
                            ArrayList citationList = (ArrayList)myHashPropertyCitations[propertyName];
                            foreach (ICitation iCitation in citationList)
                            {
                                IApedCitation apedCitation = new ApedCitation();
                                string key = iCitation.Name;
                                apedCitation.Citation = iCitation;
                                apedCitation.PropertyName = propertyName;
                                apedCitation.Databank = myPropValue.Databank;
                                apedCitation.Compound = myPropValue.Compound;
                                // A pending citation removal on the value carries over to each
                                // citation in the form.
                                if (myApedPropertyValue.bCitation == ApedChangeType.Remove)
                                {
                                    apedCitation.bCitation = ApedChangeType.Remove;
                                }
                                myList.Add(key, apedCitation);
                            }
                            ShowCitationForm(myList);
                        }
                    }
                    if (gridControl1.get_Cell(e.Row, nPropertyDescCol).Style.Value == "Note")
                    {
                        if (myPropValue == null && (int)myApedPropertyValue.bValue == (int)ApedChangeType.NoChange ||
                            myPropValue != null && myApedPropertyValue.bValue == ApedChangeType.Remove)
                            return;
                        if (!ApedGlobal.bEdit)
                            ApedGlobal.bEdit = true;
                        bool focus = false;
                        // Opens the description box for editing with the current note.
                        // nSelectedCol is the label column, so SetNewNote colours the "Note" label
                        // cell.
                        if (myHashPropertyNotes.ContainsKey(propertyName))
                        {
                            groupBoxDescription.Text = "Note for " + propertyName;
                            textBoxDescription.Enabled = true;
                            string[] str = new string[1];
                            str[0] = myHashPropertyNotes[propertyName].ToString();
                            textBoxDescription.Lines = str;
                            textBoxDescription.BackColor = System.Drawing.SystemColors.Window;
                            nSelectedCol = nPropertyDescCol;
                            nSelectedRow = e.Row;
                            if (focus)
                                textBoxDescription.Focus();
                        }
                    }
                }
            }
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Draws one parameter into the grid. With mynTitile 0, rows 0 and 1 hold the compound
        /// headers, row 2 the description, rows 3 to 2 + n the labelled values when there are n
        /// &gt; 1 labels, then Regression Info, Citation and Note. Example: n = 3 gives RowCount 9
        /// and Regression Info on row 6; n = 1 gives RowCount 6 with the value on row 2 and
        /// Regression Info on row 3.
        /// </summary>
        private void DealWithProperty(ApedGUIProperty thisProp)
        {
            // Button states come from the entry's change type and the press flags before any cell
            // is drawn.
            SetButtons(thisProp);
            int bias = mynTitile + 2; // Head of List
            int col = nPropertyDescCol + 1; // Default Compound I / J
            gridControl1.ColCount = col;
            int currentRow = bias;
            int tempRow = 0;
            IApedPropertyValue apedPropVal = thisProp.ApedPropertyValue;
            IPropertyValue propVal = (IPropertyValue)thisProp.PropertyValue;
            IApedProperty apedProp = thisProp.ApedProperty;
            IProperty prop = (IProperty)apedProp.Property;
            IApedCompound myApedCompound1 = apedPropVal.ApedCompound;
            string propName = thisProp.PropName;
            string databankName = apedPropVal.Databank.Name;
            string compName1 = myApedCompound1.Compound1Name;
            string compName2 = myApedCompound1.Compound2Name;
            string groupBoxText = propName + " for " + compName1 + "/" + compName2 + " in " + databankName;
            groupBoxView.Text = groupBoxText;
            string info = "";
            string[] LabelLst = null;
            // A parameter pending add or change takes its description and labels from the APED
            // definition; others take them from the stored property.
            if (apedProp.bProperty == ApedChangeType.Add || apedProp.bProperty == ApedChangeType.Change)
            {
                info = apedProp.Description;
                LabelLst = (string[])apedProp.LabelList;
            }
            else
            {
                info = prop.Description;
                LabelLst = prop.LabelList;
            }
            myCount = LabelLst.Length;
            if (myCount > 1)
                gridControl1.RowCount = bias + myCount + 4;
            else
                gridControl1.RowCount = bias + 4;
            gridControl1.get_Cell(mynTitile, nPropertyDescCol).Style.Value = "Compound I";
            gridControl1.get_Cell(mynTitile + 1, nPropertyDescCol).Style.Value = "Compound J";
            gridControl1.get_Cell(currentRow, nPropertyDescCol).Style.Value = info;
            double[] origValue = null, newValue = null;
            if (myCount > 1)
            {
                for (int i = 0; i < myCount; i++)
                {
                    int nCount = i + 1;
                    int tempCurrenRow = currentRow + nCount;
                    // A blank label falls back to its 1-based position, so the second row reads
                    // "2".
                    if (LabelLst != null)
                        if (LabelLst[i] != null && LabelLst[i] != "")
                        {
                            if (!ApedGlobal.IsEmpty(LabelLst[i].ToString()))
                                gridControl1.get_Cell(tempCurrenRow, nPropertyDescCol).Style.Value = LabelLst[i].ToString();
                            else
                                gridControl1.get_Cell(tempCurrenRow, nPropertyDescCol).Style.Value = nCount.ToString();
                        }
                        else
                            gridControl1.get_Cell(tempCurrenRow, nPropertyDescCol).Style.Value = nCount.ToString();
                }
            }
            if (myCount > 1)
                tempRow = currentRow + myCount + 1;
            else
                tempRow = currentRow + 1;
            gridControl1.get_Cell(tempRow, nPropertyDescCol).Style.Value = "Regression Info";
            // Regression info is fetched only for a stored value whose two compounds are both in
            // the working compound map.
            if (propVal != null && myWorkingICompounds.ContainsKey(propVal.Compound.Compound1Name)
                && myWorkingICompounds.ContainsKey(propVal.Compound.Compound2Name))
            {
                IpHelpInfoObject helpInfo;
                ApedGlobal.GetRegressionInfo(propVal, myWorkingICompounds, myWorkingICompounds, out helpInfo);
                myHashPropertyRegressionInfo[propName] = helpInfo;
            }
            gridControl1.get_Cell(tempRow + 1, nPropertyDescCol).Style.Value = "Citation";
            if (propVal != null && propVal.CitationList != null)
                myHashPropertyCitations[propName] = propVal.CitationList;
            gridControl1.get_Cell(tempRow + 2, nPropertyDescCol).Style.Value = "Note";
            // The Note row shows a pending added or changed note, else the stored one, else "".
            myHashPropertyNotes[propName] = (apedPropVal.bNote == ApedChangeType.Add || apedPropVal.bNote == ApedChangeType.Change
                ? apedPropVal.Note : propVal == null ? null : propVal.Notes) ?? "";
            //
            gridControl1.get_Cell(mynTitile, col).Style.Value = compName1;
            gridControl1.get_Cell(mynTitile + 1, col).Style.Value = compName2;
            origValue = null;
            newValue = null;
            // Add draws only pending values; Change compares pending with stored values; Remove
            // and NoChange draw stored values, or RMISS when nothing is stored.
            if (apedPropVal.bValue == ApedChangeType.Add)
            {
                newValue = (double[])apedPropVal.Value;
            }
            else if (apedPropVal.bValue == ApedChangeType.Change)
            {
                origValue = (double[])propVal.Value;
                newValue = (double[])apedPropVal.Value;
            }
            else if (apedPropVal.bValue == ApedChangeType.Remove)
            {
                origValue = (double[])propVal.Value;
            }
            else if ((int)apedPropVal.bValue == (int)ApedChangeType.NoChange && propVal != null)
            {
                origValue = (double[])propVal.Value;
            }
            if (myCount > 1)
            {
                gridControl1.get_Cell(currentRow, col).Style.Value = "-";
                for (int i = 0; i < myCount; i++)
                {
                    int nCount = currentRow + i + 1;
                    if (apedPropVal.bValue == ApedChangeType.Add)
                    {
                        if (newValue[i] == DMISS)
                        {
                            gridControl1.get_Cell(nCount, col).Style.Value = RMISS;
                            gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                        }
                        else
                        {
                            gridControl1.get_Cell(nCount, col).Style.Value = newValue[i].ToString();
                            gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.Color.Blue;
                        }
                    }
                    else if (apedPropVal.bValue == ApedChangeType.Change)
                    {
                        if (newValue[i] == origValue[i])
                        {
                            if (origValue[i] == DMISS)
                                gridControl1.get_Cell(nCount, col).Style.Value = RMISS;
                            else
                                gridControl1.get_Cell(nCount, col).Style.Value = origValue[i].ToString();
                            gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                        }
                        else if ((newValue[i] != origValue[i]))
                        {
                            if (newValue[i] == DMISS)
                            {
                                gridControl1.get_Cell(nCount, col).Style.Value = origValue[i].ToString();
                                gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                gridControl1.get_Cell(nCount, col).Style.Value = newValue[i].ToString();
                                gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.Color.Blue;
                            }
                        }
                    }
                    else if (apedPropVal.bValue == ApedChangeType.Remove)
                    {
                        if (origValue[i] == DMISS)
                            gridControl1.get_Cell(nCount, col).Style.Value = RMISS;
                        else
                            gridControl1.get_Cell(nCount, col).Style.Value = origValue[i].ToString();
                        gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.Color.Red;
                    }
                    else if ((int)apedPropVal.bValue == (int)ApedChangeType.NoChange)
                    {
                        if (origValue != null)
                        {
                            if (origValue[i] == DMISS)
                                gridControl1.get_Cell(nCount, col).Style.Value = RMISS;
                            else
                                gridControl1.get_Cell(nCount, col).Style.Value = origValue[i].ToString();
                        }
                        else
                        {
                            gridControl1.get_Cell(nCount, col).Style.Value = RMISS;
                        }
                        gridControl1.get_Cell(nCount, col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    // buttonRemove.Text was just set by SetButtons from the entry's ChangeType; a
                    // value pending removal on a "Restore" button is greyed and locked, and any
                    // other value cell is made white and editable.
                    if(apedPropVal.bValue == ApedChangeType.Remove && buttonRemove.Text == "Restore")
                    {
                        gridControl1.get_Cell(nCount, col).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                        gridControl1.get_Cell(nCount, col).Style.Enabled = false;
                    }
                    else
                    {
                        gridControl1.get_Cell(nCount, col).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                        gridControl1.get_Cell(nCount, col).Style.Enabled = true;
                    }
                }
            }
            else
            {
                if (apedPropVal.bValue == ApedChangeType.Add)
                {
                    if (newValue[0] == DMISS)
                        gridControl1.get_Cell(currentRow, col).Style.Value = RMISS;
                    else
                        gridControl1.get_Cell(currentRow, col).Style.Value = newValue[0].ToString();
                    gridControl1.get_Cell(currentRow, col).Style.TextColor = System.Drawing.Color.Blue;
                }
                else if (apedPropVal.bValue == ApedChangeType.Change)
                {
                    if (newValue[0] == DMISS)
                        gridControl1.get_Cell(currentRow, col).Style.Value = RMISS;
                    else
                        gridControl1.get_Cell(currentRow, col).Style.Value = newValue[0].ToString();
                    gridControl1.get_Cell(currentRow, col).Style.TextColor = System.Drawing.Color.Blue;
                }
                else if (apedPropVal.bValue == ApedChangeType.Remove)
                {
                    gridControl1.get_Cell(currentRow, col).Style.Value = origValue[0].ToString();
                    gridControl1.get_Cell(currentRow, col).Style.TextColor = System.Drawing.Color.Red;
                }
                else if ((int)apedPropVal.bValue == (int)ApedChangeType.NoChange)
                {
                    if (origValue != null)
                    {
                        if (origValue[0] == DMISS)
                            gridControl1.get_Cell(currentRow, col).Style.Value = RMISS;
                        else
                            gridControl1.get_Cell(currentRow, col).Style.Value = origValue[0].ToString();
                    }
                    else
                    {
                        gridControl1.get_Cell(currentRow, col).Style.Value = RMISS;
                    }
                    gridControl1.get_Cell(currentRow, col).Style.TextColor = System.Drawing.SystemColors.ControlText;
                }
                if (apedPropVal.bValue == ApedChangeType.Remove && buttonRemove.Text == "Restore")
                {
                    gridControl1.get_Cell(currentRow, col).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                    gridControl1.get_Cell(currentRow, col).Style.Enabled = false;
                }
                else
                {
                    gridControl1.get_Cell(currentRow, col).Style.Interior = OGBrush.OGSolidBrush(Color.White);
                    gridControl1.get_Cell(currentRow, col).Style.Enabled = true;
                }
            }
            // With no value at all, or a stored value pending removal, the three attribute cells
            // are blanked, greyed and disabled, and the description box is emptied.
            if (propVal == null && (int)apedPropVal.bValue == (int)ApedChangeType.NoChange ||
                propVal != null && apedPropVal.bValue == ApedChangeType.Remove)
            {
                gridControl1.get_Cell(tempRow, col).Style.Value = "";
                gridControl1.get_Cell(tempRow, col).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                gridControl1.get_Cell(tempRow, col).Style.Enabled = false;
                gridControl1.get_Cell(tempRow + 1, col).Style.Value = "";
                gridControl1.get_Cell(tempRow + 1, col).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                gridControl1.get_Cell(tempRow + 1, col).Style.Enabled = false;
                gridControl1.get_Cell(tempRow + 2, col).Style.Value = "";  //STARS23602
                gridControl1.get_Cell(tempRow + 2, col).Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);  //STARS23602
                gridControl1.get_Cell(tempRow + 2, col).Style.Enabled = false;  //STARS23602

                groupBoxDescription.Text = "";
                textBoxDescription.Lines = arrEmptyStrArray;
            }
        }

        /// <summary>
        /// Opens the regression dialog. Without help info it opens an input form, HENRY style when
        /// the selected parameter is named "HENRY" and VLE style otherwise, using the selected
        /// databank when no value is given. With help info it opens the form that matches the
        /// info's type.
        /// </summary>
        private void ShowRegressionInfo(IPropertyValue propertyValue, IIpHelpInfoObject ipobjHelpInfo)
        {
            //
            //	Initialize the variables for Regression Info Form
            //
            IDatabank databank = null;
            IProperty property = null;
            ICompound compound = null;
            IDatabase database = null;

            string propertyName = string.Empty;
            string component1 = string.Empty;
            string component2 = string.Empty;

            if (propertyValue != null)
            {
                databank = propertyValue.Databank;
                property = propertyValue.Property;
                compound = propertyValue.Compound;
                database = databank.Database;

                propertyName = property.Name;
                component1 = compound.Compound1Name;
                component2 = compound.Compound2Name;
            }

            if (ipobjHelpInfo == null)
            {

                // Falls back to the selected databank because propertyValue may be null.
                if (databank == null)
                    databank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];

                RegressionInputForm regInputForm = null;

                if (mySelectedProperty.CompareTo("HENRY") == 0)
                {
                    regInputForm = new RegressionInputForm("HENRY", true);
                    regInputForm.SetHENRYData(databank, mySelectedProperty, mySelectedCompoundI, mySelectedCompoundJ, null);
                }
                else
                {
                    regInputForm = new RegressionInputForm("VLE", false);
                    regInputForm.SetVLEData(databank, mySelectedProperty, mySelectedCompoundI, mySelectedCompoundJ, null);
                }
                regInputForm.ShowDialog(this);

            }
            else
            {
                string infoType = string.Empty;
                IpHelpInfoType type = ipobjHelpInfo.ParamType;
                // A help info type other than VLE, LLE or HENRY opens no form.
                switch (type)
                {
                    case IpHelpInfoType.ipTypeVLE:
                        infoType = "VLE";
                        RegressionInputForm vle = new RegressionInputForm(infoType, true);
                        vle.SetVLEData(databank, propertyName, component1, component2, ipobjHelpInfo.VleInfo);
                        vle.ShowDialog(this);
                        break;

                    case IpHelpInfoType.ipTypeLLE:
                        infoType = "LLE";
                        RegressionInputForm lle = new RegressionInputForm(infoType, true);
                        lle.SetLLEData(databank, propertyName, component1, component2, ipobjHelpInfo.LleInfo);
                        lle.ShowDialog(this);
                        break;

                    case IpHelpInfoType.ipTypeHENRY:
                        infoType = "HENRY";
                        RegressionInputForm henry = new RegressionInputForm(infoType, true);
                        henry.SetHENRYData(databank, propertyName, component1, component2, ipobjHelpInfo.HenryInfo);
                        henry.ShowDialog(this);
                        break;
                }
            }
            this.Refresh();
        }
        /// <summary>
        /// Shows one citation as text in the description box.
        /// </summary>
        private void ShowICitation(string propName, ICitation iCitation)
        {
            groupBoxDescription.Text = "Citation for " + propName;
            string[] str = new string[1];
            string info = "";
            ApedSharedMethods.GetCitationString(iCitation, out info);
            str[0] = info;
            textBoxDescription.Lines = str;
        }

        /// <summary>
        /// Joins every citation into one line with numbered parts; two citations X and Y give "1) X
        /// 2) Y".
        /// </summary>
        private void ShowICitationList(string propName, ArrayList citationList)
        {
            groupBoxDescription.Text = "Citation for " + propName;
            string[] str = new string[1];
            string info = "";
            int nums = 0;
            foreach (ICitation iCitation in citationList)
            {
                string tempInfo = "";
                ApedSharedMethods.GetCitationString(iCitation, out tempInfo);
                nums++;
                if (nums == 1)
                    info = info + "1) " + tempInfo;
                else
                    info = info + " " + nums.ToString() + ") " + tempInfo;
            }
            str[0] = info;
            textBoxDescription.Lines = str;
        }

        private void ShowApedCitation(string propName, IApedCitation apedCitation)
        {
            groupBoxDescription.Text = "Citation for " + propName;
            string[] str = new string[1];
            string info = "";
            ApedSharedMethods.GetCitationString(apedCitation, out info);
            str[0] = info;
            textBoxDescription.Lines = str;
        }
        /// <summary>
        /// Opens the citation form modally for the given citations and the tab control's database,
        /// then repaints.
        /// </summary>
        private void ShowCitationForm(SortedList apedCitations)
        {
            ApedCitationForm myApedCitationForm =
                new ApedCitationForm(apedCitations, TabControl.ApedDatabase);
            if (myApedCitationForm != null)
            {
                myApedCitationForm.ShowDialog();
                Refresh();
            }
        }

        private void gridControl1_LButtonHitRowCol(object sender,
                                                   Stingray.Grid.LButtonHitRowColEventArgs e)
        {

        }

        private void gridControl1_LButtonDblClkRowCol(object sender,
                                                      Stingray.Grid.LButtonDblClkRowColEventArgs e)
        {

        }

        private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            Refresh();
        }

        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Called when a cell is clicked
        /// </summary>
        private void gridControl1_ClickedButtonRowCol(object sender, ClickedButtonRowColEventArgs e)
        {

        }

        private void gridControl1_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The four clipboard events only set the flag that makes the next EndEditing skip its edit
        /// handling.
        /// </summary>
        private void gridControl1_Copy(object sender, EventArgs e)
        {
            myContextMenu = GridContextMenu.Copy;
        }

        private void gridControl1_Cut(object sender, EventArgs e)
        {
            myContextMenu = GridContextMenu.Cut;
        }

        private void gridControl1_Paste(object sender, EventArgs e)
        {
            myContextMenu = GridContextMenu.Paste;
        }

        private void gridControl1_Undo(object sender, EventArgs e)
        {
            myContextMenu = GridContextMenu.Undo;
        }
        #endregion

        #region Text Box Event
        /// <summary>
        /// Note typing is handled only outside ShowView and only when the selected row is the Note
        /// row; surrounding spaces are trimmed before the note is compared.
        /// </summary>
        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (!mybEnd)
                return;
            if (gridControl1.get_Cell(nSelectedRow, nPropertyDescCol).Style.Value == "Note")
            { 
                string strNotes = textBoxDescription.Text.Trim();
                SetNewNote(strNotes);
            }
        }

        /// <summary>
        /// Compares the typed note with the stored one to set the note's change type and colour.
        /// Typing the stored note back, or editing a red cell, returns to NoChange; a different
        /// note is Change or Add; an empty note marks a stored note for removal or toggles that
        /// mark off. The entry is then saved and redrawn.
        /// </summary>
        private void SetNewNote(string newNote)
        {
            string propertyName = mySelectedProperty;
            if (propertyName != "" && myCompoundEditedParameters.ContainsKey(propertyName))
            {
                ApedGUIProperty myApedGUIProperty =
                    (ApedGUIProperty)myCompoundEditedParameters[propertyName];
                IApedPropertyValue myApedPropertyValue = myApedGUIProperty.ApedPropertyValue;
                IPropertyValue myPropertyValue = (IPropertyValue)myApedPropertyValue.PropertyValue;
                string myOld = "";
                if (myPropertyValue != null && myPropertyValue.Notes != null && myPropertyValue.Notes != "")
                    myOld = myPropertyValue.Notes;
                if (newNote != "")
                {
                    if (myOld != "")
                    {
                        if (newNote == myOld)
                        {
                            // Typing the stored note back on a cell not marked for removal counts
                            // as no change, so the note value is cleared.
                            if (gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor != Color.Red)
                            {
                                gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = SystemColors.ControlText;
                                newNote = "";
                                myApedPropertyValue.bNote = ApedChangeType.NoChange;
                            }
                        }
                        else
                        {
                            if (gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor == Color.Red)
                            {
                                gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = SystemColors.ControlText;
                                newNote = "";
                                myApedPropertyValue.bNote = ApedChangeType.NoChange;
                            }
                            else
                            {
                                gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = Color.Blue;
                                myApedPropertyValue.bNote = ApedChangeType.Change;
                            }
                        }
                    }
                    else
                    {
                        gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = Color.Blue;
                        myApedPropertyValue.bNote = ApedChangeType.Add;
                    }
                }
                else
                {
                    if (myPropertyValue == null)
                    {
                        gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = SystemColors.ControlText;
                        myApedPropertyValue.bNote = ApedChangeType.NoChange;
                    }
                    else if (myOld != "")
                    {
                        // Emptying the box when a stored note exists puts the stored note back
                        // into the cell and toggles its removal mark: red means pending removal.
                        gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.Value = myOld;
                        if (gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor == Color.Red)
                        {
                            gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = SystemColors.ControlText;
                            myApedPropertyValue.bNote = ApedChangeType.NoChange;
                        }
                        else
                        {
                            gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = Color.Red;
                            myApedPropertyValue.bNote = ApedChangeType.Remove;
                        }
                    }
                    else
                    {
                        gridControl1.get_Cell(nSelectedRow, nSelectedCol).Style.TextColor = SystemColors.ControlText;
                        myApedPropertyValue.bNote = ApedChangeType.NoChange;
                    }
                }
                // An empty note is held as null and drops its lookup entry, which the redraw below
                // fills again with the stored note, or "".
                if (newNote != "")
                    myHashPropertyNotes[propertyName] = newNote;
                else
                {
                    if (myHashPropertyNotes.ContainsKey(propertyName))
                        myHashPropertyNotes.Remove(propertyName);                    
                    newNote = null;
                }

                myApedPropertyValue.Note = newNote;
                myApedGUIProperty.ApedPropertyValue = myApedPropertyValue;
                // The entry's overall change type is recomputed, since a note edit can be the only
                // change.
                SetPropertyChangeType(myApedGUIProperty);
                myCompoundEditedParameters[myApedGUIProperty.PropName] = myApedGUIProperty;
                DealWithProperty(myApedGUIProperty);
            }
        }

        private void SetNewHistory(string newHistory)
        {

        }
        #endregion

        #region Windows Event
        /// <summary>
        /// Called when ApedBinaryEditCtl has been loaded
        /// </summary>
        private void ApedBinaryEditCtl_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Called when ApedBinaryEditCtl been clicked
        /// </summary>
        private void ApedBinaryEditCtl_Click(object sender, System.EventArgs e)
        {
            // A click on the control repaints the host tab control and this control.
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// IsAnyPendingChanges also turns pending edits into change records, so the view form sees
        /// them. The form opens when there are records or changed reactions, or when the database
        /// reports any changed property, and its undo event is routed to OnUndoSelectedChange.
        /// </summary>
        private void buttonViewChanges_Click(object sender, System.EventArgs e)
        {
            bool bShowChange = false;
            if (IsAnyPendingChanges())
            {
                ApedViewChangesForm myForm =
                                new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
                myForm.apedViewChangesTabCtl1.UndoSelectedBinaryParameterValues +=
                    new ApedClickEventHandler(OnUndoSelectedChange);
                myForm.ShowDialog(this);
                bShowChange = true;
            }
            else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
            {
                ApedViewChangesForm myForm =
                                new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
                myForm.apedViewChangesTabCtl1.UndoSelectedBinaryParameterValues +=
                    new ApedClickEventHandler(OnUndoSelectedChange);
                myForm.ShowDialog(this);
                bShowChange = true;
            }
            else
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Saving turns pending edits into records merged into the shared change list, then empties
        /// the local record list; the shared list keeps the records.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            if (IsAnyPendingChanges())
                OnSaveChangedPropertiesToApedDatabase();
            else
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// The submit form opens in the same cases as the view form. After it closes, the data
        /// manager is told to update the node with an empty name; otherwise this control is only
        /// repainted.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool bShowChange = false;
            if (IsAnyPendingChanges())
            {
                ApedSubmitForm myForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
                myForm.SubmitOKClicked +=
                    new ApedClickEventHandler(OnSubmitOKClicked);
                myForm.ShowDialog(this);
                bShowChange = true;
            }
            else if (ApedSharedMethods.IsAnyPropertyChanged(TabControl.ApedDatabase))
            {
                ApedSubmitForm myForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
                myForm.SubmitOKClicked +=
                    new ApedClickEventHandler(OnSubmitOKClicked);
                myForm.ShowDialog(this);
                bShowChange = true;
            }
            else
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");

            if (bShowChange)
            {
                ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
            }
            else
            {
                TabControl.Refresh();
                Refresh();
            }
        }

        /// <summary>
        /// After confirmation, the global edit flag is cleared first, so
        /// OnCancelChangedApedProperties takes its branch that undoes each record on its cached
        /// entry.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            if (IsAnyPendingChanges())
            {
                string strInfo = "Are you sure you want to cancel all pending changes " +
                                 "you made through this control?";
                DialogResult res = MessageBox.Show(strInfo, "Pending Changes",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                {
                    ApedGlobal.bEdit = false;
                    OnCancelChangedApedProperties();
                }
            }
            else
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            TabControl.Refresh();
            Refresh();
        }

        private void OnUndoSelectedChange(object sender, object changePropertyList)
        {
            OnUndoSelectedChangedApedProperties(changePropertyList);
        }

        /// <summary>
        /// After a submit, the local records are cleared and the shared list reference dropped, so
        /// the next use reads the database's list again.
        /// </summary>
        private void OnSubmitOKClicked(object sender, object changedPropertyList)
        {
            myChangedProperties.Clear();
            myAllChangedProperties = null;
        }
        #endregion 
        #region PropertyChanged Methods

        /// <summary>
        /// An entry with no value, or with its stored value pending removal, has every attribute
        /// edit and its citation and note lookups cleared and is set to NoChange or Remove. Every
        /// other entry goes to SetPropertyChangeType.
        /// </summary>
        private void SetPropertyChangeType1(ApedGUIProperty thisProp)
        {
            IApedPropertyValue apedPV = thisProp.ApedPropertyValue;
            IPropertyValue propVal = (IPropertyValue)apedPV.PropertyValue;
            if (propVal == null && (int)apedPV.bValue == (int)ApedChangeType.NoChange ||
                propVal != null && apedPV.bValue == ApedChangeType.Remove)
            {
                string propName = thisProp.PropName;
                //
                apedPV.Uncertainty = null;
                apedPV.bUncertainty = ApedChangeType.NoChange;
                apedPV.DataSourceType = null;
                apedPV.bDataSourceType = ApedChangeType.NoChange;
                apedPV.UncertaintySource = null;
                apedPV.bUncertaintySource = ApedChangeType.NoChange;
                apedPV.Citation = null;
                apedPV.bCitation = ApedChangeType.NoChange;
                if (myHashPropertyCitations.ContainsKey(propName))
                    myHashPropertyCitations.Remove(propName);
                apedPV.Note = null;
                apedPV.bNote = ApedChangeType.NoChange;
                if (myHashPropertyNotes.ContainsKey(propName))
                    myHashPropertyNotes.Remove(propName);
                apedPV.History = null;
                apedPV.bHistory = ApedChangeType.NoChange;
                if (propVal == null && (int)apedPV.bValue == (int)ApedChangeType.NoChange)
                {
                    thisProp.ChangeType = ApedChangeType.NoChange;
                    apedPV.bPropertyValue = ApedChangeType.NoChange;
                    return;
                }
                if (propVal != null && apedPV.bValue == ApedChangeType.Remove)
                {
                    thisProp.ChangeType = ApedChangeType.Remove;
                    apedPV.bPropertyValue = ApedChangeType.Remove;
                    return;
                }
            }
            else
            {
                SetPropertyChangeType(thisProp);
            }
        }

        /// <summary>
        /// The value state wins: a pending add, change or removal of the value becomes the entry's
        /// change type. Otherwise any changed attribute makes it Change, and if none has changed it
        /// is NoChange.
        /// </summary>
        private void SetPropertyChangeType(ApedGUIProperty thisProp)
        {
            string propName = thisProp.PropName;
            IApedPropertyValue apedPV = thisProp.ApedPropertyValue;
            IPropertyValue propVal = (IPropertyValue)apedPV.PropertyValue;
            //
            if (apedPV.bValue == ApedChangeType.Add ||
                apedPV.bValue == ApedChangeType.Change ||
                apedPV.bValue == ApedChangeType.Remove)
            {
                thisProp.ChangeType = apedPV.bValue;
                apedPV.bPropertyValue = apedPV.bValue;
                return;
            }
            if (ApedSharedMethods.IsAnyAttributeChanged(apedPV))
            {
                thisProp.ChangeType = ApedChangeType.Change;
                apedPV.bPropertyValue = ApedChangeType.Change;
                //
                return;
            }
            thisProp.ChangeType = ApedChangeType.NoChange;
            apedPV.bPropertyValue = ApedChangeType.NoChange;
        }

        /// <summary>
        /// Copies a Remove or NoChange entry type into the value flags, leaving other types as they
        /// are, and always clears the attribute, citation, note and history edits along with their
        /// lookups.
        /// </summary>
        private void SetPropertyValueChangeType(ApedGUIProperty thisProp)
        {
            IApedPropertyValue apedPV = thisProp.ApedPropertyValue;
            string propName = thisProp.PropName;
            if (thisProp.ChangeType == ApedChangeType.Remove)
            {
                apedPV.bValue = ApedChangeType.Remove;
                apedPV.bPropertyValue = ApedChangeType.Remove;
            }
            else if (thisProp.ChangeType == ApedChangeType.NoChange)
            {
                apedPV.bValue = ApedChangeType.NoChange;
                apedPV.bPropertyValue = ApedChangeType.NoChange;
            }
            apedPV.Uncertainty = null;
            apedPV.bUncertainty = ApedChangeType.NoChange;
            apedPV.DataSourceType = null;
            apedPV.bDataSourceType = ApedChangeType.NoChange;
            apedPV.UncertaintySource = null;
            apedPV.bUncertaintySource = ApedChangeType.NoChange;
            apedPV.Citation = null;
            apedPV.bCitation = ApedChangeType.NoChange;
            if (myHashPropertyCitations.ContainsKey(propName))
                myHashPropertyCitations.Remove(propName);
            apedPV.Note = null;
            apedPV.bNote = ApedChangeType.NoChange;
            if (myHashPropertyNotes.ContainsKey(propName))
                myHashPropertyNotes.Remove(propName);
            apedPV.History = null;
            apedPV.bHistory = ApedChangeType.NoChange;
            thisProp.ApedPropertyValue = apedPV;
        }

        /// <summary>
        /// Add: Add stays enabled until pressed and Remove reads "Cancel". Change: Change stays
        /// enabled until pressed and Remove reads "Cancel". Remove: only "Restore" is enabled.
        /// NoChange: Add and Change are off, and Remove is on only when a stored value exists.
        /// </summary>
        private void SetButtons(ApedGUIProperty thisProp)
        {
            IApedPropertyValue apedPV = thisProp.ApedPropertyValue;
            if (thisProp.ChangeType == ApedChangeType.Add)
            {
                if (mybAddPress)
                    buttonAdd.Enabled = false;
                else
                    buttonAdd.Enabled = true;
                buttonChange.Enabled = false;
                buttonRemove.Enabled = true;
                buttonRemove.Text = "Cancel";
            }
            else if (thisProp.ChangeType == ApedChangeType.Change)
            {
                buttonAdd.Enabled = false;
                if (mybChangePress)
                    buttonChange.Enabled = false;
                else
                    buttonChange.Enabled = true;
                buttonRemove.Enabled = true;
                buttonRemove.Text = "Cancel";
            }
            else if (thisProp.ChangeType == ApedChangeType.Remove)
            {
                buttonAdd.Enabled = false;
                buttonChange.Enabled = false;
                buttonRemove.Enabled = true;
                buttonRemove.Text = "Restore";
            }
            else if (thisProp.ChangeType == ApedChangeType.NoChange)
            {
                buttonAdd.Enabled = false;
                buttonChange.Enabled = false;
                buttonRemove.Text = "Remove";
                if (apedPV.PropertyValue == null)
                {
                    buttonRemove.Enabled = false;
                }
                else
                {
                    buttonRemove.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A new edit clears the press flag for the entry's type, so Add or Change is enabled again
        /// to confirm the new value.
        /// </summary>
        private void SetPressChange(ApedGUIProperty thisProp)
        {
            if (thisProp.ChangeType == ApedChangeType.Add)
            {
                mybAddPress = false;
            }
            else if (thisProp.ChangeType == ApedChangeType.Change)
            {
                mybChangePress = false;
            }
        }

        /// <summary>
        /// Rebuilds the press flags from the entry: only an Add or Change entry with bPress set
        /// turns its flag on.
        /// </summary>
        private void SetbPress(ApedGUIProperty thisProp)
        {
            mybAddPress = false;
            mybChangePress = false;
            mybRemovePress = false;
            if (thisProp.ChangeType == ApedChangeType.Add)
            {
                if (thisProp.bPress)
                    mybAddPress = true;
            }
            else if (thisProp.ChangeType == ApedChangeType.Change)
            {
                if (thisProp.bPress)
                    mybChangePress = true;
            }
        }
        #endregion
        /// <summary>
        /// Return whether any change has been made in the current user control
        /// </summary>
        public bool IsAnyPendingChanges()
        {
            // Turns any pending edits into records first, so the answer covers them. Changed
            // reactions in the database also count as pending.
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
            if (myChangedProperties.Count > 0)
                return true;
            if (TabControl.ApedDatabase.AllChangedReactions != null && 
                ((SortedList)TabControl.ApedDatabase.AllChangedReactions).Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Rebuilds this control's change records from every cached pair list. Earlier records are
        /// removed from the shared list first; then each entry with bPress set becomes a record
        /// keyed by its name followed by the list key, so "P1" in "DB1AB" gives "P1DB1AB". The
        /// records are merged into the shared list, replacing any with the same key.
        /// </summary>
        public void CreateAndSaveApedPropertyChange()
        {
            if (myEditParameterList.Count > 0)
            {
                RemoveChangedProperties();
                for (int i = 0; i < myEditParameterList.Count; i++)
                {
                    string key = myEditParameterList.GetKey(i).ToString();
                    SortedList mySortedList =
                        (SortedList)myEditParameterList.GetByIndex(i);
                    foreach (ApedGUIProperty myApedGUIProperty in mySortedList.Values)
                    {
                        if (myApedGUIProperty != null && myApedGUIProperty.bPress)
                        {
                            string theKey = myApedGUIProperty.PropName + key;
                            IApedPropertyValue apedPV = myApedGUIProperty.ApedPropertyValue;
                            ICompound compounds = (ICompound)apedPV.Compounds;
                            IDatabank myDatabank = apedPV.Databank;
                            IApedCompound myApedCompound = apedPV.ApedCompound;
                            //
                            IApedPropertyChange myApedPropertyChange = new ApedPropertyChange();
                            myApedPropertyChange.Key = theKey;
                            myApedPropertyChange.PropertyName = myApedGUIProperty.PropName;
                            myApedPropertyChange.Compounds = compounds;
                            myApedPropertyChange.DatabankName = myDatabank.Name;
                            myApedPropertyChange.ApedProperty = myApedGUIProperty.ApedProperty;
                            myApedPropertyChange.ApedCompound = myApedCompound;
                            myApedPropertyChange.Type = ApedPropertyChangeType.Value;
                            myApedPropertyChange.Value = myApedGUIProperty.ApedPropertyValue;
                            myApedPropertyChange.GUIProperty = myApedGUIProperty;
                            ArrayList myAttributeList;
                            ApedSharedMethods.GetChangedAttributes(apedPV, out myAttributeList);
                            // The attribute list is set only when some attribute changed.
                            if (myAttributeList.Count > 0)
                            {
                                myApedPropertyChange.AttributeList = myAttributeList;
                            }
                            // A NoChange entry leaves the record's ChangeType unset by this
                            // method.
                            if (myApedGUIProperty.ChangeType == ApedChangeType.Add)
                            {
                                myApedPropertyChange.ChangeType = ApedChangeType.Add;
                            }
                            else if (myApedGUIProperty.ChangeType == ApedChangeType.Change)
                            {
                                myApedPropertyChange.ChangeType = ApedChangeType.Change;
                            }
                            else if (myApedGUIProperty.ChangeType == ApedChangeType.Remove)
                            {
                                myApedPropertyChange.ChangeType = ApedChangeType.Remove;
                            }
                            if (!myChangedProperties.ContainsKey(myApedPropertyChange.Key))
                                myChangedProperties.Add(myApedPropertyChange.Key, myApedPropertyChange);
                            else
                            {
                                int index = myChangedProperties.IndexOfKey(myApedPropertyChange.Key);
                                myChangedProperties.SetByIndex(index, myApedPropertyChange);
                            }
                        }
                    }
                }
                if (myChangedProperties.Count > 0)
                {
                    // If the database has no shared list yet, a new one is created from the
                    // records and given to the database; otherwise the records are merged into the
                    // existing list.
                    if (myAllChangedProperties == null)
                    {
                        if (TabControl.ApedDatabase.AllChangedProperties != null)
                        {
                            myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;
                            for (int i = 0; i < myChangedProperties.Count; i++)
                            {
                                IApedPropertyChange tempPC = 
                                    (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                                if (!myAllChangedProperties.ContainsKey(tempPC.Key))
                                    myAllChangedProperties.Add(tempPC.Key, tempPC);
                                else
                                {
                                    int index = myAllChangedProperties.IndexOfKey(tempPC.Key);
                                    myAllChangedProperties.SetByIndex(index, tempPC);
                                }

                            }
                        }
                        else
                        {
                            myAllChangedProperties = new SortedList();
                            for (int i = 0; i < myChangedProperties.Count; i++)
                            {
                                IApedPropertyChange tempPC =
                                    (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                                myAllChangedProperties.Add(tempPC.Key, tempPC);
                            }
                            TabControl.ApedDatabase.AllChangedProperties = myAllChangedProperties;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < myChangedProperties.Count; i++)
                        {
                            IApedPropertyChange tempPC =
                                (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                            if (!myAllChangedProperties.ContainsKey(tempPC.Key))
                                myAllChangedProperties.Add(tempPC.Key, tempPC);
                            else
                            {
                                int index = myAllChangedProperties.IndexOfKey(tempPC.Key);
                                myAllChangedProperties.SetByIndex(index, tempPC);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes this control's records out of the shared list and clears them. With no shared list
        /// or no local records, nothing changes, not even the local list.
        /// </summary>
        public void RemoveChangedProperties()
        {
            if (myAllChangedProperties != null && myChangedProperties.Count > 0)
            {
                for (int i = 0; i < myChangedProperties.Count; i++)
                {
                    string key = myChangedProperties.GetKey(i).ToString();
                    if (myAllChangedProperties.ContainsKey(key))
                        myAllChangedProperties.Remove(key);
                }
                myChangedProperties.Clear();
            }
        }
        /// <summary>
        /// Called when need to create and change properties
        /// </summary>
        public void OnCreateAndSaveApedPropertyChange()
        {
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
        }

        /// <summary>
        /// Called when need to save changed properties to Aped Database
        /// </summary>
        public void OnSaveChangedPropertiesToApedDatabase()
        {
            // Flushes pending edits into the shared list, then forgets the local records so a
            // later cancel does not undo them.
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
            myChangedProperties.Clear();
        }

        /// <summary>
        /// Called when need to cancel the changed aped properties
        /// </summary>
        public void OnCancelChangedApedProperties()
        {
            // With the global edit flag set, the records are removed from the shared list and the
            // whole cache is dropped, so each pair is rebuilt from the database on its next
            // selection; this happens only when records exist. With the flag clear, each record's
            // cached entry is reset in place.
            if (ApedGlobal.bEdit)
            {
                if (myChangedProperties.Count > 0)
                {
                    RemoveChangedProperties();
                    if (myEditParameterList != null)
                        myEditParameterList.Clear();
                }
            }
            else
            {
                if (myChangedProperties.Count > 0)
                {
                    // Each pending change is undone on its cached GUI property. Its new values
                    // are dropped, bPress is cleared, and the state returns to NoChange. The grid
                    // is redrawn when that parameter is on screen.
                    for (int i = 0; i < myChangedProperties.Count; i++)
                    {
                        string key = myChangedProperties.GetKey(i).ToString();
                        IApedPropertyChange myApedPropertyChange =
                            (IApedPropertyChange)myChangedProperties.GetByIndex(i);
                        string propName = myApedPropertyChange.PropertyName;
                        IApedCompound myApedComp = myApedPropertyChange.ApedCompound;
                        string theKey = myApedPropertyChange.DatabankName
                                        + myApedComp.Compound1Name + myApedComp.Compound2Name;
                        // The record's databank and compound names rebuild the cache key, databank
                        // + I + J, to find its cached entry.
                        if (myEditParameterList.ContainsKey(theKey))
                        {
                            SortedList sortedList = (SortedList)myEditParameterList[theKey];
                            if (sortedList.ContainsKey(propName))
                            {
                                ApedGUIProperty myApedGUIProperty = (ApedGUIProperty)sortedList[propName];
                                IApedPropertyValue apedPV = myApedGUIProperty.ApedPropertyValue;
                                if (myApedGUIProperty.ChangeType != ApedChangeType.NoChange)
                                {
                                    apedPV.Value = null;
                                }
                                if (myApedGUIProperty.bPress)
                                    myApedGUIProperty.bPress = false;
                                myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                                apedPV.bPropertyValue = ApedChangeType.NoChange;
                                apedPV.bValue = ApedChangeType.NoChange;
                                sortedList[propName] = myApedGUIProperty;
                                if (myKey == theKey && myCompoundEditedParameters.ContainsKey(propName))
                                {
                                    myCompoundEditedParameters[propName] = myApedGUIProperty;
                                    DealWithProperty(myApedGUIProperty);
                                }
                            }
                        }
                        // The record is taken out of the shared list whether or not its cached
                        // entry was found.
                        if (myAllChangedProperties != null && myAllChangedProperties.ContainsKey(key))
                            myAllChangedProperties.Remove(key);
                    }
                }
                myChangedProperties.Clear();
                Refresh();
            }
        }

        /// <summary>
        /// Called when need to cancel selected aped properties
        /// </summary>
        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
            // Undoes the records chosen in the view form. For each chosen field, the record found
            // by its change key is reset as a whole when it is a binary value change. Records are
            // then rebuilt, and since undone entries lost bPress they are left out.
            SortedList cpList = (SortedList)changedPropertyList;
            if (cpList.Count > 0)
            {
                for (int i = 0; i < cpList.Count; i++)
                {
                    string key = cpList.GetKey(i).ToString();
                    IApedUndoField myApedUndoField =
                        (IApedUndoField)cpList[key];
                    string propName = myApedUndoField.PropertyName;
                    string field = myApedUndoField.Field;
                    string pKey = myApedUndoField.ChangeKey;
                    IApedPropertyChange myApedPropertyChange = null;
                    //
                    if (myChangedProperties.ContainsKey(pKey))                
                        myApedPropertyChange = (IApedPropertyChange)myChangedProperties[pKey];                    
                    if (myApedPropertyChange != null &&
                        myApedPropertyChange.Type == ApedPropertyChangeType.Value)
                    {
                        IApedProperty apedProp = myApedPropertyChange.ApedProperty;
                        IApedCompound myApedComp = myApedPropertyChange.ApedCompound;
                        if (!apedProp.bIdentifier && !apedProp.bGlobal &&
                            apedProp.InteractionType == ApedInteractionType.Binary)
                        {
                            string theKey = myApedPropertyChange.DatabankName
                                            + myApedComp.Compound1Name + myApedComp.Compound2Name;
                            if (myEditParameterList.ContainsKey(theKey))
                            {
                                SortedList sortedList = (SortedList)myEditParameterList[theKey];
                                if (sortedList.ContainsKey(propName))
                                {
                                    ApedGUIProperty myApedGUIProperty = (ApedGUIProperty)sortedList[propName];
                                    IApedPropertyValue apedPV = myApedGUIProperty.ApedPropertyValue;
                                    if (myApedGUIProperty.ChangeType != ApedChangeType.NoChange)
                                    {
                                        apedPV.Value = null;
                                    }
                                    if (myApedGUIProperty.bPress)
                                        myApedGUIProperty.bPress = false;
                                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                                    apedPV.bPropertyValue = ApedChangeType.NoChange;
                                    apedPV.bValue = ApedChangeType.NoChange;
                                    sortedList[propName] = myApedGUIProperty;
                                    if (myKey == theKey && myCompoundEditedParameters.ContainsKey(propName))
                                    {
                                        myCompoundEditedParameters[propName] = myApedGUIProperty;
                                        DealWithProperty(myApedGUIProperty);
                                    }
                                }
                            }
                        }

                    }
                }
                CreateAndSaveApedPropertyChange();
                Refresh();
            }
        }
        /// <summary>
        /// Always false for any name.
        /// </summary>
        public bool IsAnyValueWithName(string name)
        {
           return false;
        }
        public void RemoveAnyValueWithName(string name)
        {
        }
        /// <summary>
        /// Always false, with nameType null.
        /// </summary>
        public bool IsNameAlreadyExisted(string name, out string nameType)
        {
            nameType = null;
            return false;
        }

        /// <summary>
        /// Drops the cached pair lists and local records; the shared change list is left as it is.
        /// </summary>
        public void OnCleanChangedProperties()
        {
            if (myEditParameterList != null)
                myEditParameterList.Clear();
            myChangedProperties.Clear();
        }
        /// <summary>
        /// After the grid pastes, DealWithContextMenu reads the pasted cells back into the working
        /// values.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            gridControl1.OnPaste();
            DealWithContextMenu();
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Copy is disabled after use until the next right click enables it again.
            gridControl1.OnCopy();
            copyToolStripMenuItem.Enabled = false;
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            gridControl1.OnUndo();
            gridControl1.Refresh();
            TabControl.Refresh();
            Refresh();
        }

        /// <summary>
        /// Grid-level counterpart of the EndEditing path for menu pastes: it reads the whole value
        /// column through CheckProperty, then normalizes the change type, clears the press flag and
        /// redraws.
        /// </summary>
        private void DealWithContextMenu()
        {
            SetViewColumnIndex(); 
            Cell c = gridControl1.CurrentCell;
            int nRow = c.Row;
            int nCol = c.Col;
            if (!ApedGlobal.bEdit)
                ApedGlobal.bEdit = true;
            //
            CheckProperty();
            mybChange = true;
            //
            ApedGUIProperty myApedGUIProperty =
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            SetPropertyChangeType1(myApedGUIProperty);
            SetPressChange(myApedGUIProperty);
            DealWithProperty(myApedGUIProperty);
        }
        /// <summary>
        /// Reads every value cell of the current cell's column into the working array, since a
        /// paste can fill several cells. Empty cells keep their working value, unreadable ones are
        /// restored, and the change type is then classified as in EditProperty.
        /// </summary>
        private void CheckProperty()
        {
            Cell c = gridControl1.CurrentCell;
            int nRow = c.Row;
            int nCol = c.Col;
            //
            ApedGUIProperty myApedGUIProperty =
                (ApedGUIProperty)myCompoundEditedParameters[mySelectedProperty];
            if (myApedGUIProperty == null)
            {
                TabControl.Refresh();
                Refresh();
                return;
            }
            IPropertyValue myPropertyValue = null;
            double[] origVal = null;
            if (myApedGUIProperty.PropertyValue != null)
            {
                myPropertyValue = (IPropertyValue)myApedGUIProperty.PropertyValue;
                origVal = (double[])myPropertyValue.Value;
            }
            //
            IApedPropertyValue myApedPropertyValue = myApedGUIProperty.ApedPropertyValue;
            double[] newVal = (double[])myApedPropertyValue.Value;
            if (newVal == null)
            {
                if (origVal == null)
                {
                    IApedProperty apedProp = myApedPropertyValue.ApedProperty;
                    string[] labelList = null;
                    if (apedProp.Property == null)
                    {
                        labelList = (string[])apedProp.LabelList;
                    }
                    else
                    {
                        IProperty myProperty = (IProperty)apedProp.Property;
                        labelList = myProperty.LabelList;
                    }
                    newVal = new double[labelList.Length];
                    for (int i = 0; i < newVal.Length; i++)
                        newVal[i] = DMISS;
                }
                else
                {
                    newVal = new double[origVal.Length];
                    origVal.CopyTo(newVal, 0);
                }
            }
            //
            int nDataLen = newVal.Length;
            // The first value row is mynTitile + 2 for a single value and mynTitile + 3 for
            // several, matching DealWithProperty's layout.
            int bias = mynTitile + 2; // Head of List
            int rowBefore = 0; //Rows before the data row
            int rowAfter = 0; //Rows after the data row
            if (newVal.Length == 1)
            {
                rowAfter = 6;
            }
            else
            {
                bias = mynTitile + 3;
                // Rows past the drawn layout are cut off. With mynTitile 0, three values give 2 +
                // 3 + 4 = 9 rows and a single value gives 6, the same RowCount DealWithProperty
                // set.
                rowAfter = 2 + nDataLen + 4;
            }
            int nRows = gridControl1.RowCount;
            if (nRows > rowAfter)
            {
                gridControl1.RowCount = rowAfter;
            }
            double[] currVal = new double[nDataLen];           
            for (int i = bias; i <= gridControl1.RowCount; i++)
            {
                // Cells below the value rows in this column are blanked.
                if (i >= bias + nDataLen)
                {
                    gridControl1.get_Cell(i, nCol).Style.Value = "";
                }
                else
                {
                    string strChange = gridControl1.get_Cell(i, nCol).Style.Value;
                    if (String.IsNullOrEmpty(strChange))
                    {
                        currVal[i - bias] = newVal[i - bias];
                        if (newVal[i - bias] != DMISS)
                            gridControl1.get_Cell(i, nCol).Style.Value = newVal[i - bias].ToString();
                        else
                            gridControl1.get_Cell(i, nCol).Style.Value = RMISS;
                    }
                    else
                    {
                        double myValue = 0;
                        try
                        {
                            myValue = Convert.ToDouble(strChange);
                            currVal[i - bias] = myValue;
                        }
                        catch (OverflowException)
                        {
                            currVal[i - bias] = newVal[i - bias];
                            if (newVal[i - bias] != DMISS)
                                gridControl1.get_Cell(i, nCol).Style.Value = newVal[i - bias].ToString();
                            else
                                gridControl1.get_Cell(i, nCol).Style.Value = RMISS;
                        }
                        catch (FormatException)
                        {
                            currVal[i - bias] = newVal[i - bias];
                            if (newVal[i - bias] != DMISS)
                                gridControl1.get_Cell(i, nCol).Style.Value = newVal[i - bias].ToString();
                            else
                                gridControl1.get_Cell(i, nCol).Style.Value = RMISS;
                        }
                    }        
                }
            }
            for (int i = bias; i < bias + nDataLen; i++)
            {
                newVal[i - bias] = currVal[i - bias];
                // A set value shows blue unless it equals the stored one; a missing value shows
                // RMISS, in the normal colour only when the stored entry was also missing.
                if (currVal[i - bias] != DMISS)
                {
                    if (origVal != null && currVal[i - bias] == origVal[i-bias])
                        gridControl1.get_Cell(i, nCol).Style.TextColor = System.Drawing.SystemColors.ControlText;
                    else
                        gridControl1.get_Cell(i, nCol).Style.TextColor = System.Drawing.Color.Blue;
                }
                else
                {
                    gridControl1.get_Cell(i, nCol).Style.Value = RMISS;
                    //set text color correctly if value is deleted
                    if (origVal != null && origVal[i - bias] == DMISS)
                        gridControl1.get_Cell(i, nCol).Style.TextColor = System.Drawing.SystemColors.ControlText;
                    else
                        gridControl1.get_Cell(i, nCol).Style.TextColor = System.Drawing.Color.Blue;
                }
            }
            myApedPropertyValue.Value = newVal;
            //
            bool bRemove = true;
            if (origVal != null)
            {
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (newVal[i] != DMISS)
                    {
                        bRemove = false;
                        break;
                    }
                }
            }
            else
                bRemove = false;
            if (bRemove)
            {
                myApedGUIProperty.ChangeType = ApedChangeType.Remove;
                myApedPropertyValue.bPropertyValue = ApedChangeType.Remove;
                myApedPropertyValue.bValue = ApedChangeType.Remove;
            }
            else if (origVal != null)
            {
                bool bChange = false;
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (origVal[i] != DMISS || newVal[i] != DMISS)
                    {
                        if (newVal[i] != origVal[i])
                        {
                            bChange = true;
                            break;
                        }
                    }
                }
                if (bChange)
                {
                    myApedGUIProperty.ChangeType = ApedChangeType.Change;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.Change;
                    myApedPropertyValue.bValue = ApedChangeType.Change;
                }
                else
                {
                    myApedPropertyValue.Value = null;
                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                    myApedPropertyValue.bValue = ApedChangeType.NoChange;
                }
            }
            else
            {
                bool bAdd = false;
                for (int i = 0; i < newVal.Length; i++)
                {
                    if (newVal[i] != DMISS)
                    {
                        bAdd = true;
                        break;
                    }
                }
                if (bAdd)
                {
                    myApedGUIProperty.ChangeType = ApedChangeType.Add;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.Add;
                    myApedPropertyValue.bValue = ApedChangeType.Add;
                }
                else
                {
                    myApedPropertyValue.Value = null;
                    myApedGUIProperty.ChangeType = ApedChangeType.NoChange;
                    myApedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                    myApedPropertyValue.bValue = ApedChangeType.NoChange;
                }
            }
            myApedGUIProperty.ApedPropertyValue = myApedPropertyValue;
            myCompoundEditedParameters[myApedGUIProperty.PropName] = myApedGUIProperty;
            gridControl1.Refresh();
        }

        /// <summary>
        /// Drops the pending value array and returns the value flag to NoChange; the entry's own
        /// ChangeType is set by the caller.
        /// </summary>
        private void RemoveAllNewValues(ref ApedGUIProperty thisProp)
        {
            IApedPropertyValue apedPV = thisProp.ApedPropertyValue;
            apedPV.Value = null;
            apedPV.bValue = ApedChangeType.NoChange;

        }
    }
}
