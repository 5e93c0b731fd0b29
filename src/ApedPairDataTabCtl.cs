/*
 * Hosts a pair-data view control inside a one-page tab control and implements IApedTabCtl for it.
 * The owner first calls SetDatabase to obtain the compound, property and property-value managers
 * and the "NAME" identifier, and SetDatabank to choose a databank. SetWorkingCompounds then loads
 * all pair property values for that databank. It either hands them to the view control or, when
 * nothing comes back, switches the view to adding compounds. Compound additions raised by the view
 * are re-raised from this control, and on resize the control keeps at least its initial size and
 * lays out its children by proportions recorded at construction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace BelneLia.APED.Controls
{
	public class ApedPairDataTabCtl : System.Windows.Forms.UserControl, IApedTabCtl
	{
		private System.Windows.Forms.TabControl tabControlPair;
		private System.Windows.Forms.TabPage tabPageView;
		private ApedPairDataViewCtl apedPairDataViewCtl1;
		private System.ComponentModel.Container components = null;

		private IDatabase myDatabase = null;
		private IApedDatabase myApedDatabase = null;
		private ICompoundPropertyGateway myCompPropGateway = null;
		private bool myIsReadOnly;
		/// <summary>
		/// These managers are taken from myDatabase in SetDatabase and stay null if the database
		/// does not implement the matching interface.
		/// </summary>
		private ICompoundManager myCompoundManager = null;
		private IPropertyManager myPropertyManager = null;
		private IPropertyValueManager myPropertyValueManager = null;
		private IIdentifier myIdentifier = null;
		private IDatabank myDatabank = null;
		private ICollection myWorkingICompounds = null;

		// Store the original position of the control
		private Rectangle m_initBounds;
		// Monitor for the change of size
		private Rectangle m_prevBounds;
		// The Controls collecoton of the control
		private Control.ControlCollection controls;
		// The relative original index
		private SortedList controlIndexs;
		// The relative original bounds
		private SortedList controlBounds;
		// The relative original positio and size
		private double[] controlLefts;
		/// <summary>
		/// Fractions of this control's width and height for each direct child, indexed by
		/// enumeration order in Controls and filled by SaveOrigBounds.
		/// </summary>
		private double[] controlWidths;
		private double[] controlRights;
		private double[] controlTops;
		private double[] controlHeights;
		private double[] controlBottoms;

		/// <summary>
		/// Raised with this control as sender whenever the view control raises its own
		/// NewCompoundsAdded.
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

		/// <summary>
		/// Records this control's bounds and, for each direct child, its TabIndex-keyed index and
		/// bounds plus its left, width, right gap, top, height and bottom gap as fractions of the
		/// parent size. With the designer sizes, tabControlPair at (8,8) sized 528x400 inside
		/// 544x416 gives left 8/544 ≈ 0.015, width 528/544 ≈ 0.971, top 8/416 ≈ 0.019 and height
		/// 400/416 ≈ 0.962. It must run after InitializeComponent so that the children exist.
		/// </summary>
		private void SaveOrigBounds()
		{
			m_initBounds = Bounds;
			m_prevBounds = m_initBounds;
			controlIndexs = new SortedList();
			controlBounds = new SortedList();
			controls = Controls;
			controlLefts = new double[controls.Count];
			controlWidths = new double[controls.Count];
			controlRights = new double[controls.Count];
			controlTops = new double[controls.Count];
			controlHeights = new double[controls.Count];
			controlBottoms = new double[controls.Count];
			int width = Bounds.Width;
			int height = Bounds.Height;
			int i = 0;
			foreach (Control c in controls)
			{
				int t = c.TabIndex;
				// SortedList.Add throws if two direct children share a TabIndex, so the children
				// must keep distinct tab indexes.
				controlIndexs.Add(t, i);
				controlBounds.Add(t, c.Bounds);
				controlLefts[i] = (double)c.Left / width;
				controlWidths[i] = (double)c.Width / width;
				controlRights[i] = (double)(width - c.Left - c.Width) / width;
				controlTops[i] = (double)c.Top / height;
				controlHeights[i] = (double)c.Height / height;
				controlBottoms[i] = (double)(height - c.Top - c.Height) / height;
				i++;
			}
		}

		/// <summary>
		/// Keeps the control at least as large as its recorded initial size, then rescales the
		/// children from the stored fractions and refits the view's grid columns. For example, with
		/// an initial width of 544, shrinking to 500 resets the width to 544, while growing to 700
		/// is kept.
		/// </summary>
		private void OnResize(object sender, EventArgs e)
		{
			Rectangle rect = Bounds;
			// Only width and height are compared, so a move without a size change does nothing
			// here.
			if (rect.Height != m_prevBounds.Height || rect.Width != m_prevBounds.Width) // filter out weird case(s)
			{
				if (rect.Height < m_initBounds.Height)
					SetBounds(Bounds.Left, Bounds.Top, Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
				if (rect.Width < m_initBounds.Width)
					SetBounds(Bounds.Left, Bounds.Top, m_initBounds.Width, Bounds.Height, BoundsSpecified.Width);
				m_prevBounds = Bounds;
				// controls stays null until SaveOrigBounds has run in the constructor, so a resize
				// raised before that skips the layout.
				if (controls != null)
				{
					ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
					apedPairDataViewCtl1.SetGridColumnWidth();
					apedPairDataViewCtl1.SetGridCompareColumnWidth();
					Refresh();
				}
			}
		}

		public ApedPairDataTabCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// save the original positions of all the controls
			SaveOrigBounds();
			apedPairDataViewCtl1.TabControl = this;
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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControlPair = new System.Windows.Forms.TabControl();
			this.tabPageView = new System.Windows.Forms.TabPage();
			this.apedPairDataViewCtl1 = new ApedPairDataViewCtl();
			this.tabControlPair.SuspendLayout();
			this.tabPageView.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlPair
			// 
			this.tabControlPair.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlPair.Controls.Add(this.tabPageView);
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
			this.tabPageView.Controls.Add(this.apedPairDataViewCtl1);
			this.tabPageView.Location = new System.Drawing.Point(4, 22);
			this.tabPageView.Name = "tabPageView";
			this.tabPageView.Size = new System.Drawing.Size(520, 374);
			this.tabPageView.TabIndex = 0;
			this.tabPageView.Text = "View";
			this.tabPageView.Click += new System.EventHandler(this.tabPageView_Click);
			// 
			// apedPairDataViewCtl1
			// 
			this.apedPairDataViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.apedPairDataViewCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedPairDataViewCtl1.Name = "apedPairDataViewCtl1";
			this.apedPairDataViewCtl1.Size = new System.Drawing.Size(504, 360);
			this.apedPairDataViewCtl1.TabIndex = 0;
			this.apedPairDataViewCtl1.Click += new System.EventHandler(this.apedPairDataViewCtl1_Click);
			this.apedPairDataViewCtl1.Load += new System.EventHandler(this.apedPairDataViewCtl1_Load);
			this.apedPairDataViewCtl1.Leave += new System.EventHandler(this.apedPairDataViewCtl1_Leave);
			this.apedPairDataViewCtl1.NewCompoundsAdded += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(OnCompoundsAdded);
			// 
			// ApedPairDataTabCtl
			// 
			this.Controls.Add(this.tabControlPair);
			this.Name = "ApedPairDataTabCtl";
			this.Size = new System.Drawing.Size(544, 416);
			this.Resize += new System.EventHandler(OnResize);
			this.tabControlPair.ResumeLayout(false);
			this.tabPageView.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		[StrongNameIdentityPermission(SecurityAction.Assert, PublicKey=@"00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
		public void SetWorkingCompounds(ICollection workingICompoundList)
		{
			myWorkingICompounds = workingICompoundList;

			ICollection databankCollection = null;
			ICollection myCompound1Collection = null;
			ICollection myCompound2Collection = null;
			ICollection myPropertyValuesCollection = null;
			ICollection myPropertyCollection = null;
			// Stays empty when no databank has been set, so the query then receives no databank.
			ArrayList iDatabankList = new ArrayList();
			
			if (myDatabank != null)
			{
				iDatabankList.Add(myDatabank);
			}

      bool loadAllPairsData = true;

			try
			{
				// Needs SetDatabase to have supplied myPropertyValueManager; a null manager throws
				// here, and the exception is caught below and shown as a warning. If the value
				// collection is still null or empty afterwards, the else branch at the end runs.
				myPropertyValueManager.GetAllPairPropertyValues(iDatabankList, null, null, myIdentifier, null,
					ref databankCollection, ref myCompound1Collection, ref myCompound2Collection, ref myPropertyCollection, loadAllPairsData, ref myPropertyValuesCollection);
			}
			catch(GatewayException gw)
			{
				//generally these are thrown to inform the user of an expected failure
				//ie file locked for writing by another process
				//the user needs to see that error here
				if (gw.Message == "")
				{
					// An empty gateway message falls back to the text from
					// ApedGlobal.GatewayError, and nothing is shown if that text is empty too.
					string gatewayError = ApedGlobal.GatewayError();

					if (gatewayError != "" )
						MessageBox.Show(gatewayError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(gw.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch(Exception ex)
			{
				// Messages about disposed objects are dropped without a box. Any other exception
				// is shown as a warning, and the method then goes on with whatever collections
				// were returned.
				if (!ex.Message.Contains("Cannot access a disposed object")) 
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// Only a non-empty set of property values reaches the view; otherwise, including after
			// a caught failure, the view switches to adding compounds.
			if (myPropertyValuesCollection != null && myPropertyValuesCollection.Count > 0)
			{
				ArrayList alCompound = new ArrayList();
				SortedList slCompound = new SortedList();
				ArrayList alProperty = new ArrayList();
				SortedList slProperty = new SortedList();

				foreach	
					(ICompound myCompound in myCompound1Collection)
				{
					alCompound.Add(myCompound.Compound1Name);
					// Compounds are keyed by Compound1Name. SortedList.Add throws on a duplicate
					// name, and because this loop is outside the try block, that exception reaches
					// the caller.
					slCompound.Add(myCompound.Compound1Name, myCompound);
				}
			
				if (myPropertyValuesCollection != null && myPropertyValuesCollection.Count > 0)
				{
					foreach
						(IProperty myProperty in myPropertyCollection)
					{
						alProperty.Add(myProperty.Name);
						// Property names follow the same rule: a duplicate name throws to the
						// caller.
						slProperty.Add(myProperty.Name, myProperty);
					}
				}
				// The ArrayLists keep the order in which the query returned the names, and the
				// SortedLists map each name back to its object.
				apedPairDataViewCtl1.SetCompounds(alCompound, slCompound, alProperty, slProperty, myDatabank, myPropertyValuesCollection);
				apedPairDataViewCtl1.bSetup = true;
				// bSetup is raised only after SetCompounds has the data and before the list boxes
				// are built from it.
				apedPairDataViewCtl1.SetupListBoxs();
			}
			else
			{
				ActivateAddCompounds();	
			}
		}

		/// <summary>
		/// Switches the view control into adding compounds and gives it the current databank, which
		/// is null if SetDatabank was never called.
		/// </summary>
		public void ActivateAddCompounds()
		{
			apedPairDataViewCtl1.ActivateAddCompounds();
			apedPairDataViewCtl1.SetDatabank(myDatabank);
		}

		public ICollection WorkingICompounds
		{
			get { return myWorkingICompounds; }
		}

		public void ReleaseExcel()
		{
			apedPairDataViewCtl1.ReleaseExcel();
		}

		/// <summary>
		/// With no subscribers the event is null, and the addition is not passed on.
		/// </summary>
		private void OnCompoundsAdded(object sender, object compounds)
		{
			//IApedTabCtl supports the adding of compounds via the view ctl, bubble up the event.
			if (NewCompoundsAdded != null)
				NewCompoundsAdded(this, compounds);
		}

		private void apedPairDataViewCtl1_Load(object sender, System.EventArgs e)
		{
		
		}

		private void apedPairDataViewCtl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void apedPairDataViewCtl1_Leave(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Index 0 is the only page, so refitting the grid columns and rebuilding the list boxes
		/// runs whenever the View page becomes selected; any other index only refreshes.
		/// </summary>
		private void tabControlPair_SelectedIndexChanged(object sender, System.EventArgs e)
		{
      int tabIndex = tabControlPair.SelectedIndex;

      switch (tabIndex)
      {
        //switching to the view tab
        case 0:
          apedPairDataViewCtl1.SetGridColumnWidth();
          apedPairDataViewCtl1.SetGridCompareColumnWidth();
          apedPairDataViewCtl1.SetupListBoxs();
          break;

        default:
          break;  
      }

			Refresh();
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

		/// <summary>
		/// Stores both databases and fills each manager only while it is still null, so a later
		/// call with another database keeps the first managers. The identifier lookup below uses
		/// myCompoundManager, so the database must implement ISupportsCompounds.
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			myDatabase = database;
			myApedDatabase = apedDatabase;

			if (myCompoundManager == null)
			{
				ISupportsCompounds iSupportsCompounds = myDatabase as ISupportsCompounds;

				if (iSupportsCompounds != null)
				{
					myCompoundManager = iSupportsCompounds.CompoundManager;
				}
			}

			if (myPropertyManager == null)
			{
				ISupportsProperties iSupportsProperties = myDatabase as ISupportsProperties;

				if (iSupportsProperties != null)
				{
					myPropertyManager = iSupportsProperties.PropertyManager;
				}
			}

			if (myPropertyValueManager == null)
			{
				ISupportsPropertyValues iSupportsPropertyValues = myDatabase as ISupportsPropertyValues;

				if (iSupportsPropertyValues != null)
				{
					myPropertyValueManager = iSupportsPropertyValues.PropertyValueManager;
				}
			}

			if (myIdentifier == null)
			{
				// Looks up the "NAME" identifier once; SetWorkingCompounds passes it to the pair
				// query.
				myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
			}
		}

		public void SetDatabank(IDatabank databank)
		{
			myDatabank = databank;
		}

		public void SetGateway(ICompoundPropertyGateway compPropGateway)
		{
			myCompPropGateway = compPropGateway;
		}

		// IApedTabCtl Interface
		public bool IsReadOnly
		{
			set { myIsReadOnly = value; }
			get { return myIsReadOnly; }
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
			get { return myDatabank; }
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
