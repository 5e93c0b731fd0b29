using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for DatabankSpecCtl.
	/// </summary>
	public class DatabankSpecCtl : System.Windows.Forms.UserControl, IDatabankSpecCtl
	{
		private System.Windows.Forms.GroupBox groupBoxPureDatabank;
		private System.Windows.Forms.GroupBox groupBoxAvailable;
		private System.Windows.Forms.GroupBox groupBoxSelected;
		private System.Windows.Forms.Button buttonSelect;
		private System.Windows.Forms.Button buttonSelectAll;
		private System.Windows.Forms.Button buttonDeselect;
		private System.Windows.Forms.Button buttonDeselectAll;
		private System.Windows.Forms.Button buttonMoveUp;
		private System.Windows.Forms.Button buttonMoveDown;
		private System.Windows.Forms.ListView listViewSelected;
		private System.Windows.Forms.TreeView treeViewAvailDatabanks;
		private System.Windows.Forms.ColumnHeader columnHeaderSelDatabase;
		private System.Windows.Forms.ColumnHeader columnHeaderSelDatabank;

		private System.Windows.Forms.ImageList imageListUpButton;
		private System.Windows.Forms.ImageList imageListDownButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private DatabaseCollection colDatabases_ = new DatabaseCollection();
		private IDatabankCollection streamsOfDBanks_ = null;

		private ArrayList listAllAvailableDatabanks_; 
		private ArrayList listSelectedDatabanks_;

		// remember orginal sizes so we can resize during operation. 
		private System.Drawing.Rectangle rectOriginalCtlBoundsDatabankSpecCtl_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsGroupBoxPureDatabank_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsGroupBoxAvailable_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsGroupBoxSelected_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonSelect_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonSelectAll_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonDeselect_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonDeselectAll_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonMoveUp_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsButtonMoveDown_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsTreeViewAvailable_;
		private System.Drawing.Rectangle rectOriginalCtlBoundsListViewSelected_;
		private int  iOriginalWidthColHdrSelDatabank_;
		private int  iOriginalWidthColHdrSelDatabase_;
		private System.Drawing.Rectangle bounds_init_;
		private System.Drawing.Rectangle bounds_prev_;
		#region new members
		private void SetColumnWidths()
		{
			// Each column gets half the list view width. Example: 176 / 2 = 88 pixels, so the
			// vertical scroll bar can still cover part of the second column.
			int wd = listViewSelected.Width / 2;
			columnHeaderSelDatabase.Width = wd;
			columnHeaderSelDatabank.Width = wd;
		}
		
		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count > 0)
			{
				foreach(IChildControl ichild in m_Controls.Values)
				{
					Control child = ichild.Child;
					// The stored X, Y, W and H are scaled by the client size, so they act as
					// fractions of it. Example: X = 0.5 with a width of 490 puts the child at x =
					// 245, truncated toward zero.
					int x = (int)(ichild.X * width);
					int y = (int)(ichild.Y * height);
					int w = (int)(ichild.W * width);
					int h = (int)(ichild.H * height);
					child.SetBounds(x,y,w,h);
				}
			}
			SetColumnWidths();
			Refresh();
		}
		#endregion
		private SortedList m_Controls = new SortedList();

		private ArrayList listCurrentlyHighlightedAvailDBanks_; 
		private CheckBox checkBoxSelectedDatabanks;
		private ArrayList listCurrentlyHighlightedSelectedDBanks_; 
		private bool bDatabanksChanged = false;

		public DatabankSpecCtl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetColumnWidths();
			// Initialize the array lists
			listAllAvailableDatabanks_ = new ArrayList(); 
			listSelectedDatabanks_ = new ArrayList();
			listCurrentlyHighlightedAvailDBanks_ = new ArrayList();
			listCurrentlyHighlightedSelectedDBanks_ = new ArrayList();

			// Initialize various control size things for proper resizing
			GetInitialDefaultSizes();

			// initialize the button states on the controls
			SetButtonStates();

			// Hide the checkbox.
			checkBoxSelectedDatabanks.Visible = false;

			// These bounds are captured after InitializeComponent, so they hold the designer size.
			bounds_init_ = this.Bounds;
			bounds_prev_ = bounds_init_;
			// Only the children of the top group box are registered, plus the contents of
			// groupBoxSelected. The tree view is left out and follows groupBoxAvailable through
			// its four-sided anchor.
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control child in Controls)
				{
					foreach(Control grand_child in child.Controls)
					{
						IChildControl ichild = new ChildControl(this, grand_child);
						// SortedList.Add throws ArgumentException on a duplicate key, so every
						// registered control needs a distinct Name.
						m_Controls.Add(grand_child.Name, ichild);
						if(grand_child.Name == "groupBoxSelected")
						{
							foreach(Control great_grand_child in grand_child.Controls)
							{
								IChildControl gggc = new ChildControl(this, great_grand_child);
								m_Controls.Add(great_grand_child.Name, gggc);
							}
						}
					}
				}
			}
		}
		
		#region Public Functions
		
		// The following functions are meant to be called by the client in 
		// the following way:
		// 1) Call the static function of the controls, affecting all instances 
		// 2) call the Database Initialize functions of the control to kick it off
		// 3) call the Get methods to retrieve selected databanks whenever this 
		//    control changes.
		// NOTE:  the Gets also take no affect until the control has been loaded.

		public IList GetSelectedDatabanks()
		{
			// This returns the live internal list. Later selects, moves and the filter checkbox
			// change what the caller holds.
			return listSelectedDatabanks_;
		}
		
		public IList GetAvailableDatabanks()
		{
			return listAllAvailableDatabanks_;
		}

		public IDatabaseCollection GetAvailableDatabases()
		{
			return colDatabases_;
		}

		public void SetInitialButtons()
		{
			buttonDeselect.Enabled = false;
			buttonDeselectAll.Enabled = false;
			buttonSelect.Enabled = false;
			if (streamsOfDBanks_ != null && streamsOfDBanks_.Count > 0)
				buttonSelectAll.Enabled = true;
			else
				buttonSelectAll.Enabled = false;
		}
		
		#endregion

		#region Private Functions




		private void GetInitialDefaultSizes()
		{
			/* remember default sizes */
			rectOriginalCtlBoundsDatabankSpecCtl_ 			= this.Bounds;
			rectOriginalCtlBoundsGroupBoxPureDatabank_ 		= this.groupBoxPureDatabank.Bounds;
			rectOriginalCtlBoundsGroupBoxAvailable_ 		= this.groupBoxAvailable.Bounds;
			rectOriginalCtlBoundsGroupBoxSelected_ 			= this.groupBoxSelected.Bounds;
			rectOriginalCtlBoundsButtonSelect_ 				= this.buttonSelect.Bounds;
			rectOriginalCtlBoundsButtonSelectAll_ 			= this.buttonSelectAll.Bounds;
			rectOriginalCtlBoundsButtonDeselect_ 			= this.buttonDeselect.Bounds;
			rectOriginalCtlBoundsButtonDeselectAll_ 		= this.buttonDeselectAll.Bounds;
			rectOriginalCtlBoundsButtonMoveUp_ 				= this.buttonMoveUp.Bounds;
			rectOriginalCtlBoundsButtonMoveDown_ 			= this.buttonMoveDown.Bounds;
			rectOriginalCtlBoundsTreeViewAvailable_ 		= this.treeViewAvailDatabanks.Bounds;
			rectOriginalCtlBoundsListViewSelected_ 			= this.listViewSelected.Bounds;
			iOriginalWidthColHdrSelDatabank_				= this.columnHeaderSelDatabank.Width;
			iOriginalWidthColHdrSelDatabase_				= this.columnHeaderSelDatabase.Width;
		}

		// a little helper routine to save and restore the control state 
		// because clear deselects things.
		private void SaveCurrenltySelectedAvailableDBanks()
		{
			listCurrentlyHighlightedAvailDBanks_.Clear();
			if (treeViewAvailDatabanks.SelectedNode != null)
				listCurrentlyHighlightedAvailDBanks_.Add(treeViewAvailDatabanks.SelectedNode.Tag);
		}

		// a little helper routine to save and restore the control state 
		// because clear deselects things.
		private void RestoreCurrentlySelectedAvailableDBanks()
		{
			// The tree is rebuilt with new nodes, so the saved item is found again by value.
			// Databases match by Alias. Databanks match by Name plus Database.Alias. When several
			// nodes match, the last one becomes selected.
			foreach (object oSaved in listCurrentlyHighlightedAvailDBanks_)
			{
				foreach(TreeNode node in treeViewAvailDatabanks.Nodes)
				{
					var nodeDatabase = node.Tag as IDatabase;
					var oSavedAsDatabase = oSaved as IDatabase;
					if(nodeDatabase != null && oSavedAsDatabase != null)
					{
						if(nodeDatabase.Alias == oSavedAsDatabase.Alias)
						{
							treeViewAvailDatabanks.SelectedNode = node;
						}
					}
					else
					{
						foreach(TreeNode node_child in node.Nodes)
						{
							var nodeDatabank = node_child.Tag as IDatabank;
							var oSavedAsDatabank = oSaved as IDatabank;
							if(nodeDatabank != null && oSavedAsDatabank != null)
							{
								if(nodeDatabank.Name == oSavedAsDatabank.Name && nodeDatabank.Database.Alias == oSavedAsDatabank.Database.Alias)
								{
									treeViewAvailDatabanks.SelectedNode = node_child;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clearing and refilling the list view loses its highlight. The tags are saved here so the
		/// matching rows can be highlighted again after the rebuild.
		/// </summary>
		private void SaveCurrenltyUserSelectedSelectedDBanks()
		{
			listCurrentlyHighlightedSelectedDBanks_.Clear();
			int nSelectedItems=0;
			nSelectedItems = listViewSelected.SelectedItems.Count;
			if (nSelectedItems>0)
			{
				ListView.SelectedListViewItemCollection selectItemsArray = listViewSelected.SelectedItems;
				IEnumerator myEnumerator = selectItemsArray.GetEnumerator();
				while(myEnumerator.MoveNext())
				{
					ListViewItem item = (ListViewItem)myEnumerator.Current;
					listCurrentlyHighlightedSelectedDBanks_.Add(item.Tag);
				}
			}
		}

		// a little helper routine to save and restore the control state 
		// because clear deselects things.
		private void RestoreCurrenltyUserSelectedSelectedDBanks()
		{
			int nSelectedItems;
			nSelectedItems = listViewSelected.Items.Count;
			if (0<nSelectedItems && 0 < listCurrentlyHighlightedSelectedDBanks_.Count)
			{
				for (int i= 0; i<nSelectedItems; i++)
				{
					ListViewItem item = listViewSelected.Items[i];
					IEnumerator myEnumerator = listCurrentlyHighlightedSelectedDBanks_.GetEnumerator();
					while(myEnumerator.MoveNext())
					{
						// Items are matched by Equals on the tag. Every row's tag is a non-null
						// databank, because the fill skips null entries.
						if (item.Tag.Equals(myEnumerator.Current))
						{
							item.Selected=true;
							break;
						}
					}
				}
			}
		}	



		/// <summary>
		/// The selected list is filled first. The tree relies only on streamsOfDBanks_, so this
		/// order does not affect what is barred.
		/// </summary>
		private void RefreshBothListBoxesFromLists()
		{
			// initialize the states, first the selectedDatabanks
			PopulateSelectedDatabanks();

			// second the available databanks, that are not selected.
			PopulateAvailableDatabanksBarringSelected();
		}
		
		/************************************************************
		* Public interface for initilizing the control from config.
		* there are four different ways of initializing the control
		* 1) Default: this is based on the constants defined in ApedDataProvider.Constants.cs
		* 2) Named file: provided by apstdapp.cfg
		* 3) Database: pass the available databases to this control
		* 4) Individual: pass just a databank or databanks to this control.
		************************************************************/
		public void InitializeFromDefaultConfigFile()
		{
			const string appPwd ="<app-password>";
			colDatabases_.InitializeFromConfigurationFile(null,appPwd);
			RefreshListOfAllAvailableDatabanks();
			RefreshBothListBoxesFromLists();
		}
		
		public void InitializeFromNamedConfigFile(string fileName)
		{
			// A missing file and an unopenable file both surface as ArgumentException. The open
			// failure's message is appended to the text.
			if (!File.Exists(fileName))
			{
				throw new ArgumentException("Could not find file " + fileName);
			}

			Stream streamConfig = null;
			try
			{
				streamConfig = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch(Exception e)
			{
				throw new ArgumentException("Could not open file stream " + fileName + " " + e.Message);
			}
			const string appPwd="<app-password>";
			try
			{
				// The stream is closed in the finally block even when initialization throws.
				InitializeDBFromConfigFile(streamConfig, appPwd);
			}
			finally
			{
				// ensure that we close the file stream even if there are exceptions.
				streamConfig.Close();
			}
		}

		/************************************************************
		 * InitializeDBFromConfigFile - use the specified config file
		 * ARGUMENTS:
		 * streamConfig - a stream connected to the config file
		 * appPwd - the application specific password
		************************************************************/
		public void InitializeDBFromConfigFile(Stream streamConfig, string appPwd)
		{
			colDatabases_.InitializeFromConfigurationFile(streamConfig, appPwd);			
			RefreshListOfAllAvailableDatabanks();
			RefreshBothListBoxesFromLists();
		}
		
		public void InitializeDatabase(string strAlias, string strSource, string strUserName, 
											string strPassword, DatabaseProviderType dbType)
		{
			// Only SqlServer creates a database. Any other type just refreshes with the existing
			// databases.
			if (dbType == DatabaseProviderType.SqlServer)
			{
				SqlServerDatabase aDatabase = new SqlServerDatabase();
				aDatabase.Connect(strAlias, strSource, strUserName, strPassword, null);
				colDatabases_.Add(aDatabase);
			}
			RefreshListOfAllAvailableDatabanks();
			RefreshBothListBoxesFromLists();
		}

		public void InitializeFromIDatabase(IDatabase dbase)
		{
			// A database whose alias is already present is ignored, and no refresh happens.
			if (!colDatabases_.Contains(dbase.Alias))
			{
				colDatabases_.Add(dbase);
				// refresh the controls
				RefreshListOfAllAvailableDatabanks();
				RefreshBothListBoxesFromLists();
			}
		}

		public void SetDatabases(IDatabaseCollection availableDatabases)
		{
			foreach(IDatabase database in availableDatabases)
			{
				if (!colDatabases_.Contains(database.Alias))
				{
					colDatabases_.Add(database);
					// refresh the controls
					RefreshListOfAllAvailableDatabanks();
					RefreshBothListBoxesFromLists();
				}
			}
		}
		
		public void SetFilterCheckBox(bool bFilter)
		{
			// Setting Checked runs checkBoxSelectedDatabanks_CheckedChanged only when the value
			// actually changes. It starts checked.
			if(bFilter)
				this.checkBoxSelectedDatabanks.Checked = true;
			else
				this.checkBoxSelectedDatabanks.Checked = false;
		}
		
		///<summary>
		/// RefreshListOfAllAvailableDatabanks generates a flat list of all the available databank via enumeration of the
		/// databases connected to.
		///</summary>
		public void RefreshListOfAllAvailableDatabanks()
		{
			// Clearing first keeps repeated refreshes from duplicating entries. This flat list is
			// not the source of the tree.
			listAllAvailableDatabanks_.Clear();
			foreach (IDatabase database in this.colDatabases_)
			{
				// enumerate all the databanks in the database
				IDatabankCollection colDatabanks;
				database.EnumerateDatabanks(out colDatabanks);
				foreach (IDatabank databank in colDatabanks)
				{
					listAllAvailableDatabanks_.Add(databank);
				}
				// maintain a flat list of databanks for easy functions.
			}
		}

		public void RefreshAvailableDatabanks(IDatabankCollection colDatabanks)
		{
			if (colDatabanks != null)
			{
				// The caller's collection is kept by reference. Select and Deselect later Remove
				// and Add on that same collection. A null argument leaves the previous one in
				// place.
				streamsOfDBanks_ = colDatabanks;
				foreach (IDatabank databank in colDatabanks)
				{
					if (databank != null)
					{
						IDatabase database = databank.Database;
						// Databases are keyed by Alias. A databank whose database alias is already
						// present does not add a second entry.
						if (!colDatabases_.Contains(database.Alias))
						{
							colDatabases_.Add(database);
						}
					}
				}
				RefreshListOfAllAvailableDatabanks();
				RefreshBothListBoxesFromLists();
			}
		}

		public void AddSelectedDatabank(IDatabank iDbankToAdd)
		{
			listSelectedDatabanks_.Add(iDbankToAdd);
			RefreshBothListBoxesFromLists();
		}

		/// <summary>
		/// This replaces the selection without refreshing either view. The change shows on the next
		/// RefreshBothListBoxesFromLists.
		/// </summary>
		public void SetSelectedDatabanks(IDatabankCollection colDatabanks)
		{
			listSelectedDatabanks_.Clear();

			if (colDatabanks != null)
			{
				foreach (IDatabank databank in colDatabanks)
				{
					listSelectedDatabanks_.Add(databank);
				}
			}
		}

		/// <summary>
		/// This also skips the refresh. Unlike SetSelectedDatabanks, it needs a non-null
		/// collection, because foreach over null throws.
		/// </summary>
		public void SetDatabanks(IDatabankCollection colDatabanks)
		{
			listSelectedDatabanks_.Clear();
			foreach (IDatabank databank in colDatabanks)
			{
				listSelectedDatabanks_.Add(databank);
			}
		}

		///<summary>
		/// PopulateSelectedDatabanks uses the internal list of selected databanks to 
		/// put data in the Selected list.
		///</summary>
		private void PopulateSelectedDatabanks()
		{
			FillListControlFromArrayList(listSelectedDatabanks_, listViewSelected);
		}

		///<summary>
		/// PopulateAvailableDatabanksBarringSelected populated the Available Databanks
		/// list control with a tree view of all available databanks in the system, by database,
		/// BARRING those that are selected.
		///</summary>
		private void PopulateAvailableDatabanksBarringSelected()
		{
			treeViewAvailDatabanks.BeginUpdate();
			// Clear it out first, manage nodes is complex.
			treeViewAvailDatabanks.Nodes.Clear();

			// The tree is built only from streamsOfDBanks_, not from colDatabases_. Selected
			// databanks are absent because selecting removes them from that collection. When it is
			// null or empty, the tree stays empty.
			if (streamsOfDBanks_ != null && streamsOfDBanks_.Count > 0)
			{
				foreach (IDatabank databank in streamsOfDBanks_)
				{
					// The below code should never need ANY kind of logic what so ever.
					IDatabase database = databank.Database;
					TreeNode nodeDB = null;
					// Databanks are grouped under one node per Database.Alias. Database nodes
					// appear in the order their first databank occurs in the collection.
					if (treeViewAvailDatabanks.Nodes.Count > 0)
					{
						foreach (TreeNode node in treeViewAvailDatabanks.Nodes)
						{
							IDatabase tmep = node.Tag as IDatabase;
							if (tmep.Alias == database.Alias)
							{
								nodeDB = node;
								break;
							}
						}
						if (nodeDB == null)
						{
							nodeDB = new TreeNode(database.Alias);
							nodeDB.Tag = database;
							treeViewAvailDatabanks.Nodes.Add(nodeDB);
						}
					}
					else
					{
						nodeDB = new TreeNode(database.Alias);
						nodeDB.Tag = database;
						treeViewAvailDatabanks.Nodes.Add(nodeDB);
					}
					var nodeDBank = new TreeNode(databank.Name);
					nodeDBank.Tag = databank;
					nodeDB.Nodes.Add(nodeDBank);
				}
			}

			treeViewAvailDatabanks.ExpandAll();
			treeViewAvailDatabanks.EndUpdate();
		}



		/// <summary>
		/// Set the state of the buttons based the selections in the databanks
		/// in either list box
		/// </summary>
		private void SetButtonStates()
		{
			TreeNode node;

			//Select button
			node = treeViewAvailDatabanks.SelectedNode;
			if (node != null)
			{
				var tag = node.Tag as IDatabank;
				var tag_database = node.Tag as IDatabase;
				buttonSelect.Enabled = false;
				if(tag != null)
					buttonSelect.Enabled = true;
				else if(tag_database != null)
				{
					// A database node allows Select only when it still has databank children. A
					// databank node always allows it.
					if(0 < node.Nodes.Count)
						buttonSelect.Enabled = true;
				}
			}
			else
			{
				buttonSelect.Enabled = false;
			}

			//SelectAll button
			buttonSelectAll.Enabled = false;
			// Select All follows the tree contents. SetInitialButtons follows the count of
			// streamsOfDBanks_ instead.
			foreach(TreeNode node_avail_tree in treeViewAvailDatabanks.Nodes)
			{
				if(0 < node_avail_tree.Nodes.Count)
				{
					buttonSelectAll.Enabled = true;
					break;
				}
			}
	
			//Deselect button
			if ((listViewSelected.SelectedIndices.Count>0) && (listViewSelected.SelectedIndices.Count != listViewSelected.Items.Count))
			{
				buttonDeselect.Enabled =  true;
			}
			else
			{
				buttonDeselect.Enabled =  false;
			}

			//DeselectAll button
			if (listViewSelected.Items.Count > 0)
			{
				buttonDeselectAll.Enabled =  true;
			}
			else
			{
				buttonDeselectAll.Enabled =  false;
			}
		
			//Move Up button
			int selectCount = listViewSelected.SelectedIndices.Count;
			// Image index 1 is the enabled look and 0 the disabled one, kept in step with Enabled.
			if ((selectCount>0) && (listViewSelected.SelectedIndices.IndexOf(0) == -1))
			{
				buttonMoveUp.Enabled =  true;
				buttonMoveUp.ImageIndex =1;
			}
			else
			{
				buttonMoveUp.Enabled =  false;
				buttonMoveUp.ImageIndex =0;
			}
			//Move Down button
			if ((selectCount>0) && (listViewSelected.SelectedIndices.IndexOf(listViewSelected.Items.Count - 1) == -1))
			{
				buttonMoveDown.Enabled =  true;
				buttonMoveDown.ImageIndex =1;
			}
			else
			{
				buttonMoveDown.Enabled =  false;
				buttonMoveDown.ImageIndex =0;
			}

		}
   
		/// <summary>
		/// Helper routine for copying the SelectedItem list to the ArrayList class.
		/// </summary>
		private void FillArrayListFromControl(ListView listCtrl, ArrayList arrList)
		{			
			//Empty the ArrayList class first
			arrList.Clear();

			//Iterate thru the SelectedItems collection and copy to the ArrayList class
			IEnumerator myEnumerator = listCtrl.Items.GetEnumerator();
			while(myEnumerator.MoveNext())
			{
				ListViewItem item = (ListViewItem)myEnumerator.Current;
				arrList.Add(item.Tag);
			}
			
		}

		/// <summary>
		/// Helper routine for copying the ArrayList class to the ListView.
		/// </summary>
		private void FillListControlFromArrayList(ArrayList arrList, ListView listCtrl)
		{
			listCtrl.Items.Clear();
			for (int i=0; i<arrList.Count; i++)
			{

				IDatabank item = arrList[i] as IDatabank;


				//NOTE: THIS MUST NOT USE ANY QUERIES OR UNNECCESARY
				//      CALLS TO TO OBJECT STORES, QUITE SLOW, 
				//      CRUTCH THE ARRAYLIST WITH THE DATA NEEDED BEFORE HAND.

				if ((item != null) && !(item.Name == "APEDGLOBAL"))
				{
					ListViewItem m_item = new ListViewItem();
					m_item = listCtrl.Items.Add(item.Database.Alias);
					m_item.Tag = arrList[i];
					m_item.SubItems.Add(item.Name);
				}
			}
		}



		/// <summary>
		/// Select all items from the avail DBank list box to the actual DBank list & then
		/// delete all items from the avail DBank list.
		/// </summary>
		private void SelectDBankItems(bool selectAll)
		{
			// Select all items from the avail DBank list box to the selected list
			if (selectAll)
			{
				// enumerate all the tree nodes and add the IDatabanks to the Selected list
				foreach(TreeNode node_list in treeViewAvailDatabanks.Nodes)
				{
					foreach(TreeNode node_child in node_list.Nodes)
					{
						var databank = node_child.Tag as IDatabank;
						if(databank != null)
							listSelectedDatabanks_.Add(databank);
					}
				}
				// After Select All, every available databank is in the selection, so the available
				// collection is emptied and the tree rebuilds empty. New entries are appended
				// after any already selected.
				streamsOfDBanks_.Clear();
				// Refresh the list boxes from the lists
				RefreshBothListBoxesFromLists();
				return;
			}

			// Handles databank and database
			var node = treeViewAvailDatabanks.SelectedNode.Tag as IDatabank;
			if(node != null)
			{
				listSelectedDatabanks_.Add(node);
				// Remove it from the ArrayList class also
				streamsOfDBanks_.Remove(node);
				// Refresh the list boxes from the lists
				RefreshBothListBoxesFromLists();
			}
			else
			{
				var db_node = treeViewAvailDatabanks.SelectedNode.Tag as IDatabase;
				if(db_node != null)
				{
					TreeNodeCollection list = treeViewAvailDatabanks.SelectedNode.Nodes;
					// The loop walks the tree's nodes, not streamsOfDBanks_, so removing from that
					// collection inside the loop is allowed.
					foreach(TreeNode ch_node in treeViewAvailDatabanks.SelectedNode.Nodes)
					{
						node = ch_node.Tag as IDatabank;
						if(node != null)
						{
							listSelectedDatabanks_.Add(node);
							streamsOfDBanks_.Remove(node);
						}
					}
					// Refresh the list boxes from the lists
					RefreshBothListBoxesFromLists();
				}
			}
		}

		/// <summary>
		/// Select all items from the selected list box to the actual Avail DBank list 
		/// & then delete all items from the Selected list.
		/// </summary>
		private void DeselectDBankItems(bool deselectAll)
		{

			int nSelectedItems  = 0;
			IEnumerator myEnumerator;

			// Deselect all items from the actual DBank list box to the avail list box
			if (deselectAll)
			{
				//Load all the items into the SelectedItems list
				nSelectedItems = listViewSelected.Items.Count;
				myEnumerator = listViewSelected.Items.GetEnumerator();
			}
			else
			{
				// Use only the selected items
				nSelectedItems = listViewSelected.SelectedItems.Count;
				myEnumerator = listViewSelected.SelectedItems.GetEnumerator();
			}

			//if no items have been selected then exit
			if (0 >= nSelectedItems)
				return;

			//Iterate thru the Selected Items collection and add it to the Avail list
			while(myEnumerator.MoveNext())
			{
				ListViewItem item = (ListViewItem)myEnumerator.Current;

				//Remove from the list of selected databanks
				listSelectedDatabanks_.Remove(item.Tag);
				IDatabank databank = item.Tag as IDatabank;
				// Deselected databanks are appended to the available collection. In the rebuilt
				// tree they appear after databanks already listed under the same database.
				if (streamsOfDBanks_ != null)
					streamsOfDBanks_.Add(databank);
			}
				
			// Refresh the list boxes from the lists
			RefreshBothListBoxesFromLists();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabankSpecCtl));
			this.groupBoxPureDatabank = new System.Windows.Forms.GroupBox();
			this.checkBoxSelectedDatabanks = new System.Windows.Forms.CheckBox();
			this.groupBoxSelected = new System.Windows.Forms.GroupBox();
			this.listViewSelected = new System.Windows.Forms.ListView();
			this.columnHeaderSelDatabase = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSelDatabank = new System.Windows.Forms.ColumnHeader();
			this.buttonMoveUp = new System.Windows.Forms.Button();
			this.imageListUpButton = new System.Windows.Forms.ImageList(this.components);
			this.buttonMoveDown = new System.Windows.Forms.Button();
			this.imageListDownButton = new System.Windows.Forms.ImageList(this.components);
			this.buttonDeselectAll = new System.Windows.Forms.Button();
			this.buttonDeselect = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.buttonSelect = new System.Windows.Forms.Button();
			this.groupBoxAvailable = new System.Windows.Forms.GroupBox();
			this.treeViewAvailDatabanks = new System.Windows.Forms.TreeView();
			this.groupBoxPureDatabank.SuspendLayout();
			this.groupBoxSelected.SuspendLayout();
			this.groupBoxAvailable.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxPureDatabank
			// 
			this.groupBoxPureDatabank.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBoxPureDatabank.Controls.Add(this.checkBoxSelectedDatabanks);
			this.groupBoxPureDatabank.Controls.Add(this.groupBoxSelected);
			this.groupBoxPureDatabank.Controls.Add(this.buttonDeselectAll);
			this.groupBoxPureDatabank.Controls.Add(this.buttonDeselect);
			this.groupBoxPureDatabank.Controls.Add(this.buttonSelectAll);
			this.groupBoxPureDatabank.Controls.Add(this.buttonSelect);
			this.groupBoxPureDatabank.Controls.Add(this.groupBoxAvailable);
			this.groupBoxPureDatabank.Location = new System.Drawing.Point(8, 8);
			this.groupBoxPureDatabank.Name = "groupBoxPureDatabank";
			this.groupBoxPureDatabank.Size = new System.Drawing.Size(472, 410);
			this.groupBoxPureDatabank.TabIndex = 0;
			this.groupBoxPureDatabank.TabStop = false;
			this.groupBoxPureDatabank.Text = "Pure component databanks and search order";
			// 
			// checkBoxSelectedDatabanks
			// 
			this.checkBoxSelectedDatabanks.Checked = true;
			this.checkBoxSelectedDatabanks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSelectedDatabanks.Location = new System.Drawing.Point(16, 384);
			this.checkBoxSelectedDatabanks.Name = "checkBoxSelectedDatabanks";
			this.checkBoxSelectedDatabanks.Size = new System.Drawing.Size(400, 16);
			this.checkBoxSelectedDatabanks.TabIndex = 1;
			this.checkBoxSelectedDatabanks.Text = "Display compounds from the selected databanks only";
			this.checkBoxSelectedDatabanks.CheckedChanged += new System.EventHandler(this.checkBoxSelectedDatabanks_CheckedChanged);
			// 
			// groupBoxSelected
			// 
			this.groupBoxSelected.Controls.Add(this.listViewSelected);
			this.groupBoxSelected.Controls.Add(this.buttonMoveUp);
			this.groupBoxSelected.Controls.Add(this.buttonMoveDown);
			this.groupBoxSelected.Location = new System.Drawing.Point(240, 16);
			this.groupBoxSelected.Name = "groupBoxSelected";
			this.groupBoxSelected.Size = new System.Drawing.Size(224, 358);
			this.groupBoxSelected.TabIndex = 6;
			this.groupBoxSelected.TabStop = false;
			this.groupBoxSelected.Text = "Selected";
			// 
			// listViewSelected
			// 
			this.listViewSelected.AllowColumnReorder = true;
			this.listViewSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeaderSelDatabase,
																							this.columnHeaderSelDatabank});
			this.listViewSelected.FullRowSelect = true;
			this.listViewSelected.HideSelection = false;
			this.listViewSelected.Location = new System.Drawing.Point(8, 16);
			this.listViewSelected.Name = "listViewSelected";
			this.listViewSelected.Size = new System.Drawing.Size(176, 333);
			this.listViewSelected.TabIndex = 0;
			this.listViewSelected.UseCompatibleStateImageBehavior = false;
			this.listViewSelected.View = System.Windows.Forms.View.Details;
			this.listViewSelected.SelectedIndexChanged += new System.EventHandler(this.listViewSelected_SelectedIndexChanged);
			this.listViewSelected.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSelected_ColumnClick);
			// 
			// columnHeaderSelDatabase
			// 
			this.columnHeaderSelDatabase.Text = "Database";
			this.columnHeaderSelDatabase.Width = 90;
			// 
			// columnHeaderSelDatabank
			// 
			this.columnHeaderSelDatabank.Text = "Databank";
			this.columnHeaderSelDatabank.Width = 74;
			// 
			// buttonMoveUp
			// 
			this.buttonMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMoveUp.ImageIndex = 1;
			this.buttonMoveUp.ImageList = this.imageListUpButton;
			this.buttonMoveUp.Location = new System.Drawing.Point(192, 152);
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.Size = new System.Drawing.Size(25, 25);
			this.buttonMoveUp.TabIndex = 1;
			this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// imageListUpButton
			// 
			this.imageListUpButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUpButton.ImageStream")));
			this.imageListUpButton.TransparentColor = System.Drawing.Color.Empty;
			this.imageListUpButton.Images.SetKeyName(0, "");
			this.imageListUpButton.Images.SetKeyName(1, "");
			// 
			// buttonMoveDown
			// 
			this.buttonMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMoveDown.ImageIndex = 1;
			this.buttonMoveDown.ImageList = this.imageListDownButton;
			this.buttonMoveDown.Location = new System.Drawing.Point(192, 200);
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.Size = new System.Drawing.Size(25, 25);
			this.buttonMoveDown.TabIndex = 2;
			this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
			// 
			// imageListDownButton
			// 
			this.imageListDownButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDownButton.ImageStream")));
			this.imageListDownButton.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListDownButton.Images.SetKeyName(0, "");
			this.imageListDownButton.Images.SetKeyName(1, "");
			// 
			// buttonDeselectAll
			// 
			this.buttonDeselectAll.Location = new System.Drawing.Point(208, 288);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.Size = new System.Drawing.Size(26, 23);
			this.buttonDeselectAll.TabIndex = 2;
			this.buttonDeselectAll.Text = "<<";
			this.buttonDeselectAll.Visible = false;
			this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
			// 
			// buttonDeselect
			// 
			this.buttonDeselect.Location = new System.Drawing.Point(208, 256);
			this.buttonDeselect.Name = "buttonDeselect";
			this.buttonDeselect.Size = new System.Drawing.Size(26, 23);
			this.buttonDeselect.TabIndex = 3;
			this.buttonDeselect.Text = "<";
			this.buttonDeselect.Click += new System.EventHandler(this.buttonDeselect_Click);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Location = new System.Drawing.Point(208, 120);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(26, 23);
			this.buttonSelectAll.TabIndex = 4;
			this.buttonSelectAll.Text = ">>";
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonSelect
			// 
			this.buttonSelect.Location = new System.Drawing.Point(208, 88);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(26, 23);
			this.buttonSelect.TabIndex = 5;
			this.buttonSelect.Text = ">";
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// groupBoxAvailable
			// 
			this.groupBoxAvailable.Controls.Add(this.treeViewAvailDatabanks);
			this.groupBoxAvailable.Location = new System.Drawing.Point(8, 16);
			this.groupBoxAvailable.Name = "groupBoxAvailable";
			this.groupBoxAvailable.Size = new System.Drawing.Size(192, 358);
			this.groupBoxAvailable.TabIndex = 0;
			this.groupBoxAvailable.TabStop = false;
			this.groupBoxAvailable.Text = "Available";
			// 
			// treeViewAvailDatabanks
			// 
			this.treeViewAvailDatabanks.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.treeViewAvailDatabanks.Location = new System.Drawing.Point(8, 19);
			this.treeViewAvailDatabanks.Name = "treeViewAvailDatabanks";
			this.treeViewAvailDatabanks.Size = new System.Drawing.Size(176, 330);
			this.treeViewAvailDatabanks.TabIndex = 0;
			this.treeViewAvailDatabanks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailDatabanks_SelectChange);
			// 
			// DatabankSpecCtl
			// 
			this.Controls.Add(this.groupBoxPureDatabank);
			this.Name = "DatabankSpecCtl";
			this.Size = new System.Drawing.Size(490, 430);
			this.Load += new System.EventHandler(this.DatabankSpecCtl_Load);
			this.Resize += new System.EventHandler(this.DatabankSpecCtl_Resize);
			this.groupBoxPureDatabank.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Form Event Handlers

		private void DatabankSpecCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void DatabankSpecCtl_Resize(object sender, System.EventArgs e)
		{
			/* Has there been a change in size ? */
			System.Drawing.Rectangle bounds_current = this.Bounds;
			if(bounds_current.Height != bounds_prev_.Height ||
				bounds_current.Width != bounds_prev_.Width)
			{
				// The control never shrinks below the size captured in the constructor (490 x 430
				// from the designer).
				if(bounds_current.Height < bounds_init_.Height)
				{
					// SetBounds raises Resize again before this call returns. The nested call
					// applies the same checks, so both directions end at least at their initial
					// size.
					this.SetBounds(Bounds.Left, Bounds.Top, Bounds.Width, bounds_init_.Height, BoundsSpecified.Height);
				}
				if(bounds_current.Width < bounds_init_.Width)
				{
					this.SetBounds(Bounds.Left, Bounds.Top, bounds_init_.Width, Bounds.Height, BoundsSpecified.Width);
				}
				// bounds_prev_ is taken after clamping, so a later Resize that leaves the size
				// unchanged does no layout.
				bounds_prev_ = this.Bounds;
				ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
			}
			else
				return;
		}

		/// <summary>
		/// ITreeViewAvailDatabanks_SelectChange occurs as the user selects in the Avail Databanks.
		/// </summary>
		private void treeViewAvailDatabanks_SelectChange(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// set the button states accordingly.
			SetButtonStates();
		}

		/// <summary>
		/// IListViewSelected_SelectedIndexChanged occurs as the user selects in the Selected List Box.
		/// </summary>
		private void listViewSelected_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// set the button states accordingly.
			SetButtonStates();
		}

		/// <summary>
		/// The buttonMoveUp_Click function moves the focused list box element up towards
		/// the 0th position.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			SaveCurrenltyUserSelectedSelectedDBanks();
			// -1 moves the highlighted rows up one slot. Saving and restoring around it keeps them
			// highlighted after the list view is rebuilt.
			MoveSelectedItemsDown(-1);
			RestoreCurrenltyUserSelectedSelectedDBanks();

			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();

		}

		/// <summary>
		/// The buttonMoveDown_Click function moves the focused list box element down towards
		/// the nth position.
		/// </summary>
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			SaveCurrenltyUserSelectedSelectedDBanks();
			MoveSelectedItemsDown(1);
			RestoreCurrenltyUserSelectedSelectedDBanks();

			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();
		}

		/// <summary>
		/// The buttonDeselect_Click function deselects the databank by removing it 
		/// from the Selected list and placing it in the available list.
		/// </summary>
		private void buttonDeselect_Click(object sender, System.EventArgs e)
		{
			SaveCurrenltySelectedAvailableDBanks();
			SaveCurrenltyUserSelectedSelectedDBanks();
			DeselectDBankItems(false);
			RestoreCurrentlySelectedAvailableDBanks();
			RestoreCurrenltyUserSelectedSelectedDBanks();
			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();
		}

		/// <summary>
		/// The buttonDeselectAll_Click function deselects the databank by removing it 
		/// from the Selected list and placing it in the available list.
		/// </summary>
		private void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
			SaveCurrenltySelectedAvailableDBanks();
			DeselectDBankItems(true);
			RestoreCurrentlySelectedAvailableDBanks();

			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();
		}


		/// <summary>
		/// The buttonSelect_Click function adds the highlighted databank to the 
		/// Selected datbank list. In this case, IDatabank.Name + IDatabank.Database.Alias .
		/// </summary>
		private void buttonSelect_Click(object sender, System.EventArgs e)
		{
			SaveCurrenltySelectedAvailableDBanks();
			SaveCurrenltyUserSelectedSelectedDBanks();

			// Move it to the Selected Databanks List box
			SelectDBankItems(false);

			RestoreCurrentlySelectedAvailableDBanks();
			RestoreCurrenltyUserSelectedSelectedDBanks();
			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();
		}

		/// <summary>
		/// The buttonSelectAll_Click function adds all available databank to the 
		/// Selected datbank list. In this case, IDatabank.Name + IDatabank.Database.Alias
		/// </summary>
		private void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
			// The available highlight is not saved here, because Select All leaves the tree empty.
			SaveCurrenltyUserSelectedSelectedDBanks();

			// Move all items to the Selected Databanks List box
			SelectDBankItems(true);

			RestoreCurrenltyUserSelectedSelectedDBanks();
			SetButtonStates();

			// Refresh the Selected Databanks in the Gateway by calling it into action.
			RefreshSelectedDatabanksInGateway();
		}

		#endregion

		   #region DatabankSpecChanged events starts

		public event DatabankSpecChangeEventHandler DatabanksChanged;

		public void OnDatabanksChanged(IList databankList)
		{
			// The event fires only once bDatabanksChanged is set. Only a user action sets it, and
			// nothing clears it, so calls made before the first user action raise nothing.
			if (DatabanksChanged != null && this.bDatabanksChanged)
			{
				DatabankSpecChangeEventArgs eventData = new DatabankSpecChangeEventArgs(databankList);
				DatabanksChanged(this, eventData);
			}
		}

		private void RefreshSelectedDatabanksInGateway()
		{

			if (!bDatabanksChanged)
				bDatabanksChanged=true;

			//set selected databanks in Gateway
			OnDatabanksChanged(GetSelectedDatabanks());
		}

		#endregion

		/// <summary>
		/// A negative count moves items up. The handlers pass only -1 and 1, and they rely on the
		/// Move Up and Move Down button states for range.
		/// </summary>
		private void MoveSelectedItemsDown(int nSlotsToMoveDown)
		{
			// nothing to move down, done - go home.
			if(nSlotsToMoveDown == 0)
				return;
			int nItemsInList=0, nSelectedItems=0;
			nItemsInList = listViewSelected.Items.Count;
			nSelectedItems = listViewSelected.SelectedIndices.Count;
			if (nSelectedItems > 0)
			{
				// make the listAvailableDatabanks_ match exactly the entries the 
				// big list box (m_LstBxSelectedDatabanks) is showing
				FillArrayListFromControl(listViewSelected,listSelectedDatabanks_);
				// NEW !!! maintain selection across refreshes
				if(nSlotsToMoveDown < 0)
				{
					// Moving up walks the selected rows in ascending order, so each item has
					// landed before the next one is taken. Example: [A,B,C,D] with rows 1 and 2
					// selected becomes [B,A,C,D], then [B,C,A,D]. Move Up is enabled only when row
					// 0 is not selected, so the new index never goes below zero.
					for(int i = 0; i < nSelectedItems; i++)
					{
						// get the index
						int selected_index = listViewSelected.SelectedIndices[i];
						// get the item from the list
						Object item = listSelectedDatabanks_[selected_index];
						// remove it from the list
						listSelectedDatabanks_.Remove(item);
						// insert it in to the list at its new place
						listSelectedDatabanks_.Insert(selected_index + nSlotsToMoveDown, item);
					}
				}
				else
				{
					// Moving down walks the selected rows from the bottom for the same reason.
					// Example: [A,B,C,D] with rows 1 and 2 selected becomes [A,B,D,C], then
					// [A,D,B,C]. Remove shortens the list by one before Insert, so index + 1 never
					// exceeds the new count while the last row is unselected.
					for(int i = nSelectedItems - 1; i >= 0; i--)
					{
						// get the index
						int selected_index = listViewSelected.SelectedIndices[i];
						// get the item from the list
						Object item = listSelectedDatabanks_[selected_index];
						// remove it from the list
						listSelectedDatabanks_.Remove(item);
						// insert it in to the list at its new place
						listSelectedDatabanks_.Insert(selected_index + nSlotsToMoveDown, item);
					}
				}

				// Refresh the list boxes from the lists
				RefreshBothListBoxesFromLists();

			}			
		}

		private void checkBoxSelectedDatabanks_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBoxSelectedDatabanks.Checked == true)
			{
				this.checkBoxSelectedDatabanks.Text = "Display compounds from the selected databanks only";

				// Checking rebuilds the selection from the visible rows, which drops null entries
				// and APEDGLOBAL. Unchecking replaces the selection with every databank of every
				// database. Neither branch refreshes the views.
				listSelectedDatabanks_.Clear();
				FillArrayListFromControl(listViewSelected,listSelectedDatabanks_);
			}
			else 
			{
				// pull in all databanks
				listSelectedDatabanks_.Clear();
				foreach( IDatabase database in this.colDatabases_)
				{
					IDatabankCollection colDatabanks;
					database.EnumerateDatabanks(out colDatabanks);
					if(colDatabanks != null)
					{
						foreach(IDatabank databank in colDatabanks)
						{
							listSelectedDatabanks_.Add(databank);
						}
					}
				}
			}
		}

		private void listViewSelected_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
		}

		private void GetGlobalDatabank(IDatabase database, out IDatabank globalDatabank)
		{
			globalDatabank = null;
		}
	}
}
