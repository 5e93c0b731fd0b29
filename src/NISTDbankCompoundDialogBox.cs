/*
 * Wraps a tab dialog form and relays calls and events between it and one of two launchers: a
 * NIST/TDE data launcher or a find-compound launcher. The constructor that runs sets m_tde (1 for
 * NIST/TDE, 2 for find-compound, 3 for the default constructor). That mode decides how
 * CreateTabDialog builds the form, which inner control events get subscribed, and whether
 * ButtonClicked is forwarded. CreateTabDialog builds the form once, and later LaunchDialog and
 * Initialize calls reuse it. Inner control events are re-raised as this class's events, which the
 * constructors hook to AddSelectedCompounds, UpdateSelectedDatabanks or NISTTabButtonClicked so
 * results reach the launcher.
 */
using System;
using System.Collections;
using System.Windows.Forms;



namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for NISTDbankCompoundDialogBox.
	/// </summary>
	public class NISTDbankCompoundDialogBox : IDbankCompoundDialogBox
	{
		/// <summary>
		/// Set to the form's InternalTabControl by CreateTabDialog; every control property below
		/// reads through it, so until CreateTabDialog has run they throw NullReferenceException.
		/// </summary>
		private IDbankFindTabDialogCtl m_ctlTabDialog;
		private NISTTabDialogForm m_dlgBoxTab;

		public event DbankFindTabDialogCloseEventHandler ClosedTabDialog;
		public event FindCompoundChangeEventHandler CompoundsAdded;
		public event NISTDataButtonClickedEventHandler ButtonClicked;
		public event DatabankSpecChangeEventHandler DatabanksChanged;

		/// <summary>
		/// Only one of these two launchers is assigned, by the matching constructor; the other
		/// stays null, so handlers that use it suit only that mode.
		/// </summary>
		IFindCompoundLauncher FindCompoundLauncher;
		INISTDataLauncher NISTDataLauncher;
		
		/// <summary>
		/// Filled by the NIST/TDE constructor before CreateTabDialog, because the mode-1 form
		/// constructor takes them as arguments; in the other modes they stay empty.
		/// </summary>
		string m_title = "";
		string m_className = "";
		string m_windowName = "";
		string m_className2 = "";
		string m_windowName2 = "";
		string m_className3 = "";
		string m_windowName3 = "";
		string m_className4 = "";
		string m_windowName4 = "";
		/// <summary>
		/// Written only through the out argument of the mode-1 form constructor; otherwise it stays
		/// IntPtr.Zero and LaunchDialog uses it as the owner handle anyway.
		/// </summary>
		IntPtr m_hwnd = IntPtr.Zero;

		
		/// <summary>
		/// Lets a raw window handle act as an IWin32Window so it can be passed to ShowDialog as the
		/// owner.
		/// </summary>
		private class UnmanagedOwnerWindow : IWin32Window
		{
			private IntPtr _hwnd;
			public UnmanagedOwnerWindow(IntPtr handle)
			{
				this._hwnd = handle;
			}

			public IntPtr Handle
			{
				get { return this._hwnd; }
			}
		}

		private UnmanagedOwnerWindow m_OwnerWindow;
		/// <summary>
		/// Mode flag: 1 NIST/TDE, 2 find-compound, 3 default. Event forwarding and form
		/// construction branch on it, and only value 1 picks the full form constructor.
		/// </summary>
		int m_tde = 3;

		public NISTDbankCompoundDialogBox()
		{
			m_tde = 3;
		}

		/// <summary>
		/// The launcher data must be read before CreateTabDialog, since the mode-1 form is built
		/// from the title and class/window names. The title depends on the compound count: with 1
		/// compound and a name like "water" it becomes "WATER properties from NIST/TDE (version
		/// 5.0)"; with 2 named compounds it is a fixed text; otherwise it stays empty.
		/// </summary>
		public NISTDbankCompoundDialogBox(INISTDataLauncher INL)
		{
			NISTDataLauncher = INL;
			m_tde = 1;
	
			int iCpdNum = NISTDataLauncher.GetNumberOfCompound();
			string strCpdName = NISTDataLauncher.GetCompoundName();
			string strCpdName2 = NISTDataLauncher.GetCompoundName2();
			if (iCpdNum == 1 && !String.IsNullOrEmpty(strCpdName))
			{
				m_title = strCpdName.ToUpperInvariant() + " properties from NIST/TDE (version 5.0)";
			}
			if (iCpdNum == 2 && !String.IsNullOrEmpty(strCpdName) && !String.IsNullOrEmpty(strCpdName2))
			{
				m_title = "Data retrieval result from NIST/TDE (version 5.0)";
			}
			
			m_className = NISTDataLauncher.GetClassName();
			m_className2 = NISTDataLauncher.GetClassName2();
			m_className3 = NISTDataLauncher.GetClassName3();
			m_className4 = NISTDataLauncher.GetClassName4();
			
			m_windowName = NISTDataLauncher.GetWindowName();
			m_windowName2 = NISTDataLauncher.GetWindowName2();
			m_windowName3 = NISTDataLauncher.GetWindowName3();
			m_windowName4 = NISTDataLauncher.GetWindowName4();
			
			ArrayList NISTPropList;
			NISTDataLauncher.GetNISTPropList(out NISTPropList);
			ArrayList NISTMixPropList;
			NISTDataLauncher.GetNISTMixPropList(out NISTMixPropList);	

			string desProp = "";
			if (iCpdNum == 2)
			{
				// For a binary system the first mix entry's short property name is passed on as
				// the form's data node name; the list needs at least one element, since an empty
				// ArrayList makes the indexer throw ArgumentOutOfRangeException.
				IApedNISTMixPropValue NISTMixProp = (IApedNISTMixPropValue)NISTMixPropList[0];
				desProp = NISTMixProp.DesPropShort;
			}
			//Called from NIST/TDE server
			if (m_dlgBoxTab == null)
			{
				CreateTabDialog(desProp);
				// The NIST/TDE path passes false here, and the find-compound path passes true.
				m_dlgBoxTab.SetFormStyle(false);
			}

			//Setup the possible behaviours when user close it w/o pushing the button
			this.ButtonClicked += new NISTDataButtonClickedEventHandler(NISTTabButtonClicked);
	
			//Getting the compound name to NIST/TDE GUI
			if (iCpdNum == 1)
			{
				ApedNISTDataControl.SetCompoundName(strCpdName);
			}

			if (iCpdNum == 2)
			{
				ApedNISTMixDataControl.SetMixCompoundName(strCpdName, strCpdName2);
			}

			//Getting the requested property list to NIST/TDE GUI
			if (iCpdNum == 1)
			{
				ApedNISTDataControl.SetNISTPropList(NISTPropList);
			}

			if (iCpdNum == 2)
			{
				ApedNISTMixDataControl.SetNISTMixPropList(NISTMixPropList);

				// Binary parameters are regressed from VLE data sets only (the Regression Console
				// lists those), so the console and results pages are offered when one is given.
				bool bVLE = false;
				foreach (IApedNISTMixPropValue NISTMixProp in NISTMixPropList)
				{
					// The |= keeps bVLE true once any entry matches; the match is exact,
					// case-sensitive string equality.
					bVLE |= NISTMixProp.PropNameIdx == "Binary VLE";
				}
				ApedNISTMixDataControl.SetTabPages(bVLE, bVLE);
			}
		}

		/// <summary>
		/// Builds the form, wires the compound and databank handlers, copies the launcher's
		/// databank selection into the spec control and from there into the find control, then
		/// shows the dialog modally. The constructor therefore does not return until the dialog is
		/// closed.
		/// </summary>
		public NISTDbankCompoundDialogBox(IFindCompoundLauncher IFCL)
		{
			FindCompoundLauncher = IFCL;
			m_tde = 2;
			//Called from APropsGUI
			//Call CreateTabDialog
			if (m_dlgBoxTab == null)
			{
				CreateTabDialog(null);
				m_dlgBoxTab.SetFormStyle(true);
			}

			//Group the add event handlers
			CompoundsAdded += new FindCompoundChangeEventHandler(AddSelectedCompounds);
			DatabanksChanged += new DatabankSpecChangeEventHandler(UpdateSelectedDatabanks);

			IDatabankCollection databanks;
			IFCL.GetSelectedDatabanks(out databanks);

			IDatabankCollection dbs;
			IFCL.GetAvailableDatabanks(out dbs);

			DatabankSpecificationsControl.SetSelectedDatabanks(databanks);
			// The selected set is passed on even when null, but the available list is refreshed
			// only when the launcher supplied one.
			if (dbs != null)
			{
				DatabankSpecificationsControl.RefreshAvailableDatabanks(dbs);
			}
			DatabankSpecificationsControl.SetFilterCheckBox(IFCL.FilterEnabled());

			if (IFCL.GetInitialSearchString() != "")
			{
				FindCompoundControl.SetInitialSearchString(IFCL.GetInitialSearchString());
			}

			// These are read back from the spec control, not taken from the launcher's
			// collections, so the find control gets the spec control's view of the selection.
			IList databankObjects = DatabankSpecificationsControl.GetSelectedDatabanks();
			IList allDatabanks = DatabankSpecificationsControl.GetAvailableDatabanks();
			IDatabaseCollection dBases = DatabankSpecificationsControl.GetAvailableDatabases();

			FindCompoundControl.SetDatabase(FindCompoundLauncher.Database);
			//Change to letting APropsGUI to do the FindControl init. (at the time of request)
			if (databankObjects != null)
			{
				FindCompoundControl.SetSelectedDatabanks(databankObjects);
			}
			if (allDatabanks != null)
			{
				FindCompoundControl.SetAllDatabanks(allDatabanks);
			}
			if (dBases != null)
			{
				FindCompoundControl.SetAllDatabases(dBases);
			}

			//APropsGUI should determine which control to show
			if (!IFCL.CanShowDatabanksTab())
			{
				// Without a databank tab, the form text gets a source suffix. With no selected
				// databank it names only the database alias. Otherwise it uses the first databank
				// and its database, e.g. "Find" with databank PURE in APED becomes "Find from PURE
				// in APED".
				if (databanks == null || databankObjects == null || databankObjects.Count == 0)
				{
					//correct name in TabDialog title when accessed from APropsGUI
					if (FindCompoundLauncher.Database != null)
					{
						IDatabase db = FindCompoundLauncher.Database;
						m_dlgBoxTab.Text = m_dlgBoxTab.Text + " from " + db.Alias;
					}
				}
				else
				{
					// Reached only when the spec control reports at least one selected databank;
					// the first one is used for the title.
					IDatabank dbank = (IDatabank)(databankObjects[0]);
					IDatabase db = dbank.Database;
					m_dlgBoxTab.Text = m_dlgBoxTab.Text + " from " + dbank.Name + " in " + db.Alias;
				}
				LaunchDialog(Control_Type.Control_Type_Compounds, true);
			}
			else
				LaunchDialog(Control_Type.Control_Type_TabDialog_CompoundActive, true);
		}
 
		
		#region IDbankCompound Dialog Member

		/// <summary>
		/// Each control property delegates to m_ctlTabDialog, so it needs CreateTabDialog to have
		/// run.
		/// </summary>
		public IDatabankSpecCtl DatabankSpecificationsControl
		{
			get
			{
				return this.m_ctlTabDialog.DatabankSpecificationsControl;
			}
		}

		public IFindCompoundCtl FindCompoundControl
		{
			get
			{
				return this.m_ctlTabDialog.FindCompoundControl;
			}
		}

		public IApedNISTDataCtl ApedNISTDataControl
		{
			get
			{
				return this.m_ctlTabDialog.ApedNISTDataControl;
			}
		}

		public IApedNISTMixDataCtl ApedNISTMixDataControl
		{
			get
			{
				return this.m_ctlTabDialog.ApedNISTMixDataControl;
			}
		}

        public IDbankFindTabDialogCtl TabDialogControl
        {
            get
            {
                return m_ctlTabDialog;
            }
        }

        public void SetOwnerHandle(IntPtr iOwnerHandle)
        {
            // Each call replaces the owner wrapper; LaunchDialog calls this before a modal show.
            m_OwnerWindow = new UnmanagedOwnerWindow(iOwnerHandle);
        }

        public void InitializeFromIDatabase(IDatabase dbase)
        {
            
            // Only ensures the form exists; the database argument is not passed on.
            this.CreateTabDialog(null);
        }

		public void InitializeFromDefaultConfigFile()
		{
			// The form must exist before its spec control can load the configuration, hence the
			// order.
			this.CreateTabDialog( null );
			this.m_ctlTabDialog.DatabankSpecificationsControl.InitializeFromDefaultConfigFile();
		}

		public void InitializeFromNamedConfigFile( string fileName )
		{
			this.CreateTabDialog( null );
			this.m_ctlTabDialog.DatabankSpecificationsControl.InitializeFromNamedConfigFile( fileName );
		}

		/// <summary>
		/// Creates the form if needed, sets which tabs are visible for the requested layout, then
		/// shows the form modally or modelessly. The mix layout reads the compound names from
		/// NISTDataLauncher, so it suits mode 1 only.
		/// </summary>
		public void LaunchDialog( Control_Type controlType, bool bModal )
		{
			this.CreateTabDialog( null );
			switch( controlType )
			{
				case Control_Type.Control_Type_TabDialog:
					this.m_ctlTabDialog.ShowFindCompoundTab( true );
					this.m_ctlTabDialog.ShowDatabankSpecTab( true );
					break;
				case Control_Type.Control_Type_TabDialog_DatabankActive:
					this.m_ctlTabDialog.ShowFindCompoundTab( true );
					this.m_ctlTabDialog.ShowDatabankSpecTab( true );
					this.m_ctlTabDialog.SetDatabankSpecTabAsActive();
					break;
				case Control_Type.Control_Type_TabDialog_CompoundActive:
					this.m_ctlTabDialog.ShowFindCompoundTab( true );
					this.m_ctlTabDialog.ShowDatabankSpecTab( true );
					this.m_ctlTabDialog.SetFindCompoundTabAsActive();
					break;
				case Control_Type.Control_Type_Databanks:
					this.m_ctlTabDialog.ShowFindCompoundTab( false );
					this.m_ctlTabDialog.ShowDatabankSpecTab( true );
					break;
				case Control_Type.Control_Type_Compounds:
					this.m_ctlTabDialog.ShowDatabankSpecTab( false );
					this.m_ctlTabDialog.ShowFindCompoundTab( true );
					break;
				case Control_Type.Control_Type_NISTData:
					// The single-compound page is given count 1 and empty names; the mix case
					// passes 2 with both launcher names.
					this.m_ctlTabDialog.ShowNISTDataTab(true, 1, "", "");
					break;
				case Control_Type.Control_Type_NISTMixData:
					string NIST_CpdName = NISTDataLauncher.GetCompoundName();
					string NIST_CpdName2 = NISTDataLauncher.GetCompoundName2();
					this.m_ctlTabDialog.ShowNISTDataTab(true, 2, NIST_CpdName, NIST_CpdName2);
					break;
	
			}

			DialogResult result;
			// Modal shows always pass m_OwnerWindow built from m_hwnd, which is IntPtr.Zero
			// outside mode 1. Every modeless branch calls Show without an owner; the mode-1 branch
			// with a handle only refreshes m_OwnerWindow.
			if (bModal)
			{
				this.SetOwnerHandle(m_hwnd);
				//Finding Window
				result = this.m_dlgBoxTab.ShowDialog(m_OwnerWindow);				
			}
			else
			{
				if (m_tde == 1)
				{
					if (m_hwnd != IntPtr.Zero)
					{
						this.SetOwnerHandle(m_hwnd);
						//Finding Window
						this.m_dlgBoxTab.Show();
					}
					else
						this.m_dlgBoxTab.Show();
				}
				else
					this.m_dlgBoxTab.Show();
			}

			// Focus goes to the find control for every layout except the single NIST page,
			// including the mix page.
			if (controlType != Control_Type.Control_Type_NISTData)
			{
				this.FindCompoundControl.SetInitialFocus();
			}
		}

		#endregion

		/// <summary>
		/// Builds the form only when none exists, so repeat calls are harmless. Mode 1 uses the
		/// full constructor, gets m_hwnd back, and subscribes ButtonClicked on both the form and
		/// its inner control. Other modes use the parameterless form and subscribe the compound and
		/// databank events. ClosedTabDialog is hooked in both cases.
		/// </summary>
		private void CreateTabDialog( string DataNodeName )		//NodeName for getting the default Property List
		{
			if (this.m_dlgBoxTab == null)
			{
				//Called from NIST/TDE server
				if (m_tde == 1)
				{
					this.m_dlgBoxTab = new NISTTabDialogForm(m_title, m_className, m_windowName, m_className2, m_windowName2, m_className3, m_windowName3, m_className4, m_windowName4, DataNodeName, out m_hwnd);
					m_dlgBoxTab.ButtonClicked += new NISTDataButtonClickedEventHandler(m_dlgBoxTab_ButtonClicked);


					//assigning the contained control shortcut to the tab dialogs contained controls
					this.m_ctlTabDialog = this.m_dlgBoxTab.InternalTabControl;
					this.m_ctlTabDialog.ClosedTabDialog += new DbankFindTabDialogCloseEventHandler(m_ctlTabDialog_ClosedTabDialog);
					this.m_ctlTabDialog.ButtonClicked += new NISTDataButtonClickedEventHandler(m_ctlTabDialog_ButtonClicked);
				}
				else
				{
					//Called from APropsGUI
					//Calling the default constructor
					this.m_dlgBoxTab = new NISTTabDialogForm();

					//assigning the contained control shortcut to the tab dialogs contained controls
					this.m_ctlTabDialog = this.m_dlgBoxTab.InternalTabControl;
					this.m_ctlTabDialog.ClosedTabDialog += new DbankFindTabDialogCloseEventHandler(m_ctlTabDialog_ClosedTabDialog);
					this.m_ctlTabDialog.CompoundsAdded += new FindCompoundChangeEventHandler(m_ctlTabDialog_CompoundsAdded);
					this.m_ctlTabDialog.DatabanksChanged += new DatabankSpecChangeEventHandler(m_ctlTabDialog_DatabanksChanged);
				}
			}

		}

		private void m_ctlTabDialog_ClosedTabDialog(object sender, DbankFindTabDialogCloseEventArgs e)
		{
			// The form is closed first. In mode 1 a code-5 ButtonClicked follows with null lists,
			// which NISTTabButtonClicked sends on to the launcher with the form's title. Then
			// ClosedTabDialog is raised for outside listeners.
			this.m_dlgBoxTab.Close();
			if (this.ButtonClicked != null && m_tde == 1)
			{
				int iHelpCode = 5;		//Normal Quit Code
				this.ButtonClicked(sender, null, "", null, iHelpCode);
			}

			if (this.ClosedTabDialog != null)
			{
				this.ClosedTabDialog( this, e );
			}
		}

		private void m_dlgBoxTab_ButtonClicked(object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			//Push the event to NIST/TDE
			if (this.ButtonClicked != null && m_tde == 1)
			{
				// Button presses on the form itself pass on only the re-evaluation list and code,
				// with null property names and an empty tab name.
				this.ButtonClicked(sender, null, "", TDEReevalT, iHelpCode); ;
			}
		}

		private void m_ctlTabDialog_CompoundsAdded(object sender, FindCompoundChangeEventArgs e)
		{
			if (this.CompoundsAdded != null)
			{
				// Re-raised with the inner control as sender, not this object.
				this.CompoundsAdded( sender, e );
			}
		}
		private void m_ctlTabDialog_ButtonClicked(object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			//Push the event to NIST/TDE
			if (this.ButtonClicked != null && m_tde == 1)
			{
				// Inner control presses are passed on unchanged, and only in mode 1.
				this.ButtonClicked(sender, propNames, tabName, TDEReevalT, iHelpCode);
			}
		}

		private void m_ctlTabDialog_DatabanksChanged(object sender, DatabankSpecChangeEventArgs e)
		{
			if (this.DatabanksChanged != null)
			{
				this.DatabanksChanged( sender, e );
			}
		}

		//To be used by APropsGUI
		//EventHandler handler method:  
		//AddSelectedCompounds() -- Get the selected compound array
		public void AddSelectedCompounds( object sender, FindCompoundChangeEventArgs e )
        {
			// The event arguments are ignored; the selection is read from the find control and
			// handed to FindCompoundLauncher, so this suits mode 2 only.
			IList compoundList;
			this.TabDialogControl.FindCompoundControl.GetSelectedCompounds(out compoundList);
			FindCompoundLauncher.CompoundsAdded(compoundList);
        }

		//EventHandler handler method: 
		//NISTTabButtonClicked() -- Forward the button action to the NIST/TDE launcher
		public void NISTTabButtonClicked( object sender, ArrayList propNames, string tabName, ArrayList TDEReevalT, int iHelpCode)
		{
			//Data Parameters Sent Back
			if (iHelpCode == 4)
			{
				// Code 4 expects at least two items: item 0 is the parameter name, item 1 the
				// citation index. With ["A","3"] the launcher gets ButtonClicked("3", ["A"],
				// tabName, null, 4).
				string desPara = propNames[0].ToString();
				string citeIndex = propNames[1].ToString();
				ArrayList paraNames = new ArrayList();
				paraNames.Add(desPara);
				NISTDataLauncher.ButtonClicked(citeIndex, paraNames, tabName, null, iHelpCode);
			}
			else if (iHelpCode == 8)
				NISTDataLauncher.ButtonClicked("", propNames, tabName, TDEReevalT, iHelpCode);
			else
			{
				//Set the correct TabDialog Name
				string nistTabName = m_dlgBoxTab.Text;
				//Set Code of Sub-Routines 120-140
				if (iHelpCode > 120 && iHelpCode < 140)
				{
					// Both bounds are exclusive, so only 121 to 139 pass here; 120 and 140 fall to
					// the switch default and are sent with a null re-evaluation list.
					NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, TDEReevalT, iHelpCode);
				}
				else
				{
					// Codes 150, 152, 153, 102 and 103 pass the re-evaluation list through. Code
					// 104 gets its own sequence. Any other code is sent with a null list.
					switch (iHelpCode)
					{
							//NIST/TDE Server Web Site button
						case 150:
							//NIST/TDE Retrieve data
						case 152:
							//NIST/TDE Final data
						case 153:
							NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, TDEReevalT, iHelpCode);
							break;
						default:
						{
							if (iHelpCode == 102 || iHelpCode == 103)
							{
								NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, TDEReevalT, iHelpCode);
								break;
							}
							//NIST/TDE Reevaluated Data accepted
							else if (iHelpCode == 104)
							{
								// For 104 the launcher receives the accepted data before the form
								// closes, then a second call with code 5 and a null list, the same
								// code a normal close sends.
								NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, TDEReevalT, iHelpCode);
								this.m_dlgBoxTab.Close();
								iHelpCode = 5;
								NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, null, iHelpCode);
							}
							else
								//Closing NIST/TDE in normal cases
								NISTDataLauncher.ButtonClicked(nistTabName, propNames, tabName, null, iHelpCode);
							break;
						}
					}
				}
			}
		}

		public void PushParaCitation(string desPara, string citationIndex, string citation)
		{
			// The single-compound citation and re-evaluation pushes go to the NIST data control;
			// the fitting, consistency and default-property pushes below go to the mix control.
			ApedNISTDataControl.PushParaCitation(desPara, citationIndex, citation);
		}

		public void PushParaReeval(int TDERevalTpoint, ArrayList reevalx, ArrayList reevaly)
		{
			ApedNISTDataControl.PushParaReeval(TDERevalTpoint, reevalx, reevaly);
		}

		public void PushParaFitting(int Fitting, string desProp, int numExpMix, ArrayList CalValue, ArrayList CalX1, ArrayList CalTemp, ArrayList CalPres)
		{
			ApedNISTMixDataControl.PushParaFitting(Fitting, desProp, numExpMix, CalValue, CalX1, CalTemp, CalPres);
		}

		public void PushPropConsistencyTestBack(string desProp, double t0VLEQuality, ArrayList t1Herington, ArrayList t2VanNess, ArrayList t3Point, ArrayList t4Infinite)
		{
			ApedNISTMixDataControl.PushPropConsistencyTestBack(desProp, t0VLEQuality, t1Herington, t2VanNess, t3Point, t4Infinite);
		}

		public void PushPropDRSDefaultPropertyBack(string DRSDefaultProperty)
		{
			ApedNISTMixDataControl.PushPropDRSDefaultPropertyBack(DRSDefaultProperty);
		}

		public void ApedTEDResultFormResize(double x, double y)
		{
			// Resizing is handled by the form itself, not by the tab control.
			this.m_dlgBoxTab.ApedTEDResultFormResize(x,y);
		}

		//Read Input from NIST/TDE Server
		//Create NIST Single TabDialog
		public void LaunchNISTDialog()
		{
			// Both NIST launches are modeless, so these return as soon as the form is shown.
			LaunchDialog(Control_Type.Control_Type_NISTData, false);
		}

		//Call from NIST/TDE Server
		//Create NIST MIX TabDialog
		public void LaunchNISTMixDialog()
		{
			LaunchDialog(Control_Type.Control_Type_NISTMixData, false);
		}

		//Close the Dialog
		public void OnCloseTDEDialog()
		{
			// Closes the form directly, without raising ButtonClicked toward the launcher.
			this.m_dlgBoxTab.Close();
		}

		public void UpdateSelectedDatabanks( object sender, DatabankSpecChangeEventArgs e )
		{
			// The spec control's selection is copied into a new collection only when the launcher
			// allows changes; each list element is cast to IDatabank by the foreach, and the event
			// arguments are ignored.
			if (FindCompoundLauncher.CanModifyDatabankLists())
			{
				IList dbanksO = DatabankSpecificationsControl.GetSelectedDatabanks();
			
				IDatabankCollection dbanks = new DatabankCollection();
				foreach (IDatabank dbank in dbanksO)
				{
					dbanks.Add(dbank);
				}

				FindCompoundLauncher.SetSelectedDatabanks(dbanks);
		   }
		}
	}
}
