/*
 * Displays a read-only grid that lists how reactions differ between an old and a new version, with
 * one row for each changed field. ShowChangedReactions clears the grid and, for each change
 * object, picks an add, delete or edit case. It then compares the equation, bases, type, phase,
 * equation type, kinetic exponents and reaction constants, and appends a row for each difference.
 * ShowEqConstChanges and AddRxnConstantLineToGrid append the constant rows, and every appender
 * uses the grid's RowCount as the index of the row it just added. The GridInitialized handler lays
 * out the six columns and their titles, and TabControl must be assigned before
 * ShowChangedReactions runs, because that method reads the database version through it.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Stingray.Grid;


#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedSubmitReactionsCtl.
	/// </summary>
	public class ApedSubmitReactionsCtl : System.Windows.Forms.UserControl
	{
		#region Private Decalrations
		/// <summary>
		/// Row 0 holds the column titles and data rows run from 1 to RowCount. Columns 1 to 6 hold
		/// category, reaction, databank, field, old value and new value.
		/// </summary>
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.GroupBox groupBoxChanges;
		private System.Windows.Forms.GroupBox groupBoxDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set through TabControl. ShowChangedReactions reads Database.DatabaseVersion from it, so
		/// a null value makes that method throw.
		/// </summary>
		private ApedSubmitTabCtl myTabControl;
		private SortedList myTabChangedProperties;
		
		
		private const string sCheckCol = "";
		private const string sCategoryCol = "Category";
		/// <summary>
		/// Title of column 2, which shows the old reaction equation when there is one and the new
		/// equation otherwise.
		/// </summary>
		private const string sCompoundCol = "Reaction";
		private const string sDatabankCol = "Databank";
		private const string sFieldCol = "Field";
		private const string sOldValueCol = "Old Value";
		private const string sNewValueCol = "New Value";
		
		private object myOldValue;
		private object myNewValue;

		private const string RMISS = "1E+35";
		/// <summary>
		/// Marks an exponent that one side lacks. Exponent rows show a blank in its place instead
		/// of the number.
		/// </summary>
		private const double DMISS = (double)1E35;

		#endregion
        
		#region Public Methods

		/// <summary>
		/// Builds the child controls, then calls Initialize on the grid. The designer sizes the
		/// grid to 30 rows by 30 columns, and the GridInitialized handler replaces that with six
		/// columns and no data rows.
		/// </summary>
		public ApedSubmitReactionsCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
			// Initialize the grid 
			this.gridControl1.Initialize();

			// Make the description box light gray to indicate it's static description and not editable
			textBoxDescription.BackColor = System.Drawing.SystemColors.Control;
                    
		}


		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only when disposing is true, while the base call
			// runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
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
			// ApedSubmitReactionsCtl
			// 
			this.Controls.Add(this.groupBoxChanges);
			this.Name = "ApedSubmitReactionsCtl";
			this.Size = new System.Drawing.Size(616, 304);
			this.groupBoxChanges.ResumeLayout(false);
			this.groupBoxDescription.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region public properties
		/// <summary>
		/// Must be set before ShowChangedReactions is called, since that method dereferences it to
		/// read the database version.
		/// </summary>
		public ApedSubmitTabCtl TabControl
		{
			get
			{
				return myTabControl;
			}
			set
			{
				myTabControl=value;
			}
		}
		#endregion

		#region Public Methods

		public void ShowChangedProperties(SortedList tabChangedProperties)
		{
		}

		private void ShowChangedPropertiesInGrid(SortedList tabChangedProperties)
		{
			
		}

		public void AddPendingChange(IApedPropertyValue apedPropertyValue, ApedAttributeType field, ApedChangeType changeType)
		{
		}

		#endregion

		#region Private Events Handles

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Turns off numbered headers, drops the designer's placeholder rows and sets six columns,
		/// then sizes the columns and writes their titles into row 0.
		/// </summary>
		private void gridControl1_GridInitialized(object sender, System.EventArgs e)
		{
			this.gridControl1.Param.NumberedColHeaders = false;
			this.gridControl1.Param.NumberedRowHeaders = false;
			this.gridControl1.RowCount = 0;
			this.gridControl1.ColCount = 6;

			this.SetGridColumnWidth();
			// The titles follow the layout ShowChangedReactions fills: column 1 gets Add, Delete
			// or Edit Reaction, and column 4 gets the name of the compared field.
			this.gridControl1[0,1].Style.Value = sCategoryCol;
			this.gridControl1[0,2].Style.Value = sCompoundCol;
			this.gridControl1[0,3].Style.Value = sDatabankCol;
			this.gridControl1[0,4].Style.Value = sFieldCol;
			this.gridControl1[0,5].Style.Value = sOldValueCol;
			this.gridControl1[0,6].Style.Value = sNewValueCol;
	
			// Runs after the column count is set so the range covers columns 1 to 6.
			this.SetReadyOnly(this.gridControl1.ColCount);
		}

		private void SetReadyOnly(int nCols)
		{
			// All columns are disabled. The grid has no check column: column 1 holds the change
			// category, so SelectAll and UnSelectAll, which only touch enabled column 1 cells, leave
			// it as it is.
			Stingray.Grid.Range dataCells = Stingray.Grid.Range.Cols(1,nCols);
			// The style sets only Enabled and is applied to whole columns 1 to nCols rather than
			// to a block of cells.
			Stingray.Grid.Style dataStyle = new Stingray.Grid.Style();
			dataStyle.Enabled = false;
			this.gridControl1.SetStyleRange(dataCells, dataStyle);
		}

		
		/// <summary>
		/// Column 0 is the narrow selection strip. The reaction column and the old and new value
		/// columns get 250 each, since they hold equations and labelled constant strings.
		/// </summary>
		public void SetGridColumnWidth()
		{		
			//Selection column
			this.gridControl1.SetColWidth(0,0,15);

			this.gridControl1.SetColWidth(1,1,75);
			this.gridControl1.SetColWidth(2,2, 250);					
			this.gridControl1.SetColWidth(3,3,75);			
			this.gridControl1.SetColWidth(4,4,125);
			// One call covers columns 5 and 6 together.
			this.gridControl1.SetColWidth(5,6, 250);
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

		
		private bool IsArrayOldValue(int row, out object oldValue)
		{
			oldValue = null;
			return false;
		}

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

		#region Public Methods

		public void ShowChangedReactions(SortedList changedReactions)
		{
			int i=1;
			// Clearing the rows first makes each call replace the previous listing instead of
			// appending to it.
			this.gridControl1.RowCount = 0;
			// Entries are read by position, so they follow the SortedList's key order. Only the
			// values are used, and each is cast to ReactionChangeObject.
			for (int rd=0;rd<changedReactions.Count;rd++)
			{
				ReactionChangeObject reactionChangeObject_=(ReactionChangeObject)changedReactions.GetByIndex(rd);
				ReactionObject oldReaction=(ReactionObject)reactionChangeObject_.OldReactionObject;
				ReactionObject newReaction=(ReactionObject)reactionChangeObject_.NewReactionObject;
				// Every field starts empty. In an add, each non-empty new field therefore differs
				// from its empty old counterpart and gets a row, and in a delete each non-empty
				// old field does. For example, adding a reaction of type Kinetic gives a Type row
				// with a blank old value and Kinetic as the new value.
				string changeType="";
				string dbankName="";
				string oldRxnEqn="";
				string oldBasis="";
				string oldSyBasis="";
				string oldType="";
				string newRxnEqn="";
				string newBasis="";
				string newSyBasis="";
				string newType="";
				string oldPhase="";
				string newPhase="";
				string oldEquationType="";
				string newEquationType="";
				ArrayList oldEqConsts=null;
				ArrayList newEqConsts=null;
				ArrayList oldSyEqConsts=null;
				ArrayList newSyEqConsts=null;
				ArrayList oldExponents=null;
				ArrayList newExponents=null;
				SortedList oldExps=null;
				SortedList newExps=null;

				// Both sides being null ends the whole method, not just this entry, so entries
				// after it are not listed.
				if (oldReaction==null && newReaction==null)
					return;
				// The IsNewReaction flag is checked before the null tests. Any old reaction is
				// dropped here, so only the new side is read.
				if (reactionChangeObject_.IsNewReaction==true)
				{
					oldReaction=null;
					changeType="Add Reaction";
					dbankName=newReaction.Databank.Name;
					newBasis=newReaction.Basis;
					newSyBasis=newReaction.SymmetricEqConstBasis;
					newType=newReaction.Type;
					newRxnEqn=newReaction.GetReactionEquation();
					newEqConsts=newReaction.EqConsts;
					newSyEqConsts=newReaction.SymmetricEqConsts;
					newPhase=newReaction.Phase;
					newEquationType=newReaction.EquationType;
					newExponents=newReaction.Exponents;
					// The old exponent list is empty, so the first exponent loop below adds
					// nothing. New exponents are then reported only by the second loop, with a
					// blank old value.
					oldExps=new SortedList();
					newExps=newReaction.GetReactionExponents();
				}
				else if (oldReaction!=null && newReaction==null)
				{
					changeType="Delete Reaction";
					dbankName=oldReaction.Databank.Name;
					oldBasis=oldReaction.Basis;
					oldSyBasis=oldReaction.SymmetricEqConstBasis;
					oldType=oldReaction.Type;
					oldRxnEqn=oldReaction.GetReactionEquation();
					oldEqConsts=oldReaction.EqConsts;
					oldSyEqConsts=oldReaction.SymmetricEqConsts;
					oldPhase=oldReaction.Phase;
					oldEquationType=oldReaction.EquationType;
					oldExponents=oldReaction.Exponents;
					oldExps=oldReaction.GetReactionExponents();
					// The new exponent list is empty, so every old exponent differs from the DMISS
					// default and is listed with a blank new value.
					newExps=new SortedList();
				}
				else //both reaction is not null
				{
					// Both reactions are read here, and the databank name is taken from the old
					// one.
					changeType="Edit Reaction";
					dbankName=oldReaction.Databank.Name;
					oldRxnEqn=oldReaction.GetReactionEquation();
					oldBasis=oldReaction.Basis;
					oldSyBasis=oldReaction.SymmetricEqConstBasis;
					oldType=oldReaction.Type;
					oldEqConsts=oldReaction.EqConsts;
					oldSyEqConsts=oldReaction.SymmetricEqConsts;  
					oldPhase=oldReaction.Phase;
					oldEquationType=oldReaction.EquationType;
					oldExponents=oldReaction.Exponents;
					newRxnEqn=newReaction.GetReactionEquation();
					newBasis=newReaction.Basis;
					newSyBasis=newReaction.SymmetricEqConstBasis;
					newType=newReaction.Type;
					newEqConsts=newReaction.EqConsts;
					newSyEqConsts=newReaction.SymmetricEqConsts;
					newPhase=newReaction.Phase;
					newEquationType=newReaction.EquationType;
					newExponents=newReaction.Exponents;
					oldExps=oldReaction.GetReactionExponents();
					newExps=newReaction.GetReactionExponents();
				}
				// On strings, != compares contents, so a row is added only when the text differs.
				// Equal equations, including two empty ones, add nothing.
				if (oldRxnEqn!=newRxnEqn)
				{		
					// The grid grows by one row, and RowCount then gives that new last row's
					// index, because data rows run from 1 to RowCount below title row 0.
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int iometa=this.gridControl1.RowCount;
					this.gridControl1[iometa,1].Style.Value=changeType;
					// Column 2 identifies the reaction by its old equation and falls back to the
					// new one when the old one is empty or null, as in an add.
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[iometa,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[iometa,2].Style.Value=newRxnEqn;
					this.gridControl1[iometa,3].Style.Value=dbankName;
					this.gridControl1[iometa,4].Style.Value="Stoichiometry";
					this.gridControl1[iometa,5].Style.Value=oldRxnEqn;
					this.gridControl1[iometa,6].Style.Value=newRxnEqn;
				}

				if (oldBasis!=newBasis)
				{
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int j=this.gridControl1.RowCount;
					this.gridControl1[j,1].Style.Value=changeType;
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[j,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[j,2].Style.Value=newRxnEqn;
					this.gridControl1[j,3].Style.Value=dbankName;
					this.gridControl1[j,4].Style.Value="Unsymmetric Basis";
					this.gridControl1[j,5].Style.Value=oldBasis;
					this.gridControl1[j,6].Style.Value=newBasis;
				}
				
				if (oldSyBasis!=newSyBasis)
				{
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int j=this.gridControl1.RowCount;
					this.gridControl1[j,1].Style.Value=changeType;
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[j,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[j,2].Style.Value=newRxnEqn;
					this.gridControl1[j,3].Style.Value=dbankName;
					this.gridControl1[j,4].Style.Value="Symmetric Basis";
					this.gridControl1[j,5].Style.Value=oldSyBasis;
					this.gridControl1[j,6].Style.Value=newSyBasis;
				}

				if (oldType!=newType)
				{
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int j=this.gridControl1.RowCount;
					this.gridControl1[j,1].Style.Value=changeType;
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[j,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[j,2].Style.Value=newRxnEqn;
					this.gridControl1[j,3].Style.Value=dbankName;
					this.gridControl1[j,4].Style.Value="Type";
					this.gridControl1[j,5].Style.Value=oldType;
					this.gridControl1[j,6].Style.Value=newType;
				}
				
				if (oldPhase!=newPhase)
				{
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int j=this.gridControl1.RowCount;
					this.gridControl1[j,1].Style.Value=changeType;
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[j,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[j,2].Style.Value=newRxnEqn;
					this.gridControl1[j,3].Style.Value=dbankName;
					this.gridControl1[j,4].Style.Value="Phase";
					this.gridControl1[j,5].Style.Value=oldPhase;
					this.gridControl1[j,6].Style.Value=newPhase;
				}

				if (oldEquationType!=newEquationType)
				{
					this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
					int j=this.gridControl1.RowCount;
					this.gridControl1[j,1].Style.Value=changeType;
					if (oldRxnEqn!="" && oldRxnEqn!=null)
						this.gridControl1[j,2].Style.Value=oldRxnEqn;
					else
						this.gridControl1[j,2].Style.Value=newRxnEqn;
					this.gridControl1[j,3].Style.Value=dbankName;
					this.gridControl1[j,4].Style.Value="Equation Type";
					this.gridControl1[j,5].Style.Value=oldEquationType;
					this.gridControl1[j,6].Style.Value=newEquationType;
				}

				double oldcnt, newcnt;
				oldcnt = DMISS;
				newcnt = DMISS;
				
				bool showExps=false;
				// Exponent rows appear when either version has type kinetic, compared ignoring
				// case with the invariant culture. For an add only the new type matters, because
				// the old reaction was cleared above.
				if (reactionChangeObject_.IsNewReaction==true && newReaction.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0)
					showExps=true;
				else if ((oldReaction!=null && oldReaction.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0) ||
					(newReaction!=null && newReaction.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0))
					showExps=true;
				if (showExps==true)
				{
					// Each old exponent name is looked up on both sides, and a side without it
					// keeps DMISS. For example, old {a: 1, b: 2} and new {a: 1.5} give rows a = 1
					// / a = 1.5 and b = 2 / b = , while equal values add no row.
					for (int j=0;j<oldExps.Count;j++)
					{
						string exponentName;
						oldcnt = DMISS;
						newcnt = DMISS;
						exponentName=(string)oldExps.GetKey(j);
						if (oldExps.ContainsKey(exponentName))
							oldcnt=(double)oldExps[exponentName];
						if (newExps.ContainsKey(exponentName))
							newcnt=(double)newExps[exponentName];
						if (oldcnt!=newcnt)
						{
							this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
							int p=this.gridControl1.RowCount;
							this.gridControl1[p,1].Style.Value=changeType;
							if (oldRxnEqn!="" && oldRxnEqn!=null)
								this.gridControl1[p,2].Style.Value=oldRxnEqn;
							else
								this.gridControl1[p,2].Style.Value=newRxnEqn;
							this.gridControl1[p,3].Style.Value=dbankName;
							this.gridControl1[p,4].Style.Value="Exponent";
							this.gridControl1[p,5].Style.Value=exponentName + " = " + (oldcnt!=DMISS ? oldcnt.ToString() : "");
							this.gridControl1[p,6].Style.Value=exponentName + " = " + (newcnt!=DMISS ? newcnt.ToString() : "");
						}
					}
					
					// This pass lists only names that exist solely in the new list, since shared
					// names were already compared above. The old column gets a single space.
					for (int j=0;j<newExps.Count;j++)
					{
						string exponentName;
						exponentName=(string)newExps.GetKey(j);
						if (newExps.ContainsKey(exponentName))
							newcnt=(double)newExps[exponentName];
						if (!oldExps.ContainsKey(exponentName))
						{
							this.gridControl1.SetRowCount(this.gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
							int p=this.gridControl1.RowCount;
							this.gridControl1[p,1].Style.Value=changeType;
							if (oldRxnEqn!="" && oldRxnEqn!=null)
								this.gridControl1[p,2].Style.Value=oldRxnEqn;
							else
								this.gridControl1[p,2].Style.Value=newRxnEqn;
							this.gridControl1[p,3].Style.Value=dbankName;
							this.gridControl1[p,4].Style.Value="Exponent";
							this.gridControl1[p,5].Style.Value=" ";
							this.gridControl1[p,6].Style.Value=exponentName + " = " + (newcnt!=DMISS ? newcnt.ToString() : "");
						}
					}
				}

				// Unsymmetric constants are always compared. Symmetric ones are compared only when
				// DatabaseVersion meets the threshold tested here.
				this.ShowEqConstChanges(oldEqConsts, newEqConsts, oldReaction, newReaction, changeType, dbankName, oldRxnEqn, newRxnEqn, false);
				if (this.TabControl.Database.DatabaseVersion >= 2008)
					this.ShowEqConstChanges(oldSyEqConsts, newSyEqConsts, oldReaction, newReaction, changeType, dbankName, oldRxnEqn, newRxnEqn, true);
				
			}
		}

		/// <summary>
		/// Appends Reaction Constants rows for up to four constant slots. A slot is labelled k, n,
		/// E or To when shown as a kinetic parameter, and A, B, C or D when shown as an equilibrium
		/// constant.
		/// </summary>
		private void ShowEqConstChanges(ArrayList oldEqConstList, ArrayList newEqConstList, ReactionObject oldRxn, ReactionObject newRxn, string chageType, string dbankName, string oldRxnEqn, string newRxnEqn, bool isSymmetric)
		{
			string eqConst = "";
			string kinParm = "";
			// The prefixes end in a space so the slot letter follows directly, as in Unsymmetric
			// Equilibrium Constant A = 3.2.
			if (isSymmetric)
			{
				eqConst = "Symmetric Equilibrium Constant ";
				kinParm = "Symmetric Kinetric Parameter ";
			}
			else
			{
				eqConst = "Unsymmetric Equilibrium Constant ";
				kinParm = "Unsymmetric Kinetric Parameter ";
			}

			// Both lists are padded in place with empty strings to at least four entries, so slots
			// 0 to 3 can be indexed below. A list of two values gains two blanks, and a list of
			// four or more is left unchanged.
			if (newEqConstList!=null)
			{
				int ii=4-newEqConstList.Count;
				for (int j=0;j<ii;j++)
					newEqConstList.Add("");
			}
			if (oldEqConstList!=null)
			{
				int ii=4-oldEqConstList.Count;
				for (int j=0;j<ii;j++)
					oldEqConstList.Add("");
			}
			

			// Null entries in the first four slots become empty strings, so the ToString calls
			// below do not fail on them.
			for (int jp=0;jp<4;jp++)
			{
				if (newEqConstList!=null && newEqConstList.Count>jp)
				{
					if (newEqConstList[jp]==null)
						newEqConstList[jp] = "";
				}
				if (oldEqConstList!=null && oldEqConstList.Count>jp)
				{
                    if (oldEqConstList[jp]==null)
						oldEqConstList[jp] = "";
				}
			}
			
			for (int jp=0;jp<4;jp++)
			{
				string constant="";
				string parameter="";
				switch(jp)
				{
					case 0:
						constant="k";
						parameter="A";
						break;
					case 1:
						constant="n";
						parameter="B";
						break;
					case 2:
						constant="E";
						parameter="C";
						break;
					case 3:
						constant="To";
						parameter="D";
						break;
				}
				
				//only display rows when there are changes
				if (oldRxn==null) //When it is a new Rxn. Only show the change if it is not DISS
				{
					// For an added reaction all four slots get a row, empty ones included, unless
					// the type is exactly DISS. This check is case-sensitive, so a type written
					// diss passes it and then gets a blank new value below.
					if (newRxn.Type != "DISS")
					{
						this.AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
						int io=this.gridControl1.RowCount;
						this.gridControl1[io,5].Style.Value="";
						if (newRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0)
							this.gridControl1[io,6].Style.Value=kinParm+constant+" = " + newEqConstList[jp].ToString();
						else if (newRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("diss")==0)
							this.gridControl1[io,6].Style.Value="";
						else
							this.gridControl1[io,6].Style.Value=eqConst+parameter+" = " + newEqConstList[jp].ToString();
					}
				}
				else if (newRxn!=null && oldRxn.Type!=newRxn.Type)//when the rxn type is changed
				{
					// A type change is detected with exact, case-sensitive string comparison, and
					// every slot then gets a row whether or not its values differ. A kinetic old
					// side shows a parameter label, and the new side shows an equilibrium label,
					// or a blank when the new type is diss in any case.
					if (oldRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0)
					{
						AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
						int io=this.gridControl1.RowCount;
						this.gridControl1[io,5].Style.Value=kinParm+constant+" = " + oldEqConstList[jp].ToString();
						if (newRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("diss")==0)
							this.gridControl1[io,6].Style.Value="";
						else
							this.gridControl1[io,6].Style.Value=eqConst+parameter+" = " + newEqConstList[jp].ToString();
					}
					else if (newRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0)
					{
						// This mirrors the branch above: the kinetic label goes on the new side,
						// and the old side is blank for a diss type.
						AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
						int io=this.gridControl1.RowCount;
						if (oldRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("diss")==0)
							this.gridControl1[io,5].Style.Value="";
						else
							this.gridControl1[io,5].Style.Value=eqConst+parameter+" = " + oldEqConstList[jp].ToString();
						this.gridControl1[io,6].Style.Value=kinParm+constant+" = " + newEqConstList[jp].ToString();
					}
					else
					{
						// When neither type is kinetic, a slot gets a row only when the string
						// forms of its old and new values differ, and both sides use equilibrium
						// labels.
						if (oldEqConstList!=null && newEqConstList!=null)
						{
							if (oldEqConstList.Count<=jp && newEqConstList.Count<=jp)
							{
							}
							else if (oldEqConstList[jp].ToString()==newEqConstList[jp].ToString())
							{
							}
							else
							{
								AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
								int io=this.gridControl1.RowCount;
								this.gridControl1[io,5].Style.Value=eqConst+parameter+" = " + oldEqConstList[jp].ToString();
								this.gridControl1[io,6].Style.Value=eqConst+parameter+" = " + newEqConstList[jp].ToString();
							}
						}
					}
				}
				else//No type change
				{
					// Without a type change a row is added only where the string forms of the old
					// and new slot differ. A delete, where the new reaction is null, reaches this
					// branch with a null new list, so no constant rows are added.
					if (oldEqConstList!=null && newEqConstList!=null)
					{
						if (oldEqConstList.Count<=jp && newEqConstList.Count<=jp)
						{
						}
						else if (oldEqConstList[jp].ToString()==newEqConstList[jp].ToString())
						{
						}
						else
						{
							AddRxnConstantLineToGrid(chageType, oldRxnEqn, newRxnEqn, dbankName);
							int io=this.gridControl1.RowCount;
							// The kinetic or equilibrium label for both columns is chosen from the
							// old reaction's type.
							if (oldRxn.Type.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("kinetic")==0)
							{
								if (oldEqConstList.Count>jp && oldEqConstList[jp]!=null)
									this.gridControl1[io,5].Style.Value=kinParm+constant+" = " + oldEqConstList[jp].ToString();
								else
									this.gridControl1[io,5].Style.Value=kinParm+constant+" =  - ";
								if (newEqConstList.Count>jp && newEqConstList[jp]!=null)
									this.gridControl1[io,6].Style.Value=kinParm+constant+" = " + newEqConstList[jp].ToString();
								else
									this.gridControl1[io,6].Style.Value=kinParm+constant+" =  - ";
							}
							else
							{
								if (oldEqConstList.Count>jp && oldEqConstList[jp]!=null)
									this.gridControl1[io,5].Style.Value=eqConst+parameter+" = " + oldEqConstList[jp].ToString();
								else
									this.gridControl1[io,5].Style.Value=eqConst+parameter+" =  - ";
								if (newEqConstList.Count>jp && newEqConstList[jp]!=null)
									this.gridControl1[io,6].Style.Value=eqConst+parameter+" = " + newEqConstList[jp].ToString();
								else
									this.gridControl1[io,6].Style.Value=eqConst+parameter+" =  - ";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends one row holding the category, reaction, databank and the Reaction Constants
		/// field. Callers then fill columns 5 and 6 of the row at RowCount.
		/// </summary>
		private void AddRxnConstantLineToGrid(string changeType_, string oldRxnEqn_, string newRxnEqn_, string dbankName_)
		{
			gridControl1.SetRowCount(gridControl1.RowCount+1,RedrawFlags.ChangeGrid);//add row in the grid
			int io=this.gridControl1.RowCount;
			this.gridControl1[io,1].Style.Value=changeType_;
			if (oldRxnEqn_!="" && oldRxnEqn_!=null)
				this.gridControl1[io,2].Style.Value=oldRxnEqn_;
			else
				this.gridControl1[io,2].Style.Value=newRxnEqn_;
			this.gridControl1[io,3].Style.Value=dbankName_;
			this.gridControl1[io,4].Style.Value="Reaction Constants";
		}

		public void UndoSelectedChanges()
		{
		}

		/// <summary>
		/// Visits rows 1 to RowCount inclusive, skipping title row 0, and writes 1 only into
		/// enabled column 1 cells.
		/// </summary>
		public void SelectAll()
		{
			for(int i=1;i<=gridControl1.RowCount;i++)
				if (this.gridControl1[i,1].Style.Enabled==true)
					this.gridControl1[i,1].Style.Value="1";
		}
		
		/// <summary>
		/// Mirrors SelectAll, writing an empty value into the same enabled cells.
		/// </summary>
		public void UnSelectAll()
		{
			for(int i=1;i<=gridControl1.RowCount;i++)
				if (this.gridControl1[i,1].Style.Enabled==true)
					this.gridControl1[i,1].Style.Value="";
		}


		#endregion

	}
}
