using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Common part of the pure, binary and pair View pages. It lists the working compounds that
	/// hold stored values, the databanks and the properties, and shows the stored values of the
	/// selected entries side by side in the compare grid: one column per databank, or, on a
	/// databank page, one column per compound (the values grid there lists every value once).
	/// Add Compounds opens the find dialog and raises NewCompoundsAdded.
	/// </summary>
	public class ApedValueViewCtl : System.Windows.Forms.UserControl, IFindCompoundLauncher
	{
		private System.Windows.Forms.Label labelCompounds;
		private System.Windows.Forms.ListBox listBoxCompounds;
		private System.Windows.Forms.Label labelCompounds2;
		private System.Windows.Forms.ListBox listBoxCompounds2;
		private System.Windows.Forms.Label labelDatabanks;
		private System.Windows.Forms.ListBox listBoxDatabanks;
		private System.Windows.Forms.Label labelProperties;
		private System.Windows.Forms.ListBox listBoxProperties;
		private System.Windows.Forms.Button buttonAddCompounds;
		private System.Windows.Forms.Label labelMessage;
		private Stingray.Grid.GridControl gridValues;
		private Stingray.Grid.GridControl gridCompare;
		private System.ComponentModel.Container components = null;

		/// <summary>The stored value of an empty element.</summary>
		private const double DMISS = 1.0E+35;
		private const string ALL = "All";

		private bool mybSetup = false;
		private bool mybPairs = false;
		private bool mybDataView = false;
		private bool mybFilling = false;
		private string myCompoundTitle = "Compound";
		private string myCompound2Title = "Compound J";
		private string myPropertyTitle = "Properties";
		private string myPropertyColumn = "Property";
		private IDatabank myDatabank = null;
		private ArrayList myCompoundNames = new ArrayList();
		private ArrayList myCompound2Names = new ArrayList();
		private ArrayList myDatabankNames = new ArrayList();
		private ArrayList myPropertyNames = new ArrayList();
		private SortedList myICompounds = null;
		private SortedList myICompounds2 = null;
		private ArrayList myValues = new ArrayList();
		private ArrayList myShownValues = new ArrayList();
		private static readonly object FIRST = new object();
		private int myValuesKeyCols = 0;
		private int myCompareKeyCols = 0;

		/// <summary>
		/// compounds is an IList of the compounds chosen in the find dialog (DbankCompound items).
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		public ApedValueViewCtl()
		{
			InitializeComponent();
			gridValues.Initialize();
			gridCompare.Initialize();
			ArrangeControls();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCompounds = new System.Windows.Forms.Label();
			this.listBoxCompounds = new System.Windows.Forms.ListBox();
			this.labelCompounds2 = new System.Windows.Forms.Label();
			this.listBoxCompounds2 = new System.Windows.Forms.ListBox();
			this.labelDatabanks = new System.Windows.Forms.Label();
			this.listBoxDatabanks = new System.Windows.Forms.ListBox();
			this.labelProperties = new System.Windows.Forms.Label();
			this.listBoxProperties = new System.Windows.Forms.ListBox();
			this.buttonAddCompounds = new System.Windows.Forms.Button();
			this.labelMessage = new System.Windows.Forms.Label();
			this.gridValues = new Stingray.Grid.GridControl();
			this.gridCompare = new Stingray.Grid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.gridValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCompare)).BeginInit();
			this.SuspendLayout();
			// 
			// labelCompounds
			// 
			this.labelCompounds.Location = new System.Drawing.Point(8, 8);
			this.labelCompounds.Name = "labelCompounds";
			this.labelCompounds.Size = new System.Drawing.Size(88, 16);
			this.labelCompounds.TabIndex = 0;
			this.labelCompounds.Text = "Compounds";
			// 
			// listBoxCompounds
			// 
			this.listBoxCompounds.IntegralHeight = false;
			this.listBoxCompounds.Location = new System.Drawing.Point(8, 24);
			this.listBoxCompounds.Name = "listBoxCompounds";
			this.listBoxCompounds.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxCompounds.Size = new System.Drawing.Size(88, 96);
			this.listBoxCompounds.TabIndex = 1;
			this.listBoxCompounds.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// labelCompounds2
			// 
			this.labelCompounds2.Location = new System.Drawing.Point(104, 8);
			this.labelCompounds2.Name = "labelCompounds2";
			this.labelCompounds2.Size = new System.Drawing.Size(88, 16);
			this.labelCompounds2.TabIndex = 2;
			this.labelCompounds2.Text = "Compounds J";
			// 
			// listBoxCompounds2
			// 
			this.listBoxCompounds2.IntegralHeight = false;
			this.listBoxCompounds2.Location = new System.Drawing.Point(104, 24);
			this.listBoxCompounds2.Name = "listBoxCompounds2";
			this.listBoxCompounds2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxCompounds2.Size = new System.Drawing.Size(88, 96);
			this.listBoxCompounds2.TabIndex = 3;
			this.listBoxCompounds2.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// labelDatabanks
			// 
			this.labelDatabanks.Location = new System.Drawing.Point(200, 8);
			this.labelDatabanks.Name = "labelDatabanks";
			this.labelDatabanks.Size = new System.Drawing.Size(88, 16);
			this.labelDatabanks.TabIndex = 4;
			this.labelDatabanks.Text = "Databanks";
			// 
			// listBoxDatabanks
			// 
			this.listBoxDatabanks.IntegralHeight = false;
			this.listBoxDatabanks.Location = new System.Drawing.Point(200, 24);
			this.listBoxDatabanks.Name = "listBoxDatabanks";
			this.listBoxDatabanks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxDatabanks.Size = new System.Drawing.Size(88, 96);
			this.listBoxDatabanks.TabIndex = 5;
			this.listBoxDatabanks.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// labelProperties
			// 
			this.labelProperties.Location = new System.Drawing.Point(296, 8);
			this.labelProperties.Name = "labelProperties";
			this.labelProperties.Size = new System.Drawing.Size(88, 16);
			this.labelProperties.TabIndex = 6;
			this.labelProperties.Text = "Properties";
			// 
			// listBoxProperties
			// 
			this.listBoxProperties.IntegralHeight = false;
			this.listBoxProperties.Location = new System.Drawing.Point(296, 24);
			this.listBoxProperties.Name = "listBoxProperties";
			this.listBoxProperties.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxProperties.Size = new System.Drawing.Size(88, 96);
			this.listBoxProperties.TabIndex = 7;
			this.listBoxProperties.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// buttonAddCompounds
			// 
			this.buttonAddCompounds.Location = new System.Drawing.Point(392, 24);
			this.buttonAddCompounds.Name = "buttonAddCompounds";
			this.buttonAddCompounds.Size = new System.Drawing.Size(104, 23);
			this.buttonAddCompounds.TabIndex = 8;
			this.buttonAddCompounds.Text = "Add Compounds";
			this.buttonAddCompounds.Click += new System.EventHandler(this.buttonAddCompounds_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.ForeColor = System.Drawing.Color.Blue;
			this.labelMessage.Location = new System.Drawing.Point(8, 128);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(488, 16);
			this.labelMessage.TabIndex = 9;
			// 
			// gridValues
			// 
			this.gridValues.HierarchicalGrid = false;
			this.gridValues.ColCount = 6;
			this.gridValues.CurrentCellDirty = false;
			this.gridValues.DefaultColWidth = 70;
			this.gridValues.DefaultRowHeight = 18;
			this.gridValues.EnableUndo = true;
			this.gridValues.FrozenCols = 0;
			this.gridValues.FrozenRows = 0;
			this.gridValues.HeaderCols = 0;
			this.gridValues.HeaderRows = 0;
			this.gridValues.Location = new System.Drawing.Point(8, 148);
			this.gridValues.Name = "gridValues";
			this.gridValues.Param.Selections.EnableSelectCell = true;
			this.gridValues.Param.Selections.EnableSelectCol = true;
			this.gridValues.Param.Selections.EnableSelectKeyboard = true;
			this.gridValues.Param.Selections.EnableSelectMultiple = true;
			this.gridValues.Param.Selections.EnableSelectRow = true;
			this.gridValues.Param.Selections.EnableSelectShift = true;
			this.gridValues.Param.Selections.EnableSelectTable = true;
			this.gridValues.RowCount = 0;
			this.gridValues.Size = new System.Drawing.Size(488, 96);
			this.gridValues.TabIndex = 10;
			this.gridValues.GridInitialized += new System.EventHandler(this.grid_GridInitialized);
			this.gridValues.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
			// 
			// gridCompare
			// 
			this.gridCompare.HierarchicalGrid = false;
			this.gridCompare.ColCount = 6;
			this.gridCompare.CurrentCellDirty = false;
			this.gridCompare.DefaultColWidth = 70;
			this.gridCompare.DefaultRowHeight = 18;
			this.gridCompare.EnableUndo = true;
			this.gridCompare.FrozenCols = 0;
			this.gridCompare.FrozenRows = 0;
			this.gridCompare.HeaderCols = 0;
			this.gridCompare.HeaderRows = 0;
			this.gridCompare.Location = new System.Drawing.Point(8, 252);
			this.gridCompare.Name = "gridCompare";
			this.gridCompare.Param.Selections.EnableSelectCell = true;
			this.gridCompare.Param.Selections.EnableSelectCol = true;
			this.gridCompare.Param.Selections.EnableSelectKeyboard = true;
			this.gridCompare.Param.Selections.EnableSelectMultiple = true;
			this.gridCompare.Param.Selections.EnableSelectRow = true;
			this.gridCompare.Param.Selections.EnableSelectShift = true;
			this.gridCompare.Param.Selections.EnableSelectTable = true;
			this.gridCompare.RowCount = 0;
			this.gridCompare.Size = new System.Drawing.Size(488, 100);
			this.gridCompare.TabIndex = 11;
			this.gridCompare.GridInitialized += new System.EventHandler(this.grid_GridInitialized);
			this.gridCompare.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
			// 
			// ApedValueViewCtl
			// 
			this.Controls.Add(this.labelCompounds);
			this.Controls.Add(this.listBoxCompounds);
			this.Controls.Add(this.labelCompounds2);
			this.Controls.Add(this.listBoxCompounds2);
			this.Controls.Add(this.labelDatabanks);
			this.Controls.Add(this.listBoxDatabanks);
			this.Controls.Add(this.labelProperties);
			this.Controls.Add(this.listBoxProperties);
			this.Controls.Add(this.buttonAddCompounds);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.gridValues);
			this.Controls.Add(this.gridCompare);
			this.Name = "ApedValueViewCtl";
			this.Size = new System.Drawing.Size(504, 360);
			this.Resize += new System.EventHandler(this.OnResize);
			((System.ComponentModel.ISupportInitialize)(this.gridValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCompare)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Set by the derived pages
		/// <summary>
		/// pairs: the values belong to compound pairs (binary, pair), listed as compound I and J.
		/// dataView: the values come from one databank; the databank list gives way to the values
		/// grid and the compare grid puts the compounds side by side. parameters: the values are
		/// parameters rather than properties.
		/// </summary>
		protected void SetViewKind(bool pairs, bool dataView, string compoundTitle, string compound2Title, bool parameters)
		{
			mybPairs = pairs;
			mybDataView = dataView;
			myCompoundTitle = compoundTitle;
			myCompound2Title = compound2Title;
			myPropertyTitle = parameters ? "Parameters" : "Properties";
			myPropertyColumn = parameters ? "Parameter" : "Property";
			labelCompounds2.Visible = listBoxCompounds2.Visible = pairs;
			labelDatabanks.Visible = listBoxDatabanks.Visible = !dataView;
			gridValues.Visible = dataView;
			labelCompounds.Text = compoundTitle;
			labelCompounds2.Text = compound2Title;
			labelProperties.Text = myPropertyTitle;
			ArrangeControls();
		}

		/// <summary>
		/// Keeps what SetCompounds of a page passes: the names (and name -> ICompound lists) of the
		/// compounds that hold values, the databank and property names and the IPropertyValue
		/// objects. compoundNames2 may be null; the J names are then read off the values.
		/// </summary>
		protected void SetViewData(ArrayList compoundNames, SortedList compounds, ArrayList compoundNames2, SortedList compounds2,
			ArrayList databankNames, ArrayList propertyNames, IDatabank databank, ICollection propertyValues)
		{
			myCompoundNames = compoundNames != null ? compoundNames : new ArrayList();
			myICompounds = compounds;
			myCompound2Names = compoundNames2 != null ? compoundNames2 : new ArrayList();
			myICompounds2 = compounds2;
			myDatabankNames = databankNames != null ? databankNames : new ArrayList();
			myPropertyNames = propertyNames != null ? propertyNames : new ArrayList();
			if (databank != null)
			{
				myDatabank = databank;
			}
			myValues = new ArrayList();
			if (propertyValues != null)
			{
				foreach (IPropertyValue propertyValue in propertyValues)
				{
					if (propertyValue != null && propertyValue.Compound != null && propertyValue.Property != null)
					{
						myValues.Add(propertyValue);
						if (compoundNames2 == null && mybPairs && !myCompound2Names.Contains(propertyValue.Compound.Compound2Name))
						{
							myCompound2Names.Add(propertyValue.Compound.Compound2Name);
						}
					}
				}
			}
			if (compoundNames2 == null)
			{
				myCompound2Names.Sort();
			}
		}

		/// <summary>The database the find dialog searches.</summary>
		protected virtual IDatabase ViewDatabase
		{
			get { return null; }
		}

		protected virtual IApedDatabase ViewApedDatabase
		{
			get { return null; }
		}

		/// <summary>The parent's working compounds (ICompound); null shows every compound.</summary>
		protected virtual ICollection ViewWorkingCompounds
		{
			get { return null; }
		}
		#endregion

		#region Members the tab controls call
		/// <summary>
		/// Set by the parent right after SetCompounds: the next SetupListBoxs fills every list anew
		/// and selects "All". Without it the previous selections are kept. Cleared by SetupListBoxs.
		/// </summary>
		public bool bSetup
		{
			get { return mybSetup; }
			set { mybSetup = value; }
		}

		/// <summary>
		/// Nothing to show: clears the lists and grids and puts the focus on Add Compounds.
		/// </summary>
		public void ActivateAddCompounds()
		{
			myValues = new ArrayList();
			myShownValues = new ArrayList();
			myCompoundNames = new ArrayList();
			myCompound2Names = new ArrayList();
			myDatabankNames = new ArrayList();
			myPropertyNames = new ArrayList();
			mybFilling = true;
			listBoxCompounds.Items.Clear();
			listBoxCompounds2.Items.Clear();
			listBoxDatabanks.Items.Clear();
			listBoxProperties.Items.Clear();
			mybFilling = false;
			SetListTitles();
			ClearGrid(gridValues);
			ClearGrid(gridCompare);
			ShowMessage(true);
			buttonAddCompounds.Enabled = true;
			buttonAddCompounds.Focus();
		}

		/// <summary>
		/// Data pages: the databank the find dialog searches (may be null: whole database).
		/// </summary>
		public void SetDatabank(IDatabank databank)
		{
			myDatabank = databank;
			ShowMessage(myShownValues.Count == 0);
		}

		/// <summary>
		/// Fills the lists with the working compounds that hold values, and the databanks and
		/// properties of those values, then shows the values of the selection.
		/// </summary>
		public void SetupListBoxs()
		{
			Hashtable working = WorkingNames();
			ArrayList values = new ArrayList();
			ArrayList names1 = new ArrayList(), names2 = new ArrayList(), banks = new ArrayList(), props = new ArrayList();
			foreach (IPropertyValue propertyValue in myValues)
			{
				ICompound compound = propertyValue.Compound;
				if (!IsWorking(compound.Compound1Name, myICompounds, working) ||
					(mybPairs && !IsWorking(compound.Compound2Name, myICompounds2, working)))
				{
					continue;
				}
				values.Add(propertyValue);
				AddOnce(names1, compound.Compound1Name);
				if (mybPairs) AddOnce(names2, compound.Compound2Name);
				if (propertyValue.Databank != null) AddOnce(banks, propertyValue.Databank.Name);
				AddOnce(props, propertyValue.Property.Name);
			}
			mybFilling = true;
			FillList(listBoxCompounds, InOrder(myCompoundNames, names1));
			FillList(listBoxCompounds2, InOrder(myCompound2Names, names2));
			FillList(listBoxDatabanks, InOrder(myDatabankNames, banks));
			FillList(listBoxProperties, InOrder(myPropertyNames, props));
			mybFilling = false;
			mybSetup = false;
			myShownValues = values;
			SetListTitles();
			ShowMessage(values.Count == 0);
			ShowValues();
		}

		/// <summary>
		/// Spreads the compare grid over its client width: the key columns get fixed shares and the
		/// value columns split the rest. Called on resize and tab switch.
		/// </summary>
		public void SetGridCompareColumnWidth()
		{
			SetWidths(gridCompare, myCompareKeyCols);
		}

		/// <summary>Data pages: the same for the values grid.</summary>
		public void SetGridColumnWidth()
		{
			SetWidths(gridValues, myValuesKeyCols);
		}

		/// <summary>
		/// These pages open no Excel session (they have no export), so there is nothing to
		/// disconnect; the parents call this when they close.
		/// </summary>
		public void ReleaseExcel()
		{
		}
		#endregion

		#region Lists and grids
		private Hashtable WorkingNames()
		{
			ICollection working = ViewWorkingCompounds;
			if (working == null)
			{
				return null;
			}
			Hashtable names = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (object o in working)
			{
				ICompound compound = o as ICompound;
				if (compound != null && compound.Compound1Name != null)
				{
					names[compound.Compound1Name] = compound;
					if (compound.Id > 0) names["#" + compound.Id] = compound;
				}
			}
			return names;
		}

		/// <summary>
		/// A name is working when a working compound has it (or the same compound id); an
		/// electrolyte pair member "CATION ANION" is working when both ions are.
		/// </summary>
		private static bool IsWorking(string name, SortedList compounds, Hashtable working)
		{
			if (working == null) return true;
			if (name == null) return false;
			if (working.ContainsKey(name)) return true;
			ICompound compound = compounds != null && compounds.ContainsKey(name) ? compounds[name] as ICompound : null;
			if (compound != null && compound.Id > 0 && working.ContainsKey("#" + compound.Id)) return true;
			string[] parts = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2) return false;
			foreach (string part in parts)
			{
				if (!working.ContainsKey(part)) return false;
			}
			return true;
		}

		private static void AddOnce(ArrayList list, string name)
		{
			if (name != null && !list.Contains(name)) list.Add(name);
		}

		/// <summary>The names in present, in the order of order, then the others.</summary>
		private static ArrayList InOrder(ArrayList order, ArrayList present)
		{
			ArrayList result = new ArrayList();
			foreach (object name in order)
			{
				if (present.Contains(name) && !result.Contains(name)) result.Add(name);
			}
			foreach (object name in present)
			{
				if (!result.Contains(name)) result.Add(name);
			}
			return result;
		}

		/// <summary>
		/// "All" and the names; the previous selection is kept unless bSetup is set or none of it
		/// is left, in which case "All" is selected.
		/// </summary>
		private void FillList(ListBox listBox, ArrayList names)
		{
			ArrayList previous = new ArrayList();
			foreach (object item in listBox.SelectedItems) previous.Add(item.ToString());
			listBox.BeginUpdate();
			listBox.Items.Clear();
			if (names.Count > 0)
			{
				listBox.Items.Add(ALL);
				foreach (object name in names) listBox.Items.Add(name);
				bool any = false;
				if (!mybSetup && !previous.Contains(ALL))
				{
					for (int i = 1; i < listBox.Items.Count; i++)
					{
						if (previous.Contains(listBox.Items[i].ToString()))
						{
							listBox.SetSelected(i, true);
							any = true;
						}
					}
				}
				if (!any) listBox.SetSelected(0, true);
			}
			listBox.EndUpdate();
		}

		private void SetListTitles()
		{
			labelCompounds.Text = Titled(myCompoundTitle, listBoxCompounds);
			labelCompounds2.Text = Titled(myCompound2Title, listBoxCompounds2);
			labelDatabanks.Text = Titled("Databanks", listBoxDatabanks);
			labelProperties.Text = Titled(myPropertyTitle, listBoxProperties);
		}

		private static string Titled(string title, ListBox listBox)
		{
			return listBox.Items.Count > 1 ? title + ": " + (listBox.Items.Count - 1) : title;
		}

		private void ShowMessage(bool nothing)
		{
			labelMessage.Text = nothing ? "No stored values for the working compounds" +
				(myDatabank != null && mybDataView ? " in " + myDatabank.Name : "") + ". Use Add Compounds to add compounds." :
				(mybDataView && myDatabank != null ? "Databank: " + myDatabank.Name : "");
		}

		/// <summary>The selected names of a list; null when "All" (or nothing) is selected.</summary>
		private static Hashtable Selected(ListBox listBox)
		{
			if (listBox.SelectedItems.Count == 0 || listBox.GetSelected(0)) return null;
			Hashtable selected = new Hashtable();
			foreach (object item in listBox.SelectedItems) selected[item.ToString()] = item;
			return selected;
		}

		private void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!mybFilling)
			{
				ShowValues();
			}
		}

		/// <summary>Fills the grids with the values the four lists select.</summary>
		private void ShowValues()
		{
			Hashtable compounds1 = Selected(listBoxCompounds);
			Hashtable compounds2 = mybPairs ? Selected(listBoxCompounds2) : null;
			Hashtable banks = mybDataView ? null : Selected(listBoxDatabanks);
			Hashtable props = Selected(listBoxProperties);
			ArrayList values = new ArrayList();
			foreach (IPropertyValue propertyValue in myShownValues)
			{
				ICompound compound = propertyValue.Compound;
				if ((compounds1 != null && !compounds1.ContainsKey(compound.Compound1Name)) ||
					(compounds2 != null && !compounds2.ContainsKey(compound.Compound2Name ?? "")) ||
					(banks != null && (propertyValue.Databank == null || !banks.ContainsKey(propertyValue.Databank.Name))) ||
					(props != null && !props.ContainsKey(propertyValue.Property.Name)))
				{
					continue;
				}
				values.Add(propertyValue);
			}
			if (mybDataView)
			{
				myValuesKeyCols = FillGrid(gridValues, values, true, false);
				myCompareKeyCols = FillGrid(gridCompare, values, false, false);
				SetGridColumnWidth();
			}
			else
			{
				myCompareKeyCols = FillGrid(gridCompare, values, true, true);
			}
			SetGridCompareColumnWidth();
		}

		/// <summary>
		/// One grid row per element of each (compound(s), property), in name order. byCompound puts
		/// the compound names in the leading columns; the value columns are then one per databank
		/// (byDatabank) or a single "Value" column. Without byCompound there is one value column per
		/// compound (or "I / J" pair). Returns the number of leading (key) columns.
		/// </summary>
		private int FillGrid(GridControl grid, ArrayList values, bool byCompound, bool byDatabank)
		{
			int keyCount = byCompound ? (mybPairs ? 2 : 1) : 0;
			ArrayList columns = new ArrayList();
			SortedList rows = new SortedList(StringComparer.Ordinal);
			foreach (IPropertyValue propertyValue in values)
			{
				ICompound compound = propertyValue.Compound;
				string label = mybPairs ? compound.Compound1Name + " / " + compound.Compound2Name : compound.Compound1Name;
				string column = byDatabank ? (propertyValue.Databank != null ? propertyValue.Databank.Name : "") : (byCompound ? "Value" : label);
				if (!columns.Contains(column)) columns.Add(column);
				string key = (byCompound ? label + "\u0001" : "") + propertyValue.Property.Name;
				Hashtable row = (Hashtable)rows[key];
				if (row == null)
				{
					row = new Hashtable();
					row[FIRST] = propertyValue;
					rows.Add(key, row);
				}
				row[column] = propertyValue;
			}
			if (byDatabank)
			{
				columns = InOrder(myDatabankNames, columns);
			}
			else if (!byCompound)
			{
				columns.Sort();
			}

			bool locked = grid.LockUpdate(true);
			ClearGrid(grid);
			int firstValueCol = keyCount + 4;
			grid.ColCount = firstValueCol + columns.Count - 1;
			if (keyCount > 0) grid.get_Cell(0, 1).Style.Value = myCompoundTitle.Replace("Compounds", "Compound");
			if (keyCount > 1) grid.get_Cell(0, 2).Style.Value = myCompound2Title.Replace("Compounds", "Compound");
			grid.get_Cell(0, keyCount + 1).Style.Value = myPropertyColumn;
			grid.get_Cell(0, keyCount + 2).Style.Value = "Element";
			grid.get_Cell(0, keyCount + 3).Style.Value = "Units";
			for (int c = 0; c < columns.Count; c++)
			{
				grid.get_Cell(0, firstValueCol + c).Style.Value = columns[c].ToString();
			}

			int nRow = 0;
			foreach (Hashtable row in rows.Values)
			{
				IPropertyValue first = (IPropertyValue)row[FIRST];
				IProperty property = first.Property;
				int count = Math.Max(1, property.ElementCount);
				foreach (DictionaryEntry entry in row)
				{
					count = Math.Max(count, ElementCount(((IPropertyValue)entry.Value).Value));
				}
				grid.RowCount = nRow + count;
				for (int n = 0; n < count; n++)
				{
					int r = nRow + n + 1;
					if (n == 0)
					{
						if (keyCount > 0) grid.get_Cell(r, 1).Style.Value = first.Compound.Compound1Name;
						if (keyCount > 1) grid.get_Cell(r, 2).Style.Value = first.Compound.Compound2Name;
						grid.get_Cell(r, keyCount + 1).Style.Value = property.Name;
					}
					string[] labels = property.LabelList;
					if (labels != null && n < labels.Length && !string.IsNullOrEmpty(labels[n]))
						grid.get_Cell(r, keyCount + 2).Style.Value = labels[n];
					else if (count > 1)
						grid.get_Cell(r, keyCount + 2).Style.Value = (n + 1).ToString();
					IUnitRow[] units = property.UnitsTypeList;
					IUnitRow unit = units == null || units.Length == 0 ? null : units[Math.Min(n, units.Length - 1)];
					if (unit != null && unit.DefaultUOM != null)
						grid.get_Cell(r, keyCount + 3).Style.Value = unit.DefaultUOM;
					for (int c = 0; c < columns.Count; c++)
					{
						IPropertyValue propertyValue = (IPropertyValue)row[columns[c]];
						if (propertyValue != null)
							grid.get_Cell(r, firstValueCol + c).Style.Value = FormatElement(propertyValue.Value, n);
					}
				}
				nRow += count;
			}
			Style readOnly = new Style();
			readOnly.Enabled = false;
			grid.SetStyleRange(Range.Cols(1, grid.ColCount), readOnly);
			grid.LockUpdate(locked);
			grid.Refresh();
			return firstValueCol - 1;
		}

		private static int ElementCount(object value)
		{
			Array array = value as Array;
			return array != null ? array.Length : 1;
		}

		/// <summary>An empty element (1E+35) shows as "", zero as "0.0", text as it is.</summary>
		private static string FormatElement(object value, int n)
		{
			double[] numbers = value as double[];
			if (numbers != null)
			{
				if (n >= numbers.Length || Math.Abs(numbers[n]) == DMISS) return "";
				return numbers[n] == 0.0 ? "0.0" : numbers[n].ToString();
			}
			string[] texts = value as string[];
			if (texts != null)
			{
				return n < texts.Length && texts[n] != null ? texts[n] : "";
			}
			return n == 0 && value != null ? value.ToString() : "";
		}

		private static void ClearGrid(GridControl grid)
		{
			grid.ClearCells(Range.Rows(0, grid.RowCount));
			grid.RowCount = 0;
		}

		private static void SetWidths(GridControl grid, int keyCols)
		{
			int width = grid.ClientRectangle.Right - grid.ClientRectangle.Left - 4;
			int columns = grid.ColCount;
			if (width <= 0 || columns <= 0) return;
			int keyWidth = Math.Max(60, width / (columns + 2));
			if (keyCols > 0) grid.SetColWidth(1, keyCols, keyWidth);
			int rest = columns - keyCols;
			if (rest > 0) grid.SetColWidth(keyCols + 1, columns, Math.Max(60, (width - keyCols * keyWidth) / rest));
			grid.Refresh();
		}

		private void grid_GridInitialized(object sender, System.EventArgs e)
		{
			GridControl grid = (GridControl)sender;
			grid.Param.NumberedColHeaders = false;
			grid.Param.NumberedRowHeaders = false;
			grid.HideCols(0, 0, true);
			grid.RowCount = 0;
			grid.ColCount = 0;
		}

		private void grid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The grids are read-only: only Ctrl+C reaches them. Ctrl+V parks the clipboard text in
			// GlobalControl.ClipboardData, as the other grids of the library do.
			if (e.Control && e.KeyCode == Keys.C)
			{
				return;
			}
			e.Handled = true;
			if (e.Control && e.KeyCode == Keys.V)
			{
				if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
				{
					GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
				}
				Clipboard.Clear();
			}
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			ArrangeControls();
		}

		/// <summary>The visible lists share the top row; the grids fill the rest.</summary>
		private void ArrangeControls()
		{
			int width = ClientSize.Width, height = ClientSize.Height;
			if (width <= 0 || height <= 0) return;
			const int margin = 8, listHeight = 96, buttonWidth = 104;
			Label[] labels = { labelCompounds, labelCompounds2, labelDatabanks, labelProperties };
			ListBox[] lists = { listBoxCompounds, listBoxCompounds2, listBoxDatabanks, listBoxProperties };
			bool[] shown = { true, mybPairs, !mybDataView, true };
			int count = 0;
			foreach (bool b in shown) if (b) count++;
			int listWidth = Math.Max(60, (width - buttonWidth - margin * (count + 2)) / count);
			int x = margin;
			for (int i = 0; i < lists.Length; i++)
			{
				if (!shown[i]) continue;
				labels[i].SetBounds(x, margin, listWidth, 16);
				lists[i].SetBounds(x, margin + 16, listWidth, listHeight);
				x += listWidth + margin;
			}
			buttonAddCompounds.SetBounds(width - margin - buttonWidth, margin + 16, buttonWidth, 23);
			int top = margin + 16 + listHeight + 4;
			labelMessage.SetBounds(margin, top, width - 2 * margin, 16);
			top += 20;
			int gridHeight = Math.Max(40, height - top - margin);
			if (mybDataView)
			{
				int half = (gridHeight - margin) / 2;
				gridValues.SetBounds(margin, top, width - 2 * margin, half);
				gridCompare.SetBounds(margin, top + half + margin, width - 2 * margin, gridHeight - half - margin);
			}
			else
			{
				gridCompare.SetBounds(margin, top, width - 2 * margin, gridHeight);
			}
		}
		#endregion

		#region Add Compounds
		private void buttonAddCompounds_Click(object sender, System.EventArgs e)
		{
			try
			{
				buttonAddCompounds.Enabled = false;
				IApedDatabase apedDatabase = ViewApedDatabase;
				// The global flags describe the search while the dialog runs.
				ApedGlobal.bAdvancedSearch = true;
				ApedGlobal.bDataManager = true;
				ApedGlobal.bMW = apedDatabase != null && apedDatabase.bMW;
				ApedGlobal.bTB = apedDatabase != null && apedDatabase.bTB;
				new DbankCompoundDialogBox(this);
			}
			finally
			{
				ApedGlobal.bAdvancedSearch = false;
				ApedGlobal.bDataManager = false;
				ApedGlobal.bMW = false;
				ApedGlobal.bTB = false;
				buttonAddCompounds.Enabled = true;
				buttonAddCompounds.Focus();
			}
			if (ApedGlobal.DataManager != null)
			{
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
			}
		}
		#endregion

		#region IFindCompoundLauncher members
		/// <summary>Called by the find dialog with the compounds the user chose.</summary>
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

		/// <summary>A databank page searches its databank; the other pages the whole database.</summary>
		public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
		{
			selectedDbanks = myDatabank != null ? new DatabankCollection(new IDatabank[] { myDatabank }) : null;
		}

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
			get { return ViewDatabase; }
		}
		#endregion
	}
}
