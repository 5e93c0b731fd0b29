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
			string name = "HOST" + System.Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			IDatabase db;
			new ApedDatabases().CreateNewDatabase("SQL Server", ".", name, "", "", "creator", out db);
			((IDatabankManager)db).AddDatabank("BANK1", null, "first bank");
			DatabaseCollection.Register(name, ".", "", "", name);

			using (ApedManagerForm form = new ApedManagerForm())
			{
				form.Show();
				TreeNode database = null;
				foreach (TreeNode node in form.Tree.Nodes[0].Nodes)
					if (node.Text == name)
						database = node;
				Assert.NotNull(database);
				Assert.Equal("BANK1", database.Nodes[0].Nodes[0].Text);

				form.Tree.SelectedNode = database;
				Assert.IsType<ApedDatabaseCtl>(form.View);
				form.Tree.SelectedNode = database.Nodes[0].Nodes[0];
				Assert.IsType<ApedDatabankTabCtl>(form.View);
				form.Close();
			}
		}
	}
}
