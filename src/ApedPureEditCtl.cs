using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Control for editing pure component property values.
	/// </summary>
	public class ApedPureEditCtl : System.Windows.Forms.UserControl, IApedEdit
	{
        /// <summary>
        /// Child controls built by InitializeComponent. Only the direct children of this control
        /// are scaled by the resize logic: the labels, the combo boxes, the two group boxes and the
        /// four bottom buttons. The Add, Change and Remove buttons and the grid sit inside
        /// groupBoxView and follow their own anchors.
        /// </summary>
        private System.Windows.Forms.Label labelCompounds;
        private System.Windows.Forms.Label labelDatabanks;
        private System.Windows.Forms.Label labelProperties;
        private System.Windows.Forms.GroupBox groupBoxView;
        private Stingray.Grid.GridControl gridControl1;
        private System.Windows.Forms.GroupBox groupBoxDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ComboBox comboBoxCompounds;
        private System.Windows.Forms.ComboBox comboBoxDatabanks;
        private System.Windows.Forms.ComboBox comboBoxProperties;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonViewChanges;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonChange;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Owning tab control, set through the TabControl property. Most handlers dereference it
        /// for ApedDatabase, Database, PropertyValueManager or a repaint, so it has to be assigned
        /// before any list is loaded or the panel is used.
        /// </summary>
        private ApedPureTabCtl myTabControl;

        /// <summary>
        /// Compound names listed in the Compounds combo, in sorted order. SetCompounds keeps the
        /// caller's list itself and sorts it in place.
        /// </summary>
        private ArrayList myWorkingCompoundList;
		/// <summary>
		/// Databank names listed in the Databanks combo. Every SetDatabanks call rebuilds and sorts
		/// them.
		/// </summary>
		private ArrayList myWorkingDatabankList;
		/// <summary>
		/// Maps each compound name to its ICompound. SetupComboBoxs and UpdatePropertyList look the
		/// selected compound up here by name.
		/// </summary>
		private SortedList myWorkingICompounds;
		/// <summary>
		/// Maps each databank name to its IDatabank. SortedList.Add throws ArgumentException if two
		/// databanks share a name.
		/// </summary>
		private SortedList myWorkingIDatabanks;
		/// <summary>
		/// Source of stored unary property values. UpdatePropertyList asks it for every value of
		/// the selected compound in the selected databank.
		/// </summary>
		private IPropertyValueManager myPropertyValueManager;
		private SortedList myPropertyUnitsList;
		private ICitationManager myCitationManager;
		/// <summary>
		/// Databank wrappers read from the database on the first SetDatabanks call and kept
		/// afterwards.
		/// </summary>
		private ArrayList myApedDatabanks;
				
		/// <summary>
		/// Reference to the database's shared AllChangedProperties list, keyed by change key. It is
		/// picked up lazily and merged into by CreateAndSaveApedPropertyChange. UpdatePropertyList
		/// reads it to reapply earlier recorded edits to a freshly built list.
		/// </summary>
		private SortedList myAllChangedProperties;

		/// <summary>
		/// Change records produced by this control alone, keyed by property name followed by
		/// databank name and compound name. RemoveChangedProperties uses these keys to pull this
		/// control's entries out of the shared list before they are rebuilt, so records made
		/// elsewhere stay untouched.
		/// </summary>
		private SortedList myChangedProperties = new SortedList();
		/// <summary>
		/// Set by every edit path. IsAnyPendingChanges and the save methods rebuild change records
		/// only while it is set, then clear it.
		/// </summary>
		private bool mybChange = false;
		/// <summary>
		/// When true, the next SetupComboBoxs refills all combo boxes and selects the first
		/// compound and databank; that call then clears it.
		/// </summary>
		private bool mybSetup = false;
		/// <summary>
		/// Set when the compound or databank selection changes, so that MakeFinalDecision rebuilds
		/// the property list before drawing.
		/// </summary>
		private bool mybProperties = false;
		/// <summary>
		/// Press flags for the currently shown property. SetButtons disables Add or Change while
		/// the matching flag is set. SetbPress restores the flags from the property's own bPress on
		/// reselection, and SetPressChange clears them after a new edit.
		/// </summary>
		private bool mybAddPress = false;
		private bool mybChangePress = false;
		private bool mybRemovePress = false;
		private bool mybAnyChange = false;
		/// <summary>
		/// The three combo box handlers return at once while this is false.
		/// </summary>
		private bool mybRepeat = true;
		/// <summary>
		/// False while ShowView rebuilds the grid, so that gridControl1_EndEditing and
		/// textBoxDescription_TextChanged ignore the cell and text changes that drawing itself
		/// causes.
		/// </summary>
		private bool mybEnd = true;
		
		/// <summary>
		/// Dialog opened by View Changes. UpdateGridAndView calls into it after an undo; an undo
		/// request only ever comes from this dialog, so the field is already set by then.
		/// </summary>
		private ApedViewChangesForm myViewChangesForm;
		/// <summary>
		/// Property definitions (IApedProperty) keyed by name, taken from the database's
		/// EditedPureProperties. Every definition becomes one ApedGUIProperty in each
		/// databank-and-compound list.
		/// </summary>
		private SortedList myEditedProperties;
		/// <summary>
		/// Property list for the current databank-and-compound pair, mapping name to
		/// ApedGUIProperty. It is the same SortedList object stored in myEditPropertyList under
		/// myKey, so writing an entry here also updates the cache.
		/// </summary>
		private SortedList myCompoundEditedProperties;
		/// <summary>
		/// Records which grid clipboard operation fired last. gridControl1_EndEditing resets it and
		/// returns, so the edit event raised by a copy, cut, paste or undo is not also treated as
		/// typing; pastes are processed by DealWithContextMenu instead.
		/// </summary>
		private GridContextMenu myContextMenu = GridContextMenu.Unknown;
		/// <summary>
		/// Current selections by name. An empty string means nothing is chosen yet and makes
		/// MakeFinalDecision return early. The property names "All existing properties" and "All
		/// new properties" make ShowView list many properties at once.
		/// </summary>
		private string mySelectedCompound = "";
		private string mySelectedDatabank = "";
		private string mySelectedProperty = "";
		/// <summary>
		/// Cache key for the current pair: the databank name followed directly by the compound
		/// name. For example, "DB1" and "WATER" give "DB1WATER".
		/// </summary>
		private string myKey = "";
		/// <summary>
		/// Cache of property lists, one SortedList per databank-and-compound key. Keeping them lets
		/// pending edits survive switching between compounds or databanks. SetEditedProperties,
		/// OnCleanChangedProperties and one cancel mode clear it.
		/// </summary>
		private SortedList myEditPropertyList = new SortedList();
		/// <summary>
		/// Layout tables rebuilt by each Show* pass, all keyed by property name. They hold the
		/// element (row) count, the grid row of the heading, the citation object or list shown in
		/// the description pane, and the full note text behind the shortened Note cell.
		/// </summary>
		private Hashtable myHashPropertyElements = new Hashtable();
		private Hashtable myHashPropertyOffsets = new Hashtable();
		private Hashtable myHashPropertyCitations = new Hashtable();
		private Hashtable myHashPropertyNotes = new Hashtable();
		private bool mybNote = false;
		private bool mybCitation = false;

		/// <summary>
		/// Header titles of the grid columns. SetViewColumnIndex matches header cells against these
		/// to find each column, and RemoveField and the cancel path reuse them as field names.
		/// </summary>
		private const string sPropertyNameCol = "Name";
		private const string sPropertyDescCol = "Description";
		private const string sPropertyValCol = "Value";
		private const string sPropertyUnitsCol = "Units";
		private const string sPropertyUncertaintyCol = "Uncertainty";
		private const string sPropertyDataTypeCol = "Data Type";
		private const string sPropertySourceTypeCol = "Source Type";
		private const string sPropertyCitationCol = "Citation";
		private const string sPropertyNoteCol = "Note";
		private const string sPropertyHistoryCol = "History";

        /// <summary>
        /// Grid row holding the column titles; data rows start one below it.
        /// </summary>
        private int mynTitile = 0;

        /// <summary>
        /// ZERO is compared against values so that zero displays as RZERO ("0.0") rather than "0".
        /// DMISS marks an empty element in a value array and -DMISS an element marked for removal.
        /// RMISS is compared with the ToString output of an element to test for the missing marker.
        /// </summary>
        private double ZERO = 0.0;
        private double DMISS = 1.0E+35;
        private string RMISS = "1E+35";
        private string RZERO = "0.0";

        // initialize column indexes to match data provided from client setup
        int nPropertyNameCol = 1;
		int nPropertyDescCol = 2;
		int nPropertyValCol = 3;
		int nPropertyUnitsCol = 4;
		int nPropertyUncertaintyCol = 5;
		int nPropertyDataSourceTypeCol = 6;
		int nPropertyUncertaintySourceCol = 7;
		int nPropertyCitationCol = 8;
		int nPropertyNoteCol = 9;
		int nPropertyHistoryCol = 10;
		/// <summary>
		/// Right-most column of the layout. CheckVectorProperty and CheckScalarProperty cut the
		/// grid back to this many columns after a paste.
		/// </summary>
		int nLastCol = 10;
		/// <summary>
		/// Grid cell whose note is being edited in the description box. An nSelectedCol of -1 means
		/// no cell is bound, so typed text goes nowhere.
		/// </summary>
		int nSelectedCol = -1;
		int nSelectedRow = -1;

        /// <summary>
        /// Passed as the hide flag for row 0 and column 0 when the grid initialises; false keeps
        /// the title row visible.
        /// </summary>
        private bool mybShow = false;

        public ApedPureEditCtl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, so that the children exist and their design-time
            // bounds are the ones captured. OnResize does nothing until this has run.
            SaveOrigBounds();

            mynTitile = 0;

            // Initialize grid
            gridControl1.Initialize();
			// The description box starts greyed. ShowView and the Note click handler switch it
			// between the disabled and editable look.
			textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
			// Copy stays disabled until a click lands on a copyable cell, and Undo is hidden from
			// the context menu.
			copyToolStripMenuItem.Enabled = false;
			undoToolStripMenuItem.Visible = false;
		}

        /// <summary>
        /// Layout snapshot taken by SaveOrigBounds and consumed by OnResize. It holds the child
        /// collection, each child's array slot and original bounds keyed by TabIndex, and six
        /// arrays of positions and sizes expressed as fractions of this control's size.
        /// </summary>
        private Control.ControlCollection controls;
        private SortedList controlIndexs;
        private SortedList controlBounds;
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;
        /// <summary>
        /// Records, for every direct child, its left, width, right margin, top, height and bottom
        /// margin as fractions of this control's width or height. With a width of 504, a child at
        /// Left 296 and Width 96 gives 0.587, 0.190 and 0.222 (112 of 504). TabIndex is the lookup
        /// key, so direct children must have distinct tab indexes or SortedList.Add throws. A zero
        /// width or height yields infinite or NaN ratios rather than an exception.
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
            int nWidth = this.Bounds.Width;
            int nHeight = this.Bounds.Height;
            int i = 0;
            foreach (Control cc in controls)
            {
                int nIndex = cc.TabIndex;
                // controlIndexs maps a tab index to its slot in the ratio arrays, because the
                // arrays follow collection order rather than tab order.
                controlIndexs.Add(nIndex, i);
                controlBounds.Add(nIndex, cc.Bounds);

                controlLefts[i] = (double)cc.Left / nWidth;
                controlWidths[i] = (double)cc.Width / nWidth;
                controlRights[i] = (double)(nWidth - cc.Left - cc.Width) / nWidth;
                controlTops[i] = (double)cc.Top / nHeight;
                controlHeights[i] = (double)cc.Height / nHeight;
                controlBottoms[i] = (double)(nHeight - cc.Top - cc.Height) / nHeight;

                i++;
            }
        }
        private void OnResize(object sender, System.EventArgs e)
        {
            // A resize can fire before SaveOrigBounds has run; the null check skips it until the
            // snapshot exists.
            if (controls != null)
            {
                // Hands the snapshot to ApedGlobal.ResizeControls, which repositions the children
                // for the new size; the Refresh afterwards repaints the result.
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
                    controlLefts, controlWidths, controlRights,
                    controlTops, controlHeights, controlBottoms);
                this.Refresh();
            }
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPureEditCtl));
            this.labelCompounds = new System.Windows.Forms.Label();
            this.labelDatabanks = new System.Windows.Forms.Label();
            this.labelProperties = new System.Windows.Forms.Label();
            this.groupBoxView = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.comboBoxCompounds = new System.Windows.Forms.ComboBox();
            this.comboBoxDatabanks = new System.Windows.Forms.ComboBox();
            this.comboBoxProperties = new System.Windows.Forms.ComboBox();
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
            // 
            // labelCompounds
            // 
            this.labelCompounds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelCompounds.Location = new System.Drawing.Point(8, 4);
            this.labelCompounds.Name = "labelCompounds";
            this.labelCompounds.Size = new System.Drawing.Size(90, 16);
            this.labelCompounds.TabIndex = 0;
            this.labelCompounds.Text = "Compounds:";
            // 
            // labelDatabanks
            // 
            this.labelDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelDatabanks.Location = new System.Drawing.Point(184, 4);
            this.labelDatabanks.Name = "labelDatabanks";
            this.labelDatabanks.Size = new System.Drawing.Size(90, 16);
            this.labelDatabanks.TabIndex = 1;
            this.labelDatabanks.Text = "Databanks:";
            // 
            // labelProperties
            // 
            this.labelProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelProperties.Location = new System.Drawing.Point(360, 4);
            this.labelProperties.Name = "labelProperties";
            this.labelProperties.Size = new System.Drawing.Size(90, 16);
            this.labelProperties.TabIndex = 2;
            this.labelProperties.Text = "Properties:";
            // 
            // groupBoxView
            // 
            this.groupBoxView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxView.Controls.Add(this.buttonRemove);
            this.groupBoxView.Controls.Add(this.buttonChange);
            this.groupBoxView.Controls.Add(this.buttonAdd);
            this.groupBoxView.Controls.Add(this.gridControl1);
            this.groupBoxView.Location = new System.Drawing.Point(8, 40);
            this.groupBoxView.Name = "groupBoxView";
            this.groupBoxView.Size = new System.Drawing.Size(488, 200);
            this.groupBoxView.TabIndex = 3;
            this.groupBoxView.TabStop = false;
            this.groupBoxView.Text = "Edit property values";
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
            this.gridControl1.HierarchicalGrid = false;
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
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControl1_ClickedButtonRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(8, 240);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(488, 80);
            this.groupBoxDescription.TabIndex = 4;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(8, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(472, 58);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // comboBoxCompounds
            // 
            this.comboBoxCompounds.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxCompounds.Location = new System.Drawing.Point(8, 20);
            this.comboBoxCompounds.Name = "comboBoxCompounds";
            this.comboBoxCompounds.Size = new System.Drawing.Size(136, 21);
            this.comboBoxCompounds.TabIndex = 5;
            this.comboBoxCompounds.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompounds_SelectedIndexChanged);
            // 
            // comboBoxDatabanks
            // 
            this.comboBoxDatabanks.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxDatabanks.Location = new System.Drawing.Point(184, 20);
            this.comboBoxDatabanks.Name = "comboBoxDatabanks";
            this.comboBoxDatabanks.Size = new System.Drawing.Size(136, 21);
            this.comboBoxDatabanks.TabIndex = 6;
            this.comboBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatabanks_SelectedIndexChanged);
            // 
            // comboBoxProperties
            // 
            this.comboBoxProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxProperties.Location = new System.Drawing.Point(360, 20);
            this.comboBoxProperties.Name = "comboBoxProperties";
            this.comboBoxProperties.Size = new System.Drawing.Size(136, 21);
            this.comboBoxProperties.TabIndex = 7;
            this.comboBoxProperties.SelectedIndexChanged += new System.EventHandler(this.comboBoxProperties_SelectedIndexChanged);
            this.comboBoxProperties.TextChanged += new System.EventHandler(this.comboBoxProperties_TextChanged);
            this.comboBoxProperties.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxProperties_KeyPress);
            this.comboBoxProperties.TextUpdate += new System.EventHandler(this.comboBoxProperties_TextUpdate);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.Location = new System.Drawing.Point(400, 330);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(99, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel Changes";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonOK.AutoSize = true;
            this.buttonOK.Location = new System.Drawing.Point(189, 330);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(99, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "Submit Changes";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonViewChanges
            // 
            this.buttonViewChanges.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonViewChanges.AutoSize = true;
            this.buttonViewChanges.Location = new System.Drawing.Point(85, 330);
            this.buttonViewChanges.Name = "buttonViewChanges";
            this.buttonViewChanges.Size = new System.Drawing.Size(96, 23);
            this.buttonViewChanges.TabIndex = 10;
            this.buttonViewChanges.Text = "View Changes";
            this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(296, 330);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(96, 23);
            this.buttonSave.TabIndex = 11;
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
            this.contextMenuStrip1.Size = new System.Drawing.Size(106, 70);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // ApedPureEditCtl
            // 
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonViewChanges);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxProperties);
            this.Controls.Add(this.comboBoxDatabanks);
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxView);
            this.Controls.Add(this.labelProperties);
            this.Controls.Add(this.labelDatabanks);
            this.Controls.Add(this.labelCompounds);
            this.Controls.Add(this.comboBoxCompounds);
            this.Name = "ApedPureEditCtl";
            this.Size = new System.Drawing.Size(504, 360);
            this.Resize += new System.EventHandler(this.OnResize);
            this.Click += new System.EventHandler(this.ApedPureEditCtl_Click);
            this.Load += new System.EventHandler(this.ApedPureEditCtl_Load);
            this.groupBoxView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion



		#region // Context Menu Stuffs

        /// <summary>
        /// Ctrl+C is passed up to this control's own key handling, and every other key is marked
        /// handled here. For Ctrl+V, any Unicode text on the clipboard is stashed in
        /// GlobalControl.ClipboardData and the clipboard is emptied.
        /// gridControl1_RButtonClickedRowCol later writes the stash back to the clipboard when the
        /// context menu opens, so pasting goes through the Paste menu item and DealWithContextMenu.
        /// </summary>
        private void gridControl1_KeyDown(object sender, KeyEventArgs e) // Ctrl-C/V
        {
            if (e.Control && (e.KeyCode == Keys.C))
            {
                this.OnKeyDown(e);
            }
            else
            {
                e.Handled = true;
                if (e.Control && (e.KeyCode == Keys.V))
                {
                    // GetDataObject is checked for null before use, and the format is taken only
                    // when Unicode text is present.
                    System.Windows.Forms.DataFormats.Format myFormat = Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText) ? DataFormats.GetFormat(DataFormats.UnicodeText) : null;
                    if (myFormat != null)
                    {
                        // The stash outlives the clipboard clear below and is read back by the
                        // right-click handler.
                        GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                    }
                    Clipboard.Clear(); // clear to prevent getting old data if type is not recognizable
                    // Paste stays disabled until the next right-click re-checks the clipboard and
                    // the stash.
                    pasteToolStripMenuItem.Enabled = false;
                }
            }
        }

        // all the actions when clicked "Copy"/"Paste"/"Undo"
        private static int myChangeCount = 0;
        /// <summary>
        /// Shared one-line empty array, assigned to TextBox.Lines wherever the description pane is
        /// blanked.
        /// </summary>
        private static string[] arrEmptyStrArray = new string[] { "" };

        private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Runs only the grid's own undo; pending values are not recomputed here.
            gridControl1.OnUndo();
            gridControl1.Refresh();
            TabControl.Refresh();
            this.Refresh();
        }

        private void pasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The grid must finish pasting first, so that the cells hold the new text
            // DealWithContextMenu reads back into the pending value. The paste also fires
            // gridControl1_Paste, which makes the following EndEditing event skip itself.
            gridControl1.OnPaste();
            DealWithContextMenu();
            gridControl1.Refresh();
            TabControl.Refresh();
            this.Refresh();
        }

        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Copies the current selection through the grid; Copy is then disabled until another
            // click re-enables it.
            gridControl1.OnCopy();
            copyToolStripMenuItem.Enabled = false; // after copy, this will not be available, more direct here
            gridControl1.Refresh();
            TabControl.Refresh();
            this.Refresh();
        }
		#endregion


		// helper public property and functions
		#region // helper public property and functions
		
		public ApedPureTabCtl TabControl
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

		public void SetCompounds(ArrayList workingCompoundList, SortedList workingICompounds)
		{
			// A null or empty compound list is ignored and the previous lists stay in place. The
			// name-to-compound map is stored as given, alongside the list.
			if (workingCompoundList != null && workingCompoundList.Count > 0)
			{
				myWorkingCompoundList = workingCompoundList;
				myWorkingICompounds = workingICompounds;
				// Sorts the caller's own list, since the reference is kept rather than copied.
				myWorkingCompoundList.Sort();
			}
		}

		public void SetDatabanks()
		{
			// The databanks, the value manager, the units list and the citation manager are
			// fetched from TabControl once and cached; only the two name collections are rebuilt
			// on each call.
			if (myApedDatabanks == null)
			{
				myApedDatabanks = (ArrayList)TabControl.ApedDatabase.ApedDatabanks;
			}
			if (myApedDatabanks != null)
			{
                // Fresh collections on each call, so the combo reflects the database's current
                // databanks on the next SetupComboBoxs.
                myWorkingDatabankList = new ArrayList();
				myWorkingIDatabanks = new SortedList();
				foreach (IApedDatabank apedDatabank in myApedDatabanks)
				{
					myWorkingDatabankList.Add(apedDatabank.Name);
					myWorkingIDatabanks.Add(apedDatabank.Name, apedDatabank.Databank);
				}
				myWorkingDatabankList.Sort();
			}
			if (myPropertyValueManager == null)
			{
				myPropertyValueManager = TabControl.PropertyValueManager;
			}
			if (myPropertyUnitsList == null)
			{
				myPropertyUnitsList = (SortedList)TabControl.ApedDatabase.PropertyUnitsList;
			}
			if (myCitationManager == null)
			{
				// A database that does not implement ISupportsCitations leaves the citation
				// manager null, and the lookup is retried on the next call.
				ISupportsCitations supportCitation = TabControl.Database as ISupportsCitations;
				if (supportCitation != null)
				{
					myCitationManager = supportCitation.CitationManager;
				}
			}
		}

		// for cleaning up edited properties list
		public void SetEditedProperties()
		{
			// Reloads the property definitions and empties the cache of property lists, so the
			// next UpdatePropertyList builds new GUI properties. Pending edits held only in the
			// cache are dropped. Those recorded in the shared change list are reapplied when the
			// lists are rebuilt.
			myEditedProperties = (SortedList)TabControl.ApedDatabase.EditedPureProperties;
			myEditPropertyList.Clear();
		}

		public bool bSetup
		{
			get
			{
				return mybSetup;
			}
			set
			{
				mybSetup = value;
			}
		}

		public void SetupComboBoxs()
		{
			// Works in two modes. Setup mode refills the combos and selects the first compound and
			// databank; assigning SelectedIndex raises the combo handlers, and the databank one
			// reaches MakeFinalDecision with both names set and draws the first property list.
			// Otherwise the current list is either reconciled with changed definitions or simply
			// refreshed.
			if (mybSetup)
			{
				// compound
				mybProperties = true;
				comboBoxCompounds.Items.Clear();
				for (int i = 0; i < myWorkingCompoundList.Count; i++)
				{
					comboBoxCompounds.Items.Add(myWorkingCompoundList[i]);
				}
				int nNumber = comboBoxCompounds.Items.Count;
				labelCompounds.Text = "Compounds: " + nNumber.ToString();
				// select the first compound in compoundlist and get the properties
				mySelectedCompound = "";
				if (comboBoxCompounds.Items.Count > 0)
				{
					mySelectedCompound = myWorkingCompoundList[0].ToString();
					comboBoxCompounds.SelectedIndex = 0;
				}
				// databanks
				comboBoxDatabanks.Items.Clear();
				for (int i = 0; i < myWorkingDatabankList.Count; i++)
				{
					comboBoxDatabanks.Items.Add(myWorkingDatabankList[i]);
				}
				nNumber = comboBoxDatabanks.Items.Count;
				labelDatabanks.Text = "Databanks: " + nNumber.ToString();
				// selete the first databank in databanklist for display
				mySelectedDatabank = "";
				if (comboBoxDatabanks.Items.Count > 0)
				{
					mySelectedDatabank = myWorkingDatabankList[0].ToString();
					// Selecting the databank raises its handler; with a compound chosen and
					// mybProperties set, MakeFinalDecision builds the list for the pair. For
					// compounds ["A", "B"] and databanks ["DB1"], the labels read "Compounds: 2"
					// and "Databanks: 1" and the first pair key is "DB1A".
					comboBoxDatabanks.SelectedIndex = 0;
				}
				// Clears setup mode, so later calls take the reconcile-or-refresh path.
				mybSetup = false;
			}
			else
			{
				// when user deletes the edited properties, check if there's any property
				// edited on current tab before deleting all the stuff in the current tab
				if (TabControl.ApedDatabase.bAllChangedProperties)
				{
					// Reconciles only when a current list exists and the cache was emptied, as
					// SetEditedProperties does. The current list is brought in line with the new
					// definitions rather than rebuilt, so pending edits on surviving properties
					// are kept.
					if (myCompoundEditedProperties != null && myEditPropertyList.Count == 0)
					{
						// 1. remove those myCompoundEditedProperties which are non-existed in myEditedProperties
						ArrayList nonexistPropName = new ArrayList();
						// Names that are no longer defined are collected first and removed
						// afterwards, because removing entries while indexing the SortedList would
						// shift the positions.
						for (int i = 0; i < myCompoundEditedProperties.Count; i++)
						{
							string strPropName = myCompoundEditedProperties.GetKey(i).ToString();
							if (!myEditedProperties.ContainsKey(strPropName))
							{
								nonexistPropName.Add(strPropName);
							}
						}
						if (nonexistPropName.Count > 0)
						{
							foreach (string strPropName in nonexistPropName)
							{
								myCompoundEditedProperties.Remove(strPropName);
							}
						}

						// 2. add back those new added edited properties in myEditedProperties
						ArrayList addPropName = new ArrayList();
						// Definitions added since the list was built get a fresh GUI property with
						// no stored value, so they show as new properties.
						for (int i = 0; i < myEditedProperties.Count; i++)
						{
							string strPropName = myEditedProperties.GetKey(i).ToString();
							if (!myCompoundEditedProperties.ContainsKey(strPropName))
							{
								addPropName.Add(strPropName);
							}
						}
						if (addPropName.Count > 0)
						{
							string strApedDatabankName = mySelectedDatabank;
							IDatabank iDatabank = (IDatabank)myWorkingIDatabanks[strApedDatabankName];
							ICompound iCompound = (ICompound)myWorkingICompounds[mySelectedCompound];
							IPropertyValue iPropertyValue = null;
							foreach (string strAddPropName in addPropName)
							{
								IApedProperty apedProperty = (IApedProperty)myEditedProperties[strAddPropName];
								ApedGUIProperty guiProperty = new ApedGUIProperty(apedProperty.Name, apedProperty, iPropertyValue, iCompound, iDatabank);

								myCompoundEditedProperties.Add(strAddPropName, guiProperty);
							}
						}

						// The reconciled list becomes the cached entry for the pair again. If the
						// selected property was dropped, the first remaining one is selected
						// instead. The two "All ..." views are the exception, since they do not
						// name a list entry.
						if (myKey != "" && myCompoundEditedProperties.Count > 0)
						{
							myEditPropertyList.Add(myKey, myCompoundEditedProperties);
							if (mySelectedProperty != "All existing properties" 
								&& mySelectedProperty != "All new properties"
								&& !myCompoundEditedProperties.ContainsKey(mySelectedProperty))
							{
								mySelectedProperty = myCompoundEditedProperties.GetKey(0).ToString();
							}

							UpdatePropertyComboBox();
						}
						else
						{
							// With no key or an empty list, the selections are cleared and the
							// first items reselected; any selection-change event this raises goes
							// through MakeFinalDecision.
							mySelectedCompound = "";
							mySelectedDatabank = "";
							mySelectedProperty = "";
                            comboBoxCompounds.SelectedIndex = 0;
                            comboBoxDatabanks.SelectedIndex = 0;
                        }
					}
				}
				else
				{
					// Refresh path: uses the cached list for the pair, or rebuilds it if the cache
					// was emptied, then refills the property combo without redrawing the grid.
					UpdatePropertyList();
					mybProperties = false;
					UpdatePropertyComboBox();
				}
			}
		}

		// EventHandler stuffs
		#region // EventHandler stuffs

		// COMBOBOX EVENTS

		// idx = 0: compound changed
		private void comboBoxCompounds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (mybRepeat == false)
			{
				return;
			}
			string selectedItem = comboBoxCompounds.SelectedItem.ToString();
			// Only a different compound forces a rebuild; reselecting the same one still redraws
			// through MakeFinalDecision with the existing list.
			if (selectedItem != mySelectedCompound)
			{
				mybProperties = true;
				mySelectedCompound = selectedItem;
			}
			MakeFinalDecision();
		}

		// idx = 1: databanks changed
		private void comboBoxDatabanks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (mybRepeat == false)
			{
				return;
			}
			// Same rule as the compound handler: only a different databank forces a rebuild.
			string selectedItem = comboBoxDatabanks.SelectedItem.ToString();
			if (selectedItem != mySelectedDatabank)
			{
				mybProperties = true;
				mySelectedDatabank = selectedItem;
			}
			MakeFinalDecision();
		}

		// idx = 2: property changed
		private void comboBoxProperties_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.mybRepeat == false)
			{
				return;
			}
			ComboBox myBox = (ComboBox)sender;
			// FindStringExact matches regardless of case, so the upper-casing does not change
			// which entry is found. Assigning SelectedIndex re-raises this handler when the index
			// changes; the second pass finds the same index, so MakeFinalDecision may run twice
			// for one pick. When nothing matches, the index is -1 and nothing is redrawn.
			comboBoxProperties.SelectedIndex = comboBoxProperties.FindStringExact(myBox.Text.ToString().ToUpperInvariant());
			if (comboBoxProperties.SelectedIndex > -1)
			{
				mySelectedProperty = comboBoxProperties.SelectedItem.ToString();
				MakeFinalDecision();
			}
		}
		#endregion


		// BUTTON EVENTS

		// Add button
		private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // Add and Change act only when the shown property already has an edit, meaning its
            // ChangeType is not NoChange. Pressing sets the property's bPress, which is what makes
            // CreateAndSaveApedPropertyChange turn it into a change record. It also sets
            // mybAddPress, so SetButtons disables Add until a new edit clears the flag.
            ApedGUIProperty guiProp = (ApedGUIProperty)myCompoundEditedProperties[mySelectedProperty];
            if (guiProp != null && guiProp.ChangeType != ApedChangeType.NoChange)
            {
                myChangeCount++;
                mybChange = true;
                mybAddPress = true;
                guiProp.bPress = true;
                if (textBoxDescription.Text.TrimEnd() != "")
                {
                    // ShowView below resets mybEnd to true once the grid is redrawn.
                    mybEnd = false;
                }
                // Recomputes the overall change type before the redraw reads it, discarding
                // attribute edits if no value remains.
                SetPropertyChangeType1(guiProp);
                myCompoundEditedProperties[mySelectedProperty] = guiProp;
                ShowView();
            }
        }

        // Change button
        private void buttonChange_Click(object sender, System.EventArgs e)
        {
            // Same sequence as Add, but sets mybChangePress, so SetButtons disables Change until
            // the property is edited again.
            ApedGUIProperty guiProp = (ApedGUIProperty)myCompoundEditedProperties[mySelectedProperty];
            if (guiProp != null && guiProp.ChangeType != ApedChangeType.NoChange)
            {
                myChangeCount++;
                mybChange = true;
                mybChangePress = true;
                guiProp.bPress = true;
                if (textBoxDescription.Text.TrimEnd() != "")
                {
                    mybEnd = false;
                }
                SetPropertyChangeType1(guiProp);
                myCompoundEditedProperties[mySelectedProperty] = guiProp;
                ShowView();
            }
        }

        // Remove button
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            // Remove works on any shown property, but SetButtons enables it only for a stored
            // value or a pending edit. The caption set by SetButtons selects the action. "Remove"
            // marks the stored value for removal and presses the property. "Cancel" or "Restore"
            // throws away every pending value and attribute and unpresses it, so the next rebuild
            // of change records leaves it out.
            ApedGUIProperty guiProp = (ApedGUIProperty)myCompoundEditedProperties[mySelectedProperty];
            if (guiProp != null)
            {
                mybChange = true;
                mybRemovePress = true;
                if (buttonRemove.Text == "Remove")
                {
                    myChangeCount++;
                    guiProp.ChangeType = ApedChangeType.Remove;
                    guiProp.bPress = true;
                }
                else // canceling changes first
                {
                    myChangeCount--;
                    RemoveAllNewValues(ref guiProp);

                    guiProp.ChangeType = ApedChangeType.NoChange;
                    guiProp.bPress = false;
                    mybAddPress = false;
                    mybChangePress = false;
                }
                // Aligns the value flags with the new ChangeType and, in both branches, clears
                // every attribute edit, cached citation and note. Marking a removal therefore also
                // discards pending uncertainty, source, citation and note changes.
                SetPropertyValueChangeType(guiProp);
                myCompoundEditedProperties[mySelectedProperty] = guiProp;
                ShowView();
            }
        }

		private void RemoveAllNewValues(ref ApedGUIProperty thisProp)
		{
			// Resets the pending value and each attribute to null with NoChange flags. The stored
			// PropertyValue is untouched, so the grid falls back to showing the stored data.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			apedPropertyValue.Value = null;
			apedPropertyValue.bValue = ApedChangeType.NoChange;
			apedPropertyValue.Citation = null;
			apedPropertyValue.bCitation = ApedChangeType.NoChange;
			apedPropertyValue.DataSourceType = null;
			apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
			apedPropertyValue.History = null;
			apedPropertyValue.bHistory = ApedChangeType.NoChange;
			apedPropertyValue.Note = null;
			apedPropertyValue.bNote = ApedChangeType.NoChange;
			apedPropertyValue.Uncertainty = null;
			apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
			apedPropertyValue.UncertaintySource = null;
			apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
			thisProp.ApedPropertyValue = apedPropertyValue;
		}

		

		// For makeup the view
		[System.Security.Permissions.StrongNameIdentityPermissionAttribute(System.Security.Permissions.SecurityAction.Assert, PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
		public void MakeFinalDecision() // called when any combobox is changed and also needed in some method..need to make it public
		{
			// Entry point after any selection change. Nothing is drawn until both a compound and a
			// databank are chosen. A pending rebuild picks the first property when none is
			// selected, which needs a non-empty list. Press flags are reset and then restored from
			// the chosen property's bPress, so the Add and Change buttons reflect earlier presses;
			// ShowView then draws the result.
			if (mySelectedCompound == "") // compounds.count = 0
			{
				return;
			}
			if (mySelectedDatabank == "") // databanks.count = 0
			{
				return;
			}
			if (mybProperties)
			{
				// set up the updated property list and selected property list
				UpdatePropertyList();
				mybProperties = false;

				// A property name left over from another pair is kept as is. If the new list lacks
				// it, ShowSingleProperty finds nothing and the grid stays empty.
				if (mySelectedProperty == "")
				{
					mySelectedProperty = myCompoundEditedProperties.GetKey(0).ToString();
					UpdatePropertyComboBox();
				}
			}
			if (mySelectedProperty == "") // proplist.Count = 0
			{
				return;
			}
			mybAddPress = false;
			mybChangePress = false;
			mybRemovePress = false;
			ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedProperties[mySelectedProperty];
			if (thisProp != null)
			{
				SetbPress(thisProp);
			}
			ShowView();
		}
		#endregion


		#region // Compound Editted Properties

		// helper functions for updating property list
		#region // functions for updating the edited selected property list
		private void UpdatePropertyList()
		{
			// Cleared first, so nothing reads a stale list during the rebuild. The ICompound
			// supplies the identifier name, which is passed to the value manager together with the
			// compound name.
			myCompoundEditedProperties = null;
			IPropertyValue iPropertyValue = null;
			IDatabank iDatabank = (IDatabank)myWorkingIDatabanks[mySelectedDatabank];
			ICompound iCompound = (ICompound)myWorkingICompounds[mySelectedCompound];
			IIdentifier iIdentifier = iCompound.Identifier;
			string strCompound = iIdentifier.Name;
			myKey = mySelectedDatabank + mySelectedCompound;
			// A cached list is reused as is, keeping any pending edits for the pair. Otherwise the
			// list is built in three steps: one GUI property per definition with no value, then
			// stored values attached by property name, then GUI properties from earlier recorded
			// changes swapped in.
			if (!myEditPropertyList.ContainsKey(myKey))
			{
				SortedList propList = new SortedList();
				// sets up the edited properties first
				foreach (IApedProperty apedProperty in myEditedProperties.Values)
				{
					ApedGUIProperty guiProperty = new ApedGUIProperty(apedProperty.Name, apedProperty, iPropertyValue, iCompound, iDatabank);
					propList.Add(guiProperty.PropName, guiProperty);
				}
                // then goes to get the appropriate ones for the current selected databank and compounds
				ICollection iPropertyValues = null;
				// Fetch failures are reported and swallowed; iPropertyValues then stays null and
				// every property in the list appears as new. A gateway error with an empty message
				// shows the ApedGlobal.GatewayError text instead, when that text is not empty.
				// Errors mentioning a disposed object are not shown.
				try
				{
					myPropertyValueManager.GetAllUnaryPropertyValues(iDatabank, mySelectedCompound, strCompound, ref iPropertyValues);
				}
                catch (GatewayException exc)
                {
                    if (exc.Message == String.Empty)
                    {
                        string strExcept = ApedGlobal.GatewayError();
                        if (strExcept != "")
                        {
                            MessageBox.Show(strExcept, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(exc.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
				catch (Exception except)
				{
					if (!except.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(except.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				if (iPropertyValues != null && iPropertyValues.Count > 0)
				{
					foreach (IPropertyValue iPropVal in iPropertyValues)
					{
						IProperty iProp = iPropVal.Property;
						// Stored values for properties outside the edited definitions are skipped.
						// The value is set on both the GUI property and its pending value object,
						// because DealWithRowProperty and the edit paths read it from the latter.
						if (propList.ContainsKey(iProp.Name))
						{
							ApedGUIProperty guiProperty = (ApedGUIProperty)propList[iProp.Name];
							guiProperty.PropertyValue = iPropVal;
							guiProperty.ApedPropertyValue.PropertyValue = iPropVal;
						}
					}
				}

				// for any newly added properties in AllChangedProperties,
				// update the propList's GUIProperty and replace it with AllChangedProperties's GUIProperty
				if (myAllChangedProperties == null && TabControl.ApedDatabase.AllChangedProperties != null)
				{
					// Only the first successful lookup is kept; later rebuilds reuse this
					// reference.
					myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;
				}
				if (myAllChangedProperties != null && myAllChangedProperties.Count > 0)
				{
					foreach (IApedPropertyChange apedPropertyChange in myAllChangedProperties.Values)
					{
						// here need also to find out if it is ChangeType: Value
						if (apedPropertyChange.Type == ApedPropertyChangeType.Value)
						{
							IApedProperty apedProperty = apedPropertyChange.ApedProperty;
							// Only value changes on unary, non-identifier, non-global properties
							// for exactly this pair are swapped in. A property edited and recorded
							// earlier therefore shows its recorded edit instead of a blank one;
							// for example, databank "DB1" and compound "WATER" match the myKey
							// "DB1WATER".
							if (!apedProperty.bIdentifier && !apedProperty.bGlobal && apedProperty.InteractionType == ApedInteractionType.Unary)
							{
								string propName = apedPropertyChange.PropertyName;
								string strCombineKey = apedPropertyChange.DatabankName + ((ICompound)apedPropertyChange.Compounds).Compound1Name;
								if (myKey == strCombineKey && propList.ContainsKey(propName))
								{
                                    int nIndex = propList.IndexOfKey(propName);
									ApedGUIProperty guiProperty = (ApedGUIProperty)apedPropertyChange.GUIProperty;
                                    propList.SetByIndex(nIndex, guiProperty);
								}
							}
						}
					}
				}
                // The new list is cached before it is read back, so myCompoundEditedProperties and
                // the cache entry are one object.
                myEditPropertyList.Add(myKey, propList);
			}
			myCompoundEditedProperties = (SortedList)myEditPropertyList[myKey];
		}

        private void UpdatePropertyComboBox()
		{
			// Lists every property of the pair in the list's sorted key order and shows the count
			// in the label. Assigning SelectedItem may raise the property combo's handler, which
			// redraws through MakeFinalDecision.
			comboBoxProperties.Items.Clear();
			foreach (ApedGUIProperty guiProperty in myCompoundEditedProperties.Values)
			{
				comboBoxProperties.Items.Add(guiProperty.PropName);
			}
			int nNumber = myCompoundEditedProperties.Count;
			labelProperties.Text = "Properties: " + nNumber.ToString();
			comboBoxProperties.SelectedItem = mySelectedProperty;
		}
		#endregion


		// functions for making up the GridView
		#region // functions for making up the GridView
		public void ShowView() // according to the selected property
		{
			// Drawing changes many cells, so mybEnd stays false until the end and those changes
			// are not treated as user edits. The description pane is blanked and disabled each
			// time; the Note click handler reopens it.
			mybEnd = false;
			groupBoxDescription.Text = "";
			textBoxDescription.Lines = arrEmptyStrArray;
			textBoxDescription.Enabled = false;
			textBoxDescription.BackColor = System.Drawing.SystemColors.Control;

			if (mySelectedProperty == "All existing properties") // exceptions
			{
				ShowExistingProperties();
			}
			else if (mySelectedProperty == "All new properties")
			{
				ShowNewProperties();
			}
			else
			{
				ShowSingleProperty();
			}
			mybEnd = true;
		}

		private void ClearUpViewGrid()
		{
			// A grid longer than two rows is cut back to the title row plus one. Row 1 is then
			// cleared, the default column order and titles restored, and every column greyed and
			// disabled. DealWithRowProperty re-enables the value and attribute cells it fills.
			if (gridControl1.RowCount > 2)
			{
				gridControl1.RowCount = 1;
			}
			Range range = Range.Row(1);
			gridControl1.ClearCells(range);
			SetZeroColumns();
			SetReadyOnly(gridControl1.ColCount);
		}

		private void SetZeroColumns() // re-initialize the columns
		{
            // Resets the indexes to the default order 1 to 10 and rewrites the titles of columns 1
            // to 9 in the title row. No title is written for column 10, so SetViewColumnIndex
            // leaves the History index at its default.
            nPropertyNameCol = 1;
            nPropertyDescCol = 2;
            nPropertyValCol = 3;
            nPropertyUnitsCol = 4;
            nPropertyUncertaintyCol = 5;
            nPropertyDataSourceTypeCol = 6;
            nPropertyUncertaintySourceCol = 7;
            nPropertyCitationCol = 8;
            nPropertyNoteCol = 9;
            nPropertyHistoryCol = 10;

			gridControl1[mynTitile, nPropertyNameCol].Style.Value = sPropertyNameCol;
			gridControl1[mynTitile, nPropertyDescCol].Style.Value = sPropertyDescCol;
			gridControl1[mynTitile, nPropertyValCol].Style.Value = sPropertyValCol;
			gridControl1[mynTitile, nPropertyUnitsCol].Style.Value = sPropertyUnitsCol;
			gridControl1[mynTitile, nPropertyUncertaintyCol].Style.Value = sPropertyUncertaintyCol;
			gridControl1[mynTitile, nPropertyDataSourceTypeCol].Style.Value = sPropertyDataTypeCol;
			gridControl1[mynTitile, nPropertyUncertaintySourceCol].Style.Value = sPropertySourceTypeCol;
			gridControl1[mynTitile, nPropertyCitationCol].Style.Value = sPropertyCitationCol;
			gridControl1[mynTitile, nPropertyNoteCol].Style.Value = sPropertyNoteCol;
		}

		private void SetViewColumnIndex()
		{
			// Reads each title cell and points the matching index at that column, so a column is
			// still found when it ends up under a different index; for example, a "Value" title in
			// column 5 sets nPropertyValCol to 5. Titles matching no constant are ignored, and an
			// index whose title is absent keeps its previous value. "Data Type" selects the data
			// source type column and "Source Type" the uncertainty source column.
			int nCount = gridControl1.ColCount;
			for (int i = 1; i <= nCount; i++)
			{
				string strTitle = gridControl1[mynTitile, i].Style.Value.ToString();
				switch (strTitle)
				{
					case sPropertyNameCol:
						nPropertyNameCol = i;
						break;
					case sPropertyDescCol:
						nPropertyDescCol = i;
						break;
					case sPropertyValCol:
						nPropertyValCol = i;
						break;
					case sPropertyUnitsCol:
						nPropertyUnitsCol = i;
						break;
					case sPropertyUncertaintyCol:
						nPropertyUncertaintyCol = i;
						break;
					case sPropertyDataTypeCol:
						nPropertyDataSourceTypeCol = i;
						break;
					case sPropertySourceTypeCol:
						nPropertyUncertaintySourceCol = i;
						break;
					case sPropertyCitationCol:
						nPropertyCitationCol = i;
						break;
					case sPropertyNoteCol:
						nPropertyNoteCol = i;
						break;
					case sPropertyHistoryCol:
						nPropertyHistoryCol = i;
						break;
				}
			}
		}

		private void ShowExistingProperties()
		{
			// Lists only properties that have a stored value. The layout tables are cleared first,
			// so offsets and element counts describe this pass alone.
			ClearUpViewGrid();
			myHashPropertyElements.Clear();
			myHashPropertyOffsets.Clear();
			myHashPropertyCitations.Clear();
			myHashPropertyNotes.Clear();

			int nNextRow = mynTitile + 1;		// "next" offset row to be filled
			
			foreach (ApedGUIProperty guiProperty in myCompoundEditedProperties.Values)
			{
				if (guiProperty.PropertyValue != null)
				{
					DealWithExistingProperty(guiProperty, ref nNextRow);
				}
			}
			gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}

        private void ShowNewProperties()
        {
            // Counterpart of ShowExistingProperties: lists only properties with no stored value,
            // in the same consecutive layout.
            ClearUpViewGrid();
            myHashPropertyElements.Clear();
            myHashPropertyOffsets.Clear();
            myHashPropertyCitations.Clear();
            myHashPropertyNotes.Clear();

            int nNextRow = mynTitile + 1;   // "next" offset row to be filled

            foreach (ApedGUIProperty guiProperty in myCompoundEditedProperties.Values)
            {
                if (guiProperty.PropertyValue == null)
                {
                    DealWithNewProperty(guiProperty, ref nNextRow);
                }
            }
            gridControl1.Refresh();
            TabControl.Refresh();
            this.Refresh();
        }

		private void ShowSingleProperty()
		{
			ClearUpViewGrid();
			myHashPropertyElements.Clear();
			myHashPropertyOffsets.Clear();
			myHashPropertyCitations.Clear();
			myHashPropertyNotes.Clear();

			int nNextRow = mynTitile + 1;		// "next" offset row to be filled

			ApedGUIProperty guiProperty = null;

			// The selected name may be absent from the list, for example one left over from
			// another pair; the grid is then left cleared.
			if (myCompoundEditedProperties.ContainsKey(mySelectedProperty))
			{
                guiProperty = (ApedGUIProperty)myCompoundEditedProperties[mySelectedProperty];
			}
			if (guiProperty != null)
			{
                if (guiProperty.PropertyValue != null)
				{
                    DealWithExistingProperty(guiProperty, ref nNextRow);
				}
				else
				{
                    DealWithNewProperty(guiProperty, ref nNextRow);
				}
			}
            gridControl1.Refresh();
            TabControl.Refresh();
            this.Refresh();
		}

        private void DealWithExistingProperty(ApedGUIProperty thisProp,
                                                    ref int nNextRow)
        {
			// Lays out a property that has a stored value. The heading goes on nNextRow, element
			// rows follow it, and nNextRow moves past them. Example: a scalar at row 1 sets
			// RowCount to 1 and moves on to row 2; a three-element vector there puts its heading
			// on row 2 and its elements on rows 3 to 5, sets RowCount to 5 and moves on to row 6.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			IProperty iProperty = iPropertyValue.Property;
			// The stored value is read as a double array, and its length sets the number of
			// element rows, not the label list.
			double[] dblValues = (double[])iPropertyValue.Value;
            int nCount = dblValues.Length;
            // make the labellist if it has
            string[] labelList = null;
            if (iProperty.LabelList != null && iProperty.LabelList.Length != 0)
            {
                labelList = iProperty.LabelList;
            }
            // deal with elements in hashtable
            int nCurrentRow = nNextRow;
            string propName = thisProp.PropName;
            myHashPropertyOffsets[propName] = nCurrentRow;
			
			// A one-element array is drawn as a scalar on its heading row.
			if (nCount > 1)
			{
                myHashPropertyElements[propName] = nCount;
				gridControl1.RowCount = nNextRow + nCount;
				nNextRow = nNextRow + nCount + 1;
			}
			else
			{
                myHashPropertyElements[propName] = 1;
				gridControl1.RowCount = nNextRow;
				nNextRow = nNextRow + 1;
			}
            // Draws the rows using the offset and element count just recorded.
            DealWithProperty(thisProp);
        }

        private void DealWithNewProperty(ApedGUIProperty thisProp,
                                                ref int nNextRow)
        {
            // Lays out a property with no stored value. Its element count comes from the label
            // list: the pending definition's when the property itself is being added or changed,
            // otherwise the stored IProperty's. A property with no labels gets a single row.
            IApedProperty apedProperty = thisProp.ApedProperty;
			IProperty iProperty = (IProperty)apedProperty.Property;
			string strPropName = thisProp.PropName;
			string strPropDesc = "";
			IUnitRow[] unitsset = null;
			int nCount = 1;
            string[] labelList = null;
            // bProperty = true for newly added property
            if (apedProperty.bProperty == ApedChangeType.Add ||
                apedProperty.bProperty == ApedChangeType.Change)
			{
				strPropDesc = apedProperty.Description;
                unitsset = (IUnitRow[])apedProperty.UnitsTypeList;
                labelList = (string[])apedProperty.LabelList;
			}
			else
			{
				strPropDesc = iProperty.Description;
				// .Property attribute might come as null 
				if (iProperty.UnitsTypeList != null)
				{
					unitsset = iProperty.UnitsTypeList;
				}
                if (iProperty.LabelList != null && iProperty.LabelList.Length != 0)
                {
                    labelList = iProperty.LabelList;
                }
			}
			if (labelList != null && labelList.Length != 0)
			{
				nCount = labelList.Length;
			}
			int nCurrentRow = nNextRow;
            myHashPropertyOffsets[strPropName] = nCurrentRow;

			// Same row arithmetic as DealWithExistingProperty.
			if (nCount > 1)
			{
                myHashPropertyElements[strPropName] = nCount;
				gridControl1.RowCount = nNextRow + nCount;
				nNextRow = nNextRow + nCount + 1; // if more than one element, then leave one space after heading
			}
			else
			{
                myHashPropertyElements[strPropName] = 1;
				gridControl1.RowCount = nNextRow;
				nNextRow = nNextRow + 1;
			}
            DealWithProperty(thisProp);
		}

        // Handler for Paste and Undo
        private void DealWithProperty(ApedGUIProperty thisProp)
        {
            // Buttons are set first, because DealWithRowProperty reads buttonRemove's caption to
            // decide whether removed cells are greyed. The rows are drawn only for a property
            // placed by the latest Show* pass; for any other property only the buttons change.
            SetButtons(thisProp);
			string propName = thisProp.PropName;
            if (myHashPropertyOffsets.ContainsKey(propName) && myHashPropertyElements.ContainsKey(propName))
            {
                int nCurrentRow = (int)myHashPropertyOffsets[propName];
                int nCount = (int)myHashPropertyElements[propName];

                DealWithRowProperty(thisProp, nCurrentRow, nCount);
            }
        }
		private void DealWithRowProperty(ApedGUIProperty thisProp,
			int nPropOffset, int iCount)
		{
			// Fills one property's heading row, element rows and attribute cells from the stored
			// value and the pending edits. Colours are blue for added or changed, red for marked
			// removal and plain for unchanged. The stored value may be null for a new property.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			IApedProperty apedProperty = thisProp.ApedProperty;
			IProperty iProperty = (IProperty)apedProperty.Property;
			string strPropName = thisProp.PropName;
			string strDatabanks = apedPropertyValue.Databank.Name;
			string strCompound = ((ICompound)apedPropertyValue.Compounds).Compound1Name;
			// The group box title names the property, compound and databank, for example "Vp for
			// WATER in DB1".
			string strPropTitle = strPropName + " for " + strCompound + " in " + strDatabanks;
			groupBoxView.Text = strPropTitle;
			string strPropDesc = "";
			IUnitRow[] unitsset = null;
            string[] labelList = null;

            // bProperty = ApedChangeType.Add for newly added property
            if (apedProperty.bProperty == ApedChangeType.Add ||
                apedProperty.bProperty == ApedChangeType.Change)
			{
				// When the definition itself has pending edits, the pending description, units and
				// labels are shown instead of the stored ones.
				strPropDesc = apedProperty.Description;
                unitsset = (IUnitRow[])apedProperty.UnitsTypeList;
                labelList = (string[])apedProperty.LabelList;
			}
			else
			{
				strPropDesc = iProperty.Description;
				// .Property attribute might come as null 
				if (iProperty.UnitsTypeList != null)
				{
					unitsset = iProperty.UnitsTypeList;
				}
				if (iProperty.LabelList != null)
				{
					labelList = iProperty.LabelList;
				}
			}

			gridControl1[nPropOffset, nPropertyNameCol].Style.Value = strPropName;
			gridControl1[nPropOffset, nPropertyDescCol].Style.Value = strPropDesc;
            // Shows the default unit of the first units entry, or a blank when the definition
            // lists none.
            if (unitsset != null && unitsset.Length != 0)
            {
                string strUnits = unitsset[0].DefaultUOM;
                gridControl1[nPropOffset, nPropertyUnitsCol].Style.Value = strUnits;
            }
            else
            {
                gridControl1[nPropOffset, nPropertyUnitsCol].Style.Value = "";
            }
			
			// here is to show editted value first
			// cannot guarantee: 
            // 1. editted property value is the same as the one in the current gateway
            // or 2. editted property has same number of elements as the one in the current gateway
			double[] dblOriginalValue = null;
			// Chooses the arrays to show from the value flag. Add shows the pending array alone
			// and Change shows both. Remove shows the stored array, and so does NoChange when a
			// stored value exists.
			double[] dblEdittedValue = null;
            // ApedChangeType.Add for newly added property
			if (apedPropertyValue.bValue == ApedChangeType.Add)
			{
				dblEdittedValue = (double[])apedPropertyValue.Value;
			}
            // the ApedChangeType.Change, the new edited value
			else if (apedPropertyValue.bValue == ApedChangeType.Change)
			{
				dblOriginalValue = (double[])iPropertyValue.Value;
				dblEdittedValue = (double[])apedPropertyValue.Value;
			}
            // ApedChangeType.Remove, show the original value
			else if (apedPropertyValue.bValue == ApedChangeType.Remove)
			{
				dblOriginalValue = (double[])iPropertyValue.Value;
			}
            // don't change the value and show the original one 
			else if (apedPropertyValue.bValue == ApedChangeType.NoChange && iPropertyValue != null)
			{
				dblOriginalValue = (double[])iPropertyValue.Value;
			}

            // Vector layout. The heading's value cell holds "-", the expanded marker that the
            // click handlers toggle with "+" to hide or show the element rows. Each element gets
            // its own row under the heading.
            if (iCount > 1)
			{
                gridControl1[nPropOffset, nPropertyValCol].Style.Value = "-";
                for (int n = 0; n < iCount; n++)
				{
                    int nRowOffset = n + 1;
                    int nRow = nPropOffset + nRowOffset;
					// Element rows are described by their label, or by their one-based position
					// when the label is blank; labels ["T1", "", "T3"] show T1, 2 and T3. Without
					// any label list, the description cells stay blank.
					if (labelList != null) // if databanks have labels for different elements of such property
					{
                        if (labelList[n] != null && labelList[n] != "")
						{
                            if (!ApedGlobal.IsEmpty(labelList[n].ToString()))
							{
                                gridControl1[nRow, nPropertyDescCol].Style.Value = labelList[n].ToString();
							}
							else
							{
                                gridControl1[nRow, nPropertyDescCol].Style.Value = nRowOffset.ToString();
							}
						}
						else
						{
                            gridControl1[nRow, nPropertyDescCol].Style.Value = nRowOffset.ToString();
						}
					}
				
					// if newly added, then show up the new value on the first column always
					if (apedPropertyValue.bValue == ApedChangeType.Add)
					{
						// Entered elements of an added vector are shown in blue, and missing ones
						// are blank.
						if (dblEdittedValue[n] != DMISS) // not empty
						{
							if (dblEdittedValue[n] != ZERO)
							{
                                gridControl1[nRow, nPropertyValCol].Style.Value = dblEdittedValue[n].ToString();
							}
							else
							{
                                gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
							}
                            gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.Color.Blue;
						}
						else // value appeared to be empty
						{
                            gridControl1[nRow, nPropertyValCol].Style.Value = "";
                            gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
						}
					}
					else if (apedPropertyValue.bValue == ApedChangeType.Change)
					{
						// For a changed vector, an element equal to the stored one is plain. An
						// element set to -DMISS shows the stored number in red, as marked for
						// removal. Any other difference shows the new number in blue. Zero prints
						// as "0.0" throughout.
						if (dblEdittedValue[n] == dblOriginalValue[n])
						{
							if (dblOriginalValue[n] != DMISS)
							{
								if (dblOriginalValue[n] != ZERO)
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = dblOriginalValue[n].ToString();
								}
								else
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
								}
							}
							else
							{
                                gridControl1[nRow, nPropertyValCol].Style.Value = "";
							}
                            gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
						}
						else if (dblEdittedValue[n] != dblOriginalValue[n])
						{
							if (dblEdittedValue[n] == -DMISS) // changed to empty cell
							{
								if (dblOriginalValue[n] != ZERO)
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = dblOriginalValue[n].ToString();
								}
								else
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
								}
                                gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.Color.Red;
							}
							else // changed property value
							{
								if (dblEdittedValue[n] != ZERO)
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = dblEdittedValue[n].ToString();
								}
								else
								{
                                    gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
								}
                                gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.Color.Blue;
							}
						}
					}
                    else if (apedPropertyValue.bValue == ApedChangeType.Remove)
                    {
                        // A removed vector shows its stored elements in red, with missing ones
                        // blank.
                        if (dblOriginalValue[n] != DMISS)
                        {
                            if (dblOriginalValue[n] != ZERO)
                            {
                                gridControl1[nRow, nPropertyValCol].Style.Value = dblOriginalValue[n].ToString();
                            }
                            else
                            {
                                gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
                            }
                            gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            gridControl1[nRow, nPropertyValCol].Style.Value = "";
                            gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                        }
                    }
                    else if (apedPropertyValue.bValue == ApedChangeType.NoChange)
                    {
                        // Unchanged elements show the stored numbers plainly, or blanks when no
                        // stored value exists.
                        if (dblOriginalValue != null)
                        {
                            if (dblOriginalValue[n] != DMISS)
                            {
                                if (dblOriginalValue[n] != ZERO)
                                {
                                    gridControl1[nRow, nPropertyValCol].Style.Value = dblOriginalValue[n].ToString();
                                }
                                else
                                {
                                    gridControl1[nRow, nPropertyValCol].Style.Value = RZERO;
                                }
                            }
                            else
                            {
                                gridControl1[nRow, nPropertyValCol].Style.Value = "";
                            }
                        }
                        else
                        {
                            gridControl1[nRow, nPropertyValCol].Style.Value = "";
                        }

                        gridControl1[nRow, nPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }

                    // While a removal is pending (the Remove button reads "Restore"), the value
                    // cells are greyed and disabled, so the value cannot be typed over until it is
                    // restored. Otherwise the cells are white and editable.
                    if (apedPropertyValue.bValue == ApedChangeType.Remove && this.buttonRemove.Text == "Restore")
                    {
                        gridControl1[nRow, nPropertyValCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                        gridControl1[nRow, nPropertyValCol].Style.Enabled = false;
                    }
                    else
                    {
                        gridControl1[nRow, nPropertyValCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
                        gridControl1[nRow, nPropertyValCol].Style.Enabled = true;
                    }
				}
			}
            else
            {
                // Scalar layout: the single value sits on the heading row itself and follows the
                // same colour rule as a vector element.
                if (apedPropertyValue.bValue == ApedChangeType.Add)
                {
                    if (dblEdittedValue[0] != ZERO)
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = dblEdittedValue[0].ToString();
                    }
                    else
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = RZERO;
                    }
                    gridControl1[nPropOffset, nPropertyValCol].Style.TextColor = System.Drawing.Color.Blue;
                }
                else if (apedPropertyValue.bValue == ApedChangeType.Change)
                {
                    if (dblEdittedValue[0] != ZERO)
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = dblEdittedValue[0].ToString();
                    }
                    else
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = RZERO;
                    }
                    gridControl1[nPropOffset, nPropertyValCol].Style.TextColor = System.Drawing.Color.Blue;
                }
                else if (apedPropertyValue.bValue == ApedChangeType.Remove)
                {
                    if (dblOriginalValue[0] != ZERO)
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = dblOriginalValue[0].ToString();
                    }
                    else
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = RZERO;
                    }
                    gridControl1[nPropOffset, nPropertyValCol].Style.TextColor = System.Drawing.Color.Red;
                }
                else if (apedPropertyValue.bValue == ApedChangeType.NoChange)
                {
                    if (dblOriginalValue != null)
                    {
                        if (dblOriginalValue[0] != ZERO)
                        {
                            gridControl1[nPropOffset, nPropertyValCol].Style.Value = dblOriginalValue[0].ToString();
                        }
                        else
                        {
                            gridControl1[nPropOffset, nPropertyValCol].Style.Value = RZERO;
                        }
                    }
                    else
                    {
                        gridControl1[nPropOffset, nPropertyValCol].Style.Value = "";
                    }
                    gridControl1[nPropOffset, nPropertyValCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                }

                if (apedPropertyValue.bValue == ApedChangeType.Remove && this.buttonRemove.Text == "Restore")
                {
                    gridControl1[nPropOffset, nPropertyValCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
                    gridControl1[nPropOffset, nPropertyValCol].Style.Enabled = false;
                }
                else
                {
                    gridControl1[nPropOffset, nPropertyValCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
                    gridControl1[nPropOffset, nPropertyValCol].Style.Enabled = true;
                }
            }

			// here is to deal with the rest of attributes for each property
			if ((iPropertyValue == null && apedPropertyValue.bValue == ApedChangeType.NoChange) ||
                (iPropertyValue != null && apedPropertyValue.bValue == ApedChangeType.Remove))
            {
				// Reached when there is no value to attach attributes to: neither a stored value
				// nor a pending one, or a stored value marked for removal. Every attribute cell is
				// blanked, greyed and disabled, and drawing stops here. SetPropertyChangeType1
				// discards attribute edits under the same condition.
				gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Value = "";
				gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
				gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Enabled = false;

				gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Value = "";
				gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
				gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Enabled = false;

				gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Value = "";
				gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
				gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Enabled = false;

				gridControl1[nPropOffset, nPropertyCitationCol].Style.Value = "";
				gridControl1[nPropOffset, nPropertyCitationCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
				gridControl1[nPropOffset, nPropertyCitationCol].Style.Enabled = false;

				gridControl1[nPropOffset, nPropertyNoteCol].Style.Value = "";
				gridControl1[nPropOffset, nPropertyNoteCol].Style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
				gridControl1[nPropOffset, nPropertyNoteCol].Style.Enabled = false;

				groupBoxDescription.Text = "";
				textBoxDescription.Lines = arrEmptyStrArray;

				return;
			}

			// StdUncertainty
			string strAttrValue = "";
            // Each text attribute follows one pattern. A pending addition or change shows the
            // pending text in blue, a pending removal shows the stored text in red, and no change
            // shows the stored text plainly. The cell is then made white and editable.
            if (apedPropertyValue.bUncertainty == ApedChangeType.Add || apedPropertyValue.bUncertainty == ApedChangeType.Change)
			{
                if (apedPropertyValue.Uncertainty != null)
				{
                    strAttrValue = apedPropertyValue.Uncertainty.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.Color.Blue;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bUncertainty == ApedChangeType.Remove)
			{
                if (iPropertyValue.Uncertainty != null && iPropertyValue.Uncertainty != "")
				{
                    strAttrValue = iPropertyValue.Uncertainty.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.Color.Red;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bUncertainty == ApedChangeType.NoChange)
			{
                if (iPropertyValue != null)
				{
                    if (iPropertyValue.Uncertainty != null && iPropertyValue.Uncertainty != "")
					{
                        strAttrValue = iPropertyValue.Uncertainty.ToString();
					}
				}
                gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
			gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Value = strAttrValue;
			gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
			gridControl1[nPropOffset, nPropertyUncertaintyCol].Style.Enabled = true;

			// DataSourceType
			strAttrValue = "";
            // Data source type, same pattern as the uncertainty.
            if (apedPropertyValue.bDataSourceType == ApedChangeType.Add || apedPropertyValue.bDataSourceType == ApedChangeType.Change)
			{
                if (apedPropertyValue.DataSourceType != null)
				{
                    strAttrValue = apedPropertyValue.DataSourceType.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.Color.Blue;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bDataSourceType == ApedChangeType.Remove)
			{
                if (iPropertyValue.DataSourceType != null && iPropertyValue.DataSourceType != "")
				{
                    strAttrValue = iPropertyValue.DataSourceType.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.Color.Red;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bDataSourceType == ApedChangeType.NoChange)
			{
                if (iPropertyValue != null)
				{
                    if (iPropertyValue.DataSourceType != null && iPropertyValue.DataSourceType != "")
					{
                        strAttrValue = iPropertyValue.DataSourceType.ToString();
					}
				}
                gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
            gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Value = strAttrValue;
			gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
			gridControl1[nPropOffset, nPropertyDataSourceTypeCol].Style.Enabled = true;

			// Uncertainty Source
			strAttrValue = "";
            // Uncertainty source, same pattern as the uncertainty.
            if (apedPropertyValue.bUncertaintySource == ApedChangeType.Add || apedPropertyValue.bUncertaintySource == ApedChangeType.Change)
			{
                if (apedPropertyValue.UncertaintySource != null)
				{
                    strAttrValue = apedPropertyValue.UncertaintySource.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.Color.Blue;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bUncertaintySource == ApedChangeType.Remove)
			{
                if (iPropertyValue.UncertaintySource != null && iPropertyValue.UncertaintySource != "")
				{
                    strAttrValue = iPropertyValue.UncertaintySource.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.Color.Red;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bUncertaintySource == ApedChangeType.NoChange)
			{
                if (iPropertyValue != null)
				{
					if (iPropertyValue.UncertaintySource != null && iPropertyValue.UncertaintySource != "")
					{
						strAttrValue = iPropertyValue.UncertaintySource.ToString();
					}
				}
                gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
            gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Value = strAttrValue;
			gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
			gridControl1[nPropOffset, nPropertyUncertaintySourceCol].Style.Enabled = true;

            // Citation
			strAttrValue = "";
			// deal with both citation list and citation because there might be some values already exist in old version of data, etc.
            if (apedPropertyValue.bCitation == ApedChangeType.Add || apedPropertyValue.bCitation == ApedChangeType.Change)
			{
                // Citations are not edited in the grid. The citation object or list behind the
                // current state is kept in myHashPropertyCitations, so a click on the value cell
                // can show it in the description pane. That is the pending citation for an
                // addition or change, the stored one for a removal, and the stored list when
                // unchanged and non-empty.
                IApedCitation iApedCitation = (IApedCitation)apedPropertyValue.Citation;
                gridControl1[nPropOffset, nPropertyCitationCol].Style.TextColor = System.Drawing.Color.Blue;
				ApedSharedMethods.GetCitationTitle(iApedCitation, out strAttrValue);
				myHashPropertyCitations[strPropName] = iApedCitation;
			}
            else if (apedPropertyValue.bCitation == ApedChangeType.Remove)
			{
				ICitation iCitation = iPropertyValue.Citation;
                gridControl1[nPropOffset, nPropertyCitationCol].Style.TextColor = System.Drawing.Color.Red;
				ApedSharedMethods.GetCitationTitle(iCitation, out strAttrValue);
				myHashPropertyCitations[strPropName] = iCitation;
			}
            else if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
			{
                if (iPropertyValue != null)
				{
					if (iPropertyValue.CitationList != null && iPropertyValue.CitationList.Count > 0)
                    {
						strAttrValue = "Modify Citation...";
						ArrayList iCitations = iPropertyValue.CitationList;
						myHashPropertyCitations[strPropName] = iCitations;
                    }
                    else
                    {
						strAttrValue = "Add Citation...";
                    }
				}
                gridControl1[nPropOffset, nPropertyCitationCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
			if (strAttrValue == "")
			{
				strAttrValue = "Add Citation...";
			}
			else
			{
				strAttrValue = "Modify Citation...";
			}
            // The Citation cell ends blank and disabled, whichever branch ran above.
            gridControl1[nPropOffset, nPropertyCitationCol].Style.Value = "";
			gridControl1[nPropOffset, nPropertyCitationCol].Style.Enabled = false;

			// Note
			strAttrValue = "";
            // Note, same pattern as the other attributes for choosing the text and colour.
            if (apedPropertyValue.bNote == ApedChangeType.Add || apedPropertyValue.bNote == ApedChangeType.Change)
			{
                if (apedPropertyValue.Note != null)
				{
                    strAttrValue = apedPropertyValue.Note.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyNoteCol].Style.TextColor = System.Drawing.Color.Blue;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyNoteCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bNote == ApedChangeType.Remove)
			{
                if (iPropertyValue.Notes != null && iPropertyValue.Notes != "")
				{
                    strAttrValue = iPropertyValue.Notes.ToString();
				}
				if (strAttrValue != "")
				{
                    gridControl1[nPropOffset, nPropertyNoteCol].Style.TextColor = System.Drawing.Color.Red;
				}
				else
				{
                    gridControl1[nPropOffset, nPropertyNoteCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
				}
			}
            else if (apedPropertyValue.bNote == ApedChangeType.NoChange)
			{
                if (iPropertyValue != null && iPropertyValue.Notes != "" && iPropertyValue.Notes != null)
				{
                    strAttrValue = iPropertyValue.Notes.ToString();
				}
                gridControl1[nPropOffset, nPropertyNoteCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
			}
			string strAttr = "";
			// The full note goes into myHashPropertyNotes for the description pane, while the cell
			// shows its first five characters and "...". So "Measured at 25 C" shows "Measu...",
			// "abc" shows "abc...", and no note shows "Add Note...".
			if (strAttrValue != "") // add note... or modify note...
			{
				if (strAttrValue.Length > 5)
				{
					strAttr = strAttrValue.Remove(5, (strAttrValue.Length - 5)) + "...";
				}
				else
				{
					strAttr = strAttrValue + "...";
				}
				myHashPropertyNotes[strPropName] = strAttrValue;
			}
			else
			{
				strAttr = "Add Note...";
			}
            gridControl1[nPropOffset, nPropertyNoteCol].Style.Value = strAttr;
			gridControl1[nPropOffset, nPropertyNoteCol].Style.Interior = OGBrush.OGSolidBrush(Color.White);
			// The Note cell stays disabled; notes are typed in the description pane opened by the
			// left-click handler.
			gridControl1[nPropOffset, nPropertyNoteCol].Style.Enabled = false;
		}
		#endregion
		#endregion

		

		#region // View Gridview EventHandler stuffs
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			// Runs when the grid is ready. It turns off numbered headers, freezes the title row
			// and sizes the grid to the title row plus one data row over ten columns. It then
			// writes the column titles and greys every column until a property is drawn.
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			// set frozen rows and columns
			gridControl1.FrozenRows = mynTitile;
			gridControl1.HeaderRows = mynTitile;

            // With mybShow false, row 0 and column 0 stay visible; row 0 is the title row.
            gridControl1.HideCols(0, 0, mybShow);
            gridControl1.HideRows(0, 0, mybShow);

            // The layout code treats RowCount as the index of the last row, so 1 leaves the title
            // row and one data row.
            gridControl1.RowCount = 1;
			gridControl1.ColCount = 10;

			SetGridColumnWidth();

			gridControl1[mynTitile, nPropertyNameCol].Style.Value = sPropertyNameCol;
			gridControl1[mynTitile, nPropertyDescCol].Style.Value = sPropertyDescCol;
			gridControl1[mynTitile, nPropertyValCol].Style.Value = sPropertyValCol;
			gridControl1[mynTitile, nPropertyUnitsCol].Style.Value = sPropertyUnitsCol;
			gridControl1[mynTitile, nPropertyUncertaintyCol].Style.Value = sPropertyUncertaintyCol;
			gridControl1[mynTitile, nPropertyDataSourceTypeCol].Style.Value = sPropertyDataTypeCol;
			gridControl1[mynTitile, nPropertyUncertaintySourceCol].Style.Value = sPropertySourceTypeCol;
			gridControl1[mynTitile, nPropertyCitationCol].Style.Value = sPropertyCitationCol;
			gridControl1[mynTitile, nPropertyNoteCol].Style.Value = sPropertyNoteCol;

			SetReadyOnly(gridControl1.ColCount);
		}

        public void SetGridColumnWidth()
        {
            // Delegates column widths to ApedSharedMethods, which receives the grid by reference.
            ApedSharedMethods.SetGridColumnWidth(ref gridControl1);
        }

		private void SetReadyOnly(int nCols)
		{
			// Greys and disables whole columns 1 to nCols in every row; column 0 is left as it is.
			Range range = Range.Cols(1, nCols);
			Stingray.Grid.Style style = new Stingray.Grid.Style();
			style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			style.Enabled = false;
			gridControl1.SetStyleRange(range, style);
		}

		// MouseEvent stuffs
		#region //  MouseEvent stuffs
        // When it cause the grid to redraw.
		private void gridControl1_Click(object sender, System.EventArgs e)
		{
            // Repaints the grid, the owning tab control and this panel after a click.
            gridControl1.Refresh();
			TabControl.Refresh();
			this.Refresh();
		}


		private void gridControl1_Resize(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e) // after the cell gets editted
		{
            // Checks run in order. First, the edit event that follows a grid copy, cut, paste or
            // undo is consumed and skipped. Next, redraws inside ShowView are ignored. Last,
            // invalid edits, the title row, rows past the end and columns outside 1 to 10 are
            // rejected.
            if (myContextMenu != GridContextMenu.Unknown) // it's context menu handles
            {
                myContextMenu = GridContextMenu.Unknown;
                return;
            }
			if (!mybEnd)
			{
				return;
			}
			if (!e.IsValid)
			{
				return;
			}
			// Rows 1 to RowCount are the data rows, since RowCount is the last row index.
			if (e.Row <= 0 || e.Row > gridControl1.RowCount)
			{
				return;
			}
			if (e.Col < 1 || e.Col > 10)
			{
				return;
			}
			// Any accepted edit raises the global edit flag, which OnCancelChangedApedProperties
			// later reads.
			if (ApedGlobal.bEdit == false)
			{
				ApedGlobal.bEdit = true;
			}
			// Indexes are re-read from the titles before any column comparison below.
			SetViewColumnIndex();

			string strPropName = gridControl1[e.Row, nPropertyNameCol].Style.Value;
			// An empty name cell marks an element row of a vector, whose owning property must be
			// searched for. A filled name cell is a heading row and is handled as a scalar or
			// attribute edit.
			if (strPropName == "")
			{
				EditVectorProperty(e, ref strPropName);
				mybChange = true;
			}
			else
			{
				EditScalarProperty(e);
				mybChange = true;
			}
			// The vector search leaves the name empty when it could not find the owner; nothing
			// more is done then.
			if (strPropName == "")
			{
				return;
			}
			// make the change to the Vector Property value if any of the elements is changed
			ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
			// After the value or attribute is updated, the overall change type is recomputed and
			// the matching press flag cleared, so Add or Change can be pressed for the new edit.
			// The property's rows are then redrawn.
			SetPropertyChangeType1(thisProp);
			SetPressChange(thisProp);
			DealWithProperty(thisProp);
		}

		private void EditVectorProperty(Stingray.Grid.EndEditingEventArgs e, ref string propName) // because of change text colors, timebase & vectorProperty
		{
			// Only the value column of an element row is editable in this path.
			if (e.Col == nPropertyValCol)
			{
                int nRow = e.Row;
				// Finds the owning property by walking headings from the first data row, each time
				// jumping past the rows its RowUpdate uses: one row for a scalar, or heading plus
				// elements for a vector. With scalar A on row 1 and three-element vector B on row
				// 2, editing row 4 skips A (1 + 1 = 2 < 4), reaches B on row 2 (2 + 3 = 5, not
				// below 4) and stops with element index 4 - 2 - 1 = 1. The walk assumes the last
				// Show* pass laid properties out consecutively.
				int nPropOffset = mynTitile + 1;
                // find the propName for the current cell
                propName = gridControl1[nPropOffset, nPropertyNameCol].Style.Value;
				ApedGUIProperty thisProp = null;
				int iCount = 0;
				int nNextRow = nRow;
				do 
				{
                    thisProp = (ApedGUIProperty)myCompoundEditedProperties[propName];
					// A heading whose name is not in the current list ends the edit without
					// changes.
					if (thisProp == null) // something wrong with this cell anyway
					{
						TabControl.Refresh();
						this.Refresh();
						return; // yes, stop here
					}
                    iCount = nPropOffset + thisProp.RowUpdate; // RowUpdate = Count
					if (iCount < nRow)
					{
                        if (thisProp.RowUpdate == 1)
						{
							nNextRow--;
                            nPropOffset = iCount;
						}
						else
						{
                            nNextRow -= (thisProp.RowUpdate + 1);
                            nPropOffset += (thisProp.RowUpdate + 1);
						}
						
                        propName = gridControl1[nPropOffset, nPropertyNameCol].Style.Value;
					}
				}
				while (iCount < nRow);

                IPropertyValue iPropertyValue = null;
				double[] dblOriginalValue = null;
				if (thisProp.PropertyValue != null)
				{
					iPropertyValue = (IPropertyValue)thisProp.PropertyValue;
					dblOriginalValue = (double[])iPropertyValue.Value;
				}

				IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
				double[] dblEdittedValue = (double[])apedPropertyValue.Value;
				// When no pending array exists yet, one is created. It is a copy of the stored
				// array or, without a stored value, an array of missing markers sized by the label
				// list of the pending definition or the stored property.
				if (dblEdittedValue == null) //create value array storage for vector
				{
					if (dblOriginalValue == null)
					{
						// get element count from Property, because value is empty
						IApedProperty iApedProperty = apedPropertyValue.ApedProperty;
						string[] labelSet = null;
						if (iApedProperty.Property == null)
						{
							labelSet = (string[])iApedProperty.LabelList;
						}
						else
						{
							IProperty iProperty = (IProperty)iApedProperty.Property;
							labelSet = iProperty.LabelList;
						}
						dblEdittedValue = new double[labelSet.Length];
						for (int m = 0; m < dblEdittedValue.Length; m++)
						{
							dblEdittedValue[m] = DMISS; // empty everywhere
						}
					}
					else
					{
						dblEdittedValue = new double[dblOriginalValue.Length];
						dblOriginalValue.CopyTo(dblEdittedValue, 0);
					}
				}
				int nIndex = nRow - nPropOffset - 1;
				string strValue = gridControl1[e.Row, e.Col].Style.Value;
				if (strValue != "")
				{
					double dblValue = 0;
					try
					{
						dblValue = System.Convert.ToDouble(strValue);
					}
					catch (System.OverflowException)
					{
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[nIndex].ToString() != RMISS)
							{
								if (dblOriginalValue[nIndex] != ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[nIndex].ToString();
								}
								else
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = "";
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					catch (System.FormatException)
					{
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[nIndex].ToString() != RMISS)
							{
								if (dblOriginalValue[nIndex] != ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[nIndex].ToString();
								}
								else
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = "";
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					// if it's the missing-value marker then restore the original value
					if (dblValue == DMISS || dblValue == -DMISS)
					{
						// Typing either marker value is treated like invalid text, so the markers
						// cannot be entered directly.
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[nIndex].ToString() != RMISS)
							{
								if (dblOriginalValue[nIndex] != ZERO)
								{
                                    gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[nIndex].ToString();
								}
								else
								{
                                    gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
							}
							else
							{
                                gridControl1[e.Row, e.Col].Style.Value = "";
							}
						}
						else
						{
                            gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					// With a stored value, typing the stored number back clears a plain change. A
					// cell shown in red, marked for removal, keeps its mark when the stored number
					// is retyped; typing any other number over it cancels the removal and shows
					// the stored number again. Otherwise the new number becomes the pending
					// element, shown in blue.
					if (dblOriginalValue != null)
					{
						if (dblValue == dblOriginalValue[nIndex])
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
							{
								dblEdittedValue[nIndex] = dblOriginalValue[nIndex];
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							}
						}
						else
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								dblEdittedValue[nIndex] = dblOriginalValue[nIndex];
								if (dblOriginalValue[nIndex] != ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[nIndex].ToString();
								}
								else
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							}
							else
							{
								// change sign of 0
								if (dblValue == -ZERO)
								{
									// -0.0 compares equal to 0.0, so this test is true for either
									// zero and stores positive zero, which then displays as "0.0".
									dblValue =  ZERO;
								}
								dblEdittedValue[nIndex] = dblValue;
								if (dblValue == ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
							}
						}
					}
					else
					{
						// Without a stored value, any number typed is a new element.
						if (dblValue == -ZERO)
						{
							dblValue =  ZERO;
						}
						dblEdittedValue[nIndex] = dblValue;
						if (dblValue == ZERO)
						{
							gridControl1[e.Row, e.Col].Style.Value = RZERO;
						}
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
					}
				}
				else
					// for changing an existing value to an empty one
				{
					// Clearing an element. Without a stored value, the element simply becomes
					// missing. With one, a non-missing stored element cannot be cleared here: the
					// warning points to the Remove button and the stored number is put back. An
					// already missing stored element stays missing.
					if (iPropertyValue == null) // ignore this changed value
					{
						dblEdittedValue[nIndex] = DMISS;
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
					}
					else
					{
						// give user some hint to use "Remove" button to remove value for dependent property
						if (dblOriginalValue[nIndex].ToString() != RMISS)
						{
							string strMessage = "To remove values from a Temperature-dependent property, use \"Remove\" button";
							MessageBox.Show(strMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							if (dblOriginalValue[nIndex] != ZERO)
							{
								gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[nIndex].ToString();
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = RZERO;
							}
                            // Sends a node update for this database through
                            // ApedGlobal.DataManager, then returns with the pending array
                            // unchanged.
                            ApedGlobal.DataManager.Update(ApedUpdateType.Node, TabControl.ApedDatabase.Name);
							return;
						}
						dblEdittedValue[nIndex] = DMISS;
                        gridControl1[e.Row, e.Col].Style.Value = "";
                        gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
					}
				}
				apedPropertyValue.Value = dblEdittedValue;
				// Classifies the whole vector. It counts as removed only when every element
				// present in either array is -DMISS in the pending one. Stored [1, 2] with pending
				// [-DMISS, -DMISS] is a removal, and a position missing in both arrays is ignored.
				// Without a stored value, it is never a removal.
				bool bRemoved = true;
				if (dblOriginalValue != null)
				{
					for (int k = 0; k < dblEdittedValue.Length; k++)
					{
						if (dblOriginalValue[k] != DMISS || dblEdittedValue[k] != DMISS)
						{
							if (dblEdittedValue[k] != -DMISS)
							{
								bRemoved = false;
								break;
							}
						}
					}
				}
				else
				{
					bRemoved = false;
				}
				if (bRemoved) // Property got removed
				{
					apedPropertyValue.bValue = ApedChangeType.Remove;
				}
				else // compare for, Changed and NoChange
				{
					// Otherwise, any differing present element makes it a change. Stored [300,
					// 310] edited to [300, 305] is a change, and typing 310 back returns it to no
					// change with the pending array set back to null.
					if (dblOriginalValue != null)
					{
						bool bChanged = false;
						for (int m = 0; m < dblEdittedValue.Length; m++)
						{
                            if (dblOriginalValue[m] != DMISS || dblEdittedValue[m] != DMISS)
                            {
                                if (dblEdittedValue[m] != dblOriginalValue[m])
                                {
                                    bChanged = true;
                                    break;
                                }
                            }
						}
						if (bChanged) // changed
						{
							apedPropertyValue.bValue = ApedChangeType.Change;
						}
						else // no change
						{
							apedPropertyValue.Value = null; // set back to null if not changed
							apedPropertyValue.bValue = ApedChangeType.NoChange;
						}
					}
					else
					{
						// Without a stored value, any non-missing element makes it an addition; an
						// all-missing array counts as no change.
						bool bAll = false;
						for (int m = 0; m < dblEdittedValue.Length; m++)
						{
							if (dblEdittedValue[m] != DMISS)
							{
								bAll = true;
								break;
							}
						}
						if (bAll) // values added
						{
							apedPropertyValue.bValue = ApedChangeType.Add;
						}
						else // no change
						{
							apedPropertyValue.Value = null; // set back to null if not changed
							apedPropertyValue.bValue = ApedChangeType.NoChange;
						}
					}
				}
                // Stores the updated pending value back on the GUI property and in the current
                // list.
                thisProp.ApedPropertyValue = apedPropertyValue;
                // save changes
                myCompoundEditedProperties[thisProp.PropName] = thisProp;
            }
            gridControl1.Refresh();
        }

		private void EditScalarProperty(Stingray.Grid.EndEditingEventArgs e)
		{
			// find out the property first
			string strPropName = gridControl1[e.Row, nPropertyNameCol].Style.Value;
			// Heading-row edit: the property is found by the name on the edited row, and a name
			// not in the list is ignored.
			ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
			if (thisProp == null)
			{
				return;
			}
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			// this is for scaler property only (a little bit different from vector values)
			if (e.Col == nPropertyValCol)
			{
				// first to get the original value(if any)
				double[] dblOriginalValue = null;
				// The scalar value path mirrors the vector one on a single element.
				if (iPropertyValue != null)
				{
					dblOriginalValue = (double[])iPropertyValue.Value;
				}

				Double[] dblEdittedValue = (double[])apedPropertyValue.Value;
				// When no edit is pending yet, starts from the stored value, or from the missing
				// marker when there is none.
				if (dblEdittedValue == null) // not changed
				{
					dblEdittedValue = new double[1]; // 1 element for scaler value property
					if (dblOriginalValue == null)
					{
						dblEdittedValue[0] = DMISS;
					}
					else
					{
						dblEdittedValue[0] = dblOriginalValue[0];
					}
				}

				string strValue = gridControl1[e.Row, e.Col].Style.Value;
				if (strValue != "")
				{
					double dblValue = 0;
					try
					{
						// Invalid or out-of-range text, and the two marker values, put the stored
						// value or a blank back and leave the pending value alone.
						dblValue = System.Convert.ToDouble(strValue);
					}
					catch (System.OverflowException)
					{
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[0] != ZERO)
							{
								gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[0].ToString();
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = RZERO;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					catch (System.FormatException)
					{
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[0] != ZERO)
							{
								gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[0].ToString();
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = RZERO;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					// if it's the missing-value marker then restore the original value
					if (dblValue == DMISS || dblValue == -DMISS)
					{
						if (dblOriginalValue != null)
						{
							if (dblOriginalValue[0] != ZERO)
							{
								gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[0].ToString();
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = RZERO;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.Value = "";
						}
						return;
					}
					// Same rules as a vector element. Retyping the stored number clears a plain
					// change, and typing over a red cell cancels the removal. Any other number
					// becomes the pending value in blue, with zero stored as positive zero.
					if (dblOriginalValue != null)
					{
						if (dblValue == dblOriginalValue[0])
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
							{
								dblEdittedValue[0] = dblOriginalValue[0];								
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							}
						}
						else
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								dblEdittedValue[0] = dblOriginalValue[0];
								if (dblOriginalValue[0] != ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[0].ToString();
								}
								else
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							}
							else
							{
								// change sign of 0
								if (dblValue == -ZERO)
								{
									dblValue =  ZERO;
								}
								dblEdittedValue[0] = dblValue;
								if (dblValue == ZERO)
								{
									gridControl1[e.Row, e.Col].Style.Value = RZERO;
								}
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
							}
						}
					}
					else
					{
						// change sign of 0
						if (dblValue == -ZERO)
						{
							dblValue =  ZERO;
						}
						dblEdittedValue[0] = dblValue;
						if (dblValue == ZERO)
						{
							gridControl1[e.Row, e.Col].Style.Value = RZERO;
						}
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
					}
				}
				else
					// for changing an existing value to an empty one
				{
					// Clearing the cell. Without a stored value, the pending value becomes
					// missing. With a non-missing stored value, clearing toggles removal: the
					// first clear shows the stored number in red and stores -DMISS, and a second
					// clear of the red cell restores it. A stored value that is itself the missing
					// marker is simply blanked.
					if (iPropertyValue == null) // ignore this changed value
					{
						dblEdittedValue[0] = DMISS;
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
					}
					else // Remove property
					{
						if (dblOriginalValue[0].ToString() != RMISS)
						{
							if (dblOriginalValue[0] != ZERO)
							{
								gridControl1[e.Row, e.Col].Style.Value = dblOriginalValue[0].ToString();
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.Value = RZERO;
							}
							// this is for toggle value removal
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								dblEdittedValue[0] = dblOriginalValue[0];
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
							}
							else
							{
								dblEdittedValue[0] = -DMISS;
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Red;
							}
						}
						else // revert the changes
						{
							dblEdittedValue[0] = DMISS;
							gridControl1[e.Row, e.Col].Style.Value = "";
							gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.SystemColors.ControlText;
						}
					}
				}

				apedPropertyValue.Value = dblEdittedValue;

				// Classification: -DMISS over a stored value is a removal. Otherwise, a value
				// equal to the stored one is no change, with the pending value reset to null, and
				// a different one is a change. Without a stored value, a non-missing entry is an
				// addition.
				bool bRemoved = false;
				if (dblOriginalValue !=  null)
				{
					if (dblEdittedValue[0] == -DMISS)
					{
						bRemoved = true;
					}
				}
				
				if (bRemoved) // Property got removed
				{
					apedPropertyValue.bValue = ApedChangeType.Remove;
				}
				else // compare for, Changed and NoChange
				{
					if (dblOriginalValue != null)
					{
						if (dblEdittedValue[0] == dblOriginalValue[0])
						{
							apedPropertyValue.Value = null; // set back to null if not changed
							apedPropertyValue.bValue = ApedChangeType.NoChange;
						}
						else
						{
							apedPropertyValue.bValue = ApedChangeType.Change;
						}
					}
					else
					{
						if (dblEdittedValue[0] != DMISS)
						{
							apedPropertyValue.bValue = ApedChangeType.Add;
						}
						else // no change
						{
							apedPropertyValue.Value = null; // set back to null if not changed
							apedPropertyValue.bValue = ApedChangeType.NoChange;
						}
					}
				}
			}
			else if (e.Col == nPropertyUncertaintyCol)
			{
				// Attribute cells compare the typed text with the stored text. With a stored
				// uncertainty of "0.5", typing "0.7" turns blue and records a change, clearing the
				// cell puts "0.5" back in red and records a removal, and clearing again returns it
				// to plain with no change. Typing the stored text into a plain cell records no
				// change and keeps the pending text empty.
				string strAttrValue = "";
                if (iPropertyValue != null)
				{
					if (iPropertyValue.Uncertainty != null && iPropertyValue.Uncertainty != "")
					{
						strAttrValue = iPropertyValue.Uncertainty;
					}
				}
				string strNewAttrValue = gridControl1[e.Row, e.Col].Style.Value;
				if (strNewAttrValue != "")
				{
					if (strAttrValue != "")
					{
						if (strNewAttrValue == strAttrValue)
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
							}
						}
						else
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
								apedPropertyValue.bUncertainty = ApedChangeType.Change;
							}
						}
					}
					else
					{
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
						apedPropertyValue.bUncertainty = ApedChangeType.Add;
					}
				}
				else
				{
					if (iPropertyValue == null)
					{
						gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
						apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
					}
					else
					{
						if (strAttrValue != "")
						{
							gridControl1[e.Row, e.Col].Style.Value = strAttrValue;
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
								apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Red;
								apedPropertyValue.bUncertainty = ApedChangeType.Remove;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
							apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
						}
					}
				}
				// The pending text stays empty when the entry returned to the stored state or
				// cancelled a removal.
				apedPropertyValue.Uncertainty = strNewAttrValue;
			}
			else if (e.Col == nPropertyDataSourceTypeCol)
			{
				// Data source type, same rules as the uncertainty.
				string strAttrValue = "";
                if (iPropertyValue != null)
				{
					if (iPropertyValue.DataSourceType != null && iPropertyValue.DataSourceType != "")
					{
						strAttrValue = iPropertyValue.DataSourceType;
					}
				}
				string strNewAttrValue = gridControl1[e.Row, e.Col].Style.Value;
				if (strNewAttrValue != "")
				{
					if (strAttrValue != "")
					{
						if (strNewAttrValue == strAttrValue)
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor =  SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
							}
						}
						else
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor =  SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
								apedPropertyValue.bDataSourceType = ApedChangeType.Change;
							}
						}
					}
					else
					{
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
						apedPropertyValue.bDataSourceType = ApedChangeType.Add;
					}
				}
				else
				{
					if (iPropertyValue == null)
					{
						gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
						apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
					}
					else
					{
						if (strAttrValue != "")
						{
							gridControl1[e.Row, e.Col].Style.Value = strAttrValue;
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
								apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Red;
								apedPropertyValue.bDataSourceType = ApedChangeType.Remove;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
							apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
						}
					}
				}
				apedPropertyValue.DataSourceType = strNewAttrValue;
			}
			else if (e.Col == nPropertyUncertaintySourceCol)
			{
				// Uncertainty source, same rules as the uncertainty.
				string strAttrValue = "";
                if (iPropertyValue != null)
				{
					if (iPropertyValue.UncertaintySource != null && iPropertyValue.UncertaintySource != "")
					{
						strAttrValue = iPropertyValue.UncertaintySource;
					}
				}
				string strNewAttrValue = gridControl1[e.Row, e.Col].Style.Value;
				if (strNewAttrValue != "")
				{
					if (strAttrValue != "")
					{
						if (strNewAttrValue == strAttrValue)
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor != System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor =  SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
							}
						}
						else
						{
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor =  SystemColors.ControlText;
								strNewAttrValue = "";
								apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
								apedPropertyValue.bUncertaintySource = ApedChangeType.Change;
							}
						}
					}
					else
					{
						gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Blue;
						apedPropertyValue.bUncertaintySource = ApedChangeType.Add;
					}
				}
				else
				{
					if (iPropertyValue == null)
					{
						gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
						apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
					}
					else
					{
						if (strAttrValue != "")
						{
							gridControl1[e.Row, e.Col].Style.Value = strAttrValue;
							if (gridControl1[e.Row, e.Col].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
								apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[e.Row, e.Col].Style.TextColor = System.Drawing.Color.Red;
								apedPropertyValue.bUncertaintySource = ApedChangeType.Remove;
							}
						}
						else
						{
							gridControl1[e.Row, e.Col].Style.TextColor = SystemColors.ControlText;
							apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
						}
					}
				}
				apedPropertyValue.UncertaintySource = strNewAttrValue;
			}
			// finall get the change saved
			thisProp.ApedPropertyValue = apedPropertyValue;
			// Writes the updated property back into the current list, which is also the cached
			// list for the pair.
			myCompoundEditedProperties[thisProp.PropName] = thisProp;

			gridControl1.Refresh();
		}

		private void gridControl1_RButtonClickedRowCol(object sender, RButtonClickedRowColEventArgs e)
		{
			// A right-click on a vector heading marker expands or collapses every vector at once;
			// elsewhere it opens the Copy and Paste menu.
			SetViewColumnIndex();

            // show the "+"/"-" line for the vector property
            if (gridControl1[e.Row, e.Col].Style.Value == "+")
            {
                // when e.Row here is "+" means user is trying to "Expand All"
                int nCount;
                // "+" marks a collapsed vector. Each one found is switched to "-" and its element
                // rows shown, using the element count from the layout table; the loop covers every
                // row down to the last.
                for (int nRow = (mynTitile + 1); nRow <= gridControl1.RowCount; nRow++)
                {
                    string strPropName = gridControl1[nRow, nPropertyNameCol].Style.Value.ToString();
                    if (strPropName != "")
                    {
                        nCount = (int)myHashPropertyElements[strPropName];
                        if (gridControl1[nRow, nPropertyValCol].Style.Value == "+")
                        {
                            gridControl1[nRow, nPropertyValCol].Style.Value = "-";
                            gridControl1.HideRows(nRow + 1, nRow + nCount, false);
                        }
                    }
                }
            }
            else if (gridControl1[e.Row, e.Col].Style.Value == "-")
            {
                // when e.Row here is "-" means user is trying to "Collapse All"
                int nCount;
                // "-" does the reverse, collapsing every expanded vector.
                for (int nRow = (mynTitile + 1); nRow <= gridControl1.RowCount; nRow++)
                {
                    string strPropName = gridControl1[nRow, nPropertyNameCol].Style.Value.ToString();
                    if (strPropName != "")
                    {
                        nCount = (int)myHashPropertyElements[strPropName];
                        if (gridControl1[nRow, nPropertyValCol].Style.Value == "-")
                        {
                            gridControl1[nRow, nPropertyValCol].Style.Value = "+";
                            gridControl1.HideRows(nRow + 1, nRow + nCount, true);
                        }
                    }
                }
            }
            else
            {
                // Only editable cells, those drawn with a white interior, get the menu. Cells
                // greyed by SetReadyOnly or by a pending removal get none.
                if (gridControl1[e.Row, e.Col].Style.Interior.ForeColor == Color.White)
                {
                    // Copy needs text in the clicked cell.
                    if (string.IsNullOrEmpty(gridControl1[e.Row, e.Col].Style.Value))
                    {
                        copyToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        copyToolStripMenuItem.Enabled = true;
                    }
                    // Paste is offered when the clipboard holds Unicode text, or when text stashed
                    // by the Ctrl+V handler exists. In the second case the stash is put back on
                    // the clipboard so the grid's paste can use it.
                    System.Windows.Forms.DataFormats.Format myFormat = Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText) ? DataFormats.GetFormat(DataFormats.UnicodeText) : null;
                    
                    if (myFormat != null)
                    {
                        pasteToolStripMenuItem.Enabled = true;
                    }
                    else if (GlobalControl.ClipboardData != null)
                    {
                        object myData = GlobalControl.ClipboardData;
                        Clipboard.SetData(DataFormats.GetFormat(DataFormats.UnicodeText).Name, myData);
                        pasteToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        pasteToolStripMenuItem.Enabled = false;
                    }
                    // The menu opens at the click point, relative to the grid.
                    contextMenuStrip1.Show((Control)sender, ((Stingray.Grid.ButtonClickedRowColEventArgs)e).Point.X,
                                                    ((Stingray.Grid.ButtonClickedRowColEventArgs)e).Point.Y);
                }
            }
		}
		
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e) 
		{
            // Copy is enabled for the Value title cell and disabled for every other left click.
            // The rest of the handler ignores the title row and rows past the end.
            if (e.Row == 0 && e.Col == nPropertyValCol)
            {
                copyToolStripMenuItem.Enabled = true; // to copy header "Value"
            }
            else
            {
                copyToolStripMenuItem.Enabled = false;
            }

			if (e.Row <= mynTitile || e.Row > gridControl1.RowCount)
			{
				return;
			}

			SetViewColumnIndex();
			
			// Unbinds the description box from any note before the pane's text is changed below,
			// so assigning Lines does not write into a note.
			nSelectedCol = -1;
			// Heading rows carry the property name. Element rows of a vector have an empty name
			// and are handled further down.
			string propName = gridControl1[e.Row, nPropertyNameCol].Style.Value.ToString();
			if (propName != "")
			{
				IPropertyValue iPropertyValue = null;
				IApedPropertyValue apedPropertyValue = null;
				ApedGUIProperty guiProperty = null;
				if (myCompoundEditedProperties.ContainsKey(propName))
				{
					guiProperty = (ApedGUIProperty)myCompoundEditedProperties[propName];
					if (guiProperty.PropertyValue != null)
					{
						iPropertyValue = (IPropertyValue)guiProperty.PropertyValue;
					}
					if (guiProperty.ApedPropertyValue != null)
					{
						apedPropertyValue = guiProperty.ApedPropertyValue;
					}
				}
				if (e.Col == nPropertyValCol)
				{
                    // On a vector heading the marker toggles: "+" becomes "-" and shows the
                    // element rows, and "-" becomes "+" and hides them.
                    if (gridControl1[e.Row, e.Col].Style.Value == "+" || gridControl1[e.Row, e.Col].Style.Value == "-")
					{
						int nCount = (int)myHashPropertyElements[propName];
						if (gridControl1[e.Row, e.Col].Style.Value == "+")
						{
                            gridControl1[e.Row, e.Col].Style.Value = "-";
                            gridControl1.HideRows(e.Row + 1, e.Row + nCount, false);
						}
						else if (gridControl1[e.Row, e.Col].Style.Value == "-")
						{
                            gridControl1[e.Row, e.Col].Style.Value = "+";
                            gridControl1.HideRows(e.Row + 1, e.Row + nCount, true);
						}
					}

					// The description pane shows the citation cached by the last draw: the stored
					// list when the citation is unchanged, the stored citation for a removal, and
					// the pending one otherwise.
					if (myHashPropertyCitations.ContainsKey(propName))
					{
						if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
						{
							ArrayList iCitations = (ArrayList)myHashPropertyCitations[propName];
							ShowICitationList(propName, iCitations);
						}
						else if (apedPropertyValue.bCitation == ApedChangeType.Remove)
						{
							ShowICitation(propName, (ICitation)myHashPropertyCitations[propName]);
						}
						else
						{
							IApedCitation apedCitation = (IApedCitation)myHashPropertyCitations[propName];
							ShowApedCitation(propName, apedCitation);
						}
					}
					else
					{
						groupBoxDescription.Text = "";
						textBoxDescription.Lines = arrEmptyStrArray;
					}
				}
				else if (e.Col == nPropertyCitationCol)
				{
					// Citation clicks do nothing here.
					return;
				}
				else if (e.Col == nPropertyNoteCol)
				{
					// Notes are editable only when the property has a value to attach them to;
					// this is the same condition that greys the attribute cells.
					if ((iPropertyValue == null && apedPropertyValue.bValue == ApedChangeType.NoChange) ||
						(iPropertyValue != null && apedPropertyValue.bValue == ApedChangeType.Remove))
					{
						return;
					}
					if (ApedGlobal.bEdit == false)
					{
						ApedGlobal.bEdit = true;
					}

					mybNote = true;
					mybCitation = false;
					
					// Opens the description box for the note, limited to 256 characters.
					textBoxDescription.MaxLength = 256;
					groupBoxDescription.Text = "Notes for " + propName + " (Limit to 256 characters)";
					textBoxDescription.Enabled = true;
					bool bTextAvail = false;
					// The existing note is loaded while nSelectedCol is still -1, so TextChanged
					// ignores it. Only after the cell is bound below does typing update the note.
					if (myHashPropertyNotes.ContainsKey(propName))
					{
						string[] strValues = new string[1];
						strValues[0] = myHashPropertyNotes[propName].ToString();
						textBoxDescription.Lines = strValues;
					}
					else
					{
						textBoxDescription.Lines = arrEmptyStrArray;
						bTextAvail = true;
					}
					textBoxDescription.BackColor = System.Drawing.SystemColors.Window;
					nSelectedCol = nPropertyNoteCol;
					nSelectedRow = e.Row;
					textBoxDescription.Focus();
					// Puts the caret after the existing text.
					textBoxDescription.Select(textBoxDescription.Text.Length, 0);
				}
				else if (e.Col == nPropertyHistoryCol)
				{
				}
				else // all other columns
				{
					// Other columns just blank the description pane.
					groupBoxDescription.Text = "";
					textBoxDescription.Lines = arrEmptyStrArray;
				}
				gridControl1.Refresh();
				TabControl.Refresh();
				this.Refresh();
			}
			// if it's the value column, then find the corresponding property name
			else if (e.Col == nPropertyValCol)
			{
				// An element row's value cell shows the citation of its owner. The owner is the
				// nearest heading above, meaning the first row upward whose name cell is filled.
				for (int i = e.Row - 1; i >= 1; i--)
				{
					if (gridControl1[i, nPropertyNameCol].Style.Value != "")
					{
						string strPropName = gridControl1[i, nPropertyNameCol].Style.Value.ToString();
						IPropertyValue iPropertyValue = null;
						IApedPropertyValue apedPropertyValue = null;
						ApedGUIProperty guiProperty = null;
						if (myCompoundEditedProperties.ContainsKey(strPropName))
						{
							guiProperty = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
							if (guiProperty.PropertyValue != null)
							{
								iPropertyValue = (IPropertyValue)guiProperty.PropertyValue;
							}
							if (guiProperty.ApedPropertyValue != null)
							{
								apedPropertyValue = guiProperty.ApedPropertyValue;
							}
						}
						if (myHashPropertyCitations.ContainsKey(strPropName))
						{
							if (apedPropertyValue.bCitation == ApedChangeType.NoChange)
							{
								ArrayList iCitations = (ArrayList)myHashPropertyCitations[strPropName];
								ShowICitationList(strPropName, iCitations);
							}
							else if (apedPropertyValue.bCitation == ApedChangeType.Remove)
							{
								ShowICitation(strPropName, (ICitation)myHashPropertyCitations[strPropName]);
							}
							else
							{
								IApedCitation apedCitation = (IApedCitation)myHashPropertyCitations[strPropName];
								ShowApedCitation(strPropName, apedCitation);
							}
						}
						else
						{
							groupBoxDescription.Text = "";
							textBoxDescription.Lines = arrEmptyStrArray;
						}
						// Stops at that first heading.
						return;
					}
				}
			}
			else
			{
				groupBoxDescription.Text = "";
				textBoxDescription.Lines = arrEmptyStrArray;
			}
		}

		private void ShowICitation(string propName, ICitation iCitation)
		{
			// Shows one citation as a single line, formatted by ApedSharedMethods.
			groupBoxDescription.Text = "Citation for " + propName;
            string[] strValues = new string[1];
            string strCitationString;
            ApedSharedMethods.GetCitationString(iCitation, out strCitationString);
            strValues[0] = strCitationString;
            textBoxDescription.Lines = strValues;
		}

		private void ShowICitationList(string propName, ArrayList citationList)
		{
			// Joins all citations on one line, separated by "; " with a full stop after the last
			// when there are several; citations a, b and c give "a; b; c.". A single citation is
			// shown as formatted, without the full stop.
			groupBoxDescription.Text = "Citation for " + propName + " (Each citataion is separated by ';'.)";
			string[] displayCitations = new string[1];
			string displayValue = "";
			int i = 0;
			for (int k = 0; k < citationList.Count; k++)
			{
				string strCitation;
				ApedSharedMethods.GetCitationString((ICitation)citationList[k], out strCitation);
				if (citationList.Count == 1) // only one citation
				{
					displayValue = strCitation;
				}
				else
				{
					i++;
					if (i < citationList.Count)
					{
						displayValue = displayValue + strCitation + "; ";
					}
					else
					{
						displayValue = displayValue + strCitation + ".";
					}
				}
			}
			displayCitations[0] = displayValue;
			textBoxDescription.Lines = displayCitations;
		}

		private void ShowApedCitation(string propName, IApedCitation apedCitation)
		{
			groupBoxDescription.Text = "Citation for " + propName;
			string[] strValues = new string[1];
			string strCitationString;
			ApedSharedMethods.GetCitationString(apedCitation, out strCitationString);
			strValues[0] = strCitationString;
			textBoxDescription.Lines = strValues;
		}

		private void ShowCitationForm(SortedList apedCitations)
		{
            // Shows the citation dialog modally for the given citations, then repaints and sends a
            // node update through ApedGlobal.DataManager.
            ApedCitationForm citationForm = new ApedCitationForm(apedCitations, TabControl.ApedDatabase);
			if (citationForm != null)
			{
				citationForm.ShowDialog();
				this.Refresh();
                ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
			}
		}

		private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
		{
		}

		private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{
		}

		#endregion


		#region // IApedEdit Members

		private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
		{
			// Scrolling repaints the owning tab control and this panel.
			TabControl.Refresh();
			this.Refresh();
		}

		private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
		{
			TabControl.Refresh();
			this.Refresh();
		}

		private void gridControl1_ClickedButtonRowCol(object sender, ClickedButtonRowColEventArgs e)
		{
			
		}

		// undo/cut/copy/paste events on the grid
		#region // copy, cut, paste, undo
		private void gridControl1_Copy(object sender, EventArgs e)
		{
			// Each grid clipboard event records its kind, so that the EndEditing event it raises
			// is skipped.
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
		private void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void DealWithContextMenu()
		{
			// Processes a paste from the context menu for the current cell's row; it is the
			// counterpart of gridControl1_EndEditing for typed edits. Element rows go to
			// CheckVectorProperty and heading rows to CheckScalarProperty. The change type, press
			// flag and drawing are then updated the same way.
			if (ApedGlobal.bEdit == false)
			{
				ApedGlobal.bEdit = true;
			}
			SetViewColumnIndex();
            // The paste's target row comes from the grid's current cell rather than from an event
            // argument.
            Stingray.Grid.Cell currCell = gridControl1.CurrentCell;
            int nRow = currCell.Row;

			// find out the current prop grid
			string strPropName = gridControl1[nRow, nPropertyNameCol].Style.Value;
			if (string.IsNullOrEmpty(strPropName))
			{
				CheckVectorProperty(ref strPropName);
				mybChange = true;
			}
			else
			{
				CheckScalarProperty();
				mybChange = true;
			}
			// An empty name means the owning property was not found.
			if (strPropName == "")
			{
				return;
			}
			ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
			SetPropertyChangeType1(thisProp);
			SetPressChange(thisProp);
			DealWithProperty(thisProp);
		}

        /// <summary>
        /// Returns the last grid row used by the properties laid out by the last Show* pass.
        /// </summary>
        private int GetLaidOutRowCount()
        {
            // Starts from the first data row, so an empty layout returns that row. A vector ends
            // at its heading plus its element count and a scalar on its heading; scalar A on row 1
            // and three-element vector B on row 2 give 5. Both tables are keyed by the same
            // property names from one Show* pass.
            int nLastRow = mynTitile + 1;
            foreach (DictionaryEntry entry in myHashPropertyOffsets)
            {
                int nOffset = (int)entry.Value;
                int nElements = myHashPropertyElements.ContainsKey(entry.Key) ? (int)myHashPropertyElements[entry.Key] : 1;
                int nEndRow = (nElements > 1) ? nOffset + nElements : nOffset;
                if (nEndRow > nLastRow)
                {
                    nLastRow = nEndRow;
                }
            }
            return nLastRow;
        }

        private void CheckVectorProperty(ref string propName)
        {
            // Handles a paste into a vector element row. The owner is found with the same heading
            // walk as EditVectorProperty.
            Stingray.Grid.Cell currCell = gridControl1.CurrentCell;
            int nRow = currCell.Row;
            int nCol = currCell.Col;
            int nPropOffset = mynTitile + 1;
            // find propName for current cell
            propName = gridControl1[nPropOffset, nPropertyNameCol].Style.Value;
            ApedGUIProperty guiProp = null;
            int nCount = 0;
            // because the 'row' value indexed at real grid but not all the data rows
            int nNextRow = nRow;
            do
            {
                guiProp = (ApedGUIProperty)myCompoundEditedProperties[propName];
                if (guiProp == null)
                {
                    TabControl.Refresh();
                    this.Refresh();
                    return;
                }
                // nCount ends as the owner's last element row, the bottom of the ranges cleared
                // and re-read below.
                nCount = nPropOffset + guiProp.RowUpdate;
                if (nCount < nRow)
                {
                    // incase its row elements count is 1
                    if (guiProp.RowUpdate == 1)
                    {
                        nNextRow--;
                        nPropOffset = nCount;
                    }
                    else
                    {
                        nNextRow -= (guiProp.RowUpdate + 1);
                        nPropOffset += (guiProp.RowUpdate + 1);
                    }

                    propName = gridControl1[nPropOffset, nPropertyNameCol].Style.Value;
                }
            }
            while (nCount < nRow);

            IPropertyValue iProp = null;
            double[] dblOriginalValue = null;
            if (guiProp.PropertyValue != null)
            {
                iProp = (IPropertyValue)guiProp.PropertyValue;
                dblOriginalValue = (double[])iProp.Value;
            }

            IApedPropertyValue apedPropertyValue = guiProp.ApedPropertyValue;
            double[] dblEdittedValue = (double[])apedPropertyValue.Value;
            // When no pending array exists yet, one is created the same way as in
            // EditVectorProperty.
            if (dblEdittedValue == null) // not changed
            {
                if (dblOriginalValue == null)
                {
                    // get element count from Property, because value is empty
                    IApedProperty apedProp = apedPropertyValue.ApedProperty;
                    string[] labelSet = null;
                    if (apedProp.Property == null)
                    {
                        labelSet = (string[])apedProp.LabelList;
                    }
                    else
                    {
                        IProperty iProperty = (IProperty)apedProp.Property;
                        labelSet = iProperty.LabelList;
                    }
                    dblEdittedValue = new double[labelSet.Length];
                    for (int n = 0; n < dblEdittedValue.Length; n++)
                    {
                        dblEdittedValue[n] = DMISS;
                    }

                }
                else
                {
                    dblEdittedValue = new double[dblOriginalValue.Length];
                    dblOriginalValue.CopyTo(dblEdittedValue, 0);
                }
            }

            // get new count of rows
            int nRowCounts = gridControl1.RowCount;
            int nColCounts = gridControl1.ColCount;
            // Rows past the last laid-out property, added by a paste that ran over, are
            // removed. Columns past nLastCol are removed too.
            int nLaidOutRows = GetLaidOutRowCount();
            // A paste of several lines or columns can grow the grid; rows and columns beyond the
            // layout are dropped.
            if (nRowCounts > nLaidOutRows)
            {
                gridControl1.RowCount = nLaidOutRows; // get rid of extra rows
            }
            if (nColCounts > nLastCol)
            {
                gridControl1.ColCount = nLastCol; // sometimes the user hit on some extra columns so get rid of them anyway will be updated
            }
            // to clear the cells box of Stingray.Grid
            Range range = Range.Cells(nPropOffset + 1, nPropertyUnitsCol, nCount, nLastCol); // clear all extra columns
            // Clears the units column through the last column on the owner's element rows,
            // discarding pasted text that spilled sideways. The name, description and value
            // columns are kept.
            gridControl1.ClearCells(range);

            // work on the user edited values
            double[] dblTempEdValues = new double[dblEdittedValue.Length];
            // Element k is read from grid row nPropOffset + 1 + k, the rows under the vector's
            // heading. An empty or unparsable cell keeps the element's previous pending value.
            for (int nRow2 = nPropOffset + 1; nRow2 <= nCount; nRow2++)
            {
                // Reads element k from row nPropOffset + 1 + k in the current cell's column, so a
                // multi-line paste down the value column fills consecutive elements in one pass.
                int nElem = nRow2 - nPropOffset - 1;
                string strValue = gridControl1[nRow2, nCol].Style.Value;
                // An empty cell, or text that does not parse, keeps the element's previous pending
                // value and redraws it.
                if (string.IsNullOrEmpty(strValue))
                {
                    dblTempEdValues[nElem] = dblEdittedValue[nElem];
                    if (dblEdittedValue[nElem] == DMISS)
                    {
                        gridControl1[nRow2, nCol].Style.Value = "";
                    }
                    else
                    {
                        gridControl1[nRow2, nCol].Style.Value = dblEdittedValue[nElem].ToString();
                    }
                }
                else
                {
                    double dblValue = 0;
                    try
                    {
                        dblValue = System.Convert.ToDouble(strValue);
                        dblTempEdValues[nElem] = dblValue;
                    }
                    catch (System.OverflowException)
                    {
                        dblTempEdValues[nElem] = dblEdittedValue[nElem];
                        if (dblEdittedValue[nElem] == DMISS)
                        {
                            gridControl1[nRow2, nCol].Style.Value = "";
                        }
                        else
                        {
                            gridControl1[nRow2, nCol].Style.Value = dblEdittedValue[nElem].ToString();
                        }
                    }
                    catch (System.FormatException)
                    {
                        dblTempEdValues[nElem] = dblEdittedValue[nElem];
                        if (dblEdittedValue[nElem] == DMISS)
                        {
                            gridControl1[nRow2, nCol].Style.Value = "";
                        }
                        else
                        {
                            gridControl1[nRow2, nCol].Style.Value = dblEdittedValue[nElem].ToString();
                        }
                    }
                }
            }

            // here is to go to display value on grid or change text color
            for (int n = nPropOffset + 1; n <= nCount; n++)
            {
                // Copies the parsed values into the pending array and recolours each row. A number
                // equal to the stored one is plain and any other is blue. A missing element is
                // blanked: plain when the stored element was missing too, blue otherwise. For
                // stored [1, 5, 3] with "1", "2", "3" pasted, the second row turns blue.
                int nElem = n - nPropOffset - 1;
                dblEdittedValue[nElem] = dblTempEdValues[nElem];
                if (dblTempEdValues[nElem] != DMISS) // not empty
                {
                    if (dblOriginalValue != null && dblTempEdValues[nElem] == dblOriginalValue[nElem])
                    {
                        gridControl1[n, nCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        gridControl1[n, nCol].Style.TextColor = System.Drawing.Color.Blue;
                    }
                }
                else
                {
                    gridControl1[n, nCol].Style.Value = "";

                    if (dblOriginalValue != null && dblOriginalValue[nElem] == DMISS)
                    {
                        gridControl1[n, nCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        gridControl1[n, nCol].Style.TextColor = System.Drawing.Color.Blue;
                    }
                }
            }
            // Same classification as EditVectorProperty. All present elements at -DMISS is a
            // removal and any difference a change; without a stored value, any non-missing element
            // is an addition.
            apedPropertyValue.Value = dblEdittedValue;
            // check change types for each property
            bool bRemoved = true;
            if (dblOriginalValue != null)
            {
                for (int n = 0; n < dblEdittedValue.Length; n++)
                {
                    if (dblOriginalValue[n] != DMISS || dblEdittedValue[n] != DMISS)
                    {
                        if (dblEdittedValue[n] != -DMISS)
                        {
                            bRemoved = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                bRemoved = false;
            }
            if (bRemoved) // Property got removed
            {
                apedPropertyValue.bValue = ApedChangeType.Remove;
            }
            else // compare for, Changed and NoChange
            {
                if (dblOriginalValue != null)
                {
                    bool bChanged = false;
                    for (int n = 0; n < dblEdittedValue.Length; n++)
                    {
                        if (dblOriginalValue[n] != DMISS || dblEdittedValue[n] != DMISS)
                        {
                            if (dblEdittedValue[n] != dblOriginalValue[n])
                            {
                                bChanged = true;
                                break;
                            }
                        }
                    }
                    if (bChanged) // changed
                    {
                        apedPropertyValue.bValue = ApedChangeType.Change;
                    }
                    else // no change
                    {
                        apedPropertyValue.Value = null; // set back to null if not changed
                        apedPropertyValue.bValue = ApedChangeType.NoChange;
                    }
                }
                else
                {
                    bool bAll = false;
                    for (int n = 0; n < dblEdittedValue.Length; n++)
                    {
                        if (dblEdittedValue[n] != DMISS)
                        {
                            bAll = true;
                            break;
                        }
                    }
                    if (bAll) // values added
                    {
                        apedPropertyValue.bValue = ApedChangeType.Add;
                    }
                    else // no change
                    {
                        apedPropertyValue.Value = null; // set back to null if not changed
                        apedPropertyValue.bValue = ApedChangeType.NoChange;
                    }
                }
            }
            guiProp.ApedPropertyValue = apedPropertyValue;
            // get the change saved
            myCompoundEditedProperties[guiProp.PropName] = guiProp;
            gridControl1.Refresh();
        }

        private void CheckScalarProperty()
        {
            // Handles a paste onto a heading row. After trimming grid growth and clearing spilled
            // cells, the value is re-read when the paste started in the value column. All three
            // text attributes are always re-read from their cells, so a paste spanning several
            // columns is applied in one pass.
            Stingray.Grid.Cell currCell = gridControl1.CurrentCell;
            int nRow = currCell.Row;
            int nCol = currCell.Col;
            // find out the property first
            string strPropName = gridControl1[nRow, nPropertyNameCol].Style.Value;
            ApedGUIProperty guiProp = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
            if (guiProp == null)
            {
                return;
            }
            IApedPropertyValue apedPropertyValue = guiProp.ApedPropertyValue;
            IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
            // get new count of rows
            int nRowCounts = gridControl1.RowCount;
            int nColCounts = gridControl1.ColCount;
            // The grid is cut back to the rows of the properties laid out by the last Show* pass.
            int nLaidOutRows = GetLaidOutRowCount();
            if (nRowCounts > nLaidOutRows)
            {
                gridControl1.RowCount = nLaidOutRows; // get rid of extra rows that might be caused by vector property
            }

            if (nColCounts > nLastCol)
            {
                gridControl1.ColCount = nLastCol; // sometimes the user hit on some extra columns so get rid of them anyway will be updated
            }
            // to clear the cells box of Stingray.Grid
            Range range = null;
            // A vector heading loses pasted text in the citation and later columns of its own row,
            // and in the units and later columns of its element rows. A scalar loses it in the
            // citation and later columns, plus the units cell when the paste began at the value.
            if (guiProp.RowUpdate > 1)
            {
                range = Range.Cells(nRow, nPropertyCitationCol, nRow, nLastCol);
                gridControl1.ClearCells(range);
                range = Range.Cells(nRow + 1, nPropertyUnitsCol, nRow + guiProp.RowUpdate, nLastCol);
                gridControl1.ClearCells(range);
            }
            else
            {
                if (nCol == nPropertyValCol)
                {
                    range = Range.Cell(nRow, nPropertyUnitsCol);
                    gridControl1.ClearCells(range);
                }
                range = Range.Cells(nRow, nPropertyCitationCol, nRow, nLastCol);
                gridControl1.ClearCells(range);
            }

            if (nCol == nPropertyValCol)
            {
                double[] dblOriginalValue = null;
                if (iPropertyValue != null)
                {
                    dblOriginalValue = (double[])iPropertyValue.Value;
                }
                double[] dblEdittedValue = (double[])apedPropertyValue.Value;
                // When none is pending, the pending value starts from the stored value, or from
                // the missing marker.
                if (dblEdittedValue == null) // not changed
                {
                    dblEdittedValue = new double[1]; // 1 element for scaler value property
                    if (dblOriginalValue == null)
                    {
                        dblEdittedValue[0] = DMISS;
                    }
                    else
                    {
                        dblEdittedValue[0] = dblOriginalValue[0]; // no changes in fact
                    }
                }

                // for temporary usage, easy to be edit again and again
                double[] dblTempEdValue = new double[1];
                string strValue = gridControl1[nRow, nCol].Style.Value;
                // An empty or unparsable cell keeps the previous pending value and redraws it.
                if (string.IsNullOrEmpty(strValue))
                {
                    dblTempEdValue[0] = dblEdittedValue[0];
                    if (dblEdittedValue[0] == DMISS) // empty
                    {
                        gridControl1[nRow, nCol].Style.Value = "";
                    }
                    else
                    {
                        gridControl1[nRow, nCol].Style.Value = dblEdittedValue[0].ToString();
                    }
                }
                else
                {
                    double dblValue = 0;
                    try
                    {
                        dblValue = System.Convert.ToDouble(strValue);
                        dblTempEdValue[0] = dblValue;
                    }
                    catch (System.OverflowException)
                    {
                        dblTempEdValue[0] = dblEdittedValue[0];
                        if (dblEdittedValue[0] == DMISS)
                        {
                            gridControl1[nRow, nCol].Style.Value = "";
                        }
                        else
                        {
                            gridControl1[nRow, nCol].Style.Value = dblEdittedValue[0].ToString();
                        }
                    }
                    catch (System.FormatException)
                    {
                        dblTempEdValue[0] = dblEdittedValue[0];
                        if (dblEdittedValue[0] == DMISS)
                        {
                            gridControl1[nRow, nCol].Style.Value = "";
                        }
                        else
                        {
                            gridControl1[nRow, nCol].Style.Value = dblEdittedValue[0].ToString();
                        }
                    } 
                }
                dblEdittedValue[0] = dblTempEdValue[0];
                // A number equal to the stored value is plain and any other is blue. A missing
                // value is blanked, and it is plain only when the stored value is missing too.
                if (dblTempEdValue[0] != DMISS) // not empty
                {
                    if (dblOriginalValue != null && dblTempEdValue[0] == dblOriginalValue[0])
                    {
                        gridControl1[nRow, nCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        gridControl1[nRow, nCol].Style.TextColor = System.Drawing.Color.Blue;
                    }
                }
                else
                {
                    gridControl1[nRow, nCol].Style.Value = "";

                    if (dblOriginalValue != null && dblOriginalValue[0] == DMISS)
                    {
                        gridControl1[nRow, nCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        gridControl1[nRow, nCol].Style.TextColor = System.Drawing.Color.Blue;
                    }
                }

                apedPropertyValue.Value = dblEdittedValue;
                bool bRemoved = false;
                // Same classification as EditScalarProperty.
                if (dblOriginalValue != null && dblEdittedValue[0] == -DMISS)
                {
                    bRemoved = true;
                }

                if (bRemoved) // Property got removed
                {
                    apedPropertyValue.bValue = ApedChangeType.Remove;
                }
                else // compare for, Changed and NoChange
                {
                    if (dblOriginalValue != null)
                    {
                        if (dblEdittedValue[0] == dblOriginalValue[0])
                        {
                            apedPropertyValue.Value = null; // set back to null if not changed
                            apedPropertyValue.bValue = ApedChangeType.NoChange;
                        }
                        else
                        {
                            apedPropertyValue.bValue = ApedChangeType.Change;
                        }
                    }
                    else
                    {
                        if (dblEdittedValue[0] != DMISS)
                        {
                            apedPropertyValue.bValue = ApedChangeType.Add;
                        }
                        else // no change
                        {
                            apedPropertyValue.Value = null; // set back to null if not changed
                            apedPropertyValue.bValue = ApedChangeType.NoChange;
                        }
                    }
                }
            }

            // StdUncertainty
            string strValAttrValue = "";
            // The three attributes below are checked whatever column the paste began in, with the
            // same toggle rules as EditScalarProperty. Red cells keep or cancel a pending removal,
            // and empty cells over stored text mark it for removal.
            if (iPropertyValue != null)
            {
                if (iPropertyValue.Uncertainty != null && iPropertyValue.Uncertainty != "")
                {
                    strValAttrValue = iPropertyValue.Uncertainty;
                }
            }
            string strValAttrValueChanged = gridControl1[nRow, nPropertyUncertaintyCol].Style.Value;
            if (strValAttrValueChanged != "")
            {
                if (strValAttrValue != "")
                {
                    if (strValAttrValueChanged == strValAttrValue)
                    {
                        if (gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor != System.Drawing.Color.Red) // not toggle
                        {
                            gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strValAttrValueChanged = "";
                            apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                        }
                        // else :toggle on, need to change back and keep the same
                    }
                    else
                    {
                        if (gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor == System.Drawing.Color.Red) // toggle
                        {
                            gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strValAttrValueChanged = "";
                            apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                        }
                        // else: just change and need to change back
                        else
                        {
                            gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.Color.Blue;
                            apedPropertyValue.bUncertainty = ApedChangeType.Change;
                        }
                    }
                }
                else // not StdUncertainty but newly added
                {
                    gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.Color.Blue;
                    apedPropertyValue.bUncertainty = ApedChangeType.Add;
                }
            }
            else
            {
                if (iPropertyValue == null) // whatever on grid just ignore if not changed
                {
                    gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                }
                else
                {
                    if (strValAttrValue != "")
                    {
                        gridControl1[nRow, nPropertyUncertaintyCol].Style.Value = strValAttrValue;
                        if (gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor == System.Drawing.Color.Red)
                        {
                            gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                        }
                        else
                        {
                            gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.Color.Red;
                            apedPropertyValue.bUncertainty = ApedChangeType.Remove;
                        }
                    }
                    else
                    {
                        gridControl1[nRow, nPropertyUncertaintyCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                        apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                    }
                }
            }
            apedPropertyValue.Uncertainty = strValAttrValueChanged;

            // DataSourceType
            string strDataAttrValue = "";
            if (iPropertyValue != null)
            {
                if (iPropertyValue.DataSourceType != null && iPropertyValue.DataSourceType != "")
                {
                    strDataAttrValue = iPropertyValue.DataSourceType;
                }
            }
            string strDataAttrValueChanged = gridControl1[nRow, nPropertyDataSourceTypeCol].Style.Value;
            if (strDataAttrValueChanged != "")
            {
                if (strDataAttrValue != "")
                {
                    if (strDataAttrValueChanged == strDataAttrValue)
                    {
                        if (gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor != System.Drawing.Color.Red) // not toggle
                        {
                            gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strDataAttrValueChanged = "";
                            apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                        }
                        // else :toggle on, need to change back and keep the same
                    }
                    else
                    {
                        if (gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor == System.Drawing.Color.Red) // toggle
                        {
                            gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strDataAttrValueChanged = "";
                            apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                        }
                        // else: just change and need to change back
                        else
                        {
                            gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.Color.Blue;
                            apedPropertyValue.bDataSourceType = ApedChangeType.Change;
                        }
                    }
                }
                else // no DataSourceType yet but newly added
                {
                    gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.Color.Blue;
                    apedPropertyValue.bDataSourceType = ApedChangeType.Add;
                }
            }
            else
            {
                if (iPropertyValue == null) // whatever on grid just ignore if not changed
                {
                    gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                }
                else
                {
                    if (strDataAttrValue != "")
                    {
                        gridControl1[nRow, nPropertyDataSourceTypeCol].Style.Value = strDataAttrValue;
                        if (gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor == System.Drawing.Color.Red)
                        {
                            gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                        }
                        else
                        {
                            gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.Color.Red;
                            apedPropertyValue.bDataSourceType = ApedChangeType.Remove;
                        }
                    }
                    else
                    {
                        gridControl1[nRow, nPropertyDataSourceTypeCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                        apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                    }
                }
            }
            apedPropertyValue.DataSourceType = strDataAttrValueChanged;

            // UncertaintySource
            string strUSAttrValue = "";
            if (iPropertyValue != null)
            {
                if (iPropertyValue.UncertaintySource != null && iPropertyValue.UncertaintySource != "")
                {
                    strUSAttrValue = iPropertyValue.UncertaintySource;
                }
            }
            string strUSAttrValueChanged = gridControl1[nRow, nPropertyUncertaintySourceCol].Style.Value;
            if (strUSAttrValueChanged != "")
            {
                if (strUSAttrValue != "")
                {
                    if (strUSAttrValueChanged == strUSAttrValue)
                    {
                        if (gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor != System.Drawing.Color.Red) // not toggle
                        {
                            gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strUSAttrValueChanged = "";
                            apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                        }
                        // else :toggle on, need to change back and keep the same
                    }
                    else
                    {
                        if (gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor == System.Drawing.Color.Red) // toggle
                        {
                            gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            strUSAttrValueChanged = "";
                            apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                        }
                        // else: just change and need to change back
                        else
                        {
                            gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.Color.Blue;
                            apedPropertyValue.bUncertaintySource = ApedChangeType.Change;
                        }
                    }
                }
                else // no UncertaintySource yet but newly added
                {
                    gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.Color.Blue;
                    apedPropertyValue.bUncertaintySource = ApedChangeType.Add;
                }
            }
            else
            {
                if (iPropertyValue == null) // whatever on grid just ignore if not changed
                {
                    gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                    apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                }
                else
                {
                    if (strUSAttrValue != "")
                    {
                        gridControl1[nRow, nPropertyUncertaintySourceCol].Style.Value = strUSAttrValue;
                        if (gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor == System.Drawing.Color.Red)
                        {
                            gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                            apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                        }
                        else
                        {
                            gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.Color.Red;
                            apedPropertyValue.bUncertaintySource = ApedChangeType.Remove;
                        }
                    }
                    else
                    {
                        gridControl1[nRow, nPropertyUncertaintySourceCol].Style.TextColor = System.Drawing.SystemColors.ControlText;
                        apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                    }
                }
            }
            apedPropertyValue.UncertaintySource = strUSAttrValueChanged;

            // Writes the property back; the caller then recomputes the change type and redraws.
            guiProp.ApedPropertyValue = apedPropertyValue;
            // finall get the change saved
            myCompoundEditedProperties[guiProp.PropName] = guiProp;
            gridControl1.Refresh();
		}
		#endregion

		#endregion

		#region // Description EventHandler stuffs

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
			// Ignores text set while ShowView draws. Text is routed by the column bound in the
			// Note click handler; with no bound cell (nSelectedCol of -1), nothing happens.
			if (!mybEnd)
			{
				return;
			}
			if (nSelectedCol == nPropertyNoteCol)
			{
				// Trimmed text is applied on every change of the box, so each keystroke updates
				// the pending note and redraws the row.
				string strNewNote = textBoxDescription.Text.Trim();
				SetNewNote(strNewNote);
			}
			else if (nSelectedCol == nPropertyHistoryCol)
			{
				string strNewHistory = textBoxDescription.Text.Trim();
                SetNewHistory(strNewHistory);
			}
		}

        private void SetNewNote(string newNote)
        {
			// The property is found from the bound row's name cell. The same toggle rules as the
			// attribute columns decide the note's flag, using the Note cell's colour from the last
			// draw. With a stored note "old", typing "old!" records a change in blue, and retyping
			// "old" returns it to no change.
			string strPropName = gridControl1[nSelectedRow, nPropertyNameCol].Style.Value.ToString();
			if (strPropName != "" && myCompoundEditedProperties.ContainsKey(strPropName))
			{
				ApedGUIProperty thisProp = (ApedGUIProperty)myCompoundEditedProperties[strPropName];
				IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
				IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
				string strAttrValue = "";
                if (iPropertyValue != null)
				{
					if (iPropertyValue.Notes != null && iPropertyValue.Notes != "")
					{
						strAttrValue = iPropertyValue.Notes;
					}
				}
				if (newNote != "")
				{
					if (strAttrValue != "")
					{
						if (newNote == strAttrValue)
						{
							if (gridControl1[nSelectedRow, nSelectedCol].Style.TextColor != System.Drawing.Color.Red)
							{
								gridControl1[nSelectedRow, nSelectedCol].Style.TextColor =  SystemColors.ControlText;
								newNote = "";
								apedPropertyValue.bNote = ApedChangeType.NoChange;
							}
						}
						else
						{
							if (gridControl1[nSelectedRow, nSelectedCol].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[nSelectedRow, nSelectedCol].Style.TextColor =  SystemColors.ControlText;
								newNote = "";
								apedPropertyValue.bNote = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[nSelectedRow, nSelectedCol].Style.TextColor = System.Drawing.Color.Blue;
								apedPropertyValue.bNote = ApedChangeType.Change;
							}
						}
					}
					else
					{
						gridControl1[nSelectedRow, nSelectedCol].Style.TextColor = System.Drawing.Color.Blue;
						apedPropertyValue.bNote = ApedChangeType.Add;
					}
				}
				else
				{
					if (iPropertyValue == null)
					{
						gridControl1[nSelectedRow, nSelectedCol].Style.TextColor =  SystemColors.ControlText;
						apedPropertyValue.bNote = ApedChangeType.NoChange;
					}
					else
					{
						if (strAttrValue != "")
						{
							// Clearing the box when a stored note exists toggles removal, as in
							// the attribute columns, and writes the stored note into the cell.
							gridControl1[nSelectedRow, nSelectedCol].Style.Value = strAttrValue;
							if (gridControl1[nSelectedRow, nSelectedCol].Style.TextColor == System.Drawing.Color.Red)
							{
								gridControl1[nSelectedRow, nSelectedCol].Style.TextColor = SystemColors.ControlText;
								apedPropertyValue.bNote = ApedChangeType.NoChange;
							}
							else
							{
								gridControl1[nSelectedRow, nSelectedCol].Style.TextColor = System.Drawing.Color.Red;
								apedPropertyValue.bNote = ApedChangeType.Remove;
							}
						}
						else
						{
							gridControl1[nSelectedRow, nSelectedCol].Style.TextColor =  SystemColors.ControlText;
							apedPropertyValue.bNote = ApedChangeType.NoChange;
						}
					}
				}
				// A non-empty note is cached in full for reopening the pane. An empty one is
				// removed from the cache and stored as null.
				if (newNote != "")
				{
					myHashPropertyNotes[strPropName]  = newNote;
				}
				else
				{
					if (myHashPropertyNotes.ContainsKey(strPropName))
					{
						myHashPropertyNotes.Remove(strPropName);
					}
					newNote = null;
				}
				apedPropertyValue.Note = newNote;
				thisProp.ApedPropertyValue = apedPropertyValue;
				// Attribute-only edits can move the overall type between NoChange and Change, so
				// it is recomputed before the redraw.
				SetPropertyChangeType(thisProp);
				myCompoundEditedProperties[thisProp.PropName] = thisProp;
                // update display
				DealWithProperty(thisProp);
			}
        }

        private void SetNewHistory(string newHistory)
        {
        }

		#endregion


		#region // load, click and button EventHandler stuffs
		void ApedPureEditCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedPureEditCtl_Click(object sender, System.EventArgs e)
		{
			// Clicking the panel repaints the tab control and this panel.
			TabControl.Refresh();
			this.Refresh();
		}

		// apply and cancel button
		private void buttonViewChanges_Click(object sender, EventArgs e)
		{
			bool bShowDialog = false;
			// IsAnyPendingChanges also rebuilds this control's change records, so the dialog sees
			// current edits. The dialog opens when this control has records, the database reports
			// changed reactions, or ApedSharedMethods finds any changed property. Otherwise a
			// message says nothing is pending.
			if (IsAnyPendingChanges())
			{
				myViewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
				// Undo requests from the dialog come back through OnUndoSelectedChange. Every
				// click creates a new dialog and subscription.
				myViewChangesForm.apedViewChangesTabCtl1.UndoSelectedPurePropertyValues += new ApedClickEventHandler(OnUndoSelectedChange);
				myViewChangesForm.ShowDialog(this);
				bShowDialog = true;
			}
			else if (ApedSharedMethods.IsAnyPropertyChanged(this.TabControl.ApedDatabase))
            {
                myViewChangesForm = new ApedViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
                myViewChangesForm.apedViewChangesTabCtl1.UndoSelectedPurePropertyValues += new ApedClickEventHandler(OnUndoSelectedChange);
                myViewChangesForm.ShowDialog(this);
                bShowDialog = true;
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            }
            TabControl.Refresh();
			this.Refresh();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Saving rebuilds the records from pending edits and then forgets this control's
			// record keys. The records stay in the shared change list for later submission.
			if (IsAnyPendingChanges())
			{
				OnSaveChangedPropertiesToApedDatabase();
			}
			else 
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
			TabControl.Refresh();
			this.Refresh();
		}

		// ok button
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			bool bShowDialog = false;
			// Submit uses the same test as View Changes. After the submit dialog closes, a node
			// update is sent through ApedGlobal.DataManager; when no dialog was shown, the panel
			// is just repainted.
			if (IsAnyPendingChanges())
			{
				ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
				// When the submission is confirmed, OnSubmitOKClicked clears this control's change
				// tracking.
				submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
				submitForm.ShowDialog(this);
				bShowDialog = true;
			}
			else if (ApedSharedMethods.IsAnyPropertyChanged(this.TabControl.ApedDatabase))
            {
                ApedSubmitForm submitForm = new ApedSubmitForm(TabControl.Database, TabControl.ApedDatabase);
                submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
                submitForm.ShowDialog(this);
                bShowDialog = true;
            }
            else
            {
                MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
            }
            if (bShowDialog)
            {
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
			}
			else
			{
				TabControl.Refresh();
				this.Refresh();
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
            // Asks for confirmation only when this control has pending records or the database has
            // changed reactions.
            if (IsAnyPendingChanges())
			{
				string strMessage = "Are you sure you want to cancel all pending changes you made through this control?";
				DialogResult result = MessageBox.Show(strMessage, "Pending Changes",
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					// The global edit flag is cleared before the call, so
					// OnCancelChangedApedProperties takes its field-by-field branch. That branch
					// reverts each recorded property in place and removes its record from the
					// shared list.
					ApedGlobal.bEdit = false;
					OnCancelChangedApedProperties();
				}
			}
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
			TabControl.Refresh();
			this.Refresh();
		}

		// event handlers for parent form need to call here
		private void OnUndoSelectedChange(object sender, object changePropertyList)
		{
			// Forwards the dialog's selected undo items.
			OnUndoSelectedChangedApedProperties(changePropertyList);
		}

		private void OnSubmitOKClicked(object sender, object changedPropertyList)
		{
			// After a confirmed submit, drops this control's records and its references to the
			// shared list and the current property list. The next CreateAndSaveApedPropertyChange
			// fetches the shared list again.
			myChangedProperties.Clear();
			myAllChangedProperties = null;
			myCompoundEditedProperties = null;
		}

		#endregion
		#region // functions for acting with outside control
		private void SetPropertyChangeType1(ApedGUIProperty thisProp)
		{
			// Decides the property's overall change type after an edit or press. When no value
			// remains to carry attributes (no stored value and no pending one, or a stored value
			// marked for removal), every pending attribute, cached citation and cached note is
			// dropped. The overall type then becomes NoChange or Remove to match; otherwise
			// SetPropertyChangeType decides.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			if ((iPropertyValue == null && apedPropertyValue.bValue == ApedChangeType.NoChange) ||
                (iPropertyValue != null && apedPropertyValue.bValue == ApedChangeType.Remove))
			{
				string strPropName = thisProp.PropName;

                apedPropertyValue.Uncertainty = null;
                apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                apedPropertyValue.DataSourceType = null;
                apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                apedPropertyValue.UncertaintySource = null;
                apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                apedPropertyValue.Citation = null;
                apedPropertyValue.bCitation = ApedChangeType.NoChange;
                if (myHashPropertyCitations.ContainsKey(strPropName))
                {
                    myHashPropertyCitations.Remove(strPropName);
                }
                apedPropertyValue.Note = null;
                apedPropertyValue.bNote = ApedChangeType.NoChange;
                if (myHashPropertyNotes.ContainsKey(strPropName))
                {
                    myHashPropertyNotes.Remove(strPropName);
                }
                apedPropertyValue.History = null;
                apedPropertyValue.bHistory = ApedChangeType.NoChange;
				
				if (iPropertyValue == null && apedPropertyValue.bValue == ApedChangeType.NoChange)
				{
					thisProp.ChangeType = ApedChangeType.NoChange;
					apedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
				}
                else if (iPropertyValue != null && apedPropertyValue.bValue == ApedChangeType.Remove)
				{
					thisProp.ChangeType = ApedChangeType.Remove;
					apedPropertyValue.bPropertyValue = ApedChangeType.Remove;
				}
			}
			else // value changed or added
			{
				SetPropertyChangeType(thisProp);
			}
		}

		private void SetPropertyChangeType(ApedGUIProperty thisProp)
		{
			// A value addition, change or removal sets the overall type directly. Otherwise any
			// changed attribute makes it a change, for example an unchanged value with a newly
			// added note. bPropertyValue mirrors the result on the value object.
			string strPropName = thisProp.PropName;
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
            if (apedPropertyValue.bValue == ApedChangeType.Add ||
                apedPropertyValue.bValue == ApedChangeType.Change ||
                apedPropertyValue.bValue == ApedChangeType.Remove)
            {
                thisProp.ChangeType = apedPropertyValue.bValue;
                apedPropertyValue.bPropertyValue = apedPropertyValue.bValue;
            }
            else
            {
                if (ApedSharedMethods.IsAnyAttributeChanged(apedPropertyValue))
                {
                    thisProp.ChangeType = ApedChangeType.Change;
                    apedPropertyValue.bPropertyValue = ApedChangeType.Change;
                }
                else
                {
                    thisProp.ChangeType = ApedChangeType.NoChange;
                    apedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                }
            }
		}

		private void SetPropertyValueChangeType(ApedGUIProperty thisProp)
		{
			// Used by the Remove button. A Remove or NoChange overall type is copied onto the
			// value flags, while an Add or Change type leaves them as they are. Every attribute
			// edit, cached citation and note is discarded in all cases.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			string strPropName = thisProp.PropName;
			if (thisProp.ChangeType == ApedChangeType.Remove)
			{
                apedPropertyValue.bValue = ApedChangeType.Remove;
				apedPropertyValue.bPropertyValue = ApedChangeType.Remove;
			}
			if (thisProp.ChangeType == ApedChangeType.NoChange)
			{
				apedPropertyValue.bValue = ApedChangeType.NoChange;
				apedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
			}
			apedPropertyValue.Uncertainty = null;
			apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
			apedPropertyValue.DataSourceType = null;
			apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
			apedPropertyValue.UncertaintySource = null;
			apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
			apedPropertyValue.Citation = null;
			apedPropertyValue.bCitation = ApedChangeType.NoChange;
			if (myHashPropertyCitations.ContainsKey(strPropName))
			{
				myHashPropertyCitations.Remove(strPropName);
			}
			apedPropertyValue.Note = null;
			apedPropertyValue.bNote = ApedChangeType.NoChange;
			if (myHashPropertyNotes.ContainsKey(strPropName))
			{
				myHashPropertyNotes.Remove(strPropName);
			}
			apedPropertyValue.History = null;
			apedPropertyValue.bHistory = ApedChangeType.NoChange;
			thisProp.ApedPropertyValue = apedPropertyValue;
		}

		private void SetButtons(ApedGUIProperty thisProp)
		{
			// Sets the three buttons from the property's overall type. An addition enables Add
			// until pressed, and a change enables Change until pressed. A pending removal offers
			// only Restore. An unchanged property offers Remove only when a stored value exists.
			// buttonRemove_Click and DealWithRowProperty read the Remove caption chosen here.
			IApedPropertyValue apedPropertyValue = thisProp.ApedPropertyValue;
			// enable or disable button according to the newly selected property changeType
			if (thisProp.ChangeType == ApedChangeType.Add)
			{
				if (mybAddPress)
				{
					buttonAdd.Enabled = false;
				}
				else
				{
					buttonAdd.Enabled = true;
				}
				buttonChange.Enabled = false;
				buttonRemove.Enabled = true;
				buttonRemove.Text = "Cancel";
			}
			// value changed or added
			else if (thisProp.ChangeType == ApedChangeType.Change)
			{
				buttonAdd.Enabled = false;
				if (mybChangePress)
				{
					buttonChange.Enabled = false;
				}
				else
				{
					buttonChange.Enabled = true;
				}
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

				if (apedPropertyValue.PropertyValue == null)
				{
					buttonRemove.Enabled = false;
				}
				else
				{
					buttonRemove.Enabled = true;
				}
			}
		}

		private void SetPressChange(ApedGUIProperty thisProp)
		{
			// reset bPress = false while value changes (until then can be pressed if needed)
			if (thisProp.ChangeType == ApedChangeType.Add)
			{
				// Only the flag matching the current type is cleared. The property's own bPress
				// stays set, so the earlier press still counts when change records are rebuilt.
				mybAddPress = false;
			}
			else if (thisProp.ChangeType == ApedChangeType.Change)
			{
				mybChangePress = false;
			}
		}

		private void SetbPress(ApedGUIProperty thisProp)
		{
			// reset bPress before the next selected property
			mybAddPress = false;
			// Flags are reset, then the one matching the property's type is set from its bPress,
			// so returning to a pressed property keeps its button disabled. The Remove flag is not
			// restored, because SetButtons does not use it.
			mybChangePress = false;
			mybRemovePress = false;

			//toggle between add, change and remove
			if (thisProp.ChangeType == ApedChangeType.Add && thisProp.bPress == true)
			{
				mybAddPress = true;
			}
			else if (thisProp.ChangeType == ApedChangeType.Change && thisProp.bPress == true)
			{
				mybChangePress = true;
			}
		}

        private void RemoveField(IApedPropertyValue apedPropertyValue, string strField)
		{
            // Reverts one pending field, chosen by its column title, to null with a NoChange flag;
            // an unknown title changes nothing. As in SetViewColumnIndex, "Source Type" is the
            // uncertainty source and "Data Type" the data source type.
            switch (strField)
            {
                case sPropertyValCol:
                    apedPropertyValue.Value = null;
                    apedPropertyValue.bValue = ApedChangeType.NoChange;
                    break;
                case sPropertyUncertaintyCol:
                    apedPropertyValue.Uncertainty = null;
                    apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                    break;
                case sPropertySourceTypeCol:
                    apedPropertyValue.UncertaintySource = null;
                    apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                    break;
                case sPropertyDataTypeCol:
                    apedPropertyValue.DataSourceType = null;
                    apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                    break;
                case sPropertyCitationCol:
                    apedPropertyValue.Citation = null;
                    apedPropertyValue.bCitation = ApedChangeType.NoChange;
                    break;
                case sPropertyNoteCol:
                    apedPropertyValue.Note = null;
                    apedPropertyValue.bNote = ApedChangeType.NoChange;
                    break;
                case sPropertyHistoryCol:
                    apedPropertyValue.History = null;
                    apedPropertyValue.bHistory = ApedChangeType.NoChange;
                    break;
            }
		}

		private void UpdateGridAndView(SortedList updateProperties)
		{
			bool bChanged = false;
			// Redraws each property touched by an undo. A property whose value flag is NoChange
			// and that has no changed attribute left is fully reset to no change. It is then
			// written back into its cached list and, when on the current pair, into the current
			// list.
			foreach (ApedGUIProperty guiProperty in updateProperties.Values)
			{
                // to update the View Pane if current user changes are the same to the original ones
                DealWithProperty(guiProperty);
                string propName = guiProperty.PropName;
                IApedPropertyValue apedPropertyValue = guiProperty.ApedPropertyValue;
                IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
                if (apedPropertyValue.bValue == ApedChangeType.NoChange)
                {
                    if (!ApedSharedMethods.IsAnyAttributeChanged(apedPropertyValue))
                    {
                        apedPropertyValue.Uncertainty = null;
                        apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
                        apedPropertyValue.DataSourceType = null;
                        apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
                        apedPropertyValue.UncertaintySource = null;
                        apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
                        apedPropertyValue.Citation = null;
                        apedPropertyValue.bCitation = ApedChangeType.NoChange;
                        apedPropertyValue.Note = null;
                        apedPropertyValue.bNote = ApedChangeType.NoChange;
                        apedPropertyValue.History = null;
                        apedPropertyValue.bHistory = ApedChangeType.NoChange;
                        apedPropertyValue.bPropertyValue = ApedChangeType.NoChange;
                        guiProperty.ApedPropertyValue = apedPropertyValue;
                        guiProperty.ChangeType = ApedChangeType.NoChange;

                        // update the class holder of all pure properties
                        string strDB = apedPropertyValue.Databank.Name;
                        string strComp = ((ICompound)apedPropertyValue.Compounds).Compound1Name;
                        // Pair key of the property's own databank and compound, built the same way
                        // as myKey.
                        string strKey = strDB + strComp;
                        if (myEditPropertyList.ContainsKey(strKey))
                        {
                            SortedList thisSortList = (SortedList)myEditPropertyList[strKey];
                            if (thisSortList.ContainsKey(propName))
                            {
                                thisSortList[propName] = guiProperty;
                            }
                        }
                        // update myCompoundEditedProperties
                        if (myKey == strKey && myCompoundEditedProperties.ContainsKey(propName))
                        {
                            myCompoundEditedProperties[propName] = guiProperty;
                        }

                        if (!bChanged)
                        {
                            bChanged = true;
                        }
                    }
                }
			}
			// When any property was reset, the records are rebuilt and the open View Changes
			// dialog is refreshed. An undo reaches here only through that dialog's event, which
			// has already set myViewChangesForm.
			if (bChanged)
			{
				CreateAndSaveApedPropertyChange();
                myViewChangesForm.UpdateViewChangesForm(TabControl.Database, TabControl.ApedDatabase);
			}
		}
        #endregion

        #region // For Child Control Wrapper

        public bool IsAnyPendingChanges()
        {
            // Rebuilds records first when edits were made since the last build, so the answer
            // reflects current edits. Returns true when this control has records or the database
            // has changed reactions. The View Changes and Submit handlers check changed properties
            // recorded by others separately.
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
            if (myChangedProperties.Count > 0)
            {
                return true;
            }
            if (TabControl.ApedDatabase.AllChangedReactions != null && ((SortedList)TabControl.ApedDatabase.AllChangedReactions).Count > 0)
            {
                return true;
            }
            return false;
        }

        public void CreateAndSaveApedPropertyChange()
        {
            // Rebuilds this control's change records from scratch. Its previous entries are
            // removed from the shared list, then every pressed property of every cached pair
            // becomes a record. A property that is cached but never pressed produces none, even if
            // it has pending edits.
            if (myEditPropertyList.Count > 0)
            {
                RemoveChangedProperties(); // always remove first then add changed ones
                for (int n = 0; n < myEditPropertyList.Count; n++)
                {
                    string strKey = myEditPropertyList.GetKey(n).ToString();
                    SortedList thisList = (SortedList)myEditPropertyList.GetByIndex(n);
                    foreach (ApedGUIProperty guiProp in thisList.Values)
                    {
                        if (guiProp != null && guiProp.bPress == true)
                        {
                            // The record key is the property name followed by the pair key; "Vp"
                            // with "DB1WATER" gives "VpDB1WATER". Each property of each pair
                            // therefore has at most one record.
                            string strPropKey = guiProp.PropName + strKey;
                            IApedPropertyValue apedPropertyValue = guiProp.ApedPropertyValue;
                            ICompound iCompound = (ICompound)apedPropertyValue.Compounds;
                            IDatabank iDatabank = apedPropertyValue.Databank;
                            IApedPropertyChange apedPropertyChange = new ApedPropertyChange();
                            apedPropertyChange.Key = strPropKey;
                            apedPropertyChange.PropertyName = guiProp.PropName;
                            apedPropertyChange.Compounds = iCompound;
                            apedPropertyChange.DatabankName = iDatabank.Name;
                            apedPropertyChange.ApedProperty = guiProp.ApedProperty;
                            apedPropertyChange.Type = ApedPropertyChangeType.Value;
                            apedPropertyChange.Value = guiProp.ApedPropertyValue;
                            apedPropertyChange.GUIProperty = guiProp;
                            // add attribute for modified or changed
                            ArrayList changedAttrList;
                            ApedSharedMethods.GetChangedAttributes(apedPropertyValue, out changedAttrList);
                            // The attribute list is set only when ApedSharedMethods reports
                            // changed attributes.
                            if (changedAttrList.Count > 0)
                            {
                                apedPropertyChange.AttributeList = changedAttrList;
                            }
                            // A pressed property whose type has returned to NoChange keeps the
                            // record's default change type.
                            if (guiProp.ChangeType == ApedChangeType.Add)
                            {
                                apedPropertyChange.ChangeType = ApedChangeType.Add;
                            }
                            else if (guiProp.ChangeType == ApedChangeType.Change)
                            {
                                apedPropertyChange.ChangeType = ApedChangeType.Change;
                            }
                            else if (guiProp.ChangeType == ApedChangeType.Remove)
                            {
                                apedPropertyChange.ChangeType = ApedChangeType.Remove;
                            }
                            // A duplicate key replaces the earlier record in place.
                            if (!myChangedProperties.ContainsKey(apedPropertyChange.Key))
                            {
                                myChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
                            }
                            else
                            {
                                int nIndex = myChangedProperties.IndexOfKey(apedPropertyChange.Key);
                                myChangedProperties.SetByIndex(nIndex, apedPropertyChange);
                            }
                        }
                    }
                }
                // updated changed properties in the application class
                if (myChangedProperties.Count > 0)
                {
                    // Merges into the shared list. The database's list is adopted when one exists;
                    // otherwise a new list is created and handed to the database. Keys already
                    // present are replaced.
                    if (myAllChangedProperties == null) // circular checking issue
                    {
                        if (TabControl.ApedDatabase.AllChangedProperties != null)
                        {
                            myAllChangedProperties = (SortedList)TabControl.ApedDatabase.AllChangedProperties;
                            for (int n2 = 0; n2 < myChangedProperties.Count; n2++)
                            {
                                IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(n2);
                                if (!myAllChangedProperties.ContainsKey(apedPropertyChange.Key))
                                {
                                    myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
                                }
                                else
                                {
                                    int nIndex = myAllChangedProperties.IndexOfKey(apedPropertyChange.Key);
                                    myAllChangedProperties.SetByIndex(nIndex, apedPropertyChange);
                                }
                            }
                        }
                        else
                        {
                            myAllChangedProperties = new SortedList();
                            for (int n = 0; n < myChangedProperties.Count; n++)
                            {
                                IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(n);
                                myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
                            }
                            TabControl.ApedDatabase.AllChangedProperties = myAllChangedProperties; // circular checking issue
                        }
                    }
                    else
                    {
                        for (int n = 0; n < myChangedProperties.Count; n++)
                        {
                            IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(n);
                            if (!myAllChangedProperties.ContainsKey(apedPropertyChange.Key))
                            {
                                myAllChangedProperties.Add(apedPropertyChange.Key, apedPropertyChange);
                            }
                            else
                            {
                                int nIndex = myAllChangedProperties.IndexOfKey(apedPropertyChange.Key);
                                myAllChangedProperties.SetByIndex(nIndex, apedPropertyChange);
                            }
                        }
                    }
                }
            }
        }
        
        public void RemoveChangedProperties()
        {
            // Takes this control's keys out of the shared list and empties its own record list.
            // With no shared list yet, nothing is removed and the record list is kept as it is.
            if (myAllChangedProperties != null && myChangedProperties.Count > 0)
            {
                for (int n = 0; n < myChangedProperties.Count; n++)
                {
                    string strKey2 = myChangedProperties.GetKey(n).ToString();
                    if (myAllChangedProperties.ContainsKey(strKey2))
                    {
                        myAllChangedProperties.Remove(strKey2);
                    }
                }
                myChangedProperties.Clear();
			}
		}

		public void OnCreateAndSaveApedPropertyChange()
		{
			// Public entry that rebuilds records only when edits were made since the last build.
			if (mybChange)
			{
				CreateAndSaveApedPropertyChange();
				mybChange = false;
			}
        }

        public void OnSaveChangedPropertiesToApedDatabase()
        {
            // Rebuilds pending records, then forgets this control's keys; the records remain in
            // the shared list.
            if (mybChange)
            {
                CreateAndSaveApedPropertyChange();
                mybChange = false;
            }
            myChangedProperties.Clear();
        }

        public void OnCancelChangedApedProperties()
        {
            // Two cancel modes, chosen by the global edit flag. When set, this control's records
            // are removed from the shared list and the whole cache of property lists dropped, so
            // the next selection rebuilds from stored values plus changes still recorded
            // elsewhere. When cleared, as the Cancel button does, each record's property is
            // reverted field by field in its cached list, unpressed, given a new change type and
            // redrawn if on the current pair; its record is then removed from the shared list.
            if (ApedGlobal.bEdit)
            {
                if (myChangedProperties.Count > 0)
                {
                    RemoveChangedProperties(); // clear every myAllChangedProperties of myChangedProperties
                    if (myEditPropertyList != null)
                    {
                        myEditPropertyList.Clear(); // clear every myEditPropertyList
                    }
                }
            }
            else
            {
                if (myChangedProperties.Count > 0)
                {
                    for (int n = 0; n < myChangedProperties.Count; n++)
                    {
                        string strKey = myChangedProperties.GetKey(n).ToString();
                        IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myChangedProperties.GetByIndex(n);
                        string strPropName = apedPropertyChange.PropertyName;
                        // Pair key rebuilt from the record's databank and compound, matching the
                        // cache keys.
                        string strCombineKey = apedPropertyChange.DatabankName + ((ICompound)apedPropertyChange.Compounds).Compound1Name;
                        if (myEditPropertyList.ContainsKey(strCombineKey))
                        {
                            SortedList thisList = (SortedList)myEditPropertyList[strCombineKey];
                            if (thisList.ContainsKey(strPropName))
                            {
                                ApedGUIProperty guiProp = (ApedGUIProperty)thisList[strPropName];
                                IApedPropertyValue apedPropertyValue = guiProp.ApedPropertyValue;
                                ArrayList changedAttrList;
                                ApedSharedMethods.GetChangedAttributes(apedPropertyValue, out changedAttrList);
                                if (changedAttrList != null && changedAttrList.Count > 0)
                                {
                                    foreach (ApedAttributeType attrType in changedAttrList)
                                    {
                                        string strField = "";
                                        // Maps each changed attribute to the column title that
                                        // RemoveField understands.
                                        switch (attrType)
                                        {
                                            case ApedAttributeType.Value:
                                                strField = sPropertyValCol;
                                                break;
                                            case ApedAttributeType.Uncertainty:
                                                strField = sPropertyUncertaintyCol;
                                                break;
                                            case ApedAttributeType.UncertaintySource:
                                                strField = sPropertySourceTypeCol;
                                                break;
                                            case ApedAttributeType.DataSourceType:
                                                strField = sPropertyDataTypeCol;
                                                break;
                                            case ApedAttributeType.Citation:
                                                strField = sPropertyCitationCol;
                                                break;
                                            case ApedAttributeType.Note:
                                                strField = sPropertyNoteCol;
                                                break;
                                            case ApedAttributeType.History:
                                                strField = sPropertyHistoryCol;
                                                break;
                                        }
                                        if (strField != "")
                                        {
                                            // Each changed field is reverted to null with a
                                            // NoChange flag, removing every pending edit recorded
                                            // for the property.
                                            RemoveField(apedPropertyValue, strField);
                                        }
                                    }
                                    guiProp.ApedPropertyValue = apedPropertyValue;
                                    // Unpressing keeps the property out of later record rebuilds.
                                    if (guiProp.bPress == true)
                                    {
                                        guiProp.bPress = false;
                                    }
                                    SetPropertyChangeType(guiProp);
                                    thisList[strPropName] = guiProp;
                                    if (myKey == strCombineKey && myCompoundEditedProperties.ContainsKey(strPropName))
                                    {
                                        myCompoundEditedProperties[strPropName] = guiProp;
                                        DealWithProperty(guiProp);
                                    }
                                }
                            }
                        }
                        // The record is removed from the shared list whether or not its property
                        // was found in the cache.
                        if (myAllChangedProperties != null && myAllChangedProperties.ContainsKey(strKey))
                        {
                            myAllChangedProperties.Remove(strKey);
                        }
                    }
                }
                // Only this mode clears the record list and repaints here.
                myChangedProperties.Clear();
                this.Refresh();
            }
        }

        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
            // to get the GUIProperty in the UNDO action
            SortedList selectedList = (SortedList)changedPropertyList;
            // Each selected undo item names a property, a field title and a change key. Only
            // records owned by this control, of value type and for unary, non-identifier,
            // non-global properties, are undone. For each, that one field is reverted in the
            // cached property, the property is unpressed and its type recomputed, and properties
            // on the current pair are collected for redrawing.
            if (selectedList.Count > 0)
            {
                SortedList updateProperties = new SortedList();
                for (int n = 0; n < selectedList.Count; n++)
                {
                    string strMyKeyList = selectedList.GetKey(n).ToString();
                    IApedUndoField apedUndoField = (IApedUndoField)selectedList[strMyKeyList];
                    string strPropName = apedUndoField.PropertyName;
                    string strField = apedUndoField.Field;
                    string strChangedKey = apedUndoField.ChangeKey;

                    IApedPropertyChange apedPropertyChange = null;
                    if (myChangedProperties.ContainsKey(strChangedKey))
                    {
                        apedPropertyChange = (IApedPropertyChange)myChangedProperties[strChangedKey];
                    }
                    // Items whose change key is not among this control's records are ignored.
                    if (apedPropertyChange != null && apedPropertyChange.Type == ApedPropertyChangeType.Value)
                    {
                        IApedProperty apedProperty = apedPropertyChange.ApedProperty;
                        if (!apedProperty.bIdentifier &&
                                !apedProperty.bGlobal &&
                                apedProperty.InteractionType == ApedInteractionType.Unary)
                        {
                            string strCombineKey = apedPropertyChange.DatabankName + ((ICompound)apedPropertyChange.Compounds).Compound1Name;
                            if (myEditPropertyList.ContainsKey(strCombineKey))
                            {
                                SortedList thisList = (SortedList)myEditPropertyList[strCombineKey];
                                if (thisList.ContainsKey(strPropName))
                                {
                                    ApedGUIProperty guiProp = (ApedGUIProperty)thisList[strPropName];
                                    IApedPropertyValue apedPropertyValue = guiProp.ApedPropertyValue;
                                    RemoveField(apedPropertyValue, strField);
                                    guiProp.ApedPropertyValue = apedPropertyValue;
                                    // The property now has bPress false, so the rebuild below
                                    // leaves it out of the change records until a button press
                                    // marks it again, even if other fields still differ.
                                    if (guiProp.bPress == true)
                                    {
                                        guiProp.bPress = false;
                                    }
                                    SetPropertyChangeType(guiProp);
                                    thisList[strPropName] = guiProp;
                                    if (myKey == strCombineKey && myCompoundEditedProperties.ContainsKey(strPropName))
                                    {
                                        myCompoundEditedProperties[strPropName] = guiProp;
                                        if (updateProperties.ContainsKey(strPropName))
                                        {
                                            updateProperties[strPropName] = guiProp;
                                        }
                                        else
                                        {
                                            updateProperties.Add(strPropName, guiProp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
				// Records are rebuilt before the redraw, so the dialog refresh in
				// UpdateGridAndView sees the reduced set.
				CreateAndSaveApedPropertyChange();
				if (updateProperties.Count > 0)
				{
					// Only properties on the current pair are redrawn and checked for a full
					// reset.
					UpdateGridAndView(updateProperties);
				}
				this.Refresh();
            }
        }
		/// <summary>
		/// These name queries report no match, and the remove call does nothing for this panel.
		/// </summary>
		public bool IsAnyValueWithName(string name)
		{
			return false;
		}
		public void RemoveAnyValueWithName(string name)
		{
		}
		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}
		#endregion

		public void OnCleanChangedProperties()
		{
			// Drops the cache of property lists and this control's record keys without touching
			// the shared list.
			if (myEditPropertyList != null)
			{
				myEditPropertyList.Clear();
			}
			myChangedProperties.Clear();
		}

		private void comboBoxProperties_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void comboBoxProperties_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a full property name selects it the same way as picking it from the list; a
			// partial name finds no match and draws nothing.
			if (mybRepeat == false)
			{
				return;
			}
			ComboBox myBox = (ComboBox)sender;
			comboBoxProperties.SelectedIndex = comboBoxProperties.FindStringExact(myBox.Text.ToString().ToUpperInvariant());
			if (comboBoxProperties.SelectedIndex > -1)
			{
				mySelectedProperty = comboBoxProperties.SelectedItem.ToString();
				MakeFinalDecision();
			}
		}

		private void comboBoxProperties_TextUpdate(object sender, System.EventArgs e)
		{
		}
	}
	#endregion
}
