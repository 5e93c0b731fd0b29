/*
 * Drives the backup, restore, upgrade, download, update and summary screens of the database
 * administration code through their own forms, the way a user would, and checks what ends up
 * stored. Private controls and flags are reached by reflection through Get and Set, and SQLite
 * files are read directly with Query to see what a backup or a live database file holds. Each test
 * makes its databases under fresh nine-character names from NewName. Pages validate when they lose
 * the focus, so ClickFinish moves the focus onto the button and pumps messages before clicking,
 * and long jobs are awaited with WaitFor on the form's completion or abort flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static BelneLia.APED.Controls.Tests.TestEnvironment;

namespace BelneLia.APED.Controls.Tests
{
	public class DatabaseAdminTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test method, so TestEnvironment.Ensure runs before
		/// each test.
		/// </summary>
		public DatabaseAdminTests()
		{
			TestEnvironment.Ensure();
		}

		/// <summary>
		/// Fills the prefix up to nine characters with upper-case hex digits from a new GUID: "B"
		/// gets eight digits and "SRV" six. A prefix longer than nine characters makes Substring
		/// throw, because the length passed would be negative.
		/// </summary>
		private static string NewName(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 9 - prefix.Length).ToUpperInvariant();
		}

		/// <summary>
		/// Creates the database on the local server "." with "creator" as creator password, the
		/// password the secured-backup test types in later, and fails the test if no database comes
		/// back.
		/// </summary>
		private static IDatabase CreateDatabase(string name)
		{
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			Assert.NotNull(db);
			return db;
		}

		/// <summary>
		/// Reads a non-public instance field by name from the object's runtime type; a misspelled
		/// name gives a null FieldInfo and so a NullReferenceException, and a wrong T an
		/// InvalidCastException.
		/// </summary>
		private static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Writes a non-public instance field; the tests use it to put in a file name as the Browse
		/// dialog would leave it.
		/// </summary>
		private static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
		}

		/// <summary>One value of an SQLite file (a database or a backup of one).</summary>
		private static object Query(string file, string sql)
		{
			// Pooling is off so that no pooled connection keeps the file open after disposal;
			// several tests delete these files right after reading them.
			using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file + ";Pooling=False"))
			{
				c.Open();
				using (Mono.Data.Sqlite.SqliteCommand cmd = c.CreateCommand())
				{
					cmd.CommandText = sql;
					// ExecuteScalar gives the first column of the first row, or null when no row
					// matches; the tests use that null to show that a DatabaseInfo key is absent.
					return cmd.ExecuteScalar();
				}
			}
		}

		/// <summary>Opens the backup wizard (as the host's Database menu does) and picks the database on the first page.</summary>
		private static ApedBackupDatabaseForm OpenBackup(string name, out ApedBackupDatabaseCtl page)
		{
			ApedBackupDatabaseForm form = new ApedBackupDatabaseForm();
			form.Show();
			// The loop moves the focus off the database combo box and back onto it, with
			// ApedGlobal.bCheck cleared so the focus change runs no input checks, up to three
			// times until the new name is listed.
			page = Get<ApedBackupDatabaseCtl>(form, "apedBackupDatabaseCtl1");
			ComboBox databases = Get<ComboBox>(page, "comboBoxDatabase");
			for (int i = 0; i < 3 && !databases.Items.Contains(name); i++)
			{
				ApedGlobal.bCheck = false;
				Get<Button>(form, "buttonCancel").Focus();
				databases.Focus();
				Application.DoEvents();
			}
			// Setting an item the list does not hold leaves no selection, and the asserts on the
			// page that follow fail.
			databases.SelectedItem = name;
			return form;
		}

		/// <summary>Clicks Finish/Next as the user does (the page validates when it loses the focus).</summary>
		private static void ClickFinish(Form form, string button = "buttonFinish")
		{
			Button finish = Get<Button>(form, button);
			// The checks are switched on and the focus put on the button first, so the current
			// page's leave-time checks run before the click as they do for a user; DoEvents lets
			// those focus events be handled.
			ApedGlobal.bCheck = true;
			finish.Focus();
			Application.DoEvents();
			finish.PerformClick();
		}

		[Fact]
		public void BackupWritesTheDatabaseToTheSharedFolder()
		{
			// By default the backup goes to a file in the shared folder named just like the
			// database, with no extension.
			string name = NewName("B");
			IDatabase db = CreateDatabase(name);
			((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			string file = Path.Combine(GlobalControl.sharedFilePath, name);
			ApedBackupDatabaseCtl page;
			using (ApedBackupDatabaseForm form = OpenBackup(name, out page))
			{
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					ClickFinish(form);
					// Either mybComplete or bAbort ends the wait; the assert after the block tells
					// which of the two it was.
					Assert.True(WaitFor(() => Get<bool>(form, "mybComplete") || form.bAbort));
				}));
				Assert.False(form.bAbort);
				form.Close();
			}
			// The backup is an SQLite file holding the databanks; without the security page no
			// AccessDataManager token is written into it.
			Assert.Equal("BANK1", Query(file, "SELECT Name FROM Databank"));
			Assert.Null(Query(file, "SELECT Value FROM DatabaseInfo WHERE Key = 'AccessDataManager'"));
			// Removed first because the wizard refuses a target file that already exists, as
			// BackupRefusesAFileThatExists shows.
			File.Delete(file);
			using (ApedBackupDatabaseForm form = OpenBackup(name, out page))
			{
				Set(page, "backupFileName", file + ".bak");		// a file chosen with Browse
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => { ClickFinish(form); Assert.True(WaitFor(() => Get<bool>(form, "mybComplete") || form.bAbort)); }));
				Assert.False(form.bAbort);
				form.Close();
			}
			// The copy lands in the chosen .bak file.
			Assert.Equal("BANK1", Query(file + ".bak", "SELECT Name FROM Databank"));
		}

		[Fact]
		public void BackupRefusesAFileThatExists()
		{
			// later keeps the first eight characters of name and ends in Z, which a hex digit
			// never is, so it is a second, different nine-character name; for example B1A2B3C4D
			// gives B1A2B3C4Z.
			string name = NewName("B"), later = name.Substring(0, 8) + "Z";
			CreateDatabase(name);
			CreateDatabase(later);
			// A file already named after the first database plays an earlier backup of it.
			File.WriteAllText(Path.Combine(GlobalControl.sharedFilePath, name), "older backup");
			ApedBackupDatabaseCtl page = null;
			ApedBackupDatabaseForm form = null;
			// Picking that database, which OpenBackup does while the form opens, is refused at
			// once with a message naming the file.
			Assert.Contains(TestEnvironment.AnswerMessageBoxes(() => form = OpenBackup(name, out page)),
				t => t.Contains(name + " already exists as a backup file"));
			// After the refusal the page keeps neither a file name nor a database, and another
			// database can still be picked.
			Assert.Equal("", page.BackupFileName);
			Assert.Null(page.Database);
			Get<ComboBox>(page, "comboBoxDatabase").SelectedItem = later;
			Assert.Equal(later, page.Database.Alias);
			form.Close();
			// The existing file is left as it was.
			Assert.Equal("older backup", File.ReadAllText(Path.Combine(GlobalControl.sharedFilePath, name)));
		}

		[Fact]
		public void SecuredBackupNeedsTheCreatorPasswordAndCarriesTheTokensOnlyInTheFile()
		{
			string name = NewName("S");
			IDatabase db = CreateDatabase(name);
			// Read before the backup, to match the OriginalDbId that the secured file carries.
			string identity = ((SqlServerDatabase)db).DatabaseIdentity.ToString();
			string file = Path.Combine(GlobalControl.sharedFilePath, name);
			ApedBackupDatabaseCtl page;
			using (ApedBackupDatabaseForm form = OpenBackup(name, out page))
			{
				Get<CheckBox>(page, "securityCheckBox").Checked = true;
				// With security on, the first page leads to a second one, so the Finish button
				// reads Next.
				Assert.Equal("Next", Get<Button>(form, "buttonFinish").Text);
				Get<TextBox>(page, "pwdTextBox").Text = "wrong";
				Assert.Contains("Incorrect Password.", string.Join("|", TestEnvironment.AnswerMessageBoxes(() => ClickFinish(form))));
				// A wrong creator password stops the wizard before the security page is built, so
				// its field is still null.
				Assert.Null(Get<ApedBackupSecurityCtl>(form, "apedBackupSecurityCtl1"));

				// "creator" is the password CreateDatabase gave this database.
				Get<TextBox>(page, "pwdTextBox").Text = "creator";
				ClickFinish(form);
				ApedBackupSecurityCtl security = Get<ApedBackupSecurityCtl>(form, "apedBackupSecurityCtl1");
				Assert.True(security.Visible);
				Get<CheckBox>(security, "checkBoxDataMgr").Checked = true;
				Get<CheckBox>(security, "checkBoxVendor").Checked = true;
				// Asking for the vendor token with an empty vendor text is refused, and no file is
				// written yet.
				Assert.Contains("Vendor validation string can not be empty.", string.Join("|", TestEnvironment.AnswerMessageBoxes(() => ClickFinish(form))));
				Assert.False(File.Exists(file));

				Get<TextBox>(security, "textBoxVendor").Text = "VENDOR1";
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					ClickFinish(form);
					Assert.True(WaitFor(() => Get<bool>(form, "mybComplete") || form.bAbort));
					// Besides the completion flag, the wait also covers the progress control's
					// worker thread, so the file is read only after that thread has ended.
					System.Threading.Thread worker = Get<System.Threading.Thread>(Get<object>(form, "apedBackupDatabaseProgressCtl1"), "threadProgress");
					Assert.True(WaitFor(() => !worker.IsAlive));
				}));
				form.Close();
			}
			// The secured backup carries the data manager flag, the vendor string and the identity
			// of the database it was taken from.
			Assert.Equal("1", Query(file, "SELECT Value FROM DatabaseInfo WHERE Key = 'AccessDataManager'"));
			Assert.Equal("VENDOR1", Query(file, "SELECT Value FROM DatabaseInfo WHERE Key = 'VendorLicString'"));
			Assert.Equal(identity, Query(file, "SELECT Value FROM DatabaseInfo WHERE Key = 'OriginalDbId'"));
			// The live database file must stay without those tokens: they exist only in the
			// backup.
			string live = SqlServerStandIn.ApedServerHost.DatabaseFile(".", name);
			Assert.Null(Query(live, "SELECT Value FROM DatabaseInfo WHERE Key = 'AccessDataManager'"));
			Assert.Null(Query(live, "SELECT Value FROM DatabaseInfo WHERE Key = 'VendorLicString'"));
			// Removed so that the second run can write the same default file.
			File.Delete(file);
			using (ApedBackupDatabaseForm form = OpenBackup(name, out page))
			{
				Get<CheckBox>(page, "securityCheckBox").Checked = true;
				Get<TextBox>(page, "pwdTextBox").Text = "creator";
				ClickFinish(form);
				Get<CheckBox>(Get<ApedBackupSecurityCtl>(form, "apedBackupSecurityCtl1"), "checkBoxDataMgr").Checked = true;
				// Going back from the security page with data manager access checked, then
				// switching security off, must drop that choice.
				Get<Button>(form, "buttonBack").PerformClick();
				Get<CheckBox>(page, "securityCheckBox").Checked = false;		// security turned off again
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => { ClickFinish(form); Assert.True(WaitFor(() => Get<bool>(form, "mybComplete") || form.bAbort)); }));
				form.Close();
			}
			// No token reaches the file once security was turned off again.
			Assert.Null(Query(file, "SELECT Value FROM DatabaseInfo WHERE Key = 'AccessDataManager'"));
		}

		/// <summary>Opens the start's restore wizard and fills its page: new name, and the file as the Browse dialog returns it.</summary>
		private static ApedRestoreDatabaseForm OpenRestore(BelneLia.APED.Manager.ApedManagerForm host, string name, string file)
		{
			// The host's RestoreDatabaseWizard builds the form; the page's text boxes are filled
			// directly, and restoreFileName is set by reflection in place of the Browse dialog.
			ApedRestoreDatabaseForm form = host.RestoreDatabaseWizard();
			form.Show();
			ApedRestoreDatabaseCtl page = Get<ApedRestoreDatabaseCtl>(form, "apedRestoreDatabaseCtl1");
			Get<TextBox>(page, "textBoxName").Text = name;
			Get<TextBox>(page, "textBoxDestination").Text = file;
			Set(page, "restoreFileName", file);
			return form;
		}

		[Fact]
		public void RestoreCreatesTheDatabaseAndTheHostRegistersIt()
		{
			string source = NewName("R"), name = NewName("R");
			((IDatabankManager)CreateDatabase(source)).AddDatabank("BANK1", null, "first bank");
			string file = Path.Combine(GlobalControl.sharedFilePath, source + ".bak");
			// A backup made directly through ApedServerHost serves as the restore source.
			SqlServerStandIn.ApedServerHost.Backup(".", "", source, file, null);
			using (BelneLia.APED.Manager.ApedManagerForm host = new BelneLia.APED.Manager.ApedManagerForm())
			{
				host.Show();
				ApedRestoreDatabaseForm form = OpenRestore(host, name, file);
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					ClickFinish(form);
					// The restore form has its own public bComplete and bAbort flags, so no
					// reflection is needed here.
					Assert.True(WaitFor(() => form.bComplete || form.bAbort));
				}));
				Assert.False(form.bAbort);
				form.Close();
				// The host lists databases under the first root node of its tree; the restored one
				// must be there with BANK1 as the first child of its first child node, and node
				// stays null, making the assert throw, if the host did not register it.
				TreeNode node = null;
				foreach (TreeNode each in host.Tree.Nodes[0].Nodes)
					if (each.Text == name)
						node = each;
				Assert.Equal("BANK1", node.Nodes[0].Nodes[0].Text);
				host.Close();
			}
		}

		[Fact]
		public void RestoreRefusesAnExistingNameAndAFileThatIsNoBackup()
		{
			string existing = NewName("X"), name = NewName("X");
			CreateDatabase(existing);
			string file = Path.Combine(GlobalControl.sharedFilePath, name + ".txt");
			File.WriteAllText(file, "this is no backup");
			using var host = new BelneLia.APED.Manager.ApedManagerForm();
			ApedRestoreDatabaseForm form = OpenRestore(host, existing, file);
			// An existing database name is refused at Finish, and no database object is made.
			Assert.Contains(TestEnvironment.AnswerMessageBoxes(() => ClickFinish(form)), t => t.Contains("already exists in the server"));
			Assert.Null(form.ApedDatabase);
			form.Close();
			Assert.Contains(TestEnvironment.AnswerMessageBoxes(() =>
			{
				form = OpenRestore(host, name, file);
				ApedRestoreDatabaseCtl page = Get<ApedRestoreDatabaseCtl>(form, "apedRestoreDatabaseCtl1");
				Get<TextBox>(page, "textBoxName").Text = name + "1";		// a tenth character typed
				// The focus goes to Browse with the checks off first; ClickFinish then turns the
				// checks on before moving the focus, and the ten-character name draws the
				// nine-character message.
				ApedGlobal.bCheck = false;
				Focus(page, "buttonBrowse");
				ClickFinish(form);
			}), t => t.Contains("cannot exceed nine characters"));
			Assert.Null(form.ApedDatabase);
			form.Close();

			// A valid new name with a plain text file: the restore starts, fails on the file,
			// aborts and leaves no database on the server.
			form = OpenRestore(host, name, file);
			Assert.Contains(TestEnvironment.AnswerMessageBoxes(() =>
			{
				ClickFinish(form);
				Assert.True(WaitFor(() => form.bComplete || form.bAbort));
			}), t => t.Contains("is incorrectly formed"));
			Assert.True(form.bAbort);
			Assert.False(SqlServerStandIn.ApedServerHost.DatabaseExists(".", name));
		}

		/// <summary>A host with the database registered, its node selected, as the Database menu finds it.</summary>
		private static BelneLia.APED.Manager.ApedManagerForm OpenHost(string name, out ApedDatabase aped)
		{
			// Shows a new host, selects the database's tree node when one carries the name, and
			// looks the database up in the host's ApedDatabases; the caller owns and closes the
			// host.
			BelneLia.APED.Manager.ApedManagerForm host = new BelneLia.APED.Manager.ApedManagerForm();
			host.Show();
			foreach (TreeNode node in host.Tree.Nodes[0].Nodes)
				if (node.Text == name)
					host.Tree.SelectedNode = node;
			aped = (ApedDatabase)host.ApedDatabases[name];
			Assert.NotNull(aped);
			return host;
		}

		[Fact]
		public void UpgradeAddsTheMissingTablesAndRaisesTheVersions()
		{
			string name = NewName("U");
			IDatabase db = CreateDatabase(name);
			((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			// Registered so that a new host lists it in its tree.
			DatabaseCollection.Register(name, ".", "", "", name);
			string file = SqlServerStandIn.ApedServerHost.DatabaseFile(".", name);
			// The live file is made to look older: three reaction tables are dropped and both
			// version values in DatabaseInfo lowered.
			Query(file, "DROP TABLE ReactionConstant; DROP TABLE ReactionSpecies; DROP TABLE Reaction;"
				+ " UPDATE DatabaseInfo SET Value = '2006' WHERE Key = 'DatabaseVersion'; UPDATE DatabaseInfo SET Value = '20' WHERE Key = 'Version'");
			// A login with the dbcreator role; the upgrade page asks for a user name and password,
			// and the wrong password below must fail.
			SqlServerStandIn.ApedServerHost.SetLogin(".", "upgrader1", "secret1", "dbcreator", "");
			ApedDatabase aped;
			using (BelneLia.APED.Manager.ApedManagerForm host = OpenHost(name, out aped))
			{
				ApedUpgradeDatabaseForm failed = new ApedUpgradeDatabaseForm(aped.Database, aped);
				failed.Show();
				Get<TextBox>(Get<ApedUpgradeDatabaseCtl>(failed, "apedUpgradeDatabaseCtl1"), "textBoxUserName").Text = "upgrader1";
				Get<TextBox>(Get<ApedUpgradeDatabaseCtl>(failed, "apedUpgradeDatabaseCtl1"), "textBoxPassword").Text = "wrong";
				Assert.Contains(TestEnvironment.AnswerMessageBoxes(() =>
				{
					ClickFinish(failed);
					// The upgrade runs on the progress page's BackgroundWorker; the wait ends when
					// it is no longer busy, after the failure message has come.
					Assert.True(WaitFor(() => !Get<System.ComponentModel.BackgroundWorker>(Get<object>(failed, "apedUpgradeProgressCtl1"), "backgroundWorker1").IsBusy));
				}), t => t.Contains("Login failed"));
				// After the failed login the button still reads Cancel, not Report.
				Assert.Equal("Cancel", Get<Button>(failed, "buttonCancel").Text);
				failed.Close();
				ApedUpgradeDatabaseForm form = new ApedUpgradeDatabaseForm(aped.Database, aped);
				form.Show();
				ApedUpgradeDatabaseCtl page = Get<ApedUpgradeDatabaseCtl>(form, "apedUpgradeDatabaseCtl1");
				Get<TextBox>(page, "textBoxUserName").Text = "upgrader1";
				Get<TextBox>(page, "textBoxPassword").Text = "secret1";
				Button cancel = Get<Button>(form, "buttonCancel");
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					ClickFinish(form);
					// On success the Cancel button turns into Report; the first click shows the
					// report and relabels it Close, and the second closes the form.
					Assert.True(WaitFor(() => cancel.Text == "Report"));
				}));
				cancel.PerformClick();
				Assert.Equal("Close", cancel.Text);
				// The ApedDatabase still lists BANK1 as its first creation after the upgrade.
				Assert.Equal("BANK1", ((IApedCreation)((ArrayList)aped.Creations)[0]).Name);
				cancel.PerformClick();
				host.Close();
			}
			// Reaction is back in sqlite_master, DatabaseVersion is at least 2007 and Version
			// equals APED_DB_SCHEMA_MAX_RELEASE_NUMBER.
			Assert.Equal(1L, Query(file, "SELECT COUNT(*) FROM sqlite_master WHERE name = 'Reaction'"));
			Assert.True(db.DatabaseVersion >= 2007);
			Assert.Equal(ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER, db.Version);
		}

		/// <summary>A database on a "remote" server: a server folder of its own under the root.</summary>
		private static IDatabase CreateRemoteDatabase(string server, string name)
		{
			// Each server name maps to a folder under ApedServerHost.Root, made before
			// CreateNewDatabase is pointed at that server.
			Directory.CreateDirectory(Path.Combine(SqlServerStandIn.ApedServerHost.Root, server));
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", server, name, "", "", "creator", out db);
			Assert.NotNull(db);
			return db;
		}

		/// <summary>Opens the start's download wizard (OKClicked creates the target) and names the source server.</summary>
		private static ApedDownloadDatabaseForm OpenDownload(BelneLia.APED.Manager.ApedManagerForm host, string server)
		{
			ApedDownloadDatabaseForm form = host.DownloadDatabaseWizard();
			form.Show();
			ApedDownloadSourceDatabaseCtl page = Get<ApedDownloadSourceDatabaseCtl>(form, "apedDownloadSourceDatabaseCtl1");
			// Checks are off so that setting the server text runs none yet; the database list is
			// filled later, when its combo box takes the focus.
			ApedGlobal.bCheck = false;
			Get<ComboBox>(page, "comboBoxServerName").Text = server;
			return form;
		}

		[Fact]
		public void DownloadCopiesARemoteDatabaseToTheLocalServer()
		{
			string server = NewName("SRV"), name = NewName("D");
			((IDatabankManager)CreateRemoteDatabase(server, name)).AddDatabank("BANK1", null, "first bank");
			using var host = new BelneLia.APED.Manager.ApedManagerForm();
			ApedDownloadDatabaseForm form = OpenDownload(host, server);
			ComboBox databases = Get<ComboBox>(Get<Control>(form, "apedDownloadSourceDatabaseCtl1"), "comboBoxDatabase");
			Button cancel = Get<Button>(form, "buttonCancel");
			Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
			{
				// Focusing the list and pumping messages fills it from the remote server before
				// the item is picked.
				databases.Focus();
				Application.DoEvents();
				databases.SelectedItem = name;
				// Next leads on with the page checks on, as ClickFinish does, and OK starts the
				// copy.
				ClickFinish(form, "buttonNext");
				ClickFinish(form, "buttonOK");
				Assert.True(WaitFor(() => cancel.Text == "Report" || form.bAbort));
			}));
			// The first click opens the report, the second closes the form.
			cancel.PerformClick();
			cancel.PerformClick();
			// The downloaded database keeps its remote name, is registered with the host and holds
			// the one databank.
			Assert.True(form.bDatabaseChanged);
			Assert.Equal(name, form.Database.Alias);
			Assert.Equal("BANK1", ((IApedCreation)((ArrayList)form.ApedDatabase.Creations)[0]).Name);
			IDatabankCollection banks;
			((ApedDatabase)host.ApedDatabases[name]).Database.EnumerateDatabanks(out banks);
			Assert.Equal(1, banks.Count);
		}

		[Fact]
		public void DownloadRefusesALocalSourceAndNeverCopiesOverAnExistingLocalDatabase()
		{
			using var host = new BelneLia.APED.Manager.ApedManagerForm();
			ApedDownloadDatabaseForm form = OpenDownload(host, ".");
			ComboBox databases = Get<ComboBox>(Get<Control>(form, "apedDownloadSourceDatabaseCtl1"), "comboBoxDatabase");
			// The server "." is local: entering the database list shows the refusal and leaves the
			// list empty.
			Assert.Contains(TestEnvironment.AnswerMessageBoxes(() => { databases.Focus(); Application.DoEvents(); }),
				t => t.Contains("is a local server. A network server must be selected."));
			Assert.Empty(databases.Items);
			form.Close();

			string server = NewName("SRV"), name = NewName("D");
			((IDatabankManager)CreateRemoteDatabase(server, name)).AddDatabank("BANK1", null, "first bank");
			// A local database of the same name, with no databanks.
			CreateDatabase(name);
			form = OpenDownload(host, server);
			databases = Get<ComboBox>(Get<Control>(form, "apedDownloadSourceDatabaseCtl1"), "comboBoxDatabase");
			List<string> boxes = TestEnvironment.AnswerMessageBoxes(() =>
			{
				databases.Focus();
				Application.DoEvents();
				databases.SelectedItem = name;
				ClickFinish(form, "buttonNext");
				ClickFinish(form, "buttonOK");
			});
			// The download is refused before any progress page exists, and the local database
			// still has zero databanks below, so it was not overwritten.
			Assert.Contains(boxes, t => t.Contains("already exists"));
			Assert.Null(form.Database);
			Assert.Null(Get<object>(form, "apedDownloadProgressCtl1"));
			form.Close();
			IDatabase local = new SqlServerDatabase();
			Assert.True(local.Connect(name, ".", "", "", name));
			IDatabankCollection banks;
			local.EnumerateDatabanks(out banks);
			Assert.Equal(0, banks.Count);
		}

		[Fact]
		public void UpdateReplacesTheDatabanksByThoseOfTheServersCopy()
		{
			string server = NewName("SRV"), name = NewName("P");
			IDatabankManager remote = (IDatabankManager)CreateRemoteDatabase(server, name);
			// The server's BANK1 comes from a data file with a reaction whose species are compound names.
			string file = Path.Combine(TestEnvironment.Root, name + ".dat");
			// The file defines the three compounds and the reaction H2O-DISS that the checks below
			// look for.
			File.WriteAllText(file, "DATABANK BANK1 newer\nCOMPOUND WATER H2O\nCOMPOUND HYDRONIUM H3O+\nCOMPOUND HYDROXIDE OH-\n"
				+ "REACTNS ADD H2O-DISS\nDISS\n3\nWATER -2\nHYDRONIUM 1\nHYDROXIDE 1\n*\n");
			BelneLia.APED.APropDataConvertor.Processor processor = new BelneLia.APED.APropDataConvertor.Processor(file + ".log");
			// CreateDBwriter binds the processor to the remote database; ProcessFile then loads
			// the file into it and CloseErrorLog ends the log written next to it.
			Assert.True(processor.CreateDBwriter((IDatabase)remote, false));
			string error = null;
			processor.ProcessFile(file, ref error);
			processor.CloseErrorLog();
			remote.AddDatabank("BANK2", null, "only on the server");
			// The local database of the same name has BANK0, which the server lacks, and an older
			// BANK1.
			IDatabase db = CreateDatabase(name);
			((IDatabankManager)db).AddDatabank("BANK0", null, "only here");
			((IDatabankManager)db).AddDatabank("BANK1", null, "older");
			DatabaseCollection.Register(name, ".", "", "", name);
			ApedDatabase aped;
			using (BelneLia.APED.Manager.ApedManagerForm host = OpenHost(name, out aped))
			{
				ApedUpdateDatabaseForm form = new ApedUpdateDatabaseForm(aped.Database, aped);
				form.Show();
				Button cancel = Get<Button>(form, "buttonCancel");
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() =>
				{
					// Next leads to the source page; the server name is set with checks off, the
					// list is filled by the focus, the same-named remote database is picked and OK
					// starts the update.
					ClickFinish(form, "buttonNext");
					Control page = Get<Control>(form, "apedUpdateSourceDatabaseCtl1");
					ApedGlobal.bCheck = false;
					Get<ComboBox>(page, "comboBoxServerName").Text = server;
					ComboBox databases = Get<ComboBox>(page, "comboBoxDatabase");
					databases.Focus();
					Application.DoEvents();
					databases.SelectedItem = name;
					ClickFinish(form, "buttonOK");
					Assert.True(WaitFor(() => cancel.Text == "Report" || form.bAbort));
				}));
				cancel.PerformClick();
				cancel.PerformClick();
				Assert.True(form.bDatabaseChanged);
				IDatabankCollection banks;
				aped.Database.EnumerateDatabanks(out banks);
				// BANK1 now has the server's description and reaction, BANK2 came from the server
				// and BANK0 was kept.
				Assert.Equal("newer", banks["BANK1"].Description);
				// The reaction is looked up through the compound name WATER, and exactly one must
				// match.
				ICollection reactions = null;
				((ISupportsReactions)aped.Database).ReactionManager.GetCompoundsReactions(new ArrayList { "WATER" }, "CompoundName", null, ref reactions);
				Assert.Equal("H2O-DISS", ((ReactionObject)Assert.Single(reactions)).Name);
				Assert.NotNull(banks["BANK2"]);
				Assert.NotNull(banks["BANK0"]);
				host.Close();
			}
		}

		[Fact]
		public void DatabaseNodesShowTheSummaryAndStoreAnEditedDescription()
		{
			string name = NewName("V");
			IDatabase db = CreateDatabase(name);
			((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			((IDatabankManager)db).AddDatabank("BANK2", null, "second bank");
			// One compound and one property give the counts that the views show below.
			ICompoundManager compounds = ((ISupportsCompounds)db).CompoundManager;
			IIdentifier nameIdentifier = null;
			ICompound water = null;
			compounds.GetIdentifier("NAME", ref nameIdentifier);
			compounds.AddCompound("WATER", nameIdentifier, ref water);
			IProperty tc = null;
			((SqlServerDatabase)db).AddProperty("TC", "critical temperature", false, PropertyDataType.Float, InteractionType.Unary, CompoundType.Standard, 1, null, null, null, false, ref tc);
			DatabaseCollection.Register(name, ".", "", "", name);
			// A second registered database with no definitions, needed for the combo box order
			// below.
			string empty = NewName("V");
			CreateDatabase(empty);
			DatabaseCollection.Register(empty, ".", "", "", empty);
			ApedDatabase aped;
			using (BelneLia.APED.Manager.ApedManagerForm host = OpenHost(name, out aped))
			{
				// Selecting the database node shows an ApedDatabaseCtl with the databank and
				// compound counts and the version text from GlobalControl.APVersions.
				ApedDatabaseCtl view = Assert.IsType<ApedDatabaseCtl>(host.View);
				Assert.Equal("2", Get<TextBox>(view, "textBoxDatabanks").Text);
				Assert.Equal("1", Get<TextBox>(view, "textBoxCompounds").Text);
				Assert.Equal(GlobalControl.APVersions[db.Version], Get<TextBox>(view, "textBoxVersion").Text);
				Get<TextBox>(view, "textBoxDescription").Text = "edited on the database node";
				Button submit = Get<Button>(view, "submitButton");
				// Submit stores the edited description in the database and hides itself.
				submit.PerformClick();
				Assert.False(submit.Visible);
				Assert.Equal("edited on the database node", db.Description);

				TreeNode node = host.Tree.SelectedNode;
				// The first child node shows the databanks view with the same count; the parent
				// node shows the view of all databases.
				host.Tree.SelectedNode = node.Nodes[0];
				Assert.Equal("2", Get<TextBox>(Assert.IsType<ApedDatabanksCtl>(host.View), "textBoxDatabanks").Text);
				host.Tree.SelectedNode = node.Parent;
				ApedDatabasesCtl all = Assert.IsType<ApedDatabasesCtl>(host.View);
				// a database without definitions first: its hidden rows come back for the next one
				Get<ComboBox>(all, "comboBoxDatabase").SelectedItem = empty;
				Get<ComboBox>(all, "comboBoxDatabase").SelectedItem = name;
				Assert.True(Get<TextBox>(all, "textBoxProperties").Visible);
				Assert.Equal("1", Get<TextBox>(all, "textBoxProperties").Text);
				Assert.Equal("edited on the database node", Get<TextBox>(all, "textBoxDescription").Text);
				Assert.Equal("1", Get<TextBox>(all, "textBoxCompounds").Text);
				host.Close();
			}
		}
	}
}
