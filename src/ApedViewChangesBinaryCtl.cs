/*
 * Shows pending changes to binary parameters, values tied to a pair of compounds, in a read-only
 * grid with one row per changed field, and lets the user tick rows to undo. ShowChangedProperties
 * keeps the SortedList of IApedPropertyChange it is given and calls AddPendingChange once per row.
 * A value that is an array of more than one element gets a "+" marker and hidden child rows. The
 * child count is stored in hashPropertyElements under the parent row number, and the click
 * handlers read it to expand or collapse those rows. nNextChangeRow is the shared cursor: it marks
 * the last row used, children included, and every loop over change rows runs from 1 up to it. Tick
 * state lives in the check column as "1" or "", and the undo methods turn rows back into
 * IApedUndoField entries by rebuilding the list key from the row's cells.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Column 0 and row 0 hold no change data: row 0 carries the headers written in
	/// gridControl1_GridInitialized, and change rows start at 1.
	/// </summary>
	public class ApedViewChangesBinaryCtl : System.Windows.Forms.UserControl,  IApedEdit
	{
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only stored and handed back through TabControl; no method in this class reads it.
		/// </summary>
		private ApedViewChangesTabCtl myTabControl = null;
		/// <summary>
		/// Set by ShowChangedProperties. The undo methods look rows up here by property name +
		/// databank + compound I + compound J, joined with no separator, so the caller's keys must
		/// be built the same way for a row to be found.
		/// </summary>
		private System.Collections.SortedList myTabChangedProperties = null;

		/// <summary>
		/// Set to false once a list has been shown and when the check column is clicked; read only
		/// through bShow.
		/// </summary>
		private bool mybShow = true;
		/// <summary>
		/// Number of the last grid row in use, child rows included. It is 0 when the grid is empty,
		/// and the next change row is always nNextChangeRow + 1.
		/// </summary>
		private int nNextChangeRow = 0;
		/// <summary>
		/// Together with mybUnSelectAll this gives three states: all ticked (true/false), none
		/// ticked (false/true), or mixed (false/false). AddPendingChange pre-ticks new rows when
		/// this is true.
		/// </summary>
		private bool mybSelectAll;
		private bool mybUnSelectAll = true;
		/// <summary>
		/// Fixed column numbers 1 to 9. They must match the nine headers set in
		/// gridControl1_GridInitialized and the ranges used in SetGridColumnWidth and SetReadyOnly.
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
        private object myOldValue = null;
        private object myNewValue = null;
		/// <summary>
		/// Maps a parent row number (boxed int) to the number of child rows under it. It is 1 for a
		/// plain row, or the array length, for example 3 for a three-element array. Entries are
		/// overwritten by row number and are not cleared between lists.
		/// </summary>
		private Hashtable hashPropertyElements = new System.Collections.Hashtable();
        /// <summary>
        /// A double equal to DMISS is written as this text instead of its ToString, so 0.0 shows as
        /// "0.0" rather than "0", while 2.5 still shows as "2.5".
        /// </summary>
        private const string RMISS = "0.0";
        private const double DMISS = 0.0;
		/// <summary>
		/// Raised with null event data after OnCheckBoxClicked has recomputed mybSelectAll and
		/// mybUnSelectAll, so handlers can read the new bSelectAll and bUnSelectAll.
		/// </summary>
		public event ApedCheckEventHandler CheckBoxClicked;

		/// <summary>
		/// Constructor
		/// </summary>
		public ApedViewChangesBinaryCtl()
		{
			// This call is required by the Windows.Forms Designer.
				InitializeComponent();
				// Called only after InitializeComponent, because gridControl1 is created there.
				this.gridControl1.Initialize();

				//set textBoxDescription to not grayed
				this.textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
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
			this.groupBoxChanges.Text = "Changes for Values and Information of Binary Parameters";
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
			// ApedViewChangesBinaryCtl
			// 
			this.Controls.Add(this.groupBoxChanges);
			this.Name = "ApedViewChangesBinaryCtl";
			this.Size = new System.Drawing.Size(616, 304);
			this.groupBoxChanges.ResumeLayout(false);
			this.groupBoxDescription.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Ctrl+C is passed to this control's own OnKeyDown and left unhandled. Every other key is
		/// marked handled. Ctrl+V also moves any Unicode text from the clipboard into
		/// GlobalControl.ClipboardData.
		/// </summary>
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				//call parent's procedure
				base.OnKeyDown(e);
				return;
			}
			e.Handled = true;
			if (e.Control && e.KeyCode == Keys.V)
			{
				// clipboard contents
				IDataObject data = Clipboard.GetDataObject();
				// GetDataObject can return null, in which case nothing is kept.
				if (data != null && data.GetDataPresent(DataFormats.UnicodeText))
				{
					// GetData returns object, so GlobalControl.ClipboardData receives the text
					// uncast. Clear below runs whether or not text was found.
					GlobalControl.ClipboardData = data.GetData(DataFormats.UnicodeText);
				}
				// clear clipboard just paste data to grid
				Clipboard.Clear();
			}
		}
		/// <summary>
		/// Plain storage for the owning tab control; nothing here calls into it.
		/// </summary>
		public ApedViewChangesTabCtl TabControl
		{
			get{return myTabControl;}
			set{myTabControl = value;}
		}
		/// <summary>
		/// Read-only view of the row cursor. After a list is shown it equals the total rows used,
		/// children included.
		/// </summary>
		public int NextChangeRow
		{
			get{return nNextChangeRow;}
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
		/// Setting this only changes the flag. Ticking the existing rows needs SelectAll, but rows
		/// added later by AddPendingChange follow the flag.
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
		/// Resets the cursor and row count first, so a second call replaces the earlier rows
		/// instead of appending. The list is kept for the undo lookups.
		/// </summary>
		public void ShowChangedProperties(SortedList tabChangedProperties)
		{
			this.nNextChangeRow = 0;
			this.gridControl1.RowCount = 0;

			this.myTabChangedProperties = tabChangedProperties;
			ShowChangedPropertiesInGrid(this.myTabChangedProperties);

			this.mybShow = false;
		}
		/// <summary>
		/// Rows appear in the SortedList's key order, because Values is enumerated in that order.
		/// </summary>
		private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
		{
			foreach(IApedPropertyChange apedPropertyChange in tabChangedProperties.Values)
			{
				// Add and Remove changes always get a single "Value" row, whatever their attribute
				// list holds.
				if (apedPropertyChange.ChangeType == ApedChangeType.Add || apedPropertyChange.ChangeType == ApedChangeType.Remove )
				{
					ApedAttributeType field = ApedAttributeType.Value;
					AddPendingChange(apedPropertyChange, field);
				}
				else
				{
					// AttributeList is cast directly to ArrayList, and each item is unboxed as
					// ApedAttributeType. An empty list adds no rows for that change.
					ArrayList alChanged = (ArrayList) apedPropertyChange.AttributeList;
					foreach(ApedAttributeType field in alChanged)
					{
						AddPendingChange(apedPropertyChange, field);
					}
				}
			}
		}
		/// <summary>
		/// Appends one change row for one field and, for arrays, hidden child rows below it, then
		/// moves nNextChangeRow past them. Example: from an empty grid, a change whose old value is
		/// a double[3] goes to row 1, fills rows 2–4 with its elements, sets
		/// hashPropertyElements[1] = 3 and leaves the cursor at 4, so the next change lands on row
		/// 5.
		/// </summary>
		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			// '' Add row to change grid.
			this.nNextChangeRow ++;
			// The grid grows by one row before any cell of the new row is written.
			this.gridControl1.RowCount = nNextChangeRow;

			// Keeps the parent row number fixed. nNextChangeRow is only moved past the children at
			// the end of the method.
			int nNewDatRow = this.nNextChangeRow;

			// '' Fill in each cell of the row

			// check box
			if ( mybSelectAll  == true )
				this.gridControl1.get_Cell(nNextChangeRow, nCheckCol).Style.Value = "1";
			else
				this.gridControl1.get_Cell(nNextChangeRow, nCheckCol).Style.Value = "";

			// category  (add, change, remove)
			string category = "";
			// An unknown change type leaves category empty, so both the old and the new value are
			// read below.
			switch ( apedPropertyChange.ChangeType)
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

				default:   // should not happen.
					break;
			}
			this.gridControl1.get_Cell(nNextChangeRow, nCategoryCol).Style.Value = category;
			IApedCompound apedBinaryCompound = apedPropertyChange.ApedCompound;
			this.gridControl1.get_Cell(nNextChangeRow, nCompoundICol).Style.Value = apedBinaryCompound.Compound1Name;
			this.gridControl1.get_Cell(nNextChangeRow, nCompoundJCol).Style.Value = apedBinaryCompound.Compound2Name;

			// databank
			string databank = apedPropertyChange.DatabankName;
			// An empty databank name leaves the cell unwritten instead of writing "".
			if ( databank != "" )
				this.gridControl1.get_Cell(nNextChangeRow, nDatabankCol).Style.Value = databank;

			// parameter name
			this.gridControl1.get_Cell(nNextChangeRow, nNameCol).Style.Value = apedPropertyChange.PropertyName;
			// The change row maps to its child-row count, defaulting to 1. The expand/collapse
			// handlers read this to know how many rows to show or hide. Because the key is the
			// row number, each change row keeps its own entry.
			this.hashPropertyElements[nNewDatRow]= 1;

			// field
			string strField = "";
			// These labels are parsed back to the enum in IsArrayOldValue and IsArrayNewValue and
			// appended to undo keys, so both mappings must stay the same. Any other attribute,
			// such as Unknown, gives an empty label.
			switch ( field)
			{
				case ApedAttributeType.Value:
					strField = "Value";
					break;

				case ApedAttributeType.Uncertainty:
					strField = "Uncertainty";
					break;

				case ApedAttributeType.UncertaintySource:
					strField = "Source Type";
					break;

				case ApedAttributeType.DataSourceType:
					strField = "Data Type";
					break;

				case ApedAttributeType.Citation:
					strField = "Citation";
					break;

				case ApedAttributeType.Note:
					strField = "Note";
					break;

				case ApedAttributeType.History:
					strField = "History";
					break;
			}
			this.gridControl1.get_Cell(nNextChangeRow, nFieldCol).Style.Value = strField;

			// '' Old value  new value
			IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
			// arraysize
			int nArraySize = 0;
			// An Add change has no old value, so only its new value is shown. At 440, a Remove
			// change likewise shows only its old value.
			if (category != "Add")
			{
				Object oldValue;
				GetOldValue(apedPropertyValue, field, out oldValue);
				
				if (oldValue != null)
				{
					// The value is chosen by exact runtime type: string[], string, double[] or
					// double. A value of any other type leaves the cell blank.
					if (oldValue.GetType() ==  typeof(string[]) )
					{
						string[] arrayofValues = (string[])oldValue;
						// A one-element array is shown inline. Longer arrays put "+" in the parent
						// cell and one element per child row. Each child row's check cell is
						// disabled, so SelectAll, UnSelectAll and OnCheckBoxClicked skip it.
						if (arrayofValues.Length > 1)
						{
							nArraySize = arrayofValues.Length;
							// Example: parent row 4 with a 3-element array gives RowCount 7,
							// children on rows 5–7, and hashPropertyElements[4] = 3.
							this.gridControl1.RowCount = nNewDatRow + nArraySize;
							this.hashPropertyElements[nNewDatRow] = nArraySize;
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = "+";
							for (int i = 0; i < arrayofValues.Length; i++)
							{
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nOldValueCol).Style.Value = arrayofValues[i].ToString();
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nCheckCol).Style.Enabled = false;
							}
							// Children start hidden. The third argument true hides rows; the click
							// handlers pass false to show them again.
							this.gridControl1.HideRows(nNewDatRow + 1, nNewDatRow + nArraySize, true);
						}
						else
						{
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = arrayofValues[0].ToString();
						}
					}
					else if (oldValue.GetType() ==  typeof(string) )
					{
						this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = oldValue.ToString();
					}
					else if (oldValue.GetType() ==  typeof(double[]) )
					{
						double[] arrayofValues = (double[])oldValue;
						if (arrayofValues.Length > 1)
						{
							nArraySize = arrayofValues.Length;
							this.gridControl1.RowCount = nNewDatRow + nArraySize;
							this.hashPropertyElements[nNewDatRow] = nArraySize;
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = "+";
							for (int i = 0; i < arrayofValues.Length; i++)
							{
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nCheckCol).Style.Enabled = false;
								// Each element is checked on its own, so zeros inside an array
								// also show as RMISS.
								if (arrayofValues[i] == DMISS)
								{
									this.gridControl1.get_Cell(nNewDatRow + i + 1, nOldValueCol).Style.Value = RMISS;
								}
								else
								{
									this.gridControl1.get_Cell(nNewDatRow + i + 1, nOldValueCol).Style.Value = arrayofValues[i].ToString();
								}
							}

							this.gridControl1.HideRows(nNewDatRow + 1, nNewDatRow + nArraySize, true);
						}
						else if (arrayofValues[0] == DMISS)
						{
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = RMISS;
						}
						else
						{
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = arrayofValues[0].ToString();
						}
					}
					else if (oldValue.GetType() ==  typeof(double) )
					{
						double val = (double)oldValue;
						if ( val == DMISS )
						{
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = RMISS;
						}
						else
						{
							this.gridControl1.get_Cell(nNewDatRow, nOldValueCol).Style.Value = oldValue.ToString();
						}
					}
				}
			}
			
			if (category != "Remove")
			{
				Object newValue;
				GetNewValue(apedPropertyValue, field, out newValue);

				if (newValue != null)
				{

					if (newValue.GetType() ==  typeof(string[]) )
					{
						string[] arrayofValues = (string[])newValue;
						if (arrayofValues.Length > 1)
						{
							// The child count only grows. With old length 3 and new length 5 it
							// becomes 5 and the grid grows to parent + 5. With old 5 and new 3 it
							// stays 5, and the New Value cells of the last two child rows stay
							// blank.
							if (arrayofValues.Length > nArraySize)
							{
								nArraySize = arrayofValues.Length;
								this.gridControl1.RowCount = nNewDatRow + nArraySize;
								this.hashPropertyElements[nNewDatRow] = nArraySize;
							}
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = "+";
							for (int i = 0; i < arrayofValues.Length; i++)
							{
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nNewValueCol).Style.Value = arrayofValues[i].ToString();
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nCheckCol).Style.Enabled = false;
							}
							this.gridControl1.HideRows(nNewDatRow + 1, nNewDatRow + nArraySize, true);
						}
						else
						{
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = arrayofValues[0].ToString();
						}
					}
					else if (newValue.GetType() ==  typeof(string) )
					{
						this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = newValue.ToString();
					}
					else if (newValue.GetType() ==  typeof(double[]) )
					{
						double[] arrayofValues = (double[])newValue;
						if (arrayofValues.Length > 1)
						{
							if (arrayofValues.Length > nArraySize)
							{
								nArraySize = arrayofValues.Length;
								this.gridControl1.RowCount = nNewDatRow + nArraySize;
								this.hashPropertyElements[nNewDatRow] = nArraySize;
							}
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = "+";
							for (int i = 0; i < arrayofValues.Length; i++)
							{
								this.gridControl1.get_Cell(nNewDatRow + i + 1, nCheckCol).Style.Enabled = false;
								if (arrayofValues[i] == DMISS)
								{
									this.gridControl1.get_Cell(nNewDatRow + i + 1, nNewValueCol).Style.Value = RMISS;
								}
								else if (arrayofValues[i] != DMISS )
								{
									this.gridControl1.get_Cell(nNewDatRow + i + 1, nNewValueCol).Style.Value = arrayofValues[i].ToString();
								}
							}
							this.gridControl1.HideRows(nNewDatRow + 1, nNewDatRow + nArraySize, true);
						}
						else if (arrayofValues[0] == DMISS)
						{
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = RMISS;
						}
						else if (arrayofValues[0] != DMISS )
						{
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = arrayofValues[0].ToString();
						}
					}
					else if (newValue.GetType() ==  typeof(double) )
					{
						double val = (double)newValue;
						if (val == DMISS)
						{
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = RMISS;
						}
						else if (val != DMISS )
						{
							this.gridControl1.get_Cell(nNewDatRow, nNewValueCol).Style.Value = val.ToString();
						}
					}
				}
			}
			// Moves the cursor past the child rows. For example, parent row 4 with nArraySize 3
			// leaves nNextChangeRow at 7.
			if (nArraySize > 0)
				this.nNextChangeRow += nArraySize;
		}
        /// <summary>
        /// Reads the stored value of a field from the IPropertyValue behind the change. For
        /// uncertainty, source type, data type, notes and history, an empty string counts as no
        /// value. Value and Citation are checked only for null. An unlisted field gives null.
        /// </summary>
        private void GetOldValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object oldValue)
		{
			oldValue = null;

            IPropertyValue prop = (IPropertyValue)apedPropertyValue.PropertyValue;

			if (prop != null)
			{
				switch ( field)
				{
					case ApedAttributeType.Value:
						if ( prop.Value != null )
						{
							oldValue = prop.Value;
						}
						break;

					case ApedAttributeType.Uncertainty:
						if ( prop.Uncertainty != null && prop.Uncertainty != "" )
						{
							oldValue = prop.Uncertainty;
						}
						break;

					case ApedAttributeType.UncertaintySource:
						if (prop.UncertaintySource != null && prop.UncertaintySource != "" )
						{
							oldValue = prop.UncertaintySource;
						}
						break;

					case ApedAttributeType.DataSourceType:
						if (prop.DataSourceType != null && prop.DataSourceType != "" )
						{
							oldValue = prop.DataSourceType;
						}
						break;

					case ApedAttributeType.Citation:
						if ( prop.Citation != null )
						{
							oldValue = prop.Citation;
						}
						break;

					case ApedAttributeType.Note :
						if ( prop.Notes != null && prop.Notes != "" )
						{
							oldValue = prop.Notes;
						}
						break;

					case ApedAttributeType.History :
						if ( prop.History != null && prop.History != "" )
						{
							oldValue = prop.History;
						}
						break;
				}
			}
		}
        /// <summary>
        /// Same field mapping as GetOldValue but read from the change itself, and only null counts
        /// as missing, so an empty string is returned as is.
        /// </summary>
        private void GetNewValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object newValue)
		{
			newValue = null;

			if ( apedPropertyValue != null)
			{
				switch ( field)
				{
					case ApedAttributeType.Value:
						if ( apedPropertyValue.Value != null )
						{
							newValue = apedPropertyValue.Value;
						}
						break;

					case ApedAttributeType.Uncertainty:
						if ( apedPropertyValue.Uncertainty != null )
						{
							newValue = apedPropertyValue.Uncertainty;
						}
						break;

					case ApedAttributeType.UncertaintySource:
						if (apedPropertyValue.UncertaintySource != null )
						{
							newValue = apedPropertyValue.UncertaintySource;
						}
						break;

					case ApedAttributeType.DataSourceType:
						if (apedPropertyValue.DataSourceType != null )
						{
							newValue = apedPropertyValue.DataSourceType;
						}
						break;

					case ApedAttributeType.Citation:
						if ( apedPropertyValue.Citation != null )
						{
							newValue = apedPropertyValue.Citation;
						}
						break;

					case ApedAttributeType.Note :
						if ( apedPropertyValue.Note != null )
						{
							newValue = apedPropertyValue.Note;
						}
						break;

					case ApedAttributeType.History :
						if ( apedPropertyValue.History != null )
						{
							newValue = apedPropertyValue.History;
						}
						break;
				}
			}
		}
        /// <summary>
        /// Select all changes.
        /// </summary>
        public void SelectAll()
		{
			this.mybSelectAll = true;
			this.mybUnSelectAll = false;

			// The loop also covers child rows, but their disabled check cells are left untouched.
			for (int i=1;i<= this.nNextChangeRow;i++)
			{
				if (this.gridControl1.get_Cell(i,this.nCheckCol).Style.Enabled == true)
				{
					// Check box
					this.gridControl1.get_Cell(i,this.nCheckCol).Style.Value = "1";
				}
			}
		}

        /// <summary>
        /// Unselect all changes.
        /// </summary>
        public void  UnSelectAll()
		{
			this.mybSelectAll = false;
			this.mybUnSelectAll = true;
			for (int i=1;i<= this.nNextChangeRow;i++)
			{
				if (this.gridControl1.get_Cell(i,this.nCheckCol).Style.Enabled == true)
				{
					// Check box
					this.gridControl1.get_Cell(i,this.nCheckCol).Style.Value = "";
				}
			}
		}

		/// <summary>
		/// Builds a new SortedList each call, holding one IApedUndoField per ticked row whose key
		/// is found in the stored change list. Example: name "A", databank "DB", compounds "X" and
		/// "Y", field "Uncertainty" give ChangeKey "ADBXY" and Key "ADBXYUncertainty".
		/// SortedList.Add throws if two ticked rows produce the same Key.
		/// </summary>
		public void UndoSelectedChanges(out SortedList undoSelectedChanges)
		{
			undoSelectedChanges = new SortedList();


			for (int iRow = 1; iRow <= this.nNextChangeRow;iRow++)
			{
				// Only the exact text "1" counts as ticked. OnCheckBoxClicked treats "0" as
				// unticked as well.
				if (this.gridControl1.get_Cell(iRow,this.nCheckCol).Style.Value == "1")
				{
					string name = this.gridControl1.get_Cell(iRow,this.nNameCol).Style.Value;
					string databankname = this.gridControl1.get_Cell(iRow,this.nDatabankCol).Style.Value;
					string compI = this.gridControl1.get_Cell(iRow,this.nCompoundICol).Style.Value;
					string compJ = this.gridControl1.get_Cell(iRow,this.nCompoundJCol).Style.Value;
					// Rebuilt from the cell text, so the grid cells and the caller's list keys
					// must agree exactly. A row whose key is missing from the list is skipped
					// without notice.
					string key = name + databankname + compI + compJ;
					string field = this.gridControl1.get_Cell(iRow,this.nFieldCol).Style.Value;
					if (myTabChangedProperties.ContainsKey(key))
					{
						IApedPropertyChange apedChangedProperty = (IApedPropertyChange)myTabChangedProperties[key];
						IApedUndoField apedUndoField = new ApedUndoField();
						string strkey = key + field;
						apedUndoField.Key = strkey;
						apedUndoField.ChangeKey = key;
						apedUndoField.Field = field;
						apedUndoField.PropertyName = name;
						apedUndoField.DatabankName = databankname;
                        // The undo entry gets the change's compounds, type and value objects as
                        // they are, not reconstructed from the grid.
                        apedUndoField.Compounds = apedChangedProperty.Compounds;
                        apedUndoField.ApedCompound = apedChangedProperty.ApedCompound;
						apedUndoField.Type = apedChangedProperty.Type;
						apedUndoField.Value = apedChangedProperty.Value;
						undoSelectedChanges.Add(strkey, apedUndoField);
					}

				}
			}	
		}
		/// <summary>
		/// For every undo entry flagged bAdd, also collects the unticked rows with the same
		/// property name. Only rows whose check cell is exactly "" are matched. Entries go into the
		/// list passed in; a row already there is stored once.
		/// </summary>
		public void OnAddUncheckedBinaryParameters(SortedList undoChangedPropertiesAndParameters,
			SortedList undoSelectedBinaryParametersChanges)
		{
			foreach (IApedUndoField undoChangedProperties in undoChangedPropertiesAndParameters.Values)
			{
				if (undoChangedProperties.bAdd)
				{
					string undoPropertyName = undoChangedProperties.PropertyName;
					for (int iRow = 1; iRow <= this.nNextChangeRow;iRow++)
					{
						if (this.gridControl1.get_Cell(iRow,this.nCheckCol).Style.Value == "")
						{
							string name = this.gridControl1.get_Cell(iRow,this.nNameCol).Style.Value;
							if (name == undoPropertyName)
							{
								string databankname = this.gridControl1.get_Cell(iRow,this.nDatabankCol).Style.Value;
								string compI = this.gridControl1.get_Cell(iRow,this.nCompoundICol).Style.Value;
								string compJ = this.gridControl1.get_Cell(iRow,this.nCompoundJCol).Style.Value;
								// Built the same way as in UndoSelectedChanges, so entries from
								// both methods share one key format.
								string key = name + databankname + compI + compJ;
								string field = this.gridControl1.get_Cell(iRow,this.nFieldCol).Style.Value;
								if (myTabChangedProperties.ContainsKey(key))
								{
									IApedPropertyChange apedChangedProperty = (IApedPropertyChange)myTabChangedProperties[key];
									IApedUndoField apedUndoField = new ApedUndoField();
									string strkey = key + field;
									apedUndoField.Key = strkey;
									apedUndoField.ChangeKey = key;
									apedUndoField.Field = field;
									apedUndoField.PropertyName = name;
									apedUndoField.DatabankName = databankname;
                                    apedUndoField.Compounds = apedChangedProperty.Compounds;
                                    apedUndoField.ApedCompound = apedChangedProperty.ApedCompound;
									apedUndoField.Type = apedChangedProperty.Type;
									apedUndoField.Value = apedChangedProperty.Value;
									if (undoSelectedBinaryParametersChanges == null)
									{
										undoSelectedBinaryParametersChanges = new SortedList();
									}
									// Assignment through the indexer replaces an existing entry
									// instead of throwing as Add would, which is why a row already
									// present is stored once.
									undoSelectedBinaryParametersChanges[strkey] = apedUndoField;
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
		/// <summary>
		/// Counts ticked and unticked rows among enabled check cells, then sets the flags. Example:
		/// two rows with "1" and "" give the mixed state (false, false). If no enabled rows exist,
		/// neither flag changes, but CheckBoxClicked is still raised.
		/// </summary>
		private void OnCheckBoxClicked()
		{
			//check if one is checked or if all are unchecked
			bool bChecked = false;
			bool bUnChecked = false;
			for (int i =1; i<= this.nNextChangeRow; i++)
			{
				if (this.gridControl1.get_Cell(i,this.nCheckCol).Style.Enabled == true)
				{
					// Check box
					if (this.gridControl1.get_Cell(i,this.nCheckCol).Style.Value == "1")
					{
						bChecked = true;
					}
					else
					{
						if ((this.gridControl1.get_Cell(i,this.nCheckCol).Style.Value == "") 
							|| (this.gridControl1.get_Cell(i,this.nCheckCol).Style.Value == "0"))
						{
							bUnChecked = true;
						}
					}
				}
			}
			if (bChecked && bUnChecked)
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else if (!bChecked && bUnChecked)
			{
				mybSelectAll = false;
				mybUnSelectAll = true;
			}
			else if (bChecked && !bUnChecked)
			{
				mybSelectAll = true;
				mybUnSelectAll = false;
			}
			if (CheckBoxClicked != null)
				CheckBoxClicked(this,null);
		}

		/// <summary>
		/// Sets the grid to nine data columns and no rows, and writes the header texts into row 0.
		/// Column 1 is made a centred check box on the control colour, and every other column is
		/// disabled.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			this.gridControl1.Param.NumberedColHeaders = false;
			this.gridControl1.Param.NumberedRowHeaders = false;
			this.gridControl1.RowCount = 0;
			this.gridControl1.ColCount = 9;
			SetGridColumnWidth();
			// set column headers 
			int iRow = 0;
			this.gridControl1.get_Cell(iRow,this.nCheckCol).Style.Value = "";
			this.gridControl1.get_Cell(iRow,this.nCategoryCol).Style.Value = "Category";
			this.gridControl1.get_Cell(iRow,this.nCompoundICol).Style.Value = "Compound I";
			this.gridControl1.get_Cell(iRow,this.nCompoundJCol).Style.Value = "Compound J";
			this.gridControl1.get_Cell(iRow,this.nDatabankCol).Style.Value = "Databank";
			this.gridControl1.get_Cell(iRow,this.nNameCol).Style.Value = "Name";
			this.gridControl1.get_Cell(iRow,this.nFieldCol).Style.Value = "Field";
			this.gridControl1.get_Cell(iRow,this.nOldValueCol).Style.Value = "Old Value";
			this.gridControl1.get_Cell(iRow,this.nNewValueCol).Style.Value = "New Value";
			// set range read only
			Stingray.Grid.Style apedStyle    = new Stingray.Grid.Style();
			// Column 1 becomes a centred, greyed check-box column.
			apedStyle.Control        = Stingray.Grid.ControlType.CheckBox;
			apedStyle.HorzAlign      = Stingray.Grid.HorizontalAlignment.Center;
			apedStyle.Interior       = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
			this.gridControl1.SetStyleRange(Stingray.Grid.Range.Cols(1,1),apedStyle);				


			// Set the rest of grid as read only.
			SetReadyOnly(gridControl1.ColCount);
		}
		/// <summary>
		/// Read-only is achieved by Enabled = false. The check-column logic elsewhere uses Enabled
		/// to tell tickable rows apart, so column 1 must stay outside this range.
		/// </summary>
		private void SetReadyOnly(int nCols)
		{

			// Select all content and make it ready only.
            Range wholeRange = Range.Cols(2, nCols);
			Stingray.Grid.Style readonlyStyle = new Stingray.Grid.Style();
			readonlyStyle.Enabled = false;

			this.gridControl1.SetStyleRange(wholeRange,readonlyStyle);
		}
		/// <summary>
		/// Columns 0 and 1 get 15 pixels each. The rest of the client width is split evenly over
		/// the eight columns 2–9 with integer division. Example: a client width of 590 gives (590 −
		/// 30) / 8 = 70 pixels per column.
		/// </summary>
		public void SetGridColumnWidth()
		{
			int iDefaultCheckColWidth = 15;
			this.gridControl1.SetColWidth(0,1,iDefaultCheckColWidth);
			// calculate remaining space
			int idefaultWidth = (this.gridControl1.ClientRectangle.Right 
				- this.gridControl1.ClientRectangle.Left - 2*iDefaultCheckColWidth)/8;
			this.gridControl1.SetColWidth(2,9,idefaultWidth);
		}

		/// <summary>
		/// After a mouse release on the check column of a row with a property name, the tick
		/// summary is recomputed. The header row and rows with an empty name cell, which include
		/// the child rows that AddPendingChange never names, are ignored.
		/// </summary>
		private void gridControl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GridControl gridControl = (GridControl)sender;
			if (gridControl != null)
			{
				Cell cell = gridControl.CurrentCell;
				if (cell != null)
				{
					if (cell.Row <= 0)
					{
						return;
					}
					string name = this.gridControl1.get_Cell(cell.Row,this.nNameCol).Style.Value.ToString();
					if (name != "")
					{
						// check box
						if (cell.Col == this.nCheckCol)
						{
							OnCheckBoxClicked();
						}
						return;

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
		/// The header row is ignored, and a check-column click only clears mybShow. On a named row,
		/// a "+" cell expands and a "-" cell collapses the rows counted in hashPropertyElements.
		/// </summary>
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			if (e.Row <= 0)
			{
				return;
			}
            if (e.Col == this.nCheckCol)
			{
				// user clicked on the check box.
				this.mybShow = false;
				return;
			}

			// check if property name is there.
			string name = this.gridControl1.get_Cell(e.Row,this.nNameCol).Style.Value.ToString();
			if (name != "")
			{
				// Expand element/array or Colapse element/array
				if ((this.gridControl1.get_Cell(e.Row,e.Col).Style.Value == "+"))
				{
					// The row count comes from hashPropertyElements, keyed by change row.
					int bodycount = (int)this.hashPropertyElements[e.Row];
					// Expand element/array
					this.gridControl1.get_Cell(e.Row,e.Col).Style.Value = "-";
					// expand with values
					this.gridControl1.HideRows(e.Row + 1, e.Row + bodycount, false);
					// The Old Value and New Value columns share one set of child rows, so the
					// other column's marker is flipped too, keeping both in step with the visible
					// state.
					if (e.Col == this.nOldValueCol)
					{
						if (this.gridControl1.get_Cell(e.Row,this.nNewValueCol).Style.Value == "+")
						{
						this.gridControl1.get_Cell(e.Row,this.nNewValueCol).Style.Value = "-";
						}
					}
					else if (e.Col == this.nNewValueCol)
					{
						if (this.gridControl1.get_Cell(e.Row,this.nOldValueCol).Style.Value == "+")
						{
							this.gridControl1.get_Cell(e.Row,this.nOldValueCol).Style.Value = "-";
						}
					}
				}
				else if ((this.gridControl1.get_Cell(e.Row,e.Col).Style.Value == "-"))
				{
					int bodycount = (int)this.hashPropertyElements[e.Row];
					// Colapse element/array
					this.gridControl1.get_Cell(e.Row,e.Col).Style.Value = "+";
					// Colapse with values
					this.gridControl1.HideRows(e.Row + 1, e.Row + bodycount, true);
					if (e.Col == this.nOldValueCol)
					{
						if (this.gridControl1.get_Cell(e.Row,this.nNewValueCol).Style.Value == "-")
						{
							this.gridControl1.get_Cell(e.Row,this.nNewValueCol).Style.Value = "+";
						}
					}
					else if (e.Col == this.nNewValueCol)
					{
						if (this.gridControl1.get_Cell(e.Row,this.nOldValueCol).Style.Value == "-")
						{
							this.gridControl1.get_Cell(e.Row,this.nOldValueCol).Style.Value = "+";
						}
					}
				}
			}
		
		}

		/// <summary>
		/// Right-clicking any "+" cell expands every array in the grid, and right-clicking any "-"
		/// cell collapses every one. Other cells do nothing.
		/// </summary>
		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			if (this.gridControl1.get_Cell(e.Row,e.Col).Style.Value == "+")
			{
				// expand all elements/arrays
				for (int iRow = 1; iRow <= this.gridControl1.RowCount; iRow++)
				{
					string name = this.gridControl1.get_Cell(iRow,this.nNameCol).Style.Value.ToString();
					if (name != "")
					{
						int bodycount = (int)this.hashPropertyElements[iRow];
						// The scan starts at column 3, but only the Old Value and New Value
						// columns ever hold "+" or "-". When both hold one, HideRows runs twice on
						// the same rows.
						for (int iCol = 3; iCol <= this.gridControl1.ColCount ; iCol++)
						{
							if (this.gridControl1.get_Cell(iRow,iCol).Style.Value == "+")
							{
								// Expand element/array
								this.gridControl1.get_Cell(iRow,iCol).Style.Value = "-";
								// expand with values
								this.gridControl1.HideRows(iRow + 1, iRow + bodycount, false);
							}
						}
					}
				}
			}
			else if (this.gridControl1.get_Cell(e.Row,e.Col).Style.Value == "-")
			{
				// collapse all elements/arrays
				for (int iRow = 1; iRow <= this.gridControl1.RowCount; iRow++)
				{
					string name = this.gridControl1.get_Cell(iRow,this.nNameCol).Style.Value.ToString();
					if (name != "")
					{
						int bodycount = (int)this.hashPropertyElements[iRow];
						for (int iCol = 3; iCol <= this.gridControl1.ColCount; iCol++)
						{
							if (this.gridControl1.get_Cell(iRow,iCol).Style.Value == "-")
							{
								// collapse element/array
								this.gridControl1.get_Cell(iRow,iCol).Style.Value = "+";
								// collapse with values
								this.gridControl1.HideRows(iRow + 1, iRow + bodycount, true);
							}

						}
					}
				}

			}
		}
		
		/// <summary>
		/// Turns the row's Field label back into an ApedAttributeType and asks GetOldValue for that
		/// field. It returns true only when the value is a string[] or double[], including
		/// one-element arrays that are shown inline. An unmatched label stays Unknown, so
		/// GetOldValue yields null and the result is false.
		/// </summary>
		private bool IsArrayOldValue(int row, out Object oldValue)
		{
			oldValue = null;
			ApedAttributeType apedField = ApedAttributeType.Unknown;

			string name = this.gridControl1.get_Cell(row,this.nNameCol).Style.Value;
			string databankname = this.gridControl1.get_Cell(row,this.nDatabankCol).Style.Value;
			string compI = this.gridControl1.get_Cell(row,this.nCompoundICol).Style.Value;
			string key = name + databankname + compI;
			string field = this.gridControl1.get_Cell(row,this.nFieldCol).Style.Value;
			if (myTabChangedProperties.ContainsKey(key))
			{
				IApedPropertyChange chgProp = (IApedPropertyChange)myTabChangedProperties[key];
				IApedPropertyValue propValue = (IApedPropertyValue)chgProp.Value;
				// change field to enum type
				switch(field)
				{
					case "Value":
						apedField = ApedAttributeType.Value;
						break;
					case "Uncertainty":
						apedField = ApedAttributeType.Uncertainty;
						break;
					case "Source Type":
						apedField = ApedAttributeType.UncertaintySource;
						break;
					case "Data Type":
						apedField = ApedAttributeType.DataSourceType;
						break;
					case "Citation":
						apedField = ApedAttributeType.Citation;
						break;
					case "Note":
						apedField = ApedAttributeType.Note;
						break;
					case "History":
						apedField = ApedAttributeType.History;
						break;
				}
				GetOldValue(propValue,apedField,out oldValue);
				if (oldValue != null)
				{
					if ((oldValue.GetType() == typeof(string[])) || (oldValue.GetType() == typeof(double[])) )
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
        /// Counterpart of IsArrayOldValue for the new value, with a lookup key that includes
        /// compound J as the undo methods use.
        /// </summary>
        private bool IsArrayNewValue(int row, out object newValue)
		{
			newValue = null;
			ApedAttributeType apedField = ApedAttributeType.Unknown;

			string name = this.gridControl1.get_Cell(row,this.nNameCol).Style.Value;
			string databankname = this.gridControl1.get_Cell(row,this.nDatabankCol).Style.Value;
			string compI = this.gridControl1.get_Cell(row,this.nCompoundICol).Style.Value;
			string compJ = this.gridControl1.get_Cell(row,this.nCompoundJCol).Style.Value;
			string key = name + databankname + compI + compJ;
			string field = this.gridControl1.get_Cell(row,this.nFieldCol).Style.Value;
			if (myTabChangedProperties.ContainsKey(key))
			{
				IApedPropertyChange chgProp = (IApedPropertyChange)myTabChangedProperties[key];
				IApedPropertyValue propValue = (IApedPropertyValue)chgProp.Value;
               // change field to enum type
				switch(field)
				{
					case "Value":
						apedField = ApedAttributeType.Value;
						break;
					case "Uncertainty":
						apedField = ApedAttributeType.Uncertainty;
						break;
					case "Source Type":
						apedField = ApedAttributeType.UncertaintySource;
						break;
					case "Data Type":
						apedField = ApedAttributeType.DataSourceType;
						break;
					case "Citation":
						apedField = ApedAttributeType.Citation;
						break;
					case "Note":
						apedField = ApedAttributeType.Note;
						break;
					case "History":
						apedField = ApedAttributeType.History;
						break;
				}
				GetNewValue(propValue,apedField,out newValue);
				if (newValue != null)
				{
					if ((newValue.GetType() == typeof(string[])) || (newValue.GetType() == typeof(double[])) )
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

		private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		#region IApedEdit Members

		/// <summary>
		/// As written, this reports false whatever rows the grid shows. The other IApedEdit members
		/// here do nothing.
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
		/// Always clears nameType to null and reports that the name does not exist.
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
	}
}
