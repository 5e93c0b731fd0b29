/*
 * Lets the user pick compounds from a source databank and move them into a target databank
 * listing, renaming any compound whose name or alias clashes with one already in the target
 * databank. Choosing a source database fills the databank combo box. Choosing a databank settles
 * the target databank name and empties every compound list. The Find compounds button opens a
 * search dialog, and CompoundsAdded receives the compounds found. Each compound set is held twice:
 * as a SortedList keyed by compound name, and as an ArrayList in the same order from which the
 * trees are drawn; the Set*Compounds helpers copy one form into the other after every change. When
 * the control loses focus and ApedGlobal.bCheck is true, the chosen source, target name,
 * selections and identifiers-only flag are written back to the database settings object.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using BelneLia.APED;
	/// <summary>
	/// Control for selecting compounds from a source database to be cloned.
	/// </summary>
	public class ApedCloneCompoundsCtl : System.Windows.Forms.UserControl, IFindCompoundLauncher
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
		/// <summary>
		/// Name the new target databank will get when no existing target databank was given. It
		/// stays empty until a source databank is chosen, and while it is empty and no target
		/// databank is set, UpdateTargetCompounds draws nothing.
		/// </summary>
		private string myTargetDatabankName = "";
		private System.Windows.Forms.Button buttonAddCompounds;
		/// <summary>
		/// Existing databanks of the target database, keyed by name, used to spot a chosen source
		/// databank whose name is already taken in the target.
		/// </summary>
		private SortedList myTargetDatabankList = new SortedList();
		private IDatabank myTargetDatabank;
		private IDatabase myDatabase;
		private IApedDatabank myApedDatabank;
		private IApedDatabase myApedDatabase;
		private SortedList myApedDatabases;
		private IDatabankCollection myTargetDatabanks;
		/// <summary>
		/// Names of compounds already in the target databank, filled only by the second
		/// constructor. While it is null or empty, every name clash check answers false.
		/// </summary>
		private ArrayList myCompoundNames;
		/// <summary>
		/// Aliases of compounds already in the target databank, with the same rules as
		/// myCompoundNames.
		/// </summary>
		private ArrayList myCompoundAlias;
		/// <summary>
		/// ArrayList forms of the source, available and target sets, kept in the same name order as
		/// the keyed SortedLists below; the trees and the whole-list clash checks iterate these.
		/// </summary>
		private ArrayList myTargetCompounds = new ArrayList();
		private ArrayList mySourceCompounds = new ArrayList();
		private ArrayList myAvailableCompounds = new ArrayList();
		/// <summary>
		/// Compound behind the node last selected in either tree. The single move and return
		/// handlers reload it from their own tree before using it.
		/// </summary>
		private IApedNewCompound mySelectedCompound;
		private System.Windows.Forms.GroupBox groupBoxSourceDatabank;
		private System.Windows.Forms.ComboBox comboBoxSourceDatabank;
		private IDatabank mySourceDatabank;
		private System.Windows.Forms.GroupBox groupBoxSourceDatabase;
		private System.Windows.Forms.ComboBox comboBoxSourceDatabase;
		private IDatabase mySourceDatabase;
		private IDatabankCollection mySourceDatabanks;
		/// <summary>
		/// Source databanks keyed by name, so the databank combo box text can be mapped back to the
		/// databank object.
		/// </summary>
		private SortedList mySourceDatabankList = new SortedList();
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// Keyed forms of the sets, with compound names as keys. SortedList.Add throws on a second
		/// compound with the same name, so several callers check ContainsKey first.
		/// </summary>
		private SortedList mySourceCompounds1 = new SortedList();
		private SortedList myAvailableCompounds1 = new SortedList();
		private SortedList myTargetCompounds1 = new SortedList();
		/// <summary>
		/// Set by UpdateAllControls when the source databank is the target databank itself.
		/// </summary>
		private bool mybSame;
		/// <summary>
		/// Mirrors checkBox1 ("Clone compound identifiers only") and is written to the settings
		/// object on load and on leave.
		/// </summary>
		private bool mybIdentifiers;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor for Databank Compound control.
		/// Used when the only compounds are from user database.
		/// </summary>
		/// <param name="database">Target database.</param>
		/// <param name="apedDatabase">Target database settings.</param>
		public ApedCloneCompoundsCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			InitializeComponent();

			// The Leave handler copies selections back to the settings only while this global flag
			// is true.
			ApedGlobal.bCheck= true;

			// Find compounds stays disabled until a source databank is chosen.
			this.buttonAddCompounds.Enabled = false;
			
			if (database != null)
			{
				myDatabase = database;
			}

			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
				if (myApedDatabase.SourceDatabase != null)
				{
					// A source database already named in the settings is loaded at once and
					// becomes the only entry in the database combo box.
					SetDatabasesNode(myApedDatabase.SourceDatabase);
				}
			}

			// The settings receive the keyed target map and the target name, which is still empty
			// at this point; the Leave handler writes both again later.
			myApedDatabase.SelectedCompounds = myTargetCompounds1;
			myApedDatabase.TargetDatabankName = myTargetDatabankName;

			groupBoxSelected.Text = "Target Database " + myApedDatabase.Name;
			
		}
		/*========================================================================
		 * Constructor when the selection of compounds come from the existing and user bank.
		 * Copies of the compounds will be made once added to the new databank.
		 *========================================================================
		*/

		public ApedCloneCompoundsCtl(IDatabank databank, IDatabase database, IApedDatabank apedDatabank, IApedDatabase apedDatabase, SortedList apedDatabases)
		{
			InitializeComponent();

			ApedGlobal.bCheck= true;

			this.buttonAddCompounds.Enabled = false;
            if (databank != null)
            {
                myTargetDatabank = databank;
            }

			if (database != null)
			{
				myDatabase = database;
				
				// Target databanks are indexed by name for the clash check in SetSourceDatabank;
				// SortedList.Add throws if two databanks share a name.
				myDatabase.EnumerateDatabanks(out myTargetDatabanks);
				if (myTargetDatabanks != null && myTargetDatabanks.Count > 0)
				{
					foreach (IDatabank myDatabank in myTargetDatabanks)
					{

						myTargetDatabankList.Add(myDatabank.Name, myDatabank);
					}
				}

			}

			if (apedDatabank != null)
			{
				myApedDatabank = apedDatabank;
				// Called before CompoundNames and CompoundAlias are read, because these are the
				// lists the clash checks compare against.
				ApedSharedMethods.GetAllCompounds(myDatabase, myApedDatabank);
				if (myApedDatabank.CompoundNames != null)
				{
					myCompoundNames = (ArrayList) myApedDatabank.CompoundNames;
				}
				if (myApedDatabank.CompoundAlias != null)
				{
					myCompoundAlias = (ArrayList) myApedDatabank.CompoundAlias;
				}

			}

			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
			}

			if (apedDatabases != null)
			{
				// With an empty collection the database combo box stays unfilled, so no source
				// database can be picked from it.
				if(apedDatabases.Count > 0)
				{
					myApedDatabases = apedDatabases;
					SetSourceDatabaseComboBox();
				
				}
			}

			myApedDatabase.SelectedCompounds = myTargetCompounds1;
			myApedDatabase.TargetDatabankName = myTargetDatabankName;
			if (myTargetDatabank != null)
			{
				// A fixed target databank means SetSourceDatabank never needs to work out a new
				// target name.
				myApedDatabase.TargetDatabank = myTargetDatabank;
			}

			groupBoxSelected.Text = "Target Database " + myApedDatabase.Name;

		}
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ApedCloneCompoundsCtl()
		{
			// Builds only the layout; no database or settings object is attached.
			InitializeComponent();

			ApedGlobal.bCheck= true;
		}

		private void SetDatabasesNode(IDatabase sourceDatabase)
		{
			// Reloads only when no source is set or its alias differs, so showing the control
			// again with the same source keeps the lists the user built.
			if (mySourceDatabase == null || 
				(mySourceDatabase != null && mySourceDatabase.Alias != sourceDatabase.Alias))
			{
				// SetSourceDatabase runs first, so the SelectedIndexChanged raised by selecting
				// index 0 in the combo box finds this alias already current and returns early.
				this.SetSourceDatabase( sourceDatabase);
				this.SetSourceDatabaseComboBox1(sourceDatabase);
			}

		}
		private void SetSourceDatabase(IDatabase sourceDatabase)
		{
			this.buttonAddCompounds.Enabled = false;
			
			mySourceDatabanks=null;
			mySourceDatabase = sourceDatabase;
			// The combo box and name map are refilled only when enumeration gives a collection.
			mySourceDatabase.EnumerateDatabanks(out mySourceDatabanks);
			if(mySourceDatabanks != null)
			{
				SetSourceDatabankComboBox();
			}

			//must clean up so that no old available/selected compounds display

			this.mySourceCompounds.Clear();
			
			this.mySourceCompounds1.Clear();

			this.myAvailableCompounds.Clear();

			this.myAvailableCompounds1.Clear();
			
			this.myTargetCompounds.Clear();
		
			this.myTargetCompounds1.Clear();
					
			// The target name came from the previous databank choice, so it is emptied; the
			// Selected tree then shows nothing unless a fixed target databank exists.
			if(myTargetDatabankName != "")
			{
				myTargetDatabankName = "";
			}
			
			// The trees are redrawn from the now empty lists and the buttons are recomputed from
			// the result.
			this.groupBoxAvailable.Text = "Source Database " + mySourceDatabase.Alias;
			this.UpdateAvailableCompounds();

			this.UpdateTargetCompounds();

			this.SetButtonStates();
		}
		/// <summary>
		/// Wraps an existing databank's name and description in a new databank record for the
		/// rename dialog.
		/// </summary>
		private void GetNewDatabank(IDatabank databank, out IApedNewDatabank newDatabank)
		{
			newDatabank = new ApedNewDatabank();
			newDatabank.Name=databank.Name;
			newDatabank.Description=databank.Description;
			newDatabank.Databank=databank;
		}
		private void SetSourceDatabank(string sourceDatabankName)
		{
			// The SortedList indexer gives null for an unknown name, and in that case nothing
			// below runs.
			mySourceDatabank = (IDatabank) mySourceDatabankList[sourceDatabankName];
			if (mySourceDatabank != null)
			{
				if(myTargetDatabank == null)
				{
					if(myTargetDatabanks != null && myTargetDatabanks.Count > 0)
					{
						// Example: choosing source databank X when the target database already has
						// X opens the rename dialog, which returns its proposal through the out
						// parameter; an empty returned name leaves myTargetDatabankName as it was.
						if(myTargetDatabankList.ContainsKey(mySourceDatabank.Name))
						{
							IApedNewDatabank newDatabank = null;
							IApedNewDatabank returnNewDatabank = null;
							GetNewDatabank(mySourceDatabank, out newDatabank);

							ApedChangeDatabankNameForm dlg = new ApedChangeDatabankNameForm(newDatabank, myApedDatabase,myTargetDatabankList, out returnNewDatabank);
							DialogResult result = dlg.ShowDialog();
							if (returnNewDatabank.Name != "")
							{
								myTargetDatabankName = returnNewDatabank.Name;
							}
						}
						else
						{
							// No clash, so the target databank simply takes the source databank's
							// name.
							myTargetDatabankName = mySourceDatabank.Name;
						}
					}
					else
					{
						myTargetDatabankName = mySourceDatabank.Name;
					}

				}
				
				// Compounds found earlier belong to the previous databank, so every list is
				// emptied before a new search.
				this.buttonAddCompounds.Enabled = true;
				
				//must clean up so that no old available/selected compounds display
				
				this.mySourceCompounds.Clear();
			
				this.mySourceCompounds1.Clear();

				this.myAvailableCompounds.Clear();

				this.myAvailableCompounds1.Clear();
		
				this.myTargetCompounds.Clear();
		
				this.myTargetCompounds1.Clear();

			}
		}
		private void SetSourceDatabaseComboBox1(IDatabase database)
		{
			// Makes the given database the only entry. Setting SelectedIndex raises
			// SelectedIndexChanged.
			this.comboBoxSourceDatabase.Items.Clear();
			this.comboBoxSourceDatabase.Items.Add(database.Alias);
			this.comboBoxSourceDatabase.SelectedIndex = 0;
		}
		private void SetSourceDatabaseComboBox()
		{
			this.comboBoxSourceDatabase.Items.Clear();
			// Lists the settings keys in sorted order; the selection handler looks the chosen key
			// up in myApedDatabases again.
			for (int iCount = 0; iCount < myApedDatabases.Count; iCount ++)
			{
				object key = myApedDatabases.GetKey(iCount);
				this.comboBoxSourceDatabase.Items.Add(key);
			}
		}
		private void SetSourceDatabankComboBox()
		{
			// The chosen databank is dropped too, so Find compounds asks for a source databank
			// until one is picked again. Combo entries and the name map are rebuilt together, so
			// every entry resolves.
			mySourceDatabank=null;
			this.comboBoxSourceDatabank.Items.Clear();
			mySourceDatabankList.Clear();
			if(mySourceDatabanks != null && mySourceDatabanks.Count > 0)
			{
				foreach(IDatabank databank in mySourceDatabanks)
				{
					this.comboBoxSourceDatabank.Items.Add(databank.Name);
					mySourceDatabankList.Add(databank.Name, databank);
				}
			}
			this.comboBoxSourceDatabank.Text = "";
			this.comboBoxSourceDatabank.Refresh();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// <param name = "disposing">flag for delete.</param>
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
			this.groupBoxSourceDatabase = new System.Windows.Forms.GroupBox();
			this.comboBoxSourceDatabase = new System.Windows.Forms.ComboBox();
			this.groupBoxSourceDatabank = new System.Windows.Forms.GroupBox();
			this.comboBoxSourceDatabank = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.buttonAddCompounds = new System.Windows.Forms.Button();
			this.buttonReturnAll = new System.Windows.Forms.Button();
			this.buttonReturn = new System.Windows.Forms.Button();
			this.buttonMoveAll = new System.Windows.Forms.Button();
			this.buttonMove = new System.Windows.Forms.Button();
			this.groupBoxSelected = new System.Windows.Forms.GroupBox();
			this.treeViewSelected = new System.Windows.Forms.TreeView();
			this.groupBoxAvailable = new System.Windows.Forms.GroupBox();
			this.treeViewAvailable = new System.Windows.Forms.TreeView();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxSelectedDBS.SuspendLayout();
			this.groupBoxSourceDatabase.SuspendLayout();
			this.groupBoxSourceDatabank.SuspendLayout();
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
			this.labelTitle.Size = new System.Drawing.Size(336, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a list of compounds from the source database to be cloned:";
			// 
			// groupBoxSelectedDBS
			// 
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxSourceDatabase);
			this.groupBoxSelectedDBS.Controls.Add(this.groupBoxSourceDatabank);
			this.groupBoxSelectedDBS.Controls.Add(this.checkBox1);
			this.groupBoxSelectedDBS.Controls.Add(this.buttonAddCompounds);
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
			this.groupBoxSelectedDBS.Text = "Select compounds from the source database";
			// 
			// groupBoxSourceDatabase
			// 
			this.groupBoxSourceDatabase.Controls.Add(this.comboBoxSourceDatabase);
			this.groupBoxSourceDatabase.Location = new System.Drawing.Point(8, 16);
			this.groupBoxSourceDatabase.Name = "groupBoxSourceDatabase";
			this.groupBoxSourceDatabase.Size = new System.Drawing.Size(136, 48);
			this.groupBoxSourceDatabase.TabIndex = 11;
			this.groupBoxSourceDatabase.TabStop = false;
			this.groupBoxSourceDatabase.Text = "Source database";
			// 
			// comboBoxSourceDatabase
			// 
			this.comboBoxSourceDatabase.Location = new System.Drawing.Point(16, 16);
			this.comboBoxSourceDatabase.Name = "comboBoxSourceDatabase";
			this.comboBoxSourceDatabase.Size = new System.Drawing.Size(104, 21);
			this.comboBoxSourceDatabase.TabIndex = 8;
			this.comboBoxSourceDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabase_SelectedIndexChanged);
			// 
			// groupBoxSourceDatabank
			// 
			this.groupBoxSourceDatabank.Controls.Add(this.comboBoxSourceDatabank);
			this.groupBoxSourceDatabank.Location = new System.Drawing.Point(168, 16);
			this.groupBoxSourceDatabank.Name = "groupBoxSourceDatabank";
			this.groupBoxSourceDatabank.Size = new System.Drawing.Size(144, 48);
			this.groupBoxSourceDatabank.TabIndex = 10;
			this.groupBoxSourceDatabank.TabStop = false;
			this.groupBoxSourceDatabank.Text = "Source databank";
			// 
			// comboBoxSourceDatabank
			// 
			this.comboBoxSourceDatabank.Location = new System.Drawing.Point(16, 16);
			this.comboBoxSourceDatabank.Name = "comboBoxSourceDatabank";
			this.comboBoxSourceDatabank.Size = new System.Drawing.Size(112, 21);
			this.comboBoxSourceDatabank.TabIndex = 0;
			this.comboBoxSourceDatabank.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceDatabank_SelectedIndexChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(8, 232);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(184, 16);
			this.checkBox1.TabIndex = 9;
			this.checkBox1.Text = "Clone compound identifiers only";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// buttonAddCompounds
			// 
			this.buttonAddCompounds.Location = new System.Drawing.Point(336, 32);
			this.buttonAddCompounds.Name = "buttonAddCompounds";
			this.buttonAddCompounds.Size = new System.Drawing.Size(96, 23);
			this.buttonAddCompounds.TabIndex = 6;
			this.buttonAddCompounds.Text = "Find compounds";
			this.buttonAddCompounds.Click += new System.EventHandler(this.buttonAddCompounds_Click);
			// 
			// buttonReturnAll
			// 
			this.buttonReturnAll.Location = new System.Drawing.Point(200, 192);
			this.buttonReturnAll.Name = "buttonReturnAll";
			this.buttonReturnAll.Size = new System.Drawing.Size(40, 23);
			this.buttonReturnAll.TabIndex = 5;
			this.buttonReturnAll.Text = "<<";
			this.buttonReturnAll.Click += new System.EventHandler(this.buttonReturnAll_Click);
			// 
			// buttonReturn
			// 
			this.buttonReturn.Location = new System.Drawing.Point(200, 160);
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
			this.groupBoxSelected.Location = new System.Drawing.Point(248, 68);
			this.groupBoxSelected.Name = "groupBoxSelected";
			this.groupBoxSelected.Size = new System.Drawing.Size(184, 156);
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
			this.treeViewSelected.Size = new System.Drawing.Size(168, 128);
			this.treeViewSelected.TabIndex = 0;
			this.treeViewSelected.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelected_AfterSelect);
			// 
			// groupBoxAvailable
			// 
			this.groupBoxAvailable.Controls.Add(this.treeViewAvailable);
			this.groupBoxAvailable.Location = new System.Drawing.Point(8, 68);
			this.groupBoxAvailable.Name = "groupBoxAvailable";
			this.groupBoxAvailable.Size = new System.Drawing.Size(184, 156);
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
			this.treeViewAvailable.Size = new System.Drawing.Size(168, 128);
			this.treeViewAvailable.TabIndex = 0;
			this.treeViewAvailable.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAvailable_AfterSelect);
			// 
			// ApedCloneCompoundsCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneCompoundsCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneCompoundsCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneCompoundsCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneCompoundsCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSourceDatabase.ResumeLayout(false);
			this.groupBoxSourceDatabank.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApedCloneCompoundsCtl_Load(object sender, System.EventArgs e)
		{
			// This method also runs each time the control becomes visible. SetButtonStates sets
			// the final button states from the rebuilt trees.
			this.buttonMove.Enabled = false;
			this.buttonReturn.Enabled = false;
			this.buttonReturnAll.Enabled = false;


			UpdateAvailableCompounds();
			UpdateTargetCompounds();
			SetButtonStates();

			if (checkBox1.Checked == true)
			{
				mybIdentifiers = true; 
			}
			else
			{
				mybIdentifiers = false;
			}
			// The settings get the flag and CheckedBoxClicked is raised now, not only when the box
			// is clicked.
			myApedDatabase.bIdentifiers = mybIdentifiers;
			OnCheckedBoxClicked();
		}
		private void ApedCloneCompoundsCtl_Leave(object sender, System.EventArgs e)
		{
			// The writes are partial: a null source, an empty target map or an empty target name
			// leaves the value already in the settings untouched, while the identifiers flag is
			// always written.
			if(ApedGlobal.bCheck)
			{
				if (mySourceDatabase != null)
				{
					myApedDatabase.SourceDatabase = mySourceDatabase;
				}
				if(mySourceDatabank !=null)
				{
					myApedDatabase.SourceDatabank = mySourceDatabank;
				}
				if ( myTargetCompounds1.Count > 0)
				{
					myApedDatabase.SelectedCompounds = myTargetCompounds1;
				}
				if (myTargetDatabankName !="")
				{
					myApedDatabase.TargetDatabankName = myTargetDatabankName;
				}
				myApedDatabase.bIdentifiers = mybIdentifiers;

			}
		}

		private void ApedCloneCompoundsCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			// On becoming visible, the source database is read again from the settings;
			// SetDatabasesNode skips the reload when the alias is unchanged, and then the Load
			// steps repeat.
			if (Visible)
			{
				if (myApedDatabase.SourceDatabase !=null)
				{
					SetDatabasesNode(myApedDatabase.SourceDatabase);
				}
				ApedCloneCompoundsCtl_Load(sender, e);
			}
		}
		private void comboBoxSourceDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is a key of myApedDatabases. Picking the current database again returns
			// early, so the lists are not wiped.
			string sourceDatabaseName = this.comboBoxSourceDatabase.SelectedItem.ToString();
			if (myApedDatabases != null && myApedDatabases.Count > 0)
			{		
					IApedDatabase childApedDatabase = (IApedDatabase) myApedDatabases[sourceDatabaseName];
					IDatabase childDatabase = childApedDatabase.Database;
					if (mySourceDatabase != null && childDatabase.Alias == mySourceDatabase.Alias )
					{
						return;
					}
					this.SetSourceDatabase( childDatabase);

			}
		}
		private void comboBoxSourceDatabank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking the current databank again returns early and keeps the compounds already
			// found and moved.
			string sourceDatabankName = this.comboBoxSourceDatabank.SelectedItem.ToString();
			if (mySourceDatabank != null && sourceDatabankName == mySourceDatabank.Name)
			{
				return;
			}
			this.SetSourceDatabank(sourceDatabankName);
			this.buttonAddCompounds.Enabled = true;
			

			this.UpdateAvailableCompounds();
			this.UpdateTargetCompounds();
			this.SetButtonStates();
		}

		private void buttonAddCompounds_Click(object sender, System.EventArgs e)
		{
            // With no source databank, the user is warned and focus goes back to the combo box.
            if (mySourceDatabank == null)
            {
                MessageBox.Show("A source databank must be specified",
                    "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                comboBoxSourceDatabank.Focus();
                return;
            }
			// The button is disabled while the search dialog runs, and finally re-enables it even
			// if the dialog throws.
			try
			{
				this.buttonAddCompounds.Enabled = false;
				ApedGlobal.bAdvancedSearch = true;
				LaunchSelectCompoundsDlg();
			}
			finally
			{
				this.buttonAddCompounds.Enabled = true;
			}
		}

		private void treeViewAvailable_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Both trees share mySelectedCompound. The as-cast yields null when the tag is not a
			// compound, such as the databank tag on the root node.
			if(this.treeViewAvailable.SelectedNode != null)
			{
				this.SetButtonStates();
				mySelectedCompound = treeViewAvailable.SelectedNode.Tag as IApedNewCompound;
			}
		}

		private void treeViewSelected_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(this.treeViewSelected.SelectedNode != null)
			{
				this.SetButtonStates();
				mySelectedCompound = treeViewSelected.SelectedNode.Tag as IApedNewCompound;
			}		
		}

		private void buttonMove_Click(object sender, System.EventArgs e)
		{
			// The selection is read directly, because > is enabled only when a compound node is
			// selected in Available.
			mySelectedCompound = treeViewAvailable.SelectedNode.Tag as IApedNewCompound;

			UpdateBothCompounds1();
			this.UpdateAvailableCompounds();
			this.UpdateTargetCompounds();
			this.SetButtonStates();
		}

		private void buttonMoveAll_Click(object sender, System.EventArgs e)
		{
			// Every found compound is checked, including ones already moved, against names and
			// aliases already in the target databank; a name clash takes precedence in the
			// message.
			bool bFlag1 = IsAnyCompoundWithSameName();
			bool bFlag2 = IsAnyCompoundWithSameAlias();
			if(bFlag1)
			{
				string title = "";
				if(myTargetDatabank != null)
				{
					title =	"At least one compound with the same name already exists in " + myTargetDatabank.Name + ".  Please use single compound selection > . ";
				}
				else
				{
					title =	"At least one compound with the same already exists in " + myTargetDatabankName+ ".  Please use single compound selection > . ";
				}
				MessageBox.Show(

					title, 
					"APED", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);

				// After a clash, >> stays hidden until UpdateAllControls shows it again after the
				// next search, which leaves only single moves with their rename dialogs.
				buttonMoveAll.Visible = false;
			}
			else
			if(bFlag2)
			{
				string title = "";
				if(myTargetDatabank != null)
				{
					title =	"At least one compound with the same alias already exists in " + myTargetDatabank.Name + ".  Please use single compound selection > . ";
				}
				else
				{
					title =	"At least one compound with the same alias already exists in " + myTargetDatabankName+ ".  Please use single compound selection > . ";
				}

				MessageBox.Show(
					title, 
					"APED", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation);

				buttonMoveAll.Visible = false;
			}
			else
			{
				// With no clash, the target becomes a copy of the full source list, replacing any
				// compound renamed earlier by a single move, and the keyed target map is rebuilt
				// from that copy.
				myAvailableCompounds.Clear();
				myAvailableCompounds1.Clear();
				this.myTargetCompounds.Clear();
				this.myTargetCompounds = (ArrayList)mySourceCompounds.Clone();
				SetTargetCompounds1();

				this.UpdateAvailableCompounds();
				this.UpdateTargetCompounds();
				this.SetButtonStates();
			}
		}

		private void buttonReturn_Click(object sender, System.EventArgs e)
		{
			// The selection is read directly, because < is enabled only when a compound node is
			// selected in Selected.
			mySelectedCompound = treeViewSelected.SelectedNode.Tag as IApedNewCompound;

			UpdateBothCompounds2();
			this.UpdateAvailableCompounds();  
			this.UpdateTargetCompounds();  
			this.SetButtonStates();
		}

		private void buttonReturnAll_Click(object sender, System.EventArgs e)
		{
			// Available becomes a copy of the whole source list and both target forms are emptied,
			// so any renames are dropped.
			myAvailableCompounds.Clear();
			myAvailableCompounds = (ArrayList) mySourceCompounds.Clone();
			SetAvailableCompounds1();
			myTargetCompounds.Clear();
			myTargetCompounds1.Clear();
			this.UpdateAvailableCompounds();
			this.UpdateTargetCompounds();
			this.SetButtonStates();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox1.Checked == true)
			{
				mybIdentifiers = true;
			}
			else
			{
				mybIdentifiers = false;
			}
			OnCheckedBoxClicked();

		}
		private void OnCheckedBoxClicked()
		{
			// Nothing is raised without subscribers. Listeners get a one-element ArrayList holding
			// the boolean flag.
			if (CheckedBoxClicked != null)
			{
				ArrayList list = new ArrayList();
				list.Add(this.mybIdentifiers);
				CheckedBoxClicked(this, list);
			}
		}

		/// <summary>
		/// Check to see if any one of the selected condidates inside source compounds
		/// has the same name as the ones in the target databank.  If yes, then return true.
		/// Return false if none of the compounds have the same name.		
		/// </summary>
		/// <returns>flag</returns>

		private bool IsAnyCompoundWithSameName()
		{
			bool flag = false;		// default
			// ArrayList.Contains compares with Equals, so a string name matches only when it is
			// exact and has the same case. Checking stops at the first match.
			if (this.myCompoundNames != null && this.myCompoundNames.Count > 0)
			{
				foreach(IApedNewCompound aCompound in this.mySourceCompounds)
				{
					if (this.myCompoundNames.Contains(aCompound.Name))
					{
						flag = true;
						return flag;
					}
				}

			}
			return flag;
		}
		private bool IsAnyCompoundWithSameAlias()
		{
			bool flag = false;		// default
			// Same check as the name version, run on aliases.
			if (this.myCompoundAlias != null && this.myCompoundAlias.Count > 0)
			{
				foreach(IApedNewCompound aCompound in this.mySourceCompounds)
				{
					if (this.myCompoundAlias.Contains(aCompound.Alias))
					{
						flag = true;
						return flag;
					}
				}

			}
			return flag;
		}
		private bool IsAnyCompoundWithSameName(IApedNewCompound newCompound)
		{
			bool flag = false;		// default
			// Checks a single compound, as needed by one > move.
			if (this.myCompoundNames != null && this.myCompoundNames.Count > 0)
			{
				if (this.myCompoundNames.Contains(newCompound.Name))
				{
					flag = true;
				}
			}
			return flag;
		}
		private bool IsAnyCompoundWithSameAlias(IApedNewCompound newCompound)
		{
			bool flag = false;		// default
			if (this.myCompoundAlias != null && this.myCompoundAlias.Count > 0)
			{
				if (this.myCompoundAlias.Contains(newCompound.Alias))
				{
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// set button states
		/// </summary>
		private void SetButtonStates()
		{
			TreeNode selectedNode = treeViewAvailable.SelectedNode;
			// > needs a compound node selected in Available; the databank root does not count.
			this.buttonMove.Enabled = false;
			if(selectedNode != null)
			{
				IApedNewCompound aCompound =  treeViewAvailable.SelectedNode.Tag as IApedNewCompound;
				if(aCompound != null)
				{
					this.buttonMove.Enabled = true;
				}
			}
			
			// >> needs a root node with children; UpdateAvailableCompounds adds at most one root.
			this.buttonMoveAll.Enabled = false;  
			foreach(TreeNode aNode in this.treeViewAvailable.Nodes)
			{
				if(aNode.Nodes.Count > 0)
				{
					this.buttonMoveAll.Enabled = true;
					break;
				}
			}
			
			TreeNode aSelectedNode = treeViewSelected.SelectedNode;
			this.buttonReturn.Enabled = false;
			if(aSelectedNode != null)
			{
				IApedNewCompound aCompound =  treeViewSelected.SelectedNode.Tag as IApedNewCompound;
				if(aCompound != null)
				{
					this.buttonReturn.Enabled = true;
				}
			}
			
			this.buttonReturnAll.Enabled = false;  
			foreach(TreeNode aNode in this.treeViewSelected.Nodes)
			{
				if(aNode.Nodes.Count > 0)
				{
					this.buttonReturnAll.Enabled = true;
					// This return comes after the last step, so it only ends the loop once << is
					// enabled.
					return;
				}

			}

		}
		private void UpdateAvailableCompounds()
		{
			
			// Redraws from the ArrayList, not the keyed map, so after changing the map
			// SetAvailableCompounds must run first. With no source databank the tree stays empty.
			this.treeViewAvailable.BeginUpdate();
			
			this.treeViewAvailable.Nodes.Clear();
					
			if (mySourceDatabank != null)
			{
				TreeNode node = new TreeNode(mySourceDatabank.Name);
				node.Tag = mySourceDatabank;
				this.treeViewAvailable.Nodes.Add(node);
				
				if(this.myAvailableCompounds != null && this.myAvailableCompounds.Count > 0)
				{
					foreach (IApedNewCompound aCompound in this.myAvailableCompounds)
					{
						TreeNode newNode = new TreeNode(aCompound.Name);
						newNode.Tag = aCompound;
						node.Nodes.Add(newNode);
					}
				}
			}
			
			this.treeViewAvailable.ExpandAll();
			this.treeViewAvailable.EndUpdate();
		}

		private void UpdateTargetCompounds()
		{
			treeViewSelected.BeginUpdate();
			treeViewSelected.Nodes.Clear();
			
			// The root is the fixed target databank or, failing that, the pending target name;
			// that second kind of root has no Tag.
			if (myTargetDatabank != null)
			{
				TreeNode node = new TreeNode(myTargetDatabank.Name);
				node.Tag = myTargetDatabank;
				this.treeViewSelected.Nodes.Add(node);
				
				if(this.myTargetCompounds != null && this.myTargetCompounds.Count > 0)
				{
					foreach (IApedNewCompound aCompound in this.myTargetCompounds)
					{
						TreeNode newNode = new TreeNode(aCompound.Name);
						newNode.Tag = aCompound;
						node.Nodes.Add(newNode);
					}
					
				}
			}
			else
			{
				if (this.myTargetDatabankName != "")
				{
					TreeNode node = new TreeNode(myTargetDatabankName);
					this.treeViewSelected.Nodes.Add(node);

					if(this.myTargetCompounds != null && this.myTargetCompounds.Count > 0)
					{
						foreach (IApedNewCompound aCompound in this.myTargetCompounds)
						{
							TreeNode newNode = new TreeNode(aCompound.Name);
							newNode.Tag = aCompound;
							node.Nodes.Add(newNode);
						}
					
					}
				}
			}
			
			
			this.treeViewSelected.ExpandAll();
			this.treeViewSelected.EndUpdate();
		}

		/// <summary>
		/// Type 0 means an alias clash, 1 a name clash and 2 both. Each dialog returns the renamed
		/// compound through its out parameter, or null when it is cancelled.
		/// </summary>
		private void GetNewCompound(int type, out IApedNewCompound newCompound)
		{
			newCompound = null;
			if (type == 0)  // alias conflict
			{
				// Each dialog constructor assigns newCompound through its out parameter and also
				// receives the target map and the known names or aliases; any result other than OK
				// discards what it returned.
				ApedChangeCompoundAliasForm dlg2 = new ApedChangeCompoundAliasForm(mySourceDatabank, mySelectedCompound, myApedDatabase, myTargetDatabank, myTargetCompounds1, myCompoundAlias, out newCompound);
				DialogResult result = dlg2.ShowDialog();
				if (result != DialogResult.OK) newCompound = null;
			}
			
			if (type == 1)  // name conflict
			{
				ApedChangeCompoundNameForm dlg1 = new ApedChangeCompoundNameForm(mySourceDatabank, mySelectedCompound, myApedDatabase, myTargetDatabank, myTargetCompounds1, myCompoundNames, out newCompound);
				DialogResult result = dlg1.ShowDialog();
				if (result != DialogResult.OK) newCompound = null;
				return;
			}
			if (type == 2)  // both conflicts
			{
				ApedChangeCompoundNameAliasForm dlg = new ApedChangeCompoundNameAliasForm(mySourceDatabank, mySelectedCompound, myApedDatabase, myTargetDatabank, myTargetCompounds1, myCompoundNames, myCompoundAlias, out newCompound);
				DialogResult result = dlg.ShowDialog();
				if (result != DialogResult.OK) newCompound = null;
			}
		}
		/// <summary>
		/// Moves the selected compound from available to target. A name clash, an alias clash or
		/// both each open their own rename dialog. If the dialog is cancelled, nothing moves.
		/// </summary>
		private void UpdateBothCompounds1()
		{
			//If there are 2 compounds whose names are identicle, alias is different: rename
			//if there are 2 compounds whose alias are same, names are same: different compound with the same names
			//if there are 3 compounds: 2 whose names are the same and 2 whose aliases are the same: show 2 dlgs
			bool bFlag = IsAnyCompoundWithSameName(mySelectedCompound);
			bool bFlag0 = IsAnyCompoundWithSameAlias(mySelectedCompound);
			IApedNewCompound newCompound = null;
			// Example: compound A with alias a, where the target already holds a compound named A
			// but none with alias a, gives bFlag true and bFlag0 false and opens the name dialog.
			if (bFlag && bFlag0)	//both conflict, show dlg with both name and alias defined.
			{
				GetNewCompound(2, out newCompound);
			}
			else
			{
				if (bFlag && !bFlag0) 
				{
					GetNewCompound(1, out newCompound);
				}
				else
				{
					if (!bFlag && bFlag0)
					{
						GetNewCompound(0, out newCompound);
					}
					else
					{
						//add the compound to target list.
						myTargetCompounds1.Add(mySelectedCompound.Name, mySelectedCompound);
						SetTargetCompounds();
					}
				}
			}
			
			// A renamed compound goes in under its new name. If a dialog was cancelled on a clash,
			// the method returns here and the compound stays in Available.
			if ( newCompound != null)
			{
				myTargetCompounds1.Add(newCompound.Name, newCompound);
				SetTargetCompounds();
			}
			else if (bFlag || bFlag0)
			{
				return;
			}
			//remove old compound
			if (myAvailableCompounds1.ContainsKey(mySelectedCompound.Name))
			{
				myAvailableCompounds1.Remove(mySelectedCompound.Name);
				SetAvailableCompounds();
			}
		}
		private void UpdateBothCompounds2()//from selected to available, add back exact same name but different alias as before
		{
			// When SourceCompound is itself an IApedNewCompound, that original goes back to
			// Available with its first name and alias. ContainsKey prevents a duplicate-key
			// exception.
			if (mySelectedCompound.SourceCompound is IApedNewCompound)
			{
				IApedNewCompound aNewCompound = (IApedNewCompound) mySelectedCompound.SourceCompound;
				if (!myAvailableCompounds1.ContainsKey(aNewCompound.Name))
				{
					myAvailableCompounds1.Add(aNewCompound.Name, aNewCompound);
				}
			}
			else
			{
				if (!myAvailableCompounds1.ContainsKey(mySelectedCompound.Name))
				{
					myAvailableCompounds1.Add(mySelectedCompound.Name, mySelectedCompound);
				}
			}
			// The target entry is removed by its current, possibly renamed, name;
			// SortedList.Remove does nothing for a missing key.
			SetAvailableCompounds();

			//remove old compound
			myTargetCompounds1.Remove(mySelectedCompound.Name);
			
			SetTargetCompounds();
		}

		private void SetAvailableCompounds()
		{
			// Copies the map values into the ArrayList in key order, so the trees list compounds
			// sorted by name.
			myAvailableCompounds.Clear();
			for(int iCount = 0; iCount < myAvailableCompounds1.Count; iCount ++)
			{
				myAvailableCompounds.Add(myAvailableCompounds1.GetByIndex(iCount));
			}
		}
		private void SetTargetCompounds()
		{
			// Rebuilds the target ArrayList from the keyed target map in the same key order.
			myTargetCompounds.Clear();
			for(int iCount = 0; iCount < myTargetCompounds1.Count; iCount ++)
			{
				myTargetCompounds.Add(myTargetCompounds1.GetByIndex(iCount));
			}
		}
		private void SetAvailableCompounds1()
		{
			// Copies in the opposite direction; it throws if the ArrayList holds two compounds
			// with the same name.
			myAvailableCompounds1.Clear();
			foreach(IApedNewCompound compound in myAvailableCompounds)
			{
				myAvailableCompounds1.Add(compound.Name, compound);
			}
		}
		private void SetTargetCompounds1()
		{
			// Rebuilds the keyed target map from the ArrayList, with the same duplicate-name rule.
			myTargetCompounds1.Clear();
			foreach(IApedNewCompound compound in myTargetCompounds)
			{
				myTargetCompounds1.Add(compound.Name, compound);
			}
		}

		private void LaunchSelectCompoundsDlg()
		{
			// Passes this control as the launcher; the members below set what the search may use.
			// The dialog object is not kept here.
			DbankCompoundDialogBox dialog = new DbankCompoundDialogBox(this);
		}
		private void GetApedNewCompound(IDbankCompound dbc, out IApedNewCompound newCompound)
		{
			// Name comes from AspenName and SourceCompound keeps the database compound. Alias and
			// CAS number are copied only when non-empty; otherwise they keep whatever
			// ApedNewCompound starts with.
			newCompound = new ApedNewCompound();
            newCompound.Name = dbc.AspenName;
			newCompound.SourceCompound = dbc.Compound;

			if (dbc.AspenAlias != null && dbc.AspenAlias != "")
			{
				newCompound.Alias = dbc.AspenAlias;
			}
			if (dbc.CASnumber != null && dbc.CASnumber != "")
			{
				newCompound.CASNum = dbc.CASnumber;
			}
		}
		private void UpdateAllControls()
		{
			mybSame=false;
			// >> is shown again after every search. It is hidden only when the source database
			// alias equals the target settings name and the fixed target databank has the source
			// databank's name, that is, when a databank is cloned into itself.
			this.buttonMoveAll.Visible = true;
			if (mySourceDatabase.Alias == myApedDatabase.Name &&
				myTargetDatabank != null &&myTargetDatabank.Name == mySourceDatabank.Name)
			{
				mybSame = true;
				this.buttonMoveAll.Visible = false;

			}

		}
		public void CompoundsAdded(System.Collections.IList AddedCompounds)
		{
			// The cast throws InvalidCastException for an IList that is not an ArrayList.
			ArrayList aList = (ArrayList) AddedCompounds;

			foreach(IDbankCompound dbc in aList)
			{
				IApedNewCompound newCompound;
				GetApedNewCompound(dbc, out newCompound);
				// A compound already in the source map is skipped, even one since moved to the
				// target, so repeating a search adds only new names.
				if (newCompound != null && !mySourceCompounds1.ContainsKey(newCompound.Name))
				{
					mySourceCompounds1.Add(newCompound.Name, newCompound);
					myAvailableCompounds1.Add(newCompound.Name, newCompound);
				}
			}
			// The source ArrayList is rebuilt in name order before the trees are redrawn.
			mySourceCompounds.Clear(); 
			for(int iCount = 0; iCount < mySourceCompounds1.Count; iCount ++)
			{
				mySourceCompounds.Add(mySourceCompounds1.GetByIndex(iCount));
			}

			UpdateAllControls();
			SetAvailableCompounds();
			UpdateAvailableCompounds();
			UpdateTargetCompounds();
			SetButtonStates();
		}

		/// <summary>
		/// The search may not change databank lists or show a databanks tab.
		/// </summary>
		public bool CanModifyDatabankLists()
		{
			return false;
		}

		public bool CanShowDatabanksTab()
		{
			return false;
		}

		public void GetSelectedDatabanks(out IDatabankCollection selectedDbanks)
		{
			// Returns a one-element collection holding the source databank, or null before one is
			// chosen; GetAvailableDatabanks does the same.
			if(mySourceDatabank != null)
			{
				selectedDbanks = new DatabankCollection(new IDatabank[]{mySourceDatabank});
			}
			else
			{
				selectedDbanks = null;
			}
		}

		/// <summary>
		/// Ignored; the databank is chosen only through this control's combo box.
		/// </summary>
		public void SetSelectedDatabanks(IDatabankCollection selectedDbanks)
		{
		}

		public void GetAvailableDatabanks(out IDatabankCollection availableDbanks)
		{
			if(mySourceDatabank != null)
			{
				availableDbanks = new DatabankCollection(new IDatabank[]{mySourceDatabank});
			}
			else
			{
				availableDbanks = null;
			}
		}

		public void SetAvailableDatabanks(IDatabankCollection availableDbanks)
		{
		}
		/// <summary>
		/// Filtering is allowed, and the search starts from an empty string.
		/// </summary>
		public bool FilterEnabled()
		{
			return true;
		}

		public string GetInitialSearchString()
		{
			return "";
		}

		/// <summary>
		/// This is the source database, not the target database passed to the constructors.
		/// </summary>
		public IDatabase Database
		{
			get 
			{
				return mySourceDatabase;
			}
		}
		/// <summary>
		/// Raised by OnCheckedBoxClicked, with the identifiers flag as the list's only element.
		/// </summary>
		public event ApedCheckEventHandler CheckedBoxClicked;

	}
}
