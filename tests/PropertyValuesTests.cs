/*
 * Drives the manager form end to end against a newly created database for each test. Each test
 * seeds databanks, compounds, properties, values or reactions through the database API, then opens
 * the form and registers the database. It selects tree nodes to load the Pure, Binary, Pair,
 * Reactions or databank pages and reaches their inner controls by field name through the
 * statically imported helpers. Edits follow the user's order: type into a grid cell, press Change,
 * Add or Remove, press Save to put the edit in the database's pending list, then Submit and OK on
 * the submit dialog. Message boxes are answered by the helpers and their texts returned, so an
 * empty list means no box appeared. Tests that submit read the database back after the form is
 * disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.APED.Controls.Reactions;
using BelneLia.APED.Manager;
using Stingray.Grid;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// Pure, binary, pair and reaction data of a database, viewed and edited
	/// through the tab controls the start shows for its Pure, Binary, Pair, Reactions and databank
	/// data nodes, and submitted to the database.
	/// </summary>
	public class PropertyValuesTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so this runs before each test, not once per
		/// class.
		/// </summary>
		public PropertyValuesTests()
		{
			TestEnvironment.Ensure();
		}

		#region Helpers
		/// <summary>A database with databanks BANK1 and BANK2 and compounds WATER, ETHANOL and METHANOL.</summary>
		private static SqlServerDatabase NewDatabase(out IDatabank bank1, out IDatabank bank2)
		{
			// The name is "T" plus the first 12 hex digits of a new GUID, so each test gets its
			// own database and none sees another's data; the same name is passed as the alias.
			string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
			SqlServerDatabase db = new SqlServerDatabase();
			db.CreateNew(name, ".", "", "", name, "", "", "creator");
			// Both databanks accept unary, binary and pair data, so any property type can be
			// stored in either bank.
			ArrayList types = new ArrayList(new object[] { InteractionType.Unary, InteractionType.Binary, InteractionType.Pair });
			bank1 = db.AddDatabank("BANK1", types, "first");
			bank2 = db.AddDatabank("BANK2", types, "second");
			// Each compound gets a NAME and an ALIAS; the reaction tests rely on the alias (H2O,
			// C2H5OH, CH3OH) because reactions list species by alias.
			AddCompound(db, "WATER", "H2O");
			AddCompound(db, "ETHANOL", "C2H5OH");
			AddCompound(db, "METHANOL", "CH3OH");
			return db;
		}

		/// <summary>A new database with the shipped units and definitions, then the data file's values, imported as a new database gets them.</summary>
		private static SqlServerDatabase ImportedDatabase(string data)
		{
			// Uses the same naming scheme as NewDatabase; the data file is written under the test
			// root with the database name, so parallel imports do not share a file.
			string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
			SqlServerDatabase db = new SqlServerDatabase();
			db.CreateNew(name, ".", "", "", name, "", "", "creator");
			string file = System.IO.Path.Combine(TestEnvironment.Root, name + ".dat");
			System.IO.File.WriteAllText(file, data);
			// Units and property definitions must exist before the processor runs, because the
			// data file only holds values and refers to properties by name.
			ApedUtils.CreatePropertiesAndUnits(new ApedDatabase { Database = db }, file + ".log");
			BelneLia.APED.APropDataConvertor.Processor processor = new BelneLia.APED.APropDataConvertor.Processor(file + ".log");
			// The writer must be created before ProcessFile, and the error log is closed
			// afterwards so the log file is released.
			Assert.True(processor.CreateDBwriter(db, false));
			string error = null;
			processor.ProcessFile(file, ref error);
			processor.CloseErrorLog();
			// ProcessFile reports problems through the ref string; an empty string means the
			// import raised none, and the test stops here otherwise.
			Assert.Equal("", error);
			return db;
		}

		/// <summary>
		/// Looks up the NAME and ALIAS identifiers, creates the compound under its name, then
		/// attaches the alias as an identifier value; the alias step needs the compound returned by
		/// the first call.
		/// </summary>
		private static void AddCompound(SqlServerDatabase db, string name, string alias)
		{
			IIdentifier nameId = null, aliasId = null;
			ICompound compound = null;
			IIdentifierValue value = null;
			db.CompoundManager.GetIdentifier("NAME", ref nameId);
			db.CompoundManager.GetIdentifier("ALIAS", ref aliasId);
			db.CompoundManager.AddCompound(name, nameId, ref compound);
			db.CompoundManager.AddIdentifierValue(compound, aliasId, new string[] { alias }, ref value);
		}

		/// <summary>
		/// Finds a compound by its NAME identifier; the result comes back through the ref argument
		/// and may stay null if no compound has that name.
		/// </summary>
		private static ICompound Compound(SqlServerDatabase db, string name)
		{
			IIdentifier nameId = null;
			ICompound compound = null;
			db.CompoundManager.GetIdentifier("NAME", ref nameId);
			db.CompoundManager.GetCompound(name, nameId, ref compound);
			return compound;
		}

		/// <summary>
		/// Adds a float property of standard compounds. The element count is the label count but at
		/// least 1, and labels become null when none are given. For example, TC with no labels
		/// passes 1 and null; NRTL with AIJ, AJI and CIJ passes 3 and those labels.
		/// </summary>
		private static IProperty AddProperty(SqlServerDatabase db, string name, InteractionType type, params string[] labels)
		{
			IProperty property = null;
			db.AddProperty(name, name + " values", false, PropertyDataType.Float, type, CompoundType.Standard, Math.Max(1, labels.Length),
				null, labels.Length == 0 ? null : labels, null, false, ref property);
			return property;
		}

		/// <summary>
		/// Returns the first unary value's array for the compound in the databank, or null when the
		/// databank holds none; tests use null to show a value was removed.
		/// </summary>
		private static double[] PureValue(SqlServerDatabase db, IDatabank databank, string compound)
		{
			ICollection values = null;
			db.GetAllUnaryPropertyValues(databank, compound, "NAME", ref values);
			return values.Count == 0 ? null : (double[])((IPropertyValue)new ArrayList(values)[0]).Value;
		}

		/// <summary>The start, with the database registered.</summary>
		private static ApedManagerForm OpenHost(SqlServerDatabase db)
		{
			// The form is shown before registering so the tree and views are created; registering
			// must raise no message box.
			ApedManagerForm form = new ApedManagerForm();
			form.Show();
			Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => form.RegisterDatabase(db, "")));
			return form;
		}

		/// <summary>Selects the tree node database/path... and returns the message boxes shown.</summary>
		private static List<string> Select(ApedManagerForm form, SqlServerDatabase db, DialogResult answer, params string[] path)
		{
			// Finds the database's node among the children of the first root node by matching its
			// alias; with several matches the last one wins, since the loop does not stop.
			TreeNode node = null;
			foreach (TreeNode each in form.Tree.Nodes[0].Nodes)
				if (each.Text == db.Alias) node = each;
			// Each path step goes one level down by node text, e.g. "Databanks", "BANK1", "Pure
			// data". A step with no matching child leaves node null.
			foreach (string text in path)
			{
				TreeNode next = null;
				foreach (TreeNode child in node.Nodes)
					if (child.Text == text) next = child;
				node = next;
			}
			// Changing the selected node is what loads the page; any box it raises, such as the
			// pending-changes prompt, is answered with the given result and its text returned.
			return TestEnvironment.AnswerMessageBoxes(() => form.Tree.SelectedNode = node, answer);
		}

		/// <summary>The Pure node's Edit page, with WATER the working compound.</summary>
		private static ApedPureEditCtl WaterPureEdit(ApedManagerForm form, SqlServerDatabase db)
		{
			// Selecting Pure loads the pure tab into form.View; WATER must become a working
			// compound before the Edit page has a row to edit.
			Select(form, db, DialogResult.OK, "Pure");
			// The Edit page is index 1 of tabControlPure; the next line switches to it before the
			// edit control is returned.
			AddWorking(Field(form.View, "apedPureViewCtl1"), db, "WATER");
			((TabControl)Field(form.View, "tabControlPure")).SelectedIndex = 1;
			return (ApedPureEditCtl)Field(form.View, "apedPureEditCtl1");
		}

		/// <summary>What the find dialog hands a view's launcher when compounds are added: DbankCompound items.</summary>
		private static void AddWorking(object view, SqlServerDatabase db, params string[] names)
		{
			// Builds the same DbankCompound items the find dialog produces, with the database
			// alias as the databank name, so the view loads them as if the user had picked them.
			ArrayList found = new ArrayList();
			foreach (string name in names)
			{
				ICompound compound = Compound(db, name);
				found.Add(new DbankCompound { AspenName = compound.Compound1Name, AspenAlias = compound.Compound2Name, Compound = compound, DatabankName = db.Alias });
			}
			// CompoundsAdded is called through the IFindCompoundLauncher interface each view
			// implements; adding compounds must raise no message box.
			Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => ((IFindCompoundLauncher)view).CompoundsAdded(found)));
		}

		/// <summary>Raises a grid event the way the grid does after a mouse action or an edit.</summary>
		private static void Raise(GridControl grid, string eventName, EventArgs args)
		{
			((MulticastDelegate)typeof(GridControl).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).DynamicInvoke(grid, args);
		}

		/// <summary>Types text into a cell: the grid stores it, then raises EndEditing.</summary>
		private static void Type(GridControl grid, int row, int col, string text)
		{
			// Fails with the cell position and grid name when the page has locked the cell, so an
			// edit the UI would refuse is not pushed in behind it.
			Assert.True(grid.get_Cell(row, col).Style.Enabled, "cell " + row + "," + col + " of " + grid.Name + " is not editable");
			grid.get_Cell(row, col).Style.Value = text;
			// The page reacts to the edit only when EndEditing fires, so storing the value alone
			// would leave the page's own data unchanged.
			Raise(grid, "EndEditing", new EndEditingEventArgs(row, col));
		}

		/// <summary>
		/// Clicks the page's submit button, which opens the submit form as a modal dialog, then
		/// clicks OK on that dialog; the returned list is what WithModal collects, and the tests
		/// check it for error texts.
		/// </summary>
		private static List<string> Submit(object editControl, string button)
		{
			return WithModal<ApedSubmitForm>(() => Click(editControl, button), form => Click(form, "buttonOK"));
		}

		/// <summary>
		/// Works for either a ComboBox or a ListBox field and copies the items into an array, so
		/// assertions compare the items element by element.
		/// </summary>
		private static object[] Items(object owner, string field)
		{
			object control = Field(owner, field);
			IList items = control is ComboBox ? (IList)((ComboBox)control).Items : ((ListBox)control).Items;
			return new ArrayList(items).ToArray();
		}
		#endregion

		#region Main paths
		/// <summary>
		/// Water's TC is stored as 647.1 in BANK1 and 647.0 in BANK2. The edit changes only BANK1,
		/// which is the databank selected first on the Edit page.
		/// </summary>
		[Fact]
		public void PureValuesAreComparedAcrossDatabanksAndAnEditedValueIsSubmitted()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IProperty tc = AddProperty(db, "TC", InteractionType.Unary);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), tc, new double[] { 647.1 }, null, null, null, null, null, ref value);
			db.AddPropertyValue(bank2, Compound(db, "WATER"), tc, new double[] { 647.0 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				Assert.Empty(Select(form, db, DialogResult.OK, "Pure"));
				// A second Pure page finds the databanks already loaded and still offers them.
				Assert.Empty(Select(form, db, DialogResult.OK, "Binary"));
				// Leaving for Binary and coming back reuses the loaded databanks, and the count
				// check below proves both are still offered.
				Assert.Empty(Select(form, db, DialogResult.OK, "Pure"));
				ApedPureTabCtl tab = (ApedPureTabCtl)form.View;
				Assert.Equal(2, tab.ApedDatabanks.Count);
				ApedPureViewCtl view = (ApedPureViewCtl)Field(tab, "apedPureViewCtl1");
				AddWorking(view, db, "WATER");
				// The compare row shows BANK1's 647.1 and BANK2's 647.0; the latter is printed as
				// 647.
				Assert.Equal(new[] { "WATER|TC|||647.1|647" }, Rows((GridControl)Field(view, "gridCompare")));

				((TabControl)Field(tab, "tabControlPure")).SelectedIndex = 1;
				ApedPureEditCtl edit = (ApedPureEditCtl)Field(tab, "apedPureEditCtl1");
				Assert.Equal("BANK1", ((ComboBox)Field(edit, "comboBoxDatabanks")).SelectedItem);
				GridControl grid = (GridControl)Field(edit, "gridControl1");
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					// Row 1, column 3 holds WATER's TC value for the selected databank; 647.1
					// becomes 650.
					Type(grid, 1, 3, "650");
					Click(edit, "buttonChange");
					Click(edit, "buttonSave");
				}));
				// Save moves the single change into the database's AllChangedProperties list,
				// where it waits until the submit.
				Assert.Single((SortedList)((ApedDatabase)form.ApedDatabases[db.Alias]).AllChangedProperties);
				Assert.Empty(Submit(edit, "buttonOK"));
			}
			// Only BANK1's value changes; BANK2 still holds 647.0, which shows the edit was tied
			// to the chosen databank.
			Assert.Equal(new double[] { 650 }, PureValue(db, bank1, "WATER"));
			Assert.Equal(new double[] { 647.0 }, PureValue(db, bank2, "WATER"));
		}

		/// <summary>A data file of values only: the definitions are the shipped ones.</summary>
		private const string ImportedValues = "DATABANK BANK1\nReport for CHARGE (SI Units) from BANK1 in X\nNA+ 1\nCL- -1\n\n"
			+ "Report for NRTL (SI Units) from BANK1 in X\nETHANOL WATER 1 2 3 4 0.3\n\n"
			+ "Report for GMELCC (SI Units) from BANK1 in X\n\"NA+ CL-\" WATER 8 0.2\n";

		/// <summary>
		/// The imported NRTL value for ETHANOL and WATER is 1, 2, 3, 4, 0.3. Row 4 of the edit grid
		/// is AJI, so typing 2.5 in its value column replaces the second element and gives 1, 2.5,
		/// 3, 4, 0.3.
		/// </summary>
		[Fact]
		public void BinaryParametersAreEditedAndSubmitted()
		{
			SqlServerDatabase db = ImportedDatabase(ImportedValues);
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Binary");
				ApedBinaryTabCtl tab = (ApedBinaryTabCtl)form.View;
				ApedBinaryViewCtl view = (ApedBinaryViewCtl)Field(tab, "apedBinaryViewCtl1");
				AddWorking(view, db, "WATER", "ETHANOL");
				// The first compare row lists the pair in the order the data file stored it,
				// ETHANOL then WATER, with AIJ equal to 1.
				Assert.Equal("ETHANOL|WATER|NRTL|AIJ||1", Rows((GridControl)Field(view, "gridCompare"))[0]);

				((TabControl)Field(tab, "tabControlBinary")).SelectedIndex = 1;
				ApedBinaryEditCtl edit = (ApedBinaryEditCtl)Field(tab, "apedBinaryEditCtl1");
				((ComboBox)Field(edit, "comboBoxPropertys")).SelectedItem = "NRTL";
				GridControl grid = (GridControl)Field(edit, "gridControl1");
				// Grid rows follow the NRTL parameters; row 4 is AJI, the second element of the
				// value array.
				Assert.Equal("AJI", grid.get_Cell(4, 1).Style.Value);
				// A change cancelled first leaves nothing behind for the next edit.
				TestEnvironment.AnswerMessageBoxes(() => { Type(grid, 3, 2, "9"); Click(edit, "buttonChange"); Click(edit, "buttonCancel"); }, DialogResult.Yes);
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					Type(grid, 4, 2, "2.5");
					// The value has no note: its Note row opens an empty box to type one in.
					Assert.Equal("Note", grid.get_Cell(10, 1).Style.Value);
					// Clicking the value column of the Note row opens textBoxDescription for the
					// note. The text typed there is saved with the change and stored as the
					// value's Notes.
					Raise(grid, "LButtonClickedRowCol", new LButtonClickedRowColEventArgs(10, 2, System.Drawing.Point.Empty));
					((TextBox)Field(edit, "textBoxDescription")).Text = "From VLE data";
					Click(edit, "buttonChange");
					Click(edit, "buttonSave");
				}));
				Assert.Empty(Submit(edit, "buttonOK"));
			}
			ICollection databanks, compounds1, compounds2, properties, values;
			db.GetAllBinaryPropertyValues(null, null, null, null, null, out databanks, out compounds1, out compounds2, out properties, true, out values);
			// Assert.Single also proves the edit replaced the stored value instead of adding a
			// second one.
			Assert.Equal(new double[] { 1, 2.5, 3, 4, 0.3 }, (double[])((IPropertyValue)Assert.Single(values)).Value);
			Assert.Equal("From VLE data", ((IPropertyValue)Assert.Single(values)).Notes);
		}

		[Fact]
		public void PairParametersOfACompoundAndAnIonPairAreEditedAndSubmitted()
		{
			// The imported GMELCC value pairs the ion pair "NA+ CL-" with WATER as 8, 0.2; a
			// citation is attached to it before the form opens, so the Citation row has something
			// to show.
			SqlServerDatabase db = ImportedDatabase(ImportedValues);
			ICitation citation = null;
			db.AddCitation("CHEN1982", "Electrolyte NRTL", null, null, null, null, null, null, null, "C. Chen", ref citation);
			ICollection databanks = null, compounds1 = null, compounds2 = null, properties = null, values = null;
			db.GetAllPairPropertyValues(null, null, null, null, null, ref databanks, ref compounds1, ref compounds2, ref properties, true, ref values);
			IPropertyValue stored = (IPropertyValue)Assert.Single(values);
			// The value's own Value is passed back unchanged, so only the citation differs from
			// the imported record.
			db.UpdatePropertyValue(ref stored, true, stored.Value, null, null, null, citation, null);
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Pair");
				ApedPairTabCtl tab = (ApedPairTabCtl)form.View;
				ApedPairViewCtl view = (ApedPairViewCtl)Field(tab, "apedPairViewCtl1");
				AddWorking(view, db, "WATER", "NA+", "CL-");
				// The compare row gives the ion pair, the compound, GMELCC, the first label C and
				// its value 8.
				Assert.Equal("NA+ CL-|WATER|GMELCC|C||8", Rows((GridControl)Field(view, "gridCompare"))[0]);

				((TabControl)Field(tab, "tabControlPair")).SelectedIndex = 1;
				ApedPairEditCtl edit = (ApedPairEditCtl)Field(tab, "apedPairEditCtl1");
				// The ion pair row pairs with the compound, the compound only with the ion pair.
				Assert.Equal(new object[] { "WATER" }, Items(edit, "comboBoxCompoundsJ"));
				Assert.Equal(new object[] { "NA+ CL-" }, Items(edit, "comboBoxCompoundsI"));
				GridControl grid = (GridControl)Field(edit, "gridControl1");
				// Row 4 is D, the second GMELCC parameter, so typing 0.3 there turns 8, 0.2 into
				// 8, 0.3.
				Assert.Equal("D", grid.get_Cell(4, 1).Style.Value);
				// The Citation row shows the value's stored citation.
				Assert.Equal("Citation", grid.get_Cell(6, 1).Style.Value);
				Raise(grid, "LButtonClickedRowCol", new LButtonClickedRowColEventArgs(6, 2, System.Drawing.Point.Empty));
				// The Citation row's click writes a description that includes the stored
				// citation's title into the same text box the Note row uses.
				Assert.Contains("Electrolyte NRTL", ((TextBox)Field(edit, "textBoxDescription")).Text);
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					Type(grid, 4, 2, "0.3");
					Click(edit, "buttonChange");
					Click(edit, "buttonSave");
				}));
				Assert.Empty(Submit(edit, "buttonOK"));
			}
			db.GetAllPairPropertyValues(null, null, null, null, null, ref databanks, ref compounds1, ref compounds2, ref properties, true, ref values);
			// Still one pair value, now with its second element changed from 0.2 to 0.3.
			Assert.Equal(new double[] { 8, 0.3 }, (double[])((IPropertyValue)Assert.Single(values)).Value);
		}

		/// <summary>
		/// Covers edits of a found reaction and a new one in the same submit, alongside a pending
		/// pure change, then a new reaction whose name clashes with a stored reaction the search
		/// did not list.
		/// </summary>
		[Fact]
		public void ReactionsAreSearchedEditedAddedAndSubmitted()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			AddCompound(db, "HYDRONIUM", "H3O+");
			AddCompound(db, "HYDROXIDE", "OH-");
			IReaction reaction = null;
			// H2O-DISS in BANK1 has four equilibrium constants, the first being 132.9; the test
			// later edits that first constant to 133.5.
			db.AddReaction(bank1, "H2O-DISS", "DISS", new ArrayList { "H2O", "H3O+", "OH-" }, new ArrayList { -2.0, 1.0, 1.0 },
				new ArrayList { null, null, null }, new ArrayList { 132.9, -13445.9, -22.47, 0.0 }, "MOLE-GAMMA", "", "", new ArrayList(), "", ref reaction);
			// ETHOXIDE in BANK2 uses only the ethanol and methanol aliases, so a search on the
			// water species does not list it.
			db.AddReaction(bank2, "ETHOXIDE", "STOIC", new ArrayList { "C2H5OH", "CH3OH" }, new ArrayList { -1.0, 1.0 }, new ArrayList { null, null },
				new ArrayList(), "", "", "", new ArrayList(), "", ref reaction);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), AddProperty(db, "TC", InteractionType.Unary), new double[] { 647.1 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				// A pure value change is pending as well, so View Changes opens on its Pure tab.
				ApedPureEditCtl pureEdit = WaterPureEdit(form, db);
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					// Same pure edit as in the first test (647.1 to 650), saved so it is pending
					// when View Changes opens.
					Type((GridControl)Field(pureEdit, "gridControl1"), 1, 3, "650");
					Click(pureEdit, "buttonChange");
					Click(pureEdit, "buttonSave");
				}));
				Select(form, db, DialogResult.OK, "Reactions");
				ApedReactionsTabCtl tab = (ApedReactionsTabCtl)form.View;
				ApedReactionsViewCtl view = (ApedReactionsViewCtl)Field(tab, "apedReactionsViewCtl1");
				// HYDRONIUM and HYDROXIDE are working compounds so the search can match H2O-DISS,
				// whose species are listed by alias.
				AddWorking(view, db, "WATER", "HYDRONIUM", "HYDROXIDE");
				Click(view, "buttonSearchReactions");
				Assert.StartsWith("2|2 H2O  ---->  H3O+  +  OH-|DISS", Rows((GridControl)Field(view, "gridControl1"))[0]);

				((TabControl)Field(tab, "tabControlReactions")).SelectedIndex = 1;
				ApedReactionsEditCtl edit = (ApedReactionsEditCtl)Field(tab, "apedReactionsEditCtl1");
				((ListBox)Field(edit, "listBoxReactions")).SelectedIndex = 0;
				// Row 1, column 2 of gridConstants is the first equilibrium constant, 132.9, which
				// becomes 133.5.
				Type((GridControl)Field(edit, "gridConstants"), 1, 2, "133.5");
				Click(edit, "buttonNew");
				((TextBox)Field(edit, "textBoxName")).Text = "WATER-FORM";
				((ComboBox)Field(edit, "comboBoxType")).Text = "STOIC";
				GridControl species = (GridControl)Field(edit, "gridSpecies");
				// New reaction WATER-FORM: H3O+ and OH- at -1 each, H2O at 2. Each species is
				// added before its coefficient is typed, so row i+1 exists when Type runs.
				string[] names = { "H3O+", "OH-", "H2O" }, coefficients = { "-1", "-1", "2" };
				for (int i = 0; i < 3; i++)
				{
					((ComboBox)Field(edit, "comboBoxSpecies")).Text = names[i];
					Click(edit, "buttonAddSpecies");
					Type(species, i + 1, 2, coefficients[i]);
				}
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonApply")));
				// Apply marks the edited reaction "(changed)" and the added one "(new)" in the
				// list; both stay pending until the submit.
				Assert.Equal(new object[] { "H2O-DISS (changed)", "WATER-FORM (new)" }, Items(edit, "listBoxReactions"));
				// Select All and Unselect All on the Pure tab of View Changes reach the Reactions tab too, which has no
				// check column: its Category cells keep their text.
				Assert.Empty(WithModal<ApedViewChangesForm>(() => Click(edit, "buttonViewChanges"), changes =>
				{
					// The reactions grid of the View Changes dialog is read before any button is
					// clicked, so the same grid object is checked after each click.
					GridControl grid = (GridControl)Field(Field(changes.apedViewChangesTabCtl1, "apedViewChangesReactionsCtl1"), "gridControl1");
					Assert.Equal("Pure", ((TabControl)Field(changes.apedViewChangesTabCtl1, "tabControlViewChanges")).SelectedTab.Text);
					Click(changes, "buttonSelectAll");
					Assert.StartsWith("Edit Reaction|", Rows(grid)[0]);
					Click(changes, "buttonUnselectAll");
					Assert.StartsWith("Edit Reaction|", Rows(grid)[0]);
					Assert.StartsWith("Add Reaction|", Rows(grid)[1]);
				}));
				// One submit writes the pure change and both reaction changes, since all are in
				// the same pending state.
				Assert.Empty(Submit(edit, "buttonSubmit"));

				// A new reaction named like a stored one that the search did not list is refused and stays pending.
				Click(edit, "buttonNew");
				((TextBox)Field(edit, "textBoxName")).Text = "ETHOXIDE";
				((ComboBox)Field(edit, "comboBoxType")).Text = "STOIC";
				// Only OH- and H2O are added here (indices 1 and 2), going into species rows 1 and
				// 2 of a grid emptied by New.
				for (int i = 1; i < 3; i++)
				{
					((ComboBox)Field(edit, "comboBoxSpecies")).Text = names[i];
					Click(edit, "buttonAddSpecies");
					Type(species, i, 2, coefficients[i]);
				}
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonApply")));
				// The submit gives exactly one message naming ETHOXIDE, and the reaction stays in
				// the list as new, so the refused item remains pending.
				Assert.Contains("ETHOXIDE already exists", Assert.Single(Submit(edit, "buttonSubmit")));
				Assert.Contains("ETHOXIDE (new)", Items(edit, "listBoxReactions"));
			}
			ICollection stored = null;
			// The stored ETHOXIDE still has its two species, which shows the refused reaction did
			// not overwrite it.
			db.GetCompoundsReactions(new ArrayList { "C2H5OH" }, "ALIAS", null, ref stored);
			Assert.Equal(new object[] { "C2H5OH", "CH3OH" }, ((ReactionObject)Assert.Single(stored)).Synonyms.ToArray());
			db.GetCompoundsReactions(new ArrayList { "H2O" }, "ALIAS", null, ref stored);
			// Both reactions with H2O are returned, the edited H2O-DISS first and WATER-FORM
			// second, as the indexed assertions expect.
			ReactionObject[] reactions = new ArrayList(stored).ToArray(typeof(ReactionObject)) as ReactionObject[];
			Assert.Equal(2, reactions.Length);
			Assert.Equal(133.5, (double)reactions[0].EqConsts[0]);
			Assert.Equal("WATER-FORM", reactions[1].Name);
			Assert.Equal(new object[] { -1.0, -1.0, 2.0 }, reactions[1].Coefficients.ToArray());
			// The pure change submitted with the reactions is stored as well.
			Assert.Equal(new double[] { 650 }, PureValue(db, bank1, "WATER"));
		}

		/// <summary>
		/// Each databank data page shows only that databank's values, and only for working
		/// compounds: METHANOL has a BANK1 value but is not working, and BANK2's WATER value of
		/// 647.0 is not shown under BANK1.
		/// </summary>
		[Fact]
		public void DatabankDataViewsShowTheirDatabanksValuesOfTheWorkingCompounds()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			AddCompound(db, "NA+", "NA+");
			AddCompound(db, "CL-", "CL-");
			AddCompound(db, "HYDRONIUM", "H3O+");
			AddCompound(db, "HYDROXIDE", "OH-");
			IProperty tc = AddProperty(db, "TC", InteractionType.Unary);
			AddProperty(db, "NRTL", InteractionType.Binary, "AIJ", "AJI", "CIJ");
			AddProperty(db, "GMELCC", InteractionType.Pair, "C", "D");
			IPropertyValue value = null;
			IReaction reaction = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), tc, new double[] { 647.1 }, null, null, null, null, null, ref value);
			db.AddPropertyValue(bank1, Compound(db, "ETHANOL"), tc, new double[] { 514 }, null, null, null, null, null, ref value);
			db.AddPropertyValue(bank1, Compound(db, "METHANOL"), tc, new double[] { 512.6 }, null, null, null, null, null, ref value);
			db.AddPropertyValue(bank2, Compound(db, "WATER"), tc, new double[] { 647.0 }, null, null, null, null, null, ref value);
			db.AddBinaryPropertyValue(bank1, "ETHANOL", "WATER", "NAME", "NRTL", new double[] { 1, 2, 0.3 }, null, null, null, null, null, ref value);
			// BANK2 stores NRTL with WATER first; the BANK1 binary page below shows only BANK1's
			// 1, 2, 0.3.
			db.AddBinaryPropertyValue(bank2, "WATER", "ETHANOL", "NAME", "NRTL", new double[] { 4, 5, 0.3 }, null, null, null, null, null, ref value);
			db.AddPairPropertyValue(bank1, "NA+", "CL-", "WATER", "", "NAME", "GMELCC", new double[] { 8, 0.2 }, null, null, null, null, null, ref value);
			db.AddReaction(bank1, "H2O-DISS", "DISS", new ArrayList { "H2O", "H3O+", "OH-" }, new ArrayList { -2.0, 1.0, 1.0 },
				new ArrayList { null, null, null }, new ArrayList(), "MOLE-GAMMA", "", "", new ArrayList(), "", ref reaction);
			string[] working = { "WATER", "ETHANOL", "NA+", "CL-", "HYDRONIUM", "HYDROXIDE" };
			using (ApedManagerForm form = OpenHost(db))
			{
				Assert.Empty(Select(form, db, DialogResult.OK, "Databanks", "BANK1", "Pure data"));
				ApedPureDataViewCtl pure = (ApedPureDataViewCtl)Field(form.View, "apedPureDataViewCtl1");
				AddWorking(pure, db, working);
				// Values rows are listed ETHANOL before WATER, each with its TC value from BANK1.
				Assert.Equal(new[] { "ETHANOL|TC|||514", "WATER|TC|||647.1" }, Rows((GridControl)Field(pure, "gridValues")));
				// The compare grid gives one row per property, with one column per working
				// compound that has a value: 514 for ETHANOL and 647.1 for WATER.
				Assert.Equal(new[] { "TC|||514|647.1" }, Rows((GridControl)Field(pure, "gridCompare")));

				Assert.Empty(Select(form, db, DialogResult.OK, "Databanks", "BANK1", "Binary data"));
				ApedBinaryDataViewCtl binary = (ApedBinaryDataViewCtl)Field(form.View, "apedBinaryDataViewCtl1");
				// One row per NRTL element; the property name appears only on the first row, and
				// later rows leave it blank.
				Assert.Equal(new[] { "NRTL|AIJ||1", "|AJI||2", "|CIJ||0.3" }, Rows((GridControl)Field(binary, "gridCompare")));

				Assert.Empty(Select(form, db, DialogResult.OK, "Databanks", "BANK1", "Pair data"));
				ApedPairDataViewCtl pair = (ApedPairDataViewCtl)Field(form.View, "apedPairDataViewCtl1");
				// The pair value spans two rows, C = 8 and D = 0.2, and the second row leaves the
				// ion pair, compound and property cells blank.
				Assert.Equal(new[] { "NA+ CL-|WATER|GMELCC|C||8", "|||D||0.2" }, Rows((GridControl)Field(pair, "gridValues")));

				Assert.Empty(Select(form, db, DialogResult.OK, "Databanks", "BANK1", "Reactions"));
				ApedReactionsDataViewCtl reactions = (ApedReactionsDataViewCtl)Field(form.View, "apedReactionsDataViewCtl1");
				Click(reactions, "buttonSearchReactions");
				// Exactly one reaction is found in BANK1 and its equation text begins with the
				// stoichiometry 2 H2O.
				Assert.StartsWith("2|2 H2O  ---->  H3O+  +  OH-|DISS", Assert.Single(Rows((GridControl)Field(reactions, "gridControl1"))));

				Assert.Empty(Select(form, db, DialogResult.OK, "Databanks", "BANK2", "Pair data"));
				// BANK2 holds no pair values, so the page shows this label text.
				Assert.Equal("No stored values for the working compounds in BANK2. Use Add Compounds to add compounds.",
					((Label)Field(Field(form.View, "apedPairDataViewCtl1"), "labelMessage")).Text);
			}
		}

		[Fact]
		public void BinaryEditPairsCompoundsChosenInEitherOrder()
		{
			// The import creates five compounds in BANK1 and no binary values, so the edit below
			// is an Add, not a Change.
			SqlServerDatabase db = ImportedDatabase("DATABANK BANK1\nCOMPOUND WATER\nCOMPOUND ETHANOL\nCOMPOUND METHANOL\nCOMPOUND ACETONE\nCOMPOUND BENZENE\n");
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Binary");
				ApedBinaryTabCtl tab = (ApedBinaryTabCtl)form.View;
				AddWorking(Field(tab, "apedBinaryViewCtl1"), db, "ACETONE", "BENZENE", "ETHANOL", "METHANOL", "WATER");
				((TabControl)Field(tab, "tabControlBinary")).SelectedIndex = 1;
				ApedBinaryEditCtl edit = (ApedBinaryEditCtl)Field(tab, "apedBinaryEditCtl1");
				((ComboBox)Field(edit, "comboBoxCompoundsJ")).SelectedItem = "WATER";
				((ComboBox)Field(edit, "comboBoxCompoundsI")).SelectedItem = "ETHANOL";
				GridControl grid = (GridControl)Field(edit, "gridControl1");
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					// Row 4 is the second parameter, so the stored array's element 1 becomes 1.5.
					Type(grid, 4, 2, "1.5");
					Click(edit, "buttonAdd");
					Click(edit, "buttonSave");
				}));
				Assert.Empty(Submit(edit, "buttonOK"));
			}
			ICollection databanks, compounds1, compounds2, properties, values;
			db.GetAllBinaryPropertyValues(null, null, null, null, null, out databanks, out compounds1, out compounds2, out properties, true, out values);
			IPropertyValue stored = (IPropertyValue)Assert.Single(values);
			Assert.Equal(new object[] { "ETHANOL", "WATER", 1.5 }, new object[] { stored.Compound.Compound1Name, stored.Compound.Compound2Name, ((double[])stored.Value)[1] });
		}
		#endregion

		#region Rules and error paths
		/// <summary>
		/// Removing WATER's BANK1 value and adding a BANK2 value are saved as two separate pending
		/// changes, which one submit writes together.
		/// </summary>
		[Fact]
		public void PureEditRemovesOneValueAndAddsAnother()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), AddProperty(db, "TC", InteractionType.Unary), new double[] { 647.1 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				ApedPureEditCtl edit = WaterPureEdit(form, db);
				GridControl grid = (GridControl)Field(edit, "gridControl1");
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					Click(edit, "buttonRemove");
					((ComboBox)Field(edit, "comboBoxDatabanks")).SelectedItem = "BANK2";
					// After BANK2 is selected, the value cell is empty because BANK2 holds no TC
					// value for WATER.
					Assert.Equal("", grid.get_Cell(1, 3).Style.Value);
					Type(grid, 1, 3, "640");
					Click(edit, "buttonAdd");
					Click(edit, "buttonSave");
				}));
				// Two pending entries: the removal in BANK1 and the addition in BANK2.
				Assert.Equal(2, ((SortedList)((ApedDatabase)form.ApedDatabases[db.Alias]).AllChangedProperties).Count);
				Assert.Empty(Submit(edit, "buttonOK"));
			}
			// PureValue returns null because BANK1 no longer holds any value for WATER.
			Assert.Null(PureValue(db, bank1, "WATER"));
			Assert.Equal(new double[] { 640 }, PureValue(db, bank2, "WATER"));
		}

		/// <summary>
		/// The value is removed directly in the database after the change is saved, so the submit
		/// meets a change whose value is gone.
		/// </summary>
		[Fact]
		public void AChangeToAValueDeletedMeanwhileIsReportedAndDropped()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), AddProperty(db, "TC", InteractionType.Unary), new double[] { 647.1 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				ApedPureEditCtl edit = WaterPureEdit(form, db);
				TestEnvironment.AnswerMessageBoxes(() =>
				{
					Type((GridControl)Field(edit, "gridControl1"), 1, 3, "650");
					Click(edit, "buttonChange");
					Click(edit, "buttonSave");
				});
				db.RemovePropertyValue(value);
				List<string> texts = Submit(edit, "buttonOK");
				// A single message reports the missing value. AllChangedProperties may then be
				// null or empty, and the ?? lets either pass as empty.
				Assert.Contains("no longer in the database", Assert.Single(texts));
				Assert.Empty((SortedList)((ApedDatabase)form.ApedDatabases[db.Alias]).AllChangedProperties ?? new SortedList());
			}
			Assert.Null(PureValue(db, bank1, "WATER"));
		}

		/// <summary>
		/// Change without Save keeps the edit on the page only; AllChangedProperties stays null
		/// until the pending-changes prompt is answered Yes.
		/// </summary>
		[Fact]
		public void LeavingTheEditPageWithUnsavedEditsAsksAndKeepsThemOnYes()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), AddProperty(db, "TC", InteractionType.Unary), new double[] { 647.1 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				ApedPureEditCtl edit = WaterPureEdit(form, db);
				TestEnvironment.AnswerMessageBoxes(() =>
				{
					Type((GridControl)Field(edit, "gridControl1"), 1, 3, "650");
					Click(edit, "buttonChange");
				});
				Assert.Null(((ApedDatabase)form.ApedDatabases[db.Alias]).AllChangedProperties);
				List<string> texts = Select(form, db, DialogResult.Yes, "Binary");
				// Exactly one box appears when leaving the Edit page, and its text mentions
				// pending pure changes.
				Assert.Contains("pending changes for pure properties", Assert.Single(texts));
				// Answering Yes saves the unsaved edit into the pending list as a single change.
				Assert.Single((SortedList)((ApedDatabase)form.ApedDatabases[db.Alias]).AllChangedProperties);
			}
		}

		/// <summary>
		/// With one working compound the Binary tab has only its view page; a second compound adds
		/// the Edit page.
		/// </summary>
		[Fact]
		public void EditPagesNeedTheEditRoleAndBinaryEditNeedsTwoCompounds()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IPropertyValue value = null;
			db.AddPropertyValue(bank1, Compound(db, "WATER"), AddProperty(db, "TC", InteractionType.Unary), new double[] { 647.1 }, null, null, null, null, null, ref value);
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Binary");
				AddWorking(Field(form.View, "apedBinaryViewCtl1"), db, "WATER");
				Assert.Equal(1, ((TabControl)Field(form.View, "tabControlBinary")).TabPages.Count);
				AddWorking(Field(form.View, "apedBinaryViewCtl1"), db, "ETHANOL");
				Assert.Equal(2, ((TabControl)Field(form.View, "tabControlBinary")).TabPages.Count);

				((ApedDatabase)form.ApedDatabases[db.Alias]).DatabaseRole = 3;
				Select(form, db, DialogResult.OK, "Pure");
				Assert.Equal(1, ((TabControl)Field(form.View, "tabControlPure")).TabPages.Count);
				Assert.Equal(new[] { "WATER|TC|||647.1" }, Rows((GridControl)Field(Field(form.View, "apedPureViewCtl1"), "gridCompare")));
			}
		}

		/// <summary>
		/// Stores regression details for the ETHANOL–WATER NRTL value (VLE type, temperatures 300
		/// to 350, pressure in bar) along with a citation and a note, then checks that rows 6, 7
		/// and 8 of the edit grid open each of them.
		/// </summary>
		[Fact]
		public void RegressionInfoOfABinaryValueOpensWithTheStoredRegression()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			AddProperty(db, "NRTL", InteractionType.Binary, "AIJ", "AJI", "CIJ");
			IPropertyValue value = null;
			ICitation citation = null;
			db.AddCitation("SMITH2001", "Ethanol and water VLE", null, null, null, null, null, null, null, "J. Smith", ref citation);
			db.AddBinaryPropertyValue(bank1, "ETHANOL", "WATER", "NAME", "NRTL", new double[] { 1, 2, 0.3 }, null, null, null, citation, "Fitted at 1 bar", ref value);
			// The help info is keyed by databank, property and both compounds with their
			// identifier types, matching the stored value so the edit page can find it.
			IpRegressHelpInfo info = new IpRegressHelpInfo("BANK1", "NRTL", "ETHANOL", "NAME", "WATER", "NAME");
			info.ParamType = IpHelpInfoType.IpHelpInfoTypeVLE;
			info.Temp_Limits.Lower = 300;
			info.Temp_Limits.Upper = 350;
			info.PUnit = "bar";
			db.SundryDataManager.UpdateItem(info);
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Binary");
				AddWorking(Field(form.View, "apedBinaryViewCtl1"), db, "WATER", "ETHANOL");
				((TabControl)Field(form.View, "tabControlBinary")).SelectedIndex = 1;
				GridControl grid = (GridControl)Field(Field(form.View, "apedBinaryEditCtl1"), "gridControl1");
				Assert.Equal("Regression Info", grid.get_Cell(6, 1).Style.Value);
				string shown = null;
				Assert.Empty(WithModal<RegressionInputForm>(() => Raise(grid, "LButtonClickedRowCol", new LButtonClickedRowColEventArgs(6, 2, System.Drawing.Point.Empty)),
					regression => shown = regression.Text + " " + ((TextBox)Field(regression, "textBoxTempFrom")).Text + "-" + ((TextBox)Field(regression, "textBoxTempTo")).Text
						+ " " + ((ComboBox)Field(regression, "comboBoxPress1")).SelectedItem));
				// The dialog title, the temperature range 300-350 and the pressure choice are
				// combined into one string and checked together.
				Assert.Equal("VLE Regression information: NRTL - ETHANOL, WATER 300-350 Pressure, bar", shown);
				// The Citation and Note rows show the value's stored citation and note.
				Assert.Empty(WithModal<ApedCitationForm>(() => Raise(grid, "LButtonClickedRowCol", new LButtonClickedRowColEventArgs(7, 2, System.Drawing.Point.Empty)),
					citations => shown = string.Join(",", Items(Field(citations, "apedCitationCtl1"), "comboBoxName")) + " " + ((TextBox)Field(Field(citations, "apedCitationCtl1"), "textBoxTitle")).Text));
				// The citation dialog lists the stored citation's key and shows its title.
				Assert.Equal("SMITH2001 Ethanol and water VLE", shown);
				Raise(grid, "LButtonClickedRowCol", new LButtonClickedRowColEventArgs(8, 2, System.Drawing.Point.Empty));
				TextBox note = (TextBox)Field(Field(form.View, "apedBinaryEditCtl1"), "textBoxDescription");
				Assert.Equal("Fitted at 1 bar", note.Text);
				// Row 8 is the Note row; clicking it loads the stored note into an enabled text
				// box so it can be edited.
				Assert.True(note.Enabled);
			}
		}

		/// <summary>
		/// A new reaction with one species and a negative coefficient is refused at Apply.
		/// Deletions are then submitted, including one whose reaction was removed in the database
		/// in the meantime. By the end, every reaction has left the database.
		/// </summary>
		[Fact]
		public void OneSidedReactionsAreRefusedAndDeletedReactionsLeaveTheDatabase()
		{
			IDatabank bank1, bank2;
			SqlServerDatabase db = NewDatabase(out bank1, out bank2);
			IReaction reaction = null;
			// ESTER in BANK2 has METHANOL and WATER aliases, so the search on those working
			// compounds lists it.
			db.AddReaction(bank2, "ESTER", "STOIC", new ArrayList { "CH3OH", "H2O" }, new ArrayList { -1.0, 1.0 }, new ArrayList { null, null },
				new ArrayList(), "", "", "", new ArrayList(), "", ref reaction);
			using (ApedManagerForm form = OpenHost(db))
			{
				Select(form, db, DialogResult.OK, "Reactions");
				ApedReactionsTabCtl tab = (ApedReactionsTabCtl)form.View;
				ApedReactionsViewCtl view = (ApedReactionsViewCtl)Field(tab, "apedReactionsViewCtl1");
				AddWorking(view, db, "WATER", "METHANOL");
				Click(view, "buttonSearchReactions");
				((TabControl)Field(tab, "tabControlReactions")).SelectedIndex = 1;
				ApedReactionsEditCtl edit = (ApedReactionsEditCtl)Field(tab, "apedReactionsEditCtl1");

				Click(edit, "buttonNew");
				((TextBox)Field(edit, "textBoxName")).Text = "ONE-SIDED";
				((ComboBox)Field(edit, "comboBoxType")).Text = "STOIC";
				((ComboBox)Field(edit, "comboBoxSpecies")).Text = "H2O";
				Click(edit, "buttonAddSpecies");
				Type((GridControl)Field(edit, "gridSpecies"), 1, 2, "-1");
				List<string> texts = TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonApply"));
				// Apply shows one box about species on both sides, and the list still holds only
				// ESTER.
				Assert.Contains("species on both sides", Assert.Single(texts));
				Assert.Equal(new object[] { "ESTER" }, Items(edit, "listBoxReactions"));

				// Cancelling the refused new reaction asks once; Yes drops it before ESTER is
				// selected.
				Assert.Single(TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonCancel"), DialogResult.Yes));
				((ListBox)Field(edit, "listBoxReactions")).SelectedIndex = 0;
				// Delete asks for confirmation naming the reaction; on Yes the list marks ESTER as
				// deleted until the submit.
				Assert.Contains("Delete the reaction ESTER", Assert.Single(TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonDelete"), DialogResult.Yes)));
				Assert.Equal(new object[] { "ESTER (deleted)" }, Items(edit, "listBoxReactions"));
				Assert.Empty(Submit(edit, "buttonSubmit"));

				// Two deletions, the second of a reaction someone removed meanwhile: the submit stops there. The
				// first is written and no longer pending; the second stays pending and goes through once it is back.
				foreach (string name in new[] { "ACETAL", "HYDRATE" })
					db.AddReaction(bank2, name, "STOIC", new ArrayList { "CH3OH", "H2O" }, new ArrayList { -1.0, 1.0 }, new ArrayList { null, null },
						new ArrayList(), "", "", "", new ArrayList(), "", ref reaction);
				((TabControl)Field(tab, "tabControlReactions")).SelectedIndex = 0;
				// Searching again from the view page lists the two new reactions; the edit page is
				// then reopened to select them.
				Click(view, "buttonSearchReactions");
				((TabControl)Field(tab, "tabControlReactions")).SelectedIndex = 1;
				// Indices 0 and 1 select ACETAL and HYDRATE in turn; each delete asks once and is
				// answered Yes.
				for (int i = 0; i < 2; i++)
				{
					((ListBox)Field(edit, "listBoxReactions")).SelectedIndex = i;
					Assert.Single(TestEnvironment.AnswerMessageBoxes(() => Click(edit, "buttonDelete"), DialogResult.Yes));
				}
				db.DeleteReaction("HYDRATE");
				// HYDRATE is deleted in the database first, so the submit reports it with one
				// message while ACETAL's deletion goes through.
				Assert.Contains("HYDRATE is not in the database", Assert.Single(Submit(edit, "buttonSubmit")));
				// Only HYDRATE stays pending as deleted; ACETAL's deletion was written.
				Assert.Equal(new object[] { "HYDRATE (deleted)" }, Items(edit, "listBoxReactions"));
				db.AddReaction(bank2, "HYDRATE", "STOIC", new ArrayList { "CH3OH", "H2O" }, new ArrayList { -1.0, 1.0 }, new ArrayList { null, null },
					new ArrayList(), "", "", "", new ArrayList(), "", ref reaction);
				// HYDRATE is added back, so the still-pending deletion succeeds on the next
				// submit.
				Assert.Empty(Submit(edit, "buttonSubmit"));
			}
			int count = -1;
			db.GetAllReactionsCount(null, ref count);
			// ESTER, ACETAL and HYDRATE were all deleted, so no reactions remain in the database.
			Assert.Equal(0, count);
		}
		#endregion
	}
}
