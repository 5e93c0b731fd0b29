/*
 * Hosts a two-page tab control, View and Edit, for binary parameters, and passes the database
 * context, working compound selections and tab changes on to the child view and edit controls.
 * SetDatabase must run first, because it stores the shared IApedDatabase and resolves the managers
 * and the NAME identifier that the loading code uses. SetWorkingCompounds loads property values
 * into the view control and the compound set into the edit control. It adds or removes the Edit
 * page based on compound count, databanks and database role, then ShowTabPage prepares whichever
 * page is selected. Flags on the shared database object keep edit parameters, databanks and
 * property values from being rebuilt on every visit.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;



namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Tab control holding the view and edit pages for binary parameters.
	/// </summary>
	public class ApedBinaryTabCtl : System.Windows.Forms.UserControl, IApedTabCtl
	{
    private System.Windows.Forms.TabControl tabControlBinary;
    private System.Windows.Forms.TabPage tabPageView;
    private System.Windows.Forms.TabPage tabPageEdit;
    private BelneLia.APED.Controls.ApedBinaryViewCtl apedBinaryViewCtl1;
    private BelneLia.APED.Controls.ApedBinaryEditCtl apedBinaryEditCtl1;
    /// <summary>
    /// InitializeComponent does not assign this container, so Dispose skips it while it is null.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private IDatabase myDatabase;
    private IApedDatabase myApedDatabase;
    /// <summary>
    /// Both roles stay -1 until SetDatabase copies them from the IApedDatabase.
    /// </summary>
    private int myServerRole = -1;
    private int myDatabaseRole = -1;

    private ICompoundPropertyGateway myCompPropGateway;

    /// <summary>
    /// Only stored and returned through IsReadOnly.
    /// </summary>
    private bool myIsReadOnly = false;
    private ICompoundManager myCompoundManager;
    private IPropertyManager myPropertyManager;
    private IPropertyValueManager myPropertyValueManager;

    /// <summary>
    /// Looked up by the "NAME" key in SetDatabase and passed to GetAllBinaryPropertyValues as the
    /// identifier for returned compounds.
    /// </summary>
    private IIdentifier myIdentifier;
    /// <summary>
    /// Set after the first Edit visit loads databanks into the edit control, and never cleared, so
    /// databanks are pushed to it once per control instance.
    /// </summary>
    private bool mybDatabanks = false;
    /// <summary>
    /// True once the edit control has received the current edited parameters; SetWorkingCompounds
    /// clears it so the next Edit visit sends them again.
    /// </summary>
    private bool mybEditBinaryParameters = false;
    private ArrayList myApedDatabanks;
    /// <summary>
    /// Null means no selection, which makes ShowTabPage switch the view control into add-compounds
    /// mode.
    /// </summary>
    private ICollection myWorkingICompounds;

    //  parameter change added 10/17/2013 for 64-bit
    private bool mybLocalDB = false;

    //  resize parameters added in apriori 7/2016-----
    //   events to processes
    public event ApedSelectedCompoundsCtlEventHandler NewCompoundsAdded;

    //  original and previous bounds
    private System.Drawing.Rectangle m_initBounds;
    /// <summary>
    /// Compared in OnResize so that only real size changes trigger rescaling.
    /// </summary>
    private System.Drawing.Rectangle m_prevBounds;

    //  all controls
    private System.Windows.Forms.Control.ControlCollection controls;
    // index of controls sorted by TabIndex
    private System.Collections.SortedList controlIndexs;
    //  bounds of controls  sorted by TabIndex
    private System.Collections.SortedList controlBounds;
    //  proportions of controls sorted by TabIndex
    private double[] controlLefts;
    /// <summary>
    /// The six proportion arrays run parallel, indexed by each child's position in Controls, and
    /// controlIndexs maps TabIndex to that position.
    /// </summary>
    private double[] controlWidths;
    private double[] controlRights;
    private double[] controlTops;
    private double[] controlHeights;
    private double[] controlBottoms;
    //  end of resize parameters added in apriori 7/2016-----


    private void SaveOrigBounds()
    {
      // The designed size becomes both the minimum size and the first previous size, and it must
      // be taken after InitializeComponent has added the children.
      m_initBounds = this.Bounds;
      m_prevBounds = m_initBounds;

      controlIndexs = new SortedList();
      // Both lists are keyed by TabIndex, so two direct children sharing a TabIndex would make
      // SortedList.Add throw.
      controlBounds = new SortedList();

      controls = this.Controls;
      controlLefts = new double[controls.Count];
      controlWidths = new double[controls.Count];
      controlRights = new double[controls.Count];
      controlTops = new double[controls.Count];
      controlHeights = new double[controls.Count];
      controlBottoms = new double[controls.Count];

      // For tabControlBinary at (8,8) sized 528x400 in a 544x416 control, left is 8/544≈0.0147,
      // width 528/544≈0.971 and right (544-8-528)/544≈0.0147; top, height and bottom are computed
      // the same way over 416.
      int cx = this.Bounds.Width;
      int cy = this.Bounds.Height;

      int i = 0;
      foreach (System.Windows.Forms.Control ctl in controls)
      {
        int ix = ctl.TabIndex;
        controlIndexs.Add(ix, i);
        controlBounds.Add(ix, ctl.Bounds);

        controlLefts[i] = (double)ctl.Left / (double)cx;
        controlWidths[i] = (double)ctl.Width / (double)cx;
        controlRights[i] = (double)(cx - ctl.Left - ctl.Width) / (double)cx;

        controlTops[i] = (double)ctl.Top / (double)cy;
        controlHeights[i] = (double)ctl.Height / (double)cy;
        controlBottoms[i] = (double)(cy - ctl.Top - ctl.Height) / (double)cy;

        ++i;
      }
    }


    /// <summary>
    /// Grows the control back to its designed height or width when it shrinks below either, then
    /// rescales the children from the saved proportions.
    /// </summary>
    private void OnResize(object sender, System.EventArgs e)
    {
      System.Drawing.Rectangle curBounds = this.Bounds;
      if (curBounds.Height != m_prevBounds.Height || curBounds.Width != m_prevBounds.Width)
      {
        if (curBounds.Height < m_initBounds.Height)
        {
          this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, BoundsSpecified.Height);
        }

        if (curBounds.Width < m_initBounds.Width)
        {
          this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, BoundsSpecified.Width);
        }

        // Taken after the clamping SetBounds calls, so the next comparison uses the enforced size.
        m_prevBounds = this.Bounds;

        //  resized so controls can be resized and relocated
        if (controls != null)
        {
          // ApedGlobal.ResizeControls receives the saved bounds and fractions and places each
          // child relative to the new size.
          ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds,
            controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
          
          // Only the visible page's grid columns are recomputed, and any exception from a grid
          // that is not ready is ignored so resizing still completes.
          int i = tabControlBinary.SelectedIndex;
          if (i == 0)
          {
            // view
            try
            {
              apedBinaryViewCtl1.SetGridCompareColumnWidth();
            } catch { }
          }
          else
          {
            //  edit  - number of columns will change depending on screen size
            try
            {
              apedBinaryEditCtl1.SetGridColumnWidth();
            } catch { }
          }
          this.Refresh();
        }
      }

    }


    //  end of resize parameters ------------------


    public ApedBinaryTabCtl()
		{
      // InitializeComponent must come first so that SaveOrigBounds sees the children at their
      // designed bounds.
      InitializeComponent();

      SaveOrigBounds();  // added in apriori 7/2016-----

      
      // Gives both children a back-reference to this control, so they can reach its database and
      // managers.
      apedBinaryViewCtl1.TabControl = this;
      apedBinaryEditCtl1.TabControl = this;
		}

    /// <summary>
    /// Clean up resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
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
      this.tabControlBinary = new System.Windows.Forms.TabControl();
      this.tabPageView = new System.Windows.Forms.TabPage();
      this.apedBinaryViewCtl1 = new BelneLia.APED.Controls.ApedBinaryViewCtl();
      this.tabPageEdit = new System.Windows.Forms.TabPage();
      this.apedBinaryEditCtl1 = new BelneLia.APED.Controls.ApedBinaryEditCtl();
      this.tabControlBinary.SuspendLayout();
      this.tabPageView.SuspendLayout();
      this.tabPageEdit.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlBinary
      // 
      this.tabControlBinary.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.tabControlBinary.Controls.Add(this.tabPageView);
      this.tabControlBinary.Controls.Add(this.tabPageEdit);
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
      this.tabPageView.Controls.Add(this.apedBinaryViewCtl1);
      this.tabPageView.Location = new System.Drawing.Point(4, 22);
      this.tabPageView.Name = "tabPageView";
      this.tabPageView.Size = new System.Drawing.Size(520, 374);
      this.tabPageView.TabIndex = 0;
      this.tabPageView.Text = "View";
      this.tabPageView.Click += new System.EventHandler(this.tabPageView_Click);
      // 
      // apedBinaryViewCtl1
      // 
      this.apedBinaryViewCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.apedBinaryViewCtl1.Location = new System.Drawing.Point(8, 8);
      this.apedBinaryViewCtl1.Name = "apedBinaryViewCtl1";
      this.apedBinaryViewCtl1.Size = new System.Drawing.Size(504, 360);
      this.apedBinaryViewCtl1.TabIndex = 0;
      this.apedBinaryViewCtl1.Click += new System.EventHandler(this.apedBinaryViewCtl1_Click);
      this.apedBinaryViewCtl1.Load += new System.EventHandler(this.apedBinaryViewCtl1_Load);
      this.apedBinaryViewCtl1.Leave += new System.EventHandler(this.apedBinaryViewCtl1_Leave);
      this.apedBinaryViewCtl1.NewCompoundsAdded += new ApedSelectedCompoundsCtlEventHandler(this.OnCompoundsAdded);
      // 
      // tabPageEdit
      // 
      this.tabPageEdit.Controls.Add(this.apedBinaryEditCtl1);
      this.tabPageEdit.Location = new System.Drawing.Point(4, 22);
      this.tabPageEdit.Name = "tabPageEdit";
      this.tabPageEdit.Size = new System.Drawing.Size(520, 374);
      this.tabPageEdit.TabIndex = 1;
      this.tabPageEdit.Text = "Edit";
      this.tabPageEdit.Click += new System.EventHandler(this.tabPageEdit_Click);
      // 
      // apedBinaryEditCtl1
      // 
      this.apedBinaryEditCtl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right);
      this.apedBinaryEditCtl1.Location = new System.Drawing.Point(8, 8);
      this.apedBinaryEditCtl1.Name = "apedBinaryEditCtl1";
      this.apedBinaryEditCtl1.Size = new System.Drawing.Size(504, 360);
      this.apedBinaryEditCtl1.TabIndex = 0;
      // 
      // ApedBinaryTabCtl
      // 
      this.Controls.Add(this.tabControlBinary);
      this.Name = "ApedBinaryTabCtl";
      this.Size = new System.Drawing.Size(544, 416);
      this.Resize += new System.EventHandler(this.OnResize); // added in apriori 7/2016-----
      this.tabControlBinary.ResumeLayout(false);
      this.tabPageView.ResumeLayout(false);
      this.tabPageEdit.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    // changed 7/2014 for 38.0
    [System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.Assert, PublicKey = "00240000048000009400000006020000002400005253413100040000010001006f3ee58866ffab8eb756cb2b21145fe5681c6e596dd1b677cce9b7231737c78ed675cedde2d76ebb8cf3d768d60fee51cdcaf996c115041eac4b7e4e6645d7479f9ff849317ccaefd44cb2756922a463e07e90bb02a3fe56077445bb2bdcb3d2461c79bd13909210548ea3424909f9c118cd6aabee1a3463cec5faba821540af")]
    public void SetWorkingCompounds(ICollection workingICompoundList)
    {
      // called by ApedWorkspace when a list of compounds are selected from one of the Selection Menu options or the tabs change
      // 
      // navigated tab pages   View, Edit or Report
      int index = tabControlBinary.SelectedIndex;
      // Reloads when the View page is showing, or on the Edit page when ApedGlobal.bCompounds
      // signals a new selection. The flag is cleared so later Edit-page calls take the else
      // branch.
      if (index == 0 || (index == 1 && ApedGlobal.bCompounds))
      {
        ApedGlobal.bCompounds = false;

        #region  re-setup working compounds and related properties
        // view and edit tab pages - Database-related setup moved here 3/2012 so that
        //   when list of compounds is selected from a Selection Menu option, all the info will be current
        myWorkingICompounds = workingICompoundList;

        // Refreshes the view control's compounds, databanks and properties before the edit control
        // receives the new selection.
        SetupPropertyValues();
        // Setup set of selected compounds
        if (myWorkingICompounds.Count > 1)
        {
          // The Edit page is offered only for more than one selected compound; with one or none it
          // is removed below.
          if (!tabControlBinary.TabPages.Contains(tabPageEdit))
          {
            tabControlBinary.TabPages.Add(tabPageEdit);
          }
          ArrayList nameList = new ArrayList();
          SortedList compounds = new SortedList();
          foreach (ICompound gatewayICompound in myWorkingICompounds)
          {
            nameList.Add(gatewayICompound.Compound1Name);
            // Keyed by Compound1Name, so two selected compounds with the same name make
            // SortedList.Add throw.
            compounds.Add(gatewayICompound.Compound1Name, gatewayICompound);
          }
          apedBinaryEditCtl1.SetCompounds(nameList, compounds);  // resource
          apedBinaryEditCtl1.bSetup = true;
        }
        else if (tabControlBinary.TabPages.Contains(tabPageEdit))
        {
          tabControlBinary.TabPages.Remove(tabPageEdit);
        }
        // end of view tab page specific setup
        #endregion
      }
      else
      {
        // With no new selection, the all-changed flag drops the cached edit parameters so
        // ShowTabPage rebuilds them; otherwise only the local flag is cleared so the cache is
        // re-sent.
        if (myApedDatabase.bAllChangedProperties)
        {
          myApedDatabase.EditedBinaryParameters = null;
        }
        else
        {
          mybEditBinaryParameters = false;
        }
      }

      // These removals run after the branch above, so a missing databank list or a non-admin role
      // overrides the page being added at 294.
      if (myApedDatabase.Databanks == null && tabControlBinary.TabPages.Contains(tabPageEdit))
      {
        // no databanks or no databank privileges
        tabControlBinary.TabPages.Remove(tabPageEdit);
      }

      // Role 1 is the admin role by the code's own comment, and any other role loses the Edit
      // page.
      if (myApedDatabase.DatabaseRole != 1 &&  // admin
        tabControlBinary.TabPages.Contains(tabPageEdit))
      {
        tabControlBinary.TabPages.Remove(tabPageEdit);
      }
          
      // Uses the index read on entry, before any page was added or removed.
      ShowTabPage(index);

    }


    /// <summary>
    /// Clears the selection and hides the Edit page, because editing needs a compound set;
    /// ShowTabPage also calls this whenever the selection is null.
    /// </summary>
    public void ActivateAddCompounds()
    {
      myWorkingICompounds = null;
      if (tabControlBinary.TabPages.Contains(tabPageEdit))
      {
        tabControlBinary.TabPages.Remove(tabPageEdit);
      }
      apedBinaryViewCtl1.ActivateAddCompounds();
    }


    //---- declared in apriori  7/2016------
    //  events
    public ICollection WorkingICompounds
    {
      get
      {
        return myWorkingICompounds;
      }
    }


    /// <summary>
    /// Re-raises the view control's NewCompoundsAdded with this control as sender; the null check
    /// skips raising when nobody subscribes.
    /// </summary>
    private void OnCompoundsAdded(object sender, object compounds)
    {
      if (NewCompoundsAdded != null)
      {
        NewCompoundsAdded(this, compounds);
      }
    }
    //  end of events



    private void apedBinaryViewCtl1_Load(object sender, System.EventArgs e)
    {

    }


    private void apedBinaryViewCtl1_Click(object sender, System.EventArgs e)
    {

    }

    private void apedBinaryViewCtl1_Leave(object sender, System.EventArgs e)
    {

    }


    private void tabControlBinary_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int index = tabControlBinary.SelectedIndex;
      ShowTabPage(index);
    }


    /// <summary>
    /// Fetches all binary property values in one gateway call with no filters, then gives the view
    /// control a name list and a name-keyed lookup for each returned collection.
    /// </summary>
    private void SetupPropertyValues()
    {
      // get Databanks, PropertyValues, and IDs to setup SelectedValueCompounds
      ICollection databanks = null;
      ICollection properties = null;
      ICollection identifierCompounds = null;
      ICollection propertyValueCompounds = null;
      ICollection valueHashKeys = null;

      bool bBinaryPV = true;

      // On failure the error is shown and processing goes on with whatever outputs are still null,
      // which falls through to add-compounds mode.
      try
      {
        myPropertyValueManager.GetAllBinaryPropertyValues(null, null, null, null, myIdentifier,
          out databanks, out identifierCompounds, out propertyValueCompounds, out properties, bBinaryPV,
          out valueHashKeys);
      }
      catch (GatewayException gex)
      {
        // An empty gateway message means the text comes from ApedGlobal.GatewayError, and nothing
        // is shown if that is empty too.
        if (gex.Message == "")
        {
          string err = ApedGlobal.GatewayError();
          if (err != "")
          {
            MessageBox.Show(err, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        else
        {
          MessageBox.Show(gex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      catch (Exception ex)
      {
        // Exceptions about a disposed object are silently ignored; all other exceptions are shown
        // as warnings.
        if (!ex.Message.Contains("Cannot access a disposed object"))
        {
          MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }

      // No properties at all means nothing can be displayed, so the view control is switched to
      // add-compounds mode instead.
      if (properties != null && properties.Count > 0)
      {
        ArrayList idNames = new ArrayList();
        SortedList identifiers = new SortedList();
        ArrayList valNames = new ArrayList();
        SortedList valueCompounds = new SortedList();
        ArrayList dbNames = new ArrayList();
        SortedList dbanks = new SortedList();
        ArrayList propNames = new ArrayList();
        SortedList proper = new SortedList();

        // Relies on identifierCompounds and propertyValueCompounds being non-null whenever
        // properties is non-empty. Duplicate Compound1Name values make SortedList.Add throw.
        foreach (ICompound identCompound in identifierCompounds)
        {
          idNames.Add(identCompound.Compound1Name);
          identifiers.Add(identCompound.Compound1Name, identCompound);
        }
        foreach (ICompound compound in propertyValueCompounds)
        {
          valNames.Add(compound.Compound1Name);
          valueCompounds.Add(compound.Compound1Name, compound);
        }
        if (databanks != null && databanks.Count > 0)
        {
          foreach (IDatabank databank in databanks)
          {
            dbNames.Add(databank.Name);
            dbanks.Add(databank.Name, databank);
          }
        }
        if (properties != null && properties.Count > 0)
        {
          foreach (IProperty property in properties)
          {
            propNames.Add(property.Name);
            proper.Add(property.Name, property);
          }
        }
        
        // valueHashKeys is passed through unchanged; the name lists keep gateway order while the
        // SortedLists give sorted lookups by name.
        apedBinaryViewCtl1.SetCompounds(idNames, identifiers, valNames, valueCompounds, dbNames,
          dbanks, propNames, proper, valueHashKeys);  // resource
        apedBinaryViewCtl1.bSetup = true;

        apedBinaryViewCtl1.SetupListBoxs(); 
      }
      else
      {
        // no property values in database, put focus on Add Compounds button
        apedBinaryViewCtl1.ActivateAddCompounds();
      }

    }

    /// <summary>
    /// Prepares the page at the given index: index 0 is View and index 1 is Edit, and any other
    /// index does nothing.
    /// </summary>
    private void ShowTabPage(int index)
    {
      if (index == 0)
      {
        // View page
        if (myApedDatabase.bPropertyValues)
        {
          // Reloads only when the shared database flags new property values, then clears the flag
          // so later visits reuse the loaded data.
          SetupPropertyValues();
          myApedDatabase.bPropertyValues = false;
        }
        ApedGlobal.bEdit = false;

        // to remove grid cell selection box - necessary when 
        //   -  different query is done  and result is time consuming
        try
        {
          // Resetting column widths also clears a stale grid selection box, and errors from a grid
          // not ready are ignored.
          apedBinaryViewCtl1.SetGridCompareColumnWidth();
        }
        catch { }


        if (myWorkingICompounds == null)
        {
          ActivateAddCompounds();
        }
        else
        {
          apedBinaryViewCtl1.SetupListBoxs();  
        }
      }
      else if (index == 1)
      {
        // Edit page
        ApedGlobal.bEdit = true;   
        try
        {
          apedBinaryEditCtl1.SetGridColumnWidth();
        }
        catch { }
        
        // A missing cache or the all-changed flag forces a full rebuild; otherwise the cached
        // parameters are re-sent only when the local flag was cleared.
        if (myApedDatabase.EditedBinaryParameters == null || myApedDatabase.bAllChangedProperties)
        {
          // set to process new changed properties
          SetEditedBinaryParameters();
          apedBinaryEditCtl1.SetEditedParameters();
          mybEditBinaryParameters = true;   // go to Edit page again without re-processing changed properties     
        }
        else if (!mybEditBinaryParameters)
        {
          apedBinaryEditCtl1.SetEditedParameters();
          mybEditBinaryParameters = true;   // go to Edit page again without re-processing changed properties  
        }

        // Databanks reach the edit control once, and ApedUtils.GetAllDatabanks reloads them first
        // only if the shared database flags them as stale.
        if (!mybDatabanks)
        {
          if (myApedDatabase.bDatabanks)
          {
            ApedUtils.GetAllDatabanks(myDatabase, myApedDatabase);
          }
          apedBinaryEditCtl1.SetDatabanks();
          mybDatabanks = true;
        }

        // Combo boxes are set up on every Edit visit, even when no parameters or databanks
        // changed.
        apedBinaryEditCtl1.SetupComboBoxs();
      }

    }


    private void tabControlBinary_Click(object sender, System.EventArgs e)
    {

    }

    private void tabControlBinary_Leave(object sender, System.EventArgs e)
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


    /// <summary>
    /// Builds a name-keyed SortedList of binary IApedProperty objects from the cached or base
    /// parameters and applies pending property changes. It stores the list in
    /// EditedBinaryParameters only when the list is not empty.
    /// </summary>
    private void SetEditedBinaryParameters()
    {
      // combine all changed property objects into one collection
      if (myApedDatabase.PropertiesAndParameters == null || myApedDatabase.bProperties)
      {
        // properties were added/changed in ApedWorkspace database, PropertiesAndParameters is old, set to get new info
        myApedDatabase.GlobalProperties = null;
        // Clearing both caches makes ApedUtils reload identifiers and properties, after which the
        // stale flags are reset.
        myApedDatabase.PropertiesAndParameters = null;

        ApedUtils.GetAllIdentifiers(myDatabase, myApedDatabase);
        ApedUtils.GetAllProperties(myDatabase, myApedDatabase);

        myApedDatabase.bGlobals = false;
        myApedDatabase.bProperties = false;
      }  
         
      // combine all changed property objects into one collection
      SortedList editPropers = null;
      // The cast keeps the same SortedList object, so the changes below update the cached list in
      // place.
      if (myApedDatabase.EditedBinaryParameters != null)
      {
        // "re-setup" case: edit databank for existing databates, then go to edit property
        editPropers = (SortedList)myApedDatabase.EditedBinaryParameters;
      }
      else
      {
        //  new edit page is specific to setup databank for single compound  or first time Edit page is selected
        editPropers = new SortedList();
        // Seeds from the base binary parameters, keyed by property name.
        if (myApedDatabase.BinaryParameters != null)
        {
          SortedList basePropers = (SortedList)myApedDatabase.BinaryParameters;
          if (basePropers.Count > 0)
          {
            foreach (IApedProperty property in basePropers.Values)
            {
              // added databank so value  can be edited for even one property
              editPropers.Add(property.Name, property);
            }
          }
        }
      }


      if (this.ApedDatabase.AllChangedProperties != null)
      {
        SortedList changeObjects = (SortedList)this.ApedDatabase.AllChangedProperties;
        if (changeObjects.Count > 0)
        {
          foreach (IApedPropertyChange change in changeObjects.Values)
          {
            // Only property-type changes that are neither identifiers nor globals count. Adds and
            // changes are kept only for Binary interaction, while removals apply whatever the
            // interaction type.
            if (change.Type == ApedPropertyChangeType.Property)
            {
              IApedProperty property = (IApedProperty)change.Value;
              if (!property.bIdentifier && !property.bGlobal)
              {
                // Add or Update or Remove
                if (property.bProperty == ApedChangeType.Add ||
                  property.bProperty == ApedChangeType.Change)
                {
                  // Example: the cache holds A and B, and the changes are Change B, Add C and
                  // Remove A, all Binary. B is replaced, C is added and A is removed, leaving B
                  // and C.
                  if (property.InteractionType == ApedInteractionType.Binary)
                  {
                    if (editPropers.ContainsKey(property.Name))
                    {
                      // update with most recent info
                      int index = editPropers.IndexOfKey(property.Name);
                      editPropers.SetByIndex(index, property);
                    }
                    else
                    {
                      // new property
                      editPropers.Add(property.Name, property);
                    }
                  }
                }
                else if (property.bProperty == ApedChangeType.Remove)
                {
                  if (editPropers.ContainsKey(property.Name))
                  {
                    editPropers.Remove(property.Name);
                  }
                }
              }
            }   // if not Global or New property
          }     // foreach
        }       // if count > 0
      }         // end of combining all changed property objects into one group

      // A new list left empty is not stored, so EditedBinaryParameters stays null and the next
      // Edit visit rebuilds it.
      if (editPropers.Count > 0)
      {
        myApedDatabase.EditedBinaryParameters = editPropers;
      }

    }



    /// <summary>
    /// Asks about unsaved edits only when the Edit page is showing. Yes saves them and No cancels
    /// them, then the current page is shown and refreshed again.
    /// </summary>
    public void CheckAnyPendingChanges()
    {
      int index = tabControlBinary.SelectedIndex;
      if (index == 1 && apedBinaryEditCtl1.IsAnyPendingChanges())
      {
        string msg = "There are pending changes for binary parameters that have not been submitted to the database." +
          " Would you like to save the changes? " +
          "\n" + " \n" +
          "Select Yes to save the changes and Select No to lose the changes.";
        DialogResult result = MessageBox.Show(msg, "Pending Changes", MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        if (result == DialogResult.Yes)
        {
          apedBinaryEditCtl1.OnSaveChangedPropertiesToApedDatabase();
        }
        else
        {
          apedBinaryEditCtl1.OnCancelChangedApedProperties();
        }
      }

      ShowTabPage(index);
      this.Refresh();
      // Cleared after ShowTabPage, which sets it to true on the Edit page.
      ApedGlobal.bEdit = false;
    }


    public void ReleaseExcel()
    {
      apedBinaryViewCtl1.ReleaseExcel();
    }

    public IIdentifier Identifier
    {
      get
      {
        return myIdentifier;
      }
    }

    #region Methods Required by IApedTabCtl
    /// <summary>
    /// Must precede SetWorkingCompounds and ShowTabPage, which read the shared database, its roles
    /// and the managers resolved here.
    /// </summary>
    public void SetDatabase(IDatabase database, IApedDatabase apedDatabase)
    {
      myDatabase = database;
      myApedDatabase = apedDatabase;
      myServerRole = myApedDatabase.ServerRole;
      myDatabaseRole = myApedDatabase.DatabaseRole;

      //  pipe case
      if (myDatabase != null && 
        myDatabase.DataSource.Contains("pipe") &&
        myDatabase.DataSource.Contains("tsql") &&
        myDatabase.DataSource.Contains("query"))
      {
        mybLocalDB = true;
      }

      // Databanks are loaded only when the shared cache is empty, and myApedDatabanks is assigned
      // only in that case.
      if (myApedDatabase.ApedDatabanks == null)
      {
        ApedSharedMethods.GetAllDatabanks(myApedDatabase);
        myApedDatabanks = (ArrayList)myApedDatabase.ApedDatabanks;
      }
     

      // Get commonly-used Managers now that Database is known
      if (myCompoundManager == null)
      {
        // Each manager is resolved once through an optional interface and stays null if the
        // database does not implement that interface.
        ISupportsCompounds supportsCompounds = myDatabase as ISupportsCompounds;
        if (supportsCompounds != null)
        {
          myCompoundManager = supportsCompounds.CompoundManager;
        }

      }

      if (myPropertyManager == null)
      {
        ISupportsProperties supportsProperties = myDatabase as ISupportsProperties;
        if (supportsProperties != null)
        {
          myPropertyManager = supportsProperties.PropertyManager;
        }
      }

      if (myPropertyValueManager == null)
      {
        ISupportsPropertyValues supportsPropertyValues = myDatabase as ISupportsPropertyValues;
        if (supportsPropertyValues != null)
        {
          myPropertyValueManager = supportsPropertyValues.PropertyValueManager;
        }

      }

      if (myIdentifier == null)
      {
        // Needs a non-null compound manager; the result is kept for all later calls.
        myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
      }
      
    }

    /// <summary>
    /// Accepts a databank but keeps no state; the Databank property returns null to match.
    /// </summary>
    public void SetDatabank(IDatabank databank)
    {

    }

    public void SetGateway(ICompoundPropertyGateway compPropGateway)
    {
      // Stored only so it can be returned through CompoundPropertyGateway.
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
        return null;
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
    #endregion
	}
}
