using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedSubmitPairCtl.
	/// </summary>
	public class ApedSubmitPairCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxGeneral;
		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;

		private ApedSubmitTabCtl myTabControl = null;
		private SortedList myTabChangedProperties = null;
		private int nNextChangeRow = 0;

		private int nCategoryCol = 1;
		private int nCompoundICol = 2;
		private int nCompoundJCol = 3;
		private int nDatabankCol = 4;
		private int nNameCol = 5;
		private int nFieldCol = 6;
		private int nOldValueCol = 7;
		private int nNewValueCol = 8;

		private Hashtable hashPropertyElements = new Hashtable();

		/// <summary>
		/// RMISS is the display text for a value equal to DMISS.
		/// </summary>
		private const string RMISS = "0.0";
		private const double DMISS = 0.0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ApedSubmitPairCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			gridControl1.Initialize();
			// The description box is given the control background colour.
			textBoxDescription.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// 资源释放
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
            this.groupBoxGeneral.Text = "Changes for Values and Information of Pair Parameters";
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
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // ApedSubmitPairCtl
            // 
            this.Controls.Add(this.groupBoxGeneral);
            this.Name = "ApedSubmitPairCtl";
            this.Size = new System.Drawing.Size(616, 296);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C is passed on so copying from the grid still works. Every other key is marked
			// handled below, so the grid does not act on it.
			if (((e.Control) && (e.KeyCode == Keys.C)) == true)
			{
				base.OnKeyDown(e);
				return;
			}

			e.Handled = true;

			// On Ctrl+V the clipboard text is moved into GlobalControl.ClipboardData and the
			// clipboard is then cleared, so the grid has nothing to paste.
			if (((e.Control) && (e.KeyCode == Keys.V)) == true)
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}
				Clipboard.Clear();
			}
		}

		/// <summary>
		/// Get or set this control's owner TabControl
		/// </summary>
		public ApedSubmitTabCtl TabControl
		{
			get {return myTabControl;}
			set {myTabControl = value;}
		}

		/// <summary>
		/// Get the value of the next row in GridControl for change
		/// </summary>
		public int NextChangeRow
		{
			get {return nNextChangeRow;}
		}

		/// <summary>
		/// Show all the property change in the control
		/// </summary>
		/// <param name="tabChangedProperties">SortedList of Changed Properties</param>
		public void ShowChangedProperties(SortedList tabChangedProperties)
		{
			myTabChangedProperties = tabChangedProperties;

			ShowChangedPropertiesInGrid(myTabChangedProperties);
		}

		/// <summary>
		/// Show all the property change in GridControl
		/// </summary>
		/// <param name="tabChangedProperties">SortedList of Changed Properties</param>
		private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
		{
			foreach (IApedPropertyChange apedPropertyChange in tabChangedProperties.Values)
			{
				// Add and Remove changes take a single Value row. Change entries take one row per
				// attribute in their AttributeList.
				if ((apedPropertyChange.ChangeType == ApedChangeType.Add) || (apedPropertyChange.ChangeType == ApedChangeType.Remove))
				{
					ApedAttributeType attributeValue = ApedAttributeType.Value;

					AddPendingChange(apedPropertyChange, attributeValue);
				}
				else
				{
					// AttributeList must be an ArrayList whose items are ApedAttributeType values,
					// or the cast and the loop throw.
					ArrayList attributeLists = (ArrayList)apedPropertyChange.AttributeList;

					foreach (ApedAttributeType field in attributeLists)
					{
						AddPendingChange(apedPropertyChange, field);
					}
				}
			}
		}

		/// <summary>
		/// Add one new change in GridControl
		/// </summary>
		/// <param name="apedPropertyChange">IApedPropertyChange</param>
		/// <param name="field">A attribute of this apedPropertyChange</param>
		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			// The row counter is advanced first so that this change's header row is always one
			// past the last row already used, including any hidden element rows of earlier
			// changes.
			nNextChangeRow++;
			gridControl1.RowCount = nNextChangeRow;
			// The header row is kept here because element rows are placed beneath it and row
			// counts are measured from it, while nNextChangeRow itself only moves on at the end of
			// the method.
			int tempNextChangeRow = nNextChangeRow;

			// For Category column
			// Value should be Add, Change or Remove
			string strVerb = "";
			switch (apedPropertyChange.ChangeType)
			{
				case ApedChangeType.Add:
					strVerb = "Add";
					break;
				case ApedChangeType.Change:
					strVerb = "Change";
					break;
				case ApedChangeType.Remove:
					strVerb = "Remove";
					break;
			}
			gridControl1.get_Cell(nNextChangeRow, nCategoryCol).Style.Value = strVerb;

			// For Compound I and Compound J columns
			// Value is from IApedCompound objects
			IApedCompound apedCompound = apedPropertyChange.ApedCompound;
			gridControl1.get_Cell(nNextChangeRow, nCompoundICol).Style.Value = apedCompound.Compound1Name;
			gridControl1.get_Cell(nNextChangeRow, nCompoundJCol).Style.Value = apedCompound.Compound2Name;

			// For Databank column
			// Value is only shown when it is not empty
			string strDatabank = apedPropertyChange.DatabankName;
			// An empty databank name leaves the cell blank.
			if (strDatabank != "")
			{
				gridControl1.get_Cell(nNextChangeRow, nDatabankCol).Style.Value = strDatabank;
			}

			// For Name column
			// Value is parameter name for some data
			gridControl1.get_Cell(nNextChangeRow, nNameCol).Style.Value = apedPropertyChange.PropertyName;
			// This count is keyed by property name alone; the default of 1 is only stored when no
			// count exists yet for that name. The click handlers expand or collapse exactly this
			// many rows under a "+" or "-" cell.
			if (!hashPropertyElements.ContainsKey(apedPropertyChange.PropertyName))
			{
				hashPropertyElements[apedPropertyChange.PropertyName] = 1;//记录组数据个数
			}

			// For Field column
			// Value is a attribute for apedPropertyChange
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
			gridControl1.get_Cell(nNextChangeRow, nFieldCol).Style.Value = strField;

			// For the column "Old Value" and "New Value"
			IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
			int numElement = 0;

			// For the column "Old Value"
			if (strVerb != "Add")
			{
				object oldPropertyValue = null;
				GetOldValue(apedPropertyValue, field, out oldPropertyValue);

				if ((oldPropertyValue != null))
				{
					if (oldPropertyValue.GetType() == typeof(string[]))
					{
						string[] valuesString = (string[]) oldPropertyValue;

						// An array with more than one element collapses behind a "+" in the header
						// row, with one element per row below. Arrays that reach this point must
						// have at least one element, because the else branch reads index 0.
						if (valuesString.Length > 1)
						{
							numElement = valuesString.Length;
							gridControl1.RowCount = tempNextChangeRow + numElement;
							// The element count replaces the default of 1, so expanding this
							// header shows every element row.
							hashPropertyElements[apedPropertyChange.PropertyName] = numElement;//更改该容器内存储的参数字段个数

							// For old value arrays field columns
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = "+";//设置参数字段
							for (int i = 0; i < valuesString.Length; i++)
							{
								gridControl1.get_Cell(tempNextChangeRow + i + 1, nOldValueCol).Style.Value = valuesString[i].ToString();//参数字段的值
							}

							// Hide all the rows for the column, these rows will be show if click "+"
							gridControl1.HideRows(tempNextChangeRow + 1, tempNextChangeRow + numElement, true);
						}
						else
						{
							// For the column of the old value string array with one element, show the value itself
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = valuesString[0].ToString();
						}
					}
					else if (oldPropertyValue.GetType() == typeof(string))
					{
						// For the column of the old value string
						gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = oldPropertyValue.ToString();
					}
					else if (oldPropertyValue.GetType() == typeof(double[]))
					{
						double[] valuesDouble = (double[]) oldPropertyValue;

						if (valuesDouble.Length > 1)
						{
							numElement = valuesDouble.Length;
							gridControl1.RowCount = tempNextChangeRow + numElement;
							hashPropertyElements[apedPropertyChange.PropertyName] = numElement;

							// For the column of old value double array
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = "+";
							for (int i = 0; i < valuesDouble.Length; i++)
							{
								// A zero value is written as the fixed text RMISS instead of
								// double.ToString(), so zeros always read "0.0".
								if (valuesDouble[i] == DMISS)
								{
									gridControl1.get_Cell(tempNextChangeRow + i + 1, nOldValueCol).Style.Value = RMISS;
								}
								else
								{
									gridControl1.get_Cell(tempNextChangeRow + i + 1, nOldValueCol).Style.Value = valuesDouble[i].ToString();
								}
							}

							// Hide all the rows for the column, these rows will be show if click "+"
							gridControl1.HideRows(tempNextChangeRow + 1, tempNextChangeRow + numElement, true);
						}
						else if (valuesDouble[0] == DMISS)
						{
							// For the column of the old value double array with one element, show the value itself
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = RMISS;
						}
						else
						{
							// For the column of old value double array with one element, show the value itself
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = valuesDouble[0].ToString();
						}
					}
					else if (oldPropertyValue.GetType() == typeof(double))
					{
						// For the column of old value double
						double doubleValue = (double)oldPropertyValue;
						if (doubleValue == DMISS)
						{
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = RMISS;
						}
						else
						{
							gridControl1.get_Cell(tempNextChangeRow, nOldValueCol).Style.Value = oldPropertyValue.ToString();
						}
					}						
				}
			}

			// For the column of "New Value"
			if (strVerb != "Remove")
			{
				object newPropertyValue = null;
				GetNewValue(apedPropertyValue, field, out newPropertyValue);

				if ((newPropertyValue != null))
				{
					if (newPropertyValue.GetType() == typeof(string[]))
					{
						string[] valuesString = (string[]) newPropertyValue;

						if (valuesString.Length > 1)
						{
							// The row block grows only when the new array is longer than the old
							// one, so the block always covers the longer of the two arrays. The
							// shorter column leaves its extra rows blank.
							if (valuesString.Length > numElement)
							{
								numElement = valuesString.Length;
								gridControl1.RowCount = tempNextChangeRow + numElement;
								hashPropertyElements[apedPropertyChange.PropertyName] = numElement;
							}

							// For the column of new value string array
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = "+";
							for (int i = 0; i < valuesString.Length; i++)
							{
								gridControl1.get_Cell(tempNextChangeRow + i + 1, nNewValueCol).Style.Value = valuesString[i].ToString();
							}

							// Hide all the rows for the column, these rows will be show if click "+"
							gridControl1.HideRows(tempNextChangeRow + 1, tempNextChangeRow + numElement, true);
						}
						else
						{
							// For the column of new value string array with one element, show the value itself
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = valuesString[0].ToString();
						}
					}
					else if (newPropertyValue.GetType() == typeof(string))
					{
						// For the column of new value string
						gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = newPropertyValue.ToString();
					}
					else if (newPropertyValue.GetType() == typeof(double[]))
					{
						double[] valuesDouble = (double[]) newPropertyValue;

						if (valuesDouble.Length > 1)
						{
							if (valuesDouble.Length > numElement)
							{
								numElement = valuesDouble.Length;
								gridControl1.RowCount = tempNextChangeRow + numElement;
								hashPropertyElements[apedPropertyChange.PropertyName] = numElement;
							}

							// For the column of new value double array
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = "+";
							for (int i = 0; i < valuesDouble.Length; i++)
							{
								if (valuesDouble[i] == DMISS)
								{
									gridControl1.get_Cell(tempNextChangeRow + i + 1,nNewValueCol).Style.Value = RMISS;
								}
								else if(valuesDouble[i] != -DMISS)  // Double says -0.0 == 0.0  good grief
								{
									gridControl1.get_Cell(tempNextChangeRow + i + 1, nNewValueCol).Style.Value = valuesDouble[i].ToString();
								}
							}

							// Hide all the rows for the column, these rows will be show if click "+"
							gridControl1.HideRows(tempNextChangeRow + 1, tempNextChangeRow + numElement, true);
						}
						else if (valuesDouble[0] == DMISS)
						{
							// For the column of new value double array with one element, show the value itself
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = RMISS;
						}
						else if(valuesDouble[0] != -DMISS)  // Double says -0.0 == 0.0  good grief
						{
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = valuesDouble[0].ToString();
						}
					}
					else if (newPropertyValue.GetType() == typeof(double))
					{
						// For the column of new value double
						double doubleValue = (double)newPropertyValue;
						if (doubleValue == DMISS)
						{
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = RMISS;
						}
						else if(doubleValue != -DMISS)  // Double says -0.0 == 0.0  good grief
						{
							gridControl1.get_Cell(tempNextChangeRow, nNewValueCol).Style.Value = doubleValue.ToString();
						}
					}						
				}
			}

			// This skips past the element rows so the next change starts below them. For example,
			// a header at row 4 with 3 old elements fills rows 5 to 7. nNextChangeRow becomes 7
			// here, and the next call increments it to 8.
			if (numElement > 0)
			{
				nNextChangeRow += numElement;
			}
		}

		/// <summary>
		/// Get oldPropertyValue object for a specific field of IApedPropertyValue
		/// </summary>
		/// <param name="apedPropertyValue">IApedPropertyValue</param>
		/// <param name="field">One attribute of IApedPropertyValue</param>
        /// <param name="oldValue">old Property Value</param>
		private void GetOldValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object oldValue)
		{
			oldValue = null;

			// Old values are read from the stored PropertyValue, not from the pending value. A
			// null PropertyValue yields null, and the cell stays blank.
			IPropertyValue iPropertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			if (iPropertyValue != null)
			{
				switch (field)
				{

					case ApedAttributeType.Value:
						if (iPropertyValue.Value != null)
						{
							oldValue = iPropertyValue.Value;
						}						
						break;
					case ApedAttributeType.Uncertainty:
						// For text fields other than Citation, an empty string counts as no old
						// value.
						if ((iPropertyValue.Uncertainty != null) && (iPropertyValue.Uncertainty != ""))
						{
							oldValue = iPropertyValue.Uncertainty;
						}
						break;
					case ApedAttributeType.UncertaintySource:
						if ((iPropertyValue.UncertaintySource != null) && (iPropertyValue.UncertaintySource != ""))
						{
							oldValue = iPropertyValue.UncertaintySource;
						}
						break;
					case ApedAttributeType.DataSourceType:
						if ((iPropertyValue.DataSourceType != null) && (iPropertyValue.DataSourceType != ""))
						{
							oldValue = iPropertyValue.DataSourceType;
						}
						break;
					case ApedAttributeType.Citation:
						if (iPropertyValue.Citation != null)
						{
							oldValue = iPropertyValue.Citation;
						}
						break;
					case ApedAttributeType.Note:
						if ((iPropertyValue.Notes != null) && (iPropertyValue.Notes != ""))
						{
							oldValue = iPropertyValue.Notes;
						}
						break;
					case ApedAttributeType.History:
						if ((iPropertyValue.History != null) && (iPropertyValue.History != ""))
						{
							oldValue = iPropertyValue.History;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Get newPropertyValue object for a specific field of IApedPropertyValue
		/// </summary>
		/// <param name="apedPropertyValue">IApedPropertyValue</param>
		/// <param name="field">One attribute of IApedPropertyValue</param>
        /// <param name="newValue">new property value</param>
		private void GetNewValue(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out object newValue)
		{
			newValue = null;

			// New values are excluded only when null, so empty strings are still written to the
			// cell.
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
		/// Initial header text of GridControl1
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			// Only header row 0 remains. Data rows are created one change at a time by
			// AddPendingChange.
			gridControl1.RowCount = 0;
			// The grid has eight columns, matching the column indexes 1 to 8 declared as fields.
			gridControl1.ColCount = 8;

			// Set GridControl column width
			SetGridColumnWidth();

			// For headings of the GridControl
			int sRow = 0;

			gridControl1.get_Cell(sRow, nCategoryCol).Style.Value = "Category";
			gridControl1.get_Cell(sRow, nCompoundICol).Style.Value = "Compound I";
			gridControl1.get_Cell(sRow, nCompoundJCol).Style.Value = "Compound J";
			gridControl1.get_Cell(sRow, nDatabankCol).Style.Value = "Databank";
			gridControl1.get_Cell(sRow, nNameCol).Style.Value = "Name";
			gridControl1.get_Cell(sRow, nFieldCol).Style.Value = "Field";
			gridControl1.get_Cell(sRow, nOldValueCol).Style.Value = "Old Value";
			gridControl1.get_Cell(sRow, nNewValueCol).Style.Value = "New Value";

			// Columns 2 through 8 are disabled. Column 1, Category, is left outside the range.
			SetReadyOnly(gridControl1.ColCount);
		}

		/// <summary>
		/// Set columns 2 to nCols of GridControl to read-only
		/// </summary>
		/// <param name="nCols">last column to be set to read-only</param>
		private void SetReadyOnly(int nCols)
		{
			Range r=Range.Cols(2, nCols);
			Style s=new Style();
			s.Enabled=false;
			gridControl1.SetStyleRange(r, s);
		}
		
		/// <summary>
		/// Set GridControl column width
		/// </summary>
		public void SetGridColumnWidth()
		{
			int col0Width = 15;
			gridControl1.SetColWidth(0, 0, col0Width);

			// The client width minus twice the row-header width is split evenly over eight
			// columns. For example, a width of 596 gives (596 - 30) / 8 = 70 pixels per column.
			int colsWidth = (gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - 2*col0Width) / 8;
			gridControl1.SetColWidth(1, 8, colsWidth);
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}
		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
		}
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// Clicks on header row 0 are ignored.
			if (e.Row <= 0)
			{
				return;
			}

            // show or hide the corresponding data when click "+" or "-"
			string strPropertyName = gridControl1.get_Cell(e.Row, nNameCol).Style.Value.ToString();

			if (strPropertyName != "")
			{
				if ((gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+") ||
					(gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-"))
				{
					// The stored count is used to decide how many rows under the header to show or
					// hide.
					int numItems = (int)hashPropertyElements[strPropertyName];
					if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = "-";
						gridControl1.HideRows(e.Row + 1, e.Row + numItems, false);

						// Old and new values share the same element rows, so toggling one column
						// also flips the other column's marker to keep both markers in step.
						if (e.Col == nOldValueCol)
						{
							if (gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value == "+")
							{
								gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value = "-";
							}
						}
						else if ((e.Col == nNewValueCol) && (gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value == "+"))
						{
							gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value = "-";
						}
					}
					else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
					{
						gridControl1.get_Cell(e.Row, e.Col).Style.Value = "+";
						gridControl1.HideRows(e.Row + 1, e.Row + numItems, true);

						if (e.Col == nOldValueCol)
						{
							if (gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value == "-")
							{
								gridControl1.get_Cell(e.Row, nNewValueCol).Style.Value = "+";
							}
						}
						else if ((e.Col == nNewValueCol) && (gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value == "-"))
						{
							gridControl1.get_Cell(e.Row, nOldValueCol).Style.Value = "+";
						}
					}
				}
			}
		}

		/// <summary>
		/// Show or hide grid row data when clicking "+" or "-".
		/// </summary>
		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			// Show or Hide grid row data when clicking "+" or "-".
			if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "+")
			{
				// A right click on any "+" expands every collapsed block in the grid, and a right
				// click on "-" collapses every expanded one.
				for (int i = 1; i <= gridControl1.RowCount; i++)
				{
					string strPropertyName = gridControl1.get_Cell(i, nNameCol).Style.Value.ToString();
					if (strPropertyName != "")
					{
						int numItems = (int)hashPropertyElements[strPropertyName];
						// compare number of cols
						for (int j = 3; j <= gridControl1.ColCount; j++)
						{
							if (gridControl1.get_Cell(i, j).Style.Value == "+")
							{
								gridControl1.get_Cell(i, j).Style.Value = "-";
								gridControl1.HideRows(i + 1, i + numItems, false);
							}
						}
					}
				}
			}
				// Hide the rows if click "-"
			else if (gridControl1.get_Cell(e.Row, e.Col).Style.Value == "-")
			{
				for (int i = 1; i <= gridControl1.RowCount; i++)
				{
					string strPropertyName = gridControl1.get_Cell(i, nNameCol).Style.Value.ToString();
					if (strPropertyName != "")
					{
						int numItems = (int)hashPropertyElements[strPropertyName];
						// compare number of cols
						for (int j = 3; j <= gridControl1.ColCount; j++)
						{
							if (gridControl1.get_Cell(i, j).Style.Value == "-")
							{
								gridControl1.get_Cell(i, j).Style.Value = "+";
								gridControl1.HideRows(i + 1, i + numItems, true);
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
		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
