/*
 * Hosts a reactions panel with View and Edit tabs. It takes the compound, property, property-value
 * and reaction managers from a database connection and feeds compound and databank lists to the
 * two child controls. SetDatabase must run before SetWorkingCompounds or CheckAnyPendingChanges,
 * because those use the reaction manager, the database version and the role it captures.
 * SetWorkingCompounds gathers reactions for the given compounds, narrows them to unique compound
 * and databank names, passes them to both children, then adds or removes the Edit tab by compound
 * count, databank presence and role. Resizing keeps proportional layout from ratios saved once at
 * construction, and GetReactionEquation renders one reaction as text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using BelneLia.APED.Controls.Reactions;
	
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedReactionsTabCtl.
	/// </summary>
	public class ApedReactionsTabCtl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// DatabaseRole value that keeps the Edit tab; SetWorkingCompounds removes the Edit tab for
		/// any other role.
		/// </summary>
		private const int APED_ROLE_ADMIN = 1;

		private System.Windows.Forms.TabControl tabControlReactions;
		private System.Windows.Forms.TabPage tabPageView;
		private System.Windows.Forms.TabPage tabPageEdit;
		private BelneLia.APED.Controls.ApedReactionsViewCtl apedReactionsViewCtl1;
		/// <summary>
		/// Dispose only disposes this when it is non-null; InitializeComponent does not assign it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// resizing code
		private Rectangle m_initBounds;			//  this is control original bounds
		/// <summary>
		/// OnResize compares against this to ignore Resize events where neither width nor height
		/// changed.
		/// </summary>
		private Rectangle m_prevBounds;			//  to keep track of size changes
		
		//for each control on the form, these arrays preserve its distance from 
		//each border of the form, as well as its size relative to the form size.
		private Control.ControlCollection controls;
		/// <summary>
		/// Both lists are keyed by a child's TabIndex; controlIndexs maps it to that child's
		/// position in the ratio arrays below.
		/// </summary>
		private SortedList controlIndexs;
		private SortedList controlBounds;
		/// <summary>
		/// Each array holds one ratio per direct child, taken against the control's size at
		/// construction and handed to ApedGlobal.ResizeControls on every resize.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		// Declaration for the parent object to this control
		private IDatabase myDatabase = null;
		/// <summary>
		/// Dereferenced by CheckAnyPendingChanges and SetWorkingCompounds without a null check, so
		/// SetDatabase has to be called first.
		/// </summary>
		private IApedDatabase myApedDatabase = null;
		private ICompoundManager myCompoundManager = null;
		private IPropertyManager myPropertyManager = null;
		private IPropertyValueManager myPropertyValueManager = null;
		private IIdentifier myIdentifier = null;
		/// <summary>
		/// Assigned only when the APED database had no databanks loaded at SetDatabase time;
		/// otherwise it keeps its earlier value.
		/// </summary>
		private ArrayList myApedDatabanks = null;
		/// <summary>
		/// Last list accepted by SetWorkingCompounds; ShowTabPage treats null as "no compounds
		/// chosen yet".
		/// </summary>
		private ICollection myWorkingICompounds = null;
        private IReactionManager myReactionManager = null;

        private ApedReactionsEditCtl apedReactionsEditCtl1;
        /// <summary>
        /// Becomes true in SetDatabase only when the data source string holds all three markers,
        /// and is never reset to false afterwards.
        /// </summary>
        private bool mybLocalDB = false;

        /// <summary>
        /// Raised with this control as sender whenever the View control raises its own
        /// NewCompoundsAdded.
        /// </summary>
        public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        /// <summary>
        /// Exposed through UpdateRxns; starts true and is not read elsewhere in this class.
        /// </summary>
        bool shouldUpdateRxns = true;
		
		int myServerRole = -1;		// Initialized to an invalid local role due to APED_ROLE_XYZ being all 0's
		int myDatabaseRole = -1;	// Initialized to an invalid local role due to APED_ROLE_XYZ being all 0's


		/// <summary>
		/// SaveOrigBounds must come after InitializeComponent so the saved bounds and child layout
		/// are the designer's 696x592 layout. Both children then get a back reference to this
		/// control.
		/// </summary>
		public ApedReactionsTabCtl()
		{
            InitializeComponent();
            SaveOrigBounds();
            this.apedReactionsViewCtl1.TabControl = this;
            this.apedReactionsEditCtl1.TabControl = this;
        }

        /// <summary>
        /// Records each direct child's position as fractions of this control's size. With the
        /// designer layout there is one child, tabControlReactions at (16,16) sized 664x568 in
        /// 696x592. That gives left 16/696 ≈ 0.023, width 664/696 ≈ 0.954, right (696-16-664)/696 ≈
        /// 0.023, top 16/592 ≈ 0.027, height 568/592 ≈ 0.959 and bottom 8/592 ≈ 0.0135.
        /// </summary>
        private void SaveOrigBounds()
        {
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            controlIndexs = new SortedList();
            controlBounds = new SortedList();
            controls = this.Controls;
            controlLefts   = new double[controls.Count];
            controlWidths  = new double[controls.Count];
            controlRights  = new double[controls.Count];
            controlTops    = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];

            // These are the outer Bounds, not ClientSize. A zero width or height would give
            // infinite or NaN ratios from double division rather than an exception.
            int ClientWidth = this.Bounds.Width;
            int ClientHeight = this.Bounds.Height;

            int i = 0;
            foreach( Control c in controls)
            {
                int tabindex = c.TabIndex;
                // SortedList.Add throws ArgumentException on a duplicate key, so every direct
                // child needs a distinct TabIndex.
                controlIndexs.Add(tabindex, i);       // get control from tabindex
                controlBounds.Add(tabindex, c.Bounds);// get the bounds from tabindex

                controlLefts[i]    = (double)c.Left / (double)ClientWidth;
                controlWidths[i]   = (double)c.Width / (double)ClientWidth;
                controlRights[i]   = (double)(ClientWidth - c.Left - c.Width)
                    / (double)ClientWidth;
                controlTops[i]     = (double)c.Top / (double)ClientHeight;
                controlHeights[i]  = (double)c.Height / (double)ClientHeight;
                controlBottoms[i]  = (double)(ClientHeight - c.Top - c.Height)
                    / (double)ClientHeight;
                i++;
            }
        }


        /// <summary>
        /// Wired to Resize in InitializeComponent. It clamps the control to at least its original
        /// size, saves the new bounds, then lets ApedGlobal.ResizeControls place the children from
        /// the saved ratios.
        /// </summary>
        private void OnResize(System.Object sender, System.EventArgs e)
        {
            // find current bounds
            Rectangle r = this.Bounds;

            // Return if the bounds have not changed.  
            if (r.Height == m_prevBounds.Height && r.Width == m_prevBounds.Width)
                return;

			// Disallow shrinking the control below its original size.
			if (r.Height < m_initBounds.Height)
			{
				// Example: a height of 500 against an original 592 is set back to 592.
				// BoundsSpecified.Height makes SetBounds apply only the height, so the width is
				// left to the next check.
				this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
			}
			if (r.Width < m_initBounds.Width)
			{
				this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
			}

			
            // Save the previous bounds.
            m_prevBounds = this.Bounds;


            
            // Null only before SaveOrigBounds has filled the ratio arrays; then the resize skips
            // child layout and the repaint.
            if (controls != null)
            {
                // Move and size the controls.
                ApedGlobal.ResizeControls(this,
                    controls, controlIndexs, controlBounds,
                    controlLefts, controlWidths, controlRights,
                    controlTops, controlHeights, controlBottoms);  

                // Refresh the screen.
                this.Refresh();
            }
        }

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
            this.tabControlReactions = new System.Windows.Forms.TabControl();
            this.tabPageView = new System.Windows.Forms.TabPage();
            this.apedReactionsViewCtl1 = new BelneLia.APED.Controls.ApedReactionsViewCtl();
            this.tabPageEdit = new System.Windows.Forms.TabPage();
            this.apedReactionsEditCtl1 = new BelneLia.APED.Controls.Reactions.ApedReactionsEditCtl();
            this.tabControlReactions.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.tabPageEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlReactions
            // 
            this.tabControlReactions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlReactions.Controls.Add(this.tabPageView);
            this.tabControlReactions.Controls.Add(this.tabPageEdit);
            this.tabControlReactions.Location = new System.Drawing.Point(16, 16);
            this.tabControlReactions.Name = "tabControlReactions";
            this.tabControlReactions.SelectedIndex = 0;
            this.tabControlReactions.Size = new System.Drawing.Size(664, 568);
            this.tabControlReactions.TabIndex = 0;
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.apedReactionsViewCtl1);
            this.tabPageView.Location = new System.Drawing.Point(4, 22);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(656, 542);
            this.tabPageView.TabIndex = 0;
            this.tabPageView.Text = "View";
            // 
            // apedReactionsViewCtl1
            // 
            this.apedReactionsViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apedReactionsViewCtl1.Location = new System.Drawing.Point(16, 16);
            this.apedReactionsViewCtl1.Name = "apedReactionsViewCtl1";
            this.apedReactionsViewCtl1.Size = new System.Drawing.Size(624, 496);
            this.apedReactionsViewCtl1.TabControl = null;
            this.apedReactionsViewCtl1.TabIndex = 0;
            this.apedReactionsViewCtl1.Load += new System.EventHandler(this.apedReactionsViewCtl1_Load);
            this.apedReactionsViewCtl1.NewCompoundsAdded += new ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
            // 
            // tabPageEdit
            // 
            this.tabPageEdit.Controls.Add(this.apedReactionsEditCtl1);
            this.tabPageEdit.Location = new System.Drawing.Point(4, 22);
            this.tabPageEdit.Name = "tabPageEdit";
            this.tabPageEdit.Size = new System.Drawing.Size(656, 542);
            this.tabPageEdit.TabIndex = 1;
            this.tabPageEdit.Text = "Edit";
            // 
            // apedReactionsEditCtl1
            // 
            this.apedReactionsEditCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apedReactionsEditCtl1.Location = new System.Drawing.Point(14, 15);
            this.apedReactionsEditCtl1.Name = "apedReactionsEditCtl1";
            this.apedReactionsEditCtl1.Size = new System.Drawing.Size(624, 512);
            this.apedReactionsEditCtl1.TabIndex = 0;
            // 
            // ApedReactionsTabCtl
            // 
            this.Controls.Add(this.tabControlReactions);
            this.Name = "ApedReactionsTabCtl";
            this.Size = new System.Drawing.Size(696, 592);
            this.Resize += new System.EventHandler(this.OnResize);
            this.tabControlReactions.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.tabPageEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Relays the View control's event upward; the null check skips raising it when nothing is
        /// subscribed.
        /// </summary>
        private void OnCompoundsAdded(object sender, object compounds)
        {
            if (NewCompoundsAdded != null)
                NewCompoundsAdded(this, (object)compounds);
        }

        private void apedReactionsViewCtl1_Load(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Warns when the APED database holds changed reactions. Choosing No clears them; choosing
        /// Yes keeps them in AllChangedReactions for a later save, and nothing is written here. The
        /// value is assumed to be a SortedList, so any other type fails the cast.
        /// </summary>
        public void CheckAnyPendingChanges()
        {
            if (this.myApedDatabase.AllChangedReactions != null)
            {
                if (((SortedList)this.myApedDatabase.AllChangedReactions).Count > 0)
                {
                    string strMessage = "There are pending changes for reactions that have not been submitted to the database. Would you like to save the changes? \n \nSelect Yes to save the changes and Select No to lose the changes.";
                    // Yes is the default button, so pressing Enter keeps the pending changes.
                    DialogResult dialResult = MessageBox.Show (strMessage, "Pending Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (dialResult != DialogResult.Yes)
                    {
                        ((SortedList)this.myApedDatabase.AllChangedReactions).Clear();
                    }
                }


            }
        }

        /// <summary>
        /// Only repaints; it does not reload compounds or reactions.
        /// </summary>
        public void RefreshAll()
        {

            this.Refresh();
        }

        /// <summary>
        /// Captures both role values and detects the local-database case. It loads databanks if
        /// none are loaded and fetches each manager through an interface cast. Managers are fetched
        /// only while still null, so a later call with a different database keeps the managers from
        /// the first. apedDatabase is dereferenced at once and must not be null.
        /// </summary>
        public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
        {

            this.myDatabase = database;
            this.myApedDatabase = apedDatabase;
            myServerRole = myApedDatabase.ServerRole;
            myDatabaseRole = myApedDatabase.DatabaseRole;

            //Check if the opened database is SQL Server and it is a pipe database.
            if (this.myDatabase != null)
            {
                // All three substrings must be present and String.Contains is case-sensitive. A
                // source containing "pipe" and "tsql" but not "query" leaves mybLocalDB false.
                if (this.myDatabase.DataSource.Contains("pipe"))
                {
                    if (this.myDatabase.DataSource.Contains("tsql"))
                    {
                        if (this.myDatabase.DataSource.Contains("query"))
                        {
                            this.mybLocalDB = true;
                        }
                    }
                }
            }
            if (this.myApedDatabase.ApedDatabanks == null)
            {
                // The databank list is read back from ApedDatabanks after
                // ApedGlobal.GetAllDatabanks runs on the same object.
                ApedGlobal.GetAllDatabanks(this.myApedDatabase);
                this.myApedDatabanks = (ArrayList)this.myApedDatabase.ApedDatabanks;
            }

            // Each manager is set only if the database implements the matching interface;
            // otherwise it stays null.
            if (this.myCompoundManager == null)
            {
                ISupportsCompounds supportsCompounds = this.myDatabase as ISupportsCompounds;

                if (supportsCompounds != null)
                {
                    this.myCompoundManager = supportsCompounds.CompoundManager;
                }
            }
            if (this.myPropertyManager == null)
            {
                ISupportsProperties supportsProperties = this.myDatabase as ISupportsProperties;
                if (supportsProperties != null)
                {
                    this.myPropertyManager = supportsProperties.PropertyManager;
                }
            }
            if (this.myPropertyValueManager == null)
            {
                ISupportsPropertyValues supportsPropertyValues = this.myDatabase as ISupportsPropertyValues;
                if (supportsPropertyValues != null)
                {
                    this.myPropertyValueManager = supportsPropertyValues.PropertyValueManager;
                }
            }
            if (this.myReactionManager == null)
            {
                ISupportsReactions supportsReactions = this.myDatabase as ISupportsReactions;
                if (supportsReactions != null)
                {
                    this.myReactionManager = supportsReactions.ReactionManager;
                }
            }

            if (this.myIdentifier == null)
            {
                // Looks up the "NAME" identifier through a ref argument, which needs a non-null
                // compound manager.
                this.myCompoundManager.GetIdentifier("NAME", ref this.myIdentifier);
            }
        }
        
        /// <summary>
        /// Asserts a strong-name identity permission for the given public key under code access
        /// security while this method runs.
        /// </summary>
        [StrongNameIdentityPermissionAttribute(SecurityAction.Assert, PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
        public void SetWorkingCompounds(ICollection workingICompoundList)
        {
            // Define local variables
            ICollection Icol;

            // Each name list pairs an ArrayList that keeps first-seen order with a SortedList used
            // for duplicate checks and name lookup.
            ArrayList myCompoundNames = new ArrayList();
            SortedList myCompoundNameList = new SortedList();

            ArrayList myDatabankNames = new ArrayList();
            SortedList myDatabankNameList = new SortedList();

            ArrayList myFormulaNames = new ArrayList();
            SortedList myFormulaNameList = new SortedList();

            // Maps compound name to ICompound. Add throws if two working compounds share a
            // Compound2Name.
            SortedList cNameToICompound = new SortedList();
            int tab = tabControlReactions.SelectedIndex;
            // Data is reloaded when the View tab is selected, or when Edit is selected and
            // ApedGlobal.bCompounds is set; that flag is reset here. Otherwise only the
            // tab-removal checks below run.
            if ((tab == 0)||((tab == 1)&& ApedGlobal.bCompounds == true))
            {
                ApedGlobal.bCompounds = false;
                myWorkingICompounds = workingICompoundList;
                // Get the reactions associated with theses molecules
                    ArrayList myCompoundIndexList = new ArrayList();
                    ArrayList ReactionList = new ArrayList();
                    Icol = workingICompoundList;

                    ArrayList CompoundNames = new ArrayList();
                    foreach (ICompound o in Icol)
                    {
                        // Compound ids are passed as strings for the "CompoundIndex" query.
                        myCompoundIndexList.Add(o.Id.ToString());
                        CompoundNames.Add(o.Compound2Name );
                        cNameToICompound.Add(o.Compound2Name, o);
                    }
                        // Databases with Version 109 or above fetch reactions for all compounds in
                        // one call by index. Older ones are queried once per compound name.
                        double v109 = 109;
                        // Icol still holds the working compounds, so it is reset to keep a null
                        // result from being added as reactions.
                        Icol = null;
                        if (myDatabase.Version >= v109)
                        {
                            myReactionManager.GetCompoundsReactions(myCompoundIndexList, "CompoundIndex", null, ref Icol);
                            if (Icol != null)
                            {
                                ReactionList.AddRange(Icol);
                            }

                        }
                        else
                        {
                            foreach (string stg in CompoundNames)
                            {
                                // Reset before each query so a null result does not re-add the
                                // previous compound's reactions.
                                Icol = null;
                                ArrayList myCompoundList2 = new ArrayList();
                                myCompoundList2.Add(stg);
                                myReactionManager.GetCompoundsReactions(myCompoundList2, "CompoundName", null, ref Icol);
                                if (Icol != null)
                                {
                                    ReactionList.AddRange(Icol);
                                }
                            }
                        }


                        // For each reaction, synonyms that match a working compound are collected
                        // once, along with unique databank and reaction names. Two reactions from
                        // the same databank yield one databank entry.
                        foreach (ReactionObject rObj in ReactionList)
                        {
                            ArrayList synony = rObj.Synonyms;
                            foreach (string stg in synony)
                            {
                                // The SortedList indexer returns null for a synonym that is not a
                                // working compound, so such names are skipped.
                                ICompound oIComp = (ICompound)cNameToICompound[stg];
                                if(oIComp!= null)
                                    if (!myCompoundNameList.ContainsKey(stg))
                                    {
                                        myCompoundNames.Add(stg);
                                        myCompoundNameList.Add(stg, oIComp);
                                    }
                            }

                            if(!myDatabankNameList.ContainsKey(rObj.Databank.Name))
                            {
                                myDatabankNames.Add(rObj.Databank.Name);
                                myDatabankNameList.Add(rObj.Databank.Name, rObj.Databank);
                            }
                            if(!myFormulaNameList.ContainsKey(rObj.Name))
                            {
                                myFormulaNames.Add(rObj.Name);
                                myFormulaNameList.Add(rObj.Name, rObj);
                            }
                        }

                        // View receives only compounds that appear in at least one found reaction,
                        // plus their databanks.
                        this.apedReactionsViewCtl1.SetCompounds(myCompoundNames, myCompoundNameList, myDatabankNames, myDatabankNameList, null, null, null);
                        // The Edit tab is restored here if an earlier call removed it; the checks
                        // below may remove it again.
                        if (!tabControlReactions.TabPages.Contains(tabPageEdit))
                        {
                            tabControlReactions.TabPages.Add(tabPageEdit);
                        }
                        // Edit receives every working compound name, not only those found in
                        // reactions.
                        this.apedReactionsEditCtl1.SetCompoundsAndDatabanks(CompoundNames, cNameToICompound, myDatabankNameList);
            }
            // This check and the next two run whether or not the reload above ran. The Edit tab is
            // dropped for an empty compound list, missing Databanks, or any role other than admin;
            // for example, DatabaseRole 0 removes it.
            if ( workingICompoundList.Count == 0 && tabControlReactions.TabPages.Contains(tabPageEdit))
            {
                tabControlReactions.TabPages.Remove(tabPageEdit);
            }

            if(myApedDatabase.Databanks == null && tabControlReactions.TabPages.Contains(tabPageEdit))
            {
                tabControlReactions.TabPages.Remove(tabPageEdit);
            }
			if ( myApedDatabase.DatabaseRole != APED_ROLE_ADMIN && tabControlReactions.TabPages.Contains(tabPageEdit))
			{
				tabControlReactions.TabPages.Remove(tabPageEdit);
			}

            // Uses the index read before tabs were added or removed.
            ShowTabPage(tab);
        }

        /// <summary>
        /// Splits species by coefficient sign: non-positive ones go on the left with the sign
        /// flipped, positive ones on the right. Example: synonyms [A,B,C], coefficients [-1,-2,1]
        /// and a type outside the reversible four give "A + 2 B  ----&gt;  C".
        /// </summary>
        public string GetReactionEquation(ReactionObject rObj)
        {
            ArrayList synonyms = rObj.Synonyms;
            ArrayList coefs = rObj.Coefficients;
            ArrayList eqcons = rObj.EqConsts;
            ArrayList cNegative = new ArrayList();
            ArrayList cPositive = new ArrayList();
            ArrayList mNegative = new ArrayList();
            ArrayList mPositive = new ArrayList();
            for (int j = 0; j < synonyms.Count; j++)
            {
                // A zero coefficient lands on the left side, but its term prints no name or
                // number.
                if ((double)coefs[j] <= 0)
                {
                    cNegative.Add(synonyms[j]);
                    mNegative.Add(coefs[j]);
                }
                else
                {
                    cPositive.Add(synonyms[j]);
                    mPositive.Add(coefs[j]);
                }
            }
            string eq = "";
            double coef1 = 0;

            // coef1 is the last left-side coefficient. When it is zero, the " + " after the
            // second-to-last term is dropped because the last term prints nothing. Indexing needs
            // at least one non-positive coefficient.
            coef1 = (double)mNegative[mNegative.Count - 1];
            for (int j = 0; j < cNegative.Count; j++)
            {
                double mul = -1.0 * (double)mNegative[j];
                if (j == cNegative.Count - 1)
                {
                    if (mul != 0)
                    {
                        if (mul == 1)
                            eq = eq + (string)cNegative[j];
                        else
                            eq = eq + mul.ToString() + " " + (string)cNegative[j];
                    }
                    // For SALT reactions, every left-side species except water, compared
                    // case-insensitively, is marked "(S)".
                    if (rObj.Type == "SALT")
                    {
                        if (((string)cNegative[j]).ToLowerInvariant().CompareTo("h2o") != 0)
                            eq = eq + "(S)";
                    }

                }
                else
                {
                    if (mul != 0)
                    {
                        if (mul == 1)
                            eq = eq + (string)cNegative[j];
                        else
                            eq = eq + mul.ToString() + " " + (string)cNegative[j];
                    }
                    if (rObj.Type == "SALT")
                    {
                        if (((string)cNegative[j]).ToLowerInvariant().CompareTo("h2o") != 0)
                            eq = eq + "(S)";
                    }
                    if (mul != 0)
                    {
                        if (coef1 != 0 || j != cNegative.Count - 2)
                            eq = eq + " + ";
                    }
                }
            }

            string eqn = "";
            for (int j = 0; j < cPositive.Count; j++)
            {
                if (j == cPositive.Count - 1)
                {
                    // Right-side separators use two spaces on each side of "+", unlike the single
                    // spaces on the left.
                    if ((double)mPositive[j] == 1)
                        eqn = eqn + (string)cPositive[j];
                    else
                        eqn = eqn + mPositive[j].ToString() + " " + (string)cPositive[j];
                }

                else
                    if ((double)mPositive[j] == 1)
                    eqn = eqn + (string)cPositive[j] + "  +  ";
                else
                    eqn = eqn + mPositive[j].ToString() + " " + (string)cPositive[j] + "  +  ";
            }

            string Equation = eq;
            // These four types get the two-way arrow; every other type gets a one-way arrow.
            if (rObj.Type == "STOIC" || rObj.Type == "SALT" || rObj.Type == "WATER" || rObj.Type == "ICE")
                Equation = Equation + "  <---->  ";
            else
                Equation = Equation + "  ---->  ";
            Equation = Equation + eqn;
            return Equation;
        }
        /// <summary>
        /// Hands the reaction list straight to the Edit control.
        /// </summary>
        public void SetWorkingReactionsForEditCtl(ICollection workingReactions)
        {
            this.apedReactionsEditCtl1.SetWorkingReactions(workingReactions);
        }
        
        public IDatabase Database
        {
            get
            {
                return this.myDatabase;
            }
        }
        public IApedDatabase ApedDatabase
        {
            get
            {
                return this.myApedDatabase;
            }
        }
		/// <summary>
		/// Called by ShowTabPage when no working compounds are set; its body is empty.
		/// </summary>
		public void ActivateAddCompounds()
        {
        }

        /// <summary>
        /// Only index 0 does work: it sets up the View lists once compounds exist. Every index ends
        /// with a repaint.
        /// </summary>
        private void ShowTabPage(int index) 
        {
            if (index == 0)
            {
                if (this.myWorkingICompounds == null)
                    ActivateAddCompounds();
                else
                    this.apedReactionsViewCtl1.SetupListBoxs();
            }
            else
            {
            }

            this.Refresh();
        } 

        public IReactionManager ReactionManager
        {
            get
            {
                return this.myReactionManager;
            }
        }

        public ICompoundManager CompoundManager
        {
            get
            {
                return this.myCompoundManager;
            }
        }

        public bool UpdateRxns
        {
            get
            {
                return this.shouldUpdateRxns;
            }
            set
            {
                this.shouldUpdateRxns = value;
            }
        }

        private void apedReactionsEditCtl1_Load(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Delegates pending-change handling to the Edit control's IsAnyPendingChanges.
        /// </summary>
        public void SaveReactionChanges()
        {
            this.apedReactionsEditCtl1.IsAnyPendingChanges();
        }     


	}
}
