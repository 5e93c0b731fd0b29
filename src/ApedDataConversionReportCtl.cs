/*
 * Shows a grid of an APED database's creations with their description, status, database and
 * databank, and opens the data conversion log on request. Construction records the starting bounds
 * and wraps each child and grandchild control in an IChildControl keyed by name, which
 * ResizeAllControls later uses to rescale them. The grid is filled when it raises GridInitialized.
 * Headers go in row 0, ShowCreations writes one row per creation, and all columns are then given a
 * disabled style. The log file name must be passed through SendLogFileName before the View button
 * is used, or an empty name reaches the log form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stingray.Grid;


namespace BelneLia.APED.Controls
{
  public class ApedDataConversionReportCtl : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.GroupBox groupBoxTitle;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.GroupBox groupBox1;
    private Stingray.Grid.GridControl gridControl1;
    private System.ComponentModel.Container components = null;
    private IDatabase myDatabase = null;     // so that connection does not change during the session
    private IApedDatabase myApedDatabase = null;
    private ApedCreationType myCreationType = ApedCreationType.Unknown;
    private string myLogFileName = "";

    private System.Windows.Forms.Button buttonView;


    /// <summary>
    /// Bounds taken at construction; m_prevBounds starts out equal to them.
    /// </summary>
    private Rectangle m_initBounds;
    private Rectangle m_prevBounds;
    /// <summary>
    /// Maps each registered control's Name to its IChildControl; SortedList.Add throws if two
    /// controls share a name.
    /// </summary>
    private SortedList m_Controls = new SortedList();

    /// <summary>
    /// Each registered control's X, Y, W and H are multiplied by the given width and height and
    /// truncated, so an X of 0.5 with width 536 gives 268; the control is refreshed even when
    /// nothing is registered.
    /// </summary>
    public void ResizeAllControls(int width, int height)
    {
      if ( m_Controls != null && m_Controls.Count > 0)
      {
        foreach (IChildControl c in m_Controls.Values)
        {
          Control control = c.Child;
          int newX = (int)(c.X * width);
          int newY = (int)(c.Y * height);
          int newW = (int)(c.W * width);
          int newH = (int)(c.H * height);
          control.SetBounds(newX,newY,newW,newH);
        }
      }
      this.Refresh();
    }


    public ApedDataConversionReportCtl(IDatabase database, IApedDatabase apedDatabase)
    {
      InitializeComponent();
      ApedGlobal.bCheck = true;

      myDatabase = database;
      myApedDatabase = apedDatabase;
      gridControl1.Initialize();

      m_initBounds = this.Bounds;
      m_prevBounds = m_initBounds;
      // Only two levels are registered, the direct children and their children, so labelTitle and
      // gridControl1 are included but anything nested deeper is not.
      if ( this.Controls != null && this.Controls.Count > 0)
      {
        foreach (Control control in this.Controls)
        {
          IChildControl ch = new ChildControl((Control)this,control);
          m_Controls.Add(control.Name,ch);
          if ( control != null && control.Controls.Count > 0)
          {
            foreach (Control control1 in control.Controls)
            {
              IChildControl ch1 = new ChildControl((Control)this,control1);
              m_Controls.Add(control1.Name,ch1);
            }
          }
        }
      }

    }

    /// <summary>  For child that can not get a connection from the parent object
    /// </summary>
    public ApedDataConversionReportCtl()
    {
      // Leaves both database references null, so ShowCreations writes no rows for a control built
      // this way.
      InitializeComponent();

      gridControl1.Initialize();

      ApedGlobal.bCheck = true;

      m_initBounds = this.Bounds;
      m_prevBounds = m_initBounds;
      if ( this.Controls != null && this.Controls.Count > 0)
      {
        foreach (Control control in this.Controls)
        {
          IChildControl ch = new ChildControl((Control)this,control);
          m_Controls.Add(control.Name,ch);
          if ( control != null && control.Controls.Count > 0)
          {
            foreach (Control control1 in control.Controls)
            {
              IChildControl ch1 = new ChildControl((Control)this,control1);
              m_Controls.Add(control1.Name,ch1);
            }
          }
        }
      }

    }

    /// <summary> Clean up any resources being used.
    /// </summary>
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
    /// <summary> Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDataConversionReportCtl));
      this.groupBoxTitle = new System.Windows.Forms.GroupBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.gridControl1 = new Stingray.Grid.GridControl();
      this.buttonView = new System.Windows.Forms.Button();
      this.groupBoxTitle.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      this.SuspendLayout();
      //
      // groupBoxTitle
      //
      this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
      this.groupBoxTitle.Controls.Add(this.labelTitle);
      this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
      this.groupBoxTitle.Name = "groupBoxTitle";
      this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
      this.groupBoxTitle.TabIndex = 0;
      this.groupBoxTitle.TabStop = false;
      //
      // labelTitle
      //
      this.labelTitle.Location = new System.Drawing.Point(16, 16);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(500, 16);
      this.labelTitle.TabIndex = 0;
      this.labelTitle.Text = "Report for Data Conversion:";
      this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      //
      // groupBox1
      //
      this.groupBox1.Controls.Add(this.gridControl1);
      this.groupBox1.Location = new System.Drawing.Point(16, 48);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(500, 200);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Final report for Data Conversion results";
      //
      // gridControl1
      //
      this.gridControl1.HierarchicalGrid = false;
      this.gridControl1.ColCount = 30;
      this.gridControl1.CurrentCellDirty = false;
      this.gridControl1.DefaultColWidth = 70;
      this.gridControl1.DefaultRowHeight = 20;
      this.gridControl1.EnableUndo = true;
      this.gridControl1.FrozenCols = 2;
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
      this.gridControl1.Size = new System.Drawing.Size(484, 176);
      this.gridControl1.TabIndex = 0;
      this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
      this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
      this.gridControl1.Copy += new Stingray.Grid.CopyEventHandler(this.gridControl1_Copy);
      this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
      this.gridControl1.Paste += new Stingray.Grid.PasteEventHandler(this.gridControl1_Paste);
      this.gridControl1.Clear += new Stingray.Grid.ClearEventHandler(this.gridControl1_Clear);
      this.gridControl1.StartEditing += new Stingray.Grid.StartEditingEventHandler(this.gridControl1_StartEditing);
      this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
      this.gridControl1.Redo += new Stingray.Grid.RedoEventHandler(this.gridControl1_Redo);
      this.gridControl1.VisibleChanged += new System.EventHandler(this.gridControl1_VisibleChanged);
      this.gridControl1.Undo += new Stingray.Grid.UndoEventHandler(this.gridControl1_Undo);
      this.gridControl1.Cut += new Stingray.Grid.CutEventHandler(this.gridControl1_Cut);
      this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
      this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
      //
      // buttonView
      //
      this.buttonView.Location = new System.Drawing.Point(16, 263);
      this.buttonView.Name = "buttonView";
      this.buttonView.Size = new System.Drawing.Size(228, 23);
      this.buttonView.TabIndex = 2;
      this.buttonView.Text = "View Data Conversion Log File";
      this.buttonView.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.buttonView.UseVisualStyleBackColor = true;
      this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
      //
      // ApedDataConversionReportCtl
      //
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.buttonView);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBoxTitle);
      this.Name = "ApedDataConversionReportCtl";
      this.Size = new System.Drawing.Size(536, 300);
      this.Load += new System.EventHandler(this.ApedDataConversionReportCtl_Load);
      this.VisibleChanged += new System.EventHandler(this.ApedDataConversionReportCtl_VisibleChanged);
      this.Leave += new System.EventHandler(this.ApedDataConversionReportCtl_Leave);
      this.groupBoxTitle.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

		#region  Event handling subroutines
    /// <summary>
    /// Ctrl+C goes to the base key handling; every other key, Ctrl+V included, is marked handled so
    /// the grid's own keyboard action does not run.
    /// </summary>
    private void gridControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
      {  // make most copy operations standard Windows format.
        base.OnKeyDown(e);
      }
      else
      {
        e.Handled = true;   // stop the default keyboard
      }
      // For Ctrl+V the clipboard's Unicode text, if present, is stored in
      // GlobalControl.ClipboardData, and the system clipboard is then emptied whether or not it
      // held text.
      if (e.Control && e.KeyCode == System.Windows.Forms.Keys.V)  // paste from clipboard
      {
        if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
        {
          GlobalControl.ClipboardData = (string)(Clipboard.GetDataObject().GetData(DataFormats.UnicodeText));
				}
        Clipboard.Clear();
      }

    }

    private void ApedDataConversionReportCtl_Load(object sender, System.EventArgs e)
    {
    }

    private void ApedDataConversionReportCtl_Leave(object sender, System.EventArgs e)
    {
      bool bPass=ApedGlobal.bCheck;
    }

    /// <summary>
    /// Reruns the Load handler each time the control becomes visible.
    /// </summary>
    private void ApedDataConversionReportCtl_VisibleChanged(object sender, System.EventArgs e)
    {
      if (this.Visible)
      {
        ApedDataConversionReportCtl_Load(sender,e);
      }
    }

    /// <summary>
    /// Row 0 holds the headers and columns 1 to 5 the values; the column widths are set before
    /// ShowCreations changes the row count.
    /// </summary>
    private void gridControl1_GridInitialized(object sender, System.EventArgs e)
    {
      gridControl1.Param.NumberedColHeaders = false;
      gridControl1.Param.NumberedRowHeaders = false;

      gridControl1.RowCount = 1;
      gridControl1.ColCount = 5;
      ApedSharedMethods.SetGridColumnWidth1(ref gridControl1);

			gridControl1.get_Cell(0,1).Style.Value = "Name";
			gridControl1.get_Cell(0,2).Style.Value = "Description";
			gridControl1.get_Cell(0,3).Style.Value = "Status";
			gridControl1.get_Cell(0,4).Style.Value = "Database";
			gridControl1.get_Cell(0,5).Style.Value = "Databank";

      ShowCreations();

    }

    private void ShowCreations()
    {
      // A null database or a null Creations list leaves the grid with the single row set in
      // GridInitialized.
      ArrayList aList = (myApedDatabase == null) ? null : (ArrayList)myApedDatabase.Creations;
      if (aList != null)
      {
        // RowCount excludes header row 0, so with 3 creations rows 1 to 3 hold data, row j showing
        // item j-1.
        gridControl1.RowCount = aList.Count;
        for (int j = 1; j <= aList.Count; j++)
        {
          IApedCreation item=(IApedCreation)aList[j-1];
					gridControl1.get_Cell(j,1).Style.Value = item.Name;
          string descr,sStatus,sDB,sDatabank,sFull;
          // The shown strings come from ApedSharedMethods.GetCreationType; the sFull value it
          // returns is not placed in the grid.
          ApedSharedMethods.GetCreationType(item,out descr,out sStatus,out sFull,out sDatabank,out sDB);
					gridControl1.get_Cell(j, 2).Style.Value = descr;

					gridControl1.get_Cell(j, 3).Style.Value = sStatus;
					gridControl1.get_Cell(j, 4).Style.Value = sDB;
					gridControl1.get_Cell(j, 5).Style.Value = sDatabank;

				}
        // Applied only after all rows are written, and only when a creation list exists.
        SetReadyOnly(gridControl1.ColCount);
      }
    }

    /// <summary>
    /// Builds one range over columns 1 to nCols and applies a style with Enabled set to false to it
    /// in a single call.
    /// </summary>
    private void SetReadyOnly(int nCols)
    {
      Range range = Range.Cols(1,nCols);
      Style style = new Style();
      style.Enabled = false;
      gridControl1.SetStyleRange(range, style);

    }

    private void gridControl1_Click(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
    {
    }

    private void gridControl1_StartEditing(object sender, Stingray.Grid.StartEditingEventArgs e)
    {
    }

    private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
    {
    }

    /// <summary>
    /// Hands the grid's Undo event back to the grid's own OnUndo.
    /// </summary>
    private void gridControl1_Undo(object sender, System.EventArgs e)
    {
      gridControl1.OnUndo();
    }

    private void gridControl1_VisibleChanged(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_Resize(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_Redo(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_Paste(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_Cut(object sender, System.EventArgs e)
    {
    }

    private void gridControl1_Copy(object sender, System.EventArgs e)
    {

    }

    private void gridControl1_Clear(object sender, System.EventArgs e)
    {
    }

		#endregion

    /// <summary>
    /// Must be called before the View button is clicked; the name is stored exactly as given.
    /// </summary>
    public void SendLogFileName(string logFileName)
    {
      myLogFileName = logFileName;
    }

    private void buttonView_Click(object sender, System.EventArgs e)
    {
      // The log form loads the file through ShowLogFile first and is then shown modally, owned by
      // this control.
      ApedDataConversionLogFileForm o_ApedDataConversionLogFileForm =
        new ApedDataConversionLogFileForm(myLogFileName);
      o_ApedDataConversionLogFileForm.ShowLogFile();
      o_ApedDataConversionLogFileForm.ShowDialog(this);

    }


	}
}
