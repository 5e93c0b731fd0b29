/*
 * Wraps an ApedPureDataViewCtl on a single View tab and feeds it compound and property data from a
 * database. Callers first supply the database, which yields the compound, property and
 * property-value managers, and then the databank and optionally a gateway. They then call
 * SetWorkingCompounds, which queries unary property values for that databank and either loads the
 * view's lists or switches the view into add-compounds mode. On resize the control refuses to
 * shrink below its initial size, rescales its direct children from ratios cached at construction,
 * and recomputes the view's grid column widths. The view's NewCompoundsAdded event is re-raised
 * from this control.
 */
namespace BelneLia.APED.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using System.Security.Permissions;

    public class ApedPureDataTabCtl : UserControl, IApedTabCtl
    {
        private TabControl tabControlPure;
        private TabPage tabPageView;
        private ApedPureDataViewCtl apedPureDataViewCtl1;
        private Container components;
        private IDatabase myDatabase;
        private IApedDatabase myApedDatabase;
        private ICompoundPropertyGateway myCompPropGateway;
        private TabPage tabPageEdit;
        private bool myIsReadOnly;
        /// <summary>
        /// These managers are filled from the database only while still null, so the first database
        /// given to SetDatabase that supports each interface supplies them.
        /// </summary>
        private ICompoundManager myCompoundManager;
        private IPropertyManager myPropertyManager;
        private IPropertyValueManager myPropertyValueManager;
        private IIdentifier myIdentifier;
        private IDatabank myDatabank;
        /// <summary>
        /// Holds the collection last passed to SetWorkingCompounds and is returned unchanged by
        /// ExistingICompounds; it is null before the first call.
        /// </summary>
        private ICollection myWorkingICompounds;

        // Caching Initial Size of this control
        private System.Drawing.Rectangle m_initBounds;
        // Caching Previous Size of this control
        private System.Drawing.Rectangle m_prevBounds;
        // Keeping track of child controls
        private Control.ControlCollection controls;
        // Keeping track of control tab indexes
        private SortedList controlIndexs;
        // Keeping track of control bounds
        private SortedList controlBounds;
        // Shortest distance, left edge of parent to left edge of control
        private double[] controlLefts;
        // Control widths
        private double[] controlWidths;
        // Shortest distance, right edge of control to right edge of parent
        private double[] controlRights;
        // Shortest distance, top edge of parent to top edge of control
        private double[] controlTops;
        // Control heights
        private double[] controlHeights;
        // Shortest distance, bottom edge of control to bottom edge of parent
        private double[] controlBottoms;
        /// <summary>
        /// Re-raised from the view's own NewCompoundsAdded, with this control as sender.
        /// </summary>
        public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        // Save original sizes and locations of controls
        private void SaveOrigBounds()
        {
            // Get and cache Initial Size
            m_initBounds = this.Bounds;
            // At Design time, We assume that Initial size == Current size 
            m_prevBounds = m_initBounds;

            // Intialize Data Structure
            controlIndexs = new SortedList();
            // Child entries are keyed by TabIndex, so duplicate tab indexes among the direct
            // children make SortedList.Add throw an ArgumentException.
            controlBounds = new SortedList();
            controls = Controls;
            controlLefts   = new double[controls.Count];
            controlWidths  = new double[controls.Count];
            controlRights  = new double[controls.Count];
            controlTops    = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];

            // Store parent width & height
            int width = Bounds.Width;
            int height = Bounds.Height;
            int index = 0;

            // Save original bounds and tabIndexes
            foreach (Control aControl in controls)
            {
                int tabIndex = aControl.TabIndex;
                controlIndexs.Add(tabIndex, index);
                controlBounds.Add(tabIndex, aControl.Bounds);

                // Calculate values for Left, Width, Right, Top, Height & Bottom for each control
                controlLefts[index]   = (double) aControl.Left / (double) width;
                // For tabControlPure at 8,8 and 528 by 400 in the 544 by 416 parent, this gives
                // width 528/544 ≈ 0.971 between left and right margins of 8/544 ≈ 0.015, and
                // height 400/416 ≈ 0.962.
                controlWidths[index]  = (double) aControl.Width / (double) width;
                controlRights[index]  = (double) (width - aControl.Left - aControl.Width) / (double) width;
                controlTops[index]    = (double) aControl.Top / (double) height;
                controlHeights[index] = (double) aControl.Height / (double) height;
                controlBottoms[index] = (double) (height - aControl.Top - aControl.Height) / (double) height;

                index ++;
            }
        }

        // Reposition and resize controls after the form is resized
        private void OnResize(object sender, EventArgs e)
        {
            // rect holds the size from before any clamping, so the tests below judge the size the
            // control was resized to.
            System.Drawing.Rectangle rect = this.Bounds;
            // Work is done only when the width or height differs from the last handled size.
            if (rect.Height != m_prevBounds.Height || rect.Width != m_prevBounds.Width)
            {
                // The initial size acts as a minimum: each dimension that fell below it is set
                // back, so a resize to 500 by 300 ends at 544 by 416.
                if (rect.Height < m_initBounds.Height)
                {
                    this.SetBounds(
                        this.Bounds.Left, this.Bounds.Top, 
                        this.Bounds.Width, m_initBounds.Height, 
                        BoundsSpecified.Height);
                }
                // BoundsSpecified.Width changes only the width, so the height restored above is
                // kept.
                if (rect.Width < m_initBounds.Width)
                {
                    this.SetBounds(
                        this.Bounds.Left, this.Bounds.Top, 
                        m_initBounds.Width, this.Bounds.Height, 
                        BoundsSpecified.Width);
                }

                // Recording the bounds after clamping makes the next event compare against the
                // size that was actually applied.
                m_prevBounds = this.Bounds;
                if (controls != null)
                {
                    // Walk through the sorted list of controls and set their height & width& Location
                    ApedGlobal.ResizeControls(this, controls,
                        controlIndexs, controlBounds,
                        controlLefts, controlWidths, controlRights,
                        controlTops, controlHeights, controlBottoms);
                    // The grid width updates are called after ResizeControls so that they run
                    // against the rescaled view.
                    apedPureDataViewCtl1.SetGridColumnWidth();
                    apedPureDataViewCtl1.SetGridCompareColumnWidth();
                    this.Refresh();
                }

            }
        }

        public ApedPureDataTabCtl()
        {
            InitializeComponent();
            SaveOrigBounds();

            // Gives the view a reference back to this control once layout and the bounds cache are
            // complete.
            apedPureDataViewCtl1.TabControl = this;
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
            base.Dispose( disposing );
        }

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
        {
            this.tabControlPure = new System.Windows.Forms.TabControl();
            this.tabPageView = new System.Windows.Forms.TabPage();
            this.apedPureDataViewCtl1 = new BelneLia.APED.Controls.ApedPureDataViewCtl();
            this.tabControlPure.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlPure
            // 
            this.tabControlPure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlPure.Controls.Add(this.tabPageView);
            this.tabControlPure.Location = new System.Drawing.Point(8, 8);
            this.tabControlPure.Name = "tabControlPure";
            this.tabControlPure.SelectedIndex = 0;
            this.tabControlPure.Size = new System.Drawing.Size(528, 400);
            this.tabControlPure.TabIndex = 0;
            this.tabControlPure.Click += new System.EventHandler(this.tabControlPure_Click);
            this.tabControlPure.Leave += new System.EventHandler(this.tabControlPure_Leave);
            this.tabControlPure.SelectedIndexChanged += new System.EventHandler(this.tabControlPure_SelectedIndexChanged);
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.apedPureDataViewCtl1);
            this.tabPageView.Location = new System.Drawing.Point(4, 22);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(520, 374);
            this.tabPageView.TabIndex = 0;
            this.tabPageView.Text = "View";
            // 
            // apedPureDataViewCtl1
            // 
            this.apedPureDataViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apedPureDataViewCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedPureDataViewCtl1.Name = "apedPureDataViewCtl1";
            this.apedPureDataViewCtl1.Size = new System.Drawing.Size(504, 360);
            this.apedPureDataViewCtl1.TabIndex = 0;
            this.apedPureDataViewCtl1.Click += new System.EventHandler(this.apedPureDataViewCtl1_Click);
            this.apedPureDataViewCtl1.Load += new System.EventHandler(this.apedPureDataViewCtl1_Load);
            this.apedPureDataViewCtl1.Leave += new System.EventHandler(this.apedPureDataViewCtl1_Leave);
            this.apedPureDataViewCtl1.NewCompoundsAdded += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
            // 
            // ApedPureDataTabCtl
            // 
            this.Controls.Add(this.tabControlPure);
            this.Name = "ApedPureDataTabCtl";
            this.Size = new System.Drawing.Size(544, 416);
            this.Resize += new System.EventHandler(this.OnResize);
            this.tabControlPure.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        [StrongNameIdentityPermissionAttribute(SecurityAction.Assert,
            PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee5" +
                "8866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d" +
                "768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e" +
                "90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec" +
                "5faba821540af")]
        public void SetWorkingCompounds(ICollection workingICompoundList)
        {
            // Precondition: SetDatabase must have supplied a property-value manager; otherwise the
            // query below throws and the general catch reports it.
            myWorkingICompounds = workingICompoundList;
            ICollection propList = null;
            ICollection propNamesList2 = null;
            ICollection unitsList = null;
            ArrayList dbankString = new ArrayList();

            // Without a databank, the list passed to the query is empty.
            if(myDatabank != null)
                dbankString.Add(myDatabank);
            
            ICollection iCompoundList = null;

            try
            {
                // Results arrive through the ref arguments; if the call throws, any output it had
                // not yet set stays null.
                myPropertyValueManager.GetAllUnaryPropertyValues(dbankString, null, null, ref propList, ref iCompoundList, ref propNamesList2, 
                    ref unitsList);
            }
            catch (GatewayException gatewayException)
            {
                // A gateway exception with an empty message is replaced by the text from
                // ApedGlobal.GatewayError, which is shown as an error only if it is non-empty; any
                // other gateway message is shown as a warning.
                if (gatewayException.Message == "")
                {
                    string errorMessage = ApedGlobal.GatewayError();

                    if (errorMessage != "")
                           MessageBox.Show(errorMessage, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                else
                {
                    MessageBox.Show(gatewayException.Message, "APED",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception setWorkingException)
            {
                // Non-gateway failures whose message mentions a disposed object are not shown, and
                // every other one is reported as a warning; execution then continues with whatever
                // outputs were set.
                if (!setWorkingException.Message.Contains("Cannot access a disposed object"))
                    MessageBox.Show(setWorkingException.Message, "Aped",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            
            // Only a non-empty property-name list loads the view; a null list, including one left
            // null by a failed query, leads to ActivateAddCompounds.
            if (propNamesList2 != null && propNamesList2.Count > 0)
            {
                // create array of compound names
                ArrayList compoundNameArray = new ArrayList();
                SortedList compoundPropertySortedList = new SortedList();

                ArrayList propertyNameArray = new ArrayList();
                SortedList chemPropSortedList = new SortedList();

                // Compound and property names key sorted lists, so a repeated name makes
                // SortedList.Add throw an ArgumentException that is not caught in this method.
                foreach (ICompound plate in iCompoundList)
                {
                    compoundNameArray.Add(plate.Compound1Name);
                    compoundPropertySortedList.Add(plate.Compound1Name, plate);
                }

                if (propNamesList2 != null && propNamesList2.Count > 0)
                {
                    foreach (IProperty prop in propNamesList2)
                    {
                        propertyNameArray.Add(prop.Name);
                        chemPropSortedList.Add(prop.Name,prop);
                    }
                }

                // The view receives each name list in the order the query returned it, plus
                // name-keyed lookups of the full objects, the databank and the units list from the
                // query.
                apedPureDataViewCtl1.SetCompounds(compoundNameArray, compoundPropertySortedList,
                    propertyNameArray, chemPropSortedList, myDatabank, unitsList);
                
                apedPureDataViewCtl1.bSetup = true;
                apedPureDataViewCtl1.SetupListBoxs();
            }
            else
                // no compound common to current databank, enable 'Add Compounds'
                ActivateAddCompounds();
        }

        // Activate 'Add Compounds' in current pure data view
        public void ActivateAddCompounds()
        {
            // Switches the view into add mode and then passes it the current databank, which is
            // still null if SetDatabank has not been called.
            apedPureDataViewCtl1.ActivateAddCompounds();
            apedPureDataViewCtl1.SetDatabank(myDatabank);
        }

        // get collection of compounds supplied for this databank
        public ICollection ExistingICompounds
        {
            get
            {
                return myWorkingICompounds;
            }
        }

        // release excel objects
        public void ReleaseExcel()
        {
            apedPureDataViewCtl1.ReleaseExcel();
        }

        private void OnCompoundsAdded(object sender, object compounds)
        {
            // The null check skips raising the event when nothing has subscribed; the compounds
            // object is passed through unchanged.
            if (NewCompoundsAdded != null)
                NewCompoundsAdded(this, compounds);
        }

        private void apedPureDataViewCtl1_Load(object sender, System.EventArgs e)
        {
        }

        private void apedPureDataViewCtl1_Click(object sender, System.EventArgs e)
        {
        }

        private void apedPureDataViewCtl1_Leave(object sender, System.EventArgs e)
        {
        }

        private void tabControlPure_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // change in index signals change in display, update widths
            int index = tabControlPure.SelectedIndex;
            // Index 0 is the View tab, the only page added by InitializeComponent; selecting it
            // recomputes the grid widths and the list boxes.
            if (index == 0)
            {
                apedPureDataViewCtl1.SetGridColumnWidth();
                apedPureDataViewCtl1.SetGridCompareColumnWidth();
                apedPureDataViewCtl1.SetupListBoxs();
            }
            this.Refresh();
        }

        private void tabControlPure_Click(object sender, System.EventArgs e)
        {
        }

        private void tabControlPure_Leave(object sender, System.EventArgs e)
        {
        }

        public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
        {
            myDatabase = database;
            myApedDatabase = apedDatabase;
            
            // Each manager is taken only when its field is still null and the database implements
            // the matching interface, so a later call with a different database keeps the earlier
            // managers.
            if (myCompoundManager == null && 
                                    myDatabase is ISupportsCompounds)
                myCompoundManager = ((ISupportsCompounds)myDatabase).CompoundManager;

            if (myPropertyManager == null && 
                                    myDatabase is ISupportsProperties)
                myPropertyManager = ((ISupportsProperties)myDatabase).PropertyManager;

            if (myPropertyValueManager == null && 
                                myDatabase is ISupportsPropertyValues)
                myPropertyValueManager = ((ISupportsPropertyValues)myDatabase).PropertyValueManager;

            // Looks up the NAME identifier once; myCompoundManager is used here without a null
            // check, so the first call needs a database that implements ISupportsCompounds.
            if (myIdentifier == null)
                myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
        }

        public void SetDatabank(IDatabank databank)
        {
            // SetWorkingCompounds and ActivateAddCompounds both read this value, so set it before
            // calling them.
            myDatabank = databank;
        }

        public void SetGateway(ICompoundPropertyGateway compPropGateway)
        {
            // The gateway is only stored here and exposed through CompoundPropertyGateway.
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

        /// <summary>
        /// These getters expose the stored database, databank and gateway, and the managers derived
        /// in SetDatabase.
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
                return myDatabank;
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

    }
}
