/*
 * A WinForms user control that reports the result of updating a database from a server, with one
 * grid row per creation of that database. The database constructor sets the group caption,
 * initializes the grid and records a proportional layout entry for each top-level control and each
 * direct child. When the grid raises GridInitialized, the handler builds a five-column header row
 * and fills the rows from the database's Creations. ResizeAllControls later uses the recorded
 * entries to reposition those controls for a new size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BelneLia.APED;

using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpdateReportCtl.
	/// </summary>
	public class ApedUpdateReportCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private Stingray.Grid.GridControl gridControl1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		private ApedCreationType myCreationType = ApedCreationType.Unknown;
		private Rectangle m_initBounds;
		private Rectangle m_prevBounds;
		/// <summary>
		/// Keyed by control Name. SortedList.Add throws on a duplicate key, so every registered
		/// control needs a distinct name.
		/// </summary>
		private System.Collections.SortedList	m_Controls		= new System.Collections.SortedList();

		/// <summary>
		/// Each coordinate is the entry's factor times the new size, truncated by the int cast. For
		/// example, X = 0.5 with width 800 gives x = 400. Only controls registered in m_Controls
		/// move.
		/// </summary>
		public void  ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count >0)
			{
				foreach(IChildControl cc in m_Controls.Values)
				{
					Control ctrl = cc.Child; 
					int x = (int)(cc.X*width);
					int y = (int)(cc.Y*height);
					int w = (int)(cc.W*width);
					int h = (int)(cc.H*height);

					ctrl.SetBounds(x, y, w, h);
				}
			}

			this.Refresh();
		}

	

		/// <summary>
		/// myApedDatabase must be assigned before the grid is initialized, because the
		/// GridInitialized handler reads it through ShowCreations.
		/// </summary>
		public ApedUpdateReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			InitializeComponent();
			
			ApedGlobal.bCheck = true;

			this.myDatabase = database;

			this.myApedDatabase = apedDatabase;
			// The caption names the server of the source database, so ApedSourceDatabase is cast
			// to IApedDatabase to reach ServerName.
			IApedDatabase tmpApedDatabase = (IApedDatabase)this.myApedDatabase.ApedSourceDatabase;

			this.groupBox1.Text = "Final report for updating Database " + this.myApedDatabase.Name.ToUpperInvariant() + " from Server " + tmpApedDatabase.ServerName.ToUpperInvariant();

			gridControl1.Initialize();
			// Bounds are captured after InitializeComponent, so they reflect the designer size of
			// 536 by 300.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			// Registration covers two levels only: the top-level controls and their direct
			// children. With the designer layout this adds groupBox1, gridControl1, groupBoxTitle
			// and labelTitle.
			if(this.Controls != null && this.Controls.Count >0)
			{
				foreach(Control ctrl in this.Controls)
				{
					IChildControl	pc	= new ChildControl(this, ctrl);
					m_Controls.Add(ctrl.Name, pc);

					if(ctrl != null && ctrl.Controls.Count>0)
					{
						foreach(Control cctrl in ctrl.Controls)
						{
							IChildControl	cpc	= new ChildControl(this, cctrl);
							m_Controls.Add(cctrl.Name, cpc);
						}
					}
				}
			}
		}

		/// <summary>
		/// Does the same layout registration as the database constructor but does not set the
		/// databases or call gridControl1.Initialize.
		/// </summary>
		public ApedUpdateReportCtl()
		{
			InitializeComponent();
			
			ApedGlobal.bCheck = true;
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control ctrl in this.Controls)
				{
					IChildControl	pc	= new ChildControl(this, ctrl);
					m_Controls.Add(ctrl.Name, pc);

					if(ctrl != null && ctrl.Controls.Count>0)
					{
						foreach(Control cctrl in ctrl.Controls)
						{
							IChildControl	cpc	= new ChildControl(this, cctrl);
							m_Controls.Add(cctrl.Name, cpc);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedUpdateReportCtl));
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
			this.labelTitle.Text = "Report for updating the database from the server:";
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
			this.groupBox1.Text = "Final report for updating the database from the server";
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
			this.gridControl1.EndEditing += new EndEditingEventHandler(this.gridControl1_EndEditing);
			this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
			this.gridControl1.Copy += new CopyEventHandler(this.gridControl1_Copy);
			this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
			this.gridControl1.Paste += new PasteEventHandler(this.gridControl1_Paste);
			this.gridControl1.Clear += new ClearEventHandler(this.gridControl1_Clear);
			this.gridControl1.StartEditing += new StartEditingEventHandler(this.gridControl1_StartEditing);
			this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.Redo += new RedoEventHandler(this.gridControl1_Redo);
			this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
			this.gridControl1.Undo += new UndoEventHandler(this.gridControl1_Undo);
			this.gridControl1.Cut += new CutEventHandler(this.gridControl1_Cut);
			this.gridControl1.LButtonClickedRowCol += new LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
			this.gridControl1.KeyDown +=new KeyEventHandler(gridControl1_KeyDown);
			// 
			// ApedUpdateReportCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedUpdateReportCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedUpdateReportCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedUpdateReportCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedUpdateReportCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ctrl+C goes to the base key handling with Handled left false. Every other key is marked
		/// handled.
		/// </summary>
		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control && e.KeyCode == Keys.C)
			{
				// For base behavour.
				base.OnKeyDown(e);
				return;
			}
			e.Handled = true;
			// On Ctrl+V, any Unicode text on the clipboard is moved into
			// GlobalControl.ClipboardData, and the clipboard is then cleared.
			if(e.Control && e.KeyCode == Keys.V) 
			{
				if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
				{
					BelneLia.APED.Controls.GlobalControl.ClipboardData= (string)Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}
				Clipboard.Clear();
			}
		}

		private void ApedUpdateReportCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedUpdateReportCtl_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs the load handler again each time the control becomes visible.
		/// </summary>
		private void ApedUpdateReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible)
				this.ApedUpdateReportCtl_Load(sender, e);
		}
		
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			
			// The row count is reset here and then replaced by the number of creations in
			// ShowCreations. Row 0 holds the column titles for columns 1 to 5.
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 5;
			BelneLia.APED.ApedSharedMethods.SetGridColumnWidth1(ref this.gridControl1);

			gridControl1[0, 1].Style.Value = "Name";
			gridControl1[0, 2].Style.Value = "Description";
			gridControl1[0, 3].Style.Value = "Status";
			gridControl1[0, 4].Style.Value = "Database";
			gridControl1[0, 5].Style.Value = "Databank";

			this.ShowCreations();
		}

		/// <summary>
		/// Grid row n shows creations[n-1]. For example, with 3 creations, RowCount becomes 3 and
		/// rows 1 to 3 show items 0 to 2. If Creations is null, the grid keeps the single row set
		/// by the caller.
		/// </summary>
		private void ShowCreations()
		{
			System.Collections.ArrayList creations = (System.Collections.ArrayList)this.myApedDatabase.Creations;
			if (creations != null)
			{
				gridControl1.RowCount = creations.Count;
				for (int iRow = 1; iRow <= creations.Count; iRow ++)
				{
					IApedCreation	creation = (IApedCreation)creations[iRow-1];
					
					//set creation name
					gridControl1[iRow, 1].Style.Value = creation.Name;

					//set creation type;
					string strName, strStatus, strType, strDatabank, strDatabase;
					// Only the status, database and databank outputs are shown. The name column
					// comes from creation.Name instead.
					ApedSharedMethods.GetCreationType(creation, out strName, out strStatus, out strType, out strDatabank, out strDatabase);
					// The Description column always shows this fixed text, whatever the creation
					// type.
					this.gridControl1[iRow, 2].Style.Value = "Copied databank";
					this.gridControl1[iRow, 3].Style.Value = strStatus;
					this.gridControl1[iRow, 4].Style.Value = strDatabase;
					this.gridControl1[iRow, 5].Style.Value = strDatabank;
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
		    // Passes the grid's Undo event back to the grid's own undo routine.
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
