/*
 * Lists, one grid row per changed field, the differences between the old and new versions of
 * reactions. ShowChangedReactions does the real work. It clears the grid and sorts each
 * ReactionChangeObject into an add, a delete or an edit. It then compares the stoichiometry, the
 * bases, the type, the phase, the equation type and the kinetic exponents, and passes the constant
 * lists to ShowEqConstChanges, which appends rows through AddRxnConstantLineToGrid. The
 * GridInitialized handler builds the header row and disables every column. RemoveTabFlag tells
 * callers whether any rows were produced, and most IApedEdit members are empty or return false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stingray.Grid;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Displays changed reaction properties for one contributing databank or virtual databank in a user control. 
	/// A reaction may have multiple sets of properties. 
	/// </summary>
	public class ApedViewChangesReactionsCtl : System.Windows.Forms.UserControl, IApedEdit
	{
        /// <summary>
        /// Grid object.
        /// </summary>
        private Stingray.Grid.GridControl gridControl1;
        /// <summary>
        /// Frames both the grid and the description group box.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		/// <summary>
		/// Multiline text box shown below the grid; its TextChanged handler does nothing.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxDescription;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


        /// <summary>
        /// Tab control that owns this object.
        /// </summary>
        private ApedViewChangesTabCtl myTabControl = null;

        // will not remove tab until zero rows in grid when compare TPD files
        // just use to keep code same as other tabs.
        // change to false when add reaction changes in grid
        bool myRemoveTabFlag = true;

        /// <summary>
        /// Sorted list that is key of reaction name, value is ChangedReaction object that contains new and old databank, new and old reaction.
        /// </summary>
        private SortedList myTabChangedProperties = null;
 
		/// <summary>
		/// Builds the designer controls, then prepares the grid.
		/// </summary>
		public ApedViewChangesReactionsCtl()
		{
			// The grid and the text box exist only after this call, so the two statements below
			// depend on running after it.
			InitializeComponent();

            // grid must be initialized in diesgn mode
            this.gridControl1.Initialize();

            // textbox desecription must be read only
            this.textBoxDescription.BackColor = SystemColors.Control;
            

		}
        #region Implement IApedEdit Interface
        /// <summary>
        /// Always false: this control shows changes but holds no edits of its own.
        /// </summary>
        public bool IsAnyPendingChanges()
        {
            return false;
        }

        /// <summary>
        /// Empty: nothing is ever pending here, so there is nothing to save.
        /// </summary>
        public void CreateAndSaveApedPropertyChange()
        {

        }

        public void RemoveChangedProperties()
        {

        }
        #endregion
       
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose() rather than from a finalizer; only then are
			// managed components released.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class disposes the child controls added to this control's Controls
			// collection.
			base.Dispose( disposing );
		}

		#region Component Designer generated code


        /// <summary>
        /// Designer layout. The grid starts at 30 by 30 only for design time; GridInitialized later
        /// resets it to 6 columns and no data rows. Every grid event is wired here, but most of the
        /// handlers are empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxChanges = new System.Windows.Forms.GroupBox();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.groupBoxChanges.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxChanges
            // 
            this.groupBoxChanges.Controls.Add(this.groupBoxDescription);
            this.groupBoxChanges.Controls.Add(this.gridControl1);
            this.groupBoxChanges.Location = new System.Drawing.Point(0, 0);
            this.groupBoxChanges.Name = "groupBoxChanges";
            this.groupBoxChanges.Size = new System.Drawing.Size(608, 296);
            this.groupBoxChanges.TabIndex = 0;
            this.groupBoxChanges.TabStop = false;
            this.groupBoxChanges.Text = "Changes for Values and Information of Reactions";
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.textBoxDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(6, 192);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(596, 96);
            this.groupBoxDescription.TabIndex = 1;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(6, 16);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(582, 72);
            this.textBoxDescription.TabIndex = 0;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 0;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(6, 14);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(596, 178);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
            this.gridControl1.LButtonDblClkRowCol += new Stingray.Grid.LButtonDblClkRowColEventHandler(this.gridControl1_LButtonDblClkRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
            this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
            this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
            this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
            // 
            // ApedViewChangesReactionsCtl
            // 
            this.Controls.Add(this.groupBoxChanges);
            this.Name = "ApedViewChangesReactionsCtl";
            this.Size = new System.Drawing.Size(616, 304);
            this.groupBoxChanges.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region Public Properties

        /// <summary>
        /// Set and Get the tab control that contains this user control.
        /// </summary>
        public ApedViewChangesTabCtl TabControl
        {
            // Returns whatever the owner assigned; ShowChangedReactions reads the database version
            // through it.
            get { return this.myTabControl; }
            set { this.myTabControl = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry method to show property changes from one databnak or virtual databank.
        /// </summary>
        /// <param name="tabChangedProperties"></param>
        public void ShowChangedProperties(SortedList tabChangedProperties)
        {
        }

        private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
        {
        }

        /// <summary>
        /// Empty: this view does not record pending changes.
        /// </summary>
        public void AddPendingChange(IApedPropertyValue apedPropertyValue,
            ApedAttributeType field, ApedChangeType changeType)
        {
        }

        #endregion

        private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
        {
        
        }

        #region Grid control events handling

        /// <summary>
        /// Sets up the data layout. Turning numbered headers off lets row 0 carry the text headers
        /// in columns 1 to 6. Rows start at 0, so each added data row is numbered from 1.
        /// </summary>
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            // init column headers and set cell styles
            this.gridControl1.Param.NumberedColHeaders = false;
            this.gridControl1.Param.NumberedRowHeaders = false;
            this.gridControl1.RowCount = 0;
            this.gridControl1.ColCount = 6;
            SetGridColumnWidth();
            // Header order matches the cells filled by ShowChangedReactions: category, reaction,
            // databank, field, old value, new value.
            this.gridControl1[0, 1].Style.Value = sCategoryCol;
            this.gridControl1[0, 2].Style.Value = sCompoundCol;
            this.gridControl1[0, 3].Style.Value = sDatabankCol;
            this.gridControl1[0, 4].Style.Value = sFieldCol;
            this.gridControl1[0, 5].Style.Value = sOldValueCol;
            this.gridControl1[0, 6].Style.Value = sNewValueCol;



            // ColCount is 6 here, so columns 1 through 6 are disabled. This must follow the
            // ColCount assignment, or the range would cover the wrong columns.
            SetReadyOnly(this.gridControl1.ColCount);

        }

        /// <summary>
        /// Disables column 1 through nCols. The grid has no check column: column 1 holds the change
        /// category, so SelectAll and UnSelectAll, which touch only enabled cells in column 1, leave
        /// it as it is.
        /// </summary>
        private void SetReadyOnly(int nCols)
        {
            // set readyonly for col 1 through the last col
            Stingray.Grid.Range range = Stingray.Grid.Range.Cols(1, nCols);
            // A single style carrying only Enabled = false is applied to the whole column range.
            Stingray.Grid.Style style = new Stingray.Grid.Style();
            style.Enabled = false;

            this.gridControl1.SetStyleRange(range, style);
        }

        /// <summary>
        /// Column 0 is the narrow row header. The reaction column (2) and the old and new value
        /// columns (5 and 6) are the widest because they hold equations and labelled values.
        /// </summary>
        public void SetGridColumnWidth()
        {
            this.gridControl1.SetColWidth( 0, 0, 15);
            this.gridControl1.SetColWidth(1, 1, 75);
            this.gridControl1.SetColWidth(2, 2, 250);
            this.gridControl1.SetColWidth(3, 3,75);
            this.gridControl1.SetColWidth(4, 4, 125);
            // One call sets both columns 5 and 6 to the same width.
            this.gridControl1.SetColWidth(5, 6, 250);


        }

        private void gridControl1_Click(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {

        }

        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {

        }

        private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
        {

        }

        /// <summary>
        /// Always reports no array value and returns null.
        /// </summary>
        private bool IsArrayOldValue(int row, out object oldValue)
        {
            oldValue = null;

            return false;
        }
        /// <summary>
        /// Same as IsArrayOldValue for the new side: always false with a null value.
        /// </summary>
        private bool IsArrayNewValue(int row, out object newValue)
        {
            newValue = null;
            return false;
        }

        private void gridControl1_LButtonDblClkRowCol(object sender, Stingray.Grid.LButtonDblClkRowColEventArgs e)
        {

        }

        private void gridControl1_Copy(object sender, System.EventArgs e)
        {

        }
        private void gridControl1_Cut(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Paste(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Redo(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Undo(object sender, System.EventArgs e)
        {

        }

        private void gridControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        #endregion

        #region IApedEdit Members


        public void OnCreateAndSaveApedPropertyChange()
        {

        }

        public void OnSaveChangedPropertiesToApedDatabase()
        {

        }

        public void OnCancelChangedApedProperties()
        {

        }

        public void OnUndoSelectedChangedApedProperties(object changedPropertyList)
        {

        }

        /// <summary>
        /// Always false: this view keeps no named values.
        /// </summary>
        public bool IsAnyValueWithName(string name)
        {
            return false;
        }

        public void RemoveAnyValueWithName(string name)
        {

        }

        /// <summary>
        /// Always false with a null nameType.
        /// </summary>
        public bool IsNameAlreadyExisted(string name, out string nameType)
        {
            nameType = null;
            return false;

        }

        public void OnCleanChangedProperties()
        {

        }

        #endregion

        #region ApedViewChangesReactionCtl

        /// <summary>
        /// Entry point that fills the grid. The values of changedReactions must be
        /// ReactionChangeObject instances; they are read by index, so they follow the SortedList
        /// key order. The grid is cleared first, so each call replaces the earlier rows instead of
        /// adding to them. An empty list leaves the grid empty and does not change RemoveTabFlag.
        /// </summary>
        public void ShowChangedReactions(SortedList changedReactions)
        {
            // Removes the rows left by an earlier call; the header row 0 stays.
            this.gridControl1.RowCount = 0;

            for (int i = 0; i < changedReactions.Count; i++)
            {
                // The cast throws if a value is of any other type.
                ReactionChangeObject rxnChangedObj =
                    (ReactionChangeObject)changedReactions.GetByIndex(i);

                ReactionObject oldRxnObj = (ReactionObject)rxnChangedObj.OldReactionObject;
                ReactionObject newRxnObj = (ReactionObject)rxnChangedObj.NewReactionObject;

                // Every field starts as "". For an add, the old fields stay "", and for a delete
                // the new ones do. Each comparison below therefore yields a row for every field
                // set to a value other than "" on the side that exists.
                string changeType = "";
                string dbankName = "";

                string oldReactionEquation = "";
                string oldBasis = "";
                string oldSymBasis = "";
                string oldDefOrder = "";
                string oldReactionType = "";
                string oldEquationType = "";

                string newReactionEquation = "";
                string newBasis = "";
                string newSymBasis = "";
                string newDefOrder = "";
                string newReactionType = "";
                string newEquationType = "";

                // Null on the side that does not exist. ShowEqConstChanges relies on its reaction
                // arguments, not on these lists, to choose its path.
                ArrayList oldEqConstList = null;
                ArrayList oldSymEqConstList = null;
                ArrayList oldExpoList = null;


                ArrayList newEqConstList = null;
                ArrayList newSymEqConstList = null;
                ArrayList newExpoList = null;

                SortedList newReactionExpoValueList = null;
                SortedList oldReactionExpoValueList = null;

                //Make sure both reaction objects are not null
                if (oldRxnObj == null && newRxnObj == null)
                {
                    // Leaves the whole method, not just this entry: any later reactions are
                    // skipped and the RemoveTabFlag update at the end is not reached.
                    return;
                }

                #region FillInCurrentReactionProperties
                //if the reaction is new, there is no need 
                //to compare all fields
                if (rxnChangedObj.IsNewReaction)
                {
                    // Cleared so that ShowEqConstChanges, which tests oldRxn == null, takes its
                    // add path. For a new reaction the old-side values are never read.
                    oldRxnObj = null;
                    changeType = "Add Reaction";
                    dbankName = newRxnObj.Databank.Name;

                    newBasis = newRxnObj.Basis;
                    newSymBasis = newRxnObj.SymmetricEqConstBasis;
                    newReactionType = newRxnObj.Type;
                    newReactionEquation = newRxnObj.GetReactionEquation();
                    newEqConstList = newRxnObj.EqConsts;
                    newSymEqConstList = newRxnObj.SymmetricEqConsts;
                    newDefOrder = newRxnObj.Phase;
                    newEquationType = newRxnObj.EquationType;
                    newExpoList = newRxnObj.Exponents;

                    // The old side gets an empty list, so the exponent loops below still run and
                    // list every new exponent as added.
                    oldReactionExpoValueList = new SortedList();
                    newReactionExpoValueList = newRxnObj.GetReactionExponents();

                }
                else
                {
                    // Not a new reaction and no new object means a deletion. Anything else is
                    // handled as an edit and reads both objects.
                    if (oldRxnObj != null && newRxnObj == null)
                    {
                        changeType = "Delete Reaction";
                        dbankName = oldRxnObj.Databank.Name;
                        oldBasis = oldRxnObj.Basis;
                        oldSymBasis = oldRxnObj.SymmetricEqConstBasis;
                        oldReactionType = oldRxnObj.Type;
                        oldReactionEquation = oldRxnObj.GetReactionEquation();
                        oldEqConstList = oldRxnObj.EqConsts;
                        oldSymEqConstList = oldRxnObj.SymmetricEqConsts;
                        oldDefOrder = oldRxnObj.Phase;
                        oldEquationType = oldRxnObj.EquationType;
                        oldExpoList = oldRxnObj.Exponents;


                        oldReactionExpoValueList = oldRxnObj.GetReactionExponents();
                        // The new side gets an empty list, so every old exponent is compared
                        // against a missing value and shown with an empty new value.
                        newReactionExpoValueList = new SortedList();
                    }
                    else
                    {
                        //get information of both databanks
                        changeType = "Edit Reaction";
                        // For edits, the databank name is taken from the old reaction.
                        dbankName = oldRxnObj.Databank.Name;
                        oldReactionEquation = oldRxnObj.GetReactionEquation();
                        oldBasis = oldRxnObj.Basis;
                        oldSymBasis = oldRxnObj.SymmetricEqConstBasis;
                        oldReactionType = oldRxnObj.Type;
                        oldEqConstList = oldRxnObj.EqConsts;
                        oldSymEqConstList = oldRxnObj.SymmetricEqConsts;
                        oldDefOrder = oldRxnObj.Phase;
                        oldEquationType = oldRxnObj.EquationType;
                        oldExpoList = oldRxnObj.Exponents;
                        newReactionEquation = newRxnObj.GetReactionEquation();
                        newBasis = newRxnObj.Basis;
                        newSymBasis = newRxnObj.SymmetricEqConstBasis;
                        newReactionType = newRxnObj.Type;
                        newEqConstList = newRxnObj.EqConsts;
                        newSymEqConstList = newRxnObj.SymmetricEqConsts;
                        newDefOrder = newRxnObj.Phase;
                        newEquationType = newRxnObj.EquationType;
                        newExpoList = newRxnObj.Exponents;


                        oldReactionExpoValueList = oldRxnObj.GetReactionExponents();
                        newReactionExpoValueList = newRxnObj.GetReactionExponents();
                    }
                }
                #endregion

                #region Check Stoich

                // C# string != compares by value. Each field check below appends at most one row
                // laid out as: column 1 change type, 2 reaction, 3 databank, 4 field name, 5 old
                // value, 6 new value.
                if (oldReactionEquation != newReactionEquation)
                {
                    // Grows the grid by one row. Data rows are numbered from 1, so the new row's
                    // index equals the new RowCount; with 3 rows the count becomes 4 and row 4 is
                    // filled.
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    // For an add the old equation is "", so column 2 falls back to the new
                    // equation; for deletes and edits the old equation names the reaction.
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Stoichiometry";
                    this.gridControl1[newRow, 5].Style.Value = oldReactionEquation;
                    this.gridControl1[newRow, 6].Style.Value = newReactionEquation;

                }
                #endregion
                #region Check Unsym Basis

                // Unsymmetric basis row; same layout as the stoichiometry row.
                if (oldBasis != newBasis)
                {
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Unsymmetric Basis";
                    this.gridControl1[newRow, 5].Style.Value = oldBasis;
                    this.gridControl1[newRow, 6].Style.Value = newBasis;
                }
                #endregion
                #region Symmetric Basis

                // Symmetric basis row.
                if (oldSymBasis != newSymBasis)
                {
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Symmetric Basis";
                    this.gridControl1[newRow, 5].Style.Value = oldSymBasis;
                    this.gridControl1[newRow, 6].Style.Value = newSymBasis;
                }
                #endregion
                #region Reaction Type
                // Reaction type row. A type change also drives how ShowEqConstChanges labels the
                // constants.
                if (oldReactionType != newReactionType)
                {
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Type";
                    this.gridControl1[newRow, 5].Style.Value = oldReactionType;
                    this.gridControl1[newRow, 6].Style.Value = newReactionType;
                }
                #endregion
                #region Phase
                // The Phase property is held in the DefOrder variables and shown in a row labelled
                // "Phase".
                if (oldDefOrder != newDefOrder)
                {
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Phase";
                    this.gridControl1[newRow, 5].Style.Value = oldDefOrder;
                    this.gridControl1[newRow, 6].Style.Value = newDefOrder;
                }
                #endregion
                #region Equation Type
                // Equation type row.
                if (oldEquationType != newEquationType)
                {
                    this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                    int newRow = this.gridControl1.RowCount;
                    this.gridControl1[newRow, 1].Style.Value = changeType;
                    if (oldReactionEquation != "" && oldReactionEquation != null)
                    {
                        this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                    }
                    else
                    {
                        this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                    }

                    this.gridControl1[newRow, 3].Style.Value = dbankName;
                    this.gridControl1[newRow, 4].Style.Value = "Equation Type";
                    this.gridControl1[newRow, 5].Style.Value = oldEquationType;
                    this.gridControl1[newRow, 6].Style.Value = newEquationType;
                }
                #endregion

                #region Exponent

                // DMISS marks a missing exponent. It is compared with != and shown as an empty
                // value, so an exponent absent on one side appears as "key = ".
                double oldValue = DMISS;
                double newValue = DMISS;

                //if any of oldRxnObj or newRxnObj is kinetic then we want to 
                //loop thru exponents. This may change in a later release.
                bool isKineticRxn = false;

                // For a new reaction only the new type can be tested, because oldRxnObj is null.
                // ToLowerInvariant makes the test case-insensitive, so "Kinetic" also counts.
                if (rxnChangedObj.IsNewReaction)
                {
                    if (newRxnObj.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                    {
                        isKineticRxn = true;
                    }
                }
                else if ((oldRxnObj != null && oldRxnObj.Type.ToLowerInvariant().CompareTo("kinetic") == 0) ||
                    (newRxnObj != null && newRxnObj.Type.ToLowerInvariant().CompareTo("kinetic") == 0))
                {
                    // For deletes and edits, a kinetic type on either side is enough, so changing
                    // a reaction to or from kinetic still lists its exponents.
                    isKineticRxn = true;
                }


                // If neither side is kinetic, no exponent rows are added even when the exponent
                // lists differ.
                if (isKineticRxn)
                {
                    //first check for all reaction exponents of the old reaction
                    for (int k = 0; k < oldReactionExpoValueList.Count; k++)
                    {
                        // First pass: walks the old exponents and compares each one with the same
                        // key on the new side.
                        string key = (string)oldReactionExpoValueList.GetKey(k);
                        // Reset for every key so a value from the previous key cannot carry over.
                        oldValue = DMISS;
                        newValue = DMISS;
                        if (oldReactionExpoValueList.ContainsKey(key))
                        {
                            // The unboxing cast requires the stored values to be doubles.
                            oldValue = (double)oldReactionExpoValueList[key];
                        }
                        if (newReactionExpoValueList.ContainsKey(key))
                        {
                            newValue = (double)newReactionExpoValueList[key];
                        }

                        // Exact double comparison. For example, old {x: 1.5} and new {x: 2} give
                        // the row "x = 1.5" to "x = 2". If x is missing on the new side, newValue
                        // stays DMISS and column 6 shows "x = ". Equal values add no row.
                        if (oldValue != newValue)
                        {
                            this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                            int newRow = this.gridControl1.RowCount;
                            this.gridControl1[newRow, 1].Style.Value = changeType;

                            if (oldReactionEquation != "" && oldReactionEquation != null)
                            {
                                this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                            }
                            else
                            {
                                this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                            }

                            this.gridControl1[newRow, 3].Style.Value = dbankName;
                            this.gridControl1[newRow, 4].Style.Value = "Exponent";
                            this.gridControl1[newRow, 5].Style.Value = key + " = " + (oldValue != DMISS ? oldValue.ToString() : "");
                            this.gridControl1[newRow, 6].Style.Value = key + " = " + (newValue != DMISS ? newValue.ToString() : "");

                        }
                    }

                    //we may encounter keys in newReactionObject that are not in oldReactionObject
                    for (int k = 0; k < newReactionExpoValueList.Count; k++)
                    {
                        // Second pass: adds only the keys absent from the old side. Keys present
                        // on both sides were compared in the first pass, so no key is listed
                        // twice.
                        string key = (string)newReactionExpoValueList.GetKey(k);
                        // Always true for a key taken from this list, so newValue is set for every
                        // key even though it is not reset.
                        if (newReactionExpoValueList.ContainsKey(key))
                        {
                            newValue = (double)newReactionExpoValueList[key];
                        }

                        if (!oldReactionExpoValueList.ContainsKey(key))
                        {
                            this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
                            int newRow = this.gridControl1.RowCount;
                            this.gridControl1[newRow, 1].Style.Value = changeType;

                            if (oldReactionEquation != "" && oldReactionEquation != null)
                            {
                                this.gridControl1[newRow, 2].Style.Value = oldReactionEquation;
                            }
                            else
                            {
                                this.gridControl1[newRow, 2].Style.Value = newReactionEquation;
                            }

                            this.gridControl1[newRow, 3].Style.Value = dbankName;
                            this.gridControl1[newRow, 4].Style.Value = "Exponent";
                            // A single space stands for the missing old exponent.
                            this.gridControl1[newRow, 5].Style.Value = " ";
                            this.gridControl1[newRow, 6].Style.Value = key + " = " + (newValue != DMISS ? newValue.ToString() : "");

                        }
                    }

                }


                #endregion

                // check for changes in original reaction constants
                this.ShowEqConstChanges(oldEqConstList, newEqConstList, oldRxnObj, newRxnObj, changeType, dbankName, oldReactionEquation, newReactionEquation, false);

                // check for chages in symmetric reaction constants
                //Viewing symmetric reaction constants should be possible only in databases
                //with a major version greater than or equal to 7.1 (2008)
                if (this.TabControl.Database.DatabaseVersion >= 2008)
                {
                    // Symmetric constants use the same comparison, with labels switched by the
                    // last argument. TabControl must be assigned before this method runs, because
                    // the version is read through it.
                    this.ShowEqConstChanges(oldSymEqConstList, newSymEqConstList, oldRxnObj, newRxnObj, changeType, dbankName, oldReactionEquation, newReactionEquation, true);
                }
            }

            // number of changed reactions > 0
            if (this.gridControl1.RowCount != 0)
                myRemoveTabFlag = false;
        }
        /// <summary>
        /// Compares four constant slots between the old and new lists and adds "Reaction Constants"
        /// rows. The add, delete or edit path is chosen from whether oldRxn or newRxn is null.
        /// Labels depend on whether a reaction's type is kinetic: kinetic slots use the names k, n,
        /// E and To, and the others use A, B, C and D.
        /// </summary>
        private void ShowEqConstChanges(ArrayList oldEqConstList, ArrayList newEqConstList,
                                               ReactionObject oldRxn, ReactionObject newRxn,
                                               string chageType, string dbankName, string oldRxnEqn, string newRxnEqn,
            bool isSymmetric)
        {
            // Label prefixes. isSymmetric selects the symmetric or unsymmetric wording for both
            // the equilibrium and the kinetic labels.
            string numeratorString = "";
            string exponentialString = "";

            if (isSymmetric)
            {
                numeratorString = "Symmetric Equilibrium Constant ";
                exponentialString = "Symmetric Kinetric Parameter ";
            }
            else
            {
                numeratorString = "Unsymmetric Equilibrium Constant ";
                exponentialString = "Unsymmetric Kinetric Parameter ";
            }


            //Fill in number of missing keys in the array
            if (newEqConstList != null)
            {
                // Pads the passed ArrayList itself to four entries with "", so the caller's list
                // grows. A list of 2 entries gets two "" entries added. With more than four
                // entries, num is negative, nothing is added, and only the first four are
                // compared.
                int num = 4 - newEqConstList.Count;
                for (int i = 0; i < num; i++)
                {
                    newEqConstList.Add("");
                }

            }
            //Fill in number of missing keys in the array
            if (oldEqConstList != null)
            {
                // Same padding for the old list; a null list is left null.
                int num = 4 - oldEqConstList.Count;
                for (int i = 0; i < num; i++)
                {
                    oldEqConstList.Add("");
                }
            }


            //Make sure that there is no NULL string
            for (int i = 0; i < 4; i++)
            {
                // Replaces null entries with "" so the ToString calls below cannot meet a null
                // entry in a non-null list.
                if (newEqConstList != null && newEqConstList.Count > i && newEqConstList[i] == null)
                {
                    newEqConstList[i] = "";
                }
                if (oldEqConstList != null && oldEqConstList.Count > i && oldEqConstList[i] == null)
                {
                    oldEqConstList[i] = "";
                }
            }


            // One pass per constant slot, so each path below adds at most four rows per call.
            for (int i = 0; i < 4; i++)
            {
                string expression = "";
                string symbol = "";

                // Slot i maps to a kinetic name and an equilibrium letter: 0 gives k and A, 1
                // gives n and B, 2 gives E and C, 3 gives To and D.
                switch (i)
                {
                    case 0:
                        expression = "k";
                        symbol = "A";
                        break;
                    case 1:
                        expression = "n";
                        symbol = "B";
                        break;
                    case 2:
                        expression = "E";
                        symbol = "C";
                        break;
                    case 3:
                        expression = "To";
                        symbol = "D";
                        break;
                }

                //Add a new reaction
                if (oldRxn == null)
                {
                    //Show reaction constants only if it is not DISS type
                    if (newRxn.Type != "DISS")
                    {
                        // Add path: one row for every slot, even when the slot is "". The DISS
                        // test above is case-sensitive, so a type such as "diss" gets here, and
                        // the lower-case check below then leaves column 6 empty.
                        AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                        int newRow = this.gridControl1.RowCount;
                        this.gridControl1[newRow, 5].Style.Value = "";

                        // Kinetic reactions show the kinetic name; other types show the
                        // equilibrium letter.
                        if (newRxn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            this.gridControl1[newRow, 6].Style.Value = exponentialString + expression + " = " + newEqConstList[i].ToString();
                        }
                        else if (newRxn.Type.ToLowerInvariant().CompareTo("diss") == 0)
                        {
                            this.gridControl1[newRow, 6].Style.Value = "";
                        }
                        else
                        {
                            this.gridControl1[newRow, 6].Style.Value = numeratorString + symbol + " = " + newEqConstList[i].ToString();
                        }
                    }

                }
                //Delete a reaction
                else if (newRxn == null)
                {
                    //Show reaction constants only if it is not DISS type
                    if (oldRxn.Type != "DISS" && oldEqConstList != null)
                    {
                        // Delete path, the reverse of the add path: the old constant goes in
                        // column 5 and column 6 stays empty. Nothing is shown when the old list is
                        // null.
                        AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                        int newRow = this.gridControl1.RowCount;
                        if (oldRxn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            this.gridControl1[newRow, 5].Style.Value = exponentialString + expression + " = " + oldEqConstList[i].ToString();
                        }
                        else
                        {
                            this.gridControl1[newRow, 5].Style.Value = numeratorString + symbol + " = " + oldEqConstList[i].ToString();
                        }
                        this.gridControl1[newRow, 6].Style.Value = "";
                    }
                }
                //Edit an existing reaction
                else
                {
                    // Type changed. If either side is kinetic, a row is added for every slot
                    // whether or not the values match. Each side is labelled by its own type, and
                    // a DISS side (any case) is left empty.
                    if (oldRxn.Type != newRxn.Type)
                    {
                        //if the type is kinetic then we need to show the exponential values
                        if (oldRxn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                            int newRow = this.gridControl1.RowCount;
                            this.gridControl1[newRow, 5].Style.Value = exponentialString + expression + " = " + oldEqConstList[i].ToString();
                            if (newRxn.Type.ToLowerInvariant().CompareTo("diss") == 0)
                            {
                                this.gridControl1[newRow, 6].Style.Value = "";
                            }
                            else
                            {
                                this.gridControl1[newRow, 6].Style.Value = numeratorString + symbol + " = " + newEqConstList[i].ToString();
                            }

                        }
                        else if (newRxn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                        {
                            AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                            int newRow = this.gridControl1.RowCount;
                            if (oldRxn.Type.ToLowerInvariant().CompareTo("diss") == 0)
                            {
                                this.gridControl1[newRow, 5].Style.Value = "";
                            }
                            else
                            {
                                this.gridControl1[newRow, 5].Style.Value = numeratorString + symbol + " = " + oldEqConstList[i].ToString();
                            }
                            this.gridControl1[newRow, 6].Style.Value = exponentialString + expression + " = " + newEqConstList[i].ToString();
                        }
                        else
                        {
                            // Neither type is kinetic: rows are added only for slots that differ,
                            // and both sides use equilibrium labels. After padding, a non-null
                            // list always has at least four entries, so the Count tests matter
                            // only when a list is null; a null list is shown as " =  - ".
                            if (oldEqConstList == null || newEqConstList == null || oldEqConstList.Count <= i ||
                                newEqConstList.Count <= i || oldEqConstList[i].ToString() != newEqConstList[i].ToString())
                            {
                                AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                                int newRow = this.gridControl1.RowCount;
                                this.gridControl1[newRow, 5].Style.Value = numeratorString + symbol + (oldEqConstList != null && oldEqConstList.Count > i ? " = " + oldEqConstList[i].ToString() : " =  - ");
                                this.gridControl1[newRow, 6].Style.Value = numeratorString + symbol + (newEqConstList != null && newEqConstList.Count > i ? " = " + newEqConstList[i].ToString() : " =  - ");
                            }
                        }
                    }
                    else
                    {
                        // Same type on both sides: a row is added only when the slot's text
                        // differs. The comparison uses ToString text, so "1.0" against "1" counts
                        // as a change.
                        if (oldEqConstList == null || newEqConstList == null || oldEqConstList.Count <= i || newEqConstList.Count <= i ||
                            oldEqConstList[i].ToString() != newEqConstList[i].ToString())
                        {
                            AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
                            int newRow = this.gridControl1.RowCount;
                            // Both types are equal here, so testing the old type alone picks the
                            // labels for both columns.
                            if (oldRxn.Type.ToLowerInvariant().CompareTo("kinetic") == 0)
                            {
                                if (oldEqConstList != null && oldEqConstList.Count > i && oldEqConstList[i] != null)
                                {
                                    this.gridControl1[newRow, 5].Style.Value = exponentialString + expression + " = " + oldEqConstList[i].ToString();
                                }
                                else
                                {
                                    this.gridControl1[newRow, 5].Style.Value = exponentialString + expression + " =  - ";
                                }
                                if (newEqConstList != null && newEqConstList.Count > i && newEqConstList[i] != null)
                                {
                                    this.gridControl1[newRow, 6].Style.Value = exponentialString + expression + " = " + newEqConstList[i].ToString();
                                }
                                else
                                {
                                    this.gridControl1[newRow, 6].Style.Value = exponentialString + expression + " =  - ";
                                }

                            }
                            else
                            {
                                if (oldEqConstList != null && oldEqConstList.Count > i && oldEqConstList[i] != null)
                                {
                                    this.gridControl1[newRow, 5].Style.Value = numeratorString + symbol + " = " + oldEqConstList[i].ToString();
                                }
                                else
                                {
                                    this.gridControl1[newRow, 5].Style.Value = numeratorString + symbol + " =  - ";
                                }
                                if (newEqConstList != null && newEqConstList.Count > i && newEqConstList[i] != null)
                                {
                                    this.gridControl1[newRow, 6].Style.Value = numeratorString + symbol + " = " + newEqConstList[i].ToString();
                                }
                                else
                                {
                                    this.gridControl1[newRow, 6].Style.Value = numeratorString + symbol + " =  - ";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row and fills columns 1 to 4. The caller reads RowCount right after the call
        /// to get the new row's index and fills columns 5 and 6 itself.
        /// </summary>
        private void AddRxnConstantLineToGrid(string changeType_, string oldRxnEqn_, string newRxnEqn_, string dbankName_)
        {
            this.gridControl1.SetRowCount(this.gridControl1.RowCount + 1, Stingray.Grid.RedrawFlags.Smart);
            int newRow = this.gridControl1.RowCount;
            this.gridControl1[newRow, 1].Style.Value = changeType_;
            // As in ShowChangedReactions, column 2 shows the old equation unless it is empty or
            // null, and the new equation otherwise.
            if (oldRxnEqn_ != "" && oldRxnEqn_ != null)
            {
                this.gridControl1[newRow, 2].Style.Value = oldRxnEqn_;
            }
            else
            {
                this.gridControl1[newRow, 2].Style.Value = newRxnEqn_;
            }

            this.gridControl1[newRow, 3].Style.Value = dbankName_;
            this.gridControl1[newRow, 4].Style.Value = "Reaction Constants";
        }

        #endregion


        #region IApedEdit Members


        /// <summary>
        /// determines if the tab is to be removed. if there are changed reactions in this
        /// tab then do not remove the tab.
        /// </summary>
        public bool RemoveTabFlag
        {
            // True until ShowChangedReactions produces at least one row. Nothing in this class
            // sets it back to true, so a later call that adds no rows leaves it false.
            get { return myRemoveTabFlag; }
        }



        public void UndoSelectedChanges()
        {


        }

        /// <summary>
        /// Writes "1" into every enabled cell of column 1, the change kind column. SetReadyOnly
        /// disables the whole column, so every row keeps its text.
        /// </summary>
        public void SelectAll()
        {
            // Data rows run from 1 to RowCount inclusive; row 0 is the header and is skipped.
            for (int rowCount = 1; rowCount <= this.gridControl1.RowCount; rowCount++)
            {
                if (this.gridControl1[rowCount, 1].Style.Enabled == true)
                {
                    this.gridControl1[rowCount, 1].Style.Value = "1";
                }
            }
        }

        /// <summary>
        /// Clears every enabled cell of column 1. SetReadyOnly disables the whole column, so every
        /// row keeps its text.
        /// </summary>
        public void UnSelectAll()
        {
            // Same row range as SelectAll: the header row 0 is not touched.
            for (int rowCount = 1; rowCount <= this.gridControl1.RowCount; rowCount++)
            {
                if (this.gridControl1[rowCount, 1].Style.Enabled == true)
                {
                    this.gridControl1[rowCount, 1].Style.Value = "";
                }
            }
        }
        #endregion

      
        #region String constants for tab and grid column headers
		/// <summary>
		/// Check box column header.
		/// </summary>
		private const string sCheckCol = "";
		/// <summary>
		/// Category column header.
		/// </summary>
		private const string sCategoryCol = "Category";
		/// <summary>
		/// Reaction column header.
		/// </summary>
		private const string sCompoundCol = "Reaction";
		/// <summary>
		/// Databank column header.
		/// </summary>
		private const string sDatabankCol = "Databank";
		/// <summary>
		/// Field column header.
		/// </summary>
		private const string sFieldCol = "Field";
		/// <summary>
		/// Old value column header.
		/// </summary>
		private const string sOldValueCol = "Old Value";
		/// <summary>
		/// New value column header.
		/// </summary>
		private const string sNewValueCol = "New Value";

		#endregion



        #region Private variables and constants
      
		/// <summary>
		/// for old values that are arrays only the name will be displayed by the grid.
		/// this variable will contain the actual value so that it can be displayed later.
		/// </summary>
		private object myOldValue = null;
      
		/// <summary>
		/// for new values that are arrays only the name will be displayed by the grid.
		/// this variable will contain the actual value so that it can be displayed later.
		/// </summary>
		private object myNewValue = null;

        #endregion
		
		private const string RMISS = "1E+35";
		/// <summary>
		/// Sentinel for a missing exponent; ShowChangedReactions compares values against it and
		/// shows it as an empty value.
		/// </summary>
		private const double DMISS = 1E+35;
	}
}
