/*
 * Reports the outcome of adding new databanks and tells a listener whether new compounds should be
 * shown as selected. When the grid signals initialization, it writes five column headers and one
 * row per ApedCreation read from the aped database's Creations. It unchecks and disables the check
 * box when none of those rows is a new compound. Each time the page is shown or the box changes,
 * its state is copied into mybCompounds and sent through CheckedBoxClicked. Both constructors set
 * ApedGlobal.bCheck, which the progress page's Load and Leave handlers test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using BelneLia.APED;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	public class ApedNewDatabanksReportCtl : UserControl
	{
		// UI Variables (defined by Designer)

		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
        private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components;

		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		private CheckBox checkBox1;

		private ApedCreationType myCreationType = ApedCreationType.Unknown;
		private bool mybCompounds = false;
		/// <summary>
		/// Set by ShowCreations when any row's type is "New compound"; it is never reset, so it
		/// stays true once set.
		/// </summary>
		private bool mybNewCompounds = false;

		public event ApedCheckEventHandler CheckedBoxClicked;

		public ApedNewDatabanksReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Setting this gates the progress page's Load and Leave handlers, which clear and
			// publish its creation list.
			ApedGlobal.bCheck = true;
			myDatabase = database;
			myApedDatabase = apedDatabase;
            
			// Hidden only on this constructor's path; the parameterless constructor leaves the box
			// visible.
			checkBox1.Visible = false;
	
			this.gridControl1.Initialize();

			
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					// Names must be unique across top-level controls and their direct children,
					// because SortedList.Add throws on a repeated key.
					m_Controls.Add(c.Name, child);
					if (c != null && c.Controls.Count > 0)
					{
						foreach (Control c1 in c.Controls)
						{
							IChildControl child1 = new ChildControl(this, c1);
							m_Controls.Add(c1.Name, child1);
						}
					}
				}
			}
		}
		
		public ApedNewDatabanksReportCtl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			ApedGlobal.bCheck = true;
			
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					m_Controls.Add(c.Name, child);
					if (c != null && c.Controls.Count > 0)
					{
						foreach (Control c1 in c.Controls)
						{
							IChildControl child1 = new ChildControl(this, c1);
							m_Controls.Add(c1.Name, child1);
						}
					}
				}
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedNewDatabanksReportCtl));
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
			this.labelTitle.Location = new System.Drawing.Point(16, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(503, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Report for adding new databanks to the database:";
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
			this.groupBox1.Text = "Final report for adding new databanks";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(8, 224);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(370, 16);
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
			// ApedNewDatabanksReportCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedNewDatabanksReportCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedNewDatabanksReportCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedNewDatabanksReportCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedNewDatabanksReportCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C is passed on to the base handler; every other key is marked handled.
			if (e.Control && e.KeyCode == Keys.C)
			{
				base.OnKeyDown(e);
				return;
			}

			e.Handled = true;
			if (e.Control && e.KeyCode == Keys.V)
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					// Unicode clipboard text is moved into GlobalControl.ClipboardData, and the
					// system clipboard is then cleared, so the text is no longer on it for the
					// grid to paste.
					GlobalControl.ClipboardData = (string)Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}
				Clipboard.Clear();
			}
		}

		private void ApedNewDatabanksReportCtl_Load(object sender, System.EventArgs e)
		{
			// Mirrors the current box state and sends it on each showing, so the listener gets the
			// value even when the box was never clicked.
			if (this.checkBox1.Checked)
			{
				mybCompounds = true;
			}
			else
			{
				mybCompounds = false;
			}
			OnCheckedBoxClicked();
		}

		private void ApedNewDatabanksReportCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
			}
		}

		private void ApedNewDatabanksReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				ApedNewDatabanksReportCtl_Load(sender, e);
			}
		}

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			this.gridControl1.Param.NumberedColHeaders = false;
			this.gridControl1.Param.NumberedRowHeaders = false;

			// Row 0 holds the headers; ShowCreations then replaces this row count with the number
			// of creations.
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 5;
			
			ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
			
			gridControl1[0, 1].Style.Value = "Name";
			gridControl1[0, 2].Style.Value = "Description";
			gridControl1[0, 3].Style.Value = "Status";
			gridControl1[0, 4].Style.Value = "Database";
			gridControl1[0, 5].Style.Value = "Databank";

			ShowCreations();
			
			if (!mybNewCompounds)
			{
				// Unchecking an already checked box raises CheckedChanged, which sends false to
				// the listener. The box is disabled so the user cannot turn it back on.
				this.checkBox1.Checked = false;
				this.checkBox1.Enabled = false;
			}
		}

		private void ShowCreations()
		{
			// The cast requires Creations to be an ArrayList; when it is null, the grid keeps the
			// single row set earlier.
			ArrayList creations = (ArrayList)myApedDatabase.Creations;
			if (creations != null)
			{
				gridControl1.RowCount = creations.Count;
				// Grid rows are numbered from 1 because row 0 holds headers, so row i shows
				// creation i-1. For example, three creations fill rows 1 to 3.
				for (int i = 1; i <= creations.Count; i++)
				{
					IApedCreation creation = (IApedCreation)creations[i-1];
					gridControl1[i, 1].Style.Value = creation.Name;
					
					string type;
					string status;
					string dtType;
					string dtName;
					string databaseName;
					ApedSharedMethods.GetCreationType(creation, 
															out type, 
															out status,
															out dtType, 
															out dtName,
															out databaseName);
					// Column 2, headed Description, receives the type text from GetCreationType,
					// and column 5 receives dtName.
					gridControl1[i, 2].Style.Value = type;
					gridControl1[i, 3].Style.Value = status;
					gridControl1[i, 4].Style.Value = databaseName;
					gridControl1[i, 5].Style.Value = dtName;
					if (type == "New compound")
					{
						if (this.mybNewCompounds == false)
						{
							this.mybNewCompounds = true;
						}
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

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox1.Checked)
			{
				mybCompounds = true;
			}
			else
			{
				mybCompounds = false;
			}
			OnCheckedBoxClicked();
		}

		private void OnCheckedBoxClicked()
		{
			if (CheckedBoxClicked != null)
			{
				// The listener receives a one-element ArrayList holding the boxed mybCompounds
				// value.
				ArrayList checkBox = new ArrayList();
				checkBox.Add(mybCompounds);
				CheckedBoxClicked(this, checkBox);
			}
		}

		

		#region For Resize Form

		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

		/// <summary>
		/// Each registered control's X, Y, W and H are scaled by the new width or height, truncated
		/// to int, and applied with SetBounds, followed by a repaint.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl ctrl in m_Controls.Values)
				{
					Control c = ctrl.Child;
					int X = (int)((double)ctrl.X * (double)width);
					int Y = (int)((double)ctrl.Y * (double)height);
					int W = (int)((double)ctrl.W * (double)width);
					int H = (int)((double)ctrl.H * (double)height);
					c.SetBounds(X, Y, W, H);
				}					
			}
			this.Refresh();
		}				

		#endregion 
    }
}
