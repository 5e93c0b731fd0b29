/*
 * Shows the final report of the clone wizard: a grid with one row per creation record stored on
 * the shared IApedDatabase, plus a checkbox. The grid is set up with five headed columns and
 * filled from Creations when it raises GridInitialized. The checkbox state is sent to listeners
 * through CheckedBoxClicked each time it changes and each time the control is shown. Key handling
 * passes Ctrl+C through, marks every other key as handled, and moves pasted text into
 * GlobalControl.ClipboardData.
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
	/// Summary description for ApedCloneCompoundsReportCtl.
	/// </summary>
	public class ApedCloneCompoundsReportCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private GridControl gridControl1;
		private System.Windows.Forms.CheckBox checkBox1;

		private IDatabase myDatabase;                    // APED database
		private IApedDatabase myApedDatabase;			 // Current status of the APED Database
		/// <summary>
		/// Initialised to Unknown and not changed anywhere in this class.
		/// </summary>
		private ApedCreationType myCreationType = ApedCreationType.Unknown;

		// Variables for showing compounds as selected compounds.
		private bool mybCompounds;
		public event ApedCheckEventHandler CheckedBoxClicked;

		private System.ComponentModel.Container components;

		public ApedCloneCompoundsReportCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			InitializeComponent();
	
			// Turn on error checking
			ApedGlobal.bCheck = true;

			myDatabase = database;
			myApedDatabase = apedDatabase;

			groupBox1.Text = "Final report for cloning selected compounds from Database " + myApedDatabase.SourceDatabase.Alias.ToUpperInvariant();

			// myApedDatabase must be set before the grid initialises, because the GridInitialized
			// handler reads Creations from it.
			gridControl1.Initialize();
		}

		public ApedCloneCompoundsReportCtl()
		{
			InitializeComponent();
			// Turn on error checking
			ApedGlobal.bCheck = true;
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
			this.labelTitle.Size = new System.Drawing.Size(328, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Report for cloning selected compounds from a source database:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.gridControl1);
			this.groupBox1.Location = new System.Drawing.Point(16, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 248);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Final report for cloning selected compounds from a source database";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(8, 224);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(272, 16);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "Show cloned compounds as selected compounds";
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
			this.gridControl1.Size = new System.Drawing.Size(424, 200);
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
			// ApedCloneCompoundsReportCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneCompoundsReportCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneCompoundsReportCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneCompoundsReportCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneCompoundsReportCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C goes to the control's own OnKeyDown so copying keeps working; every other key
			// is marked handled, which stops the grid acting on it.
			if (e.Control == true && e.KeyCode == System.Windows.Forms.Keys.C)
			{
				OnKeyDown(e);
				return;
			}
			else
			{
				e.Handled = true;
			}

			// Ctrl+V is marked handled above, so nothing is pasted into the grid; any Unicode text
			// is moved to GlobalControl.ClipboardData and the system clipboard is emptied.
			if (e.Control == true && (e.KeyCode == System.Windows.Forms.Keys.V))
			{
				if(System.Windows.Forms.Clipboard.GetDataObject() != null && System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.UnicodeText); 
				}

				System.Windows.Forms.Clipboard.Clear();
			}
		}

		private void ApedCloneCompoundsReportCtl_Load(object sender, System.EventArgs e)
		{
			// Resyncs the flag with the checkbox and rebroadcasts it every time the page is loaded
			// or shown again.
			if (checkBox1.Checked == true)
			{
				mybCompounds = true;
			}
			else
			{
				mybCompounds = false;
			}

			// Send the checkbox status as a response.

			OnCheckedBoxClicked();
		}

		private void ApedCloneCompoundsReportCtl_Leave(object sender, System.EventArgs e)
		{
		}


		private void ApedCloneCompoundsReportCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible == true)
			{
				ApedCloneCompoundsReportCtl_Load(sender, e);
			}
		}

		// ---------------------------------------
		// GRID CONTROL Grid initialized function.
		// ---------------------------------------

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			// Replaces the designer's 30x30 layout with a header row and five columns; row 0 holds
			// the headings and data rows start at 1.
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 5;

			ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);
			
			// Grid control column headings.

			gridControl1[0,1].Style.Value = @"Name";
			gridControl1[0,2].Style.Value = @"Description";
			gridControl1[0,3].Style.Value = @"Status";
			gridControl1[0,4].Style.Value = @"Database";
			gridControl1[0,5].Style.Value = @"Databank";

			ShowCreations();
		}
		
		// -----------------------------------------
		// GRID CONTROL Function to Show compounds.
		// -----------------------------------------

		private void ShowCreations()
		{
			ArrayList myCreations = (ArrayList) myApedDatabase.Creations;
			
			if (myCreations != null)
			{
				string strContent, strStatus, strDatabase, strDatabank, strCreated;
				
				// Set the total number of rows to show the compounds as a list.

				gridControl1.RowCount = myCreations.Count;

				// Loop through all the creations.

				for (int r=1; r<=myCreations.Count; r++)
				{
					IApedCreation oCreation = (IApedCreation) myCreations[r - 1];

					gridControl1[r, 1].Style.Value = oCreation.Name;

					// Only status, databank and database are used; the content and created outputs
					// are ignored, and the description column gets fixed text.
					ApedSharedMethods.GetCreationType(oCreation, out strContent, out strStatus, out strCreated, out strDatabank, out strDatabase);

					gridControl1[r, 2].Style.Value = "Cloned compound";
					gridControl1[r, 3].Style.Value = strStatus;
					gridControl1[r, 4].Style.Value = strDatabase;
					gridControl1[r, 5].Style.Value = strDatabank;
				}
			}
		}

		// ---------------------------------------------
		// GRID CONTROL Click and selection functions...
		// ---------------------------------------------

		private void gridControl1_Click(object sender, System.EventArgs e)
		{

		}

		private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
		}

		private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
		{

		}

		// -----------------------------------------
		// GRID CONTROL Lbutton clicked functions...
		// -----------------------------------------

		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
		}

		// --------------------------------------------------
		// Event for Undo, Redo, ViewChanged, Cut, Copy, Clear and Paste Events
		// --------------------------------------------------

		private void gridControl1_Undo(object sender, System.EventArgs e)
		{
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

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Show the selected compounds as a selected compounds (Check box)
			if (checkBox1.Checked == true)
			{
				mybCompounds = true;
			}
			else
			{
				mybCompounds = false;
			}

			// Generate a response
			OnCheckedBoxClicked();
		}

		// ------------------------------------------------
		// On selection of a given databank checkbox option
		// ------------------------------------------------

		private void OnCheckedBoxClicked()
		{
			if (CheckedBoxClicked != null)
			{
				// The flag is wrapped in a one-element ArrayList, so handlers read element 0 for
				// the checkbox state.
				ArrayList arrayList = new ArrayList();
				arrayList.Add(mybCompounds);

				CheckedBoxClicked(this, arrayList);
			}
		}
	}
}
