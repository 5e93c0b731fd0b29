using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Compounds tab of the find dialogs: searches the compounds of the selected databanks, in
	/// their order, by name, alias or CAS number on a worker thread, lists them, and hands the
	/// chosen ones (DbankCompound items) out through CompoundsAdded and GetSelectedCompounds.
	/// </summary>
	public class FindCompoundCtl : System.Windows.Forms.UserControl, IFindCompoundCtl
	{
		private System.Windows.Forms.GroupBox groupBoxSearch;
		private System.Windows.Forms.Label labelSearch;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.Button buttonFind;
		private System.Windows.Forms.Label labelSearchBy;
		private System.Windows.Forms.ComboBox comboBoxSearchBy;
		private System.Windows.Forms.Label labelMatch;
		private System.Windows.Forms.ComboBox comboBoxMatch;
		private System.Windows.Forms.ListView listViewResults;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnAlias;
		private System.Windows.Forms.ColumnHeader columnCas;
		private System.Windows.Forms.ColumnHeader columnDatabank;
		private System.Windows.Forms.ColumnHeader columnMW;
		private System.Windows.Forms.ColumnHeader columnTb;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Button buttonAdd;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private const string NAME = "NAME";
		private const string ALIAS = "ALIAS";
		private const string CASRN = "CASRN";

		private bool mybAdvanced = true;
		private IDatabase myDatabase;
		private IList mySelectedDatabanks;
		private IList myAllDatabanks;
		private IDatabaseCollection myAllDatabases;
		/// <summary>Compounds handed out by the last Add, and all handed out so far.</summary>
		private ArrayList myLastAdded = new ArrayList();
		private ArrayList myAllAdded = new ArrayList();
		private Thread mySearchThread;
		private volatile bool mybStop;
		private bool mybSearchActive;

		/// <summary>
		/// Raised by Add with the compounds just added and all added so far (DbankCompound items).
		/// </summary>
		public event FindCompoundChangeEventHandler CompoundsAdded;

		public FindCompoundCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			comboBoxSearchBy.SelectedIndex = 0;
			comboBoxMatch.SelectedIndex = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (mySearchThread != null && mySearchThread.IsAlive)
				{
					StopSearchThread();
				}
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
			this.groupBoxSearch = new System.Windows.Forms.GroupBox();
			this.labelSearch = new System.Windows.Forms.Label();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.buttonFind = new System.Windows.Forms.Button();
			this.labelSearchBy = new System.Windows.Forms.Label();
			this.comboBoxSearchBy = new System.Windows.Forms.ComboBox();
			this.labelMatch = new System.Windows.Forms.Label();
			this.comboBoxMatch = new System.Windows.Forms.ComboBox();
			this.listViewResults = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnAlias = new System.Windows.Forms.ColumnHeader();
			this.columnCas = new System.Windows.Forms.ColumnHeader();
			this.columnDatabank = new System.Windows.Forms.ColumnHeader();
			this.columnMW = new System.Windows.Forms.ColumnHeader();
			this.columnTb = new System.Windows.Forms.ColumnHeader();
			this.labelStatus = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBoxSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSearch
			// 
			this.groupBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxSearch.Controls.Add(this.labelSearch);
			this.groupBoxSearch.Controls.Add(this.textBoxSearch);
			this.groupBoxSearch.Controls.Add(this.buttonFind);
			this.groupBoxSearch.Controls.Add(this.labelSearchBy);
			this.groupBoxSearch.Controls.Add(this.comboBoxSearchBy);
			this.groupBoxSearch.Controls.Add(this.labelMatch);
			this.groupBoxSearch.Controls.Add(this.comboBoxMatch);
			this.groupBoxSearch.Location = new System.Drawing.Point(4, 4);
			this.groupBoxSearch.Name = "groupBoxSearch";
			this.groupBoxSearch.Size = new System.Drawing.Size(482, 96);
			this.groupBoxSearch.TabIndex = 0;
			this.groupBoxSearch.TabStop = false;
			this.groupBoxSearch.Text = "Find compounds";
			// 
			// labelSearch
			// 
			this.labelSearch.Location = new System.Drawing.Point(8, 24);
			this.labelSearch.Name = "labelSearch";
			this.labelSearch.Size = new System.Drawing.Size(72, 16);
			this.labelSearch.TabIndex = 0;
			this.labelSearch.Text = "Search for:";
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBoxSearch.Location = new System.Drawing.Point(88, 21);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(290, 20);
			this.textBoxSearch.TabIndex = 1;
			this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
			// 
			// buttonFind
			// 
			this.buttonFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFind.Location = new System.Drawing.Point(388, 19);
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size(84, 23);
			this.buttonFind.TabIndex = 2;
			this.buttonFind.Text = "Find Now";
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// labelSearchBy
			// 
			this.labelSearchBy.Location = new System.Drawing.Point(8, 60);
			this.labelSearchBy.Name = "labelSearchBy";
			this.labelSearchBy.Size = new System.Drawing.Size(72, 16);
			this.labelSearchBy.TabIndex = 3;
			this.labelSearchBy.Text = "Search by:";
			// 
			// comboBoxSearchBy
			// 
			this.comboBoxSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSearchBy.Items.AddRange(new object[] {
				"Name, alias or CAS number",
				"Name",
				"Alias",
				"CAS number"});
			this.comboBoxSearchBy.Location = new System.Drawing.Point(88, 57);
			this.comboBoxSearchBy.Name = "comboBoxSearchBy";
			this.comboBoxSearchBy.Size = new System.Drawing.Size(168, 21);
			this.comboBoxSearchBy.TabIndex = 4;
			// 
			// labelMatch
			// 
			this.labelMatch.Location = new System.Drawing.Point(268, 60);
			this.labelMatch.Name = "labelMatch";
			this.labelMatch.Size = new System.Drawing.Size(44, 16);
			this.labelMatch.TabIndex = 5;
			this.labelMatch.Text = "Match:";
			// 
			// comboBoxMatch
			// 
			this.comboBoxMatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMatch.Items.AddRange(new object[] {
				"Begins with",
				"Contains",
				"Equals"});
			this.comboBoxMatch.Location = new System.Drawing.Point(316, 57);
			this.comboBoxMatch.Name = "comboBoxMatch";
			this.comboBoxMatch.Size = new System.Drawing.Size(156, 21);
			this.comboBoxMatch.TabIndex = 6;
			// 
			// listViewResults
			// 
			this.listViewResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnName,
				this.columnAlias,
				this.columnCas,
				this.columnDatabank});
			this.listViewResults.FullRowSelect = true;
			this.listViewResults.HideSelection = false;
			this.listViewResults.Location = new System.Drawing.Point(4, 108);
			this.listViewResults.Name = "listViewResults";
			this.listViewResults.Size = new System.Drawing.Size(482, 264);
			this.listViewResults.TabIndex = 1;
			this.listViewResults.View = System.Windows.Forms.View.Details;
			this.listViewResults.DoubleClick += new System.EventHandler(this.buttonAdd_Click);
			// 
			// columnName
			// 
			this.columnName.Text = "Name";
			this.columnName.Width = 150;
			// 
			// columnAlias
			// 
			this.columnAlias.Text = "Alias";
			this.columnAlias.Width = 90;
			// 
			// columnCas
			// 
			this.columnCas.Text = "CAS number";
			this.columnCas.Width = 90;
			// 
			// columnDatabank
			// 
			this.columnDatabank.Text = "Databank";
			this.columnDatabank.Width = 140;
			// 
			// columnMW
			// 
			this.columnMW.Text = "MW";
			this.columnMW.Width = 70;
			// 
			// columnTb
			// 
			this.columnTb.Text = "Tb";
			this.columnTb.Width = 70;
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.Location = new System.Drawing.Point(4, 380);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(482, 16);
			this.labelStatus.TabIndex = 2;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAdd.Location = new System.Drawing.Point(326, 401);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(160, 24);
			this.buttonAdd.TabIndex = 4;
			this.buttonAdd.Text = "Add selected compounds";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// FindCompoundCtl
			// 
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.listViewResults);
			this.Controls.Add(this.groupBoxSearch);
			this.Name = "FindCompoundCtl";
			this.Size = new System.Drawing.Size(490, 430);
			this.Load += new System.EventHandler(this.FindCompoundCtl_Load);
			this.groupBoxSearch.ResumeLayout(false);
			this.groupBoxSearch.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The launchers set the ApedGlobal flags around the dialog: advanced search, whether the
		/// database manager (rather than the simulator) asks, and whether MW and Tb are shown.
		/// </summary>
		private void FindCompoundCtl_Load(object sender, System.EventArgs e)
		{
			if (!ApedGlobal.bAdvancedSearch)
			{
				IsAdvanced = false;
			}
			buttonAdd.Text = ApedGlobal.bDataManager ? "Add selected compounds" : "Add to Flowsheet";
			if (ApedGlobal.bMW) listViewResults.Columns.Add(columnMW);
			if (ApedGlobal.bTB) listViewResults.Columns.Add(columnTb);
		}

		#region IFindCompoundCtl

		/// <summary>
		/// Advanced mode lets the user choose the identifier searched and how the text matches;
		/// otherwise name, alias and CAS number are searched for values beginning with the text.
		/// </summary>
		public bool IsAdvanced
		{
			get { return mybAdvanced; }
			set
			{
				mybAdvanced = value;
				labelSearchBy.Visible = value;
				comboBoxSearchBy.Visible = value;
				labelMatch.Visible = value;
				comboBoxMatch.Visible = value;
				if (!value)
				{
					comboBoxSearchBy.SelectedIndex = 0;
					comboBoxMatch.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// The databanks (IDatabank) to search, in search order. A search started later uses the
		/// list as it is then.
		/// </summary>
		public void SetSelectedDatabanks(IList dblist)
		{
			mySelectedDatabanks = dblist;
		}

		/// <summary>
		/// Every databank offered; searched when none is selected and no database is given.
		/// </summary>
		public void SetAllDatabanks(IList dblist)
		{
			myAllDatabanks = dblist;
		}

		/// <summary>
		/// The registered databases; searched whole when neither databanks nor a database are given.
		/// </summary>
		public void SetAllDatabases(IDatabaseCollection dblist)
		{
			myAllDatabases = dblist;
		}

		/// <summary>
		/// The launcher's database; searched whole when no databank is selected.
		/// </summary>
		public void SetDatabase(IDatabase database)
		{
			myDatabase = database;
		}

		public void SetInitialSearchString(string strNameOrAlias)
		{
			textBoxSearch.Text = strNameOrAlias;
		}

		public void SetInitialFocus()
		{
			textBoxSearch.Focus();
			textBoxSearch.SelectAll();
		}

		/// <summary>
		/// The compounds selected in the result list, as an ArrayList of DbankCompound.
		/// </summary>
		public void GetSelectedCompounds(out IList compoundList)
		{
			ArrayList list = new ArrayList();
			foreach (ListViewItem item in listViewResults.SelectedItems)
			{
				list.Add(item.Tag);
			}
			compoundList = list;
		}

		/// <summary>
		/// F1 on this control or any of its parts goes to the host application's help.
		/// </summary>
		public void attachAppSpecificHelp(HelpEventHandler handler)
		{
			this.HelpRequested += handler;
		}

		#endregion

		/// <summary>True from the start of a search until its results are shown or it is stopped.</summary>
		public bool bSearchActive
		{
			get { return mybSearchActive; }
		}

		/// <summary>True while the search worker thread runs.</summary>
		public bool bThreadActive
		{
			get { return mySearchThread != null && mySearchThread.IsAlive; }
		}

		/// <summary>
		/// Stops a running search; the results found so far stay listed.
		/// </summary>
		public void StopSearchThread()
		{
			mybStop = true;
			if (mySearchThread != null && mySearchThread.IsAlive && !mySearchThread.Join(2000))
			{
				mySearchThread.Abort();
			}
			mySearchThread = null;
			mybSearchActive = false;
			buttonFind.Enabled = true;
		}

		/// <summary>
		/// The results are not sent to a spreadsheet, so there is nothing to disconnect; the
		/// dialog calls this when it closes.
		/// </summary>
		public void ReleaseExcel()
		{
		}

		private void textBoxSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				buttonFind_Click(sender, e);
			}
		}

		/// <summary>
		/// Starts a new search: the selected databanks in order, else the launcher's database, else
		/// all databanks offered, else every registered database. Nothing typed lists every
		/// compound of those.
		/// </summary>
		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			if (bThreadActive)
			{
				StopSearchThread();
			}
			ArrayList scope = new ArrayList();
			if (mySelectedDatabanks != null && mySelectedDatabanks.Count > 0) scope.AddRange(mySelectedDatabanks);
			else if (myDatabase != null) scope.Add(myDatabase);
			else if (myAllDatabanks != null && myAllDatabanks.Count > 0) scope.AddRange(myAllDatabanks);
			else if (myAllDatabases != null) foreach (IDatabase database in myAllDatabases) scope.Add(database);
			if (scope.Count == 0)
			{
				MessageBox.Show("There is no database or databank to search. Select databanks first.", "APED",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			string[] identifiers;
			switch (comboBoxSearchBy.SelectedIndex)
			{
				case 1: identifiers = new string[] { NAME }; break;
				case 2: identifiers = new string[] { ALIAS }; break;
				case 3: identifiers = new string[] { CASRN }; break;
				default: identifiers = new string[] { NAME, ALIAS, CASRN }; break;
			}
			// Find's match modes: 0 equals, 1 begins with, 2 contains.
			int[] modes = new int[] { 1, 2, 0 };
			SearchRequest request = new SearchRequest(scope, identifiers, modes[Math.Max(0, comboBoxMatch.SelectedIndex)],
				textBoxSearch.Text.Trim(), ApedGlobal.bMW, ApedGlobal.bTB);

			listViewResults.Items.Clear();
			labelStatus.Text = "Searching...";
			buttonFind.Enabled = false;
			mybStop = false;
			mybSearchActive = true;
			mySearchThread = new Thread(new ParameterizedThreadStart(SearchProc));
			mySearchThread.IsBackground = true;
			mySearchThread.Start(request);
		}

		/// <summary>What one search looks for, fixed when it starts.</summary>
		private class SearchRequest
		{
			public ArrayList Scope;
			public string[] Identifiers;
			public int Match;
			public string Text;
			public bool bMW;
			public bool bTB;

			public SearchRequest(ArrayList scope, string[] identifiers, int match, string text, bool bMW, bool bTB)
			{
				Scope = scope;
				Identifiers = identifiers;
				Match = match;
				Text = text;
				this.bMW = bMW;
				this.bTB = bTB;
			}
		}

		/// <summary>
		/// Worker: searches each scope entry in turn and shows its compounds as soon as they are
		/// found; a compound found in two databanks is listed for each.
		/// </summary>
		private void SearchProc(object state)
		{
			SearchRequest request = (SearchRequest)state;
			string error = null;
			int count = 0;
			try
			{
				foreach (object entry in request.Scope)
				{
					if (mybStop) break;
					ArrayList found = SearchEntry(entry, request);
					count += found.Count;
					if (found.Count > 0) BeginInvoke(new ApedSelectEventHandler(ShowFound), this, found);
				}
			}
			catch (ThreadAbortException)
			{
				return;
			}
			catch (Exception ex)
			{
				error = ex.Message == "" && ex is GatewayException ? ApedGlobal.GatewayError() : ex.Message;
			}
			string status = (mybStop ? "Search stopped: " : "") + count + (count == 1 ? " compound found." : " compounds found.");
			try
			{
				BeginInvoke(new ApedSelectEventHandler(SearchDone), status, error);
			}
			catch (InvalidOperationException)
			{
				// The control was closed meanwhile.
			}
		}

		/// <summary>The compounds of one databank (IDatabank) or whole database (IDatabase).</summary>
		private ArrayList SearchEntry(object entry, SearchRequest request)
		{
			IDatabank databank = entry as IDatabank;
			IDatabase database = databank != null ? databank.Database : entry as IDatabase;
			ArrayList result = new ArrayList();
			ISupportsCompounds supports = database as ISupportsCompounds;
			if (supports == null) return result;
			ICompoundManager manager = supports.CompoundManager;
			ICollection databanks = databank == null ? null : new ArrayList(new object[] { databank });
			IIdentifier cas = null;
			manager.GetIdentifier(CASRN, ref cas);

			SortedList compounds = new SortedList(StringComparer.OrdinalIgnoreCase);
			Hashtable casNumbers = new Hashtable();
			foreach (string name in request.Identifiers)
			{
				IIdentifier identifier = null;
				manager.GetIdentifier(name, ref identifier);
				if (identifier == null || mybStop) continue;
				ICollection found;
				manager.Find(identifier, request.Match, request.Text, databanks, null, null, out found);
				foreach (ICompound compound in found)
				{
					if (!compounds.ContainsKey(compound.Compound1Name)) compounds.Add(compound.Compound1Name, compound);
				}
				if (cas != null)
				{
					manager.Find(identifier, request.Match, request.Text, databanks, null, cas, out found);
					foreach (ICompound compound in found) casNumbers[compound.Id] = compound.Compound1Name;
				}
			}

			IPropertyValueManager values = null;
			if ((request.bMW || request.bTB) && databank != null && database is ISupportsPropertyValues)
			{
				values = ((ISupportsPropertyValues)database).PropertyValueManager;
			}
			ISupportsPropertyValues globals = database as ISupportsPropertyValues;
			foreach (ICompound compound in compounds.Values)
			{
				IDbankCompound item = new DbankCompound();
				item.AspenName = compound.Compound1Name;
				item.AspenAlias = compound.Compound2Name;
				item.CASnumber = (string)casNumbers[compound.Id] ?? "";
				if (globals != null)
				{
					// The compound class is the first COMPCLASS value.
					string structure;
					ICollection identifierValues, globalValues;
					globals.PropertyValueManager.GetAllGlobalPropertyValues(compound, 1, out structure, out identifierValues, out globalValues);
					foreach (IPropertyValue value in globalValues)
					{
						string[] classes = value.Value as string[];
						if (value.Property.Name == "COMPCLASS" && classes != null && classes.Length > 0) item.CompoundClass = classes[0];
					}
				}
				item.Compound = compound;
				item.DatabankInterface = databank;
				item.DatabankName = databank != null ? databank.Name : database.Alias;
				if (values != null)
				{
					ICollection pureValues = null;
					values.GetAllUnaryPropertyValues(databank, compound.Compound1Name, NAME, ref pureValues);
					if (pureValues != null)
					{
						foreach (IPropertyValue value in pureValues)
						{
							double[] numbers = value.Value as double[];
							if (numbers == null || numbers.Length == 0) continue;
							if (value.Property.Name == "MW") item.MolecularWeight = numbers[0];
							if (value.Property.Name == "TB") item.BoilingPoint = numbers[0];
						}
					}
				}
				result.Add(item);
			}
			return result;
		}

		private void ShowFound(object sender, object found)
		{
			listViewResults.BeginUpdate();
			foreach (IDbankCompound compound in (ArrayList)found)
			{
				ListViewItem item = new ListViewItem(new string[] { compound.AspenName, compound.AspenAlias, compound.CASnumber,
					Where(compound), Number(compound.MolecularWeight), Number(compound.BoilingPoint) });
				item.Tag = compound;
				listViewResults.Items.Add(item);
			}
			listViewResults.EndUpdate();
		}

		private void SearchDone(object status, object error)
		{
			mybSearchActive = false;
			buttonFind.Enabled = true;
			labelStatus.Text = (string)status;
			if (error != null && !((string)error).Contains("Cannot access a disposed object"))
			{
				MessageBox.Show((string)error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>"database.databank", as the databank lists show it.</summary>
		private static string Where(IDbankCompound compound)
		{
			IDatabank databank = compound.DatabankInterface;
			return databank == null ? compound.DatabankName : databank.Database.Alias + "." + databank.Name;
		}

		private static string Number(double value)
		{
			return value == 0.0 ? "" : value.ToString("G6");
		}

		/// <summary>
		/// Hands the selected compounds to the host through CompoundsAdded.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			IList selected;
			GetSelectedCompounds(out selected);
			if (selected.Count == 0)
			{
				MessageBox.Show("Select one or more compounds in the list first.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			myLastAdded = (ArrayList)selected;
			myAllAdded.AddRange(myLastAdded);
			labelStatus.Text = myLastAdded.Count + (myLastAdded.Count == 1 ? " compound added." : " compounds added.");
			if (CompoundsAdded != null)
			{
				CompoundsAdded(this, new FindCompoundChangeEventArgs(myLastAdded, myAllAdded));
			}
		}
	}
}
