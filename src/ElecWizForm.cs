/*
 * Hosts an electrolyte reaction selection control and, when closed after OK, sends the chosen
 * compounds, Henry components and reactions back through three native function pointers given at
 * construction. The data constructor turns those pointers into delegates, takes the first database
 * key to resolve an identifier, builds the child control, and loads compounds into it via
 * ShowCompounds, ShowAllCompounds and then SetWorkingCompounds. The form and the child control
 * each record their children's bounds as scale factors and rescale the children on resize, never
 * letting themselves shrink below their initial size. OK and Cancel set a static flag in
 * GlobalControl, and the form's FormClosed handler reads that flag to decide whether ProcessData
 * runs. The child control also formats a ReactionObject as equation text and forwards the
 * generated compound and reaction lists from its inner view control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BelneLia.APED.Controls {
    /// <summary>
    /// Dialog that owns one ElecWizReactionsTabCtl; its state is the database tables, the resolved
    /// identifier and the three native callbacks, all of which only the data constructor sets.
    /// </summary>
    public class ElecWizForm : System.Windows.Forms.Form {

        ////////// Controls
        private System.ComponentModel.Container components;

        //Implementation working data
        private System.Collections.Hashtable my_dbase_dbank_tbl = null;
        /// <summary>
        /// Keyed by the same IDatabase objects as the table above, whose values are ArrayLists of
        /// databanks; each value here is a Hashtable whose values are IEngineCompound, read by
        /// ShowAllCompounds.
        /// </summary>
        private System.Collections.Hashtable my_comps_from_all_db_tbl = null;
        private IIdentifier myIdentifier;
        private IDatabase myDatabase;
  
        
        /// <summary>
        /// The char* parameters receive ANSI strings copied to unmanaged memory with
        /// StringToHGlobalAnsi; ProcessData frees them as soon as the call returns, so they are
        /// valid only during the call.
        /// </summary>
        private unsafe delegate int CallBackToHysys(char *x);
        private unsafe delegate int GetHenryComponentListCallback (char* hcompAlias);
        /// <summary>
        /// Receives the reaction type and basis, a pointer to the component count, an array of
        /// alias strings, the stoichiometric coefficients, and the equilibrium constants, which are
        /// passed as a null pointer when a reaction has none.
        /// </summary>
        private unsafe delegate int GetRxnDetailsCallback (char* type, char* basis, int* compListSize, char** compAliases, double* stoicCoeffs, double* eqConsts);
        /// <summary>
        /// Only the data constructor assigns these three delegate fields; the parameterless
        /// constructor leaves them null.
        /// </summary>
        private CallBackToHysys hysysCallBackFn;
        private GetRxnDetailsCallback get_rxn_details_callback;
        private GetHenryComponentListCallback get_henry_componentlist_callback;

        /// <summary>
        /// The only control added to the form; it holds the reactions tab, the OK and Cancel
        /// buttons and the view that produces the generated lists.
        /// </summary>
        private ElecWizReactionsTabCtl elecWizReactionsTabCtl1;

        /// <summary>
        /// Keyed by control name, holding ChildControl wrappers; ResizeAllControls multiplies each
        /// wrapper's X, Y, W and H by the client size, so they act as factors relative to the
        /// client area.
        /// </summary>
        System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        /// <summary>
        /// m_initBounds is the smallest size the Resize handler allows; m_prevBounds lets it ignore
        /// events where the size did not actually change.
        /// </summary>
        Rectangle m_initBounds;
        Rectangle m_prevBounds;

        /// <summary>
        /// Builds the layout only: there are no tables, identifier or callbacks, and ShowCompounds
        /// is not called, so the child control receives no compounds.
        /// </summary>
        public ElecWizForm()
        {
            InitializeComponent();
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            // The children are wrapped after InitializeComponent, so the recorded factors come
            // from the designer sizes and position of elecWizReactionsTabCtl1.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                }
            }
            this.Refresh();
        }
    
        /// <summary>
        /// The native pointers are stored for the whole life of the form, because they are only
        /// invoked later, when ProcessData runs at close.
        /// </summary>
        public ElecWizForm(System.Collections.Hashtable dbase_dbank_tbl, System.Collections.Hashtable comps_from_all_db_tbl, 
            string iid, IntPtr call_back_ptr, IntPtr get_rxn_details_ptr,
            IntPtr get_henry_complist_ptr)
        {
            m_Controls = new System.Collections.SortedList(); //this must be called BEFORE InitializeComponent;
                                                          //otherwise, the marshalling of the description strings is messed up

            my_dbase_dbank_tbl = dbase_dbank_tbl;
            my_comps_from_all_db_tbl = comps_from_all_db_tbl;

            // GetDelegateForFunctionPointer wraps each raw pointer in the matching unsafe delegate
            // type; the pointed-to functions must still be callable when the form closes.
            hysysCallBackFn = (CallBackToHysys) Marshal.GetDelegateForFunctionPointer(call_back_ptr, typeof(CallBackToHysys));
            get_rxn_details_callback = (GetRxnDetailsCallback)Marshal.GetDelegateForFunctionPointer(get_rxn_details_ptr, typeof(GetRxnDetailsCallback));
            get_henry_componentlist_callback = (GetHenryComponentListCallback)Marshal.GetDelegateForFunctionPointer(get_henry_complist_ptr, typeof(GetHenryComponentListCallback));

            // Hashtable keys have no defined order, so the database at index 0 is whichever the
            // key enumerator yields first; an empty table makes GetValue(0) throw, and the cast on
            // the next lines requires the key to implement ISupportsCompounds.
            Array db_list = Array.CreateInstance(typeof(IDatabase), my_dbase_dbank_tbl.Count);
            my_dbase_dbank_tbl.Keys.CopyTo(db_list, 0);
            this.myDatabase = (IDatabase)db_list.GetValue(0);
            ISupportsCompounds db = (ISupportsCompounds)myDatabase;
            ICompoundManager cManager = db.CompoundManager;
            // Resolves the identifier named by iid into myIdentifier, which ShowAllCompounds
            // stamps onto every CompoundObject it creates.
            cManager.GetIdentifier(iid, ref myIdentifier);
            // The tables and the identifier are set before this call because ShowCompounds, called
            // right after, reads all of them.
            InitializeComponent();
            this.ShowCompounds();
            // Bounds are captured after ShowCompounds so that the minimum size is the fully built
            // layout.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base Form
        /// release the window and child controls.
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

        /// <summary>
        /// Places the child control at (8, 4) with size 523x527 inside a 536x542 client area, loads
        /// the icon from resources and wires the form events, most of whose handlers are empty.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElecWizForm));
            this.elecWizReactionsTabCtl1 = new BelneLia.APED.Controls.ElecWizReactionsTabCtl();
            this.SuspendLayout();
            // 
            // elecWizReactionsTabCtl1
            // 
            this.elecWizReactionsTabCtl1.Location = new Point(8, 4);
            this.elecWizReactionsTabCtl1.Name = "elecWizReactionsTabCtl1";
            this.elecWizReactionsTabCtl1.Size = new Size(523, 527);
            this.elecWizReactionsTabCtl1.TabIndex = 0;
            this.elecWizReactionsTabCtl1.UpdateRxns = true;
            this.elecWizReactionsTabCtl1.Resize += new System.EventHandler(this.elecWizReactionsTabCtl1_Resize);    
            // 
            // ElecWizForm
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(536, 542);
            this.Controls.Add(this.elecWizReactionsTabCtl1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ElecWizForm";
            this.Text = "Electrolyte Wizard";
            this.ShowInTaskbar = false;
            this.MinimumSizeChanged += new System.EventHandler(this.ElecWizForm_MinimumSizeChanged);
            this.Load += new System.EventHandler(this.ElecWizForm_Load);
            this.RegionChanged += new System.EventHandler(this.ElecWizForm_RegionChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ElecWizForm_MouseClick);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ElecWizForm_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ElecWizForm_FormClosed);
            this.DockChanged += new System.EventHandler(this.ElecWizForm_DockChanged);
            this.Move += new System.EventHandler(this.ElecWizForm_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ElecWizForm_FormClosing);
            this.Resize += new System.EventHandler(this.ElecWizForm_Resize);
            this.LocationChanged += new System.EventHandler(this.ElecWizForm_LocationChanged);
            this.MaximumSizeChanged += new System.EventHandler(this.ElecWizForm_MaximumSizeChanged);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Applies the recorded factors once, to the client size the form has when it first loads.
        /// </summary>
        private void ElecWizForm_Load(object sender, System.EventArgs e)
        {
            ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
        }

        /// <summary>
        /// Acts only when width or height differ from the last seen bounds. For example, with an
        /// initial height of 580 and a drag to 500, SetBounds restores 580. SetBounds may raise
        /// Resize again; the nested call sees the corrected size, passes both minimum checks and
        /// rescales the children itself.
        /// </summary>
        private void ElecWizForm_Resize(object sender, System.EventArgs e)
        {
            Rectangle b = this.Bounds;

            if (b.Height != m_prevBounds.Height || b.Width != m_prevBounds.Width)
            {
                if (b.Height < m_initBounds.Height)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);

                }

                if (b.Width < m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);

                }
                // Stored before rescaling so a repeated event with the same size is ignored.
                m_prevBounds = this.Bounds;
                ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            }

        }

        private void elecWizReactionsTabCtl1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each child's bounds are its factors times the given size, truncated by the int cast: a
        /// factor of 0.333 with a width of 700 gives 233.1 and then 233. Controls not wrapped in
        /// m_Controls are left where they are.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl child in m_Controls.Values)
                {
                    Control c = child.Child;
                    int x = (int)(child.X * width);
                    int y = (int)(child.Y * height);
                    int w = (int)(child.W * width);
                    int h = (int)(child.H * height);

                    c.SetBounds(x, y, w, h);

                }

            }

            this.Refresh();
        }

        /// <summary>
        /// ProcessData runs only when OK has set the static flag. Cancel clears it, and it is also
        /// cleared here once read, so closing the window any other way pushes nothing.
        /// </summary>
        private void ElecWizForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (GlobalControl.bElecWizardData)
            {
                GlobalControl.bElecWizardData = false;
                ProcessData();
            }
            this.Close();
        }

        /// <summary>
        /// These handlers are wired in InitializeComponent and have empty bodies.
        /// </summary>
        private void ElecWizForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void ElecWizForm_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void ElecWizForm_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void ElecWizForm_MinimumSizeChanged(object sender, EventArgs e)
        {
        }

        private void ElecWizForm_MaximumSizeChanged(object sender, EventArgs e)
        {
        }

        private void ElecWizForm_Move(object sender, EventArgs e)
        {
        }

        private void ElecWizForm_RegionChanged(object sender, EventArgs e)
        {
        }

        private void ElecWizForm_LocationChanged(object sender, EventArgs e)
        {
        }

        private void ElecWizForm_DockChanged(object sender, EventArgs e)
        {
        }

        /***************************************************************************************/

        private void ShowAllCompounds()
        {
            // reset to empty first
            ArrayList compList = new ArrayList();
            ArrayList dbankList = new ArrayList();

            // Keyed by compound alias, so an alias found in several databases yields one
            // CompoundObject, taken from whichever database the key enumeration reaches first.
            Hashtable temp_tbl = new Hashtable();

            // When the compound table is empty, compList stays empty and ActivateAddCompounds is
            // called, which has an empty body in ElecWizReactionsTabCtl; the databank names are
            // still passed on below.
            if (my_comps_from_all_db_tbl.Count > 0)
            {
                foreach (IDatabase db in my_dbase_dbank_tbl.Keys)
                {
                    // Every database key must have an entry in the compound table; a missing entry
                    // gives null here, and the foreach over its values then throws.
                    Hashtable tbl = (Hashtable)my_comps_from_all_db_tbl[db];
                    foreach (IEngineCompound x in tbl.Values)
                    {
                        if(!temp_tbl.ContainsKey(x.CompoundAlias))
                        {
                            // Each engine compound is wrapped with its index, name and alias and
                            // the identifier resolved in the constructor, with fixed
                            // CompoundType.REGULAR and InteractionType.NONE.
                            CompoundObject y = new CompoundObject(x.CompoundIndex, x.CompoundName, x.CompoundAlias, "", "", myIdentifier, CompoundType.REGULAR, InteractionType.NONE, false);
                            compList.Add(y);
                            temp_tbl.Add(x.CompoundAlias, x.CompoundAlias);
                        }
                    }
                }
            }
            else
            {
                this.elecWizReactionsTabCtl1.ActivateAddCompounds();
            }

            //add the dbank names
            foreach (ArrayList dbank_list in my_dbase_dbank_tbl.Values)
                dbankList.AddRange(dbank_list);

            // The CompoundObjects are enumerated as ICompound there, and the flattened databank
            // list as IDatabank, so both element types must support those casts.
            this.elecWizReactionsTabCtl1.SetWorkingCompounds(compList, dbankList);
        } 
        
        /// <summary>
        /// Sets the database on the child only if it has none yet, so later calls keep the first
        /// database; it then rebuilds the compound list.
        /// </summary>
        private void ShowCompounds()
        {
            if (this.elecWizReactionsTabCtl1 != null)
            {
                if(this.elecWizReactionsTabCtl1.Database == null)
                    this.elecWizReactionsTabCtl1.SetDatabase(this.myDatabase);
                this.ShowAllCompounds();
                elecWizReactionsTabCtl1.Refresh();
            }
        }





        /// <summary>
        /// Sends data to the native side in a fixed order: generated compounds first, then Henry
        /// components, then reactions. Every string or buffer is allocated in unmanaged memory just
        /// before its callback and released right after it returns.
        /// </summary>
        unsafe void ProcessData()
        {
            //obtain the compound list from the elec. wizard
            //for each compound in the list, if it is not already existing in hysys, add the compound to hysys

            Hashtable localenv_comp_alias = new Hashtable(); //local environment where the compound consists of these aliases
            // Upper-case aliases eligible to be sent as Henry components; lookups below are
            // upper-cased so that they match these keys.
            localenv_comp_alias.Add("CO2", "CO2");
            localenv_comp_alias.Add("H2S", "H2S");
            localenv_comp_alias.Add("CL2", "CL2");
            localenv_comp_alias.Add("HCLO", "HCLO");
            localenv_comp_alias.Add("HI", "HI");
            localenv_comp_alias.Add("O2S", "O2S");
            localenv_comp_alias.Add("H3N", "H3N");
            localenv_comp_alias.Add("CHN", "CHN");
            localenv_comp_alias.Add("H3PO4", "H3PO4");
            localenv_comp_alias.Add("HCL", "HCL");
            localenv_comp_alias.Add("H2", "H2");
            localenv_comp_alias.Add("O2", "O2");
            localenv_comp_alias.Add("N2", "N2");

            //We need to eliminate duplicate components - that might come because of 2 reactions of the same type
            // (like FORM-1 and FORM-2) which may have exactly the same component set
            Hashtable uniqueAliasList = new Hashtable();
  
            // compList holds the aliases to be added; the list that also includes existing
            // compounds is used only to choose Henry components.
            ArrayList compList = elecWizReactionsTabCtl1.GetGeneratedCompList();
            ArrayList compListIncludingExistingCompounds = elecWizReactionsTabCtl1.GetGeneratedCompListIncludingExistingCompounds();
            if (compListIncludingExistingCompounds != null)
            {
                for (int i = 0; i < compListIncludingExistingCompounds.Count; i++)
                {
                    // For example, an alias "co2" becomes "CO2" and matches the table; the
                    // Contains check keeps it from being added twice when several reactions list
                    // it.
                    string thisAlias = ((string)compListIncludingExistingCompounds[i]).ToUpperInvariant();
                    //turn it to uper case because you can be in native database and the aliases can have lower case letters
                    if (localenv_comp_alias.ContainsKey(thisAlias))
                    {
                        //check if its already there
                        if (!uniqueAliasList.Contains(thisAlias))
                            uniqueAliasList.Add(thisAlias,thisAlias);
                    }
                }
            }


            ArrayList rxnList = elecWizReactionsTabCtl1.GetGeneratedRxnList();
            //the list of all aliases that have formed in the reactions includes H2O as well
            //however, only the unique ones should be added

            if (compList != null)
            {//add the compounds first
                // One native call per alias, with each string freed after its call, so the callee
                // must copy any alias it keeps.
                for (int i = 0; i < compList.Count; i++)
                {
                    string alias = (string)compList[i];
                    char* allcompalias = (char*)Marshal.StringToHGlobalAnsi(alias);
                    hysysCallBackFn(allcompalias);
                    Marshal.FreeHGlobal((IntPtr)allcompalias);
                }
            }

            //pass the Henry components to hysys
            foreach (DictionaryEntry de in uniqueAliasList)
            {
                // Hashtable enumeration order is unspecified, so the Henry components reach the
                // native side in no fixed order.
                string a = (string)de.Key;
                char* hcompAlias = (char*)Marshal.StringToHGlobalAnsi(a);
                get_henry_componentlist_callback(hcompAlias);
                Marshal.FreeHGlobal((IntPtr)hcompAlias);
            }

            if (rxnList != null)
            {
                //last add the reactions including the equilibrium parameters
                for (int i = 0; i < rxnList.Count; i++)
                {
                    //find the number of compound comps in this reaction - for pairs, its 2, for water - its 3, for ion exchange - 5
                    int compListSize;
                    int eqConstListSize;

                    // Synonyms, Coefficients and EqConsts are parallel lists for the reaction:
                    // alias, stoichiometric coefficient and equilibrium constants.
                    ReactionObject rObj = (ReactionObject)rxnList[i];
                    ArrayList compAliasList = rObj.Synonyms; //compounds
                    compListSize = compAliasList.Count;
                    ArrayList stoicCoeffList = rObj.Coefficients;
                    ArrayList eqConstList = rObj.EqConsts;
                    eqConstListSize = eqConstList.Count;

                    // Eight bytes per double, sized from each list's count.
                    double *eqConsts = (double*) Marshal.AllocHGlobal(eqConstListSize*8);
                    double *stoicCoeffs = (double*) Marshal.AllocHGlobal(rObj.Coefficients.Count*8);
                    // A fixed 200-byte block for the alias pointers, one pointer per component;
                    // with 8-byte pointers it holds 25 entries.
                    char** compAliases = (char**)Marshal.AllocHGlobal(200);
                    // The component count is passed by pointer, so it is written into its own
                    // 4-byte block.
                    int* compListPtr = (int*)Marshal.AllocHGlobal(4);
                    char* type = (char*) Marshal.StringToHGlobalAnsi(rObj.Type);
                    char* basis = (char*) Marshal.StringToHGlobalAnsi(rObj.Basis);

                    *compListPtr = compListSize;

                    // With no equilibrium constants the callback receives a null pointer instead
                    // of an empty buffer; FreeHGlobal on a null pointer does nothing.
                    if (eqConstListSize == 0)
                        eqConsts = null;
                    else for (int j = 0; j < eqConstListSize; j++)
                        {
                            double amt = (double)eqConstList[j];
                            eqConsts[j] = amt;
                        }

                    // The coefficients are copied using their own count, while the native side is
                    // told only compListSize, the alias count.
                    for (int j = 0; j < rObj.Coefficients.Count; j++)
                    {
                        double amt = (double)stoicCoeffList[j];
                        stoicCoeffs[j] = amt;
                    }

                    for (int j = 0; j < compListSize; j++)
                        compAliases[j] = (char*) Marshal.StringToHGlobalAnsi((string)compAliasList[j]);

                    // Passes all buffers for this reaction in a single call; they are freed
                    // immediately afterward, so the callee must copy anything it keeps.
                    get_rxn_details_callback(type, basis, compListPtr, compAliases, stoicCoeffs, eqConsts);

                    Marshal.FreeHGlobal((IntPtr)type);
                    Marshal.FreeHGlobal((IntPtr)basis);
                    Marshal.FreeHGlobal((IntPtr)eqConsts);
                    Marshal.FreeHGlobal((IntPtr)stoicCoeffs);
                    Marshal.FreeHGlobal((IntPtr)compAliases);
                    Marshal.FreeHGlobal((IntPtr)compListPtr);
                }
            }
        }

    }

    /// <summary>
    /// User control combining a single "Reactions" tab with the view control and the OK and Cancel
    /// buttons; it caches the database managers and formats reaction equations for display.
    /// </summary>
    public class ElecWizReactionsTabCtl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised through OnCompoundsAdded, with this control as the sender.
        /// </summary>
        public event BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        private System.Windows.Forms.TabControl tabControlReactions;
        private System.Windows.Forms.TabPage tabPageView;
        private Button okButton;
        private Button cancelButton;
        private ElecWizReactionsViewCtl elecWizReactionsViewCtl1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// The same scaling scheme as the form, here applied to the tab control and the two
        /// buttons.
        /// </summary>
        System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        Rectangle m_initBounds;
        Rectangle m_prevBounds;

        //Implementation working data
        private IDatabase myDatabase;
        private IApedDatabase myApedDatabase;
        /// <summary>
        /// Filled by SetDatabase and replaced there only when the database alias differs, ignoring
        /// case, from the one the cached manager belongs to.
        /// </summary>
        private ICompoundManager myCompoundManager;
        private IPropertyManager myPropertyManager;
        private IPropertyValueManager myPropertyValueManager;
        private IIdentifier myIdentifier;
        private ArrayList myApedDatabanks;
        private ICollection myWorkingICompounds;
        private IReactionManager myReactionManager;
        /// <summary>
        /// Exposed as UpdateRxns; the form sets it to true in its designer code.
        /// </summary>
        private Boolean shouldUpdateRxns = true;

        /// <summary>
        /// The view's back-reference is set after InitializeComponent, which sets it to null, so
        /// the view can reach this control.
        /// </summary>
        public ElecWizReactionsTabCtl()
        {
            InitializeComponent();
            SaveOrigBounds();

            elecWizReactionsViewCtl1.TabControl = this;
        }
               
        /// <summary>
        /// Records this control's starting bounds as its minimum size and wraps each direct child
        /// so OnResize can rescale it.
        /// </summary>
        private void SaveOrigBounds()
        {
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    IChildControl child = new ChildControl(this, c);
                    m_Controls.Add(c.Name, child);
                }
            }

        }

        /// <summary>
        /// Same logic as the form's Resize handler: only on a real size change, grow back to the
        /// initial height or width if smaller, then rescale the children.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            Rectangle b = this.Bounds;

            if (b.Height != m_prevBounds.Height || b.Width != m_prevBounds.Width)
            {
                if (b.Height < m_initBounds.Height)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);

                }

                if (b.Width < m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);

                }
                m_prevBounds = this.Bounds;
                ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            }
        }

        /// <summary>
        /// Scales each wrapped child by its factors, truncating to int, then repaints.
        /// </summary>
        public void ResizeAllControls(int width, int height)
        {
            if (m_Controls != null && m_Controls.Count > 0)
            {
                foreach (IChildControl child in m_Controls.Values)
                {
                    Control c = child.Child;
                    int x = (int)(child.X * width);
                    int y = (int)(child.Y * height);
                    int w = (int)(child.W * width);
                    int h = (int)(child.H * height);

                    c.SetBounds(x, y, w, h);

                }

            }

            this.Refresh();
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base control
        /// release the child controls.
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
	
        /// <summary>
        /// Builds a tab control with one "Reactions" page that holds the view, anchored on all
        /// sides, and places OK at x 126 and Cancel at x 320 below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlReactions = new System.Windows.Forms.TabControl();
            this.tabPageView = new System.Windows.Forms.TabPage();
            this.elecWizReactionsViewCtl1 = new BelneLia.APED.Controls.ElecWizReactionsViewCtl();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.tabControlReactions.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlReactions
            // 
            this.tabControlReactions.Anchor = AnchorStyles.None;
            this.tabControlReactions.Controls.Add(this.tabPageView);
            this.tabControlReactions.Location = new System.Drawing.Point(3, 3);
            this.tabControlReactions.Name = "tabControlReactions";
            this.tabControlReactions.SelectedIndex = 0;
            this.tabControlReactions.Size = new System.Drawing.Size(517, 471);
            this.tabControlReactions.TabIndex = 0;
            this.tabControlReactions.Resize += new System.EventHandler(this.tabControlReactions_Resize);
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.elecWizReactionsViewCtl1);
            this.tabPageView.Location = new System.Drawing.Point(4, 22);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(509, 445);
            this.tabPageView.TabIndex = 0;
            this.tabPageView.Text = "Reactions";
            this.tabPageView.Resize += new System.EventHandler(this.tabPageView_Resize);
            // 
            // elecWizReactionsViewCtl1
            // 
            this.elecWizReactionsViewCtl1.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right))));
            this.elecWizReactionsViewCtl1.Location = new System.Drawing.Point(3, 3);
            this.elecWizReactionsViewCtl1.Name = "elecWizReactionsViewCtl1";
            this.elecWizReactionsViewCtl1.Size = new System.Drawing.Size(505, 435);
            this.elecWizReactionsViewCtl1.TabControl = null;
            this.elecWizReactionsViewCtl1.TabIndex = 0;
            this.elecWizReactionsViewCtl1.Resize += new System.EventHandler(this.elecWizReactionsViewCtl1_Resize);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(126, 491);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(320, 491);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ElecWizReactionsTabCtl
            // 
            this.Controls.Add(this.tabControlReactions);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "ElecWizReactionsTabCtl";
            this.Size = new System.Drawing.Size(523, 527);
            this.Resize += new System.EventHandler(this.OnResize);
            this.tabControlReactions.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void elecWizReactionsViewCtl1_Resize(object sender, EventArgs e)
        {

        }

        private void tabPageView_Resize(object sender, EventArgs e)
        {

        }

        private void tabControlReactions_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The flag is set before Close because Close triggers the form's FormClosed handler, which
        /// reads the flag and then runs ProcessData.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            GlobalControl.bElecWizardData = true;
            this.ParentForm.Close();
        }

        /// <summary>
        /// Clearing the flag makes the form close without sending anything to the native side.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            GlobalControl.bElecWizardData = false;
            this.ParentForm.Close();
        }

        /// <summary>
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        private void OnCompoundsAdded(object sender, object compounds)
        {
            if (NewCompoundsAdded != null)
                NewCompoundsAdded(this, compounds);
        }

        private void elecWizReactionsViewCtl1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only asks when there are changed reactions; any answer other than Yes clears them, while
        /// Yes leaves them in place. AllChangedReactions must be a SortedList for the casts, and
        /// myApedDatabase must be non-null.
        /// </summary>
        public void CheckAnyPendingChanges()
        {
            if (this.myApedDatabase.AllChangedReactions != null && ((SortedList)this.myApedDatabase.AllChangedReactions).Count > 0)
            {
                string ask_user = "There are pending changes for reactions that have not been submitted to the database. " +
                    "Would you like to save the changes? \n \nSelect Yes to save the changes and Select No to lose the changes.";
                DialogResult res = MessageBox.Show(ask_user, "Pending Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (res != DialogResult.Yes)
                    ((SortedList)this.myApedDatabase.AllChangedReactions).Clear();
            }
        }

        public void RefreshAll()
        {
            this.Refresh();
        }

        /// <summary>
        /// Each manager is fetched again when none is cached or its database alias differs from the
        /// new one ignoring case: "Main" and "MAIN" count as the same. If the database lacks an
        /// interface, the old manager stays.
        /// </summary>
        public void SetDatabase(IDatabase database)
        {
            this.myDatabase = database;
            if (myCompoundManager == null || myDatabase.Alias.ToLowerInvariant().CompareTo(myCompoundManager.Database.Alias.ToLowerInvariant()) != 0)
            {
                ISupportsCompounds supportsCompoundsDatabase = this.myDatabase as ISupportsCompounds;
                if (supportsCompoundsDatabase != null)
                    myCompoundManager = supportsCompoundsDatabase.CompoundManager;
            }

            if (myPropertyManager == null || myDatabase.Alias.ToLowerInvariant().CompareTo(myPropertyManager.Database.Alias.ToLowerInvariant()) != 0)
            {
                ISupportsProperties supportsPropertiesDatabase = this.myDatabase as ISupportsProperties;
                if (supportsPropertiesDatabase != null)
                    myPropertyManager = supportsPropertiesDatabase.PropertyManager;
            }

            if (myPropertyValueManager == null || myDatabase.Alias.ToLowerInvariant().CompareTo(myPropertyValueManager.Database.Alias.ToLowerInvariant()) != 0)
            {
                ISupportsPropertyValues supportsPropertyValuesDatabase = this.myDatabase as ISupportsPropertyValues;
                if (supportsPropertyValuesDatabase != null)
                    myPropertyValueManager = supportsPropertyValuesDatabase.PropertyValueManager;
            }

            if (myReactionManager == null || myDatabase.Alias.ToLowerInvariant().CompareTo(myReactionManager.Database.Alias.ToLowerInvariant()) != 0)
            {
                ISupportsReactions supportsReactionsDatabase = this.myDatabase as ISupportsReactions;
                if (supportsReactionsDatabase != null)
                    myReactionManager = supportsReactionsDatabase.ReactionManager;
            }

            // Resolved once, with the "NAME" identifier, which requires a compound manager to have
            // been found above.
            if (myIdentifier == null)
            {
                string name = "NAME";
                myCompoundManager.GetIdentifier(name, ref myIdentifier);
            }

            
        }
	    
        /// <summary>
        /// Rebuilds the view's lists only for tab 0, or for tab 1 when ApedGlobal.bCompounds is
        /// set, and clears that flag. Compound names become SortedList keys, so duplicate names
        /// throw. Databanks are de-duplicated by "alias.name", so alias X and name Y give "X.Y".
        /// </summary>
        [System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.Assert, PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
        public void SetWorkingCompounds(ICollection workingICompoundList, ICollection workingIDatabankList)
        {
            // initialize list
            ArrayList dbankList = new ArrayList();
            SortedList dbankIndexTbl = new SortedList();

            int tabIndex = this.tabControlReactions.SelectedIndex;


            // update for the first reaction tab (index == 0) only
            // or for the second tab as well (index == 1), but only if the "Update Compounds" button has been pressed
            // it is done because there is no need to update all this for the second tab all the time
            // but only in the case of the button click
            if((tabIndex == 0) || ((tabIndex == 1) && ApedGlobal.bCompounds))
            {
                ApedGlobal.bCompounds = false;

                myWorkingICompounds = workingICompoundList;
                ArrayList idList = new ArrayList();

                ArrayList nameList = new ArrayList();
                SortedList nameTbl = new SortedList();

                foreach (ICompound c in workingICompoundList)
                {
                    idList.Add(c.Id.ToString());
                    nameList.Add(c.Compound2Name);

                    nameTbl.Add(c.Compound2Name, c);

                }
                foreach (IDatabank databank in workingIDatabankList)
                {
                    string t = databank.Database.Alias + "." + databank.Name;
                    if (!dbankIndexTbl.ContainsKey(t))
                    {
                        dbankList.Add(t);
                        dbankIndexTbl.Add(t, databank);
                    }
                }

                this.elecWizReactionsViewCtl1.SetCompounds(nameList, nameTbl, dbankList, dbankIndexTbl, null, null, null);

            }

            // Refreshes the selected page whether or not the lists were rebuilt.
            ShowTabPage(tabIndex);

        }

        /// <summary>
        /// Reactants are the entries with a coefficient of zero or below. Example: A, B, C with -1,
        /// -2, 1 and type STOIC give "A + 2 B  &lt;----&gt;  C". At least one such entry is
        /// required, because the last one is read up front.
        /// </summary>
        public string GetReactionEquation(ReactionObject rObj)
        {
            //sort positive and negative coefficients first. The negative coefficients must be on the left side
            ArrayList cAliases = rObj.Synonyms;
            ArrayList cCoeffs = rObj.Coefficients;
            ArrayList cEqConsts = rObj.EqConsts;

            ArrayList positiveAliases = new ArrayList();
            ArrayList positiveCoeffs = new ArrayList();
            ArrayList negativeAliases = new ArrayList();
            ArrayList negativeCoeffs = new ArrayList();
            
            for (int i = 0; i < cAliases.Count; i++)
            {
                if ((double)cCoeffs[i] > 0)
                {
                    positiveAliases.Add(cAliases[i]);
                    positiveCoeffs.Add(cCoeffs[i]);
                }
                else
                {
                    negativeAliases.Add(cAliases[i]);
                    negativeCoeffs.Add(cCoeffs[i]);
                }
            }
  
            string leftEq = "";
            // When the last reactant's coefficient is zero, the " + " before it is left out: with
            // A, B, C and -1, 0, 1 the left side is just "A".
            double lastHandled = (double) (negativeCoeffs[negativeCoeffs.Count - 1]);

            for (int i = 0; i < negativeAliases.Count; i++)
            {
                double amt = -1 * (double)negativeCoeffs[i];
                if (i == negativeAliases.Count - 1)
                {
                    if (amt != 0)
                    {
                        if (amt == 1)
                            leftEq = leftEq + (string) negativeAliases[i];
                        else
                            leftEq = leftEq + amt.ToString() + " " + (string)negativeAliases[i];
                    }
                    // For SALT reactions, every reactant except water gets "(S)" after its name;
                    // the check ignores case.
                    if (rObj.Type == "SALT")
                    {
                        if(((string)negativeAliases[i]).ToLowerInvariant().CompareTo("h2o") != 0)
                            leftEq = leftEq + "(S)";
                    }
                }    
                else
                {
                    if (amt != 0)
                    {
                        if (amt == 1)
                            leftEq = leftEq + (string)negativeAliases[i];
                        else
                            leftEq = leftEq + amt.ToString() + " " + (string)negativeAliases[i];
                    }
                    
                    if (rObj.Type == "SALT")
                    {
                        if (((string)negativeAliases[i]).ToLowerInvariant().CompareTo("h2o") != 0)
                            leftEq = leftEq + "(S)";
                    }
                    
                    // if amount is zero, just leave it - you need not write the "+" sign~
                    if (amt != 0)
                    {
                        if (lastHandled != 0 || i != negativeAliases.Count - 2)
                            leftEq += " + ";
                    }
                }    
            }
           
            string rightEq = "";
            for (int i = 0; i < positiveAliases.Count; i++)
            {
                if (i == positiveAliases.Count - 1)
                {
                    // A coefficient of exactly 1 is left out, and every other value is written
                    // with its default ToString before the alias.
                    if ((double)positiveCoeffs[i] == 1)
                        rightEq = rightEq + (string) positiveAliases[i];
                    else
                        rightEq = rightEq + positiveCoeffs[i].ToString() + " " + (string)positiveAliases[i];
                }
                else
                {
                    if ((double)positiveCoeffs[i] == 1)
                        rightEq = rightEq + (string)positiveAliases[i] + "  +  ";
                    else
                        rightEq = rightEq + positiveCoeffs[i].ToString() + " " + (string)positiveAliases[i] + "  +  ";
                }
            }

            string equation = leftEq;

            // STOIC, SALT, WATER and ICE get a two-way arrow; any other type gets a one-way arrow.
            if (rObj.Type == "STOIC" || rObj.Type == "SALT" || rObj.Type == "WATER" || rObj.Type == "ICE")
                equation += "  <---->  ";
            else
                equation += "  ---->  ";

            equation += rightEq;

            return equation;
        }

        public void SetWorkingReactionsForEditCtl(ICollection workingReactions)
        {
       

        }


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


        public void ActivateAddCompounds()
        {
        }

        /// <summary>
        /// Only page 0 is handled: with no working compounds it calls the empty
        /// ActivateAddCompounds, otherwise it asks the view to set up its list boxes.
        /// </summary>
        private void ShowTabPage(int index)
        {
            if (index == 0)
            {
                if (myWorkingICompounds == null)
                    ActivateAddCompounds();
                else
                    elecWizReactionsViewCtl1.SetupListBoxs();
            }
            else
            {
                // do nothing for useradded reactions tab
            }
            //Update the page display.
            this.Refresh();
        }

        public IReactionManager ReactionManager
        {
            get
            {
                return myReactionManager;
            }
        }

        public ICompoundManager CompoundManager
        {
            get
            {
                return myCompoundManager;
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

        public void SaveReactionChanges()
        {
        }

        /// <summary>
        /// Delegates to the view, which fills its grid with the electrolyte reactions of the chosen
        /// compounds.
        /// </summary>
        public void PopulateRxns()
        {
            //populate all the electrolyte reactions of the chosen compnents to the viewer grid
            this.elecWizReactionsViewCtl1.FindElectrolyicRxns();
        }

        /// <summary>
        /// These three getters forward to the view; ProcessData reads them at close and skips any
        /// list that comes back null.
        /// </summary>
        public ArrayList GetGeneratedCompList()
        {
            return elecWizReactionsViewCtl1.GetGeneratedCompList();
        }

        public ArrayList GetGeneratedCompListIncludingExistingCompounds()
        {
            return elecWizReactionsViewCtl1.GetGeneratedCompListIncludingExistingCompounds();
        }

        public ArrayList GetGeneratedRxnList()
        {
            return elecWizReactionsViewCtl1.GetGeneratedRxnList();
        }

    }
}
