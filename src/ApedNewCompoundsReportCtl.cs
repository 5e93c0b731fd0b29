/*
 * Shows a report page that lists the creation records stored on the database object and asks
 * whether new compounds should be shown as selected compounds. When the grid finishes
 * initializing, a five-column header row is written and ShowCreations adds one row per record,
 * noting whether any row is a new compound. If no row is a new compound, the check box is cleared
 * and disabled. The check box state is copied into mybCompounds and sent through CheckedBoxClicked
 * whenever the box changes and each time the control loads or becomes visible. The grid's key
 * handler lets Ctrl+C through, marks every other key handled, and moves pasted Unicode text into
 * GlobalControl.ClipboardData.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;
using BelneLia.APED;

namespace BelneLia.APED.Controls
{
	public class ApedNewCompoundsReportCtl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Raised by OnCheckedBoxClicked with an ArrayList holding one boolean, the current
        /// mybCompounds.
        /// </summary>
        public event ApedCheckEventHandler CheckedBoxClicked;
        /// <summary>
        /// Scales each recorded control the same way as the progress page does: stored X and W
        /// times width, stored Y and H times height, truncated to int.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl childcontrol in m_Controls.Values)
                {
                    Control control = childcontrol.Child;
                    int X = (int)(childcontrol.X * width);
                    int Y = (int)(childcontrol.Y * height);
                    int W = (int)(childcontrol.W * width);
                    int H = (int)(childcontrol.H * height);
                    control.SetBounds(X, Y, W, H);
                }
            }
            this.Refresh();
        }
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components;
        private IDatabase myDatabase;
        private IApedDatabase myApedDatabase;
        private ApedCreationType myCreationType = ApedCreationType.Unknown;
        private CheckBox checkBox1;
        /// <summary>
        /// Mirrors checkBox1.Checked and is updated before every CheckedBoxClicked event.
        /// </summary>
        private bool mybCompounds;
        /// <summary>
        /// Set to true by ShowCreations once any row's description is "New compound"; nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool mybNewCompounds;
        private Rectangle m_initBounds;
        private Rectangle m_prevBounds;
        /// <summary>
        /// Keyed by control Name, so a duplicate Name throws ArgumentException from SortedList.Add.
        /// </summary>
        private SortedList m_Controls = new SortedList();
		#region Constructors and Destructors

        /// <summary>
        /// The databases are stored before the grid is initialized. ShowCreations, which runs from
        /// the grid's GridInitialized handler, reads myApedDatabase.Creations.
        /// </summary>
        public ApedNewCompoundsReportCtl(IDatabase database, IApedDatabase apedDatabase)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ApedGlobal.bCheck = true;
            this.myDatabase = database;
            this.myApedDatabase = apedDatabase;
            this.gridControl1.Initialize();
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control srcControl in this.Controls)
                {
                    IChildControl myControl = new ChildControl(this, srcControl);
                    m_Controls.Add(srcControl.Name, myControl);
                    if (srcControl != null && srcControl.Controls.Count > 0)
                    {
                        foreach (Control childControl in srcControl.Controls)
                        {
                            IChildControl myChildControl = new ChildControl(this, childControl);
                            m_Controls.Add(childControl.Name, myChildControl);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Leaves both databases null and does not call gridControl1.Initialize.
        /// </summary>
        public ApedNewCompoundsReportCtl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ApedGlobal.bCheck = true;
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control srcControl in this.Controls)
                {
                    IChildControl myControl = new ChildControl(this, srcControl);
                    m_Controls.Add(srcControl.Name, myControl);
                    if (srcControl != null && srcControl.Controls.Count > 0)
                    {
                        foreach (Control childControl in srcControl.Controls)
                        {
                            IChildControl myChildControl = new ChildControl(this, childControl);
                            m_Controls.Add(childControl.Name, myChildControl);
                        }
                    }
                }
            }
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
		#endregion


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedNewCompoundsReportCtl));
            this.groupBoxTitle = new System.Windows.Forms.GroupBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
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
            this.labelTitle.Location = new System.Drawing.Point(6, 17);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(513, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Report for adding new compounds to the database:";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.gridControl1);
            this.groupBox1.Location = new System.Drawing.Point(16, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 248);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Final report for adding new compounds";
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(8, 224);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(379, 16);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Show new compounds as selected compounds";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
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
            this.gridControl1.Size = new System.Drawing.Size(487, 200);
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
            // ApedNewCompoundsReportCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedNewCompoundsReportCtl";
            this.Size = new System.Drawing.Size(536, 300);
            this.Load += new System.EventHandler(this.ApedNewCompoundsReportCtl_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedNewCompoundsReportCtl_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedNewCompoundsReportCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
		#region Events

        /// <summary>
        /// Only Ctrl+C reaches further handling; it raises this control's own KeyDown and is not
        /// marked handled. Every other key is marked handled.
        /// </summary>
        private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                base.OnKeyDown(e);
            }
            else
            {
                e.Handled = true;
                if (e.Control && e.KeyCode == Keys.V)
                {
                    if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                    {
                        GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                    }
                    // The clipboard is emptied after its text is saved, so pasted text is kept
                    // only in GlobalControl.ClipboardData. The grid does not paste it, because the
                    // key is already marked handled.
                    Clipboard.Clear();
                }
            }
        }

		/// <summary>
		/// The VisibleChanged handler calls this as well, so CheckedBoxClicked is raised again each
		/// time the page is shown.
		/// </summary>
		private void ApedNewCompoundsReportCtl_Load(object sender, EventArgs e)
		{
            if (checkBox1.Checked == true)
            {
                this.mybCompounds = true;
            }
            else
            {
                this.mybCompounds = false;
            }
            OnCheckedBoxClicked();
        }
        private void ApedNewCompoundsReportCtl_Leave(object sender, EventArgs e)
        {
            bool bLeave = ApedGlobal.bCheck;
        }

        private void ApedNewCompoundsReportCtl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                ApedNewCompoundsReportCtl_Load(sender, e);
            }
        }
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            this.gridControl1.Param.NumberedColHeaders = false;
            this.gridControl1.Param.NumberedRowHeaders = false;
            // Row 0 receives the column titles. ShowCreations then resets RowCount and fills rows
            // 1 onward.
            this.gridControl1.RowCount = 1;
            this.gridControl1.ColCount = 5;
            ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
            this.gridControl1.Cell[0, 1].Style.Value = "Name";
            this.gridControl1.Cell[0, 2].Style.Value = "Description";
            this.gridControl1.Cell[0, 3].Style.Value = "Status";
            this.gridControl1.Cell[0, 4].Style.Value = "Database";
            this.gridControl1.Cell[0, 5].Style.Value = "Databank";            
            ShowCreations();
            // A report with no new compounds clears and disables the box. Clearing a checked box
            // fires checkBox1_CheckedChanged, which raises CheckedBoxClicked with false.
            if (this.mybNewCompounds == false)
            {
                this.checkBox1.Checked = false;
                this.checkBox1.Enabled = false;
            }
        }
        /// <summary>
        /// Record i goes to grid row i + 1, so the first record lands in row 1 below the headers.
        /// For example, three records give RowCount 3 and fill rows 1 to 3. When Creations is null,
        /// the grid keeps the RowCount of 1 set just before.
        /// </summary>
        private void ShowCreations()
        {
            ArrayList myCreations = (ArrayList)myApedDatabase.Creations;
            if (myCreations != null)
            {
                this.gridControl1.RowCount = myCreations.Count;
                for (int i = 1; i <= myCreations.Count; i++)
                {
                    IApedCreation creation = (IApedCreation)myCreations[i - 1];
                    this.gridControl1.Cell[i, 1].Style.Value = creation.Name;
                    string description, status, dataName, dataSource, data;
                    ApedSharedMethods.GetCreationType(creation, out description, out status, out data, out dataName, out dataSource);
                    this.gridControl1.Cell[i, 2].Style.Value = description;
                    this.gridControl1.Cell[i, 3].Style.Value = status;
                    this.gridControl1.Cell[i, 4].Style.Value = dataSource;
                    this.gridControl1.Cell[i, 5].Style.Value = dataName;
                    // The comparison is exact, so only a description equal to "New compound"
                    // counts.
                    if (description == "New compound"  && this.mybNewCompounds == false)
                    {
                        mybNewCompounds = true;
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

        private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
        {
        }


        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
        }

        private void gridControl1_Undo(object sender, System.EventArgs e)
        {
            this.gridControl1.OnUndo();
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
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked == true)
            {    
                this.mybCompounds = true;
            }
            else
            {    
                this.mybCompounds = false;
            }
            OnCheckedBoxClicked();
        }
        /// <summary>
        /// The ArrayList is built only when there is at least one subscriber.
        /// </summary>
        private void OnCheckedBoxClicked()
        {
            if (CheckedBoxClicked != null)
            {
                ArrayList arrCheckedStates = new ArrayList();
                arrCheckedStates.Add(mybCompounds);
                CheckedBoxClicked(this, arrCheckedStates);
            }
        }
        #endregion
	}
}
