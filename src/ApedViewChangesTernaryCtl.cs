/*
 * Lists pending changes in a grid, one row per change, with column 1 holding a check box whose
 * cell value is "1" when checked and "" when unchecked. AddPendingChange appends rows and sets
 * each new box from the select-all flag, while SelectAll and UnSelectAll rewrite every row and set
 * both flags together. Clicks in the check column are read on mouse-up; the flags are then
 * recomputed from the enabled cells and CheckBoxClicked is raised. Ctrl+C is passed on, every
 * other key is marked handled, and Ctrl+V moves clipboard text into GlobalControl.ClipboardData.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedViewChangesTernaryCtl.
	/// </summary>
	public class ApedViewChangesTernaryCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		private Stingray.Grid.GridControl gridControl1;
		

		private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ApedViewChangesTabCtl		myTabControl;
		/// <summary>
		/// Starts true; ShowChangedProperties and any click on a check-column row set it to false.
		/// </summary>
		private bool						mybShow = true;

		private bool						mybSelectAll;
		/// <summary>
		/// Starts true because no rows exist yet, so nothing is checked.
		/// </summary>
		private bool						mybUnSelectAll = true;
		private System.Collections.SortedList 	myTabChangedProperties;

		/// <summary>
		/// Check-box column used by every row loop and by both click handlers.
		/// </summary>
		private int							nCheckCol = 1;

		/// <summary>
		/// Count of change rows, which occupy rows 1 through this value; AddPendingChange also
		/// copies it into the grid's RowCount.
		/// </summary>
		private int							nNextChangeRow = 0;


		public event ApedCheckEventHandler CheckBoxClicked;

		public ApedViewChangesTernaryCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
		}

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
			this.groupBoxChanges.Text = "Changes for Values and Information of Ternary Parameters";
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
			this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
			this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
			this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
			this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
			this.gridControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseUp);
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
		

			// 
			// ApedViewChangesTernaryCtl
			// 
			this.Controls.Add(this.groupBoxChanges);
			this.Name = "ApedViewChangesTernaryCtl";
			this.Size = new System.Drawing.Size(616, 304);
			this.groupBoxChanges.ResumeLayout(false);
			this.groupBoxDescription.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C goes to the base key handling and stays unhandled so the default copy still
			// runs; every other key is marked handled.
			if(e.Control && e.KeyCode == Keys.C)//Do not handle ctrl+c
			{
				base.OnKeyDown(e);
				return;
			}
			else
				e.Handled = true;

			if(e.Control && e.KeyCode == Keys.V)//Take only Text data from the clipboard for pasting
			{
				// A null data object or one without Unicode text leaves
				// GlobalControl.ClipboardData unchanged, but the clipboard is still cleared below.
				if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText) == true)
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}
				// Clearing the clipboard means any later paste reads an empty clipboard; the text
				// survives only in GlobalControl.ClipboardData.
				Clipboard.Clear();
			}
		}

		public ApedViewChangesTabCtl TabControl
		{
			get
			{
				return this.myTabControl;
			}
			set
			{
				this.myTabControl = value;
			}
		}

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
				return this.mybShow;
			}
			set
			{
				this.mybShow = value;
			}
		}

		public bool bSelectAll
		{
			get
			{
				return this.mybSelectAll;
			}
			set
			{
				this.mybSelectAll = value;
			}
		}

		public bool bUnSelectAll
		{
			get
			{
				return this.mybUnSelectAll;
			}
			set
			{
				this.mybUnSelectAll = value;
			}
		}

		public void ShowChangedProperties(System.Collections.SortedList tabChangedProperties)
		{
			myTabChangedProperties = tabChangedProperties;

			ShowChangedPropertiesInGrid(myTabChangedProperties);

			// Cleared after the list is shown, in the same way as a click on the check column.
			mybShow = false;
		}

		private void ShowChangedPropertiesInGrid(System.Collections.SortedList tabChangedProperties)
		{
		}

		public void AddPendingChange(IApedPropertyChange apedPropertyChange, ApedAttributeType field)
		{
			// Rows are numbered from 1. The first call sets RowCount to 1, replacing the
			// designer's 30 rows; with 3 rows present, the next call fills row 4.
			nNextChangeRow ++;

			gridControl1.RowCount = nNextChangeRow;

			// A new row is checked only when select-all is set. After a mixed selection both flags
			// are false, so the row starts unchecked.
			if (mybSelectAll)
			{
				gridControl1[nNextChangeRow, nCheckCol].Style.Value = "1";
			}
			else
			{
				gridControl1[nNextChangeRow, nCheckCol].Style.Value = "";
			}
		}

		public void SelectAll()
		{
			mybSelectAll = true;
			mybUnSelectAll = false;

			// Inclusive upper bound, so the last added row is covered; row 0 is never touched.
			for (int i = 1; i <= nNextChangeRow; i ++)
			{
				gridControl1[i, nCheckCol].Style.Value = "1";
			}
		}

		public void UnSelectAll()
		{
			mybSelectAll = false;
			mybUnSelectAll = true;

			for (int i = 1; i <= nNextChangeRow; i ++)
			{
				gridControl1[i, nCheckCol].Style.Value = "";
			}
		}

		public void UndoSelectedChanges(out System.Collections.SortedList undoSelectedChanges)
		{
			undoSelectedChanges = new SortedList();
		}

		public void OnAddUncheckedTernaryParameters(System.Collections.SortedList undoChangedPropertiesAndParameters, System.Collections.SortedList undoSelectedTernaryParametersChanges)
		{
		}

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Derives the two selection flags from the check-box cells. Disabled cells are skipped,
		/// and both "" and "0" count as unchecked.
		/// </summary>
		private void OnCheckBoxClicked()
		{
			bool bIsChecked = false;
			bool bIsUnchecked = false;

			for (int i = 1; i <= nNextChangeRow; i ++)
			{
				if (gridControl1[i, nCheckCol].Style.Enabled
					&& (gridControl1[i, nCheckCol].Style.Value == "1"))
				{
					bIsChecked = true;
				}
				else
				{
					if (gridControl1[i, nCheckCol].Style.Enabled
						&& (gridControl1[i, nCheckCol].Style.Value == ""
						|| gridControl1[i, nCheckCol].Style.Value == "0"))
					{
						bIsUnchecked = true;
					}
				}
			}

			// Both kinds present means a mixed selection and clears both flags. With no enabled
			// rows neither branch runs, and the flags keep their old values.
			if (bIsChecked && bIsUnchecked)
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else if (!bIsChecked && bIsUnchecked)
			{
				mybSelectAll = false;
				mybUnSelectAll = true;
			}
			else if (bIsChecked && !bIsUnchecked)
			{
				mybSelectAll = true;
				mybUnSelectAll = false;
			}


			// Raised after the flags are updated, so handlers read the current bSelectAll and
			// bUnSelectAll; the event args are null.
			if (CheckBoxClicked != null)
			{
				CheckBoxClicked(this, null);
			}
		}
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Check-box clicks are reported from mouse-up, after the grid has toggled the cell, so
		/// OnCheckBoxClicked sees the new value.
		/// </summary>
		private void gridControl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Cell cell = gridControl1.CurrentCell;
			// Row 0 is skipped, so only change rows in the check column trigger the flag update.
			if (cell != null && cell.Row > 0 && cell.Col == nCheckCol)
			{
				OnCheckBoxClicked();
			}
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{

		}

		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// A click on row 0 or above is ignored and leaves mybShow as it is.
			if (e.Row <= 0)
			{
				return;
			}
			if (e.Row > 0 && e.Col == nCheckCol)
			{
				mybShow = false;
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
	}
}
