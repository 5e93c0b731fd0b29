/*
 * Wraps a tab dialog form that shows find-compound, databank-spec and NIST data tabs, and forwards
 * the user's choices back to a launcher object. Each constructor sets a mode in m_tde, and
 * CreateTabDialog uses it to decide how the form is built and which inner-control events are
 * wired. The private handlers re-raise those inner events as this class's public events. The
 * constructors subscribe their own public handlers (AddSelectedCompounds, UpdateSelectedDatabanks,
 * NISTTabButtonClicked) to those events, so user actions flow from the form back to the launcher.
 * The launcher-based constructors seed the databank-spec control from the launcher, read its lists
 * back into the find-compound control, and then show the dialog modally, which blocks until it
 * closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Represents the dialog boxs which show both Find Compound and Databank Spec tabs.
    /// </summary>
    public class DbankCompoundDialogBox : IDbankCompoundDialogBox
    {
        #region Interface Implementation
        /// <summary>
        /// Inner tab control taken from the form's InternalTabControl; every control property below
        /// reads through it, so it must be created by CreateTabDialog before any of them is used.
        /// </summary>
        private IDbankFindTabDialogCtl m_ctlTabDialog;
        /// <summary>
        /// Built once by CreateTabDialog, which does nothing while this is non-null, so the mode,
        /// title and window names in force at first creation decide the form for the object's
        /// lifetime.
        /// </summary>
        private TabDialogForm m_dlgBoxTab;
        /// <summary>
        /// Owner used by ShowDialog and by the NIST non-modal Show; it stays null until
        /// SetOwnerHandle is called, and each call replaces it with a new wrapper.
        /// </summary>
        private UnmanagedOwnerWindow m_OwnerWindow;
        /// <summary>
        /// Set only by the launcher-based constructors; AddSelectedCompounds and
        /// UpdateSelectedDatabanks dereference it without a null check.
        /// </summary>
        private IFindCompoundLauncher FindCompoundLauncher;
        /// <summary>
        /// Set by the NIST constructor and the two-launcher constructor; the NIST mix launch path
        /// and NISTTabButtonClicked read from it.
        /// </summary>
        private INISTDataLauncher NISTDataLauncher;

        /// <summary>
        /// Besides choosing the form constructor, this gates every ButtonClicked raise: that event
        /// fires only when the value is 1.
        /// </summary>
        private int m_tde;			//version of compound dialog box for use in TDE context: 1 = NIST version; 2 = DB version; 3 = TD version 

        /// <summary>
        /// Raised after the form has been closed, with this wrapper as sender.
        /// </summary>
        public event DbankFindTabDialogCloseEventHandler ClosedTabDialog;
        /// <summary>
        /// This is the event declaration. This event is generated when compounds are added to the page.
        /// </summary>
        public event FindCompoundChangeEventHandler CompoundsAdded;
        /// <summary>
        /// Raised only in NIST mode (m_tde == 1), either relaying the inner control's arguments or
        /// carrying just a help code.
        /// </summary>
        public event NISTDataButtonClickedEventHandler ButtonClicked;
        public event DatabankSpecChangeEventHandler DatabanksChanged;

        /// <summary>
        /// Filled only by the NIST constructor and passed to the form only when m_tde is 1; it
        /// stays empty when no compound name is given.
        /// </summary>
        private String m_title					= "";
        private String m_className				= "";
        /// <summary>
        /// A non-empty window name makes CreateTabDialog, outside NIST mode, build a form bound to
        /// a named parent window.
        /// </summary>
        private String m_windowName				= "";
        /// <summary>
        /// Filled through the out parameter of the TabDialogForm constructors, and later used as
        /// the owner handle.
        /// </summary>
        private IntPtr m_hwnd					= IntPtr.Zero;

        //Constructors
        /// <summary>
        /// This constructor is used when there is no tree control.
        /// </summary>
        public DbankCompoundDialogBox()
        {
            // No form is created here; the first call that reaches CreateTabDialog builds a plain
            // TabDialogForm, because the window name is empty.
            m_tde = 3;		//TD dialog box.
        }

        /// <summary>
        /// This constructor is used for newdiction.
        /// </summary>
        public DbankCompoundDialogBox(IFindCompoundLauncher IFCL, INISTDataLauncher INL)
        {
            // Used only to suppress the " from ..." suffix on the title further down.
            bool isHysys = false;
            FindCompoundLauncher = IFCL;
            NISTDataLauncher = INL;
            m_tde = 2;		//DB dialog box
            // The class and window names must be read before CreateTabDialog runs, because it uses
            // them to build the form against the parent window.
            m_className = NISTDataLauncher.GetClassName();
            m_windowName = NISTDataLauncher.GetWindowName();
            // String.Contains is ordinal and case-sensitive, so only a window name containing the
            // exact uppercase text sets the flag.
            if (!String.IsNullOrEmpty(m_windowName) && m_windowName.Contains("HYSYS"))
            {
                isHysys = true;
            }

            // Cleared so that only the out parameter from TabDialogForm's constructor can set it.
            m_hwnd = IntPtr.Zero;

            // The field is always null inside a constructor, so this block always runs; on failure
            // the constructor returns before any event is subscribed.
            if (null == m_dlgBoxTab)
            {
                try
                {
                    CreateTabDialog();
                    m_dlgBoxTab.SetFormStyle(true);
                }
                catch (Exception e)
                {
                    String msg = "Failed to create FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            // Only a non-empty search string is forwarded; the launcher is asked for it twice.
            if (IFCL.GetInitialSearchString() != "")
            {
                FindCompoundControl.SetInitialSearchString(IFCL.GetInitialSearchString());
            }
            // Hooks this object's own handlers to its public events, so compound additions and
            // databank changes re-raised from the inner control reach the launcher.
            this.CompoundsAdded += new FindCompoundChangeEventHandler(AddSelectedCompounds);
            this.DatabanksChanged += new DatabankSpecChangeEventHandler(UpdateSelectedDatabanks);
            IDatabankCollection SelectedDatabanks;
            IDatabankCollection AvailableDatabanks;
            // Both collections come back through out parameters; the selected one is pushed even
            // when null, while the available one is pushed only when non-null.
            IFCL.GetSelectedDatabanks(out SelectedDatabanks);
            IFCL.GetAvailableDatabanks(out AvailableDatabanks);
            this.DatabankSpecificationsControl.SetSelectedDatabanks(SelectedDatabanks);
            if (AvailableDatabanks != null)
            {
                this.DatabankSpecificationsControl.RefreshAvailableDatabanks(AvailableDatabanks);
            }
            this.DatabankSpecificationsControl.SetFilterCheckBox(IFCL.FilterEnabled());
            // The lists are read back from the spec control, not taken from the launcher, so the
            // find-compound control sees the spec control's view; entries are treated as IDatabank
            // further on.
            System.Collections.IList aList = this.DatabankSpecificationsControl.GetSelectedDatabanks();
            System.Collections.IList aList2 = this.DatabankSpecificationsControl.GetAvailableDatabanks();
            IDatabaseCollection aDatabaseSet = this.DatabankSpecificationsControl.GetAvailableDatabases();

            // The database is set before the databank lists; each list step below runs in its own
            // try, and any failure shows a message and ends the constructor before the dialog is
            // shown.
            this.FindCompoundControl.SetDatabase(this.FindCompoundLauncher.Database);
            if (aList != null)
            {
                try
                {
                    this.FindCompoundControl.SetSelectedDatabanks(aList);
                }
                catch (Exception e)
                {
                    String msg = "Selected databanks not setup correctly.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (aList2 != null)
            {
                try
                {
                    this.FindCompoundControl.SetAllDatabanks(aList2);
                }
                catch (Exception e)
                {
                    String msg = "Available databanks not setup correctly.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }

            if (aDatabaseSet != null)
            {
                this.FindCompoundControl.SetAllDatabases(aDatabaseSet);
            }

            // When the launcher disallows the databanks tab, only the compounds tab is shown, and
            // the title records the data source unless the parent is HYSYS.
            if (!IFCL.CanShowDatabanksTab())
            {
                // Falls back to the launcher's database when nothing is selected in either the
                // launcher or the control; for example, alias "DB1" yields a title ending " from
                // DB1".
                if (null == SelectedDatabanks || null == aList || aList.Count == 0)
                {
                    if (this.FindCompoundLauncher.Database != null)
                    {
                        IDatabase used = this.FindCompoundLauncher.Database;
                        if (!isHysys)
                        {
                            m_dlgBoxTab.Text += " from " + used.Alias;
                        }
                    }
                }
                else
                {
                    // This takes the first entry of the list read back from the databank control,
                    // which is reached only when that list is non-null and non-empty.
                    IDatabank usedDatabank = (IDatabank)aList[0];
                    IDatabase used = usedDatabank.Database;
                    if (!isHysys)
                    {
                        // For example, a first databank named "PURE" in a database with alias
                        // "DB1" appends " from PURE in DB1".
                        m_dlgBoxTab.Text += " from " + usedDatabank.Name + " in " + used.Alias;
                    }
                }

                try
                {
                    // Modal, so this blocks until the dialog closes; the finally block calls
                    // UpdateDialog after it returns, and also after the catch's return.
                    this.LaunchDialog(Control_Type.Control_Type_Compounds, true);
                }
                catch (Exception e)
                {
                    String msg = "Failed to launch FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                finally
                {
                    m_dlgBoxTab.UpdateDialog();
                }
            }
            else
            {
                try
                {
                    // With the databanks tab allowed, both tabs are shown and the compounds tab
                    // starts active.
                    this.LaunchDialog(Control_Type.Control_Type_TabDialog_CompoundActive, true);
                }
                catch (Exception e)
                {
                    String msg = "Failed to launch FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                finally
                {
                    m_dlgBoxTab.UpdateDialog();
                }
            }
        }

        /// <summary>
        /// This constructor is used when NISTdata button is clicked in TDE UI.
        /// </summary>
        public DbankCompoundDialogBox(INISTDataLauncher INL)
        {
            // Unlike the launcher constructors, form creation here has no try, so its exceptions
            // reach the caller.
            NISTDataLauncher = INL;
            m_tde = 1;		//NIST dialog box

            // For example, "water" gives the title "WATER properties from NIST/TDE"; a null or
            // empty name leaves the title empty.
            string compoundName = NISTDataLauncher.GetCompoundName();
            if (!String.IsNullOrEmpty(compoundName))
            {
                m_title = compoundName.ToUpperInvariant() + " properties from NIST/TDE";
            }

            m_className = NISTDataLauncher.GetClassName();
            m_windowName = NISTDataLauncher.GetWindowName();

            // Filled by the launcher through an out parameter and handed to the NIST data control
            // unchanged.
            System.Collections.ArrayList aList;
            NISTDataLauncher.GetNISTPropList(out aList);

            if (null == m_dlgBoxTab)
            {
                CreateTabDialog();
                // The form is only built here, not shown; LaunchNISTDialog or LaunchNISTMixDialog
                // must be called to display it.
                m_dlgBoxTab.SetFormStyle(false);
            }

            // Routes NIST button events, re-raised through ButtonClicked in this mode, back to the
            // NIST launcher.
            this.ButtonClicked += new NISTDataButtonClickedEventHandler(NISTTabButtonClicked);

            this.ApedNISTDataControl.SetCompoundName(compoundName);
            this.ApedNISTDataControl.SetNISTPropList(aList);
        }

        /// <summary>
        /// This constructor is used in standalone application.
        /// </summary>
        public DbankCompoundDialogBox(IFindCompoundLauncher IFCL)
            : this(IFCL, (HelpEventHandler)null)
        {
        }

        /// <summary>
        /// This constructor allows an external help handler to be delegated to. This provides for possible 
        /// overriding of the default help handling implementation, so that dialogs hosted by another 
        /// application can use that application's help.
        /// </summary>
        public DbankCompoundDialogBox(IFindCompoundLauncher IFCL, HelpEventHandler externalHelpHandler)
        {
            FindCompoundLauncher = IFCL;
            m_tde = 2;		//DB dialog box
            // Empty names make CreateTabDialog build a form with no parent lookup, so m_hwnd stays
            // zero.
            m_className = "";
            m_windowName = "";
            m_hwnd = IntPtr.Zero;


            if (null == m_dlgBoxTab)
            {
                try
                {
                    CreateTabDialog();
                    m_dlgBoxTab.SetFormStyle(false);
                }
                catch (Exception e)
                {
                    String msg = "Failed to create FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }


            // The help handler is attached through the form's internal tab control, after creation
            // and before any data is loaded.
            if (externalHelpHandler != null)
            {
                m_dlgBoxTab.InternalTabControl.FindCompoundControl.attachAppSpecificHelp(externalHelpHandler);
            }


            if (IFCL.GetInitialSearchString() != "")
            {
                FindCompoundControl.SetInitialSearchString(IFCL.GetInitialSearchString());
            }
            this.CompoundsAdded += new FindCompoundChangeEventHandler(AddSelectedCompounds);
            this.DatabanksChanged += new DatabankSpecChangeEventHandler(UpdateSelectedDatabanks);
            IDatabankCollection SelectedDatabanks;
            IDatabankCollection AvailableDatabanks;
            IFCL.GetSelectedDatabanks(out SelectedDatabanks);
            IFCL.GetAvailableDatabanks(out AvailableDatabanks);
            this.DatabankSpecificationsControl.SetSelectedDatabanks(SelectedDatabanks);
            if (AvailableDatabanks != null)
            {
                this.DatabankSpecificationsControl.RefreshAvailableDatabanks(AvailableDatabanks);
            }
            this.DatabankSpecificationsControl.SetFilterCheckBox(IFCL.FilterEnabled());
            System.Collections.IList aList = this.DatabankSpecificationsControl.GetSelectedDatabanks();
            System.Collections.IList aList2 = this.DatabankSpecificationsControl.GetAvailableDatabanks();
            IDatabaseCollection aDatabaseSet = this.DatabankSpecificationsControl.GetAvailableDatabases();

            this.FindCompoundControl.SetDatabase(this.FindCompoundLauncher.Database);
            if (aList != null)
            {
                try
                {
                    this.FindCompoundControl.SetSelectedDatabanks(aList);
                }
                catch (Exception e)
                {
                    String msg = "Selected databanks not setup correctly.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (aList2 != null)
            {
                try
                {
                    this.FindCompoundControl.SetAllDatabanks(aList2);
                }
                catch (Exception e)
                {
                    String msg = "Available databanks not setup correctly.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }

            if (aDatabaseSet != null)
            {
                this.FindCompoundControl.SetAllDatabases(aDatabaseSet);
            }

            // Same flow as the two-launcher constructor, except that the title suffix is always
            // added and a launch failure neither returns early nor calls UpdateDialog.
            if (!IFCL.CanShowDatabanksTab())
            {
                if (null == SelectedDatabanks || null == aList || aList.Count == 0)
                {
                    if (this.FindCompoundLauncher.Database != null)
                    {
                        IDatabase used = this.FindCompoundLauncher.Database;
                        m_dlgBoxTab.Text += " from " + used.Alias;
                    }
                }
                else
                {
                    IDatabank usedDatabank = (IDatabank)aList[0];
                    IDatabase used = usedDatabank.Database;
                    m_dlgBoxTab.Text += " from " + usedDatabank.Name + " in " + used.Alias;
                }

                try
                {
                    this.LaunchDialog(Control_Type.Control_Type_Compounds, true);
                }
                catch (Exception e)
                {
                    String msg = "Failed to launch FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                try
                {
                    this.LaunchDialog(Control_Type.Control_Type_TabDialog_CompoundActive, true);
                }
                catch (Exception e)
                {
                    String msg = "Failed to launch FindCompounds dialog.";
                    System.Windows.Forms.MessageBox.Show(e.Message + ": " + msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
        }


        /// <summary>
        /// This and the following properties only delegate to the inner tab control, so they
        /// require the form to exist already.
        /// </summary>
        public IDatabankSpecCtl DatabankSpecificationsControl
        {
            get
            {
                return m_ctlTabDialog.DatabankSpecificationsControl;
            }
        }

        public IFindCompoundCtl FindCompoundControl
        {
            get
            {
                return m_ctlTabDialog.FindCompoundControl;
            }
        }

        public IApedNISTDataCtl ApedNISTDataControl
        {
            get
            {
                return m_ctlTabDialog.ApedNISTDataControl;
            }
        }

        public IApedNISTMixDataCtl ApedNISTMixDataControl
        {
            get
            {
                return m_ctlTabDialog.ApedNISTMixDataControl;
            }
        }

        public IDbankFindTabDialogCtl TabDialogControl
        {
            get
            {
                return m_ctlTabDialog;
            }
        }

        /// <summary>
        /// Takes effect on the next ShowDialog or NIST non-modal Show; it does not change a form
        /// that is already shown.
        /// </summary>
        public void SetOwnerHandle(IntPtr iOwnerHandle)
        {
            m_OwnerWindow = new UnmanagedOwnerWindow(iOwnerHandle);
        }

        /// <summary>
        /// Only ensures that the form exists.
        /// </summary>
        public void InitializeFromIDatabase(IDatabase dbase)
        {
            CreateTabDialog();
        }

        /// <summary>
        /// The form is created first so that the spec control exists before it reads the default
        /// configuration.
        /// </summary>
        public void InitializeFromDefaultConfigFile()
        {
            CreateTabDialog();
            m_ctlTabDialog.DatabankSpecificationsControl.InitializeFromDefaultConfigFile();
        }

        public void InitializeFromNamedConfigFile(String fileName)
        {
            CreateTabDialog();
            m_ctlTabDialog.DatabankSpecificationsControl.InitializeFromNamedConfigFile(fileName);
        }

        /// <summary>
        /// Ensures the form exists, sets which tabs are visible and which is active for the
        /// requested mode, then shows the form modally or modelessly.
        /// </summary>
        public void LaunchDialog(Control_Type controlType, bool bModal)
        {
            CreateTabDialog();
            DialogResult result;
            switch (controlType)
            {
                case Control_Type.Control_Type_TabDialog:
                    m_ctlTabDialog.ShowFindCompoundTab(true);
                    m_ctlTabDialog.ShowDatabankSpecTab(true);
                    break;
                case Control_Type.Control_Type_TabDialog_DatabankActive:
                    m_ctlTabDialog.ShowFindCompoundTab(true);
                    m_ctlTabDialog.ShowDatabankSpecTab(true);
                    m_ctlTabDialog.SetDatabankSpecTabAsActive();
                    break;
                case Control_Type.Control_Type_TabDialog_CompoundActive:
                    m_ctlTabDialog.ShowFindCompoundTab(true);
                    m_ctlTabDialog.ShowDatabankSpecTab(true);
                    m_ctlTabDialog.SetFindCompoundTabAsActive();
                    break;
                case Control_Type.Control_Type_Databanks:
                    m_ctlTabDialog.ShowFindCompoundTab(false);
                    m_ctlTabDialog.ShowDatabankSpecTab(true);
                    break;
                case Control_Type.Control_Type_Compounds:
                    // For compounds only, the spec tab is hidden before the find tab is shown.
                    m_ctlTabDialog.ShowDatabankSpecTab(false);
                    m_ctlTabDialog.ShowFindCompoundTab(true);
                    break;
                case Control_Type.Control_Type_NISTData:
                    // Single-compound NIST mode passes 1 and empty names; mix mode below passes 2
                    // and two names read from the NIST launcher.
                    m_ctlTabDialog.ShowNISTDataTab(true, 1, "", "");
                    break;
                case Control_Type.Control_Type_NISTMixData:
                    String mixinName1 = NISTDataLauncher.GetCompoundName();
                    String mixinName2 = NISTDataLauncher.GetCompoundName2();
                    m_ctlTabDialog.ShowNISTDataTab(true, 2, mixinName1, mixinName2);
                    break;
            }
            if (bModal)
            {
               // Blocks until the dialog is closed, so the code after this line runs only after
               // the user finishes.
               result = m_dlgBoxTab.ShowDialog(m_OwnerWindow);
            }
            else
            {
                // Only NIST mode uses m_hwnd as the owner for a non-modal show; the other modes
                // show the form without an owner.
                if (m_tde == 1)
                {
                    //set parent window
                    if (m_hwnd != IntPtr.Zero)
                    {
                        this.SetOwnerHandle(m_hwnd);
                        m_dlgBoxTab.Show(m_OwnerWindow);	//set window owner relationship
                    }
                    else
                    {
                        m_dlgBoxTab.Show();
                    }
                }
                else
                {
                    m_dlgBoxTab.Show();
                }
            }
            
            // Focus goes to the find-compound control in every mode except NISTData, including
            // NISTMixData; after a modal show this happens once the dialog has closed.
            if(controlType != Control_Type.Control_Type_NISTData)
                FindCompoundControl.SetInitialFocus();
        }

        public void ApedTEDResultFormResize(double x, double y)
        {
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Creates the form and wires events only on the first call; later calls leave the existing
        /// form and subscriptions as they are, so handlers are never attached twice.
        /// </summary>
        private void CreateTabDialog()
        {
            if (null == m_dlgBoxTab)
            {
                if (m_tde == 1)
                {
                    // NIST mode builds the form with a title and wires the form's button event
                    // plus the inner control's close and button events; compound and databank
                    // events are not wired in this mode.
                    m_dlgBoxTab = new TabDialogForm(m_title, m_className, m_windowName, out m_hwnd);
                    m_dlgBoxTab.ButtonClicked += new NISTDataButtonClickedEventHandler(m_dlgBoxTab_ButtonClicked);

                    m_ctlTabDialog = m_dlgBoxTab.InternalTabControl;

                    m_ctlTabDialog.ClosedTabDialog += new DbankFindTabDialogCloseEventHandler(m_ctlTabDialog_ClosedTabDialog);
                    m_ctlTabDialog.ButtonClicked += new NISTDataButtonClickedEventHandler(m_ctlTabDialog_ButtonClicked);
                }
                else
                {
                    // Other modes look up a named parent window; when the handle comes back zero,
                    // a warning is shown and the form stays without an owner.
                    if (!String.IsNullOrEmpty(m_windowName))
                    {
                        m_dlgBoxTab = new TabDialogForm(m_className, m_windowName, out m_hwnd);

                        if (m_hwnd != IntPtr.Zero)
                        {
                            this.SetOwnerHandle(m_hwnd);
                        }
                        else
                        {
                            String msg = "The parent window fails to be identified for FindCompounds dialog.";
                            System.Windows.Forms.MessageBox.Show(msg, "APED", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        m_dlgBoxTab = new TabDialogForm();
                    }

                    m_ctlTabDialog = m_dlgBoxTab.InternalTabControl;
                    // These three subscriptions feed the private relays below, which raise this
                    // class's public events.
                    m_ctlTabDialog.ClosedTabDialog += new DbankFindTabDialogCloseEventHandler(m_ctlTabDialog_ClosedTabDialog);
                    m_ctlTabDialog.CompoundsAdded += new FindCompoundChangeEventHandler(m_ctlTabDialog_CompoundsAdded);
                    m_ctlTabDialog.DatabanksChanged += new DatabankSpecChangeEventHandler(m_ctlTabDialog_DatabanksChanged);
                }
            }
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// Closes the form, then in NIST mode raises ButtonClicked with help code 5, null lists and
        /// an empty tab name, and finally forwards the close with this wrapper as sender.
        /// </summary>
        private void m_ctlTabDialog_ClosedTabDialog(object sender, DbankFindTabDialogCloseEventArgs e)
        {
            m_dlgBoxTab.Close();
            if (ButtonClicked != null && m_tde == 1)
            {
                int iHelpCode = 5;
                ButtonClicked(sender, null, "", null, iHelpCode);
            }
            if (ClosedTabDialog != null)
            {
                ClosedTabDialog(this, e);
            }
        }

        /// <summary>
        /// Relays only the help code from the form's own button event; the property lists and tab
        /// name are replaced with null and empty values.
        /// </summary>
        private void m_dlgBoxTab_ButtonClicked(object sender, System.Collections.ArrayList propNames, String tabName, System.Collections.ArrayList TDEReevalT, int iHelpCode)
        {
            if (ButtonClicked != null && m_tde == 1)
            {
                ButtonClicked(sender, null, "", null, iHelpCode);
            }
        }

        /// <summary>
        /// Re-raises with the inner control as sender; in the launcher modes this reaches
        /// AddSelectedCompounds.
        /// </summary>
        private void m_ctlTabDialog_CompoundsAdded(object sender, FindCompoundChangeEventArgs e)
        {
            if (CompoundsAdded != null)
            {
                CompoundsAdded(sender, e);
            }
        }

        /// <summary>
        /// Unlike the form-level relay, this passes every argument through unchanged.
        /// </summary>
        private void m_ctlTabDialog_ButtonClicked(object sender, System.Collections.ArrayList propNames, String tabName, System.Collections.ArrayList TDEReevalT, int iHelpCode)
        {
            if (ButtonClicked != null && m_tde == 1)
            {
                ButtonClicked(sender, propNames, tabName, TDEReevalT, iHelpCode);
            }
        }

        /// <summary>
        /// Re-raises with the inner control as sender; in the launcher modes this reaches
        /// UpdateSelectedDatabanks.
        /// </summary>
        private void m_ctlTabDialog_DatabanksChanged(object sender, DatabankSpecChangeEventArgs e)
        {
            if (DatabanksChanged != null)
            {
                DatabanksChanged(sender, e);
            }
        }
        #endregion

        #region Event handlers for Newdiction dialog
        /// <summary>
        /// class to allow wrapping of app window handle for owner property of Control.Show()
        /// ensures dialog appears in proper window relative to parented window
        /// </summary>
        private class UnmanagedOwnerWindow : IWin32Window
        {
            /// <summary>
            /// Stores the raw handle unchanged; nothing here checks whether it refers to a live
            /// window.
            /// </summary>
            private IntPtr _hwnd;
            public UnmanagedOwnerWindow(IntPtr handle)
            {
                _hwnd = handle;
            }
            public IntPtr Handle
            {
                get
                {
                    return _hwnd;
                }
            }
        }

        /// <summary>
        /// Reads the current selection from the find-compound control instead of from the event
        /// arguments, and passes it to the launcher as is.
        /// </summary>
        public void AddSelectedCompounds(object sender, FindCompoundChangeEventArgs e)
        {
            System.Collections.IList SelectedCompounds;
            this.TabDialogControl.FindCompoundControl.GetSelectedCompounds(out SelectedCompounds);
            this.FindCompoundLauncher.CompoundsAdded(SelectedCompounds);
        }

        /// <summary>
        /// With help code 4, propNames must hold at least two entries: entry 1 becomes the first
        /// argument, and entry 0 is wrapped alone in a new list. Any other code sends the form's
        /// title text and the original list; the fourth argument is always null.
        /// </summary>
        public void NISTTabButtonClicked(object sender, System.Collections.ArrayList propNames, String tabName, System.Collections.ArrayList TDEReevalT, int iHelpCode)
        {
            if (iHelpCode == 4) {
                String propName1 = propNames[0].ToString(); 
                String propName2 = propNames[1].ToString();
                System.Collections.ArrayList iTableID = new System.Collections.ArrayList();
                iTableID.Add(propName1);
                this.NISTDataLauncher.ButtonClicked(propName2, iTableID, tabName, null, iHelpCode);
            }
            else {
                String str = m_dlgBoxTab.Text;
                this.NISTDataLauncher.ButtonClicked(str, propNames, tabName, null, iHelpCode);
            }
        }

        /// <summary>
        /// Forwards straight to the NIST data control, so the form must already exist.
        /// </summary>
        public void PushParaCitation(String desPara, string citationIndex, string citation)
        {
            this.ApedNISTDataControl.PushParaCitation(desPara, citationIndex, citation);
        }

        public void PushParaReeval(int TDERevalTpoint, System.Collections.ArrayList reevalx, System.Collections.ArrayList reevaly)
        {
        }

        public void PushParaFitting(int Fitting, string desProp, int numExpMix, System.Collections.ArrayList CalValue, 
            System.Collections.ArrayList CalX1, System.Collections.ArrayList CalTemp, System.Collections.ArrayList CalPres)
        {
        }

        public void PushPropConsistencyTestBack(String desProp, double t0VLEQuality, System.Collections.ArrayList t1Herington, 
            System.Collections.ArrayList t2VanNess, System.Collections.ArrayList t3Point, System.Collections.ArrayList t4Infinite)
        {
        }

        public void PushPropDRSDefaultPropertyBack(String DRSDefaultProperty)
        {
        }
        /// <summary>
        /// Non-modal, so this returns immediately while the dialog stays open.
        /// </summary>
        public void LaunchNISTDialog()
        {
            LaunchDialog(Control_Type.Control_Type_NISTData, false);
        }

        public void LaunchNISTMixDialog()
        {
            LaunchDialog(Control_Type.Control_Type_NISTMixData, false);
        }

        /// <summary>
        /// The field keeps the closed form, so CreateTabDialog will not build a new one.
        /// </summary>
        public void OnCloseTDEDialog()
        {
            m_dlgBoxTab.Close();
        }

        /// <summary>
        /// Runs only when the launcher allows changes to its lists. It copies the spec control's
        /// selection into a new DatabankCollection, so an empty selection sends an empty
        /// collection, and each entry must be an IDatabank for the foreach cast to succeed.
        /// </summary>
        public void UpdateSelectedDatabanks(object sender, DatabankSpecChangeEventArgs e)
        {
            if (this.FindCompoundLauncher.CanModifyDatabankLists())
            {
                System.Collections.IList SelectedDatabanks = this.DatabankSpecificationsControl.GetSelectedDatabanks();
                IDatabankCollection selectedDatabanks;

                selectedDatabanks = new DatabankCollection();
                foreach (IDatabank aDatabank in SelectedDatabanks)
                {
                    selectedDatabanks.Add(aDatabank);
                }

                this.FindCompoundLauncher.SetSelectedDatabanks(selectedDatabanks);
            }
        }


        #endregion
    }
}
