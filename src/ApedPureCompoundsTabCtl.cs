/*
 * Wraps ApedPureSelectedCompoundsCtl in a tab control with one "Compounds" page. It forwards
 * compound lists to that inner control and re-raises the inner control's CompoundsRemoved event as
 * its own. On resize, children are rescaled from the fractions saved at construction. The inner
 * control is then asked to recompute its grid column widths, so the columns follow the new size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Stingray.Grid;

namespace BelneLia.APED.Controls
{
  public	 class ApedPureCompoundsTabCtl : System.Windows.Forms.UserControl
	{
    private System.Windows.Forms.TabControl tabControlCompounds;
    private System.Windows.Forms.TabPage tabPageCompounds;
    public  ApedPureSelectedCompoundsCtl apedPureSelectedCompoundsCtl1;

    private System.Collections.SortedList myCompounds;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;

    #region Code region for the form to be resized properly

    Control.ControlCollection  controls;
    System.Collections.SortedList controlIndexs,controlBounds;
    private double[] controlLefts,controlWidths,controlRights; 
    private double[] controlTops,controlHeights,controlBottoms; 
			
    /// <summary>
    /// Captures child edges as fractions of the control's size. OnResize scales from these.
    /// Children are keyed by TabIndex, so a duplicate TabIndex makes Add throw.
    /// </summary>
    private void SaveOrigBounds() 
    {
      int formWidth, formHeight;
      controlIndexs=new System.Collections.SortedList();
      controlBounds=new System.Collections.SortedList();
      controls           =this.Controls;
      controlLefts	  =new double[controls.Count];
      controlWidths	  =new double[controls.Count];
      controlRights	  =new double[controls.Count];
      controlTops		  =new double[controls.Count];
      controlHeights	=new double[controls.Count];
      controlBottoms	=new double[controls.Count];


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
      if(controls!=null)
      {
        ApedGlobal.ResizeControls(this,controls,controlIndexs,controlBounds,controlLefts,
          controlWidths,controlRights, controlTops,controlHeights,controlBottoms);
        // Runs after the children have been resized, so the column widths are computed from the
        // inner grid's new size.
        apedPureSelectedCompoundsCtl1.SetGridColumnWidth();

        this.Refresh();
      }
    }
    #endregion

    public ApedPureCompoundsTabCtl()
		{
			
			InitializeComponent();
      SaveOrigBounds();
      // Gives the inner control a reference back to this tab control. This must come after
      // InitializeComponent has created the inner control.
      apedPureSelectedCompoundsCtl1.tabControl= this;
		}

    /// <summary> 
    /// Clean up any resources being used.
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

    #region Code region for Windows Forms Designer
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControlCompounds = new System.Windows.Forms.TabControl();
      this.tabPageCompounds = new System.Windows.Forms.TabPage();
      this.apedPureSelectedCompoundsCtl1 = new BelneLia.APED.Controls.ApedPureSelectedCompoundsCtl();
      this.tabControlCompounds.SuspendLayout();
      this.tabPageCompounds.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlCompounds
      // 
      this.tabControlCompounds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControlCompounds.Controls.Add(this.tabPageCompounds);
      this.tabControlCompounds.Location = new System.Drawing.Point(8, 8);
      this.tabControlCompounds.Name = "tabControlCompounds";
      this.tabControlCompounds.SelectedIndex = 0;
      this.tabControlCompounds.Size = new System.Drawing.Size(528, 400);
      this.tabControlCompounds.TabIndex = 0;
      this.tabControlCompounds.Click += new System.EventHandler(this.tabControlCompounds_Click);
      this.tabControlCompounds.TabIndexChanged += new System.EventHandler(this.tabControlCompounds_TabIndexChanged);
      // 
      // tabPageCompounds
      // 
      this.tabPageCompounds.Controls.Add(this.apedPureSelectedCompoundsCtl1);
      this.tabPageCompounds.Location = new System.Drawing.Point(4, 22);
      this.tabPageCompounds.Name = "tabPageCompounds";
      this.tabPageCompounds.Size = new System.Drawing.Size(520, 374);
      this.tabPageCompounds.TabIndex = 0;
      this.tabPageCompounds.Text = "Compounds";
      this.tabPageCompounds.Click += new System.EventHandler(this.tabPageCompounds_Click);
      // 
      // apedPureSelectedCompoundsCtl1
      // 
      this.apedPureSelectedCompoundsCtl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.apedPureSelectedCompoundsCtl1.Location = new System.Drawing.Point(8, 8);
      this.apedPureSelectedCompoundsCtl1.Name = "apedPureSelectedCompoundsCtl1";
      this.apedPureSelectedCompoundsCtl1.Size = new System.Drawing.Size(504, 360);
      this.apedPureSelectedCompoundsCtl1.TabIndex = 0;
      this.apedPureSelectedCompoundsCtl1.CompoundsRemoved += new BelneLia.APED.Controls.ApedSelectedCompoundsCtlEventHandler(this.apedPureSelectedCompoundsCtl1_CompoundsRemoved);
      // 
      // ApedPureCompoundsTabCtl
      // 
      this.Controls.Add(this.tabControlCompounds);
      this.Name = "ApedPureCompoundsTabCtl";
      this.Size = new System.Drawing.Size(544, 416);
      this.Resize += new System.EventHandler(this.OnResize);
      this.tabControlCompounds.ResumeLayout(false);
      this.tabPageCompounds.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void tabControlCompounds_Click(object sender, System.EventArgs e)
    {
      this.Refresh();
    }

    private void tabPageCompounds_Click(object sender, System.EventArgs e)
    {
      this.Refresh();
    }

    private void tabControlCompounds_TabIndexChanged(object sender, System.EventArgs e)
    {
      int index=tabControlCompounds.TabIndex;
    }

    #region Events break throughs
    public event ApedSelectedCompoundsCtlEventHandler CompoundsRemoved; 
    /// <summary>
    /// Re-raises the inner control's event with this control as the sender. If nothing is
    /// subscribed, the event is dropped.
    /// </summary>
    private void apedPureSelectedCompoundsCtl1_CompoundsRemoved(object sender, object compounds)
    {
      if(CompoundsRemoved !=null)
      {CompoundsRemoved(this, compounds);}
    } 
    #endregion

    /// <summary>
    /// An empty list leaves the inner control showing its previous compounds. A null list makes the
    /// Count check throw.
    /// </summary>
    public void ShowCompounds(System.Collections.SortedList compounds)
    {
      myCompounds=compounds;
      if(myCompounds.Count >0)
      {
        apedPureSelectedCompoundsCtl1.ShowCompounds(myCompounds);
      }
    }
  }
}
