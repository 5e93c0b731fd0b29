using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedCompoundTabCtl : System.Windows.Forms.UserControl, IApedTabCtl
	{
		private System.Windows.Forms.TabControl tabControlCompound;
		private System.Windows.Forms.TabPage tabPageView;
		private System.Windows.Forms.TabPage tabPageEdit;
		private BelneLia.APED.Controls.ApedCompoundViewCtl apedCompoundViewCtl1;
		private BelneLia.APED.Controls.ApedCompoundEditCtl apedCompoundEditCtl1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		private ICompoundPropertyGateway myCompPropGateway;
		private IPropertyValueManager myPropertyValueManager;
		private ICompoundManager myCompoundManager;
		private bool myIsReadOnly;
		private ICompound myCompound;
		private IDbankCompound myDBCompound;
		private SortedList myViewGlobalPropertyValues;
		private SortedList myEditGlobalPropertyValues;
		private Hashtable myEditGlobalProperties;
		private bool mybLocalDB = false;
		private int myServerRole = -1;
		private int myDatabaseRole = -1;

		public ApedCompoundTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent, so the designer sizes and child controls are
			// recorded as the baseline for proportional resizing.
			this.SaveOrigBounds();

			// Both structure displays start removed and are shown again only by clicks or Finish
			// events.
			apedCompoundViewCtl1.DeleteMoleStruct();
			apedCompoundEditCtl1.DeleteMoleStruct();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.tabControlCompound = new System.Windows.Forms.TabControl();
			this.tabPageView = new System.Windows.Forms.TabPage();
			this.tabPageEdit = new System.Windows.Forms.TabPage();
			this.apedCompoundViewCtl1 = new BelneLia.APED.Controls.ApedCompoundViewCtl();
			this.apedCompoundViewCtl1.FinishClicked += new ApedClickEventHandler(this.apedCompoundViewCtl1_FinishClicked);
			this.apedCompoundEditCtl1 = new BelneLia.APED.Controls.ApedCompoundEditCtl();
			this.apedCompoundEditCtl1.FinishClicked += new ApedClickEventHandler(this.apedCompoundEditCtl1_FinishClicked);
			this.tabControlCompound.SuspendLayout();
			this.tabPageView.SuspendLayout();
			this.tabPageEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlCompound
			// 
			this.tabControlCompound.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabControlCompound.Controls.Add(this.tabPageView);
			this.tabControlCompound.Controls.Add(this.tabPageEdit);
			this.tabControlCompound.Location = new System.Drawing.Point(8, 8);
			this.tabControlCompound.Name = "tabControlCompound";
			this.tabControlCompound.SelectedIndex = 0;
			this.tabControlCompound.Size = new System.Drawing.Size(568, 472);
			this.tabControlCompound.TabIndex = 0;
			this.tabControlCompound.Click += new System.EventHandler(this.tabControlCompound_Click);
			this.tabControlCompound.TabIndexChanged += new System.EventHandler(this.tabControlCompound_TabIndexChanged);
			this.tabControlCompound.SelectedIndexChanged += new System.EventHandler(this.tabControlCompound_SelectedIndexChanged);
			// 
			// tabPageView
			// 
			this.tabPageView.Controls.Add(this.apedCompoundViewCtl1);
			this.tabPageView.Location = new System.Drawing.Point(4, 22);
			this.tabPageView.Name = "tabPageView";
			this.tabPageView.Size = new System.Drawing.Size(560, 446);
			this.tabPageView.TabIndex = 0;
			this.tabPageView.Text = "View";
			this.tabPageView.Click += new System.EventHandler(this.tabPageView_Click);
			// 
			// apedCompoundViewCtl1
			// 
			this.apedCompoundViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.apedCompoundViewCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedCompoundViewCtl1.Name = "apedCompoundViewCtl1";
			this.apedCompoundViewCtl1.Size = new System.Drawing.Size(552, 440);
			this.apedCompoundViewCtl1.TabIndex = 0;
			// 
			// tabPageEdit
			// 
			this.tabPageEdit.Controls.Add(this.apedCompoundEditCtl1);
			this.tabPageEdit.Location = new System.Drawing.Point(4, 22);
			this.tabPageEdit.Name = "tabPageEdit";
			this.tabPageEdit.Size = new System.Drawing.Size(560, 446);
			this.tabPageEdit.TabIndex = 1;
			this.tabPageEdit.Text = "Edit";
			this.tabPageEdit.Click += new System.EventHandler(this.tabPageEdit_Click);
			// 
			// apedCompoundEditCtl1
			// 
			this.apedCompoundEditCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.apedCompoundEditCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedCompoundEditCtl1.Name = "apedCompoundEditCtl1";
			this.apedCompoundEditCtl1.Size = new System.Drawing.Size(552, 440);
			this.apedCompoundEditCtl1.TabIndex = 0;
			// 
			// ApedCompoundTabCtl
			// 
			this.Controls.Add(this.tabControlCompound);
			this.Name = "ApedCompoundTabCtl";
			this.Size = new System.Drawing.Size(584, 488);
			this.Resize += new System.EventHandler(this.OnResize);
			this.Leave += new System.EventHandler(this.OnLeave);
			this.MouseLeave += new System.EventHandler(this.ApedCompoundTabCtl_MouseLeave);
			this.LostFocus += new System.EventHandler(this.ApedCompoundTabCtl_LostFocus);
			this.ParentChanged += new System.EventHandler(this.ApedCompoundTabCtl_ParentChanged);
			this.VisibleChanged += new System.EventHandler(this.ApedCompoundTabCtl_VisibleChanged);
			this.tabControlCompound.ResumeLayout(false);
			this.tabPageView.ResumeLayout(false);
			this.tabPageEdit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// The structure display is restored after the edit control finishes.
		/// </summary>
		private void apedCompoundEditCtl1_FinishClicked(object sender, object changedPropertyList)
		{
			apedCompoundEditCtl1.ShowMoleStruct();
			this.Refresh();
		}
		private void apedCompoundViewCtl1_FinishClicked(object sender, object changedPropertyList)
		{
			apedCompoundViewCtl1.ShowMoleStruct();
			this.Refresh();
		}




		//Give ApedCompoundTabCtl, the compound selection that you are working with,
		//so that if the current tab is "view" or "Edit" it updates the
		//appropriate controls on tab with the correct compound information.
		//Also, all the global properties (IdentifierValues and PropertyValues)
		// that are connected to this selected compound show up in SortedList, 
		//myGlobalPropertyValues, that ApedCompoundTabCtl contains
		//and updates the appropirate controls on both Edit and View tab.
		public void PopulateGlobalPropertiesFromCompound(IDbankCompound compound)
		{
			myDBCompound = compound;
			// myDBCompound and myCompound must be set before ShowTabPage runs, because both
			// builders below read them.
			myCompound = compound.Compound;
			int selIndex = tabControlCompound.SelectedIndex;
			// The edit cache is dropped on every compound change, so ShowTabPage
			// rebuilds it for the new compound; the view cache is rebuilt only if it is null or
			// myApedDatabase.bGlobalValues is set. A null compound throws here, before any state
			// changes.
			if (myEditGlobalPropertyValues != null)
			{
				//Each time you select a different compound you want edit tab to be refreshed
				//so that the values show doesn't show previous compound global prop values.
				//However, if database is coming from XML files you don't need to do this because	
				//ApedCompoundEditCtl contains all the data of all compounds.
				myEditGlobalPropertyValues = null;
			}
			ShowTabPage(selIndex);
		}


		//remove Molecule's structure on TabControl to avoid the visible is false and still on
		//the ActiveX object showing problem on one of the pages.
		public void DeleteMoleStruct()
		{
			apedCompoundViewCtl1.DeleteMoleStruct();
			apedCompoundEditCtl1.DeleteMoleStruct();
		}

		private void tabControlCompound_TabIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tabControlCompound_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Column widths are fitted to the newly selected tab before its data is shown.
			SetGridColumns();
			int selIndex = tabControlCompound.SelectedIndex;
			ShowTabPage(selIndex);
		}

		/// <summary>
		/// Any index other than the view tab is treated as the edit tab, and ApedGlobal.bEdit
		/// records which one is showing.
		/// </summary>
		private void ShowTabPage(int index)
		{
			//Populate myGlobalPropertyValues with identifier and propertyvalues data and
			//populate "view" tab and/or "edit" tab with the compound's corresponding
			//global properties.
			if (index == (int)(TAB_CON.eView))
			{
				ApedGlobal.bEdit = false;
				// Only the active tab's control keeps a molecule structure; the other tab's
				// control has its structure removed.
				apedCompoundEditCtl1.DeleteMoleStruct();
				if (myViewGlobalPropertyValues == null 
					|| myApedDatabase.bGlobalValues)
				{
					if (myViewGlobalPropertyValues != null)
					{
						//Each time you select a different compound you want view tab to be refreshed
						//so previous compounds' global prop values shouldn't appear in here.		
						myViewGlobalPropertyValues = null;
					}

					//Returns the Compound's Sorted List of global PropertyValues 
					ApedGUIProperties myApedGUIProps = new ApedGUIProperties(myDBCompound
						, myPropertyValueManager, myCompoundManager, myApedDatabase, out myViewGlobalPropertyValues);
				}
				// The view list is rebuilt when it is missing or when bGlobalValues is set, and
				// the flag is cleared only after the view has been filled, so one flag raise
				// causes one view rebuild.
				apedCompoundViewCtl1.ShowGlobalPropertyValues(myViewGlobalPropertyValues);
				if (myApedDatabase.bGlobalValues)
				{
					myApedDatabase.bGlobalValues = false;
				}
			}
			else 
			{
				ApedGlobal.bEdit = true;
				apedCompoundViewCtl1.DeleteMoleStruct();
				// The edit branch rebuilds under the same test but never clears bGlobalValues, so
				// while the flag stays set every edit-tab visit rebuilds the list.
				if (myEditGlobalPropertyValues == null 
					|| myApedDatabase.bGlobalValues)
				{
					if (myEditGlobalPropertyValues != null)
					{
						//Each time you select a different compound you want edit tab to be refreshed
						//so that the values show doesn't show previous compound global prop values.
						//However, if database is coming from XML files you don't need to do this because	
						//ApedCompoundEditCtl contains all the data of all compounds.
						myEditGlobalPropertyValues = null;
					}

					//Returns the Compound's Sorted List of global PropertyValues 
					ApedGUIProperties myApedGUIProps = new ApedGUIProperties(myDBCompound
						, myPropertyValueManager, myApedDatabase, out myEditGlobalPropertyValues);
					// Order matters: the compound's own values come first, then
					// UpdateEditGlobalProperties merges database-wide entries into them, and only
					// then is the Hashtable built from the result.
					UpdateEditGlobalProperties();
					this.SortEditProperties();
				}
				apedCompoundEditCtl1.ShowGlobalPropertyValues(myCompound, myEditGlobalProperties);
			}
			this.Refresh();
		}

		/// <summary>
		/// Properties that have a value are added before those without one. Hashtable.Add throws if
		/// two entries share a PropName, and an empty or null list leaves the previous
		/// myEditGlobalProperties in place.
		/// </summary>
		private void SortEditProperties()
		{
			if (myEditGlobalPropertyValues != null)
			{
				if (myEditGlobalPropertyValues.Count > 0)
				{
					myEditGlobalProperties = new Hashtable();
					foreach (ApedGUIProperty myGUIProperty in myEditGlobalPropertyValues.Values)
					{
						if (myGUIProperty.PropertyValue != null)
						{
							myEditGlobalProperties.Add(myGUIProperty.PropName, myGUIProperty);
						}
					}
					foreach (ApedGUIProperty myGUIProperty in myEditGlobalPropertyValues.Values)
					{
						if (myGUIProperty.PropertyValue == null)
						{
							myEditGlobalProperties.Add(myGUIProperty.PropName, myGUIProperty);
						}
					}
				}
			}
		}

		//Update the folowing three global properties of a compound:
		//  AllIdentifiers
		//  AllProperties
		//  AllChangedProperties
		private void UpdateEditGlobalProperties()
		{
			// The database-wide identifier and property tables are reloaded only when they are
			// absent or bGlobals marks them stale; both flags are cleared afterwards so later
			// compounds reuse the loaded tables.
			if (myApedDatabase.GlobalProperties == null || myApedDatabase.bGlobals)
			{
				//Reset all properties and identifiers and find them again because database changed.
				myApedDatabase.GlobalProperties = null;
				myApedDatabase.PropertiesAndParameters = null;
				//Update Database with Identifier table and Identifier values
				//Find them in this Database and put them in Database's 
				//myGlobalIdentifiers and myGlobalIdentifierValues, respectively.
				ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
				//Update Database with Property table and Property values
				//Find them in this Database and put them in Database's 
				//myGlobalProperties and myGlobalPropertiesValues, respectively.
				ApedUtils.GetAllProperties(myDatabase, myApedDatabase);
				myApedDatabase.bGlobals = false;
				myApedDatabase.bProperties = false;
			}
			//All identifiers in the database
			SortedList myAllDBIdentifierList =  (SortedList) myApedDatabase.GlobalProperties;
			//All IdentifierValues in the database
			SortedList myAllDBIdentifierValueList =  (SortedList) myApedDatabase.AllChangedProperties;
			//Initialize a SortedList of Identifiers and IdentifierValues for a compound
			SortedList myCompoundDBIdentifierValues = new SortedList();
			if (myEditGlobalPropertyValues == null)
			{
				myEditGlobalPropertyValues = new SortedList();
			}

			//Populate myGlobalEditPropertyValues with all identifiers in the database
			if (myAllDBIdentifierList != null && myAllDBIdentifierList.Count > 0)
			{
				// Each global property the compound lacks gets a placeholder with a null value, so
				// the edit tab offers every database property even when this compound has no
				// record for it. Existing keys are left untouched.
				for (int i = 0; i < myAllDBIdentifierList.Count; i++)
				{
					IApedProperty myApedProperty = (IApedProperty) myAllDBIdentifierList.GetByIndex(i);
					//If this compound doesn't have a record in IdentifierValue for this Identifier
					//You need to create one and populate myGlobalPropertyValues with a ApedGUIProperty.

					//myGlobaleditPropertyValues is a SortedList of ApedGUIProperties
					//From now on we are calculating all the global properties of the selected compound
					//so that you can use it in populating Edit tab control.
					if (myEditGlobalPropertyValues.ContainsKey(myApedProperty.Name) == false)
					{
						ApedGUIProperty myGUIP = null;
						if(myApedProperty.bIdentifier == true)
						{
							// The typed null chooses the identifier-value constructor overload; a
							// bare null would be ambiguous between the two overloads.
							IIdentifierValue myIdentifierValue = null;
							myGUIP = new ApedGUIProperty(myApedProperty.Name, myApedProperty
								, myIdentifierValue, myCompound);
						}
						else
						{
							// The typed null chooses the property-value constructor overload.
							IPropertyValue myPropertyValue = null;
							myGUIP = new ApedGUIProperty(myApedProperty.Name, myApedProperty
								, myPropertyValue, myCompound);
						}
						myEditGlobalPropertyValues.Add(myApedProperty.Name, myGUIP);
					}
				}
			}

			if (myAllDBIdentifierValueList != null && myAllDBIdentifierValueList.Count > 0)
			{
				// Pending value changes override the placeholders, but only for identifiers,
				// global values or STRUCTURE, and only when the change belongs to the current
				// compound, matched by Compound1Name.
				for (int i = 0; i < myAllDBIdentifierValueList.Count; i++)
				{
					IApedPropertyChange myPropertyChange = (IApedPropertyChange) myAllDBIdentifierValueList.GetByIndex(i);
					string sPropName = myPropertyChange.PropertyName;

					if (myPropertyChange.Type == ApedPropertyChangeType.Value)
					{
						IApedPropertyValue myIdentifierValue = (IApedPropertyValue)myPropertyChange.Value;
						//Global identifier value globalidentifiervalue.bIdentifier = true
						//and Global value globalpropertyvalue.bGlobal =true
						//and IdentifierValue and PropertyValue have a separate StructureValue Identifier
						//so if the selected compound is different from previous compound these properties shouldn't be shown for it.
						if (myIdentifierValue.bIdentifier == true || myIdentifierValue.bGlobal == true
							|| sPropName == "STRUCTURE")
						{
							if (myPropertyChange.Compounds != null)
							{
								ICompound compound = (ICompound)myPropertyChange.Compounds;
								//myEditGlobalPropertyValues is a sortedlist including all the global identifiers and properties
								//in this database for EDIT tab.
								//ApedGUIProperty has control column, control type combination that PropName was originally 
								//originally created with. 
								//This value is the sorted list of ApedGUIProperty with matching compound 
								//to populate idtifiers and properties for the selected compound.
								if (compound.Compound1Name == myCompound.Compound1Name
									&& myPropertyChange.GUIProperty != null)
								{
									ApedGUIProperty myGUIProp = (ApedGUIProperty) myPropertyChange.GUIProperty;
									if (myEditGlobalPropertyValues.ContainsKey(myPropertyChange.PropertyName) == false)
									{
										//Global Property PropName is not found in myGlobalPropertyValues so create a new one for it.
										myEditGlobalPropertyValues.Add(myPropertyChange.PropertyName, myGUIProp);
									}
									//Found PropName in the myGlobalPropertyValues.
									else
									{
										// SetByIndex replaces the value under the existing key
										// without changing the key order of the SortedList.
										int iIndex = myEditGlobalPropertyValues.IndexOfKey(myPropertyChange.PropertyName);
										myEditGlobalPropertyValues.SetByIndex(iIndex, myGUIProp);
									}
								}
							}
						}
					}
				}
				//Add extra global properties such as STRUCTURE and FORMULA in compound tab
				for (int i = 0; i < myAllDBIdentifierValueList.Count; i++)
				{
					IApedPropertyChange myPropertyChange = (IApedPropertyChange) myAllDBIdentifierValueList.GetByIndex(i);
					if (myPropertyChange.Type == ApedPropertyChangeType.Property)
					{
						IApedProperty myProperty = (IApedProperty)myPropertyChange.Value;
						if (myProperty.bIdentifier == true || myProperty.bGlobal == true)
						{
							if (myEditGlobalPropertyValues.ContainsKey(myProperty.Name) == false)
							{
								//Global Identifier PropName is not found in myGlobalIdentifierValues so create a last resort one for it.
								if (myProperty.bIdentifier == true)
								{
									IIdentifierValue myIdentifierValue = null;
									ApedGUIProperty myGUIProperty = new ApedGUIProperty(myProperty.Name
										, myProperty, myIdentifierValue, myCompound);
									myEditGlobalPropertyValues.Add(myProperty.Name, myGUIProperty);
								}
								else if(myProperty.bIdentifier == false)
								{
									IPropertyValue myPropertyValue = null;
									ApedGUIProperty myGUIProperty = new ApedGUIProperty(myProperty.Name
										, myProperty, myPropertyValue, myCompound);
									myEditGlobalPropertyValues.Add(myProperty.Name, myGUIProperty);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Clicking the tab strip redisplays the structure of the tab now selected; the other tab's
		/// structure stays removed.
		/// </summary>
		private void tabControlCompound_Click(object sender, System.EventArgs e)
		{
			int selIndex = tabControlCompound.SelectedIndex;
			if (selIndex == (int)(TAB_CON.eView))
			{
				apedCompoundViewCtl1.ShowMoleStruct();
			}
			else
			{
				apedCompoundEditCtl1.ShowMoleStruct();
			}
			this.Refresh();
		}

		private void tabPageView_Click(object sender, System.EventArgs e)
		{
			apedCompoundViewCtl1.ShowMoleStruct();
			this.Refresh();
		}

		private void tabPageEdit_Click(object sender, System.EventArgs e)
		{
			apedCompoundEditCtl1.ShowMoleStruct();
			this.Refresh();
		}

		public void RefreshAll()
		{
			this.Refresh();
		}

		/// <summary>
		/// Leave is passed on only to the view control.
		/// </summary>
		private void OnLeave(object sender, System.EventArgs e)
		{
			apedCompoundViewCtl1.OnLeave(sender, e);
		}

		public ICompound Compound
		{
			get
			{
				return myCompound;
			}
		}

		private void ApedCompoundTabCtl_MouseLeave(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundTabCtl_LostFocus(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundTabCtl_ParentChanged(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundTabCtl_VisibleChanged(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Call before the user moves away from this compound so unsaved edits are either saved or
		/// discarded, and both tabs are then refreshed.
		/// </summary>
		public void CheckAnyPendingChanges()
		{
			if (myCompound != null)
			{
				string sKey;
				// The key is the database name joined directly to the compound name, for example
				// "DbA" + "Water" gives "DbAWater". It must match ApedGlobal.NodeName for the
				// prompt to apply.
				sKey = myApedDatabase.Name + myCompound.Compound1Name;
				if (ApedGlobal.NodeName == sKey)
				{
					int selIndex = tabControlCompound.SelectedIndex;
					if (selIndex == (int)(TAB_CON.eEdit))
					{
						// The user is asked only on the edit tab. Yes saves and No cancels, so
						// pending edits are never kept silently.
						if (apedCompoundEditCtl1.IsAnyPendingChanges())
						{
							string sMsg;
							sMsg = "There are pending changes for " + myCompound.Compound1Name
								+ " that have not been submitted to the database. "
								+ "Would you like to save the changes? \n \n"
								+ "Select Yes to save the changes and Select No to lose the changes.";
							DialogResult result;
							result = MessageBox.Show(sMsg, "Pending Changes",
								MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
								MessageBoxDefaultButton.Button1);
							if (result == DialogResult.Yes)
							{
								apedCompoundEditCtl1.OnSaveChangedPropertiesToApedDatabase();
							}
							else
							{
								apedCompoundEditCtl1.OnCancelChangedApedProperties();
							}
						}
					}
					if (myEditGlobalPropertyValues != null)
					{
						// Clear empties the list but keeps the object, so ShowTabPage's null test
						// does not by itself force a rebuild.
						myEditGlobalPropertyValues.Clear();
					}
					ShowTabPage(selIndex);
					this.Refresh();
				}
			}
		}

		#region IApedControls members
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			this.myDatabase = database;
			this.myApedDatabase = apedDatabase;
			// apedDatabase must not be null: it is read here before myDatabase is checked.
			this.myServerRole = this.myApedDatabase.ServerRole;
			this.myDatabaseRole = this.myApedDatabase.DatabaseRole;
			// mybLocalDB becomes true only when the data source string contains all three
			// substrings, and nothing here sets it back to false.
			if (this.myDatabase != null
				&& this.myDatabase.DataSource.Contains("pipe")
				&& this.myDatabase.DataSource.Contains("tsql")
				&& this.myDatabase.DataSource.Contains("query"))
			{
				this.mybLocalDB = true;
			}

			apedCompoundViewCtl1.TabControl = this;
			apedCompoundEditCtl1.TabControl = this;

			//To update form load time.
			if (myPropertyValueManager == null)
			{
				ISupportsPropertyValues myPropertyValueSupported = myDatabase as ISupportsPropertyValues;
				if (myPropertyValueSupported != null)
				{
					myPropertyValueManager = myPropertyValueSupported.PropertyValueManager;
				}
			}
			if (myCompoundManager == null)
			{
				ISupportsCompounds myCompoundSupported = myDatabase as ISupportsCompounds;
				if (myCompoundSupported != null)
				{
					myCompoundManager = myCompoundSupported.CompoundManager;
				}
			}



			
			//Unless the role is read/write, the edit tab is removed.
			if (this.myApedDatabase.DatabaseRole != 1)
			{
				if (tabControlCompound.TabPages.Contains(tabPageEdit))
				{
					tabControlCompound.TabPages.Remove(tabPageEdit);
				}
			}	
		}
		public void SetDatabank(IDatabank databank)
		{
		}

		//change to passing with the hashtable property gateway
		public void SetGateway(ICompoundPropertyGateway compPropGateway)
		{
			myCompPropGateway = compPropGateway;
		}
		public bool IsReadOnly
		{
			get { return myIsReadOnly; }
			set { myIsReadOnly = value; }
		}
		public IDatabase Database
		{
			get { return myDatabase; }
		}
		public IApedDatabase ApedDatabase
		{
			get { return myApedDatabase; }
		}
		public IDatabank Databank
		{
			get 
			{
				// No databank is held by this control, so this always returns null.
				return null;
			}
		}
		public ICompoundPropertyGateway CompoundPropertyGateway
		{
			get { return myCompPropGateway; }
		}

		public ICompoundManager CompoundManager
		{
			// Always null even though a compound manager may be held privately.
			get { return null; }
		}
		public IPropertyManager PropertyManager
		{
			get { return null; }
		}

		public IPropertyValueManager PropertyValueManager
		{
			get { return myPropertyValueManager; }
		}
		#endregion

		#region Resize Control
		private Rectangle m_initBounds;
		private Rectangle m_prevBounds;
		private Control.ControlCollection controls;
		private SortedList controlIndexs;
		private SortedList controlBounds;
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// Stores each child's position as a fraction of this control's size. For the designer
		/// sizes, the tab control's left is 8/584 ≈ 0.0137, its width 568/584 ≈ 0.9726 and its
		/// right margin (584-8-568)/584 ≈ 0.0137; its height is 472/488 ≈ 0.967.
		/// </summary>
		private void SaveOrigBounds()
		{
			this.m_initBounds = this.Bounds;
			this.m_prevBounds = m_initBounds;
			this.controlIndexs = new SortedList();
			this.controlBounds = new SortedList();
			this.controls = this.Controls;
			this.controlLefts = new double[controls.Count];
			this.controlWidths = new double[controls.Count];
			this.controlRights = new double[controls.Count];
			this.controlTops = new double[controls.Count];
			this.controlHeights = new double[controls.Count];
			this.controlBottoms = new double[controls.Count];
			int iWidth = this.Bounds.Width;
			int iHeight = this.Bounds.Height;
			int i = 0;
			foreach (Control ctl in controls)
			{
				int iIndex = ctl.TabIndex;
				// Both lists are keyed by TabIndex, so two children with the same TabIndex would
				// make Add throw.
				controlIndexs.Add(iIndex, i);
				controlBounds.Add(iIndex, ctl.Bounds);
				controlLefts[i] = (double)ctl.Left / (double)iWidth;
				controlWidths[i] = (double)ctl.Width / (double)iWidth;
				controlRights[i] = (double)(iWidth - ctl.Left - ctl.Width) / (double)iWidth;
				controlTops[i] = (double)ctl.Top / (double)iHeight;
				controlHeights[i] = (double)ctl.Height / (double)iHeight;
				controlBottoms[i] = (double)(iHeight - ctl.Top - ctl.Height) / (double)iHeight;
				i++;
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			System.Drawing.Rectangle newRect = this.Bounds;
			if (newRect.Height != m_prevBounds.Height || newRect.Width != m_prevBounds.Width)
			{
				// The control is never allowed below its initial size. SetBounds raises Resize
				// again, and that inner call finds the size already at or above the minimum.
				if (newRect.Height < m_initBounds.Height)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				}
				if (newRect.Width < m_initBounds.Width)
				{
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				}
				// Updated after clamping so the next event compares against the size actually
				// applied.
				m_prevBounds = this.Bounds;

				if (controls != null)
				{
					//Only if this control has controls, it resizes
					ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds
						, controlLefts, controlWidths, controlRights
						, controlTops, controlHeights, controlBottoms);

					// Column widths follow the new size and apply only to the grid on the visible
					// tab.
					SetGridColumns();
					//	The grid column widths must be adjusted here because the control coodinated 
					//	are not set until after the OnLoad event, so doing the updates to the columns
					//	in the OnLoad event results in the grid being too wide.
					this.Refresh();
				}
			}
		}
		#endregion

		private void SetGridColumns()
		{
			int selIndex = tabControlCompound.SelectedIndex;
			if (selIndex == (int)TAB_CON.eView)
			{
				apedCompoundViewCtl1.SetGridTextColumnWidth();
				apedCompoundViewCtl1.SetGridTextListColumnWidth();
			}
			else
			{
				apedCompoundEditCtl1.SetGridTextColumnWidth();
				apedCompoundEditCtl1.SetGridTextListColumnWidth();
			}
		}
	}


}
