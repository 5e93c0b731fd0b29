/*
 * Hosts a tab control whose "View" page holds a reactions view control, keeps this control from
 * shrinking below its designed size, and loads reactions for a set of working compounds into that
 * view. SetDatabase has to run before SetWorkingCompounds, because it stores the databank, the
 * reaction manager and the compound manager that the query and name lookup use.
 * SetWorkingCompounds asks the reaction manager for reactions involving the compounds and collects
 * the matching compound names and the databanks. It passes them to the view, then ShowTabPage has
 * the view set up its list boxes. The view's compound-added events are raised again to this
 * control's own subscribers, and GetReactionEquation turns a reaction object into a display
 * string.
 */
namespace BelneLia.APED.Controls
{
   using System;
   using System.Drawing;
   using System.Collections;
   using System.ComponentModel;
   using System.Windows.Forms;



   /// <summary>
   /// Summary description for ApedReactionsDataTabCtl.
   /// </summary>
   public class ApedReactionsDataTabCtl : System.Windows.Forms.UserControl
   {
      private System.Windows.Forms.TabControl tabControlReactions;
      private System.Windows.Forms.TabPage tabPageView;
      private BelneLia.APED.Controls.ApedReactionsDataViewCtl apedReactionsDataViewCtl1;

      private System.ComponentModel.Container components = null;

      /// <summary>
      /// The initial bounds set the minimum size that OnResize enforces, and the previous bounds
      /// let OnResize skip events where the size did not change.
      /// </summary>
      private System.Drawing.Rectangle m_initBounds;
      private System.Drawing.Rectangle m_prevBounds;
      /// <summary>
      /// The arrays below are indexed by a control's position in this collection. They hold each
      /// child's edges and size as fractions of this control's designed width or height.
      /// </summary>
      private System.Windows.Forms.Control.ControlCollection controls;
      private System.Collections.SortedList controlIndexs;
      private System.Collections.SortedList controlBounds;
      private double[] controlLefts;
      private double[] controlWidths;
      private double[] controlRights;
      private double[] controlTops;
      private double[] controlHeights;
      private double[] controlBottoms;


      /// <summary>
      /// Null until SetDatabase runs, and most public methods assume that call has already
      /// happened.
      /// </summary>
      private IDatabase myDatabase = null;

      private IDatabank myDatabank = null;
      private IApedDatabase myApedDatabase = null;
      private ICompoundManager myCompoundManager = null;
      private IPropertyManager myPropertyManager = null;
      private IPropertyValueManager myPropertyValueManager = null;
      private IIdentifier myIdentifier = null;
      private ArrayList myApedDatabanks = null;
      private System.Collections.ICollection myWorkingICompounds = null;
      private IReactionManager myReactionManager = null;
      public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;
      /// <summary>
      /// Starts true and is only read or written through UpdateRxns.
      /// </summary>
      private bool shouldUpdateRxns = true;

      public ApedReactionsDataTabCtl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
         // Must follow InitializeComponent so that the recorded ratios come from the designed
         // layout rather than an empty control.
         SaveOrigBounds();
         // Replaces the null TabControl that the designer code assigns, giving the view a
         // reference back to this host.
         apedReactionsDataViewCtl1.TabControl = this;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Records each direct child as proportions of the host. For example, the tab control at Left
      /// 16 and Width 664 in a 696-wide host gives a left of 16/696 ≈ 0.023, a width of 664/696 ≈
      /// 0.954 and a right margin of 16/696 ≈ 0.023.
      /// </summary>
      private void SaveOrigBounds()
      {
         m_initBounds = this.Bounds;
         m_prevBounds = m_initBounds;

         controlIndexs = new System.Collections.SortedList();
         controlBounds = new System.Collections.SortedList();
         controls = this.Controls;
         controlLefts = new Double[controls.Count];
         controlWidths = new Double[controls.Count];
         controlRights = new Double[controls.Count];
         controlTops = new Double[controls.Count];
         controlHeights = new Double[controls.Count];
         controlBottoms = new Double[controls.Count];

         Int32 w = this.Bounds.Width;
         Int32 h = this.Bounds.Height;
         Int32 i = 0;
         foreach (Control c in controls)
         {
            // TabIndex keys both sorted lists and maps back to position i. SortedList.Add throws
            // on a repeated key, so direct children need distinct tab indexes.
            Int32 ti = c.TabIndex;
            controlIndexs.Add(ti, i);
            controlBounds.Add(ti, c.Bounds);
            controlLefts[i] = (double)c.Left / w;
            controlWidths[i] = (double)c.Width / w;
            controlRights[i] = (double)(w - c.Left - c.Width) / w;
            controlTops[i] = (double)c.Top / h;
            controlHeights[i] = (double)c.Height / h;
            controlBottoms[i] = (double)(h - c.Top - c.Height) / h;
            i++;
         }
      }

      private void OnResize(object sender, System.EventArgs e)
      {
         Rectangle br = this.Bounds;
         // Acts only when the width or height really changed, so the SetBounds calls below do not
         // trigger another full pass once the size has settled.
         if (br.Height != m_prevBounds.Height || br.Width != m_prevBounds.Width)
         {
            // Grows either dimension back up to the designed size, so a 500-high request on a
            // 592-high design becomes 592.
            if (br.Height < m_initBounds.Height)
            {
               this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
            }
            if (br.Width < m_initBounds.Width)
            {
               this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
            }
            // Stored after any clamping, so the next event compares against the size that was
            // actually applied.
            m_prevBounds = this.Bounds;

            // Passes the saved ratios and original bounds to the shared resize routine. The check
            // covers resize events that arrive before SaveOrigBounds has run.
            if (controls != null)
            {
               ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
               this.Refresh();
            }
         }
      }

      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.tabControlReactions = new System.Windows.Forms.TabControl();
         this.tabPageView = new System.Windows.Forms.TabPage();
         this.apedReactionsDataViewCtl1 = new BelneLia.APED.Controls.ApedReactionsDataViewCtl();
         this.tabControlReactions.SuspendLayout();
         this.tabPageView.SuspendLayout();
         this.SuspendLayout();

         this.tabControlReactions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.tabControlReactions.Controls.Add(this.tabPageView);
         this.tabControlReactions.Location = new System.Drawing.Point(16, 16);
         this.tabControlReactions.Name = "tabControlReactions";
         this.tabControlReactions.SelectedIndex = 0;
         this.tabControlReactions.Size = new System.Drawing.Size(664, 568);
         this.tabControlReactions.TabIndex = 0;

         this.tabPageView.Controls.Add(this.apedReactionsDataViewCtl1);
         this.tabPageView.Location = new System.Drawing.Point(4, 22);
         this.tabPageView.Name = "tabPageView";
         this.tabPageView.Size = new System.Drawing.Size(656, 542);
         this.tabPageView.TabIndex = 0;
         this.tabPageView.Text = "View";

         this.apedReactionsDataViewCtl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.apedReactionsDataViewCtl1.Location = new System.Drawing.Point(16, 16);
         this.apedReactionsDataViewCtl1.Name = "apedReactionsDataViewCtl1";
         this.apedReactionsDataViewCtl1.Size = new System.Drawing.Size(624, 496);
         this.apedReactionsDataViewCtl1.TabControl = null;
         this.apedReactionsDataViewCtl1.TabIndex = 0;
         this.apedReactionsDataViewCtl1.Load += new System.EventHandler(this.apedReactionsViewCtl1_Load);
         this.apedReactionsDataViewCtl1.NewCompoundsAdded += new ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
         //
         // ApedReactionsDataTabCtl
         //
         this.Controls.Add(this.tabControlReactions);
         this.Name = "ApedReactionsDataTabCtl";
         this.Size = new System.Drawing.Size(696, 592);
         this.Resize += new System.EventHandler(this.OnResize);
         this.tabControlReactions.ResumeLayout(false);
         this.tabPageView.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      private void OnCompoundsAdded(object sender, object compounds)
      {
         // Re-raises the view's event with this control as sender and the same compound payload.
         // Nothing happens when no handler is attached.
         if (NewCompoundsAdded != null)
         {
            NewCompoundsAdded(this, compounds);
         }
      }

      private void apedReactionsViewCtl1_Load(object sender, System.EventArgs e)
      {

      }

      public void CheckAnyPendingChanges()
      {
         // Treats AllChangedReactions as a SortedList. Choosing No clears it so the edits are
         // dropped, and Yes leaves it untouched.
         if (myApedDatabase.AllChangedReactions != null && ((SortedList)myApedDatabase.AllChangedReactions).Count > 0)
         {
            string messageString = "There are pending changes for reactions that have not been submitted to the database. " +
               "Would you like to save the changes? \n \n" +
               "Select Yes to save the changes and Select No to lose the changes.";
            DialogResult dr = MessageBox.Show(messageString,
               "Pending Changes", MessageBoxButtons.YesNo,
               MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (dr != DialogResult.Yes)
            {
               ((SortedList)myApedDatabase.AllChangedReactions).Clear();
            }
         }
      }

      public void RefreshAll()
      {
         // Use this function after changes made to database outside of properties and compounds.
         this.Refresh();
      }

      public void SetDatabase(IDatabase database, IApedDatabase apedDatabase, IDatabank dbank)
      {
         myDatabase = database;
         myApedDatabase = apedDatabase;
         myDatabank = dbank;


         // Databanks are loaded only when the APED database has none yet, and only then is the
         // local list assigned.
         if (myApedDatabase.ApedDatabanks == null)
         {
            ApedSharedMethods.GetAllDatabanks(myApedDatabase);
            myApedDatabanks = (ArrayList)myApedDatabase.ApedDatabanks;
         }


         // Each manager is taken from the database only on the first call where it is still null.
         // A database that does not implement the matching interface leaves that manager null.
         if (myCompoundManager == null)
         {
            if (myDatabase is ISupportsCompounds)
            {
               myCompoundManager = ((ISupportsCompounds)myDatabase).CompoundManager;
            }
         }
         if (myPropertyManager == null)
         {
            if (myDatabase is ISupportsProperties)
            {
               myPropertyManager = ((ISupportsProperties)myDatabase).PropertyManager;
            }
         }
         if (myPropertyValueManager == null)
         {
            if (myDatabase is ISupportsPropertyValues)
            {
               myPropertyValueManager = ((ISupportsPropertyValues)myDatabase).PropertyValueManager;
            }
         }

         if (myReactionManager == null)
         {
            if (myDatabase is ISupportsReactions)
            {
               myReactionManager = ((ISupportsReactions)myDatabase).ReactionManager;
            }
         }
         // Fetches the "NAME" identifier through the compound manager once, which requires the
         // database to have supplied a compound manager.
         if (myIdentifier == null)
         {
            myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
         }
      }

      [System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.Assert, PublicKey = "00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
      public void SetWorkingCompounds(System.Collections.ICollection workingICompoundList)
      {
         ArrayList synomList = new ArrayList();
         SortedList cNameML = new SortedList();

         ArrayList dbankList = new ArrayList();
         SortedList dbankSL = new SortedList();

         ArrayList rxnList = new ArrayList();
         SortedList rxnSL = new SortedList();


         // Rebuilds the data when the first tab is selected, or when the second tab is selected
         // and the global compounds flag is set. The flag is cleared so a later call on the second
         // tab does not rebuild again.
         int sel = tabControlReactions.SelectedIndex;
         if (sel == 0 || (sel == 1 && ApedGlobal.bCompounds))
         {
            ApedGlobal.bCompounds = false;
            myWorkingICompounds = workingICompoundList;
            ICollection catalogReactions = null;
            ArrayList rxtns = new ArrayList();

            ICollection iReactions = null;
            ArrayList cids = new ArrayList();
            SortedList idSL = new SortedList();

            ArrayList colNameCidDB = new ArrayList();


            // Compound2Name keys the lookup used to match reaction synonyms. Two working compounds
            // with the same name would make SortedList.Add throw.
            foreach (ICompound ic in workingICompoundList)
            {
               cids.Add(ic.Id.ToString());
               idSL.Add(ic.Compound2Name, ic);
            }

            colNameCidDB.Add(myDatabank.Name);
            // Queries reactions by compound index, limited to the current databank's name, so
            // SetDatabase must have supplied the databank and reaction manager.
            myReactionManager.GetCompoundsReactions(cids, "CompoundIndex", colNameCidDB, ref iReactions);

            if (iReactions != null && iReactions.Count > 0)
            {
               rxtns.AddRange(iReactions);
            }

            foreach (ReactionObject rObj in rxtns)
            {
               ArrayList myCompounds = rObj.Synonyms;

               // Keeps only synonyms that name a working compound, each once, in order of first
               // appearance. For reactions over [A, B] and [B, C], with B and C in the working
               // set, the list becomes [B, C].
               foreach (string syn in myCompounds)
               {
                  {
                     ICompound ic = (ICompound)idSL[syn];
                     if (ic != null && !cNameML.ContainsKey(syn))
                     {
                        synomList.Add(syn);
                        cNameML.Add(syn, ic);
                     }
                  }
               }

               // Databank and reaction names are likewise de-duplicated, and the sorted lists map
               // each name to its object.
               if (!dbankSL.ContainsKey(rObj.Databank.Name))
               {
                  dbankList.Add(rObj.Databank.Name);
                  dbankSL.Add(rObj.Databank.Name, rObj.Databank);
               }

               if (!rxnSL.ContainsKey(rObj.Name))
               {
                  rxnList.Add(rObj.Name);
                  rxnSL.Add(rObj.Name, rObj);
               }
            }
            apedReactionsDataViewCtl1.SetCompounds(synomList, cNameML, dbankList, dbankSL, null, null, null);
         }
         else
         {
            // When another tab is selected, edited pure properties are discarded only if the
            // database reports changed properties.
            if (myApedDatabase.bAllChangedProperties)
            {
               myApedDatabase.EditedPureProperties = null;
            }
         }

         ShowTabPage(sel);
      }

      /// <summary>
      /// Splits the synonyms by the sign of the coefficient at the same index. Negative means
      /// reactant and zero or positive means product, and every coefficient must be a boxed double
      /// for the casts to succeed.
      /// </summary>
      public string GetReactionEquation(ReactionObject rObj)
      {
         ArrayList sList = rObj.Synonyms;
         ArrayList coefList = rObj.Coefficients;
         ArrayList kList = rObj.EqConsts;

         ArrayList reactants = new ArrayList();
         ArrayList rcoefList = new ArrayList();

         ArrayList products = new ArrayList();
         ArrayList pcoefList = new ArrayList();

         for (int j = 0; j < sList.Count; j++)
         {
            if ((double)coefList[j] < 0.0)
            {
               reactants.Add(sList[j]);
               rcoefList.Add(coefList[j]);
            }
            else
            {
               products.Add(sList[j]);
               pcoefList.Add(coefList[j]);
            }
         }

         string reactStr = "";
         for (int j = 0; j < reactants.Count; j++)
         {
            // Reactant coefficients are negated for display, and a coefficient of exactly 1 is
            // left out. For SALT reactions every reactant except water, matched without regard to
            // case, gets "(S)". For example, NaCl at -1 with Na+ and Cl- at 1 gives "NaCl(S)
            // <---->  Na+  +  Cl-".
            double coef = -1.0 * (double)rcoefList[j];
            if (j == reactants.Count - 1)
            {
               if (coef == 1.0)
                  reactStr += (string)reactants[j];
               else
                  reactStr += coef.ToString() + " " + (string)reactants[j];

               if (rObj.Type == "SALT" && ((string)reactants[j]).ToLowerInvariant().CompareTo("h2o") != 0)
                  reactStr += "(S)";
            }

            else
            {
               string sss = "";
               if (rObj.Type == "SALT" && ((string)reactants[j]).ToLowerInvariant().CompareTo("h2o") != 0)
                  sss = "(S)";
               else sss = "";

               if (coef == 1.0)
                  reactStr += (string)reactants[j] + sss + "  +  ";
               else
                  reactStr += coef.ToString() + " " + (string)reactants[j] + sss + "  +  ";
            }
         }

         string prodStr = "";
         for (int j = 0; j < products.Count; j++)
         {
            if (j == products.Count - 1)
            {
               if ((double)pcoefList[j] == 1.0)
                  prodStr += (string)products[j];
               else
                  prodStr += pcoefList[j].ToString() + " " + (string)products[j];
            }

            else
            {
               if ((double)pcoefList[j] == 1.0)
                  prodStr += (string)products[j] + "  +  ";
               else
                  prodStr += pcoefList[j].ToString() + " " + (string)products[j] + "  +  ";
            }
         }


         string eqt = reactStr;
         // These four types are shown as reversible with a double arrow, and any other type gets a
         // one-way arrow. A reaction with no reactants starts with the arrow.
         if (rObj.Type == "STOIC" || rObj.Type == "SALT" || rObj.Type == "WATER" || rObj.Type == "ICE")
         {
            eqt = eqt + "  <---->  ";
         }
         else
         {
            eqt = eqt + "  ---->  ";
         }
         eqt = eqt + prodStr;

         return eqt;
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

      public IDatabank Databank
      {
         get
         {
            return myDatabank;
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
      /// Only index 0 does any work: with no working compounds it calls ActivateAddCompounds,
      /// otherwise it has the view build its list boxes. Every index ends with a repaint.
      /// </summary>
      private void ShowTabPage(int index)
      {
         if (index == 0)
         {
            if (myWorkingICompounds == null)
            {
               ActivateAddCompounds();
            }
            else
            {
               apedReactionsDataViewCtl1.SetupListBoxs();
            }
         }
         else
         {
         }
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
            return shouldUpdateRxns;
         }
         set
         {
            shouldUpdateRxns = value;
         }
      }

      private void apedReactionsEditCtl1_Load(object sender, EventArgs e)
      {

      }

      public void SaveReactionChanges()
      {

      }
   }
}
