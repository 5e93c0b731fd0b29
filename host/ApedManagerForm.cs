/*
 * Keeps the registered databases in memory and shows them as a tree, with the library's control
 * for the selected node in the panel beside it. At start-up the databases are read from the
 * configuration file into myApedDatabases, and each one gets a working compound list in
 * myWorkingCompounds. Both lists are keyed by alias, and every later step finds a database by that
 * alias. RefreshTree rebuilds the whole tree from those lists, and each node's Tag holds a
 * NodeInfo that CreateView turns into a control. The close handlers of the menu's wizards and
 * dialogs register databases or read them again and rebuild the tree, and the data manager's
 * update event does the same for changes raised inside the library.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using BelneLia.APED.Controls;
using SimulatorStandIn;

namespace BelneLia.APED.Manager
{
	/// <summary>
	/// Main window of the database manager: a tree of the registered databases on the left, the
	/// library's control for the selected node on the right, and menus that open the wizards and dialogs.
	/// </summary>
	public class ApedManagerForm : Form
	{
		/// <summary>Kinds of tree node; the node's Tag holds a NodeInfo.</summary>
		public enum NodeKind { Databases, Database, Databanks, Databank, PureData, BinaryData, PairData, ReactionsData,
			Compounds, Properties, Pure, Binary, Ternary, Pair, Reactions, Compound }

		/// <summary>What a tree node stands for.</summary>
		public class NodeInfo
		{
			/// <summary>
			/// Set on every node; CreateView switches on it and ShowCompoundNodes uses it to find
			/// Compounds nodes.
			/// </summary>
			public NodeKind Kind;
			/// <summary>
			/// Null only on the root Databases node, so selecting the root makes SelectedDatabase
			/// use its single-database fallback.
			/// </summary>
			public ApedDatabase ApedDatabase;
			/// <summary>
			/// Set on Databank nodes and their four data children and null elsewhere, so
			/// DatabanksWizard, CompoundsWizard and ShowBinaryInteractionParameters aim at a
			/// databank only when one of those nodes is selected.
			/// </summary>
			public IDatabank Databank;
			/// <summary>
			/// Set only on Compound nodes, by ShowCompoundNodes after NewNode has returned the
			/// node.
			/// </summary>
			public ICompound Compound;
		}

		private TreeView myTree;
		private Panel myViewPanel;
		private MenuStrip myMenu;
		private ToolStripMenuItem myDatabaseMenu;
		private ToolStripMenuItem myNewDatabaseMenuItem;
		private ToolStripMenuItem myRegisterDatabasesMenuItem;
		private ToolStripMenuItem myDeleteDatabaseMenuItem;
		private ToolStripMenuItem myBackupMenuItem;
		private ToolStripMenuItem myRestoreMenuItem;
		private ToolStripMenuItem myUpgradeMenuItem;
		private ToolStripMenuItem myDownloadMenuItem;
		private ToolStripMenuItem myUpdateMenuItem;
		private ToolStripMenuItem myRefreshMenuItem;
		private ToolStripMenuItem myDatabanksMenu;
		private ToolStripMenuItem myDatabanksWizardMenuItem;
		private ToolStripMenuItem myAddDatabankMenuItem;
		private ToolStripMenuItem myCompoundsMenu;
		private ToolStripMenuItem myCompoundsWizardMenuItem;
		private ToolStripMenuItem myDefinitionsMenu;
		private ToolStripMenuItem myPropertiesManagerMenuItem;
		private ToolStripMenuItem myIdentifiersManagerMenuItem;
		private ToolStripMenuItem myChangesMenu;
		private ToolStripMenuItem myViewChangesMenuItem;
		private ToolStripMenuItem mySubmitChangesMenuItem;
		private ToolStripMenuItem myToolsMenu;
		private ToolStripMenuItem myUserOptionsMenuItem;
		private ToolStripMenuItem myStringSelectionMenuItem;
		private ToolStripMenuItem mySimulatorMenu;
		private ToolStripMenuItem myNISTDataMenuItem;
		private ToolStripMenuItem myElectrolyteWizardMenuItem;
		private ToolStripMenuItem myBinaryInteractionMenuItem;
		private ToolStripMenuItem myFindCompoundsMenuItem;
		private ToolStripMenuItem mySimulationDatabanksMenuItem;
		/// <summary>
		/// The control now in myViewPanel, or null; ShowView checks it for pending changes and
		/// disposes it when it is replaced.
		/// </summary>
		private Control myView;
		/// <summary>
		/// One options object for the whole session: the user options dialog edits it and
		/// ShowBinaryInteractionParameters reads its CompoundIdentifierType.
		/// </summary>
		private UserOptionsClass myUserOptions = new UserOptionsClass();

		/// <summary>All registered databases: alias to ApedDatabase.</summary>
		private SortedList myApedDatabases = new SortedList();

		/// <summary>The working compound list of each database: alias to ArrayList of ICompound.</summary>
		private SortedList myWorkingCompounds = new SortedList();

		/// <summary>What the find dialogs gave for the working compounds: ICompound to IDbankCompound.</summary>
		private Hashtable myFoundCompounds = new Hashtable();

		/// <summary>
		/// Creates the main window and reads the registered databases.
		/// </summary>
		public ApedManagerForm()
		{
			InitializeComponent();
			// The data manager is installed in ApedGlobal and its update event hooked before any
			// database is read, so updates the library raises from here on reach
			// DataManager_Update.
			ApedMMC dataManager = new ApedMMC();
			dataManager.DataManagerUpdate += new ApedMMCEventHandler(this.DataManager_Update);
			ApedGlobal.DataManager = dataManager;
			// LoadDatabases must come before RefreshTree, which only draws what is already in
			// myApedDatabases.
			LoadDatabases();
			RefreshTree();
		}

		/// <summary>
		/// Builds the layout and menus by hand; a new menu item needs both a DropDownItems entry
		/// and a Click handler here. The fill panel is added first and the menu last, so the menu
		/// docks at the top first, the tree then takes the left edge and the panel fills what
		/// remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.myTree = new TreeView();
			this.myViewPanel = new Panel();
			this.myMenu = new MenuStrip();
			this.myDatabaseMenu = new ToolStripMenuItem();
			this.myNewDatabaseMenuItem = new ToolStripMenuItem();
			this.myRegisterDatabasesMenuItem = new ToolStripMenuItem();
			this.myDeleteDatabaseMenuItem = new ToolStripMenuItem();
			this.myBackupMenuItem = new ToolStripMenuItem();
			this.myRestoreMenuItem = new ToolStripMenuItem();
			this.myUpgradeMenuItem = new ToolStripMenuItem();
			this.myDownloadMenuItem = new ToolStripMenuItem();
			this.myUpdateMenuItem = new ToolStripMenuItem();
			this.myRefreshMenuItem = new ToolStripMenuItem();
			this.myDatabanksMenu = new ToolStripMenuItem();
			this.myDatabanksWizardMenuItem = new ToolStripMenuItem();
			this.myAddDatabankMenuItem = new ToolStripMenuItem();
			this.myCompoundsMenu = new ToolStripMenuItem();
			this.myCompoundsWizardMenuItem = new ToolStripMenuItem();
			this.myDefinitionsMenu = new ToolStripMenuItem();
			this.myPropertiesManagerMenuItem = new ToolStripMenuItem();
			this.myIdentifiersManagerMenuItem = new ToolStripMenuItem();
			this.myChangesMenu = new ToolStripMenuItem();
			this.myViewChangesMenuItem = new ToolStripMenuItem();
			this.mySubmitChangesMenuItem = new ToolStripMenuItem();
			this.myToolsMenu = new ToolStripMenuItem();
			this.myUserOptionsMenuItem = new ToolStripMenuItem();
			this.myStringSelectionMenuItem = new ToolStripMenuItem();
			this.mySimulatorMenu = new ToolStripMenuItem();
			this.myNISTDataMenuItem = new ToolStripMenuItem();
			this.myElectrolyteWizardMenuItem = new ToolStripMenuItem();
			this.myBinaryInteractionMenuItem = new ToolStripMenuItem();
			this.myFindCompoundsMenuItem = new ToolStripMenuItem();
			this.mySimulationDatabanksMenuItem = new ToolStripMenuItem();
			this.myTree.Dock = DockStyle.Left;
			this.myTree.Width = 260;
			this.myTree.HideSelection = false;
			this.myTree.AfterSelect += new TreeViewEventHandler(this.Tree_AfterSelect);
			this.myViewPanel.Dock = DockStyle.Fill;
			// myMenu
			this.myMenu.Items.AddRange(new ToolStripItem[] {
				this.myDatabaseMenu, this.myDatabanksMenu, this.myCompoundsMenu, this.myDefinitionsMenu,
				this.myChangesMenu, this.myToolsMenu, this.mySimulatorMenu });
			// myDatabaseMenu
			this.myDatabaseMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myNewDatabaseMenuItem, this.myRegisterDatabasesMenuItem,
				this.myDeleteDatabaseMenuItem, this.myBackupMenuItem, this.myRestoreMenuItem,
				this.myUpgradeMenuItem, this.myDownloadMenuItem, this.myUpdateMenuItem,
				this.myRefreshMenuItem });
			this.myDatabaseMenu.Text = "&Database";
			this.myNewDatabaseMenuItem.Text = "&New database...";
			this.myNewDatabaseMenuItem.Click += new EventHandler(this.NewDatabase_Click);
			this.myRegisterDatabasesMenuItem.Text = "&Register databases...";
			this.myRegisterDatabasesMenuItem.Click += new EventHandler(this.RegisterDatabases_Click);
			this.myDeleteDatabaseMenuItem.Text = "&Delete database";
			this.myDeleteDatabaseMenuItem.Click += new EventHandler(this.DeleteDatabase_Click);
			this.myBackupMenuItem.Text = "&Back up a database...";
			this.myBackupMenuItem.Click += new EventHandler(this.Backup_Click);
			this.myRestoreMenuItem.Text = "R&estore a database...";
			this.myRestoreMenuItem.Click += new EventHandler(this.Restore_Click);
			this.myUpgradeMenuItem.Text = "&Upgrade database...";
			this.myUpgradeMenuItem.Click += new EventHandler(this.Upgrade_Click);
			this.myDownloadMenuItem.Text = "Do&wnload a database...";
			this.myDownloadMenuItem.Click += new EventHandler(this.Download_Click);
			this.myUpdateMenuItem.Text = "U&pdate database...";
			this.myUpdateMenuItem.Click += new EventHandler(this.Update_Click);
			this.myRefreshMenuItem.Text = "Re&fresh";
			this.myRefreshMenuItem.Click += new EventHandler(this.Refresh_Click);
			// myDatabanksMenu
			this.myDatabanksMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myDatabanksWizardMenuItem, this.myAddDatabankMenuItem });
			this.myDatabanksMenu.Text = "Data&banks";
			this.myDatabanksWizardMenuItem.Text = "&Add, import or clone databanks...";
			this.myDatabanksWizardMenuItem.Click += new EventHandler(this.DatabanksWizard_Click);
			this.myAddDatabankMenuItem.Text = "Add &one databank...";
			this.myAddDatabankMenuItem.Click += new EventHandler(this.AddDatabank_Click);
			// myCompoundsMenu
			this.myCompoundsMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myCompoundsWizardMenuItem });
			this.myCompoundsMenu.Text = "&Compounds";
			this.myCompoundsWizardMenuItem.Text = "&Add or clone compounds...";
			this.myCompoundsWizardMenuItem.Click += new EventHandler(this.CompoundsWizard_Click);
			// myDefinitionsMenu
			this.myDefinitionsMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myPropertiesManagerMenuItem, this.myIdentifiersManagerMenuItem });
			this.myDefinitionsMenu.Text = "De&finitions";
			this.myPropertiesManagerMenuItem.Text = "&Properties and parameters...";
			this.myPropertiesManagerMenuItem.Click += new EventHandler(this.PropertiesManager_Click);
			this.myIdentifiersManagerMenuItem.Text = "&Identifiers and global properties...";
			this.myIdentifiersManagerMenuItem.Click += new EventHandler(this.IdentifiersManager_Click);
			// myChangesMenu
			this.myChangesMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myViewChangesMenuItem, this.mySubmitChangesMenuItem });
			this.myChangesMenu.Text = "C&hanges";
			this.myViewChangesMenuItem.Text = "&View changes...";
			this.myViewChangesMenuItem.Click += new EventHandler(this.ViewChanges_Click);
			this.mySubmitChangesMenuItem.Text = "&Submit changes...";
			this.mySubmitChangesMenuItem.Click += new EventHandler(this.SubmitChanges_Click);
			// myToolsMenu
			this.myToolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myUserOptionsMenuItem, this.myStringSelectionMenuItem });
			this.myToolsMenu.Text = "&Tools";
			this.myUserOptionsMenuItem.Text = "&User options...";
			this.myUserOptionsMenuItem.Click += new EventHandler(this.UserOptions_Click);
			this.myStringSelectionMenuItem.Text = "&String selection...";
			this.myStringSelectionMenuItem.Click += new EventHandler(this.StringSelection_Click);
			// mySimulatorMenu
			this.mySimulatorMenu.DropDownItems.AddRange(new ToolStripItem[] {
				this.myNISTDataMenuItem, this.myElectrolyteWizardMenuItem,
				this.myBinaryInteractionMenuItem, this.myFindCompoundsMenuItem,
				this.mySimulationDatabanksMenuItem });
			this.mySimulatorMenu.Text = "&Simulator";
			this.myNISTDataMenuItem.Text = "&NIST TDE data...";
			this.myNISTDataMenuItem.Click += new EventHandler(this.NISTData_Click);
			this.myElectrolyteWizardMenuItem.Text = "&Electrolyte wizard...";
			this.myElectrolyteWizardMenuItem.Click += new EventHandler(this.ElectrolyteWizard_Click);
			this.myBinaryInteractionMenuItem.Text = "&Binary interaction parameters...";
			this.myBinaryInteractionMenuItem.Click += new EventHandler(this.BinaryInteraction_Click);
			this.myFindCompoundsMenuItem.Text = "&Find compounds...";
			this.myFindCompoundsMenuItem.Click += new EventHandler(this.FindCompounds_Click);
			this.mySimulationDatabanksMenuItem.Text = "&Databanks...";
			this.mySimulationDatabanksMenuItem.Click += new EventHandler(this.SimulationDatabanks_Click);
			this.Controls.Add(this.myViewPanel);
			this.Controls.Add(this.myTree);
			this.Controls.Add(this.myMenu);
			this.MainMenuStrip = this.myMenu;
			this.Text = "APED Database Manager";
			this.Width = 1100;
			this.Height = 750;
			// the library's pages do not shrink below their designed size
			this.MinimumSize = new System.Drawing.Size(900, 650);
		}

		#region Databases
		/// <summary>All registered databases: alias to ApedDatabase.</summary>
		public SortedList ApedDatabases
		{
			// Returns the field itself, so a caller that changes it changes the window's state
			// without touching myWorkingCompounds or the tree.
			get { return myApedDatabases; }
		}

		/// <summary>The tree of databases.</summary>
		public TreeView Tree
		{
			get { return myTree; }
		}

		/// <summary>The control shown for the selected node.</summary>
		public Control View
		{
			get { return myView; }
		}

		/// <summary>
		/// Reads the registered databases from the default configuration file.
		/// </summary>
		private void LoadDatabases()
		{
			DatabaseCollection databases = new DatabaseCollection();
			databases.InitializeFromConfigurationFile(null, "");
			// Each database is added with the password registered under its alias; AddDatabase
			// uses it both for the role query and in the ApedDatabase.
			foreach (IDatabase database in databases)
				AddDatabase(database, databases.RegisteredPassword(database.Alias));
		}

		/// <summary>
		/// Keeps the shared state the library's controls expect for one database; its Edit pages
		/// show only when the login owns the database (DatabaseRole 1).
		/// </summary>
		private ApedDatabase AddDatabase(IDatabase database, string password)
		{
			ApedDatabase aped = new ApedDatabase();
			aped.Name = database.Alias;
			aped.ServerName = database.DataSource;
			aped.UserName = database.UserName;
			aped.Password = password;
			aped.ServerType = "SQL Server";
			// level, backup and roles start at these values and go in by ref; if GetDatabaseRole
			// leaves roles at 0, DatabaseRole stays unset and the Edit pages stay hidden.
			int level = APEDSMOGlobal.LEVEL_PUBLIC, backup = 3, roles = 0;
			// The cast limits this method to SqlServerDatabase instances; any other IDatabase
			// throws InvalidCastException here.
			APEDSMOGlobal.GetDatabaseRole(database.DataSource, ((SqlServerDatabase)database).DatabaseName, database.UserName, password,
				ref level, ref backup, ref roles);
			// Only the lowest bit of roles counts: roles 5 gives 5 & 1 = 1 and DatabaseRole 1,
			// while roles 2 gives 0 and leaves it unset.
			if ((roles & 1) != 0)
				aped.DatabaseRole = 1;
			aped.Database = database;
			// The database's information is read into aped before aped is stored, so the tree and
			// the views always get a filled object.
			ApedUtils.GetAllInformation(database, aped);
			// Assigning by alias replaces an entry with the same alias instead of adding a second
			// one.
			myApedDatabases[database.Alias] = aped;
			// An existing working list is kept, so a database that is added again under the same
			// alias keeps the compounds already gathered for it.
			if (!myWorkingCompounds.ContainsKey(database.Alias))
				myWorkingCompounds[database.Alias] = new ArrayList();
			return aped;
		}

		/// <summary>
		/// Registers a database in the configuration file and shows it in the tree.
		/// </summary>
		public void RegisterDatabase(IDatabase database, string password)
		{
			// The registration is written first, then the database is added to memory and the tree
			// is redrawn; the cast has the same limit as in AddDatabase.
			DatabaseCollection.Register(database.Alias, database.DataSource, database.UserName, password,
				((SqlServerDatabase)database).DatabaseName);
			AddDatabase(database, password);
			RefreshTree();
		}

		/// <summary>
		/// Rebuilds the tree of registered databases.
		/// </summary>
		public void RefreshTree()
		{
			// BeginUpdate and EndUpdate hold off repainting while every node is removed and
			// created again.
			myTree.BeginUpdate();
			// Clearing drops every node and its NodeInfo, so no selection is carried over into the
			// new tree.
			myTree.Nodes.Clear();
			TreeNode root = NewNode(myTree.Nodes, "Databases", NodeKind.Databases, null, null);
			// A SortedList enumerates by key, so databases appear in alias order.
			foreach (ApedDatabase aped in myApedDatabases.Values)
			{
				TreeNode node = NewNode(root.Nodes, aped.Name, NodeKind.Database, aped, null);
				TreeNode databanks = NewNode(node.Nodes, "Databanks", NodeKind.Databanks, aped, null);
				IDatabankCollection collection;
				// The databanks are enumerated again on each rebuild; the tree keeps nothing about
				// them between rebuilds.
				aped.Database.EnumerateDatabanks(out collection);
				foreach (IDatabank databank in collection)
				{
					TreeNode bank = NewNode(databanks.Nodes, databank.Name, NodeKind.Databank, aped, databank);
					// Every databank node gets the same four data children, each carrying the
					// databank so CreateView can pass it to the data tab.
					NewNode(bank.Nodes, "Pure data", NodeKind.PureData, aped, databank);
					NewNode(bank.Nodes, "Binary data", NodeKind.BinaryData, aped, databank);
					NewNode(bank.Nodes, "Pair data", NodeKind.PairData, aped, databank);
					NewNode(bank.Nodes, "Reactions", NodeKind.ReactionsData, aped, databank);
				}
				NewNode(node.Nodes, "Compounds", NodeKind.Compounds, aped, null);
				NewNode(node.Nodes, "Properties and parameters", NodeKind.Properties, aped, null);
				NewNode(node.Nodes, "Pure", NodeKind.Pure, aped, null);
				NewNode(node.Nodes, "Binary", NodeKind.Binary, aped, null);
				NewNode(node.Nodes, "Ternary", NodeKind.Ternary, aped, null);
				NewNode(node.Nodes, "Pair", NodeKind.Pair, aped, null);
				NewNode(node.Nodes, "Reactions", NodeKind.Reactions, aped, null);
			}
			// Compound nodes are added in a second pass; ShowCompoundNodes finds each Compounds
			// node by walking the tree under myTree.Nodes[0].
			foreach (ApedDatabase aped in myApedDatabases.Values)
				ShowCompoundNodes(aped);
			root.Expand();
			myTree.EndUpdate();
		}

		/// <summary>
		/// Every node in the tree is made here, so every Tag can be cast to NodeInfo without a
		/// check.
		/// </summary>
		private static TreeNode NewNode(TreeNodeCollection nodes, string text, NodeKind kind, ApedDatabase aped, IDatabank databank)
		{
			TreeNode node = nodes.Add(text);
			NodeInfo info = new NodeInfo();
			info.Kind = kind;
			info.ApedDatabase = aped;
			info.Databank = databank;
			node.Tag = info;
			return node;
		}

		/// <summary>
		/// The database of the selected node, or the only registered one.
		/// </summary>
		private ApedDatabase SelectedDatabase(bool tell)
		{
			// The root node or no selection falls through: with one registered database that
			// database is used anyway, and with two or more the caller gets null, after a message
			// if tell is true.
			if (myTree.SelectedNode != null && ((NodeInfo)myTree.SelectedNode.Tag).ApedDatabase != null)
				return ((NodeInfo)myTree.SelectedNode.Tag).ApedDatabase;
			if (myApedDatabases.Count == 1)
				return (ApedDatabase)myApedDatabases.GetByIndex(0);
			if (tell)
				MessageBox.Show("Select a database in the tree first.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return null;
		}

		/// <summary>
		/// The library tells through the data manager which parts changed: the cache of that
		/// database is read again and the tree rebuilt.
		/// </summary>
		private void DataManager_Update(object sender, ApedUpdateType updateType, string database)
		{
			// A null alias is kept out of the lookup, and SortedList gives null for an unknown
			// alias; both cases end up refreshing every database.
			ApedDatabase aped = database == null ? null : (ApedDatabase)myApedDatabases[database];
			// Working compounds are renamed only for a CompoundsNode update of a known database,
			// and before RefreshDatabase reads that database again.
			if (aped != null && updateType == ApedUpdateType.CompoundsNode)
				RenameWorkingCompounds(aped);
			// The all-databases branch loops over a copy of the values, so the loop does not
			// depend on the sorted list staying unchanged while each database is read again.
			if (aped != null)
				RefreshDatabase(aped);
			else
				foreach (ApedDatabase each in new ArrayList(myApedDatabases.Values))
					RefreshDatabase(each);
			// The tree is rebuilt in every case, including after a single-database refresh.
			RefreshTree();
		}

		private void RefreshDatabase(ApedDatabase aped)
		{
			// Sets bDatabanks and drops AllCompounds before GetAllInformation fills aped from its
			// database again; the upgrade, update and wizard close handlers all come through here.
			aped.bDatabanks = true;
			aped.AllCompounds = null;
			ApedUtils.GetAllInformation(aped.Database, aped);
		}
		#endregion

		#region Views
		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Each selection builds a new control, so a view's state lasts only while its node
			// stays selected.
			ShowView(CreateView((NodeInfo)e.Node.Tag));
		}

		/// <summary>
		/// Replaces the control on the right; the old one is asked for its pending changes first.
		/// </summary>
		private void ShowView(Control view)
		{
			// The old view is asked about pending changes while it is still in the panel, and only
			// then removed and disposed; ShowView(null) just empties the panel.
			if (myView != null)
			{
				CheckAnyPendingChanges(myView);
				myViewPanel.Controls.Remove(myView);
				myView.Dispose();
			}
			myView = view;
			if (view != null)
			{
				view.Dock = DockStyle.Fill;
				myViewPanel.Controls.Add(view);
			}
		}

		/// <summary>
		/// Only these six control types are asked; any other view is replaced without a check.
		/// </summary>
		private static void CheckAnyPendingChanges(Control view)
		{
			if (view is ApedPureTabCtl) ((ApedPureTabCtl)view).CheckAnyPendingChanges();
			else if (view is ApedBinaryTabCtl) ((ApedBinaryTabCtl)view).CheckAnyPendingChanges();
			else if (view is ApedPairTabCtl) ((ApedPairTabCtl)view).CheckAnyPendingChanges();
			else if (view is ApedReactionsTabCtl) ((ApedReactionsTabCtl)view).CheckAnyPendingChanges();
			else if (view is ApedReactionsDataTabCtl) ((ApedReactionsDataTabCtl)view).CheckAnyPendingChanges();
			else if (view is ApedCompoundTabCtl) ((ApedCompoundTabCtl)view).CheckAnyPendingChanges();
		}

		/// <summary>
		/// Builds the library's control for a node, set up as the control expects.
		/// </summary>
		private Control CreateView(NodeInfo info)
		{
			// aped is null only for the root node, and the Databases case does not use it.
			ApedDatabase aped = info.ApedDatabase;
			IDatabase db = aped == null ? null : aped.Database;
			switch (info.Kind)
			{
				case NodeKind.Databases:
				{
					ApedDatabasesCtl view = new ApedDatabasesCtl();
					// With no databases SetApedDatabases is not called; otherwise the first alias
					// in sorted order is the one passed as the starting database.
					if (myApedDatabases.Count > 0)
						view.SetApedDatabases(myApedDatabases, (string)myApedDatabases.GetKey(0));
					return view;
				}
				case NodeKind.Database:
				{
					ApedDatabaseCtl view = new ApedDatabaseCtl();
					view.SetApedDatabase(aped);
					view.ToggleDescription(true);
					return view;
				}
				case NodeKind.Databanks:
				{
					ApedDatabanksCtl view = new ApedDatabanksCtl();
					view.SetApedDatabase(aped);
					return view;
				}
				case NodeKind.Databank:
				{
					ApedDatabankTabCtl view = new ApedDatabankTabCtl();
					// A new ApedDatabank wrapper is built and filled by GetAllWithDatabank on each
					// selection, before the control gets it.
					ApedDatabank apedDatabank = new ApedDatabank();
					apedDatabank.Databank = info.Databank;
					apedDatabank.Database = db;
					apedDatabank.Name = info.Databank.Name;
					ApedUtils.GetAllWithDatabank(info.Databank, apedDatabank);
					view.SetDatabase(db, aped);
					view.SetDatabank(info.Databank, apedDatabank);
					// The tab pages follow the database's flags for unary properties and binary,
					// ternary and pair parameters.
					view.SetTabPages(aped.bUnaryProperties, aped.bBinaryParameters, aped.bTernaryParameters, aped.bPairParameters);
					view.ToggleDescription(true);
					return view;
				}
				case NodeKind.Compounds:
				{
					ApedSelectedCompoundsTabCtl view = new ApedSelectedCompoundsTabCtl();
					view.SetDatabase(db, aped);
					// Both events update the working list first, which also redraws the Compound
					// nodes, and then give the control the new list.
					view.NewCompoundsAdded += delegate(object s, object compounds) { AddWorkingCompounds(aped, compounds); view.ShowCompounds(WorkingList(aped)); };
					view.CompoundsRemoved += delegate(object s, object compounds) { RemoveWorkingCompounds(aped, compounds); view.ShowCompounds(WorkingList(aped)); };
					view.ShowCompounds(WorkingList(aped));
					return view;
				}
				case NodeKind.Compound:
				{
					ApedCompoundTabCtl view = new ApedCompoundTabCtl();
					// The compound is wrapped in a DbankCompound carrying its two names, the form
					// that PopulateGlobalPropertiesFromCompound takes.
					DbankCompound compound = new DbankCompound();
					compound.AspenName = info.Compound.Compound1Name;
					compound.AspenAlias = info.Compound.Compound2Name;
					compound.Compound = info.Compound;
					view.SetDatabase(db, aped);
					view.PopulateGlobalPropertiesFromCompound(compound);
					// CheckAnyPendingChanges asks about unsaved edits only for the node named so.
					ApedGlobal.NodeName = aped.Name + info.Compound.Compound1Name;
					return view;
				}
				case NodeKind.Properties:
				{
					ApedPropertiesAndParametersTabCtl view = new ApedPropertiesAndParametersTabCtl();
					view.SetDatabase(db, aped);
					view.SetTabPages(aped.bUnaryProperties, aped.bBinaryParameters, aped.bTernaryParameters, aped.bPairParameters);
					return view;
				}
				case NodeKind.Pure:
				{
					ApedPureTabCtl view = new ApedPureTabCtl();
					view.SetDatabase(db, aped);
					// RelayWorkingCompounds gives the tab the working list now and returns the
					// handler for the compounds the tab adds later.
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.Binary:
				{
					ApedBinaryTabCtl view = new ApedBinaryTabCtl();
					view.SetDatabase(db, aped);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.Pair:
				{
					ApedPairTabCtl view = new ApedPairTabCtl();
					view.SetDatabase(db, aped);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.Ternary:
				{
					return new ApedTernaryTabCtl();
				}
				case NodeKind.Reactions:
				{
					ApedReactionsTabCtl view = new ApedReactionsTabCtl();
					view.SetDatabase(db, aped);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.PureData:
				{
					ApedPureDataTabCtl view = new ApedPureDataTabCtl();
					view.SetDatabase(db, aped);
					view.SetDatabank(info.Databank);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.BinaryData:
				{
					ApedBinaryDataTabCtl view = new ApedBinaryDataTabCtl();
					view.SetDatabase(db, aped);
					view.SetDatabank(info.Databank);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.PairData:
				{
					ApedPairDataTabCtl view = new ApedPairDataTabCtl();
					view.SetDatabase(db, aped);
					view.SetDatabank(info.Databank);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
				case NodeKind.ReactionsData:
				{
					ApedReactionsDataTabCtl view = new ApedReactionsDataTabCtl();
					// This tab takes its databank through SetDatabase instead of a separate
					// SetDatabank call.
					view.SetDatabase(db, aped, info.Databank);
					view.NewCompoundsAdded += RelayWorkingCompounds(aped, view.SetWorkingCompounds);
					return view;
				}
			}
			// Every NodeKind has a case above, so null comes only from a value outside the enum,
			// and ShowView then leaves the panel empty.
			return null;
		}
		#endregion

		#region Working compounds
		/// <summary>
		/// Gives a tab the working compounds and returns the handler that adds the compounds it
		/// raises to the list and gives it the list again.
		/// </summary>
		private ApedSelectedCompoundsCtlEventHandler RelayWorkingCompounds(ApedDatabase aped, Action<ICollection> setWorkingCompounds)
		{
			// The tab always receives the same ArrayList object that myWorkingCompounds holds for
			// the database.
			ArrayList working = (ArrayList)myWorkingCompounds[aped.Name];
			// The list is set before the handler is returned, so the tab starts with the current
			// working compounds.
			setWorkingCompounds(working);
			return delegate(object s, object compounds) { AddWorkingCompounds(aped, compounds); setWorkingCompounds(working); };
		}

		/// <summary>
		/// The working compounds of a database, keyed by compound id, as ShowCompounds takes them:
		/// what the find dialog gave (with its CAS number) where it gave one.
		/// </summary>
		private SortedList WorkingList(ApedDatabase aped)
		{
			// Keyed by Id, so two working compounds with one Id would give a single entry;
			// AddWorkingCompounds keeps Ids unique.
			SortedList list = new SortedList();
			foreach (ICompound compound in (ArrayList)myWorkingCompounds[aped.Name])
				list[compound.Id] = myFoundCompounds[compound] ?? compound;
			return list;
		}

		/// <summary>
		/// The views hand on what the find dialog gave them: compounds, or databank compounds,
		/// which are kept for the Compounds node.
		/// </summary>
		private ArrayList ToCompounds(object compounds)
		{
			ArrayList list = new ArrayList();
			// A dictionary contributes its values and any other enumerable its items; null or a
			// non-enumerable object gives an empty list, and items of any other type are skipped.
			IEnumerable items = compounds is IDictionary ? ((IDictionary)compounds).Values : compounds as IEnumerable;
			if (items != null)
				foreach (object item in items)
				{
					if (item is IDbankCompound)
					{
						// A databank compound is unwrapped to its ICompound for the working list,
						// and the wrapper is remembered under that ICompound so WorkingList can
						// show it.
						list.Add(((IDbankCompound)item).Compound);
						myFoundCompounds[((IDbankCompound)item).Compound] = item;
					}
					else if (item is ICompound)
						list.Add(item);
				}
			return list;
		}

		private void AddWorkingCompounds(ApedDatabase aped, object compounds)
		{
			ArrayList working = (ArrayList)myWorkingCompounds[aped.Name];
			// Duplicates are matched by Id, not by object: with working Ids 3 and 7, adding
			// compounds 7 and 9 appends only 9. A repeat inside one batch is caught as well, since
			// the first copy is already in working when the second is checked.
			foreach (ICompound compound in ToCompounds(compounds))
			{
				bool known = false;
				foreach (ICompound each in working)
					known |= each.Id == compound.Id;
				if (!known)
					working.Add(compound);
			}
			// The Compound nodes are redrawn after every add, even when nothing new was appended.
			ShowCompoundNodes(aped);
		}

		private void RemoveWorkingCompounds(ApedDatabase aped, object compounds)
		{
			ArrayList working = (ArrayList)myWorkingCompounds[aped.Name];
			// Every working entry with a matching Id is removed; the index runs downward so that
			// RemoveAt never shifts an unchecked entry into a slot already passed.
			foreach (ICompound compound in ToCompounds(compounds))
				for (int i = working.Count - 1; i >= 0; i--)
					if (((ICompound)working[i]).Id == compound.Id)
					{
						// The remembered find result goes with the compound, so WorkingList has
						// nothing stale for it.
						myFoundCompounds.Remove(working[i]);
						working.RemoveAt(i);
					}
			ShowCompoundNodes(aped);
		}

		/// <summary>
		/// A submit that changed a NAME or ALIAS lists it in DataManager.ChangedCompounds; the working
		/// compound it belonged to is read again under its new values.
		/// </summary>
		private void RenameWorkingCompounds(ApedDatabase aped)
		{
			// The as-cast turns a missing or non-dictionary ChangedCompounds into null, which ends
			// the method, as does an alias with no working list.
			IDictionary changed = ApedGlobal.DataManager.ChangedCompounds as IDictionary;
			ArrayList working = (ArrayList)myWorkingCompounds[aped.Name];
			if (changed == null || working == null)
				return;
			ICompoundManager manager = ((ISupportsCompounds)aped.Database).CompoundManager;
			foreach (IApedChangedCompound change in changed.Values)
				for (int i = 0; i < working.Count; i++)
				{
					ICompound old = (ICompound)working[i];
					// A NAME change is matched against Compound1Name and the compound is fetched
					// by its new name. Any other identifier is matched against Compound2Name and
					// fetched again by its unchanged Compound1Name. For example, NAME changed from
					// A to B replaces the working entry named A with GetCompound("B").
					bool name = change.Identifier.Name == "NAME";
					if ((name ? old.Compound1Name : old.Compound2Name) != change.OldValue)
						continue;
					ICompound renamed = null;
					manager.GetCompound(name ? change.NewValue : old.Compound1Name, null, ref renamed);
					// If the lookup finds nothing, the old entry stays. A renamed entry no longer
					// matches its key in myFoundCompounds, so WorkingList shows the reread
					// compound itself.
					if (renamed != null)
						working[i] = renamed;
				}
		}

		/// <summary>
		/// Shows the working compounds of a database as children of its Compounds node; each opens
		/// the compound's view and edit pages.
		/// </summary>
		private void ShowCompoundNodes(ApedDatabase aped)
		{
			// Nothing to do before RefreshTree has built the root.
			if (myTree.Nodes.Count == 0)
				return;
			// Only Compounds nodes directly under a database node are searched, and they are
			// matched to aped by reference.
			foreach (TreeNode database in myTree.Nodes[0].Nodes)
				foreach (TreeNode node in database.Nodes)
					if (((NodeInfo)node.Tag).Kind == NodeKind.Compounds && ((NodeInfo)node.Tag).ApedDatabase == aped)
					{
						// The children are replaced as a whole by one node per working compound,
						// in list order and labeled with Compound1Name.
						node.Nodes.Clear();
						foreach (ICompound compound in (ArrayList)myWorkingCompounds[aped.Name])
							((NodeInfo)NewNode(node.Nodes, compound.Compound1Name, NodeKind.Compound, aped, null).Tag).Compound = compound;
					}
		}
		#endregion

		#region Database menu
		private void NewDatabase_Click(object sender, EventArgs e)
		{
			// Shown modally; the database is created and registered by the wizard's own handlers.
			NewDatabaseWizard().ShowDialog(this);
		}

		/// <summary>
		/// The Create New Database wizard: Finish creates the (empty) database the wizard then fills,
		/// and the database is registered when the wizard closes, unless its job was aborted. A
		/// database left empty (no files imported) first gets the units and definitions an import
		/// gives it, logged to the wizard's log file.
		/// </summary>
		public ApedDatabasesWizardForm NewDatabaseWizard()
		{
			ApedDatabasesWizardForm wizard = new ApedDatabasesWizardForm(myApedDatabases);
			wizard.FinishClicked += delegate(object s, object list)
			{
				IApedDatabase a = wizard.ApedDatabase;
				IDatabase created;
				new ApedDatabases().CreateNewDatabase(a.ServerType, a.ServerName, a.Name, a.UserName, a.Password, a.CreatorPwd, out created);
				// If creation gives no database, wizard.Database stays null and the close handler
				// registers nothing.
				if (created != null)
					wizard.Database = created;
			};
			wizard.FormClosed += delegate
			{
				// Registration needs both a created database and a job that was not aborted.
				if (wizard.Database != null && !wizard.bAbort)
				{
					// This runs before RegisterDatabase, so AddDatabase reads the database with
					// the units and definitions in place.
					if (!wizard.ApedDatabase.bProperty)
						ApedUtils.CreatePropertiesAndUnits(wizard.ApedDatabase, wizard.LogFileName);
					RegisterDatabase(wizard.Database, wizard.ApedDatabase.Password);
				}
			};
			return wizard;
		}

		private void RegisterDatabases_Click(object sender, EventArgs e)
		{
			RegisterDatabasesDialog().ShowDialog(this);
		}

		/// <summary>
		/// The Register Databases dialog; the databases chosen in it are registered when it closes with OK.
		/// </summary>
		public ApedRegisterDatabaseForm RegisterDatabasesDialog()
		{
			ApedRegisterDatabaseForm form = new ApedRegisterDatabaseForm(myApedDatabases);
			form.FormClosed += delegate
			{
				// Every database chosen in the dialog is registered with the one password the
				// dialog holds.
				if (form.DialogResult == DialogResult.OK)
					foreach (IDatabase database in form.Databases)
						RegisterDatabase(database, form.Password);
			};
			return form;
		}

		private void DeleteDatabase_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			// With no database selected, the question is not asked.
			if (aped == null || MessageBox.Show("Delete the database " + aped.Name + " from its server?", "APED",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The view goes first, so its pending-changes check and disposal happen while the
			// database still exists; the database is then dropped from the server, the registry,
			// memory and finally the tree.
			ShowView(null);
			new ApedDatabases().DeleteDatabase(aped.Database);
			DatabaseCollection.Unregister(aped.Name);
			myApedDatabases.Remove(aped.Name);
			myWorkingCompounds.Remove(aped.Name);
			RefreshTree();
		}

		private void Backup_Click(object sender, EventArgs e)
		{
			new ApedBackupDatabaseForm().ShowDialog(this);
		}

		private void Restore_Click(object sender, EventArgs e)
		{
			RestoreDatabaseWizard().ShowDialog(this);
		}

		/// <summary>
		/// The Restore Database wizard; the restored database is registered when it closes after
		/// a complete restore.
		/// </summary>
		public ApedRestoreDatabaseForm RestoreDatabaseWizard()
		{
			ApedRestoreDatabaseForm form = new ApedRestoreDatabaseForm(myApedDatabases);
			form.FormClosed += delegate
			{
				// Only a complete restore that was not aborted is registered.
				if (!form.bComplete || form.bAbort)
					return;
				IApedDatabase restored = form.ApedDatabase;
				IDatabase database;
				// The library first turns the restored database into an IDatabase; if that gives
				// null, nothing is registered.
				new ApedDatabases().RegisterDatabase("SQL Server", restored.Name, restored.ServerName, restored.Name,
					restored.UserName, restored.Password, out database);
				if (database != null)
					RegisterDatabase(database, restored.Password);
			};
			return form;
		}

		private void Upgrade_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
			{
				new ApedUpgradeDatabaseForm(aped.Database, aped).ShowDialog(this);
				// aped is read again after the dialog closes, whatever the dialog did.
				RefreshDatabase(aped);
			}
		}

		private void Download_Click(object sender, EventArgs e)
		{
			DownloadDatabaseWizard().ShowDialog(this);
		}

		/// <summary>
		/// The Download Database wizard: OK creates the local database the wizard then fills, and
		/// the database is registered when the wizard closes, unless its job was aborted.
		/// </summary>
		public ApedDownloadDatabaseForm DownloadDatabaseWizard()
		{
			ApedDownloadDatabaseForm form = new ApedDownloadDatabaseForm(myApedDatabases);
			form.OKClicked += delegate(object s, object list)
			{
				IApedDatabase a = form.ApedDatabase;
				IDatabase created;
				new ApedDatabases().CreateNewDatabase(a.ServerType, a.ServerName, a.Name, a.UserName, a.Password, a.CreatorPwd, out created);
				if (created != null)
					form.Database = created;
			};
			form.FormClosed += delegate
			{
				if (form.Database != null && !form.bAbort)
					RegisterDatabase(form.Database, form.ApedDatabase.Password);
			};
			return form;
		}

		private void Update_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
			{
				ApedUpdateDatabaseForm form = new ApedUpdateDatabaseForm(aped.Database, aped);
				form.ShowDialog(this);
				// The update can hand back a different IDatabase; it replaces the old one only
				// when the form reports a change, and before the database is read again.
				if (form.bDatabaseChanged && form.Database != null)
					aped.Database = form.Database;
				RefreshDatabase(aped);
				RefreshTree();
			}
		}

		private void Refresh_Click(object sender, EventArgs e)
		{
			// A null alias makes DataManager_Update read every database again and rebuild the
			// tree.
			DataManager_Update(this, ApedUpdateType.DatabasesNode, null);
		}
		#endregion

		#region Databanks, compounds, definitions and changes menus
		private void DatabanksWizard_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
				DatabanksWizard(aped).ShowDialog(this);
		}

		/// <summary>
		/// The Databanks wizard of a database (imports merge into the selected databank); the
		/// database is read again when it closes.
		/// </summary>
		public ApedDatabanksWizardForm DatabanksWizard(ApedDatabase aped)
		{
			ApedDatabanksWizardForm wizard = new ApedDatabanksWizardForm(aped.Database, myApedDatabases);
			wizard.EnableRadioButtons(new ArrayList(new int[] { 0, 1, 2 }));
			// The merge target comes from the selected node: a Databank node or one of its data
			// children.
			NodeInfo info = myTree.SelectedNode == null ? null : (NodeInfo)myTree.SelectedNode.Tag;
			if (info != null && info.Databank != null)
				wizard.SetDatabankToMergeData(info.Databank);
			// Runs on any close, cancel included.
			wizard.FormClosed += delegate { RefreshDatabase(aped); RefreshTree(); };
			return wizard;
		}

		private void AddDatabank_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
				AddDatabankDialog(aped).ShowDialog(this);
		}

		/// <summary>
		/// The Add New Databank dialog of a database; the database is read again when it closes.
		/// </summary>
		public ApedAddNewDatabankForm AddDatabankDialog(ApedDatabase aped)
		{
			ApedAddNewDatabankForm form = new ApedAddNewDatabankForm();
			form.SetDatabase(aped.Database);
			form.FormClosed += delegate { RefreshDatabase(aped); RefreshTree(); };
			return form;
		}

		private void CompoundsWizard_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
				CompoundsWizard(aped).ShowDialog(this);
		}

		/// <summary>
		/// The Compounds wizard of a database (into the selected databank); when it closes, the new
		/// compounds its report shows as selected join the working list and the database is read again.
		/// </summary>
		public ApedCompoundsWizardForm CompoundsWizard(ApedDatabase aped)
		{
			NodeInfo info = myTree.SelectedNode == null ? null : (NodeInfo)myTree.SelectedNode.Tag;
			ApedCompoundsWizardForm wizard;
			if (info != null && info.Databank != null)
			{
				ApedDatabank apedDatabank = new ApedDatabank();
				apedDatabank.Databank = info.Databank;
				apedDatabank.Database = aped.Database;
				apedDatabank.Name = info.Databank.Name;
				wizard = new ApedCompoundsWizardForm(apedDatabank, aped.Database, myApedDatabases);
			}
			else
				wizard = new ApedCompoundsWizardForm(aped.Database, myApedDatabases);
			wizard.FormClosed += delegate
			{
				// New compounds are taken only when the wizard reports a change and
				// aped.NewCompounds is set; entries without a Compound are skipped.
				if (wizard.bCompoundsChanged && aped.NewCompounds != null)
					foreach (IApedNewCompound added in ((IDictionary)aped.NewCompounds).Values)
						if (added.Compound != null)
						{
							// as the find dialog gives it, so that the Compounds node shows the CAS number
							DbankCompound compound = new DbankCompound();
							compound.AspenName = added.Name;
							compound.AspenAlias = added.Alias;
							compound.CASnumber = added.CASNum;
							compound.Compound = (ICompound)added.Compound;
							// Each compound goes through AddWorkingCompounds, so it is checked for
							// its Id and its DbankCompound is remembered for WorkingList.
							AddWorkingCompounds(aped, new ArrayList { compound });
						}
				// The database is read again and the tree rebuilt after the additions, so the
				// rebuilt Compounds node includes them.
				RefreshDatabase(aped);
				RefreshTree();
			};
			return wizard;
		}

		private void PropertiesManager_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped == null)
				return;
			ApedPropertiesAndParametersManagerForm form = new ApedPropertiesAndParametersManagerForm();
			// The form's inner control gets the database before the form is shown.
			form.apedPropertiesAndParametersManagerTabCtl1.SetDatabase(aped.Database, aped);
			form.ShowDialog(this);
		}

		private void IdentifiersManager_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped == null)
				return;
			ApedIdentifiersAndGlobalPropertiesManagerForm form = new ApedIdentifiersAndGlobalPropertiesManagerForm();
			form.apedIdentifiersAndGlobalPropertiesManagerCtl1.SetDatabase(aped.Database, aped);
			form.ShowDialog(this);
		}

		private void ViewChanges_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
				new ApedViewChangesForm(aped.Database, aped).ShowDialog(this);
		}

		private void SubmitChanges_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped != null)
				new ApedSubmitForm(aped.Database, aped).ShowDialog(this);
		}
		#endregion

		#region Tools menu
		private void UserOptions_Click(object sender, EventArgs e)
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped == null)
				return;
			ApedUserOptionsForm form = new ApedUserOptionsForm();
			// The dialog edits the shared myUserOptions object, so its choices carry over to later
			// use in this window.
			form.MyUserOptionsCtl.SetDatabaseAndUserOptionsClass(myUserOptions, aped.Database);
			form.ShowDialog(this);
		}

		private void StringSelection_Click(object sender, EventArgs e)
		{
			ApedStringSelectionForm form = new ApedStringSelectionForm();
			// Aliases are offered in sorted order.
			foreach (ApedDatabase aped in myApedDatabases.Values)
				form.AddAvailableString(aped.Name);
			form.ShowDialog(this);
		}
		#endregion
		#region Simulator menu
		/// <summary>
		/// Asks for an input file of the simulator stand-in (see stubs/Simulator/SimulatorInput.cs);
		/// null when the user cancels.
		/// </summary>
		private string AskInputFile(string title)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = title + " - simulator input file";
				dialog.Filter = "Simulator input (*.txt)|*.txt|All files (*.*)|*.*";
				// The using block disposes the dialog after FileName has been read.
				return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
			}
		}

		private void NISTData_Click(object sender, EventArgs e)
		{
			// The file prompt is outside the try; only failures while reading or showing the data
			// are caught and shown as a warning.
			string file = AskInputFile("NIST TDE data");
			try
			{
				if (file != null)
					ShowNISTData(file);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "NIST TDE data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Opens the NIST TDE dialog (pure or mixture data) as the simulator does for the compounds
		/// and data of an input file; returns the simulator's window holding it (non-modal).
		/// </summary>
		public Form ShowNISTData(string inputFile)
		{
			return NISTDataHost.ShowNISTData(inputFile);
		}

		private void ElectrolyteWizard_Click(object sender, EventArgs e)
		{
			string file = AskInputFile("Electrolyte wizard");
			try
			{
				if (file != null)
					MessageBox.Show(this, RunElectrolyteWizard(file), "Electrolyte wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Electrolyte wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Runs the electrolyte wizard through its native entry point for the reaction databanks,
		/// components and identifier type of an input file, over the registered databases; returns
		/// what the simulator's callbacks received.
		/// </summary>
		public string RunElectrolyteWizard(string inputFile)
		{
			SimulatorInput input = SimulatorInput.Read(inputFile);
			StringWriter output = new StringWriter();
			// ToArray(typeof(string)) throws InvalidCastException if either list holds anything
			// but strings; the StringWriter collects the callbacks' text.
			ElectrolyteWizardCaller.Run("", (string[])input.RxnDatabanks.ToArray(typeof(string)),
				(string[])input.Components.ToArray(typeof(string)), input.IdentifierType, output);
			return output.ToString();
		}

		private void BinaryInteraction_Click(object sender, EventArgs e)
		{
			ShowBinaryInteractionParameters();
		}

		/// <summary>
		/// One launcher lasts for the window's lifetime, so its Components carry over from one call
		/// to the next.
		/// </summary>
		private FindCompoundLauncher myFindCompoundLauncher = new FindCompoundLauncher();

		/// <summary>
		/// The simulator's component list and databank choice (stubs/Simulator/FindCompoundLauncher.cs),
		/// answering from the registered databases.
		/// </summary>
		public FindCompoundLauncher Simulation
		{
			get
			{
				// A new DatabaseCollection is built on every get from the databases registered at
				// that moment.
				DatabaseCollection databases = new DatabaseCollection();
				foreach (ApedDatabase aped in myApedDatabases.Values)
					databases.Add(aped.Database);
				myFindCompoundLauncher.Databases = databases;
				return myFindCompoundLauncher;
			}
		}

		private void FindCompounds_Click(object sender, EventArgs e)
		{
			FindCompoundLauncher simulation = Simulation;
			simulation.FindCompounds("");
			ArrayList names = new ArrayList();
			// If the launcher returns no components, no message is shown.
			foreach (IDbankCompound compound in simulation.Components)
				names.Add(compound.AspenName);
			if (names.Count > 0)
				MessageBox.Show(this, "Components of the simulation: " + string.Join(", ", (string[])names.ToArray(typeof(string))),
					"Simulator", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void SimulationDatabanks_Click(object sender, EventArgs e)
		{
			Simulation.ChooseDatabanks();
		}

		/// <summary>
		/// Shows the binary interaction parameters of the selected databank (else the database's
		/// first) as the simulator shows them: its compounds named under the user option's
		/// identifier, one binary parameter at a time. Returns the window (non-modal) or null.
		/// </summary>
		public Form ShowBinaryInteractionParameters()
		{
			ApedDatabase aped = SelectedDatabase(true);
			if (aped == null)
				return null;
			NodeInfo info = myTree.SelectedNode == null ? null : (NodeInfo)myTree.SelectedNode.Tag;
			IDatabank databank = info == null ? null : info.Databank;
			IDatabankCollection databanks;
			aped.Database.EnumerateDatabanks(out databanks);
			// The database's first databank is used only when the selection gives none.
			if (databank == null && databanks != null && databanks.Count > 0)
				databank = databanks[0];
			ComboBox parameters = new ComboBox();
			parameters.DropDownStyle = ComboBoxStyle.DropDownList;
			parameters.Dock = DockStyle.Top;
			ICollection properties;
			((ISupportsProperties)aped.Database).PropertyManager.GetAllProperties(null, false, out properties);
			// Only properties with a binary interaction type are offered.
			foreach (IProperty property in properties)
				if (property.InteractionType == InteractionType.Binary)
					parameters.Items.Add(property.Name);
			// The window needs both a databank and at least one binary parameter.
			if (databank == null || parameters.Items.Count == 0)
			{
				MessageBox.Show(this, "The database " + aped.Name + " needs a databank and a binary parameter.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return null;
			}
			ICompoundManager compounds = ((ISupportsCompounds)aped.Database).CompoundManager;
			IIdentifier identifier = null;
			// Compounds are named with the identifier type set in the user options.
			compounds.GetIdentifier(myUserOptions.CompoundIdentifierType, ref identifier);
			ICollection found;
			// The search is limited to this one databank, and the names are taken from
			// Compound1Name.
			compounds.Find(null, 0, "", new object[] { databank }, null, identifier, out found);
			ArrayList names = new ArrayList();
			foreach (ICompound compound in found)
				names.Add(compound.Compound1Name);
			BinaryInteractionCtl view = new BinaryInteractionCtl();
			view.Dock = DockStyle.Fill;
			// The handler is attached before SelectedIndex is set below, so the first parameter
			// loads through it.
			parameters.SelectedIndexChanged += delegate
			{
				view.SetAPEDData((string)parameters.SelectedItem, names, myUserOptions.CompoundIdentifierType, aped.Database, databank);
			};
			Form form = new Form();
			form.Text = "Binary interaction parameters - " + databank.Name + " in " + aped.Name;
			form.ClientSize = new System.Drawing.Size(view.Width, view.Height + parameters.Height);
			form.Controls.Add(view);
			// Added after the Fill view, so the combo box docks at the top first and the view
			// fills the rest.
			form.Controls.Add(parameters);
			form.FormClosing += delegate(object s, FormClosingEventArgs args)
			{
				// The close is cancelled only when the view has pending changes and the user does
				// not answer Yes.
				args.Cancel = view.HasPendingChanges && MessageBox.Show(form, "Close without submitting the changes?", "APED",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
			};
			// Setting index 0 raises SelectedIndexChanged and loads the first parameter; the check
			// above guarantees at least one item.
			parameters.SelectedIndex = 0;
			// Show with this form as owner is non-modal, so the method returns while the window
			// stays open.
			form.Show(this);
			return form;
		}
		#endregion
	}
}
