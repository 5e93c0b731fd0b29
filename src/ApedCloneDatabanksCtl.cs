/*
 * Lets the user choose which databanks of a source database go into a target APED database, using
 * two tree views and the >, >>, < and << buttons. Each source databank is wrapped once in an
 * IApedNewDatabank kept in mySourceDatabanks. The Available and Selected lists hold those same
 * objects by reference, plus any renamed copies that ApedChangeDatabankNameForm produces when a
 * name is already taken. Each click that changes a list, and each change of source, edits the
 * lists first and then rebuilds both trees and then the button states. The source and selection
 * are handed to the target IApedDatabase in the constructors and again when focus leaves, and the
 * data constructors build their controls through SetupShowSourceDatabases or HideSourceDatabases
 * instead of InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCloneDatabanksCtl.
	/// </summary>
	public class ApedCloneDatabanksCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxSelectedDBS;
		private System.Windows.Forms.GroupBox groupBoxAvailable;
		private System.Windows.Forms.GroupBox groupBoxSelected;
		private System.Windows.Forms.Button buttonMove;
		private System.Windows.Forms.Button buttonMoveAll;
		private System.Windows.Forms.Button buttonReturn;
		private System.Windows.Forms.Button buttonReturnAll;
		private System.Windows.Forms.TreeView treeViewAvailable;
		private System.Windows.Forms.TreeView treeViewSelected;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxSourceDatabase;

		/// <summary>
		/// Database passed to a constructor; the three-argument constructor reads its databanks
		/// into myTargetDatabankList and, without myApedDatabases, offers its alias as the only
		/// combo entry.
		/// </summary>
		private IDatabase myDatabase;
		/// <summary>
		/// Target whose SourceDatabase is read on construction and re-show, and whose
		/// SourceDatabase and SelectedDatabanks are written back.
		/// </summary>
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Currently chosen source; its alias labels the Available root and decides whether
		/// SetSourceDatabase resets the lists.
		/// </summary>
		private IDatabase mySourceDatabase;

		/// <summary>
		/// One wrapper per databank of the current source, in enumeration order; &gt;&gt; and
		/// &lt;&lt; rebuild the other lists from it.
		/// </summary>
		private ArrayList mySourceDatabanks = new ArrayList();
		/// <summary>
		/// Wrappers not yet moved; the same objects as in mySourceDatabanks, so Contains and Remove
		/// match by reference.
		/// </summary>
		private ArrayList myAvailableDatabanks = new ArrayList();
		/// <summary>
		/// Pending selection: original wrappers moved unchanged and renamed copies made by the
		/// rename form.
		/// </summary>
		private ArrayList myTargetDatabanks = new ArrayList();
		/// <summary>
		/// Source databanks keyed by name, refilled together with mySourceDatabanks.
		/// </summary>
		private System.Collections.SortedList mySourceDatabankList = new SortedList();
		/// <summary>
		/// Names of databanks already in the database given to the three-argument constructor; used
		/// for clash checks and passed to the rename form.
		/// </summary>
		private System.Collections.SortedList myTargetDatabankList = new SortedList();
		/// <summary>
		/// Names of the pending selection, rebuilt from myTargetDatabanks by SetNewDatabankList
		/// before each single-item clash check.
		/// </summary>
		private System.Collections.SortedList myNewDatabankList = new SortedList();

		/// <summary>
		/// Choices for the source combo keyed by name; stays null when the list given is null or
		/// empty.
		/// </summary>
		private System.Collections.SortedList myApedDatabases;

		/// <summary>
		/// Wrapper picked in either tree; &gt; and &lt; read it again from their own tree before
		/// use.
		/// </summary>
		private IApedNewDatabank mySelectedDatabank;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ApedCloneDatabanksCtl(IDatabase database, IApedDatabase apedDatabase)
		{			
			// Leave writes back to the target only while this flag is true; every constructor sets
			// it.
			ApedGlobal.bCheck = true;


			if (database != null)
			{
				myDatabase = database;
				SetupShowSourceDatabases();
			} 
			else 
			{
				// HideSourceDatabases creates label1 and the combo but does not place them, so
				// they exist as fields and the next lines can still hide and disable them.
				HideSourceDatabases();
				label1.Visible = false;
				label1.Enabled = false;
				comboBoxSourceDatabase.Visible = false;
				comboBoxSourceDatabase.Enabled = false;

			}
			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
				SetBothDatabases();
			}

			// The target receives the same ArrayList object this control edits; >> and << replace
			// that object with a clone, which is why Leave assigns it again.
			myApedDatabase.SelectedDatabanks = myTargetDatabanks;
			groupBoxAvailable.Text = "Source Database";
			groupBoxSelected.Text = "Target Database";
		}

		/// <summary>
		/// Three-argument form: also records the names the target database already has and fills
		/// the source combo, either from apedDatabases or with the alias of database.
		/// </summary>
		public ApedCloneDatabanksCtl(IDatabase database, IApedDatabase apedDatabase, SortedList apedDatabases)
		{
			// An empty list counts as none, so the combo then falls back to the single alias of
			// myDatabase.
			if (apedDatabases != null && apedDatabases.Count>0)
			{
				myApedDatabases = apedDatabases;
			}

			ApedGlobal.bCheck = true;

			if (database != null)
			{
				myDatabase = database;
				
				IDatabankCollection databanks;
				// These databanks are taken as what the target already holds. Example: if it has a
				// databank named X, moving source databank X with > opens the rename dialog and >>
				// is refused.
				myDatabase.EnumerateDatabanks(out databanks);
				
				if (databanks != null)
				{
					myTargetDatabankList.Clear();
					foreach (IDatabank targetDatabank in databanks)
					{
						// SortedList.Add throws ArgumentException on a repeated key, so databank
						// names are expected to be distinct.
						myTargetDatabankList.Add(targetDatabank.Name, targetDatabank);
					}
				}

				// The controls must be created before the combo can be filled below.
				SetupShowSourceDatabases();
				if (myApedDatabases == null)
				{
					comboBoxSourceDatabase.Items.Clear();
					comboBoxSourceDatabase.Items.Add(myDatabase.Alias);
				} 
				else 
				{
					comboBoxSourceDatabase.Items.Clear();
					// Items are the entries' Name values; the combo handler uses the selected text
					// as the key into myApedDatabases.
					foreach(IApedDatabase iApedDatabase in myApedDatabases.Values)
					{
						comboBoxSourceDatabase.Items.Add(iApedDatabase.Name);
					}
				}
			} else {
				HideSourceDatabases();
				label1.Visible = false;
				label1.Enabled = false;
				comboBoxSourceDatabase.Visible = false;
				comboBoxSourceDatabase.Enabled = false;
			}
			// Assigned unconditionally here, whereas the first constructor keeps a null
			// apedDatabase out of the field.
			myApedDatabase = apedDatabase;
			SetBothDatabases();

			myApedDatabase.SelectedDatabanks = myTargetDatabanks;
			groupBoxAvailable.Text = "Source Database";
			groupBoxSelected.Text = "Target Database";
		}

		/// <summary>
		/// Reapplies the target's stored source, which SetSourceDatabase ignores when its alias
		/// equals the current one, so a re-show keeps the user's lists. SetButtonStates comes last
		/// because it reads the nodes the two rebuilds create.
		/// </summary>
		private void SetBothDatabases()
		{
			if (myApedDatabase.SourceDatabase != null)
			{
				SetSourceDatabase(myApedDatabase.SourceDatabase);
			}

			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();
			SetButtonStates();

		}

		/// <summary>
		/// A source with a different alias resets everything: Selected is emptied and Available is
		/// refilled with fresh wrappers. Example: current alias A with Selected {X}; a call with
		/// alias A changes nothing, a call with alias B empties Selected. The trees are not redrawn
		/// here, so callers rebuild them afterwards.
		/// </summary>
		public void SetSourceDatabase(IDatabase sourceDatabase)
		{
		
			if (IsSetSourceDatabase(sourceDatabase))
			{
				myTargetDatabanks.Clear();
				mySourceDatabase = sourceDatabase;
				mySourceDatabanks.Clear();
				myAvailableDatabanks.Clear();

				IDatabankCollection databanks;
				mySourceDatabase.EnumerateDatabanks(out databanks);
				// A null collection leaves all lists empty, and Available then shows only the root
				// node.
				if (databanks != null)
				{
					SetSourceDatabanks(databanks);
				}

			}
		}

		/// <summary>
		/// True when no source is set yet or the aliases differ by ordinal string comparison. The
		/// argument is dereferenced once a source exists, so it must be non-null then.
		/// </summary>
		private bool IsSetSourceDatabase(IDatabase sourceDatabase)
		{
			if(mySourceDatabase == null)
			{
				return true;
			}

			if (mySourceDatabase.Alias != sourceDatabase.Alias)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Replaces the source list with one new wrapper per databank and points Available at a
		/// copy of it, so every source databank starts out available.
		/// </summary>
		private void SetSourceDatabanks(IDatabankCollection databanks)
		{
			mySourceDatabanks.Clear();
			mySourceDatabankList.Clear();

			foreach (IDatabank databank in databanks)
			{
				IApedNewDatabank myNewDatabank;
				GetNewDatabank(databank, out myNewDatabank);
				mySourceDatabanks.Add(myNewDatabank);
				// Add throws on a repeated databank name, aborting the rest of the loop.
				mySourceDatabankList.Add(databank.Name, databank);
			}
			// This empties the old Available list object just before the field is pointed at a new
			// one.
			myAvailableDatabanks.Clear();
			// ArrayList.Clone is shallow, so Available holds the very wrappers in
			// mySourceDatabanks and reference checks in UpdateBothDatabanks1 and 2 match across
			// the lists.
			myAvailableDatabanks = (ArrayList) mySourceDatabanks.Clone();
		}

		/// <summary>
		/// Copies Name and Description and keeps the databank itself; SourceDatabank is not set
		/// here, and UpdateBothDatabanks2 checks that property to tell renamed copies from
		/// originals.
		/// </summary>
		private void GetNewDatabank(IDatabank databank, out  IApedNewDatabank newDatabank)
		{
			 newDatabank = new ApedNewDatabank();
			 newDatabank.Name = databank.Name;
			 newDatabank.Description = databank.Description;
			 newDatabank.Databank = databank;

		}

		/// <summary>
		/// Designer-only path: no database is set, and the controls come from InitializeComponent.
		/// </summary>
		public ApedCloneDatabanksCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxSelectedDBS = new System.Windows.Forms.GroupBox();
			this.buttonReturnAll = new System.Windows.Forms.Button();
			this.buttonReturn = new System.Windows.Forms.Button();
			this.buttonMoveAll = new System.Windows.Forms.Button();
			this.buttonMove = new System.Windows.Forms.Button();
			this.groupBoxSelected = new System.Windows.Forms.GroupBox();
			this.treeViewSelected = new System.Windows.Forms.TreeView();
			this.groupBoxAvailable = new System.Windows.Forms.GroupBox();
			this.treeViewAvailable = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxSourceDatabase = new System.Windows.Forms.ComboBox();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSelectedDBS.SuspendLayout();
			this.groupBoxSelected.SuspendLayout();
			this.groupBoxAvailable.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(72, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(328, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a list of databanks from the source database to be cloned:";
			// 
			// groupBoxSelectedDBS
			// 
			this.groupBoxSelectedDBS.Controls.Add(this.comboBoxSourceDatabase);
			this.groupBoxSelectedDBS.Controls.Add(this.label1);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturnAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturn);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMoveAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMove);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxSelected);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxAvailable);
			this.groupBoxSelectedDBS.Location = new System.Drawing.Point(8, 40);
			this.groupBoxSelectedDBS.Name = "groupBoxSelectedDBS";
			this.groupBoxSelectedDBS.Size = new System.Drawing.Size(456, 256);
			this.groupBoxSelectedDBS.TabIndex = 1;
			this.groupBoxSelectedDBS.TabStop = false;
			this.groupBoxSelectedDBS.Text = "Select databanks from the source database";
			// 
			// buttonReturnAll
			// 
			this.buttonReturnAll.Location = new System.Drawing.Point(208, 200);
			this.buttonReturnAll.Name = "buttonReturnAll";
			this.buttonReturnAll.Size = new System.Drawing.Size(40, 23);
			this.buttonReturnAll.TabIndex = 5;
			this.buttonReturnAll.Text = "<<";
			this.buttonReturnAll.Click += new System.EventHandler(this.buttonReturnAll_Click);
			// 
			// buttonReturn
			// 
			this.buttonReturn.Location = new System.Drawing.Point(208, 168);
			this.buttonReturn.Name = "buttonReturn";
			this.buttonReturn.Size = new System.Drawing.Size(40, 23);
			this.buttonReturn.TabIndex = 4;
			this.buttonReturn.Text = "<";
			this.buttonReturn.Click += new System.EventHandler(this.buttonReturn_Click);
			// 
			// buttonMoveAll
			// 
			this.buttonMoveAll.Location = new System.Drawing.Point(208, 112);
			this.buttonMoveAll.Name = "buttonMoveAll";
			this.buttonMoveAll.Size = new System.Drawing.Size(40, 23);
			this.buttonMoveAll.TabIndex = 3;
			this.buttonMoveAll.Text = ">>";
			this.buttonMoveAll.Click += new System.EventHandler(this.buttonMoveAll_Click);
			// 
			// buttonMove
			// 
			this.buttonMove.Location = new System.Drawing.Point(208, 80);
			this.buttonMove.Name = "buttonMove";
			this.buttonMove.Size = new System.Drawing.Size(40, 23);
			this.buttonMove.TabIndex = 2;
			this.buttonMove.Text = ">";
			this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
			// 
			// groupBoxSelected
			// 
			this.groupBoxSelected.Controls.Add(this.treeViewSelected);
			this.groupBoxSelected.Location = new System.Drawing.Point(256, 48);
			this.groupBoxSelected.Name = "groupBoxSelected";
			this.groupBoxSelected.Size = new System.Drawing.Size(192, 200);
			this.groupBoxSelected.TabIndex = 1;
			this.groupBoxSelected.TabStop = false;
			this.groupBoxSelected.Text = "Selected";
			// 
			// treeViewSelected
			// 
			this.treeViewSelected.ImageIndex = -1;
			this.treeViewSelected.Location = new System.Drawing.Point(8, 16);
			this.treeViewSelected.Name = "treeViewSelected";
			this.treeViewSelected.SelectedImageIndex = -1;
			this.treeViewSelected.Size = new System.Drawing.Size(176, 176);
			this.treeViewSelected.TabIndex = 0;
			this.treeViewSelected.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelected_AfterSelect);
			// 
			// groupBoxAvailable
			// 
			this.groupBoxAvailable.Controls.Add(this.treeViewAvailable);
			this.groupBoxAvailable.Location = new System.Drawing.Point(8, 48);
			this.groupBoxAvailable.Name = "groupBoxAvailable";
			this.groupBoxAvailable.Size = new System.Drawing.Size(192, 200);
			this.groupBoxAvailable.TabIndex = 0;
			this.groupBoxAvailable.TabStop = false;
			this.groupBoxAvailable.Text = "Available";
			// 
			// treeViewAvailable
			// 
			this.treeViewAvailable.ImageIndex = -1;
			this.treeViewAvailable.Location = new System.Drawing.Point(8, 16);
			this.treeViewAvailable.Name = "treeViewAvailable";
			this.treeViewAvailable.SelectedImageIndex = -1;
			this.treeViewAvailable.Size = new System.Drawing.Size(176, 176);
			this.treeViewAvailable.TabIndex = 0;
			this.treeViewAvailable.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailable_AfterSelect);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Source database:";
			// 
			// comboBoxSourceDatabase
			// 
			this.comboBoxSourceDatabase.Location = new System.Drawing.Point(104, 24);
			this.comboBoxSourceDatabase.Name = "comboBoxSourceDatabase";
			this.comboBoxSourceDatabase.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSourceDatabase.TabIndex = 7;
			this.comboBoxSourceDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabase_SelectedIndexChanged);
			// 
			// ApedCloneDatabanksCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabanksCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabanksCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneDatabanksCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneDatabanksCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region ApedCloneDatabanksCtl_Load
		/// <summary>
		/// Disables &gt;, &lt; and &lt;&lt; but leaves &gt;&gt; as last computed. VisibleChanged
		/// also calls this after rebuilding, so &lt;&lt; stays off even with items in Selected
		/// until a tree selection runs SetButtonStates again.
		/// </summary>
		private void ApedCloneDatabanksCtl_Load(object sender, System.EventArgs e)
		{
			buttonMove.Enabled = false;
			buttonReturn.Enabled = false;
			buttonReturnAll.Enabled = false;

		}
		#endregion

		#region ApedCloneDatabanksCtl_Leave
		private void ApedCloneDatabanksCtl_Leave(object sender, System.EventArgs e)
		{
			// Writes happen only while the flag is true; the constructors set it and other code
			// may clear it.
			if (ApedGlobal.bCheck)
			{
				// The source picked here is written to the target, so a later re-show reapplies
				// the current choice.
				if (mySourceDatabase != null)
				{
					myApedDatabase.SourceDatabase = mySourceDatabase;
				}

				// An empty selection is not written, so the target keeps the last list it
				// received.
				if (myTargetDatabanks.Count > 0)
				{
					myApedDatabase.SelectedDatabanks = myTargetDatabanks;
				}
			}

		}
		#endregion

		#region ApedCloneDatabanksCtl_VisibleChanged
		/// <summary>
		/// On becoming visible, redraws from the target's stored source, which Leave may have
		/// written; lists survive the round trip when the alias is unchanged.
		/// </summary>
		private void ApedCloneDatabanksCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible) 
			{
				// Without a stored source the trees are not rebuilt, and only the button reset
				// below runs.
				if (myApedDatabase.SourceDatabase != null)
				{
					SetBothDatabases();
				}
				ApedCloneDatabanksCtl_Load(sender,e);
			}
		}
		#endregion

		#region comboBoxSourceDatabase_SelectedIndexChanged
		private void comboBoxSourceDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo is filled from myApedDatabases when that list was given, else with the
			// single alias of myDatabase. The selected text is used directly as the list's key.
			string SelectedItem = comboBoxSourceDatabase.SelectedItem.ToString();
			// Defaults to myDatabase; only with a myApedDatabases list is the selected entry's
			// database used.
			IDatabase database = myDatabase;
			if (myApedDatabases != null)
			{
				IApedDatabase apedDatabase = (IApedDatabase)myApedDatabases[SelectedItem];
				database = apedDatabase.Database;
			}
			// Choosing the source already shown keeps the current Available and Selected lists.
			if (mySourceDatabase != null && database.Alias == mySourceDatabase.Alias)
			{
				return;
			}
			// The alias differs here, so SetSourceDatabase clears Selected and refills Available;
			// UpdateAllControls must follow it because it reads the new mySourceDatabase.
			SetSourceDatabase(database);
			UpdateAllControls();
			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();
			SetButtonStates();
		}
		#endregion

		#region treeViewAvailable_AfterSelect
		/// <summary>
		/// Selecting the root or a databank both refresh the buttons; &gt; is enabled only for a
		/// databank node.
		/// </summary>
		private void treeViewAvailable_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (treeViewAvailable.SelectedNode != null)
			{
				SetButtonStates();
				// mySelectedDatabank is shared by both trees; > and < take it again from their own
				// tree when clicked. The root node's Tag is a database, so selecting the root sets
				// this to null.
				mySelectedDatabank = treeViewAvailable.SelectedNode.Tag as IApedNewDatabank;
			}
		}
		#endregion

		#region treeViewSelected_AfterSelect
		private void treeViewSelected_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (treeViewSelected.SelectedNode != null)
			{
				// < is enabled only when this node's Tag is an IApedNewDatabank, as on every child
				// node that UpdateTargetDatabanks creates.
				SetButtonStates();
				mySelectedDatabank = treeViewSelected.SelectedNode.Tag as IApedNewDatabank;
			}
		}
		#endregion

		#region buttonMove_Click
		/// <summary>
		/// &gt; moves one databank, possibly through the rename dialog. The rebuild then clears
		/// both trees, which drops the selection, so &gt; and &lt; stay disabled until the user
		/// selects again.
		/// </summary>
		private void buttonMove_Click(object sender, System.EventArgs e)
		{ 
			UpdateBothDatabanks1();
			
			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();
			SetButtonStates();
		}

		/// <summary>
		/// Checks every source databank, moved or not, against the target database's names.
		/// Example: source {A, B} and target names {B} return true. With an empty or null
		/// myTargetDatabankList, as after the two-argument constructor, it returns false.
		/// </summary>
		private bool IsAnyDatabankWithSameName()
		{
			if (myTargetDatabankList != null && myTargetDatabankList.Count > 0)
			{
				foreach (IApedNewDatabank iNewDatabank in mySourceDatabanks)
				{
					if (myTargetDatabankList.ContainsKey(iNewDatabank.Name))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks one name against the target database first and then against the pending
		/// selection, refreshing that list in between.
		/// </summary>
		private bool IsAnyDatabankWithSameName(IApedNewDatabank newDatabank)
		{

			if (myTargetDatabankList != null && myTargetDatabankList.Count > 0)
			{
				if (myTargetDatabankList.ContainsKey(newDatabank.Name))
				{
					return true;
				}
			}
			// When Selected is empty, SetNewDatabankList leaves myNewDatabankList unchanged, so
			// the check below uses its previous contents.
			SetNewDatabankList();
			if (myNewDatabankList != null && myNewDatabankList.Count > 0)
			{
				if (myNewDatabankList.ContainsKey(newDatabank.Name))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region buttonMoveAll_Click
		/// <summary>
		/// &gt;&gt; moves every source databank at once and cannot rename, so any name clash stops
		/// it.
		/// </summary>
		private void buttonMoveAll_Click(object sender, System.EventArgs e)
		{
			bool isAnyDatabankWithSameName = IsAnyDatabankWithSameName();
			if (isAnyDatabankWithSameName)
			{
				string StrMessage = "At least one databank with the same name already exists in Target Database " + myApedDatabase.Name + ".  Please use single databank selection > . ";
					MessageBox.Show(StrMessage, "APED",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// >> stays hidden until UpdateAllControls shows it again after a source change in
				// the combo.
				buttonMoveAll.Visible = false;
				return;
			}
			myAvailableDatabanks.Clear();
			// This empties the list object the target last received, before myTargetDatabanks is
			// replaced.
			myTargetDatabanks.Clear();
			// The new Selected list is a fresh copy of all source wrappers, so renamed copies
			// already in Selected are dropped. Example: source {A, B, C}, Selected {A'} (a renamed
			// A), Available {B, C}; after >> Available is {} and Selected is {A, B, C}.
			myTargetDatabanks = (ArrayList) mySourceDatabanks.Clone();
			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();
			SetButtonStates();
		}
		#endregion

		#region buttonReturn_Click
		/// <summary>
		/// &lt; sends the selected item back to Available; the rebuild drops the selection, as with
		/// &gt;.
		/// </summary>
		private void buttonReturn_Click(object sender, System.EventArgs e)
		{
			UpdateBothDatabanks2();
			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();

			SetButtonStates();
		}
		#endregion

		#region buttonReturnAll_Click
		private void buttonReturnAll_Click(object sender, System.EventArgs e)
		{
			myAvailableDatabanks.Clear();
			myTargetDatabanks.Clear();
 			// Available is reset to all source wrappers in original order, and any renamed copies
 			// in Selected are discarded.
 			myAvailableDatabanks = (ArrayList) mySourceDatabanks.Clone();
			UpdateAvailableDatabanks();
			UpdateTargetDatabanks();

			SetButtonStates();
		}
		#endregion

		#region SetButtonStates
		/// <summary>
		/// Derives all four Enabled states from the trees only: &gt; and &lt; need a selected
		/// databank node in their own tree, and &gt;&gt; and &lt;&lt; need a root with children.
		/// Visible is left alone, so a hidden &gt;&gt; can still be enabled.
		/// </summary>
		private void SetButtonStates()
		{
			TreeNode parentNode = treeViewAvailable.SelectedNode;
			buttonMove.Enabled = false;
			if (parentNode != null)
			{
				IApedNewDatabank parentDatabank = treeViewAvailable.SelectedNode.Tag as IApedNewDatabank;
				if (parentDatabank != null)
				{
					buttonMove.Enabled = true;
				}
			}

			buttonMoveAll.Enabled = false;
			// Only root nodes are checked. Example: an Available root with 0 children turns >>
			// off, and with 1 child turns it on.
			foreach (TreeNode myNode in treeViewAvailable.Nodes)
			{
				if (0 < myNode.Nodes.Count)
				{
					buttonMoveAll.Enabled = true;
					break;
				}
			}

			TreeNode resultNode = treeViewSelected.SelectedNode;
			buttonReturn.Enabled = false;
			if (resultNode != null)
			{
				IApedNewDatabank resultDatabank = treeViewSelected.SelectedNode.Tag as IApedNewDatabank;
				if (resultDatabank != null)
				{
					buttonReturn.Enabled = true;
				}
			}

			buttonReturnAll.Enabled = false;
			foreach (TreeNode myNode in treeViewSelected.Nodes)
			{
				if (0 < myNode.Nodes.Count)
				{
					buttonReturnAll.Enabled = true;
					break;
				}
			}
		}
		#endregion

		#region UpdateAvailableDatabanks
		/// <summary>
		/// Rebuilds Available as one root for the source, tagged with the IDatabase, and one child
		/// per available wrapper in list order. Clearing the nodes discards any previous selection.
		/// </summary>
		private void UpdateAvailableDatabanks()
		{	
			treeViewAvailable.BeginUpdate();
			treeViewAvailable.Nodes.Clear();

			// With no source chosen the tree stays empty, and SetButtonStates then disables > and
			// >>.
			if (mySourceDatabase != null)
			{
					TreeNode parentNode = new TreeNode(mySourceDatabase.Alias);
					parentNode.Tag = mySourceDatabase;
					treeViewAvailable.Nodes.Add(parentNode);

					if(myAvailableDatabanks != null && myAvailableDatabanks.Count > 0)
					{
						foreach (IApedNewDatabank iNewDatabank in myAvailableDatabanks)
						{
							TreeNode childNode = new TreeNode(iNewDatabank.Name);
							childNode.Tag = iNewDatabank;
							parentNode.Nodes.Add(childNode);
						}
					}
			}

			// Expanding keeps every databank visible, and BeginUpdate and EndUpdate keep the tree
			// from repainting for each added node.
			treeViewAvailable.ExpandAll();
			treeViewAvailable.EndUpdate();
		}
		#endregion

		#region UpdateTargetDatabanks
		/// <summary>
		/// Rebuilds Selected as one root named after the target, tagged with the IApedDatabase, and
		/// one child per pending wrapper.
		/// </summary>
		private void UpdateTargetDatabanks()
		{	
			treeViewSelected.BeginUpdate();
			treeViewSelected.Nodes.Clear();
			
			if (myApedDatabase != null)
			{
				TreeNode parentNode = new TreeNode(myApedDatabase.Name);
				parentNode.Tag = myApedDatabase;
				treeViewSelected.Nodes.Add(parentNode);
				
				if(myTargetDatabanks != null && myTargetDatabanks.Count > 0)
				{
					foreach (IApedNewDatabank iNewDatabank in myTargetDatabanks)
					{
						TreeNode childNode = new TreeNode(iNewDatabank.Name);
						childNode.Tag = iNewDatabank;
						parentNode.Nodes.Add(childNode);
					}
				}
			}
			treeViewSelected.ExpandAll();
			treeViewSelected.EndUpdate();

		}
		#endregion

		#region SetNewDatabankList
		/// <summary>
		/// Rebuilds the name index of pending selections; Add throws if two pending items share a
		/// name.
		/// </summary>
		private void SetNewDatabankList()
		{
			if(myTargetDatabanks != null && myTargetDatabanks.Count > 0)
			{
				myNewDatabankList.Clear();
				foreach (IApedNewDatabank iNewDatabank in myTargetDatabanks)
				{
					myNewDatabankList.Add(iNewDatabank.Name, iNewDatabank);
				}
			}
		}
		#endregion

		#region UpdateBothDatabanks1
		private void UpdateBothDatabanks1()
		{
			// mySelectedDatabank is taken from the Available selection, which > requires to be a
			// databank node.
			mySelectedDatabank = treeViewAvailable.SelectedNode.Tag as IApedNewDatabank;
			// True when the name exists in the target database or among pending selections; false
			// moves the same wrapper object unchanged.
			bool SameName = IsAnyDatabankWithSameName(mySelectedDatabank);
			IApedNewDatabank newDatabank = null;
					
			if (SameName == true)
			{
				// The form sets newDatabank through its out parameter. Closing it without Change or
				// Overwritten returns Cancel, and the databank then stays in Available.
				ApedChangeDatabankNameForm apedChangeDatabankNameForm = new ApedChangeDatabankNameForm(1, mySelectedDatabank, myApedDatabase, myTargetDatabankList, myNewDatabankList, out newDatabank);
				System.Windows.Forms.DialogResult result = apedChangeDatabankNameForm.ShowDialog();
				if (result == System.Windows.Forms.DialogResult.Cancel)
				{
					return;
				}
			}
			else
			{
				// The original wrapper is shared with mySourceDatabanks, so it can later be found
				// there by reference.
				myTargetDatabanks.Add(mySelectedDatabank);
			}
			// Only the dialog path can set newDatabank; the renamed wrapper joins Selected
			// alongside any original moved earlier.
			if (newDatabank != null)
			{
				myTargetDatabanks.Add(newDatabank);
			}
			// The original leaves Available whether it was moved unchanged or a renamed copy was
			// made.
			if (myAvailableDatabanks.Contains(mySelectedDatabank))
			{
				myAvailableDatabanks.Remove(mySelectedDatabank);
			}
		}
		#endregion

		#region UpdateBothDatabanks2
		/// <summary>
		/// Reverses a move. A Selected item whose SourceDatabank is set counts as a copy, and its
		/// original goes back to Available; otherwise the item itself goes back.
		/// </summary>
		private void UpdateBothDatabanks2()
		{

			mySelectedDatabank = treeViewSelected.SelectedNode.Tag as IApedNewDatabank;
			if (mySelectedDatabank.SourceDatabank != null)
			{
				IApedNewDatabank sourceDatabank;
				// The cast requires SourceDatabank to hold an IApedNewDatabank wrapper and throws
				// InvalidCastException otherwise.
				sourceDatabank = (IApedNewDatabank)mySelectedDatabank.SourceDatabank;

				if(!myAvailableDatabanks.Contains(sourceDatabank))
				{
					// Returned items are appended, so Available order can differ from source
					// order. Example: Available {B, C}; returning A gives {B, C, A}.
					myAvailableDatabanks.Add(sourceDatabank);
				}
			}
			else
			{
				if(!myAvailableDatabanks.Contains(mySelectedDatabank))
				{
					myAvailableDatabanks.Add(mySelectedDatabank);
				}
			}

			// Removal is by reference, so only this exact wrapper leaves Selected; an identical
			// copy elsewhere stays.
			if(myTargetDatabanks.Contains(mySelectedDatabank))
			{
				myTargetDatabanks.Remove(mySelectedDatabank);
			}
		}
		#endregion

		#region UpdateAllControls
		/// <summary>
		/// Shows &gt;&gt; again after a source change, and hides it when the source alias equals
		/// the target's Name; it reads mySourceDatabase and myApedDatabase, so both must be set.
		/// </summary>
		private void UpdateAllControls()
		{
			buttonMoveAll.Visible = true;
			
			if(mySourceDatabase.Alias == myApedDatabase.Name)
			{
				buttonMoveAll.Visible = false;
			}
		}
		#endregion

		#region SetupShowSourceDatabases
		/// <summary>
		/// Creates the same controls as InitializeComponent, with a slightly narrower layout and
		/// with the source combo row in place; the data constructors call it instead of
		/// InitializeComponent, so the controls and event hookups come only from here.
		/// </summary>
		private void SetupShowSourceDatabases()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxSelectedDBS = new System.Windows.Forms.GroupBox();
			this.buttonReturnAll = new System.Windows.Forms.Button();
			this.buttonReturn = new System.Windows.Forms.Button();
			this.buttonMoveAll = new System.Windows.Forms.Button();
			this.buttonMove = new System.Windows.Forms.Button();
			this.groupBoxSelected = new System.Windows.Forms.GroupBox();
			this.treeViewSelected = new System.Windows.Forms.TreeView();
			this.groupBoxAvailable = new System.Windows.Forms.GroupBox();
			this.treeViewAvailable = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxSourceDatabase = new System.Windows.Forms.ComboBox();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSelectedDBS.SuspendLayout();
			this.groupBoxSelected.SuspendLayout();
			this.groupBoxAvailable.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(72, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(328, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a list of databanks from the source database to be cloned:";
			// 
			// groupBoxSelectedDBS
			// 
			this.groupBoxSelectedDBS.Controls.Add(this.comboBoxSourceDatabase);
			this.groupBoxSelectedDBS.Controls.Add(this.label1);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturnAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturn);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMoveAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMove);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxSelected);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxAvailable);
			// The group starts 8 pixels further right and is 16 narrower than the designer layout,
			// and the trees and buttons shift to match.
			this.groupBoxSelectedDBS.Location = new System.Drawing.Point(16, 40);
			this.groupBoxSelectedDBS.Name = "groupBoxSelectedDBS";
			this.groupBoxSelectedDBS.Size = new System.Drawing.Size(440, 256);
			this.groupBoxSelectedDBS.TabIndex = 1;
			this.groupBoxSelectedDBS.TabStop = false;
			this.groupBoxSelectedDBS.Text = "Select databanks from the source database";
			// 
			// buttonReturnAll
			// 
			this.buttonReturnAll.Location = new System.Drawing.Point(200, 200);
			this.buttonReturnAll.Name = "buttonReturnAll";
			this.buttonReturnAll.Size = new System.Drawing.Size(40, 23);
			this.buttonReturnAll.TabIndex = 5;
			this.buttonReturnAll.Text = "<<";
			this.buttonReturnAll.Click += new System.EventHandler(this.buttonReturnAll_Click);
			// 
			// buttonReturn
			// 
			this.buttonReturn.Location = new System.Drawing.Point(200, 168);
			this.buttonReturn.Name = "buttonReturn";
			this.buttonReturn.Size = new System.Drawing.Size(40, 23);
			this.buttonReturn.TabIndex = 4;
			this.buttonReturn.Text = "<";
			this.buttonReturn.Click += new System.EventHandler(this.buttonReturn_Click);
			// 
			// buttonMoveAll
			// 
			this.buttonMoveAll.Location = new System.Drawing.Point(200, 112);
			this.buttonMoveAll.Name = "buttonMoveAll";
			this.buttonMoveAll.Size = new System.Drawing.Size(40, 23);
			this.buttonMoveAll.TabIndex = 3;
			this.buttonMoveAll.Text = ">>";
			this.buttonMoveAll.Click += new System.EventHandler(this.buttonMoveAll_Click);
			// 
			// buttonMove
			// 
			this.buttonMove.Location = new System.Drawing.Point(200, 80);
			this.buttonMove.Name = "buttonMove";
			this.buttonMove.Size = new System.Drawing.Size(40, 23);
			this.buttonMove.TabIndex = 2;
			this.buttonMove.Text = ">";
			this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
			// 
			// groupBoxSelected
			// 
			this.groupBoxSelected.Controls.Add(this.treeViewSelected);
			this.groupBoxSelected.Location = new System.Drawing.Point(248, 48);
			this.groupBoxSelected.Name = "groupBoxSelected";
			this.groupBoxSelected.Size = new System.Drawing.Size(184, 200);
			this.groupBoxSelected.TabIndex = 1;
			this.groupBoxSelected.TabStop = false;
			this.groupBoxSelected.Text = "Selected";
			// 
			// treeViewSelected
			// 
			this.treeViewSelected.ImageIndex = -1;
			this.treeViewSelected.Location = new System.Drawing.Point(8, 16);
			this.treeViewSelected.Name = "treeViewSelected";
			this.treeViewSelected.SelectedImageIndex = -1;
			this.treeViewSelected.Size = new System.Drawing.Size(168, 176);
			this.treeViewSelected.TabIndex = 0;
			this.treeViewSelected.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelected_AfterSelect);
			// 
			// groupBoxAvailable
			// 
			this.groupBoxAvailable.Controls.Add(this.treeViewAvailable);
			this.groupBoxAvailable.Location = new System.Drawing.Point(8, 48);
			this.groupBoxAvailable.Name = "groupBoxAvailable";
			this.groupBoxAvailable.Size = new System.Drawing.Size(184, 200);
			this.groupBoxAvailable.TabIndex = 0;
			this.groupBoxAvailable.TabStop = false;
			this.groupBoxAvailable.Text = "Available";
			// 
			// treeViewAvailable
			// 
			this.treeViewAvailable.ImageIndex = -1;
			this.treeViewAvailable.Location = new System.Drawing.Point(8, 16);
			this.treeViewAvailable.Name = "treeViewAvailable";
			this.treeViewAvailable.SelectedImageIndex = -1;
			this.treeViewAvailable.Size = new System.Drawing.Size(168, 176);
			this.treeViewAvailable.TabIndex = 0;
			this.treeViewAvailable.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailable_AfterSelect);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Source database:";
			// 
			// comboBoxSourceDatabase
			// 
			this.comboBoxSourceDatabase.Location = new System.Drawing.Point(104, 24);
			this.comboBoxSourceDatabase.Name = "comboBoxSourceDatabase";
			this.comboBoxSourceDatabase.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSourceDatabase.TabIndex = 7;
			this.comboBoxSourceDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabase_SelectedIndexChanged);
			// 
			// ApedCloneDatabanksCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabanksCtl";
			this.Size = new System.Drawing.Size(470, 300);
			// These control-level events are hooked here because InitializeComponent does not run
			// on this path.
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabanksCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneDatabanksCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneDatabanksCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region HideSourceDatabases
		/// <summary>
		/// Builds the layout without a source selector: label1 and the combo are created but never
		/// added to a parent, and the buttons and trees move up into the space freed.
		/// </summary>
		private void HideSourceDatabases()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxSelectedDBS = new System.Windows.Forms.GroupBox();
			this.buttonReturnAll = new System.Windows.Forms.Button();
			this.buttonReturn = new System.Windows.Forms.Button();
			this.buttonMoveAll = new System.Windows.Forms.Button();
			this.buttonMove = new System.Windows.Forms.Button();
			this.groupBoxSelected = new System.Windows.Forms.GroupBox();
			this.treeViewSelected = new System.Windows.Forms.TreeView();
			this.groupBoxAvailable = new System.Windows.Forms.GroupBox();
			this.treeViewAvailable = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxSourceDatabase = new System.Windows.Forms.ComboBox();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSelectedDBS.SuspendLayout();
			this.groupBoxSelected.SuspendLayout();
			this.groupBoxAvailable.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(72, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(328, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a list of databanks from the source database to be cloned:";
			// 
			// groupBoxSelectedDBS
			// 
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturnAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonReturn);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMoveAll);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonMove);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxSelected);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxAvailable);
			this.groupBoxSelectedDBS.Location = new System.Drawing.Point(16, 40);
			this.groupBoxSelectedDBS.Name = "groupBoxSelectedDBS";
			this.groupBoxSelectedDBS.Size = new System.Drawing.Size(440, 256);
			this.groupBoxSelectedDBS.TabIndex = 1;
			this.groupBoxSelectedDBS.TabStop = false;
			this.groupBoxSelectedDBS.Text = "Select databanks from the source database";
			// 
			// buttonReturnAll
			// 
			this.buttonReturnAll.Location = new System.Drawing.Point(200, 200);
			this.buttonReturnAll.Name = "buttonReturnAll";
			this.buttonReturnAll.Size = new System.Drawing.Size(40, 23);
			this.buttonReturnAll.TabIndex = 5;
			this.buttonReturnAll.Text = "<<";
			this.buttonReturnAll.Click += new System.EventHandler(this.buttonReturnAll_Click);
			// 
			// buttonReturn
			// 
			this.buttonReturn.Location = new System.Drawing.Point(200, 168);
			this.buttonReturn.Name = "buttonReturn";
			this.buttonReturn.Size = new System.Drawing.Size(40, 23);
			this.buttonReturn.TabIndex = 4;
			this.buttonReturn.Text = "<";
			this.buttonReturn.Click += new System.EventHandler(this.buttonReturn_Click);
			// 
			// buttonMoveAll
			// 
			this.buttonMoveAll.Location = new System.Drawing.Point(200, 80);
			this.buttonMoveAll.Name = "buttonMoveAll";
			this.buttonMoveAll.Size = new System.Drawing.Size(40, 23);
			this.buttonMoveAll.TabIndex = 3;
			this.buttonMoveAll.Text = ">>";
			this.buttonMoveAll.Click += new System.EventHandler(this.buttonMoveAll_Click);
			// 
			// buttonMove
			// 
			this.buttonMove.Location = new System.Drawing.Point(200, 48);
			this.buttonMove.Name = "buttonMove";
			this.buttonMove.Size = new System.Drawing.Size(40, 23);
			this.buttonMove.TabIndex = 2;
			this.buttonMove.Text = ">";
			this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
			// 
			// groupBoxSelected
			// 
			this.groupBoxSelected.Controls.Add(this.treeViewSelected);
			// The Selected group starts at 20 instead of 48 and grows from 200 to 228 high, so its
			// bottom edge stays at 248 as in the other layout.
			this.groupBoxSelected.Location = new System.Drawing.Point(248, 20);
			this.groupBoxSelected.Name = "groupBoxSelected";
			this.groupBoxSelected.Size = new System.Drawing.Size(184, 228);
			this.groupBoxSelected.TabIndex = 1;
			this.groupBoxSelected.TabStop = false;
			this.groupBoxSelected.Text = "Selected";
			// 
			// treeViewSelected
			// 
			this.treeViewSelected.ImageIndex = -1;
			this.treeViewSelected.Location = new System.Drawing.Point(8, 16);
			this.treeViewSelected.Name = "treeViewSelected";
			this.treeViewSelected.SelectedImageIndex = -1;
			this.treeViewSelected.Size = new System.Drawing.Size(168, 204);
			this.treeViewSelected.TabIndex = 0;
			this.treeViewSelected.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelected_AfterSelect);
			// 
			// groupBoxAvailable
			// 
			this.groupBoxAvailable.Controls.Add(this.treeViewAvailable);
			// Same shift as the Selected group: 20 + 228 = 248, the bottom edge of the other
			// layout's 48 + 200.
			this.groupBoxAvailable.Location = new System.Drawing.Point(8, 20);
			this.groupBoxAvailable.Name = "groupBoxAvailable";
			this.groupBoxAvailable.Size = new System.Drawing.Size(184, 228);
			this.groupBoxAvailable.TabIndex = 0;
			this.groupBoxAvailable.TabStop = false;
			this.groupBoxAvailable.Text = "Available";
			// 
			// treeViewAvailable
			// 
			this.treeViewAvailable.ImageIndex = -1;
			this.treeViewAvailable.Location = new System.Drawing.Point(8, 16);
			this.treeViewAvailable.Name = "treeViewAvailable";
			this.treeViewAvailable.SelectedImageIndex = -1;
			this.treeViewAvailable.Size = new System.Drawing.Size(168, 204);
			this.treeViewAvailable.TabIndex = 0;
			this.treeViewAvailable.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailable_AfterSelect);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Source database:";
			// 
			// comboBoxSourceDatabase
			// 
			this.comboBoxSourceDatabase.Location = new System.Drawing.Point(104, 24);
			this.comboBoxSourceDatabase.Name = "comboBoxSourceDatabase";
			this.comboBoxSourceDatabase.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSourceDatabase.TabIndex = 7;
			this.comboBoxSourceDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabase_SelectedIndexChanged);
			// 
			// ApedCloneDatabanksCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabanksCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabanksCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneDatabanksCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneDatabanksCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
