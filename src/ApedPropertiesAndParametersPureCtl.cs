/*
 * Shows a list of properties as rows of a read-only grid and lets the user expand or collapse each
 * property's element labels. ShowProperties takes the property list from a databank or database
 * and hands it to ShowAllProperties, which writes one head row per property followed by hidden
 * label rows, and records each property's label count in hashPropertyElements. A left click on a
 * "+" or "-" cell in the element-label column reads that count to show or hide the rows below it.
 * The constructor saves each child control's original position as fractions of the control's size,
 * and OnResize passes them to ApedGlobal.ResizeControls. Key handling lets only Ctrl+C through;
 * Ctrl+V moves clipboard text into GlobalControl.ClipboardData and clears the clipboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
    /// <summary>
    /// The UI of ApedPropertiesAndParametersPureCtl.
    /// </summary>
    public class ApedPropertiesAndParametersPureCtl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBoxPure;
        private Stingray.Grid.GridControl gridControl1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private IApedDatabank myApedDatabank;				// the main IApedDatabank interface
        private IApedDatabase myApedDatabase;				// the main IApedDatabase interface
        /// <summary>
        /// Maps a property name to its number of element labels: 0 when it has no label list, 1 for
        /// a single label, otherwise the label count. ShowAllProperties rebuilds it, and the click
        /// handler reads it to know how many rows below a head row belong to that property.
        /// </summary>
        private Hashtable hashPropertyElements = new Hashtable();

        /// <summary>
        /// Header texts written into row 0; SetupColumnIndex finds each column by matching row-0
        /// text against these constants.
        /// </summary>
        private const string sName = "Name";
        private const string sDescription = "Description";
        private const string sUnits = "Units";
        private const string sElementLabel = "Element label";
        private const string sStatus = "Status";

        // Column index
        private int nName = 1; 
        /// <summary>
        /// The defaults 1 to 5 follow the order in which GridInitialized writes the headers, and
        /// SetupColumnIndex may reassign them from the header row.
        /// </summary>
        private int nDescription = 2;
        private int nUnits = 3;
        private int nElementLabel = 4; 
        private int nStatus = 5;

        /// <summary>
        /// Captured once by SaveOrigBounds; the proportion arrays below are indexed in this
        /// collection's enumeration order.
        /// </summary>
        private Control.ControlCollection controls;
        /// <summary>
        /// Both lists are keyed by each child's TabIndex: controlIndexs gives its array position,
        /// controlBounds its original Bounds. SortedList.Add throws on a repeated key, so direct
        /// children need distinct TabIndex values.
        /// </summary>
        private System.Collections.SortedList controlIndexs; 
        private System.Collections.SortedList controlBounds;
        /// <summary>
        /// Each entry is a distance or size divided by the control's original width or height, e.g.
        /// the group box left of 8 in a width of 520 gives about 0.0154.
        /// </summary>
        private double[] controlLefts;
        private double[] controlWidths;
        private double[] controlRights;
        private double[] controlTops;
        private double[] controlHeights;
        private double[] controlBottoms;


        /// <summary>
        /// SaveOrigBounds must run after InitializeComponent, so that Controls already holds the
        /// group box and the size is the designed 520 by 376.
        /// </summary>
        public ApedPropertiesAndParametersPureCtl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();          
            gridControl1.Initialize();
            SaveOrigBounds();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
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
            this.groupBoxPure.Text = "General information of pure properties";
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
            this.gridControl1.VerticalScroll += new ScrollEventHandler(this.gridControl1_VerticalScroll);		
            this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
            this.gridControl1.Leave += new System.EventHandler(this.gridControl1_Leave);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
            this.gridControl1.RButtonClickedRowCol += new Stingray.Grid.RButtonClickedRowColEventHandler(this.gridControl1_RButtonClickedRowCol);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            this.gridControl1.GridInitialized += new EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.Enter += new System.EventHandler(this.gridControl1_Enter);
            this.gridControl1.HorizontalScroll += new ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // ApedPropertiesAndParametersPureCtl
            // 
            this.Controls.Add(this.groupBoxPure);
            this.Name = "ApedPropertiesAndParametersPureCtl";
            this.Size = new System.Drawing.Size(520, 376);
            this.Click += new System.EventHandler(this.ApedPropertiesAndParametersPureCtl_Click);
            this.VisibleChanged += new System.EventHandler(this.ApedPropertiesAndParametersPureCtl_VisibleChanged);
            this.Resize += new System.EventHandler(this.OnResize);
            this.Load += new System.EventHandler(this.ApedPropertiesAndParametersPureCtl_Load);
            this.Leave += new System.EventHandler(this.ApedPropertiesAndParametersPureCtl_Leave);
            this.groupBoxPure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+C goes on to this control's base key handling, so KeyDown subscribers of the
            // user control still receive it.
            if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
            {
                base.OnKeyDown(e);
            }
            else
            {
                // Every other key is marked handled, including Ctrl+V.
                e.Handled = true;
                if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)
                {
                    // The clipboard's Unicode text, when present, is kept in
                    // GlobalControl.ClipboardData. The clipboard is then cleared whether or not
                    // text was found.
                    if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                        GlobalControl.ClipboardData = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
                    Clipboard.Clear();
                }
            }
        }


        private void ApedPropertiesAndParametersPureCtl_Click(object sender, System.EventArgs e)
        {
        }

        private void ApedPropertiesAndParametersPureCtl_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedPropertiesAndParametersPureCtl_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        private void ApedPropertiesAndParametersPureCtl_Load(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Click(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Enter(object sender, System.EventArgs e)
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

        private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
        {
        }

        private void gridControl1_RButtonClickedRowCol(object sender, Stingray.Grid.RButtonClickedRowColEventArgs e)
        {
        }

        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
            // Row 0 is the header row, and rows past RowCount are not property rows, so clicks
            // there are ignored.
            if ((e.Row <= 0)||(e.Row>gridControl1.RowCount))
            {
                return;
            }
            // Column positions are refreshed from the header text before any cell is read by
            // column.
            SetupColumnIndex();

            String PropertyName = gridControl1[ e.Row, nName ].Style.Value.ToString();
            if (PropertyName != "")
            {
                // Only cells in the element-label column act as expand/collapse toggles.
                if (gridControl1[0,e.Col].Style.Value == sElementLabel)
                {
                    if ((gridControl1[e.Row,e.Col].Style.Value == "+")||(gridControl1[e.Row,e.Col].Style.Value == "-"))
                    {
                        // For example, a property with 3 labels and its head at row 4 has sub-rows
                        // 5 to 7. Clicking "+" changes it to "-" and unhides rows 5 to 7; clicking
                        // "-" hides them again and restores "+".
                        int nElements = (int)hashPropertyElements[PropertyName];
                        
                        if (gridControl1[e.Row,e.Col].Style.Value == "+")
                        {
                            gridControl1[e.Row,e.Col].Style.Value = "-";
                            gridControl1.HideRows(e.Row + 1, e.Row + nElements, false);	
                        }
                        else if (gridControl1[e.Row,e.Col].Style.Value == "-")
                        {
                            gridControl1[e.Row,e.Col].Style.Value = "+";
                            gridControl1.HideRows(e.Row + 1, e.Row + nElements, true);	
                        }
                        
                    }
                }
            }	
        }

        /// <summary>
        /// Sets up the header row, limits the grid to five data columns, and disables every data
        /// column so its cells are not editable. It relies on the default column indexes, because
        /// the header text that SetupColumnIndex reads is written here.
        /// </summary>
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)
        {
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            gridControl1.RowCount = 2;
            gridControl1.ColCount = 5;
            SetGridColumnWidth();

            gridControl1[ 0, nName ].Style.Value = sName;		
            gridControl1[ 0, nDescription ].Style.Value = sDescription;
            gridControl1[ 0, nUnits ].Style.Value = sUnits;
            gridControl1[ 0, nElementLabel ].Style.Value = sElementLabel;
            gridControl1[ 0, nStatus ].Style.Value = sStatus;
            
            // Range.Cols(1, ColCount) covers columns 1 to 5, since ColCount was set to 5 above.
            Stingray.Grid.Range range1 = Stingray.Grid.Range.Cols(1, gridControl1.ColCount);
            Stingray.Grid.Style style1 = new Stingray.Grid.Style();
            style1.Enabled = false;
            gridControl1.SetStyleRange(range1, style1);
        }

        /// <summary>
        /// Column 0 gets a fixed 15 pixels, and the same 15 is taken from the client width. Columns
        /// 1 to 5 share the rest at 15%, 35%, 15%, 20% and 15%, which add up to the whole
        /// remainder. For a client width of 488 the remainder is 473, giving widths of 70, 165, 70,
        /// 94 and 70. Truncation by the int casts can leave a few pixels unused.
        /// </summary>
        public void SetGridColumnWidth()
        {
            // With no columns there is nothing to size.
            if (gridControl1.ColCount <= 0)
            {
                return;
            }

		    int nLableColWidth = 15;
            int nStatusColWidth = 15;
            int nAdjustedColWidth = gridControl1.ClientRectangle.Right - gridControl1.ClientRectangle.Left - nStatusColWidth;
            int nPropertyNameColWidth = (int)(nAdjustedColWidth * 0.15);
            int nDescriptionWidth = (int)(nAdjustedColWidth * 0.35);
            int nUnitsWidth = (int)(nAdjustedColWidth * 0.15);
            int nElementLabelWidth = (int)(nAdjustedColWidth * 0.20);
            int nValueColWidth = (int)(nAdjustedColWidth * 0.15);

            gridControl1.SetColWidth(0, 0, nLableColWidth);
            gridControl1.SetColWidth(1, 1, nPropertyNameColWidth);
            gridControl1.SetColWidth(2, 2, nDescriptionWidth);
            gridControl1.SetColWidth(3, 3, nUnitsWidth);
            gridControl1.SetColWidth(4, 4, nElementLabelWidth);
            gridControl1.SetColWidth(5, 5, nValueColWidth);
           
        }

        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {
        }

        private void gridControl1_HorizontalScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
        }

        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        private void groupBoxPure_Resize(object sender, System.EventArgs e)
        {
        }

        #region public methods

        /// <summary>
        /// UnaryProperties must be a SortedList, or the cast throws. Properties are then displayed
        /// in the list's key order.
        /// </summary>
        public void ShowProperties(IApedDatabank apedDatabank)
        {
            myApedDatabank = apedDatabank;
            
            if (myApedDatabank.UnaryProperties != null)
            {
                System.Collections.SortedList properties = (System.Collections.SortedList)myApedDatabank.UnaryProperties;
                ShowAllProperties(properties);
            }
        }

        public void ShowProperties(IApedDatabase apedDatabase)
        {
            myApedDatabase = apedDatabase;

            if (myApedDatabase.UnaryProperties != null)
            {
                System.Collections.SortedList properties = (System.Collections.SortedList)myApedDatabase.UnaryProperties;
                ShowAllProperties(properties);

            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch. Each property takes one head row holding its name,
        /// description, first units, element label and status; a multi-label property also gets one
        /// hidden row per label beneath it.
        /// </summary>
        private void ShowAllProperties(System.Collections.SortedList properties)
        {
            SetupColumnIndex();
            // Counts from an earlier list are dropped so that stale names cannot affect the click
            // handler.
            hashPropertyElements.Clear();

            // Rows from an earlier display are shown again and removed, so no old values or hidden rows remain.
            if (gridControl1.RowCount > 0)
                gridControl1.HideRows(1, gridControl1.RowCount, false);
            // RowCount is grown again as each property is laid out.
            gridControl1.RowCount = 0;

            // There is a blank row at the start
            int nRow = 1;
            foreach (IApedProperty apedProperty in properties.Values)
            {
                // Each value must be an IApedProperty whose Property is an IProperty, or the cast
                // throws.
                IProperty property = (IProperty)apedProperty.Property;
                int head = nRow;
                int nSubRows = 0;

                // Figure out how many rows we are going to have
                String[] strList = null;
                // Traced example: a first property with 3 labels gets head row 1, RowCount becomes
                // 4 and nRow becomes 5. A following property with no labels gets head row 5,
                // RowCount becomes 5 and nRow becomes 6.
                if (property.LabelList != null && property.LabelList.Length > 0)
                {
                    strList = property.LabelList;
                    // A single label needs no sub-row; it is written directly into the head row
                    // further down.
                    if ( strList.Length <= 1 )
                    {
                        hashPropertyElements[property.Name] = 1;
                        nSubRows = 0;
                        gridControl1.RowCount = nRow;	// We only need one row for the property.
                        nRow += 1;
                    }
                    else
                    {
                        hashPropertyElements[property.Name] = strList.Length;
                        nSubRows = strList.Length;
                        gridControl1.RowCount = nRow + nSubRows;	// We need one row for the property + nSubRows.
                        nRow += nSubRows + 1;
                    }
                }
                else
                {
                    // A count of 0 is stored here, but the click handler only uses the count when
                    // the cell holds "+" or "-", and this head row never gets one.
                    hashPropertyElements[property.Name] = 0;
                    nSubRows = 0;
                    gridControl1.RowCount = nRow;	// We only need one row for the property.
                    nRow += 1;
                }
                                
                // Fill the grid
                gridControl1[ head, nName ].Style.Value = property.Name.ToString();

                if (property.Description !=null && property.Description !="")
                {
                    gridControl1[ head, nDescription ].Style.Value = property.Description.ToString();
                }
                
                if (property.UnitsTypeList !=null && property.UnitsTypeList.Length != 0)
                {
                    IUnitRow[] unitsList = property.UnitsTypeList;
                    // Only the first unit row's default unit of measure is displayed.
                    string units = unitsList[0].DefaultUOM;
                    gridControl1[head,nUnits].Style.Value = units;
                }

                if (strList != null)
                {
                    if (strList.Length <= 1)
                    {
                        gridControl1[head,nElementLabel].Style.Value = strList[0];
                    }
                    else
                    {
                        // "+" marks a collapsed property, matching the rows hidden below. Each
                        // sub-row shows its label, or its 1-based position when the label is null,
                        // empty or judged empty by ApedGlobal.IsEmpty.
                        gridControl1[head,nElementLabel].Style.Value = "+";
                        for ( int nSub = 0; nSub < strList.Length; nSub++ )
                        {
                            int n = nSub + 1;
                            int item = head + n;
                            if (strList != null)
                            {
                                if (strList[nSub] != null && strList[nSub] != "")
                                {
                                    if(!ApedGlobal.IsEmpty(strList[nSub].ToString()))
                                        gridControl1[ item, nElementLabel ].Style.Value = strList[nSub].ToString();
                                    else
                                        gridControl1[item,nElementLabel].Style.Value = n.ToString();
                                }
                                else
                                    gridControl1[item,nElementLabel].Style.Value = n.ToString();
                            }
                        }
                        // Sub-rows start hidden, so the first click on "+" reveals them.
                        gridControl1.HideRows(head + 1, head + strList.Length, true);	
                    }
				
                }
				
                // Status appears only in the head row, not in the label rows.
                gridControl1[ head, nStatus ].Style.Value = apedProperty.Status.ToString();
			
           }			
        }

        /// <summary>
        /// Scans header columns 1 to 5 and assigns each index from the matching header text. A
        /// header that matches none of the constants leaves its index unchanged, and if two columns
        /// share a text the later column wins.
        /// </summary>
        private void SetupColumnIndex()
        {
            for (int i = 1; i <= 5; i++)
            {
                String strName = gridControl1[0,i].Style.Value.ToString();
                switch(strName)
                {
                    case sName:
                        nName = i;
                        break;
                    case sDescription:
                        nDescription = i;
                        break;
                    case sUnits:
                        nUnits = i;
                        break;
                    case sElementLabel:
                        nElementLabel = i;
                        break;
                    case sStatus:
                        nStatus = i;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion public methods

        #region resize methods

        /// <summary>
        /// Resize events that arrive before the constructor has run SaveOrigBounds find controls
        /// null and are skipped. Afterwards every child is repositioned from the saved fractions
        /// and the control is repainted.
        /// </summary>
        void OnResize(object sender, System.EventArgs e)
        {
            if (controls != null)
            {
                ApedGlobal.ResizeControls(this, controls, controlIndexs, controlBounds, controlLefts, controlWidths, controlRights, controlTops, controlHeights, controlBottoms);
                Refresh();
            }
        }

        /// <summary>
        /// Records each direct child's position as fractions of the control's bounds at
        /// construction. For the group box at 8,8 with size 504 by 360 in 520 by 376, this gives
        /// left 8/520, width 504/520, right 8/520, top 8/376, height 360/376 and bottom 8/376.
        /// </summary>
        private void SaveOrigBounds()
        {
            controlIndexs = new System.Collections.SortedList();
            controlBounds = new System.Collections.SortedList();
            controls = Controls;

            controlLefts = new double[controls.Count];
            controlWidths = new double[controls.Count];
            controlRights = new double[controls.Count];
            controlTops = new double[controls.Count];
            controlHeights = new double[controls.Count];
            controlBottoms = new double[controls.Count];


            int ww = Bounds.Width;
            int wh = Bounds.Height;

            int i = 0;
            foreach(Control control in controls)
            {
                int index = control.TabIndex;
                controlIndexs.Add(index, i);
                controlBounds.Add(index, control.Bounds);

                controlLefts[i] = (double)(control.Left) / ww;
                controlWidths[i] = (double)(control.Width) / ww;
                controlRights[i] = (double)(ww - control.Left - control.Width) / ww;

                controlTops[i] = (double)(control.Top) / wh;
                controlHeights[i] = (double)(control.Height) / wh;
                controlBottoms[i] = (double)(wh - control.Top - control.Height) / wh;

                i += 1;
            }
        }
        #endregion resize methods

        /// <summary>
        /// Replaces the caption set in the designer code.
        /// </summary>
        public void SetGroupBoxTitle(string title) { groupBoxPure.Text = title; }
    }
}
