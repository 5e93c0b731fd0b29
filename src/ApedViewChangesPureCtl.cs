using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;

using Stingray.Grid;
using Stingray.Utilities;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// ApedViewChangesPureCtl is a user control of the physical properties editor application,
	/// which displays pending changes for physical properties data.
	/// </summary>
	public class ApedViewChangesPureCtl : UserControl, IApedEdit
	{
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApedViewChangesTabCtl myTabControl = null;
		private SortedList myTabChangedProperties = null;
		private int nNextChangeRow = 0;
		private int mynTitle = 0;
		private bool mybSelectAll = false;
		private bool mybShow = true;
		private bool mybUnSelectAll = true;

		private int nCheckCol = 1;
		private int nCategoryCol = 2;
		private int nCompoundCol = 3;
		private int nDatabankCol = 4;
		private int nNameCol = 5;
		private int nFieldCol = 6;
		private int nOldValueCol = 7;
		private int nNewValueCol = 8;
 
		// These strings might be modified if more column needs to be added
		private const string sCheckCol = "";
		private const string sCategoryCol = "Category";
		private const string sCompoundCol = "Compound";
	    private const string sDatabankCol = "Databank";
		private const string sNameCol = "Name";
		private const string sFieldCol = "Field";
		private const string sOldValueCol = "Old Value";
		private const string sNewValueCol = "New Value";
		
		private Hashtable myHashPropertyElements = new Hashtable();

		private	Hashtable myHashPropertyOldCitations = new Hashtable();
		private Hashtable myHashPropertyOldNotes = new Hashtable();
		private Hashtable myHashPropertyOldHistory = new Hashtable();
		private Hashtable myHashPropertyOldStructure = new Hashtable();
		private Hashtable myHashPropertyNewCitations = new Hashtable();
		private Hashtable myHashPropertyNewNotes = new Hashtable();
		private Hashtable myHashPropertyNewHistory = new Hashtable();
		private Hashtable myHashPropertyNewStructure = new Hashtable();

		private object myOldValue = null;
		private object myNewValue = null;

		static string[] arrEmptyStrArray = new string[]{""};

		private const string RMISS = "1E+35";
		private const double DMISS = 1.0e+035;

		/// <summary>
		/// Raised when a check box of a pending change is clicked.
		/// </summary>
		public event ApedCheckEventHandler CheckBoxClicked;

		public ApedViewChangesPureCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			gridControl1.Initialize();
			textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			this.groupBoxChanges.Text = "Changes for Values and Information of Identifiers, Global and Unary Properties";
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
			#region Stingray Property Attributes Generated Code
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
			#endregion
			//
			//ApedViewChangesPureCtl
			//
			this.Controls.Add(this.groupBoxChanges);
			this.Name = "ApedViewChangesPureCtl";
			this.Size = new System.Drawing.Size(616, 304);
			this.groupBoxChanges.ResumeLayout(false);
			this.groupBoxDescription.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region ApedViewChangesPureCtl events

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C is passed on to the base handler; every other key is marked handled, so the
			// grid cannot be edited from the keyboard.
			if (e.Control == true && e.KeyCode == Keys.C)				
			{
				base.OnKeyDown(e);
				return;
			}//ctrl + c

			e.Handled = true;

			if (e.Control == true && e.KeyCode == Keys.V)				
			{
				// On Ctrl+V the clipboard text is moved into GlobalControl.ClipboardData and the
				// system clipboard is cleared, so the grid itself never receives the paste.
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);

				Clipboard.Clear();
			}
		}
		#endregion

		#region Control Property Implementations
		/// <summary>
		/// Property Implementation for TabControl.
		/// </summary>
		public ApedViewChangesTabCtl TabControl
		{
			get{return myTabControl;}
			set{myTabControl = value;}
		}

		/// <summary>
		/// Property Implementation for myNextChangeRow.
		/// </summary>
		public int NextChangeRow
		{
			get{return nNextChangeRow;}
		}

		public bool bShow
		{
			set{mybShow = value;}
			get{return mybShow;}
		}

		public bool bSelectAll
		{
			set{mybSelectAll = value;}
			get{return mybSelectAll;}
		}

		public bool bUnSelectAll
		{
			set{mybUnSelectAll = value;}
			get{return mybUnSelectAll;}
		}
		#endregion

		#region Local Private memeber functions

		/// <summary>
		/// Read column index.
		/// </summary>
		private void SetViewColumnIndex()
		{
			// The columns are found by their heading text in row mynTitle, so renaming a heading
			// constant without updating this switch leaves the old index in place.
			for (int col = 1; col <= gridControl1.ColCount; col++)
			{
				switch (gridControl1[mynTitle, col].Style.Value.ToString())
				{
					case sCheckCol:
						nCheckCol = col;
						break;

					case sCategoryCol:
						nCategoryCol = col;
						break;

					case sCompoundCol:
						nCompoundCol = col;
						break;

					case sDatabankCol:
						nDatabankCol = col;
						break;

					case sNameCol:
						nNameCol = col;
						break;

					case sFieldCol:
						nFieldCol = col;
						break;

					case sOldValueCol:
						nOldValueCol = col;
						break;

					case sNewValueCol:
						nNewValueCol = col;
						break;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Show property changes in data grid.
		/// </summary>
		/// <param name="tabChangedProperties">SortedList for the changed properties.</param>
		public void ShowChangedProperties(System.Collections.SortedList tabChangedProperties)
		{
			// Resetting the row counter and the row count clears the rows of the previous list
			// before the new one is drawn.
			nNextChangeRow = 0;
			gridControl1.RowCount = 0;

			myTabChangedProperties = tabChangedProperties;
            
			ShowChangedPropertiesInGrid(myTabChangedProperties);	//System.Collections.SortedList

			mybShow = false;
		}//end of ShowChangedProperties()

		/// <summary>
		/// Show changed properties in data grid.
		/// </summary>
		/// <param name="tabChangedProperties">SortedList for ApedPropertyChange.</param>
		private void ShowChangedPropertiesInGrid(System.Collections.SortedList tabChangedProperties)
		{
			foreach(IApedPropertyChange apedPropertyChange in tabChangedProperties.Values)
			{
				IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
				ArrayList attrList = (ArrayList)apedPropertyChange.AttributeList;
				if (attrList != null)
				{
					ApedChangeType changeType = ApedChangeType.NoChange;
					// Each attribute of a change gets its own grid row, along with its element
					// rows when the value is an array.
					foreach (ApedAttributeType attributeType in attrList)
					{
						GetChangeType(apedPropertyValue, attributeType, out changeType);
						AddPendingChange(apedPropertyValue, attributeType, changeType);
					}//foreach attributeType
				}//if attrList != null
			}//foreach apedPropertyChange
		}//end of ShowChangedPropertiesInGrid()

		public void AddPendingChange(IApedPropertyValue apedPropertyValue,
									 ApedAttributeType field, ApedChangeType changeType)
		{
			// The row counter moves before anything is written, so grid rows start at 1 and row 0
			// stays free for the headings held in mynTitle.
			nNextChangeRow++;
			gridControl1.RowCount = nNextChangeRow;
            int rowToChange = nNextChangeRow;

			//nNextChangeRow should be equal to current property row
			if (mybSelectAll)
				gridControl1[nNextChangeRow, nCheckCol].Style.Value = "1";		//Boolean BooleanTrue;
			else
				gridControl1[nNextChangeRow, nCheckCol].Style.Value = "";

			//Set the category value - Add, Change or Remove
			string categoryValue = "";
			switch (changeType)
			{
				case ApedChangeType.Add:
					categoryValue = "Add";
					break;
				case ApedChangeType.Change:
					categoryValue = "Change";
					break;
				case ApedChangeType.Remove:
					categoryValue = "Remove";
					break;
			}//switch
			gridControl1[rowToChange, nCategoryCol].Style.Value = categoryValue;

			//Set the compound name
			string compoundName = "";
			if (apedPropertyValue.Compounds != null)
				compoundName = ((ICompound)apedPropertyValue.Compounds).Compound1Name.ToString();		//compoundName
			gridControl1[rowToChange, nCompoundCol].Style.Value = compoundName;

			//Set the DataBank name
			string databankName = "";
			if (apedPropertyValue.Databank != null)
				databankName = apedPropertyValue.Databank.Name;				//DatabankName
			gridControl1[rowToChange, nDatabankCol].Style.Value = databankName;

			//Set the property name
			string name = apedPropertyValue.Name;
			gridControl1[rowToChange, nNameCol].Style.Value = name;
			
			//Set the Field and Old-New Value columns

			int nRow = 0;
			int nMoreRow = 0;
			string fieldName = "";
			switch ( field )
			{
				case ApedAttributeType.Value:	//Value
					fieldName = "Value";
					break;
				case ApedAttributeType.Uncertainty:	//Uncertainty
					fieldName = "Uncertainty";
					break;
				case ApedAttributeType.UncertaintySource:	//UncertaintySource
					fieldName = "Source Type";
					break;
				case ApedAttributeType.DataSourceType:	//DataSourceType
					fieldName = "Data Type";
					break;
				case ApedAttributeType.Citation:	//Citation
					fieldName = "Citation";
					break;
				case ApedAttributeType.Note:	//Notes
					fieldName = "Note";
					break;
				case ApedAttributeType.History:	//History
					fieldName = "History";
					break;
			}//switch on field

			gridControl1[rowToChange, nFieldCol].Style.Value = fieldName;

			if ( fieldName == "Citation" || fieldName == "Note" || fieldName == "History" )
			{
				//display old value
				string oldTitle = "";
				GetOldTitle(apedPropertyValue, field, out oldTitle);	//ApedAttributeType, string
				gridControl1[rowToChange, nOldValueCol].Style.Value = oldTitle;

				//display new value
				string newTitle = "";
				GetNewTitle(apedPropertyValue, field, out newTitle);	//ApedAttributeType, string
				gridControl1[rowToChange, nNewValueCol].Style.Value = newTitle;
			}//if fieldName = "Citation" or "Note" or "History"
			else
			{
				//when the change is add, the oldValue column will be empty
				if (categoryValue != "Add")
				{
					//display old value
					object oldValue = null;
					GetOldValue(apedPropertyValue, field, out oldValue);	//ApedAttributeType, out oldValue(string)

					if (oldValue != null)
					{
						if (oldValue.GetType() == typeof(string[]))
						{
							string[] stringArray = (string[])oldValue;
							if (stringArray.Length > 1)
							{
								nMoreRow = stringArray.Length;
								// The element rows sit directly under the change row; their check
								// boxes are disabled so SelectAll, UnSelectAll and
								// OnCheckBoxClicked skip them, and only the change row itself can
								// be ticked.
								gridControl1.RowCount = rowToChange + nMoreRow;
								gridControl1[rowToChange, nOldValueCol].Style.Value = "+";
								for (int i = 0; i < stringArray.Length; i++)
								{
									gridControl1[rowToChange + i + 1, nOldValueCol].Style.Value = stringArray[i].ToString();
									gridControl1[rowToChange + i + 1, nCheckCol].Style.Enabled = false;
								}//for
							}//if arrayLength
							else
								gridControl1[rowToChange, nOldValueCol].Style.Value = stringArray[0].ToString();
						}//if string array
						else if (oldValue.GetType() == typeof(string))
						{
							if (name == "STRUCTURE")
							{
								gridControl1[rowToChange, nOldValueCol].Style.Value = "...";
								myHashPropertyOldStructure[rowToChange] = oldValue.ToString();
							}//if name
							else
								gridControl1[rowToChange, nOldValueCol].Style.Value = oldValue.ToString();
						}//if string
						else if (oldValue.GetType() == typeof(double[]))
						{
							double[] doubleArray = (double[])oldValue;
							if (doubleArray.Length > 1)
							{
								nMoreRow = doubleArray.Length;
								gridControl1.RowCount = rowToChange + nMoreRow;
								gridControl1[rowToChange, nOldValueCol].Style.Value = "+";
								for (int i = 0; i < doubleArray.Length; i++)
								{
									gridControl1[rowToChange + i + 1, nCheckCol].Style.Enabled = false;
									// DMISS marks a missing number, so a missing element leaves an
									// empty cell instead of printing 1E+35. For new values, -DMISS
									// is skipped as well.
									if (doubleArray[i] != DMISS)
										gridControl1[rowToChange + i + 1, nOldValueCol].Style.Value = doubleArray[i].ToString();
								}
							}//if
							else
							{
								if (doubleArray[0] != DMISS)
									gridControl1[rowToChange, nOldValueCol].Style.Value = doubleArray[0].ToString();
							}
						}//if double[]
						else if (oldValue.GetType() == typeof(double))
						{
							double doubleOldValue = (double)oldValue;
							if (doubleOldValue != DMISS)
								gridControl1[rowToChange, nOldValueCol].Style.Value = oldValue.ToString();
						}//if double
					}//if oldValue != null
				}//if != Add

				//when the change is remove, the newValue column will be empty
				if (categoryValue != "Remove")
				{
					//display new value
					object newValue = null;
					GetNewValue(apedPropertyValue, field, out newValue);

					if (newValue != null)
					{
						if (newValue.GetType() == typeof(string[]))
						{
							string[] stringArray = (string[])newValue;
							if (stringArray.Length > 1)
							{
								nRow = stringArray.Length;
								// The rows are grown only when the new array is longer than the
								// old one, so a shorter new array never cuts off rows the old
								// array already filled.
								if (nRow > nMoreRow)
									gridControl1.RowCount = rowToChange + nRow;
								gridControl1[rowToChange, nNewValueCol].Style.Value = "+";
								for (int i = 0; i < stringArray.Length; i++)
								{
									gridControl1[rowToChange + i + 1, nNewValueCol].Style.Value = stringArray[i].ToString();
									gridControl1[rowToChange + i + 1, nCheckCol].Style.Enabled = false;
								}//for loop
							}//if arrayLength
							else
								gridControl1[rowToChange, nNewValueCol].Style.Value = stringArray[0].ToString();
						}//if string array
						else if (newValue.GetType() == typeof(string))
						{
							if (name == "STRUCTURE")
							{
								gridControl1[rowToChange, nNewValueCol].Style.Value = "...";
								myHashPropertyNewStructure[rowToChange] = newValue.ToString();
							}//if name
							else
								gridControl1[rowToChange, nNewValueCol].Style.Value = newValue.ToString();
						}//if string
						else if (newValue.GetType() == typeof(double[]))
						{
							double[] doubleArray = (double[])newValue;
							if (doubleArray.Length > 1)
							{
								nRow = doubleArray.Length;
								if (nRow > nMoreRow)
									gridControl1.RowCount = rowToChange + nRow;
								gridControl1[rowToChange, nNewValueCol].Style.Value = "+";
								for (int i = 0; i < doubleArray.Length; i++)
								{
									gridControl1[rowToChange + i + 1, nCheckCol].Style.Enabled = false;
									if (doubleArray[i] != DMISS && doubleArray[i] != -DMISS)
										gridControl1[rowToChange + i + 1, nNewValueCol].Style.Value = doubleArray[i].ToString();
								}
							}//if
							else
							{
								if (doubleArray[0] != DMISS && doubleArray[0] != -DMISS)
									gridControl1[rowToChange, nNewValueCol].Style.Value = doubleArray[0].ToString();
							}
						}//if double[]
						else if (newValue.GetType() == typeof(double))
						{
							double doubleNewValue = (double)newValue;
							if (doubleNewValue != DMISS && doubleNewValue != -DMISS)
								gridControl1[rowToChange, nNewValueCol].Style.Value = newValue.ToString();
						}//if double
					}//if newValue != null
				}//if != Remove
			}//else if
		
			//Set the rows to hide for array
			if (nMoreRow > 0 || nRow > 0)
			{
				// n is the larger of the old and new array lengths, because both arrays share the
				// same block of element rows. Example: old has 3 elements and new has 5, so n = 5,
				// rows rowToChange+1 to rowToChange+5 are reserved and nNextChangeRow moves past
				// all five.
				int n = nRow;
				if ( nMoreRow > nRow )
					n = nMoreRow;

				// Skipping the element rows keeps the next pending change from writing over them,
				// since AddPendingChange puts each change on nNextChangeRow + 1.
				nNextChangeRow = nNextChangeRow + n;
				myHashPropertyElements[rowToChange] = n;

				// The element rows start hidden, and the "+" marker shows they can be expanded; a
				// left click on "+" or "-" toggles them and a right click toggles every array in
				// the grid.
				gridControl1.HideRows(rowToChange + 1, rowToChange + n, true);
			}//if one of n > 0
		}//AddPendingChange()

		/// <summary>
		/// Get the type of change.
		/// </summary>
		/// <param name="apedPropertyValue">ApedPropertyValue.</param>
		/// <param name="field">Field.</param>
		/// <param name="changeType">ChangeType.</param>
		private void GetChangeType(IApedPropertyValue apedPropertyValue,
								   ApedAttributeType field, out ApedChangeType changeType)
		{
			changeType = ApedChangeType.NoChange;
			switch (field)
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
			}//switch
		}//GetChangeType()

		/// <summary>
		/// Read old title of a citation, note or history.
		/// </summary>
		/// <param name="apedPropertyValue">Property value.</param>
		/// <param name="field">Field type.</param>
		/// <param name="oldTitle">Old title.</param>
		private void GetOldTitle
			(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out string oldTitle)
		{
			oldTitle = "";			
			IPropertyValue propertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
			if (propertyValue != null)
			{
				string propertyName = propertyValue.Property.Name;			//PropertyName
				switch (field)
				{
					case ApedAttributeType.Citation:	//Citation
						if (propertyValue.Citation != null)
						{
							ICitation iCitation = propertyValue.Citation;
							ApedSharedMethods.GetCitationTitle(iCitation, out oldTitle);
							// The citation is keyed by property name, so a second change of the
							// same property replaces the citation stored before it.
							myHashPropertyOldCitations[propertyName] = iCitation;
						}//if Citation != null
						break;

					case ApedAttributeType.Note:	//Notes
						if (propertyValue.Notes != null && propertyValue.Notes != "")
						{
							string oldNote = propertyValue.Notes;
							// The grid shows only the first five characters followed by "..."; the
							// full text is kept in the hashtable and shown in the description box
							// when the cell is clicked. Example: "Measured at 25 C" is shown as
							// "Measu...".
							if (oldNote.Length > 5)
								oldTitle = oldNote.Remove(5, oldNote.Length - 5) + "...";
							else
								oldTitle = oldNote + "...";
							myHashPropertyOldNotes[propertyName] = oldNote;
						}
						break;

					case ApedAttributeType.History:	//History
						if (propertyValue.History != null)
						{
							string history = propertyValue.History;
						}	
						break;
				}//switch
			}//if propertyValue 
		}//GetOldTitle()

		/// <summary>
		/// Read new title of a citation, note or history.
		/// </summary>
		/// <param name="apedPropertyValue">Property value.</param>
		/// <param name="field">Field type.</param>
		/// <param name="newTitle">New title.</param>
		private void GetNewTitle
			(IApedPropertyValue apedPropertyValue, ApedAttributeType field, out string newTitle)
		{
			newTitle = "";

			// Name is read before the null check below, so a null apedPropertyValue throws here.
			string propertyName = apedPropertyValue.Name;		//PropertyName
			if (apedPropertyValue != null)
			{
				switch (field)
				{
					case ApedAttributeType.Citation:	//Citation
						if (apedPropertyValue.Citation != null)
						{
							IApedCitation apedCitation = (IApedCitation)apedPropertyValue.Citation;
							ApedSharedMethods.GetCitationTitle(apedCitation, out newTitle);
							myHashPropertyNewCitations[propertyName] = apedCitation;
						}//if Citation != null
						break;

					case ApedAttributeType.Note:	//Notes
						if (apedPropertyValue.Note != null)
						{
							string newNote = apedPropertyValue.Note.ToString();
							if (newNote.Length > 5)
								newTitle = newNote.Remove(5, newNote.Length - 5) + "...";
							else
								newTitle = newNote + "...";
							myHashPropertyNewNotes[propertyName] = newNote;
						}
						break;

					case ApedAttributeType.History:	//History
						if (apedPropertyValue.History != null)
						{
							string newHistory = apedPropertyValue.History.ToString();

							if (newHistory.Length > 5)
								newTitle = newHistory.Remove(5, newHistory.Length - 5) + "...";
							else
								newTitle = newHistory + "...";
							myHashPropertyNewHistory[propertyName] = newHistory;
						}
						break;
				}//switch
			}//if apedPropertyValue
		}//GetNewTitle()


		/// <summary>
		/// Read old value.
		/// </summary>
		/// <param name="apedPropertyValue">Property value.</param>
		/// <param name="field">Field type.</param>
		/// <param name="oldValue">Old value.</param>
		private void GetOldValue(IApedPropertyValue apedPropertyValue,
								 ApedAttributeType field, out object oldValue)
		{
			oldValue = null;
			string propertyName = apedPropertyValue.Name;					//PropertyName
		
			if (apedPropertyValue.bIdentifier)
			{
				IIdentifierValue identifierValue = (IIdentifierValue)apedPropertyValue.PropertyValue;
				if (identifierValue != null && field == ApedAttributeType.Value && identifierValue.ValueList != null)		//Value
					oldValue = identifierValue.ValueList;
			}
			else if (apedPropertyValue.bGlobal)
			{
				IPropertyValue propertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
				if (propertyValue != null && field == ApedAttributeType.Value && propertyValue.Value != null)	//Value
					oldValue = propertyValue.Value;				//make a string to object
			}
			else
			{
				// For a structure, the whole PropertyValue object is returned as the old value;
				// AddPendingChange shows it as "..." only when it is a string.
				if (propertyName == "STRUCTURE")
				{
					oldValue = apedPropertyValue.PropertyValue;
					return;
				}

				IPropertyValue propertyValue = (IPropertyValue)apedPropertyValue.PropertyValue;
				if (propertyValue != null)
				{
					switch (field)
					{
						case ApedAttributeType.Value:					//Value
							if (propertyValue.Value != null)
								oldValue = propertyValue.Value;				//make a string to object
							break;
						case ApedAttributeType.Uncertainty:					//Uncertainty
							if (propertyValue.Uncertainty != null && propertyValue.Uncertainty != "")
								oldValue = propertyValue.Uncertainty;		//make a string to object
							break;
						case ApedAttributeType.UncertaintySource:					//UncertaintySource
							if (propertyValue.UncertaintySource != null && propertyValue.UncertaintySource != "")
								oldValue = propertyValue.UncertaintySource;	//make a string to object
							break;
						case ApedAttributeType.DataSourceType:					//DataSourceType
							if (propertyValue.DataSourceType != null && propertyValue.DataSourceType != "")
								oldValue = propertyValue.DataSourceType;
							break;
					}//switch
				}//if propertyValue != null
			}//else if
		}//GetOldValue()

		/// <summary>
		/// Read new value.
		/// </summary>
		/// <param name="apedPropertyValue">Property value type.</param>
		/// <param name="field">Field type.</param>
		/// <param name="newValue">New value.</param>
		private void GetNewValue(IApedPropertyValue apedPropertyValue,
								 ApedAttributeType field, out object newValue)
		{
			newValue = null;

			if (apedPropertyValue.bIdentifier)
			{
				if (apedPropertyValue != null && field == ApedAttributeType.Value && apedPropertyValue.Value != null)		//Value
					newValue = apedPropertyValue.Value;			//make a string to object
			}
			else if (apedPropertyValue.bGlobal)//Change of type'Unary' & 'Global'
			{
				if (apedPropertyValue != null && field == ApedAttributeType.Value && apedPropertyValue.Value != null)	//Value
					newValue = apedPropertyValue.Value;			//make a string to object
			}//if Global
			else
			{
				if (apedPropertyValue != null)
				{
					switch (field)
					{
						case ApedAttributeType.Value:					//Value
							if (apedPropertyValue.Value != null)
								newValue = apedPropertyValue.Value;			//make a string to object
							break;
						case ApedAttributeType.Uncertainty:					//Uncertainty
							if (apedPropertyValue.Uncertainty != null)
								newValue = apedPropertyValue.Uncertainty;	//make a string to object
							break;
						case ApedAttributeType.UncertaintySource:					//UncertaintySource
							if (apedPropertyValue.UncertaintySource != null)
								newValue = apedPropertyValue.UncertaintySource;	//make a string to object
							break;
						case ApedAttributeType.DataSourceType:					//DataSourceType
							if (apedPropertyValue.DataSourceType != null)
								newValue = apedPropertyValue.DataSourceType;
							break;
					}//switch
				}//if apedPropertyValue
			}//else if				
		}//GetNewValue()

		#endregion

		#region Public member functions
		/// <summary>
		/// Select all the pending changes.
		/// </summary>
		public void SelectAll()
		{
			mybSelectAll = true;
			mybUnSelectAll = false;

			for (int row = 1; row <= nNextChangeRow; row++)
				if (gridControl1[row, nCheckCol].Style.Enabled == true)
					gridControl1[row, nCheckCol].Style.Value = "1";		//Boolean BooleanTrue;
		}//SelectAll()

		/// <summary>
		/// Unselect all the pending changes.
		/// </summary>
		public void UnSelectAll()
		{
			mybSelectAll = false;
			mybUnSelectAll = true;

			for (int row = 1; row <= nNextChangeRow; row++)
				if (gridControl1[row, nCheckCol].Style.Enabled == true)
					gridControl1[row, nCheckCol].Style.Value = "";		//reset the checked value
		}//UnSelectAll()

		/// <summary>
		/// Check the current selected pending changes.
		/// </summary>
		/// <param name="undoSelectedChanges">Return changed APED properties for selected changes .</param>
		public void UndoSelectedChanges(out SortedList undoSelectedChanges)
		{
			undoSelectedChanges = new SortedList();
			for (int row = 1; row <= nNextChangeRow; row++)
			{
				// A row counts as ticked only when its check cell holds exactly "1", the value
				// SelectAll and AddPendingChange write.
				if (gridControl1[row, nCheckCol].Style.Value == "1")
				{
					string propertyName = gridControl1[row, nNameCol].Style.Value;
					string databankName = gridControl1[row, nDatabankCol].Style.Value;
					string compoundName = gridControl1[row, nCompoundCol].Style.Value;
					// The key is the name, databank and compound read back from the grid and
					// joined with no separator; it has to match the key of the same change in
					// myTabChangedProperties, or the ticked row is ignored. Element rows have an
					// empty name and never match.
					string changeKey = propertyName + databankName + compoundName;
					string fieldName = gridControl1[row, nFieldCol].Style.Value;

					if (myTabChangedProperties.ContainsKey(changeKey))
					{
						IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myTabChangedProperties[changeKey];
						IApedUndoField undoField = new ApedUndoField();
						string undokey = changeKey + fieldName;
						undoField.Key = undokey;
						undoField.ChangeKey = changeKey;
						undoField.Field = fieldName;
						undoField.PropertyName = propertyName;
						undoField.DatabankName = databankName;
						undoField.Compounds = apedPropertyChange.Compounds;
						undoField.Type = apedPropertyChange.Type;
						undoField.Value = apedPropertyChange.Value;

						// SortedList.Add throws on a duplicate key, so two ticked rows with the
						// same property, databank, compound and field stop the whole call.
						undoSelectedChanges.Add(undokey, undoField);

						//Add Value undoField, when add a value
						if (fieldName == "Value" &&
							gridControl1[row, nCategoryCol].Style.Value == "Add")
						{
							for (int i = 1; i <= nNextChangeRow; i++)
							{
								if (gridControl1[i, nCheckCol].Style.Value == "")
								{
									string iName = gridControl1[i, nNameCol].Style.Value;
									string iDatabank = gridControl1[i, nDatabankCol].Style.Value;
									string iCompound = gridControl1[i, nCompoundCol].Style.Value;
									string iChangeKey = iName + iDatabank + iCompound;
									string iField = gridControl1[i, nFieldCol].Style.Value;
									if (iField != "Value" && iChangeKey == changeKey && 
										myTabChangedProperties.ContainsKey(iChangeKey))
									{
										IApedPropertyChange iApedPropertyChange = (IApedPropertyChange)myTabChangedProperties[iChangeKey];
										IApedUndoField iUndoField = new ApedUndoField();
										string iUndokey = iChangeKey + iField;
										iUndoField.Key = iUndokey;
										iUndoField.ChangeKey = iChangeKey;
										iUndoField.Field = iField;
										iUndoField.PropertyName = iName;
										iUndoField.DatabankName = iDatabank;
										iUndoField.Compounds = iApedPropertyChange.Compounds;
										iUndoField.Type = iApedPropertyChange.Type;
										iUndoField.Value = iApedPropertyChange.Value;

										undoSelectedChanges.Add(iUndokey, iUndoField);

									}//if is valid key
								}//if row is not checked
							}//for
						}//if Add + value
					}//if changeKey
				}//if row is checked
			}//for
		}//UndoSelectedChanges()

		/// <summary>
		/// Create and set relations for unchecked APED properties when an Add happens.
		/// </summary>
		/// <param name="undoChangedIdentifiersAndGlobalProperties">ApedUndoProperty for the changed Identifier & Global properties.</param>
		/// <param name="undoSelectedUnaryPropertyChanges">ApedUndoProperty for the changed Unary properties.</param>
		public void OnAddUncheckedIdentifiersAndGlobalPropertiesValues(SortedList undoChangedIdentifiersAndGlobalProperties,
																 SortedList undoSelectedUnaryPropertyChanges)
		{
			// For each Add undo field, the unticked rows with the same property name are gathered
			// into undoSelectedUnaryPropertyChanges, keyed by change key plus field name.
			foreach (IApedUndoField undoField in undoChangedIdentifiersAndGlobalProperties.Values)
			{
				//If undo is Add, the changed apedPropertyValues should be found & set.
				if (undoField.bAdd)
				{
					string addPropertyName = undoField.PropertyName;
					for (int row = 1; row <= nNextChangeRow; row++)
					{
						if (gridControl1[row, nCheckCol].Style.Value == "")			//row is not checked
						{
							string propertyName = gridControl1[row, nNameCol].Style.Value;
							if (propertyName == addPropertyName)
							{
								string databankName = gridControl1[row, nDatabankCol].Style.Value;
								string compoundName = gridControl1[row, nCompoundCol].Style.Value;
								string changeKey = propertyName + databankName + compoundName;
								string fieldName = gridControl1[row, nFieldCol].Style.Value;
								if (myTabChangedProperties.ContainsKey(changeKey))
								{
									IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myTabChangedProperties[changeKey];
									IApedUndoField changeUndoField = new ApedUndoField();
									string undokey = changeKey + fieldName;
									changeUndoField.Key = undokey;
									changeUndoField.ChangeKey = changeKey;
									changeUndoField.Field = fieldName;
									changeUndoField.PropertyName = propertyName;
									changeUndoField.DatabankName = databankName;
									changeUndoField.Compounds = apedPropertyChange.Compounds;
									changeUndoField.Type = apedPropertyChange.Type;
									changeUndoField.Value = apedPropertyChange.Value;
									
									//define the undoSelectedUnaryPropertyChanges
									if (undoSelectedUnaryPropertyChanges == null)
										undoSelectedUnaryPropertyChanges = new SortedList();
									undoSelectedUnaryPropertyChanges[undokey] = changeUndoField;
								}//if changeKey
							}//if ==?
						}//if == ""
					}//for
				}//if bAdd
			}//foreach
		}//OnAddUncheckedIdentifiersAndGlobalPropertiesValues()

		/// <summary>
		/// Create and set relations for unchecked APED properties when an Add happens.
		/// </summary>
		/// <param name="undoChangedPropertiesAndParameters">ApedUndoProperty for the changed property and parameter.</param>
		/// <param name="undoSelectedUnaryPropertyChanges">ApedUndoProperty for the changed Unary properties.</param>
		public void OnAddUncheckedUnaryProperties(SortedList undoChangedPropertiesAndParameters,
												  SortedList undoSelectedUnaryPropertyChanges)
		{
			foreach (IApedUndoField undoField in undoChangedPropertiesAndParameters.Values)
			{
				//If undo is Add, the changed apedPropertyValues should be found & set.
				if (undoField.bAdd)
				{
					string addPropertyName = undoField.PropertyName;
					for (int row = 1; row <= nNextChangeRow; row++)
					{
						if (gridControl1[row, nCheckCol].Style.Value == "")			//row is not checked
						{
							string propertyName = gridControl1[row, nNameCol].Style.Value;
							if (propertyName == addPropertyName)
							{
								string databankName = gridControl1[row, nDatabankCol].Style.Value;
								string compoundName = gridControl1[row, nCompoundCol].Style.Value;
								string changeKey = propertyName + databankName + compoundName;
								string fieldName = gridControl1[row, nFieldCol].Style.Value;

								if (myTabChangedProperties.ContainsKey(changeKey))
								{
									IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myTabChangedProperties[changeKey];
									IApedUndoField changeUndoField = new ApedUndoField();
									string undokey = changeKey + fieldName;
									changeUndoField.Key = undokey;
									changeUndoField.ChangeKey = changeKey;
									changeUndoField.Field = fieldName;
									changeUndoField.PropertyName = propertyName;
									changeUndoField.DatabankName = databankName;
									changeUndoField.Compounds = apedPropertyChange.Compounds;
									changeUndoField.Type = apedPropertyChange.Type;
									changeUndoField.Value = apedPropertyChange.Value;

									//define the undoSelectedUnaryPropertyChanges
									if (undoSelectedUnaryPropertyChanges == null)
										undoSelectedUnaryPropertyChanges = new SortedList();
									undoSelectedUnaryPropertyChanges[undokey] = changeUndoField;
								}//if changeKey
							}//if ==?
						}//if == ""
					}//for
				}//if bAdd
			}//foreach
		}//OnAddUncheckedUnaryProperties()
		#endregion

		#region Protected events

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// This event handles the OnAction event when the changes check boxes are clicked.
		/// </summary>
		private void OnCheckBoxClicked()
		{
			//For two options about checkbox check box
			bool bSelect = false;
			bool bUnSelect = false;

			for (int row = 1; row <= nNextChangeRow; row++)
			{
				if (gridControl1[row, nCheckCol].Style.Enabled && gridControl1[row, nCheckCol].Style.Value == "1")
					bSelect = true;
				else if (gridControl1[row, nCheckCol].Style.Enabled)
					if (gridControl1[row, nCheckCol].Style.Value == "" ||
						gridControl1[row, nCheckCol].Style.Value == "0")
						bUnSelect = true;
			}//for

			// Any enabled ticked row sets bSelect and any enabled unticked row sets bUnSelect.
			// When both are set, neither all-selected nor all-unselected holds; when neither is
			// set, the flags keep their old values.
			if (bSelect & bUnSelect)
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}//if both are Not Null, then select some
			else if (!bSelect & bUnSelect)
			{
				mybSelectAll = false;
				mybUnSelectAll = true;
			}//else if selectAll is null, then unselectAll
			else if (bSelect && !bUnSelect)
			{
				mybSelectAll = true;
				mybUnSelectAll = false;
			}//else if unselectAll is null, then selectAll
			//else select some
			if (CheckBoxClicked != null)
				CheckBoxClicked(this, null);
		}//OnCheckBoxClicked()

		/// <summary>
		/// grid could be initialized by this event when control is loaded sucessfully.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;

			// The designer leaves 30 rows and 30 columns; here the grid is cut down to the eight
			// used columns and no data rows.
			gridControl1.RowCount = 0;												//display no rows first,
			gridControl1.ColCount = 8;

			//Set the width of each column
			SetGridColumnWidth();

			#region Stingray Property Attributes Generated Code

			//Heading Names
			gridControl1[mynTitle, nCheckCol].Style.Value = sCheckCol;
			gridControl1[mynTitle, nCategoryCol].Style.Value = sCategoryCol;
			gridControl1[mynTitle, nCompoundCol].Style.Value = sCompoundCol;
			gridControl1[mynTitle, nDatabankCol].Style.Value = sDatabankCol;
			gridControl1[mynTitle, nNameCol].Style.Value = sNameCol;
			gridControl1[mynTitle, nFieldCol].Style.Value = sFieldCol;
			gridControl1[mynTitle, nOldValueCol].Style.Value = sOldValueCol;
			gridControl1[mynTitle, nNewValueCol].Style.Value = sNewValueCol;

			//Header Attributes
			Stingray.Grid.Style styleHeader = new Stingray.Grid.Style();
			styleHeader.Control = (Stingray.Grid.ControlType)52516;
			styleHeader.HorzAlign = (Stingray.Grid.HorizontalAlignment)1;	//HorizontalAlignmentCenter;
			styleHeader.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			// Only column 1, the check-box column, gets the header style and control type; the
			// other columns are made read-only by SetReadyOnly.
			gridControl1.SetStyleRange(Range.Cols(1, 1), styleHeader);

			//Not editable REANONLY
			SetReadyOnly(gridControl1.ColCount);

			#endregion
		}

		/// <summary>
		/// Set the read only value for gridControl
		/// </summary>
		private void SetReadyOnly(int nCols)
		{
			// Columns 2 to nCols are disabled, so only the check column responds to input.
			Stingray.Grid.Range range = Stingray.Grid.Range.Cols(2, nCols);
			Stingray.Grid.Style style = new Stingray.Grid.Style();
			style.Enabled = false ; 
			gridControl1.SetStyleRange(range, style);
		}

		/// <summary>
		/// Reset column width according to the gridControl client size.
		/// </summary>
		public void SetGridColumnWidth()
		{
			//For select check box
			int nCheckWidth = 15;
			gridControl1.SetColWidth(0, 1, nCheckWidth);		//1st column for check box
			// The width left over after the check column is split evenly over the seven other
			// columns. Example: a client width of 596 gives (596 - 30) / 7 = 80.
			int nWidth = (gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - 2 * nCheckWidth) / 7;
			gridControl1.SetColWidth(2, 8, nWidth);
		}//SetGridColumnWidth()
 
		/// <summary>
		/// A click function for select buttom.
		/// </summary>
		private void gridControl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GridControl gridControl = (GridControl)sender;

			if (gridControl != null)
			{
				Cell cell = gridControl.CurrentCell;
				if (cell != null)
				{
					// Row 0 holds the headings; element rows have an empty name, so clicks on them
					// do not raise CheckBoxClicked.
					if (cell.Row <= 0) return;

					//if no propertyName in this row, then return
					string propertyName = gridControl1[cell.Row, nNameCol].Style.Value.ToString();
					if (propertyName == "") return;

					//Click checkbox : OnCheckBoxClicked event will be invoked
					if (cell.Col == nCheckCol)
						OnCheckBoxClicked();
				}//if cell
			}//if
		}

		private void gridControl1_Click(object sender, System.EventArgs e) 
		{}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{}

		/// <summary>
		/// Event handler for the left button clicked on the selected cell.
		/// </summary>
		/// <param name="sender">Object that fires a event.</param>
		/// <param name="e">Arguments for the event.</param>
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// Row 0 is the heading row and is ignored.
			if (e.Row <= 0) return;

			//get column number
			SetViewColumnIndex();

			groupBoxDescription.Text = "Description";
			textBoxDescription.Lines = arrEmptyStrArray;

			string propertyName = gridControl1[e.Row, nNameCol].Style.Value.ToString();
			if (propertyName != "")
			{
				// A click on the check column only records state here; CheckBoxClicked is raised
				// from MouseUp.
				if (e.Col == nCheckCol)
				{
					mybShow = false;
					return;
				}
				else
				{
					// Structure strings are kept per side, keyed by the grid row of the change.
					if (propertyName == "STRUCTURE")
					{
						string foundCompound = gridControl1[e.Row, nCompoundCol].Style.Value.ToString();
						if (e.Col == nOldValueCol)
						{
							if (gridControl1[e.Row, nOldValueCol].Style.Value != "")
								if (myHashPropertyOldStructure.ContainsKey(e.Row))
								{
									groupBoxDescription.Text = "Old structure for " + foundCompound + " as a compressed string";
									textBoxDescription.Lines = new string[] { myHashPropertyOldStructure[e.Row].ToString() };
								}//if
						}//if col == nOldValueCol
						else if (e.Col == nNewValueCol)
						{
							if (gridControl1[e.Row, nNewValueCol].Style.Value != "")
								if (myHashPropertyNewStructure.ContainsKey(e.Row))
								{
									groupBoxDescription.Text = "New structure for " + foundCompound + " as a compressed string";
									textBoxDescription.Lines = new string[] { myHashPropertyNewStructure[e.Row].ToString() };
								}//if
						}//if col == nNewValueCol
						
						return;
					}//if propertyName == "STRUCTURE"

					//show '+ or -' when left clickes '+ or -'
					//the element number should be read from hashtable
					if (gridControl1[e.Row, e.Col].Style.Value == "+" ||
						gridControl1[e.Row, e.Col].Style.Value == "-") 
					{
						// The element count comes from myHashPropertyElements, keyed by the grid
						// row of the change; the cast throws if the row was never stored there.
						int nElement = (int)myHashPropertyElements[e.Row];

						if (gridControl1[e.Row, e.Col].Style.Value == "+")
						{
							gridControl1[e.Row, e.Col].Style.Value = "-";

							// Expanding one side also turns the other side's "+" into "-", because
							// both columns share the same hidden element rows.
							gridControl1.HideRows(e.Row + 1, e.Row + nElement, false);
							if (e.Col == nOldValueCol)
							{
								if (gridControl1[e.Row, nNewValueCol].Style.Value == "+")
									gridControl1[e.Row, nNewValueCol].Style.Value = "-";
							}//if oldValueCol '+'
							else if (e.Col == nNewValueCol)
							{
								if (gridControl1[e.Row, nOldValueCol].Style.Value == "+")
									gridControl1[e.Row, nOldValueCol].Style.Value = "-";							
							}//if newValueCol '+'
							return;
						}//if == "+"
						else if (gridControl1[e.Row, e.Col].Style.Value == "-")
						{
							gridControl1[e.Row, e.Col].Style.Value = "+";
							gridControl1.HideRows(e.Row + 1, e.Row + nElement, true);
							if (e.Col == nOldValueCol)
							{
								if (gridControl1[e.Row, nNewValueCol].Style.Value == "-")
									gridControl1[e.Row, nNewValueCol].Style.Value = "+";							
							}//if oldValueCol "-"
							else if (e.Col == nNewValueCol)
							{
								if (gridControl1[e.Row, nOldValueCol].Style.Value == "-")
									gridControl1[e.Row, nOldValueCol].Style.Value = "+";							
							}//if newValueCol "-"
							return;
						}//if == "-"
					}//if Left clicked + or -
					else if (gridControl1[e.Row, nFieldCol].Style.Value == "Note")
					{
						if (e.Col == nOldValueCol)
						{
							if (gridControl1[e.Row, nOldValueCol].Style.Value != "")
								if (myHashPropertyOldNotes.ContainsKey(propertyName))
								{
									groupBoxDescription.Text = "Old note for " + propertyName;
									textBoxDescription.Lines = new string[] { myHashPropertyOldNotes[propertyName].ToString() };
								}//if
						}//if col == nOldValueCol
						else if (e.Col == nNewValueCol)
						{
							if (gridControl1[e.Row, nNewValueCol].Style.Value != "")
								if (myHashPropertyNewNotes.ContainsKey(propertyName))
								{
									groupBoxDescription.Text = "New note for " + propertyName;
									textBoxDescription.Lines = new string[] { myHashPropertyNewNotes[propertyName].ToString() };
								}//if
						}//if col == nNewValueCol
					}//if == Note
					else if (gridControl1[e.Row, nFieldCol].Style.Value == "Citation")
					{
						if (e.Col == nOldValueCol)
						{
							if (gridControl1[e.Row, nOldValueCol].Style.Value != "")
								if (myHashPropertyOldCitations.ContainsKey(propertyName))
								{
									ICitation oldCitation = (ICitation)myHashPropertyOldCitations[propertyName];
									ShowICitation(propertyName, oldCitation);
								}//if
						}//if col == nOldValueCol
						else if (e.Col == nNewValueCol)
						{
							if (gridControl1[e.Row, nNewValueCol].Style.Value != "")
								if (myHashPropertyNewCitations.ContainsKey(propertyName))
								{
									IApedCitation newApedCitation = (IApedCitation)myHashPropertyNewCitations[propertyName];
									ShowApedCitation(propertyName, newApedCitation);
								}//if
						}//if col == nNewValueCol
					}//if == Citation
				}//else !bCheck
			}//if title != ""
		}//gridControl1_LButtonClickedRowCol()

		/// <summary>
		/// Show icitation in the textbox
		/// </summary>
		private void ShowICitation(string propName, ICitation iCitation)
		{
			groupBoxDescription.Text = "Old citation for " + propName;
			string citationString;
			ApedSharedMethods.GetCitationString(iCitation, out citationString);
			textBoxDescription.Lines = new string[1] { citationString };
		}//ShowICitation()

		/// <summary>
		/// Show ApedCitation in the textbox
		/// </summary>
		private void ShowApedCitation(string propName, IApedCitation apedCitation)
		{
			groupBoxDescription.Text = "New citation for " + propName;
			string citationString;
			ApedSharedMethods.GetCitationString(apedCitation, out citationString);
			textBoxDescription.Lines = new string[1] { citationString };
		}//ShowApedCitation()

		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
		{
			//for finding col number
			SetViewColumnIndex();

			groupBoxDescription.Text = "Description";
			textBoxDescription.Lines = arrEmptyStrArray;

			//For expanding and compressing the whole array
			if (gridControl1[e.Row, e.Col].Style.Value == "+")
			{
				// A right click on any "+" expands every array in the grid, and a right click on
				// any "-" collapses them all. The scan starts at column 3 so the check and
				// category columns are skipped.
				for (int row = 1; row <= gridControl1.RowCount; row++)
				{
					//get property name
					string propertyName = gridControl1[row, nNameCol].Style.Value.ToString();
					if (propertyName != "" && myHashPropertyElements.ContainsKey(row))
					{
						//from hashtable, get the nElement 
						int nElement = (int)myHashPropertyElements[row];
						
						//change all the '+' to '-' and expand
						for (int col = 3; col <= gridControl1.ColCount; col++)
						{
							if (gridControl1[row, col].Style.Value == "+")
							{
								gridControl1[row, col].Style.Value = "-";
								gridControl1.HideRows(row + 1, row + nElement, false);
							}//if
						}//for scan columns
					}//if propertyName != ""
				}//for scan gridControl rows
			}//if == "+"
			else if (gridControl1[e.Row, e.Col].Style.Value == "-")
			{
				for (int row = 1; row <= gridControl1.RowCount; row++)
				{
					//get property name
					string propertyName = gridControl1[row, nNameCol].Style.Value.ToString();
					//from hashtable, get the nElement 
					if (propertyName != "" && myHashPropertyElements.ContainsKey(row))
					{
						int nElement = (int)myHashPropertyElements[row];
						
						//change all the '-' to '+' and compress
						for (int col = 3; col <= gridControl1.ColCount; col++)
						{
							if (gridControl1[row, col].Style.Value == "-")
							{
								gridControl1[row, col].Style.Value = "+";
								gridControl1.HideRows(row + 1, row + nElement, true);
							}//if
						}//for scan columns
					}//if propertyName != ""
				}//for scan gridControl rows
			}//else if
		}//gridControl1_RButtonClickedRowCol()

		/// <summary>
		/// Returns true only when the old value of the row's field is a string or double array; a
		/// row whose key is not in myTabChangedProperties gives false and a null value.
		/// </summary>
		private bool IsArrayOldValue(int row, out object oldValue)
		{
			oldValue = null;
			string checkKey = gridControl1[row, nNameCol].Style.Value +
				gridControl1[row, nDatabankCol].Style.Value + gridControl1[row, nCompoundCol].Style.Value;
			string fieldName = gridControl1[row, nFieldCol].Style.Value;
			if (myTabChangedProperties.ContainsKey(checkKey))
			{
				IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myTabChangedProperties[checkKey];
				IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
				ApedAttributeType field = ApedAttributeType.Unknown;
				#region switch property
				switch (fieldName)
				{
					case "Value":
						field = ApedAttributeType.Value;
						break;
					case "Uncertainty":
						field = ApedAttributeType.Uncertainty;
						break;
					case "Source Type":
						field = ApedAttributeType.UncertaintySource;
						break;
					case "Data Type":
						field = ApedAttributeType.DataSourceType;
						break;
					case "Citation":
						field = ApedAttributeType.Citation;
						break;
					case "Note":
						field = ApedAttributeType.Note;
						break;
					case "History":
						field = ApedAttributeType.History;
						break;
				}//switch
				#endregion

				GetOldValue(apedPropertyValue, field, out oldValue);
				if (oldValue != null)
				{
					if (oldValue.GetType() == typeof(String[]) ||
						oldValue.GetType() == typeof(double[]))
					{
						return true;
					}//if oldValue == array
					else
						return false;
				}//if oldValue != null
			}//if myTabChangedProperties contains checkKey
			return false;
		}//IsArrayOldValue()

		/// <summary>
		/// Returns true only when the new value of the row's field is a string or double array; a
		/// row whose key is not in myTabChangedProperties gives false and a null value.
		/// </summary>
		private bool IsArrayNewValue(int row, out object newValue)
		{
			newValue = null;
			string checkKey = gridControl1[row, nNameCol].Style.Value +
				gridControl1[row, nDatabankCol].Style.Value + gridControl1[row, nCompoundCol].Style.Value;
			string fieldName = gridControl1[row, nFieldCol].Style.Value;
			if (myTabChangedProperties.ContainsKey(checkKey))
			{
				IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myTabChangedProperties[checkKey];
				IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
				ApedAttributeType field = ApedAttributeType.Unknown;
				#region switch property
				switch (fieldName)
				{
					case "Value":
						field = ApedAttributeType.Value;
						break;
					case "Uncertainty":
						field = ApedAttributeType.Uncertainty;
						break;
					case "Source Type":
						field = ApedAttributeType.UncertaintySource;
						break;
					case "Data Type":
						field = ApedAttributeType.DataSourceType;
						break;
					case "Citation":
						field = ApedAttributeType.Citation;
						break;
					case "Note":
						field = ApedAttributeType.Note;
						break;
					case "History":
						field = ApedAttributeType.History;
						break;
				}//switch
				#endregion

				GetNewValue(apedPropertyValue, field, out newValue);
				if (newValue != null)
				{
					if (newValue.GetType() == typeof(String[]) ||
						newValue.GetType() == typeof(double[]))
					{
						return true;
					}//if NewValue == array
					else
						return false;
				}//if newValue != null
			}//if myTabChangedProperties contains checkKey
			return false;
		}//IsArrayNewValue()


		/// <summary>
		/// Event handler for the left button double clicked.
		/// </summary>
		/// <param name="sender">Object that fires an event.</param>
		/// <param name="e">Arguments for the event.</param>
		private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
		{
		}//gridControl1_LButtonDblClkRowCol()
 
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

		#endregion

		#region IApedEdit Members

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

		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		public void OnCleanChangedProperties()
		{
		}

		#endregion
	}//public class ApedViewChangesPureCtl : UserControl

}//namespace BelneLia.APED.Controls
