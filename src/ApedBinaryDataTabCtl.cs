/*
 * Hosts a single View tab containing an ApedBinaryDataViewCtl and connects it to database services
 * and a databank. SetDatabase takes the compound, property and property-value managers from the
 * database and looks up the NAME identifier, and SetDatabank supplies the databank.
 * SetWorkingCompounds then fetches binary property values for that databank and either fills the
 * view with compounds and properties or switches it to adding compounds. Resizing keeps the
 * control at least its designer size, rescales the children from the ratios saved at construction
 * and refits the view's grid columns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace BelneLia.APED.Controls {
	/// <summary>
	/// Summary description for ApedBinaryDataTabCtl.
	/// </summary>
	public class ApedBinaryDataTabCtl : System.Windows.Forms.UserControl, IApedTabCtl {
		private System.Windows.Forms.TabControl tabControlBinary;
		private System.Windows.Forms.TabPage tabPageView;
		private BelneLia.APED.Controls.ApedBinaryDataViewCtl apedBinaryDataViewCtl1;
		private System.ComponentModel.Container components;
		private IDatabase myDatabase = null;
		private IApedDatabase myApedDatabase = null;
		private ICompoundPropertyGateway myCompPropGateway = null;
		private bool				   myIsReadOnly = false;
		private ICompoundManager       myCompoundManager = null;
		private IPropertyManager       myPropertyManager = null;
		private IPropertyValueManager  myPropertyValueManager = null;
		private IIdentifier            myIdentifier = null;
		private IDatabank              myDatabank = null;
		private ICollection 		   myWorkingICompounds = null;
		/// <summary>
		/// Size at construction (544x416 from InitializeComponent); OnResize raises any smaller
		/// width or height back to this size, and m_prevBounds holds the size handled last.
		/// </summary>
		private Rectangle              m_initBounds;
		private Rectangle              m_prevBounds;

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
		/// Re-raised with this control as sender whenever the view reports new compounds.
		/// </summary>
		public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

        private void SaveOrigBounds() {
            // Bounds here is the designer size, because the constructor calls this right after
            // InitializeComponent; it becomes both the minimum size and the first handled size.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            controlIndexs = new SortedList();
            controlBounds = new SortedList();

            controls = this.Controls;
            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];

            int width = this.Bounds.Width;
            int height = this.Bounds.Height;

            int index = 0;
            foreach (Control item in controls) {
                int looksFunny = item.TabIndex;
                controlIndexs.Add(looksFunny, index);
                controlBounds.Add(looksFunny, item.Bounds);
                
                controlLefts[index] = (double)item.Left / width;
                controlWidths[index] = (double)item.Width / width;
                // For tabControlBinary at (8,8) sized 528x400 in a 544x416 control: left and right
                // are 8/544 ≈ 0.0147 and width ≈ 0.9706; top and bottom are 8/416 ≈ 0.0192 and
                // height ≈ 0.9615.
                controlRights[index] = (double)(width - item.Left - item.Width) / width;
                controlTops[index] = (double)item.Top / height;
                controlHeights[index] = (double)item.Height / height;
                controlBottoms[index] = (double)(height - item.Top - item.Height) / height;
                index++;
            }
        }

		private void OnResize(object sender, System.EventArgs e) {
            Rectangle currentBounds = this.Bounds;
            // Work runs only when width or height differs from the size handled last; the
            // SetBounds calls below can raise Resize again before m_prevBounds is updated, so this
            // handler may run nested.
            if (currentBounds.Height != m_prevBounds.Height || 
			    currentBounds.Width  != m_prevBounds.Width) {

            // Both checks compare the size captured on entry, while the second SetBounds reads
            // this.Bounds again and so keeps a height already corrected by the first; for example,
            // 500x300 becomes 500x416 and then 544x416.
            if (currentBounds.Height < m_initBounds.Height)
            {
                this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width,
               m_initBounds.Height, BoundsSpecified.Height);
            }
 
            if (currentBounds.Width < m_initBounds.Width)
            {
                this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width,
                    this.Bounds.Height, BoundsSpecified.Width);
            }

            // Recorded after the corrections so the next comparison uses the enforced size.
            m_prevBounds = this.Bounds;

                if (controls != null) {
                    ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts,
                            controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                    // Children are rescaled first, and only then do the view's two column-width
                    // setters run, so they see the rescaled view.
                    apedBinaryDataViewCtl1.SetGridColumnWidth();
                    apedBinaryDataViewCtl1.SetGridCompareColumnWidth();
                    this.Refresh();
                 }
            }
        }

		public ApedBinaryDataTabCtl() {
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();
            SaveOrigBounds();

			// Gives the view a back-reference to this control; this must come after
			// InitializeComponent, which creates apedBinaryDataViewCtl1.
			this.apedBinaryDataViewCtl1.TabControl = this;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
this.tabControlBinary = new System.Windows.Forms.TabControl();
this.tabPageView = new System.Windows.Forms.TabPage();
this.apedBinaryDataViewCtl1 = new BelneLia.APED.Controls.ApedBinaryDataViewCtl();
this.tabControlBinary.SuspendLayout();
this.tabPageView.SuspendLayout();
this.SuspendLayout();
// 
// tabControlBinary
// 
this.tabControlBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
this.tabControlBinary.Controls.Add(this.tabPageView);
this.tabControlBinary.Location = new System.Drawing.Point(8, 8);
this.tabControlBinary.Name = "tabControlBinary";
this.tabControlBinary.SelectedIndex = 0;
this.tabControlBinary.Size = new System.Drawing.Size(528, 400);
this.tabControlBinary.TabIndex = 0;
this.tabControlBinary.Click += new System.EventHandler(this.tabControlBinary_Click);
this.tabControlBinary.Leave += new System.EventHandler(this.tabControlBinary_Leave);
this.tabControlBinary.SelectedIndexChanged += new System.EventHandler(this.tabControlBinary_SelectedIndexChanged);
// 
// tabPageView
// 
this.tabPageView.Controls.Add(this.apedBinaryDataViewCtl1);
this.tabPageView.Location = new System.Drawing.Point(4, 22);
this.tabPageView.Name = "tabPageView";
this.tabPageView.Size = new System.Drawing.Size(520, 374);
this.tabPageView.TabIndex = 0;
this.tabPageView.Text = "View";
this.tabPageView.Click += new System.EventHandler(this.tabPageView_Click);
// 
// apedBinaryDataViewCtl1
// 
this.apedBinaryDataViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
this.apedBinaryDataViewCtl1.Location = new System.Drawing.Point(8, 8);
this.apedBinaryDataViewCtl1.Name = "apedBinaryDataViewCtl1";
this.apedBinaryDataViewCtl1.Size = new System.Drawing.Size(504, 360);
this.apedBinaryDataViewCtl1.TabIndex = 0;
this.apedBinaryDataViewCtl1.Click += new System.EventHandler(this.apedBinaryDataViewCtl1_Click);
this.apedBinaryDataViewCtl1.Load += new System.EventHandler(this.apedBinaryDataViewCtl1_Load);
this.apedBinaryDataViewCtl1.Leave += new System.EventHandler(this.apedBinaryDataViewCtl1_Leave);
this.apedBinaryDataViewCtl1.NewCompoundsAdded += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
// 
// ApedBinaryDataTabCtl
// 
this.Controls.Add(this.tabControlBinary);
this.Name = "ApedBinaryDataTabCtl";
this.Size = new System.Drawing.Size(544, 416);
this.Resize += new System.EventHandler(this.OnResize);
this.tabControlBinary.ResumeLayout(false);
this.tabPageView.ResumeLayout(false);
this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Asserts a strong-name identity permission for the listed public key while this method
		/// runs, so demands for that identity from code called here stop their stack walk at this
		/// method.
		/// </summary>
		[StrongNameIdentityPermission(SecurityAction.Assert, 
			PublicKey="00240000048000009400000006020000002400005253413100040000010001006f3ee58866ff" +
			"ab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51" +
			"cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe5607" +
			"7445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
		public void SetWorkingCompounds(ICollection workingICompoundList) {
			// The list is stored for WorkingICompounds; the fetch below is scoped only by the
			// databank, if set, and by the NAME identifier obtained in SetDatabase.
			myWorkingICompounds = workingICompoundList;

			ICollection dumDeleteIdList     = null; 
			ICollection myAttributePropertyList = null;
			ICollection attrPropertyValueList   = null;
			ArrayList   myIDableList            = new ArrayList();

			if (myDatabank != null) {
				myIDableList.Add(myDatabank);
			}

			ICollection myCompoundList1         = null;
            ICollection myCompoundList2         = null;
			bool getDelOrNullDataReferences = true;
			try {
				myPropertyValueManager.GetAllBinaryPropertyValues(myIDableList,
                                                     null, null,
                                                     null, myIdentifier,
                                                     out dumDeleteIdList,
                                                     out myCompoundList1,
                                                     out myCompoundList2,
                                                     out myAttributePropertyList,
                                                     getDelOrNullDataReferences, out attrPropertyValueList);
			} catch (GatewayException gwE) {
				// A gateway error with an empty message is shown as an error box using
				// ApedGlobal.GatewayError's text, or not at all if that text is also empty; a
				// non-empty message is shown as a warning. Execution then continues below.
				if (gwE.Message == "") {
					string error = ApedGlobal.GatewayError();
					if (error != "") {
                        System.Windows.Forms.MessageBox.Show(error, "APED", 
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				} else {
                    System.Windows.Forms.MessageBox.Show(gwE.Message, "APED",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}catch(Exception ex){
                // Other exceptions are shown as warnings, unless their message contains the
                // disposed-object text, in which case they are ignored silently.
                if (!ex.Message.Contains("Cannot access a disposed object")) {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Aped",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
			// A non-empty attribute property list selects the display path; a null or empty list,
			// including after a failed fetch that left it unset, goes to ActivateAddCompounds.
			bool attrExist = myAttributePropertyList != null && myAttributePropertyList.Count > 0;
			if (attrExist)
			{
				ArrayList myCompoundListStrings = new ArrayList();
				SortedList myCompoundNAMEToCompoundMap = new SortedList();
				ArrayList myCompoundListStrings2 = new ArrayList();
				SortedList myCompoundNAMEToCompoundMap2 = new SortedList();
				ArrayList myPropertyListStrings = new ArrayList();
				SortedList myPropertyNAMEToPropertyMap = new SortedList();
				// Each compound list becomes a name list in fetch order plus a sorted
				// name-to-compound map, so Compound1Name must be unique within each list or
				// SortedList.Add throws.
				foreach(ICompound cmpnd in myCompoundList1) {
					myCompoundListStrings.Add(cmpnd.Compound1Name);
					myCompoundNAMEToCompoundMap.Add(cmpnd.Compound1Name, cmpnd);
				}
				foreach(ICompound cmpnd in myCompoundList2) {
					myCompoundListStrings2.Add(cmpnd.Compound1Name);
					myCompoundNAMEToCompoundMap2.Add(cmpnd.Compound1Name, cmpnd);
				}
				if (myAttributePropertyList != null && myAttributePropertyList.Count > 0) {
					foreach (IProperty prop in myAttributePropertyList) {
						myPropertyListStrings.Add(prop.Name);
						myPropertyNAMEToPropertyMap.Add(prop.Name, prop);
					}
				}

				// The view receives both compound sets, the attribute properties by name, the
				// databank and the raw attribute values.
				apedBinaryDataViewCtl1.SetCompounds(myCompoundListStrings, myCompoundNAMEToCompoundMap,
                    myCompoundListStrings2, myCompoundNAMEToCompoundMap2, myPropertyListStrings, myPropertyNAMEToPropertyMap,
                    myDatabank, attrPropertyValueList);
	
				apedBinaryDataViewCtl1.bSetup = true;
				apedBinaryDataViewCtl1.SetupListBoxs();
			}
			else
				ActivateAddCompounds();
		}

		/// <summary>
		/// Fallback path from SetWorkingCompounds: the view is switched to adding compounds first
		/// and then given the current databank, which is still null if SetDatabank has not run.
		/// </summary>
		public void ActivateAddCompounds() {
			apedBinaryDataViewCtl1.ActivateAddCompounds();
			apedBinaryDataViewCtl1.SetDatabank(myDatabank);
		}

		public ICollection WorkingICompounds {
			get { return myWorkingICompounds; }
		}

		public void ReleaseExcel() {
			apedBinaryDataViewCtl1.ReleaseExcel();
		}

		private void OnCompoundsAdded(object sender, object compounds) {
			// With no subscribers, the view's notification goes no further.
			if (NewCompoundsAdded != null) {
				NewCompoundsAdded(this, compounds);
			}
		}

		private void apedBinaryDataViewCtl1_Load(object sender, System.EventArgs e) {
		}

		private void apedBinaryDataViewCtl1_Click(object sender, System.EventArgs e) {
		}

		private void apedBinaryDataViewCtl1_Leave(object sender, System.EventArgs e) {
		}

		private void tabControlBinary_SelectedIndexChanged(object sender, System.EventArgs e) {
			int tabIndex = tabControlBinary.SelectedIndex;
			// Index 0 is the only page, View; selecting it refits both grid column widths and
			// re-runs SetupListBoxs.
			if (tabIndex == 0) {   //on view tab
				apedBinaryDataViewCtl1.SetGridColumnWidth();
				apedBinaryDataViewCtl1.SetGridCompareColumnWidth();
			    apedBinaryDataViewCtl1.SetupListBoxs();
			}
		}
        private void tabControlBinary_Click(object sender, System.EventArgs e) {

		}

        private void tabControlBinary_Leave(object sender, System.EventArgs e) {

		}

		private void tabPageView_Click(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// IApedTabCtl
		/// </summary>
		public void SetDatabase(IDatabase database, IApedDatabase apedDatabase) {
			myDatabase = database;
			myApedDatabase = apedDatabase;
			// Each manager is taken only while it is still null, so a later call with another
			// database keeps the managers from the first call; a database lacking one of the
			// capability interfaces leaves that manager null.
			if (myCompoundManager == null) {
				ISupportsCompounds supportsCompounds = myDatabase as ISupportsCompounds;
				if (supportsCompounds != null) {
					myCompoundManager = supportsCompounds.CompoundManager;
				}
			}
			if (myPropertyManager == null) {
				ISupportsProperties supportsProperties = myDatabase as ISupportsProperties;
				if (supportsProperties != null) {
					myPropertyManager = supportsProperties.PropertyManager;
				}
			}
			if (myPropertyValueManager == null) {
				ISupportsPropertyValues supportsPropertyValues = myDatabase as ISupportsPropertyValues;
				if (supportsPropertyValues != null) {
					myPropertyValueManager = supportsPropertyValues.PropertyValueManager;
				}
			}
			// This needs myCompoundManager, so the first database passed in must implement
			// ISupportsCompounds; the NAME identifier is fetched once and reused by
			// SetWorkingCompounds.
			if (myIdentifier == null) {
				myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
			}
		}

		public void SetDatabank(IDatabank databank) {
			myDatabank = databank;
		}

		public void SetGateway(ICompoundPropertyGateway compPropGateway) {
			myCompPropGateway = compPropGateway;
		}

		public bool IsReadOnly {
			get {
				return myIsReadOnly;
			}

			set {
				myIsReadOnly = value;
			}
		}

		public IDatabase Database {
			get {
				return myDatabase;
			}
		}

		public IApedDatabase ApedDatabase {
			get {
				return myApedDatabase;
			}
		}

		public IDatabank Databank {
			get {
				return myDatabank;
			}
		}

		public ICompoundPropertyGateway CompoundPropertyGateway {
			get {
				return myCompPropGateway;
			}
		}

		public ICompoundManager CompoundManager {
			get {
				return myCompoundManager;
			}
		}

		public IPropertyManager PropertyManager {
			get {
				return myPropertyManager;
			}
		}

		public IPropertyValueManager PropertyValueManager {
			get {
				return myPropertyValueManager;
			}
		}
	}
}
