/*
 * Shows the final upgrade report as a grid with one row per creation recorded on the database
 * object, giving each row's name, a fixed description, status, database and databank. The
 * constructor stores the database objects, puts the uppercased database name into the group box
 * title, and then initializes the grid. The GridInitialized handler writes the header row and
 * fills the rows from myApedDatabase.Creations. Key handling lets Ctrl+C reach the base handler
 * and marks every other key as handled; Ctrl+V moves clipboard text into a shared global.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpgradeReportCtl.
	/// </summary>
	public class ApedUpgradeReportCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label    labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private Stingray.Grid.GridControl gridControl1;
		private System.ComponentModel.Container components = null;

        private IDatabase myDatabase    = null;
		private IApedDatabase myApedDatabase = null;
		private ApedCreationType myCreationType = ApedCreationType.Unknown;
		
		public ApedUpgradeReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			InitializeComponent();

			// Building a report sets the shared flag to true, in both constructors.
			ApedGlobal.bCheck               = true;
			myDatabase               = database;
			myApedDatabase           = apedDatabase;

			IApedDatabase apedSourceDatabase = (IApedDatabase)myApedDatabase.ApedSourceDatabase;
			groupBox1.Text = "Final report for upgrading Database " + myApedDatabase.Name.ToUpperInvariant() + " to newer version.";
            // Runs last, after myApedDatabase is stored, because the GridInitialized handler reads
            // it to fill the rows.
            this.gridControl1.Initialize();
        }

		public ApedUpgradeReportCtl()
		{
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
			this.labelTitle.Location = new System.Drawing.Point(96, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(272, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Report for upgrading the database to newer version.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridControl1);
			this.groupBox1.Location = new System.Drawing.Point(16, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 240);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Final report for upgrading the database to newer version.";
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
            // ApedUpgradeReportCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedUpgradeReportCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.VisibleChanged += new System.EventHandler(this.ApedUpgradeReportCtl_VisibleChanged);
            this.Load += new System.EventHandler(this.ApedUpgradeReportCtl_Load);
            this.Leave += new System.EventHandler(this.ApedUpgradeReportCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion		
		
		#region Keyboard Event
		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C goes to the base OnKeyDown; every other key is marked handled here, so the
			// grid does no cut, paste or typing from the keyboard.
			if(e.Control && e.KeyCode == Keys.C)
			{
				base.OnKeyDown (e);
			}
			else
			{
				e.Handled  = true;
				if(e.Control && e.KeyCode == Keys.V)
				{
					// Ctrl+V stores any Unicode text into GlobalControl.ClipboardData instead of
					// pasting it, then clears the system clipboard whether or not text was found.
					if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
						GlobalControl.ClipboardData=Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
					Clipboard.Clear();
				}
			}
		}
		#endregion

		private void ApedUpgradeReportCtl_Load(object sender, System.EventArgs e)
		{

		}

		private void ApedUpgradeReportCtl_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedUpgradeReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			// Showing the control runs the Load handler again.
			if (this.Visible == true)
			{
				ApedUpgradeReportCtl_Load(sender, e);
			}
		}

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{			
			this.gridControl1.Param.NumberedColHeaders	= false;
			this.gridControl1.Param.NumberedRowHeaders	= false;
			// Row 0 holds the column titles in columns 1 to 5; ShowCreations then sets RowCount to
			// the number of creations.
			this.gridControl1.RowCount					= 1;
			this.gridControl1.ColCount					=  5;

			ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
			
			this.gridControl1[0, 1].Style.Value	= "Name";
			this.gridControl1[0, 2].Style.Value	= "Description";
			this.gridControl1[0, 3].Style.Value	= "Status";
			this.gridControl1[0, 4].Style.Value	= "Database";
			this.gridControl1[0, 5].Style.Value	= "Databank";
			
			ShowCreations();
		}

		private void ShowCreations()
		{
			// Creations is cast to ArrayList, so any other collection type throws
			// InvalidCastException; null leaves the grid with only the settings above.
			ArrayList creations = (ArrayList)myApedDatabase.Creations;

			if (creations != null)
			{
                this.gridControl1.RowCount = creations.Count;
                int i = 1;

                // Data rows start at 1 because row 0 holds the titles. For example, with 3
                // creations, rows 1, 2 and 3 take creations[0], [1] and [2].
                for (i = 1; i <= creations.Count; i++)
				{
					IApedCreation apedCreation = (IApedCreation)creations[i - 1];

					this.gridControl1[i, 1].Style.Value = apedCreation.Name;
					string name, status, messages,database, databank;
					// The last two out arguments come back as databank and then database, and they
					// go to columns 5 and 4; column 1 uses apedCreation.Name rather than the
					// returned name.
					ApedSharedMethods.GetCreationType(apedCreation, out name, out status, out messages, out databank, out database);

					this.gridControl1[i, 2].Style.Value = "Upgraded databank";
					this.gridControl1[i, 3].Style.Value = status;
					this.gridControl1[i, 4].Style.Value = database;
					this.gridControl1[i, 5].Style.Value = databank;
            }
			}			
		}
		
		private void gridControl1_Click(object sender, System.EventArgs e)
		{
		}

		private void gridControl1_EndEditing(object sender, EndEditingEventArgs e)
        {
        }

        private void gridControl1_StartEditing(object sender, StartEditingEventArgs e)
        {
		}

        private void gridControl1_LButtonClickedRowCol(object sender, LButtonClickedRowColEventArgs e)
        {
        }

        private void gridControl1_Undo(object sender, System.EventArgs e)
		{			
			// Hands undo back to the grid's own OnUndo.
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

	}
}
