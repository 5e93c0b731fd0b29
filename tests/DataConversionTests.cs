/*
 * Drives the manager's start window through its Database and Databanks import wizards as a user
 * would, feeding legacy data files, list files and data transfer scripts to the conversion and
 * reading the results back through the database library. Each test writes its inputs into its own
 * folder and uses a fresh database, made by the wizard or by StartWithDatabase. RunMenu opens a
 * wizard from a menu and drives it from a timer, because the modal loop blocks the test's call.
 * PickFiles answers the file dialog the same way, and RunToReport finishes the run and reads the
 * report grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// Legacy data files and data transfer scripts imported from the start's
	/// menus into a new or an existing database.
	/// </summary>
	public class DataConversionTests
	{
		/// <summary>
		/// Folder of this test instance under the shared root. Every input file and the setup log
		/// are written here, and one test also points the conversion's destination at it to find
		/// DataConversion.log and DataConversionTime.log.
		/// </summary>
		private readonly string myFolder;

		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder; Ensure runs
		/// before Root is read.
		/// </summary>
		public DataConversionTests()
		{
			TestEnvironment.Ensure();
			// The "N" format gives 32 hex digits with no hyphens, so the folder name holds no
			// separators.
			myFolder = Path.Combine(TestEnvironment.Root, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(myFolder);
		}

		#region Helpers
		/// <summary>
		/// Returns "T" and the first 8 hex digits of a new GUID in upper case, e.g. TA1B2C3D4, so
		/// repeated runs against the same server use fresh database and registration names.
		/// </summary>
		private static string NewName()
		{
			return "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
		}

		/// <summary>Writes an input file into the test's folder in the temp folder.</summary>
		private string Write(string fileName, string text)
		{
			string path = Path.Combine(myFolder, fileName);
			// WriteAllText replaces an existing file of the same name, and the returned path is
			// what the tests hand to PickFiles.
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Points at a wizard button, moves the focus onto it and clicks it, as a user does.</summary>
		private static void Press(Form wizard, string button)
		{
			Button control = Field<Button>(wizard, button);
			// The cursor goes to the button's centre (Width / 2, Height / 2 in client coordinates,
			// turned into screen coordinates). DoEvents lets the resulting mouse messages be
			// handled before focus and click follow, in the order a user causes them.
			Cursor.Position = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2));
			Application.DoEvents();
			Focus(wizard, button);
			Click(wizard, button);
		}

		/// <summary>
		/// Runs the action from a timer once the condition holds (a modal loop keeps running the
		/// timer); the caller disposes the timer when the modal step is over.
		/// </summary>
		private static Timer OnceOpen(Func<bool> condition, Action action)
		{
			// Polls every 50 ms. WinForms timer ticks arrive on the UI thread through the message
			// loop, so they also run inside a modal dialog's loop while the call that opened it is
			// still blocked.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				if (!condition())
					return;
				// Stopped before the action so that, if the action opens or drives another modal
				// loop, later ticks cannot run it a second time.
				timer.Stop();
				action();
			};
			timer.Start();
			// Returned still running. Callers put it in a using block so it is disposed once the
			// modal step returns, whether or not the condition ever held.
			return timer;
		}

		/// <summary>
		/// Clicks a menu item of the start, which shows a wizard modally, and drives that wizard;
		/// the wizard is closed whatever happens, and a failure of the driver is thrown here.
		/// </summary>
		private static void RunMenu<T>(ApedManagerForm start, string menu, string item, Action<T> drive) where T : Form
		{
			// An exception of the driver is held here because it is raised inside a timer tick
			// within the wizard's modal loop, not on the test's own call.
			Exception failure = null;
			ToolStripItem entry = null;
			// Menu and item texts are compared exactly, ampersand mnemonics included (e.g.
			// "&Database"); if several items match, the last one is kept.
			foreach (ToolStripMenuItem top in start.MainMenuStrip.Items)
				if (top.Text == menu)
					foreach (ToolStripItem each in top.DropDownItems)
						if (each.Text == item)
							entry = each;
			Assert.NotNull(entry);
			// The timer is armed before PerformClick because the click does not return until the
			// wizard's modal loop ends; the driver runs from a tick inside that loop.
			using (OnceOpen(() => OpenForm<T>() != null, () =>
			{
				T wizard = OpenForm<T>();
				try { drive(wizard); }
				catch (Exception ex) { failure = ex; }
				// Closing a wizard the driver left open ends its modal loop, so PerformClick
				// returns even after a failed step.
				if (wizard.Visible)
					wizard.Close();
			}))
				entry.PerformClick();
			// The failure is rethrown on the test's call, with the wizard's type in the message
			// and the original kept as the inner exception.
			if (failure != null)
				throw new Exception("Driving " + typeof(T).Name + " failed: " + failure.Message, failure);
		}

		private static T OpenForm<T>() where T : Form
		{
			// Only visible forms count, so a wizard that is created but not yet shown, or already
			// hidden, is not returned.
			foreach (Form form in Application.OpenForms)
				if (form is T && form.Visible)
					return (T)form;
			return null;
		}

		/// <summary>
		/// "Import Files..." of the import page, answering its file dialog with the paths. The
		/// dialog reads its folder on a thread of its own that fails when the dialog closes first,
		/// so each step waits for that thread; a dialog still open after 5 s is cancelled.
		/// </summary>
		private static void PickFiles(object page, int filterIndex, params string[] paths)
		{
			// The dialog's inner form, its folder reader thread and its controls are all reached
			// through Field by name, which lets the test fill the dialog without real input.
			OpenFileDialog dialog = Field<OpenFileDialog>(page, "openFileDialog1");
			Func<bool> ready = () =>
			{
				Form form = Field<Form>(dialog, "form");
				System.Threading.Thread reader = Field<System.Threading.Thread>(Field<object>(dialog, "vfs"), "worker");
				// Ready means the dialog's form is shown and its reader thread is either absent or
				// finished.
				return form != null && form.Visible && (reader == null || !reader.IsAlive);
			};
			// Two phases. The first ready tick selects the filter, and a later ready tick enters
			// the names and presses Open, so any folder reading started by the filter change has
			// ended first.
			bool filtered = false;
			DateTime end = DateTime.Now.AddSeconds(5);
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					// Checked first on every tick: after the 5 s limit, Cancel is pressed whenever
					// the dialog form exists, so a stuck dialog closes and the Browse click
					// returns.
					if (DateTime.Now > end && Field<Form>(dialog, "form") != null)
						Field<Button>(dialog, "cancelButton").PerformClick();
					else if (ready() && !filtered)
					{
						filtered = true;
						// filterIndex is 1-based and the combo box 0-based, so filterIndex 2
						// selects entry 1.
						Field<ComboBox>(dialog, "fileTypeComboBox").SelectedIndex = filterIndex - 1;
					}
					else if (ready())
					{
						timer.Stop();
						// Each path is quoted and the quoted paths are separated by spaces, e.g. a
						// and b become "a" "b", the form the name box takes for several files.
						Field<ComboBox>(dialog, "fileNameComboBox").Text = "\"" + string.Join("\" \"", paths) + "\"";
						Field<Button>(dialog, "openSaveButton").PerformClick();
					}
				};
				timer.Start();
				// Browse shows the dialog modally. The ticks above run inside its loop, and the
				// timer is disposed once the dialog has closed.
				Click(page, "buttonBrowse");
			}
		}

		/// <summary>
		/// The start showing a registered database with the units, the definitions and a databank,
		/// made by the library.
		/// </summary>
		private ApedManagerForm StartWithDatabase(string name, string databank)
		{
			IDatabase db;
			// Creates the database on the local SQL Server instance "." with empty login fields.
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			ApedDatabase setup = new ApedDatabase();
			setup.Database = db;
			// Fills in units and definitions on the new database, logging to setup.log in the
			// test's folder, before the databank is added.
			ApedUtils.CreatePropertiesAndUnits(setup, Path.Combine(myFolder, "setup.log"));
			((IDatabankManager)db).AddDatabank(databank, null, "existing bank");
			// Registered before the start is created and shown. Tests then find the database in
			// the start's tree under this name, and the start's ApedDatabases is indexed by it.
			DatabaseCollection.Register(name, ".", "", "", name);
			ApedManagerForm start = new ApedManagerForm();
			start.Show();
			return start;
		}

		/// <summary>
		/// Returns the first node with exactly this text, or null; chained calls depend on each
		/// outer node being found.
		/// </summary>
		private static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
				if (node.Text == text)
					return node;
			return null;
		}

		/// <summary>Database &gt; New database...: the option, the name, the security page, then the import page.</summary>
		private static object NewDatabasePages(ApedDatabasesWizardForm wizard, string name, bool script)
		{
			// With script set, the first page's radioButtonNewDatabanks option is chosen, the
			// route the script test takes; otherwise the page's default option is kept.
			if (script)
				Field<RadioButton>(Field<object>(wizard, "apedDatabasesFirstCtl1"), "radioButtonNewDatabanks").Checked = true;
			Press(wizard, "buttonNext");
			object page = Field<object>(wizard, "apedCreateNewDatabaseCtl1");
			// The name box is focused before its text is set, as typing into it would do.
			Focus(page, "textBoxName");
			Field<TextBox>(page, "textBoxName").Text = name;
			// Next twice: from the name page past the security page onto the import page.
			Press(wizard, "buttonNext");
			Press(wizard, "buttonNext");
			return Field<object>(wizard, "apedImportDFMSFilesCtl1");
		}

		/// <summary>
		/// Database &gt; New database... importing a data file, to the report and out of the wizard, which
		/// marks the database changed; returns the message boxes shown.
		/// </summary>
		private static List<string> ImportIntoNewDatabase(ApedManagerForm start, string name, string data, out List<string> report)
		{
			// An out parameter cannot be used inside a lambda, so the rows are collected in a
			// local and copied to report once the wizard has closed.
			List<string> rows = null;
			List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => RunMenu<ApedDatabasesWizardForm>(start, "&Database", "&New database...", wizard =>
			{
				object import = NewDatabasePages(wizard, name, false);
				PickFiles(import, 1, data);
				rows = RunToReport(wizard, import);
				// After RunToReport the same button reads Close, so this press leaves the wizard;
				// bDatabaseChanged is read only after that.
				Press(wizard, "buttonCancel");
				Assert.True(wizard.bDatabaseChanged);
			}));
			report = rows;
			return boxes;
		}

		/// <summary>Databanks &gt; Add, import or clone databanks...: the option, then the import page.</summary>
		private static object ImportPage(ApedDatabanksWizardForm wizard, bool script)
		{
			// With script set, the clone option is chosen, the route the script test uses;
			// otherwise the first page's default option is kept.
			if (script)
				Field<RadioButton>(Field<object>(wizard, "apedDatabanksFirstCtl1"), "radioButtonCloneDatabanks").Checked = true;
			Press(wizard, "buttonNext");
			return Field<object>(wizard, "apedImportDFMSFilesCtl1");
		}

		/// <summary>
		/// Databanks &gt; Add, import or clone databanks... importing the files pick chooses on the import page, to the
		/// report and out of the wizard; returns the report rows.
		/// </summary>
		private static List<string> ImportIntoDatabanks(ApedManagerForm start, Action<object> pick)
		{
			// Message boxes are not answered here; callers wrap the call in AnswerMessageBoxes or
			// WithModal.
			List<string> report = null;
			RunMenu<ApedDatabanksWizardForm>(start, "Data&banks", "&Add, import or clone databanks...", wizard =>
			{
				object import = ImportPage(wizard, false);
				pick(import);
				report = RunToReport(wizard, import);
				Press(wizard, "buttonCancel");
			});
			return report;
		}

		/// <summary>Finish, the conversion, Report; returns the report rows (name, description, status).</summary>
		private static List<string> RunToReport(Form wizard, object import)
		{
			// Focus is put on the file list first, so Finish is pressed with the focus leaving
			// that list.
			Focus(import, "listBoxDFMSFiles");
			Press(wizard, "buttonFinish");
			Button cancel = Field<Button>(wizard, "buttonCancel");
			// When the conversion ends, the Cancel button turns visible with the text Report.
			// WaitFor must succeed or the test fails, and pressing the button shows the report and
			// relabels it Close.
			Assert.True(WaitFor(() => cancel.Visible && cancel.Text == "Report"));
			Press(wizard, "buttonCancel");
			Assert.Equal("Close", cancel.Text);
			// The report grid is read from row 1 to RowCount, with columns 1 to 3 joined by single
			// spaces, e.g. "LEGACY.inp Data file Succeeded".
			Stingray.Grid.GridControl grid = Field<Stingray.Grid.GridControl>(Field<object>(wizard, "apedDataConversionReportCtl1"), "gridControl1");
			List<string> rows = new List<string>();
			for (int r = 1; r <= grid.RowCount; r++)
				rows.Add(grid[r, 1].Style.Value + " " + grid[r, 2].Style.Value + " " + grid[r, 3].Style.Value);
			return rows;
		}

		/// <summary>
		/// All unary values of one compound in one databank, the compound being looked up by its
		/// NAME identifier.
		/// </summary>
		private static ICollection Values(IDatabase db, IDatabank databank, string compound)
		{
			ICollection values = null;
			((ISupportsPropertyValues)db).PropertyValueManager.GetAllUnaryPropertyValues(databank, compound, "NAME", ref values);
			return values;
		}

		/// <summary>
		/// Returns element 0 of the double array of the first value whose property has the given
		/// name, e.g. 184.55 for ETHANE and TB. No such value raises ArgumentException naming both.
		/// </summary>
		private static double Value(IDatabase db, IDatabank databank, string compound, string property)
		{
			foreach (IPropertyValue value in Values(db, databank, compound))
				if (value.Property.Name == property)
					return ((double[])value.Value)[0];
			throw new ArgumentException(compound + " has no " + property);
		}
		#endregion

		[Fact]
		public void NewDatabaseWithLegacyDataFiles()
		{
			string name = NewName();
			// The data file defines a databank with a description, one compound with formula and
			// CAS number, a second by name only, and a TB report block whose rows pair a compound
			// name with a value.
			string data = Write("LEGACY.inp", "DATABANK MYBANK \"Legacy data\"\nCOMPOUND METHANE CH4 74-82-8\nCOMPOUND ETHANE\n"
				+ "Report for TB (SI Units) from MYBANK in X\nMETHANE 111.66\nETHANE 184.55\n");
			List<string> report;
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				List<string> boxes = ImportIntoNewDatabase(start, name, data, out report);
				Assert.Empty(boxes);
				Assert.Equal(new[] { "LEGACY.inp Data file Succeeded" }, report);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal("Legacy data", banks["MYBANK"].Description);
				Assert.Equal(184.55, Value(db, banks["MYBANK"], "ETHANE", "TB"));
				ICompoundManager compounds = ((ISupportsCompounds)db).CompoundManager;
				ICompound byName = null, byCas = null;
				IIdentifier nameId = null, cas = null;
				compounds.GetIdentifier("NAME", ref nameId);
				compounds.GetIdentifier("CASRN", ref cas);
				compounds.GetCompound("METHANE", nameId, ref byName);
				compounds.GetCompound("74-82-8", cas, ref byCas);
				// Equal ids show that the CAS number on the COMPOUND line became an identifier of
				// the same compound, not a separate compound.
				Assert.Equal(byName.Id, byCas.Id);
				// The new databank also appears in the start's tree under the database's Databanks
				// node.
				Assert.NotNull(Node(Node(Node(start.Tree.Nodes[0].Nodes, name).Nodes, "Databanks").Nodes, "MYBANK"));
				start.Close();
			}
		}

		[Fact]
		public void NewDatabaseTakesAValuesOnlyFileWithBinaryAndPairValues()
		{
			string name = NewName();
			// In the NRTL block the header names five columns, and the row WATER ETHANOL 3.5 -0.8
			// -586 246 0.3 fills AIJ, AJI, BIJ, BJI, CIJ, so element 2 is -586. The quoted "NA+
			// CL-" counts as one name, so in the GMELCC row element 1 is -4.5.
			string data = Write("VALUES.dat", "DATABANK BANK\nReport for TB (SI Units) from BANK in X\nWATER 373.15\n\n"
				+ "Report for NRTL (SI Units) from BANK in X\n\nCOMPONENT AIJ AJI BIJ BJI CIJ\nWATER ETHANOL 3.5 -0.8 -586 246 0.3\n\n"
				+ "Report for GMELCC (SI Units) from BANK in X\n\"NA+ CL-\" WATER 8.9 -4.5\n");
			List<string> report;
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				List<string> boxes = ImportIntoNewDatabase(start, name, data, out report);
				Assert.Empty(boxes);
				Assert.Equal(new[] { "VALUES.dat Data file Succeeded" }, report);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(373.15, Value(db, banks["BANK"], "WATER", "TB"));
				IPropertyValueManager manager = ((ISupportsPropertyValues)db).PropertyValueManager;
				ICollection databanks, compounds1, compounds2, properties, binary = null, pair = null;
				// Null filters ask for every binary value in the database, and Assert.Single
				// requires exactly one, so the NRTL row was stored once.
				manager.GetAllBinaryPropertyValues(null, null, null, null, null, out databanks, out compounds1, out compounds2, out properties, true, out binary);
				IPropertyValue nrtl = (IPropertyValue)Assert.Single(binary);
				Assert.Equal(new object[] { "WATER", "ETHANOL", -586.0 }, new object[] { nrtl.Compound.Compound1Name, nrtl.Compound.Compound2Name, ((double[])nrtl.Value)[2] });
				// Pair values are read separately from binary ones. Since each list must hold
				// exactly one value, the GMELCC row has to land here and not among the binary
				// values.
				manager.GetAllPairPropertyValues(null, null, null, null, null, ref databanks, ref compounds1, ref compounds2, ref properties, true, ref pair);
				IPropertyValue gmelcc = (IPropertyValue)Assert.Single(pair);
				Assert.Equal(new object[] { "NA+ CL-", "WATER", -4.5 }, new object[] { gmelcc.Compound.Compound1Name, gmelcc.Compound.Compound2Name, ((double[])gmelcc.Value)[1] });
				start.Close();
			}
		}

		[Fact]
		public void NewDatabaseFromDataTransferScript()
		{
			string name = NewName();
			string script = Write("MOVE.aprdts", "DATABANK SCRIPTED\nReport for MW (SI Units) from SCRIPTED in SOURCE\nWATER 18.015\n");
			List<string> report = null;
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => RunMenu<ApedDatabasesWizardForm>(start, "&Database", "&New database...", wizard =>
				{
					object import = NewDatabasePages(wizard, name, true);
					// The script route's file dialog has *.aprdts as the pattern of its last
					// filter.
					Assert.EndsWith("|*.aprdts", Field<OpenFileDialog>(import, "openFileDialog1").Filter);
					PickFiles(import, 1, script);
					// Once the script is listed, Browse is expected to be disabled.
					Assert.False(Field<Button>(import, "buttonBrowse").Enabled);
					report = RunToReport(wizard, import);
					Press(wizard, "buttonCancel");
				}));
				Assert.Empty(boxes);
				// Scripts are reported as Data transfer file, data files as Data file.
				Assert.Equal(new[] { "MOVE.aprdts Data transfer file Succeeded" }, report);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(18.015, Value(db, banks["SCRIPTED"], "WATER", "MW"));
				start.Close();
			}
		}

		[Fact]
		public void ExistingDatabaseImportMergedIntoTheSelectedDatabank()
		{
			string name = NewName();
			string data = Write("MORE.dat", "DATABANK OTHER\nReport for TB (SI Units) from OTHER in X\nBENZENE 353.2\n");
			string dippr = Write("dippr.mdb", "COMPONENT 7 BENZENE\nNOTE 7 TB measured at 1 atm\nERROR 7 TB 0.5\n");
			using (ApedManagerForm start = StartWithDatabase(name, "BANK1"))
			{
				// Selecting the BANK1 node makes it the target: the data file's OTHER databank is
				// not created and its rows merge into BANK1.
				start.Tree.SelectedNode = Node(Node(Node(start.Tree.Nodes[0].Nodes, name).Nodes, "Databanks").Nodes, "BANK1");
				List<string> report = null;
				// Starts true, so Assert.False below shows the wizard itself left
				// bDatabanksChanged false.
				bool changed = true;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => RunMenu<ApedDatabanksWizardForm>(start, "Data&banks", "&Add, import or clone databanks...", wizard =>
				{
					object import = ImportPage(wizard, false);
					// Filter 2 is used for the data file and filter 4 for the DIPPR file; the two
					// picks add to one list.
					PickFiles(import, 2, data);
					PickFiles(import, 4, dippr);
					// The conversion asks which databanks take the DIPPR data.
					Focus(import, "textBoxDestination");
					// The destination is the test folder with a trailing separator, and both logs
					// checked below are expected there.
					Field<TextBox>(import, "textBoxDestination").Text = myFolder + Path.DirectorySeparatorChar;
					// The DIPPR databank form opens during the conversion; the timer selects its
					// first databank and closes it.
					using (OnceOpen(() => OpenForm<ApedDIPPRDatabankForm>() != null, () =>
					{
						ApedDIPPRDatabankForm form = OpenForm<ApedDIPPRDatabankForm>();
						Field<ListBox>(form, "listBoxDatabank").SetSelected(0, true);
						Field<Button>(form, "buttonClose").PerformClick();
					}))
						report = RunToReport(wizard, import);
					Press(wizard, "buttonCancel");
					changed = wizard.bDatabanksChanged;
				}));
				Assert.Empty(boxes);
				Assert.Equal(new[] { "MORE.dat Data file Succeeded", "dippr.mdb DIPPR data Succeeded" }, report);
				Assert.False(changed);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Null(banks["OTHER"]);
				// The first BENZENE value in BANK1 is taken as TB. The DIPPR lines for component 7
				// attach to it the note text after the property name and the error 0.5, kept as a
				// string.
				IPropertyValue tb = (IPropertyValue)new ArrayList(Values(db, banks["BANK1"], "BENZENE"))[0];
				Assert.Equal(353.2, ((double[])tb.Value)[0]);
				Assert.Equal("measured at 1 atm", tb.Notes);
				Assert.Equal("0.5", tb.Uncertainty);
				Assert.Contains("Import finished", File.ReadAllText(Path.Combine(myFolder, "DataConversion.log")));
				Assert.Contains("MORE.dat", File.ReadAllText(Path.Combine(myFolder, "DataConversionTime.log")));

				// The DIPPR dialog closed without a databank: the data file is still imported and the run reaches its report.
				string later = Write("LATER.dat", "DATABANK LATER\nReport for TB (SI Units) from LATER in X\nTOLUENE 383.8\n");
				// The database node, not a databank, is selected this time, so LATER.dat creates
				// its own LATER databank.
				start.Tree.SelectedNode = Node(start.Tree.Nodes[0].Nodes, name);
				// The handler chooses nothing; a single box and a report with only LATER.dat are
				// expected.
				boxes = TestEnvironment.WithModal<ApedDIPPRDatabankForm>(() => report = ImportIntoDatabanks(start, import =>
				{
					PickFiles(import, 2, later);
					PickFiles(import, 4, dippr);
				}), form => { });
				Assert.Contains("There is no databank available for converting DIPPR Access database.", Assert.Single(boxes));
				Assert.Equal(new[] { "LATER.dat Data file Succeeded" }, report);
				db.EnumerateDatabanks(out banks);
				Assert.Equal(383.8, Value(db, banks["LATER"], "TOLUENE", "TB"));
				start.Close();
			}
		}

		[Fact]
		public void ListFilesImportTheFilesTheyInclude()
		{
			string name = NewName();
			Write("LISTED.inp", "DATABANK LISTED\nReport for TB (SI Units) from LISTED in X\nMETHANE 111.66\n");
			Write("struct.mdb", "DATABANK STRUCT\nCOMPOUND ETHANE\n");
			Write("dippr.mdb", "COMPONENT 7 BENZENE\n");
			Write("citations.mdb", "CITATION 7\n");
			// A system list: its first Access file is imported with the list, the second is DIPPR
			// data and the third citations, for which no databank is named here.
			string system = Write("apvxx.lst", "set aptop=" + myFolder + "\ninclude \"%aptop%/LISTED.inp\"\n"
				+ "include \"%aptop%/struct.mdb\"\ninclude \"%aptop%/dippr.mdb\"\ninclude \"%aptop%/citations.mdb\"\n");
			using (ApedManagerForm start = StartWithDatabase(name, "BANK1"))
			{
				start.Tree.SelectedNode = Node(start.Tree.Nodes[0].Nodes, name);
				List<string> report = null;
				// Filter 3 is used for list files, and the whole list is reported as one row under
				// the list's name.
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => report = ImportIntoDatabanks(start, import => PickFiles(import, 3, system)));
				Assert.Contains("There is no databank available for converting Citation Access database.", Assert.Single(boxes));
				Assert.Equal(new[] { "apvxx.lst Data file Succeeded" }, report);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(111.66, Value(db, banks["LISTED"], "METHANE", "TB"));
				Assert.NotNull(banks["STRUCT"]);

				// An apvxx1 list is not rewritten: each file it includes is imported on its own.
				Write("LATER.inp", "DATABANK LATER\nReport for TB (SI Units) from LATER in X\nETHANE 184.55\n");
				string bare = Write("apvxx1.lst", "set aptop=" + myFolder + "\ninclude \"%aptop%/LATER.inp\"\n");
				boxes = TestEnvironment.AnswerMessageBoxes(() => report = ImportIntoDatabanks(start, import => PickFiles(import, 3, bare)));
				Assert.Empty(boxes);
				// Unlike apvxx.lst above, the report row carries the included file's own name.
				Assert.Equal(new[] { "LATER.inp Data file Succeeded" }, report);
				db.EnumerateDatabanks(out banks);
				Assert.Equal(184.55, Value(db, banks["LATER"], "ETHANE", "TB"));
				start.Close();
			}
		}

		[Fact]
		public void ExistingDatabaseImportsDataTransferScript()
		{
			string name = NewName();
			string script = Write("MOVE.aprdts", "DATABANK MOVED \"From elsewhere\"\nCOMPOUND TOLUENE\n"
				+ "Report for TB (SI Units) from MOVED in SOURCE\nTOLUENE 383.8\n");
			using (ApedManagerForm start = StartWithDatabase(name, "BANK1"))
			{
				start.Tree.SelectedNode = Node(start.Tree.Nodes[0].Nodes, name);
				List<string> report = null;
				// Set only by the driver, so Assert.True below shows the wizard reported changed
				// databanks.
				bool changed = false;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => RunMenu<ApedDatabanksWizardForm>(start, "Data&banks", "&Add, import or clone databanks...", wizard =>
				{
					object import = ImportPage(wizard, true);
					// Filter 1 on the clone route lists the script.
					PickFiles(import, 1, script);
					// The focus leaves the page once before Finish (as Tab does); each time the page packs its files again.
					Focus(import, "listBoxDFMSFiles");
					Focus(wizard, "buttonFinish");
					report = RunToReport(wizard, import);
					Press(wizard, "buttonCancel");
					changed = wizard.bDatabanksChanged;
				}));
				Assert.Empty(boxes);
				Assert.Equal(new[] { "MOVE.aprdts Data transfer file Succeeded" }, report);
				// A script that creates a databank marks the databanks changed, unlike the merge
				// into a selected databank in the earlier test.
				Assert.True(changed);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(383.8, Value(db, banks["MOVED"], "TOLUENE", "TB"));
				// BANK1 holds no TOLUENE value, so the script's values went only to MOVED.
				Assert.Empty(Values(db, banks["BANK1"], "TOLUENE"));
				Assert.NotNull(Node(Node(Node(start.Tree.Nodes[0].Nodes, name).Nodes, "Databanks").Nodes, "MOVED"));
				start.Close();
			}
		}

		[Fact]
		public void FatalErrorEndsTheRunAtTheUnreadableFileAndKeepsWhatWentBefore()
		{
			string name = NewName();
			// The A_, B_, C_ prefixes follow the pick order good, broken, later; B_BROKEN.inp
			// holds control characters after its DATABANK line.
			string good = Write("A_GOOD.inp", "DATABANK GOOD\nReport for TB (SI Units) from GOOD in X\nMETHANE 111.66\n");
			string bad = Write("B_BROKEN.inp", "DATABANK BROKEN\0\0\u0001\u0002");
			string later = Write("C_LATER.inp", "DATABANK LATER\nCOMPOUND ETHANE\n");
			using (ApedManagerForm start = StartWithDatabase(name, "BANK1"))
			{
				start.Tree.SelectedNode = Node(start.Tree.Nodes[0].Nodes, name);
				List<string> report = null;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => report = ImportIntoDatabanks(start, import => PickFiles(import, 1, good, bad, later)));
				Assert.Single(boxes);
				Assert.StartsWith("APED Fatal Error", boxes[0]);
				Assert.Contains("resume data conversion", boxes[0]);
				// Only the file before the broken one is reported and imported. LATER is never
				// created, so the run stops at the fatal file and keeps the earlier work.
				Assert.Equal(new[] { "A_GOOD.inp Data file Succeeded" }, report);
				IDatabase db = ((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(111.66, Value(db, banks["GOOD"], "METHANE", "TB"));
				Assert.Null(banks["LATER"]);
				start.Close();
			}
		}

		[Fact]
		public void ErrorsInRowsAreLoggedAndTheRestIsImported()
		{
			string name = NewName();
			// ETHANE hot is a row with no number in place of the value, and the other TB rows are
			// well formed.
			string data = Write("ROWS.inp", "DATABANK ROWS\nReport for TB (SI Units) from ROWS in X\nMETHANE 111.66\nETHANE hot\nPROPANE 231.1\n\n"
				+ "Report for XYZ (SI Units) from ROWS in X\nMETHANE 1\nETHANE 2\n");
			// As a progress page the user cancelled earlier in the session leaves it.
			ApedGlobal.bAbort = true;
			// Even with the abort flag already set, the run still reaches its report, so a flag
			// left from an earlier cancel does not stop a new run before it starts.
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				List<string> report;
				List<string> boxes = ImportIntoNewDatabase(start, name, data, out report);
				Assert.Single(boxes);
				Assert.StartsWith("APED Error Error(s) are catched in input file(s).", boxes[0]);
				// The row errors mark the whole file Failed in the report and raise exactly one
				// error box.
				Assert.Equal(new[] { "ROWS.inp Data file Failed" }, report);
				start.Close();
			}
		}
	}
}
