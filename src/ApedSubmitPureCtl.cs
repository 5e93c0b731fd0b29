/*
 * Lists pending edits to identifier, global and unary property values in a Stingray grid, one
 * summary row per changed attribute, and shows full notes, citations and structure strings in the
 * description box when their cells are clicked. ShowChangedProperties empties the grid and walks
 * each change's attribute list, using GetChangeType for the category and AddPendingChange to write
 * the row. AddPendingChange reads old values from the stored original object through GetOldValue
 * or GetOldTitle, and new values from the pending object through GetNewValue or GetNewTitle.
 * Arrays with several elements go into hidden child rows under a "+" marker, with their count kept
 * in a hash table. Long texts are saved in hash tables keyed by property name or summary row, and
 * the click handlers read them back after re-reading column positions from the title row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stingray.Grid;
using System.Collections;

namespace BelneLia.APED.Controls
{
    /// Summary Description for ApedSubmitPureCtl.
    public class ApedSubmitPureCtl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private GridControl gridControl1;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.GroupBox groupBoxDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        /// <summary>
        /// Only stored and returned through the TabControl property; no other code in this class
        /// reads it.
        /// </summary>
        private ApedSubmitTabCtl myTabControl;
        /// <summary>
        /// The SortedList last passed to ShowChangedProperties. Its Values are cast to
        /// IApedPropertyChange, so any other item type would fail the cast while the grid is being
        /// filled.
        /// </summary>
        private SortedList myTabChangedProperties;
        /// Each property can have different elements added, deleted, or
        /// modified.  This variable contains the row number of
        /// the next property element.
        ///
        private int nNextChangeRow;
        /// Contains the column index corresponding to each column name,
        /// "Category", "Compound", "Databank", "Name", "Field",
        /// "Old Value", and "New Value".
        ///
        private int nCategoryCol = 1;      //1
        /// <summary>
        /// These starting positions match where gridControl1_GridInitialized writes the seven
        /// titles. SetViewColumnIndex may replace them with the positions it finds in the title
        /// row, so every cell access goes through these fields rather than fixed numbers.
        /// </summary>
        private int nCompoundCol = 2;      //2
        private int nDatabankCol = 3;      //3
        private int nNameCol = 4;          //4
        private int nFieldCol = 5;         //5
        private int nOldValueCol = 6;      //6
        private int nNewValueCol = 7;      //7
        /// Current title row.  The title row is the row in the grid that
        /// contains the titles "Category", "Compound", "Databank", "Name",
        /// "Field", "Old Value", and "New Value".
        ///
        private int mynTitle = 0;
        /// A hash table to store number of rows for each property.  The
        /// summary row number is the key.  The number of rows is the item content.  The
        /// number of rows = Max (number of old elements, number of new elements)
        ///
        private Hashtable myHashPropertyElements = new Hashtable();
        /// A hash table to store old citation for each property.  Property
        /// Name is the key.  Citation is the item content.
        ///
        private Hashtable myHashPropertyOldCitations = new Hashtable();
        /// A hash table to store old note for each property.  Property
        /// Name is the key.  Note is the item content.
        ///
        private Hashtable myHashPropertyOldNotes = new Hashtable();
        /// A hash table to store old history for each property.  Property
        /// Name is the key.  History is the item content.
        ///
        private Hashtable myHashPropertyOldHistory = new Hashtable();
        /// A hash table to store old structure for "CONVPARM PRDEF".
        /// The change's row number is the key.  Structure is the item content.
        ///
        private Hashtable myHashPropertyOldStructure = new Hashtable();
        /// A hash table to store new citation for each property.  Property
        /// Name is the key.  Citation is the item content.
        ///
        private Hashtable myHashPropertyNewCitations = new Hashtable();
        /// A hash table to store new note for each property.  Property
        /// Name is the key.  Note is the item content.
        ///
        private Hashtable myHashPropertyNewNotes = new Hashtable();
        /// A hash table to store new history for each property.  Property
        /// Name is the key.  History is the item content.
        ///
        private Hashtable myHashPropertyNewHistory = new Hashtable();
        /// A hash table to store new structure for "CONVPARM PRDEF".
        /// The change's row number is the key.  Structure is the item content.
        ///
        private Hashtable myHashPropertyNewStructure = new Hashtable();
        /// <summary>
        /// Each title string is used twice: gridControl1_GridInitialized writes it into the title
        /// row, and SetViewColumnIndex matches it to find the column. Changing one string changes
        /// both ends together, but a title edited directly in the grid would no longer be found.
        /// </summary>
        private const string sCategoryCol = "Category";
        private const string sCompoundCol = "Compound";
        private const string sDatabankCol = "Databank";
        private const string sNameCol = "Name";
        private const string sFieldCol = "Field";
        private const string sOldValueCol = "Old Value";
        private const string sNewValueCol = "New Value";

        private const string RMISS = "1E+35";
        /// <summary>
        /// A double equal to DMISS is treated as missing and leaves its cell blank. Old values are
        /// checked only against DMISS, while new values are checked against both DMISS and -DMISS.
        /// </summary>
        private const double DMISS = 1E+35;
        /// Constructor
        ///
        public ApedSubmitPureCtl()
        {
            // gridControl1 is created inside InitializeComponent, so it must run before the grid's
            // Initialize call.
            InitializeComponent();
            gridControl1.Initialize();
            // Gives the description box the plain control background instead of the usual
            // input-field color.
            textBoxDescription.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call releases the designer's component container; a
            // finalizer call (disposing false) goes straight to the base class.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxGeneral.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.groupBoxDescription);
            this.groupBoxGeneral.Controls.Add(this.gridControl1);
            this.groupBoxGeneral.Location = new System.Drawing.Point(0, 0);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(608, 288);
            this.groupBoxGeneral.TabIndex = 0;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "Changes for Values and Information of Identifiers, Global and Unary Properties";
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(6, 184);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(596, 98);
            this.groupBoxDescription.TabIndex = 1;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(584, 74);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.TextChanged += (s,e) => { textBoxDescription_TextChanged(s,e); };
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
            this.gridControl1.Location = new System.Drawing.Point(6, 14);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(596, 170);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Paint += (s,e) => { gridControl1_Paint(s,e); };
            this.gridControl1.Click += (s,e) => { gridControl1_Click(s,e); };
            this.gridControl1.EndEditing += (s,e) => { gridControl1_EndEditing(s,e); };
            this.gridControl1.Undo += (s,e) => { gridControl1_Undo(s,e); };
            this.gridControl1.LButtonDblClkRowCol += (s,e) => { gridControl1_LButtonDblClkRowCol(s,e); };
            this.gridControl1.LButtonClickedRowCol += (s,e) => { gridControl1_LButtonClickedRowCol(s,e); };
            this.gridControl1.RButtonClickedRowCol += (s,e) => { gridControl1_RButtonClickedRowCol(s,e); };
            this.gridControl1.GridInitialized += (s,e) => { gridControl1_GridInitialized(s,e); };
            this.gridControl1.Cut += (s,e) => { gridControl1_Cut(s,e); };
            this.gridControl1.Copy += (s,e) => { gridControl1_Copy(s,e); };
            this.gridControl1.Redo += (s,e) => { gridControl1_Redo(s,e); };
            this.gridControl1.Paste += (s,e) => { gridControl1_Paste(s,e); };
            this.gridControl1.KeyDown += (s,e) => { gridControl1_KeyDown(s,e); };
            // 
            // ApedSubmitPureCtl
            // 
            this.Controls.Add(this.groupBoxGeneral);
            this.Name = "ApedSubmitPureCtl";
            this.Size = new System.Drawing.Size(616, 296);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// Key down event.  Handles Ctrl+C, Ctrl+V.
        ///
        private void
        gridControl1_KeyDown(System.Object sender,
                             System.Windows.Forms.KeyEventArgs e)
        {

            // Ctrl+C is passed to the base key handling so copying still works.
            if(e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e); // Handle Ctrl+C
            }
            else
            {
                // Every other key is marked handled, so the grid's own key handling does not act
                // on typing, deleting or its own paste.
                e.Handled = true;

                // Ctrl+V does not paste into the grid. Any Unicode text on the clipboard is moved
                // into GlobalControl.ClipboardData instead.
                if(e.Control && e.KeyCode == Keys.V)//Paste
                {
                    if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                    {
                        GlobalControl.ClipboardData = Clipboard.GetDataObject().
                                                          GetData(DataFormats.UnicodeText);

                    }
                    // The system clipboard is cleared on every Ctrl+V, even when it held no
                    // Unicode text.
                    Clipboard.Clear();
                }

            }
        }

        public ApedSubmitTabCtl TabControl
        {
            get { return myTabControl; }
            set { myTabControl = value; }
        }

        /// <summary>
        /// The last grid row used so far, counting hidden child rows. After ShowChangedProperties
        /// it equals the grid's final RowCount.
        /// </summary>
        public int NextChangeRow
        {
            get { return nNextChangeRow; }
        }
        /// Set grid view column with the actual column
        /// index number.  Column name is in the title row.
        ///
        private void SetViewColumnIndex()
        {
            // Scans columns 1 to ColCount of the title row. A title that is not found leaves its
            // index unchanged, and if a title appears twice the later column wins. The click
            // handlers call this first so their cell lookups follow the actual title positions.
            for(int i=1; i<=gridControl1.ColCount; i++)
            {
                switch(gridControl1.Cell[mynTitle, i].Style.Value.ToString())
                {
                    case sCategoryCol:
                        nCategoryCol = i;
                        break;
                    case sCompoundCol:
                        nCompoundCol = i;
                        break;
                    case sDatabankCol:
                        nDatabankCol = i;
                        break;
                    case sNameCol:
                        nNameCol = i;
                        break;
                    case sFieldCol:
                        nFieldCol = i;
                        break;
                    case sOldValueCol:
                        nOldValueCol = i;
                        break;
                    case sNewValueCol:
                        nNewValueCol = i;
                        break;
                    default:
                        break;
                }
            }
        }

        /// Called by TabSubmitCtl.  First move it's data to myTabChangedProperty,
        /// then call ShowChangedPropertiesInGrid().
        ///
        public void
        ShowChangedProperties(SortedList tabChangedProperties)
        {
            // Resetting the row counter and RowCount rebuilds the grid from scratch. The hash
            // tables are not cleared here, so older entries stay until the same row
            // overwrites them.
            nNextChangeRow = 0;
            // Row 0, the title row, is kept; only the change rows are dropped.
            gridControl1.RowCount = 0;  // Remove all rows in the grid
            myTabChangedProperties = tabChangedProperties;
            // Rows are added in the SortedList's key order, and within one change in the order of
            // its attribute list.
            ShowChangedPropertiesInGrid(myTabChangedProperties);
        }
        /// Show changed properties in a data grid.
        ///
        private void
        ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
        {
            // Each change's Value is cast to IApedPropertyValue and its AttributeList to
            // ArrayList. Every attribute in that list gets its own summary row, even when its
            // change type is NoChange.
            foreach (IApedPropertyChange propertyChange in tabChangedProperties.Values)
            {
                IApedPropertyValue iApedPropertyValue = (IApedPropertyValue)propertyChange.Value;

                ArrayList attributeList = (ArrayList)propertyChange.AttributeList;

                foreach (ApedAttributeType myField in attributeList)
                {
                    ApedChangeType apedChangeType;
                    // The category comes from the per-attribute flag on the value object, not from
                    // comparing old and new values.
                    GetChangeType(iApedPropertyValue, myField, out apedChangeType);
                    AddPendingChange(iApedPropertyValue, myField, apedChangeType);
                }
            }
        }

        /// Add each changed attribute to the grid.
        ///
        public void
        AddPendingChange(IApedPropertyValue apedPropertyValue,
                         ApedAttributeType field,
                         ApedChangeType changeType)
        {
            // The counter is raised before RowCount is set, so the first change lands on row 1,
            // just below title row 0. Example: if the previous change used row 4 and three hidden
            // element rows, nNextChangeRow is 7 and this change goes on row 8.
            nNextChangeRow++;
            gridControl1.RowCount = nNextChangeRow;
            int iRow = nNextChangeRow;
            // Get change category "Add", "Change", or "Remove"
            string sCategory = "";
            // Any change type other than Add, Change or Remove leaves the category empty. Because
            // "" is neither "Add" nor "Remove", both the old and the new value are then read.
            if (changeType == ApedChangeType.Add)
            {
                sCategory = "Add";
            }
            else if (changeType == ApedChangeType.Change)
            {
                sCategory = "Change";
            }
            else if (changeType == ApedChangeType.Remove)
            {
                sCategory = "Remove";
            }
            gridControl1.Cell[iRow, nCategoryCol].Style.Value = sCategory;
            // Get Compound
            string sCompoundName = "";
            if (apedPropertyValue.Compounds != null)
            {
                // Only the first compound's name is shown, taken from Compounds cast to ICompound.
                sCompoundName = ((ICompound)apedPropertyValue.Compounds).Compound1Name.ToString();
            }
            gridControl1.Cell[iRow, nCompoundCol].Style.Value = sCompoundName;
            // Get Databank
            string sDatabankName = "";
            if (apedPropertyValue.Databank != null)
            {
                sDatabankName = apedPropertyValue.Databank.Name;
            }
            gridControl1.Cell[iRow, nDatabankCol].Style.Value = sDatabankName;
            // All identifiers, global and unary properties have global Name.
            // Set property name to Comp Id, Glob Id, Temperature, etc.
            string sPropName = apedPropertyValue.Name;
            gridControl1.Cell[iRow, nNameCol].Style.Value = sPropName;
            // iDecrease and iIncrease hold the element counts of the old and new arrays when an
            // array has more than one element. They stay 0 when the value fits in one cell, and
            // then no child rows are made.
            int iDecrease = 0;
            int iIncrease = 0;
            // Get the "Field" in changed row
            string sField = "";
            // Attribute types other than these seven leave sField empty, so the row falls through
            // to the value branch below.
            switch(field)
            {
                case ApedAttributeType.Value:
                    sField = "Value";
                    break;
                case ApedAttributeType.Uncertainty:
                    sField = "Uncertainty";
                    break;
                case ApedAttributeType.UncertaintySource:
                    sField = "Source Type";
                    break;
                case ApedAttributeType.DataSourceType:
                    sField = "Data Type";
                    break;
                case ApedAttributeType.Citation:
                    sField = "Citation";
                    break;
                case ApedAttributeType.Note:
                    sField = "Note";
                    break;
                case ApedAttributeType.History:
                    sField = "History";
                    break;
            }
            gridControl1.Cell[iRow, nFieldCol].Style.Value = sField;
            // Get old and new value, citation, etc.
            if ((sField == "Citation") || (sField == "Note") || (sField == "History"))
            {
                // It's citation, get old title and new title
                string oldTitle = "";
                GetOldTitle(apedPropertyValue, field, out oldTitle);
                gridControl1.Cell[iRow, nOldValueCol].Style.Value = oldTitle;

                string newTitle = "";
                GetNewTitle(apedPropertyValue, field, out newTitle);
                gridControl1.Cell[iRow, nNewValueCol].Style.Value = newTitle;
            }
            else
            {
                // It's not a citation, get old value
                if(sCategory != "Add")
                {
                    object oldValue;
                    GetOldValue(apedPropertyValue, field, out oldValue);
                    if(oldValue != null)
                    {
                        if(oldValue.GetType() == typeof(System.String[]))  // Application array
                        {
                            string[] strArray = (string[])oldValue;
                            // For several elements, the summary cell gets "+" and element i goes
                            // to row iRow+i+1 of the same column. Example: three old elements on
                            // row 8 set RowCount to 11 and fill rows 9 to 11.
                            if(strArray.Length > 1)
                            {
                                iDecrease = strArray.Length;
                                gridControl1.RowCount = iRow + iDecrease;
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = "+";
                                for(int i=0; i<strArray.Length; i++)
                                {
                                    gridControl1.Cell[iRow+i+1, nOldValueCol].Style.Value = strArray[i].ToString();
                                }
                            }
                            else // length == 1
                            {
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = strArray[0].ToString();
                            }
                        }
                        else if(oldValue.GetType() == typeof(System.String))  // Application string
                        {
                            // Structure strings are too long for a cell. The cell shows "..." and
                            // the full string is kept under the row number of the change.
                            if(sPropName == "STRUCTURE")
                            {
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = "...";
                                myHashPropertyOldStructure[iRow] = oldValue.ToString();
                            }
                            else
                            {
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = oldValue.ToString();
                            }
                        }
                        else if(oldValue.GetType() == typeof(System.Double[]))  // Application arrays
                        {
                            double[] dbArray = (double[])oldValue;
                            if(dbArray.Length > 1)// Multiple entries
                            {
                                iDecrease = dbArray.Length;
                                gridControl1.RowCount = iRow + iDecrease;
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = "+";
                                for(int i=0; i<dbArray.Length; i++)
                                {
                                    // A missing entry leaves its cell blank but still takes its
                                    // row, so each element stays at row iRow+index+1.
                                    if (dbArray[i] != DMISS)
                                    {
                                        gridControl1.Cell[iRow+i+1, nOldValueCol].Style.Value = dbArray[i].ToString();
                                    }
                                }
                            }
                            else  // length == 1
                            {
                                if (dbArray[0] != DMISS)
                                {
                                    // Single entry
                                    gridControl1.Cell[iRow, nOldValueCol].Style.Value = dbArray[0].ToString();
                                }
                            }
                        }
                        else if(oldValue.GetType() == typeof(System.Double))  // Application double
                        {
                            // Single entry
                            double val = (double)oldValue;
                            // A single missing old value leaves the cell empty rather than showing
                            // the sentinel.
                            if (val != DMISS)
                            {
                                gridControl1.Cell[iRow, nOldValueCol].Style.Value = oldValue.ToString();
                            }
                        }
                    }
                }
            }
            // Get new value, citation, etc.
            if(sCategory != "Remove")
            {
                // A removed attribute has no new value, so the new column is left empty.
                object newValue;
                GetNewValue(apedPropertyValue, field, out newValue);
                if(newValue != null)
                {
                    if(newValue.GetType() == typeof(System.String[]))  // Application array
                    {
                        string[] strArray = (string[])newValue;
                        if(strArray.Length > 1)
                        {
                            // RowCount grows only when the new array is longer than the old one,
                            // so rows already filled with old elements are not cut off. Example:
                            // old 3 and new 5 on row 8 give RowCount 13; old 5 and new 3 keep 13.
                            iIncrease = strArray.Length;
                            // Resize total rows
                            if(iIncrease > iDecrease)
                            {
                                gridControl1.RowCount = iRow + iIncrease;
                            }
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = "+";
                            for(int i=0; i<strArray.Length; i++)
                            {
                                gridControl1.Cell[iRow+i+1, nNewValueCol].Style.Value = strArray[i].ToString();
                            }
                        }
                        else // length == 1
                        {
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = strArray[0].ToString();
                        }
                    }
                    else if(newValue.GetType() == typeof(System.String))  // Application string
                    {
                        // New structure strings are treated like old ones: the cell shows "..."
                        // and the full text is stored under the row number.
                        if(sPropName == "STRUCTURE")
                        {
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = "...";
                            myHashPropertyNewStructure[iRow] = newValue.ToString();
                        }
                        else
                        {
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = newValue.ToString();
                        }
                    }
                    else if(newValue.GetType() == typeof(System.Double[]))  // Application array
                    {
                        double[] dbArray = (double[])newValue;
                        if(dbArray.Length > 1)// Multiple entries
                        {
                            iIncrease = dbArray.Length;
                            // Resize total rows
                            if(iIncrease > iDecrease)
                            {
                                gridControl1.RowCount = iRow + iIncrease;
                            }
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = "+";
                            for(int i=0; i<dbArray.Length; i++)
                            {
                                // Unlike the old values, new entries equal to -DMISS are blanked
                                // as well.
                                if (dbArray[i] != DMISS && dbArray[i] != -DMISS)
                                {
                                    gridControl1.Cell[iRow+i+1, nNewValueCol].Style.Value = dbArray[i].ToString();
                                }
                            }
                        }
                        else  // length == 1
                        {
                            if (dbArray[0] != DMISS && dbArray[0] != -DMISS)
                            {
                                // Single entry
                                gridControl1.Cell[iRow, nNewValueCol].Style.Value = dbArray[0].ToString();
                            }
                        }
                    }
                    else if(newValue.GetType() == typeof(System.Double))  // Application double
                    {
                        // Single entry
                        double val = (double)newValue;
                        if (val != DMISS && val != -DMISS)
                        {
                            gridControl1.Cell[iRow, nNewValueCol].Style.Value = newValue.ToString();
                        }
                    }
                }
            }
            // Change next row based on the number of new and old elements
            if ((iDecrease > 0) || (iIncrease > 0))
            {
                // iSmallerValue ends up holding the larger of the two counts, which is the number
                // of child rows either column used. Example: old 2 and new 5 give 5, so
                // nNextChangeRow moves past five rows, the row number maps to 5, and rows iRow+1
                // to iRow+5 are hidden.
                int iSmallerValue = iIncrease;
                if (iDecrease > iIncrease)
                {
                    iSmallerValue = iDecrease;
                }
                nNextChangeRow = nNextChangeRow + iSmallerValue;

                // Save summary row and its rows to hash table
                myHashPropertyElements[iRow] = iSmallerValue;

                // Hide multiple elements for each property name
                gridControl1.HideRows(iRow+1, iRow+iSmallerValue,true);
            }
        }
        /// Get change type.  When a value is changed, it will
        /// give a "CHANGE" word in the changed category row.
        ///
        private void
        GetChangeType(IApedPropertyValue apedPropertyValue,
                      ApedAttributeType field,
                      out ApedChangeType changeType)
        {
            // An attribute type outside the seven cases keeps NoChange.
            changeType = ApedChangeType.NoChange;
            switch(field)
            {
                case ApedAttributeType.Value:
                    changeType = apedPropertyValue.bValue;
                    break;
                case ApedAttributeType.Uncertainty:
                    changeType = apedPropertyValue.bUncertainty;
                    break;
                case ApedAttributeType.UncertaintySource:
                    changeType = apedPropertyValue.bUncertaintySource;
                    break;
                case ApedAttributeType.DataSourceType:
                    changeType = apedPropertyValue.bDataSourceType;
                    break;
                case ApedAttributeType.Citation:
                    changeType = apedPropertyValue.bCitation;
                    break;
                case ApedAttributeType.Note:
                    changeType = apedPropertyValue.bNote;
                    break;
                case ApedAttributeType.History:
                    changeType = apedPropertyValue.bHistory;
                    break;
            }
        }
        /// Get citation title for old and new citations.
        /// Old citation title must come from the original IPropertyValue
        /// object.
        /// Save the whole citation to hash table for later use in
        /// ShowApedCitation().
        ///

        private void GetOldTitle(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out string oldTitle)
        {
            // Old titles come from the original object in PropertyValue. When it is null the title
            // stays "" and nothing is stored.
            oldTitle = "";
            IPropertyValue oldPropValue = (IPropertyValue)apedPropertyValue.PropertyValue;
            if (oldPropValue != null)
            {
                // Old citations and notes are stored under the original property's own name, while
                // GetNewTitle stores under the pending object's Name.
                string propName = oldPropValue.Property.Name;
                switch (field)
                {
                    case ApedAttributeType.Citation:
                        if (oldPropValue.Citation != null)
                        {
                            ICitation oldICitation = oldPropValue.Citation;
                            ApedSharedMethods.GetCitationTitle(oldICitation, out oldTitle);
                            // The citation object itself is stored, not just its title, so
                            // ShowICitation can format the full reference later.
                            myHashPropertyOldCitations[propName] = oldICitation;
                        }
                        break;
                    case ApedAttributeType.Note:
                        if(oldPropValue.Notes != null && oldPropValue.Notes != "")
                        {
                            string oldNote = oldPropValue.Notes;
                            // The title keeps the first five characters and adds "...". Example:
                            // "Measured at 25 C" becomes "Measu...", and a short note "abc" still
                            // becomes "abc...".
                            if(oldNote.Length > 5)
                            {
                                oldTitle = oldNote.Remove(5, oldNote.Length-5) + "...";
                            }
                            else
                            {
                                oldTitle = oldNote + "...";
                            }
                            // An empty note is skipped above, so it gets neither a title nor a
                            // table entry.
                            myHashPropertyOldNotes[propName] = oldNote;
                        }
                        break;
                    case ApedAttributeType.History:
                        if(oldPropValue.History != null)
                        {
                            string oldHistory = oldPropValue.History;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// Get citation title for old and new citations.
        /// New citation title must come from the APEDPropertyValue object.
        /// Save the whole citation to hash table for later use in
        /// ShowApedCitation().
        ///
        private void
        GetNewTitle(IApedPropertyValue apedPropertyValue,
                    ApedAttributeType field,
                    out string newTitle)
        {
            // New titles are stored under apedPropertyValue.Name, which is the same text
            // AddPendingChange writes into the Name column.
            newTitle = "";
            string propName = apedPropertyValue.Name;
            if(apedPropertyValue != null)
            {
                switch(field)
                {
                    case ApedAttributeType.Citation:
                        if(apedPropertyValue.Citation != null)
                        {
                            IApedCitation newCitation = (IApedCitation)apedPropertyValue.Citation;
                            ApedSharedMethods.GetCitationTitle(newCitation,out newTitle);
                            // The whole citation is kept so ShowApedCitation can format the full
                            // reference when the cell is clicked.
                            myHashPropertyNewCitations[propName] = newCitation;
                        }
                        break;
                    case ApedAttributeType.Note:
                        if(apedPropertyValue.Note != null)
                        {
                            // Unlike the old note, an empty new note is not skipped: it becomes
                            // the title "..." and is stored.
                            string newNote = apedPropertyValue.Note.ToString();
                            if(newNote.Length > 5)
                            {
                                newTitle = newNote.Remove(5, newNote.Length-5) + "...";
                            }
                            else
                            {
                                newTitle = newNote + "...";
                            }
                            myHashPropertyNewNotes[propName] = newNote;
                        }
                        break;
                    case ApedAttributeType.History:
                        if(apedPropertyValue.History != null)
                        {
                            string newHistory = apedPropertyValue.History.ToString();
                            if(newHistory.Length > 5)
                            {
                                // History is shortened to five characters plus "..." in the same
                                // way as notes.
                                newTitle = newHistory.Remove(5, newHistory.Length-5) + "...";
                            }
                            else
                            {
                                newTitle = newHistory + "...";
                            }
                            myHashPropertyNewHistory[propName] = newHistory;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// Get old value from IPropertyValue object.
        ///
        private void GetOldValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object oldValue)
        {
            // Returns null when nothing applies, and AddPendingChange then leaves the old cell
            // empty. The branch follows the value's kind: identifiers and globals only support
            // Value, while unary properties also support the uncertainty and source fields.
            oldValue = null;
            string sPropName = apedPropertyValue.Name;
            // Set property name to Comp Id, Glob Id, Temperature, etc.
            if(apedPropertyValue.bIdentifier)
            {
                IIdentifierValue iIdetifierValue = (IIdentifierValue)apedPropertyValue.PropertyValue;
                if(iIdetifierValue != null)
                {
                    if(field == ApedAttributeType.Value)
                    {
                        if(iIdetifierValue.ValueList != null)
                        {
                            // For an identifier the old value is its ValueList, which may be an
                            // array and then fills child rows.
                            oldValue = (object)iIdetifierValue.ValueList;
                        }
                    }
                }
            }
            // Set property name to Comp Id, Glob Id, Temperature, etc.
            else if(apedPropertyValue.bGlobal)
            {
                IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
                if(iPropertyValue != null)
                {
                    if(field == ApedAttributeType.Value)
                    {
                        if(iPropertyValue.Value != null)
                        {
                            oldValue = iPropertyValue.Value;
                        }
                    }
                }
            }
            else // For unary property
            {
                if(sPropName=="STRUCTURE")
                {
                    // For STRUCTURE the stored object itself is returned for any field.
                    // AddPendingChange shows it only if it is a string.
                    oldValue = apedPropertyValue.PropertyValue;
                }
                else
                {
                    IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
                    if(iPropertyValue != null)
                    {
                        switch(field)
                        {
                            case ApedAttributeType.Value:
                                if(iPropertyValue.Value != null)
                                {
                                    oldValue = iPropertyValue.Value;
                                }
                                break;
                            case ApedAttributeType.Uncertainty:
                                // Empty strings are treated as absent, so no cell is written for
                                // them.
                                if(iPropertyValue.Uncertainty != null && iPropertyValue.Uncertainty != "")
                                {
                                    oldValue = iPropertyValue.Uncertainty;
                                }
                                break;
                            case ApedAttributeType.UncertaintySource:
                                if(iPropertyValue.UncertaintySource != null && iPropertyValue.UncertaintySource != "")
                                {
                                    oldValue = iPropertyValue.UncertaintySource;
                                }
                                break;
                            case ApedAttributeType.DataSourceType:
                                if(iPropertyValue.DataSourceType != null && iPropertyValue.DataSourceType != "")
                                    oldValue = iPropertyValue.DataSourceType;
                                break;
                        }
                    }
                }
            }
        }
        /// Get new value from APEDPropertyValue object.
        ///
        private void GetNewValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object newValue)
        {
            // Follows the same identifier, global and unary split as GetOldValue, but reads the
            // pending object's own properties. Empty strings are not filtered here, and STRUCTURE
            // gets no special case.
            newValue = null;
            if(apedPropertyValue.bIdentifier)
            {
                if(apedPropertyValue != null)
                {
                    if(field == ApedAttributeType.Value)
                    {
                        if(apedPropertyValue.Value != null)
                        {
                            newValue = apedPropertyValue.Value;
                        }
                    }
                }
            }
            else if(apedPropertyValue.bGlobal)  // Set property name to Comp Id, Glob Id, Temperature, etc.
            {
                if(apedPropertyValue != null)
                {
                    if(field == ApedAttributeType.Value)
                    {
                        if(apedPropertyValue.Value != null)
                        {
                            newValue = apedPropertyValue.Value;
                        }
                    }
                }
            }
            else  // For unary property
            {
                if(apedPropertyValue != null)
                {
                    switch(field)
                    {
                        case ApedAttributeType.Value:
                            if(apedPropertyValue.Value != null)
                            {
                                newValue = apedPropertyValue.Value;
                            }
                            break;
                        case ApedAttributeType.Uncertainty:
                            if(apedPropertyValue.Uncertainty != null)
                            {
                                newValue = apedPropertyValue.Uncertainty;
                            }
                            break;
                        case ApedAttributeType.UncertaintySource:
                            if(apedPropertyValue.UncertaintySource != null)
                            {
                                newValue = apedPropertyValue.UncertaintySource;
                            }
                            break;
                        case ApedAttributeType.DataSourceType:
                            if(apedPropertyValue.DataSourceType != null)
                            {
                                newValue = apedPropertyValue.DataSourceType;
                            }
                            break;
                    }
                }
            }
        }
        /// Intiail grid, set column widths, set the title name cell,
        /// and data cells.
        ///
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            // Numbered headers are turned off so row 0 shows the title names instead of numbers.
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            // After this only row 0 is left to hold the titles; AddPendingChange adds the change
            // rows later.
            gridControl1.RowCount = 0;  // Remove all rows
            // Seven data columns, one per title, plus column 0 as the narrow row-header column.
            gridControl1.ColCount = 7;
            SetGridColumnWidth();
            gridControl1.Cell[mynTitle, nCategoryCol].Style.Value = sCategoryCol;
            gridControl1.Cell[mynTitle, nCompoundCol].Style.Value = sCompoundCol;
            gridControl1.Cell[mynTitle, nDatabankCol].Style.Value = sDatabankCol;
            gridControl1.Cell[mynTitle, nNameCol].Style.Value = sNameCol;
            gridControl1.Cell[mynTitle, nFieldCol].Style.Value = sFieldCol;
            gridControl1.Cell[mynTitle, nOldValueCol].Style.Value = sOldValueCol;
            gridControl1.Cell[mynTitle, nNewValueCol].Style.Value = sNewValueCol;
            // Uses the current ColCount, 7, so columns 2 to 7 are disabled.
            SetReadyOnly(gridControl1.ColCount);
        }
        // Set input columns from Col2 to colCols.
        private void SetReadyOnly(int nCols)
        {
            // Columns 2 through nCols share one style with Enabled false. Column 1 is not part of
            // the range.
            Range range = Range.Cols(2, nCols);
            Style rangeStyle = new Style();
            rangeStyle.Enabled = false;
            gridControl1.SetStyleRange(range, rangeStyle);
        }
        /// Set grid column width: 15 for the Col0 arrow column,
        /// an equal share of the remaining width for Col1 - Col7.
        ///
        public void SetGridColumnWidth()
        {
            // Column 0 gets 15 pixels and columns 1 to 7 share the rest equally, using integer
            // division. Example: a client width of 596 gives (596 - 30) / 7 = 80 pixels each. The
            // width is read at call time, so a later resize needs another call.
            int iCol0Width = 15;
            gridControl1.SetColWidth(0,0,iCol0Width);
            int nPixel = (int)((gridControl1.ClientRectangle.Right -
                                gridControl1.ClientRectangle.Left - 2 * iCol0Width)/7);
            gridControl1.SetColWidth(1,7,nPixel);
        }

        private void gridControl1_Click(object sender, System.EventArgs e)
        {
        }

        private void
        gridControl1_EndEditing(System.Object sender,
                                Stingray.Grid.EndEditingEventArgs e)
        {
        }

        /// Left button is clicked: show the note, citation or structure of
        /// the clicked cell in the description box, or expand or collapse
        /// the elements of a property when "+" or "-" is clicked.
        ///
        private void
        gridControl1_LButtonClickedRowCol(System.Object sender,
                                          Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // row header cell has been clicked
            if (e.Row <= 0)
                return;
            else
            {
                // Set view column with the actual column index.
                SetViewColumnIndex();
                // The title and text are reset before each click, so the box never keeps the text
                // of an earlier cell.
                groupBoxDescription.Text = "Description";
                textBoxDescription.Lines = arrEmptyStrArray;
                // Only rows with a name go further, and AddPendingChange writes a name on every
                // summary row.
                string propName = gridControl1.Cell[e.Row, nNameCol].Style.Value.ToString();
                if(propName != "")
                {
                    if(propName == "STRUCTURE")
                    {
                        string compName = gridControl1.Cell[e.Row, nCompoundCol].Style.Value.ToString();
                        if(e.Col == nOldValueCol)
                        {
                            // Structure text comes from the row-keyed tables, so it is looked up
                            // by e.Row rather than by name.
                            if(gridControl1.Cell[e.Row, nOldValueCol].Style.Value != "")
                            {
                                if(myHashPropertyOldStructure.ContainsKey(e.Row))
                                {
                                    groupBoxDescription.Text = "Old structure for " + compName + " as a compressed string";
                                    string[] myStructureArray = new string[1];
                                    myStructureArray[0] = myHashPropertyOldStructure[e.Row].ToString();
                                    textBoxDescription.Lines = myStructureArray;
                                }
                            }
                        }
                        else if(e.Col == nNewValueCol)
                        {
                            if(gridControl1.Cell[e.Row, nNewValueCol].Style.Value != "")
                            {
                                if(myHashPropertyNewStructure.ContainsKey(e.Row))
                                {
                                    groupBoxDescription.Text = "New structure for " + compName + " as a compressed string";
                                    string[] myStructureArray = new string[1];
                                    myStructureArray[0] = myHashPropertyNewStructure[e.Row].ToString();
                                    textBoxDescription.Lines = myStructureArray;
                                }
                            }
                        }


                    }
                    else if(gridControl1.Cell[e.Row, e.Col].Style.Value == "+"
                        || gridControl1.Cell[e.Row, e.Col].Style.Value == "-")
                    {
                        // The row count comes from AddPendingChange under the same row number.
                        // A "+" or "-" only exists on rows that stored this count.
                        int iRows = (int)myHashPropertyElements[e.Row];
                        if(gridControl1.Cell[e.Row, e.Col].Style.Value == "+")
                        {
                            gridControl1.Cell[e.Row, e.Col].Style.Value = "-";
                            // Shows rows e.Row+1 to e.Row+iRows. Example: row 8 with a stored
                            // count of 5 shows rows 9 to 13.
                            gridControl1.HideRows(e.Row+1, e.Row+iRows, false);
                            // Same plus and negative sign with other value column
                            if(e.Col == nOldValueCol)
                            {
                                // The other value column is changed to match, so both markers of
                                // one summary row read the same.
                                if(gridControl1.Cell[e.Row, nNewValueCol].Style.Value == "+")
                                {
                                    gridControl1.Cell[e.Row, nNewValueCol].Style.Value = "-";
                                }
                            }
                            else if(e.Col == nNewValueCol)
                            {
                                if(gridControl1.Cell[e.Row, nOldValueCol].Style.Value == "+")
                                {
                                    gridControl1.Cell[e.Row, nOldValueCol].Style.Value = "-";
                                }
                            }
                        }
                        else if(gridControl1.Cell[e.Row, e.Col].Style.Value == "-")
                        {
                            gridControl1.Cell[e.Row, e.Col].Style.Value = "+";
                            // Hides the same range again and sets the marker back to "+".
                            gridControl1.HideRows(e.Row+1, e.Row+iRows, true);
                            // Same plus and negative sign with other value column
                            if(e.Col == nOldValueCol)
                            {
                                if(gridControl1.Cell[e.Row, nNewValueCol].Style.Value == "-")
                                {
                                    gridControl1.Cell[e.Row, nNewValueCol].Style.Value = "+";
                                }
                            }
                            else if(e.Col == nNewValueCol)
                            {
                                if(gridControl1.Cell[e.Row, nOldValueCol].Style.Value == "-")
                                {
                                    gridControl1.Cell[e.Row, nOldValueCol].Style.Value = "+";
                                }
                            }
                        }
                    }
                    else if(gridControl1.Cell[e.Row, nFieldCol].Style.Value == "Note")
                    {
                        if(e.Col == nOldValueCol)
                        {
                            if(gridControl1.Cell[e.Row, nOldValueCol].Style.Value != "")
                            {
                                // Notes are keyed by property name, so rows with the same name
                                // show the last note stored under that name.
                                if(myHashPropertyOldNotes.ContainsKey(propName))
                                {
                                    groupBoxDescription.Text = "Old note for " + propName;
                                    string[] myNoteCitation = new string[1];
                                    myNoteCitation[0] = myHashPropertyOldNotes[propName].ToString();
                                    textBoxDescription.Lines = myNoteCitation;
                                }
                            }
                        }
                        else if(e.Col == nNewValueCol)
                        {
                            if(gridControl1.Cell[e.Row, nNewValueCol].Style.Value != "")
                            {
                                if(myHashPropertyNewNotes.ContainsKey(propName))
                                {
                                    groupBoxDescription.Text = "New note for " + propName;
                                    string[] myNoteCitation = new string[1];
                                    myNoteCitation[0] = myHashPropertyNewNotes[propName].ToString();
                                    textBoxDescription.Lines = myNoteCitation;
                                }
                            }
                        }
                    }
                    else if(gridControl1.Cell[e.Row, nFieldCol].Style.Value == "Citation")
                    {
                        if(e.Col == nOldValueCol)
                        {
                            if(gridControl1.Cell[e.Row, nOldValueCol].Style.Value != "")
                            {
                                if(myHashPropertyOldCitations.ContainsKey(propName))
                                {
                                    // Old and new citations have different types, so each side has
                                    // its own display method.
                                    ICitation myCitation = (ICitation)myHashPropertyOldCitations[propName];
                                    ShowICitation(propName, myCitation);
                                }
                            }
                        }
                        else if(e.Col == nNewValueCol)
                        {
                            if(gridControl1.Cell[e.Row, nNewValueCol].Style.Value != "")
                            {
                                if(myHashPropertyNewCitations.ContainsKey(propName))
                                {
                                    IApedCitation myApedCitation = (IApedCitation)myHashPropertyNewCitations[propName];
                                    ShowApedCitation(propName, myApedCitation);
                                }
                            }
                        }
                    }
                    else if(gridControl1.Cell[e.Row, nFieldCol].Style.Value == "History")
                    {
                        // No History is available yet.
                    }
                }
            }
        }

        /// Show ICitation in a task panel when title is clicked (only one title) in a cell.
        ///
        private void ShowICitation(string propName, ICitation iCitation)
        {
            // Show Citation information
            groupBoxDescription.Text = "Old citation for " + propName;
            // Show in the task panel
            string[] theCitation = new string[1];
            // The whole formatted reference goes into one line of the description box.
            string refString;
            ApedSharedMethods.GetCitationString(iCitation, out refString);
            theCitation[0] = refString;
            textBoxDescription.Lines = theCitation;
        }
        /// Show New Citation in a task panel when title is clicked (only one title) in a cell.
        ///
        private void ShowApedCitation(string propName, IApedCitation apedCitation)
        {
            // Show Citation information
            groupBoxDescription.Text = "New citation for " + propName;
            // Show in the task panel
            string[] theCitation = new string[1];
            // Same as ShowICitation, but it formats the pending IApedCitation and uses a "New
            // citation" heading.
            string refString;
            ApedSharedMethods.GetCitationString(apedCitation, out refString);
            theCitation[0] = refString;
            textBoxDescription.Lines = theCitation;
        }
        /// <summary>
        /// A one-element array with an empty string, used to blank the description box.
        /// </summary>
        private static string[] arrEmptyStrArray = {""};

        /// Check if a "+" or "-" is clicked.  If "+", show all rows and shig symbold to "-";
        /// If "-", hide rows and change "-" to "+".
        ///
        private void
        gridControl1_RButtonClickedRowCol(System.Object sender,
                                          Stingray.Grid.RButtonClickedRowColEventArgs e)
        {
            // Set view column with actual column index.
            SetViewColumnIndex();
            groupBoxDescription.Text = "Description";
            textBoxDescription.Lines = arrEmptyStrArray;
            // A right-click on any "+" expands every summary row in the grid, and a right-click on
            // any "-" collapses them all.
            if (gridControl1.Cell[e.Row, e.Col].Style.Value == "+")
            {
                for (int i=1; i<=gridControl1.RowCount; i++)
                {
                    string propName = gridControl1.Cell[i, nNameCol].Style.Value.ToString();
                    // Only rows with a stored element count have child rows to toggle.
                    if(propName != "" && myHashPropertyElements.ContainsKey(i))
                    {
                        int iRows = (int)myHashPropertyElements[i];
                        // Scans from column 3 so both value columns are included at their default
                        // positions, 6 and 7.
                        for(int j=3; j<=gridControl1.ColCount; j++)
                        {
                            if (gridControl1.Cell[i, j].Style.Value == "+")
                            {
                                gridControl1.Cell[i, j].Style.Value = "-";
                                gridControl1.HideRows(i+1, i+iRows,false);
                            }
                        }
                    }
                }
            }
            else if (gridControl1.Cell[e.Row, e.Col].Style.Value == "-")
            {
                for (int i=1; i<=gridControl1.RowCount; i++)
                {
                    string propName = gridControl1.Cell[i, nNameCol].Style.Value.ToString();
                    if(propName != "" && myHashPropertyElements.ContainsKey(i))
                    {
                        int iRows = (int)myHashPropertyElements[i];
                        for(int j=3; j<=gridControl1.ColCount; j++)
                        {
                            if (gridControl1.Cell[i, j].Style.Value == "-")
                            {
                                gridControl1.Cell[i, j].Style.Value = "+";
                                // Hides the child rows again and sets the marker back to "+", the
                                // reverse of the loop above.
                                gridControl1.HideRows(i+1, i+iRows, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This handler and the click, editing, clipboard, undo, redo, paint and text-changed
        /// handlers are wired in InitializeComponent but have empty bodies.
        /// </summary>
        private void
        gridControl1_LButtonDblClkRowCol(System.Object sender,
                                         Stingray.Grid.LButtonDblClkRowColEventArgs e)
        {
        }

        private void gridControl1_Copy(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Cut(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Paste(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Redo(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Undo(object sender, System.EventArgs e)
        {
        }

        /// Paint event
        ///
        private void
        gridControl1_Paint(System.Object sender,
                           System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// Text changed in the textBxoDescription
        ///
        private void
        textBoxDescription_TextChanged(System.Object sender,
                                       System.EventArgs e)
        {
        }
    }
}
