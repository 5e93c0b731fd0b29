/*
 * A user control that hosts a tab control with a View page and an Edit page for the property
 * values of pure compounds, and decides what each page shows. SetDatabase must run first: it
 * stores the database objects and gets the compound, property and property-value managers that the
 * later calls use. SetWorkingCompounds loads all unary property values into the view control and
 * gives the working compounds to the edit control. ShowTabPage runs on each tab switch; it reloads
 * data when flags on myApedDatabase ask for it, and for the Edit page it merges pending property
 * changes into EditedPureProperties. The control also records each child's proportions once and
 * keeps itself no smaller than its starting size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace BelneLia.APED.Controls
{
	//This Class has a TabControl that contains the Views for the Pure Compounds controls. 
    //The ApedPureTabCtl user control is a container for two other user controls: ApedPureViewCtl and ApedPureEditCtl
    
	public class ApedPureTabCtl : System.Windows.Forms.UserControl, IApedTabCtl
    {
        private System.Windows.Forms.TabControl tabControlPure;
        private System.Windows.Forms.TabPage tabPageView;
        private System.Windows.Forms.TabPage tabPageEdit;
        private ApedPureViewCtl apedPureViewCtl1;
        private ApedPureEditCtl apedPureEditCtl1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set only by SetDatabase; SetupPropertyValues, ShowTabPage and SetEditedProperties call
        /// into it, so those need SetDatabase to have run.
        /// </summary>
        IDatabase myDatabase = null;
        IApedDatabase myApedDatabase = null;
        /// <summary>
        /// Both roles stay -1 until SetDatabase copies them from myApedDatabase.
        /// </summary>
        int myServerRole = -1;
        int myDatabaseRole = -1;
        /// <summary>
        /// Stored by SetGateway and returned as is by CompoundPropertyGateway.
        /// </summary>
        ICompoundPropertyGateway myCompPropGateway = null;

        private bool myIsReadOnly = false;

        /// <summary>
        /// Obtained in SetDatabase by casting myDatabase to the matching supports interface; each
        /// stays null if the database does not implement that interface.
        /// </summary>
        ICompoundManager myCompoundManager;
        IPropertyManager myPropertyManager;
        IPropertyValueManager myPropertyValueManager;
        IIdentifier myIdentifier;
        /// <summary>
        /// Once true, ShowTabPage stops pushing databanks to the edit control for the life of this
        /// control.
        /// </summary>
        bool mybDatabanks;
        /// <summary>
        /// True once the edit control has been given the edited properties; the else branch of
        /// SetWorkingCompounds clears it so the next Edit visit pushes them again.
        /// </summary>
        bool mybEditProperties;
        ArrayList myApedDatabanks;

        /// <summary>
        /// Null means no compounds are chosen; ShowTabPage then puts the view into add-compounds
        /// mode instead of filling its list boxes.
        /// </summary>
        ICollection myWorkingICompounds = null;

        // Bounds when the control loaded
        Rectangle m_initBounds;
        /// <summary>
        /// Last size handled by OnResize, so a move without a size change does no relayout.
        /// </summary>
        Rectangle m_prevBounds;
        Control.ControlCollection controls;
        /// <summary>
        /// Both lists are keyed by each direct child's TabIndex, so those indexes must be unique or
        /// SortedList.Add throws.
        /// </summary>
        SortedList controlIndexs;
        SortedList controlBounds;
        /// <summary>
        /// Per-child fractions of this control's size, stored at the child's position i in Controls
        /// order.
        /// </summary>
        double[] controlLefts;
        double[] controlWidths;
        double[] controlRights;
        double[] controlTops;
        double[] controlHeights;
        double[] controlBottoms;
        /// <summary>
        /// Set in SetDatabase when the data source string contains all of "pipe", "tsql" and
        /// "query".
        /// </summary>
        bool mybLocalDB;
        /// <summary>
        /// Raised with this control as sender each time the view control raises its own
        /// NewCompoundsAdded.
        /// </summary>
        public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		public ApedPureTabCtl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // InitializeComponent has to run first so the proportions are taken from the designer
            // layout of 544 by 416.
            this.SaveOrigBounds();
            // Each child gets a reference back to this control.
            apedPureViewCtl1.TabControl = this;
            apedPureEditCtl1.TabControl = this;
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
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.tabControlPure = new System.Windows.Forms.TabControl();
			this.tabPageView = new System.Windows.Forms.TabPage();
			this.apedPureViewCtl1 = new ApedPureViewCtl();
			this.tabPageEdit = new System.Windows.Forms.TabPage();
            this.apedPureEditCtl1 = new ApedPureEditCtl();
			this.tabControlPure.SuspendLayout();
			this.tabPageView.SuspendLayout();
			this.tabPageEdit.SuspendLayout();

			this.SuspendLayout();

			// 
			// tabControlPure
			// 
			this.tabControlPure.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
						 | System.Windows.Forms.AnchorStyles.Right;

			this.tabControlPure.Controls.Add(this.tabPageView);
			this.tabControlPure.Controls.Add(this.tabPageEdit);
			this.tabControlPure.Location = new System.Drawing.Point(8, 8);
			this.tabControlPure.Name = "tabControlPure";
			this.tabControlPure.SelectedIndex = 0;
            this.tabControlPure.Size = new System.Drawing.Size(528, 400);
			this.tabControlPure.TabIndex = 0;
			this.tabControlPure.SelectedIndexChanged += new System.EventHandler(this.tabControlPure_SelectedIndexChanged);
			this.tabControlPure.Click += new System.EventHandler(this.tabControlPure_Click);
			this.tabControlPure.Leave += new System.EventHandler(this.tabControlPure_Leave);

			// 
			// tabPageView
			// 
			this.tabPageView.Controls.Add(this.apedPureViewCtl1);
			this.tabPageView.Location = new System.Drawing.Point(4, 25);
			this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(520, 371);
			this.tabPageView.TabIndex = 0;
			this.tabPageView.Text = "View";
			
			// 
			// apedPureViewCtl1
			// 
			this.apedPureViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right;
			this.apedPureViewCtl1.bSetup = false;
			this.apedPureViewCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPureViewCtl1.Name = "apedPureViewCtl1";
            this.apedPureViewCtl1.Size = new System.Drawing.Size(504, 357);
            this.apedPureViewCtl1.TabControl = null;
			this.apedPureViewCtl1.TabIndex = 0;
            this.apedPureViewCtl1.NewCompoundsAdded += new ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);

			this.apedPureViewCtl1.Load += new System.EventHandler(this.apedPureViewCtl1_Load);
			this.apedPureViewCtl1.Click += new System.EventHandler(this.apedPureViewCtl1_Click);
			this.apedPureViewCtl1.Leave += new System.EventHandler(this.apedPureViewCtl1_Leave);

			// 
			// tabPageEdit
			// 
            this.tabPageEdit.Controls.Add(this.apedPureEditCtl1);
			this.tabPageEdit.Location = new System.Drawing.Point(4, 25);
			this.tabPageEdit.Name = "tabPageEdit";
			this.tabPageEdit.Size = new System.Drawing.Size(192, 71);
			this.tabPageEdit.TabIndex = 1;
			this.tabPageEdit.Text = "Edit";

			// 
			// apedPureEditCtl1
			//
            this.apedPureEditCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
						 | System.Windows.Forms.AnchorStyles.Right;
            this.apedPureEditCtl1.bSetup = false;
            this.apedPureEditCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPureEditCtl1.Name = "apedPureEditCtl1";
            this.apedPureEditCtl1.Size = new System.Drawing.Size(176, 57);
            this.apedPureEditCtl1.TabControl = null;
            this.apedPureEditCtl1.TabIndex = 0;

			this.Controls.Add(this.tabControlPure);
			this.Name = "ApedPureTabCtl";
            this.Size = new System.Drawing.Size(544, 416);
			this.Leave += new System.EventHandler(this.ApedPureTabCtl_Leave);
            this.Resize += new System.EventHandler(this.OnResize);
			this.tabControlPure.ResumeLayout(false);
			this.tabPageView.ResumeLayout(false);
			this.tabPageEdit.ResumeLayout(false);

			this.ResumeLayout(false);
		}


		#endregion

        /// <summary>
        /// Asserts a strong-name identity permission, bound to the public key given here, on
        /// SetWorkingCompounds.
        /// </summary>
        [System.Security.Permissions.StrongNameIdentityPermissionAttribute
            (System.Security.Permissions.SecurityAction.Assert,
          PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
        
        public void SetWorkingCompounds(ICollection workingICompoundList)
        {
            int i = tabControlPure.SelectedIndex;
            // Compounds load when the View page is selected, or on the Edit page only while
            // ApedGlobal.bCompounds is set; the flag is cleared at once so a later call on the
            // Edit page takes the else branch.
            if ((i == 0) || (i == 1 && ApedGlobal.bCompounds))
            {
                ApedGlobal.bCompounds = false;
                myWorkingICompounds = workingICompoundList;
                this.SetupPropertyValues();
                // The Edit page may have been removed by ActivateAddCompounds or by the checks
                // below, so it is added back before the compounds go to it.
                if (!tabControlPure.TabPages.Contains(tabPageEdit))
                {
                    tabControlPure.TabPages.Add(tabPageEdit);
                }
                ArrayList compoundNames = new ArrayList();
                // Keyed by Compound1Name; two compounds with the same name make SortedList.Add
                // throw.
                SortedList compoundHash = new SortedList();
                foreach (ICompound compound in myWorkingICompounds)
                {
                    compoundNames.Add(compound.Compound1Name);
                    compoundHash.Add(compound.Compound1Name, compound);
                }
                apedPureEditCtl1.SetCompounds(compoundNames, compoundHash);
                apedPureEditCtl1.bSetup = true;
            }
            else
            {
                // With bAllChangedProperties set, the cached edited list is dropped so ShowTabPage
                // rebuilds it; otherwise only the edit control is told to take the properties
                // again.
                if (myApedDatabase.bAllChangedProperties)
                {
                    myApedDatabase.EditedPureProperties = null;
                }
                else
                {
                    mybEditProperties = false;
                }
            }

            /* 
             * If there are any compounds set but no databanks then remove the edit screen.
             */
             if ((myApedDatabase.Databanks == null) && (tabControlPure.TabPages.Contains(tabPageEdit)))
             {
                 // This runs after the branch above, so a page just added is removed again when no
                 // databanks are loaded.
                 tabControlPure.TabPages.Remove(tabPageEdit);
             }
            /* 
             * If the database is not what we want to work with then remove the edit screen.
             */
             if (myApedDatabase.DatabaseRole != 1
                 && tabControlPure.TabPages.Contains(tabPageEdit))
             {
                 // Editing is offered only when the database role is 1.
                 tabControlPure.TabPages.Remove(tabPageEdit);
             }

            // Refreshes the page at the index i that was read on entry.
            ShowTabPage(i);
        }

        /// <summary>
        /// Without a working set there is nothing to edit, so the compounds are cleared, the Edit
        /// page is hidden and the view switches to add mode.
        /// </summary>
        public void ActivateAddCompounds()
        {
            myWorkingICompounds = null;
            if (tabControlPure.TabPages.Contains(tabPageEdit))
            {
                tabControlPure.TabPages.Remove(tabPageEdit);
            }
            apedPureViewCtl1.ActivateAddCompounds();
        }

        /// <summary>
        /// Returns the collection passed to SetWorkingCompounds, or null after
        /// ActivateAddCompounds.
        /// </summary>
        public ICollection ExistingICompounds
        {
            get
            {
                return myWorkingICompounds;
            }
        }

        private void OnCompoundsAdded(object sender, object compounds)
        {
            if (NewCompoundsAdded != null)
                NewCompoundsAdded(this, compounds);
        }

        private void apedPureViewCtl1_Load(object sender, System.EventArgs e)
        {
        }

        private void apedPureViewCtl1_Click(object sender, System.EventArgs e)
        {

        }

        private void apedPureViewCtl1_Leave(object sender, System.EventArgs e)
        {
        }
        #region Resize handlers for RELATIVE, ANCHORED, and SCALED strategies.
        /// <summary>
        /// Records each direct child's edges as fractions of this control's size; for
        /// tabControlPure at (8,8) with size 528 by 400 inside 544 by 416, left = 8/544 ≈ 0.0147,
        /// width = 528/544 ≈ 0.9706, right = (544-8-528)/544 ≈ 0.0147, top = 8/416 ≈ 0.0192, height
        /// = 400/416 ≈ 0.9615.
        /// </summary>
        private void SaveOrigBounds()
        {
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            int thisWidth = this.Bounds.Width;
            int thisHeight = this.Bounds.Height;
            controlIndexs = new SortedList();
            controlBounds = new SortedList();
            // The arrays are sized to the child count at this moment, so they match only the
            // children present now.
            controls = Controls;
            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];
            int i = 0;
            foreach (Control c in controls)
            {
                int key = c.TabIndex;
                controlIndexs.Add(key, i);
                controlBounds.Add(key, c.Bounds);
                // The divisions are done in double, so a control with zero width or height would
                // give infinite or NaN fractions instead of throwing.
                controlLefts[i] = (double)c.Left / thisWidth;
                controlWidths[i] = (double)c.Width / thisWidth;
                controlRights[i] = (double)(thisWidth - c.Left - c.Width) / thisWidth;
                controlTops[i] = (double)c.Top / thisHeight;
                controlHeights[i] = (double)c.Height / thisHeight;
                controlBottoms[i] = (double)(thisHeight - c.Top - c.Height) / thisHeight;
                i++;
            } // for
        } // SaveOrigBounds


        /// <summary>
        /// Keeps the control at least its starting size and then lays the children out again from
        /// the saved fractions; for example, shrinking to 500 by 300 sets the height back to 416
        /// and the width back to 544.
        /// </summary>
        void OnResize(Object sender, EventArgs e)
        {
            Rectangle newBounds = this.Bounds;
            if (newBounds.Height != m_prevBounds.Height || newBounds.Width != m_prevBounds.Width)
            {
                if (newBounds.Height < m_initBounds.Height)
                {
                    // SetBounds raises Resize again, so this handler runs once more with the
                    // clamped size before the outer call continues.
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width,
                          m_initBounds.Height, BoundsSpecified.Height);
                }      // if

                if (newBounds.Width < m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width,
                          this.Bounds.Height, BoundsSpecified.Width);
                }      // if

                // Taken after any clamping, so the next event compares against the size actually
                // applied.
                m_prevBounds = this.Bounds;
                if (controls != null)
                {
                    // The fractions saved by SaveOrigBounds go to ApedGlobal.ResizeControls to
                    // place the children at the new size.
                    ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
                          controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                    // Only the grid on the visible page gets its columns resized; errors are
                    // swallowed so a grid problem never stops the resize.
                    int index = tabControlPure.SelectedIndex;
                    if (index == 0)
                    {
                        try
                        {
                            apedPureViewCtl1.SetGridCompareColumnWidth();
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            apedPureEditCtl1.SetGridColumnWidth();
                        }
                        catch { }
                    }
                    this.Refresh();
                }      // if
            }      // if
        }      // OnResize
        #endregion

        private void tabControlPure_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = tabControlPure.SelectedIndex;
            ShowTabPage(index);
        }


        /// <summary>
        /// Fetches all databanks, compounds, properties and values in one call with no filters,
        /// then fills the view control with name lists and name-keyed lookups.
        /// </summary>
        private void SetupPropertyValues()
        {
            ICollection databanks = null;
            ICollection props = null;
            ICollection propValues = null;
            ICollection allICompounds = null;
            try
            {
                myPropertyValueManager.GetAllUnaryPropertyValues(null, null, null, ref databanks, ref allICompounds, ref props, ref propValues);

            }
            catch (GatewayException ex)
            {
                // A gateway error with an empty message shows the text from
                // ApedGlobal.GatewayError as an error, and nothing if that text is empty too.
                if (ex.Message == "")
                {
                    string error = ApedGlobal.GatewayError();
                    if (error != "")
                        MessageBox.Show(error, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception e)
            {
                // Errors about a disposed object are not shown.
                if (!e.Message.Contains("Cannot access a disposed object"))
                {
                    MessageBox.Show(e.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            // When the fetch failed or returned no properties, the view goes to add-compounds mode
            // instead.
            if (props != null && props.Count > 0)
            {
                ArrayList compoundNames = new ArrayList();
                SortedList compoundHash = new SortedList();
                ArrayList databankNames = new ArrayList();
                SortedList databankHash = new SortedList();
                ArrayList propNames = new ArrayList();
                SortedList propHash = new SortedList();
                foreach (ICompound compound in allICompounds)
                {
                    compoundNames.Add(compound.Compound1Name);
                    // Compound, databank and property names are keys, so a duplicate name makes
                    // SortedList.Add throw.
                    compoundHash.Add(compound.Compound1Name, compound);
                }
                if (databanks != null && databanks.Count > 0)
                {
                    foreach (IDatabank databank in databanks)
                    {
                        databankNames.Add(databank.Name);
                        databankHash.Add(databank.Name, databank);
                    }
                }
                if (props != null && props.Count > 0)
                {
                    foreach (IProperty prop in props)
                    {
                        propNames.Add(prop.Name);
                        propHash.Add(prop.Name, prop);
                    }
                }

                apedPureViewCtl1.SetCompounds(compoundNames, compoundHash, databankNames, databankHash, propNames, propHash, propValues);
                apedPureViewCtl1.bSetup = true;
            }
            else
            {
                apedPureViewCtl1.ActivateAddCompounds();
            }

        }

        /// <summary>
        /// Index 0 prepares the View page and index 1 the Edit page; any other index, such as -1
        /// with no selection, only repaints.
        /// </summary>
        private void ShowTabPage(int index)
        {
            if (index == 0)
            {
                // The flag is cleared before reloading so a request for fresh property values is
                // served once.
                if (myApedDatabase.bPropertyValues)
                {
                    myApedDatabase.bPropertyValues = false;
                    SetupPropertyValues();
                }
                ApedGlobal.bEdit = false;
                try
                {
                    apedPureViewCtl1.SetGridCompareColumnWidth();
                }
                catch { }
                if (myWorkingICompounds == null)
                {
                    this.ActivateAddCompounds();
                }
                else
                {
                    apedPureViewCtl1.SetupListBoxs();
				}
            }
            else if (index == 1)
            {
                // ApedGlobal.bEdit shows which page is active: true here, false for View.
                ApedGlobal.bEdit = true;
                try
                {
                    apedPureEditCtl1.SetGridColumnWidth();
                }
                catch { }
                // The list is rebuilt when nothing is cached or all changed properties are
                // flagged; otherwise the cached list is pushed again only if mybEditProperties was
                // cleared.
                if (myApedDatabase.EditedPureProperties == null || myApedDatabase.bAllChangedProperties)
                {
                    SetEditedProperties();
                    apedPureEditCtl1.SetEditedProperties();
                    mybEditProperties = true;
                }
                else if (!mybEditProperties)
                {
                    apedPureEditCtl1.SetEditedProperties();
                    mybEditProperties = true;
                }
                // Databanks are fetched only when myApedDatabase.bDatabanks asks for it, and are
                // pushed to the edit control once.
                if (!mybDatabanks)
                {
                    if (myApedDatabase.bDatabanks)
                    {
                        ApedUtils.GetAllDatabanks(myDatabase, myApedDatabase);
                    }
                    apedPureEditCtl1.SetDatabanks();
                    mybDatabanks = true;
                }
                apedPureEditCtl1.SetupComboBoxs();
            }
            this.Refresh();
        }

        private void tabControlPure_Click(object sender, System.EventArgs e)
        {

        }

        private void tabControlPure_Leave(object sender, System.EventArgs e)
        {
        }

        public void RefreshAll()
        {
            this.Refresh();
        }

        /// <summary>
        /// Builds the list of unary properties for the Edit page and stores it in
        /// EditedPureProperties, first reloading identifiers and properties when they are missing
        /// or flagged as changed.
        /// </summary>
        private void SetEditedProperties()
        {
            if (myApedDatabase.PropertiesAndParameters == null || myApedDatabase.bProperties == true)
            {
                // Both caches are cleared before the reload, and the two flags are reset after it
                // so the next call does not reload again.
                myApedDatabase.GlobalProperties = null;
                myApedDatabase.PropertiesAndParameters = null;
                ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
                ApedUtils.GetAllProperties(myDatabase, myApedDatabase);
                myApedDatabase.bGlobals = false;
                myApedDatabase.bProperties = false;
            }
            SortedList changedApedProperties;
            if (myApedDatabase.EditedPureProperties != null)
            {
                // The cached SortedList is changed in place, so the merge below updates the object
                // held by myApedDatabase.
                changedApedProperties = (SortedList)myApedDatabase.EditedPureProperties;
            }
            else
            {
                // With nothing cached, the list starts as a copy of the UnaryProperties values
                // keyed by name.
                changedApedProperties = new SortedList();
                if (myApedDatabase.UnaryProperties != null)
                {
                    SortedList nonStandardTempVarHash = (SortedList)myApedDatabase.UnaryProperties;
                    if (nonStandardTempVarHash.Count > 0)
                    {
                        foreach (IApedProperty prop in nonStandardTempVarHash.Values)
                        {
                            changedApedProperties.Add(prop.Name, prop);
                        }
                    }
                }
            }
            // ApedDatabase returns myApedDatabase, so this reads the same object as the lines
            // above.
            if (this.ApedDatabase.AllChangedProperties != null)
            {
                SortedList changePropHash = (SortedList)this.ApedDatabase.AllChangedProperties;
                if (changePropHash.Count > 0)
                {
                    // Only pending property changes that are neither identifiers nor globals are
                    // merged. Add and Change insert or replace Unary properties by name.
                    // Remove deletes the name whatever its interaction type.
                    foreach (IApedPropertyChange c in changePropHash.Values)
                    {
                        if (c.Type == ApedPropertyChangeType.Property)
                        {
                            IApedProperty prop = (IApedProperty)c.Value;
                            if (!prop.bIdentifier && !prop.bGlobal)
                            {
                                if (prop.bProperty == ApedChangeType.Add || prop.bProperty == ApedChangeType.Change)
                                {
                                    if (prop.InteractionType == ApedInteractionType.Unary)
                                    {
                                        if (changedApedProperties.ContainsKey(prop.Name))
                                        {
                                            int index = changedApedProperties.IndexOfKey(prop.Name);
                                            // SetByIndex swaps the stored property and keeps the
                                            // name key and its sort position.
                                            changedApedProperties.SetByIndex(index, prop);
                                        }
                                        else
                                        {
                                            changedApedProperties.Add(prop.Name, prop);
                                        }
                                    }
                                }
                                else if (prop.bProperty == ApedChangeType.Remove)
                                {
                                    if (changedApedProperties.ContainsKey(prop.Name))
                                    {
                                        changedApedProperties.Remove(prop.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // An empty result is not stored; if EditedPureProperties was null it stays null, so
            // the next Edit visit rebuilds it.
            if (changedApedProperties.Count > 0)
            {
                myApedDatabase.EditedPureProperties = changedApedProperties;
            }
        }

        /// <summary>
        /// Before leaving the Edit page, asks whether to save pending changes: Yes saves them to
        /// the database objects and No discards them.
        /// </summary>
        public void CheckAnyPendingChanges()
        {
            int index = tabControlPure.SelectedIndex;
            if (index == 1 && apedPureEditCtl1.IsAnyPendingChanges())
            {
                string message = "There are pending changes for pure properties that have not been submitted to the database. Would you like to save the changes? \n \nSelect Yes to save the changes and Select No to lose the changes.";
                DialogResult result = MessageBox.Show(message, "Pending Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    apedPureEditCtl1.OnSaveChangedPropertiesToApedDatabase();
                }
                else
                {
                    apedPureEditCtl1.OnCancelChangedApedProperties();
                }
            }
            // With the Edit page selected, ShowTabPage sets ApedGlobal.bEdit to true, and the next
            // line sets it back to false.
            this.ShowTabPage(index);
            ApedGlobal.bEdit = false;
                
        }

        public void ReleaseExcel()
        {
            apedPureViewCtl1.ReleaseExcel();
        }

        #region IApedIde Members

        /// <summary>
        /// The list taken from myApedDatabase in SetDatabase; null before that call.
        /// </summary>
        public ArrayList ApedDatabanks
        {
            get
            {
                return myApedDatabanks;
            }
        }

        /// <summary>
        /// Stores the database objects and copies their roles, loads databanks if none are loaded,
        /// and gets each manager only if it is still null.
        /// </summary>
        public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
        {
            myDatabase = database;
            myApedDatabase = apedDatabase;
            myServerRole = myApedDatabase.ServerRole;
            myDatabaseRole = myApedDatabase.DatabaseRole;
            // Contains is case-sensitive, so all three substrings must match exactly.
            if (myDatabase != null && myDatabase.DataSource.Contains("pipe")
                && myDatabase.DataSource.Contains("tsql") && myDatabase.DataSource.Contains("query"))
            {
                mybLocalDB = true;
            }
            if (myApedDatabase.ApedDatabanks == null)
            {
                ApedSharedMethods.GetAllDatabanks(myApedDatabase);
            }
            myApedDatabanks = (ArrayList)myApedDatabase.ApedDatabanks;

            // Because of these null checks, a later call with a different database keeps the
            // managers from the first call.
            if (myCompoundManager == null)
            {
                ISupportsCompounds supportsCompounds;
                supportsCompounds = myDatabase as ISupportsCompounds;
                if (supportsCompounds != null)
                {
                    myCompoundManager = supportsCompounds.CompoundManager;
                }
            }
            if (myPropertyManager == null)
            {
                ISupportsProperties supportsProperties;
                supportsProperties = myDatabase as ISupportsProperties;
                if (supportsProperties != null)
                {
                    myPropertyManager = supportsProperties.PropertyManager;
                }
            }
            if (myPropertyValueManager == null)
            {
                ISupportsPropertyValues supportsPropertyValues;
                supportsPropertyValues = myDatabase as ISupportsPropertyValues;
                if (supportsPropertyValues != null)
                {
                    myPropertyValueManager = supportsPropertyValues.PropertyValueManager;
                }
            }
            if (myIdentifier == null)
            {
                // Needs myCompoundManager, so the database must implement ISupportsCompounds the
                // first time this runs; the "NAME" identifier is fetched once and kept.
                myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
            }
        }

        /// <summary>
        /// Choosing a databank has no effect on this control; Databank always returns null.
        /// </summary>
        public void SetDatabank(IDatabank databank)
        {
        }

        public void SetGateway(ICompoundPropertyGateway compPropGateway)
        {
            myCompPropGateway = compPropGateway;
        }

        public bool IsReadOnly
        {
            get
            {
                return myIsReadOnly;
            }
            set
            {
                myIsReadOnly = value;
            }
        }

        #endregion

        #region IApedIde Public Accessors

        /// <summary>
        /// These accessors return what SetDatabase and SetGateway stored, and so return null before
        /// those calls.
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

        public IDatabank Databank
        {
            get
            {
                return null;
            }
        }

        public ICompoundPropertyGateway CompoundPropertyGateway
        {
            get
            {
                return myCompPropGateway;
            }
        }

		public ICompoundManager CompoundManager
		{
			get
			{
				return myCompoundManager;
			}
		}

		public IPropertyManager PropertyManager
		{
			get
			{
				return myPropertyManager;
			}
		}

		public IPropertyValueManager PropertyValueManager
		{
			get
			{
				return myPropertyValueManager;
			}
		}

        #endregion

		private void ApedPureTabCtl_Leave(object sender, System.EventArgs e)
		{
		}
	}
}
