/*
 * Drives the manager form end to end against freshly built databases. Each test creates a database
 * with NewDatabase, registers it through OpenHost, then walks the tree or the Simulator menu and
 * works the controls through their private field names. Find fills the search box and mode, clicks
 * Find and waits until the search flag drops, so rows are read only after a search has run. The
 * tests check grid rows, list views, data stored back in the databank, and the texts of the
 * message boxes that came up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using SimulatorStandIn;
using Stingray.Grid;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// A databank's view, the working compound list of the Compounds node,
	/// and the simulator's find dialog and databank choice over the registered databases.
	/// </summary>
	public class FindCompoundsTests
	{
		/// <summary>
		/// xUnit makes a new instance for every test, so the shared environment is ensured before
		/// each one.
		/// </summary>
		public FindCompoundsTests()
		{
			TestEnvironment.Ensure();
		}

		#region Helpers
		/// <summary>A database; each databank is "NAME:COMPOUND/ALIAS/CAS,..." and stores a TC value of each compound.</summary>
		private static SqlServerDatabase NewDatabase(params string[] databanks)
		{
			// Twelve hex characters of a new GUID after "F" give a 13-character name per call, so
			// tests never share a database; the same string is passed to CreateNew in two
			// positions.
			string name = "F" + Guid.NewGuid().ToString("N").Substring(0, 12);
			SqlServerDatabase db = new SqlServerDatabase();
			db.CreateNew(name, ".", "", "", name, "", "", "creator");
			IProperty tc = null;
			// A single TC property is added before any databank exists, so every compound of every
			// bank can store a value against it.
			db.AddProperty("TC", "critical temperature", false, PropertyDataType.Float, InteractionType.Unary, CompoundType.Standard, 1,
				null, null, null, false, ref tc);
			foreach (string spec in databanks)
			{
				// Each spec splits at ':' into the bank name and its compound list, e.g.
				// "BANK1:WATER/H2O/7732-18-5,ETHANOL/C2H5OH/64-17-5" gives "BANK1" and two
				// compounds; each compound then splits at '/' into name, alias and CAS number.
				string[] parts = spec.Split(':');
				IDatabank bank = db.AddDatabank(parts[0], new ArrayList(new object[] { InteractionType.Unary }), parts[0] + " bank");
				foreach (string compound in parts[1].Split(','))
				{
					string[] ids = compound.Split('/');
					ICompound found = null;
					IIdentifier nameId = Identifier(db, "NAME");
					// The compound is looked up by NAME first, so a name listed in several banks
					// of one database is created once and only gets a further TC value; the alias
					// and CAS number of the later spec are then not used.
					db.CompoundManager.GetCompound(ids[0], nameId, ref found);
					if (found == null)
					{
						IIdentifierValue value = null;
						db.CompoundManager.AddCompound(ids[0], nameId, ref found);
						db.CompoundManager.AddIdentifierValue(found, Identifier(db, "ALIAS"), new string[] { ids[1] }, ref value);
						db.CompoundManager.AddIdentifierValue(found, Identifier(db, "CASRN"), new string[] { ids[2] }, ref value);
					}
					IPropertyValue tcValue = null;
					// Every compound gets TC 500.0 in its bank; this one property is why the
					// databank page later reports one pure property.
					db.AddPropertyValue(bank, found, tc, new double[] { 500.0 }, null, null, null, null, null, ref tcValue);
				}
			}
			return db;
		}

		/// <summary>
		/// GetIdentifier fills the reference; the caller gets back whatever it leaves there.
		/// </summary>
		private static IIdentifier Identifier(SqlServerDatabase db, string name)
		{
			IIdentifier identifier = null;
			db.CompoundManager.GetIdentifier(name, ref identifier);
			return identifier;
		}

		/// <summary>The start, with the databases registered.</summary>
		private static ApedManagerForm OpenHost(params SqlServerDatabase[] databases)
		{
			// The form is shown before registering, and each RegisterDatabase call must raise no
			// message box; the caller owns the returned form and disposes it.
			ApedManagerForm form = new ApedManagerForm();
			form.Show();
			foreach (SqlServerDatabase db in databases)
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.RegisterDatabase(db, "")));
			return form;
		}

		/// <summary>
		/// Finds the database node among the children of the root's first node by alias, then goes
		/// down one level for each path text. A step with no matching child leaves the node where
		/// it is, and an alias with no node leaves it null, so the first path step then throws.
		/// </summary>
		private static TreeNode Node(ApedManagerForm form, IDatabase db, params string[] path)
		{
			TreeNode node = null;
			foreach (TreeNode each in form.Tree.Nodes[0].Nodes)
				if (each.Text == db.Alias) node = each;
			foreach (string text in path)
				foreach (TreeNode child in node.Nodes)
					if (child.Text == text) { node = child; break; }
			return node;
		}

		/// <summary>Types text (searched by the given "Search by" entry), finds, and returns the rows "name|alias|cas|where".</summary>
		private static List<string> Find(FindCompoundCtl find, string text, int searchBy)
		{
			((TextBox)Field(find, "textBoxSearch")).Text = text;
			((ComboBox)Field(find, "comboBoxSearchBy")).SelectedIndex = searchBy;
			// The search runs while bSearchActive is set; the loop pumps messages for at most 250
			// × 20 ms, about five seconds, and then reads whatever rows are listed by then.
			Click(find, "buttonFind");
			for (int i = 0; i < 250 && find.bSearchActive; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// Each result row becomes its four columns joined by '|', e.g.
			// "ETHANOL|C2H5OH|64-17-5|" followed by where it was found.
			List<string> rows = new List<string>();
			foreach (ListViewItem item in ((ListView)Field(find, "listViewResults")).Items)
				rows.Add(item.SubItems[0].Text + "|" + item.SubItems[1].Text + "|" + item.SubItems[2].Text + "|" + item.SubItems[3].Text);
			return rows;
		}

		private static void SelectAllAndAdd(FindCompoundCtl find)
		{
			// Selects every result before Add; with no results, Add is pressed with nothing
			// selected.
			foreach (ListViewItem item in ((ListView)Field(find, "listViewResults")).Items) item.Selected = true;
			Click(find, "buttonAdd");
		}

		/// <summary>On the Databanks page: selects database/databank in the available tree and presses Select.</summary>
		private static void Choose(DatabankSpecCtl databanks, IDatabase db, string databank)
		{
			// The databank is picked under the node whose text is the database alias; if nothing
			// matches, the selection is left unchanged and Select is pressed anyway.
			TreeView tree = (TreeView)Field(databanks, "treeViewAvailDatabanks");
			foreach (TreeNode node in tree.Nodes)
				if (node.Text == db.Alias)
					foreach (TreeNode child in node.Nodes)
						if (child.Text == databank) tree.SelectedNode = child;
			Click(databanks, "buttonSelect");
		}

		private static string Names(IEnumerable databanks)
		{
			List<string> names = new List<string>();
			// Gives "alias.bank" names in the enumeration order, e.g. "F….BANKA,F….BANKC", so a
			// test can compare the order with one string.
			foreach (IDatabank databank in databanks) names.Add(databank.Database.Alias + "." + databank.Name);
			return string.Join(",", names);
		}

		private static void ClickMenu(ApedManagerForm form, string menu, string item)
		{
			// Menu and entry texts include the '&' mnemonic, e.g. "&Simulator"; every matching
			// entry is clicked, and nothing happens if none matches.
			foreach (ToolStripMenuItem top in form.MainMenuStrip.Items)
				if (top.Text == menu)
					foreach (ToolStripItem entry in top.DropDownItems)
						if (entry.Text == item) entry.PerformClick();
		}
		#endregion

		#region Main paths
		/// <summary>
		/// BANK1 holds WATER and ETHANOL, and its only pure property is TC, so the page shows the
		/// counts "2" and "1"; the description is checked by enumerating the databanks again from
		/// the database.
		/// </summary>
		[Fact]
		public void DatabankNodeShowsCountsAndCompoundsAndSubmitsItsDescription()
		{
			SqlServerDatabase db = NewDatabase("BANK1:WATER/H2O/7732-18-5,ETHANOL/C2H5OH/64-17-5", "BANK2:METHANOL/CH3OH/67-56-1");
			using (ApedManagerForm form = OpenHost(db))
			{
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.Tree.SelectedNode = Node(form, db, "Databanks", "BANK1")));
				ApedDatabankTabCtl view = (ApedDatabankTabCtl)form.View;
				object general = Field(view, "apedDatabankGeneralCtl1");
				Assert.Equal("2", ((TextBox)Field(general, "textBoxCompounds")).Text);
				Assert.Equal("1", ((TextBox)Field(general, "textBoxPure")).Text);
				((TextBox)Field(general, "textBoxDescription")).Text = "water and ethanol";
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => Click(general, "submitButton")));
				IDatabankCollection databanks;
				db.EnumerateDatabanks(out databanks);
				Assert.Equal("water and ethanol", databanks["BANK1"].Description);

				TabControl tabs = (TabControl)Field(view, "tabControl1");
				// Tab changes go through AnswerMessageBoxes so that any message box shown while a
				// page fills is answered, and the empty result proves none came up.
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => tabs.SelectedTab = (TabPage)Field(view, "tabPageCompounds")));
				// WATER was added first, yet ETHANOL is the first grid row; the rows come out in
				// name order.
				Assert.Equal(new[] { "ETHANOL|C2H5OH|64-17-5", "WATER|H2O|7732-18-5" },
					Rows((GridControl)Field(Field(view, "apedDatabankCompoundsCtl1"), "gridControl1")));
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => tabs.SelectedTab = (TabPage)Field(view, "tabPagePure")));
				Assert.Contains(Rows((GridControl)Field(Field(view, "apedPropertiesAndParametersPureCtl1"), "gridControl1")), row => row.Contains("TC|critical temperature"));
			}
		}

		[Fact]
		public void CompoundsNodeAddsFoundCompoundsToTheWorkingListAndRemovesThem()
		{
			SqlServerDatabase db = NewDatabase("BANK1:WATER/H2O/7732-18-5,ETHANOL/C2H5OH/64-17-5,METHANOL/CH3OH/67-56-1");
			IProperty compClass = null;
			IPropertyValue alcohol = null;
			ICompound ethanol = null;
			// COMPCLASS is stored with no databank, and only ETHANOL gets a value, so the working
			// list shows "ALCOHOL" for ETHANOL and an empty cell for METHANOL.
			db.AddProperty("COMPCLASS", "compound class", true, PropertyDataType.Text, InteractionType.Unary, CompoundType.Standard, 1, null, null, null, false, ref compClass);
			db.CompoundManager.GetCompound("ETHANOL", Identifier(db, "NAME"), ref ethanol);
			db.AddPropertyValue(null, ethanol, compClass, new string[] { "ALCOHOL" }, null, null, null, null, null, ref alcohol);
			using (ApedManagerForm form = OpenHost(db))
			{
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.Tree.SelectedNode = Node(form, db, "Compounds")));
				ApedSelectedCompoundsCtl list = ((ApedSelectedCompoundsTabCtl)form.View).apedSelectedCompoundsCtl1;
				List<string> found = null;
				Assert.Empty(WithModal<TabDialogForm>(() => Click(list, "buttonAddCompounds"), dialog =>
				{
					FindCompoundCtl find = Child<FindCompoundCtl>(dialog);
					// Only the first search's rows are kept; under the Compounds node a row ends
					// with the database alias alone, with no databank part.
					found = Find(find, "ETHANOL", 0);
					SelectAllAndAdd(find);
					Find(find, "METHANOL", 0);
					SelectAllAndAdd(find);
				}));
				Assert.Equal(new[] { "ETHANOL|C2H5OH|64-17-5|" + db.Alias }, found);
				GridControl grid = (GridControl)Field(list, "gridControlSelectedCompounds");
				// Each row starts with an empty first cell; cell (1, 1) is the one set to "1"
				// below to check the first row.
				Assert.Equal(new[] { "|ETHANOL|C2H5OH|64-17-5|ALCOHOL|", "|METHANOL|CH3OH|67-56-1||" }, Rows(grid));

				// The Pure node gets the working list the host keeps.
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.Tree.SelectedNode = Node(form, db, "Pure")));
				List<string> names = new List<string>();
				// The Pure view reads the working compounds the host keeps, in the order they were
				// added.
				foreach (ICompound compound in (ICollection)Field(form.View, "myWorkingICompounds")) names.Add(compound.Compound1Name);
				Assert.Equal(new[] { "ETHANOL", "METHANOL" }, names);

				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.Tree.SelectedNode = Node(form, db, "Compounds")));
				list = ((ApedSelectedCompoundsTabCtl)form.View).apedSelectedCompoundsCtl1;
				grid = (GridControl)Field(list, "gridControlSelectedCompounds");
				Assert.Equal(2, Rows(grid).Count);
				// Checking row 1 (ETHANOL) and pressing Remove Checked leaves only METHANOL.
				grid.get_Cell(1, 1).Style.Value = "1";
				Click(list, "buttonRemoveChecked");
				Assert.Equal(new[] { "|METHANOL|CH3OH|67-56-1||" }, Rows(grid));
				Click(list, "buttonRemoveAll");
				// The host keeps working compounds in a SortedList keyed by database alias; after
				// Remove All, the list for this database is empty but still present.
				Assert.Empty((ArrayList)((SortedList)Field(form, "myWorkingCompounds"))[db.Alias]);
			}
		}

		[Fact]
		public void SimulatorFindsCompoundsByNameAliasAndCasInTheChosenDatabanksInOrder()
		{
			// BANKA and BANKB both hold WATER, and BANKC holds ACETONE but is never chosen, so it
			// shows whether unchosen banks are left out of the search.
			SqlServerDatabase db1 = NewDatabase("BANKA:WATER/H2O/7732-18-5,ETHANOL/C2H5OH/64-17-5", "BANKC:ACETONE/C3H6O/67-64-1");
			SqlServerDatabase db2 = NewDatabase("BANKB:WATER/H2O/7732-18-5,METHANOL/CH3OH/67-56-1");
			using (ApedManagerForm form = OpenHost(db1, db2))
			{
				List<string> byName = null, byAlias = null, byCas = null, outside = null;
				// Search modes 1, 2 and 3 find by name, alias and CAS number; "C2H5" and "67-56"
				// are parts of values, so partial text matches.
				List<string> texts = WithModal<TabDialogForm>(() => ClickMenu(form, "&Simulator", "&Find compounds..."), dialog =>
				{
					TabControl tabs = (TabControl)Field(Child<TabDialogCtl>(dialog), "tabControlDbankComps");
					tabs.SelectedTab = (TabPage)Field(Child<TabDialogCtl>(dialog), "tabPageDatabanks");
					DatabankSpecCtl databanks = Child<DatabankSpecCtl>(dialog);
					// BANKB is chosen before BANKA, so both WATER rows come back with BANKB first,
					// in the chosen order and not by database.
					Choose(databanks, db2, "BANKB");
					Choose(databanks, db1, "BANKA");
					tabs.SelectedTab = (TabPage)Field(Child<TabDialogCtl>(dialog), "tabPageFindCompound");
					FindCompoundCtl find = Child<FindCompoundCtl>(dialog);
					byName = Find(find, "WATER", 1);
					byAlias = Find(find, "C2H5", 2);
					outside = Find(find, "ACETONE", 1);
					byCas = Find(find, "67-56", 3);
					// The CAS search's METHANOL row is added, then the WATER rows; the single
					// message then names the components "METHANOL, WATER".
					SelectAllAndAdd(find);
					Find(find, "WATER", 1);
					SelectAllAndAdd(find);
				});
				Assert.Equal(new[] { "WATER|H2O|7732-18-5|" + db2.Alias + ".BANKB", "WATER|H2O|7732-18-5|" + db1.Alias + ".BANKA" }, byName);
				Assert.Equal(new[] { "ETHANOL|C2H5OH|64-17-5|" + db1.Alias + ".BANKA" }, byAlias);
				Assert.Equal(new[] { "METHANOL|CH3OH|67-56-1|" + db2.Alias + ".BANKB" }, byCas);
				Assert.Empty(outside);
				Assert.Contains("Components of the simulation: METHANOL, WATER", Assert.Single(texts));
			}
		}

		[Fact]
		public void SimulatorDatabanksDialogGivesTheLauncherTheChosenOrder()
		{
			SqlServerDatabase db1 = NewDatabase("BANKA:WATER/H2O/7732-18-5", "BANKC:ACETONE/C3H6O/67-64-1");
			SqlServerDatabase db2 = NewDatabase("BANKB:METHANOL/CH3OH/67-56-1");
			using (ApedManagerForm form = OpenHost(db1, db2))
			{
				List<string> pages = new List<string>();
				Assert.Empty(WithModal<TabDialogForm>(() => ClickMenu(form, "&Simulator", "&Databanks..."), dialog =>
				{
					// The dialog opened from "&Databanks..." is checked to offer only the
					// Databanks tab.
					foreach (TabPage page in ((TabControl)Field(Child<TabDialogCtl>(dialog), "tabControlDbankComps")).TabPages) pages.Add(page.Text);
					DatabankSpecCtl databanks = Child<DatabankSpecCtl>(dialog);
					Choose(databanks, db1, "BANKA");
					Choose(databanks, db2, "BANKB");
					// The chosen list is BANKA, BANKB, BANKC; selecting item 2 (BANKC) and moving
					// it up gives BANKA, BANKC, BANKB, the order checked below.
					Choose(databanks, db1, "BANKC");
					((ListView)Field(databanks, "listViewSelected")).Items[2].Selected = true;
					Click(databanks, "buttonMoveUp");
				}));
				Assert.Equal(new[] { "Databanks" }, pages);

				// Opened again, the dialog starts from that order and offers only the others.
				string chosen = null;
				Assert.Empty(WithModal<TabDialogForm>(() => ClickMenu(form, "&Simulator", "&Databanks..."), dialog =>
				{
					DatabankSpecCtl databanks = Child<DatabankSpecCtl>(dialog);
					chosen = Names(databanks.GetSelectedDatabanks());
					// All three banks of both databases are now chosen, so neither database still
					// appears among the available ones.
					foreach (TreeNode node in ((TreeView)Field(databanks, "treeViewAvailDatabanks")).Nodes)
						Assert.True(node.Text != db1.Alias && node.Text != db2.Alias);
				}));
				Assert.Equal(db1.Alias + ".BANKA," + db1.Alias + ".BANKC," + db2.Alias + ".BANKB", chosen);
			}
		}
		#endregion

		#region Rules and error paths
		[Fact]
		public void SearchWithNothingTypedListsEveryCompoundOfTheChosenDatabanksAndAddNeedsASelection()
		{
			SqlServerDatabase db = NewDatabase("BANKA:WATER/H2O/7732-18-5,ETHANOL/C2H5OH/64-17-5", "BANKC:ACETONE/C3H6O/67-64-1");
			using (ApedManagerForm form = OpenHost(db))
			{
				IDatabankCollection all;
				db.EnumerateDatabanks(out all);
				// Only BANKA is set as the selected databank, so BANKC's ACETONE must not appear
				// even when nothing is typed.
				form.Simulation.SetSelectedDatabanks(new DatabankCollection(new IDatabank[] { all["BANKA"] }));
				List<string> rows = null;
				string buttonText = null;
				List<string> texts = WithModal<TabDialogForm>(() => form.Simulation.FindCompounds(""), dialog =>
				{
					FindCompoundCtl find = Child<FindCompoundCtl>(dialog);
					buttonText = ((Button)Field(find, "buttonAdd")).Text;
					// Empty text with mode 0 lists every compound of BANKA; Add is then pressed
					// with nothing selected, which gives the single message, and no component is
					// added.
					rows = Find(find, "", 0);
					Click(find, "buttonAdd");
				});
				Assert.Equal(new[] { "ETHANOL|C2H5OH|64-17-5|" + db.Alias + ".BANKA", "WATER|H2O|7732-18-5|" + db.Alias + ".BANKA" }, rows);
				Assert.Equal("Add to Flowsheet", buttonText);
				Assert.Contains("Select one or more compounds in the list first.", Assert.Single(texts));
				Assert.Empty(form.Simulation.Components);

				// Text the user typed in the component list starts the search box.
				Assert.Empty(WithModal<TabDialogForm>(() => form.Simulation.FindCompounds("eth"), dialog =>
				{
					// The text handed to FindCompounds is read back from the search box, so the
					// lower-case "eth" must still find ETHANOL.
					rows = Find(Child<FindCompoundCtl>(dialog), ((TextBox)Field(Child<FindCompoundCtl>(dialog), "textBoxSearch")).Text, 0);
				}));
				Assert.Equal(new[] { "ETHANOL|C2H5OH|64-17-5|" + db.Alias + ".BANKA" }, rows);
			}

			// A dialog given neither databanks nor databases has nothing to search.
			DbankCompoundDialogBox bare = new DbankCompoundDialogBox();
			bare.LaunchDialog(Control_Type.Control_Type_Compounds, false);
			Form bareForm = ((Control)bare.TabDialogControl).FindForm();
			List<string> bareTexts = TestEnvironment.AnswerMessageBoxes(() => Click(Child<FindCompoundCtl>(bareForm), "buttonFind"));
			Assert.Contains("There is no database or databank to search.", Assert.Single(bareTexts));
			bareForm.Close();
		}
		#endregion
	}
}
