/*
 * Shows, in a grid, the creations recorded on an APED database for a full database clone, one row
 * per creation with its name, a fixed description, status, database name and databank. The
 * two-argument constructor stores the database pair, titles the group box with the upper-cased
 * source database name, initializes the grid and calls Connect on the database as a
 * SqlServerDatabase. The grid's GridInitialized handler sets up the header row and calls
 * ShowCreations to fill the rows from myApedDatabase. Both constructors record the control's
 * designer bounds and register its top-level controls and their direct children, so that
 * ResizeAllControls can place each of them for a new width and height. Keys on the grid are
 * swallowed except Ctrl+C, and Ctrl+V moves clipboard text into GlobalControl.ClipboardData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;
using Stingray.Grid;
using Stingray.Grid.Print;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCloneFullDatabaseReportCtl.
	/// </summary>
	public class ApedCloneFullDatabaseReportCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
        private GridControl gridControl1;
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and the null check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.Container components;
		private ApedCreationType myCreationType = ApedCreationType.Unknown;
        /// <summary>
        /// Maps each registered control's Name to its ChildControl wrapper; SortedList.Add throws
        /// ArgumentException on a repeated key, so control names must be unique across the top
        /// level and the first nested level together.
        /// </summary>
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        /// <summary>
        /// Requires a database that is a SqlServerDatabase, since the Connect call casts to it and
        /// throws otherwise, and an apedDatabase whose Creations is an ArrayList or null, since
        /// ShowCreations casts it.
        /// </summary>
        public ApedCloneFullDatabaseReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true;
			myDatabase = database;
			myApedDatabase = apedDatabase;
            // ApedSourceDatabase must be a non-null BelneLia.APED.IApedDatabase with a non-null
            // Name, or the cast or ToUpperInvariant throws.
            IApedDatabase sourceApedDatabase = (IApedDatabase)myApedDatabase.ApedSourceDatabase;
			groupBox1.Text = "Final report for cloning Database " + sourceApedDatabase.Name.ToUpperInvariant();
			// myApedDatabase is assigned above this call; the GridInitialized handler reads it
			// through ShowCreations.
			gridControl1.Initialize();
            ((SqlServerDatabase)database).Connect(database.Alias, database.DataSource, database.UserName, apedDatabase.Password, database.Alias);

            // Captured after InitializeComponent, so it holds the designer size of 536 by 300.
            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            if (Controls != null && Controls.Count > 0)
            {
                // Only two levels are walked: here groupBox1 and groupBoxTitle, then their
                // children gridControl1 and labelTitle; anything nested deeper is not registered,
                // and ResizeAllControls will not move it.
                foreach (System.Windows.Forms.Control c in Controls)
                {
                    IChildControl _c = new ChildControl(this, c);
                    m_Controls.Add(c.Name, _c);
                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control cc in c.Controls)
                        {
                            IChildControl _cc = new ChildControl(this, cc);
                            m_Controls.Add(cc.Name, _cc);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// This constructor sets no database, so myDatabase and myApedDatabase stay null;
		/// ShowCreations dereferences myApedDatabase, so filling the grid depends on the
		/// two-argument constructor.
		/// </summary>
		public ApedCloneFullDatabaseReportCtl()
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true;
            // Same bounds capture and two-level registration as the other constructor, so both
            // paths leave m_Controls keyed the same way.
            m_initBounds = Bounds;
            m_prevBounds = m_initBounds;
            if (Controls != null && Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control c in Controls)
                {
                    IChildControl _c = new ChildControl(this, c);
                    m_Controls.Add(c.Name, _c);
                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control cc in c.Controls)
                        {
                            IChildControl _cc = new ChildControl(this, cc);
                            m_Controls.Add(cc.Name, _cc);
                        }
                    }
                }
            }
		}
        private IDatabase myDatabase;

        private IApedDatabase myApedDatabase;

        private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
        /// <summary>
        /// Places every registered control from its wrapper's X, Y, W and H: X and W are multiplied
        /// by width, Y and H by height. The int cast truncates each product, so 268.5 becomes 268.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl c in m_Controls.Values)
                {
                    System.Windows.Forms.Control _c = c.Child;
                    int _w = (int)(c.X * width);
                    int _h = (int)(c.Y * height);
                    int _iw = (int)(c.W * width);
                    int _ih = (int)(c.H * height);
                    _c.SetBounds(_w, _h, _iw, _ih);
                }
            }
            // Repaints once after all bounds are set, and also when nothing is registered.
            Refresh();
        }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedCloneFullDatabaseReportCtl));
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
            this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(14, 17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(505, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Report for cloning a source database:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridControl1);
            this.groupBox1.Location = new System.Drawing.Point(16, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 240);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Final report for cloning a source database";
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
            this.gridControl1.Size = new System.Drawing.Size(487, 216);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            this.gridControl1.Clear += new Stingray.Grid.ClearEventHandler(this.gridControl1_Clear);
            this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
            this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // ApedCloneFullDatabaseReportCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCloneFullDatabaseReportCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedCloneFullDatabaseReportCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedCloneFullDatabaseReportCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedCloneFullDatabaseReportCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+C is passed to this control's own OnKeyDown and is not marked handled; every
            // other key, Ctrl+V included, is flagged Handled.
            if (e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e);
            }
            else
            {
                e.Handled = true;
                if (e.Control && e.KeyCode == Keys.V)
                {
                    // Unicode text, if present, is copied into GlobalControl.ClipboardData; the
                    // clipboard is then cleared whether or not text was found.
                    if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText) == true)
                    {
                        GlobalControl.ClipboardData = (string)Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.UnicodeText);
                    }
                    Clipboard.Clear();
                }
            }
        }

        private void ApedCloneFullDatabaseReportCtl_Load(object sender, System.EventArgs e)
        {
        }

        private void ApedCloneFullDatabaseReportCtl_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedCloneFullDatabaseReportCtl_VisibleChanged(object sender, System.EventArgs e)
        {
            // Reruns the Load handler each time the control becomes visible, so any work placed in
            // Load repeats on every showing.
            if (Visible == true)
            {
                ApedCloneFullDatabaseReportCtl_Load(sender, e);
            }

        }

        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            // Starts at one row so that row 0 can hold the column titles; ShowCreations then
            // resets the count to the number of creations.
            gridControl1.RowCount = 1;
            gridControl1.ColCount = 5;
            ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
            // Titles go in row 0, columns 1 to 5, and column 0 is left untouched; ShowCreations
            // uses the same column numbers.
            gridControl1.get_Cell(0, 1).Style.Value = "Name";
            gridControl1.get_Cell(0, 2).Style.Value = "Description";
            gridControl1.get_Cell(0, 3).Style.Value = "Status";
            gridControl1.get_Cell(0, 4).Style.Value = "Database";
            gridControl1.get_Cell(0, 5).Style.Value = "Databank";
            ShowCreations();
        }

        /// <summary>
        /// Fills rows 1 to n from creations 0 to n-1, so three creations set RowCount to 3 and land
        /// in rows 1, 2 and 3. A null Creations leaves RowCount at 1 with only the header row, and
        /// a value that is not an ArrayList throws at the cast.
        /// </summary>
        private void ShowCreations()
        {
            IApedCreation creation;
            ArrayList apedCreations = (System.Collections.ArrayList)myApedDatabase.Creations;
            if (apedCreations != null)
            {
                gridControl1.RowCount = apedCreations.Count;
                for (Int32 k = 1; k <= apedCreations.Count; k++)
                {
                    creation = (IApedCreation)apedCreations[k - 1];
                    gridControl1.get_Cell(k, 1).Style.Value = creation.Name;
                    string creationType;
                    string bFlag;
                    string sStatus;
                    string databank;
                    string databaseName;
                    // GetCreationType returns status, databank and database name through out
                    // parameters; column 2 gets a fixed text instead of a value from the creation.
                    ApedSharedMethods.GetCreationType(creation, out creationType, out sStatus, out bFlag, out databank, out databaseName);
                    gridControl1.get_Cell(k, 2).Style.Value = "Cloned databank";
                    gridControl1.get_Cell(k, 3).Style.Value = sStatus;
                    gridControl1.get_Cell(k, 4).Style.Value = databaseName;
                    gridControl1.get_Cell(k, 5).Style.Value = databank;
                }
            }
        }

        /// <summary>
        /// The empty grid handlers below are subscribed to grid events in InitializeComponent, so
        /// deleting one means deleting its subscription there too.
        /// </summary>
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
            // Forwards the grid's Undo event to the grid's own OnUndo.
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
