/*
 * Runs the dialogs the simulator side opens from a manager form: NIST pure and mixture data read
 * from small pipe-separated input files, the electrolyte wizard, binary parameter editing and user
 * options. Modal dialogs are worked by DriveForms, whose timer hands every newly shown form to a
 * driver while the blocking call runs. Simulator captures standard output so the simulator's log
 * lines can be asserted. Results are checked in grids, in the text the calls return, and by
 * reading parameters back from the database afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using Stingray.Grid;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>The dialogs the process simulator opens, run from the start's Simulator and Tools menus.</summary>
	public class SimulatorTests
	{
		/// <summary>
		/// xUnit makes a new instance for every test, so the environment is ensured before each
		/// one.
		/// </summary>
		public SimulatorTests()
		{
			TestEnvironment.Ensure();
		}

		[Fact]
		public void NISTPureDataIsReevaluatedByTheSimulator()
		{
			string file = InputFile("COMPOUND|ETHANOL", "PURE|Vapor pressure|PL|WAGNER25|PLXANT|Pa", "PARAM|10.5|",
				"EXP|300||8000|1|0|1", "CALC|300||8100", "CALC|400||300000", "REEVAL|300|8100", "REEVAL|350|60000", "REEVAL|400|300000");
			string output = Simulator(manager =>
			{
				Form host = manager.ShowNISTData(file);
				ApedNISTDataCtl data = Child<ApedNISTDataCtl>(host);
				Field<ListBox>(data, "listBoxProperties").SelectedItem = "Vapor pressure";
				Field<TabControl>(data, "tabControl1").SelectedTab = Field<TabPage>(data, "tabPageCalculated");
				// The first Reevaluate dialog is only closed, the second gets a 300–400 range and
				// OK; the grid then shows the REEVAL values for 300, 350 and 400.
				DriveForms(() => Field<Button>(data, "buttonReevaluate").PerformClick(), f => f.Close());
				DriveForms(() => Field<Button>(data, "buttonReevaluate").PerformClick(), f =>
				{
					Field<TextBox>(f, "textBoxTlower").Text = "300";
					Field<TextBox>(f, "textBoxTupper").Text = "400";
					Field<Button>(f, "buttonReevalOK").PerformClick();
				});
				GridControl grid = Field<GridControl>(data, "gridControl4");
				Assert.Equal(new[] { "8100", "60000", "300000" }, Column(grid, 2, grid.RowCount));
				host.Close();
			});
			Assert.Contains("ButtonClicked code=8 title='' tab='Evaluated Results' names=[PL, WAGNER25] list=[300, 400, 20, 0]", output);
			// The logged line appears exactly once, so the closed first dialog sent no
			// reevaluation call.
			Assert.Equal(output.IndexOf("ButtonClicked code=8 "), output.LastIndexOf("ButtonClicked code=8 "));
			Assert.Contains("ButtonClicked code=5 ", output);
		}

		[Fact]
		public void NISTPropertyPagesAreFilledOnceWhicheverWayTheyAreReached()
		{
			// The last EXP field decides column 4: 0 on the 280 point shows "Accept", 1 on the 300
			// point shows "Reject".
			string file = InputFile("COMPOUND|ETHANOL", "PURE|Vapor pressure|PL|WAGNER25|PLXANT|Pa", "PARAM|10.5|",
				"EXP|300||8000|1|0|", "PURE|Density|RHO|TDE|RHO|kg/m3", "EXP|280||800|2|0|", "EXP|300||790|2|1|");
			Simulator(manager =>
			{
				Form host = manager.ShowNISTData(file);
				ApedNISTDataCtl data = Child<ApedNISTDataCtl>(host);
				ListBox properties = Field<ListBox>(data, "listBoxProperties");
				TabControl tabs = Field<TabControl>(data, "tabControl1");
				GridControl parameters = Field<GridControl>(data, "gridControl1"), experiments = Field<GridControl>(data, "gridControl2");
				properties.SelectedItem = "Vapor pressure";
				tabs.SelectedTab = Field<TabPage>(data, "tabPageData");
				// Visiting the Data tab before Parameters must still leave one parameter row, not
				// two.
				tabs.SelectedTab = Field<TabPage>(data, "tabPageParameters");
				Assert.Equal(1, parameters.RowCount);
				Assert.Equal("PL", parameters[1, 1].Style.Value);

				properties.SelectedItem = "Density";
				// With Density alone selected, only the Experimental Data tab is left, and its
				// grid holds Density's two points.
				properties.SetSelected(properties.Items.IndexOf("Vapor pressure"), false);
				Assert.Equal("Experimental Data", tabs.TabPages[0].Text);
				Assert.Equal(1, tabs.TabPages.Count);
				Assert.Equal(2, experiments.RowCount);
				Assert.Equal(new[] { "800", "Accept", "790", "Reject" }, new[] { experiments[1, 2].Style.Value, experiments[1, 4].Style.Value,
					experiments[2, 2].Style.Value, experiments[2, 4].Style.Value });
				host.Close();
			});
		}

		[Fact]
		public void NISTMixtureRegressionResultsComeBackFromTheSimulator()
		{
			string file = InputFile("COMPOUND|ETHANOL", "COMPOUND|WATER", "MIX|VLE 1|VLE|Binary VLE|Isothermal|Smith|Pa|1990|",
				"POINT|0.2|350||52000", "FITPOINT|52100|0.2|350|", "FIT|52000|52000|0.2|0.2|350|350|0.5|0|0|0|0|-0.25|0|0|0|0");
			Simulator(manager =>
			{
				Form host = manager.ShowNISTData(file);
				ApedNISTMixDataCtl mix = Child<ApedNISTMixDataCtl>(host);
				TabControl tabs = Field<TabControl>(mix, "tabControl2");
				List<string> pages = new List<string>();
				foreach (TabPage page in tabs.TabPages)
					pages.Add(page.Text);
				Assert.Equal(new[] { "Experimental Data", "Regression Console", "Regression Results" }, pages);
				tabs.SelectedTab = Field<TabPage>(mix, "tabPageConsole");
				Field<ComboBox>(mix, "comboBox1ACModel").SelectedItem = "NRTL";
				Field<ComboBox>(mix, "comboBox2GasModel").SelectedItem = "Ideal Gas";
				Field<TabControl>(mix, "tabControl2_datset").SelectedTab = Field<TabPage>(mix, "tabPage1_param");
				// Checks the first parameter cell, so that parameter is part of the regression.
				Field<GridControl>(mix, "gridControl4_para")[1, 1].Style.Value = "1";
				Button start = Field<Button>(mix, "button5Regression");
				start.PerformClick();
				// The start button is disabled while the regression runs; the loop pumps messages
				// for at most 500 × 10 ms, about five seconds, until it is enabled again.
				for (int i = 0; i < 500 && !start.Enabled; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				tabs.SelectedTab = Field<TabPage>(mix, "tabPageResults");
				TreeView results = Field<TreeView>(mix, "treeView2Results");
				Assert.Equal("VLE 1", results.Nodes[1].Nodes[0].Nodes[0].Nodes[0].Text);
				results.SelectedNode = results.Nodes[0];
				GridControl grid = Field<GridControl>(mix, "gridControl2Results");
				// The model text joins the two chosen models, and 0.5 and -0.25 are values from
				// the FIT line of the input file.
				Assert.Equal(new[] { "NRTL with Ideal Gas", "0.5", "-0.25" }, new[] { grid[1, 2].Style.Value, grid[5, 2].Style.Value, grid[5, 3].Style.Value });
				host.Close();
			});
		}

		[Fact]
		public void ElectrolyteWizardSendsReactionsToTheNativeCallbacks()
		{
			IDatabase db = NewDatabase();
			IDatabank bank = ((IDatabankManager)db).AddDatabank("RXN", null, "reactions");
			AddCompound(db, "CARBON DIOXIDE", "CO2");
			AddCompound(db, "WATER", "H2O");
			// Negative coefficients are the reactants; -1, -2, 1, 1 come out as "CO2 + 2 H2O <->
			// H3O+ + HCO3-", with a coefficient of 1 not printed.
			AddReaction(bank, "CO2-1", "STOIC", new[] { "CO2", "H2O", "H3O+", "HCO3-" }, new[] { -1.0, -2, 1, 1 }, new[] { 231.4, -12092, -36.78, 0 });
			AddReaction(bank, "HCO3-1", "STOIC", new[] { "HCO3-", "H2O", "H3O+", "CO3--" }, new[] { -1.0, -1, 1, 1 }, new[] { 216.05, -12431, -35.48, 0 });
			AddReaction(bank, "NH3-1", "STOIC", new[] { "NH3", "H2O", "NH4+", "OH-" }, new[] { -1.0, -1, 1, 1 }, new[] { -1.26, -3335.7, 1.497, -0.037 });
			// Only CO2 and H2O are components, and the expected output has no NH3-1 reaction.
			string file = InputFile("RXNDATABANK|" + db.Alias + ".RXN", "COMPONENT|CO2", "COMPONENT|H2O", "IDTYPE|ALIAS");
			string result = null, closed = null;
			using (ApedManagerForm manager = new ApedManagerForm())
			{
				DriveForms(() => result = manager.RunElectrolyteWizard(file), f =>
				{
					Field<Button>(Child<ElecWizReactionsViewCtl>(f), "buttonElecWizard").PerformClick();
					Field<Button>(Child<ElecWizReactionsTabCtl>(f), "okButton").PerformClick();
				});
				// The second run closes the dialog instead of pressing OK, so only the return line
				// comes back.
				DriveForms(() => closed = manager.RunElectrolyteWizard(file), f =>
				{
					Field<Button>(Child<ElecWizReactionsViewCtl>(f), "buttonElecWizard").PerformClick();
					f.Close();
				});
			}
			Assert.Equal("LaunchElectrolyteWizard returned 0\n", closed);
			Assert.Equal(new[] { "compound: H3O+", "compound: HCO3-", "compound: CO3--", "henry: CO2",
				"reaction: STOIC basis=MOLE-GAMMA CO2 + 2 H2O <-> H3O+ + HCO3- lnK: 231.4 -12092 -36.78 0",
				"reaction: STOIC basis=MOLE-GAMMA HCO3- + H2O <-> H3O+ + CO3-- lnK: 216.05 -12431 -35.48 0",
				"LaunchElectrolyteWizard returned 0", "" }, result.Split('\n'));
		}

		[Fact]
		public void ElectrolyteWizardCancelledSendsNothingAndSkipsUnknownDatabanks()
		{
			IDatabase db = NewDatabase();
			IDatabank bank = ((IDatabankManager)db).AddDatabank("RXN", null, "reactions");
			AddCompound(db, "CARBON DIOXIDE", "CO2");
			AddReaction(bank, "CO2-1", "STOIC", new[] { "CO2", "H2O", "H3O+", "HCO3-" }, new[] { -1.0, -2, 1, 1 }, new[] { 231.4, -12092, -36.78, 0 });
			// Three entries do not resolve: an unknown database, a database with no bank part, and
			// an unknown bank of a known database; only db.RXN is listed.
			string file = InputFile("RXNDATABANK|NOSUCHDB.RXN", "RXNDATABANK|" + db.Alias, "RXNDATABANK|" + db.Alias + ".NOSUCHBANK",
				"RXNDATABANK|" + db.Alias + ".RXN", "COMPONENT|CO2", "IDTYPE|ALIAS");
			string result = null;
			object[] databanks = null;
			using (ApedManagerForm manager = new ApedManagerForm())
				DriveForms(() => result = manager.RunElectrolyteWizard(file), f =>
				{
					ElecWizReactionsViewCtl view = Child<ElecWizReactionsViewCtl>(f);
					ListBox list = Field<ListBox>(view, "listBoxDatabanks");
					databanks = new object[list.Items.Count];
					list.Items.CopyTo(databanks, 0);
					Field<Button>(view, "buttonElecWizard").PerformClick();
					Field<Button>(Child<ElecWizReactionsTabCtl>(f), "cancelButton").PerformClick();
				});
			Assert.Equal(new object[] { db.Alias + ".RXN" }, databanks);
			Assert.Equal("LaunchElectrolyteWizard returned 0\n", result);
		}

		[Fact]
		public void BinaryParametersEditedInTheSimulatorViewAreStored()
		{
			IDatabank bank;
			IDatabase db = BinaryDatabase(new[] { 1.5, -2.0, 0.3 }, out bank);
			using (ApedManagerForm manager = new ApedManagerForm())
			{
				manager.Show();
				manager.Tree.SelectedNode = DatabaseNode(manager, db.Alias).Nodes[0].Nodes[0];
				Form form = manager.ShowBinaryInteractionParameters();
				BinaryInteractionCtl view = Child<BinaryInteractionCtl>(form);
				GridControl grid = Field<GridControl>(view, "gridBinaryData_");
				Assert.Equal(2, grid.ColCount);
				// Column 2 holds compound I, compound J, then the three stored values; choosing
				// WATER as J, already shown, leaves it unchanged.
				Assert.Equal(new[] { "ETHANOL", "WATER", "1.5", "-2", "0.3" }, Column(grid, 2, 5));
				Field<ComboBox>(view, "comboBoxCompoundJ_").SelectedItem = "WATER";
				Assert.Equal(new[] { "ETHANOL", "WATER", "1.5", "-2", "0.3" }, Column(grid, 2, 5));

				Edit(view, grid, 4, 2, "-2.5");
				Assert.True(view.HasPendingChanges);
				// Submit opens a confirmation form, and the driver presses its buttonChanges_ to
				// go on.
				DriveForms(() => Field<Button>(view, "buttonSubmitChanges_").PerformClick(), f => Field<Button>(f, "buttonChanges_").PerformClick());
				Assert.False(view.HasPendingChanges);
				Assert.Equal("-2.5", grid[4, 2].Style.Value);
				form.Close();
			}
			IInteractionParameterValueObject stored;
			((ISupportsPropertyValues)db).PropertyValueManager.GetBinaryParameterValues(bank, "ETHANOL", "WATER", "NAME", "NRTL", out stored);
			// Only the edited second parameter changes in the stored value.
			Assert.Equal(new[] { 1.5, -2.5, 0.3 }, stored.Parameters);
		}

		[Fact]
		public void BinaryParametersOfAPairWithoutValuesAreAddedAndClearingRestoresStoredOnes()
		{
			IDatabank bank;
			IDatabase db = BinaryDatabase(new[] { 1.0, 2.0 }, out bank);
			using (ApedManagerForm manager = new ApedManagerForm())
			{
				manager.Show();
				manager.Tree.SelectedNode = DatabaseNode(manager, db.Alias).Nodes[0].Nodes[0];
				Form form = manager.ShowBinaryInteractionParameters();
				BinaryInteractionCtl view = Child<BinaryInteractionCtl>(form);
				GridControl grid = Field<GridControl>(view, "gridBinaryData_");
				Field<ComboBox>(view, "comboBoxCompoundI_").SelectedItem = "WATER";
				// WATER–ETHANOL has no stored value, so both parameters show 0.
				Assert.Equal(new[] { "WATER", "ETHANOL", "0", "0" }, Column(grid, 2, 4));
				Edit(view, grid, 3, 2, "4");
				DriveForms(() => Field<Button>(view, "buttonSubmitChanges_").PerformClick(), f => Field<Button>(f, "buttonChanges_").PerformClick());

				Field<ComboBox>(view, "comboBoxCompoundI_").SelectedItem = "ETHANOL";
				Edit(view, grid, 3, 2, "9");
				// Clear discards the unsubmitted 9 and brings back the stored 1 and 2.
				DriveForms(() => Field<Button>(view, "buttonClearChanges_").PerformClick(), f => Field<Button>(f, "buttonChanges_").PerformClick());
				Assert.False(view.HasPendingChanges);
				Assert.Equal(new[] { "ETHANOL", "WATER", "1", "2" }, Column(grid, 2, 4));
				form.Close();
			}
			IInteractionParameterValueObject added;
			((ISupportsPropertyValues)db).PropertyValueManager.GetBinaryParameterValues(bank, "WATER", "ETHANOL", "NAME", "NRTL", out added);
			// The untouched second parameter of the newly added pair is stored as 1e35, not as the
			// 0 the grid showed.
			Assert.Equal(new[] { 4.0, 1e35 }, added.Parameters);
		}

		[Fact]
		public void UserOptionChoosesTheIdentifierTheSimulatorViewsShow()
		{
			IDatabank bank;
			IDatabase db = BinaryDatabase(new[] { 1.0, 2.0 }, out bank);
			using (ApedManagerForm manager = new ApedManagerForm())
			{
				manager.Show();
				manager.Tree.SelectedNode = DatabaseNode(manager, db.Alias).Nodes[0].Nodes[0];
				object[] offered = null;
				DriveForms(() => MenuItem(manager, "&Tools", "&User options...").PerformClick(), f =>
				{
					ComboBox combo = Field<ComboBox>(((ApedUserOptionsForm)f).MyUserOptionsCtl, "comboBoxCompoundIdentifier");
					offered = new object[combo.Items.Count];
					combo.Items.CopyTo(offered, 0);
					Assert.Equal("NAME", combo.SelectedItem);
					combo.SelectedItem = "ALIAS";
					Field<Button>(f, "buttonOK").PerformClick();
				});
				// NAME is selected at first; choosing ALIAS makes the binary view show C2H6O and
				// H2O instead of the names.
				Assert.Equal(new object[] { "ALIAS", "CASRN", "NAME" }, offered);
				Form form = manager.ShowBinaryInteractionParameters();
				GridControl grid = Field<GridControl>(Child<BinaryInteractionCtl>(form), "gridBinaryData_");
				Assert.Equal(new[] { "C2H6O", "H2O", "1", "2" }, Column(grid, 2, 4));
				form.Close();
			}
		}

		#region Helpers
		/// <summary>Runs the action with the standard output captured (the simulator's log); returns it.</summary>
		private static string Simulator(Action<ApedManagerForm> action)
		{
			// Console.Out is restored in finally even when the action fails; the manager is
			// disposed before the output is read.
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				using (ApedManagerForm manager = new ApedManagerForm())
					action(manager);
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>
		/// Runs the action while a timer hands each form that opens to the driver once (the modal
		/// dialogs the job opens itself); a failing driver closes the form.
		/// </summary>
		private static void DriveForms(Action action, Action<Form> driver)
		{
			// Forms that are already open count as seen, so the driver only ever gets forms that
			// open during the action.
			HashSet<Form> seen = new HashSet<Form>();
			foreach (Form f in Application.OpenForms)
				seen.Add(f);
			Exception failure = null;
			// This is a Windows Forms timer, so it ticks on the UI thread whenever a message loop
			// runs, including the modal loop of the blocking call.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// OpenForms is copied first because the driver may close forms, which changes the
				// collection.
				List<Form> open = new List<Form>();
				foreach (Form f in Application.OpenForms)
					open.Add(f);
				// seen.Add is true only the first time, so each visible form is driven once; a
				// form still hidden on this tick is tried on a later one.
				foreach (Form f in open)
					if (f.Visible && seen.Add(f))
						try { driver(f); }
						catch (Exception ex) { failure = failure ?? ex; f.Close(); }
			};
			timer.Start();
			// The timer is stopped and disposed even if the action throws; a driver failure is
			// then rethrown, wrapped, after the action returns.
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			if (failure != null)
				throw new Exception("Driving a dialog failed", failure);
		}

		private static ToolStripMenuItem MenuItem(Form form, string menu, string item)
		{
			foreach (ToolStripMenuItem top in form.MainMenuStrip.Items)
				if (top.Text == menu)
					foreach (ToolStripItem sub in top.DropDownItems)
						if (sub.Text == item)
							return (ToolStripMenuItem)sub;
			// Returns null when no entry matches, so calling PerformClick on the result then
			// throws.
			return null;
		}

		/// <summary>Types a value into a cell as the grid does when an edit ends.</summary>
		private static void Edit(BinaryInteractionCtl view, GridControl grid, int row, int col, string text)
		{
			// Sets the cell and then calls the private end-of-editing handler by reflection, as
			// the grid would after a real edit; row and column are 1-based.
			grid[row, col].Style.Value = text;
			typeof(BinaryInteractionCtl).GetMethod("gridBinaryData_OnEndEditing", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(view, new object[] { grid, new EndEditingEventArgs(row, col) });
		}

		private static string[] Column(GridControl grid, int col, int rows)
		{
			string[] values = new string[rows];
			// Grid rows start at 1, so row r goes to index r - 1.
			for (int r = 1; r <= rows; r++)
				values[r - 1] = grid[r, col].Style.Value;
			return values;
		}

		private static string InputFile(params string[] lines)
		{
			// Each file gets a unique name under TestEnvironment.Root and holds one input line per
			// line.
			string path = Path.Combine(TestEnvironment.Root, "sim" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllLines(path, lines);
			return path;
		}

		/// <summary>A new database on the local server, registered in the configuration file.</summary>
		private static IDatabase NewDatabase()
		{
			// The database is registered right after it is created, so a manager form built later
			// finds it.
			string name = "SIM" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			DatabaseCollection.Register(name, ".", "", "", name);
			return db;
		}

		/// <summary>
		/// A new database whose databank BIN holds the binary parameter NRTL of ETHANOL and WATER;
		/// METHANOL has no values.
		/// </summary>
		private static IDatabase BinaryDatabase(double[] values, out IDatabank bank)
		{
			IDatabase db = NewDatabase();
			bank = ((IDatabankManager)db).AddDatabank("BIN", null, "binary");
			AddCompound(db, "ETHANOL", "C2H6O");
			AddCompound(db, "WATER", "H2O");
			AddCompound(db, "METHANOL", "CH4O");
			IProperty nrtl = null;
			((ISupportsProperties)db).PropertyManager.AddProperty("NRTL", "", false, PropertyDataType.Float, InteractionType.Binary,
				CompoundType.Standard, values.Length, null, null, null, true, ref nrtl);
			IPropertyValue value = null;
			((ISupportsPropertyValues)db).PropertyValueManager.AddBinaryPropertyValue(bank, "ETHANOL", "WATER", "NAME", "NRTL", values,
				null, null, null, null, null, ref value);
			return db;
		}

		private static TreeNode DatabaseNode(ApedManagerForm manager, string name)
		{
			foreach (TreeNode node in manager.Tree.Nodes[0].Nodes)
				if (node.Text == name)
					return node;
			return null;
		}

		private static void AddCompound(IDatabase db, string name, string alias)
		{
			ICompoundManager compounds = ((ISupportsCompounds)db).CompoundManager;
			IIdentifier aliasIdentifier = null;
			ICompound compound = null;
			IIdentifierValue value = null;
			compounds.GetIdentifier("ALIAS", ref aliasIdentifier);
			// The compound is added under its name with a null identifier, then given its alias.
			compounds.AddCompound(name, null, ref compound);
			compounds.AddIdentifierValue(compound, aliasIdentifier, new[] { alias }, ref value);
		}

		private static void AddReaction(IDatabank bank, string name, string type, string[] species, double[] coefficients, double[] constants)
		{
			IReaction reaction = null;
			((ISupportsReactions)bank.Database).ReactionManager.AddReaction(bank, name, type, new ArrayList(species), new ArrayList(coefficients),
				new ArrayList(new double[species.Length]), new ArrayList(constants), "MOLE-GAMMA", "L", "", null, "", ref reaction);
		}
		#endregion
	}
}
