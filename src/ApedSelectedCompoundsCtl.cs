using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The working compound list of ApedSelectedCompoundsTabCtl: shows the host's compounds
	/// (ICompound or IDbankCompound items of a SortedList), finds compounds to add and removes
	/// checked or all ones. The host keeps the list and learns of changes through
	/// NewCompoundsAdded and CompoundsRemoved.
	/// </summary>
	public class ApedSelectedCompoundsCtl : System.Windows.Forms.UserControl, IFindCompoundLauncher
	{
		private Stingray.Grid.GridControl gridControlSelectedCompounds;
		private System.Windows.Forms.Button buttonAddCompounds;
		private System.Windows.Forms.Button buttonRemoveChecked;
		private System.Windows.Forms.Button buttonRemoveAll;

		private SortedList myCompounds;
		private ApedSelectedCompoundsTabCtl myTabControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// resizing
		private Control.ControlCollection controls;
		private SortedList controlIndexs;
		private SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// A SortedList of the removed compounds keyed by name, or the full list for Remove all.
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler CompoundsRemoved;
		/// <summary>
		/// The compounds just added by the find dialog, an IList of DbankCompound items.
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		public ApedSelectedCompoundsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// resizing
			SaveOrigBounds();

			gridControlSelectedCompounds.Initialize();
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
			this.gridControlSelectedCompounds = new Stingray.Grid.GridControl();
			this.buttonAddCompounds = new System.Windows.Forms.Button();
			this.buttonRemoveChecked = new System.Windows.Forms.Button();
			this.buttonRemoveAll = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedCompounds)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControlSelectedCompounds
			// 
			this.gridControlSelectedCompounds.HierarchicalGrid = false;
			this.gridControlSelectedCompounds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControlSelectedCompounds.ColCount = 6;
			this.gridControlSelectedCompounds.CurrentCellDirty = false;
			this.gridControlSelectedCompounds.DefaultColWidth = 70;
			this.gridControlSelectedCompounds.DefaultRowHeight = 20;
			this.gridControlSelectedCompounds.EnableUndo = true;
			this.gridControlSelectedCompounds.FrozenCols = 0;
			this.gridControlSelectedCompounds.FrozenRows = 0;
			this.gridControlSelectedCompounds.HeaderCols = 0;
			this.gridControlSelectedCompounds.HeaderRows = 0;
			this.gridControlSelectedCompounds.Location = new System.Drawing.Point(8, 8);
			this.gridControlSelectedCompounds.Name = "gridControlSelectedCompounds";
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectCell = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectCol = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectKeyboard = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectMultiple = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectRow = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectShift = true;
			this.gridControlSelectedCompounds.Param.Selections.EnableSelectTable = true;
			this.gridControlSelectedCompounds.RowCount = 1;
			this.gridControlSelectedCompounds.Size = new System.Drawing.Size(488, 296);
			this.gridControlSelectedCompounds.TabIndex = 0;
			this.gridControlSelectedCompounds.Resize += new System.EventHandler(this.gridControlSelectedCompounds_Resize);
			this.gridControlSelectedCompounds.GridInitialized += new System.EventHandler(this.gridControlSelectedCompounds_GridInitialized);
			this.gridControlSelectedCompounds.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlSelectedCompounds_KeyDown);
			// 
			// buttonAddCompounds
			// 
			this.buttonAddCompounds.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonAddCompounds.Location = new System.Drawing.Point(8, 320);
			this.buttonAddCompounds.Name = "buttonAddCompounds";
			this.buttonAddCompounds.Size = new System.Drawing.Size(96, 23);
			this.buttonAddCompounds.TabIndex = 1;
			this.buttonAddCompounds.Text = "Add compounds";
			this.buttonAddCompounds.Click += new System.EventHandler(this.buttonAddCompounds_Click);
			// 
			// buttonRemoveChecked
			// 
			this.buttonRemoveChecked.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonRemoveChecked.Location = new System.Drawing.Point(202, 320);
			this.buttonRemoveChecked.Name = "buttonRemoveChecked";
			this.buttonRemoveChecked.Size = new System.Drawing.Size(160, 23);
			this.buttonRemoveChecked.TabIndex = 3;
			this.buttonRemoveChecked.Text = "Remove checked compounds";
			this.buttonRemoveChecked.Click += new System.EventHandler(this.buttonRemoveChecked_Click);
			// 
			// buttonRemoveAll
			// 
			this.buttonRemoveAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonRemoveAll.Location = new System.Drawing.Point(366, 320);
			this.buttonRemoveAll.Name = "buttonRemoveAll";
			this.buttonRemoveAll.Size = new System.Drawing.Size(130, 23);
			this.buttonRemoveAll.TabIndex = 4;
			this.buttonRemoveAll.Text = "Remove all compounds";
			this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
			// 
			// ApedSelectedCompoundsCtl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.buttonRemoveAll,
				this.buttonRemoveChecked,
				this.buttonAddCompounds,
				this.gridControlSelectedCompounds});
			this.Name = "ApedSelectedCompoundsCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.Resize += new System.EventHandler(this.OnResize);
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedCompounds)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Records each child's edges as fractions of this control's size, keyed by TabIndex, for
		/// ApedGlobal.ResizeControls.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int clientWidth = Bounds.Width;
			int clientHeight = Bounds.Height;
			int i = 0;
			foreach (Control c in controls)
			{
				controlIndexs.Add(c.TabIndex, i);
				controlBounds.Add(c.TabIndex, c.Bounds);
				controlLefts[i] = (double)c.Left / clientWidth;
				controlWidths[i] = (double)c.Width / clientWidth;
				controlRights[i] = (double)(clientWidth - c.Left - c.Width) / clientWidth;
				controlTops[i] = (double)c.Top / clientHeight;
				controlHeights[i] = (double)c.Height / clientHeight;
				controlBottoms[i] = (double)(clientHeight - c.Top - c.Height) / clientHeight;
				i++;
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			// Skipped until SaveOrigBounds has run.
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
					controlLefts, controlWidths, controlRights,
					controlTops, controlHeights, controlBottoms);
				Refresh();
			}
		}

		private void gridControlSelectedCompounds_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Ctrl+C reaches the grid; pasted text is parked in GlobalControl and the
			// clipboard cleared, so it never reaches the grid.
			if( e.Control && e.KeyCode == Keys.C )
			{
				base.OnKeyDown(e);
			}
			else
			{
				e.Handled = true;
				if( e.Control && e.KeyCode == Keys.V )
				{
					IDataObject data = Clipboard.GetDataObject();
					if (data != null && data.GetDataPresent(DataFormats.UnicodeText))
					{
						GlobalControl.ClipboardData = data.GetData(DataFormats.UnicodeText);
					}
					Clipboard.Clear();
				}
			}
		}

		/// <summary>
		/// The tab control hosting this list; its database is the one compounds are added from.
		/// </summary>
		public ApedSelectedCompoundsTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// Shows the host's list and keeps it, so removals change that same list. An empty list is
		/// ignored.
		/// </summary>
		public void ShowCompounds(SortedList compounds)
		{
			if (compounds != null && compounds.Count > 0)
			{
				myCompounds = compounds;
				UpdateShowCompounds();
			}
		}

		/// <summary>
		/// Column 1 is the 15-pixel check box; the five others share the rest of the width.
		/// </summary>
		public void SetGridColumnWidth()
		{
			int GridWidth = gridControlSelectedCompounds.ClientRectangle.Right - gridControlSelectedCompounds.ClientRectangle.Left;
			int FirstColWidth = 15;
			int ColWidth = (GridWidth - FirstColWidth) / 5;
			gridControlSelectedCompounds.SetColWidth(1, 1, FirstColWidth);
			gridControlSelectedCompounds.SetColWidth(2, 6, ColWidth);
		}

		/// <summary>
		/// The list is not sent to a spreadsheet, so there is nothing to disconnect; the parent
		/// calls this when it closes.
		/// </summary>
		public void ReleaseExcel()
		{
		}

		private void UpdateShowCompounds()
		{
			bool prevStatus = gridControlSelectedCompounds.LockUpdate(true);
			int count = myCompounds == null ? 0 : myCompounds.Count;
			// One blank row stays when the list is empty.
			gridControlSelectedCompounds.RowCount = Math.Max(1, count);
			for (int col = 1; col <= 6; col++) gridControlSelectedCompounds[1, col].Style.Value = "";
			for (int i = 0; i < count; i++)
			{
				string[] cells = Cells(myCompounds.GetByIndex(i));
				int row = i + 1;
				gridControlSelectedCompounds[row, 1].Style.Value = "";
				for (int col = 2; col <= 6; col++) gridControlSelectedCompounds[row, col].Style.Value = cells[col - 2];
			}
			gridControlSelectedCompounds.LockUpdate(prevStatus);
			Refresh();
		}

		/// <summary>Name, alias, CAS number, compound class and first alternate name.</summary>
		private static string[] Cells(object item)
		{
			IDbankCompound c = item as IDbankCompound;
			if (c == null)
			{
				ICompound compound = (ICompound)item;
				return new string[] { compound.Compound1Name ?? "", compound.Compound2Name ?? "", "", "", "" };
			}
			string[] synonyms = c.Synonyms as string[];
			return new string[] { c.AspenName ?? "", c.AspenAlias ?? "", c.CASnumber ?? "", c.CompoundClass ?? "",
				synonyms != null && synonyms.Length > 0 ? synonyms[0] : "" };
		}

		private void gridControlSelectedCompounds_GridInitialized(object sender, EventArgs e)
		{
			// Column 0 is the row header, kept hidden; column 1 is a centred check box.
			gridControlSelectedCompounds.HideCols(0, 0, true);
			SetGridColumnWidth();
			gridControlSelectedCompounds[0, 1].Style.Value = "";
			gridControlSelectedCompounds[0, 2].Style.Value = "Name";
			gridControlSelectedCompounds[0, 3].Style.Value = "Alias";
			gridControlSelectedCompounds[0, 4].Style.Value = "CAS number";
			gridControlSelectedCompounds[0, 5].Style.Value = "Compound class";
			gridControlSelectedCompounds[0, 6].Style.Value = "Alternate name";

			Style checkStyle = new Style();
			checkStyle.Control = ControlType.CheckBoxAutoSize;
			checkStyle.HorzAlign = Stingray.Grid.HorizontalAlignment.Center;
			checkStyle.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			gridControlSelectedCompounds.SetStyleRange(Range.Cols(1, 1), checkStyle);
			Style readOnlyStyle = new Style();
			readOnlyStyle.Enabled = false;
			gridControlSelectedCompounds.SetStyleRange(Range.Cols(2, 6), readOnlyStyle);
		}

		private void gridControlSelectedCompounds_Resize(object sender, EventArgs e)
		{
			SetGridColumnWidth();
			Refresh();
		}

		/// <summary>
		/// Opens the find dialog on the tab control's database; its picks arrive in CompoundsAdded.
		/// </summary>
		private void buttonAddCompounds_Click(object sender, EventArgs e)
		{
			if (Database == null)
			{
				MessageBox.Show("No database is selected.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			try
			{
				buttonAddCompounds.Enabled = false;
				ApedGlobal.bAdvancedSearch = true;
				ApedGlobal.bDataManager = true;
				new DbankCompoundDialogBox(this);
			}
			finally
			{
				ApedGlobal.bDataManager = false;
				buttonAddCompounds.Enabled = true;
			}
		}

		private void buttonRemoveChecked_Click(object sender, EventArgs e)
		{
			if (myCompounds == null || myCompounds.Count == 0) return;
			SortedList remove = new SortedList();
			// Backwards, so RemoveAt does not shift entries still to be checked; grid row r shows
			// entry r-1. A ticked check box reads "1".
			for (int i = myCompounds.Count - 1; i >= 0; i--)
			{
				if (gridControlSelectedCompounds[i + 1, 1].Style.Value == "1")
				{
					remove[myCompounds.GetKey(i)] = myCompounds.GetByIndex(i);
					myCompounds.RemoveAt(i);
				}
			}
			OnCompoundsRemoved(remove);
			UpdateShowCompounds();
		}

		private void buttonRemoveAll_Click(object sender, EventArgs e)
		{
			if (myCompounds != null)
			{
				// Listeners get the list itself; this control then drops its reference.
				OnCompoundsRemoved(myCompounds);
				myCompounds = null;
				UpdateShowCompounds();
			}
		}

		private void OnCompoundsRemoved(object compounds)
		{
			if (CompoundsRemoved != null) CompoundsRemoved(this, compounds);
		}

		#region IFindCompoundLauncher members

		/// <summary>
		/// Passes the found compounds (IDbankCompound) to the host, which adds them to its working
		/// list and shows it again.
		/// </summary>
		public void CompoundsAdded(IList AddedCompounds)
		{
			if (AddedCompounds != null && AddedCompounds.Count > 0 && NewCompoundsAdded != null)
			{
				NewCompoundsAdded(this, AddedCompounds);
			}
		}

		public bool CanModifyDatabankLists()
		{
			return false;
		}

		public bool CanShowDatabanksTab()
		{
			return false;
		}

		/// <summary>
		/// No databank is preselected, so the whole database is searched.
		/// </summary>
		public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
		{
			selectedDbanks = null;
		}

		/// <summary>
		/// The dialog may not change the databank lists (CanModifyDatabankLists), so nothing is
		/// taken back.
		/// </summary>
		public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
		{
		}

		public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
		{
			availableDbanks = null;
		}

		public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
		{
		}

		public bool FilterEnabled()
		{
			return true;
		}

		public string GetInitialSearchString()
		{
			return "";
		}

		public IDatabase Database
		{
			get { return myTabControl == null ? null : myTabControl.Database; }
		}

		#endregion
	}
}
