using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The grid is labelled when GridInitialized fires, and rows are only appended after that, so
	/// row 0 always holds the column titles.
	/// </summary>
	public class ApedSubmitBinaryCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxGeneral;
		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Column indices into the grid start at 1, because column 0 is the narrow row-header
		/// column sized in SetGridColumnWidth.
		/// </summary>
		private int nCategoryCol = 1;
		private int nCompoundICol = 2;
		private int nCompoundJCol = 3;
		private int nDatabankCol = 4;
		private int nNameCol = 5;
		private int nFieldCol = 6;
		private int nOldValueCol = 7;
		private int nNewValueCol = 8;
		/// <summary>
		/// Maps a property name to the number of child rows under its main row, as an int, and the
		/// click handlers use it to know how many rows to hide or show. Because the key is the name
		/// alone, changes that share a property name share one entry, and the last count stored
		/// wins.
		/// </summary>
		private Hashtable hashPropertyElements = new System.Collections.Hashtable();
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		private ApedSubmitTabCtl myTabControl;
		private System.Collections.SortedList myTabChangedProperties;
		/// <summary>
		/// Last grid row filled so far, child rows included; 0 means only the header row exists.
		/// </summary>
		private int nNextChangeRow = 0;
		/// <summary>
		/// A value equal to DMISS is displayed as the RMISS text rather than being formatted with
		/// ToString.
		/// </summary>
		private const string RMISS = "0.0";
		private const double DMISS = 0.0;
		
		public ApedSubmitBinaryCtl()
		{
			InitializeComponent();

			gridControl1.Initialize();

			this.textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
		}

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
			this.groupBoxGeneral.Text = "Changes for Values and Information of Binary Parameters";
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
			this.textBoxDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)((System.Windows.Forms.ScrollBars.Vertical | System.Windows.Forms.ScrollBars.Horizontal)));
			this.textBoxDescription.Size = new System.Drawing.Size(584, 74);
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
			this.gridControl1.Size = new System.Drawing.Size(596, 170);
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
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(gridControl1_KeyDown);
			// 
			// ApedSubmitBinaryCtl
			// 
			this.Controls.Add(this.groupBoxGeneral);
			this.Name = "ApedSubmitBinaryCtl";
			this.Size = new System.Drawing.Size(616, 296);
			this.groupBoxGeneral.ResumeLayout(false);
			this.groupBoxDescription.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ctrl+C goes to the base handler, and every other key is marked handled so the grid does
		/// not act on it. Ctrl+V first moves any Unicode text from the clipboard into
		/// GlobalControl.ClipboardData and then clears the system clipboard.
		/// </summary>
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
			{
				base.OnKeyDown(e);
				return;
			}

			e.Handled = true;
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
			{
				if(System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.UnicodeText);
				}
				System.Windows.Forms.Clipboard.Clear();
			}
		}
		public ApedSubmitTabCtl TabControl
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
		/// Includes the hidden child rows, so it can be larger than the number of changes shown.
		/// </summary>
		public int NextChangeRow
		{
			get
			{
				return nNextChangeRow;
			}
		}
		/// <summary>
		/// Rows are appended after nNextChangeRow, which is never reset here, so a second call adds
		/// to the rows already shown.
		/// </summary>
		public void ShowChangedProperties(System.Collections.SortedList tabChangedProperties)
		{
			myTabChangedProperties = tabChangedProperties;
			ShowChangedPropertiesInGrid(myTabChangedProperties);
		}
		/// <summary>
		/// Add and Remove changes get a single Value row, while a Change gets one row per attribute
		/// in its AttributeList. That list must be an ArrayList of ApedAttributeType or the cast
		/// fails. Rows follow the key order of the SortedList.
		/// </summary>
		private void ShowChangedPropertiesInGrid(System.Collections.SortedList tabChangedProperties)
		{
			foreach (IApedPropertyChange apedPropertyChange in tabChangedProperties.Values)
			{
				if (apedPropertyChange.ChangeType == ApedChangeType.Add ||
					apedPropertyChange.ChangeType == ApedChangeType.Remove)
				{
					ApedAttributeType field = ApedAttributeType.Value;
					AddPendingChange(apedPropertyChange, field);
				}
				else
				{
					ArrayList attributeList = (ArrayList) apedPropertyChange.AttributeList;
					foreach (ApedAttributeType field in attributeList)
					{
						AddPendingChange(apedPropertyChange, field);
					}
				}
			}
		}
		/// <summary>
		/// Writes one change for one attribute starting at row nNextChangeRow + 1 and advances
		/// nNextChangeRow past any child rows it reserves. For example, with nNextChangeRow = 3, a
		/// Change whose old value is a double[4] and new value a double[2] gives nRow = 4. Old
		/// values go in rows 5 to 8 and new values in rows 5 and 6, rows 5 to 8 are hidden, and
		/// nNextChangeRow ends at 8.
		/// </summary>
		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			// Incrementing first keeps row 0 for the column titles; the grid grows one row for the
			// main row.
			nNextChangeRow++; 
			gridControl1.RowCount = nNextChangeRow;

			int nRow = nNextChangeRow;
			string strChangeType = "";
			switch (apedPropertyChange.ChangeType)
			{
				case ApedChangeType.Add:
					strChangeType = "Add";
					break;
				case ApedChangeType.Change:
					strChangeType = "Change";
					break;
				case ApedChangeType.Remove:
					strChangeType = "Remove";
					break;
			}
			gridControl1.Cell[nNextChangeRow, nCategoryCol].Style.Value = strChangeType;

			IApedCompound apedCompound = apedPropertyChange.ApedCompound;
			gridControl1.Cell[nNextChangeRow, nCompoundICol].Style.Value = apedCompound.Compound1Name;

			// Compound J is left blank when both names are equal.
			if (apedCompound.Compound2Name != apedCompound.Compound1Name)
				gridControl1.Cell[nNextChangeRow, nCompoundJCol].Style.Value =
					apedCompound.Compound2Name;

			string strDatabank = apedPropertyChange.DatabankName;
			// An empty databank name leaves the cell blank.
			if (strDatabank != "")
				gridControl1.Cell[nNextChangeRow, nDatabankCol].Style.Value = strDatabank;

			gridControl1.Cell[nNextChangeRow, nNameCol].Style.Value =
				apedPropertyChange.PropertyName;
			// Marks the name with a child-row count of 1 unless it already has one; the multi-value
			// branches below overwrite it with the array length.
			if (!this.hashPropertyElements.ContainsKey(apedPropertyChange.PropertyName))
				this.hashPropertyElements[apedPropertyChange.PropertyName] = 1;

			string strField = "";
			switch (field)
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

			gridControl1.Cell[nNextChangeRow, nFieldCol].Style.Value = strField;

			// GetOldValue reads the stored value through this object's PropertyValue, and
			// GetNewValue reads the submitted value from the object itself.
			IApedPropertyValue apedPropertyValue = (IApedPropertyValue)
				apedPropertyChange.Value;
			// Number of child rows reserved under nRow, which ends as the larger array length of
			// the old and new values, or 0 if neither has more than one element.
			int nRow2Rows = 0;
			// An Add has no old value to show; likewise a Remove skips the new value below.
			if (strChangeType != "Add")
			{
				object objOldValue;
				GetOldValue(apedPropertyValue, field, out objOldValue);
				if (objOldValue != null)
				{
					// The type tests are exact, so a value of any other type leaves the cell
					// blank.
					if (objOldValue.GetType() == typeof(string[]))
					{
						string[] strValue = (string[])objOldValue;
						// A single-element array is shown inline on the main row with no marker.
						if (strValue.Length > 1)
						{
							nRow2Rows = strValue.Length;
							// The grid grows to hold one child row per element, with element i
							// going to row nRow + i + 1 and the main row's cell set to "+" to mark
							// the collapsed state.
							gridControl1.RowCount = nRow + nRow2Rows;
							this.hashPropertyElements[apedPropertyChange.PropertyName] = nRow2Rows;

							gridControl1.Cell[nRow, nOldValueCol].Style.Value = "+";
							for (int i = 0; i < strValue.Length; i++)
							{
								gridControl1.Cell[nRow + i + 1, nOldValueCol].Style.Value =
									strValue[i].ToString();
							}
							// The child rows start hidden, so only the "+" marker shows until the
							// user expands it.
							gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, true);
						}
						else
						{
							gridControl1.Cell[nRow, nOldValueCol].Style.Value =
								strValue[0].ToString();
						}
					}
					else if (objOldValue.GetType() == typeof(string))
						gridControl1.Cell[nRow, nOldValueCol].Style.Value =
							objOldValue.ToString();
					else if (objOldValue.GetType() == typeof(double[]))
					{
						double[] dValue = (double[])objOldValue;
						if (dValue.Length > 1)
						{
							nRow2Rows = dValue.Length;
							gridControl1.RowCount = nRow + nRow2Rows;
							this.hashPropertyElements[apedPropertyChange.PropertyName] = nRow2Rows;

							gridControl1.Cell[nRow, nOldValueCol].Style.Value = "+";
							for (int i = 0; i < dValue.Length; i++)
							{
								// Old values equal to DMISS are shown as RMISS; old values have no
								// infinity check, unlike the new values below.
								if (dValue[i] == DMISS)
									gridControl1.Cell[nRow + i + 1, nOldValueCol].Style.Value =
										RMISS;
								else
									gridControl1.Cell[nRow + i + 1, nOldValueCol].Style.Value =
										dValue[i].ToString();
							}
							gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, true);
						}
						else
						{
							if (dValue[0] == DMISS)
								gridControl1.Cell[nRow, nOldValueCol].Style.Value =
									RMISS;
							else
								gridControl1.Cell[nRow, nOldValueCol].Style.Value =
									dValue[0].ToString();
						}
					}
					else if (objOldValue.GetType() == typeof(double))
					{
						double dValue = (double)objOldValue;
						if (dValue == DMISS)
							gridControl1.Cell[nRow, nOldValueCol].Style.Value = RMISS;
						else
							gridControl1.Cell[nRow, nOldValueCol].Style.Value = objOldValue.ToString();
					}
				}
			}

			if (strChangeType != "Remove")
			{
				object objNewValue;
				GetNewValue(apedPropertyValue, field, out objNewValue);
				if (objNewValue != null)
				{
					if (objNewValue.GetType() == typeof(string[]))
					{
						string[] strValue = (string[])objNewValue;
						if (strValue.Length > 1)
						{
							// The grid only grows when the new array is longer than the old one,
							// so both columns share the same child rows. An old double[3] with a
							// new double[5] reserves 5 rows, and the old column leaves its last
							// two empty.
							if (strValue.Length > nRow2Rows)
							{
								nRow2Rows = strValue.Length;
								gridControl1.RowCount = nRow + nRow2Rows;
								this.hashPropertyElements[apedPropertyChange.PropertyName] = nRow2Rows;
							}

							gridControl1.Cell[nRow, nNewValueCol].Style.Value = "+";
							for (int i = 0; i < strValue.Length; i++)
							{
								gridControl1.Cell[nRow + i + 1, nNewValueCol].Style.Value =
									strValue[i].ToString();
							}
							// Hides the full reserved range again, which covers child rows already
							// hidden by the old-value branch.
							gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, true);
						}
						else
						{
							gridControl1.Cell[nRow, nNewValueCol].Style.Value =
								strValue[0].ToString();
						}
					}
					else if (objNewValue.GetType() == typeof(string))
						gridControl1.Cell[nRow, nNewValueCol].Style.Value =
							objNewValue.ToString();
					else if (objNewValue.GetType() == typeof(double[]))
					{
						double[] dValue = (double[])objNewValue;
						if (dValue.Length > 1)
						{
							if (dValue.Length > nRow2Rows)
							{
								nRow2Rows = dValue.Length;
								gridControl1.RowCount = nRow + nRow2Rows;
								this.hashPropertyElements[apedPropertyChange.PropertyName] = nRow2Rows;
							}

							gridControl1.Cell[nRow, nNewValueCol].Style.Value = "+";
							for (int i = 0; i < dValue.Length; i++)
							{
								// A new value of positive infinity leaves its cell blank, and
								// DMISS is shown as RMISS.
								if (dValue[i] == DMISS)
									gridControl1.Cell[nRow + i + 1, nNewValueCol].Style.Value =
										RMISS;
								else if (dValue[i] != System.Double.PositiveInfinity)
									gridControl1.Cell[nRow + i + 1, nNewValueCol].Style.Value =
										dValue[i].ToString();
							}
							gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, true);
						}
						else
						{
							if (dValue[0] == DMISS)
								gridControl1.Cell[nRow, nNewValueCol].Style.Value = RMISS;
							else if (dValue[0] != System.Double.PositiveInfinity)
								gridControl1.Cell[nRow, nNewValueCol].Style.Value =
									dValue[0].ToString();
						}
					}
					else if (objNewValue.GetType() == typeof(double))
					{
						double dValue = (double)objNewValue;
						if (dValue == DMISS)
							gridControl1.Cell[nRow, nNewValueCol].Style.Value = RMISS;
						else if (dValue != System.Double.PositiveInfinity)
							gridControl1.Cell[nRow, nNewValueCol].Style.Value =
								dValue.ToString();
					}
				}
			}

			// Moves past the child rows so the next change starts after them.
			if (nRow2Rows > 0)
				nNextChangeRow += nRow2Rows;
		}
		/// <summary>
		/// Returns null when there is no stored value or the attribute is empty. For the text
		/// attributes Uncertainty, UncertaintySource, DataSourceType, Note and History, an empty
		/// string also counts as absent. Value and Citation are only checked for null, and Note is
		/// read from the Notes property.
		/// </summary>
		private void GetOldValue(IApedPropertyValue apedPropertyValue, 
			ApedAttributeType field, out object oldValue)
		{
			oldValue = null;

			IPropertyValue propertyValue = (IPropertyValue)
				apedPropertyValue.PropertyValue;
			if (propertyValue == null)
				return;
			switch (field)
			{
				case ApedAttributeType.Value:
					if (propertyValue.Value != null)
						oldValue = propertyValue.Value;
					break;
				case ApedAttributeType.Uncertainty:
					if (propertyValue.Uncertainty != null &&
						propertyValue.Uncertainty != "")
						oldValue = propertyValue.Uncertainty;
					break;
				case ApedAttributeType.UncertaintySource:
					if (propertyValue.UncertaintySource != null &&
						propertyValue.UncertaintySource != "")
						oldValue = propertyValue.UncertaintySource;
					break;
				case ApedAttributeType.DataSourceType:
					if (propertyValue.DataSourceType != null &&
						propertyValue.DataSourceType != "")
						oldValue = propertyValue.DataSourceType;
					break;
				case ApedAttributeType.Citation:
					if (propertyValue.Citation != null)
						oldValue = propertyValue.Citation;
					break;
				case ApedAttributeType.Note:
					if (propertyValue.Notes != null &&
						propertyValue.Notes != "")
						oldValue = propertyValue.Notes;
					break;
				case ApedAttributeType.History:
					if (propertyValue.History != null &&
						propertyValue.History != "")
						oldValue = propertyValue.History;
					break;
			}
		}

		/// <summary>
		/// Unlike GetOldValue, only null is treated as absent here, so an empty string comes back
		/// as "" and fills the new-value cell with empty text. A null apedPropertyValue also yields
		/// null.
		/// </summary>
		private void GetNewValue(IApedPropertyValue apedPropertyValue, 
			ApedAttributeType field, out object newValue)
		{
			newValue = null;
			if (apedPropertyValue == null)
				return;
			switch (field)
			{
				case ApedAttributeType.Value:
					if (apedPropertyValue.Value != null)
						newValue = apedPropertyValue.Value;
					break;
				case ApedAttributeType.Uncertainty:
					if (apedPropertyValue.Uncertainty != null)
						newValue = apedPropertyValue.Uncertainty;
					break;
				case ApedAttributeType.UncertaintySource:
					if (apedPropertyValue.UncertaintySource != null)
						newValue = apedPropertyValue.UncertaintySource;
					break;
				case ApedAttributeType.DataSourceType:
					if (apedPropertyValue.DataSourceType != null)
						newValue = apedPropertyValue.DataSourceType;
					break;
				case ApedAttributeType.Citation:
					if (apedPropertyValue.Citation != null)
						newValue = apedPropertyValue.Citation;
					break;
				case ApedAttributeType.Note:
					if (apedPropertyValue.Note != null)
						newValue = apedPropertyValue.Note;
					break;
				case ApedAttributeType.History:
					if (apedPropertyValue.History != null)
						newValue = apedPropertyValue.History;
					break;
			}
		}
		/// <summary>
		/// Resets the grid to no data rows and eight columns, sizes them, writes the titles into
		/// row 0, and then disables editing on columns 2 to 8.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			gridControl1.RowCount = 0;
			gridControl1.ColCount = 8;

			SetGridColumnWidth();

			int nRow = 0;
			gridControl1.Cell[nRow, nCategoryCol].Style.Value = "Category";
			gridControl1.Cell[nRow, nCompoundICol].Style.Value = "Compound I";
			gridControl1.Cell[nRow, nCompoundJCol].Style.Value = "Compound J";
			gridControl1.Cell[nRow, nDatabankCol].Style.Value = "Databank";
			gridControl1.Cell[nRow, nNameCol].Style.Value = "Name";
			gridControl1.Cell[nRow, nFieldCol].Style.Value = "Field";
			gridControl1.Cell[nRow, nOldValueCol].Style.Value = "Old Value";
			gridControl1.Cell[nRow, nNewValueCol].Style.Value = "New Value";

			SetReadyOnly(gridControl1.ColCount);
		}
		/// <summary>
		/// Disables columns 2 through nCols with one shared Style, leaving column 1, the Category
		/// column, enabled.
		/// </summary>
		private void SetReadyOnly(int nCols)
		{
			Range range = Range.Cols(2, nCols);
			Style style = new Style();
			style.Enabled = false;
			gridControl1.SetStyleRange(range, style);
		}
		/// <summary>
		/// Column 0 is fixed at 15 pixels, and columns 1 to 8 split the client width minus twice
		/// that amount using integer division. For a client width of 600, each column gets (600 -
		/// 30) / 8 = 71 pixels.
		/// </summary>
		public void SetGridColumnWidth()
		{
			int nWidthCol0 = 15;
			gridControl1.SetColWidth(0, 0, nWidthCol0);

			int nWidth = (this.gridControl1.ClientRectangle.Right - this.gridControl1.ClientRectangle.Left - 2 * nWidthCol0 )/8;	
			gridControl1.SetColWidth(1, 8, nWidth );
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}
		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
		}

		/// <summary>
		/// Only main rows carry a property name, so clicks on the header row or on child rows do
		/// nothing. Clicking a "+" shows the child rows and sets it to "-", while clicking a "-"
		/// hides them and sets it back. The marker in the other value column is switched to match,
		/// so both columns show the same state for the shared child rows.
		/// </summary>
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			if (e.Row <= 0)
				return;
			string strName = gridControl1.Cell[e.Row, nNameCol].Style.Value.ToString();
			if (strName != "")
			{
				if (gridControl1.Cell[e.Row, e.Col].Style.Value == "+" ||
					gridControl1.Cell[e.Row, e.Col].Style.Value == "-" )
				{
					// The row count comes from the name's entry in hashPropertyElements, which
					// AddPendingChange always creates for a named row.
					int nRow2Rows = (int)this.hashPropertyElements[strName];
					if (gridControl1.Cell[e.Row, e.Col].Style.Value == "+")
					{
						gridControl1.Cell[e.Row, e.Col].Style.Value = "-";
						gridControl1.HideRows(e.Row + 1, e.Row + nRow2Rows, false);
						if (e.Col == this.nOldValueCol)
						{
							if (gridControl1.Cell[e.Row, this.nNewValueCol].Style.Value == "+")
								gridControl1.Cell[e.Row, this.nNewValueCol].Style.Value = "-";
						}
						else if (e.Col == this.nNewValueCol)
						{
							if (gridControl1.Cell[e.Row, this.nOldValueCol].Style.Value == "+")
								gridControl1.Cell[e.Row, this.nOldValueCol].Style.Value = "-";
						}
					}
					else if (gridControl1.Cell[e.Row, e.Col].Style.Value == "-")
					{
						gridControl1.Cell[e.Row, e.Col].Style.Value = "+";
						gridControl1.HideRows(e.Row + 1, e.Row + nRow2Rows, true);
						if (e.Col == this.nOldValueCol)
						{
							if (gridControl1.Cell[e.Row, this.nNewValueCol].Style.Value == "-")
								gridControl1.Cell[e.Row, this.nNewValueCol].Style.Value = "+";
						}
						else if (e.Col == this.nNewValueCol)
						{
							if (gridControl1.Cell[e.Row, this.nOldValueCol].Style.Value == "-")
								gridControl1.Cell[e.Row, this.nOldValueCol].Style.Value = "+";
						}
					}
				}
			}
		}

		/// <summary>
		/// Right-clicking any "+" expands every collapsed group in the grid, and right-clicking any
		/// "-" collapses every expanded group. Each named row is scanned from column 3 onward, so
		/// both value columns are covered. When both columns of a row carry a marker, HideRows runs
		/// twice over the same range with the same result.
		/// </summary>
		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			if (gridControl1.Cell[e.Row, e.Col].Style.Value == "+")
			{
				for (int nRow = 1; nRow <= gridControl1.RowCount; nRow++)
				{
					string strName = gridControl1.Cell[nRow, nNameCol].Style.Value.ToString();
					if (strName != "")
					{
						int nRow2Rows = (int)this.hashPropertyElements[strName];
						for (int nCol = 3; nCol <= gridControl1.ColCount; nCol++)
						{
							if (gridControl1.Cell[nRow, nCol].Style.Value == "+")
							{
								gridControl1.Cell[nRow, nCol].Style.Value = "-";
								gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, false);
							}
						}
					}
				}
			}
			else if (gridControl1.Cell[e.Row, e.Col].Style.Value == "-")
			{
				for (int nRow = 1; nRow <= gridControl1.RowCount; nRow++)
				{
					string strName = gridControl1.Cell[nRow, nNameCol].Style.Value.ToString();
					if (strName != "")
					{
						int nRow2Rows = (int)this.hashPropertyElements[strName];
						for (int nCol = 3; nCol <= gridControl1.ColCount; nCol++)
						{
							if (gridControl1.Cell[nRow, nCol].Style.Value == "-")
							{
								gridControl1.Cell[nRow, nCol].Style.Value = "+";
								gridControl1.HideRows(nRow + 1, nRow + nRow2Rows, true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// These handlers are wired to grid events in InitializeComponent and must exist for that
		/// wiring to compile; they take no action.
		/// </summary>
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

		/// <summary>
		/// Wired to the description box in InitializeComponent; typing in the box triggers nothing
		/// in this control.
		/// </summary>
		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
