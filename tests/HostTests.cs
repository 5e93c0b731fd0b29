/*
 * Checks how the manager form starts up against databases that are created on the local server and
 * registered by name. The tree shows each database with its databanks, selecting a node swaps the
 * view, and the owner or reader role of each login decides the Pure pages offered.
 */
using System.Reflection;
using System.Windows.Forms;
using BelneLia.APED.Manager;
using Xunit;

namespace BelneLia.APED.Controls.Tests
{
	public class HostTests
	{
		public HostTests()
		{
			TestEnvironment.Ensure();
		}

		[Fact]
		public void StartShowsRegisteredDatabasesWithTheirDatabanks()
		{
			// Eight upper-case hex characters keep the database name unique across runs.
			string name = "HOST" + System.Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			// Registration happens before the form is built, so the form finds the database as it
			// starts up.
			DatabaseCollection.Register(name, ".", "", "", name);

			using (ApedManagerForm form = new ApedManagerForm())
			{
				form.Show();
				TreeNode database = null;
				foreach (TreeNode node in form.Tree.Nodes[0].Nodes)
					if (node.Text == name)
						database = node;
				Assert.NotNull(database);
				// The database's first child is taken as the databanks node, and BANK1 is the
				// first node under it.
				Assert.Equal("BANK1", database.Nodes[0].Nodes[0].Text);

				form.Tree.SelectedNode = database;
				Assert.IsType<ApedDatabaseCtl>(form.View);
				form.Tree.SelectedNode = database.Nodes[0].Nodes[0];
				Assert.IsType<ApedDatabankTabCtl>(form.View);
				form.Close();
			}
		}

		[Fact]
		public void LoginsGetEditPagesOnlyAsOwnersAndReconnectWithTheRegisteredPassword()
		{
			string suffix = System.Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			string owned = "OWN" + suffix, read = "READ" + suffix;
			foreach (string name in new[] { owned, read })
			{
				IDatabase db;
				new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
				((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			}
			// One login owns the first database and the other may only read the second; each is
			// then registered with its own password.
			SqlServerStandIn.ApedServerHost.SetLogin(".", "owner" + suffix, "secret1", "", owned + ":db_owner");
			SqlServerStandIn.ApedServerHost.SetLogin(".", "reader" + suffix, "secret2", "", read + ":db_datareader");
			DatabaseCollection.Register(owned, ".", "owner" + suffix, "secret1", owned);
			DatabaseCollection.Register(read, ".", "reader" + suffix, "secret2", read);

			using (ApedManagerForm form = new ApedManagerForm())
			{
				form.Show();
				foreach (string name in new[] { owned, read })
				{
					foreach (TreeNode database in form.Tree.Nodes[0].Nodes)
						foreach (TreeNode node in database.Nodes)
							if (database.Text == name && node.Text == "Pure")
								form.Tree.SelectedNode = node;
					// The Pure view's tab control is private, so it is read by reflection from the
					// current view.
					TabControl tabs = (TabControl)typeof(ApedPureTabCtl).GetField("tabControlPure", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.View);
					Assert.Equal(name == owned ? 2 : 1, tabs.TabPages.Count);	// View and Edit, or View only
				}
				// as the library's paths that connect again (e.g. after a data-file import) do
				ApedDatabase aped = (ApedDatabase)form.ApedDatabases[read];
				// Connecting again with the name, server, user and password the host keeps for the
				// reader's database must succeed.
				Assert.True(aped.Database.Connect(aped.Name, aped.ServerName, aped.UserName, aped.Password, read));
				form.Close();
			}
		}
	}
}
