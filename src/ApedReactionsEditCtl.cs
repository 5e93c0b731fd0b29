/*
 * Maintains a case-insensitive map of stored reactions supplied by the tab and a reaction list
 * that merges them with the pending entries in the database's changed-reactions list. Choosing a
 * reaction in the list loads its current version into the editor fields and two grids. Edits raise
 * a dirty flag. Saving validates the fields, builds a new ReactionObject and records it under the
 * name the editor loaded, or under the typed name for a new reaction. A loading flag keeps
 * code-driven control updates from marking the editor dirty or reloading from the list. Submit
 * opens the submit form, whose OK event folds the changes into the working map before the list and
 * editor are reset.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Stingray.Grid;

namespace BelneLia.APED.Controls.Reactions
{
	/// <summary>
	/// Edit page of the reactions tab. It lists the working reactions and the pending reaction
	/// changes, edits one reaction at a time (name, databank, type, bases, phase, equation type,
	/// species with coefficients and exponents, unsymmetric and symmetric constants) and records
	/// each change in IApedDatabase.AllChangedReactions as a ReactionChangeObject keyed by reaction
	/// name: (null, new, true) adds, (old, new, false) edits and (old, null, false) deletes.
	/// ApedSubmitForm writes them.
	/// </summary>
	public class ApedReactionsEditCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelReactions;
		private System.Windows.Forms.ListBox listBoxReactions;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.GroupBox groupBoxReaction;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelDatabank;
		private System.Windows.Forms.ComboBox comboBoxDatabank;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Label labelBasis;
		private System.Windows.Forms.TextBox textBoxBasis;
		private System.Windows.Forms.Label labelSymBasis;
		private System.Windows.Forms.TextBox textBoxSymBasis;
		private System.Windows.Forms.Label labelPhase;
		private System.Windows.Forms.TextBox textBoxPhase;
		private System.Windows.Forms.Label labelEquationType;
		private System.Windows.Forms.TextBox textBoxEquationType;
		private System.Windows.Forms.Label labelSpecies;
		private System.Windows.Forms.ComboBox comboBoxSpecies;
		private System.Windows.Forms.Button buttonAddSpecies;
		private Stingray.Grid.GridControl gridSpecies;
		private Stingray.Grid.GridControl gridConstants;
		private System.Windows.Forms.Label labelEquation;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonViewChanges;
		private System.Windows.Forms.Button buttonSubmit;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Species grid columns; column 0 is hidden in gridSpecies_GridInitialized and row 0 holds
		/// the titles, so species data start at row 1, column 1.
		/// </summary>
		private const int SPECIES_COL = 1;
		private const int COEFFICIENT_COL = 2;
		private const int EXPONENT_COL = 3;
		/// <summary>
		/// Rows of the constants grid; row 0 holds the titles and column 1 the row labels, so the
		/// four constants sit in columns 2 to 5.
		/// </summary>
		private const int UNSYMMETRIC_ROW = 1;
		private const int SYMMETRIC_ROW = 2;

		private ApedReactionsTabCtl myTabControl = null;
		/// <summary>Stored reactions (name -> ReactionObject) from the view's searches.</summary>
		private SortedList myWorkingReactions = new SortedList(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Databank name -&gt; IDatabank, the choices of the databank combo box; BuildReaction
		/// accepts only a name found here.
		/// </summary>
		private SortedList myDatabanks = new SortedList();
		/// <summary>The reaction names behind the list items, in item order.</summary>
		private ArrayList myListNames = new ArrayList();
		/// <summary>Name of the reaction in the editor; null while a new one is typed in.</summary>
		private string myCurrentName = null;
		/// <summary>Grid text as last accepted, restored when an edit is refused.</summary>
		private Hashtable myCellValues = new Hashtable();
		/// <summary>
		/// Set by user edits to fields and grids; while it is set, switching reaction, New and
		/// IsAnyPendingChanges first try SaveCurrent.
		/// </summary>
		private bool mybDirty = false;
		/// <summary>
		/// True while code fills controls, so their change events neither mark the editor dirty nor
		/// load a reaction from the list.
		/// </summary>
		private bool mybLoading = false;

		public ApedReactionsEditCtl()
		{
			InitializeComponent();
			// Fixed type choices; the combo box is not a drop-down list, so other text can be
			// typed, and BuildReaction upper-cases it.
			comboBoxType.Items.AddRange(new object[] { "DISS", "SALT", "STOIC", "WATER", "ICE", "KINETIC" });
			gridSpecies.Initialize();
			gridConstants.Initialize();
			// Starts in "New Reaction" mode with blank fields and grids.
			ClearEditor();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelReactions = new System.Windows.Forms.Label();
			this.listBoxReactions = new System.Windows.Forms.ListBox();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.groupBoxReaction = new System.Windows.Forms.GroupBox();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelDatabank = new System.Windows.Forms.Label();
			this.comboBoxDatabank = new System.Windows.Forms.ComboBox();
			this.labelType = new System.Windows.Forms.Label();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.labelBasis = new System.Windows.Forms.Label();
			this.textBoxBasis = new System.Windows.Forms.TextBox();
			this.labelSymBasis = new System.Windows.Forms.Label();
			this.textBoxSymBasis = new System.Windows.Forms.TextBox();
			this.labelPhase = new System.Windows.Forms.Label();
			this.textBoxPhase = new System.Windows.Forms.TextBox();
			this.labelEquationType = new System.Windows.Forms.Label();
			this.textBoxEquationType = new System.Windows.Forms.TextBox();
			this.labelSpecies = new System.Windows.Forms.Label();
			this.comboBoxSpecies = new System.Windows.Forms.ComboBox();
			this.buttonAddSpecies = new System.Windows.Forms.Button();
			this.gridSpecies = new Stingray.Grid.GridControl();
			this.gridConstants = new Stingray.Grid.GridControl();
			this.labelEquation = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonViewChanges = new System.Windows.Forms.Button();
			this.buttonSubmit = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxReaction.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSpecies)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridConstants)).BeginInit();
			this.SuspendLayout();
			// 
			// labelReactions
			// 
			this.labelReactions.Location = new System.Drawing.Point(16, 16);
			this.labelReactions.Name = "labelReactions";
			this.labelReactions.Size = new System.Drawing.Size(176, 16);
			this.labelReactions.TabIndex = 0;
			this.labelReactions.Text = "Reactions";
			// 
			// listBoxReactions
			// 
			this.listBoxReactions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.listBoxReactions.IntegralHeight = false;
			this.listBoxReactions.Location = new System.Drawing.Point(16, 32);
			this.listBoxReactions.Name = "listBoxReactions";
			this.listBoxReactions.Size = new System.Drawing.Size(176, 392);
			this.listBoxReactions.TabIndex = 1;
			this.listBoxReactions.SelectedIndexChanged += new System.EventHandler(this.listBoxReactions_SelectedIndexChanged);
			// 
			// buttonNew
			// 
			this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonNew.Location = new System.Drawing.Point(16, 432);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(84, 23);
			this.buttonNew.TabIndex = 2;
			this.buttonNew.Text = "New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonDelete.Location = new System.Drawing.Point(108, 432);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(84, 23);
			this.buttonDelete.TabIndex = 3;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// groupBoxReaction
			// 
			this.groupBoxReaction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxReaction.Controls.Add(this.labelName);
			this.groupBoxReaction.Controls.Add(this.textBoxName);
			this.groupBoxReaction.Controls.Add(this.labelDatabank);
			this.groupBoxReaction.Controls.Add(this.comboBoxDatabank);
			this.groupBoxReaction.Controls.Add(this.labelType);
			this.groupBoxReaction.Controls.Add(this.comboBoxType);
			this.groupBoxReaction.Controls.Add(this.labelBasis);
			this.groupBoxReaction.Controls.Add(this.textBoxBasis);
			this.groupBoxReaction.Controls.Add(this.labelSymBasis);
			this.groupBoxReaction.Controls.Add(this.textBoxSymBasis);
			this.groupBoxReaction.Controls.Add(this.labelPhase);
			this.groupBoxReaction.Controls.Add(this.textBoxPhase);
			this.groupBoxReaction.Controls.Add(this.labelEquationType);
			this.groupBoxReaction.Controls.Add(this.textBoxEquationType);
			this.groupBoxReaction.Controls.Add(this.labelSpecies);
			this.groupBoxReaction.Controls.Add(this.comboBoxSpecies);
			this.groupBoxReaction.Controls.Add(this.buttonAddSpecies);
			this.groupBoxReaction.Controls.Add(this.gridSpecies);
			this.groupBoxReaction.Controls.Add(this.gridConstants);
			this.groupBoxReaction.Controls.Add(this.labelEquation);
			this.groupBoxReaction.Location = new System.Drawing.Point(208, 8);
			this.groupBoxReaction.Name = "groupBoxReaction";
			this.groupBoxReaction.Size = new System.Drawing.Size(400, 416);
			this.groupBoxReaction.TabIndex = 4;
			this.groupBoxReaction.TabStop = false;
			this.groupBoxReaction.Text = "Reaction";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 24);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(80, 16);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 20);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(296, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.TextChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelDatabank
			// 
			this.labelDatabank.Location = new System.Drawing.Point(8, 52);
			this.labelDatabank.Name = "labelDatabank";
			this.labelDatabank.Size = new System.Drawing.Size(80, 16);
			this.labelDatabank.TabIndex = 2;
			this.labelDatabank.Text = "Databank";
			// 
			// comboBoxDatabank
			// 
			this.comboBoxDatabank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatabank.Location = new System.Drawing.Point(96, 48);
			this.comboBoxDatabank.Name = "comboBoxDatabank";
			this.comboBoxDatabank.Size = new System.Drawing.Size(128, 21);
			this.comboBoxDatabank.TabIndex = 3;
			this.comboBoxDatabank.SelectedIndexChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(232, 52);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(40, 16);
			this.labelType.TabIndex = 4;
			this.labelType.Text = "Type";
			// 
			// comboBoxType
			// 
			this.comboBoxType.Location = new System.Drawing.Point(272, 48);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(120, 21);
			this.comboBoxType.TabIndex = 5;
			this.comboBoxType.TextChanged += new System.EventHandler(this.comboBoxType_TextChanged);
			// 
			// labelBasis
			// 
			this.labelBasis.Location = new System.Drawing.Point(8, 80);
			this.labelBasis.Name = "labelBasis";
			this.labelBasis.Size = new System.Drawing.Size(88, 16);
			this.labelBasis.TabIndex = 6;
			this.labelBasis.Text = "Unsym. basis";
			// 
			// textBoxBasis
			// 
			this.textBoxBasis.Location = new System.Drawing.Point(96, 76);
			this.textBoxBasis.Name = "textBoxBasis";
			this.textBoxBasis.Size = new System.Drawing.Size(96, 20);
			this.textBoxBasis.TabIndex = 7;
			this.textBoxBasis.TextChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelSymBasis
			// 
			this.labelSymBasis.Location = new System.Drawing.Point(200, 80);
			this.labelSymBasis.Name = "labelSymBasis";
			this.labelSymBasis.Size = new System.Drawing.Size(88, 16);
			this.labelSymBasis.TabIndex = 8;
			this.labelSymBasis.Text = "Sym. basis";
			// 
			// textBoxSymBasis
			// 
			this.textBoxSymBasis.Location = new System.Drawing.Point(296, 76);
			this.textBoxSymBasis.Name = "textBoxSymBasis";
			this.textBoxSymBasis.Size = new System.Drawing.Size(96, 20);
			this.textBoxSymBasis.TabIndex = 9;
			this.textBoxSymBasis.TextChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelPhase
			// 
			this.labelPhase.Location = new System.Drawing.Point(8, 108);
			this.labelPhase.Name = "labelPhase";
			this.labelPhase.Size = new System.Drawing.Size(88, 16);
			this.labelPhase.TabIndex = 10;
			this.labelPhase.Text = "Default order";
			// 
			// textBoxPhase
			// 
			this.textBoxPhase.Location = new System.Drawing.Point(96, 104);
			this.textBoxPhase.Name = "textBoxPhase";
			this.textBoxPhase.Size = new System.Drawing.Size(96, 20);
			this.textBoxPhase.TabIndex = 11;
			this.textBoxPhase.TextChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelEquationType
			// 
			this.labelEquationType.Location = new System.Drawing.Point(200, 108);
			this.labelEquationType.Name = "labelEquationType";
			this.labelEquationType.Size = new System.Drawing.Size(88, 16);
			this.labelEquationType.TabIndex = 12;
			this.labelEquationType.Text = "Equation type";
			// 
			// textBoxEquationType
			// 
			this.textBoxEquationType.Location = new System.Drawing.Point(296, 104);
			this.textBoxEquationType.Name = "textBoxEquationType";
			this.textBoxEquationType.Size = new System.Drawing.Size(96, 20);
			this.textBoxEquationType.TabIndex = 13;
			this.textBoxEquationType.TextChanged += new System.EventHandler(this.field_Changed);
			// 
			// labelSpecies
			// 
			this.labelSpecies.Location = new System.Drawing.Point(8, 136);
			this.labelSpecies.Name = "labelSpecies";
			this.labelSpecies.Size = new System.Drawing.Size(88, 16);
			this.labelSpecies.TabIndex = 14;
			this.labelSpecies.Text = "Species";
			// 
			// comboBoxSpecies
			// 
			this.comboBoxSpecies.Location = new System.Drawing.Point(96, 132);
			this.comboBoxSpecies.Name = "comboBoxSpecies";
			this.comboBoxSpecies.Size = new System.Drawing.Size(192, 21);
			this.comboBoxSpecies.TabIndex = 15;
			// 
			// buttonAddSpecies
			// 
			this.buttonAddSpecies.Location = new System.Drawing.Point(296, 131);
			this.buttonAddSpecies.Name = "buttonAddSpecies";
			this.buttonAddSpecies.Size = new System.Drawing.Size(96, 23);
			this.buttonAddSpecies.TabIndex = 16;
			this.buttonAddSpecies.Text = "Add Species";
			this.buttonAddSpecies.Click += new System.EventHandler(this.buttonAddSpecies_Click);
			// 
			// gridSpecies
			// 
			this.gridSpecies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridSpecies.HierarchicalGrid = false;
			this.gridSpecies.ColCount = 3;
			this.gridSpecies.CurrentCellDirty = false;
			this.gridSpecies.DefaultColWidth = 100;
			this.gridSpecies.DefaultRowHeight = 20;
			this.gridSpecies.EnableUndo = true;
			this.gridSpecies.FrozenCols = 0;
			this.gridSpecies.FrozenRows = 0;
			this.gridSpecies.HeaderCols = 0;
			this.gridSpecies.HeaderRows = 0;
			this.gridSpecies.Location = new System.Drawing.Point(8, 160);
			this.gridSpecies.Name = "gridSpecies";
			this.gridSpecies.Param.Selections.EnableSelectCell = true;
			this.gridSpecies.Param.Selections.EnableSelectCol = true;
			this.gridSpecies.Param.Selections.EnableSelectKeyboard = true;
			this.gridSpecies.Param.Selections.EnableSelectMultiple = true;
			this.gridSpecies.Param.Selections.EnableSelectRow = true;
			this.gridSpecies.Param.Selections.EnableSelectShift = true;
			this.gridSpecies.Param.Selections.EnableSelectTable = true;
			this.gridSpecies.RowCount = 1;
			this.gridSpecies.Size = new System.Drawing.Size(384, 144);
			this.gridSpecies.TabIndex = 17;
			this.gridSpecies.GridInitialized += new System.EventHandler(this.gridSpecies_GridInitialized);
			this.gridSpecies.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.grid_EndEditing);
			// 
			// gridConstants
			// 
			this.gridConstants.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridConstants.HierarchicalGrid = false;
			this.gridConstants.ColCount = 5;
			this.gridConstants.CurrentCellDirty = false;
			this.gridConstants.DefaultColWidth = 70;
			this.gridConstants.DefaultRowHeight = 20;
			this.gridConstants.EnableUndo = true;
			this.gridConstants.FrozenCols = 0;
			this.gridConstants.FrozenRows = 0;
			this.gridConstants.HeaderCols = 0;
			this.gridConstants.HeaderRows = 0;
			this.gridConstants.Location = new System.Drawing.Point(8, 312);
			this.gridConstants.Name = "gridConstants";
			this.gridConstants.Param.Selections.EnableSelectCell = true;
			this.gridConstants.Param.Selections.EnableSelectCol = true;
			this.gridConstants.Param.Selections.EnableSelectKeyboard = true;
			this.gridConstants.Param.Selections.EnableSelectMultiple = true;
			this.gridConstants.Param.Selections.EnableSelectRow = true;
			this.gridConstants.Param.Selections.EnableSelectShift = true;
			this.gridConstants.Param.Selections.EnableSelectTable = true;
			this.gridConstants.RowCount = 2;
			this.gridConstants.Size = new System.Drawing.Size(384, 68);
			this.gridConstants.TabIndex = 18;
			this.gridConstants.GridInitialized += new System.EventHandler(this.gridConstants_GridInitialized);
			this.gridConstants.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.grid_EndEditing);
			// 
			// labelEquation
			// 
			this.labelEquation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelEquation.Location = new System.Drawing.Point(8, 388);
			this.labelEquation.Name = "labelEquation";
			this.labelEquation.Size = new System.Drawing.Size(384, 20);
			this.labelEquation.TabIndex = 19;
			// 
			// buttonApply
			// 
			this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonApply.Location = new System.Drawing.Point(208, 472);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(92, 23);
			this.buttonApply.TabIndex = 5;
			this.buttonApply.Text = "Save Changes";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonViewChanges
			// 
			this.buttonViewChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonViewChanges.Location = new System.Drawing.Point(308, 472);
			this.buttonViewChanges.Name = "buttonViewChanges";
			this.buttonViewChanges.Size = new System.Drawing.Size(92, 23);
			this.buttonViewChanges.TabIndex = 6;
			this.buttonViewChanges.Text = "View Changes";
			this.buttonViewChanges.Click += new System.EventHandler(this.buttonViewChanges_Click);
			// 
			// buttonSubmit
			// 
			this.buttonSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSubmit.Location = new System.Drawing.Point(408, 472);
			this.buttonSubmit.Name = "buttonSubmit";
			this.buttonSubmit.Size = new System.Drawing.Size(100, 23);
			this.buttonSubmit.TabIndex = 7;
			this.buttonSubmit.Text = "Submit Changes";
			this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(516, 472);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(92, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel Changes";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ApedReactionsEditCtl
			// 
			this.Controls.Add(this.labelReactions);
			this.Controls.Add(this.listBoxReactions);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.groupBoxReaction);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonViewChanges);
			this.Controls.Add(this.buttonSubmit);
			this.Controls.Add(this.buttonCancel);
			this.Name = "ApedReactionsEditCtl";
			this.Size = new System.Drawing.Size(624, 512);
			this.groupBoxReaction.ResumeLayout(false);
			this.groupBoxReaction.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSpecies)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridConstants)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Members the tab control calls
		public ApedReactionsTabCtl TabControl
		{
			get { return myTabControl; }
			set { myTabControl = value; }
		}

		/// <summary>
		/// compoundNames: the working compounds' aliases, offered as species; databanks: the
		/// databanks of the reactions found (name -> IDatabank), to which the database's other
		/// databanks are added as places for new reactions.
		/// </summary>
		public void SetCompoundsAndDatabanks(ArrayList compoundNames, SortedList compounds, SortedList databanks)
		{
			comboBoxSpecies.Items.Clear();
			if (compoundNames != null)
			{
				// A sorted copy leaves the caller's list in its own order; nulls and duplicates
				// are skipped.
				ArrayList names = new ArrayList(compoundNames);
				names.Sort();
				foreach (object name in names)
				{
					if (name != null && !comboBoxSpecies.Items.Contains(name)) comboBoxSpecies.Items.Add(name);
				}
			}
			// Rebuilt from scratch: the given databanks come first, and the database's databanks
			// only fill names that are not yet present.
			myDatabanks = new SortedList();
			if (databanks != null)
			{
				foreach (DictionaryEntry entry in databanks) myDatabanks[entry.Key] = entry.Value;
			}
			// The as-cast gives null when Databanks is not an IDatabankCollection, and then only
			// the given databanks are offered.
			IDatabankCollection all = myTabControl != null && myTabControl.ApedDatabase != null ?
				myTabControl.ApedDatabase.Databanks as IDatabankCollection : null;
			if (all != null)
			{
				foreach (IDatabank databank in all)
				{
					if (!myDatabanks.ContainsKey(databank.Name)) myDatabanks.Add(databank.Name, databank);
				}
			}
			// The selection is remembered so the refilled combo box keeps it; the previous loading
			// value is restored rather than cleared, so a call made during another load does not
			// end that load early.
			string selected = comboBoxDatabank.SelectedItem as string;
			bool loading = mybLoading;
			mybLoading = true;
			comboBoxDatabank.Items.Clear();
			foreach (string name in myDatabanks.Keys) comboBoxDatabank.Items.Add(name);
			if (selected != null && comboBoxDatabank.Items.Contains(selected)) comboBoxDatabank.SelectedItem = selected;
			mybLoading = loading;
		}

		/// <summary>The reactions the view found (ReactionObject items) become the editable list.</summary>
		public void SetWorkingReactions(ICollection reactions)
		{
			// Replaced as a whole; non-ReactionObject items and null names are skipped, and a
			// later item whose name matches an earlier one, ignoring case, replaces it.
			myWorkingReactions = new SortedList(StringComparer.OrdinalIgnoreCase);
			if (reactions != null)
			{
				foreach (object o in reactions)
				{
					ReactionObject reaction = o as ReactionObject;
					if (reaction != null && reaction.Name != null) myWorkingReactions[reaction.Name] = reaction;
				}
			}
			// Reselects the reaction in the editor if it is still listed.
			FillReactionList(myCurrentName);
		}

		/// <summary>
		/// Records an edit not yet saved (when it is valid) and tells whether reaction changes are
		/// waiting to be submitted.
		/// </summary>
		public bool IsAnyPendingChanges()
		{
			// A failed save shows its message and leaves the edit unsaved and dirty; the result
			// then counts only changes recorded earlier.
			if (mybDirty)
			{
				SaveCurrent();
			}
			SortedList changes = ChangedReactions(false);
			return changes != null && changes.Count > 0;
		}
		#endregion

		#region Reaction list
		private SortedList ChangedReactions(bool create)
		{
			// Null without a database. With create set and no list stored yet, a new empty list is
			// placed on the database so later changes are held there for the submit and view
			// forms.
			IApedDatabase apedDatabase = myTabControl != null ? myTabControl.ApedDatabase : null;
			if (apedDatabase == null) return null;
			SortedList changes = apedDatabase.AllChangedReactions as SortedList;
			if (changes == null && create)
			{
				changes = new SortedList();
				apedDatabase.AllChangedReactions = changes;
			}
			return changes;
		}

		/// <summary>Working reactions and pending changes, each pending one marked.</summary>
		private void FillReactionList(string select)
		{
			// Each value is the suffix shown after the name, empty for a stored reaction without a
			// pending change. Example: stored R1 with a pending deletion plus a new R2 give the
			// items "R1 (deleted)" and "R2 (new)".
			SortedList names = new SortedList(StringComparer.OrdinalIgnoreCase);
			foreach (string name in myWorkingReactions.Keys) names[name] = "";
			SortedList changes = ChangedReactions(false);
			if (changes != null)
			{
				foreach (DictionaryEntry entry in changes)
				{
					ReactionChangeObject change = (ReactionChangeObject)entry.Value;
					names[entry.Key.ToString()] = change.NewReactionObject == null ? " (deleted)" : change.IsNewReaction ? " (new)" : " (changed)";
				}
			}
			bool loading = mybLoading;
			mybLoading = true;
			listBoxReactions.BeginUpdate();
			listBoxReactions.Items.Clear();
			myListNames.Clear();
			// myListNames stays parallel to the items, so a list index maps back to the plain name
			// without its suffix.
			foreach (DictionaryEntry entry in names)
			{
				myListNames.Add(entry.Key);
				listBoxReactions.Items.Add(entry.Key.ToString() + entry.Value);
			}
			// -1 when select is null or not listed, which clears the selection; this runs under
			// mybLoading so the selection handler does not reload the editor.
			int index = select == null ? -1 : IndexOfName(select);
			listBoxReactions.SelectedIndex = index;
			listBoxReactions.EndUpdate();
			labelReactions.Text = "Reactions: " + myListNames.Count;
			mybLoading = loading;
		}

		/// <summary>
		/// Case-insensitive linear search over the listed names; -1 when absent.
		/// </summary>
		private int IndexOfName(string name)
		{
			for (int i = 0; i < myListNames.Count; i++)
			{
				if (string.Compare((string)myListNames[i], name, StringComparison.OrdinalIgnoreCase) == 0) return i;
			}
			return -1;
		}

		/// <summary>The reaction as it stands: the pending version if there is one, else the stored one.</summary>
		private ReactionObject CurrentVersion(string name, out bool deleted)
		{
			// For a pending deletion the old version is returned with deleted set, so the editor
			// still shows what will be removed; null when the name is neither pending nor stored.
			deleted = false;
			SortedList changes = ChangedReactions(false);
			ReactionChangeObject change = changes != null ? changes[name] as ReactionChangeObject : null;
			if (change != null)
			{
				deleted = change.NewReactionObject == null;
				return (ReactionObject)(deleted ? change.OldReactionObject : change.NewReactionObject);
			}
			return (ReactionObject)myWorkingReactions[name];
		}

		private void listBoxReactions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignores selections made by code and a cleared selection.
			if (mybLoading || listBoxReactions.SelectedIndex < 0) return;
			string name = (string)myListNames[listBoxReactions.SelectedIndex];
			// Reselecting the reaction already loaded does nothing, so unsaved edits stay in
			// place.
			if (myCurrentName != null && string.Compare(name, myCurrentName, StringComparison.OrdinalIgnoreCase) == 0) return;
			// When the current edit cannot be saved, refilling the list moves the selection back
			// to the reaction still in the editor.
			if (mybDirty && !SaveCurrent())
			{
				FillReactionList(myCurrentName);
				return;
			}
			bool deleted;
			// The deleted flag is not used here; a reaction pending deletion loads like any other.
			LoadReaction(name, CurrentVersion(name, out deleted));
		}
		#endregion

		#region Editor
		private void ClearEditor()
		{
			// Sets mybLoading itself and ends with it false and dirty cleared, so LoadReaction has
			// to set loading again after calling it.
			mybLoading = true;
			myCurrentName = null;
			textBoxName.Text = "";
			textBoxName.ReadOnly = false;
			comboBoxType.Text = "";
			textBoxBasis.Text = textBoxSymBasis.Text = textBoxPhase.Text = textBoxEquationType.Text = "";
			// Keeps the databank already chosen; the first one is picked only when none is
			// selected.
			if (comboBoxDatabank.Items.Count > 0 && comboBoxDatabank.SelectedIndex < 0) comboBoxDatabank.SelectedIndex = 0;
			FillSpecies(null);
			FillConstants(null, null);
			labelEquation.Text = "";
			groupBoxReaction.Text = "New Reaction";
			mybLoading = false;
			mybDirty = false;
		}

		private void LoadReaction(string name, ReactionObject reaction)
		{
			ClearEditor();
			// With no reaction the editor stays a blank new reaction, with myCurrentName still
			// null.
			if (reaction == null) return;
			mybLoading = true;
			myCurrentName = name;
			textBoxName.Text = reaction.Name;
			// The name is locked for a loaded reaction because it is the key of its pending
			// change.
			textBoxName.ReadOnly = true;
			if (reaction.Databank != null)
			{
				// A databank not yet among the choices is added to both the map and the combo box
				// so it can be selected.
				if (!myDatabanks.ContainsKey(reaction.Databank.Name))
				{
					myDatabanks.Add(reaction.Databank.Name, reaction.Databank);
					comboBoxDatabank.Items.Add(reaction.Databank.Name);
				}
				comboBoxDatabank.SelectedItem = reaction.Databank.Name;
			}
			comboBoxType.Text = reaction.Type;
			textBoxBasis.Text = reaction.Basis;
			textBoxSymBasis.Text = reaction.SymmetricEqConstBasis;
			textBoxPhase.Text = reaction.Phase;
			textBoxEquationType.Text = reaction.EquationType;
			FillSpecies(reaction);
			FillConstants(reaction.EqConsts, reaction.SymmetricEqConsts);
			labelEquation.Text = Equation(reaction);
			groupBoxReaction.Text = "Reaction " + reaction.Name;
			mybLoading = false;
		}

		/// <summary>
		/// A failing GetReactionEquation yields empty text instead of stopping the load.
		/// </summary>
		private static string Equation(ReactionObject reaction)
		{
			try
			{
				return reaction.GetReactionEquation();
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>One row per species and a blank row at the end for the next one.</summary>
		private void FillSpecies(ReactionObject reaction)
		{
			// Rows 1..count hold species and row count+1 stays blank. Example: three synonyms give
			// RowCount 4 with row 4 blank; shorter coefficient or exponent lists leave their cells
			// empty.
			int count = reaction != null && reaction.Synonyms != null ? reaction.Synonyms.Count : 0;
			gridSpecies.ClearCells(Range.Cells(1, SPECIES_COL, gridSpecies.RowCount, EXPONENT_COL));
			gridSpecies.RowCount = count + 1;
			for (int i = 0; i < count; i++)
			{
				SetCell(gridSpecies, i + 1, SPECIES_COL, Text(reaction.Synonyms[i]));
				SetCell(gridSpecies, i + 1, COEFFICIENT_COL, reaction.Coefficients != null && i < reaction.Coefficients.Count ? Text(reaction.Coefficients[i]) : "");
				SetCell(gridSpecies, i + 1, EXPONENT_COL, reaction.Exponents != null && i < reaction.Exponents.Count ? Text(reaction.Exponents[i]) : "");
			}
			for (int c = SPECIES_COL; c <= EXPONENT_COL; c++) SetCell(gridSpecies, count + 1, c, "");
			gridSpecies.Refresh();
		}

		private void FillConstants(ArrayList eqConsts, ArrayList symmetricEqConsts)
		{
			// The four constants of each row go to columns 2 to 5; missing entries are shown
			// empty.
			for (int n = 0; n < 4; n++)
			{
				SetCell(gridConstants, UNSYMMETRIC_ROW, n + 2, eqConsts != null && n < eqConsts.Count ? Text(eqConsts[n]) : "");
				SetCell(gridConstants, SYMMETRIC_ROW, n + 2, symmetricEqConsts != null && n < symmetricEqConsts.Count ? Text(symmetricEqConsts[n]) : "");
			}
			gridConstants.Refresh();
		}

		private static string Text(object value)
		{
			// Uses the current culture, as the parsing in grid_EndEditing and BuildReaction does,
			// so shown numbers parse back.
			return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		private void SetCell(GridControl grid, int row, int col, string text)
		{
			grid.get_Cell(row, col).Style.Value = text;
			// The key "gridName:row:col" stores the accepted text that grid_EndEditing restores
			// when an edit is refused.
			myCellValues[grid.Name + ":" + row + ":" + col] = text;
		}

		private void gridSpecies_GridInitialized(object sender, System.EventArgs e)
		{
			gridSpecies.Param.NumberedColHeaders = false;
			gridSpecies.Param.NumberedRowHeaders = false;
			// Column 0 is hidden and row 0 keeps the column titles.
			gridSpecies.HideCols(0, 0, true);
			gridSpecies.get_Cell(0, SPECIES_COL).Style.Value = "Species";
			gridSpecies.get_Cell(0, COEFFICIENT_COL).Style.Value = "Coefficient";
			gridSpecies.get_Cell(0, EXPONENT_COL).Style.Value = "Exponent";
			Style editable = new Style();
			editable.Enabled = true;
			editable.Interior = OGBrush.OGSolidBrush(Color.White);
			gridSpecies.SetStyleRange(Range.Cols(SPECIES_COL, EXPONENT_COL), editable);
			gridSpecies.SetColWidth(SPECIES_COL, SPECIES_COL, 160);
			gridSpecies.SetColWidth(COEFFICIENT_COL, EXPONENT_COL, 100);
		}

		private void gridConstants_GridInitialized(object sender, System.EventArgs e)
		{
			gridConstants.Param.NumberedColHeaders = false;
			gridConstants.Param.NumberedRowHeaders = false;
			gridConstants.HideCols(0, 0, true);
			// Two rows of constants; a label column plus four value columns.
			gridConstants.RowCount = 2;
			gridConstants.ColCount = 5;
			Style editable = new Style();
			editable.Enabled = true;
			editable.Interior = OGBrush.OGSolidBrush(Color.White);
			gridConstants.SetStyleRange(Range.Cols(2, 5), editable);
			Style label = new Style();
			label.Enabled = false;
			label.Interior = OGBrush.OGSolidBrush(SystemColors.Control);
			gridConstants.SetStyleRange(Range.Col(1), label);
			gridConstants.get_Cell(UNSYMMETRIC_ROW, 1).Style.Value = "Unsymmetric";
			gridConstants.get_Cell(SYMMETRIC_ROW, 1).Style.Value = "Symmetric";
			gridConstants.SetColWidth(1, 1, 84);
			gridConstants.SetColWidth(2, 5, 72);
			// Starts with the A-D titles; comboBoxType_TextChanged switches them whenever the type
			// changes.
			SetConstantTitles("");
		}

		/// <summary>ln K = A + B/T + C lnT + D T, or k, n, E and To for a KINETIC reaction.</summary>
		private void SetConstantTitles(string type)
		{
			// Compared ignoring case, so "kinetic" also switches the titles.
			bool kinetic = string.Compare(type, "KINETIC", StringComparison.OrdinalIgnoreCase) == 0;
			string[] titles = kinetic ? new string[] { "k", "n", "E", "To" } : new string[] { "A", "B (/T)", "C (lnT)", "D (T)" };
			for (int n = 0; n < 4; n++) gridConstants.get_Cell(0, n + 2).Style.Value = titles[n];
			gridConstants.Refresh();
		}

		/// <summary>
		/// Coefficients, exponents and constants must be numbers: other text is refused and the
		/// previous value put back. A species typed into the blank last row opens a new blank row.
		/// </summary>
		private void grid_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
		{
			GridControl grid = (GridControl)sender;
			// Edits to the title row and edits made while code fills the grid are ignored.
			if (!e.IsValid || e.Row < 1 || mybLoading) return;
			string key = grid.Name + ":" + e.Row + ":" + e.Col;
			string text = grid.get_Cell(e.Row, e.Col).Style.Value.Trim();
			// In the species grid only column 1 holds text; every cell of the constants grid is
			// numeric. Empty text is always accepted.
			bool numeric = grid == gridConstants || e.Col != SPECIES_COL;
			double number;
			// Example: "abc" in a coefficient cell is refused and the cell gets its last accepted
			// text, or empty text if none was recorded.
			if (numeric && text.Length > 0 && !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
			{
				MessageBox.Show(this, "\"" + text + "\" is not a number.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				grid.get_Cell(e.Row, e.Col).Style.Value = myCellValues.ContainsKey(key) ? (string)myCellValues[key] : "";
				return;
			}
			myCellValues[key] = text;
			mybDirty = true;
			// A species typed into the last, blank row appends another blank row, keeping one
			// blank row at the end.
			if (grid == gridSpecies && e.Row == gridSpecies.RowCount && text.Length > 0)
			{
				gridSpecies.RowCount = e.Row + 1;
				for (int c = SPECIES_COL; c <= EXPONENT_COL; c++) SetCell(gridSpecies, e.Row + 1, c, "");
			}
		}

		private void buttonAddSpecies_Click(object sender, System.EventArgs e)
		{
			string species = comboBoxSpecies.Text.Trim();
			if (species.Length == 0) return;
			// The species goes into the current last row, normally the blank one, and a new blank
			// row follows; its coefficient stays empty, so BuildReaction refuses the reaction
			// until a non-zero one is entered.
			int row = gridSpecies.RowCount;
			SetCell(gridSpecies, row, SPECIES_COL, species);
			gridSpecies.RowCount = row + 1;
			for (int c = SPECIES_COL; c <= EXPONENT_COL; c++) SetCell(gridSpecies, row + 1, c, "");
			gridSpecies.Refresh();
			mybDirty = true;
		}

		private void field_Changed(object sender, System.EventArgs e)
		{
			if (!mybLoading) mybDirty = true;
		}

		private void comboBoxType_TextChanged(object sender, System.EventArgs e)
		{
			// The titles follow the type even during loading; dirty marking still obeys mybLoading
			// in field_Changed.
			SetConstantTitles(comboBoxType.Text);
			field_Changed(sender, e);
		}

		/// <summary>
		/// Builds the reaction in the editor. Every species needs a non-zero coefficient, at least
		/// one negative (left side) and one positive (right side); an empty exponent is kept as
		/// null; empty constants count as 0 and a row of four empty constants is left out.
		/// </summary>
		private ReactionObject BuildReaction(out string error)
		{
			error = null;
			string name = textBoxName.Text.Trim();
			string type = comboBoxType.Text.Trim().ToUpperInvariant();
			string databankName = comboBoxDatabank.SelectedItem as string;
			// The checks run in order and the first failure wins; the duplicate check applies only
			// to a new reaction and compares, ignoring case, with stored and listed names, pending
			// additions included.
			if (name.Length == 0) error = "Enter a reaction name.";
			else if (databankName == null || !myDatabanks.ContainsKey(databankName)) error = "Choose the databank of the reaction.";
			else if (type.Length == 0) error = "Enter the reaction type.";
			else if (myCurrentName == null && (myWorkingReactions.ContainsKey(name) || IndexOfName(name) >= 0))
				error = "A reaction named " + name + " already exists.";
			if (error != null) return null;

			ArrayList synonyms = new ArrayList(), coefficients = new ArrayList(), exponents = new ArrayList();
			bool left = false, right = false;
			// Rows with an empty species, such as the trailing blank row, are skipped. Example:
			// rows (A, -1), (B, 2) and a blank row give synonyms [A, B], coefficients [-1, 2], and
			// both sides are set.
			for (int row = 1; row <= gridSpecies.RowCount; row++)
			{
				string species = gridSpecies.get_Cell(row, SPECIES_COL).Style.Value.Trim();
				if (species.Length == 0) continue;
				double coefficient, exponent;
				if (!double.TryParse(gridSpecies.get_Cell(row, COEFFICIENT_COL).Style.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out coefficient) || coefficient == 0)
				{
					error = "Enter a non-zero coefficient for " + species + " (negative on the left side, positive on the right).";
					return null;
				}
				string exponentText = gridSpecies.get_Cell(row, EXPONENT_COL).Style.Value.Trim();
				if (exponentText.Length > 0 && !double.TryParse(exponentText, NumberStyles.Float, CultureInfo.CurrentCulture, out exponent))
				{
					error = "The exponent of " + species + " is not a number.";
					return null;
				}
				synonyms.Add(species);
				coefficients.Add(coefficient);
				// A boxed double, or null when the exponent is empty.
				exponents.Add(exponentText.Length > 0 ? (object)double.Parse(exponentText, NumberStyles.Float, CultureInfo.CurrentCulture) : null);
				left |= coefficient < 0;
				right |= coefficient > 0;
			}
			if (!left || !right)
			{
				error = "A reaction needs species on both sides: negative coefficients on the left, positive on the right.";
				return null;
			}
			// Both rows are read even after an error; error then holds the last non-number text
			// found.
			ArrayList eqConsts = Constants(UNSYMMETRIC_ROW, ref error);
			ArrayList symmetricEqConsts = Constants(SYMMETRIC_ROW, ref error);
			if (error != null) return null;
			// An edit keeps the stored reaction's Id; a new reaction, or one that is only pending,
			// gets 0.
			ReactionObject stored = myCurrentName != null ? (ReactionObject)myWorkingReactions[myCurrentName] : null;
			return new ReactionObject((IDatabank)myDatabanks[databankName], stored != null ? stored.Id : 0, name, type,
				textBoxBasis.Text.Trim(), synonyms, coefficients, exponents, eqConsts, textBoxPhase.Text.Trim(),
				textBoxEquationType.Text.Trim(), symmetricEqConsts, textBoxSymBasis.Text.Trim());
		}

		/// <summary>
		/// Example: texts "1", "", "", "" give [1, 0, 0, 0]; four empty cells give an empty list.
		/// </summary>
		private ArrayList Constants(int row, ref string error)
		{
			ArrayList constants = new ArrayList();
			bool any = false;
			for (int n = 0; n < 4; n++)
			{
				string text = gridConstants.get_Cell(row, n + 2).Style.Value.Trim();
				double value = 0.0;
				if (text.Length > 0 && !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
				{
					error = "\"" + text + "\" is not a number.";
				}
				any |= text.Length > 0;
				constants.Add(value);
			}
			return any ? constants : new ArrayList();
		}

		/// <summary>
		/// Records the editor's reaction: a new name is an addition, a stored reaction an edit,
		/// and a pending entry takes the new version. False, with a message, when it is not valid.
		/// </summary>
		private bool SaveCurrent()
		{
			string error;
			ReactionObject reaction = BuildReaction(out error);
			if (reaction == null)
			{
				MessageBox.Show(this, error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			SortedList changes = ChangedReactions(true);
			if (changes == null) return false;
			// The key is the loaded name, otherwise the typed name; a loaded name cannot differ
			// from the text box, which is read-only.
			string key = myCurrentName != null ? myCurrentName : reaction.Name;
			ReactionChangeObject change = changes[key] as ReactionChangeObject;
			// An existing entry keeps its old version and new-reaction flag, so a re-edited
			// addition stays an addition and a re-edited deletion becomes an edit again.
			if (change != null) change.NewReactionObject = reaction;
			else if (myWorkingReactions.ContainsKey(key)) changes[key] = new ReactionChangeObject((ReactionObject)myWorkingReactions[key], reaction, false);
			else changes[key] = new ReactionChangeObject(null, reaction, true);
			mybDirty = false;
			// The list is refilled first so it shows the marker, then the saved version is
			// reloaded with dirty cleared.
			FillReactionList(key);
			LoadReaction(key, reaction);
			return true;
		}
		#endregion

		#region Buttons
		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			// An unsaved edit that fails validation blocks the switch to a new reaction.
			if (mybDirty && !SaveCurrent()) return;
			FillReactionList(null);
			ClearEditor();
			textBoxName.Focus();
		}

		/// <summary>A pending addition is dropped; a stored reaction is marked for deletion.</summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing loaded, only the editor is cleared.
			if (myCurrentName == null)
			{
				ClearEditor();
				return;
			}
			string message = "Delete the reaction " + myCurrentName + "?";
			if (MessageBox.Show(this, message, "Delete Reaction", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			SortedList changes = ChangedReactions(true);
			if (changes == null) return;
			ReactionChangeObject change = changes[myCurrentName] as ReactionChangeObject;
			ReactionObject stored = (ReactionObject)myWorkingReactions[myCurrentName];
			// A name not stored is a pending addition and its entry is dropped; a stored reaction
			// with a pending edit keeps its old version and loses its new one, which turns the
			// entry into a deletion.
			if (stored == null) changes.Remove(myCurrentName);
			else if (change != null) change.NewReactionObject = null;
			else changes[myCurrentName] = new ReactionChangeObject(stored, null, false);
			// Unsaved edits in the editor are discarded.
			mybDirty = false;
			FillReactionList(null);
			ClearEditor();
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// A failed save shows its own message.
			if (mybDirty) SaveCurrent();
			else MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
		}

		private void buttonViewChanges_Click(object sender, System.EventArgs e)
		{
			// Also opens the form when only property changes are pending; the list is refilled
			// afterwards so it shows the pending reaction changes as they now stand.
			if (IsAnyPendingChanges() || ApedSharedMethods.IsAnyPropertyChanged(myTabControl.ApedDatabase))
			{
				ApedViewChangesForm viewChangesForm = new ApedViewChangesForm(myTabControl.Database, myTabControl.ApedDatabase);
				viewChangesForm.ShowDialog(this);
			}
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
			FillReactionList(myCurrentName);
		}

		private void buttonSubmit_Click(object sender, System.EventArgs e)
		{
			if (IsAnyPendingChanges() || ApedSharedMethods.IsAnyPropertyChanged(myTabControl.ApedDatabase))
			{
				ApedSubmitForm submitForm = new ApedSubmitForm(myTabControl.Database, myTabControl.ApedDatabase);
				// Subscribed before ShowDialog so the handler runs while the modal form is open.
				submitForm.SubmitOKClicked += new ApedClickEventHandler(OnSubmitOKClicked);
				submitForm.ShowDialog(this);
				// Once the form closes, the list and editor are reset and the data manager is
				// asked to update its nodes.
				FillReactionList(null);
				ClearEditor();
				if (ApedGlobal.DataManager != null)
				{
					ApedGlobal.DataManager.Update(ApedUpdateType.Node, "");
				}
			}
			else
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
			}
		}

		/// <summary>
		/// Raised before the submit form clears the changes: the working list takes the submitted
		/// versions and loses the deleted reactions.
		/// </summary>
		private void OnSubmitOKClicked(object sender, object changedPropertyList)
		{
			// Keys are reaction names; a deletion leaves the case-insensitive working map and any
			// other change replaces or adds its entry.
			SortedList changes = ChangedReactions(false);
			if (changes == null) return;
			foreach (DictionaryEntry entry in changes)
			{
				ReactionChangeObject change = (ReactionChangeObject)entry.Value;
				if (change.NewReactionObject == null) myWorkingReactions.Remove(entry.Key);
				else myWorkingReactions[entry.Key] = change.NewReactionObject;
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			SortedList changes = ChangedReactions(false);
			if (!mybDirty && (changes == null || changes.Count == 0))
			{
				MessageBox.Show(this, "Currently there are no pending changes", "No Changes");
				return;
			}
			string message = "Are you sure you want to cancel all pending reaction changes?";
			if (MessageBox.Show(this, message, "Pending Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
			// The shared list is cleared in place, so the database sees it empty; only reaction
			// changes are dropped, and property changes are left alone.
			if (changes != null) changes.Clear();
			mybDirty = false;
			FillReactionList(null);
			ClearEditor();
		}
		#endregion
	}
}
