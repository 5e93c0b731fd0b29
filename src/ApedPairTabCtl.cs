/*
 * Hosts a two-page tab control (View and Edit) for pair property data, keeps both pages in step
 * with the working compound selection, and scales its child controls in proportion when it is
 * resized. SetDatabase must run first, because it stores the database objects and the compound,
 * property and property-value managers that the loading methods call. SetWorkingCompounds builds
 * the Edit page's compound list from the charges of the working compounds, fills the View page,
 * and decides whether the Edit tab stays visible. ShowTabPage runs on every tab change to refresh
 * the visible page. It uses flags on the APED database object and static flags on ApedGlobal to
 * skip reloading data that has not changed.
 */
namespace BelneLia.APED.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security.Permissions; 

	using STINGRAY = Stingray.Grid;
	
	/// <summary>
	/// Summary description for ApedPairTabCtl.
	/// </summary>
	public class ApedPairTabCtl : System.Windows.Forms.UserControl, IApedTabCtl
	{
		private System.Windows.Forms.TabControl tabControlPair;
		private System.Windows.Forms.TabPage tabPageView;
		private System.Windows.Forms.TabPage tabPageEdit;
		private ApedPairViewCtl apedPairViewCtl1;
		private ApedPairEditCtl apedPairEditCtl1;
		/// <summary> Required designer variable.</summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Copied from the APED database in SetDatabase and -1 until then.
		/// </summary>
		int myServerRole = -1;
		int myDatabaseRole = -1;

		IDatabase		myDatabase;
		IApedDatabase	myApedDatabase;

		ICompoundPropertyGateway	myCompPropGateway;
		bool						myIsReadOnly;
		ICompoundManager			myCompoundManager;
		IPropertyManager			myPropertyManager;
		IPropertyValueManager		myPropertyValueManager;
		IIdentifier					myIdentifier;
		/// <summary>
		/// Set true by GetNewCompoundsForPairParameters only when it builds at least one
		/// cation–anion pair compound, so callers reset it before each call.
		/// </summary>
		bool						mybElectrolyte = false;
		/// <summary>
		/// Once true, ShowTabPage stops reloading databanks into the Edit page, and nothing in this
		/// class sets it back to false.
		/// </summary>
		bool						mybDatabanks = false;
		/// <summary>
		/// Records that the Edit page has received the edited pair parameters. SetWorkingCompounds
		/// clears it so the next Edit visit pushes them again.
		/// </summary>
		bool						mybEditPairParameters = false;


		ArrayList		myApedDatabanks;
		ICollection		myWorkingICompounds;		// For electrolyte
		/// <summary>
		/// Keyed by Compound1Name and filled from the last pair-value query. Null makes ShowTabPage
		/// switch the View page to adding compounds.
		/// </summary>
		SortedList		myPairViewWorkingICompounds;	// For Pair View
		/// <summary>
		/// Keyed by name and holding neutral compounds plus cation–anion pair compounds. It is null
		/// when no pair was built, which keeps the Edit tab hidden.
		/// </summary>
		SortedList		myPairEditWorkingICompounds;	// For Pair Edit
		bool			mybLocalDB = false;

		/// <summary>
		/// Indicates the compounds have been selected, so the user doesn't have 
		/// to press the Apply (Compound Selections) button again.
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		/// <summary>
		/// The size at construction acts as a minimum, because OnResize grows the control back to
		/// it.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;
		private System.Windows.Forms.Control.ControlCollection controls;
		private System.Collections.SortedList controlIndexes;
		private System.Collections.SortedList controlBounds;
		/// <summary>
		/// These arrays hold each child's edges and sizes as fractions of the control's width or
		/// height at construction, indexed by enumeration order.
		/// </summary>
		private double[] controlLefts;
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// Example: a child at Left 8 with Width 528 in a control 544 wide gives left 8/544 ≈
		/// 0.0147, width 528/544 ≈ 0.9706 and right (544−8−528)/544 ≈ 0.0147. Only direct children
		/// are recorded, which here is the single tab control.
		/// </summary>
		void SaveOrigBounds()
		{
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;
			controlIndexes = new System.Collections.SortedList();
			controlBounds = new System.Collections.SortedList();
			controls = this.Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int width = this.Bounds.Width;
			int height = this.Bounds.Height;
			int i = 0;
			foreach (System.Windows.Forms.Control ctrl in controls)
			{
				// TabIndex is the key in both sorted lists, so two direct children with the same
				// TabIndex make Add throw.
				int key = ctrl.TabIndex;
				controlIndexes.Add(key, i);
				controlBounds.Add(key, ctrl.Bounds);
				controlLefts[i] = (double)ctrl.Left / width;
				controlWidths[i] = (double)ctrl.Width / width;
				controlRights[i] = (double)(width - ctrl.Left - ctrl.Width) / width;
				controlTops[i] = (double)ctrl.Top / height;
				controlHeights[i] = (double)ctrl.Height / height;
				controlBottoms[i] = (double)(height - ctrl.Top - ctrl.Height) / height;
				i++;
			} 
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			Rectangle bounds = this.Bounds;
			// Events that leave the size unchanged (for example, moves) are ignored, because
			// m_prevBounds is compared first.
			if ((bounds.Height != m_prevBounds.Height) || (bounds.Width != m_prevBounds.Width))
			{
				// The control is never allowed to shrink below its initial size. Height and width
				// are clamped separately, each with its own SetBounds call.
				if (bounds.Height < m_initBounds.Height)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				if (bounds.Width < m_initBounds.Width)
					this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
				m_prevBounds = this.Bounds;
				// The controls field is null until SaveOrigBounds has run, so resize events raised
				// before that skip the layout work.
				if (controls != null)
				{
					ApedGlobal.ResizeControls(this, controls, controlIndexes, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);

					// Only the grid on the visible page has its column widths recomputed. Failures
					// are swallowed so that the refresh still happens.
					int index = tabControlPair.SelectedIndex;
					if (index == 0)
					{
						try
						{
							apedPairViewCtl1.SetGridCompareColumnWidth();
						}
						catch {}
					}
					else
					{
						try
						{
							apedPairEditCtl1.SetGridColumnWidth();
						}
						catch{}
					}

					this.Refresh();
				}
			}
		}

		public ApedPairTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		
			// This must follow InitializeComponent, because it reads the bounds of the children
			// created there.
			SaveOrigBounds(); 
			// Gives both page controls a reference back to this tab host.
			this.apedPairViewCtl1.TabControl = this;
			this.apedPairEditCtl1.TabControl = this;
		}

		/// <summary> Clean up any resources being used.</summary>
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
			this.tabControlPair = new System.Windows.Forms.TabControl();
			this.tabPageView = new System.Windows.Forms.TabPage();
			this.apedPairViewCtl1 = new BelneLia.APED.Controls.ApedPairViewCtl();
			this.tabPageEdit = new System.Windows.Forms.TabPage();
			this.apedPairEditCtl1 = new BelneLia.APED.Controls.ApedPairEditCtl();
			this.tabControlPair.SuspendLayout();
			this.tabPageView.SuspendLayout();
			this.tabPageEdit.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlPair
			// 
			this.tabControlPair.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabControlPair.Controls.Add(this.tabPageView);
			this.tabControlPair.Controls.Add(this.tabPageEdit);
			this.tabControlPair.Location = new System.Drawing.Point(8, 8);
			this.tabControlPair.Name = "tabControlPair";
			this.tabControlPair.SelectedIndex = 0;
			this.tabControlPair.Size = new System.Drawing.Size(528, 400);
			this.tabControlPair.TabIndex = 0;
			this.tabControlPair.Click += new System.EventHandler(this.tabControlPair_Click);
			this.tabControlPair.Leave += new System.EventHandler(this.tabControlPair_Leave);
			this.tabControlPair.SelectedIndexChanged += new System.EventHandler(this.tabControlPair_SelectedIndexChanged);
			// 
			// tabPageView
			// 
			this.tabPageView.Controls.Add(this.apedPairViewCtl1);
			this.tabPageView.Location = new System.Drawing.Point(4, 22);
			this.tabPageView.Name = "tabPageView";
			this.tabPageView.Size = new System.Drawing.Size(520, 374);
			this.tabPageView.TabIndex = 0;
			this.tabPageView.Text = "View";
			this.tabPageView.Click += new System.EventHandler(this.tabPageView_Click);
			// 
			// apedPairViewCtl1
			// 
			this.apedPairViewCtl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.apedPairViewCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPairViewCtl1.Name = "apedPairViewCtl1";
			this.apedPairViewCtl1.Size = new System.Drawing.Size(504, 360);
			this.apedPairViewCtl1.TabIndex = 0;
			this.apedPairViewCtl1.Click += new System.EventHandler(this.apedPairViewCtl1_Click);
			this.apedPairViewCtl1.Load += new System.EventHandler(this.apedPairViewCtl1_Load);
			this.apedPairViewCtl1.Leave += new System.EventHandler(this.apedPairViewCtl1_Leave);
			this.apedPairViewCtl1.NewCompoundsAdded += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
			// 
			// tabPageEdit
			// 
			this.tabPageEdit.Controls.Add(this.apedPairEditCtl1);
			this.tabPageEdit.Location = new System.Drawing.Point(4, 22);
			this.tabPageEdit.Name = "tabPageEdit";
			this.tabPageEdit.Size = new System.Drawing.Size(520, 374);
			this.tabPageEdit.TabIndex = 1;
			this.tabPageEdit.Text = "Edit";
			this.tabPageEdit.Click += new System.EventHandler(this.tabPageEdit_Click);
			// 
			// apedPairEditCtl1
			// 
			this.apedPairEditCtl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.apedPairEditCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPairEditCtl1.Name = "apedPairEditCtl1";
			this.apedPairEditCtl1.Size = new System.Drawing.Size(504, 360);
			this.apedPairEditCtl1.TabIndex = 0;
			// 
			// ApedPairTabCtl
			// 
			this.Controls.Add(this.tabControlPair);
			this.Name = "ApedPairTabCtl";
			this.Size = new System.Drawing.Size(544, 416);
			this.Resize += new System.EventHandler(this.OnResize);
			this.tabControlPair.ResumeLayout(false);
			this.tabPageView.ResumeLayout(false);
			this.tabPageEdit.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IApedTabCtl Members

		[StrongNameIdentityPermission(SecurityAction.Assert, PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]

		public void SetWorkingCompounds(System.Collections.ICollection workingICompoundList)
		{
			// Data is reloaded only when View is selected, or when Edit is selected and
			// ApedGlobal.bCompounds is set. The flag is then cleared, so a later call from Edit
			// does not reload again.
			int index = tabControlPair.SelectedIndex;
			if ((index == 0) || (index == 1 && ApedGlobal.bCompounds))
			{
				ApedGlobal.bCompounds = false;
				myWorkingICompounds = workingICompoundList;
				
				// Need to 'add' in'calculated' pairs for 
				SortedList newWorkingICompounds = null;
				// Reset here because GetNewCompoundsForPairParameters only ever sets it to true.
				mybElectrolyte = false;
				GetNewCompoundsForPairParameters(myWorkingICompounds, out newWorkingICompounds);

				// Example: working compounds A (+1), B (−1) and C (0) produce {"A B" pair, C} and
				// set the flag, so the list is kept. If every charge were zero, the list would be
				// {A, B, C} without the flag and would be dropped.
				if (newWorkingICompounds != null && newWorkingICompounds.Count > 0 && mybElectrolyte)
					myPairEditWorkingICompounds = newWorkingICompounds;
				else
					myPairEditWorkingICompounds = null;
				
				SetupPropertyValues();
			}
			else if (myApedDatabase.bAllChangedProperties)
				myApedDatabase.EditedPairParameters = null;
			else
				mybEditPairParameters = false;
			
			// The Edit tab is removed whenever there are no databanks or the database role is not
			// 1, regardless of the compounds found above.
			if (myApedDatabase.Databanks == null)
				if (tabControlPair.TabPages.Contains(this.tabPageEdit))
					tabControlPair.TabPages.Remove(this.tabPageEdit);
			
			if (myApedDatabase.DatabaseRole != 1)
				if (tabControlPair.TabPages.Contains(this.tabPageEdit))
					tabControlPair.TabPages.Remove(this.tabPageEdit);
			
			// The index captured before any tab removal is the one passed on.
			ShowTabPage(index);
		}

		public void ActivateAddCompounds()
		{
			// Clearing the View list makes the next View visit call this again instead of
			// refreshing the list boxes.
			myPairViewWorkingICompounds = null;
			
			if (myPairEditWorkingICompounds == null)
				if (tabControlPair.TabPages.Contains(this.tabPageEdit))
					tabControlPair.TabPages.Remove(this.tabPageEdit);
			
			this.apedPairViewCtl1.ActivateAddCompounds();
		}

		public System.Collections.ICollection WorkingICompounds
		{
			get { return myWorkingICompounds; }
		}

		public void ReleaseExcel()
		{
			apedPairViewCtl1.ReleaseExcel();
		}
		#endregion

		/// <summary>
		/// Re-raises the View control's event with this control as the sender.
		/// </summary>
		private void OnCompoundsAdded(object sender, object compounds)
		{
			// Pass up the event.
			if (NewCompoundsAdded != null)
				NewCompoundsAdded(this, compounds);
		}

		private void apedPairViewCtl1_Load(object sender, System.EventArgs e)
		{
		
		}

		private void apedPairViewCtl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void apedPairViewCtl1_Leave(object sender, System.EventArgs e)
		{
		
		}

		private void tabControlPair_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = tabControlPair.SelectedIndex;
			ShowTabPage(index);
		}
		
		private void SetupPropertyValues()
		{
			SortedList allCompounds = new SortedList();
			ICollection databanks = null;
			ICollection properties = null;
			ICollection convertedValues = null;
			ICollection allICompounds = null;
			ICollection propertyValues = null;
			
			bool bAll = true;
			try
			{
				// Asks for pair values across all data (bAll true) for the name identifier. On an
				// error, the message is shown and processing continues with whatever the ref
				// arguments still hold.
				myPropertyValueManager.GetAllPairPropertyValues(null, null, null, this.myIdentifier, null, ref databanks, ref allICompounds, ref propertyValues, ref properties, bAll, ref convertedValues);
			}
			catch (GatewayException gw)
			{
				// An empty gateway message means the text comes from ApedGlobal.GatewayError, and
				// nothing is shown if that is also empty.
				if (gw.Message == "")
				{
					string errorDescription = ApedGlobal.GatewayError();
					if (errorDescription != "")
						MessageBox.Show(errorDescription, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
					MessageBox.Show(gw.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception gw)
			{
				// Exceptions whose message contains the disposed-object text are swallowed without
				// a message box.
				if (gw.Message.Contains("Cannot access a disposed object") == false)
					MessageBox.Show(gw.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}

			if (properties != null && properties.Count > 0)
			{
				ArrayList compounds = new ArrayList();
				ArrayList databankList = new ArrayList();
				SortedList databankSortList = new SortedList();
				ArrayList propertyList = new ArrayList();
				SortedList propertySortList = new SortedList();
			
				foreach (ICompound compound in allICompounds)
				{
					compounds.Add(compound.Compound1Name);
					// SortedList.Add throws on a repeated compound name. The same holds for
					// repeated databank or property names below.
					allCompounds.Add(compound.Compound1Name, compound);
				}
			
				if (databanks != null && databanks.Count > 0)
				{
					foreach (IDatabank databank in databanks)
					{
						databankList.Add(databank.Name);
						databankSortList.Add(databank.Name, databank);
					}
				}

				if (properties != null && properties.Count > 0)
				{
					foreach (IProperty property in properties)
					{
						propertyList.Add(property.Name);
						propertySortList.Add(property.Name, property);
					}
				}			
			

				this.apedPairViewCtl1.SetCompounds(compounds, allCompounds, 
					databankList, databankSortList, 
					propertyList, propertySortList, 
					convertedValues);

				// For electrolyte
				myPairViewWorkingICompounds = allCompounds;

				apedPairViewCtl1.bSetup = true;
				this.apedPairViewCtl1.SetupListBoxs();
				
				// need to reset the units information
				if (myPairEditWorkingICompounds != null && myPairEditWorkingICompounds.Count > 0)
					if (myPairViewWorkingICompounds != null && myPairViewWorkingICompounds.Count > 0)
						foreach (ICompound compd in myPairViewWorkingICompounds.Values)
							if (myPairEditWorkingICompounds.ContainsKey(compd.Compound1Name))
							{
								int theIndex = myPairEditWorkingICompounds.IndexOfKey(compd.Compound1Name);
								myPairEditWorkingICompounds.SetByIndex(theIndex, compd);
							}
			}
			else
				apedPairViewCtl1.ActivateAddCompounds();


			// The early return keeps the Edit tab. Reaching the end of the method removes it.
			if (myPairEditWorkingICompounds != null && myPairEditWorkingICompounds.Count > 0)
			{
				if (!tabControlPair.TabPages.Contains(this.tabPageEdit))
					tabControlPair.TabPages.Add(this.tabPageEdit);

				ArrayList comps = new ArrayList();
				SortedList compsSort = new SortedList();
				
				foreach (ICompound compound in myPairEditWorkingICompounds.Values)
				{
					comps.Add(compound.Compound1Name);
					compsSort.Add(compound.Compound1Name, compound);
				}
				
				apedPairEditCtl1.SetCompounds(comps, compsSort);

				apedPairEditCtl1.bSetup = true;
				return;
			}
			
			if (tabControlPair.TabPages.Contains(this.tabPageEdit))
				tabControlPair.TabPages.Remove(this.tabPageEdit);
		}

		private void ShowTabPage(int index)
		{
			if (index == 0)
			{
				// bPropertyValues marks the View data as stale. The data is reloaded once and the
				// flag is cleared.
				if (myApedDatabase.bPropertyValues)
				{
					SetupPropertyValues();
					myApedDatabase.bPropertyValues = false;
				}
				ApedGlobal.bEdit = false;

				try
				{
					this.apedPairViewCtl1.SetGridCompareColumnWidth();
				}
				catch
				{
				}

				// For electrolyte
				if (myPairViewWorkingICompounds == null)
					ActivateAddCompounds();
				else
					apedPairViewCtl1.SetupListBoxs();
			}
			else if (index == 1)
			{
				ApedGlobal.bEdit = true;
				
				try
				{
					this.apedPairEditCtl1.SetGridColumnWidth();
				}
				catch
				{
				}
				
				// Parameters are rebuilt when none are cached or all changed properties are
				// flagged. Otherwise the cached set is pushed only once after
				// mybEditPairParameters was cleared.
				if (myApedDatabase.EditedPairParameters == null || myApedDatabase.bAllChangedProperties)
				{
					SetEditedPairParameters();

					apedPairEditCtl1.SetEditedParameters();
					this.mybEditPairParameters = true;
				}
				else if (mybEditPairParameters == false)
				{
					apedPairEditCtl1.SetEditedParameters();
					this.mybEditPairParameters = true;
				}
				// For electrolyte
				
				if (mybDatabanks == false)
				{
					// Databanks are fetched from the database only when the APED object's
					// bDatabanks flag asks for it. Otherwise the Edit page is filled from what is
					// already loaded.
					if (myApedDatabase.bDatabanks)
						ApedUtils.GetAllDatabanks(myDatabase, myApedDatabase);
				
					apedPairEditCtl1.SetDatabanks();
					mybDatabanks = true;
				}

				apedPairEditCtl1.SetupComboBoxs();
			}
			
			this.Refresh();
		}

		private void tabControlPair_Click(object sender, System.EventArgs e)
		{
		}

		private void tabControlPair_Leave(object sender, System.EventArgs e)
		{
		
		}

		private void tabPageView_Click(object sender, System.EventArgs e)
		{
		}

		private void tabPageEdit_Click(object sender, System.EventArgs e)
		{
		}

		public void RefreshAll()
		{
			this.Refresh();
		}

		private void SetEditedPairParameters()
		{
			// Identifiers and properties are reloaded when none are cached or bProperties is set,
			// and the bGlobals and bProperties flags are then cleared.
			if (myApedDatabase.PropertiesAndParameters == null || myApedDatabase.bProperties)
			{
				myApedDatabase.GlobalProperties = null;
				myApedDatabase.PropertiesAndParameters = null;
				ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
				ApedUtils.GetAllProperties(myDatabase, myApedDatabase);

				myApedDatabase.bGlobals = false;
				myApedDatabase.bProperties = false;
			}

			SortedList editedPairParameters = null;

			if (myApedDatabase.EditedPairParameters != null)
				editedPairParameters = (SortedList)myApedDatabase.EditedPairParameters;
			// For optimizing performance
			else
			{
				editedPairParameters = new SortedList();
				if (this.myApedDatabase.PairParameters != null)
				{
					SortedList pairParameters = (SortedList)myApedDatabase.PairParameters;
					if (pairParameters.Count > 0)
						foreach (IApedProperty apedProp in pairParameters.Values)
							editedPairParameters.Add(apedProp.Name, apedProp);
				}
			}

			// Add new properties
			if (this.ApedDatabase.AllChangedProperties != null)
			{
				SortedList allChanges = (SortedList)this.ApedDatabase.AllChangedProperties;
				if (allChanges.Count > 0)
					foreach (IApedPropertyChange apedPropChange in allChanges.Values)
					{
						// Only property changes that are neither identifiers nor globals apply.
						// Add and Change insert or replace Pair-interaction properties by name,
						// and Remove deletes the name if present.
						if (apedPropChange.Type == ApedPropertyChangeType.Property)
						{
							IApedProperty apedProperty = (IApedProperty)apedPropChange.Value;
							if (!apedProperty.bIdentifier && !apedProperty.bGlobal)
								if (apedProperty.bProperty == ApedChangeType.Add || apedProperty.bProperty == ApedChangeType.Change)
								{
									if (apedProperty.InteractionType == ApedInteractionType.Pair)
									{
										if (editedPairParameters.ContainsKey(apedProperty.Name))
										{
											int theIndex = editedPairParameters.IndexOfKey(apedProperty.Name);
											editedPairParameters.SetByIndex(theIndex, apedProperty);
										}
										else
											editedPairParameters.Add(apedProperty.Name, apedProperty);
									}
								}
								else if (apedProperty.bProperty == ApedChangeType.Remove)
									if (editedPairParameters.ContainsKey(apedProperty.Name))
										editedPairParameters.Remove(apedProperty.Name);
						}
					}
			}

			// A newly built list that ends up empty is not stored, so EditedPairParameters stays
			// null and the next Edit visit rebuilds it.
			if (editedPairParameters.Count > 0)
				myApedDatabase.EditedPairParameters = editedPairParameters;
		}

		private void GetNewCompoundsForPairParameters(System.Collections.ICollection workingCompounds, out System.Collections.SortedList newWorkingICompoundList)
		{
			newWorkingICompoundList = null;
			IProperty property;
			// Without a CHARGE property the out list stays null, and the caller then drops the
			// Edit list.
			myPropertyManager.GetProperty("CHARGE", out property);
			
			if (property == null)
				return;
			
			ArrayList properties = new ArrayList();
			properties.Add(property);

			SortedList compoundSortedList = new SortedList();

			ICollection databanks = null;
			ICollection convertedValues = null;
			ICollection compounds = null;
			ICollection propertyValues = null;
			
			try
			{
				// Asks for the unary CHARGE value of each working compound. If the call fails,
				// propertyValues stays null and no list is built.
				myPropertyValueManager.GetAllUnaryPropertyValues(null, workingCompounds, properties, ref compounds, ref databanks, ref convertedValues, ref propertyValues); 
			}
			catch (GatewayException gw)
			{
				if (gw.Message == "")
				{
					string errorDescription = ApedGlobal.GatewayError();
					if (errorDescription != "")
						MessageBox.Show(errorDescription, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
					MessageBox.Show(gw.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception gw)
			{
				if (gw.Message.Contains("Cannot access a disposed object") == false)
					MessageBox.Show(gw.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}

			if (propertyValues != null)
			{
				foreach (ICompound compound in workingCompounds)
				{
					IApedCompound apedCompound = new ApedCompound();
				
					apedCompound.Compound1Name = compound.Compound1Name;
					apedCompound.Compounds = compound;
					// Add throws if two working compounds share a Compound1Name.
					compoundSortedList.Add(compound.Compound1Name, apedCompound);
				}

				foreach (IPropertyValue compProp in propertyValues)
				{
					double[] charge = (double[])compProp.Value;
					// The cast truncates toward zero, so a stored 1.9 becomes 1 and −0.5 becomes
					// 0, which makes that compound count as neutral.
					int iCharge = (int)charge[0];
					string name = compProp.Compound.Compound1Name;
					// Values for compounds outside the working set are ignored.
					if (compoundSortedList.ContainsKey(name))
					{
						IApedCompound apedComp = (IApedCompound)compoundSortedList[name];
						apedComp.Charge = iCharge;
					}
				}

				newWorkingICompoundList = new SortedList();
				
				foreach (IApedCompound apedComp in compoundSortedList.Values)
				{
					// A neutral compound is listed under its own name, and each positive compound
					// is paired with every negative one. Negative compounds appear only inside
					// pair names. Example: A (+1), D (+2) and B (−1) give "A B" and "D B".
					if (apedComp.Charge == 0)
						newWorkingICompoundList.Add(apedComp.Compound1Name, apedComp.Compounds);
					else if (apedComp.Charge > 0)
						foreach (IApedCompound apedComp2 in compoundSortedList.Values)
							if (apedComp2.Charge < 0)
							{
									string theName = apedComp.Compound1Name + " " + apedComp2.Compound1Name;
									
									// The pair is built as a property-only compound with the
									// BinaryPairRow interaction type, carrying both component
									// names and the name identifier.
									ICompound compound = (ICompound)new CompoundObject(theName ,"", apedComp.Compound1Name, apedComp2.Compound1Name, myIdentifier, CompoundType.PropOnly, InteractionType.BinaryPairRow ,false);
									newWorkingICompoundList.Add(theName, compound);

									if (!mybElectrolyte)
										mybElectrolyte = true;
							}
				}
			}
		}

		public void CheckAnyPendingChanges()
		{
			int index = tabControlPair.SelectedIndex;
			
			if (index == 1)
			{
				// Yes saves the Edit page's pending changes and No discards them. Either way, the
				// current page is then refreshed.
				if (apedPairEditCtl1.IsAnyPendingChanges())
				{
					string message = "There are pending changes for pair parameters that have not been submitted to the database. Would you like to save the changes? \n \nSelect Yes to save the changes and Select No to lose the changes.";
					DialogResult result = MessageBox.Show(message, "Pending Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					
					if (result == DialogResult.Yes)
						apedPairEditCtl1.OnSaveChangedPropertiesToApedDatabase();
					else
						apedPairEditCtl1.OnCancelChangedApedProperties();
				}
			}
			this.ShowTabPage(index);
			// The flag ends false even when Edit stays selected, because ShowTabPage has just set
			// it to true.
			ApedGlobal.bEdit = false;
		}

		public IIdentifier Identifier
		{
			get { return myIdentifier; }
		}

		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;
			// Dereferences apedDatabase at once, so a null argument throws here.
			myServerRole = myApedDatabase.ServerRole;
			myDatabaseRole = myApedDatabase.DatabaseRole;
			
			// The local flag is set only when DataSource contains all three substrings, and it is
			// never cleared.
			if (myDatabase != null)
				if (myDatabase.DataSource.Contains("pipe") &&
					myDatabase.DataSource.Contains("tsql") &&
					myDatabase.DataSource.Contains("query"))
					mybLocalDB = true;

			if (myApedDatabase.ApedDatabanks == null)
			{
				ApedSharedMethods.GetAllDatabanks(myApedDatabase);
				myApedDatabanks = (ArrayList)myApedDatabase.ApedDatabanks;
			}
	  
			// Each manager is fetched only while still null, so a later call with another database
			// keeps the first managers.
			if (myCompoundManager == null)
			{
				ISupportsCompounds iSupportsCompounds = myDatabase as ISupportsCompounds;
				
				if (iSupportsCompounds != null)
					myCompoundManager = iSupportsCompounds.CompoundManager;
			}
			
			if (myPropertyManager == null)
			{
				ISupportsProperties iSupportsProperties = myDatabase as ISupportsProperties;
				
				if (iSupportsProperties != null)
					myPropertyManager = iSupportsProperties.PropertyManager;
			}

			if (myPropertyValueManager == null)
			{
				ISupportsPropertyValues iSupportsPropertyValues = myDatabase as ISupportsPropertyValues;
				
				if (iSupportsPropertyValues != null)
					myPropertyValueManager = iSupportsPropertyValues.PropertyValueManager;
			}
			
			if (myIdentifier == null)
				myCompoundManager.GetIdentifier("NAME", ref myIdentifier); 
		}

		public void SetDatabank(IDatabank databank)
		{
			// Reserved
		}

		public void SetGateway(ICompoundPropertyGateway compPropGateway)
		{
			myCompPropGateway = compPropGateway;
		}

		public bool IsReadOnly
		{
			set { myIsReadOnly = value; }
			get { return  myIsReadOnly; }
		}
	
		public IDatabase Database							
		{
			get {return myDatabase; }
		}

		public IApedDatabase ApedDatabase
		{
			get {return myApedDatabase; }
		}

		public IDatabank Databank	  							
		{
			// Always null; this control keeps no single databank.
			get { return null;	}
		}

		public ICompoundPropertyGateway CompoundPropertyGateway
		{
			get { return myCompPropGateway; }
		}

		public ICompoundManager CompoundManager
		{
			get { return myCompoundManager; }
		}

		public IPropertyManager PropertyManager
		{
			get { return myPropertyManager; }
		}

		public IPropertyValueManager PropertyValueManager
		{
			get { return myPropertyValueManager; }
		}
	}
}
