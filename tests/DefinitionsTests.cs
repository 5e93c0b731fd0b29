/*
 * Exercises the definition editors and the pending-change workflow of the manager window:
 * properties and parameters, identifiers and global properties, compound classes, View changes
 * with undo, citations and Submit. NewHost builds each test's database by loading the Definitions
 * text with the converter's Processor and registers it in a new manager window. Dialogs are opened
 * by Menu or a button inside WithDialog, which drives the modal form from a timer, and
 * AnswerMessageBoxes answers and collects the boxes. Edits stay pending in the ApedDatabase until
 * a submit form's OK writes them, after which the tests read definitions and values back through
 * the database's managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using Stingray.Grid;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// Definitions (properties, parameters, identifiers, global properties) and the review, undo,
	/// citation and submit of pending edits, run from the manager's Definitions and Changes menus
	/// and its tree, on databases the tests create.
	/// </summary>
	public class DefinitionsTests
	{
		/// <summary>Units, definitions, a databank and a compound, in the importer's format.</summary>
		private const string Definitions = "DATABANK DB1\nUNITROW TEMP K\nUNITROW PRES Pa\n"
			+ "PROPERTY TC UNARY FLOAT 1 TEMP Critical temperature\nPROPERTY NRTL BINARY FLOAT 4 * NRTL parameters\n"
			+ "PROPERTY COMPCLASS GLOBAL TEXT 1 * Compound class\nCOMPOUND WATER\n";

		/// <summary>
		/// Ensure runs for each test, as xUnit builds a new instance per test.
		/// </summary>
		public DefinitionsTests()
		{
			TestEnvironment.Ensure();
		}

		[Fact]
		public void PropertiesManagerSubmitsNewPureAndBinaryDefinitions()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				// AddDefinitions returns the message boxes shown, and none are expected.
				Assert.Empty(AddDefinitions(host));
				IProperty tc = Property(aped, "MYTC"), nrtl = Property(aped, "MYNRTL");
				// The Scalar type gives one element, and the unit row set in AddDefinitions is
				// stored as TEMP. The T-Dependent binary type gives two elements labelled aij and
				// bij.
				Assert.Equal(new object[] { "My critical temperature", InteractionType.Unary, 1, true, "TEMP" },
					new object[] { tc.Description, tc.InteractionType, tc.ElementCount, tc.Status, tc.UnitsTypeList[0].UnitRowName });
				Assert.Equal(new object[] { InteractionType.Binary, 2, "aij,bij" },
					new object[] { nrtl.InteractionType, nrtl.ElementCount, string.Join(",", nrtl.LabelList) });
				// The manager's own lists in ApedDatabase are updated too, keyed by name.
				Assert.True(((SortedList)aped.UnaryProperties).ContainsKey("MYTC"));
				Assert.True(((SortedList)aped.BinaryParameters).ContainsKey("MYNRTL"));
			}
		}

		[Fact]
		public void PropertiesManagerRefusesTakenNamesChangesAndRemoves()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				AddDefinitions(host);
				// Every box is answered Yes and collected, and the refusals checked below are
				// among them.
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
					WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
					{
						ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
						Control pure = Tab(tabs, "Pure"), binary = Tab(tabs, "Binary");
						// TC is a pure property in Definitions, so adding it as a binary parameter
						// is refused. NEWP is accepted here, then refused on the Pure tab while it
						// is only pending.
						Add(binary, "TC", "Taken by a property", "T-Dependent");
						Add(binary, "NEWP", "New parameter", "T-Dependent");
						// Tab is called again to bring the Pure page to the front before its
						// editor is used.
						pure = Tab(tabs, "Pure");
						Add(pure, "NEWP", "Taken by a pending parameter", "Scalar");
						Add(pure, "NAME", "Taken by an identifier", "Scalar");
						// Selecting an existing property and then pressing Change or Remove acts
						// on that property; both changes stay pending until the submit form's OK.
						Field<ComboBox>(pure, "comboBoxExistingProperties").SelectedItem = "MYTC";
						Field<TextBox>(pure, "textBoxDescription").Text = "Changed critical temperature";
						Click(pure, "buttonChange");
						binary = Tab(tabs, "Binary");
						Field<ComboBox>(binary, "comboBoxExistingProperties").SelectedItem = "MYNRTL";
						Click(binary, "buttonRemove");
						WithDialog<ApedSubmitForm>(() => Click(tabs, "buttonOK"), submit => Click(submit, "buttonOK"));
					}), DialogResult.Yes);
				// Each refusal names the kind that already holds the name: a pure property, a
				// pending binary parameter, an identifier.
				Assert.Contains(boxes, b => b.Contains("TC already exists as Pure Property"));
				Assert.Contains(boxes, b => b.Contains("NEWP already exists as Binary Parameter"));
				Assert.Contains(boxes, b => b.Contains("NAME already exists as Identifier"));
				// The refused names leave the database as it was: there is no NAME property, and
				// TC's description is unchanged.
				Assert.Null(Property(aped, "NAME"));
				Assert.Equal("Critical temperature", Property(aped, "TC").Description);
				Assert.Equal(InteractionType.Binary, Property(aped, "NEWP").InteractionType);
				Assert.Equal("Changed critical temperature", Property(aped, "MYTC").Description);
				Assert.Null(Property(aped, "MYNRTL"));
			}
		}

		[Fact]
		public void PropertiesManagerStoresAChangedUnitRow()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				AddDefinitions(host);
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
					WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
					{
						ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
						Control pure = Tab(tabs, "Pure");
						Field<ComboBox>(pure, "comboBoxExistingProperties").SelectedItem = "MYTC";
						// Only the unit row changes; the description entered earlier is expected
						// to stay.
						Field<ComboBox>(pure, "comboBoxUnits").SelectedItem = "PRES";
						Click(pure, "buttonChange");
						WithDialog<ApedSubmitForm>(() => Click(tabs, "buttonOK"), submit => Click(submit, "buttonOK"));
					})));
				IProperty mytc = Property(aped, "MYTC");
				Assert.Equal(new object[] { "My critical temperature", "PRES" }, new object[] { mytc.Description, mytc.UnitsTypeList[0].UnitRowName });
			}
		}

		[Fact]
		public void IdentifiersManagerSubmitsIdentifierGlobalPropertyAndCompoundClass()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				// AddIdentifierDefinitions submits an identifier, a global property and one
				// compound class, and no box is expected.
				Assert.Empty(AddIdentifierDefinitions(host));
				IIdentifier formula = null;
				((ISupportsCompounds)aped.Database).CompoundManager.GetIdentifier("FORMULA", ref formula);
				Assert.Equal("Molecular formula", formula.Description);
				// Choosing Single value in the elements box makes an identifier that does not
				// allow multiples.
				Assert.False(formula.AllowMultiples);
				IProperty family = Property(aped, "FAMILY");
				Assert.True(family.IsGlobal);
				Assert.Equal("Chemical family", family.Description);
				ICollection classes = null;
				((ISupportsProperties)aped.Database).PropertyManager.GetPropertyEnumerations("COMPCLASS", ref classes);
				// ALCOHOL joins ALKANE and AROMATIC from NewHost, while KETONE, cancelled in its
				// dialog, is absent.
				Assert.Equal(new object[] { "ALCOHOL", "ALKANE", "AROMATIC" }, new ArrayList(classes).ToArray());
			}
		}

		[Fact]
		public void IdentifiersManagerRefusesTakenNameShowsFreeTextAndRemoves()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				AddIdentifierDefinitions(host);
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
					WithDialog<ApedIdentifiersAndGlobalPropertiesManagerForm>(() => Menu(host, "Identifiers and global properties"), form =>
					{
						Control ids = form.apedIdentifiersAndGlobalPropertiesManagerCtl1;
						// TC is taken by a pure property, so this identifier is refused.
						Fill(ids, "TC", "Taken by a property", "Identifier");
						Field<ComboBox>(ids, "comboBoxElements").SelectedItem = "Single value";
						Click(ids, "buttonAdd");
						Field<ComboBox>(ids, "comboBoxExistingProperties").SelectedItem = "FAMILY";
						// Selecting the global property FAMILY shows Multiple values in the
						// elements box.
						Assert.Equal("Multiple values", Field<ComboBox>(ids, "comboBoxElements").Text);
						Field<ComboBox>(ids, "comboBoxExistingProperties").SelectedItem = "FORMULA";
						Assert.True(Field<Button>(ids, "buttonChange").Enabled);
						// Remove acts on the selected FORMULA. After the submit it is gone, while
						// FAMILY stays.
						Click(ids, "buttonRemove");
						WithDialog<ApedSubmitForm>(() => Click(ids, "buttonOK"), submit => Click(submit, "buttonOK"));
					}), DialogResult.Yes);
				Assert.Contains(boxes, b => b.Contains("TC already exists as Pure Property"));
				IIdentifier formula = null, taken = null;
				((ISupportsCompounds)aped.Database).CompoundManager.GetIdentifier("FORMULA", ref formula);
				((ISupportsCompounds)aped.Database).CompoundManager.GetIdentifier("TC", ref taken);
				Assert.Null(formula);
				Assert.Null(taken);
				Assert.NotNull(Property(aped, "FAMILY"));
			}
		}

		[Fact]
		public void IdentifiersManagerListsTheGlobalPropertiesOfA2006Database()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				// SetInfo is non-public, so it is invoked through reflection to mark the database
				// as version 2006 before the dialog opens.
				typeof(SqlServerDatabase).GetMethod("SetInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aped.Database, new object[] { "DatabaseVersion", "2006" });
				WithDialog<ApedIdentifiersAndGlobalPropertiesManagerForm>(() => Menu(host, "Identifiers and global properties"), form =>
				{
					// COMPCLASS must be listed among the existing properties for such a database.
					Assert.Contains("COMPCLASS", Field<ComboBox>(form.apedIdentifiersAndGlobalPropertiesManagerCtl1, "comboBoxExistingProperties").Items.Cast<object>());
					form.Close();
				});
			}
		}

		[Fact]
		public void PropertiesNodeListsTheDefinitions()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				AddDefinitions(host);
				TreeNode database = Find(host.Tree.Nodes[0].Nodes, aped.Name);
				host.Tree.SelectedNode = Find(database.Nodes, "Properties and parameters");
				ApedPropertiesAndParametersTabCtl view = Assert.IsType<ApedPropertiesAndParametersTabCtl>(host.View);
				// Each row is compared as its cell texts separated by '|'. TC, from Definitions,
				// reads TC|Critical temperature|K||System, and MYTC, added by the user, reads
				// MYTC|My critical temperature|K|A|User.
				List<string> pure = Rows(Field<GridControl>(Field<Control>(view, "apedPropertiesAndParametersPureCtl1"), "gridControl1"));
				Assert.Contains("TC|Critical temperature|K||System", pure);
				Assert.Contains("MYTC|My critical temperature|K|A|User", pure);
				// The binary tab is selected before its grid is read.
				Field<TabControl>(view, "tabControl1").SelectedTab = Field<TabPage>(view, "tabPageBinary");
				string binary = string.Join("\n", Rows(Field<GridControl>(Field<Control>(view, "apedPropertiesAndParametersBinaryCtl1"), "gridControl1")));
				Assert.Contains("NRTL", binary);
				Assert.Contains("MYNRTL", binary);
				// A database without definitions shows no page.
				view.SetTabPages(false, false, false, false);
				Assert.Empty(Field<TabControl>(view, "tabControl1").TabPages);
			}
		}

		[Fact]
		public void ChangesAreUndoneSavedReviewedAndSubmitted()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				string reviewed = null;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					// First session: MYTC is added and then undone through View changes with every
					// row selected, MYTB is added, and Save keeps it pending without submitting.
					WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
					{
						ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
						Control pure = Tab(tabs, "Pure");
						Add(pure, "MYTC", "My critical temperature", "Scalar");
						WithDialog<ApedViewChangesForm>(() => Click(tabs, "buttonViewChanges"), view =>
						{
							// At this point MYTC is the only pending change, so Select all and
							// Undo leave nothing pending.
							Click(view, "buttonSelectAll");
							Click(view, "buttonUndoSelectedChanges");
						});
						Add(pure, "MYTB", "My boiling temperature", "Scalar");
						Click(tabs, "buttonSave");
					});
					// The View changes menu item then lists only MYTB, and Submit writes it.
					WithDialog<ApedViewChangesForm>(() => Menu(host, "View changes"), view => reviewed = string.Join("\n",
						Rows(Field<GridControl>(Field<Control>(view.apedViewChangesTabCtl1, "apedViewChangesGeneralCtl1"), "gridControl1"))));
					WithDialog<ApedSubmitForm>(() => Menu(host, "Submit changes"), submit => Click(submit, "buttonOK"));
					// With nothing left pending, View changes opens on no tabs.
					WithDialog<ApedViewChangesForm>(() => Menu(host, "View changes"), view =>
						Assert.Empty(Field<TabControl>(view.apedViewChangesTabCtl1, "tabControlViewChanges").TabPages));
				}, DialogResult.Yes);
				Assert.Empty(boxes);
				Assert.Contains("MYTB", reviewed);
				Assert.DoesNotContain("MYTC", reviewed);
				Assert.NotNull(Property(aped, "MYTB"));
				Assert.Null(Property(aped, "MYTC"));
				// After the submit no change is left pending: the list is either null or empty.
				Assert.True(aped.AllChangedProperties == null || ((SortedList)aped.AllChangedProperties).Count == 0);
			}
		}

		[Fact]
		public void ViewChangesUndoesExactlyTheCheckedRows()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				// The Pure node's view is shown, and WATER is handed to it through
				// IFindCompoundLauncher.CompoundsAdded with the databank name set to the
				// database's name.
				host.Tree.SelectedNode = Find(Find(host.Tree.Nodes[0].Nodes, aped.Name).Nodes, "Pure");
				ICompound water = Water(aped);
				((IFindCompoundLauncher)Field<Control>(host.View, "apedPureViewCtl1")).CompoundsAdded(new ArrayList { new DbankCompound { AspenName = "WATER", Compound = water, DatabankName = aped.Name } });
				// Index 1 selects the tab holding the edit control used next.
				Field<TabControl>(host.View, "tabControlPure").SelectedIndex = 1;
				Control edit = Field<Control>(host.View, "apedPureEditCtl1");
				GridControl grid = Field<GridControl>(edit, "gridControl1");
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					// A pure value typed on the Pure node's Edit tab, then two definitions, all saved.
					grid[1, 3].Style.Value = "647.1";
					((MulticastDelegate)typeof(GridControl).GetField("EndEditing", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).DynamicInvoke(grid, new EndEditingEventArgs(1, 3));
					Click(edit, "buttonAdd");
					Click(edit, "buttonSave");
					WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
					{
						ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
						Add(Tab(tabs, "Pure"), "MYTC", "My critical temperature", "Scalar");
						Add(Tab(tabs, "Pure"), "MYTB", "My boiling temperature", "Scalar");
						Click(tabs, "buttonSave");
					});
					WithDialog<ApedViewChangesForm>(() => Menu(host, "View changes"), view =>
					{
						// The Pure tab fills when shown; its row starts unchecked and so stays.
						Control tabs = view.apedViewChangesTabCtl1;
						Field<TabControl>(tabs, "tabControlViewChanges").SelectedTab = Field<TabPage>(tabs, "tabPagePure");
						Field<TabControl>(tabs, "tabControlViewChanges").SelectedTab = Field<TabPage>(tabs, "tabPageGeneral");
						GridControl general = Field<GridControl>(Field<Control>(tabs, "apedViewChangesGeneralCtl1"), "gridControl1");
						// FindIndex returns the 0-based position of the MYTC row, and the +1 turns
						// it into the row number ClickCell takes. Clicking column 1 of that row
						// checks only MYTC.
						TestEnvironment.ClickCell(general, Rows(general).FindIndex(row => row.Contains("|MYTC|")) + 1, 1);
						Click(view, "buttonUndoSelectedChanges");
					});
					WithDialog<ApedSubmitForm>(() => Menu(host, "Submit changes"), submit => Click(submit, "buttonOK"));
				}, DialogResult.Yes);
				Assert.Empty(boxes);
				Assert.Null(Property(aped, "MYTC"));
				Assert.NotNull(Property(aped, "MYTB"));
				ICollection values = null;
				((ISupportsPropertyValues)aped.Database).PropertyValueManager.GetAllUnaryPropertyValues(Databank(aped), "WATER", "NAME", ref values);
				// MYTC is undone, while MYTB and the pure value, both unchecked, are submitted;
				// WATER holds exactly one value, 647.1.
				Assert.Equal(647.1, ((double[])Assert.Single(new List<IPropertyValue>(Cast<IPropertyValue>(values))).Value)[0]);
			}
		}

		[Fact]
		public void SubmitStoresACitationWithItsValue()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				SortedList citations = new SortedList();
				// The citation form works on the SortedList given to it, which the test reads
				// after the form is disposed.
				using (ApedCitationForm form = new ApedCitationForm(citations, aped))
				{
					form.Show();
					Control ctl = Field<Control>(form, "apedCitationCtl1");
					ComboBox name = Field<ComboBox>(ctl, "comboBoxName");
					// OnMouseEnter is protected, so it is invoked through reflection to raise the
					// name box's mouse-enter handling before a name is typed.
					typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
					name.Text = "SMITH2001";
					Field<TextBox>(ctl, "textBoxTitle").Text = "Critical properties of water";
					Field<TextBox>(ctl, "textBoxAuthor").Text = "J. Smith";
					Field<TextBox>(ctl, "textBoxJournal").Text = "J. Chem. Data";
					Click(ctl, "buttonAdd");
					// A name typed while the mouse is elsewhere is taken as well.
					typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
					name.Text = "JONES1999";
					Field<TextBox>(ctl, "textBoxBook").Text = "Steam tables";
					Click(ctl, "buttonAdd");
					// After the two adds, the name box lists both citations in sorted order.
					Assert.Equal(new object[] { "JONES1999", "SMITH2001" }, new ArrayList(name.Items).ToArray());
					Click(form, "buttonOK");
				}
				IDatabank bank = Databank(aped);
				ICompound water = Water(aped);
				// The citation is taken by its name from the SortedList the form filled, then
				// pended with TC = 647.1 for WATER in DB1.
				PendValue(aped, "TC", bank, water, 647.1, (IApedCitation)citations["SMITH2001"]);
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
					WithDialog<ApedSubmitForm>(() => Menu(host, "Submit changes"), submit => Click(submit, "buttonOK")));
				Assert.Empty(boxes);
				ICollection values = null;
				((ISupportsPropertyValues)aped.Database).PropertyValueManager.GetAllUnaryPropertyValues(bank, "WATER", "NAME", ref values);
				IPropertyValue value = Assert.Single(new List<IPropertyValue>(Cast<IPropertyValue>(values)));
				Assert.Equal(647.1, ((double[])value.Value)[0]);
				// The stored value carries the citation's name, title, authors and journal as
				// entered in the form.
				Assert.Equal(new object[] { "SMITH2001", "Critical properties of water", "J. Smith", "J. Chem. Data" },
					new object[] { value.Citation.Name, value.Citation.Title, value.Citation.Authors, value.Citation.Journal });
			}
		}

		[Fact]
		public void SubmitReportsWhatTheDatabaseRefusesAndWritesTheRest()
		{
			ApedDatabase aped;
			using (ApedManagerForm host = NewHost(out aped))
			{
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
					WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
					{
						ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
						// Lower-case tc passes the editor's check but clashes with TC in the
						// database. The submit reports that add as failed and still writes MYTB.
						Add(Tab(tabs, "Pure"), "tc", "Clashes without case", "Scalar");
						Add(Tab(tabs, "Pure"), "MYTB", "My boiling temperature", "Scalar");
						WithDialog<ApedSubmitForm>(() => Click(tabs, "buttonOK"), submit => Click(submit, "buttonOK"));
					}));
				Assert.Contains(boxes, b => b.Contains("Adding tc to " + aped.Name + " is failed"));
				Assert.Equal("Critical temperature", Property(aped, "TC").Description);
				Assert.NotNull(Property(aped, "MYTB"));
				// Nothing stays pending, not even the refused add.
				Assert.True(aped.AllChangedProperties == null || ((SortedList)aped.AllChangedProperties).Count == 0);
			}
		}

		/// <summary>Adds the pure property MYTC and the binary parameter MYNRTL under Definitions and submits them.</summary>
		private static List<string> AddDefinitions(ApedManagerForm host)
		{
			return TestEnvironment.AnswerMessageBoxes(() =>
				WithDialog<ApedPropertiesAndParametersManagerForm>(() => Menu(host, "Properties and parameters"), form =>
				{
					ApedPropertiesAndParametersManagerTabCtl tabs = form.apedPropertiesAndParametersManagerTabCtl1;
					Control pure = Tab(tabs, "Pure");
					// Fill leaves the click to the caller so the unit row can be set first; Add
					// would click before that.
					Fill(pure, "MYTC", "My critical temperature", "Scalar");
					Field<ComboBox>(pure, "comboBoxUnits").SelectedItem = "TEMP";
					Click(pure, "buttonAdd");
					Add(Tab(tabs, "Binary"), "MYNRTL", "My NRTL parameters", "T-Dependent");
					WithDialog<ApedSubmitForm>(() => Click(tabs, "buttonOK"), submit => Click(submit, "buttonOK"));
				}));
		}

		/// <summary>Adds the identifier FORMULA, the global property FAMILY and the compound class ALCOHOL and submits them.</summary>
		private static List<string> AddIdentifierDefinitions(ApedManagerForm host)
		{
			return TestEnvironment.AnswerMessageBoxes(() =>
				WithDialog<ApedIdentifiersAndGlobalPropertiesManagerForm>(() => Menu(host, "Identifiers and global properties"), form =>
				{
					Control ids = form.apedIdentifiersAndGlobalPropertiesManagerCtl1;
					Fill(ids, "FORMULA", "Molecular formula", "Identifier");
					Field<ComboBox>(ids, "comboBoxElements").SelectedItem = "Single value";
					Click(ids, "buttonAdd");
					Fill(ids, "FAMILY", "Chemical family", "Global property");
					Click(ids, "buttonAdd");
					// Change on COMPCLASS opens its class list dialog, and OK there keeps ALCOHOL.
					Field<ComboBox>(ids, "comboBoxExistingProperties").SelectedItem = "COMPCLASS";
					WithDialog<ApedCompClassValuesForm>(() => Click(ids, "buttonChange"), classes =>
					{
						Field<TextBox>(classes, "textBoxClass").Text = "ALCOHOL";
						Click(classes, "buttonAdd");
						Click(classes, "buttonOK");
					});
					// Cancel drops what was added in the dialog.
					WithDialog<ApedCompClassValuesForm>(() => Click(ids, "buttonChange"), classes =>
					{
						Field<TextBox>(classes, "textBoxClass").Text = "KETONE";
						Click(classes, "buttonAdd");
						Click(classes, "buttonCancel");
					});
					// The submit form's OK writes all pending definitions.
					WithDialog<ApedSubmitForm>(() => Click(ids, "buttonOK"), submit => Click(submit, "buttonOK"));
				}));
		}

		/// <summary>
		/// A pending unary value with a citation, recorded in the database's change list as the
		/// pure value editor records one.
		/// </summary>
		private static void PendValue(ApedDatabase aped, string property, IDatabank bank, ICompound compound, double number, IApedCitation citation)
		{
			IApedProperty apedProperty = (IApedProperty)((SortedList)aped.UnaryProperties)[property];
			IApedPropertyValue value = new ApedGUIProperty(property, apedProperty, null, compound, bank).ApedPropertyValue;
			value.Value = new double[] { number };
			// Value, property value and citation are each marked as additions, and
			// GetChangedAttributes turns these marks into the change's attribute list.
			value.bPropertyValue = value.bValue = value.bCitation = ApedChangeType.Add;
			value.Citation = citation;
			ArrayList attributes;
			ApedSharedMethods.GetChangedAttributes(value, out attributes);
			ApedPropertyChange change = new ApedPropertyChange();
			// The key joins the property, databank and compound names; for example, TC, DB1 and
			// WATER give TCDB1WATER.
			change.Key = property + bank.Name + compound.Compound1Name;
			change.PropertyName = property;
			change.Compounds = compound;
			change.DatabankName = bank.Name;
			change.ApedProperty = apedProperty;
			change.Type = ApedPropertyChangeType.Value;
			change.ChangeType = ApedChangeType.Add;
			change.AttributeList = attributes;
			change.Value = value;
			// A new list holding only this change replaces any earlier pending changes.
			aped.AllChangedProperties = new SortedList { { change.Key, change } };
		}

		/// <summary>
		/// A new database with the definitions above (COMPCLASS with two classes), registered in a
		/// new manager window whose tree has its node selected.
		/// </summary>
		private static ApedManagerForm NewHost(out ApedDatabase aped)
		{
			// D followed by 12 hex digits of a GUID, e.g. D1A2B3C4D5E6F, a fresh name for each
			// test.
			string name = "D" + Guid.NewGuid().ToString("N").Substring(0, 12);
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			string file = Path.Combine(TestEnvironment.Root, name + ".dat");
			File.WriteAllText(file, Definitions);
			// The converter's Processor loads the Definitions text, and its log goes beside the
			// input file as the .dat name plus .log.
			BelneLia.APED.APropDataConvertor.Processor processor = new BelneLia.APED.APropDataConvertor.Processor(file + ".log");
			// CreateDBwriter must succeed before ProcessFile can write to the new database.
			Assert.True(processor.CreateDBwriter(db, false));
			string error = null;
			// The returned error text is not checked; later assertions fail if the definitions
			// were not loaded.
			processor.ProcessFile(file, ref error);
			processor.CloseErrorLog();
			IPropertyManager properties = ((ISupportsProperties)db).PropertyManager;
			IProperty compClass;
			properties.GetProperty("COMPCLASS", out compClass);
			// COMPCLASS is given two classes, ALKANE and AROMATIC, which the identifier tests
			// extend.
			properties.UpdatePropertyEnumerations(compClass, new ArrayList { "ALKANE", "AROMATIC" });
			ApedManagerForm host = new ApedManagerForm();
			host.Show();
			// The manager indexes the registered database by db.Alias, and the tree node of that
			// name is selected.
			host.RegisterDatabase(db, "");
			aped = (ApedDatabase)host.ApedDatabases[db.Alias];
			host.Tree.SelectedNode = Find(host.Tree.Nodes[0].Nodes, db.Alias);
			return host;
		}

		/// <summary>
		/// Returns the property, or null for an unknown or removed name, as the tests expect.
		/// </summary>
		private static IProperty Property(ApedDatabase aped, string name)
		{
			IProperty property;
			((ISupportsProperties)aped.Database).PropertyManager.GetProperty(name, out property);
			return property;
		}

		/// <summary>
		/// DB1 is the databank named in Definitions.
		/// </summary>
		private static IDatabank Databank(ApedDatabase aped)
		{
			IDatabankCollection banks;
			aped.Database.EnumerateDatabanks(out banks);
			return banks["DB1"];
		}

		/// <summary>
		/// WATER is looked up by its NAME identifier.
		/// </summary>
		private static ICompound Water(ApedDatabase aped)
		{
			ICompoundManager compounds = ((ISupportsCompounds)aped.Database).CompoundManager;
			IIdentifier name = null;
			ICompound water = null;
			compounds.GetIdentifier("NAME", ref name);
			compounds.GetCompound("WATER", name, ref water);
			return water;
		}

		/// <summary>
		/// Casts lazily, item by item, so an item of the wrong type throws only when it is reached.
		/// </summary>
		private static IEnumerable<T> Cast<T>(IEnumerable items)
		{
			foreach (object item in items)
				yield return (T)item;
		}

		/// <summary>
		/// Unlike a null result, a missing node fails at once with its text in the message.
		/// </summary>
		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
				if (node.Text == text)
					return node;
			throw new ArgumentException("no tree node " + text);
		}

		/// <summary>Shows the tab of the properties manager and returns its editor.</summary>
		private static Control Tab(ApedPropertiesAndParametersManagerTabCtl tabs, string kind)
		{
			// Names are built from kind; for example, Pure selects tabPagePure and returns
			// apedPropertiesAndParametersManagerPureCtl1.
			Field<TabControl>(tabs, "tabControlPropertiesAndParametersManager").SelectedTab = Field<TabPage>(tabs, "tabPage" + kind);
			return Field<Control>(tabs, "apedPropertiesAndParametersManager" + kind + "Ctl1");
		}

		private static void Add(Control editor, string name, string description, string type)
		{
			Fill(editor, name, description, type);
			Click(editor, "buttonAdd");
		}

		private static void Fill(Control editor, string name, string description, string type)
		{
			// Fill only sets the fields. The type is chosen by its item text, e.g. Scalar,
			// T-Dependent, Identifier or Global property.
			Field<TextBox>(editor, "textBoxName").Text = name;
			Field<TextBox>(editor, "textBoxDescription").Text = description;
			Field<ComboBox>(editor, "comboBoxType").SelectedItem = type;
		}

		/// <summary>Clicks the menu item whose text (without '&amp;') starts with the given text.</summary>
		private static void Menu(ApedManagerForm host, string text)
		{
			// Only items directly under a top menu are searched. Ampersands are removed before a
			// prefix match, so "&Properties and parameters..." would match "Properties and
			// parameters", and the first match in menu order is clicked.
			foreach (ToolStripMenuItem menu in host.MainMenuStrip.Items)
				foreach (ToolStripItem item in menu.DropDownItems)
					if (item.Text.Replace("&", "").StartsWith(text))
					{
						item.PerformClick();
						return;
					}
			throw new ArgumentException("no menu item " + text);
		}

		/// <summary>
		/// Runs action; the first form of type T it opens is handed to drive (from a timer, while
		/// the form's modal loop runs) and closed afterwards if still open. Any modal form still
		/// open after ten seconds is closed, so nothing waits for input.
		/// </summary>
		private static void WithDialog<T>(Action action, Action<T> drive) where T : Form
		{
			// failure and seen are shared with the tick handler, which runs on the UI thread
			// inside the modal loop that action opens.
			Exception failure = null;
			bool seen = false;
			int ticks = 0;
			// The timer starts before action because action blocks in the dialog's modal loop
			// until the dialog closes.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// The open forms are copied first because closing a form during the loop would
				// change Application.OpenForms while it is being enumerated.
				foreach (Form form in new List<Form>(Cast<Form>(Application.OpenForms)))
				{
					// ticks grows once for each form looked at on each tick. With one open form it
					// passes 200 after about 200 × 50 ms = 10 s, and with more forms it passes
					// sooner; from then on any modal form is closed.
					if (++ticks > 200 && form.Modal)
						form.Close();
					// Only the first visible form of type T is driven, and seen keeps later ticks
					// and forms from driving again.
					if (!(form is T) || !form.Visible || seen)
						continue;
					// Stopped before drive so that nested dialogs the driver opens cannot start a
					// second drive from this timer.
					timer.Stop();
					seen = true;
					try { drive((T)form); }
					catch (Exception ex) { failure = ex; }
					// A form the driver left open is closed so the blocked action can return; a
					// form already disposed is skipped.
					if (!form.IsDisposed && form.Visible)
						form.Close();
					return;
				}
			};
			timer.Start();
			// The timer is stopped and disposed even when action throws.
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			if (failure != null)
				throw new Exception(typeof(T).Name + ": " + failure.Message, failure);
			// Reached only when the driver did not fail. If no form of type T appeared, the test
			// fails with that type's name.
			Assert.True(seen, typeof(T).Name + " did not open");
		}
	}
}
