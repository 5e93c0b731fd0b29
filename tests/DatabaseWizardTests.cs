/*
 * Walks the new-database wizard, the register and delete commands and the clone options of the
 * manager form as a user would, and checks the resulting databases, tree nodes and stored
 * registration. Buttons are pressed through Press, which raises MouseEnter, focuses and clicks,
 * and options are picked through Choose, which accepts only enabled ones. Message boxes raised
 * along the way are collected by AnswerMessageBoxes, so each test can assert how many appeared and
 * what they said. NewSource builds a registered database with one databank, compound and TC value,
 * which the clone tests copy and read back with PureValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	public class DatabaseWizardTests
	{
		public DatabaseWizardTests()
		{
			// xUnit makes a new instance for every test, so the environment check and the pointer
			// move run before each one.
			TestEnvironment.Ensure();
			// The pointer rests in a corner, off every window: a window that opens under it would
			// get MouseEnter, and the pages' MouseEnter handlers switch their input checks off.
			Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
		}

		#region Helpers
		private static string NewName()
		{
			// W plus eight upper-case hex digits gives a nine-character name, like the names in
			// the other tests.
			return "W" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
		}

		/// <summary>A button as a user presses it with the mouse: pointer in, focus, click.</summary>
		private static void Press(object owner, string button)
		{
			// OnMouseEnter is protected on Control, so it is invoked by reflection to run the
			// button's MouseEnter handlers as a real pointer would, before Focus and Click.
			typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Field<Button>(owner, button), new object[] { EventArgs.Empty });
			Focus(owner, button);
			Click(owner, button);
		}

		/// <summary>Picks an option as a user can: only an enabled one.</summary>
		private static void Choose(object page, string radio)
		{
			RadioButton button = Field<RadioButton>(page, radio);
			// Fails with the option's name as message if it is disabled, since a user could not
			// pick it.
			Assert.True(button.Enabled, radio);
			button.Checked = true;
		}

		/// <summary>A registered source database: databank BANKA holding WATER with a TC value.</summary>
		private static SqlServerDatabase NewSource(ApedManagerForm start)
		{
			string name = NewName();
			IDatabase created;
			// Created with an empty creator password.
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "", out created);
			SqlServerDatabase db = (SqlServerDatabase)created;
			IDatabank bank = db.AddDatabank("BANKA", null, "first bank");
			IIdentifier nameId = null;
			ICompound water = null;
			db.CompoundManager.GetIdentifier("NAME", ref nameId);
			db.CompoundManager.AddCompound("WATER", nameId, ref water);
			IProperty tc = null;
			db.AddProperty("TC", "critical temperature", false, PropertyDataType.Float, InteractionType.Unary, CompoundType.Standard, 1,
				null, null, null, false, ref tc);
			IPropertyValue value = null;
			// 647.1 is the TC value that the clone test expects to find copied.
			db.AddPropertyValue(bank, water, tc, new double[] { 647.1 }, null, null, null, null, null, ref value);
			// Registered with the start form so the wizards can list it as a source.
			start.RegisterDatabase(db, "");
			return db;
		}

		/// <summary>First page (choice), then the create page with the new name.</summary>
		private static ApedDatabasesWizardForm StartWizard(ApedManagerForm start, string choice, string name)
		{
			ApedDatabasesWizardForm wizard = start.NewDatabaseWizard();
			wizard.Show();
			Application.DoEvents();
			// The radio name gives the first-page choice; Next leads to the create page, where the
			// new name is typed.
			Choose(Field<object>(wizard, "apedDatabasesFirstCtl1"), choice);
			Press(wizard, "buttonNext");
			Type(Field<object>(wizard, "apedCreateNewDatabaseCtl1"), "textBoxName", name);
			return wizard;
		}

		/// <summary>Source page: the source picked from the server's list; then the options page.</summary>
		private static void PickSource(ApedDatabasesWizardForm wizard, string source)
		{
			Press(wizard, "buttonNext");
			// The source list is focused so that it is filled, the source is picked and Next leads
			// to the options page.
			object page = Field<object>(wizard, "apedSourceDatabaseCtl1");
			Focus(page, "comboBoxDatabase");
			Field<ComboBox>(page, "comboBoxDatabase").SelectedItem = source;
			Press(wizard, "buttonNext");
		}

		/// <summary>Waits for the job, opens the report and closes the wizard from it.</summary>
		private static void ReportAndClose(Form wizard)
		{
			Button cancel = Field<Button>(wizard, "buttonCancel");
			// The job is over when Cancel reads Report; one click shows the report and relabels it
			// Close, the next closes the wizard.
			Assert.True(WaitFor(() => cancel.Text == "Report"));
			Click(wizard, "buttonCancel");
			Assert.Equal("Close", cancel.Text);
			Click(wizard, "buttonCancel");
		}

		private static double[] PureValue(IDatabase db, string databank, string compound)
		{
			IDatabankCollection banks;
			db.EnumerateDatabanks(out banks);
			ICollection values = null;
			((ISupportsPropertyValues)db).PropertyValueManager.GetAllUnaryPropertyValues(banks[databank], compound, "NAME", ref values);
			// null when the databank holds no values for the compound under NAME, otherwise the
			// numbers of the first value.
			return values == null || values.Count == 0 ? null : (double[])((IPropertyValue)new ArrayList(values)[0]).Value;
		}

		private static TreeNode DatabaseNode(ApedManagerForm start, string name)
		{
			// Database nodes sit under the tree's first root node; null when none carries the
			// name.
			foreach (TreeNode node in start.Tree.Nodes[0].Nodes)
				if (node.Text == name)
					return node;
			return null;
		}
		#endregion

		[Fact]
		public void NewEmptyDatabase()
		{
			string name = NewName();
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				ApedDatabasesWizardForm wizard = null;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					// Choosing import and finishing without a data file must draw just one box,
					// the offer of an empty database, and the database is created afterwards.
					wizard = StartWizard(start, "radioButtonImportData", name);
					Press(wizard, "buttonNext");
					object security = Field<object>(wizard, "apedDatabaseSecurityCtl1");
					Type(security, "textBoxPassword", "secret");
					Type(security, "textBoxConfirm", "secret");
					Press(wizard, "buttonNext");
					Press(wizard, "buttonFinish");
				});
				Assert.Single(boxes);
				Assert.Contains("Select OK to create an empty database", boxes[0]);
				Assert.Equal(ApedDatabaseWizardCase.CaseOne, wizard.DatabaseWizardCase);
				SqlServerDatabase db = (SqlServerDatabase)((ApedDatabase)start.ApedDatabases[name]).Database;
				IDatabankCollection banks;
				db.EnumerateDatabanks(out banks);
				Assert.Equal(0, banks.Count);
				// The password typed on the security page becomes the creator password.
				Assert.True(db.ConfirmCreatorsPwd("secret"));
				Assert.False(db.ConfirmCreatorsPwd("other"));
				// The new database has no databank nodes.
				Assert.Empty(DatabaseNode(start, name).Nodes[0].Nodes);

				// It has the shipped definitions: Definitions > Properties and parameters shows them.
				start.Tree.SelectedNode = DatabaseNode(start, name);
				List<string> shown = new List<string>();
				// The check runs from a 50 ms timer so that it can act while the menu command is
				// still running; each tick looks for the visible properties form, reads every
				// tab's list of existing properties, then closes the form.
				using (Timer timer = new Timer { Interval = 50 })
				{
					timer.Tick += (s, e) =>
					{
						foreach (Form form in Application.OpenForms)
							if (form is ApedPropertiesAndParametersManagerForm && form.Visible)
							{
								timer.Stop();
								ApedPropertiesAndParametersManagerTabCtl tabs = ((ApedPropertiesAndParametersManagerForm)form).apedPropertiesAndParametersManagerTabCtl1;
								foreach (TabPage page in Field<TabControl>(tabs, "tabControlPropertiesAndParametersManager").TabPages)
								{
									Field<TabControl>(tabs, "tabControlPropertiesAndParametersManager").SelectedTab = page;
									Application.DoEvents();
									ComboBox existing = Field<ComboBox>(Field<object>(tabs, "apedPropertiesAndParametersManager" + page.Text + "Ctl1"), "comboBoxExistingProperties");
									// Each entry is the tab text followed by the combo box items
									// joined by commas.
									shown.Add(page.Text + ":" + string.Join(",", existing.Items.Cast<object>()));
								}
								form.Close();
								return;
							}
					};
					timer.Start();
					start.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(m => m.Text == "De&finitions").DropDownItems[0].PerformClick();
				}
				// The comma right after each colon comes from a first item whose text is empty;
				// the rest are the definitions a new database has.
				Assert.Equal(new[] { "Pure:,CHARGE,MW,TB", "Binary:,HENRY,NRTL", "Pair:,GMELCC" }, shown);
				start.Close();
			}
		}

		[Fact]
		public void NewDatabaseRefusesANameTheServerHolds()
		{
			string unregistered = NewName();
			IDatabase db;
			// Created on the server but not registered with the manager.
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", unregistered, "", "", "", out db);
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				ApedDatabasesWizardForm wizard = null;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					wizard = StartWizard(start, "radioButtonImportData", unregistered);
					Press(wizard, "buttonNext");
				});
				// The refusal keeps the create page up, and the security page is never built.
				Assert.Contains(boxes, text => text.Contains("A database with this name already exists in the server"));
				Assert.True(Field<Control>(wizard, "apedCreateNewDatabaseCtl1").Visible);
				Assert.Null(Field<Control>(wizard, "apedDatabaseSecurityCtl1"));
				wizard.Close();
				start.Close();
			}
		}

		[Fact]
		public void CloneFullDatabase()
		{
			string name = NewName();
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				SqlServerDatabase source = NewSource(start);
				ApedDatabasesWizardForm wizard = null;
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					wizard = StartWizard(start, "radioButtonClone", name);
					// Clone, pick the source, Finish with the default option, then wait for the
					// report.
					PickSource(wizard, source.Alias);
					Press(wizard, "buttonFinish");
					ReportAndClose(wizard);
				});
				Assert.Empty(boxes);
				// Cloning is CaseThree, while the empty database above is CaseOne.
				Assert.Equal(ApedDatabaseWizardCase.CaseThree, wizard.DatabaseWizardCase);
				IDatabase target = ((ApedDatabase)start.ApedDatabases[name]).Database;
				// The TC value and the databank node came along with the clone.
				Assert.Equal(new double[] { 647.1 }, PureValue(target, "BANKA", "WATER"));
				Assert.Equal("BANKA", DatabaseNode(start, name).Nodes[0].Nodes[0].Text);
				start.Close();
			}
		}

		[Fact]
		public void SwitchedOffCloneOptionsStayOff()
		{
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				SqlServerDatabase source = NewSource(start);
				ApedDatabase aped = (ApedDatabase)start.ApedDatabases[source.Alias];
				// The message texts are not checked in this test.
				TestEnvironment.AnswerMessageBoxes(() =>
				{
					ApedDatabasesWizardForm wizard = StartWizard(start, "radioButtonClone", NewName());
					PickSource(wizard, source.Alias);
					object options = Field<object>(wizard, "apedCloneDatabaseOptionsCtl1");
					// For this source only the full-database option is enabled, and the clone
					// options of the compounds and databanks wizards are off as well.
					Assert.True(Field<RadioButton>(options, "radioButtonFullDatabase").Enabled);
					Assert.False(Field<RadioButton>(options, "radioButtonSelectedDatabanks").Enabled);
					Assert.False(Field<RadioButton>(options, "radioButtonSelectedCompounds").Enabled);
					wizard.Close();
					Form compounds = start.CompoundsWizard(aped);
					compounds.Show();
					Application.DoEvents();
					Assert.False(Field<RadioButton>(Field<object>(compounds, "apedCompoundsFirstCtl1"), "radioButtonCloneCompounds").Enabled);
					compounds.Close();
					Form databanks = start.DatabanksWizard(aped);
					databanks.Show();
					Application.DoEvents();
					RadioButton clone = Field<RadioButton>(Field<object>(databanks, "apedDatabanksFirstCtl1"), "radioButtonCloneCompounds");
					Assert.False(clone.Visible || clone.Enabled);
					databanks.Close();
				});
				start.Close();
			}
		}

		[Fact]
		public void RegisterExistingDatabases()
		{
			string picked = NewName(), other = NewName();
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", picked, "", "", "", out db);
			((IDatabankManager)db).AddDatabank("BANKA", null, "first bank");
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", other, "", "", "", out db);
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
				{
					ApedRegisterDatabaseForm form = start.RegisterDatabasesDialog();
					form.Show();
					Application.DoEvents();
					RegisteredDatabaseControl control = form.RegisteredDatabaseControl;
					ListBox list = Field<ListBox>(control, "comboBoxDatabase");
					// The first entries into the list only count (RegisteredDatabaseControl.comboBoxDatabase_Enter).
					for (int i = 0; i < 3 && list.Items.Count == 0; i++)
					{
						// The focus moves off the list to the label and back, up to three times
						// while the list is still empty.
						Focus(control, "lblDatabase");
						Focus(control, "comboBoxDatabase");
					}
					Assert.Contains(other, list.Items.Cast<object>());
					list.SelectedItem = picked;
					// OK registers only the selected database.
					Press(form, "myOKButton");
				});
				Assert.Empty(boxes);
				Assert.True(start.ApedDatabases.ContainsKey(picked));
				Assert.False(start.ApedDatabases.ContainsKey(other));
				Assert.Equal("BANKA", DatabaseNode(start, picked).Nodes[0].Nodes[0].Text);
				start.Close();
			}
			// A new manager form reads the stored registration, so the database node is there
			// again.
			using (ApedManagerForm again = new ApedManagerForm())
				Assert.NotNull(DatabaseNode(again, picked));
		}

		[Fact]
		public void DeleteDatabase()
		{
			string name = NewName();
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "", out db);
			// Registered so that the manager form lists it in its tree.
			DatabaseCollection.Register(name, ".", "", "", name);
			using (ApedManagerForm start = new ApedManagerForm())
			{
				start.Show();
				start.Tree.SelectedNode = DatabaseNode(start, name);
				// The delete command of the first menu acts on the selected node; its one
				// confirmation box is answered Yes.
				ToolStripItem delete = ((ToolStripMenuItem)start.MainMenuStrip.Items[0]).DropDownItems
					.Cast<ToolStripItem>().First(item => item.Text == "&Delete database");
				List<string> boxes = TestEnvironment.AnswerMessageBoxes(() => delete.PerformClick(), DialogResult.Yes);
				Assert.Single(boxes);
				Assert.Null(DatabaseNode(start, name));
				Assert.False(start.ApedDatabases.ContainsKey(name));
				start.Close();
			}
			// The database is gone from the server, and its line, which starts with the name and a
			// tab, from DatabaseCollection.DefaultConfigurationFile.
			Assert.False(new SqlServerDatabase().Connect(name, ".", "", "", name));
			Assert.DoesNotContain(System.IO.File.ReadAllLines(DatabaseCollection.DefaultConfigurationFile), line => line.StartsWith(name + "\t"));
		}
	}
}
