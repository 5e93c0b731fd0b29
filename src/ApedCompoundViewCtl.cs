/*
 * A Windows Forms user control that shows one compound's properties read-only. Single text values
 * go into a two-column name/value grid, text-list properties into a collapsible grid, a structure
 * string into an ActiveX structure viewer inside a group box, and a databank collection into a
 * list view. ShowGlobalPropertyValues is the entry point: it walks GlobalControl.GlobalProperties
 * in order and passes each matching entry to a DealWith method chosen by data type and property
 * name. Rows are assigned by name through two hashtables and counters kept across calls, so in the
 * text grid a name keeps its row from one compound to the next. The structure viewer is disposed
 * and rebuilt through ShowMoleStruct on clicks, scrolls and visibility changes, child layout
 * scales from fractions captured once by SaveOrigBounds, and many clicks raise FinishClicked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stingray.Grid;
using Stingray.Utilities;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// TabControl must be set before ShowGlobalPropertyValues or any refresh path runs, because
    /// several methods call into it without a null check.
    /// </summary>
    public class ApedCompoundViewCtl : System.Windows.Forms.UserControl
    {
        private Stingray.Grid.GridControl gridControlTextProperties;
        private Stingray.Grid.GridControl gridControlTextListProperties;
        private System.Windows.Forms.GroupBox groupBoxMolecularStructure;
        private System.Windows.Forms.GroupBox groupBoxPureDatabank;
        private System.Windows.Forms.Button buttonMolecularStructure;
        private System.Windows.Forms.ListView listViewDatabanks;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        private System.ComponentModel.Container components = null;

        private ApedCompoundTabCtl myTabControl;
        /// <summary>
        /// The last property map passed to ShowGlobalPropertyValues, keyed by property name. The
        /// list grid's click handler looks clicked names up here, so it is null until the first
        /// call.
        /// </summary>
        private SortedList myViewGlobalPropertyValues;

        /// <summary>
        /// Structure string handed to the viewer and to the dialog. An empty string means the
        /// compound has none, and DisplayMoleStruct then loads nothing into the viewer.
        /// </summary>
        private String myMoleStruct = "";
        /// <summary>
        /// Created by DisplayMoleStruct and parented to the structure group box rather than to this
        /// control, so it is not among the children that SaveOrigBounds records.
        /// </summary>
        private AxMOLESTRUCTLib.AxMoleStruct axMoleStruct1;

        /// <summary>
        /// Row 0 is the grid's header row, so property rows start at 1, and both row counters
        /// restart here.
        /// </summary>
        private const int nFirstNonHeaderRowProperty = 1;
        /// <summary>
        /// Column 0 is the row-header column, which the width setters size to 15 pixels. Names go
        /// in column 1 and values in column 2.
        /// </summary>
        private int nTextPropertyNameCol = 1;
        private int nTextPropertyValCol = 2;
        /// <summary>
        /// Next free row in the text grid. It only grows, because the text row map is never
        /// cleared.
        /// </summary>
        private int nNextRowTextProperty = 1;
        /// <summary>
        /// Maps a text property's name to its row, so a name shown again reuses the same row
        /// instead of being appended.
        /// </summary>
        private System.Collections.Hashtable hashTextPropertyOffsets = new System.Collections.Hashtable();
        private Style comboBoxTextPropertyStyle;
        private ComboBox comboBoxTextPropertyNames;

        /// <summary>
        /// Column 1 holds the expand marker on a property's header row ("-" expanded, "+"
        /// collapsed) and column 2 holds the property name. The sub-rows beneath hold one list name
        /// each in column 2.
        /// </summary>
        private int nTextListPropertyPlusCol = 1;
        private int nTextListPropertyNameCol = 2;
        /// <summary>
        /// Next free row in the list grid. Each property takes one header row plus one row per list
        /// name.
        /// </summary>
        private int nNextRowTextListProperty = 1;
        /// <summary>
        /// Maps a text-list property's name to its header row. ShowGlobalPropertyValues clears it
        /// whenever it is non-empty.
        /// </summary>
        private System.Collections.Hashtable hashTextListPropertyOffsets = new System.Collections.Hashtable();
        private Style comboBoxTextListPropertyStyle;
        private ComboBox comboBoxTextListPropertyNames;

        // resizing data
        Control.ControlCollection controls;
        /// <summary>
        /// Both lists are keyed by TabIndex: one gives each child's position in the fraction
        /// arrays, the other its original Bounds.
        /// </summary>
        SortedList controlIndexs;
        SortedList controlBounds;
        /// <summary>
        /// Each child's edges and size as fractions of this control's width or height when
        /// SaveOrigBounds ran. Index i follows the order of this.Controls.
        /// </summary>
        double[] controlLefts;
        double[] controlWidths;
        double[] controlRights;
        double[] controlTops;
        double[] controlHeights;
        double[] controlBottoms;
        /// <summary>
        /// Raised with null event args by clicks on most sub-areas, after a structure save, and at
        /// the end of both column-width setups.
        /// </summary>
        public event ApedClickEventHandler FinishClicked;

        // resizing extra function
        private void SaveOrigBounds()
        {
            // Must run after InitializeComponent, because it snapshots whatever children
            // this.Controls holds at that moment. SortedList.Add throws on a duplicate key, so
            // every direct child needs its own TabIndex; the four here use 0 to 3.
            controlIndexs   = new SortedList();
            controlBounds   = new SortedList();
            controls        = this.Controls;

            controlLefts    = new double[controls.Count];
            controlWidths   = new double[controls.Count];
            controlRights   = new double[controls.Count];
            controlTops     = new double[controls.Count];
            controlHeights  = new double[controls.Count];
            controlBottoms  = new double[controls.Count];

            int w           = this.Bounds.Width;
            int h           = this.Bounds.Height;

            int i           = 0;
            foreach ( Control control in controls )
            {
               int TabIdx   = control.TabIndex;
               controlIndexs.Add( TabIdx, i );
               controlBounds.Add( TabIdx, control.Bounds );

               // Divisions are done in double, so a zero width or height yields infinity or NaN
               // rather than an exception. Example: the text grid at Left 8, Width 256 in a
               // 552-wide control gives left 8/552 ≈ 0.0145, width 256/552 ≈ 0.4638 and right
               // (552-8-256)/552 = 288/552 ≈ 0.5217.
               controlLefts[i]   = (double)( control.Left )             / (double)( w );
               controlWidths[i]  = (double)( control.Width )            / (double)( w );
               controlRights[i]  = (double)( w - control.Left - control.Width ) / (double)( w );
               controlTops[i]    = (double)( control.Top )              / (double)( h );
               controlHeights[i] = (double)( control.Height )           / (double)( h );
               controlBottoms[i] = (double)( h - control.Top  - control.Height) / (double)( h );
               i++;
            }
        }

        /// <summary>
        /// Before SaveOrigBounds has run the arrays don't exist, so such a resize is ignored.
        /// Afterwards ApedGlobal.ResizeControls repositions the recorded children from the saved
        /// fractions and the control repaints.
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            if ( controls != null )
            {
               ApedGlobal.ResizeControls(
                  this, 
                  controls, 
                  controlIndexs, 
                  controlBounds, 
                  controlLefts, 
                  controlWidths, 
                  controlRights, 
                  controlTops, 
                  controlHeights, 
                  controlBottoms );
               this.Refresh();
            }
        }
        // end of resizing extra function

        public ApedCompoundViewCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // resize 
            SaveOrigBounds();

            // The designer sizes (30 by 30 and 2 by 2) are not the working shape; the
            // GridInitialized handlers reset each grid to two columns and one row.
            gridControlTextProperties.Initialize();
            gridControlTextListProperties.Initialize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here. Child controls, the structure viewer
            // included, go with base.Dispose.
            if ( disposing )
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
        /// Required method for the Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControlTextProperties = new Stingray.Grid.GridControl();
            this.gridControlTextListProperties = new Stingray.Grid.GridControl();
            this.groupBoxMolecularStructure = new System.Windows.Forms.GroupBox();
            this.buttonMolecularStructure = new System.Windows.Forms.Button();
            this.groupBoxPureDatabank = new System.Windows.Forms.GroupBox();
            this.listViewDatabanks = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTextProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTextListProperties)).BeginInit();
            this.groupBoxMolecularStructure.SuspendLayout();
            this.groupBoxPureDatabank.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControlTextProperties
            // 
            this.gridControlTextProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gridControlTextProperties.HierarchicalGrid = false;
            this.gridControlTextProperties.ColCount = 30;
            this.gridControlTextProperties.CurrentCellDirty = false;
            this.gridControlTextProperties.DefaultColWidth = 70;
            this.gridControlTextProperties.DefaultRowHeight = 20;
            this.gridControlTextProperties.EnableUndo = true;
            this.gridControlTextProperties.FrozenCols = 0;
            this.gridControlTextProperties.FrozenRows = 0;
            this.gridControlTextProperties.HeaderCols = 0;
            this.gridControlTextProperties.HeaderRows = 0;
            this.gridControlTextProperties.Location = new System.Drawing.Point(8, 8);
            this.gridControlTextProperties.Name = "gridControlTextProperties";
            this.gridControlTextProperties.Param.Selections.EnableSelectCell = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectCol = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectKeyboard = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectMultiple = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectRow = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectShift = true;
            this.gridControlTextProperties.Param.Selections.EnableSelectTable = true;
            this.gridControlTextProperties.RowCount = 30;
            this.gridControlTextProperties.Size = new System.Drawing.Size(256, 128);
            this.gridControlTextProperties.TabIndex = 0;
            this.gridControlTextProperties.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlTextProperties_Paint);
            this.gridControlTextProperties.DoubleClick += new System.EventHandler(this.gridControlTextProperties_DoubleClick);
            this.gridControlTextProperties.Click += new System.EventHandler(this.gridControlTextProperties_Click);
            this.gridControlTextProperties.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextProperties_VerticalScroll);
            this.gridControlTextProperties.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControlTextProperties_LButtonHitRowCol);
            this.gridControlTextProperties.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControlTextProperties_EndEditing);
            this.gridControlTextProperties.Resize += new System.EventHandler(this.gridControlTextProperties_Resize);
            this.gridControlTextProperties.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControlTextProperties_RButtonClickedRowCol);
            this.gridControlTextProperties.Undo += new Stingray.Grid.UndoEventHandler(this.gridControlTextProperties_Undo);
            this.gridControlTextProperties.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControlTextProperties_LButtonDblClkRowCol);
            this.gridControlTextProperties.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControlTextProperties_LButtonClickedRowCol);
            this.gridControlTextProperties.GridInitialized += new System.EventHandler(this.gridControlTextProperties_GridInitialized);
            this.gridControlTextProperties.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextProperties_HorizontalScroll);
            this.gridControlTextProperties.Cut += new Stingray.Grid.CutEventHandler(this.gridControlTextProperties_Cut);
            this.gridControlTextProperties.Copy += new Stingray.Grid.CopyEventHandler(this.gridControlTextProperties_Copy);
            this.gridControlTextProperties.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControlTextProperties_ClickedButtonRowCol);
            this.gridControlTextProperties.Paste += new Stingray.Grid.PasteEventHandler(this.gridControlTextProperties_Paste);
            this.gridControlTextProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlTextProperties_KeyDown);
            // 
            // gridControlTextListProperties
            // 
            this.gridControlTextListProperties.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gridControlTextListProperties.HierarchicalGrid = false;
            this.gridControlTextListProperties.ColCount = 2;
            this.gridControlTextListProperties.CurrentCellDirty = false;
            this.gridControlTextListProperties.DefaultColWidth = 70;
            this.gridControlTextListProperties.DefaultRowHeight = 20;
            this.gridControlTextListProperties.EnableUndo = true;
            this.gridControlTextListProperties.FrozenCols = 0;
            this.gridControlTextListProperties.FrozenRows = 0;
            this.gridControlTextListProperties.HeaderCols = 0;
            this.gridControlTextListProperties.HeaderRows = 0;
            this.gridControlTextListProperties.Location = new System.Drawing.Point(272, 8);
            this.gridControlTextListProperties.Name = "gridControlTextListProperties";
            this.gridControlTextListProperties.Param.Selections.EnableSelectCell = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectCol = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectKeyboard = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectMultiple = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectRow = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectShift = true;
            this.gridControlTextListProperties.Param.Selections.EnableSelectTable = true;
            this.gridControlTextListProperties.RowCount = 2;
            this.gridControlTextListProperties.Size = new System.Drawing.Size(272, 128);
            this.gridControlTextListProperties.TabIndex = 1;
            this.gridControlTextListProperties.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControlTextListProperties_Paint);
            this.gridControlTextListProperties.DoubleClick += new System.EventHandler(this.gridControlTextListProperties_DoubleClick);
            this.gridControlTextListProperties.Click += new System.EventHandler(this.gridControlTextListProperties_Click);
            this.gridControlTextListProperties.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextListProperties_VerticalScroll);
            this.gridControlTextListProperties.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControlTextListProperties_LButtonHitRowCol);
            this.gridControlTextListProperties.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControlTextListProperties_EndEditing);
            this.gridControlTextListProperties.Resize += new System.EventHandler(this.gridControlTextListProperties_Resize);
            this.gridControlTextListProperties.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControlTextListProperties_RButtonClickedRowCol);
            this.gridControlTextListProperties.Undo += new Stingray.Grid.UndoEventHandler(this.gridControlTextListProperties_Undo);
            this.gridControlTextListProperties.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControlTextListProperties_LButtonDblClkRowCol);
            this.gridControlTextListProperties.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControlTextListProperties_LButtonClickedRowCol);
            this.gridControlTextListProperties.GridInitialized += new System.EventHandler(this.gridControlTextListProperties_GridInitialized);
            this.gridControlTextListProperties.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControlTextListProperties_HorizontalScroll);
            this.gridControlTextListProperties.Cut += new Stingray.Grid.CutEventHandler(this.gridControlTextListProperties_Cut);
            this.gridControlTextListProperties.Copy += new Stingray.Grid.CopyEventHandler(this.gridControlTextListProperties_Copy);
            this.gridControlTextListProperties.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControlTextListProperties_ClickedButtonRowCol);
            this.gridControlTextListProperties.Paste += new Stingray.Grid.PasteEventHandler(this.gridControlTextListProperties_Paste);
            this.gridControlTextListProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlTextListProperties_KeyDown);
            // 
            // groupBoxMolecularStructure
            // 
            this.groupBoxMolecularStructure.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxMolecularStructure.Controls.Add(this.buttonMolecularStructure);
            this.groupBoxMolecularStructure.Location = new System.Drawing.Point(8, 140);
            this.groupBoxMolecularStructure.Name = "groupBoxMolecularStructure";
            this.groupBoxMolecularStructure.Size = new System.Drawing.Size(536, 168);
            this.groupBoxMolecularStructure.TabIndex = 2;
            this.groupBoxMolecularStructure.TabStop = false;
            this.groupBoxMolecularStructure.Text = "Molecular structure";
            this.groupBoxMolecularStructure.VisibleChanged += new System.EventHandler(this.groupBoxMolecularStructure_VisibleChanged);
            this.groupBoxMolecularStructure.ParentChanged += new System.EventHandler(this.groupBoxMolecularStructure_ParentChanged);
            this.groupBoxMolecularStructure.Click += new System.EventHandler(this.groupBoxMolecularStructure_Click);
            // 
            // buttonMolecularStructure
            // 
            this.buttonMolecularStructure.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonMolecularStructure.Location = new System.Drawing.Point(192, 64);
            this.buttonMolecularStructure.Name = "buttonMolecularStructure";
            this.buttonMolecularStructure.Size = new System.Drawing.Size(144, 23);
            this.buttonMolecularStructure.TabIndex = 0;
            this.buttonMolecularStructure.Text = "View Molecular Structure";
            this.buttonMolecularStructure.Click += new System.EventHandler(this.buttonMolecularStructure_Click);
            // 
            // groupBoxPureDatabank
            // 
            this.groupBoxPureDatabank.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBoxPureDatabank.Controls.Add(this.listViewDatabanks);
            this.groupBoxPureDatabank.Location = new System.Drawing.Point(8, 312);
            this.groupBoxPureDatabank.Name = "groupBoxPureDatabank";
            this.groupBoxPureDatabank.Size = new System.Drawing.Size(536, 120);
            this.groupBoxPureDatabank.TabIndex = 3;
            this.groupBoxPureDatabank.TabStop = false;
            this.groupBoxPureDatabank.Text = "Databanks";
            this.groupBoxPureDatabank.Click += new System.EventHandler(this.groupBoxPureDatabank_Click);
            // 
            // listViewDatabanks
            // 
            this.listViewDatabanks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDatabanks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewDatabanks.Location = new System.Drawing.Point(16, 16);
            this.listViewDatabanks.Name = "listViewDatabanks";
            this.listViewDatabanks.Size = new System.Drawing.Size(504, 96);
            this.listViewDatabanks.TabIndex = 0;
            this.listViewDatabanks.View = System.Windows.Forms.View.Details;
            this.listViewDatabanks.Click += new System.EventHandler(this.listViewDatabanks_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 350;
            // 
            // ApedCompoundViewCtl
            // 
            this.Controls.Add(this.groupBoxPureDatabank);
            this.Controls.Add(this.groupBoxMolecularStructure);
            this.Controls.Add(this.gridControlTextListProperties);
            this.Controls.Add(this.gridControlTextProperties);
            this.Name = "ApedCompoundViewCtl";
            this.Size = new System.Drawing.Size(552, 440);
            this.Click += new System.EventHandler(this.ApedCompoundViewCtl_Click);
            this.Resize += new System.EventHandler(this.OnResize);
            this.Load += new System.EventHandler(this.ApedCompoundViewCtl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedCompoundViewCtl_Paint);
            this.Leave += new System.EventHandler(this.OnLeave);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTextProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTextListProperties)).EndInit();
            this.groupBoxMolecularStructure.ResumeLayout(false);
            this.groupBoxPureDatabank.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Ctrl+C goes on to this control's OnKeyDown with Handled left untouched, and the method
        /// returns. Every other key is marked handled.
        /// </summary>
        private void gridControlTextListProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e);
                return;
            }
            else
            {
                e.Handled = true;
            }
            // Ctrl+V moves any Unicode text from the system clipboard into
            // GlobalControl.ClipboardData and then empties the system clipboard, so the text
            // survives only in the application's copy.
            if (e.Control && e.KeyCode == Keys.V)
            {
                if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                {
                    GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                }
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Same key handling as the list grid's KeyDown handler.
        /// </summary>
        private void gridControlTextProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e);
                return;
            }
            else
            {
                e.Handled = true;
            }
            if (e.Control && e.KeyCode == Keys.V)
            {
                if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                {
                    GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                }
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Clicks on the databank area, its list and the structure group box only raise
        /// FinishClicked.
        /// </summary>
        private void groupBoxPureDatabank_Click(object sender, System.EventArgs e)
        {
            OnFinishClicked();
        }

        private void listViewDatabanks_Click(object sender, System.EventArgs e)
        {
            OnFinishClicked();
        }

        private void groupBoxMolecularStructure_Click(object sender, System.EventArgs e)
        {
            OnFinishClicked();
        }

        /// <summary>
        /// The owning tab control. It is used for repaints and, in ShowGlobalPropertyValues, for
        /// its Database.Alias.
        /// </summary>
        public ApedCompoundTabCtl TabControl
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
        /// Entries are processed in GlobalControl.GlobalProperties order, so that list decides both
        /// which names appear and in what row order. Entries of allGlobalPropertyValues not named
        /// there are ignored, as are data types other than Text and TextList.
        /// </summary>
        public void ShowGlobalPropertyValues(SortedList allGlobalPropertyValues)
        {
            // Only the list grid's row map is reset, because its row layout depends on how many
            // names each property has. Text grid rows stay keyed by name; their old text is
            // blanked first, so a property the new compound lacks shows no stale value.
            if ( hashTextListPropertyOffsets.Count > 0 )
            {
                // Un-hides every row, with the same flag the expand branch of the click handler
                // passes, so rows hidden by a collapsed property don't stay hidden under new
                // content.
                gridControlTextListProperties.HideRows(nFirstNonHeaderRowProperty, gridControlTextListProperties.RowCount, false);
                hashTextListPropertyOffsets.Clear();
                // Rows restart at 1 and old list cells are overwritten rather than cleared, which
                // is why DealWithTextListProperty blanks the marker column on sub-rows.
                nNextRowTextListProperty = nFirstNonHeaderRowProperty;
            }
            foreach (int oldRow in hashTextPropertyOffsets.Values)
            {
                gridControlTextProperties[oldRow, nTextPropertyNameCol].Style.Value = "";
                gridControlTextProperties[oldRow, nTextPropertyValCol].Style.Value = "";
            }
                
            // Kept for the list grid's click handler.
            myViewGlobalPropertyValues = allGlobalPropertyValues;
            int nPropVars = GlobalControl.GlobalProperties.Count;
            for (int j = 0; j < nPropVars; j++)
            {
                string cName = GlobalControl.GlobalProperties[j].ToString();
                if (myViewGlobalPropertyValues.Contains(cName))
                {
                    ApedGUIProperty thisProp = (ApedGUIProperty)myViewGlobalPropertyValues[cName];
                    // Text properties named STRUCTURE and DATABANKLIST go to the viewer and the
                    // list view instead of the grid.
                    if (thisProp.ApedProperty.DataType == ApedDataType.Text)
                    {
                        if ( thisProp.PropName == "STRUCTURE" )
                        {
                            DealWithMolStructure( thisProp );
                        }
                        else if (thisProp.PropName == "DATABANKLIST")
                        {
                            DealWithDatabankList(thisProp);
                        }
                        else if (thisProp.PropName.CompareTo("EDLIDX") == 0)
                        {
                            // EDLIDX is shown only when the tab control's database alias contains
                            // "EDLDB". Otherwise its row, if one already exists, keeps the blank
                            // text set above.
                            if (TabControl.Database.Alias.Contains("EDLDB"))
                            {
                                DealWithTextProperty(thisProp);
                            }
                        }
                        else
                        {
                            DealWithTextProperty(thisProp);
                        }
                    }
                    else if (thisProp.ApedProperty.DataType == ApedDataType.TextList)
                    {
                        DealWithTextListProperty(thisProp);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the databank list view with one row per item, holding its name and description.
        /// A null value leaves the list's current items in place.
        /// </summary>
        private void DealWithDatabankList(ApedGUIProperty thisProp)
        {
            if (thisProp.ApedPropertyValue.Value != null)
            {
                listViewDatabanks.Items.Clear(); // clear out default
                ICollection vals = (ICollection)thisProp.ApedPropertyValue.Value;
                // Every element must be an IDatabank, or the foreach cast throws
                // InvalidCastException.
                foreach (IDatabank item in vals)
                {
                    string name = item.Name;
                    string desc = item.Description;
                    ListViewItem lvi = listViewDatabanks.Items.Add(name);
                    lvi.SubItems.Add(desc);
                }
            }
        }
  
        /// <summary>
        /// Any viewer left from an earlier compound is disposed first. A non-empty string hides the
        /// button and builds a new viewer. A null or empty value clears myMoleStruct, disables the
        /// button and relabels it.
        /// </summary>
        private void DealWithMolStructure( ApedGUIProperty thisProp )
        {
            if ( axMoleStruct1 != null )
            {
                axMoleStruct1.Dispose();
                axMoleStruct1 = null;
            }

            if (thisProp.ApedPropertyValue.Value != null && 
                thisProp.ApedPropertyValue.Value.ToString() != "")
            {
                buttonMolecularStructure.Visible = false;
                myMoleStruct = thisProp.ApedPropertyValue.Value.ToString();
                DisplayMoleStruct(); 
            }
            else
            {
                myMoleStruct = "";
                buttonMolecularStructure.Text = "Not Available";
                buttonMolecularStructure.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the viewer only when one exists: it disposes it, repaints the group box, the
        /// tab control and this control, then creates it again from myMoleStruct. OnLeave disposes
        /// without clearing the field, so the next call here still sees it and rebuilds it. After
        /// DeleteMoleStruct the field is null and this does nothing.
        /// </summary>
        public void ShowMoleStruct()
        {
            if ( axMoleStruct1 != null )
            {
                axMoleStruct1.Dispose();
                axMoleStruct1 = null;
                groupBoxMolecularStructure.Refresh();
                TabControl.Refresh();
                this.Refresh();
                DisplayMoleStruct();
            }
        }

        /// <summary>
        /// Creates a fresh viewer on each call and overwrites the field, so callers dispose the
        /// previous one first.
        /// </summary>
        public void DisplayMoleStruct()
        {
            this.axMoleStruct1 = new AxMOLESTRUCTLib.AxMoleStruct();
            this.axMoleStruct1.AfterImportStructure += new AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEventHandler(this.axMoleStruct1_AfterImportStructure);
            this.axMoleStruct1.AfterSaveStructure += new AxMOLESTRUCTLib._DMoleStructEvents_AfterSaveStructureEventHandler(this.axMoleStruct1_AfterSaveStructure);
            this.axMoleStruct1.AfterClick += new System.EventHandler(this.axMoleStruct1_AfterClick);
            this.axMoleStruct1.Leave += new System.EventHandler(this.axMoleStruct1_Leave);
            this.axMoleStruct1.Disposed += new System.EventHandler(this.axMoleStruct1_Disposed);
            this.axMoleStruct1.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.axMoleStruct1_Invalidated);
            this.axMoleStruct1.TabIndex = 1;
            this.axMoleStruct1.TabStop = true;

            int grpmsleft = groupBoxMolecularStructure.Bounds.Left;
            int grpmstop = groupBoxMolecularStructure.Bounds.Top;
            int grpmswidth = groupBoxMolecularStructure.Width;
            int grpmsheight = groupBoxMolecularStructure.Height;
            int centerleft = 4;
            int centertop = 4;
            // The viewer is fixed at 352 by 152 and centred in the group box, with a 4-pixel
            // margin when the box is not larger. Example: the designer box of 536 by 168 gives
            // left (536-352)/2 = 92 and top (168-152)/2 = 8.
            if (grpmswidth > 352)            centerleft = (grpmswidth - 352) / 2;
            if (grpmsheight > 152)           centertop = (grpmsheight - 152) / 2;
            // Location is relative to the group box, because the viewer is added to its Controls.
            this.axMoleStruct1.Location = new System.Drawing.Point(centerleft, centertop);
            this.axMoleStruct1.Size = new System.Drawing.Size(352, 152);
            groupBoxMolecularStructure.Controls.Add(this.axMoleStruct1);

            // Setup comes before any load, and the load happens only for a non-empty myMoleStruct.
            axMoleStruct1.SetupForAped();

            if (myMoleStruct != "")
            {
                axMoleStruct1.SetApedButtons(false, true);
                axMoleStruct1.GetMoleStructFromString(myMoleStruct);
            }
            Rectangle rect = axMoleStruct1.Bounds;
            // The viewer's surface is cleared to the control background colour before it is shown,
            // and the Graphics is disposed straight away.
            Graphics g = axMoleStruct1.CreateGraphics();
            g.Clear(System.Drawing.SystemColors.Control);
            g.Dispose();
            axMoleStruct1.Show();
        }

        /// <summary>
        /// Disposes and clears the viewer, so ShowMoleStruct has nothing to rebuild until
        /// DisplayMoleStruct runs again.
        /// </summary>
        public void DeleteMoleStruct()
        {
            if (axMoleStruct1 != null)
            {
                axMoleStruct1.Dispose();
                axMoleStruct1 = null;
            }
         }

        /// <summary>
        /// Raises FinishClicked only if there is a subscriber, passing this control as sender and
        /// null event args.
        /// </summary>
        private void OnFinishClicked()
        {
            if (FinishClicked != null)
            {
                FinishClicked(this, null);
            }
        }

        private void axMoleStruct1_AfterImportStructure(object sender, AxMOLESTRUCTLib._DMoleStructEvents_AfterImportStructureEvent e)
        {
        }
        
        /// <summary>
        /// Both a save and a click in the viewer raise FinishClicked.
        /// </summary>
        private void axMoleStruct1_AfterSaveStructure(object sender, AxMOLESTRUCTLib._DMoleStructEvents_AfterSaveStructureEvent e)
        {
            OnFinishClicked();
        }

        private void axMoleStruct1_AfterClick(object sender, System.EventArgs e)
        {
            OnFinishClicked();
        }

        private void axMoleStruct1_Leave(object sender, System.EventArgs e)
        {
        }

        private void axMoleStruct1_Disposed(object sender, System.EventArgs e)
        {
        }

        private void axMoleStruct1_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
        {
        }

        /// <summary>
        /// Same dialog and repaint as buttonMolecularStructure_Click.
        /// </summary>
        private void buttonMoleStruct_Click(object sender, System.EventArgs e)
        {
            ApedMoleStructForm moleForm = new ApedMoleStructForm(myMoleStruct);
            if (moleForm != null)
            {
                System.Windows.Forms.DialogResult result = moleForm.ShowDialog(this);
            }
            TabControl.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// Opens the structure dialog modally on the current myMoleStruct, then repaints the tab
        /// control and this control after it closes.
        /// </summary>
        private void buttonMolecularStructure_Click(object sender, System.EventArgs e)
        {
            ApedMoleStructForm moleForm = new ApedMoleStructForm(myMoleStruct);
            if (moleForm != null)
            {
                System.Windows.Forms.DialogResult result = moleForm.ShowDialog(this);
            }
            TabControl.Refresh();
            this.Refresh();
        }

        /// <summary>
        /// Writes one read-only name/value row. A new name gets the next free row and RowCount
        /// grows to that row: the first name goes to row 1 with RowCount 1, the second to row 2
        /// with RowCount 2.
        /// </summary>
        private void DealWithTextProperty(ApedGUIProperty thisProp)
        {
            int       thisRow = -1;
            if (hashTextPropertyOffsets.Contains(thisProp.PropName))
            {
                thisRow = (int)hashTextPropertyOffsets[thisProp.PropName];
            }
            else
            {
                thisRow = nNextRowTextProperty;
                hashTextPropertyOffsets[thisProp.PropName] = thisRow;
                gridControlTextProperties.RowCount = nNextRowTextProperty;
                nNextRowTextProperty++;
            }

            ApedChangeType changeType = thisProp.ChangeType;

            // Both cells are disabled so neither can be edited.
            gridControlTextProperties[thisRow, nTextPropertyNameCol].Style.Enabled = false;
            gridControlTextProperties[thisRow, nTextPropertyValCol].Style.Enabled = false;

            // Add and Change show blue, Delete and Remove red, and NoChange the default text
            // colour. Any other change type keeps the colour the row had before.
            switch ( changeType )
            {
                case ApedChangeType.Add:
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.TextColor = Color.Blue;
                    break;
                case ApedChangeType.Change:
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.TextColor = Color.Blue;
                    break;
                case ApedChangeType.Delete:
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.TextColor = Color.Red;
                    break;
                case ApedChangeType.NoChange:
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.TextColor = SystemColors.ControlText;
                    break;
                case ApedChangeType.Remove:
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.TextColor = Color.Red;
                    break;
            }

            gridControlTextProperties[thisRow, nTextPropertyNameCol].Style.Value = thisProp.PropName.ToString();

            // NoChange rows are blanked first. The branch below then writes the value again, or an
            // empty string when none is found.
            if (changeType == ApedChangeType.NoChange)
            {
                gridControlTextProperties[thisRow,  nTextPropertyValCol].Style.Value = "";
            }

            string value = "";
            object val = null;

            // Added properties, and stored ones left unchanged, read their value from
            // PropertyValue. For an identifier that is its ValueList, and for a global it is its
            // Value. All other change types read ApedPropertyValue.Value instead.
            if (changeType != ApedChangeType.Add && !(changeType == ApedChangeType.NoChange && thisProp.PropertyValue != null))
            {
                if (thisProp.ApedPropertyValue != null)
                {
                    if (thisProp.ApedPropertyValue.Value != null)
                    {
                        val = thisProp.ApedPropertyValue.Value;

                        value = "";
                        // A string array shows only its first element, so { "A", "B" } shows A.
                        // Anything else shows its ToString.
                        if ( val.GetType() == typeof( System.String[] ) )
                        {
                           value = ( (System.String[])( val ) )[0];
                        }
                        else
                        {
                            value = val.ToString();
                        }

                        gridControlTextProperties[thisRow, nTextPropertyValCol].Style.Value = value;
                    }
                    else
                    {
                        gridControlTextProperties[thisRow, nTextPropertyValCol].Style.Value = "";
                    }
                }
                else
                {
                    gridControlTextProperties[thisRow, nTextPropertyValCol].Style.Value = "";
                }
            }
            else
            {
                val = null;
                // PropertyValue is read only for identifier and global properties, cast to
                // IIdentifierValue or IPropertyValue respectively. For any other property the
                // value stays empty.
                if (thisProp.bIdentifier)
                {
                    IIdentifierValue identifierValue = (IIdentifierValue)thisProp.PropertyValue;
                    if (identifierValue.ValueList != null)
                    {
                        val = identifierValue.ValueList;
                    }
                }
                else if (thisProp.bGlobal)
                {
                    IPropertyValue globalValue = (IPropertyValue)thisProp.PropertyValue;
                    if (globalValue.Value != null)
                    {
                        val = globalValue.Value;
                    }
                }

                value = "";
                if (val != null)
                {
                    if ( val.GetType() == typeof( System.String[] ) )
                    {
                        value = ( (System.String[])( val ) )[0];
                    }
                    else
                    {
                        value = val.ToString();
                    }
                }
                gridControlTextProperties[thisRow, nTextPropertyValCol].Style.Value = value;
            }
        }

        private void OnAddTextPropertySelect(object sender, System.EventArgs e)
        {
            Cell cell = gridControlTextProperties.CurrentCell;
            string oldVal = cell.Style.Value;
            string newVal = comboBoxTextPropertyNames.SelectedItem.ToString();
        }

        /// <summary>
        /// Writes a header row (marker plus name) followed by one row per list name. A new name
        /// reserves 1 + n rows: at row 1 with 3 names, the header is row 1, the names fill rows 2
        /// to 4, RowCount becomes 4 and the next property starts at row 5. Each header starts
        /// expanded with "-".
        /// </summary>
        private void DealWithTextListProperty(ApedGUIProperty thisProp)
        {
            int       thisRow = -1;
            int       nTheirs = 0;
            int       thisSubRow;
            if (hashTextListPropertyOffsets.Contains(thisProp.PropName))
            {
                thisRow = (int)hashTextListPropertyOffsets[thisProp.PropName];
                nTheirs = thisProp.TextListNames.Count;
            }
            else
            {
                thisRow = nNextRowTextListProperty;
                hashTextListPropertyOffsets[thisProp.PropName] = thisRow;
                nTheirs = thisProp.TextListNames.Count;
                gridControlTextListProperties.RowCount = nNextRowTextListProperty + nTheirs;
                nNextRowTextListProperty = nNextRowTextListProperty + nTheirs + 1;
            }

            ApedChangeType changeType = thisProp.ChangeType;

            // Header cells are disabled so they can't be edited.
            gridControlTextListProperties[thisRow, nTextListPropertyPlusCol].Style.Enabled = false;
            gridControlTextListProperties[thisRow, nTextListPropertyNameCol].Style.Enabled = false;

            gridControlTextListProperties[thisRow, nTextListPropertyPlusCol].Style.Value = "-";
            gridControlTextListProperties[thisRow, nTextListPropertyNameCol].Style.Value = thisProp.PropName.ToString();

            if (nTheirs > 0)
            {
                for (int nI = 0; nI < thisProp.TextListNames.Count; nI++)
                {
                    thisSubRow = thisRow + nI + 1;
                    // A sub-row may have been another property's header row in an earlier display,
                    // because the row map restarts at 1. Its stale marker is cleared so the click
                    // handler won't see a "+" or "-" there.
                    if (gridControlTextListProperties[thisSubRow, nTextListPropertyPlusCol].Style.Value != "")
                    {
                        gridControlTextListProperties[thisSubRow, nTextListPropertyPlusCol].Style.Value = "";
                    }
                    // TextListNames and TextListColors are read by the same index, so the colour
                    // list must hold at least as many entries as the name list, in matching order.
                    string value = thisProp.TextListNames.GetByIndex(nI).ToString();
                    gridControlTextListProperties[thisSubRow, nTextListPropertyNameCol].Style.Value = value;
                    string thisColor = thisProp.TextListColors.GetByIndex(nI).ToString();
                    // Black gives the default text colour, Green gives blue and Red gives red. Any
                    // other tag leaves the cell's colour unchanged.
                    switch (thisColor)
                    {
                    case "Black":
                        gridControlTextListProperties[thisSubRow, nTextListPropertyNameCol].Style.TextColor = SystemColors.ControlText;
                        break;
                    case "Green":
                        gridControlTextListProperties[thisSubRow, nTextListPropertyNameCol].Style.TextColor = Color.Blue;
                        break;
                    case "Red":
                        gridControlTextListProperties[thisSubRow, nTextListPropertyNameCol].Style.TextColor = Color.Red;
                        break;
                    }
                }
            }
        }

        private void OnAddTextListPropertySelect(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the control's background rebuilds the structure viewer, if one exists.
        /// </summary>
        private void ApedCompoundViewCtl_Click(object sender, System.EventArgs e)
        {
            ShowMoleStruct();
        }

        private void ApedCompoundViewCtl_Load(object sender, System.EventArgs e)
        {
        }

        private void ApedCompoundViewCtl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Disposes the viewer when focus leaves but keeps the reference, which ShowMoleStruct then
        /// uses to rebuild it.
        /// </summary>
        public void OnLeave(object sender, System.EventArgs e)
        {
            if (axMoleStruct1 != null)
            {
                axMoleStruct1.Dispose();
            }
        }

        /// <summary>
        /// Turns off numbered headers, shrinks the grid to one row and two columns and sizes the
        /// columns. The name column gets a style carrying a drop-down list registered as a cell
        /// control. Columns 1 and 2 then get a second style that disables them and gives them a
        /// Control-coloured background.
        /// </summary>
        private void gridControlTextProperties_GridInitialized(object sender, System.EventArgs e)
        {
            gridControlTextProperties.Param.NumberedColHeaders = false;
            gridControlTextProperties.Param.NumberedRowHeaders = false;
            gridControlTextProperties.RowCount = nFirstNonHeaderRowProperty;
            gridControlTextProperties.ColCount = 2;

            SetGridTextColumnWidth();

            comboBoxTextPropertyNames = new ComboBox();
            comboBoxTextPropertyNames.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTextPropertyNames.SelectedIndexChanged += new System.EventHandler(this.OnAddTextPropertySelect);
            CellControl cellControl = null;
            cellControl = gridControlTextProperties.RegisterControl(comboBoxTextPropertyNames);
            comboBoxTextPropertyStyle                     = new Style();
            comboBoxTextPropertyStyle.CustomControl       = cellControl;
            gridControlTextProperties.SetStyleRange( Range.Col( nTextPropertyNameCol ), comboBoxTextPropertyStyle);
            Range oobRange                  = Range.Cols( 1, gridControlTextProperties.ColCount );
            Style oobStyle                  = new Style();
            oobStyle.Interior               = OGBrush.OGSolidBrush( SystemColors.Control );
            oobStyle.Enabled                = false;
            gridControlTextProperties.SetStyleRange( oobRange, oobStyle);
        }

        /// <summary>
        /// Takes the client width minus 15 pixels for the header column and splits it 25/75 between
        /// names and values. Example: a 256-wide client area leaves 241, so names get (int)60.25 =
        /// 60 and values 181, and 15 + 60 + 181 = 256. It also raises FinishClicked.
        /// </summary>
        public void SetGridTextColumnWidth()
        {
            int nRowHeight = 15;
            int nMinColWidth = 15;
            int nCanvasWidth = gridControlTextProperties.ClientRectangle.Right - gridControlTextProperties.ClientRectangle.Left - nMinColWidth;
            int newColWidth1 = (int)(0.25 * nCanvasWidth);
            int newColWidth2 = nCanvasWidth - newColWidth1;
            //set row heights for first row
            gridControlTextProperties.SetRowHeight(0, 0, nRowHeight);

            //set the left most column width
            gridControlTextProperties.SetColWidth(0, 0, nMinColWidth);
            gridControlTextProperties.SetColWidth(nTextPropertyNameCol, nTextPropertyNameCol, newColWidth1);
            gridControlTextProperties.SetColWidth(nTextPropertyValCol, nTextPropertyValCol, newColWidth2);
            
            OnFinishClicked( );
        }

        /// <summary>
        /// Clicks and scrolls in either grid rebuild the structure viewer, if one exists.
        /// </summary>
        private void gridControlTextProperties_Click(object sender, System.EventArgs e)
        {
            ShowMoleStruct();
        }
        
        private void gridControlTextProperties_Resize(object sender, EventArgs e)
        {
        }

        private void gridControlTextProperties_Paint(object sender, PaintEventArgs e)
        {
        }

        private void gridControlTextProperties_EndEditing(object sender, EndEditingEventArgs e)
        {
        }

        private void gridControlTextProperties_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
        }

        private void gridControlTextProperties_LButtonHitRowCol(object sender, LButtonHitRowColEventArgs e)
        {
        }

        private void gridControlTextProperties_LButtonDblClkRowCol(object sender, LButtonDblClkRowColEventArgs e)
        {
        }

        private void gridControlTextProperties_HorizontalScroll(object sender, ScrollEventArgs e)
        {
            ShowMoleStruct();
        }

        private void gridControlTextProperties_VerticalScroll(object sender, ScrollEventArgs e)
        {
            ShowMoleStruct();
        }

        private void gridControlTextProperties_ClickedButtonRowCol(object sender, ClickedButtonRowColEventArgs e)
        {
        }

        private void gridControlTextProperties_Copy(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextProperties_Cut(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextProperties_DoubleClick(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextProperties_RButtonClickedRowCol(object sender, RButtonClickedRowColEventArgs e)
        {
        }

        private void gridControlTextProperties_Paste(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextProperties_Undo(object sender, System.EventArgs e)
        {
        }
 
        /// <summary>
        /// Same setup as the text grid but without the drop-down: one row and two columns, then
        /// both columns disabled with a Control-coloured background.
        /// </summary>
        private void gridControlTextListProperties_GridInitialized(object sender, System.EventArgs e)
        {
            gridControlTextListProperties.Param.NumberedColHeaders = false;
            gridControlTextListProperties.Param.NumberedRowHeaders = false;
            gridControlTextListProperties.RowCount = nFirstNonHeaderRowProperty;
            gridControlTextListProperties.ColCount = 2;

            SetGridTextListColumnWidth();

            Range oobRange                  = Range.Cols( 1, gridControlTextListProperties.ColCount );
            Style oobStyle                  = new Style();
            oobStyle.Interior               = OGBrush.OGSolidBrush( SystemColors.Control );
            oobStyle.Enabled                = false;
            gridControlTextListProperties.SetStyleRange( oobRange, oobStyle);
        }

        /// <summary>
        /// The marker column is fixed at 15 pixels and the name column takes the rest after the
        /// 15-pixel header column. Example: a 272-wide client area leaves 257, so names get 257 -
        /// 15 = 242. It also raises FinishClicked.
        /// </summary>
        public void SetGridTextListColumnWidth()
        {
            int nRowHeight = 15;
            int nMinColWidth = 15;
            int nCanvasWidth = gridControlTextListProperties.ClientRectangle.Right - gridControlTextListProperties.ClientRectangle.Left - nMinColWidth;
            //set row heights for first row
            gridControlTextListProperties.SetRowHeight(0, 0, nRowHeight);

            //set the left most column width
            gridControlTextListProperties.SetColWidth(0, 0, nMinColWidth);
            int nPlusWidth = 15;
            gridControlTextListProperties.SetColWidth(nTextListPropertyPlusCol, nTextListPropertyPlusCol, nPlusWidth);
            gridControlTextListProperties.SetColWidth(nTextListPropertyNameCol, nTextListPropertyNameCol, nCanvasWidth - nPlusWidth);
            
            OnFinishClicked( );
        }

        private void gridControlTextListProperties_Click(object sender, System.EventArgs e)
        {
            ShowMoleStruct();
        }
        
        private void gridControlTextListProperties_Resize(object sender, EventArgs e)
        {
        }

        private void gridControlTextListProperties_Paint(object sender, PaintEventArgs e)
        {
        }

        private void gridControlTextListProperties_EndEditing(object sender, EndEditingEventArgs e)
        {
        }

        /// <summary>
        /// Toggles a property's sub-rows when its marker cell is clicked. A click on the header
        /// row, or on a row whose name is not a key in the last property map (such as a list-name
        /// sub-row), only repaints.
        /// </summary>
        private void gridControlTextListProperties_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
           if ( e.Row < nFirstNonHeaderRowProperty )
           {
               TabControl.Refresh();
               this.Refresh();
               return;
           }

           ApedGUIProperty thisProp = null;
           string cName = gridControlTextListProperties[e.Row, nTextListPropertyNameCol].Style.Value;
           // SortedList returns null for a missing key, which the check below relies on.
           thisProp = (ApedGUIProperty)myViewGlobalPropertyValues[cName];

           if (thisProp == null)
           {
               TabControl.Refresh();
               this.Refresh();
               return;
           }

           if (e.Col == nTextListPropertyPlusCol)
           {
               // The sub-row count comes from the property's current TextListNames count, so it
               // must equal the count used when the rows were laid out.
               int nRowsDown = thisProp.TextListNames.Count;
               // "+" means collapsed: a click shows rows e.Row+1 to e.Row+n and sets "-". "-"
               // means expanded: a click hides those rows and sets "+". Example: a header at row 1
               // with 3 names toggles rows 2 to 4.
               if (gridControlTextListProperties[e.Row, nTextListPropertyPlusCol].Style.Value == "+")
               {
                   gridControlTextListProperties[e.Row, nTextListPropertyPlusCol].Style.Value = "-";
                   if (nRowsDown > 0)
                   {
                       gridControlTextListProperties.HideRows(e.Row + 1, e.Row + nRowsDown, false);
                   }
               }
               else if (gridControlTextListProperties[e.Row, nTextListPropertyPlusCol].Style.Value == "-")
               {
                   gridControlTextListProperties[e.Row, nTextListPropertyPlusCol].Style.Value = "+";
                   if (nRowsDown > 0)
                   {
                       gridControlTextListProperties.HideRows(e.Row + 1, e.Row + nRowsDown, true);
                   }
               }
               gridControlTextListProperties.Refresh();
               TabControl.Refresh();
               this.Refresh();
           }
        }

        private void gridControlTextListProperties_LButtonHitRowCol(object sender, LButtonHitRowColEventArgs e)
        {
        }

        private void gridControlTextListProperties_LButtonDblClkRowCol(object sender, LButtonDblClkRowColEventArgs e)
        {
        }

        private void gridControlTextListProperties_HorizontalScroll(object sender, ScrollEventArgs e)
        {
            ShowMoleStruct();
        }

        private void gridControlTextListProperties_VerticalScroll(object sender, ScrollEventArgs e)
        {
            ShowMoleStruct();
        }

        private void gridControlTextListProperties_ClickedButtonRowCol(object sender, ClickedButtonRowColEventArgs e)
        {
        }

        private void gridControlTextListProperties_Copy(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextListProperties_Cut(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextListProperties_DoubleClick(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextListProperties_RButtonClickedRowCol(object sender, RButtonClickedRowColEventArgs e)
        {
        }

        private void gridControlTextListProperties_Paste(object sender, System.EventArgs e)
        {
        }

        private void gridControlTextListProperties_Undo(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Showing or hiding the structure group box rebuilds the viewer, if one exists.
        /// </summary>
        private void groupBoxMolecularStructure_VisibleChanged(object sender, System.EventArgs e)
        {
            ShowMoleStruct();
        }

        private void groupBoxMolecularStructure_ParentChanged(object sender, System.EventArgs e)
        {

        }
   }
}
