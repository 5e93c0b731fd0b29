/*
 * Displays a database's pending changes in up to six tabs (General, Pure, Binary, Ternary, Pair,
 * Reactions) and lets the user undo the rows they tick. SetDatabase stores the database and calls
 * ShowChanges. ShowChanges sorts each entry of the database change list into a per-category list,
 * adds or removes each tab, and hands the selected tab's list to its child control through
 * ShowIndexPage. Tick changes in a child control come back through its CheckBoxClicked handler,
 * which folds every populated child's state into one shared select-all/unselect-all pair.
 * UndoSelectedChanges gathers each tab's undo list, raises the matching Undo events, prunes the
 * database change list and asks the data manager to update the node.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;

namespace BelneLia.APED.Controls
{
	public class ApedViewChangesTabCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControlViewChanges;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabPage tabPagePure;
		private System.Windows.Forms.TabPage tabPageBinary;
		private System.Windows.Forms.TabPage tabPageTernary;
		private System.Windows.Forms.TabPage tabPagePair;
		/// <summary>
		/// Per-category subsets of the database change list, rebuilt by ShowChanges. Each reuses
		/// the key the entry has in the database list, so a key appears in at most one of these
		/// lists.
		/// </summary>
		private System.Collections.SortedList myChangedGeneralProperties = new System.Collections.SortedList();
		private System.Collections.SortedList myChangedPurePropertyValues = new System.Collections.SortedList();
		private System.Collections.SortedList myChangedBinaryParameterValues = new System.Collections.SortedList();
		private System.Collections.SortedList myChangedTernaryParameterValues = new System.Collections.SortedList();
		private System.Collections.SortedList myChangedPairParameterValues = new System.Collections.SortedList();
		/// <summary>
		/// Holds a clone of the database's reaction changes, or null when the database has none.
		/// ShowIndexPage reads the reactions from the database, not from this field.
		/// </summary>
		private System.Collections.SortedList myChangedReactionsValues	= new System.Collections.SortedList();

		private System.Windows.Forms.TabPage tabPageReactions;
		private ApedViewChangesGeneralCtl apedViewChangesGeneralCtl1;
		private ApedViewChangesPureCtl apedViewChangesPureCtl1;
		private ApedViewChangesBinaryCtl apedViewChangesBinaryCtl1;
		private ApedViewChangesTernaryCtl apedViewChangesTernaryCtl1;
		private ApedViewChangesPairCtl apedViewChangesPairCtl1;
		private ApedViewChangesReactionsCtl apedViewChangesReactionsCtl1;
		private System.ComponentModel.Container components = null;
		private IDatabase myDatabase = null;
		private IApedDatabase myApedDatabase = null;
		/// <summary>
		/// Set by ShowChanges to the database's own change list through a cast, so it is the same
		/// instance and not a copy.
		/// </summary>
		private System.Collections.SortedList myAllChangedProperties = null;
		/// <summary>
		/// Together with mybUnSelectAll this encodes the combined tick state of the child controls:
		/// (true, false) means all selected, (false, true) means none selected, and (false, false)
		/// means a mix.
		/// </summary>
		private bool mybSelectAll = false;
		
		/// <summary>
		/// Starts as true, which matches the "nothing selected" state before any tick is recorded.
		/// </summary>
		private bool mybUnSelectAll = true;
		
		/// <summary>
		/// True only while a CheckBoxClicked handler runs the Check method for the control that
		/// raised the click. That first call sets the combined state outright. The later calls for
		/// the other controls can only downgrade it to mixed.
		/// </summary>
		private bool mybFirst = false;


		/// <summary>
		/// Each Undo event receives the SortedList of IApedUndoField entries for its category. It
		/// is raised before RemoveSelectedChanges prunes those entries from the database change
		/// list, so handlers still see the full change records.
		/// </summary>
		public event ApedClickEventHandler UndoSelectedIdentifiersAndGlobalProperties;
		public event ApedClickEventHandler UndoSelectedPropertiesAndParameters;
		public event ApedClickEventHandler UndoSelectedPurePropertyValues;
		public event ApedClickEventHandler UndoSelectedBinaryParameterValues;
		public event ApedClickEventHandler UndoSelectedTernaryParameterValues;
		public event ApedClickEventHandler UndoSelectedPairParameterValues;
		public event ApedClickEventHandler UndoSelectedReactionValues;
		/// <summary>
		/// Raised with a null collection after the combined select state has been recomputed, so
		/// listeners should read bSelectAll and bUnSelectAll and not the argument.
		/// </summary>
		public event ApedCheckEventHandler CheckBoxClicked;

		/// <summary>
		/// The back-references must be assigned after InitializeComponent, because that is where
		/// the child controls are created.
		/// </summary>
		public ApedViewChangesTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			apedViewChangesGeneralCtl1.TabControl = this;
			apedViewChangesPureCtl1.TabControl = this;
			apedViewChangesBinaryCtl1.TabControl = this;
			apedViewChangesTernaryCtl1.TabControl = this;
			apedViewChangesPairCtl1.TabControl = this;
			apedViewChangesReactionsCtl1.TabControl = this;
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControlViewChanges = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.tabPagePure = new System.Windows.Forms.TabPage();
			this.tabPageBinary = new System.Windows.Forms.TabPage();
			this.tabPageTernary = new System.Windows.Forms.TabPage();
			this.tabPagePair = new System.Windows.Forms.TabPage();
			this.tabPageReactions = new System.Windows.Forms.TabPage();
			this.apedViewChangesGeneralCtl1 = new ApedViewChangesGeneralCtl();
			this.apedViewChangesPureCtl1 = new ApedViewChangesPureCtl();
			this.apedViewChangesBinaryCtl1 = new ApedViewChangesBinaryCtl();
			this.apedViewChangesTernaryCtl1 = new ApedViewChangesTernaryCtl();
			this.apedViewChangesPairCtl1 = new ApedViewChangesPairCtl();
			this.apedViewChangesReactionsCtl1 = new ApedViewChangesReactionsCtl();
			this.tabControlViewChanges.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.tabPagePure.SuspendLayout();
			this.tabPageBinary.SuspendLayout();
			this.tabPageTernary.SuspendLayout();
			this.tabPagePair.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlViewChanges
			// 
			this.tabControlViewChanges.Location = new System.Drawing.Point(0, 0);
			this.tabControlViewChanges.Name = "tabControlViewChanges";
			this.tabControlViewChanges.SelectedIndex = 0;
			this.tabControlViewChanges.Size = new System.Drawing.Size(632, 336);
			this.tabControlViewChanges.TabIndex = 0;
			this.tabControlViewChanges.Click += new System.EventHandler(this.tabControlViewChanges_Click);
			this.tabControlViewChanges.TabIndexChanged += new System.EventHandler(this.tabControlViewChanges_TabIndexChanged);
			this.tabControlViewChanges.SelectedIndexChanged += new System.EventHandler(this.tabControlViewChanges_SelectedIndexChanged);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.Add(this.apedViewChangesGeneralCtl1);
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new System.Drawing.Size(624, 310);
			this.tabPageGeneral.TabIndex = 0;
			this.tabPageGeneral.Text = "General";
			this.tabPageGeneral.Click += new System.EventHandler(this.tabPageGeneral_Click);
			// 
			// tabPagePure
			// 
			this.tabPagePure.Controls.Add(this.apedViewChangesPureCtl1);
			this.tabPagePure.Location = new System.Drawing.Point(4, 22);
			this.tabPagePure.Name = "tabPagePure";
			this.tabPagePure.Size = new System.Drawing.Size(624, 310);
			this.tabPagePure.TabIndex = 1;
			this.tabPagePure.Text = "Pure";
			this.tabPagePure.Click += new System.EventHandler(this.tabPagePure_Click);
			// 
			// tabPageBinary
			// 
			this.tabPageBinary.Controls.Add(this.apedViewChangesBinaryCtl1);
			this.tabPageBinary.Location = new System.Drawing.Point(4, 22);
			this.tabPageBinary.Name = "tabPageBinary";
			this.tabPageBinary.Size = new System.Drawing.Size(624, 310);
			this.tabPageBinary.TabIndex = 2;
			this.tabPageBinary.Text = "Binary";
			this.tabPageBinary.Click += new System.EventHandler(this.tabPageBinary_Click);
			// 
			// tabPageTernary
			// 
			this.tabPageTernary.Controls.Add(this.apedViewChangesTernaryCtl1);
			this.tabPageTernary.Location = new System.Drawing.Point(4, 22);
			this.tabPageTernary.Name = "tabPageTernary";
			this.tabPageTernary.Size = new System.Drawing.Size(624, 310);
			this.tabPageTernary.TabIndex = 3;
			this.tabPageTernary.Text = "Ternary";
			this.tabPageTernary.Click += new System.EventHandler(this.tabPageTernary_Click);
			// 
			// tabPagePair
			// 
			this.tabPagePair.Controls.Add(this.apedViewChangesPairCtl1);
			this.tabPagePair.Location = new System.Drawing.Point(4, 22);
			this.tabPagePair.Name = "tabPagePair";
			this.tabPagePair.Size = new System.Drawing.Size(624, 310);
			this.tabPagePair.TabIndex = 4;
			this.tabPagePair.Text = "Pair";
			this.tabPagePair.Click += new System.EventHandler(this.tabPagePair_Click);
			// 
			// tabPageReactions
			// 
			this.tabPageReactions.Controls.Add(this.apedViewChangesReactionsCtl1);
			this.tabPageReactions.Location = new System.Drawing.Point(4, 22);
			this.tabPageReactions.Name = "tabPageReactions";
			this.tabPageReactions.Size = new System.Drawing.Size(624, 310);
			this.tabPageReactions.TabIndex = 5;
			this.tabPageReactions.Text = "Reactions";
			this.tabPageReactions.Click += new System.EventHandler(this.tabPageReactions_Click);
			// 
			// apedViewChangesGeneralCtl1
			// 
			this.apedViewChangesGeneralCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesGeneralCtl1.Name = "apedViewChangesGeneralCtl1";
			this.apedViewChangesGeneralCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesGeneralCtl1.TabIndex = 0;
			this.apedViewChangesGeneralCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.apedViewChangesGeneralCtl1_CheckBoxClicked);
			// 
			// apedViewChangesPureCtl1
			// 
			this.apedViewChangesPureCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesPureCtl1.Name = "apedViewChangesPureCtl1";
			this.apedViewChangesPureCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesPureCtl1.TabIndex = 0;
			this.apedViewChangesPureCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.apedViewChangesPureCtl1_CheckBoxClicked);
			// 
			// apedViewChangesBinaryCtl1
			// 
			this.apedViewChangesBinaryCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesBinaryCtl1.Name = "apedViewChangesBinaryCtl1";
			this.apedViewChangesBinaryCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesBinaryCtl1.TabIndex = 0;
			this.apedViewChangesBinaryCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.apedViewChangesBinaryCtl1_CheckBoxClicked);
			// 
			// apedViewChangesTernaryCtl1
			// 
			this.apedViewChangesTernaryCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesTernaryCtl1.Name = "apedViewChangesTernaryCtl1";
			this.apedViewChangesTernaryCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesTernaryCtl1.TabIndex = 0;
			this.apedViewChangesTernaryCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.apedViewChangesTernaryCtl1_CheckBoxClicked);
			// 
			// apedViewChangesPairCtl1
			// 
			this.apedViewChangesPairCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesPairCtl1.Name = "apedViewChangesPairCtl1";
			this.apedViewChangesPairCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesPairCtl1.TabIndex = 0;
			this.apedViewChangesPairCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.apedViewChangesPairCtl1_CheckBoxClicked);
			// 
			// apedViewChangesReactionsCtl1
			// 
			this.apedViewChangesReactionsCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedViewChangesReactionsCtl1.Name = "apedViewChangesReactionsCtl1";
			this.apedViewChangesReactionsCtl1.Size = new System.Drawing.Size(608, 296);
			this.apedViewChangesReactionsCtl1.TabIndex = 0;
			// 
			// ApedViewChangesTabCtl
			// 
			this.Controls.Add(this.tabControlViewChanges);
			this.Name = "ApedViewChangesTabCtl";
			this.Size = new System.Drawing.Size(632, 336);
			this.tabControlViewChanges.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.tabPagePure.ResumeLayout(false);
			this.tabPageBinary.ResumeLayout(false);
			this.tabPageTernary.ResumeLayout(false);
			this.tabPagePair.ResumeLayout(false);
			this.tabPageReactions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both database references stay null until SetDatabase is called. Until then, ShowChanges
		/// and RemoveSelectedChanges dereference a null reference.
		/// </summary>
		public IDatabase Database
		{
			get
			{
				return myDatabase;
			}
		}
		public IApedDatabase ApedDatabase
		{
			get
			{
				return myApedDatabase;
			}
		}
		/// <summary>
		/// These two flags expose the combined state kept by the Check methods and by SelectAll and
		/// UnSelectAll: all selected, none selected, or mixed when both are false.
		/// </summary>
		public bool bSelectAll
		{
			get
			{
				return mybSelectAll;
			}
		}
		public bool bUnSelectAll
		{
			get{return mybUnSelectAll;}
		}
		/// <summary>
		/// Merges the General control's own flags into the combined state. The control counts as
		/// all selected when its flags are (true, false) and as none selected when they are (false,
		/// true). Any other pair counts as a mix. With mybFirst set, the control's state is copied
		/// outright. Otherwise it only turns a conflicting combined state into mixed. Example: the
		/// combined state is (true, false) and this control is (false, true), so the result is
		/// (false, false). If this control is (true, false) instead, the combined state is left as
		/// it is.
		/// </summary>
		private void CheckGeneral()
		{
			if((apedViewChangesGeneralCtl1.bSelectAll==true)&&(apedViewChangesGeneralCtl1.bUnSelectAll==false))
			{
				if(mybFirst==true)
				{
					mybSelectAll = true;
					mybUnSelectAll = false;
				}
				else
				{
					// A fully selected control against a combined "none" state makes the result
					// mixed. If the combined state is already all selected or mixed, it is kept.
					if((mybSelectAll==false)&&(mybUnSelectAll==true))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesGeneralCtl1.bSelectAll==false)&&(apedViewChangesGeneralCtl1.bUnSelectAll==true))
			{
				if(mybFirst==true)
				{
					mybSelectAll = false;
					mybUnSelectAll = true;
				}
				else
				{
					if((mybSelectAll==true)&&(mybUnSelectAll==false))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesGeneralCtl1.bSelectAll==false)&&(apedViewChangesGeneralCtl1.bUnSelectAll==false))
			{
				// A partly ticked control forces the combined state to mixed in either mode, and
				// no later control can change that back.
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else
			{
				// Both child flags set at once is treated as a mix as well.
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
		}
		/// <summary>
		/// Applies the same merge rules as CheckGeneral to the Pure control's flags.
		/// </summary>
		private void CheckPure()
		{
			if((apedViewChangesPureCtl1.bSelectAll==true)&&(apedViewChangesPureCtl1.bUnSelectAll==false))
			{
				if(mybFirst==true)
				{
					mybSelectAll = true;
					mybUnSelectAll = false;
				}
				else
				{
					if((mybSelectAll==false)&&(mybUnSelectAll==true))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesPureCtl1.bSelectAll==false)&&(apedViewChangesPureCtl1.bUnSelectAll==true))
			{
				if(mybFirst==true)
				{
					mybSelectAll = false;
					mybUnSelectAll = true;
				}
				else
				{
					if((mybSelectAll==true)&&(mybUnSelectAll==false))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesPureCtl1.bSelectAll==false)&&(apedViewChangesPureCtl1.bUnSelectAll==false))
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
		}

		/// <summary>
		/// Applies the same merge rules as CheckGeneral to the Binary control's flags.
		/// </summary>
		private void CheckBinary()
		{
			if((apedViewChangesBinaryCtl1.bSelectAll==true)&&(apedViewChangesBinaryCtl1.bUnSelectAll==false))
			{
				if(mybFirst==true)
				{
					mybSelectAll = true;
					mybUnSelectAll = false;
				}
				else
				{
					if((mybSelectAll==false)&&(mybUnSelectAll==true))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesBinaryCtl1.bSelectAll==false)&&(apedViewChangesBinaryCtl1.bUnSelectAll==true))
			{
				if(mybFirst==true)
				{
					mybSelectAll = false;
					mybUnSelectAll = true;
				}
				else
				{
					if((mybSelectAll==true)&&(mybUnSelectAll==false))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesBinaryCtl1.bSelectAll==false)&&(apedViewChangesBinaryCtl1.bUnSelectAll==false))
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
		}
		/// <summary>
		/// Applies the same merge rules as CheckGeneral to the Pair control's flags.
		/// </summary>
		private void CheckPair()
		{
			if((apedViewChangesPairCtl1.bSelectAll==true)&&(apedViewChangesPairCtl1.bUnSelectAll==false))
			{
				if(mybFirst==true)
				{
					mybSelectAll = true;
					mybUnSelectAll = false;
				}
				else
				{
					if((mybSelectAll==false)&&(mybUnSelectAll==true))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesPairCtl1.bSelectAll==false)&&(apedViewChangesPairCtl1.bUnSelectAll==true))
			{
				if(mybFirst==true)
				{
					mybSelectAll = false;
					mybUnSelectAll = true;
				}
				else
				{
					if((mybSelectAll==true)&&(mybUnSelectAll==false))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesPairCtl1.bSelectAll==false)&&(apedViewChangesPairCtl1.bUnSelectAll==false))
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
		}
		/// <summary>
		/// Applies the same merge rules as CheckGeneral to the Ternary control's flags.
		/// </summary>
		private void CheckTernary()
		{
			if((apedViewChangesTernaryCtl1.bSelectAll==true)&&(apedViewChangesTernaryCtl1.bUnSelectAll==false))
			{
				if(mybFirst==true)
				{
					mybSelectAll = true;
					mybUnSelectAll = false;
				}
				else
				{
					if((mybSelectAll==false)&&(mybUnSelectAll==true))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesTernaryCtl1.bSelectAll==false)&&(apedViewChangesTernaryCtl1.bUnSelectAll==true))
			{
				if(mybFirst==true)
				{
					mybSelectAll = false;
					mybUnSelectAll = true;
				}
				else
				{
					if((mybSelectAll==true)&&(mybUnSelectAll==false))
					{
						mybSelectAll = false;
						mybUnSelectAll = false;
					}
				}
			}
			else if((apedViewChangesTernaryCtl1.bSelectAll==false)&&(apedViewChangesTernaryCtl1.bUnSelectAll==false))
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
			else
			{
				mybSelectAll = false;
				mybUnSelectAll = false;
			}
		}

		/// <summary>
		/// First seeds the combined state from the clicked Ternary control. It then merges each
		/// other control whose NextChangeRow is positive, so controls without such rows do not
		/// affect the result. Example: Ternary is all ticked and Pure is partly ticked, which gives
		/// the result (false, false). The Reactions control takes no part in this state.
		/// </summary>
		private void apedViewChangesTernaryCtl1_CheckBoxClicked(object sender, System.Collections.ICollection checkedList)
		{
			// mybFirst must be reset right after the seeding call. If it were left set, each later
			// Check call would overwrite the combined state with its own control's state instead
			// of merging it.
			mybFirst = true;
			CheckTernary();
			mybFirst = false;
			if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
			{
				CheckGeneral();
			}
			if(apedViewChangesPureCtl1.NextChangeRow > 0)
			{
				CheckPure();
			}
			if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
			{
				CheckBinary();
			}
			if(apedViewChangesPairCtl1.NextChangeRow > 0)
			{
				CheckPair();
			}
			this.OnCheckBoxClicked();
		}

		/// <summary>
		/// Same sequence as the Ternary handler, seeded from the Pair control.
		/// </summary>
		private void apedViewChangesPairCtl1_CheckBoxClicked(object sender, System.Collections.ICollection checkedList)
		{
			mybFirst = true;
			CheckPair();
			mybFirst = false;
			if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
			{
				CheckGeneral();
			}
			if(apedViewChangesPureCtl1.NextChangeRow > 0)
			{
				CheckPure();
			}
			if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
			{
				CheckBinary();
			}
			if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
			{
				CheckTernary();
			}

			this.OnCheckBoxClicked();
		}

		/// <summary>
		/// Same sequence as the Ternary handler, seeded from the Binary control.
		/// </summary>
		private void apedViewChangesBinaryCtl1_CheckBoxClicked(object sender, System.Collections.ICollection checkedList)
		{
			mybFirst = true;
			CheckBinary();
			mybFirst = false;
			if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
			{
				CheckGeneral();
			}
			if(apedViewChangesPureCtl1.NextChangeRow > 0)
			{
				CheckPure();
			}
			if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
			{
				CheckTernary();
			}
			if(apedViewChangesPairCtl1.NextChangeRow > 0)
			{
				CheckPair();
			}
			this.OnCheckBoxClicked();
		}

		/// <summary>
		/// Same sequence as the Ternary handler, seeded from the Pure control.
		/// </summary>
		private void apedViewChangesPureCtl1_CheckBoxClicked(object sender, System.Collections.ICollection checkedList)
		{
			mybFirst = true;
			CheckPure();
			mybFirst = false;
			if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
			{
				CheckGeneral();
			}
			if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
			{
				CheckBinary();
			}
			if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
			{
				CheckTernary();
			}
			if(apedViewChangesPairCtl1.NextChangeRow > 0)
			{
				CheckPair();
			}
			this.OnCheckBoxClicked();
		}

		/// <summary>
		/// Same sequence as the Ternary handler, seeded from the General control.
		/// </summary>
		private void apedViewChangesGeneralCtl1_CheckBoxClicked(object sender, System.Collections.ICollection checkedList)
		{
			mybFirst = true;
			CheckGeneral();
			mybFirst = false;
			if(apedViewChangesPureCtl1.NextChangeRow > 0)
			{
				CheckPure();
			}
			if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
			{
				CheckBinary();
			}
			if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
			{
				CheckTernary();
			}
			if(apedViewChangesPairCtl1.NextChangeRow > 0)
			{
				CheckPair();
			}
			this.OnCheckBoxClicked();
		}

		/// <summary>
		/// Raises CheckBoxClicked only when a handler is attached. It passes this control as the
		/// sender.
		/// </summary>
		public void OnCheckBoxClicked()
		{
			if (CheckBoxClicked != null)
			{
				CheckBoxClicked(this, null);
			}
		}
		/// <summary>
		/// Dereferences apedDatabase straight away, so it must not be null. Each call adds another
		/// DatabaseUpdate subscription.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
			myApedDatabase.DatabaseUpdate += new ApedDatabaseEventHandler(OnDatabaseUpdate);
			// Fills the tabs at once from the new database's change list.
			ShowChanges();
		}
		/// <summary>
		/// Rebuilds the per-category lists from the database's change list and shows or hides each
		/// tab depending on whether it has entries. When the change list is null, the
		/// category lists and tabs are left as they were, and only the reaction tab is
		/// re-evaluated.
		/// </summary>
		public void ShowChanges()
		{
			// A null change list skips the whole rebuild, so the category lists and tabs keep
			// whatever the previous call left in them.
			if(myApedDatabase.AllChangedProperties != null)
			{
				myChangedGeneralProperties.Clear();
				myChangedPurePropertyValues.Clear();
				myChangedBinaryParameterValues.Clear();
				myChangedTernaryParameterValues.Clear();
				myChangedPairParameterValues.Clear();
				if(myChangedReactionsValues != null)
				{
					myChangedReactionsValues.Clear();
				}
				// The cast requires the database to expose its change list as a SortedList. An
				// entry that is neither a Property nor a Value change goes into no category.
				myAllChangedProperties = (System.Collections.SortedList)(myApedDatabase.AllChangedProperties);
				// Cloning the reaction list gives this control its own snapshot, so a later Clear
				// on this field leaves the database's list untouched.
				myChangedReactionsValues = (myApedDatabase.AllChangedReactions != null) ? (System.Collections.SortedList)((System.Collections.SortedList)myApedDatabase.AllChangedReactions).Clone() : null;
				for(int i=0; i<myAllChangedProperties.Count; i++)
				{
					string key = myAllChangedProperties.GetKey(i).ToString();
					IApedPropertyChange aChange = (IApedPropertyChange)myAllChangedProperties[key];
					string name = aChange.PropertyName;
					// A Property-type change always belongs to the General tab. A Value-type
					// change is placed by the flags and interaction type of the property it
					// belongs to.
					if(aChange.Type == ApedPropertyChangeType.Property)
					{
						myChangedGeneralProperties.Add(key, aChange);
					}
					else if(aChange.Type == ApedPropertyChangeType.Value)
					{
						IApedPropertyValue apedPropertyValue = (IApedPropertyValue)aChange.Value;
						IApedProperty apedProperty = apedPropertyValue.ApedProperty;
						// Identifier values, global values and values of the property named
						// STRUCTURE go to the Pure tab whatever their interaction type.
						if((apedPropertyValue.bIdentifier)||(apedPropertyValue.bGlobal)||(name=="STRUCTURE"))
						{
							myChangedPurePropertyValues.Add(key, aChange);
						}
						else
						{
							// The interaction type is taken from the underlying IProperty when
							// there is one. Only when there is none does the code fall back to the
							// APED property's own InteractionType. A value of any other type lands
							// in no category.
							IProperty property = (IProperty)apedProperty.Property;
							if(property != null)
							{
								switch(property.InteractionType) 
								{
									case InteractionType.eiUnary:
										myChangedPurePropertyValues.Add(key, aChange);
										break;
									case InteractionType.eiBinary:
										myChangedBinaryParameterValues.Add(key, aChange);
										break;
									case InteractionType.eiTernary:
										myChangedTernaryParameterValues.Add(key, aChange);
										break;
									case InteractionType.eiPair:
										myChangedPairParameterValues.Add(key, aChange);
										break;
								}									
							}
							else
							{
								switch(apedProperty.InteractionType)
								{
									case ApedInteractionType.Unary:
										myChangedPurePropertyValues.Add(key, aChange);
										break;
									case ApedInteractionType.Binary:
										myChangedBinaryParameterValues.Add(key, aChange);
										break;
									case ApedInteractionType.Ternary:
										myChangedTernaryParameterValues.Add(key, aChange);
										break;
									case ApedInteractionType.Pair:
										myChangedPairParameterValues.Add(key, aChange);
										break;
								}
							}
						}
					}
				}
				// Each tab is added when its category has entries and removed when it is empty.
				// Pages added here go to the end of the tab strip, so a tab's position can differ
				// from the TabIndex set in InitializeComponent.
				if(myChangedGeneralProperties.Count > 0)
				{
					// ShowIndexPage fills a child control only when its bShow flag is set, and
					// only this code sets it to true.
					apedViewChangesGeneralCtl1.bShow = true;
					if(tabControlViewChanges.TabPages.Contains(tabPageGeneral) == false)
					{
						tabControlViewChanges.TabPages.Add(tabPageGeneral);
					}
				}
				else
				{
					if(tabControlViewChanges.TabPages.Contains(tabPageGeneral) == true)
					{
						tabControlViewChanges.TabPages.Remove(tabPageGeneral);
					}
				}
				if(myChangedPurePropertyValues.Count > 0)
				{
					apedViewChangesPureCtl1.bShow = true;
					if(tabControlViewChanges.TabPages.Contains(tabPagePure) == false)
					{
						tabControlViewChanges.TabPages.Add(tabPagePure);
					}
				}
				else
				{
					if(tabControlViewChanges.TabPages.Contains(tabPagePure) == true)
					{
						tabControlViewChanges.TabPages.Remove(tabPagePure);
					}
				}
				if(myChangedBinaryParameterValues.Count > 0)
				{
					apedViewChangesBinaryCtl1.bShow = true;
					if(tabControlViewChanges.TabPages.Contains(tabPageBinary) == false)
					{
						tabControlViewChanges.TabPages.Add(tabPageBinary);
					}
				}
				else
				{
					if(tabControlViewChanges.TabPages.Contains(tabPageBinary) == true)
					{
						tabControlViewChanges.TabPages.Remove(tabPageBinary);
					}
				}
				if(myChangedTernaryParameterValues.Count > 0)
				{
					apedViewChangesTernaryCtl1.bShow = true;
					if(tabControlViewChanges.TabPages.Contains(tabPageTernary) == false)
					{
						tabControlViewChanges.TabPages.Add(tabPageTernary);
					}
				}
				else
				{
					if(tabControlViewChanges.TabPages.Contains(tabPageTernary) == true)
					{
						tabControlViewChanges.TabPages.Remove(tabPageTernary);
					}
				}

				if(myChangedPairParameterValues.Count > 0)
				{
					apedViewChangesPairCtl1.bShow = true;
					if(tabControlViewChanges.TabPages.Contains(tabPagePair) == false)
					{
						tabControlViewChanges.TabPages.Add(tabPagePair);
					}
				}
				else
				{
					if(tabControlViewChanges.TabPages.Contains(tabPagePair) == true)
					{
						tabControlViewChanges.TabPages.Remove(tabPagePair);
					}
				}	
				// Only one page's control is filled here: the only page if just one is present,
				// otherwise the currently selected page. The other pages are filled later, when
				// the user selects them and SelectedIndexChanged fires.
				if(tabControlViewChanges.TabPages.Count > 0)
				{
					if(tabControlViewChanges.TabPages.Count == 1)
					{
						if(tabControlViewChanges.TabPages.Contains(tabPageGeneral) == true)
						{
							ShowIndexPage("General");
						}
						else if(tabControlViewChanges.TabPages.Contains(tabPagePure) == true)
						{
							ShowIndexPage("Pure");
						}
						else if(tabControlViewChanges.TabPages.Contains(tabPageBinary) == true)
						{
							ShowIndexPage("Binary");
						}
						else if(tabControlViewChanges.TabPages.Contains(tabPageTernary) == true)
						{
							ShowIndexPage("Ternary");
						}
						else if(tabControlViewChanges.TabPages.Contains(tabPagePair) == true)
						{
							ShowIndexPage("Pair");
						}
						else if(tabControlViewChanges.TabPages.Contains(tabPageReactions) == true)
						{
							ShowIndexPage("Reactions");
						}
					}
					else
					{
						// With two or more pages there is always a selected tab, so tabPage is not
						// null here.
						TabPage tabPage = tabControlViewChanges.SelectedTab;
						ShowIndexPage(tabPage.Text);
					}				
				}
			}
			// This check runs even when the property change list was null. Whenever reactions
			// exist, the Reactions page is always filled, even when it is not the selected tab.
			if((myApedDatabase.AllChangedReactions != null)&&(((System.Collections.SortedList)myApedDatabase.AllChangedReactions).Count > 0))
			{
				if(tabControlViewChanges.TabPages.Contains(tabPageReactions) == false)
				{
					tabControlViewChanges.TabPages.Add(tabPageReactions);
				}
				ShowIndexPage("Reactions");			
			}
			else
			{
				// With no reaction changes, the Reactions page is taken out so that it does not
				// show stale rows.
				tabControlViewChanges.TabPages.Remove(tabPageReactions);
			}
			// This requires an ApedViewChangesForm parent. With no pages left, there is no
			// selected tab and all buttons are made visible.
			if((tabControlViewChanges.TabPages.Count > 0)&&(tabControlViewChanges.SelectedTab.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("reactions") == 0 ))
			{ 
				((ApedViewChangesForm)this.ParentForm).MakeUnwantedButtonsInvisible();
			}
			else
			{
				((ApedViewChangesForm)this.ParentForm).MakeAllButtonsVisible();
			}



		}

		/// <summary>
		/// Each time the user switches tabs, the parent form's buttons are set for the new page and
		/// the page's control is reloaded from the current category list. The page is matched by
		/// its visible text.
		/// </summary>
		private void tabControlViewChanges_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int tabIndex = tabControlViewChanges.SelectedIndex;
			TabPage tabPage = tabControlViewChanges.TabPages[tabIndex];
			string indexName = tabPage.Text;
			if(indexName.ToLower(System.Globalization.CultureInfo.InvariantCulture).CompareTo("reactions") == 0 )
			{ 
				((ApedViewChangesForm)this.ParentForm).MakeUnwantedButtonsInvisible();
			}
			else
			{
				((ApedViewChangesForm)this.ParentForm).MakeAllButtonsVisible();
			}
			ShowIndexPage(indexName);
		}
		/// <summary>
		/// Marks the combined state as all selected and then visits every page that is present.
		/// Pages are matched by their designer TabIndex (0 to 5), not by their position, so the
		/// mapping still holds after ShowChanges has moved pages to the end.
		/// </summary>
		public void SelectAll()
		{	
			mybSelectAll = true;
			mybUnSelectAll = false;
			ICollection collection = tabControlViewChanges.TabPages;
			foreach(TabPage tabPage in collection)
			{
				switch (tabPage.TabIndex)
				{
					case 0:
						if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
						{
							apedViewChangesGeneralCtl1.SelectAll();
						}
						else
						{
							// A control whose NextChangeRow is not positive only gets its flag
							// set. That way the Check methods still see it as fully selected the
							// next time they run.
							apedViewChangesGeneralCtl1.bSelectAll = true;
						}
						break;
					case 1:
						if(apedViewChangesPureCtl1.NextChangeRow > 0)
						{
							apedViewChangesPureCtl1.SelectAll();
						}
						else
						{
							apedViewChangesPureCtl1.bSelectAll = true;
						}
						break;
					case 2:
						if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
						{
							apedViewChangesBinaryCtl1.SelectAll();
						}
						else
						{
							apedViewChangesBinaryCtl1.bSelectAll = true;
						}
						break;
					case 3:
						if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
						{
							apedViewChangesTernaryCtl1.SelectAll();
						}
						else
						{
							apedViewChangesTernaryCtl1.bSelectAll = true;
						}
						break;
					case 4:
						if(apedViewChangesPairCtl1.NextChangeRow > 0)
						{
							apedViewChangesPairCtl1.SelectAll();
						}
						else
						{
							apedViewChangesPairCtl1.bSelectAll = true;
						}
						break;
					case 5:
						// The Reactions control is always told to select all, with no row check.
						apedViewChangesReactionsCtl1.SelectAll();
						break;
				}
			}
		}
		/// <summary>
		/// The mirror of SelectAll. It marks the combined state as none selected and clears every
		/// present control's selection or flag, matching pages by TabIndex in the same way.
		/// </summary>
		public void UnSelectAll()
		{	
			mybSelectAll = false;
			mybUnSelectAll = true;
			ICollection collection = tabControlViewChanges.TabPages;
			foreach(TabPage tabPage in collection)
			{
				switch (tabPage.TabIndex)
				{
					case 0:
						if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
						{
							apedViewChangesGeneralCtl1.UnSelectAll();
						}
						else
						{
							apedViewChangesGeneralCtl1.bSelectAll = false;
						}
						break;
					case 1:
						if(apedViewChangesPureCtl1.NextChangeRow > 0)
						{
							apedViewChangesPureCtl1.UnSelectAll();
						}
						else
						{
							apedViewChangesPureCtl1.bSelectAll = false;
						}
						break;
					case 2:
						if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
						{
							apedViewChangesBinaryCtl1.UnSelectAll();
						}
						else
						{
							apedViewChangesBinaryCtl1.bSelectAll = false;
						}
						break;
					case 3:
						if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
						{
							apedViewChangesTernaryCtl1.UnSelectAll();
						}
						else
						{
							apedViewChangesTernaryCtl1.bSelectAll = false;
						}
						break;
					case 4:
						if(apedViewChangesPairCtl1.NextChangeRow > 0)
						{
							apedViewChangesPairCtl1.UnSelectAll();
						}
						else
						{
							apedViewChangesPairCtl1.bSelectAll = false;
						}
						break;
					case 5:
						apedViewChangesReactionsCtl1.UnSelectAll();
						break;

				}
			}
		}

		/// <summary>
		/// Runs only when at least one tab is present. Each category's undo list stays null when
		/// its tab is absent or its control's NextChangeRow is not positive. The null checks after
		/// the loop skip those categories.
		/// </summary>
		public void UndoSelectedChanges()
		{	
			ICollection collection = tabControlViewChanges.TabPages;
			if(collection.Count > 0)
			{
				// These two lists are created only when the General tab yields undo entries. Pure,
				// Binary, Ternary and Pair then receive them, so those controls can take related
				// general changes into account.
				SortedList identifierEtcUndoList = null;
				SortedList propertyUndoList = null;
				SortedList purePropertyValueUndoList = null;
				SortedList binaryParameterValueUndoList = null;
				SortedList ternaryParameterValueUndoList = null;
				SortedList pairParameterValueUndoList = null;
				
				// The order matters: the General tab must be handled before Pure, Binary, Ternary
				// and Pair, because those cases merge in the general undo lists built here. Tabs
				// are visited in TabPages order, except that the General page is moved to the
				// front, because ShowChanges re-adds pages at the end.
				ArrayList orderedPages = new ArrayList(collection);
				if(orderedPages.Contains(tabPageGeneral))
				{
					orderedPages.Remove(tabPageGeneral);
					orderedPages.Insert(0, tabPageGeneral);
				}
				foreach(TabPage tabPage in orderedPages)
				{
					SortedList valueUndoList;
					int ivalue;

					string tabText = tabPage.Text.ToString();
					switch (tabText)
					{
						case "General":
							if(apedViewChangesGeneralCtl1.NextChangeRow > 0)
							{
								// Each child control fills its own undo list through an out
								// parameter. The list holds IApedUndoField entries keyed by the
								// control's own keys.
								apedViewChangesGeneralCtl1.UndoSelectedChanges(out valueUndoList);
								if(valueUndoList.Count > 0)
								{
									identifierEtcUndoList = new SortedList();
									propertyUndoList = new SortedList();
									for(ivalue=0; ivalue<valueUndoList.Count; ivalue++)
									{
										string key = valueUndoList.GetKey(ivalue).ToString();
										IApedUndoField aValueUndo = (IApedUndoField)valueUndoList[key];
										IApedProperty apedProperty = (IApedProperty)aValueUndo.Value;
										// General undo entries are split by the flags of their
										// property. Identifier and global properties form one
										// list, and all other properties form the second list,
										// which goes to the unary, binary, ternary and pair
										// controls.
										if((apedProperty.bIdentifier == true)||(apedProperty.bGlobal == true))
										{
											identifierEtcUndoList.Add(key, aValueUndo);
										}
										else
										{
											propertyUndoList.Add(key, aValueUndo);
										}
									}
								}
							}
							break;
						case "Pure":
							if(apedViewChangesPureCtl1.NextChangeRow > 0)
							{
								// Pure is the only category that receives both general lists.
								// Binary, Ternary and Pair receive only the non-identifier
								// property list.
								apedViewChangesPureCtl1.UndoSelectedChanges(out purePropertyValueUndoList);
								if(identifierEtcUndoList != null)
								{
									if(identifierEtcUndoList.Count > 0)
									{
										apedViewChangesPureCtl1.OnAddUncheckedIdentifiersAndGlobalPropertiesValues(identifierEtcUndoList, purePropertyValueUndoList);
									}
								}
								if(propertyUndoList != null)
								{
									if(propertyUndoList.Count > 0)
									{
										apedViewChangesPureCtl1.OnAddUncheckedUnaryProperties(propertyUndoList, purePropertyValueUndoList);
									}
								}
							}
							break;
						case "Binary":
							if(apedViewChangesBinaryCtl1.NextChangeRow > 0)
							{
								apedViewChangesBinaryCtl1.UndoSelectedChanges(out binaryParameterValueUndoList);
								if(propertyUndoList != null)
								{
									if(propertyUndoList.Count > 0)
									{
										apedViewChangesBinaryCtl1.OnAddUncheckedBinaryParameters(propertyUndoList, binaryParameterValueUndoList);
									}
								}
							}
							break;
						case "Ternary":
							if(apedViewChangesTernaryCtl1.NextChangeRow > 0)
							{
								apedViewChangesTernaryCtl1.UndoSelectedChanges(out ternaryParameterValueUndoList);
								if(propertyUndoList != null)
								{
									if(propertyUndoList.Count > 0)
									{
										apedViewChangesTernaryCtl1.OnAddUncheckedTernaryParameters(propertyUndoList, ternaryParameterValueUndoList);
									}
								}
							}
							break;
						case "Pair":
							if(apedViewChangesPairCtl1.NextChangeRow > 0)
							{
								apedViewChangesPairCtl1.UndoSelectedChanges(out pairParameterValueUndoList);
								if(propertyUndoList != null)
								{
									if(propertyUndoList.Count > 0)
									{
										apedViewChangesPairCtl1.OnAddUncheckedPairParameters(propertyUndoList, pairParameterValueUndoList);
									}
								}
							}
							break;
						// The Reactions tab adds nothing to the undo lists.
						case "Reactions":
							break;
					}
				}
								
				
				// The events are raised in a fixed order: value lists first (pure, binary, pair,
				// ternary), then the identifier/global list, then the property list. Each raise is
				// followed by a prune of the database change list for the same entries.
				if((purePropertyValueUndoList != null)&&(purePropertyValueUndoList.Count > 0))
				{
					OnUndoSelectedPurePropertyValues(purePropertyValueUndoList);
				}
				if((binaryParameterValueUndoList != null)&&(binaryParameterValueUndoList.Count > 0))
				{
					OnUndoSelectedBinaryParameterValues(binaryParameterValueUndoList);
				}
				if((pairParameterValueUndoList != null)&&(pairParameterValueUndoList.Count > 0))
				{
					OnUndoSelectedPairParameterValues(pairParameterValueUndoList);
				}
				if((ternaryParameterValueUndoList != null)&&(ternaryParameterValueUndoList.Count > 0))
				{
					OnUndoSelectedTernaryParameterValues(ternaryParameterValueUndoList);
				}
				if((identifierEtcUndoList != null)&&(identifierEtcUndoList.Count > 0))
				{
					OnUndoSelectedIdentifiersAndGlobalProperties(identifierEtcUndoList);
				}
				if((propertyUndoList != null)&&(propertyUndoList.Count > 0))
				{
					OnUndoSelectedPropertiesAndParameters(propertyUndoList);
				}
				// Runs after all undo events and prunes, so the data manager sees the database in
				// its final state for this undo.
				ApedGlobal.DataManager.Update(ApedUpdateType.Node, myApedDatabase.Name);
				
			}
		}

		/// <summary>
		/// Each OnUndo method notifies the listeners first and then removes the same entries from
		/// the database change list. The listeners therefore act while the change records still
		/// exist.
		/// </summary>
		private void OnUndoSelectedIdentifiersAndGlobalProperties(object changePropertyList)
		{
			if (UndoSelectedIdentifiersAndGlobalProperties != null)
			{
				UndoSelectedIdentifiersAndGlobalProperties(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);
		}
		private void OnUndoSelectedPropertiesAndParameters(object changePropertyList)
		{
			if (UndoSelectedPropertiesAndParameters != null)
			{
				UndoSelectedPropertiesAndParameters(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);

		}
		private void OnUndoSelectedPurePropertyValues(object changePropertyList)
		{
			if (UndoSelectedPurePropertyValues != null)
			{
				UndoSelectedPurePropertyValues(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);

		}


		private void OnUndoSelectedReactionValues(object changeReactionValues)
		{
			if (UndoSelectedReactionValues != null)
			{
				UndoSelectedReactionValues(this, changeReactionValues);
			}
			RemoveSelectedReactionChanges(changeReactionValues);

		}
		private void OnUndoSelectedBinaryParameterValues(object changePropertyList)
		{
			if (UndoSelectedBinaryParameterValues != null)
			{
				UndoSelectedBinaryParameterValues(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);

		}
		private void OnUndoSelectedTernaryParameterValues(object changePropertyList)
		{
			if (UndoSelectedTernaryParameterValues != null)
			{
				UndoSelectedTernaryParameterValues(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);

		}
		private void OnUndoSelectedPairParameterValues(object changePropertyList)
		{
			if (UndoSelectedPairParameterValues != null)
			{
				UndoSelectedPairParameterValues(this, changePropertyList);
			}
			RemoveSelectedChanges(changePropertyList);

		}
		private void RemoveSelectedReactionChanges(object changeReactionValues)
		{
		}

		/// <summary>
		/// For each undo entry, finds the change it refers to through ChangeKey and clears the
		/// attribute named by Field. The change is dropped when none of its changed attributes
		/// remain. Example: a value change with attributes [Value, Note]. Undoing "Value" leaves
		/// [Note], so the change is kept and written back. Undoing "Note" later empties the list
		/// and removes the change.
		/// </summary>
		private void RemoveSelectedChanges(object changePropertyList)
		{
            SortedList changedList = (SortedList)changePropertyList;
			// This local name hides the field of the same name. It reads the database's current
			// change list, so the edits below go directly into that list.
			SortedList myAllChangedProperties = (SortedList)myApedDatabase.AllChangedProperties;
			IApedUndoField aChangeInfo;
			IApedPropertyChange aChange = null;
			IApedPropertyValue apedPropertyValue = null;
			IApedProperty apedProperty = null;
			string attribute;
			string key;
			if(changedList.Count > 0)
			{
				for(int i=0; i<changedList.Count; i++)
				{
					string changeKey = changedList.GetKey(i).ToString();
					aChangeInfo = (IApedUndoField)changedList[changeKey];
					attribute = aChangeInfo.Field;
					key = aChangeInfo.ChangeKey;
					if(myAllChangedProperties != null)
					{
						if(myAllChangedProperties.ContainsKey(key) == true)
						{
							aChange = (IApedPropertyChange)myAllChangedProperties[key];
							// The change's AttributeList is expected to be an ArrayList of
							// attribute-type values. Remove takes out the first equal entry and
							// does nothing when there is none.
							ArrayList arrayList = (ArrayList)aChange.AttributeList;
							if(aChange.Type == ApedPropertyChangeType.Property)
							{
								apedProperty = (IApedProperty)aChange.Value;
								// An empty Field means the whole property change is undone. It is
								// removed only when the change key equals the property's name.
								if(attribute == "")
								{
									if((key == apedProperty.Name)&&(myAllChangedProperties.ContainsKey(key) == true))
									{
										myAllChangedProperties.Remove(key);
									}
								}
								else
								{
									// Each named attribute is taken out of the attribute list, and
									// the matching change flag on the property is reset to
									// NoChange. An unknown attribute name changes neither.
									switch(attribute)
									{
										case "Name":
											arrayList.Remove(ApedAttributeType.Name);
											apedProperty.bName = ApedChangeType.NoChange;
											break;
										case "Description":
											arrayList.Remove(ApedAttributeType.Description);
											apedProperty.bDescription = ApedChangeType.NoChange;
											break;
										case "Label":
											arrayList.Remove(ApedAttributeType.Label);
											apedProperty.bLabelList = ApedChangeType.NoChange;
											break;
										case "Units":
											arrayList.Remove(ApedAttributeType.Units);
											apedProperty.bUnitsTypeList = ApedChangeType.NoChange;
											break;
									}
									// After an attribute has been cleared, an empty attribute list
									// removes the whole change. Otherwise the updated change is
									// stored back at the same key's index.
									if(arrayList.Count == 0)
									{
										myAllChangedProperties.Remove(key);
									}
									else
									{
										aChange.Value = apedProperty;
										int index = myAllChangedProperties.IndexOfKey(key);
										myAllChangedProperties.SetByIndex(index, aChange);
									}
								}
							}
							else if(aChange.Type == ApedPropertyChangeType.Value)
							{
								apedPropertyValue = (IApedPropertyValue)aChange.Value;
								int index;
								// The Field strings are display labels. "Source Type" maps to
								// UncertaintySource and "Data Type" to DataSourceType.
								switch(attribute)
								{
									case "Value":
										arrayList.Remove(ApedAttributeType.Value);
										apedPropertyValue.bValue = ApedChangeType.NoChange;
										break;
									case "Uncertainty":
										arrayList.Remove(ApedAttributeType.Uncertainty);
										apedPropertyValue.bUncertainty = ApedChangeType.NoChange;
										break;
									case "Source Type":
										arrayList.Remove(ApedAttributeType.UncertaintySource);
										apedPropertyValue.bUncertaintySource = ApedChangeType.NoChange;
										break;
									case "Data Type":
										arrayList.Remove(ApedAttributeType.DataSourceType);
										apedPropertyValue.bDataSourceType = ApedChangeType.NoChange;
										break;
									case "Citation":
										arrayList.Remove(ApedAttributeType.Citation);
										apedPropertyValue.bCitation = ApedChangeType.NoChange;
										break;
									case "Note":
										arrayList.Remove(ApedAttributeType.Note);
										apedPropertyValue.bNote = ApedChangeType.NoChange;
										break;
									case "History":
										arrayList.Remove(ApedAttributeType.History);
										apedPropertyValue.bHistory = ApedChangeType.NoChange;
										break;
								}
								// Same rule as for property changes: the change is removed once no
								// changed attribute remains, and otherwise it is written back in
								// place.
								if(arrayList.Count == 0)
								{
									myAllChangedProperties.Remove(key);
								}
								else
								{
									aChange.Value = apedPropertyValue;
									index = myAllChangedProperties.IndexOfKey(key);
									myAllChangedProperties.SetByIndex(index, aChange);
								}

							}
							
						}
					}
				}
			}
			
		}

		private void tabControlViewChanges_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabControlViewChanges_TabIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void tabPageGeneral_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabPagePure_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabPageBinary_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabPageTernary_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabPagePair_Click(object sender, System.EventArgs e)
		{
		
		}

		private void tabPageReactions_Click(object sender, System.EventArgs e)
		{
		
		}

		private void ApedViewChangesTabCtl_TabIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void ApedViewChangesTabCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// Fills one child control from its category list, chosen by page text. An unknown text
		/// only triggers the Refresh.
		/// </summary>
		private void ShowIndexPage(string page)
		{
			switch(page)
			{
				case "General":
					// A control whose bShow flag has not been set is left as it is, even if its
					// category list has entries.
					if(apedViewChangesGeneralCtl1.bShow == true)
					{
						apedViewChangesGeneralCtl1.ShowChangedProperties(myChangedGeneralProperties);
					}
					break;
				case "Pure":
					if(apedViewChangesPureCtl1.bShow == true)
					{
						apedViewChangesPureCtl1.ShowChangedProperties(myChangedPurePropertyValues);
					}
					break;
				
				case "Binary":
					if(apedViewChangesBinaryCtl1.bShow == true)
					{
						apedViewChangesBinaryCtl1.ShowChangedProperties(myChangedBinaryParameterValues);
					}					
					break;
				case "Ternary":
					if(apedViewChangesTernaryCtl1.bShow == true)
					{
						apedViewChangesTernaryCtl1.ShowChangedProperties(myChangedTernaryParameterValues);
					}										
					break;

				case "Pair":
					if(apedViewChangesPairCtl1.bShow == true)
					{
						apedViewChangesPairCtl1.ShowChangedProperties(myChangedPairParameterValues);
					}
					break;
				case "Reactions":
					// Reactions are read from the database's live list and not from the cloned
					// field, and the control is filled only when that list has entries.
					if((myApedDatabase.AllChangedReactions != null)&&(((System.Collections.SortedList)myApedDatabase.AllChangedReactions).Count > 0))
					{
						apedViewChangesReactionsCtl1.ShowChangedReactions((System.Collections.SortedList)myApedDatabase.AllChangedReactions);			
					}
					break;

			}
			// The whole control is repainted, so the newly loaded rows are shown straight away.
			this.Refresh();			
		}
		private void OnDatabaseUpdate(object sender, ApedUpdateType updateType)
		{
		}

	}
}
