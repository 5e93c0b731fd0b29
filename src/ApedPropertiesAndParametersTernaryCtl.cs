/*
 * Shows the ternary parameters of a databank or database in a read-only grid with the columns
 * name, description, units, element label and status. ShowProperties takes the parameter list and
 * hands it to ShowAllProperties. That method gives each property one main row, and adds hidden
 * sub-rows for each label when a property has more than one. It also records the sub-row count per
 * property name, which the left-click handler reads when the "+"/"-" cell is clicked to show or
 * hide those sub-rows. Resizing is proportional: SaveOrigBounds records child positions as
 * fractions of the control's size, and OnResize hands them to ApedGlobal.ResizeControls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Stingray.Grid;


namespace BelneLia.APED.Controls
{

  public	 class ApedPropertiesAndParametersTernaryCtl : System.Windows.Forms.UserControl
	{
    private System.ComponentModel.Container components;
    IApedDatabank myApedDatabank;
    IApedDatabase myApedDatabase;
    private const string sName               = "Name";
    private const string sDescription        = "Description";
    private const string sUnits              = "Units";
    private const string sElementLabel       = "Element label";
    private const string sStatus             = "Status";

    #region Code region for the form to be resized properly

    /// <summary>
    /// Null until SaveOrigBounds runs, which is how OnResize tells that no layout has been captured
    /// yet.
    /// </summary>
    Control.ControlCollection  controls;
    System.Collections.SortedList controlIndexs,controlBounds;
    private double[] controlLefts,controlWidths,controlRights; 
    private double[] controlTops,controlHeights,controlBottoms; 
			
    /// <summary>
    /// Records each child's edges as fractions of this control's size at the time of the call. For
    /// example, groupBoxPure at left 8 and width 504 in a 520-wide control gives left 8/520 ≈
    /// 0.015, width ≈ 0.969 and right 8/520. Both SortedLists are keyed by TabIndex, so two
    /// children with the same TabIndex make Add throw.
    /// </summary>
    private void SaveOrigBounds() 
    {
      int formWidth, formHeight;
      controlIndexs=new System.Collections.SortedList();
      controlBounds=new System.Collections.SortedList();
      controls= this.Controls;
      controlLefts=new double[controls.Count];
      controlWidths=new double[controls.Count];
      controlRights=new double[controls.Count];
      controlTops=new double[controls.Count];
      controlHeights=new double[controls.Count];
      controlBottoms=new double[controls.Count];


      formWidth =this.Bounds.Width;
      formHeight=this.Bounds.Height;
      int index=0;
      foreach (Control c in controls)
      {
        int tab=c.TabIndex;
        controlIndexs.Add(tab,index);
        controlBounds.Add(tab,c.Bounds);
				
        controlLefts[index]=(double) c.Left/ (double) formWidth;
        controlWidths[index]=(double) c.Width / (double) formWidth;
        controlRights[index]=(double) (formWidth- c.Left-c.Width) / (double) formWidth;					
        controlTops[index]=(double) c.Top/ (double) formHeight;
        controlHeights[index]=(double) c.Height/(double) formHeight;
        controlBottoms[index]=(double) (formHeight- c.Top-c.Height) / (double) formHeight;							
        index++;
      }

    } 
			
			
    void OnResize(object sender, EventArgs e)
    {
      // Skips resizing until SaveOrigBounds has captured a layout to scale from.
      if(controls!=null)
      {
        ApedGlobal.ResizeControls(this,controls,controlIndexs,controlBounds,controlLefts,
          controlWidths,controlRights, controlTops,controlHeights,controlBottoms);

        this.Refresh();
      }
    }
    #endregion

    private GroupBox groupBoxPure;
    private Stingray.Grid.GridControl gridControl1;

    public void SetGroupBoxTitle(string title)
    {
      groupBoxPure.Text=title;
    }

    /// <summary>
    /// Maps property name to its number of element-label sub-rows: 0 with no labels, 1 with a
    /// single label, otherwise the label count. The click handler uses it to know how many rows
    /// follow the main row.
    /// </summary>
    System.Collections.Hashtable hashPropertyElements = new System.Collections.Hashtable();

    /// <summary>
    /// Default column positions, overwritten by SetupColumnIndex from the header text in row 0.
    /// </summary>
    int nName               = 1;
    int nDescription        = 2;
    int nUnits              = 3;
    int nElementLabel       = 4;
    int nStatus             = 5;

    public ApedPropertiesAndParametersTernaryCtl()
		{
			
			InitializeComponent();
      gridControl1.Initialize();
      // Must follow InitializeComponent so the group box already exists when bounds are captured.
      SaveOrigBounds();
    }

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
		private void InitializeComponent()
		{
      this.groupBoxPure = new System.Windows.Forms.GroupBox();
      this.gridControl1 = new Stingray.Grid.GridControl();
      this.groupBoxPure.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBoxPure
      // 
      this.groupBoxPure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxPure.Controls.Add(this.gridControl1);
      this.groupBoxPure.Location = new System.Drawing.Point(8, 8);
      this.groupBoxPure.Name = "groupBoxPure";
      this.groupBoxPure.Size = new System.Drawing.Size(504, 360);
      this.groupBoxPure.TabIndex = 0;
      this.groupBoxPure.TabStop = false;
      this.groupBoxPure.Text = "General information of ternary parameters";
      this.groupBoxPure.Resize += new System.EventHandler(this.groupBoxPure_Resize);
      // 
      // gridControl1
      // 
      this.gridControl1.HierarchicalGrid = false;
      this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gridControl1.ColCount = 30;
      this.gridControl1.CurrentCellDirty = false;
      this.gridControl1.DefaultColWidth = 70;
      this.gridControl1.DefaultRowHeight = 20;
      this.gridControl1.EnableUndo = true;
      this.gridControl1.FrozenCols = 0;
      this.gridControl1.FrozenRows = 0;
      this.gridControl1.HeaderCols = 0;
      this.gridControl1.HeaderRows = 0;
      this.gridControl1.Location = new System.Drawing.Point(8, 16);
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.Param.Selections.EnableSelectCell = true;
      this.gridControl1.Param.Selections.EnableSelectCol = true;
      this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
      this.gridControl1.Param.Selections.EnableSelectMultiple = true;
      this.gridControl1.Param.Selections.EnableSelectRow = true;
      this.gridControl1.Param.Selections.EnableSelectShift = true;
      this.gridControl1.Param.Selections.EnableSelectTable = true;
      this.gridControl1.RowCount = 30;
      this.gridControl1.Size = new System.Drawing.Size(488, 336);
      this.gridControl1.TabIndex = 0;
      this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
      this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
      this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
      this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
      this.gridControl1.Leave += new System.EventHandler(this.gridControl1_Leave);
      this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
      this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
      this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
      this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
      this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
      this.gridControl1.Enter += new System.EventHandler(this.gridControl1_Enter);
      this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
      this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
      // 
      // ApedPropertiesAndParametersTernaryCtl
      // 
      this.Controls.Add(this.groupBoxPure);
      this.Name = "ApedPropertiesAndParametersTernaryCtl";
      this.Size = new System.Drawing.Size(520, 376);
      this.Click += new System.EventHandler(this.ApedPropertiesAndParametersTernaryCtl_Click);
      this.VisibleChanged += new System.EventHandler(this.ApedPropertiesAndParametersTernaryCtl_VisibleChanged);
      this.Resize += new System.EventHandler(this.OnResize);
      this.Load += new System.EventHandler(this.ApedPropertiesAndParametersTernaryCtl_Load);
      this.Leave += new System.EventHandler(this.ApedPropertiesAndParametersTernaryCtl_Leave);
      this.groupBoxPure.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      this.ResumeLayout(false);

		}
    #endregion


		#region Ctr+C
		private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+C is passed on to this control's own key handling. Every other key is marked
			// handled.
			if(e.Control && e.KeyCode==Keys.C)
			{
				base.OnKeyDown(e);
				return;
			}
      e.Handled=true;
      // For Ctrl+V, Unicode text on the clipboard is stored in GlobalControl.ClipboardData and the
      // system clipboard is then cleared. The key is already marked handled, so the grid itself
      // never pastes.
      if(e.Control && e.KeyCode==Keys.V)
      {
        if(Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText)==true)      
        {
          GlobalControl.ClipboardData=Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
        }
        Clipboard.Clear();
      }
		}
		#endregion

		#region Grid events

		private void ApedPropertiesAndParametersTernaryCtl_Click(object sender, EventArgs e)
		{
		}

    private void ApedPropertiesAndParametersTernaryCtl_Leave(object sender, System.EventArgs e)
    {
    }

    private void ApedPropertiesAndParametersTernaryCtl_VisibleChanged(object sender, System.EventArgs e)
    {
    }
    
    private void ApedPropertiesAndParametersTernaryCtl_Load(object sender, System.EventArgs e)
    {

    }

    private void gridControl1_Click(object sender, System.EventArgs e)
    {

    }

		private void gridControl1_Enter(object sender, EventArgs e)
		{

		}
		
		private void gridControl1_VisibleChanged(object sender, System.EventArgs e)
		{
    }

		private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
		{
		}

		private void gridControl1_Leave(object sender, System.EventArgs e)
		{
		}
		
		private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
    {
		}
		
		private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
		{
			// Ignores header-row clicks and rows outside the grid.
			if (e.Row <= 0 || e.Row > gridControl1.RowCount) return;
            // Re-resolves column positions so the name and element-label columns are found even if
            // the headers have moved.
            SetupColumnIndex();
            string propertyName = gridControl1[e.Row, nName].Style.Value.ToString();
            if (propertyName != "")
            {
                // Only the element-label column toggles. Its main-row cell holds "+" when the
                // sub-rows are collapsed and "-" when they are expanded.
                if (gridControl1[0, e.Col].Style.Value == (object)sElementLabel)
                {
                    if (gridControl1[e.Row, e.Col].Style.Value == (object)"+"
                        || gridControl1[e.Row, e.Col].Style.Value == (object)"-")
                    {
                        int numberSublines = (int)hashPropertyElements[propertyName];
                        if (gridControl1[e.Row, e.Col].Style.Value == (object)"+")
                        {
                            gridControl1[e.Row, e.Col].Style.Value = "-";
                            // Shows the sub-rows directly under this row. For a property with 3
                            // labels on row 1, rows 2 to 4 are shown.
                            gridControl1.HideRows(e.Row + 1, e.Row + numberSublines, false);
                        }
                        else if (gridControl1[e.Row, e.Col].Style.Value == (object)"-")
                        {
                            gridControl1[e.Row, e.Col].Style.Value = "+";
                            gridControl1.HideRows(e.Row + 1, e.Row + numberSublines, true);
                        }
                    }
                }
            }

		}

		private void gridControl1_GridInitialized(object sender, EventArgs e)
		{
      // Reduces the grid to five columns with text headers, then disables columns 1 to 5 so no
      // cell can be edited.
      gridControl1.Param.NumberedColHeaders = false;
      gridControl1.Param.NumberedRowHeaders = false;
      gridControl1.RowCount = 2;
      gridControl1.ColCount =5;
      SetGridColumnWidth();

      gridControl1[0, nName].Style.Value        =sName;
      gridControl1[0, nDescription].Style.Value =sDescription;
      gridControl1[0, nUnits].Style.Value       =sUnits;
      gridControl1[0, nElementLabel].Style.Value=sElementLabel;
      gridControl1[0, nStatus].Style.Value      =sStatus;


      Stingray.Grid.Range columnRange = Stingray.Grid.Range.Cols (1, gridControl1.ColCount);
      Stingray.Grid.Style  editStyle =new Stingray.Grid.Style();
      editStyle.Enabled=false;
      gridControl1.SetStyleRange(columnRange, editStyle);
      
    }

		/// <summary>
		/// Splits the client width, less 15 px, into shares of 15%, 35%, 15%, 20% and 15%, and
		/// gives the row-header column 15 px. With a 488 px client width, 473 px is shared: 70,
		/// 165, 70, 94 and 70, each truncated.
		/// </summary>
		public void SetGridColumnWidth()
		{
			if(gridControl1.ColCount <= 0) return;
      int thinPixels = 15;
      int topRow	   = 15;

      int gridWidth  = gridControl1.ClientRectangle.Right -	gridControl1.ClientRectangle.Left - topRow;	
      int iName         = (int) (gridWidth*0.15);
      int iDescription  = (int) (gridWidth*0.35);
      int iUnits        = (int) (gridWidth*0.15);
      int iElementLabel = (int) (gridWidth*0.20);
      int iStatus       = (int) (gridWidth*0.15);

      gridControl1.SetColWidth(0, 0, thinPixels);
      gridControl1.SetColWidth(1, 1, iName);
      gridControl1.SetColWidth(2, 2, iDescription);
      gridControl1.SetColWidth(3, 3, iUnits);
      gridControl1.SetColWidth(4, 4, iElementLabel);
      gridControl1.SetColWidth(5, 5, iStatus);

		}

    private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
    {     
    }

    private void gridControl1_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {
    }

    private void gridControl1_VerticalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {
    }


    private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
    {
    }


    #endregion

    private void groupBoxPure_Resize(object sender, System.EventArgs e)
    {
    }

    public void ShowProperties(IApedDatabank apedDatabank)
    {
      myApedDatabank=apedDatabank;
      // A null parameter list leaves the grid as it was. A list that is not a SortedList makes the
      // cast throw.
      if(myApedDatabank.TernaryParameters !=null)
      {
        System.Collections.SortedList ternaryProperties=(System.Collections.SortedList) myApedDatabank.TernaryParameters;
        ShowAllProperties(ternaryProperties);
      }
    }

    public void ShowProperties(IApedDatabase apedDatabase)
    {
      myApedDatabase=apedDatabase;
      if(myApedDatabase.TernaryParameters !=null)
      {
        System.Collections.SortedList ternaryProperties=(System.Collections.SortedList) myApedDatabase.TernaryParameters;
        ShowAllProperties(ternaryProperties);
      }
    }

    /// <summary>
    /// Rebuilds the grid from the list's values in key order. The variable address tracks the next
    /// free row.
    /// </summary>
    private void ShowAllProperties(System.Collections.SortedList properties)
    {
      SetupColumnIndex();
      hashPropertyElements.Clear();
      if(gridControl1.RowCount > 0)
      {
        // Unhides any rows left over from a previous fill before the row count is reset.
        gridControl1.HideRows(1, gridControl1.RowCount, false);
      }
      gridControl1.RowCount = 0;
      int address = 1;
      foreach (IApedProperty ternaryParameters in properties.Values)
      {
        IProperty property = (IProperty) ternaryParameters.Property;
        int mAddress = address;
        string[] labels=null;
        if(property.LabelList != null && property.LabelList.Length !=0)
        {
          labels = property.LabelList;
          if(labels.Length <= 1)
          {
            hashPropertyElements[property.Name]=1;
            gridControl1.RowCount = address;
            address +=1;
          }
          else
          {
            hashPropertyElements[property.Name]=labels.Length;
            gridControl1.RowCount=address + labels.Length;
            address += labels.Length + 1;
									
          }
        }
        else
        {
          hashPropertyElements[property.Name]=0;
          gridControl1.RowCount = address;
          address +=1;
        }

        gridControl1[mAddress, nName].Style.Value=property.Name.ToString(); 

        if(property.Description !=null && property.Description !="")
        {
          gridControl1[mAddress, nDescription].Style.Value=property.Description.ToString(); 
        }
        if(property.UnitsTypeList !=null && property.UnitsTypeList.Length !=0)
        {
          IUnitRow[] units =property.UnitsTypeList;
          // Only the first unit entry's default unit of measure is shown.
          string  strUnit =units[0].DefaultUOM;
          gridControl1[mAddress, nUnits].Style.Value=strUnit; 
        }
        if(labels !=null)
        {					
          if(labels.Length <=1)
          {
            gridControl1[mAddress, nElementLabel].Style.Value=labels[0];
          }
          else
          {
            // "+" marks the collapsed state read by the click handler. The sub-rows are hidden at
            // the end of this block.
            gridControl1[mAddress, nElementLabel].Style.Value= "+";
            for(int idn=0; idn < labels.Length; idn++)
            {
              int sAddress = idn + 1;
              int nAddress = mAddress + sAddress;
              if(labels != null)
              {
                if(labels[idn] !=null && labels[idn] !="")
                {
                  // A missing or blank label is replaced by its 1-based position, so the second
                  // unnamed label reads "2".
                  if(!ApedGlobal.IsEmpty(labels[idn].ToString()))
                  {
                    gridControl1[nAddress, nElementLabel].Style.Value = labels[idn].ToString();
                  }
                  else
                  {
                    gridControl1[nAddress, nElementLabel].Style.Value = sAddress.ToString();
                  }
                }
                else
                {
                  gridControl1[nAddress, nElementLabel].Style.Value = sAddress.ToString();
                }
              }
            }
            gridControl1.HideRows(mAddress + 1, mAddress + labels.Length, true);			
          }
        }       				        
        gridControl1[mAddress, nStatus].Style.Value=ternaryParameters.Status.ToString(); 
      }
    }

    /// <summary>
    /// Scans header columns 1 to 5 and records where each known header text sits. Unmatched text
    /// leaves that column index unchanged.
    /// </summary>
    private void SetupColumnIndex()
    {
      for(int i=1; i<=5; i++)
      {
        string strName =gridControl1[0,i].Style.Value.ToString();
        switch(strName)
        {
          case sName:
            nName=i;
            break;
          case sDescription:
            nDescription=i;
            break;
          case sUnits:
            nUnits=i;
            break;
          case sElementLabel:
            nElementLabel=i;
            break;
          case sStatus:
            nStatus=i;
            break;
        }
      }
    }
	}
}
