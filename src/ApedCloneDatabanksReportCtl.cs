/*
 * Shows a summary grid of the creation records that the clone step stored in the shared
 * IApedDatabase. The constructor sets the group box caption from the source database alias, which
 * must be present, and initializes the grid. The GridInitialized handler sets five named header
 * cells in row 0, then calls ShowCreations to fill one row per record. Ctrl+C is passed through,
 * other keys are consumed, and pasted text is moved into GlobalControl.ClipboardData.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	public class ApedCloneDatabanksReportCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;

		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components = null;

		private IDatabase				myDatabase;
		private IApedDatabase			myApedDatabase;
		private ApedCreationType		myCreationType = ApedCreationType.Unknown;

		/// <summary>
		/// Aped scheme clone databanks report control constructor.
		/// </summary>
		public ApedCloneDatabanksReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ApedGlobal.bCheck = true;

			myDatabase = database;
			myApedDatabase = apedDatabase;
			// myApedDatabase and its SourceDatabase are dereferenced without checks, so both must
			// be non-null here.
			groupBox1.Text = "Final report for cloning selected databanks from Database " + myApedDatabase.SourceDatabase.Alias.ToUpperInvariant();
			gridControl1.Initialize();
		}

		/// <summary>
		/// Aped scheme clone databanks report control constructor.
		/// </summary>
		public ApedCloneDatabanksReportCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ApedGlobal.bCheck = true;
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
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxTitle.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(80, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(320, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Report for cloning selected databanks from a source database:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridControl1);
			this.groupBox1.Location = new System.Drawing.Point(16, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 240);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Final report for cloning selected databanks from a source database";
			// 
			// gridControl1
			// 
			this.gridControl1.HierarchicalGrid = false;
			this.gridControl1.ColCount = 30;
			this.gridControl1.CurrentCellDirty = false;
			this.gridControl1.DefaultColWidth = 70;
			this.gridControl1.DefaultRowHeight = 20;
			this.gridControl1.EnableUndo = true;
			this.gridControl1.FrozenCols = 2;
			this.gridControl1.FrozenRows = 0;
			this.gridControl1.HeaderCols = 0;
			this.gridControl1.HeaderRows = 0;
			this.gridControl1.Location = new System.Drawing.Point(8, 16);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Param.Selections.EnableSelectCell = true;
			this.gridControl1.Param.Selections.EnableSelectCol = true;
			this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
			this.gridControl1.Param.Selections.EnableSelectMultiple = true;
			this.gridControl1.Param.Selections.EnableSelectRow = true;
			this.gridControl1.Param.Selections.EnableSelectShift = true;
			this.gridControl1.Param.Selections.EnableSelectTable = true;
			this.gridControl1.RowCount = 30;
			this.gridControl1.Size = new System.Drawing.Size(424, 216);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
			this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
			this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
			this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
			this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
			this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
			this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
			this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
			this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
			this.gridControl1.Clear += new Stingray.Grid.ClearEventHandler(this.gridControl1_Clear);
			this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
			this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
			// 
			// ApedCloneDatabanksReportCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabanksReportCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabanksReportCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneDatabanksReportCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneDatabanksReportCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C is passed to base.OnKeyDown and left unhandled. Every other key is marked
			// handled below.
			if(e.Control && e.KeyCode == Keys.C )
			{
				base.OnKeyDown(e);
				return;
			}

			e.Handled = true;

			// Ctrl+V stores the clipboard's Unicode text in GlobalControl.ClipboardData, then
			// empties the system clipboard even when no text was present.
			if( e.Control && e.KeyCode == Keys.V )
			{
				if( Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);

				Clipboard.Clear();
			}
		}
		private void ApedCloneDatabanksReportCtl_Load(object sender, System.EventArgs e)
		{

		}

		private void ApedCloneDatabanksReportCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedCloneDatabanksReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				ApedCloneDatabanksReportCtl_Load(sender, e);
			}
		}

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false; 
			gridControl1.Param.NumberedRowHeaders = false;

			// Row 0 holds the headers set below. ShowCreations then resets RowCount to the number
			// of records.
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 5;

			ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
			gridControl1.get_Cell(0, 1).Style.Value = "Name";
			gridControl1.get_Cell(0, 2).Style.Value = "Description";
			gridControl1.get_Cell(0, 3).Style.Value = "Status";
			gridControl1.get_Cell(0, 4).Style.Value = "Database";
			gridControl1.get_Cell(0, 5).Style.Value = "Databank";
			ShowCreations();
		}

		/// <summary>
		/// Data rows run from 1 to Count, and row i reads record i-1. For example, three records
		/// give RowCount 3 with rows 1 to 3 filled. A null list leaves RowCount at 1 with only the
		/// header row, and an empty list sets RowCount to 0.
		/// </summary>
		private void ShowCreations()
		{
			// The cast requires Creations to hold an ArrayList.
			ArrayList creations = (ArrayList)myApedDatabase.Creations;
			if (creations != null)
			{
				gridControl1.RowCount = creations.Count;
				for (int i = 1; i <= creations.Count; i++)
				{
					IApedCreation creation = (IApedCreation)creations[i - 1];
					gridControl1.get_Cell(i, 1).Style.Value = creation.Name;

					string strDescription;
					string strStatus;
					string strCreationType;
					string strDatabankName;
					string strDatabaseName;
					ApedSharedMethods.GetCreationType(creation, out strDescription, out strStatus, out strCreationType, out strDatabankName, out strDatabaseName);
					// The Description column always shows this fixed text. The status, database
					// and databank names come from GetCreationType.
					gridControl1.get_Cell(i, 2).Style.Value = "Cloned databank";
					gridControl1.get_Cell(i, 3).Style.Value = strStatus;
					gridControl1.get_Cell(i, 4).Style.Value = strDatabaseName;
					gridControl1.get_Cell(i, 5).Style.Value = strDatabankName;
				}
			}
		}

 		private void gridControl1_Click(object sender, System.EventArgs e)
		{

		}
		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{

		}

		private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
		{

		}

		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{

		}

		private void gridControl1_Undo(object sender, System.EventArgs e)
		{
			// The grid's Undo event is forwarded to the grid's own OnUndo.
			gridControl1.OnUndo();
		}

		private void gridControl1_VisibleChanged(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Resize(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Redo(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Paste(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Cut(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Copy(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_Clear(object sender, System.EventArgs e)
		{

		}
	}
}
