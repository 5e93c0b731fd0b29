/*
 * Shows a tab's pending property changes as rows of a five-column grid (category, name, field, old
 * value, new value) and lets the user expand rows that carry several new values.
 * ShowChangedProperties clears the grid and walks the sorted list of changes, calling
 * AddPendingChange once per row-producing attribute. AddPendingChange appends rows through the
 * shared nNextChangeRow counter. For a list of new values it adds hidden child rows and records
 * their count in myHashPropertyElements under the change key. The left-click handler reads that
 * count back to show or hide the child rows when a '+' or '-' cell is clicked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;
using Stingray.Utilities;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// User Control of APED Tabs P-XML data property data
	/// </summary>
	public class ApedSubmitGeneralCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxGeneral;
		private Stingray.Grid.GridControl gridControl1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private BelneLia.APED.Controls.ApedSubmitTabCtl myTabControl;
		/// <summary>
		/// Last list passed to ShowChangedProperties; it is kept after the grid has been filled
		/// from it.
		/// </summary>
		private SortedList myTabChangedProperties;
		/// <summary>
		/// Maps a change key to the number of hidden child rows written under its '+' row; the
		/// click handler casts the entry to int, so a '+' row needs an entry for its key.
		/// </summary>
		private Hashtable myHashPropertyElements = new Hashtable();
		/// <summary>
		/// Index of the last grid row written; 0 means only the header row is in use, and
		/// AddPendingChange advances it before writing each row.
		/// </summary>
		private int nNextChangeRow;

		/// <summary>
		/// Column 0 is a narrow spacer (see SetGridColumnWidth); data columns run from 1 to 5 and
		/// match the header labels written in GridInitialized.
		/// </summary>
		private int nCategoryCol	= 1;
		private int nNameCol		= 2;
		private int nFieldCol		= 3;
		private int nOldValueCol	= 4;
		private int nNewValueCol	= 5;

		public ApedSubmitGeneralCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent, by which point the GridInitialized handler is
			// already attached.
			gridControl1.Initialize();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are disposed only on an explicit Dispose; the finalizer path
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		} // Dispose()


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxGeneral
			// 
			this.groupBoxGeneral.Controls.Add(this.gridControl1);
			this.groupBoxGeneral.Location = new System.Drawing.Point(0, 0);
			this.groupBoxGeneral.Name = "groupBoxGeneral";
			this.groupBoxGeneral.Size = new System.Drawing.Size(608, 288);
			this.groupBoxGeneral.TabIndex = 0;
			this.groupBoxGeneral.TabStop = false;
			this.groupBoxGeneral.Text = "Changes for Identifiers, Global and Unary Properties, and Interaction Parameters";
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
			this.gridControl1.Size = new System.Drawing.Size(596, 264);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
			this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
			this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
			this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
			this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
			this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
			this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
			this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
			this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
			this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
			// 
			// ApedSubmitGeneralCtl
			// 
			this.Controls.Add(this.groupBoxGeneral);
			this.Name = "ApedSubmitGeneralCtl";
			this.Size = new System.Drawing.Size(616, 296);
			this.groupBoxGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		} // InitializeComponent()
		#endregion


		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{

			// Ctrl+C is passed to the user control's own OnKeyDown and returns before e.Handled is
			// set, leaving the key unhandled.
			if (e.Control && e.KeyCode == Keys.C)
			{
				//The base class originally ignores all the control keys, i.e Ctrl+keyDown, Ctrl+keyLeft, Ctrl+A etc...
				//Here we make sure only Ctrl+C will work.
				base.OnKeyDown(e);
				return;
			}

			//Ignore all the other keys
			e.Handled = true;

			// Ctrl+V never pastes into the grid: any Unicode text is moved into
			// GlobalControl.ClipboardData, and the system clipboard is then cleared even when it
			// held no text.
			if (e.Control && e.KeyCode == Keys.V)
			{
				if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}

				//Empty the clipboard so we don't allow paste any where else
				Clipboard.Clear();
				return;
			}
		}

		#region Class Properties
		/// <summary>
		/// Property to get/set handle to main tab control.
		/// </summary>
		public ApedSubmitTabCtl TabControl
		{
			get { return myTabControl;}
			set {myTabControl=value;}
		} // TabControl{}

		public int NextChangeRow
		{
			get {return nNextChangeRow;}
		}
		#endregion Class Properties

		/// <summary>
		/// Rebuilds the grid from scratch: the counter and RowCount are reset to 0 first, so new
		/// rows start at row 1 under the header.
		/// </summary>
		public void ShowChangedProperties(SortedList tabChangedProperties)
		{
			nNextChangeRow = 0;
			gridControl1.RowCount = 0;

			myTabChangedProperties = tabChangedProperties;

			ShowChangedPropertiesInGrid(myTabChangedProperties);

		} // ShowChangedProperties()

		private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
		{

			// A SortedList yields its values in key order, so the rows appear sorted by key.
			foreach (IApedPropertyChange pendingChange in tabChangedProperties.Values)
			{

				//No attribute can be specified for an "add" pending change. Assign it to "Name" just for the sake of passing a valid value to AddPendingChange.
				//Name field is shown with an empty name. So no valuable info will be lost.
                if (pendingChange.ChangeType == ApedChangeType.Add || pendingChange.ChangeType == ApedChangeType.Remove)
                {
                    ApedAttributeType attributeType = ApedAttributeType.Name;
                    AddPendingChange(pendingChange, attributeType);
                }
                else
                {
					// A Change gets one row per listed attribute; for example, Name and
					// Description give two rows with the same key.
					ArrayList attrList = (ArrayList)pendingChange.AttributeList;

					foreach (ApedAttributeType attributeType in attrList)
					{
						AddPendingChange(pendingChange, attributeType);
					}
                }
			}

		} // ShowChangedPropertiesInGrid{}

		/// <summary>
		/// Appends one row, or a '+' row plus hidden children, after the current last row. It can
		/// be called outside ShowChangedProperties, and NextChangeRow then reports the last row it
		/// filled.
		/// </summary>
		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			nNextChangeRow++;
			gridControl1.RowCount = nNextChangeRow;
			int nBaseChangeRow = nNextChangeRow;

			//Category
			string strCategory = "";
			switch (apedPropertyChange.ChangeType)
			{
				case ApedChangeType.Add:
					strCategory = "Add";
					break;
				case ApedChangeType.Change:
					strCategory = "Change";
					break;
				case ApedChangeType.Remove:
					strCategory = "Remove";
					break;
				default:
					break;
			}

            // A Value row is always listed under Add, whatever the change type.
            if (field == ApedAttributeType.Value)
            {
                strCategory = "Add";
            }
			
			gridControl1[nNextChangeRow, nCategoryCol].Style.Value = strCategory;
			
			//Name
			gridControl1[nNextChangeRow, nNameCol].Style.Value = apedPropertyChange.Key;

			//Field
			string strField = "";
			// Label, Units and Value only set the field text here; the old-value lookup below
			// fills nothing for them.
			switch (field)
			{
				case ApedAttributeType.Name:
					if (apedPropertyChange.ChangeType == ApedChangeType.Change)
					{
						strField = "Name";
					}
					break;
				case ApedAttributeType.Description:
					strField = "Description";
					break;
				case ApedAttributeType.Label:
					strField = "Label";
					break;
				case ApedAttributeType.Units:
					strField = "Units";
					break;
				case ApedAttributeType.Value:
					strField = "Value";
					break;
			}
			gridControl1[nNextChangeRow, nFieldCol].Style.Value = strField;

			//Old Value
			IApedProperty apedPropertyOld = (IApedProperty)apedPropertyChange.Value;
			String strOldValue = "";
			// bIdentifier decides how the wrapped Property is cast. Old Name and Description are
			// read from that wrapped object, while the new values below are read from the wrapper
			// itself.
			if (apedPropertyOld.bIdentifier)
			{
				IIdentifier identifier = (IIdentifier)apedPropertyOld.Property;
				switch (field)
				{
					case ApedAttributeType.Name:
						if (apedPropertyChange.ChangeType == ApedChangeType.Change)
						{
							strOldValue = identifier.Name;
						}
						break;
					case ApedAttributeType.Description:
						strOldValue = identifier.Description;
						break;
					} // case
				} // if identifier
			else
			{
				IProperty property = (IProperty)apedPropertyOld.Property;
				switch (field)
				{
					case ApedAttributeType.Name:
						if (apedPropertyChange.ChangeType == ApedChangeType.Change)
						{
							strOldValue = property.Name;
						}
						break;
					case ApedAttributeType.Description:
						strOldValue = property.Description;
						break;
					} // case
			}

			gridControl1[nNextChangeRow, nOldValueCol].Style.Value = strOldValue;

			//New Value
			string strNewValue = "";
			ArrayList apedNewValues = null;
			switch (field)
			{
				case ApedAttributeType.Name:
					if (apedPropertyChange.ChangeType == ApedChangeType.Change)
					{
						strNewValue = apedPropertyOld.Name;
					}
					break;
				case ApedAttributeType.Description:
					strNewValue = apedPropertyOld.Description;
					break;
				case ApedAttributeType.Value:
					if (apedPropertyOld.NewValues != null)
					{
						apedNewValues = (ArrayList)apedPropertyOld.NewValues;
					}
					break;
			}

			if (apedNewValues == null)
			{
				gridControl1[nNextChangeRow, nNewValueCol].Style.Value = strNewValue;
			}
			else
			{
				// A single value is shown inline; two or more become an expandable group.
				if (apedNewValues.Count == 1)
				{
					gridControl1[nNextChangeRow, nNewValueCol].Style.Value = apedNewValues[0].ToString();
				}
				else
				{
					// Example: base row 1 with three values sets RowCount to 4, writes '+' in row
					// 1 and the values in rows 2 to 4, moves nNextChangeRow to 4, stores 3 for the
					// key and hides rows 2 to 4. An empty list also takes this path, leaving a '+'
					// with no child rows.
					gridControl1.RowCount = nBaseChangeRow + apedNewValues.Count;
										
					gridControl1[nBaseChangeRow, nNewValueCol].Style.Value = "+";
					for (int i=0; i<apedNewValues.Count; i++)
					{
						gridControl1[nBaseChangeRow+i+1, nNewValueCol].Style.Value = apedNewValues[i].ToString();
					}
										
					nNextChangeRow += apedNewValues.Count;
					myHashPropertyElements[apedPropertyChange.Key] = apedNewValues.Count;
					gridControl1.HideRows(nBaseChangeRow+1, nBaseChangeRow+apedNewValues.Count, true);
				}
			}

		} // AddPendingChange()


		/// <summary>
		/// Replaces the designer's 30-by-30 size with no data rows and five columns, then writes
		/// the labels into row 0, which the click handler treats as the header.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			gridControl1.RowCount = 0;
			gridControl1.ColCount = 5;

			SetGridColumnWidth();

			int nRow = 0;
			gridControl1[nRow, nCategoryCol].Style.Value	= "Category";
			gridControl1[nRow, nNameCol].Style.Value		= "Name";
			gridControl1[nRow, nFieldCol].Style.Value		= "Field";
			gridControl1[nRow, nOldValueCol].Style.Value	= "Old Value";
			gridControl1[nRow, nNewValueCol].Style.Value	= "New Value";
		}

		public void SetGridColumnWidth()
		{
			int nWidth = 15;
			gridControl1.SetColWidth(0, 0, nWidth);

			// Example: a client width of 590 gives (590 - 15) / 5 = 115 pixels per data column;
			// integer division drops any remainder.
			int nColWidth = (gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - nWidth)/5;
			gridControl1.SetColWidth(1, 5, nColWidth);
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
		}

		/// <summary>
		/// A '+' becomes '-' and shows rows e.Row+1 to e.Row+count; a '-' does the reverse. The
		/// matching marker in the other value column is flipped as well. The count comes from
		/// myHashPropertyElements, looked up by the name in the clicked row.
		/// </summary>
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			//Don't need to process the header
			if (e.Row <= 0)
			{
				return;
			}

			// Rows with an empty name cell are skipped, so only rows that carry a key can toggle a
			// group.
			string strName = gridControl1[e.Row, nNameCol].Style.Value.ToString();
			if (strName != "")
			{
				if (gridControl1[e.Row, e.Col].Style.Value=="+" || gridControl1[e.Row, e.Col].Style.Value=="-")
				{		
					int nRows = (int)myHashPropertyElements[strName];
					if (gridControl1[e.Row, e.Col].Style.Value=="+")
					{
						gridControl1[e.Row, e.Col].Style.Value="-";
						gridControl1.HideRows(e.Row+1, e.Row+nRows, false);

						if (e.Col == nOldValueCol)
						{
							if (gridControl1[e.Row, nNewValueCol].Style.Value=="+")
							{
								gridControl1[e.Row, nNewValueCol].Style.Value="-";
							}
						}
						else if (e.Col == nNewValueCol)
						{
							if (gridControl1[e.Row, nOldValueCol].Style.Value=="+")
							{
								gridControl1[e.Row, nOldValueCol].Style.Value="-";
							}
						}
					}
					else if (gridControl1[e.Row, e.Col].Style.Value=="-") // Column can be minimized by clicking the corresponding cells
					{
						gridControl1[e.Row, e.Col].Style.Value="+";
						gridControl1.HideRows(e.Row+1, e.Row+nRows, true);
						if (e.Col == nOldValueCol)
						{
							if (gridControl1[e.Row, nNewValueCol].Style.Value=="-")
							{
								gridControl1[e.Row, nNewValueCol].Style.Value="+";
							}
						}
						else if (e.Col == nNewValueCol)
						{
							if (gridControl1[e.Row, nOldValueCol].Style.Value=="-")
							{
								gridControl1[e.Row, nOldValueCol].Style.Value="+";
							}
						}
					}
				}
			}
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


	} // ApedSubmitGeneralCtl
}
