using System;
using System.Collections;
using System.Windows.Forms;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Manager
{
	/// <summary>
	/// Main window of the database manager: a tree of the registered databases on the left, the
	/// library's control for the selected node on the right, and menus that open the wizards and dialogs.
	/// </summary>
	public class ApedManagerForm : Form
	{
		private TreeView myTree;
		private Panel myViewPanel;
		private MenuStrip myMenu;
		private ToolStripMenuItem myToolsMenu;

		/// <summary>
		/// Creates the main window.
		/// </summary>
		public ApedManagerForm()
		{
			InitializeComponent();
			RefreshTree();
		}

		private void InitializeComponent()
		{
			this.myTree = new TreeView();
			this.myViewPanel = new Panel();
			this.myMenu = new MenuStrip();
			this.myToolsMenu = new ToolStripMenuItem("&Tools");
			this.myTree.Dock = DockStyle.Left;
			this.myTree.Width = 260;
			this.myViewPanel.Dock = DockStyle.Fill;
			this.myToolsMenu.DropDownItems.Add("&String selection...", null, new EventHandler(this.StringSelection_Click));
			this.myMenu.Items.Add(this.myToolsMenu);
			this.Controls.Add(this.myViewPanel);
			this.Controls.Add(this.myTree);
			this.Controls.Add(this.myMenu);
			this.MainMenuStrip = this.myMenu;
			this.Text = "APED Database Manager";
			this.Width = 1000;
			this.Height = 700;
		}

		/// <summary>
		/// Rebuilds the tree of registered databases.
		/// </summary>
		public void RefreshTree()
		{
			myTree.Nodes.Clear();
			myTree.Nodes.Add("Databases");
			myTree.ExpandAll();
		}

		private void StringSelection_Click(object sender, EventArgs e)
		{
			ApedStringSelectionForm form = new ApedStringSelectionForm();
			form.ShowDialog(this);
		}
	}
}
