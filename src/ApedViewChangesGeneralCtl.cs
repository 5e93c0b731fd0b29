/*
 * Lists one tab's pending property changes in a six-column grid with a check box per row, and
 * gathers the checked rows for undoing. ShowChangedProperties clears the grid and calls
 * AddPendingChange for each row; a multi-element new value gets hidden child rows that a click on
 * its "+"/"-" marker shows or hides. nNextChangeRow marks the last used row and bounds every scan,
 * and myHashPropertyElements stores each key's child-row count. Check-box clicks recompute
 * bSelectAll and bUnSelectAll and raise CheckBoxClicked, and UndoSelectedChanges turns the checked
 * rows into undo records keyed by name plus field.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Only the display, selection and undo-collecting members do work; the remaining IApedEdit
	/// members near the end are empty or return fixed values.
	/// </summary>
	public class ApedViewChangesGeneralCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		/// <summary>
		/// Raised with a null collection after a check-column click on a named row, once the
		/// selection flags have been recomputed.
		/// </summary>
		public event ApedCheckEventHandler CheckBoxClicked;
		// Required designer variable.
		private System.Windows.Forms.GroupBox groupBoxGeneral;
		/// <summary>
		/// Row 0 holds the column titles and rows 1 to nNextChangeRow hold changes; columns 1 to 6
		/// are addressed through the index fields below.
		/// </summary>
		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components = null;
		private ApedViewChangesTabCtl myTabControl;
		private SortedList myTabChangedProperties;

		/// <summary>
		/// Last grid row in use, hidden child rows included; zero means the grid has no data rows.
		/// </summary>
		private int nNextChangeRow = 0;
		/// <summary>
		/// Both flags start in the "none selected" state, which matches the unchecked rows
		/// AddPendingChange writes while mybSelectAll is false.
		/// </summary>
		private bool mybSelectAll = false;

		private bool mybShow = true;
		/// <summary>
		/// Maps a property key to the number of hidden child rows added under it; read when that
		/// row's marker is clicked.
		/// </summary>
		private Hashtable myHashPropertyElements = new Hashtable();
		private bool mybUnSelectAll = true;

		private int nCheckCol = 1;
		private int nCategoryCol = 2;
		private int nNameCol = 3;
		private int nFieldCol = 4;
		private int nOldValueCol = 5;
		private int nNewValueCol = 6;
      //-------------------------------------
      //-------------------------------------
		public ApedViewChangesGeneralCtl()
		{
			// The grid exists only after InitializeComponent, so Initialize must come second;
			// gridControl1_GridInitialized replaces the designer's 30-by-30 size with the
			// six-column layout.
			InitializeComponent();
			gridControl1.Initialize();
		}
		//-------------------------------------
		//-------------------------------------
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();

            this.gridControl1.HierarchicalGrid = false;
            this.groupBoxGeneral.Controls.Add(this.gridControl1);
			this.groupBoxGeneral.Location = new System.Drawing.Point(0,0);
			this.groupBoxGeneral.Name = "groupBoxGeneral";
			this.groupBoxGeneral.Size = new System.Drawing.Size(608,296);
			this.groupBoxGeneral.TabIndex = 0;
			this.groupBoxGeneral.TabStop = false;
			this.groupBoxGeneral.Text = "Changes for Identifiers, Global and Unary Properties, and Interaction Parameters";

			this.gridControl1.ColCount = 30;
			this.gridControl1.CurrentCellDirty = false;
			this.gridControl1.DefaultColWidth = 70;
			this.gridControl1.DefaultRowHeight = 20;
			this.gridControl1.EnableUndo = true;
			this.gridControl1.FrozenCols = 0;
			this.gridControl1.FrozenRows = 0;
			this.gridControl1.HeaderCols = 0;
			this.gridControl1.HeaderRows = 0;
			this.gridControl1.Location = new System.Drawing.Point(6,14);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Param.Selections.EnableSelectCell = true;
			this.gridControl1.Param.Selections.EnableSelectCol = true;
			this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
			this.gridControl1.Param.Selections.EnableSelectMultiple = true;
			this.gridControl1.Param.Selections.EnableSelectRow = true;
			this.gridControl1.Param.Selections.EnableSelectShift = true;
			this.gridControl1.Param.Selections.EnableSelectTable = true;
			this.gridControl1.RowCount = 30;
			this.gridControl1.Size = new System.Drawing.Size(596,274);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
			this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
			this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
			this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
			this.gridControl1.GridInitialized += new EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
			this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
			this.gridControl1.MouseUp += new MouseEventHandler(this.gridControl1_MouseUp);
			this.gridControl1.Paste += new PasteEventHandler(this.gridControl1_Paste);
			this.gridControl1.Redo += new RedoEventHandler(this.gridControl1_Redo);
			this.gridControl1.Copy += new CopyEventHandler(this.gridControl1_Copy);
			this.gridControl1.Cut += new CutEventHandler(this.gridControl1_Cut);
			((System.Windows.Forms.Panel)this.gridControl1).KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);

			this.Controls.Add(this.groupBoxGeneral);
			this.Name = "ApedViewChangesGeneralCtl";
			this.Size = new System.Drawing.Size(616,304);
			this.groupBoxGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C is passed on unhandled so that copying still works; every other key is marked
			// handled.
			if (e.Control && e.KeyCode == Keys.C)
			{
				base.OnKeyDown (e);
				return;
			}

			e.Handled = true;

			// Ctrl+V is not pasted into the grid: any Unicode text on the clipboard is copied into
			// GlobalControl.ClipboardData, and the system clipboard is then cleared.
			if (e.Control && e.KeyCode == Keys.V)
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}					
				Clipboard.Clear();
			}
		}
		//-------------------------------------
		//-------------------------------------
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
		//-------------------------------------
		//-------------------------------------
        public int NextChangeRow
        {
            get
            {
				 return nNextChangeRow;
            }
        }
		//-------------------------------------
		//-------------------------------------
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
		//-------------------------------------
		//-------------------------------------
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
		//-------------------------------------
		//-------------------------------------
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

		//-------------------------------------
		// Show Changed Properties 
		//-------------------------------------
		//-------------------------------------
		public void ShowChangedProperties(SortedList tabChangedProperties)
		{
			// Each time, a new list of changed properties is shown,
			// the next changed propert row should be reset to zero.
			nNextChangeRow = 0;
			// Dropping all rows lets the new list be written from row 1.
			gridControl1.RowCount = 0;

			myTabChangedProperties = tabChangedProperties;
			ShowChangedPropertiesInGrid(myTabChangedProperties);

			mybShow = false;
		}
		//-------------------------------------
		//-------------------------------------
		private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
		{
			// An added or removed property is shown in one row.
			// Otherwise, each changed field is displayed seperately.

			foreach (IApedPropertyChange apedPropertyChange in tabChangedProperties.Values) 
			{
				// An added or removed property gets a single row tagged with the Name field. A
				// changed one gets a row for each entry of AttributeList, which must be an
				// ArrayList of ApedAttributeType values. Rows follow the SortedList's key order.
				if (apedPropertyChange.ChangeType == ApedChangeType.Add || apedPropertyChange.ChangeType == ApedChangeType.Remove) 
				{
					ApedAttributeType field = ApedAttributeType.Name;
					AddPendingChange(apedPropertyChange, field);
				} 
				else 
				{
					ArrayList keyList = (ArrayList) apedPropertyChange.AttributeList;
					foreach (ApedAttributeType field in keyList) 
					{
						// Add Pending Change for each field.
						AddPendingChange(apedPropertyChange, field);
					}
				}
			}
		}
		//-------------------------------------
		//-------------------------------------
		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			// Add one row of pending change.
			nNextChangeRow++;
			// The counter moves first, so the first change lands on row 1 below the header.
			// nChangeListStartRow keeps this row because nNextChangeRow moves again when child
			// rows are added.
			gridControl1.RowCount = nNextChangeRow;
			int nChangeListStartRow = nNextChangeRow;

			// A row added while Select All is in effect starts checked, so a redrawn list keeps
			// the all-selected state.
			if (mybSelectAll) 
			{
				gridControl1.get_Cell(nNextChangeRow,nCheckCol).Style.Value = "1";
			} 
			else 
			{
				gridControl1.get_Cell(nNextChangeRow,nCheckCol).Style.Value = "";
			}

			string category = "";
			switch (apedPropertyChange.ChangeType)
			{
				case ApedChangeType.Add:
					category = "Add";
					break;
				case ApedChangeType.Change:
					category = "Change";
					break;
				case ApedChangeType.Remove:
					category = "Remove";
					break;
			}
			// Special case is treated when Collection Item is changed.
			// Collection Item is changed, when new Delete Value is defined,
			// instead of Category Change, Add is used.

			if (field == ApedAttributeType.Value) 
			{
				// A Value row is labelled Add whatever its change type; UndoSelectedChanges reads
				// this label to set bAdd.
				category = "Add";
			}
			gridControl1.get_Cell(nNextChangeRow,nCategoryCol).Style.Value = category;
			gridControl1.get_Cell(nNextChangeRow,nNameCol).Style.Value = apedPropertyChange.Key;

			string fieldInString = "";
			// Add and Remove rows leave the Field text empty, because Name is written only for a
			// Change; their undo key is therefore the bare property name.
			switch (field) 
			{
				case ApedAttributeType.Name:
					if (apedPropertyChange.ChangeType == ApedChangeType.Change) 
					{
						fieldInString = "Name";
					}
					break;
				case ApedAttributeType.Description:
					fieldInString = "Description";
					break;
				case ApedAttributeType.Label:
					fieldInString = "Label";
					break;
				case ApedAttributeType.Units:
					fieldInString = "Units";
					break;
				case ApedAttributeType.Value:
					fieldInString = "Value";
					break;
			}
			gridControl1.get_Cell(nNextChangeRow,nFieldCol).Style.Value = fieldInString;

			// Value must be an IApedProperty. Its Property is an IIdentifier when bIdentifier is
			// set and an IProperty otherwise; that object supplies the old values, while the
			// IApedProperty itself supplies the new ones.
			IApedProperty apedProperty = (IApedProperty) apedPropertyChange.Value;

			//old value
			string oldValueInString = "";

			// Old values exist only for Name on a Change and for Description; Label, Units and
			// Value leave the cell empty.
			if (apedProperty.bIdentifier) 
			{
				IIdentifier id = (IIdentifier) apedProperty.Property;
				switch (field) 
				{
					case ApedAttributeType.Name:
						if (apedPropertyChange.ChangeType == ApedChangeType.Change) 
						{
							oldValueInString = id.Name;
						}
						break;
					case ApedAttributeType.Description:
						oldValueInString = id.Description;
						break;
				}
			} 
			else 
			{
				IProperty prop = (IProperty) apedProperty.Property;
				switch (field) 
				{
					case ApedAttributeType.Name:
						if (apedPropertyChange.ChangeType == ApedChangeType.Change) 
						{
							oldValueInString = prop.Name;
						}
						break;
					case ApedAttributeType.Description:
						oldValueInString = prop.Description;
						break;
					case ApedAttributeType.Label:
						break;
					case ApedAttributeType.Units:
						break;
					case ApedAttributeType.Value:
						break;
				}
			}
			gridControl1.get_Cell(nNextChangeRow,nOldValueCol).Style.Value = oldValueInString;
			
			//new value
			string newValueInString = "";
			ArrayList newValueList = null;

			switch (field) 
			{
				case ApedAttributeType.Name:
					if (apedPropertyChange.ChangeType == ApedChangeType.Change) 
					{
						newValueInString = apedProperty.Name;
					}
					break;
				case ApedAttributeType.Description:
					newValueInString = apedProperty.Description;
					break;
				case ApedAttributeType.Value:
					if (apedProperty.NewValues != null) 
					{
						newValueList = (ArrayList) apedProperty.NewValues;
					}
					break;
			}

			// Only a Value row with non-null NewValues takes the list path. Every other case,
			// including Value with null NewValues, writes the single string, which may be empty.
			if (newValueList == null) 
			{
				gridControl1.get_Cell(nNextChangeRow,nNewValueCol).Style.Value = newValueInString;
			} 
			else 
			{
				// One element is shown inline. Otherwise the start row gets a "+" and each element
				// gets a child row whose disabled check cell is skipped by SelectAll and
				// UnSelectAll. Example: a change on row 4 with three values sets RowCount to 7,
				// writes rows 5 to 7, hides them, records 3 under the key and leaves
				// nNextChangeRow at 7. An empty list also takes this path, with a "+" and no child
				// rows.
				if (newValueList.Count == 1) 
				{
					gridControl1.get_Cell(nNextChangeRow,nNewValueCol).Style.Value = newValueList[0].ToString();
				} 
				else 
				{				
					// Only the first row is shown. The rows holding the elements
					// are hidden at startup.

					gridControl1.RowCount = nChangeListStartRow + newValueList.Count;
					gridControl1.get_Cell(nChangeListStartRow,nNewValueCol).Style.Value = "+";

					for (int k = 0; k < newValueList.Count; k++) 
					{
						gridControl1.get_Cell(nChangeListStartRow + k + 1,nCheckCol).Style.Enabled = false;
						gridControl1.get_Cell(nChangeListStartRow + k + 1,nNewValueCol).Style.Value = newValueList[k].ToString();
					}
					nNextChangeRow += newValueList.Count;
					myHashPropertyElements[apedPropertyChange.Key] = newValueList.Count;

					// hide the rows.
					gridControl1.HideRows(nChangeListStartRow + 1, nChangeListStartRow + newValueList.Count,true); 
				}
			}
		}

		//-------------------------------------
		//-------------------------------------		
		public void SelectAll()
		{
			// The flags are set first so that rows added later also start checked; disabled child
			// rows are left alone. CheckBoxClicked is not raised here, so the caller must update
			// its own buttons.
			mybSelectAll = true;
			mybUnSelectAll = false;

			for (int k = 1; k <= nNextChangeRow; k++) 
			{
				if (gridControl1.get_Cell(k,nCheckCol).Style.Enabled) 
				{
					gridControl1.get_Cell(k,nCheckCol).Style.Value = "1";
				}
			}
		}
		//-------------------------------------
		//-------------------------------------		
		public void UnSelectAll()
		{
			// Mirror of SelectAll: clears each enabled check cell and sets the flags to the
			// none-selected state.
			mybSelectAll = false;
			mybUnSelectAll = true;

			for (int k = 1; k <= nNextChangeRow; k++) 
			{
				if (gridControl1.get_Cell(k,nCheckCol).Style.Enabled) 
				{
					gridControl1.get_Cell(k,nCheckCol).Style.Value = "";
				}
			}
		}
		//-------------------------------------
		//-------------------------------------
		public void UndoSelectedChanges(out	SortedList undoSelectedChanges)
		{
			// A fresh list is built on each call; the grid and myTabChangedProperties are only
			// read.
			undoSelectedChanges = new SortedList();

			for (int k = 1; k <= nNextChangeRow; k++) 
			{			
				// Only cells holding exactly "1" count, and rows whose name is not a key of the
				// shown list are skipped.
				if (gridControl1.get_Cell(k,nCheckCol).Style.Value == "1") 
				{
					string propertyName = gridControl1.get_Cell(k,nNameCol).Style.Value;
					string changeKey = propertyName;
					string field = gridControl1.get_Cell(k,nFieldCol).Style.Value;

					if (myTabChangedProperties.ContainsKey(changeKey)) 
					{
						IApedPropertyChange apedPropertyChange = (IApedPropertyChange) myTabChangedProperties[changeKey];
						
						IApedUndoField apedUndoField = new ApedUndoField();
						// Example: a Description change on Density gives the key
						// "DensityDescription", while an Add or Remove row gives just "Density".
						// SortedList.Add throws ArgumentException if two checked rows produce the
						// same key.
						string key = changeKey + field;
						apedUndoField.Key = key;
						apedUndoField.ChangeKey = changeKey;
						apedUndoField.Field = field;
						apedUndoField.PropertyName = propertyName;
						apedUndoField.Type = apedPropertyChange.Type;
						apedUndoField.Value = apedPropertyChange.Value;
						if (gridControl1.get_Cell(k,nCategoryCol).Style.Value == "Add") 
						{
							apedUndoField.bAdd = true;
						}
						undoSelectedChanges.Add(key, apedUndoField);
					}
				}
			}
		}
		//-------------------------------------
		//-------------------------------------
		private void OnCheckBoxClicked()
		{
			// Two flags are needed because disabled child rows count as neither checked nor
			// unchecked; an unchecked box may read "" or "0".
			bool bFindChecked = false;
			bool bFindUnchecked = false; // some could be disabled.

			for (int k = 1; k <= nNextChangeRow; k++) 
			{	
				if (gridControl1.get_Cell(k,nCheckCol).Style.Enabled &&
					gridControl1.get_Cell(k,nCheckCol).Style.Value == "1") 
				{
					bFindChecked = true;
				} 
				else if (gridControl1.get_Cell(k,nCheckCol).Style.Enabled) 
				{
					if (gridControl1.get_Cell(k,nCheckCol).Style.Value == "" || 
						gridControl1.get_Cell(k,nCheckCol).Style.Value == "0") 
					{
						bFindUnchecked = true;
					}
				}
			}

			// A mix clears both flags, only unchecked sets bUnSelectAll, and only checked sets
			// bSelectAll. With no enabled rows, nothing is found and the flags keep their earlier
			// values.
			if (bFindChecked && bFindUnchecked) 
			{
				bSelectAll = false;
				bUnSelectAll = false;
			} 
			else if (!bFindChecked && bFindUnchecked)
			{
				bSelectAll = false;
				bUnSelectAll = true;
			}
			else if (bFindChecked && !bFindUnchecked)
			{
				bSelectAll = true;
				bUnSelectAll = false;
			}

			if (CheckBoxClicked != null) 
			{
				// The collection is null, so handlers must read the flags rather than the
				// argument.
				CheckBoxClicked(this, null);
			}
		}

		//-------------------------------------
		//-------------------------------------
		private void gridControl1_GridInitialized(object sender, EventArgs e)
		{
			this.gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			// Zero rows leaves no data rows, and the titles go in row 0; six columns match
			// nCheckCol through nNewValueCol.
			this.gridControl1.RowCount = 0;
			this.gridControl1.ColCount = 6;
			// Set up column width
			SetGridColumnWidth();

			int row = 0;
			gridControl1.get_Cell(row,nCheckCol).Style.Value = "";
			gridControl1.get_Cell(row,nCategoryCol).Style.Value = "Category";
			gridControl1.get_Cell(row,nNameCol).Style.Value = "Name";
			gridControl1.get_Cell(row,nFieldCol).Style.Value = "Field";
			gridControl1.get_Cell(row,nOldValueCol).Style.Value = "Old Value";
			gridControl1.get_Cell(row,nNewValueCol).Style.Value = "New Value";

			Stingray.Grid.Style style = new Stingray.Grid.Style();
			style.Control = ControlType.CheckBox;
			style.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
			style.Interior = OGBrush.OGSolidBrush(System.Drawing.SystemColors.Control);
			// Column 1, the check column, gets centred check boxes on the control background
			// colour.
			this.gridControl1.SetStyleRange(Stingray.Grid.Range.Cols(1, 1), style);
		}
		//-------------------------------------
		//-------------------------------------
		public void SetGridColumnWidth()
		{
			// Columns 0 and 1 get 15 pixels each, and the rest of the client width is split over
			// columns 2 to 6, with integer division dropping any remainder. Example: a 580-pixel
			// client gives (580 - 30) / 5 = 110.
			int colWidth = 15;

			this.gridControl1.SetColWidth(0,1, colWidth);
			int colWidthInPixel = (this.gridControl1.ClientRectangle.Right-this.gridControl1.ClientRectangle.Left-(2*colWidth))/5;

			this.gridControl1.SetColWidth(2,6, colWidthInPixel);
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_MouseUp(object sender, MouseEventArgs e)
		{			
			Stingray.Grid.GridControl ctl = (Stingray.Grid.GridControl) sender;

			if (ctl != null) 
			{
				Stingray.Grid.Cell cell = ctl.CurrentCell;

				if (cell != null) 
				{
					// Header clicks are ignored, and so are unnamed rows, which includes every
					// child row; only check-column clicks on a named row recompute the flags.
					if (cell.Row <= 0) 
					{
						return ;
					}					
					
					string nameString = gridControl1.get_Cell(cell.Row, nNameCol).Style.Value.ToString();

					if (nameString != "" && cell.Col ==nCheckCol)
					{
						OnCheckBoxClicked();
					}
				}
			}
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_EndEditing(object sender, EndEditingEventArgs e)
		{			
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			if (e.Row <= 0) 
			{
				return ;
			}

			// A check-column click only clears mybShow here; the flags are recomputed in MouseUp.
			if (e.Row > 0 && e.Col == nCheckCol) 
			{		
				// do nothing but set the show flag to false.
				// this will make sure the new value column does not show collapse or expand signs.
				mybShow = false;
				return;
			}

			string nameString = gridControl1.get_Cell(e.Row, nNameCol).Style.Value.ToString();

			if (nameString != "")
			{
				if (e.Col == nCheckCol)
				{
					mybShow = false;
					return;
				}

				// Only "+" or "-" cells toggle. The child count comes from myHashPropertyElements
				// under the row's name, stored when AddPendingChange placed the marker.
				if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+" || gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-") 
				{
					int newRows = (int) myHashPropertyElements[nameString];
					if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+") 
					{
						// expanding the hidden rows (New Value Rows).
						gridControl1.get_Cell(e.Row, e.Col).Style.Value  ="-";
						// Example: a marker on row 4 with 3 recorded elements unhides rows 5 to 7.
						// A twin marker in the other value column is flipped to match.
						gridControl1.HideRows(e.Row+1, e.Row+newRows, false);

						// If the other column is not expanded, expand them together.
						if (e.Col == nOldValueCol) 
						{
							if (gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value == "+") 
							{
								gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value = "-";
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
						// collapse the hidden rows (New Value Rows).
						gridControl1.get_Cell(e.Row, e.Col).Style.Value  ="+";
						// Collapsing hides the same range and turns a "-" in the other value
						// column back into "+".
						gridControl1.HideRows(e.Row+1, e.Row+newRows,true);
						// If the other column is not collapsed, collapse them together.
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
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Copy(object sender, EventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Cut(object sender, EventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Paste(object sender, EventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Redo(object sender, EventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Undo(object sender, EventArgs e)
		{
		}

		//-------------------------------------
		//-------------------------------------
		private void gridControl1_Paint(object sender, PaintEventArgs e)
		{
		}
		//-------------------------------------
		//-------------------------------------
		public bool IsAnyPendingChanges()
		{
			// Always reports no pending changes; the members from here on have empty bodies or
			// return fixed values.
			return false;
		}

		//-------------------------------------
		//-------------------------------------
		public void CreateAndSaveApedPropertyChange()
		{
		}
		//-------------------------------------
		//-------------------------------------
		public void RemoveChangedProperties()
		{
		}
		//-------------------------------------
		//-------------------------------------
		public void OnCreateAndSaveApedPropertyChange()
		{
		}

		//-------------------------------------
		//-------------------------------------
		public void OnSaveChangedPropertiesToApedDatabase()
		{
		}
		//-------------------------------------
		//-------------------------------------
		public void OnCancelChangedApedProperties()
		{
		}
		//-------------------------------------
		//-------------------------------------
		public void OnUndoSelectedChangedApedProperties(Object changedPropertyList)
		{
		}

		//-------------------------------------
		//-------------------------------------
		public bool IsAnyValueWithName(string name)
		{
			// This should never be called.
			// Having it is to make this class inherited from IApedEdit interface.
			return false;
		}

		//-------------------------------------
		//-------------------------------------
		public void RemoveAnyValueWithName(string name)
		{
		}
		//-------------------------------------
		//-------------------------------------
		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}
		//------------------------------
		//------------------------------
		public void OnCleanChangedProperties()
		{
		}
	}
}
