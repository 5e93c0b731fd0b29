using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;

using Stingray.Grid;
using Stingray.Grid.Designtime;

using BelneLia.APED;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// User control - ApedNISTDataCtl
    /// </summary>
    public class ApedNISTDataCtl : System.Windows.Forms.UserControl, IApedNISTDataCtl
    {
        #region Private data members
        /// <summary>
        /// Tab pages are removed and re-added at run time, so a page being in tabControl1.TabPages
        /// is what tells ClearupAllGrids and the show methods that its grid belongs to the current
        /// selection.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.GroupBox    groupBoxProperties;
        private System.Windows.Forms.ListBox     listBoxProperties;
        private System.Windows.Forms.GroupBox    groupBoxProp;
        private System.Windows.Forms.TabPage      tabPageParameters;
        /// <summary>
        /// Parameters grid: row 0 holds the headers, and each property gets a block of rows
        /// starting at nNextRow1.
        /// </summary>
        private Stingray.Grid.GridControl     gridControl1;
        private System.Windows.Forms.TabPage      tabPageData;
        private System.Windows.Forms.TabPage      tabPageEvaluated;
        private System.Windows.Forms.Button      buttonPlot;
        private System.Windows.Forms.Button      buttonSave;
        private System.Windows.Forms.GroupBox    groupBoxData;
        private System.Windows.Forms.GroupBox    groupBoxEvaluated;
        private Stingray.Grid.GridControl     gridControl2;
        private Stingray.Grid.GridControl     gridControl3;
        private System.Windows.Forms.TabPage      tabPageCalculated;
        private System.Windows.Forms.GroupBox    groupBoxDataCitation;
        private System.Windows.Forms.TextBox     textBoxDataCitation;
        private System.Windows.Forms.GroupBox    groupBoxEvaluatedCitation;
        private System.Windows.Forms.TextBox     textBoxEvaluatedCitation;
        private System.Windows.Forms.GroupBox    groupBoxCalculated;
        private Stingray.Grid.GridControl     gridControl4;

        /// <summary>
        /// Maps a PropName to its PropNum, the count of value rows placed under that property's
        /// name row in gridControl1. gridControl1_LButtonClickedRowCol reads it to know how many
        /// rows to show or hide when a "+" or "-" cell is clicked. ClearupAllGrids clears it
        /// together with the parameters grid.
        /// </summary>
        private Hashtable                     hashParameterElements = new Hashtable();
        private Hashtable                     hashDataElements = new Hashtable();
        /// <summary>
        /// Temperature settings for a re-evaluation request, rebuilt by ShowTDEReevaluateForm in
        /// the order lower bound, upper bound, point count, increment, and sent with code 8.
        /// </summary>
        private System.Collections.ArrayList  myTDEReevalT = new System.Collections.ArrayList();

        /// <summary>
        /// The list object given to SetNISTPropList, held by reference rather than copied, so the
        /// Clear in SetCompoundName also empties the caller's list.
        /// </summary>
        private System.Collections.ArrayList myPropList;
        /// <summary>
        /// DesProp to property value object. Its keys are the list box entries, and
        /// mySelectProperty is looked up here. SortedList.Add throws on a repeated key, so DesProp
        /// must be unique within one loaded list.
        /// </summary>
        private System.Collections.SortedList myPropSortedList;
        /// <summary>
        /// DesProp strings in input order. A non-empty list is what lets Save and Reevaluate act,
        /// and Save offers the whole list in the property form.
        /// </summary>
        private System.Collections.ArrayList myPropNames;
        /// <summary>
        /// DesProp to PropName. OnButtonClicked uses it to turn list box names into property names
        /// for Plot and Save, and ShowTDEReevaluateForm uses it for the re-evaluation request.
        /// </summary>
        private System.Collections.SortedList myPropDesList;

        /// <summary>
        /// DesPara to property value object. ShowAllProperties walks it in key order, and
        /// ShowProperties and the citation click handlers look properties up in it.
        /// </summary>
        private System.Collections.SortedList myParaSortedList;
        private System.Collections.ArrayList myParaNames;
        /// <summary>
        /// DesProp to DesPara, the bridge from a list box name to a key of myParaSortedList.
        /// </summary>
        private System.Collections.SortedList myParaDesList;
        /// <summary>
        /// DesPara to PropName, sent as the first item of a citation request with code 4.
        /// </summary>
        private System.Collections.SortedList myParaPropList;
        /// <summary>
        /// DesProp to ModelName, sent as the second item of a re-evaluation request with code 8.
        /// </summary>
        private System.Collections.SortedList myPropModelList;

        /// <summary>
        /// Text of the selected list box items. A single "All" entry selects the all-properties
        /// view, one other entry the single view, and two or more entries the multi view.
        /// </summary>
        private System.Collections.ArrayList  mySelectProperties = new System.Collections.ArrayList();
        private int                           mySelectItems;
        /// <summary>
        /// DesProp of the property shown in single view, and empty in the other views. While it is
        /// empty, the tab change handler, Plot and the column setup for grids 2 to 4 do nothing.
        /// </summary>
        private string                        mySelectProperty = "";
        /// <summary>
        /// Citation text last taken from myCitations or received through PushParaCitation. The
        /// citation click handlers reset it before each lookup and show it only when it ends up
        /// non-empty.
        /// </summary>
        private string                        myCurrentCitation = "";
        /// <summary>
        /// Citation index to citation text, filled by PushParaCitation; the first text stored for
        /// an index is the one kept.
        /// </summary>
        private System.Collections.SortedList myCitations = new System.Collections.SortedList();
        private string                        myCompName;
        private bool                          mybClicked;
        /// <summary>
        /// True while one property is shown. DealWithParameters then opens multi-valued blocks ("-"
        /// with their rows shown); otherwise it closes them ("+" with their rows hidden).
        /// </summary>
        private bool                          mybSingle = true;
        /// <summary>
        /// Lets ShowSingleProperty detect a nested draw. It clears the flag before selecting the
        /// Parameters page; if that selection reaches ShowTab, ShowTab sets the flag and draws the
        /// page through a nested ShowSingleProperty call, so the outer call returns instead of
        /// filling the grid a second time.
        /// </summary>
        private bool                          mybGo;
        // True while ShowSingleProperty adds the pages: Mono raises SelectedIndexChanged for the
        // first page added, and ShowTab must not rebuild the pages from inside that.
        private bool                          mybAddingPages;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Column positions shared by all four grids. The defaults and SetGridColumnWidth1 give the
        /// parameter layout, while the grid initialization handlers and SetGridColumnWidth2 to 4
        /// remap them by PropVariables. Whichever setup ran last decides where the DealWith methods
        /// write, so ShowTab always sets the columns of a page before filling it.
        /// </summary>
        private int    nPropertyNameCol = 1;
        private int    nPropertyDesCol = 2;
        private int    nPropertyValCol = 3;
        private int    nPropertyUnitsCol = 4;
        private int    nPropertyUncertaintyCol = 5;
        private int    nTemperatureCol = 6;
        private int    nPressureCol = 7;
        private int    nCitationCol = 8;
        private int    nStatusCol = 9;

        /// <summary>
        /// Header row index of gridControl1; data rows start after it, at row 1.
        /// </summary>
        private int    mynTitile1 = 0;
        /// <summary>
        /// Next free row in gridControl1 for DealWithParameters. A value of 0 means no block has
        /// been placed since ClearupAllGrids, and the show methods turn it into 1 before the first
        /// block.
        /// </summary>
        private int    nNextRow1;

        /// <summary>
        /// Header texts. The same Citation text also titles the two citation group boxes in
        /// InitializeComponent.
        /// </summary>
        private const string sPropertyNameCol = "Name";
        private const string sPropertyDesCol= "Description";
        private const string sPropertyUnitsCol = "Units";
        private const string sPropertyValCol = "Value";
        private const string sPropertyUncertaintyCol = "Uncertainty";
        private const string sTemperatureCol = "Temperature (K)";
        private const string sPressureCol = "Pressure (Pa)";
        private const string sCitationCol = "Citation";
        private const string sStatusCol = "Accept/Reject";


        /// <summary>
        /// Header row indices of grids 2 to 4, all 0, so data rows start at 1 in those grids too.
        /// </summary>
        private int    mynTitile2 = 0;
        private int    mynTitile3 = 0;
        private int    mynTitile4 = 0;

        /// <summary>
        /// Re-evaluation range. TempLower and TempUpper come from the first and last rows of
        /// gridControl4 when Reevaluate is clicked. TempPoint and TempIncrt stay 0 here and only
        /// seed the form, because the values the user enters go into the parameters of
        /// ShowTDEReevaluateForm and into myTDEReevalT, not into these fields.
        /// </summary>
        private double TempUpper = 0;
        private double TempLower = 0;
        private int    TempPoint = 0;
        private double TempIncrt = 0;

        /// <summary>
        /// ColCount of gridControl4 when Reevaluate was clicked. PushParaReeval writes two columns
        /// (temperature, value) when it is 2, and three columns (temperature, pressure, value)
        /// otherwise.
        /// </summary>
        private int    myRevalCols = 0;
        private string myRevalUnits = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ApedNISTDataCtl()
        {
            // Must come first, because it creates every child control that the following lines and
            // the bounds walk use.
            InitializeComponent();

            mynTitile1 = 0;
            mynTitile2 = 0;
            mynTitile3 = 0;
            mynTitile4 = 0;

            gridControl1.Initialize();
            gridControl2.Initialize();
            gridControl3.Initialize();
            gridControl4.Initialize();

            // The designer size becomes the minimum size that ApedNISTDataCtl_Resize enforces, and
            // m_prevBounds lets that handler skip events that do not change the size.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            // Registers child controls four levels deep in m_Controls, keyed by Name and each
            // wrapped in a ChildControl that ResizeAllControls later scales: for example
            // tabControl1, its pages, their group boxes, and the grids and text boxes inside them.
            // All four pages are still in tabControl1 at this point, so their contents get
            // registered even though pages are removed later. SortedList.Add throws on a repeated
            // key, so each control at these depths needs a distinct Name.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control childCtl in this.Controls)
                {
                    IChildControl childControl = new ChildControl(this, childCtl);
                    m_Controls.Add(childCtl.Name, childControl);
                    if (childCtl != null)
                    {
                        foreach (Control childCtl1 in childCtl.Controls)
                        {
                            IChildControl childControl1 = new ChildControl(this, childCtl1);
                            m_Controls.Add(childCtl1.Name, childControl1);
                            if (childCtl1 != null)
                            {
                                foreach (Control childCtl2 in childCtl1.Controls)
                                {
                                    IChildControl childControl2 = new ChildControl(this, childCtl2);
                                    m_Controls.Add(childCtl2.Name, childControl2);
                                    if (childCtl2 != null)
                                    {
                                        foreach (Control childCtl3 in childCtl2.Controls)
                                        {
                                            IChildControl childControl3 = new ChildControl(this, childCtl3);
                                            m_Controls.Add(childCtl3.Name, childControl3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }//end of foreach
            }//Enf of iuf
        }
        #endregion

        #region Dispose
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedNISTDataCtl));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageParameters = new System.Windows.Forms.TabPage();
            this.groupBoxProp = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.tabPageData = new System.Windows.Forms.TabPage();
            this.groupBoxDataCitation = new System.Windows.Forms.GroupBox();
            this.textBoxDataCitation = new System.Windows.Forms.TextBox();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.gridControl2 = new Stingray.Grid.GridControl();
            this.tabPageEvaluated = new System.Windows.Forms.TabPage();
            this.groupBoxEvaluatedCitation = new System.Windows.Forms.GroupBox();
            this.textBoxEvaluatedCitation = new System.Windows.Forms.TextBox();
            this.groupBoxEvaluated = new System.Windows.Forms.GroupBox();
            this.gridControl3 = new Stingray.Grid.GridControl();
            this.tabPageCalculated = new System.Windows.Forms.TabPage();
            this.groupBoxCalculated = new System.Windows.Forms.GroupBox();
            this.gridControl4 = new Stingray.Grid.GridControl();
            this.groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.listBoxProperties = new System.Windows.Forms.ListBox();
            this.buttonPlot = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonReevaluate = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            this.groupBoxProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.tabPageData.SuspendLayout();
            this.groupBoxDataCitation.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            this.tabPageEvaluated.SuspendLayout();
            this.groupBoxEvaluatedCitation.SuspendLayout();
            this.groupBoxEvaluated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            this.tabPageCalculated.SuspendLayout();
            this.groupBoxCalculated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4)).BeginInit();
            this.groupBoxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageParameters);
            this.tabControl1.Controls.Add(this.tabPageData);
            this.tabControl1.Controls.Add(this.tabPageEvaluated);
            this.tabControl1.Controls.Add(this.tabPageCalculated);
            this.tabControl1.Location = new System.Drawing.Point(136, 7);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 1;
            this.tabControl1.Size = new System.Drawing.Size(344, 379);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.Controls.Add(this.groupBoxProp);
            this.tabPageParameters.Location = new System.Drawing.Point(4, 22);
            this.tabPageParameters.Name = "tabPageParameters";
            this.tabPageParameters.Size = new System.Drawing.Size(336, 353);
            this.tabPageParameters.TabIndex = 0;
            this.tabPageParameters.Text = "Parameters";
            // 
            // groupBoxProp
            // 
            this.groupBoxProp.Controls.Add(this.gridControl1);
            this.groupBoxProp.Location = new System.Drawing.Point(8, 2);
            this.groupBoxProp.Name = "groupBoxProp";
            this.groupBoxProp.Size = new System.Drawing.Size(320, 342);
            this.groupBoxProp.TabIndex = 0;
            this.groupBoxProp.TabStop = false;
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 0;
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
            this.gridControl1.Size = new System.Drawing.Size(304, 318);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            // 
            // tabPageData
            // 
            this.tabPageData.Controls.Add(this.groupBoxDataCitation);
            this.tabPageData.Controls.Add(this.groupBoxData);
            this.tabPageData.Location = new System.Drawing.Point(4, 22);
            this.tabPageData.Name = "tabPageData";
            this.tabPageData.Size = new System.Drawing.Size(336, 353);
            this.tabPageData.TabIndex = 1;
            this.tabPageData.Text = "Experimental Data";
            // 
            // groupBoxDataCitation
            // 
            this.groupBoxDataCitation.Controls.Add(this.textBoxDataCitation);
            this.groupBoxDataCitation.Location = new System.Drawing.Point(8, 256);
            this.groupBoxDataCitation.Name = "groupBoxDataCitation";
            this.groupBoxDataCitation.Size = new System.Drawing.Size(320, 88);
            this.groupBoxDataCitation.TabIndex = 1;
            this.groupBoxDataCitation.TabStop = false;
            this.groupBoxDataCitation.Text = ApedNISTDataCtl.sCitationCol;
            // 
            // textBoxDataCitation
            // 
            this.textBoxDataCitation.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxDataCitation.Location = new System.Drawing.Point(8, 16);
            this.textBoxDataCitation.Multiline = true;
            this.textBoxDataCitation.Name = "textBoxDataCitation";
            this.textBoxDataCitation.ReadOnly = true;
            this.textBoxDataCitation.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDataCitation.Size = new System.Drawing.Size(304, 64);
            this.textBoxDataCitation.TabIndex = 0;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.gridControl2);
            this.groupBoxData.Location = new System.Drawing.Point(8, 2);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(320, 254);
            this.groupBoxData.TabIndex = 0;
            this.groupBoxData.TabStop = false;
            // 
            // gridControl2
            // 
            this.gridControl2.HierarchicalGrid = false;
            this.gridControl2.ColCount = 30;
            this.gridControl2.GetDesignerCell(0, 0).Formula = "";
            this.gridControl2.CurrentCellDirty = false;
            this.gridControl2.DefaultColWidth = 70;
            this.gridControl2.DefaultRowHeight = 20;
            this.gridControl2.EnableUndo = true;
            this.gridControl2.FrozenCols = 0;
            this.gridControl2.FrozenRows = 0;
            this.gridControl2.HeaderCols = 0;
            this.gridControl2.HeaderRows = 0;
            this.gridControl2.Location = new System.Drawing.Point(8, 16);
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Param.Selections.EnableSelectCell = true;
            this.gridControl2.Param.Selections.EnableSelectCol = true;
            this.gridControl2.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl2.Param.Selections.EnableSelectMultiple = true;
            this.gridControl2.Param.Selections.EnableSelectRow = true;
            this.gridControl2.Param.Selections.EnableSelectShift = true;
            this.gridControl2.Param.Selections.EnableSelectTable = true;
            this.gridControl2.RowCount = 30;
            this.gridControl2.Size = new System.Drawing.Size(304, 226);
            this.gridControl2.TabIndex = 0;
            this.gridControl2.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl2_EndEditing);
            this.gridControl2.Resize += new System.EventHandler(this.gridControl2_Resize);
            this.gridControl2.Click += new System.EventHandler(this.gridControl2_Click);
            this.gridControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl2_Paint);
            this.gridControl2.GridInitialized += new System.EventHandler(this.gridControl2_GridInitialized);
            this.gridControl2.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl2_VerticalScroll);
            this.gridControl2.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl2_HorizontalScroll);
            this.gridControl2.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl2_LButtonClickedRowCol);
            // 
            // tabPageEvaluated
            // 
            this.tabPageEvaluated.Controls.Add(this.groupBoxEvaluatedCitation);
            this.tabPageEvaluated.Controls.Add(this.groupBoxEvaluated);
            this.tabPageEvaluated.Location = new System.Drawing.Point(4, 22);
            this.tabPageEvaluated.Name = "tabPageEvaluated";
            this.tabPageEvaluated.Size = new System.Drawing.Size(336, 353);
            this.tabPageEvaluated.TabIndex = 2;
            this.tabPageEvaluated.Text = "Predicted Values";
            // 
            // groupBoxEvaluatedCitation
            // 
            this.groupBoxEvaluatedCitation.Controls.Add(this.textBoxEvaluatedCitation);
            this.groupBoxEvaluatedCitation.Location = new System.Drawing.Point(8, 256);
            this.groupBoxEvaluatedCitation.Name = "groupBoxEvaluatedCitation";
            this.groupBoxEvaluatedCitation.Size = new System.Drawing.Size(320, 88);
            this.groupBoxEvaluatedCitation.TabIndex = 1;
            this.groupBoxEvaluatedCitation.TabStop = false;
            this.groupBoxEvaluatedCitation.Text = ApedNISTDataCtl.sCitationCol;
            // 
            // textBoxEvaluatedCitation
            // 
            this.textBoxEvaluatedCitation.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxEvaluatedCitation.Location = new System.Drawing.Point(8, 16);
            this.textBoxEvaluatedCitation.Multiline = true;
            this.textBoxEvaluatedCitation.Name = "textBoxEvaluatedCitation";
            this.textBoxEvaluatedCitation.ReadOnly = true;
            this.textBoxEvaluatedCitation.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxEvaluatedCitation.Size = new System.Drawing.Size(304, 64);
            this.textBoxEvaluatedCitation.TabIndex = 0;
            // 
            // groupBoxEvaluated
            // 
            this.groupBoxEvaluated.Controls.Add(this.gridControl3);
            this.groupBoxEvaluated.Location = new System.Drawing.Point(8, 2);
            this.groupBoxEvaluated.Name = "groupBoxEvaluated";
            this.groupBoxEvaluated.Size = new System.Drawing.Size(320, 254);
            this.groupBoxEvaluated.TabIndex = 0;
            this.groupBoxEvaluated.TabStop = false;
            // 
            // gridControl3
            // 
            this.gridControl3.HierarchicalGrid = false;
            this.gridControl3.ColCount = 30;
            this.gridControl3.GetDesignerCell(0, 0).Formula = "";
            this.gridControl3.CurrentCellDirty = false;
            this.gridControl3.DefaultColWidth = 70;
            this.gridControl3.DefaultRowHeight = 20;
            this.gridControl3.EnableUndo = true;
            this.gridControl3.FrozenCols = 0;
            this.gridControl3.FrozenRows = 0;
            this.gridControl3.HeaderCols = 0;
            this.gridControl3.HeaderRows = 0;
            this.gridControl3.Location = new System.Drawing.Point(8, 16);
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.Param.Selections.EnableSelectCell = true;
            this.gridControl3.Param.Selections.EnableSelectCol = true;
            this.gridControl3.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl3.Param.Selections.EnableSelectMultiple = true;
            this.gridControl3.Param.Selections.EnableSelectRow = true;
            this.gridControl3.Param.Selections.EnableSelectShift = true;
            this.gridControl3.Param.Selections.EnableSelectTable = true;
            this.gridControl3.RowCount = 30;
            this.gridControl3.Size = new System.Drawing.Size(304, 230);
            this.gridControl3.TabIndex = 0;
            this.gridControl3.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl3_EndEditing);
            this.gridControl3.Resize += new System.EventHandler(this.gridControl3_Resize);
            this.gridControl3.Click += new System.EventHandler(this.gridControl3_Click);
            this.gridControl3.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl3_Paint);
            this.gridControl3.GridInitialized += new System.EventHandler(this.gridControl3_GridInitialized);
            this.gridControl3.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl3_VerticalScroll);
            this.gridControl3.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl3_HorizontalScroll);
            this.gridControl3.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl3_LButtonClickedRowCol);
            // 
            // tabPageCalculated
            // 
            this.tabPageCalculated.Controls.Add(this.groupBoxCalculated);
            this.tabPageCalculated.Location = new System.Drawing.Point(4, 22);
            this.tabPageCalculated.Name = "tabPageCalculated";
            this.tabPageCalculated.Size = new System.Drawing.Size(336, 353);
            this.tabPageCalculated.TabIndex = 3;
            this.tabPageCalculated.Text = "Evaluated Results";
            // 
            // groupBoxCalculated
            // 
            this.groupBoxCalculated.Controls.Add(this.gridControl4);
            this.groupBoxCalculated.Location = new System.Drawing.Point(8, 2);
            this.groupBoxCalculated.Name = "groupBoxCalculated";
            this.groupBoxCalculated.Size = new System.Drawing.Size(320, 342);
            this.groupBoxCalculated.TabIndex = 0;
            this.groupBoxCalculated.TabStop = false;
            // 
            // gridControl4
            // 
            this.gridControl4.HierarchicalGrid = false;
            this.gridControl4.ColCount = 30;
            this.gridControl4.GetDesignerCell(0, 0).Formula = "";
            this.gridControl4.CurrentCellDirty = false;
            this.gridControl4.DefaultColWidth = 70;
            this.gridControl4.DefaultRowHeight = 20;
            this.gridControl4.EnableUndo = true;
            this.gridControl4.FrozenCols = 0;
            this.gridControl4.FrozenRows = 0;
            this.gridControl4.HeaderCols = 0;
            this.gridControl4.HeaderRows = 0;
            this.gridControl4.Location = new System.Drawing.Point(8, 16);
            this.gridControl4.Name = "gridControl4";
            this.gridControl4.Param.Selections.EnableSelectCell = true;
            this.gridControl4.Param.Selections.EnableSelectCol = true;
            this.gridControl4.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl4.Param.Selections.EnableSelectMultiple = true;
            this.gridControl4.Param.Selections.EnableSelectRow = true;
            this.gridControl4.Param.Selections.EnableSelectShift = true;
            this.gridControl4.Param.Selections.EnableSelectTable = true;
            this.gridControl4.RowCount = 30;
            this.gridControl4.Size = new System.Drawing.Size(304, 318);
            this.gridControl4.TabIndex = 0;
            this.gridControl4.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl4_EndEditing);
            this.gridControl4.Resize += new System.EventHandler(this.gridControl4_Resize);
            this.gridControl4.Click += new System.EventHandler(this.gridControl4_Click);
            this.gridControl4.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl4_Paint);
            this.gridControl4.GridInitialized += new System.EventHandler(this.gridControl4_GridInitialized);
            this.gridControl4.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl4_RButtonClickedRowCol);
            this.gridControl4.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl4_VerticalScroll);
            this.gridControl4.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl4_HorizontalScroll);
            this.gridControl4.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl4_LButtonClickedRowCol);
            // 
            // groupBoxProperties
            // 
            this.groupBoxProperties.Controls.Add(this.listBoxProperties);
            this.groupBoxProperties.Location = new System.Drawing.Point(8, 7);
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.Size = new System.Drawing.Size(120, 416);
            this.groupBoxProperties.TabIndex = 0;
            this.groupBoxProperties.TabStop = false;
            this.groupBoxProperties.Text = "Properties";
            // 
            // listBoxProperties
            // 
            this.listBoxProperties.Location = new System.Drawing.Point(8, 22);
            this.listBoxProperties.Name = "listBoxProperties";
            this.listBoxProperties.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxProperties.Size = new System.Drawing.Size(104, 381);
            this.listBoxProperties.TabIndex = 0;
            this.listBoxProperties.SelectedIndexChanged += new System.EventHandler(this.listBoxProperties_SelectedIndexChanged);
            // 
            // buttonPlot
            // 
            this.buttonPlot.Location = new System.Drawing.Point(226, 395);
            this.buttonPlot.Name = "buttonPlot";
            this.buttonPlot.Size = new System.Drawing.Size(80, 24);
            this.buttonPlot.TabIndex = 2;
            this.buttonPlot.Text = "Plot";
            this.buttonPlot.Click += new System.EventHandler(this.buttonPlot_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(312, 395);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(80, 24);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(398, 395);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(80, 24);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonReevaluate
            // 
            this.buttonReevaluate.Location = new System.Drawing.Point(140, 395);
            this.buttonReevaluate.Name = "buttonReevaluate";
            this.buttonReevaluate.Size = new System.Drawing.Size(80, 24);
            this.buttonReevaluate.TabIndex = 5;
            this.buttonReevaluate.Text = "Reevaluate";
            this.buttonReevaluate.UseVisualStyleBackColor = true;
            this.buttonReevaluate.Click += new System.EventHandler(this.buttonReevaluate_Click);
            // 
            // ApedNISTDataCtl
            // 
            this.Controls.Add(this.buttonReevaluate);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.groupBoxProperties);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonPlot);
            this.Name = "ApedNISTDataCtl";
            this.Size = new System.Drawing.Size(490, 430);
            this.Resize += new System.EventHandler(this.ApedNISTDataCtl_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabPageParameters.ResumeLayout(false);
            this.groupBoxProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.tabPageData.ResumeLayout(false);
            this.groupBoxDataCitation.ResumeLayout(false);
            this.groupBoxDataCitation.PerformLayout();
            this.groupBoxData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            this.tabPageEvaluated.ResumeLayout(false);
            this.groupBoxEvaluatedCitation.ResumeLayout(false);
            this.groupBoxEvaluatedCitation.PerformLayout();
            this.groupBoxEvaluated.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            this.tabPageCalculated.ResumeLayout(false);
            this.groupBoxCalculated.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4)).EndInit();
            this.groupBoxProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region NISTProp handling methods
        /// <summary>
        /// Setup TreeView to show NISTProps.
        /// Expand first level and select the first node.
        /// </summary>
        private void SetupTreeView()
        {
            // Rebuilds the list box: "All" comes first, then each DesProp key in SortedList key
            // order, with empty keys skipped.
            mySelectProperties.Clear();

            listBoxProperties.Items.Clear();
            listBoxProperties.Items.Add("All");

            for (int i=0; i < myPropSortedList.Count; i++)
            {
                string desName = myPropSortedList.GetKey(i).ToString();
                if (!string.IsNullOrEmpty(desName))
                {
                    listBoxProperties.Items.Add(desName);
                }
            }

            // Seeds the selection with "All". After Items.Clear the selected index is -1, so
            // setting it to 0 changes it and raises SelectedIndexChanged, and
            // listBoxProperties_SelectedIndexChanged then draws the all-properties view.
            mySelectProperties.Add ("All");
            listBoxProperties.SelectedIndex = 0;
        }

        /// <summary>
        /// Display properties according specified selection:
        /// "Single", single selection, "Multi", multiple selection and "All",
        /// all of properties.
        /// </summary>
        private void ShowSelectProperties()
        {
            // Default button state for a new selection: only Save is on. ShowTab sets the buttons
            // again when a single property's page is shown.
            buttonReevaluate.Enabled = false;
            
            buttonPlot.Enabled = false;
            buttonSave.Enabled = true;

            // Example: ["All"] shows all properties, ["B"] shows B alone, and ["B","C"] shows
            // both. An empty list also goes to ShowProperties, which then adds no rows.
            if (mySelectProperties.Count == 1)
            {
                if(mySelectProperties[0].ToString() == "All")
                {
                    ShowAllProperties();
                }
                else
                {
                    ShowSingleProperty(mySelectProperties[0].ToString());
                }
            }
            else
            {
                 ShowProperties();
            }
        }

        /// <summary>
        /// Select properties from first level of treeview include a list
        /// properties specified in input.
        /// </summary>
        /// <param name="propName"> A property name which display first </param>
        private void ShowSingleProperty(string propName)
        {
            // Shows one property by its DesProp name. It clears the tab pages, adds back only
            // those whose count is above zero (PropNum, ExpNum, EvalNum, CalcNum), and selects the
            // first page present.
            mySelectProperty = "";

            // Removing all pages first fixes the order of the pages added below, Parameters to
            // Evaluated Results, whatever was shown before.
            tabControl1.TabPages.Clear();
            mySelectProperty = propName;
            mybAddingPages = true;

            // propName must be a key of myPropSortedList. Otherwise propValue is null, and reading
            // PropNum throws NullReferenceException.
            IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[propName];
            mybSingle = true;

            // Parameter rows for a single property start right under the header row.
            if (propValue.PropNum > 0)
            {
                nNextRow1 = 1;
                if (!tabControl1.TabPages.Contains(tabPageParameters)) 
                {
                    tabControl1.TabPages.Add(tabPageParameters);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPageParameters)) 
                {
                    tabControl1.TabPages.Remove(tabPageParameters);
                }
            }

            if (propValue.ExpNum > 0)
            {
                if (!tabControl1.TabPages.Contains(tabPageData)) 
                {
                    tabControl1.TabPages.Add(tabPageData);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPageData)) 
                {
                    tabControl1.TabPages.Remove(tabPageData);
                }
            }

            if (propValue.EvalNum > 0)
            {
                if (!tabControl1.TabPages.Contains(tabPageEvaluated)) 
                {
                    tabControl1.TabPages.Add(tabPageEvaluated);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPageEvaluated)) 
                {
                    tabControl1.TabPages.Remove(tabPageEvaluated);
                }
            }

            if (propValue.CalcNum > 0)
            {
                if (!tabControl1.TabPages.Contains(tabPageCalculated)) 
                {
                    tabControl1.TabPages.Add(tabPageCalculated);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPageCalculated)) 
                {
                    tabControl1.TabPages.Remove(tabPageCalculated);
                }
            }

            // Once the pages are in place, tab change events may draw again. The Parameters page
            // is drawn here. The Data, Predicted and Evaluated pages are filled by ShowTab when
            // tabControl1 raises SelectedIndexChanged, not by this method.
            mybAddingPages = false;
            if (tabControl1.TabPages.Contains(tabPageParameters)) 
            {
                // Cleared before the selection, so that a nested draw through ShowTab, which sets
                // the flag, can be detected afterwards.
                mybGo = false;
                tabControl1.SelectedTab = tabPageParameters;
                if(!mybGo)
                {
                    // Restores the parameter column positions, which grids 2 to 4 may have
                    // remapped, before DealWithParameters writes the rows.
                    this.SetGridColumnWidth1(ref gridControl1);
                    
                    this.DealWithParameters(propValue);
                }
                else
                    return;
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPageData)) 
                {
                    // Without parameters, the first page that has data is selected, checked in the
                    // same order the pages were added.
                    tabControl1.SelectedTab = tabPageData;
                }
                else if (tabControl1.TabPages.Contains(tabPageEvaluated)) 
                {
                    tabControl1.SelectedTab = tabPageEvaluated;
                }
                else if (tabControl1.TabPages.Contains(tabPageCalculated)) 
                {
                    tabControl1.SelectedTab = tabPageCalculated;
                }
            }
        }

        /// <summary>
        /// Display parameters for all properties.
        /// </summary>
        private void ShowAllProperties()
        {
            // With mySelectProperty empty, tabControl1_SelectedIndexChanged ignores the page
            // changes made below, so only the Parameters page is drawn, and it is drawn here.
            mySelectProperty = "";
            tabControl1.TabPages.Clear();
            // Multi-valued blocks are drawn closed in this view.
            mybSingle = false;

            if (tabControl1.TabPages.Contains(tabPageData)) 
            {
                tabControl1.TabPages.Remove(tabPageData);
            }
            
            if (tabControl1.TabPages.Contains(tabPageEvaluated)) 
            {
                tabControl1.TabPages.Remove(tabPageEvaluated);
            }

            if (tabControl1.TabPages.Contains(tabPageCalculated)) 
            {
                tabControl1.TabPages.Remove(tabPageCalculated);
            }

            if (!tabControl1.TabPages.Contains(tabPageParameters)) 
            {
                tabControl1.TabPages.Add(tabPageParameters);
            }

            this.SetGridColumnWidth1(ref gridControl1);

            string dipFamily = "";
            string dipSubgrp = "";

            // Walks the properties in DesPara key order and skips those with PropNum 0. dipFamily
            // and dipSubgrp are overwritten on every pass, so the family rows show the values of
            // the last entry in DesPara order, whether or not that entry had parameters.
            for (int i = 0; i < myParaSortedList.Count; i++)
            {
                IApedNISTPropValue propValue = (IApedNISTPropValue) myParaSortedList.GetByIndex(i);
                dipFamily = propValue.DipFamily;
                dipSubgrp = propValue.DipSubgrp;
                if (propValue.PropNum>0)
                {
                    if (nNextRow1 == 0)
                    {
                        nNextRow1 = 1;                
                    }
                    DealWithParameters(propValue);
                }
            }

            // Appends the two family rows after the last block. If the blocks end at RowCount 12,
            // RowCount becomes 14, with FAMILY in row 13 and SUB FAMILY in row 14. nNextRow1 is
            // not moved past them.
            if(mySelectProperties[0].ToString() == "All")
            {
                gridControl1.RowCount = gridControl1.RowCount+2;

                gridControl1[gridControl1.RowCount-1, nPropertyNameCol].Style.Value = "FAMILY";
                gridControl1[gridControl1.RowCount, nPropertyNameCol].Style.Value = "SUB FAMILY";
                gridControl1[gridControl1.RowCount-1, nPropertyDesCol].Style.Value = "Compound family name";
                gridControl1[gridControl1.RowCount, nPropertyDesCol].Style.Value = "Compound sub family name";
                gridControl1[gridControl1.RowCount-1, nPropertyValCol].Style.Value = dipFamily;
                gridControl1[gridControl1.RowCount, nPropertyValCol].Style.Value = dipSubgrp;
            }

        }

        /// <summary>
        /// Select properties for specified properties list.
        /// </summary>
        private void ShowProperties()
        {
            mySelectProperty = "";
            tabControl1.TabPages.Clear();
            mybSingle = false;
            
            if (tabControl1.TabPages.Contains(tabPageData)) 
            {
                tabControl1.TabPages.Remove(tabPageData);
            }
            
            if (tabControl1.TabPages.Contains(tabPageEvaluated)) 
            {
                tabControl1.TabPages.Remove(tabPageEvaluated);
            }

            if (tabControl1.TabPages.Contains(tabPageCalculated)) 
            {
                tabControl1.TabPages.Remove(tabPageCalculated);
            }

            if (!tabControl1.TabPages.Contains(tabPageParameters)) 
            {
                tabControl1.TabPages.Add(tabPageParameters);
            }

            SetGridColumnWidth1(ref gridControl1);

            System.Collections.ArrayList sortedDesNames = new System.Collections.ArrayList();

            // Turns each selected DesProp into its DesPara and sorts those, so blocks appear in
            // DesPara order rather than selection order. "All" never reaches this list, because
            // the list handler switches to the all view whenever the first selected item is "All".
            // A name missing from myParaDesList gives null, and ToString then throws.
            foreach (string desName in mySelectProperties)
            {
                string desPara = myParaDesList[desName].ToString();
                sortedDesNames.Add(desPara);
            }

            sortedDesNames.Sort();

            for (int i = 0; i < sortedDesNames.Count; i++)
            {
                string name = sortedDesNames[i].ToString();
                IApedNISTPropValue propValue = (IApedNISTPropValue)myParaSortedList[name];
                if (propValue.PropNum > 0)
                {
                    if (nNextRow1 == 0)
                    {
                        nNextRow1 = 1;
                    }

                    DealWithParameters(propValue);
                }
            }
        }

        /// <summary>
        /// Display values for a specified parameter in GridControl1
        /// </summary>
        /// <param name="propValue">  A property descrition has values to displa </param>
        private void DealWithParameters(IApedNISTPropValue propValue)
        {
            // A later property with the same PropName replaces the stored count.
            hashParameterElements[propValue.PropName] = propValue.PropNum;

            int nBeginRow = nNextRow1;

            // Row layout example: with nNextRow1 at 1, a property with PropNum 1 takes row 1 and
            // leaves nNextRow1 at 2. A following property with PropNum 3 gets its name row at 2
            // and its values in rows 3 to 5, with RowCount 5 and nNextRow1 6. RowCount therefore
            // ends one below nNextRow1.
            if (propValue.PropNum > 1)
            {
                gridControl1.RowCount = nNextRow1 + propValue.PropNum;
                nNextRow1 = nNextRow1 + propValue.PropNum + 1;
            }
            else
            {
                gridControl1.RowCount = nNextRow1;
                nNextRow1++;
            }

            gridControl1[nBeginRow, nPropertyNameCol].Style.Value = propValue.PropName;
            gridControl1[nBeginRow, nPropertyDesCol].Style.Value = propValue.DesPara;
            gridControl1[nBeginRow, nPropertyUnitsCol].Style.Value = propValue.PropUnits;
            // An uncertainty of exactly 0 counts as absent and leaves the cell empty.
            if (propValue.PropUncertainty != 0)
            {
                gridControl1[nBeginRow, nPropertyUncertaintyCol].Style.Value = propValue.PropUncertainty.ToString();
            }

            System.Collections.ArrayList valuesArr = propValue.PropValues;
            System.Collections.ArrayList unitsArr  = propValue.ElemUnit;

            // Multi-valued case: each value goes on its own row below the name row, with its unit
            // in the next column, and the name row's value cell carries the "+" or "-" toggle read
            // by gridControl1_LButtonClickedRowCol. Rows are reserved from PropNum but written and
            // hidden from PropValues.Count, so the block lines up when the two match. ElemUnit
            // needs at least as many entries as PropValues.
            if (valuesArr.Count > 1)
            {
                for (int j=0; j<valuesArr.Count; j++)
                {
                    int nRow = nBeginRow + j + 1;
                    gridControl1[nRow, nPropertyValCol].Style.Value = valuesArr[j].ToString();
                    gridControl1[nRow, nPropertyValCol+1].Style.Value = unitsArr[j].ToString();
                }//End of for

                if (mybSingle)
                {
                    // The single view opens the block: HideRows with false shows rows nBeginRow+1
                    // through nBeginRow+count.
                    gridControl1[nBeginRow, nPropertyValCol].Style.Value = "-";
                    gridControl1.HideRows(nBeginRow+1, nBeginRow+valuesArr.Count, false);
                }
                else
                {
                    gridControl1[nBeginRow, nPropertyValCol].Style.Value = "+";
                    gridControl1.HideRows(nBeginRow+1, nBeginRow+valuesArr.Count, true);
                }
            }
            else
            {
                // A single value sits on the name row itself. PropValues must hold at least one
                // entry, because an empty list makes index 0 throw ArgumentOutOfRangeException.
                gridControl1[nBeginRow, nPropertyValCol].Style.Value = valuesArr[0].ToString();
            }    
        }

        /// <summary>
        /// Method to show experiment tab
        /// </summary>
        /// <param name="propValue"></param>
        private void DealWithData(IApedNISTPropValue propValue)
        {
            // Clears the citation box before filling. The box is filled here only when there is
            // exactly one experimental point; otherwise the user picks a row through its citation
            // cell.
            groupBoxData.Text = "Experimental data for " + propValue.DesPara;
            groupBoxDataCitation.Text = "";
            textBoxDataCitation.Lines = arrEmptyStrArray;

            System.Collections.ArrayList valuesArr = propValue.ExpValues;
            System.Collections.ArrayList var1Arr = propValue.ExpValues1;
            System.Collections.ArrayList var2Arr = propValue.ExpValues2;
            System.Collections.ArrayList uncerArr = propValue.ExpUncertainty;
            System.Collections.ArrayList statusArr = propValue.ExpStatus;
            System.Collections.ArrayList citationArr = propValue.ExpCitation;

            // One grid row per point, rows 1 to ExpNum under header row 0, with column 0 numbering
            // them from 1. ExpValues and ExpUncertainty are indexed without checks and must hold
            // ExpNum entries.
            gridControl2.RowCount = propValue.ExpNum;
            
            for (int j=0; j < propValue.ExpNum; j++)
            {
                int index = j + 1;
                gridControl2[j + 1, 0].Style.Value = index.ToString();
                gridControl2[j + 1, nPropertyValCol].Style.Value = valuesArr[j].ToString();
                gridControl2[j + 1, nPropertyUncertaintyCol].Style.Value = uncerArr[j].ToString();
                // A status of 0 shows Accept and any other value shows Reject. Entries must be
                // boxed ints, because the (int) unboxing throws InvalidCastException for other
                // types. A null or empty status list leaves the cell untouched.
                if ((statusArr != null) && (statusArr.Count > 0) && (statusArr[j] != null))
                {
                    if((int)statusArr[j] == 0)
                    {
                        gridControl2[j + 1, nStatusCol].Style.Value = "Accept";
                    }
                    else
                    {
                        gridControl2[j + 1, nStatusCol].Style.Value = "Reject";
                    }
                }
                
                // Cleared first, so a row without a citation leaves the cell empty. A non-empty
                // cell is what the click handler treats as clickable.
                gridControl2[j + 1, nCitationCol].Style.Value = "";

                if ((citationArr != null) && (citationArr.Count > 0) && (citationArr[j] != null) && (!string.IsNullOrEmpty(citationArr[j].ToString())))
                {
                    string citationValue = "Citation...";

                    gridControl2[j + 1, nCitationCol].Style.Value = citationValue;

                    string citationIndex = citationArr[j].ToString();
                    // Only citations already in myCitations are shown now. The others are
                    // requested with code 4 when the user clicks their cell.
                    if (myCitations.ContainsKey(citationIndex))
                    {
                        string citationString =  myCitations[citationIndex].ToString();
                        
                        if ((!string.IsNullOrEmpty(citationString)) && propValue.ExpNum == 1)
                        {
                            string strVar1 = "";
                            string strVar2 = "";
                            string strDesc = "";
                            if ((var1Arr != null) && (var1Arr.Count > 0) && (var1Arr[j] != null))
                            {
                                strVar1 = var1Arr[j].ToString();
                            }
                            if ((var2Arr != null) && (var2Arr.Count > 0) && (var2Arr[j] != null))
                            {
                                strVar2 = var2Arr[j].ToString();
                            }

                            // Builds the condition suffix. For example, temperature "298.15" with
                            // no pressure gives " at 298.15(K)", and temperature "298.15" with
                            // pressure "101325" gives " at 298.15 (K) and 101325 (Pa)".
                            if ((strVar1 == "") && (strVar2 != ""))
                            {
                                strDesc = " at " + strVar2 + "(Pa)";
                            }
                            else if ((strVar1 != "") && (strVar2 == ""))
                            {
                                strDesc = " at " + strVar1 + "(K)";
                            }
                            else if ((strVar1 != "") && (strVar2 != ""))
                            {
                                strDesc = " at " + strVar1 + " (K) and " + strVar2 + " (Pa)";
                            }

                            groupBoxDataCitation.Text = "Citation for " + propValue.DesPara + strDesc;
                            string[] citations = { citationString};
                            textBoxDataCitation.Lines = citations;
                        }
                    }
                }

                // PropVariables 1 has no condition columns, 2 adds temperature, and 3 adds
                // temperature and pressure, matching the layout SetGridColumnWidth2 set. Any other
                // value writes neither column.
                switch (propValue.PropVariables)
                {
                    case 1:
                        break;
                    case 2:
                        gridControl2[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        break;
                    case 3:
                        gridControl2[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        gridControl2[j + 1, nPressureCol].Style.Value = var2Arr[j].ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Method to show evaluated tab
        /// </summary>
        /// <param name="propValue"></param>
        private void DealWithEvaluated(IApedNISTPropValue propValue)
        {
            // Fills the Predicted Values grid the same way DealWithData fills the experimental
            // one, using the Eval arrays and the matching citation box.
            groupBoxEvaluated.Text = "Predicted values for " + propValue.DesPara;
            groupBoxEvaluatedCitation.Text = "";
            textBoxEvaluatedCitation.Lines = arrEmptyStrArray;

            System.Collections.ArrayList valuesArr = propValue.EvalValues;
            System.Collections.ArrayList var1Arr = propValue.EvalValues1;
            System.Collections.ArrayList var2Arr = propValue.EvalValues2;
            System.Collections.ArrayList uncerArr = propValue.EvalUncertainty;
            System.Collections.ArrayList statusArr = propValue.EvalStatus;
            System.Collections.ArrayList citationArr = propValue.EvalCitation;

            gridControl3.RowCount = propValue.EvalNum;
            
            for (int j=0; j < propValue.EvalNum; j ++)
            {
                int index = j + 1;
                gridControl3[j + 1, 0].Style.Value = index.ToString();
                gridControl3[j + 1, nPropertyValCol].Style.Value = valuesArr[j].ToString();
                // Unlike the experimental case, a missing uncertainty list or entry here leaves
                // the cell empty.
                if ((uncerArr != null) && (uncerArr.Count > 0) && (uncerArr[j] != null))
                {
                    gridControl3[j + 1, nPropertyUncertaintyCol].Style.Value = uncerArr[j].ToString();
                }
                if ((statusArr != null) && (statusArr.Count > 0) && (statusArr[j] != null))
                {
                    if((int)statusArr[j] == 0)
                    {
                        gridControl3[j + 1, nStatusCol].Style.Value = "Accept";
                    }
                    else
                    {
                        gridControl3[j + 1, nStatusCol].Style.Value = "Reject";
                    }
                }

                gridControl3[j + 1, nCitationCol].Style.Value = "";

                if ((citationArr != null) && (citationArr.Count > 0) && (citationArr[j] != null) && (!string.IsNullOrEmpty(citationArr[j].ToString())))
                {
                    string citationValue = "Citation...";

                    gridControl3[j + 1, nCitationCol].Style.Value = citationValue;

                    string citationIndex = citationArr[j].ToString();
                    if (myCitations.ContainsKey(citationIndex))
                    {
                        string citationString = myCitations[citationIndex].ToString();

                        // As for experimental data, the citation shows right away only when
                        // EvalNum is 1.
                        if ((!string.IsNullOrEmpty(citationString)) && propValue.EvalNum == 1)
                        {
                            string strVar1 = "";
                            string strVar2 = "";
                            string strDesc = "";
                            if ((var1Arr != null) && (var1Arr.Count > 0) && (var1Arr[j] != null))
                            {
                                strVar1 = var1Arr[j].ToString();
                            }
                            if ((var2Arr != null) && (var2Arr.Count > 0) && (var2Arr[j] != null))
                            {
                                strVar2 = var2Arr[j].ToString();
                            }

                            if ((strVar1 == "") && (strVar2 != ""))
                            {
                                strDesc = " at " + strVar2 + "(Pa)";
                            }
                            else if ((strVar1 != "") && (strVar2 == ""))
                            {
                                strDesc = " at " + strVar1 + "(K)";
                            }
                            else if ((strVar1 != "") && (strVar2 != ""))
                            {
                                strDesc = " at " + strVar1 + " (K) and " + strVar2 + " (Pa)";
                            }

                            groupBoxEvaluatedCitation.Text = "Citation for " + propValue.DesPara + strDesc;
                            string[] citations = { citationString };
                            textBoxEvaluatedCitation.Lines = citations;
                        }
                    }
                }

                // Same PropVariables layout as in DealWithData, set up by SetGridColumnWidth3.
                switch (propValue.PropVariables)
                {
                    case 1:
                        break;
                    case 2:
                        gridControl3[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        break;
                    case 3:
                        gridControl3[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        gridControl3[j + 1, nPressureCol].Style.Value = var2Arr[j].ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Method to show calculated tab
        /// </summary>
        /// <param name="propValue"></param>
        private void DealWithCalculated(IApedNISTPropValue propValue)
        {
            // Fills the Evaluated Results grid with values and condition columns only; there is no
            // uncertainty, status or citation here. After PushParaReeval, CalcValues2 holds "0"
            // strings, so for a three-variable property the pressure column then shows 0.
            groupBoxCalculated.Text = "Evaluated results for " + propValue.DesPara;
            
            System.Collections.ArrayList valuesArr = propValue.CalcValues;
            System.Collections.ArrayList var1Arr = propValue.CalcValues1;
            System.Collections.ArrayList var2Arr = propValue.CalcValues2;

            // CalcValues must hold CalcNum entries, and so must CalcValues1 and CalcValues2
            // wherever PropVariables reads them.
            gridControl4.RowCount = propValue.CalcNum;
            
            for (int j=0; j< propValue.CalcNum; j++)
            {
                int index = j + 1;
                gridControl4[j + 1, 0].Style.Value = index.ToString();
                gridControl4[j + 1, nPropertyValCol].Style.Value = valuesArr[j].ToString();

                switch (propValue.PropVariables)
                {
                    case 1:
                        break;
                    case 2:
                        gridControl4[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        break;
                    case 3:
                        gridControl4[j + 1, nTemperatureCol].Style.Value = var1Arr[j].ToString();
                        gridControl4[j + 1, nPressureCol].Style.Value = var2Arr[j].ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Click buttons to call main form.
        /// </summary>
        /// <param name="desNames"> A list properties which need to be sent back. </param>
        /// <param name="tabeName"> A tabpage name where button clicked. </param>
        /// <param name="TDEReevalT"> A list T values for calling TDE web. </param>
        /// <param name="iHelpCode"> A flag to indicate button clicked.
        /// </param>
        private void OnButtonClicked(System.Collections.ArrayList desNames, string tabeName, System.Collections.ArrayList TDEReevalT, int iHelpCode)
        {
            // Does nothing without subscribers. Codes 4, 6 and 7 pass desNames through without the
            // T list, and code 8 passes both. Any other code (1 from Plot, 2 and 3 from Save)
            // first maps each DesProp to its PropName through myPropDesList and drops names it
            // does not find. Example: Plot with ["B"], where B maps to "pB", sends ["pB"].
            if(ButtonClicked != null)
            {
                if(iHelpCode == 4 || iHelpCode == 6 || iHelpCode == 7)
                {
                    ButtonClicked(this, desNames, tabeName, null, iHelpCode);
                }
                else if(iHelpCode == 8)
                {
                    ButtonClicked(this, desNames, tabeName, TDEReevalT, iHelpCode);
                }
                else
                {
                    // This branch iterates desNames, so it needs a list. Help sends null names but
                    // uses code 6 and never gets here.
                    System.Collections.ArrayList sendDesNames = new System.Collections.ArrayList();

                    foreach (string name in desNames)
                    {
                        if (myPropDesList.ContainsKey(name))
                        {
                            sendDesNames.Add(myPropDesList[name].ToString());
                        }
                    }

                    ButtonClicked(this, sendDesNames, tabeName, null, iHelpCode);
                }
            }
        }

        /// <summary>
        /// Event delegate to receive msg from child control.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="propNames"> A list properties which need to be sent back. </param>
        /// <param name="tabName"> A tabpage name where button clicked. </param>
        /// <param name="TDEReevalT"> A list T values for calling TDE web. </param>
        /// <param name="iHelpCode"> A flag to indicate button clicked.
        /// </param>
        public void OnFormButtonClicked(Object sender, System.Collections.ArrayList propNames, string tabName, System.Collections.ArrayList TDEReevalT, int iHelpCode)
        {
            // Relays the property form's button events to this control's subscribers, keeping the
            // form as sender and dropping the T list.
            if(ButtonClicked != null)
            {
                ButtonClicked(sender, propNames, tabName, null, iHelpCode);
            }
        }
        #endregion

        #region Event methods
        /// <summary>
        /// Eevnt handler which invoked when user select a property name from
        /// first list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxProperties_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            mySelectItems = 0;
            // In multi-selection mode, SelectedItem is the first selected item, and "All" is item
            // 0, so any selection that includes "All" takes the "All" branch.
            object b = listBoxProperties.SelectedItem;
            if (b != null)
            {
                string itemName = b.ToString();
                if(itemName == "All")
                {
                    // Switching to single selection with "All" reselected drops any property items
                    // that were highlighted together with it.
                    listBoxProperties.SelectionMode = SelectionMode.One;
                    listBoxProperties.SelectedItem=itemName;
           
                    mySelectProperties.Clear();
                    mySelectProperties.Add(itemName);

                    // Unselects every cell of the parameters grid so no stale highlight remains in
                    // the new view.
                    for (int rows = 1; rows <= gridControl1.RowCount; rows++)
                    {
                        for (int cols = 1; cols <= gridControl1.ColCount; cols++)
                        {
                            gridControl1[rows, cols].Select(false);
                        }
                    }
                }
                else
                {
                    // Restores multi-selection for Shift and Ctrl picks, then copies the selected
                    // item texts in list order.
                    listBoxProperties.SelectionMode = SelectionMode.MultiExtended;
                    System.Collections.IEnumerator myEnumerator = listBoxProperties.SelectedItems.GetEnumerator();
                    mySelectProperties.Clear();

                    while (myEnumerator.MoveNext())
                    {
                        mySelectProperties.Add(myEnumerator.Current.ToString());
                    }

                    if(mySelectProperties.Count == 1)
                    {
                        mySelectItems = 1;
                    }
                    else
                    {
                        mySelectItems = 2;
                    }
                }
            }
            else if (mySelectProperties.Count == 1)
            {
                listBoxProperties.SelectedItem = mySelectProperties[0];
                listBoxProperties.Refresh();
            }

            // Only grids whose pages the previous view had in tabControl1 are cleared.
            ClearupAllGrids();

            ShowSelectProperties();
        }

        /// <summary>
        /// Method to adjust its params when tabPage changes. 
        /// Include columns width and saved status.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Acts only in single view; in the all and multi views, page changes are ignored.
            if (!string.IsNullOrEmpty(mySelectProperty))
            {
                TabPage tabPage = tabControl1.SelectedTab;
                if (tabPage != null)
                {
                    //for group controls in tab page which has been added control to resize
                    foreach (IParentControl inControl in m_parentControls.Values)
                    {
                        // For stored parent entries at Level 3 whose Parent is the page just
                        // selected, the page's children are laid out again from the stored bounds.
                        if (inControl != null && inControl.Level == 3)
                        {
                            Control parent = inControl.Parent;
                            if (parent.Name == tabPage.Name)
                            {
                                ApedGlobal.ResizeControls(parent, parent.Controls, inControl.ControlIndexs,
                                    inControl.ControlBounds, inControl.ControlLefts, inControl.ControlWidths, inControl.ControlRights,
                                    inControl.ControlTops, inControl.ControlHeights, inControl.ControlBottoms);
                            }
                        }
                    }

                    //for gridControl
                    IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[mySelectProperty];
                    // The page Text, not its Name, picks what ShowTab draws, so the page captions
                    // and the case labels in ShowTab must match.
                    string pageName = tabPage.Text;

                    ShowTab(propValue, pageName);
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// Show the content of a tab page for the selected property and
        /// enable the buttons which apply to that page.
        /// </summary>
        /// <param name="propValue"> A property to show </param>
        /// <param name="pageName"> A tabpage name </param>
        private void ShowTab(IApedNISTPropValue propValue, string pageName)
        {
            // Nothing is drawn when mySelectProperty has no entry in myPropSortedList.
            if (propValue == null)
            {
                return;
            }

            switch (pageName)
            {
                case "Parameters":
                    // While ShowSingleProperty is still adding pages, the event is ignored,
                    // because that method draws the Parameters page itself after adding them.
                    if (mybAddingPages)
                        break;
                    // Set before redrawing, so an enclosing ShowSingleProperty returns after its
                    // selection instead of filling the grid again. The nested ShowSingleProperty
                    // below clears the tab pages, adds them back and draws the parameters. It
                    // clears mybGo along the way, which is why the flag is set again after the
                    // call.
                    mybGo = true;
                    buttonSave.Enabled = true;
                    buttonReevaluate.Enabled = false;
                    buttonPlot.Enabled = false;

                    SetGridColumnWidth1(ref gridControl1);
                    ShowSingleProperty(propValue.DesProp);
                    mybGo = true;

                    // Unselects every cell so the freshly filled grid shows no selection.
                    for (int rows = 1; rows <= gridControl1.RowCount; rows++)
                    {
                        for (int cols = 1; cols <= gridControl1.ColCount; cols++)
                        {
                            gridControl1[rows, cols].Select(false);
                        }
                    }
                    break;
                case "Experimental Data":
                    // Plot and Save are on only when there is a temperature column, that is when
                    // PropVariables is above 1.
                    if (propValue.PropVariables > 1)
                    {
                        buttonPlot.Enabled = true;
                        buttonSave.Enabled = true;
                        buttonReevaluate.Enabled = false;
                    }
                    else
                    {
                        buttonPlot.Enabled = false;
                        buttonSave.Enabled = false;
                        buttonReevaluate.Enabled = false;
                    }

                    // Column positions must be set for this property before DealWithData writes,
                    // because the column index fields are shared.
                    SetGridColumnWidth2(ref gridControl2);
                    DealWithData(propValue);

                    for (int rows = 1; rows <= gridControl2.RowCount; rows++)
                    {
                        for (int cols = 1; cols <= gridControl2.ColCount; cols++)
                        {
                            gridControl2[rows, cols].Select(false);
                        }
                    }
                    break;
                case "Predicted Values":
                    if (propValue.PropVariables > 1)
                    {
                        buttonPlot.Enabled = true;
                        buttonSave.Enabled = true;
                        buttonReevaluate.Enabled = false;
                    }
                    else
                    {
                        buttonPlot.Enabled = false;
                        buttonSave.Enabled = false;
                        buttonReevaluate.Enabled = false;
                    }

                    // Same order as for experimental data: layout first, then values.
                    SetGridColumnWidth3(ref gridControl3);
                    DealWithEvaluated(propValue);

                    for (int rows = 1; rows <= gridControl3.RowCount; rows++)
                    {
                        for (int cols = 1; cols <= gridControl3.ColCount; cols++)
                        {
                            gridControl3[rows, cols].Select(false);
                        }
                    }
                    break;
                case "Evaluated Results":
                    // Reevaluate needs a temperature column, because buttonReevaluate_Click reads
                    // its range from column 1. Save is never offered on this page.
                    buttonReevaluate.Enabled = (propValue.PropVariables > 1);
                    buttonSave.Enabled = false;
                    // Results can be re-evaluated and plotted only when there is a
                    // temperature column.
                    buttonPlot.Enabled = (propValue.PropVariables > 1);

                    // Layout first, as on the other pages, then the calculated values.
                    SetGridColumnWidth4(ref gridControl4);
                    DealWithCalculated(propValue);

                    for (int rows = 1; rows <= gridControl4.RowCount; rows++)
                    {
                        for (int cols = 1; cols <= gridControl4.ColCount; cols++)
                        {
                            gridControl4[rows, cols].Select(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Event handler which is invoked when user clicks the plot button.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void buttonPlot_Click(object sender, System.EventArgs e)
        {
            // Plot works only in single view. It sends the shown DesProp with code 1, which
            // OnButtonClicked maps to its PropName, together with the caption of the current page.
            if (mySelectProperty != "")
            {
                System.Collections.ArrayList desNames = new System.Collections.ArrayList();
                desNames.Add(mySelectProperty);

                string tabeName = "";
                TabPage tabPage = tabControl1.SelectedTab;
                if (tabPage != null)
                {
                    tabeName = tabPage.Text;
                }

                int iHelpCode = 1;
                OnButtonClicked(desNames, tabeName, null, iHelpCode);
            }
        }

        /// <summary>
        /// Event handler which is invoked when user clicks the save button.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // Needs a loaded property list. The form lets the user choose properties. Code 2 is
            // sent normally, and code 3 when, on the Experimental Data or Predicted Values page,
            // the form reports that not only accepted rows are wanted. On the Parameters page the
            // code is always 2.
            if ((myPropNames != null) && (myPropNames.Count > 0))
            {
                string tabeName = "";
                TabPage tabPage = tabControl1.SelectedTab;
                if (tabPage != null)
                {
                    tabeName = tabPage.Text;
                }

                System.Collections.ArrayList selectPropNames;
                bool bSaveAccepted;
                // ShowPropForm returns the chosen names and whether to save only accepted rows;
                // both are used only when names came back.
                ShowPropForm(myPropNames, mySelectProperties, myPropSortedList, tabeName, out selectPropNames, out bSaveAccepted);

                if ((selectPropNames != null) && (selectPropNames.Count > 0))
                {
                    int iHelpCode = 2;
                    if ((tabeName == "Experimental Data" || tabeName == "Predicted Values") && !bSaveAccepted)
                    {
                        iHelpCode = 3;
                    }

                    OnButtonClicked(selectPropNames, tabeName, null, iHelpCode);
                }
            }
        }

        /// <summary>
        /// Event handler which is invoked when user clicks the help button.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            // Help sends code 6 with no names and only the current page caption, which
            // OnButtonClicked passes through unchanged.
            string tabeName = "";
            TabPage tabPage = tabControl1.SelectedTab;
            if (tabPage != null)
            {
                tabeName = tabPage.Text;
            }

            int iHelpCode = 6;
            OnButtonClicked(null, tabeName, null, iHelpCode);
        }

        /// <summary>
        /// Show a form to add/remove properties to/from watch window.
        /// </summary>
        /// <param name="propNames"> A list all properties </param>
        /// <param name="selectProperties"> A list already selected properties </param>
        /// <param name="propSortedList"> A sorted list all properties </param>
        /// <param name="tabName"> A tabpage name </param>
        /// <param name="selectPropNames"> A output list properties to be added </param>
        /// <param name="bSaveAccepted"> A output bool indicate whether save those properties have accepted status
        /// </param>
        private void ShowPropForm(System.Collections.ArrayList propNames, System.Collections.ArrayList selectProperties, SortedList propSortedList, string tabName, out System.Collections.ArrayList selectPropNames, out bool bSaveAccepted)
        {
            // With these defaults, a form closed without choices gives the caller null names, so
            // Save sends nothing.
            selectPropNames = null;
            bSaveAccepted = true;

            TDEPropertiesForm frapedNISTProperties = new TDEPropertiesForm(propNames, null, selectProperties, propSortedList, tabName, 1, "");
            if (frapedNISTProperties != null)
            {
                // Subscribes before ShowDialog, so button events from the modal form are relayed
                // through OnFormButtonClicked while it is open.
                frapedNISTProperties.ButtonClicked += new NISTDataButtonClickedEventHandler (OnFormButtonClicked);
                frapedNISTProperties.ShowDialog();

                // The form's SelectPropNames must not be null. An empty list keeps the defaults.
                if (frapedNISTProperties.SelectPropNames.Count > 0)
                {
                    selectPropNames = frapedNISTProperties.SelectPropNames;
                    bSaveAccepted = frapedNISTProperties.bSaveAcceptedOnly;
                }
            }

            // After the dialog closes, code -999 with no names is raised whatever the user chose.
            this.Refresh();
            int code = -999;
            ButtonClicked(this, null, "", null, code);
        }

        /// <summary>
        /// Disable/enable a grid.
        /// </summary>
        /// <param name="nCols"><C cols/param>
        /// <param name="bSatus"><Enable or disable flag/param>
        /// <param name="gridControl0"> A grid control to operate</param>
        private void SetReadyStatus(int nCols, bool bSatus, ref Stingray.Grid.GridControl gridControl0)
        {
            // Gives columns 1 to nCols a control-coloured background and the given Enabled flag.
            // Every caller here passes false, so the data cells cannot be edited. Column 0 is
            // outside the range and keeps its own style.
            Range range = Range.Cols(1, nCols);
            Style style = new Style();
            style.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
            style.Enabled = bSatus;
            gridControl0.SetStyleRange(range, style);
        }
        #endregion

        #region Methods to clean up grids and hash tables
        /// <summary>
        /// Remove all of grids
        /// </summary>
        private void ClearupAllGrids()
        {
            if (tabControl1.TabPages.Contains(tabPageParameters)) 
            {
                // Setting nNextRow1 to 0 lets the next show method start at row 1, and the stored
                // parameter counts are cleared with the rows.
                nNextRow1 = 0; 
                hashParameterElements.Clear();
                ClearupgridControl1();
            }

            if (tabControl1.TabPages.Contains(tabPageData)) 
            {
                ClearupgridControl2();
            }

            if (tabControl1.TabPages.Contains(tabPageEvaluated)) 
            {
                ClearupgridControl3();
            }

            if (tabControl1.TabPages.Contains(tabPageCalculated)) 
            {
                ClearupgridControl4();
            }
        }
        #endregion

        #region Handle parameter page
        /// <summary>
        /// Delete grid content
        /// </summary>
        private void ClearupgridControl1()
        {
            groupBoxProp.Text = "";
            // Drops the rows beyond row 1 when there are more than two, then clears row 1. Header
            // row 0 keeps its text.
            if (gridControl1.RowCount > 2)
            {
                gridControl1.RowCount = 1;
            }
            
            Range range = Range.Row(1);
            gridControl1.ClearCells(range);
        }

        /// <summary>
        /// Set the width of each column in the grid control.
        /// Columns are description, property names and values.
        /// </summary>
        /// <param name="gridControl0"> A grid control to operate</param>
        private void SetGridColumnWidth1(ref Stingray.Grid.GridControl gridControl0)
        {
            // Returns without change for a grid with no columns. Otherwise it restores the
            // parameter column positions 1 to 5 for every user of the shared fields.
            if (gridControl0.ColCount <= 0)
                return;

            int colWidth00 = 15;
            nPropertyNameCol = 1;
            nPropertyDesCol = 2;
            nPropertyValCol = 3;
            nPropertyUnitsCol = 4;
            nPropertyUncertaintyCol = 5;
            int nShowCols = 5;

            gridControl0.SetColWidth(0, 0, colWidth00);

            int detaWidth = 0;
            // Width split example: with 304 pixels of client width and a 15-pixel row header, 289
            // pixels remain. Name gets 289/6 = 48, Description gets 289/3 = 96, and Value, Units
            // and Uncertainty get 48 each, 288 in all.
            detaWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - colWidth00;
            int showCols = gridControl0.ColCount;

            int colWidth1 = detaWidth / 6;
            int colWidth2 = detaWidth / 3;

            gridControl0.SetColWidth(nPropertyNameCol, nPropertyNameCol, colWidth1);
            gridControl0.SetColWidth(nPropertyDesCol, nPropertyDesCol, colWidth2);
            gridControl0.SetColWidth(nPropertyValCol, nShowCols, colWidth1);
        }

        /// <summary>
        /// Event handler to initialize the grid control.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            // Sets up the parameters grid: one data row, five columns sized by
            // SetGridColumnWidth1, header texts in row mynTitile1, and columns made non-editable
            // through SetReadyStatus.
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            gridControl1.FrozenRows = mynTitile1;
            gridControl1.FrozenCols = 2;
            gridControl1.HeaderRows = mynTitile1;
            gridControl1.HideCols(0, 0, false);
            gridControl1.HideRows(0, 0, false);
            gridControl1.RowCount = 1;
            gridControl1.ColCount = 5;

            this.SetGridColumnWidth1(ref gridControl1);

            gridControl1[mynTitile1, nPropertyNameCol].Style.Value = ApedNISTDataCtl.sPropertyNameCol;
            gridControl1[mynTitile1, nPropertyDesCol].Style.Value = ApedNISTDataCtl.sPropertyDesCol;
            gridControl1[mynTitile1, nPropertyValCol].Style.Value = ApedNISTDataCtl.sPropertyValCol;
            gridControl1[mynTitile1, nPropertyUnitsCol].Style.Value = ApedNISTDataCtl.sPropertyUnitsCol;
            gridControl1[mynTitile1, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;

            SetReadyStatus(gridControl1.ColCount, false, ref gridControl1);
        }

        /// <summary>
        /// Event handler to operat on double clicked a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {   
        }

        /// <summary>
        /// Event handler which is invoked when user click or double click a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // Clicks on the header row or below the last row are ignored.
            if (e.Row <= mynTitile1 )
            {
                return;
            }

            if (e.Row > gridControl1.RowCount)
            {
                return;
            }

            string sName = gridControl1[e.Row, nPropertyNameCol].Style.Value.ToString();
            // Only the value cell of a row with a name can toggle. The value rows of a block leave
            // the name cell unset.
            if(sName !=  "" && e.Col == nPropertyValCol)
            {
                if(gridControl1[e.Row, e.Col].Style.Value == "+" || gridControl1[e.Row, e.Col].Style.Value == "-")
                {
                    // The row count comes from hashParameterElements, so DealWithParameters must
                    // have stored the name. Example: a name row at 2 with count 3 and "+" shows
                    // rows 3 to 5 and turns into "-"; a second click hides them again.
                    int nUpperRowNo = (int)hashParameterElements[sName];
                    if(gridControl1[e.Row, e.Col].Style.Value == "+")
                    {
                        gridControl1[e.Row, e.Col].Style.Value = "-";
                        gridControl1.HideRows(e.Row+1, e.Row+nUpperRowNo, false);
                    }
                    else if(gridControl1[e.Row, e.Col].Style.Value == "-")
                    {
                        gridControl1[e.Row, e.Col].Style.Value = "+";
                        gridControl1.HideRows(e.Row+1, e.Row+nUpperRowNo, true);
                    }
                }
            }

        }

        /// <summary>
        /// Event handler which is invoked when user press right button on mouse
        /// over a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
        {
            // A right click on the header row or the row header column copies the current
            // selection and tells the user.
            if(e.Row == 0 || e.Col == 0)
            {
                gridControl1.OnCopy();
                MessageBox.Show("Selected area is copied");
            }
        }

        /// <summary>
        /// Event handler which is operated when user clikc inside grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_Click(object sender, System.EventArgs e)
        {
            // Redraws the grid, the tab control and the whole control after a click.
            gridControl1.Refresh();
            tabControl1.Refresh();
            this.Refresh();
        }

        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Handle grid resize event
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl1_Resize(object sender, System.EventArgs e)
        {
         }

        private void gridControl1_Paint(object sender, PaintEventArgs e)
        {
         }

        private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
        {
        }
        #endregion

        #region Handle data page
        /// <summary>
        ///Delete grid content
        /// </summary>
        private void ClearupgridControl2()
        {
            // Clears the experimental grid the same way as the parameters grid and blanks its
            // group box title.
            groupBoxData.Text ="";

            if (gridControl2.RowCount > 2)
            {
                gridControl2.RowCount = 1;
            }
            
            Range range = Range.Row(1);
            gridControl2.ClearCells(range);
        }

        /// <summary>
        /// Set the width of each column in the grid control.
        /// </summary>
        /// <param name="gridControl0"> A grid control to operate</param>
        private void SetGridColumnWidth2(ref Stingray.Grid.GridControl gridControl0)
        {
            // Runs only in single view and only when the property has experimental points. The
            // value header combines name and units, for example "X (Pa)" for PropUnits "Pa".
            if (!string.IsNullOrEmpty(mySelectProperty))
            {
                IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[mySelectProperty];
                string strTempTitle = mySelectProperty + " (" + propValue.PropUnits.ToString() + ")";
                if (propValue.ExpNum > 0)
                {
                    int colWidth0 = 15;
                    gridControl0.SetColWidth(0, 0, colWidth0);

                    int detaWidth = 0;
                    detaWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - colWidth0;

                    int colWidth = 0;

                    // Width example: 304 client pixels leave 289 after the first row header width.
                    // 8% of that, 23, becomes the row header width, and the remaining 266 pixels
                    // are shared, for example 53 for each of five columns when PropVariables is 2.
                    int row0Right = (int)(0.08 * detaWidth);

                    detaWidth = detaWidth - row0Right;

                    // Layout by PropVariables: 1 gives value, uncertainty, status and citation; 2
                    // puts temperature first; 3 puts temperature and pressure first. Any other
                    // value keeps the previous columns and only applies SetReadyStatus.
                    switch (propValue.PropVariables)
                    {
                        case 1:
                            nPropertyValCol = 1;
                            nPropertyUncertaintyCol = 2;
                            nStatusCol = 3;
                            nCitationCol = 4;

                            int nShowCols1 = 4;
                            gridControl0.ColCount = nShowCols1;
                            colWidth = detaWidth / nShowCols1;

                            gridControl0.SetColWidth(nPropertyValCol, nShowCols1, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                        case 2:
                            nTemperatureCol = 1;
                            nPropertyValCol = 2;
                            nPropertyUncertaintyCol = 3;
                            nStatusCol = 4;
                            nCitationCol = 5;

                            int nShowCols2 = 5;
                            gridControl0.ColCount = nShowCols2;
                            colWidth = detaWidth / nShowCols2;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols2, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                        case 3:
                            nTemperatureCol = 1;
                            nPressureCol = 2;
                            nPropertyValCol = 3;
                            nPropertyUncertaintyCol = 4;
                            nStatusCol = 5;
                            nCitationCol = 6;

                            int nShowCols3 = 6;
                            gridControl0.ColCount = nShowCols3;
                            colWidth = detaWidth / nShowCols3;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols3, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile2, nPressureCol].Style.Value = ApedNISTDataCtl.sPressureCol;
                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                    }

                    // Makes all shown columns read-only after their headers are written.
                    SetReadyStatus(gridControl0.ColCount, false, ref gridControl0);
                }
            }
        }

        /// <summary>
        /// Event handler which is invoked when initialize a grid control .
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl2_GridInitialized(object sender, System.EventArgs e)
        {
            // Provisional five-column layout for the experimental grid before any property is
            // shown; SetGridColumnWidth2 replaces it. It also sets the shared column fields.
            gridControl2.Param.NumberedColHeaders = false;
            gridControl2.Param.NumberedRowHeaders = false;
            gridControl2.FrozenRows = mynTitile2;
            gridControl2.FrozenCols = 2;
            gridControl2.HeaderRows = mynTitile2;
            gridControl2.HideCols(0, 0, false);
            gridControl2.HideRows(0, 0, false);
            
            gridControl2.RowCount = 1;
            gridControl2.ColCount = 5;
            nPropertyValCol = 1;
            nPropertyUnitsCol = 2;
            nPropertyUncertaintyCol = 3;
            nStatusCol = 4;
            nCitationCol = 5;

            gridControl2[mynTitile2, nPropertyValCol].Style.Value = ApedNISTDataCtl.sPropertyValCol;
            gridControl2[mynTitile2, nPropertyUnitsCol].Style.Value = ApedNISTDataCtl.sPropertyUnitsCol;
            gridControl2[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
            gridControl2[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
            gridControl2[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;

            SetReadyStatus(gridControl2.ColCount, false, ref gridControl2);
        }

        /// <summary>
        /// Event handler which is invoked when double click a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl2_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which is invoked when click a grid cell and show the citation of tghi
        /// experiment.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl2_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // A click on the header row or the row header column copies the selection and ends
            // there.
            if (e.Row == 0 || e.Col == 0)
            {
                gridControl2.OnCopy();
                MessageBox.Show("Selected area is copied");
                return;
            }

            if (e.Row <= mynTitile2 )
            {
                return;
            }
            if (e.Row > gridControl2.RowCount)
            {
                return;
            }

            // Only the citation column reacts, and only when the cell holds the marker written by
            // DealWithData.
            if (e.Col == nCitationCol)
            {
                string strValue = (gridControl2[e.Row, nCitationCol].Style.Value).ToString();
                if (!string.IsNullOrEmpty(strValue))
                {
                    myCurrentCitation = "";

                    if (!string.IsNullOrEmpty(mySelectProperty) && myParaDesList.ContainsKey(mySelectProperty))
                    {
                        // Resolves the shown property through DesProp to DesPara to its value
                        // object.
                        string strProp = myParaDesList[mySelectProperty].ToString();

                        if (!string.IsNullOrEmpty(strProp) && myParaSortedList.ContainsKey(strProp))
                        {
                            IApedNISTPropValue propValue = (IApedNISTPropValue)myParaSortedList[strProp];

                            if (propValue != null)
                            {
                                int nVar = propValue.PropVariables;

                                System.Collections.ArrayList citationArr = propValue.ExpCitation;
                                if ((citationArr != null) && (citationArr.Count > 0))
                                {
                                    // Data rows start at 1, so row r shows array index r-1.
                                    int nCase = e.Row - 1;
                                    if ((nCase >= 0) && (nCase < citationArr.Count))
                                    {
                                        string v1 ="";
                                        string v2 ="";
                                        string desc = "";

                                        System.Collections.ArrayList var1Arr = propValue.ExpValues1;
                                        System.Collections.ArrayList var2Arr = propValue.ExpValues2;

                                        // Temperature is read only when PropVariables is 2 or 3,
                                        // and pressure only when it is 3.
                                        if (nVar >= 2)
                                        {
                                            if ((var1Arr != null) && (var1Arr.Count > 0) && (var1Arr[nCase] != null))
                                            {
                                                v1 = var1Arr[nCase].ToString();
                                            }
                                            if (nVar == 3)
                                            {
                                                if ((var2Arr != null) && (var2Arr.Count > 0) && (var2Arr[nCase] != null))
                                                {
                                                    v2 = var2Arr[nCase].ToString();
                                                }
                                            }
                                        }

                                        if ((v1 == "") && (v2 != ""))
                                        {
                                            desc = " at " + v2 + " (Pa)";
                                        }
                                        else if ((v1 != "") && (v2 == ""))
                                        {
                                            desc = " at " + v1 + " (K)";
                                        }
                                        else if ((v1 != "") && (v2 != ""))
                                        {
                                            desc = " at " + v1 + " (K) and " + v2 + " (Pa)";
                                        }

                                        // An empty citation index means the point has none. A
                                        // cached text is shown. Otherwise a code 4 request carries
                                        // [PropName, citation index]. If a subscriber answers
                                        // through PushParaCitation before OnButtonClicked returns,
                                        // myCurrentCitation is filled and shown at once; if not,
                                        // the box is blanked.
                                        if (!string.IsNullOrEmpty(citationArr[nCase].ToString()))
                                        {
                                            string citationIndex = citationArr[nCase].ToString();
                                            if (myCitations.ContainsKey(citationIndex))
                                            {
                                                myCurrentCitation = myCitations[citationIndex].ToString();
                                            }
                                            else
                                            {
                                                string paraName = myParaPropList[strProp].ToString();
                                                System.Collections.ArrayList sendDesNames = new System.Collections.ArrayList();
                                                sendDesNames.Add(paraName);
                                                sendDesNames.Add(citationIndex);

                                                string tabName = "";
                                                TabPage tabPage = tabControl1.SelectedTab;
                                                if (tabPage != null)
                                                {
                                                    tabName = tabPage.Text;
                                                }

                                                int iHelpCode = 4;
                                                OnButtonClicked(sendDesNames, tabName, null, iHelpCode);
                                            }

                                            if (!string.IsNullOrEmpty(myCurrentCitation))
                                            {
                                                groupBoxDataCitation.Text = "Citation for " + strProp + desc;
                                                string[] citations = { myCurrentCitation};
                                                textBoxDataCitation.Lines = citations;
                                            }
                                            else
                                            {
                                                groupBoxDataCitation.Text = "";
                                                textBoxDataCitation.Lines = arrEmptyStrArray;
                                            }
                                        }
                                        else
                                        {
                                            // The point has no citation index, so the box says so,
                                            // together with its conditions.
                                            groupBoxDataCitation.Text = "There is no citation for " + strProp + desc;
                                            textBoxDataCitation.Lines = arrEmptyStrArray;
                                        }
                                    }//end of if checking index boundary
                                }//end of if citation exist
                            }//end if of if propValue not null
                        }//end of if exist parameter name
                    }// end of if exist selected proprty
                }//end of if citation cell not empty value
            }// end of if clicked citation column
        }

        /// <summary>
        /// Event handler which is invoked when user click and double click a grid cell
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl2_Click(object sender, System.EventArgs e)
        {
            gridControl2.Refresh();
            tabControl1.Refresh();
            this.Refresh();
        }

        private void gridControl2_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which is operated when grid is resized.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl2_Resize(object sender, System.EventArgs e)
        {
         }

        private void gridControl2_Paint(object sender, PaintEventArgs e)
        {
         }

        private void gridControl2_HorizontalScroll(object sender, ScrollEventArgs e)
        {
        }
        #endregion

        #region Handle evaluate page
        /// <summary>
        /// Delete grid content
        /// </summary>
        private void ClearupgridControl3()
        {
            // Clears the predicted-values grid like the other grids.
            groupBoxEvaluated.Text ="";
            if (gridControl3.RowCount > 2)
            {
                gridControl3.RowCount = 1;
            }
            
            Range range = Range.Row(1);
            gridControl3.ClearCells(range);
        }

        /// <summary>
        /// Set the width of each column in the grid control.
        /// </summary>
        /// <param name="gridControl0"> A grid control to operate</param>
        private void SetGridColumnWidth3(ref Stingray.Grid.GridControl gridControl0)
        {
            // Same as SetGridColumnWidth2 but for predicted values. It runs only when EvalNum is
            // above 0 and writes its headers into row mynTitile2, which is 0 like mynTitile3.
            if (!string.IsNullOrEmpty(mySelectProperty))
            {
                IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[mySelectProperty];
                string strTempTitle = mySelectProperty + " (" + propValue.PropUnits.ToString() + ")";
                if (propValue.EvalNum > 0)
                {
                    int colWidth0 = 15;
                    gridControl0.SetColWidth(0, 0, colWidth0);

                    int detaWidth = 0;
                    detaWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - colWidth0;

                    int colWidth = 0;

                    int row0Right = (int)(0.08 * detaWidth);

                    detaWidth = detaWidth - row0Right;

                    switch (propValue.PropVariables)
                    {
                        case 1:
                            nPropertyValCol = 1;
                            nPropertyUncertaintyCol = 2;
                            nStatusCol = 3;
                            nCitationCol = 4;

                            int nShowCols1 = 4;
                            gridControl0.ColCount = nShowCols1;
                            colWidth = detaWidth / nShowCols1;

                            gridControl0.SetColWidth(nPropertyValCol, nShowCols1, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                        case 2:
                            nTemperatureCol = 1;
                            nPropertyValCol = 2;
                            nPropertyUncertaintyCol = 3;
                            nStatusCol = 4;
                            nCitationCol = 5;

                            int nShowCols2 = 5;
                            gridControl0.ColCount = nShowCols2;
                            colWidth = detaWidth / nShowCols2;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols2, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                        case 3:
                            nTemperatureCol = 1;
                            nPressureCol = 2;
                            nPropertyValCol = 3;
                            nPropertyUncertaintyCol = 4;
                            nStatusCol = 5;
                            nCitationCol = 6;

                            int nShowCols3 = 6;
                            gridControl0.ColCount = nShowCols3;
                            colWidth = detaWidth / nShowCols3;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols3, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile2, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile2, nPressureCol].Style.Value = ApedNISTDataCtl.sPressureCol;
                            gridControl0[mynTitile2, nPropertyValCol].Style.Value = strTempTitle;
                            gridControl0[mynTitile2, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
                            gridControl0[mynTitile2, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
                            gridControl0[mynTitile2, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;
                            break;
                    }

                    SetReadyStatus(gridControl0.ColCount, false, ref gridControl0);

                }
            }
        }

        /// <summary>
        /// Event handler which invoked when initialize the grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl3_GridInitialized(object sender, System.EventArgs e)
        {
            // Provisional layout for the predicted-values grid: header texts in row mynTitile3,
            // shared column fields set for a five-column layout, and columns made read-only.
            // SetGridColumnWidth3 replaces it when a property is shown.
            gridControl3.Param.NumberedColHeaders = false;
            gridControl3.Param.NumberedRowHeaders = false;
            gridControl3.FrozenRows = mynTitile2;
            gridControl3.FrozenCols = 2;
            gridControl3.HeaderRows = mynTitile2;
            gridControl3.HideCols(0, 0, false);
            gridControl3.HideRows(0, 0, false);
            
            gridControl2.RowCount = 1;
            gridControl2.ColCount = 5;
            nPropertyValCol = 1;
            nPropertyUnitsCol = 2;
            nPropertyUncertaintyCol = 3;
            nStatusCol = 4;
            nCitationCol = 5;

            gridControl3[mynTitile3, nPropertyValCol].Style.Value = ApedNISTDataCtl.sPropertyValCol;
            gridControl3[mynTitile3, nPropertyUnitsCol].Style.Value = ApedNISTDataCtl.sPropertyUnitsCol;
            gridControl3[mynTitile3, nPropertyUncertaintyCol].Style.Value = ApedNISTDataCtl.sPropertyUncertaintyCol;
            gridControl3[mynTitile3, nStatusCol].Style.Value = ApedNISTDataCtl.sStatusCol;
            gridControl3[mynTitile3, nCitationCol].Style.Value = ApedNISTDataCtl.sCitationCol;

            SetReadyStatus(gridControl3.ColCount, false, ref gridControl3);
        }

        /// <summary>
        /// Event handler which handles double clicking a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl3_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {   
        }

        /// <summary>
        /// Event handler which handles clicking a grid cell and shows the citation of parameter.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl3_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // Same flow as gridControl2_LButtonClickedRowCol, but over the Eval arrays and the
            // predicted-values citation box.
            if (e.Row == 0 || e.Col == 0)
            {
                gridControl3.OnCopy();
                MessageBox.Show("Selected area is copied");
                return;
            }

            if (e.Row <= mynTitile3 )
            {
                return;
            }
            if (e.Row > gridControl3.RowCount)
            {
                return;
            }

            if (e.Col == nCitationCol)
            {
                string strValue = (gridControl3[e.Row, nCitationCol].Style.Value).ToString();
                if (!string.IsNullOrEmpty(strValue))
                {
                    myCurrentCitation = "";

                    if (!string.IsNullOrEmpty(mySelectProperty) && myParaDesList.ContainsKey(mySelectProperty))
                    {
                        string strProp = myParaDesList[mySelectProperty].ToString();

                        if (!string.IsNullOrEmpty(strProp) && myParaSortedList.ContainsKey(strProp))
                        {
                            IApedNISTPropValue propValue = (IApedNISTPropValue)myParaSortedList[strProp];

                            if (propValue != null)
                            {
                                int nVar = propValue.PropVariables;

                                System.Collections.ArrayList citationArr = propValue.EvalCitation;
                                if ((citationArr != null) && (citationArr.Count > 0))
                                {
                                    // Row r maps to index r-1 of EvalCitation and of the condition
                                    // arrays.
                                    int nCase = e.Row - 1;
                                    if ((nCase >= 0) && (nCase < citationArr.Count))
                                    {
                                        string v1 ="";
                                        string v2 ="";
                                        string desc = "";

                                        System.Collections.ArrayList var1Arr = propValue.EvalValues1;
                                        System.Collections.ArrayList var2Arr = propValue.EvalValues2;

                                        if (nVar >= 2)
                                        {
                                            if ((var1Arr != null) && (var1Arr.Count > 0) && (var1Arr[nCase] != null))
                                            {
                                                v1 = var1Arr[nCase].ToString();
                                            }
                                            if (nVar == 3)
                                            {
                                                if ((var2Arr != null) && (var2Arr.Count > 0) && (var2Arr[nCase] != null))
                                                {
                                                    v2 = var2Arr[nCase].ToString();
                                                }
                                            }
                                        }

                                        if ((v1 == "") && (v2 != ""))
                                        {
                                            desc = " at " + v2 + " (Pa)";
                                        }
                                        else if ((v1 != "") && (v2 == ""))
                                        {
                                            desc = " at " + v1 + " (K)";
                                        }
                                        else if ((v1 != "") && (v2 != ""))
                                        {
                                            desc = " at " + v1 + " (K) and " + v2 + " (Pa)";
                                        }

                                        // A cached text is shown. Otherwise a code 4 request is
                                        // sent, and only an answer given during that call fills
                                        // the box.
                                        if (!string.IsNullOrEmpty(citationArr[nCase].ToString()))
                                        {
                                            string citationIndex = citationArr[nCase].ToString();
                                            if (myCitations.ContainsKey(citationIndex))
                                            {
                                                myCurrentCitation = myCitations[citationIndex].ToString();
                                            }
                                            else
                                            {
                                                string paraName = myParaPropList[strProp].ToString();
                                                System.Collections.ArrayList sendDesNames = new System.Collections.ArrayList();
                                                sendDesNames.Add(paraName);
                                                sendDesNames.Add(citationIndex);

                                                string tabName = "";
                                                TabPage tabPage = tabControl1.SelectedTab;
                                                if (tabPage != null)
                                                {
                                                    tabName = tabPage.Text;
                                                }

                                                int iHelpCode = 4;
                                                OnButtonClicked(sendDesNames, tabName, null, iHelpCode);
                                            }

                                            if (!string.IsNullOrEmpty(myCurrentCitation))
                                            {
                                                groupBoxEvaluatedCitation.Text = "Citation for " + strProp + desc;
                                                string[] citations = { myCurrentCitation};
                                                textBoxEvaluatedCitation.Lines = citations;
                                            }
                                            else
                                            {
                                                groupBoxEvaluatedCitation.Text = "";
                                                textBoxEvaluatedCitation.Lines = arrEmptyStrArray;
                                            }
                                        }
                                        else
                                        {
                                            groupBoxEvaluatedCitation.Text = "There is no citation for " + strProp + desc;
                                            textBoxEvaluatedCitation.Lines = arrEmptyStrArray;
                                        }
                                    }//end of if checking index boundary
                                }//end of if citation exist
                            }//end of if propValue not null
                        }//end of if exist parameter name
                    }// end of if exist selected proprty
                }//end of if citation cell not empty value
            }// end of if clicked citation column
        }

        /// <summary>
        /// Event handler which handles clicking a grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl3_Click(object sender, System.EventArgs e)
        {
            gridControl3.Refresh();
            tabControl1.Refresh();
            this.Refresh();
        }

        private void gridControl3_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which handles resizeing a grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl3_Resize(object sender, System.EventArgs e)
        {
         }

        private void gridControl3_Paint(object sender, PaintEventArgs e)
        {
         }
        
        private void gridControl3_HorizontalScroll(object sender, ScrollEventArgs e)
        {
        }
        #endregion

        #region Handle calculate page
        /// <summary>
        /// Delete grid content
        /// </summary>
        private void ClearupgridControl4()
        {
            // Clears the evaluated-results grid like the other grids.
            groupBoxCalculated.Text ="";
            if (gridControl4.RowCount > 2)
            {
                gridControl4.RowCount = 1;
            }
            
            Range range = Range.Row(1);
            gridControl4.ClearCells(range);
        }

        /// <summary>
        /// Set the width of each column in the grid control.
        /// </summary>
        /// <param name="gridControl0"> A grid control to operate</param>
        private void SetGridColumnWidth4(ref Stingray.Grid.GridControl gridControl0)
        {
            // Layout for evaluated results: only the value and its condition columns, so ColCount
            // is 1, 2 or 3 by PropVariables. Example: with 266 pixels left and PropVariables 2,
            // temperature and value get 133 pixels each.
            if (!string.IsNullOrEmpty(mySelectProperty))
            {
                IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[mySelectProperty];
                string strTempTitle = mySelectProperty + " (" + propValue.PropUnits.ToString() + ")";
                if (propValue.CalcNum > 0)
                {
                    int colWidth0 = 15;
                    gridControl0.SetColWidth(0, 0, colWidth0);

                    int detaWidth = 0;
                    detaWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - colWidth0;

                    int colWidth = 0;

                    int row0Right = (int)(0.08 * detaWidth);

                    detaWidth = detaWidth - row0Right;

                    switch (propValue.PropVariables)
                    {
                        case 1:
                            nPropertyValCol = 1;
                            nPropertyUnitsCol = 2;

                            int nShowCols1 = 1;
                            gridControl0.ColCount = nShowCols1;
                            colWidth = detaWidth / nShowCols1;

                            gridControl0.SetColWidth(nPropertyValCol, nShowCols1, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile4, nPropertyValCol].Style.Value = strTempTitle;
                            break;
                        case 2:
                            nTemperatureCol = 1;
                            nPropertyValCol = 2;
                            nPropertyUnitsCol = 3;

                            int nShowCols2 = 2;
                            gridControl0.ColCount = nShowCols2;
                            colWidth = detaWidth / nShowCols2;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols2, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile4, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile4, nPropertyValCol].Style.Value = strTempTitle;
                            break;
                        case 3:
                            nTemperatureCol = 1;
                            nPressureCol = 2;
                            nPropertyValCol = 3;
                            nPropertyUnitsCol = 4;

                            int nShowCols3 = 3;
                            gridControl0.ColCount = nShowCols3;
                            colWidth = detaWidth / nShowCols3;

                            gridControl0.SetColWidth(nTemperatureCol, nShowCols3, colWidth);
                            gridControl0.SetColWidth(0, 0, row0Right);

                            gridControl0[mynTitile4, nTemperatureCol].Style.Value = ApedNISTDataCtl.sTemperatureCol;
                            gridControl0[mynTitile4, nPressureCol].Style.Value = ApedNISTDataCtl.sPressureCol;
                            gridControl0[mynTitile4, nPropertyValCol].Style.Value = strTempTitle;
                            break;
                    }

                    SetReadyStatus(gridControl0.ColCount, false, ref gridControl0);

                }
            }
        }

        /// <summary>
        /// Event handler which is invoked when initializes a grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl4_GridInitialized(object sender, System.EventArgs e)
        {
            // Provisional two-column layout for evaluated results, replaced by
            // SetGridColumnWidth4.
            gridControl4.Param.NumberedColHeaders = false;
            gridControl4.Param.NumberedRowHeaders = false;
            gridControl4.FrozenRows = mynTitile4;
            gridControl4.FrozenCols = 2;
            gridControl4.HeaderRows = mynTitile4;
            gridControl4.HideCols(0, 0, false);
            gridControl4.HideRows(0, 0, false);
            
            gridControl4.RowCount = 1;
            gridControl4.ColCount = 2;
            nPropertyValCol = 1;
            nPropertyUnitsCol = 2;

            gridControl4[mynTitile4, nPropertyValCol].Style.Value = ApedNISTDataCtl.sPropertyValCol;
            gridControl4[mynTitile4, nPropertyUnitsCol].Style.Value = ApedNISTDataCtl.sPropertyUnitsCol;

            SetReadyStatus(gridControl4.ColCount, false, ref gridControl4);
        }

        /// <summary>
        /// Event handler which is invoked when double clicking a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl4_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which is invoked when left clicking a grid cell.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl4_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // On this grid, a left click on the header row or the row header column copies the
            // selection.
            if(e.Row == 0 || e.Col == 0)
            {
                gridControl4.OnCopy();
                MessageBox.Show("Selected area is copied");
            }
        }

        private void gridControl4_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which is invoked when user click inside grid.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl4_Click(object sender, System.EventArgs e)
        {
            // Redraws the grid, the tab control and the whole control after a click.
            gridControl4.Refresh();
            tabControl1.Refresh();
            this.Refresh();
        }

        private void gridControl4_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Event handler which is invoked when grid is resized.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void gridControl4_Resize(object sender, System.EventArgs e)
        {
         }

        private void gridControl4_Paint(object sender, PaintEventArgs e)
        {
        }

        private void gridControl4_HorizontalScroll(object sender, ScrollEventArgs e)
        {
        }
        #endregion

        #region Handle re-evaluate
        /// <summary>
        /// Event handler which is invoked when user clicks the reevaluate button.
        /// </summary>
        /// <param name="sender"> A delegate object.</param>
        /// <param name="e"> A eventArgs object.</param>
        private void buttonReevaluate_Click(object sender, System.EventArgs e)
        {
            if ((myPropNames != null) && (myPropNames.Count > 0))
            {
                string propName = mySelectProperty;
                string tabeName = "";
                
                TabPage tabPage = tabControl1.SelectedTab;
                if (tabPage != null)
                {
                    tabeName = tabPage.Text;
                }

                // Remembers the column layout so PushParaReeval writes its results into matching
                // columns: 2 for temperature and value, 3 when pressure is included.
                myRevalCols = gridControl4.ColCount;

                string temp1 = gridControl4[1, 1].Style.Value.ToString();
                string temp2 = gridControl4[gridControl4.RowCount, 1].Style.Value.ToString();

                TempLower = System.Convert.ToDouble(temp1);
                TempUpper = System.Convert.ToDouble(temp2);

                ShowTDEReevaluateForm(TempLower, TempUpper, TempPoint, TempIncrt, propName);
            }
        }

        /// <summary>
        /// Show TDE reevalue form to recalculate properties.
        /// </summary>
        /// <param name="TempLower"> A lower bound </param>
        /// <param name="TempUpper"> A upper bound </param>
        /// <param name="TempPoint"> A point's number </param>
        /// <param name="TempIncrt"> A increment </param>
        /// <param name="propName"> A property name </param>
        private void ShowTDEReevaluateForm(double TempLower, double TempUpper, int TempPoint, double TempIncrt, string propName)
        {
            // Opens the modal re-evaluation form, seeded with the current range. Nothing is sent
            // when it is cancelled.
            TDEReevaluateForm frmTDEReevalute = new TDEReevaluateForm(TempLower, TempUpper, TempPoint, TempIncrt, propName);
            if (frmTDEReevalute != null)
            {
                DialogResult res = frmTDEReevalute.ShowDialog();
                if (!frmTDEReevalute.GetCancelStatus())
                {
                    // The user's values land in this method's parameters, which shadow the fields
                    // of the same names, so the fields keep their earlier values.
                    frmTDEReevalute.GetUserInput(ref TempLower, ref TempUpper, ref TempPoint, ref TempIncrt);

                    // Rebuilt in a fixed order: lower bound, upper bound, point count, increment.
                    if (myTDEReevalT.Count > 0)
                    {
                        myTDEReevalT.Clear();
                    }

                    myTDEReevalT.Add(TempLower);
                    myTDEReevalT.Add(TempUpper);
                    myTDEReevalT.Add(TempPoint);
                    myTDEReevalT.Add(TempIncrt);

                    System.Collections.ArrayList sendDesNames = new System.Collections.ArrayList();

                    // Sends [PropName, ModelName] when the shown property is known, and an empty
                    // name list otherwise.
                    if (myPropDesList.ContainsKey(propName))
                    {
                        sendDesNames.Add(myPropDesList[propName].ToString());
                        sendDesNames.Add(myPropModelList[propName].ToString());
                    }

                    string tabeName = "";
                    
                    TabPage tabPage = tabControl1.SelectedTab;
                    if (tabPage != null)
                    {
                        tabeName = tabPage.Text;
                    }

                    int iHelpCode = 8;

                    // Code 8 is the only branch of OnButtonClicked that forwards myTDEReevalT.
                    OnButtonClicked(sendDesNames, tabeName, myTDEReevalT, iHelpCode);
                }
                this.Refresh();
            }
            // After the dialog, code -999 with no names is raised whether or not it was cancelled.
            this.Refresh();
            int code = -999;
            ButtonClicked(this, null, "", null, code);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Store current compound name in control.
        /// </summary>
        /// <param name="compName"> A compound name </param>
        public void SetCompoundName(string compName)
        {
            // Clears every lookup list when a property list was loaded, so the next
            // SetNISTPropList starts empty. SetNISTPropList adds without clearing, so loading a
            // second list without this call in between throws on the first repeated key. The list
            // box and grids are not touched here.
            myCompName = compName;

            if ((myPropList != null) && (myPropList.Count > 0))
            {
                myPropList.Clear();
                myPropSortedList.Clear();
                myPropNames.Clear();
                myPropDesList.Clear();
                myParaSortedList.Clear();
                myParaNames.Clear();
                myParaDesList.Clear();
                myParaPropList.Clear();
                myPropModelList.Clear();
            }
        }

        /// <summary>
        /// Receive a NISTPropValue object from main form.
        /// </summary>
        /// <param name="NISTPorpList"> A NISTPropValue list </param>
        public void SetNISTPropList(System.Collections.ArrayList NISTPorpList)
        {
            // A null or empty list is ignored, and the previous data stays.
            if ((NISTPorpList != null) && (NISTPorpList.Count > 0))
            {
                myPropList = NISTPorpList;

                // The lookup lists are created together on first use and reused afterwards.
                if (myPropSortedList == null)
                {
                    myPropSortedList = new SortedList();
                    myPropNames = new System.Collections.ArrayList();
                    myPropDesList = new SortedList();
                    myParaSortedList = new SortedList();
                    myParaNames = new System.Collections.ArrayList();
                    myParaDesList = new SortedList();
                    myParaPropList = new SortedList();
                    myPropModelList = new SortedList();
                }

                // Each property is indexed under both its DesProp and its DesPara. Both must be
                // non-null and unique across the list, because SortedList.Add throws on null or
                // repeated keys.
                foreach (IApedNISTPropValue temp in myPropList)
                {
                    myPropSortedList.Add(temp.DesProp, temp);
                    myPropNames.Add(temp.DesProp);
                    myPropDesList.Add(temp.DesProp, temp.PropName);

                    myParaSortedList.Add(temp.DesPara, temp);
                    myParaNames.Add(temp.DesPara);
                    myParaDesList.Add(temp.DesProp, temp.DesPara);
                    myParaPropList.Add(temp.DesPara, temp.PropName);
                    myPropModelList.Add(temp.DesProp, temp.ModelName);
                }

                // Refills the list box, which selects "All" and draws all parameters.
                SetupTreeView();
            }
        }

        /// <summary>
        /// When click citation cell, it will show this.
        /// </summary>
        /// <param name="desPara"> A parameter description </param>
        /// <param name="citationIndex"> A index of citation </param>
        /// <param name="citation"> A word of citation </param>
        public void PushParaCitation(string desPara, string citationIndex, string citation)
        {
            // An empty citation is ignored. The text becomes myCurrentCitation even when its index
            // is already cached, but the cache keeps the first text stored for an index.
            if (!string.IsNullOrEmpty(citation))
            {
                myCurrentCitation = citation;
                if (!myCitations.ContainsKey(citationIndex))
                {
                    myCitations.Add(citationIndex, citation);
                }
            }
        }

        /// <summary>
        /// Show recalculated results.
        /// </summary>
        /// <param name="TDERevalTpoint"> A point number </param>
        /// <param name="reevalx"> A list of T values </param>
        /// <param name="reevaly"> A list of prop values </param>
        public void PushParaReeval(int TDERevalTpoint, System.Collections.ArrayList reevalx, System.Collections.ArrayList reevaly)
        {
            // One "0" status string per returned point, stored as CalcValues2 below.
            System.Collections.ArrayList statusArr = new System.Collections.ArrayList(); //for evalStatus
            // Nothing happens for zero points or missing lists. reevalx and reevaly must each hold
            // at least TDERevalTpoint entries.
            if ((TDERevalTpoint > 0) && (reevalx != null) && (reevaly != null))
            {
                // Sets the evaluated-results columns and ColCount for the shown property before
                // any rows are written.
                this.SetGridColumnWidth4(ref gridControl4);
                // RowCount is set after the column layout, so the loop covers exactly the returned
                // points.
                gridControl4.RowCount = TDERevalTpoint;
                for (int i = 1; i <= gridControl4.RowCount; i++)
                {
                    gridControl4[i, 0].Style.Value = i.ToString();
                    statusArr.Add("0");
                    // A myRevalCols of 2 writes temperature and value. Any other value, including
                    // 0 before any Reevaluate click, writes temperature, a pressure of "0", and
                    // value.
                    if (myRevalCols == 2)
                    {
                        gridControl4[i, 1].Style.Value = reevalx[i - 1].ToString();
                        gridControl4[i, 2].Style.Value = reevaly[i - 1].ToString();
                    }
                    else
                    {
                        gridControl4[i, 1].Style.Value = reevalx[i - 1].ToString();
                        gridControl4[i, 2].Style.Value = "0"; //pressure
                        gridControl4[i, 3].Style.Value = reevaly[i - 1].ToString();
                    }
                }

                // Stores the results in the shown property so DealWithCalculated shows them on the
                // next visit: CalcValues gets the values, CalcValues1 the temperatures, and
                // CalcValues2 the "0" strings.
                if (myPropSortedList.ContainsKey(mySelectProperty))
                {
                    IApedNISTPropValue propValue = (IApedNISTPropValue)myPropSortedList[mySelectProperty];
                    propValue.CalcNum = TDERevalTpoint;
                    propValue.CalcValues = reevaly;
                    propValue.CalcValues1 = reevalx;
                    propValue.CalcValues2 = statusArr;//for store evalStatus item values for row selection

                    int nIndex = myPropSortedList.IndexOfKey(mySelectProperty);
                    // The updated object is written back at its own index in myPropSortedList.
                    myPropSortedList.SetByIndex(nIndex, propValue);
                }
            }//end iif checking reeal T
        }
        #endregion

        #region Others private data members
        private static string[] arrEmptyStrArray = new string[1] {""};
        private SortedList m_parentControls = new SortedList();
        private string myLevel = "level1";
        /// <summary>
        /// Control name to ChildControl wrapper, filled in the constructor. ResizeAllControls
        /// multiplies each wrapper's X, Y, W and H by the client size.
        /// </summary>
        private SortedList m_Controls = new SortedList();

        /// <summary>
        /// Minimum size of the control, taken from its designer size.
        /// </summary>
        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;
        private Button buttonHelp;
        private Button buttonReevaluate;

        /// <summary>
        /// Keep the control at least its initial size and resize its children.
        /// </summary>
        public void ApedNISTDataCtl_Resize(Object sender, EventArgs e)
        {
            // Acts only on a real size change. Each dimension below the initial size is set back
            // to it separately; for example, from a 490 by 430 start, 400 by 500 becomes 490 by
            // 500. Then the final bounds are stored and the children are rescaled against the
            // client size.
            Rectangle b = this.Bounds;
            if (b.Height != this.m_prevBounds.Height ||
                b.Width != this.m_prevBounds.Width)
            {
                if (b.Height < this.m_initBounds.Height)
                {
                    this.SetBounds(this.Bounds.Left,
                        this.Bounds.Top,
                        this.Bounds.Width,
                        this.m_initBounds.Height,
                        BoundsSpecified.Height);
                }
                if (b.Width < this.m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left,
                        this.Bounds.Top,
                        this.m_initBounds.Width,
                        this.Bounds.Height,
                        BoundsSpecified.Width);
                }
                this.m_prevBounds = this.Bounds;
                ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);

                this.Refresh();
            }
        }

        public void ResizeAllControls(int width, int height)
        {
            // Example: a child with X 0.5 at width 600 gets left 300. Fractional pixels are
            // dropped by the int casts.
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl childControl in m_Controls.Values)
                {
                    Control ctl = childControl.Child;

                    int left = (int)(childControl.X * width);
                    int top = (int)(childControl.Y * height);
                    int wid = (int)(childControl.W * width);
                    int ht = (int)(childControl.H * height);

                    ctl.SetBounds(left, top, wid, ht);
                }//End of for
            }//End of iuf

            // Grid sizes have changed, so the shown page's column widths are computed again. The
            // switch matches page captions, as ShowTab does.
            TabPage tabpage = tabControl1.SelectedTab;
            if (tabpage != null)
            {
                switch (tabpage.Text)
                {
                    case "Parameters":
                        SetGridColumnWidth1(ref gridControl1);
                        break;
                    case "Experimental Data":
                        SetGridColumnWidth2(ref gridControl2);
                        break;
                    case "Predicted Values":
                        SetGridColumnWidth3(ref gridControl3);
                        break;
                    case "Evaluated Results":
                        SetGridColumnWidth4(ref gridControl4);
                        break;
                }
            }

            this.Refresh();
        }
        #endregion

        #region Event delegate and event
        /// <summary>
        /// Event deleagte to be processed when button clicked.
        /// </summary>
        ///<returns>Returns a NISTDataButtonClickedEventHandler.</returns>
        public event NISTDataButtonClickedEventHandler ButtonClicked;
        #endregion
    }
}
