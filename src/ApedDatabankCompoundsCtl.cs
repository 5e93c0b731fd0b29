using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The Compounds page of ApedDatabankTabCtl: lists the compounds of a databank, or of the whole
	/// database, with their alias and CAS number.
	/// </summary>
	public class ApedDatabankCompoundsCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxCompounds;
		private Stingray.Grid.GridControl gridControl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private const string CASRN = "CASRN";

		// Column index
		private const int nName = 1;
		private const int nAlias = 2;
		private const int nCas = 3;

		/// <summary>The rows shown: name, alias and CAS number.</summary>
		private ArrayList myRows = new ArrayList();

		private Control.ControlCollection controls;
		private System.Collections.SortedList controlIndexs;
		private System.Collections.SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		public ApedDatabankCompoundsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			gridControl1.Initialize();
			SaveOrigBounds();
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
			this.groupBoxCompounds = new System.Windows.Forms.GroupBox();
			this.gridControl1 = new Stingray.Grid.GridControl();
			this.groupBoxCompounds.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxCompounds
			// 
			this.groupBoxCompounds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxCompounds.Controls.Add(this.gridControl1);
			this.groupBoxCompounds.Location = new System.Drawing.Point(8, 8);
			this.groupBoxCompounds.Name = "groupBoxCompounds";
			this.groupBoxCompounds.Size = new System.Drawing.Size(504, 360);
			this.groupBoxCompounds.TabIndex = 0;
			this.groupBoxCompounds.TabStop = false;
			this.groupBoxCompounds.Text = "Compounds";
			// 
			// gridControl1
			// 
			this.gridControl1.HierarchicalGrid = false;
			this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl1.ColCount = 3;
			this.gridControl1.CurrentCellDirty = false;
			this.gridControl1.DefaultColWidth = 70;
			this.gridControl1.DefaultRowHeight = 20;
			this.gridControl1.EnableUndo = true;
			this.gridControl1.FrozenCols = 0;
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
			this.gridControl1.Size = new System.Drawing.Size(488, 336);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.GridInitialized += new EventHandler(this.gridControl1_GridInitialized);
			this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
			// 
			// ApedDatabankCompoundsCtl
			// 
			this.Controls.Add(this.groupBoxCompounds);
			this.Name = "ApedDatabankCompoundsCtl";
			this.Size = new System.Drawing.Size(520, 376);
			this.Resize += new System.EventHandler(this.OnResize);
			this.groupBoxCompounds.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The grid is read-only: only Ctrl+C reaches it, and pasted text is parked in
		/// GlobalControl with the clipboard cleared.
		/// </summary>
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
			{
				base.OnKeyDown(e);
			}
			else
			{
				e.Handled = true;
				if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
				{
					IDataObject data = Clipboard.GetDataObject();
					if (data != null && data.GetDataPresent(DataFormats.UnicodeText))
						GlobalControl.ClipboardData = data.GetData(DataFormats.UnicodeText);
					Clipboard.Clear();
				}
			}
		}

		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			gridControl1.Param.NumberedColHeaders = false;
			gridControl1.Param.NumberedRowHeaders = false;
			gridControl1.RowCount = 1;
			gridControl1.ColCount = 3;
			SetGridColumnWidth();
			gridControl1[0, nName].Style.Value = "Name";
			gridControl1[0, nAlias].Style.Value = "Alias";
			gridControl1[0, nCas].Style.Value = "CAS number";
			Stingray.Grid.Style readOnly = new Stingray.Grid.Style();
			readOnly.Enabled = false;
			gridControl1.SetStyleRange(Stingray.Grid.Range.Cols(1, gridControl1.ColCount), readOnly);
		}

		/// <summary>
		/// Column 0 stays narrow; the name takes 40 % of the rest, alias and CAS number 30 % each.
		/// </summary>
		public void SetGridColumnWidth()
		{
			if (gridControl1.ColCount <= 0)
			{
				return;
			}
			int nWidth = gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - 15;
			gridControl1.SetColWidth(0, 0, 15);
			gridControl1.SetColWidth(nName, nName, (int)(nWidth * 0.4));
			gridControl1.SetColWidth(nAlias, nCas, (int)(nWidth * 0.3));
		}

		/// <summary>
		/// The compounds of the databank (its Compounds: IDbankCompound keyed by name).
		/// </summary>
		public void ShowProperties(IApedDatabank apedDatabank)
		{
			IDatabank databank = apedDatabank.Databank;
			groupBoxCompounds.Text = "Compounds of databank " + apedDatabank.Name;
			SortedList compounds = apedDatabank.Compounds as SortedList;
			ShowCompounds(compounds == null ? null : compounds.Values, databank == null ? apedDatabank.Database : databank.Database, databank);
		}

		/// <summary>
		/// The compounds of the whole database (its Compounds: an ArrayList of IDbankCompound).
		/// </summary>
		public void ShowProperties(IApedDatabase apedDatabase)
		{
			groupBoxCompounds.Text = "Compounds of database " + apedDatabase.Name;
			ShowCompounds(apedDatabase.Compounds as ICollection, apedDatabase.Database, null);
		}

		/// <summary>
		/// Lists the compounds by name; CAS numbers are read in one search of the databank (or
		/// database).
		/// </summary>
		private void ShowCompounds(ICollection compounds, IDatabase database, IDatabank databank)
		{
			Hashtable casNumbers = new Hashtable();
			ISupportsCompounds supports = database as ISupportsCompounds;
			if (supports != null && compounds != null && compounds.Count > 0)
			{
				try
				{
					ICompoundManager manager = supports.CompoundManager;
					IIdentifier cas = null;
					manager.GetIdentifier(CASRN, ref cas);
					if (cas != null)
					{
						ICollection found;
						manager.Find(null, 2, "", databank == null ? null : new ArrayList(new object[] { databank }), null, cas, out found);
						foreach (ICompound compound in found) casNumbers[compound.Id] = compound.Compound1Name;
					}
				}
				catch (GatewayException ex)
				{
					MessageBox.Show(ex.Message == "" ? ApedGlobal.GatewayError() : ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			myRows.Clear();
			if (compounds != null)
			{
				foreach (IDbankCompound compound in compounds)
				{
					string casNumber = compound.CASnumber;
					if (string.IsNullOrEmpty(casNumber) && compound.Compound != null) casNumber = (string)casNumbers[compound.Compound.Id];
					myRows.Add(new string[] { compound.AspenName ?? "", compound.AspenAlias ?? "", casNumber ?? "" });
				}
			}

			bool prevStatus = gridControl1.LockUpdate(true);
			gridControl1.RowCount = Math.Max(1, myRows.Count);
			for (int col = nName; col <= nCas; col++) gridControl1[1, col].Style.Value = "";
			for (int i = 0; i < myRows.Count; i++)
			{
				string[] row = (string[])myRows[i];
				gridControl1[i + 1, nName].Style.Value = row[0];
				gridControl1[i + 1, nAlias].Style.Value = row[1];
				gridControl1[i + 1, nCas].Style.Value = row[2];
			}
			gridControl1.LockUpdate(prevStatus);
			Refresh();
		}

		/// <summary>
		/// The list is not sent to a spreadsheet, so there is nothing to disconnect; the parent
		/// calls this when it closes.
		/// </summary>
		public void ReleaseExcel()
		{
		}

		#region resize methods

		void OnResize(object sender, System.EventArgs e)
		{
			// Skipped until SaveOrigBounds has run.
			if (controls != null)
			{
				ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
				SetGridColumnWidth();
				Refresh();
			}
		}

		/// <summary>
		/// Records each child's edges as fractions of this control's size, keyed by TabIndex, for
		/// ApedGlobal.ResizeControls.
		/// </summary>
		private void SaveOrigBounds()
		{
			controlIndexs = new System.Collections.SortedList();
			controlBounds = new System.Collections.SortedList();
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
			foreach (Control control in controls)
			{
				controlIndexs.Add(control.TabIndex, i);
				controlBounds.Add(control.TabIndex, control.Bounds);
				controlLefts[i] = (double)(control.Left) / clientWidth;
				controlWidths[i] = (double)(control.Width) / clientWidth;
				controlRights[i] = (double)(clientWidth - control.Left - control.Width) / clientWidth;
				controlTops[i] = (double)(control.Top) / clientHeight;
				controlHeights[i] = (double)(control.Height) / clientHeight;
				controlBottoms[i] = (double)(clientHeight - control.Top - control.Height) / clientHeight;
				i += 1;
			}
		}
		#endregion resize methods
	}
}
