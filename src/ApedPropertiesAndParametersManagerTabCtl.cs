/*
 * Hosts four tab pages, labelled Pure, Binary, Ternary and Pair, each holding one child editor,
 * and four buttons to view, save, submit or cancel changes. SetDatabase stores the two databases
 * and reloads identifiers and properties when the APED database asks for it. It then calls
 * SetTabPages, which keeps only the pages whose flags are set and binds a child editor only while
 * that editor has no database. Every IApedEdit operation fans out only to the child editors whose
 * pages are present, matched by page Text, so removed pages are neither queried nor saved. The
 * buttons build on these operations and close the parent form when they finish.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersManagerTabCtl.
	/// </summary>
	public class ApedPropertiesAndParametersManagerTabCtl : System.Windows.Forms.UserControl, IApedEdit
	{
		private System.Windows.Forms.TabControl tabControlPropertiesAndParametersManager;
		private System.Windows.Forms.TabPage tabPagePure;
		private System.Windows.Forms.TabPage tabPageBinary;
		private System.Windows.Forms.TabPage tabPageTernary;
		private System.Windows.Forms.TabPage tabPagePair;
		private ApedPropertiesAndParametersManagerPureCtl apedPropertiesAndParametersManagerPureCtl1;
		private ApedPropertiesAndParametersManagerBinaryCtl apedPropertiesAndParametersManagerBinaryCtl1;
		private ApedPropertiesAndParametersManagerTernaryCtl apedPropertiesAndParametersManagerTernaryCtl1;
		private ApedPropertiesAndParametersManagerPairCtl apedPropertiesAndParametersManagerPairCtl1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonViewChanges;
		private System.Windows.Forms.Button buttonSave;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by SetDatabase and passed on to the child editors and to the dialogs the buttons
		/// open. SetDatabase must run before SetTabPages or any button, because those read
		/// myApedDatabase without a null check.
		/// </summary>
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		private int myTabIndex;
		/// <summary>
		/// Written only by the Cancel button, just before the parent form closes, and read through
		/// bPendingChanges.
		/// </summary>
		private Boolean mybPendingChanges;

		public ApedPropertiesAndParametersManagerTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Each tab control will maintain a reference to this instance of ApedPropertiesAndParametersManagerTabControl.
			apedPropertiesAndParametersManagerPureCtl1.TabControl = this;
			// These assignments come after InitializeComponent because the designer code sets each
			// TabControl to null; doing them first would lose the back reference.
			apedPropertiesAndParametersManagerBinaryCtl1.TabControl = this;
			apedPropertiesAndParametersManagerPairCtl1.TabControl = this;
			apedPropertiesAndParametersManagerTernaryCtl1.TabControl = this;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; child controls added to Controls are
			// disposed by the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPropertiesAndParametersManagerTabCtl));
			this.tabControlPropertiesAndParametersManager = new System.Windows.Forms.TabControl();
			this.tabPagePure = new System.Windows.Forms.TabPage();
			this.apedPropertiesAndParametersManagerPureCtl1 = new ApedPropertiesAndParametersManagerPureCtl();
			this.tabPageBinary = new System.Windows.Forms.TabPage();
			this.apedPropertiesAndParametersManagerBinaryCtl1 = new ApedPropertiesAndParametersManagerBinaryCtl();
			this.tabPageTernary = new System.Windows.Forms.TabPage();
			this.apedPropertiesAndParametersManagerTernaryCtl1 = new ApedPropertiesAndParametersManagerTernaryCtl();
			this.tabPagePair = new System.Windows.Forms.TabPage();
			this.apedPropertiesAndParametersManagerPairCtl1 = new ApedPropertiesAndParametersManagerPairCtl();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonViewChanges = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.tabControlPropertiesAndParametersManager.SuspendLayout();
			this.tabPagePure.SuspendLayout();
			this.tabPageBinary.SuspendLayout();
			this.tabPageTernary.SuspendLayout();
			this.tabPagePair.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlPropertiesAndParametersManager
			// 
			this.tabControlPropertiesAndParametersManager.Controls.Add(this.tabPagePure);
			this.tabControlPropertiesAndParametersManager.Controls.Add(this.tabPageBinary);
			this.tabControlPropertiesAndParametersManager.Controls.Add(this.tabPageTernary);
			this.tabControlPropertiesAndParametersManager.Controls.Add(this.tabPagePair);
			this.tabControlPropertiesAndParametersManager.Location = new System.Drawing.Point(0, 0);
			this.tabControlPropertiesAndParametersManager.Name = "tabControlPropertiesAndParametersManager";
			this.tabControlPropertiesAndParametersManager.SelectedIndex = 0;
			this.tabControlPropertiesAndParametersManager.Size = new System.Drawing.Size(448, 344);
			this.tabControlPropertiesAndParametersManager.TabIndex = 0;
			this.tabControlPropertiesAndParametersManager.TabIndexChanged += new System.EventHandler(this.tabControlPropertiesAndParametersManager_TabIndexChanged);
			this.tabControlPropertiesAndParametersManager.SelectedIndexChanged += new System.EventHandler(this.tabControlPropertiesAndParametersManager_SelectedIndexChanged);
			// 
			// tabPagePure
			// 
			this.tabPagePure.Controls.Add(this.apedPropertiesAndParametersManagerPureCtl1);
			this.tabPagePure.Location = new System.Drawing.Point(4, 21);
			this.tabPagePure.Name = "tabPagePure";
			this.tabPagePure.Size = new System.Drawing.Size(440, 319);
			this.tabPagePure.TabIndex = 0;
			this.tabPagePure.Text = "Pure";
			// 
			// apedPropertiesAndParametersManagerPureCtl1
			// 
			this.apedPropertiesAndParametersManagerPureCtl1.bChange = false;
			this.apedPropertiesAndParametersManagerPureCtl1.ChangedProperties = ((System.Collections.SortedList)(resources.GetObject("apedPropertiesAndParametersManagerPureCtl1.ChangedProperties")));
			this.apedPropertiesAndParametersManagerPureCtl1.Database = null;
			this.apedPropertiesAndParametersManagerPureCtl1.Location = new System.Drawing.Point(4, 4);
			this.apedPropertiesAndParametersManagerPureCtl1.Name = "apedPropertiesAndParametersManagerPureCtl1";
			this.apedPropertiesAndParametersManagerPureCtl1.Size = new System.Drawing.Size(432, 312);
			this.apedPropertiesAndParametersManagerPureCtl1.TabControl = null;
			this.apedPropertiesAndParametersManagerPureCtl1.TabIndex = 0;
			// 
			// tabPageBinary
			// 
			this.tabPageBinary.Controls.Add(this.apedPropertiesAndParametersManagerBinaryCtl1);
			this.tabPageBinary.Location = new System.Drawing.Point(4, 21);
			this.tabPageBinary.Name = "tabPageBinary";
			this.tabPageBinary.Size = new System.Drawing.Size(440, 319);
			this.tabPageBinary.TabIndex = 1;
			this.tabPageBinary.Text = "Binary";
			// 
			// apedPropertiesAndParametersManagerBinaryCtl1
			// 
			this.apedPropertiesAndParametersManagerBinaryCtl1.bChange = false;
			this.apedPropertiesAndParametersManagerBinaryCtl1.ChangedProperties = ((System.Collections.SortedList)(resources.GetObject("apedPropertiesAndParametersManagerBinaryCtl1.ChangedProperties")));
			this.apedPropertiesAndParametersManagerBinaryCtl1.Database = null;
			this.apedPropertiesAndParametersManagerBinaryCtl1.Location = new System.Drawing.Point(4, 4);
			this.apedPropertiesAndParametersManagerBinaryCtl1.Name = "apedPropertiesAndParametersManagerBinaryCtl1";
			this.apedPropertiesAndParametersManagerBinaryCtl1.Size = new System.Drawing.Size(432, 312);
			this.apedPropertiesAndParametersManagerBinaryCtl1.TabControl = null;
			this.apedPropertiesAndParametersManagerBinaryCtl1.TabIndex = 0;
			// 
			// tabPageTernary
			// 
			this.tabPageTernary.Controls.Add(this.apedPropertiesAndParametersManagerTernaryCtl1);
			this.tabPageTernary.Location = new System.Drawing.Point(4, 21);
			this.tabPageTernary.Name = "tabPageTernary";
			this.tabPageTernary.Size = new System.Drawing.Size(440, 319);
			this.tabPageTernary.TabIndex = 2;
			this.tabPageTernary.Text = "Ternary";
			// 
			// apedPropertiesAndParametersManagerTernaryCtl1
			// 
			this.apedPropertiesAndParametersManagerTernaryCtl1.ChangeList = 0;
			this.apedPropertiesAndParametersManagerTernaryCtl1.Database = null;
			this.apedPropertiesAndParametersManagerTernaryCtl1.Location = new System.Drawing.Point(4, 4);
			this.apedPropertiesAndParametersManagerTernaryCtl1.Name = "apedPropertiesAndParametersManagerTernaryCtl1";
			this.apedPropertiesAndParametersManagerTernaryCtl1.PropertyChanges = ((System.Collections.SortedList)(resources.GetObject("apedPropertiesAndParametersManagerTernaryCtl1.PropertyChanges")));
			this.apedPropertiesAndParametersManagerTernaryCtl1.Size = new System.Drawing.Size(432, 312);
			this.apedPropertiesAndParametersManagerTernaryCtl1.TabControl = null;
			this.apedPropertiesAndParametersManagerTernaryCtl1.TabIndex = 0;
			// 
			// tabPagePair
			// 
			this.tabPagePair.Controls.Add(this.apedPropertiesAndParametersManagerPairCtl1);
			this.tabPagePair.Location = new System.Drawing.Point(4, 21);
			this.tabPagePair.Name = "tabPagePair";
			this.tabPagePair.Size = new System.Drawing.Size(440, 319);
			this.tabPagePair.TabIndex = 3;
			this.tabPagePair.Text = "Pair";
			// 
			// apedPropertiesAndParametersManagerPairCtl1
			// 
			this.apedPropertiesAndParametersManagerPairCtl1.bChange = false;
			this.apedPropertiesAndParametersManagerPairCtl1.ChangedProperties = ((System.Collections.SortedList)(resources.GetObject("apedPropertiesAndParametersManagerPairCtl1.ChangedProperties")));
			this.apedPropertiesAndParametersManagerPairCtl1.Database = null;
			this.apedPropertiesAndParametersManagerPairCtl1.Location = new System.Drawing.Point(4, 4);
			this.apedPropertiesAndParametersManagerPairCtl1.Name = "apedPropertiesAndParametersManagerPairCtl1";
			this.apedPropertiesAndParametersManagerPairCtl1.Size = new System.Drawing.Size(432, 312);
			this.apedPropertiesAndParametersManagerPairCtl1.TabControl = null;
			this.apedPropertiesAndParametersManagerPairCtl1.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.Location = new System.Drawing.Point(343, 352);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(99, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel Changes";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AutoSize = true;
			this.buttonOK.Location = new System.Drawing.Point(128, 352);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(99, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "Submit Changes";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonViewChanges
			// 
			this.buttonViewChanges.AutoSize = true;
			this.buttonViewChanges.Location = new System.Drawing.Point(22, 352);
			this.buttonViewChanges.Name = "buttonViewChanges";
			this.buttonViewChanges.Size = new System.Drawing.Size(96, 23);
			this.buttonViewChanges.TabIndex = 3;
			this.buttonViewChanges.Text = "View Changes";
			this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.AutoSize = true;
			this.buttonSave.Location = new System.Drawing.Point(237, 352);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(96, 23);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "Save Changes";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// ApedPropertiesAndParametersManagerTabCtl
			// 
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonViewChanges);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.tabControlPropertiesAndParametersManager);
			this.Name = "ApedPropertiesAndParametersManagerTabCtl";
			this.Size = new System.Drawing.Size(448, 384);
			this.tabControlPropertiesAndParametersManager.ResumeLayout(false);
			this.tabPagePure.ResumeLayout(false);
			this.tabPageBinary.ResumeLayout(false);
			this.tabPageTernary.ResumeLayout(false);
			this.tabPagePair.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public IDatabase Database
		{
			get 
			{
				return myDatabase;
			}
		}

		public IApedDatabase apedDatabase
		{
			get 
			{
				return myApedDatabase;
			}
		}
		/// <summary>
		/// True only if the Cancel button found pending edits in a present tab; false before Cancel
		/// is ever pressed.
		/// </summary>
		public Boolean bPendingChanges
		{
			get 
			{
				return mybPendingChanges;
			}
		}
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			// Stored before the reload because ApedUtils and SetTabPages both work from these
			// fields.
			myDatabase = database;
			myApedDatabase = apedDatabase;

			// Identifiers and properties are reloaded only when nothing is loaded yet, bProperties
			// is set or the identifiers were never read (bGlobals). Both flags are cleared
			// afterwards, so the next call reuses what is loaded.
			if ((myApedDatabase.PropertiesAndParameters == null) || (myApedDatabase.bProperties == true) || myApedDatabase.bGlobals)
			{
				// Clear all of the ArrayLists.
				myApedDatabase.GlobalProperties = null;
				myApedDatabase.PropertiesAndParameters = null;

				// Identifiers are loaded before properties, and both calls receive the same pair
				// of databases.
				ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
				ApedUtils.GetAllProperties(myDatabase, myApedDatabase);

				// Turn off all of the flags.
				myApedDatabase.bGlobals = false;
				myApedDatabase.bProperties = false;
			}

			// Runs on every call, even when nothing was reloaded, so page visibility always
			// follows the APED database's current flags.
			SetTabPages();
		}

		public void SetTabPages()
		{
			// Each of the four flags decides whether its page is in the control, and the Contains
			// checks keep Add and Remove idempotent. Add appends at the end, so the order can
			// drift from the designer order. For example, if Pure was removed earlier and is
			// re-added while Binary is present, the order becomes Binary, Pure.
			if (myApedDatabase.bUnaryProperties == true)
			{
				if (!(tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePure)))
					tabControlPropertiesAndParametersManager.TabPages.Add(tabPagePure);
			}
			else
			{
				if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePure))
					tabControlPropertiesAndParametersManager.TabPages.Remove(tabPagePure);
			}

			if (myApedDatabase.bBinaryParameters == true)
			{
				if (!(tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageBinary)))
					tabControlPropertiesAndParametersManager.TabPages.Add(tabPageBinary);
			}
			else
			{
				if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageBinary))
					tabControlPropertiesAndParametersManager.TabPages.Remove(tabPageBinary);
			}

			if (myApedDatabase.bTernaryParameters == true)
			{
				if (!(tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageTernary)))
					tabControlPropertiesAndParametersManager.TabPages.Add(tabPageTernary);
			}
			else
			{
				if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageTernary))
					tabControlPropertiesAndParametersManager.TabPages.Remove(tabPageTernary);
			}

			if (myApedDatabase.bPairParameters == true)
			{
				if (!(tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePair)))
					tabControlPropertiesAndParametersManager.TabPages.Add(tabPagePair);
			}
			else
			{
				if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePair))
					tabControlPropertiesAndParametersManager.TabPages.Remove(tabPagePair);
			}

			// With no pages left, nothing is selected or bound; ShowSelectedPage would fail on
			// index -1, so it stays inside this check.
			if (tabControlPropertiesAndParametersManager.TabPages.Count > 0)
			{
				if (tabControlPropertiesAndParametersManager.TabPages.Count == 1)
				{
					// With a single page, that page is bound directly. ShowSelectedPage below
					// resolves to the same page, and the Database check in ShowIndexPage covers
					// the second request.
					if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePure))
					{
						ShowIndexPage("Pure");
					}
					else if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageBinary))
					{
						ShowIndexPage("Binary");
					}
					else if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPageTernary))
					{
						ShowIndexPage("Ternary");
					}
					else if (tabControlPropertiesAndParametersManager.TabPages.Contains(tabPagePair))
					{
						ShowIndexPage("Pair");
					}
				}
				else
				{
					// With two or more pages, the first present page is selected. In the example
					// above that would be Binary, not Pure. Setting SelectedIndex raises
					// SelectedIndexChanged only if the index actually changes.
					tabControlPropertiesAndParametersManager.SelectedIndex = 0;
				}

				ShowSelectedPage();
			}
		}

		private void tabControlPropertiesAndParametersManager_TabIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tabControlPropertiesAndParametersManager_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The edits of the tab left are recorded in the shared change list, so the names they
			// add count as taken on the other tabs.
			IsAnyPendingChanges();

			// Get the index of the selected tab.
			int tabIndex = tabControlPropertiesAndParametersManager.SelectedIndex;
			// SelectedIndex is -1 when no page is selected, for example when every page has been
			// removed.
			if (tabIndex < 0) return;

			// Retrieve the selected tab.
			TabPage selectedTab = tabControlPropertiesAndParametersManager.TabPages[tabIndex];

			// Grab the label of the selected tab.
			string page = selectedTab.Text;

			// Show the appropriate page.
			ShowIndexPage(page);
		}

		private void apedPropertiesAndParametersManagerBinaryCtl1_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Relies on a valid SelectedIndex; its only caller invokes it only when at least one page
		/// is present.
		/// </summary>
		private void ShowSelectedPage()
		{
			// Get the index of the selected tab.
			int tabIndex = tabControlPropertiesAndParametersManager.SelectedIndex;

			// Retrieve the selected tab.
			TabPage selectedTab = tabControlPropertiesAndParametersManager.TabPages[tabIndex];

			// Grab the label of the selected tab.
			string page = selectedTab.Text;

			// Show the appropriate page.
			ShowIndexPage(page);
		}
			
		/// <summary>
		/// Matches on the page Text set in InitializeComponent, so renaming a tab label silently
		/// stops its editor from being bound. Unknown labels fall through and bind nothing.
		/// </summary>
		private void ShowIndexPage(string page)
		{
			switch(page)
			{
				case "Pure":
					// The Database check binds an editor only while it has no database, so
					// revisiting a page keeps the editor's loaded state.
					if ((apedPropertiesAndParametersManagerPureCtl1.Database == null))
					{
						apedPropertiesAndParametersManagerPureCtl1.SetDatabase(myDatabase, myApedDatabase);
					}
					break;
				case "Binary":
					if ((apedPropertiesAndParametersManagerBinaryCtl1.Database == null))
					{
						apedPropertiesAndParametersManagerBinaryCtl1.SetDatabase(myDatabase, myApedDatabase);
					}
					break;
				case "Ternary":
					if ((apedPropertiesAndParametersManagerTernaryCtl1.Database == null))
					{
						apedPropertiesAndParametersManagerTernaryCtl1.SetDatabase(myDatabase, myApedDatabase);
					}
					break;
				case "Pair":
					if ((apedPropertiesAndParametersManagerPairCtl1.Database == null))
					{
						apedPropertiesAndParametersManagerPairCtl1.SetDatabase(myDatabase, myApedDatabase);
					}
					break;
			}
		}

		private void buttonViewChanges_Click(object sender, System.EventArgs e)
		{
			// Pending edits in the present tabs, or property changes already held in the APED
			// database, open the same dialog. Only when both are absent is the message shown.
			if (IsAnyPendingChanges() == true)
			{
				ApedViewChangesForm apedViewChangesForm = new ApedViewChangesForm(myDatabase, myApedDatabase);

				// Delegate the ApedProperty to be removed from the ChangedPropertyList.
				apedViewChangesForm.apedViewChangesTabCtl1.UndoSelectedPropertiesAndParameters += new ApedClickEventHandler(OnUndoSelectedChange);
			
				// ShowDialog is modal, so undo requests raised inside the dialog reach
				// OnUndoSelectedChange before this handler returns.
				apedViewChangesForm.ShowDialog(this);
			}
			else
			{
				if (ApedSharedMethods.IsAnyPropertyChanged(myApedDatabase) == true)		// If there are no pending changes but there are property
				{																// changes that have been submitted, then these changes
					ApedViewChangesForm apedViewChangesForm = new ApedViewChangesForm(myDatabase, myApedDatabase);	// will still appear in the APED database.

					// Delegate the ApedProperty to be removed from the ChangedPropertyList.
					apedViewChangesForm.apedViewChangesTabCtl1.UndoSelectedPropertiesAndParameters += new ApedClickEventHandler(OnUndoSelectedChange);
			
					apedViewChangesForm.ShowDialog(this);
				}
				else
				{
					MessageBox.Show(this, "Currently there are no pending changes", "Clear Changes");
				}
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if (IsAnyPendingChanges() == true)
			{
				// The flag is set on the APED database before the tabs save.
				myApedDatabase.bAllChangedProperties = true;
				OnSaveChangedPropertiesToApedDatabase();
				// Called after every present tab has run its save, with the node update type and
				// this APED database's Name.
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, myApedDatabase.Name);
			}
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
			// The parent form closes in both branches, after the message box when nothing was
			// pending.
			this.ParentForm.Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (IsAnyPendingChanges() == true)
			{
				// Unlike Save, Submit closes the form only through OnSubmitOKClicked, so
				// dismissing the submit dialog any other way leaves this control open.
				ApedSubmitForm apedSubmitForm = new ApedSubmitForm(myDatabase, myApedDatabase);

				// Delegate the ApedProperty to be removed from the ChangedPropertyList.
				apedSubmitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);

				apedSubmitForm.ShowDialog(this);
			}
			else
			{
				if (ApedSharedMethods.IsAnyPropertyChanged(myApedDatabase) == true)		// If there are no pending changes but there are property
				{																// changes that have been submitted, then these changes
					ApedSubmitForm apedSubmitForm = new ApedSubmitForm(myDatabase, myApedDatabase);	// will still appear in the APED database.

					// Delegate the ApedProperty to be removed from the ChangedPropertyList.
					apedSubmitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
					
					apedSubmitForm.ShowDialog(this);
				}
				else
				{
					MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
				}
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Records whether any present tab held edits and closes the parent form. No tab's
			// change list is touched here, so callers must read bPendingChanges to learn what was
			// left.
			if (IsAnyPendingChanges() == true)
			{
				mybPendingChanges = true;
			}
			else
			{
				mybPendingChanges = false;
			}
			
			this.ParentForm.Close();
		}

		#region OnEvents
		private void OnUndoSelectedChange(Object sender, object changePropertyList)
		{
			// The list object from the dialog is passed through unchanged to every present tab.
			OnUndoSelectedChangedApedProperties(changePropertyList);
		}

		private void OnSubmitOKClicked(Object sender, object changedPropertyList)
		{
			// Each present tab is cleaned before the parent form, not the submit dialog, is
			// closed.
			OnCleanChangedProperties();
			this.ParentForm.Close();
		}
		#endregion

		#region IApedEdit Members
		public bool IsAnyPendingChanges()
		{
			bool bAnyPendingChanges = false;
			// Iterates only the pages currently in the control; an editor whose page was removed
			// by SetTabPages is never asked.
			ICollection tableCtlCollection = tabControlPropertiesAndParametersManager.TabPages;

			// The loop does not stop at the first true, so every present editor's
			// IsAnyPendingChanges is called. For example, if Pure and Pair are present and only
			// Pure has edits, both are queried and the result is true.
			foreach(TabPage tableTabPages in tableCtlCollection)
			{
				switch(tableTabPages.Text)
				{
					case "Pure":
						if( apedPropertiesAndParametersManagerPureCtl1.IsAnyPendingChanges() == true)
							bAnyPendingChanges = true;
						break;
					case "Binary":
						if( apedPropertiesAndParametersManagerBinaryCtl1.IsAnyPendingChanges() == true)
							bAnyPendingChanges = true;
						break;
					case "Ternary":
						if( apedPropertiesAndParametersManagerTernaryCtl1.IsAnyPendingChanges() == true)
							bAnyPendingChanges = true;
						break;
					case "Pair":
						if( apedPropertiesAndParametersManagerPairCtl1.IsAnyPendingChanges() == true)
							bAnyPendingChanges = true;
						break;
				}
			}

			if(bAnyPendingChanges == true)
				return true;
			else 
				return false;

		}

		public void CreateAndSaveApedPropertyChange()
		{
		}

		public void RemoveChangedProperties()
		{
		}


		public void OnCreateAndSaveApedPropertyChange()
		{
		}

		public void OnSaveChangedPropertiesToApedDatabase()
		{
			// Saves are issued in the current page order, which may differ from the designer order
			// after pages were re-added.
			ICollection tableCtlCollection = tabControlPropertiesAndParametersManager.TabPages;

			foreach(TabPage tableTabPages in tableCtlCollection)
			{
				switch(tableTabPages.Text)
				{
					case "Pure":
						apedPropertiesAndParametersManagerPureCtl1.OnSaveChangedPropertiesToApedDatabase();
						break;
					case "Binary":
						apedPropertiesAndParametersManagerBinaryCtl1.OnSaveChangedPropertiesToApedDatabase();
						break;
					case "Ternary":
						apedPropertiesAndParametersManagerTernaryCtl1.OnSaveChangedPropertiesToApedDatabase();
						break;
					case "Pair":
						apedPropertiesAndParametersManagerPairCtl1.OnSaveChangedPropertiesToApedDatabase();
						break;
				}
			}
		}

		public void OnCancelChangedApedProperties()
		{
			// Cancels only the editors whose pages are present; nothing in this control calls this
			// method.
			ICollection tableCtlCollection = tabControlPropertiesAndParametersManager.TabPages;

			foreach(TabPage tableTabPages in tableCtlCollection)
			{
				switch(tableTabPages.Text)
				{
					case "Pure":
						apedPropertiesAndParametersManagerPureCtl1.OnCancelChangedApedProperties();
						break;
					case "Binary":
						apedPropertiesAndParametersManagerBinaryCtl1.OnCancelChangedApedProperties();
						break;
					case "Ternary":
						apedPropertiesAndParametersManagerTernaryCtl1.OnCancelChangedApedProperties();
						break;
					case "Pair":
						apedPropertiesAndParametersManagerPairCtl1.OnCancelChangedApedProperties();
						break;
				}
			}
		}

		public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
		{
			// The same changedPropertyList goes to every present editor, so each editor must
			// ignore entries that are not its own.
			ICollection tableCtlCollection = tabControlPropertiesAndParametersManager.TabPages;

			foreach(TabPage tableTabPages in tableCtlCollection)
			{
				switch(tableTabPages.Text)
				{
					case "Pure":
						apedPropertiesAndParametersManagerPureCtl1.OnUndoSelectedChangedApedProperties(changedPropertyList);
						break;
					case "Binary":
						apedPropertiesAndParametersManagerBinaryCtl1.OnUndoSelectedChangedApedProperties(changedPropertyList);
						break;
					case "Ternary":
						apedPropertiesAndParametersManagerTernaryCtl1.OnUndoSelectedChangedApedProperties(changedPropertyList);
						break;
					case "Pair":
						apedPropertiesAndParametersManagerPairCtl1.OnUndoSelectedChangedApedProperties(changedPropertyList);
						break;
				}
			}
		}

		public bool IsAnyValueWithName(string name)
		{
			return false;
		}

		public void RemoveAnyValueWithName(string name)
		{
		}


		public bool IsNameAlreadyExisted(string name, out string nameType)
		{
			nameType = null;
			return false;
		}

		public void OnCleanChangedProperties()
		{
			// Runs after a successful submit, through OnSubmitOKClicked, and clears the change
			// lists of the present editors only.
			ICollection tableCtlCollection = tabControlPropertiesAndParametersManager.TabPages;

			foreach(TabPage tableTabPages in tableCtlCollection)
			{
				switch(tableTabPages.Text)
				{
					case "Pure":
						apedPropertiesAndParametersManagerPureCtl1.OnCleanChangedProperties();
						break;
					case "Binary":
						apedPropertiesAndParametersManagerBinaryCtl1.OnCleanChangedProperties();
						break;
					case "Ternary":
						apedPropertiesAndParametersManagerTernaryCtl1.OnCleanChangedProperties();
						break;
					case "Pair":
						apedPropertiesAndParametersManagerPairCtl1.OnCleanChangedProperties();
						break;
				}
			}
		}
		#endregion
	}
}
