/*
 * Shows pending changes to pair parameters in a Stingray grid with a check box on each row, and
 * turns the checked rows back into undo records. ShowChangedProperties clears the grid and calls
 * AddPendingChange for each row it needs: one row for an added or removed property, and one row
 * per changed attribute otherwise. An old or new value that is an array of more than one element
 * gets a '+' marker on its main row, followed by hidden child rows. The number of child rows for
 * each property name is kept in hashPropertyElements, and the click handlers use it to expand and
 * collapse them. nNextChangeRow, the last row used, bounds every later scan. UndoSelectedChanges
 * and OnAddUncheckedPairParameters read the grid cells back and rebuild keys into
 * myTabChangedProperties, so ShowChangedProperties must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Implements IApedEdit with members that report nothing pending. The grid behaviour lives in
	/// the public fill, select and undo methods and in the grid event handlers.
	/// </summary>
	public class ApedViewChangesPairCtl : System.Windows.Forms.UserControl,IApedEdit
	{
		/// <summary>
		/// Row 0 holds the column headers written in gridControl1_GridInitialized. Data rows start
		/// at 1, and columns 1 to 9 are laid out by the n...Col fields below.
		/// </summary>
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private ApedViewChangesTabCtl myTabControl;
        /// <summary>
        /// The SortedList last passed to ShowChangedProperties. Its values are IApedPropertyChange
        /// objects, and it is looked up with keys rebuilt by joining grid cell texts.
        /// </summary>
        private System.Collections.SortedList myTabChangedProperties;
        /// <summary>
        /// Last grid row used, counting hidden array child rows; 0 means the grid is empty. Every
        /// loop over data rows runs from 1 up to this value.
        /// </summary>
        private int				nNextChangeRow;

        /// <summary>
        /// Cleared by ShowChangedProperties and by left clicks in the check column; it is exposed
        /// through bShow.
        /// </summary>
        private bool mybShow = true;
        /// <summary>
        /// These two flags are opposite when every enabled row is checked or every enabled row is
        /// unchecked, and both are false for a mix. mybSelectAll also decides whether new rows
        /// start checked.
        /// </summary>
        private bool mybSelectAll;
        private bool mybUnSelectAll = true;

        /// <summary>
        /// Column 0 is the row header, and GridInitialized sets ColCount to 9, so nNewValueCol is
        /// the last column. UndoSelectedChanges and the click handlers read cells through these
        /// same indices.
        /// </summary>
        private int nCheckCol = 1;
        private int nCategoryCol = 2;
        private int nCompoundICol = 3;
        private int nCompoundJCol = 4;
        private int nDatabankCol = 5;
        private int nNameCol = 6;
        private int nFieldCol = 7;
        private int nOldValueCol = 8;
        private int nNewValueCol = 9;

        /// <summary>
        /// Maps a property name to the number of hidden child rows under its '+' row, or 1 when no
        /// array has been seen for that name. It is keyed by name only, so the last array shown for
        /// a name sets the count used when any row with that name is expanded or collapsed.
        /// </summary>
        private System.Collections.Hashtable hashPropertyElements = new System.Collections.Hashtable();
        private object myOldValue;
        private object myNewValue;

        /// <summary>
        /// Raised by OnCheckBoxClicked after the select flags have been recomputed, with null event
        /// arguments.
        /// </summary>
        public event ApedCheckEventHandler CheckBoxClicked;

        /// <summary>
        /// Double values equal to DMISS are written into the grid as the text RMISS instead of
        /// their ToString form.
        /// </summary>
        private const string RMISS = "0.0";
        private const double DMISS = 0.0;

		/// <summary>
		/// gridControl1.Initialize is called only after InitializeComponent has created the grid
		/// and attached its handlers, including gridControl1_GridInitialized, which sets up the
		/// columns and headers. The description box is given the control background colour.
		/// </summary>
		public ApedViewChangesPairCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            gridControl1.Initialize();

            textBoxDescription.BackColor = SystemColors.Control;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.groupBoxChanges = new System.Windows.Forms.GroupBox();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxChanges.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxChanges
            // 
            this.groupBoxChanges.Controls.Add(this.groupBoxDescription);
            this.groupBoxChanges.Controls.Add(this.gridControl1);
            this.groupBoxChanges.Location = new System.Drawing.Point(0, 0);
            this.groupBoxChanges.Name = "groupBoxChanges";
            this.groupBoxChanges.Size = new System.Drawing.Size(608, 296);
            this.groupBoxChanges.TabIndex = 0;
            this.groupBoxChanges.TabStop = false;
            this.groupBoxChanges.Text = "Changes for Values and Information of Pair Parameters";
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(6, 192);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(596, 96);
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
            this.textBoxDescription.Size = new System.Drawing.Size(582, 72);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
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
            this.gridControl1.Size = new System.Drawing.Size(596, 178);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            this.gridControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseUp);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);

            // 
            // ApedViewChangesPairCtl
            // 
            this.Controls.Add(this.groupBoxChanges);
            this.Name = "ApedViewChangesPairCtl";
            this.Size = new System.Drawing.Size(616, 304);
            this.groupBoxChanges.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Lets Ctrl+C through to the base key handling and marks every other key as handled.
        /// </summary>
        private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
            {
                base.OnKeyDown(e);
                return;
            }
            e.Handled = true;
            if (e.Control && e.KeyCode == Keys.V)
            {
                // For Ctrl+V, Unicode text on the clipboard, if any, is copied into
                // GlobalControl.ClipboardData. The clipboard is cleared afterwards whether or not
                // text was found, so after this handler the text is held only in
                // GlobalControl.ClipboardData.
                if (System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject()
                    .GetDataPresent(DataFormats.UnicodeText))
                {
                    GlobalControl.ClipboardData = System.Windows.Forms.Clipboard.GetDataObject()
                        .GetData(DataFormats.UnicodeText);
                }
                System.Windows.Forms.Clipboard.Clear();
            }
        }
        public ApedViewChangesTabCtl TabControl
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
        /// The last data row used, including the hidden child rows of array values.
        /// </summary>
        public int NextChangeRow
        {
            get
            {
                return nNextChangeRow;
            }
        }
        public bool bShow
        {
            get
            {
                return mybShow;
            }
            set
            {
                mybShow = value;
            }
        }
        /// <summary>
        /// Setting this flag does not change existing rows; SelectAll and UnSelectAll update the
        /// cells as well as the flags.
        /// </summary>
        public bool bSelectAll
        {
            get
            {
                return mybSelectAll;
            }
            set
            {
                mybSelectAll = value;
            }
        }
        public bool bUnSelectAll
        {
            get
            {
                return mybUnSelectAll;
            }
            set
            {
                mybUnSelectAll = value;
            }
        }

        /// <summary>
        /// Resets the row counter, the grid rows and the child-row counts before storing and
        /// drawing the list. Calling it again therefore replaces the earlier contents instead of
        /// appending, and it leaves bShow false.
        /// </summary>
        public void ShowChangedProperties(SortedList tabChangedProperties)
        {
            nNextChangeRow=0;
            gridControl1.RowCount = 0;
            hashPropertyElements.Clear();

            myTabChangedProperties = tabChangedProperties;
            ShowChangedPropertiesInGrid(myTabChangedProperties);
            mybShow = false;
        }
        private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
        {
            // Add and Remove changes give one row, for the Value field. Any other change type
            // gives one row per entry of AttributeList, which must be an ArrayList of
            // ApedAttributeType values or the cast fails. Example: a Change with attributes Value
            // and Note adds two rows with the same name and compounds but different Field text.
            foreach (IApedPropertyChange apedPropertyChange in tabChangedProperties.Values)
            {
                if (apedPropertyChange.ChangeType == ApedChangeType.Add || apedPropertyChange.ChangeType == ApedChangeType.Remove)
                {
                    ApedAttributeType attributeType = ApedAttributeType.Value;
                    AddPendingChange(apedPropertyChange, attributeType);
                }
                else
                {
                    ArrayList attributeList = (ArrayList)apedPropertyChange.AttributeList;
                    foreach (ApedAttributeType attributeType in attributeList)
                    {
                        AddPendingChange(apedPropertyChange, attributeType);
                    }
                }
            }
        }
        /// <summary>
        /// Writes one change row at nNextChangeRow + 1. The columns are filled in this order: check
        /// state from mybSelectAll, category text, compounds, databank, name and field label, then
        /// the old and new values. Old values are skipped for Add and new values for Remove. When
        /// either value is an array with more than one element, child rows follow the main row and
        /// nNextChangeRow moves past them, so the next call starts below the hidden rows. Example:
        /// with nNextChangeRow at 3, a 4-element double[] old value puts the main row at 4, the
        /// children in rows 5 to 8, and ends with nNextChangeRow at 8.
        /// </summary>
        public void AddPendingChange (IApedPropertyChange apedPropertyChange, ApedAttributeType field)
        {
            //Check box
            nNextChangeRow++;
            gridControl1.RowCount = nNextChangeRow;
            // nTempRow keeps the main row so child rows can be placed relative to it, while
            // nNextChangeRow is only advanced at the end.
            int   nTempRow = nNextChangeRow;
            // '1' is the checked value and an empty string is unchecked. The other methods compare
            // against these exact strings.
            if (mybSelectAll)
            {
                gridControl1.get_Cell(nNextChangeRow,nCheckCol).Style.Value = "1";
            }
            else
            {
                gridControl1.get_Cell(nNextChangeRow,nCheckCol).Style.Value = "";
            }

            //Change Type: Add, remove
            string changeType = "";
            // A change type outside these three cases leaves the category cell empty. Both the old
            // and new value branches below then run, because the text is neither 'Add' nor
            // 'Remove'.
            switch (apedPropertyChange.ChangeType)
            {
                case ApedChangeType.Add:
                    changeType = "Add";
                    break;
                case ApedChangeType.Change:
                    changeType = "Change";
                    break;
                case ApedChangeType.Remove:
                    changeType = "Remove";
                    break;
            }
            gridControl1.get_Cell(nNextChangeRow,nCategoryCol).Style.Value = changeType;
            
            //Compound name
            IApedCompound apedCompound = apedPropertyChange.ApedCompound;
            gridControl1.get_Cell(nNextChangeRow,nCompoundICol).Style.Value=apedCompound.Compound1Name;
            gridControl1.get_Cell(nNextChangeRow,nCompoundJCol).Style.Value=apedCompound.Compound2Name;

            //Databank name
            string databankName = apedPropertyChange.DatabankName;
            // An empty databank name leaves the cell unwritten. That is the text the key rebuilt
            // in UndoSelectedChanges then reads.
            if (databankName != "")
            {
                gridControl1.get_Cell(nNextChangeRow,nDatabankCol).Style.Value=databankName;
            }

            //Property name
            gridControl1.get_Cell(nNextChangeRow,nNameCol).Style.Value=apedPropertyChange.PropertyName;
            // A name seen for the first time starts with a count of 1; array values below
            // overwrite it with their element count.
            if (!hashPropertyElements.ContainsKey(apedPropertyChange.PropertyName))
            {
                hashPropertyElements[apedPropertyChange.PropertyName] = 1;
            }
            //Property field
            string fieldName = "";
            // These labels are the texts that IsArrayOldValue and IsArrayNewValue map back to
            // ApedAttributeType, so changing one here means changing its match there.
            // UncertaintySource is shown as 'Source Type' and DataSourceType as 'Data Type'.
            switch (field)
            {
                case ApedAttributeType.Value:
                    fieldName = "Value";
                    break;
                case ApedAttributeType.Uncertainty:
                    fieldName = "Uncertainty";
                    break;
                case ApedAttributeType.UncertaintySource:
                    fieldName = "Source Type";
                    break;
                case ApedAttributeType.DataSourceType:
                    fieldName = "Data Type";
                    break;
                case ApedAttributeType.Citation:
                    fieldName = "Citation";
                    break;
                case ApedAttributeType.Note:
                    fieldName = "Note";
                    break;
                case ApedAttributeType.History:
                    fieldName = "History";
                    break;
            }
            gridControl1.get_Cell(nNextChangeRow, nFieldCol).Style.Value = fieldName;

            //Property value
            IApedPropertyValue apedPropertyValue = (IApedPropertyValue) apedPropertyChange.Value;

            // Number of child rows reserved under this row. It stays 0 unless an old or new value
            // is an array with more than one element.
            int nAddRow = 0;

            // Compares the category text rather than the enum, so a change with an unknown type
            // still shows its old value.
            if (changeType != "Add")
            {
                object oldValue;
                GetOldValue(apedPropertyValue, field, out oldValue);

                // Only string[], string, double[] and double are displayed; an old value of any
                // other type leaves the cell empty.
                if (oldValue != null)
                {
                    if (oldValue.GetType() == typeof(string[]))
                    {
                        string[] strangeArray = (string[])oldValue;
                        // For an array longer than one element, the main cell shows '+' and the
                        // elements go one per child row in the same column. The child check boxes
                        // are disabled, so SelectAll, UnSelectAll and OnCheckBoxClicked skip them,
                        // and the children start hidden.
                        if (strangeArray.Length > 1)
                        {
                            nAddRow = strangeArray.Length ;
                            gridControl1.RowCount = nTempRow + nAddRow ;
                            // Records the child-row count under the property name for the expand
                            // and collapse handlers.
                            hashPropertyElements[apedPropertyChange.PropertyName] = nAddRow;
                            
                            gridControl1.get_Cell(nTempRow,nOldValueCol).Style.Value="+";

                            for (int i = 0; i < strangeArray.Length; i++)
                            {
                                gridControl1.get_Cell(nTempRow+i+1, nOldValueCol).Style.Value = strangeArray[i].ToString();
                                gridControl1.get_Cell(nTempRow+i+1, nCheckCol).Style.Enabled =false;
                            }
                            // A third argument of true hides the range; the click handlers pass
                            // false to show it again.
                            gridControl1.HideRows(nTempRow + 1, nTempRow + nAddRow,true);
                        }
                        else
                        {
                            // A single-element array is shown inline on the main row with no
                            // marker and no child rows.
                            gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = strangeArray[0].ToString();
                        }
                    }
                    else if (oldValue.GetType() == typeof(string))
                    {
                        gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = oldValue.ToString();
                    }
                    else if (oldValue.GetType() == typeof(double[]))
                    {
                        // Same layout as the string[] case, except that elements equal to DMISS
                        // are written as RMISS.
                        double[] strangeArray = (double[])oldValue;
                        if (strangeArray.Length > 1)
                        {
                            nAddRow = strangeArray.Length;
                            gridControl1.RowCount = nTempRow + nAddRow;
                            hashPropertyElements[apedPropertyChange.PropertyName] = nAddRow;

                            gridControl1.get_Cell(nTempRow,nOldValueCol).Style.Value="+";
                            for (int i = 0; i < strangeArray.Length; i++)
                            {
                                gridControl1.get_Cell(nTempRow + i + 1, nCheckCol).Style.Enabled = false;

                                if (strangeArray[i] == DMISS)
                                {
                                    gridControl1.get_Cell(nTempRow + i + 1, nOldValueCol).Style.Value = RMISS;
                                }
                                else
                                {
                                    gridControl1.get_Cell(nTempRow + i + 1, nOldValueCol).Style.Value = strangeArray[i].ToString();
                                }
                            }
                            gridControl1.HideRows(nTempRow + 1, nTempRow + nAddRow,true);
                        }
                        else
                        {
                            if (strangeArray[0] == DMISS)
                            {
                                gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = RMISS;
                            }
                            else
                            {
                                gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = strangeArray[0].ToString();
                            }
                        }
                    }
                    else if (oldValue.GetType() == typeof(double))
                    {
                        // A single double equal to DMISS is also shown as RMISS.
                        double oldDouble = (double)oldValue;
                        if (oldDouble == DMISS)
                        {
                            gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = RMISS;
                        }
                        else
                        {
                            gridControl1.get_Cell(nTempRow, nOldValueCol).Style.Value = oldValue.ToString();
                        }
                    }
                }
            }
            
            // New values use the same layout in the New Value column. The child rows are shared
            // with the old value, so only a longer new array adds rows.
            if (changeType != "Remove")
            {
                object newValue;
                GetNewValue(apedPropertyValue, field, out newValue);

                if (newValue != null)
                {
                    if (newValue.GetType() == typeof(string[]))
                    {
                        string[] strangeArray = (string[])newValue;
                        if (strangeArray.Length > 1)
                        {
                            // Example: an old array of 3 reserved rows 5 to 7 under row 4. A new
                            // array of 5 raises nAddRow to 5, extends RowCount to 9 and rewrites
                            // the count in hashPropertyElements. A new array of 2 reuses the
                            // existing rows and leaves row 7 of the New Value column empty.
                            if (strangeArray.Length > nAddRow)
                            {
                                nAddRow = strangeArray.Length;
                                gridControl1.RowCount = nTempRow + nAddRow ;
                                hashPropertyElements[apedPropertyChange.PropertyName] = nAddRow;
                            }
                            gridControl1.get_Cell(nTempRow,nNewValueCol).Style.Value="+";

                            for (int i = 0; i < strangeArray.Length; i++)
                            {
                                gridControl1.get_Cell(nTempRow + i + 1, nNewValueCol).Style.Value = strangeArray[i].ToString();
                                // New-value child rows are disabled in the check column too, even
                                // where the old array was shorter.
                                gridControl1.get_Cell(nTempRow+i+1, nCheckCol).Style.Enabled =false;
                            }
                            gridControl1.HideRows(nTempRow + 1, nTempRow + nAddRow,true);
                        }
                        else
                        {
                            gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = strangeArray[0].ToString();
                        }
                    }
                    else if (newValue.GetType() == typeof(string))
                    {
                        gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = newValue.ToString();
                    }
                    else if (newValue.GetType() == typeof(double[]))
                    {
                        double[] strangeArray = (double[])newValue;
                        if (strangeArray.Length > 1)
                        {
                            if (strangeArray.Length > nAddRow)
                            {
                                nAddRow = strangeArray.Length;
                                gridControl1.RowCount = nTempRow + nAddRow ;
                                hashPropertyElements[apedPropertyChange.PropertyName] = nAddRow;
                            }
                            gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = "+";
                            
                            for (int i = 0; i < strangeArray.Length; i++)
                            {
                                gridControl1.get_Cell(nTempRow + i + 1, nCheckCol).Style.Enabled = false;

                                // Elements equal to DMISS show as RMISS, and any other element is
                                // written as its ToString text.
                                if (strangeArray[i] == DMISS)
                                {
                                    gridControl1.get_Cell(nTempRow + i + 1, nNewValueCol).Style.Value = RMISS;
                                }
                                else if (strangeArray[i] != -DMISS)
                                {
                                    gridControl1.get_Cell(nTempRow + i + 1, nNewValueCol).Style.Value = strangeArray[i].ToString();
                                }
                            }
                            gridControl1.HideRows(nTempRow + 1, nTempRow + nAddRow, true);
                        }
                        else
                        {
                            if (strangeArray[0] == DMISS)
                            {
                                gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = RMISS;
                            }
                            else if (strangeArray[0] != -DMISS)
                            {
                                gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = strangeArray[0].ToString();
                            }
                        }
                    }
                    else if (newValue.GetType() == typeof(double))
                    {
                        double newDouble = (double)newValue;
                        if (newDouble == DMISS)
                        {
                            gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = RMISS;
                        }
                        else if (newDouble != -DMISS)
                        {
                            gridControl1.get_Cell(nTempRow, nNewValueCol).Style.Value = newDouble.ToString();
                        }
                    }
                }

            }
            // Moves the row counter past the child rows so the next change starts below them;
            // nNextChangeRow already counts the main row.
            if (nAddRow > 0)
            {
                nNextChangeRow = nNextChangeRow + nAddRow;
            }
        }
        /// <summary>
        /// Reads the stored value for the requested field from apedPropertyValue.PropertyValue, and
        /// leaves oldValue null when it is missing. Uncertainty, the two source fields, Notes and
        /// History also count as missing when they are empty strings, while Value and Citation are
        /// only checked for null. A field outside the listed cases, such as Unknown, also gives
        /// null.
        /// </summary>
        private void GetOldValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field,out object oldValue)
        {
            oldValue = null;
            
            IPropertyValue propertyValue = (IPropertyValue) apedPropertyValue.PropertyValue;
            if (propertyValue != null)
            {
                switch (field)
                {
                    case  ApedAttributeType.Value:
                        if (propertyValue.Value != null)
                        {
                            oldValue = propertyValue.Value;
                        }
                        break;
                    case ApedAttributeType.Uncertainty:
                        if (propertyValue.Uncertainty != null && propertyValue.Uncertainty != "")
                        {
                            oldValue = propertyValue.Uncertainty;
                        }
                        break;
                    case ApedAttributeType.UncertaintySource:
                        if (propertyValue.UncertaintySource != null && propertyValue.UncertaintySource != "")
                        {
                            oldValue = propertyValue.UncertaintySource;
                        }
                        break;
                    case ApedAttributeType.DataSourceType:
                        if (propertyValue.DataSourceType != null && propertyValue.DataSourceType != "")
                        {
                            oldValue = propertyValue.DataSourceType;
                        }
                        break;
                    case ApedAttributeType.Citation:
                        if (propertyValue.Citation != null)
                        {
                            oldValue = propertyValue.Citation;
                        }
                        break;
                    case ApedAttributeType.Note:
                        if (propertyValue.Notes != null && propertyValue.Notes != "")
                        {
                            oldValue = propertyValue.Notes;
                        }
                        break;
                    case ApedAttributeType.History:
                        if (propertyValue.History != null && propertyValue.History != "")
                        {
                            oldValue = propertyValue.History;
                        }
                        break;
                 }
             }
           
        }

        /// <summary>
        /// Reads the field directly from apedPropertyValue, and gives null when apedPropertyValue
        /// or the field is null. Unlike GetOldValue, empty strings are returned, and
        /// AddPendingChange shows them as empty text.
        /// </summary>
        private void GetNewValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field,out object newValue)
        {
            newValue = null;
            if (apedPropertyValue != null)
            {
                switch (field)
                {
                    case ApedAttributeType.Value:
                        if (apedPropertyValue.Value != null)
                        {
                            newValue = apedPropertyValue.Value;
                        }
                        break;
                    case ApedAttributeType.Uncertainty:
                        if (apedPropertyValue.Uncertainty != null)
                        {
                            newValue = apedPropertyValue.Uncertainty;
                        }
                        break;
                    case ApedAttributeType.UncertaintySource:
                        if (apedPropertyValue.UncertaintySource != null)
                        {
                            newValue = apedPropertyValue.UncertaintySource;
                        }
                        break;
                    case ApedAttributeType.DataSourceType:
                        if (apedPropertyValue.DataSourceType != null)
                        {
                            newValue = apedPropertyValue.DataSourceType;
                        }
                        break;
                    case ApedAttributeType.Citation:
                        if (apedPropertyValue.Citation != null)
                        {
                            newValue = apedPropertyValue.Citation;
                        }
                        break;
                    case ApedAttributeType.Note:
                        if (apedPropertyValue.Note != null)
                        {
                            newValue = apedPropertyValue.Note;
                        }
                        break;
                    case ApedAttributeType.History:
                        if (apedPropertyValue.History != null)
                        {
                            newValue = apedPropertyValue.History;
                        }
                        break;
                 }
             }
           
        }

        /// <summary>
        /// Sets the flags to all-selected and writes '1' into every enabled check cell from row 1
        /// to nNextChangeRow. The disabled cells of array child rows keep their value.
        /// </summary>
        public void SelectAll()
        {
            mybSelectAll = true;
            mybUnSelectAll = false;

            for (int i=1;i<=nNextChangeRow;i++)
            {
                if (gridControl1.get_Cell(i,nCheckCol).Style.Enabled)
                {
                    gridControl1.get_Cell(i,nCheckCol).Style.Value ="1";
                }
            }

        }
        /// <summary>
        /// The reverse of SelectAll: clears every enabled check cell and sets the flags to
        /// none-selected.
        /// </summary>
        public void UnSelectAll()
        {
            mybSelectAll = false;
            mybUnSelectAll = true;

            for (int i=1;i<=nNextChangeRow;i++)
            {
                if (gridControl1.get_Cell(i,nCheckCol).Style.Enabled)
                {
                    gridControl1.get_Cell(i,nCheckCol).Style.Value ="";
                }
            }
        }

        public void UndoSelectedChanges(out SortedList undoSelectedChanges)
        {

            undoSelectedChanges = new SortedList();
            
            for (int i=1;i<=nNextChangeRow;i++)
            {


                if (gridControl1.get_Cell(i,this.nCheckCol).Style.Value=="1") 
                {
                    string name = gridControl1.get_Cell(i, nNameCol).Style.Value;

                    string databankName = gridControl1.get_Cell(i,nDatabankCol).Style.Value;
                    string compoundI = gridControl1.get_Cell(i, nCompoundICol).Style.Value;
                    string compoundJ = gridControl1.get_Cell(i, nCompoundJCol).Style.Value;

                    string changeKey = name+databankName+compoundI+compoundJ;

                    string fieldName = gridControl1.get_Cell(i,nFieldCol).Style.Value;

                    if (myTabChangedProperties.ContainsKey(changeKey))
                    {
                        IApedPropertyChange apedPropertyChange =(IApedPropertyChange)myTabChangedProperties[changeKey];

                        IApedUndoField apedUndoField =new ApedUndoField();
                        string key = changeKey+fieldName;
                        apedUndoField.Key = key;
                        apedUndoField.ChangeKey = changeKey;
                        apedUndoField.Field = fieldName;
                        apedUndoField.PropertyName=name;
                        apedUndoField.DatabankName =databankName;
                        // Compounds, ApedCompound, Type and Value are taken from the stored change
                        // object rather than from grid text. The Field, name and databank come
                        // from the row's cells.
                        apedUndoField.Compounds = apedPropertyChange.Compounds;
                        apedUndoField.ApedCompound = apedPropertyChange.ApedCompound;
                        apedUndoField.Type = apedPropertyChange.Type;
                        apedUndoField.Value = apedPropertyChange.Value;

                        undoSelectedChanges.Add(key,apedUndoField);
                    }
                }
            }
        }
        /// <summary>
        /// For each undo record flagged bAdd, finds the rows whose Name equals its PropertyName and
        /// whose check cell is exactly an empty string. It builds undo records for those rows the
        /// same way as UndoSelectedChanges and adds them to undoSelectedPairParametersChanges. A
        /// record key that is already in the target list is not added again.
        /// </summary>
        public void OnAddUncheckedPairParameters(SortedList undoChangedPropertiesAndParameters, SortedList undoSelectedPairParametersChanges)
        {
            foreach (IApedUndoField apedUndoField in undoChangedPropertiesAndParameters.Values)
            {
                if (apedUndoField.bAdd)
                {
                    string parameterName = apedUndoField.PropertyName;

                    for (int i =1; i<=this.nNextChangeRow;i++)
                    {
                        if (gridControl1.get_Cell(i,nCheckCol).Style.Value=="")
                        {
                            string name = gridControl1.get_Cell(i, nNameCol).Style.Value;
                            if (name==parameterName)
                            {
                                string databankName = gridControl1.get_Cell(i,nDatabankCol).Style.Value;
                                string compoundI = gridControl1.get_Cell(i, nCompoundICol).Style.Value;
                                string compoundJ = gridControl1.get_Cell(i, nCompoundJCol).Style.Value;

                                string changeKey = name+databankName+compoundI+compoundJ;

                                string fieldName = gridControl1.get_Cell(i,nFieldCol).Style.Value;

                                if (myTabChangedProperties.ContainsKey(changeKey))
                                {
                                    IApedPropertyChange apedPropertyChange =(IApedPropertyChange)myTabChangedProperties[changeKey];

                                    IApedUndoField newApedUndoField =new ApedUndoField();
                                    string key = changeKey+fieldName;
                                    newApedUndoField.Key = key;
                                    newApedUndoField.ChangeKey = changeKey;
                                    newApedUndoField.Field = fieldName;
                                    newApedUndoField.PropertyName=name;
                                    newApedUndoField.DatabankName =databankName;
                                    newApedUndoField.Compounds = apedPropertyChange.Compounds;
                                    newApedUndoField.ApedCompound = apedPropertyChange.ApedCompound;
                                    newApedUndoField.Type = apedPropertyChange.Type;
                                    newApedUndoField.Value = apedPropertyChange.Value;

                                    if (undoSelectedPairParametersChanges == null)
                                    {
                                        undoSelectedPairParametersChanges = new SortedList();
                                    }
                                    if (!undoSelectedPairParametersChanges.ContainsKey(key))
                                    {
                                        undoSelectedPairParametersChanges.Add(key,newApedUndoField);
                                    }
                                }
                            }
                        }
                    }
                }
            }


        }
        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {

        }

        ///check Box
        /// 
        private void OnCheckBoxClicked()
        {
            // Counts the enabled check cells again: any '1' sets bSelected, and any empty or '0'
            // cell sets bUnselected. A mix clears both flags, only unchecked cells set
            // UnSelectAll, and only checked cells set SelectAll. With no enabled rows, none of the
            // branches runs and the flags keep their values. Listeners are then told through
            // CheckBoxClicked.
            bool bSelected = false;
            bool bUnselected = false;
            for (int i=1;i<=nNextChangeRow;i++)
            {
               if (gridControl1.get_Cell(i,nCheckCol).Style.Enabled && gridControl1.get_Cell(i,nCheckCol).Style.Value=="1")
               {
                    bSelected = true;
               }
               else if (gridControl1.get_Cell(i,nCheckCol).Style.Enabled)
               {
                   if ((gridControl1.get_Cell(i,nCheckCol).Style.Value=="") || (gridControl1.get_Cell(i,nCheckCol).Style.Value=="0"))
                   {
                       bUnselected = true;
                   }
               }
            }

            if (bSelected & bUnselected)
            {
                mybSelectAll = false;
                mybUnSelectAll = false;
            }
            else if ((!bSelected) & bUnselected)
            {
                mybSelectAll = false;
                mybUnSelectAll = true;
            }
            else if (bSelected && !bUnselected)
            {
                mybSelectAll = true;
                mybUnSelectAll = false;
            }

            if (CheckBoxClicked != null)
            {
                CheckBoxClicked(this,null);
            }
        }
        /// <summary>
        /// Turns off numbered headers, empties the rows and fixes the column count at 9, then sets
        /// widths, header texts and styles. ColCount must be set before SetReadyOnly, which
        /// disables columns 2 through ColCount.
        /// </summary>
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            gridControl1.RowCount = 0;
            gridControl1.ColCount = 9;

            #region set the width of columns

            SetGridColumnWidth();

            #endregion

            #region set the header


            // Row 0 serves as the header row, and the data rows written by AddPendingChange start
            // at 1.
            int nHeaderRow = 0;

            gridControl1.get_Cell(nHeaderRow,this.nCheckCol).Style.Value="";
            gridControl1.get_Cell(nHeaderRow,nCategoryCol).Style.Value = "Category";
            gridControl1.get_Cell(nHeaderRow,this.nCompoundICol).Style.Value = "Compound I";
            gridControl1.get_Cell(nHeaderRow,this.nCompoundJCol).Style.Value = "Compound J";
            gridControl1.get_Cell(nHeaderRow,this.nDatabankCol).Style.Value = "Databank";
            gridControl1.get_Cell(nHeaderRow,nNameCol).Style.Value = "Name";
            gridControl1.get_Cell(nHeaderRow,this.nFieldCol).Style.Value = "Field";
            gridControl1.get_Cell(nHeaderRow,this.nOldValueCol).Style.Value = "Old Value";
            gridControl1.get_Cell(nHeaderRow,this.nNewValueCol).Style.Value = "New Value";

            // The style built here goes to Range.Cols(1, 0+1), which is the check column alone. It
            // sets the cell control type, the horizontal alignment and a background in the system
            // control colour.
            Style styleTemp = new Stingray.Grid.Style();
            styleTemp.Control = (Stingray.Grid.ControlType)52516;
            styleTemp.HorzAlign = (Stingray.Grid.HorizontalAlignment)1;
            styleTemp.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
            gridControl1.SetStyleRange(Range.Cols(1,0+1), styleTemp);
            #endregion
            // Disables every column from 2 onward, leaving only the check column editable.
            SetReadyOnly(gridControl1.ColCount);
        }
        /// <summary>
        /// Disables columns 2 through nCols with a single style range. Column 1 is outside the
        /// range and stays enabled, except for the cells AddPendingChange disables on array child
        /// rows.
        /// </summary>
        private void SetReadyOnly(int nCols)
        {
            Range cellRange = Range.Cols(2,nCols);
            Style cellStyle = new Stingray.Grid.Style();
            cellStyle.Enabled = false;

            gridControl1.SetStyleRange(cellRange,cellStyle);
        }
        /// <summary>
        /// Gives columns 0 and 1 a width of 15 and shares the rest of the client width evenly over
        /// the eight columns 2 to 9. Example: a client width of 590 gives (590 - 30) / 8 = 70 per
        /// column, with integer division dropping any remainder. It reads ClientRectangle, so the
        /// result depends on the grid's size at the time of the call.
        /// </summary>
        public void SetGridColumnWidth()
        {
            int nLeftWidth = 15;

            gridControl1.SetColWidth(0,0+1,nLeftWidth);
            int nDefaultColWidth = (gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - nLeftWidth*2) / 8;

            gridControl1.SetColWidth(2,nNewValueCol,nDefaultColWidth);
        }
        /// <summary>
        /// On mouse release, works from the grid's current cell rather than the mouse position.
        /// Header-row cells are ignored, and a check-column cell on a named row triggers
        /// OnCheckBoxClicked.
        /// </summary>
        private void gridControl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Stingray.Grid.GridControl grid = (Stingray.Grid.GridControl)sender;

            if (grid != null)
            {
                Stingray.Grid.Cell cell = grid.CurrentCell;
                if (cell != null)
                {
                    if (cell != null && cell.Row <= 0)
                    {
                        return;
                    }
                    // Only rows with a non-empty Name cell count, and AddPendingChange writes
                    // names only on main rows.
                    string name = gridControl1.get_Cell(cell.Row, nNameCol).Style.Value.ToString();
                    if (name != "" && cell.Col == nCheckCol)
                    {
                        OnCheckBoxClicked();
                    }
                }
            }
        }
        private void gridControl1_Click(object sender, System.EventArgs e)
        {
        }
        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {

        }
        /// <summary>
        /// A left click on a '+' cell shows the child rows below it and turns the marker into '-';
        /// a click on '-' hides them and turns it back into '+'. The other value column's marker on
        /// the same row is switched as well, so both columns agree. Clicks in the check column only
        /// clear mybShow, and clicks on the header row do nothing.
        /// </summary>
        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {

            if (e.Row <=0)
            {
                return;
            }
            if (e.Col == nCheckCol)
            {
                mybShow = false;
                return;
            }
            string name = gridControl1.get_Cell(e.Row, nNameCol).Style.Value.ToString();
            if (name != "")
            {
                if( gridControl1.get_Cell(e.Row, e.Col).Style.Value =="+" ||
                    gridControl1.get_Cell(e.Row, e.Col).Style.Value =="-")
                {
                    // The count comes from hashPropertyElements by name. Example: a '+' on row 4
                    // with a count of 4 shows rows 5 to 8.
                    int nRows=(int)hashPropertyElements[name];
                    if (gridControl1.get_Cell(e.Row, e.Col).Style.Value =="+")
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value ="-";
                        gridControl1.HideRows(e.Row + 1, e.Row + nRows, false);
                        if (e.Col == nOldValueCol)
                        {
                            if (gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value == "+")
                            {
                                gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value ="-";
                            }
                        }
                        else if (e.Col == nNewValueCol)
                        {
                            if (gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value == "+")
                            {
                                gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value = "-";
                            }
                        }
                    }
                    else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
                    {
                        gridControl1.get_Cell(e.Row, e.Col).Style.Value = "+";
                        gridControl1.HideRows(e.Row + 1, e.Row + nRows, true);
                        if (e.Col == nOldValueCol)
                        {
                            if (gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value == "-")
                            {
                                gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value = "+";
                            }
                        }
                        else if (e.Col == nNewValueCol)
                        {
                            if (gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value == "-")
                            {
                                gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value = "+";
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A right click on any '+' cell expands every collapsed group in the grid, and a right
        /// click on '-' collapses every expanded one. Rows 1 to RowCount are scanned across columns
        /// nCheckCol + 2 (Compound I) through ColCount, and each marker found is switched and shows
        /// or hides its own row's children.
        /// </summary>
        private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
        {

            if (gridControl1.get_Cell(e.Row,e.Col).Style.Value == "+")
            {
                for (int i=1; i<= gridControl1.RowCount; i++)
                {
                    string name = gridControl1.get_Cell(i, nNameCol).Style.Value.ToString();
                    if (name != "")
                    {
                        // The cast needs an entry for every named row; AddPendingChange adds one
                        // for each name it writes.
                        int nRows=(int)hashPropertyElements[name];
                        for (int j=nCheckCol+2; j<=gridControl1.ColCount;j++)
                        {
                            if (gridControl1.get_Cell(i,j).Style.Value =="+")
                            {
                                gridControl1.get_Cell(i,j).Style.Value ="-";
                                gridControl1.HideRows(i + 1, i + nRows, false);
                            }
                        }
                    }
                }
            }
            else if (gridControl1.get_Cell(e.Row,e.Col).Style.Value == "-")
            {
                for (int i=1; i<= gridControl1.RowCount; i++)
                {
                    string name = gridControl1.get_Cell(i, nNameCol).Style.Value.ToString();
                    if (name != "")
                    {
                        int nRows=(int)hashPropertyElements[name];
                        for (int j=nCheckCol+2; j<=gridControl1.ColCount;j++)
                        {
                            if (gridControl1.get_Cell(i,j).Style.Value =="-")
                            {
                                gridControl1.get_Cell(i,j).Style.Value ="+";
                                gridControl1.HideRows(i + 1, i + nRows, true);
                            }
                        }
                    }
                }
            }
        }
        private bool IsArrayOldValue(int row, out object oldValue)
        {
            oldValue = null;

            string name = gridControl1.get_Cell(row, nNameCol).Style.Value;
            string databankName = gridControl1.get_Cell(row, nDatabankCol).Style.Value;
            string compoundI = gridControl1.get_Cell(row, nCompoundICol).Style.Value;
            string changeKey = name+databankName+compoundI;
            
            string field = gridControl1.get_Cell(row, nFieldCol).Style.Value;
            
            if (myTabChangedProperties.ContainsKey (changeKey))
            {
                IApedPropertyChange apedPropertyChange = (IApedPropertyChange) myTabChangedProperties[changeKey];
                IApedPropertyValue apedPropertyValue = (IApedPropertyValue) apedPropertyChange.Value;

                ApedAttributeType attributeType = ApedAttributeType.Unknown;
                switch (field)
                {
                    case "Value":
                        attributeType = ApedAttributeType.Value;
                        break;
                    case "Uncertainty":
                        attributeType = ApedAttributeType.Uncertainty;
                        break;
                    case "Source Type":
                        attributeType = ApedAttributeType.UncertaintySource;
                        break;
                    case "Data Type":
                        attributeType = ApedAttributeType.DataSourceType;
                        break;
                    case "Citation":
                        attributeType = ApedAttributeType.Citation;
                        break;
                    case "Note":
                        attributeType = ApedAttributeType.Note;
                        break;
                    case "History":
                        attributeType = ApedAttributeType.History;
                        break;
                }

                this.GetOldValue(apedPropertyValue,attributeType,out oldValue);

                if (oldValue != null)
                {
                    // Only the array types return true; a single string or double returns false,
                    // although oldValue is still set to it.
                    if (oldValue.GetType() == typeof(string[])  || oldValue.GetType() == typeof(double[]))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            return false;
        }
        /// <summary>
        /// Same as IsArrayOldValue but for the new value, with the Compound J text also in the key,
        /// as in UndoSelectedChanges.
        /// </summary>
        private bool IsArrayNewValue(int row, out object newValue)
        {
            newValue = null;

            string name = gridControl1.get_Cell(row, nNameCol).Style.Value;
            string databankName = gridControl1.get_Cell(row, nDatabankCol).Style.Value;
            string compoundI = gridControl1.get_Cell(row, nCompoundICol).Style.Value;
            string compoundJ = gridControl1.get_Cell(row, nCompoundJCol).Style.Value;
            string changeKey = name+databankName+compoundI+compoundJ;
            
            string field = gridControl1.get_Cell(row, nFieldCol).Style.Value;
            
            if (myTabChangedProperties.ContainsKey (changeKey))
            {
                IApedPropertyChange apedPropertyChange = (IApedPropertyChange) myTabChangedProperties[changeKey];
                IApedPropertyValue apedPropertyValue = (IApedPropertyValue) apedPropertyChange.Value;

                ApedAttributeType attributeType = ApedAttributeType.Unknown;
                switch (field)
                {
                    case "Value":
                        attributeType = ApedAttributeType.Value;
                        break;
                    case "Uncertainty":
                        attributeType = ApedAttributeType.Uncertainty;
                        break;
                    case "Source Type":
                        attributeType = ApedAttributeType.UncertaintySource;
                        break;
                    case "Data Type":
                        attributeType = ApedAttributeType.DataSourceType;
                        break;
                    case "Citation":
                        attributeType = ApedAttributeType.Citation;
                        break;
                    case "Note":
                        attributeType = ApedAttributeType.Note;
                        break;
                    case "History":
                        attributeType = ApedAttributeType.History;
                        break;
                }

                this.GetNewValue(apedPropertyValue,attributeType,out newValue);

                if (newValue != null)
                {
                    // A non-array new value returns false but is still passed out through
                    // newValue.
                    if (newValue.GetType() == typeof(string[])  || newValue.GetType() == typeof(double[]))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            
            return false;
        }

        private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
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
        #region IApedEdit Members

        /// <summary>
        /// In these IApedEdit members, the control reports no pending changes and no existing
        /// names, and the remaining members do nothing.
        /// </summary>
        public bool IsAnyPendingChanges()
        {
            return false;
        }

        public void CreateAndSaveApedPropertyChange()
        {
        }

        public void RemoveChangedProperties()
        {
        }

        public void OnCreateAndSaveApedPropertyChange()
        {
        }

        public void OnSaveChangedPropertiesToApedDatabase()
        {
        }

        public void OnCancelChangedApedProperties()
        {
        }

        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {
        }

        public bool IsAnyValueWithName(string name)
        {
            return false;
        }

        public void RemoveAnyValueWithName(string name)
        {
        }

        /// <summary>
        /// nameType is set to null because an out parameter must be assigned before returning.
        /// </summary>
        public bool IsNameAlreadyExisted(string name, out string nameType)
        {
            nameType = null;
            return false;
        }

        public void OnCleanChangedProperties()
        {
        }

        #endregion

        private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }
	}
}
