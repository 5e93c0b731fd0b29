/*
 * Displays a grid listing the creations of an APED database as the final report of downloading a
 * database from a server. The constructor that takes databases writes the source database and
 * server names into the report caption, initializes the grid and connects the SQL Server database.
 * Both constructors record each top-level control and its direct children so that
 * ResizeAllControls can rescale them. When the grid raises GridInitialized, the header row is
 * written and ShowCreations fills one row per creation. Ctrl+C goes to the base key handling,
 * Ctrl+V moves Unicode clipboard text into GlobalControl.ClipboardData, and every other key is
 * marked handled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Final report for downloading a database from a server
	/// </summary>
	public class ApedDownloadReportCtl : System.Windows.Forms.UserControl
	{

		#region Let and Get properties


		private ApedCreationType myCreationType = ApedCreationType.Unknown;
		#endregion
		System.Windows.Forms.GroupBox groupBoxTitle;
		System.Windows.Forms.Label labelTitle;
		System.Windows.Forms.GroupBox groupBox1;
		Stingray.Grid.GridControl gridControl1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private IDatabase myDatabase;
		
		private IApedDatabase myApedDatabase;

		//Dynamic resizing code
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

		/// <summary>
		/// Keyed by each control's Name, so every registered control needs a distinct Name, because
		/// SortedList.Add throws on a duplicate key.
		/// </summary>
		private System.Collections.SortedList m_Controls = new SortedList();

		/// <summary>
		/// Each descriptor's X and W are multiplied by width and its Y and H by height, then
		/// truncated to int; for example, an X of 0.25 with a width of 800 gives 200.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl tDesc in m_Controls.Values)
				{
					Control tControl = tDesc.Child;

					int newX = (int)(tDesc.X * width);
					int newY = (int)(tDesc.Y * height);
					int newW = (int)(tDesc.W * width);
					int newH = (int)(tDesc.H * height);

					tControl.SetBounds(newX, newY, newW, newH);
				}
			}
			// Repaints even when no controls are registered.
			Refresh();
		}
		//End of dynamic resizing code
		

		/// <summary>
		/// Constructor 1
		/// </summary>
		/// <param name="database">pass the Spid DB</param>
		/// <param name="apedDatabase">pass the APED DB</param>
		public ApedDownloadReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ApedGlobal.bCheck = true;
			
			myDatabase = database;
			myApedDatabase = apedDatabase;

			//Add the database name and the server name to the Title
			IApedDatabase source_db = (IApedDatabase)myApedDatabase.ApedSourceDatabase;
			// The names are upper-cased with the invariant culture, so the caption does not depend
			// on the current culture.
			groupBox1.Text = "Final report for downloading Database " + source_db.Name.ToUpperInvariant()
							+ " from Server " + source_db.ServerName.ToUpperInvariant();
			// Runs after myApedDatabase is assigned, because ShowCreations, called from the
			// GridInitialized handler, reads it.
			gridControl1.Initialize();
			
			((SqlServerDatabase)database).Connect(database.Alias, database.DataSource, database.UserName,
				apedDatabase.Password, database.Alias);
			
			// Taken after InitializeComponent, so the bounds are the designer size of 536 by 300.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			// Walks two levels only: the top-level controls and their direct children. Here that
			// registers groupBoxTitle, labelTitle, groupBox1 and gridControl1, but nothing nested
			// deeper.
			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control ctl in this.Controls)
				{
					IChildControl tDesc = new ChildControl(this, ctl);
					m_Controls.Add(ctl.Name, tDesc);

					if (ctl != null && ctl.Controls.Count > 0)
					{
						foreach (Control ctlChild in ctl.Controls)
						{
							IChildControl tDescChild = new ChildControl(this, ctlChild);
							m_Controls.Add(ctlChild.Name, tDescChild);
						}
					}
				}
			}

		}

		/// <summary>
		/// Constructor 2
		/// </summary>
		public ApedDownloadReportCtl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			ApedGlobal.bCheck = true;
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			// Registers controls the same way as the other constructor, without setting any
			// database.
			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control ctl in this.Controls)
				{
					IChildControl tDesc = new ChildControl(this, ctl);
					m_Controls.Add(ctl.Name, tDesc);

					if (ctl != null && ctl.Controls.Count > 0)
					{
						foreach (Control ctlChild in ctl.Controls)
						{
							IChildControl tDescChild = new ChildControl(this, ctlChild);
							m_Controls.Add(ctlChild.Name, tDescChild);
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
			// Managed components are released only on an explicit dispose, not from the finalizer.
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDownloadReportCtl));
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
			this.labelTitle.Text = "Report for downloading the database from the server:";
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
			this.groupBox1.Text = "Final report for downloading the database from the server";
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
			// ApedDownloadReportCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDownloadReportCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedDownloadReportCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedDownloadReportCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedDownloadReportCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region CodingSection

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control == true && e.KeyCode == Keys.C)
			{
				// Ctrl+C is passed to this control's own OnKeyDown.
				base.OnKeyDown(e);
			}
				//Make the Paste deal with Unicode
			else
			{
				// Every key other than Ctrl+C is marked handled, including Ctrl+V.
				e.Handled = true;

				if (e.Control == true && e.KeyCode == Keys.V)
				{
					if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText) == true)
						GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					// The clipboard is cleared whether or not Unicode text was found.
					Clipboard.Clear();
				}

			}
		}
		private void ApedDownloadReportCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedDownloadReportCtl_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// This method is called when an event occures for the visible item of a control.
		/// It will trigger the Loading of the control's data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ApedDownloadReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			// Reruns the Load handler each time the control becomes visible, not only on first
			// load.
			if (Visible)
			{
				ApedDownloadReportCtl_Load(sender, e);
			}
		}

		/// <summary>
		/// Grid Initialization code.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			// Row 0 serves as the header row and columns 1 to 5 hold the data; RowCount is set to
			// 1 here and is then replaced by ShowCreations.
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 5;
			ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
			gridControl1.ParamCore.Cell[0,1].Style.Value = "Name";
			gridControl1.ParamCore.Cell[0,2].Style.Value = "Description";
			gridControl1.ParamCore.Cell[0,3].Style.Value = "Status";
			gridControl1.ParamCore.Cell[0,4].Style.Value = "Database";
			gridControl1.ParamCore.Cell[0,5].Style.Value = "Databank";

			ShowCreations();
		}

		/// <summary>
		/// Show all the creations of the project
		/// </summary>
		private void ShowCreations()
		{
			// The cast throws if Creations is not an ArrayList. When it is null, no rows are
			// written and RowCount stays at 1.
			ArrayList creationArray = (ArrayList)myApedDatabase.Creations;
			if (creationArray != null)
			{
				// Creation i-1 goes to row i, below the header row; for example, three creations
				// fill rows 1 to 3. An empty list sets RowCount to 0.
				gridControl1.RowCount = creationArray.Count;
				for (int i = 1; i <= creationArray.Count; i++)
				{
					IApedCreation myCreation = (IApedCreation) creationArray[i-1];

					gridControl1.ParamCore.Cell[i,1].Style.Value = myCreation.Name;
					string s1, s2, s3, s4, s5;
					// Only s2, s4 and s5 of the five outputs are shown. s5 goes to the Database
					// column 4 and s4 goes to the Databank column 5.
					ApedSharedMethods.GetCreationType(myCreation, out s1, out s2, out s3, out s4, out s5);
					// Every row gets the same fixed description.
					gridControl1.ParamCore.Cell[i,2].Style.Value = "Cloned databank";
					gridControl1.ParamCore.Cell[i,3].Style.Value = s2;
					gridControl1.ParamCore.Cell[i,4].Style.Value = s5;
					gridControl1.ParamCore.Cell[i,5].Style.Value = s4;
				}
			}
		}


		/// <summary>
		/// Click on the grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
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

		#endregion
	}
}
