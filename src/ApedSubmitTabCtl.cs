/*
 * Hosts six submission pages in one TabControl and decides which of them are shown. SetDatabase
 * reads the pending property changes and reactions from an IApedDatabase. It sorts each property
 * change into one of five group lists (General, Pure, Binary, Ternary, Pair) and keeps the
 * reaction list as it is. It then adds or removes each tab page according to whether its list has
 * entries. ShowIndexPage passes one list to the matching child control, chosen by the page's
 * header text; it runs at the end of SetDatabase and whenever the selected tab changes.
 */
using System;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    public class ApedSubmitTabCtl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pages with no entries are removed from TabPages rather than hidden, and TabPages.Add
        /// appends to the end. A page that is removed and later added therefore comes back after
        /// the pages still present: if Pure and Binary stay and General returns, the order becomes
        /// Pure, Binary, General.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlSubmit;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPagePure;
        private System.Windows.Forms.TabPage tabPageBinary;
        private System.Windows.Forms.TabPage tabPageTernary;
        private System.Windows.Forms.TabPage tabPagePair;
        private System.Windows.Forms.TabPage tabPageReactions;
        private BelneLia.APED.Controls.ApedSubmitGeneralCtl apedSubmitGeneralCtl1;
        private BelneLia.APED.Controls.ApedSubmitPureCtl apedSubmitPureCtl1;
        private BelneLia.APED.Controls.ApedSubmitBinaryCtl apedSubmitBinaryCtl1;
        private BelneLia.APED.Controls.ApedSubmitTernaryCtl apedSubmitTernaryCtl1;
        private BelneLia.APED.Controls.ApedSubmitPairCtl apedSubmitPairCtl1;
        private BelneLia.APED.Controls.ApedSubmitReactionsCtl apedSubmitReactionsCtl1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Both database fields are null until SetDatabase runs and are exposed read-only through
        /// Database and ApedDatabase.
        /// </summary>
        private IDatabase myDatabase = null;
        private IApedDatabase myApedDatabase = null;
        /// <summary>
        /// Refers to the database's own list, not a copy. It is assigned only when that list is
        /// non-empty, so after a call that finds no changes it still points at the last non-empty
        /// list.
        /// </summary>
        private System.Collections.SortedList myAllChangedProperties = null;
        /// <summary>
        /// The five group lists are created once and cleared in place by SetDatabase. A child
        /// control that kept a reference from ShowIndexPage therefore sees the new contents after
        /// the next call. Each entry uses the same key and the same change object as in the full
        /// list.
        /// </summary>
        private System.Collections.SortedList myChangedGeneralProperties = new System.Collections.SortedList();
        private System.Collections.SortedList myChangedPurePropertyValues = new System.Collections.SortedList();
        private System.Collections.SortedList myChangedBinaryParameterValues = new System.Collections.SortedList();
        private System.Collections.SortedList myChangedTernaryParameterValues = new System.Collections.SortedList();
        private System.Collections.SortedList myChangedPairParameterValues = new System.Collections.SortedList();
        /// <summary>
        /// Starts as an empty list so the tab logic can read Count before any reactions are
        /// supplied. SetDatabase replaces it on every call.
        /// </summary>
        private System.Collections.SortedList myChangedReactions = new System.Collections.SortedList();

        public ApedSubmitTabCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The child controls exist only after InitializeComponent has run, so these back
            // references must be set after it.
            apedSubmitGeneralCtl1.TabControl = this;
            apedSubmitPureCtl1.TabControl = this;
            apedSubmitBinaryCtl1.TabControl = this;
            apedSubmitTernaryCtl1.TabControl = this;
            apedSubmitPairCtl1.TabControl = this;
            apedSubmitReactionsCtl1.TabControl = this;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal releases the component container; base.Dispose then handles
            // the control itself and its child controls.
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
            this.tabControlSubmit = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPagePure = new System.Windows.Forms.TabPage();
            this.tabPageBinary = new System.Windows.Forms.TabPage();
            this.tabPageTernary = new System.Windows.Forms.TabPage();
            this.tabPagePair = new System.Windows.Forms.TabPage();
            this.tabPageReactions = new System.Windows.Forms.TabPage();
            this.apedSubmitGeneralCtl1 = new BelneLia.APED.Controls.ApedSubmitGeneralCtl();
            this.apedSubmitPureCtl1 = new BelneLia.APED.Controls.ApedSubmitPureCtl();
            this.apedSubmitBinaryCtl1 = new BelneLia.APED.Controls.ApedSubmitBinaryCtl();
            this.apedSubmitTernaryCtl1 = new BelneLia.APED.Controls.ApedSubmitTernaryCtl();
            this.apedSubmitPairCtl1 = new BelneLia.APED.Controls.ApedSubmitPairCtl();
            this.apedSubmitReactionsCtl1 = new BelneLia.APED.Controls.ApedSubmitReactionsCtl();
            this.tabControlSubmit.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPagePure.SuspendLayout();
            this.tabPageBinary.SuspendLayout();
            this.tabPageTernary.SuspendLayout();
            this.tabPagePair.SuspendLayout();
            this.tabPageReactions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlSubmit
            // 
            this.tabControlSubmit.Controls.Add(this.tabPageGeneral);
            this.tabControlSubmit.Controls.Add(this.tabPagePure);
            this.tabControlSubmit.Controls.Add(this.tabPageBinary);
            this.tabControlSubmit.Controls.Add(this.tabPageTernary);
            this.tabControlSubmit.Controls.Add(this.tabPagePair);
            this.tabControlSubmit.Controls.Add(this.tabPageReactions);
            this.tabControlSubmit.Location = new System.Drawing.Point(0, 0);
            this.tabControlSubmit.Name = "tabControlSubmit";
            this.tabControlSubmit.SelectedIndex = 0;
            this.tabControlSubmit.Size = new System.Drawing.Size(632, 328);
            this.tabControlSubmit.TabIndex = 0;
            this.tabControlSubmit.Click += new System.EventHandler(this.tabControlSubmit_Click);
            this.tabControlSubmit.TabIndexChanged += new System.EventHandler(this.tabControlSubmit_TabIndexChanged);
            this.tabControlSubmit.SelectedIndexChanged += new System.EventHandler(this.tabControlSubmit_SelectedIndexChanged);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.apedSubmitGeneralCtl1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(624, 310);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.Click += new System.EventHandler(this.tabPageGeneral_Click);
            // 
            // tabPagePure
            // 
            this.tabPagePure.Controls.Add(this.apedSubmitPureCtl1);
            this.tabPagePure.Location = new System.Drawing.Point(4, 22);
            this.tabPagePure.Name = "tabPagePure";
            this.tabPagePure.Size = new System.Drawing.Size(624, 310);
            this.tabPagePure.TabIndex = 1;
            this.tabPagePure.Text = "Pure";
            this.tabPagePure.Click += new System.EventHandler(this.tabPagePure_Click);
            // 
            // tabPageBinary
            // 
            this.tabPageBinary.Controls.Add(this.apedSubmitBinaryCtl1);
            this.tabPageBinary.Location = new System.Drawing.Point(4, 22);
            this.tabPageBinary.Name = "tabPageBinary";
            this.tabPageBinary.Size = new System.Drawing.Size(624, 310);
            this.tabPageBinary.TabIndex = 2;
            this.tabPageBinary.Text = "Binary";
            this.tabPageBinary.Click += new System.EventHandler(this.tabPageBinary_Click);
            // 
            // tabPageTernary
            // 
            this.tabPageTernary.Controls.Add(this.apedSubmitTernaryCtl1);
            this.tabPageTernary.Location = new System.Drawing.Point(4, 22);
            this.tabPageTernary.Name = "tabPageTernary";
            this.tabPageTernary.Size = new System.Drawing.Size(624, 310);
            this.tabPageTernary.TabIndex = 3;
            this.tabPageTernary.Text = "Ternary";
            this.tabPageTernary.Click += new System.EventHandler(this.tabPageTernary_Click);
            // 
            // tabPagePair
            // 
            this.tabPagePair.Controls.Add(this.apedSubmitPairCtl1);
            this.tabPagePair.Location = new System.Drawing.Point(4, 22);
            this.tabPagePair.Name = "tabPagePair";
            this.tabPagePair.Size = new System.Drawing.Size(624, 310);
            this.tabPagePair.TabIndex = 4;
            this.tabPagePair.Text = "Pair";
            this.tabPagePair.Click += new System.EventHandler(this.tabPagePair_Click);
            // 
            // tabPageReactions
            // 
            this.tabPageReactions.Controls.Add(this.apedSubmitReactionsCtl1);
            this.tabPageReactions.Location = new System.Drawing.Point(4, 22);
            this.tabPageReactions.Name = "tabPageReactions";
            this.tabPageReactions.Size = new System.Drawing.Size(624, 310);
            this.tabPageReactions.TabIndex = 5;
            this.tabPageReactions.Text = "Reactions";
            this.tabPageReactions.Click += new System.EventHandler(this.tabPageReactions_Click);
            // 
            // apedSubmitGeneralCtl1
            // 
            this.apedSubmitGeneralCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitGeneralCtl1.Name = "apedSubmitGeneralCtl1";
            this.apedSubmitGeneralCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitGeneralCtl1.TabIndex = 0;
            // 
            // apedSubmitPureCtl1
            // 
            this.apedSubmitPureCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitPureCtl1.Name = "apedSubmitPureCtl1";
            this.apedSubmitPureCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitPureCtl1.TabIndex = 0;
            // 
            // apedSubmitBinaryCtl1
            // 
            this.apedSubmitBinaryCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitBinaryCtl1.Name = "apedSubmitBinaryCtl1";
            this.apedSubmitBinaryCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitBinaryCtl1.TabIndex = 0;
            // 
            // apedSubmitTernaryCtl1
            // 
            this.apedSubmitTernaryCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitTernaryCtl1.Name = "apedSubmitTernaryCtl1";
            this.apedSubmitTernaryCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitTernaryCtl1.TabIndex = 0;
            // 
            // apedSubmitPairCtl1
            // 
            this.apedSubmitPairCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitPairCtl1.Name = "apedSubmitPairCtl1";
            this.apedSubmitPairCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitPairCtl1.TabIndex = 0;
            // 
            // apedSubmitReactionsCtl1
            // 
            this.apedSubmitReactionsCtl1.Location = new System.Drawing.Point(8, 8);
            this.apedSubmitReactionsCtl1.Name = "apedSubmitReactionsCtl1";
            this.apedSubmitReactionsCtl1.Size = new System.Drawing.Size(608, 288);
            this.apedSubmitReactionsCtl1.TabIndex = 0;
            // 
            // ApedSubmitTabCtl
            // 
            this.Controls.Add(this.tabControlSubmit);
            this.Name = "ApedSubmitTabCtl";
            this.Size = new System.Drawing.Size(632, 328);
            this.tabControlSubmit.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPagePure.ResumeLayout(false);
            this.tabPageBinary.ResumeLayout(false);
            this.tabPageTernary.ResumeLayout(false);
            this.tabPagePair.ResumeLayout(false);
            this.tabPageReactions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private void tabPageReactions_Click(object sender, System.EventArgs e)
        {

        }

        #region Public Properties
        /// <summary>
        /// Returns whatever SetDatabase last stored; null before the first call.
        /// </summary>
        public IDatabase Database
        {
            get
            {
                // Get for the Database
                return myDatabase;
            }
        }

        /// <summary>
        /// SetDatabase reads members of this object without a null check. After any call that
        /// returned normally it is therefore non-null.
        /// </summary>
        public IApedDatabase ApedDatabase
        {
            get
            {
                // Get for the IApedDatabase
                return myApedDatabase;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Call this once the database holds its pending changes. The group lists are cleared and
        /// refilled here on every call. The tabs are then added or removed to match the
        /// groups that have entries.
        /// </summary>
        public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
        {
            // IDatabase & IApedDatabase
            myDatabase = database;
            // apedDatabase must not be null, since both the reaction and property checks below
            // dereference it. Both fields are assigned before those reads, so a call that throws
            // still leaves them set.
            myApedDatabase = apedDatabase;

            // All changed Reactions
            if (myApedDatabase.AllChangedReactions != null && ((System.Collections.SortedList)myApedDatabase.AllChangedReactions).Count > 0)
            {
                // An empty or null reaction list is replaced by a new empty list, so the
                // Reactions tab goes away.
                myChangedReactions = (System.Collections.SortedList)myApedDatabase.AllChangedReactions;
            }
            else
            {
                myChangedReactions = new System.Collections.SortedList();
            }

            // Clearing before refilling keeps SortedList.Add from throwing on keys left from an
            // earlier call. It also empties the groups that have no changes this time. The lists
            // are cleared even when no properties are pending at all.
            myChangedGeneralProperties.Clear();
            myChangedPurePropertyValues.Clear();
            myChangedBinaryParameterValues.Clear();
            myChangedTernaryParameterValues.Clear();
            myChangedPairParameterValues.Clear();

            // All changed Properties
            if (myApedDatabase.AllChangedProperties != null && ((System.Collections.SortedList)myApedDatabase.AllChangedProperties).Count > 0)
            {
                // AllChangedProperties must be a SortedList; the cast throws InvalidCastException
                // for any other collection type.
                myAllChangedProperties = (System.Collections.SortedList)myApedDatabase.AllChangedProperties;

                // Each key is added to at most one group list, so a key never appears in two tabs.
                // A change whose type is neither Property nor Value is placed in no group.
                for (int nChange = 0; nChange < myAllChangedProperties.Count; nChange++)
                {
                    // Get the change stored under this key
                    string strKey = myAllChangedProperties.GetKey(nChange).ToString();
                    // Reading by key returns the entry at position nChange, since the key came
                    // from that position. The entry must implement IApedPropertyChange or the cast
                    // throws.
                    IApedPropertyChange apedPropertyChange = (IApedPropertyChange)myAllChangedProperties[strKey];
                    string strPropertyName = apedPropertyChange.PropertyName;

                    if (apedPropertyChange.Type == ApedPropertyChangeType.Property)
                    {
                        myChangedGeneralProperties.Add(strKey, apedPropertyChange);
                    }
                    else if (apedPropertyChange.Type == ApedPropertyChangeType.Value)
                    {
                        // Value Type
                        IApedPropertyValue apedPropertyValue = (IApedPropertyValue)apedPropertyChange.Value;
                        // For a Value change, the value and its ApedProperty must be non-null. The
                        // as cast yields null when Property is not an IProperty, which sends the
                        // change to the ApedInteractionType branch below.
                        IApedProperty apedProperty = apedPropertyValue.ApedProperty;
                        IProperty property = apedProperty.Property as IProperty;

                        // Identifier, global and STRUCTURE values go to Pure before any
                        // interaction type is read. For example, a global value of a binary
                        // property still appears on the Pure tab, not on the Binary tab.
                        if (apedPropertyValue.bIdentifier == true ||
                            apedPropertyValue.bGlobal == true     ||
                            strPropertyName == "STRUCTURE" )
                        {
                            // Identifer Property
                            myChangedPurePropertyValues.Add(strKey, apedPropertyChange);
                        }
                        else if (property != null)
                        {
                            // An InteractionType other than these four leaves the change in no
                            // group, so it is shown on no tab.
                            if (property.InteractionType == InteractionType.Unary)
                            {
                                myChangedPurePropertyValues.Add(strKey, apedPropertyChange);
                            }
                            else if (property.InteractionType == InteractionType.Binary)
                            {
                                myChangedBinaryParameterValues.Add(strKey, apedPropertyChange);
                            }
                            else if (property.InteractionType == InteractionType.Ternary)
                            {
                                myChangedTernaryParameterValues.Add(strKey, apedPropertyChange);
                            }
                            else if (property.InteractionType == InteractionType.Pair)
                            {
                                myChangedPairParameterValues.Add(strKey, apedPropertyChange);
                            }
                        }
                        else
                        {
                            // Manually Defined Property
                            if (apedProperty.InteractionType == ApedInteractionType.Unary)
                            {
                                // Without an IProperty, the APED property's own interaction type
                                // decides. It uses the same four groups, and any other type is
                                // again left out.
                                myChangedPurePropertyValues.Add(strKey, apedPropertyChange);
                            }
                            else if (apedProperty.InteractionType == ApedInteractionType.Binary)
                            {
                                myChangedBinaryParameterValues.Add(strKey, apedPropertyChange);
                            }
                            else if (apedProperty.InteractionType == ApedInteractionType.Ternary)
                            {
                                myChangedTernaryParameterValues.Add(strKey, apedPropertyChange);
                            }
                            else if (apedProperty.InteractionType == ApedInteractionType.Pair)
                            {
                                myChangedPairParameterValues.Add(strKey, apedPropertyChange);
                            }
                        }
                    }
                }
            }

            // Each of the six blocks checks Contains before Add or Remove. Repeated calls with the
            // same outcome therefore leave TabPages unchanged, and Add never inserts a page twice.
            if (myChangedGeneralProperties.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPageGeneral))
                {
                    tabControlSubmit.TabPages.Add(tabPageGeneral);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPageGeneral))
                {
                    tabControlSubmit.TabPages.Remove(tabPageGeneral);
                }
            }

            if (myChangedPurePropertyValues.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPagePure))
                {
                    tabControlSubmit.TabPages.Add(tabPagePure);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPagePure))
                {
                    tabControlSubmit.TabPages.Remove(tabPagePure);
                }
            }

            if (myChangedBinaryParameterValues.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPageBinary))
                {
                    tabControlSubmit.TabPages.Add(tabPageBinary);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPageBinary))
                {
                    tabControlSubmit.TabPages.Remove(tabPageBinary);
                }
            }

            if (myChangedTernaryParameterValues.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPageTernary))
                {
                    tabControlSubmit.TabPages.Add(tabPageTernary);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPageTernary))
                {
                    tabControlSubmit.TabPages.Remove(tabPageTernary);
                }
            }

            if (myChangedPairParameterValues.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPagePair))
                {
                    tabControlSubmit.TabPages.Add(tabPagePair);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPagePair))
                {
                    tabControlSubmit.TabPages.Remove(tabPagePair);
                }
            }

            // Reactions is the only group whose list is replaced rather than cleared. The
            // Reactions child keeps the previous list object until ShowIndexPage passes it the new
            // one.
            if (myChangedReactions != null && myChangedReactions.Count > 0)
            {
                if (!tabControlSubmit.TabPages.Contains(tabPageReactions))
                {
                    tabControlSubmit.TabPages.Add(tabPageReactions);
                }
            }
            else
            {
                if (tabControlSubmit.TabPages.Contains(tabPageReactions))
                {
                    tabControlSubmit.TabPages.Remove(tabPageReactions);
                }
            }

            // Show proper changes
            if (tabControlSubmit.TabPages.Count > 0)
            {
                // With no pages left, no child is updated. With exactly one, that page is found by
                // identity in designer order and shown by its fixed name. With several, the
                // selected page's header text is used, so ShowIndexPage's switch must match those
                // header strings.
                if (tabControlSubmit.TabPages.Count == 1)
                {
                    if (tabControlSubmit.TabPages.Contains(tabPageGeneral))
                    {
                        ShowIndexPage("General");
                    }
                    else if (tabControlSubmit.TabPages.Contains(tabPagePure))
                    {
                        ShowIndexPage("Pure");
                    }
                    else if (tabControlSubmit.TabPages.Contains(tabPageBinary))
                    {
                        ShowIndexPage("Binary");
                    }
                    else if (tabControlSubmit.TabPages.Contains(tabPageTernary))
                    {
                        ShowIndexPage("Ternary");
                    }
                    else if (tabControlSubmit.TabPages.Contains(tabPagePair))
                    {
                        ShowIndexPage("Pair");
                    }
                    else if (tabControlSubmit.TabPages.Contains(tabPageReactions))
                    {
                        ShowIndexPage("Reactions");
                    }
                }
                else
                {
                    // SelectedTab is whichever page the TabControl keeps selected after the adds
                    // and removes above. Its Text must be one of the six header strings for any
                    // child to be updated.
                    TabPage tabPage = tabControlSubmit.SelectedTab;
                    ShowIndexPage(tabPage.Text);
                }
            }
        }
        #endregion Public Methods

        #region Useful Events
        private void tabControlSubmit_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // SelectedIndex is -1 when no page is selected, for example after every page has been
            // removed. The handler returns before that value could be used to index TabPages.
            int nIndex = tabControlSubmit.SelectedIndex;
            if (nIndex < 0)
            {
                return;
            }
            TabPage tabPage = tabControlSubmit.TabPages[nIndex];
            string strHeader = tabPage.Text;
            // Dispatch is by header text, so changing a page's Text in the designer would leave
            // that page's child without data.
            ShowIndexPage(strHeader);

        }

        private void tabControlSubmit_TabIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void tabControlSubmit_Click(object sender, System.EventArgs e)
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
        #endregion Useful Events

        #region Internal Methods
        /// <summary>
        /// Hands the current list for page to the matching child; an unknown name updates no child,
        /// but the control is still repainted. The child receives the list object itself, so later
        /// clears and refills by SetDatabase reach it without another call.
        /// </summary>
        private void ShowIndexPage(string page)
        {
            // Show the selected page
            switch (page)
            {
                case "General":
                    apedSubmitGeneralCtl1.ShowChangedProperties(myChangedGeneralProperties);
                    break;
                case "Pure":
                    apedSubmitPureCtl1.ShowChangedProperties(myChangedPurePropertyValues);
                    break;
                case "Binary":
                    apedSubmitBinaryCtl1.ShowChangedProperties(myChangedBinaryParameterValues);
                    break;
                case "Ternary":
                    apedSubmitTernaryCtl1.ShowChangedProperties(myChangedTernaryParameterValues);
                    break;
                case "Pair":
                    apedSubmitPairCtl1.ShowChangedProperties(myChangedPairParameterValues);
                    break;
                case "Reactions":
                    apedSubmitReactionsCtl1.ShowChangedReactions(myChangedReactions);
                    break;
            }

            // Repaint the Form
            Refresh();
        }
        #endregion Internal Methods
    }
}
