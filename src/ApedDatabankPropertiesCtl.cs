/*
 * Lets the user pick which properties of one source databank carry over to a target databank
 * during cloning, using two tree views and four move buttons. The main constructor reads the
 * source and target from the IApedDatabase object and fetches the source properties through the
 * database's property manager. It also hands its chosen-property list to that object. Three
 * ArrayLists hold the state: every source property, the ones still available and the ones chosen.
 * Every button handler edits these lists first, then rebuilds both trees from them and recomputes
 * the buttons. Becoming visible reloads the source when the database object has one, and leaving
 * hands a non-empty chosen list back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{

	/// <summary>
	/// ApedDatabankPropertiesCtl: Control used during the cloning processes that shows the
	/// properties available from a select source databank as well as the properties that
	/// have been selected for the target databank.
	/// </summary>
	public class ApedDatabankPropertiesCtl : System.Windows.Forms.UserControl
	{

		#region Control Elements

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
		/// Designer container released in Dispose; InitializeComponent never assigns it, so it
		/// stays null here.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Local data and structure

		/// <summary>
		/// Cloning context from the main constructor: it supplies the source and target and
		/// receives the chosen properties. It stays null with the parameterless constructor.
		/// </summary>
		IApedDatabase myApedDatabase;
		/// <summary>
		/// Every property the property manager returned for the source databank.
		/// SetSourceProperties replaces it as a whole, and it is the starting point whenever the
		/// available or chosen list is reset.
		/// </summary>
		System.Collections.ArrayList mySourceProperties = new ArrayList();
		/// <summary>
		/// Properties still offered in the left tree, kept as a shallow clone of the source list so
		/// moves never alter mySourceProperties.
		/// </summary>
		System.Collections.ArrayList myAvailableProperties = new ArrayList();
		/// <summary>
		/// Properties chosen for the target, in the order they were moved. The constructor hands
		/// this object to the database object, and Leave hands it again, since move-all replaces it
		/// with a new list.
		/// </summary>
		System.Collections.ArrayList myTargetProperties = new ArrayList();
		IDatabank     mySourceDatabank;
		IDatabase     mySourceDatabase; 
		IProperty     mySelectedProperty;
		/// <summary>
		/// Either this databank or, when the database object has none, the name in
		/// myTargetDatabankName roots the right tree; with neither, that tree stays empty.
		/// </summary>
		IDatabank	  myTargetDatabank = null;
		string		  myTargetDatabankName = "";

		#endregion

		/// <summary>
		/// ApedDatabankPropertiesCtl: Default Constructor
		/// </summary>
		public ApedDatabankPropertiesCtl(IApedDatabase apedDatabase)
		{
			// Must run first: the group boxes, label and combo box touched below are created here.
			InitializeComponent();
			
			//This call is used to set bcheck=true so logic in othe controls will not fire during clones.
			ApedGlobal.bCheck = true;
			
			myApedDatabase = apedDatabase;
			if (myApedDatabase != null)
			{
				if (myApedDatabase.TargetDatabank != null)
				{
					myTargetDatabank = myApedDatabase.TargetDatabank;		 
				}
				else
				{
					myTargetDatabankName = myApedDatabase.TargetDatabankName;
				}
				if (myApedDatabase.SourceDatabank != null)
				{
					// Fills the source and available lists; it also clears myTargetProperties,
					// which is still empty at this point.
					SetSourceDatabank(myApedDatabase.SourceDatabank);
				}

				// The database object gets the chosen-list object even if the user never leaves
				// the control; it fills in place as single properties are moved.
				myApedDatabase.SelectedProperties = myTargetProperties;
			}
			
			// mySourceDatabase is set only when a source databank was loaded above; otherwise the
			// available group keeps its designer caption.
			if (mySourceDatabase != null)
				groupBoxAvailable.Text = "Source Database " + mySourceDatabase.Alias;
			if (myApedDatabase != null)
				groupBoxSelected.Text = "Target Database " + myApedDatabase.Name;

			// The source-database label and combo box are hidden and disabled; in this layout
			// InitializeComponent does not place them in any container either.
			label1.Visible = false;
			label1.Enabled = false;
			comboBoxSourceDatabase.Visible = false;
			comboBoxSourceDatabase.Enabled = false;
		}
	 
		/// <summary>
		/// SetSourceDatabank: Set source databank.
		/// </summary>
		private void SetSourceDatabank(IDatabank databank)
		{
			
			// Clears all three lists before loading, so switching source discards any properties
			// already chosen. Clearing rather than replacing keeps the same target list object.
			myTargetProperties.Clear();
			mySourceProperties.Clear();
			myAvailableProperties.Clear();

			mySourceDatabank = databank;
			// databank must be non-null, since its Database is read at once.
			mySourceDatabase = mySourceDatabank.Database;
			ICollection properties;
			IPropertyManager propertyManager = null;
			// If the database does not support properties, has no manager or yields a null
			// collection, the lists stay empty and the left tree shows only the databank node.
			ISupportsProperties iSupportsProperties = mySourceDatabase as ISupportsProperties;
			if (iSupportsProperties != null)
			{
				propertyManager = iSupportsProperties.PropertyManager;
				if (propertyManager != null)
				{
					propertyManager.GetAllProperties(mySourceDatabank, true, out properties);
					if (properties != null)
					{
						SetSourceProperties(properties);
					}
				}
			}

		}
		/// <summary>
		/// SetSourceProperties()
		/// </summary>
		private void SetSourceProperties(System.Collections.ICollection properties)
		{
			// The manager's collection must be an ArrayList, or this cast throws
			// InvalidCastException. The reference is kept, not copied.
			mySourceProperties = (System.Collections.ArrayList)properties;

			myAvailableProperties.Clear();
			// Shallow copy: a separate list holding the same property objects. Example: source [A,
			// B, C] gives available [A, B, C], and removing B later leaves the source at three
			// items.
			myAvailableProperties = (System.Collections.ArrayList) mySourceProperties.Clone();

		}


		/// <summary>
		/// ApedDatabankPropertiesCtl: Constructor
		/// </summary>
		public ApedDatabankPropertiesCtl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//This call is used to set bcheck=true so logic in othe controls will not fire during clones.
			ApedGlobal.bCheck = true;
		}
		
		/// <summary>
		/// Dispose: Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			
			// disposing is true only on an explicit Dispose call, the only time the managed
			// components are released.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>Required method for Designer support</summary>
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
			this.labelTitle.Location = new System.Drawing.Point(96, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(264, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Select a list of properties from the source databank:";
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
			this.groupBoxSelectedDBS.Text = "Select properties from the source databank";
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
			// ApedDatabankPropertiesCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDatabankPropertiesCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabankPropertiesCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedDatabankPropertiesCtl_Load);
			this.Leave += new System.EventHandler(this.ApedDatabankPropertiesCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion //Windows Form Designer generated code

		#region ApedDatabankPropertiesCtl MemberFunctions
		//Logic for ApedDatabankPropertiesCtl

		private void ApedDatabankPropertiesCtl_Load(object sender, System.EventArgs e)
		{
			// Move, return and return-all start disabled; SetButtonStates at the end recomputes
			// all four from the rebuilt trees.
			buttonMove.Enabled=false;
			buttonReturn.Enabled=false;
			buttonReturnAll.Enabled=false;
			
			myAvailableProperties.Clear();
			// Available is reset to the full source list on every load, while the chosen list is
			// left as it is and redrawn unchanged.
			myAvailableProperties = (System.Collections.ArrayList) mySourceProperties.Clone();
			UpdateAvailableDatabanks();
			UpdateTargetProperties();
			SetButtonStates();
		}

		/// <summary>
		/// Hands the chosen list back to the database object only while the global clone flag is
		/// set and at least one property is chosen, so leaving with nothing chosen makes no
		/// assignment.
		/// </summary>
		private void ApedDatabankPropertiesCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck && myTargetProperties.Count > 0)
			{
				myApedDatabase.SelectedProperties = myTargetProperties;
			}
		}

		/// <summary>
		/// Each time the control becomes visible it reloads the source databank, which empties the
		/// chosen list, then reruns the load logic to rebuild both trees. It reads myApedDatabase
		/// directly, so it expects the constructor that takes a database object.
		/// </summary>
		private void ApedDatabankPropertiesCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			// If control is visible, then reload it
			if (this.Visible == true)
			{
				if (myApedDatabase.SourceDatabank != null)
				{
					SetSourceDatabank(myApedDatabase.SourceDatabank);
				}
				ApedDatabankPropertiesCtl_Load(sender, e);
			}
		}
 
 
		private void comboBoxSourceDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Records the selected node's property, or null for the databank root when its tag is not
		/// an IProperty.
		/// </summary>
		private void treeViewAvailable_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (treeViewAvailable.SelectedNode != null)
			{
				SetButtonStates();
				mySelectedProperty = treeViewAvailable.SelectedNode.Tag as IProperty;
			}
		}

		/// <summary>
		/// Same as the available tree; the untagged name-only root also yields null here.
		/// </summary>
		private void treeViewSelected_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (treeViewSelected.SelectedNode != null)
			{
				SetButtonStates();
				mySelectedProperty = treeViewSelected.SelectedNode.Tag as IProperty;
			}
		}

		/// <summary>
		/// Move: shifts the one selected available property to the chosen list, then rebuilds both
		/// trees and the buttons. The button is enabled only when the selected node carries an
		/// IProperty, which UpdateBothDatabanks1 relies on.
		/// </summary>
		private void buttonMove_Click(object sender, System.EventArgs e)
		{
			UpdateBothDatabanks1();
			UpdateAvailableDatabanks();
			UpdateTargetProperties();
			SetButtonStates();
		}

		/// <summary>
		/// Move all: the chosen list becomes a fresh copy of the full source list in source order,
		/// and available is emptied. Example: source [A, B, C] with [C] chosen gives chosen [A, B,
		/// C].
		/// </summary>
		private void buttonMoveAll_Click(object sender, System.EventArgs e)
		{
			myAvailableProperties.Clear();
			myTargetProperties.Clear();
			// Assigns a new list object rather than filling the old one; Leave passes this new
			// object to the database object.
			myTargetProperties = (System.Collections.ArrayList) mySourceProperties.Clone();

			UpdateAvailableDatabanks();
			UpdateTargetProperties();
			SetButtonStates();

		}

		/// <summary>
		/// Return: the counterpart of move, sending the selected chosen property back to the
		/// available list before the same rebuild.
		/// </summary>
		private void buttonReturn_Click(object sender, System.EventArgs e)
		{
			UpdateBothDatabanks2();
			UpdateAvailableDatabanks();
			UpdateTargetProperties();
			SetButtonStates();
		}

		/// <summary>
		/// Return all: available becomes a copy of the source list in source order, and the chosen
		/// list is emptied in place.
		/// </summary>
		private void buttonReturnAll_Click(object sender, System.EventArgs e)
		{
			myAvailableProperties.Clear();
			myTargetProperties.Clear();
			myAvailableProperties = (ArrayList) mySourceProperties.Clone();
			UpdateAvailableDatabanks();
			UpdateTargetProperties();
			SetButtonStates();
		}

		/// <summary>
		/// Enables each button from the current trees. The single moves need a selected node tagged
		/// with an IProperty, and the all-buttons need a root node with at least one child.
		/// </summary>
		private void SetButtonStates()
		{
			// Set state of move button
			System.Windows.Forms.TreeNode selectedSource = treeViewAvailable.SelectedNode;
			buttonMove.Enabled = false;
			if (selectedSource != null)
			{
				IProperty property = treeViewAvailable.SelectedNode.Tag as IProperty;
				if (property != null)
				{
					buttonMove.Enabled=true;
				}
			}

			// Set state of move all button
			buttonMoveAll.Enabled=false;
			// Only child nodes are properties, so a root alone, a source databank with nothing
			// left available, leaves move-all disabled.
			foreach (TreeNode node in treeViewAvailable.Nodes)
			{
				if (node.Nodes.Count > 0)
				{
					buttonMoveAll.Enabled=true;
					break;
				}
			}

			// Set state of return button
			System.Windows.Forms.TreeNode selectedTarget = treeViewSelected.SelectedNode;
			buttonReturn.Enabled = false;
			if (selectedTarget != null)
			{
				IProperty property = treeViewSelected.SelectedNode.Tag as IProperty;
				if (property != null)
				{
					buttonReturn.Enabled=true;
				}
			}
			
			// Set state of return all button
			buttonReturnAll.Enabled=false;
			// The name-only target root has no tag but holds the chosen properties as children, so
			// the same child-count test applies.
			foreach (TreeNode node in treeViewSelected.Nodes)
			{
				if (node.Nodes.Count > 0)
				{
					buttonReturnAll.Enabled=true;
					break;
				}
			}
		}

		/// <summary>
		/// Rebuilds the left tree from scratch: one root tagged with the source databank, then one
		/// child per available property, tagged with it, in list order. With no source databank the
		/// tree stays empty.
		/// </summary>
		private void UpdateAvailableDatabanks()
		{

			// update available databank tree
			treeViewAvailable.BeginUpdate();
			treeViewAvailable.Nodes.Clear();
			if (mySourceDatabank != null)
			{
				System.Windows.Forms.TreeNode parent = new System.Windows.Forms.TreeNode(mySourceDatabank.Name);
				parent.Tag = mySourceDatabank;
				treeViewAvailable.Nodes.Add(parent);
			
				if (myAvailableProperties != null && myAvailableProperties.Count > 0)
				{
					foreach (IProperty property in myAvailableProperties)
					{
						System.Windows.Forms.TreeNode child = new System.Windows.Forms.TreeNode(property.Name);
						child.Tag = property;
						parent.Nodes.Add(child);
					}
				}
			}
			// ExpandAll shows every property without a click; BeginUpdate and EndUpdate hold
			// redrawing until the rebuild is done.
			treeViewAvailable.ExpandAll();
			treeViewAvailable.EndUpdate();
		}

		/// <summary>
		/// Rebuilds the right tree the same way. The root is the target databank if set, else an
		/// untagged node with the target name. With neither, nothing is shown even when properties
		/// are chosen.
		/// </summary>
		private void UpdateTargetProperties()
		{
			// update target databank tree
			treeViewSelected.BeginUpdate();
			treeViewSelected.Nodes.Clear();
			if (myTargetDatabank != null)
			{
				System.Windows.Forms.TreeNode parent = new System.Windows.Forms.TreeNode(myTargetDatabank.Name);
				parent.Tag = myTargetDatabank;
				treeViewSelected.Nodes.Add(parent);
			
				if (myTargetProperties != null && myTargetProperties.Count > 0)
				{
					foreach (IProperty property in myTargetProperties)
					{
						System.Windows.Forms.TreeNode child = new System.Windows.Forms.TreeNode(property.Name);
						child.Tag = property;
						parent.Nodes.Add(child);
					}
				}
			} 
			else if (myTargetDatabankName != "")
			{
				System.Windows.Forms.TreeNode parent = new System.Windows.Forms.TreeNode(myTargetDatabankName);
				treeViewSelected.Nodes.Add(parent);
			
				if (myTargetProperties != null && myTargetProperties.Count > 0)
				{
					foreach (IProperty property in myTargetProperties)
					{
						System.Windows.Forms.TreeNode child = new System.Windows.Forms.TreeNode(property.Name);
						child.Tag = property;
						parent.Nodes.Add(child);
					}
				}
			}
			treeViewSelected.ExpandAll();
			treeViewSelected.EndUpdate();
		}
	
		private void UpdateBothDatabanks1()
		{
			// Reads the selected available node directly; the Move button stays disabled unless
			// such a node carrying an IProperty is selected.
			IProperty selectedProperty = treeViewAvailable.SelectedNode.Tag as IProperty;
			if (selectedProperty == null)
				return;

			// Contains and Remove compare with Equals, and Remove drops only the first match; the
			// Contains check on the target keeps each property there at most once. Example:
			// available [A, B, C] with B selected gives available [A, C] and B appended to chosen.
			if (myAvailableProperties.Contains(selectedProperty))
			{
				myAvailableProperties.Remove(selectedProperty);
			}
			
			if (!myTargetProperties.Contains(selectedProperty))
			{
				myTargetProperties.Add(selectedProperty);
			}
		}

		/// <summary>
		/// Reverse of UpdateBothDatabanks1, but the returned property goes to the end of available,
		/// not its source position. Example: available [A, C], chosen [B], returning B gives
		/// available [A, C, B] and chosen [].
		/// </summary>
		private void UpdateBothDatabanks2()
		{
			IProperty selectedProperty = treeViewSelected.SelectedNode.Tag as IProperty;
			if (selectedProperty == null)
				return;

			if (!myAvailableProperties.Contains(selectedProperty))
			{
				myAvailableProperties.Add(selectedProperty);
			}
			
			if (myTargetProperties.Contains(selectedProperty))
			{
				myTargetProperties.Remove(selectedProperty);
			}
		}
		/// <summary>
		/// Builds a fresh set of child controls with the same wiring as InitializeComponent, but
		/// with databank wording and the source-database label and combo box shown. It assigns new
		/// objects to every control field and adds them to this control's Controls.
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
			// Both title and group caption speak of databanks rather than properties in this
			// layout.
			this.labelTitle.Text = "Select a list of databanks from the source database to be cloned:";
			// 
			// groupBoxSelectedDBS
			// 
			this.groupBoxSelectedDBS.Controls.Add(this.comboBoxSourceDatabase);
			// Unlike InitializeComponent, the combo box and label go into the selection group, at
			// y 24 above the trees.
			this.groupBoxSelectedDBS.Controls.Add(this.label1);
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
			// Both group boxes start at y 48 and are 200 high instead of 20 and 228, leaving room
			// for the combo box row. The trees shrink from 204 to 176 high to match, and the move
			// buttons sit 32 lower.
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
			// ApedDatabankPropertiesCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDatabankPropertiesCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabankPropertiesCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedDatabankPropertiesCtl_Load);
			this.Leave += new System.EventHandler(this.ApedDatabankPropertiesCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Builds the same fresh set of controls as SetupShowSourceDatabases, but with the button
		/// and tree positions of InitializeComponent and without the label and combo box. Only the
		/// title and group caption keep the databank wording.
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
			// The combo box and label are not added here, so the new instances exist but are not
			// placed in any container.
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
			// ApedDatabankPropertiesCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxSelectedDBS);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDatabankPropertiesCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabankPropertiesCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedDatabankPropertiesCtl_Load);
			this.Leave += new System.EventHandler(this.ApedDatabankPropertiesCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxSelectedDBS.ResumeLayout(false);
			this.groupBoxSelected.ResumeLayout(false);
			this.groupBoxAvailable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion //ApedDatabankPropertiesCtl MemberFunctions

	}

}
