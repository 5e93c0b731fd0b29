/*
 * Hosts a tab control that lists pending property changes, with Select All, Unselect All, Undo
 * Selected Changes and Close buttons around it. Callers build it with both databases or re-point
 * it later through UpdateViewChangesForm, and each time the databases go straight to the tab
 * control through SetDatabase. The three selection buttons follow the tab control's bSelectAll and
 * bUnSelectAll flags, both when a button is pressed and when the tab control raises
 * CheckBoxClicked. After an undo the form either redraws the remaining changes or closes once the
 * APED database holds none.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections;


namespace BelneLia.APED.Controls
{
   	public class ApedViewChangesForm : System.Windows.Forms.Form
	{
	   private IDatabase myDatabase;
	   /// <summary>
	   /// Read by the undo handler to decide whether to redraw the list or close the form.
	   /// </summary>
	   private IApedDatabase myApedDatabase;
      private System.Windows.Forms.Button buttonClose;
      /// <summary>
      /// Public so callers can reach the tab control directly; all selection, undo and display work
      /// is handed to it.
      /// </summary>
      public ApedViewChangesTabCtl apedViewChangesTabCtl1;
      private System.Windows.Forms.Button buttonUndoSelectedChanges;
      private System.Windows.Forms.Button buttonSelectAll;
      private System.Windows.Forms.Button buttonUnselectAll;
      private System.ComponentModel.Container components = null;

	  //-------------------------------------
	  //-------------------------------------
	  //          List of methods
      //-------------------------------------
	  //-------------------------------------
	  // public ApedViewChangesForm() 
      // public ApedViewChangesForm(IDatabase database, IApedDatabase apedDatabase)
      // public void UpdateViewChangesForm(IDatabase database, IApedDatabase apedDatabase)
	  //-------------------------------------
	  // private void ApedViewChangesForm_Click(object sender, System.EventArgs e) 
	  // private void ApedViewChangesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
	  // private void ApedViewChangesForm_Load(object sender, System.EventArgs e) 
	  // private void ApedViewChangesForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
	  // private void ApedViewChangesForm_Resize(object sender, System.EventArgs e) 
	  // private void textBoxDescription_TextChanged(object sender, System.EventArgs e) 
	  // private void buttonSelectAll_Click(object sender, System.EventArgs e) 
	  //-------------------------------------
	  // private void buttonUnselectAll_Click(object sender, System.EventArgs e) 
      // private void buttonUndoSelectedChanges_Click(object sender, System.EventArgs e) 
      // private void buttonClose_Click(object sender, System.EventArgs e) 
      // private void tabControlViewChanges_SelectedIndexChanged(object sender, System.EventArgs e) 
	  //-------------------------------------
	  // private void tabControlViewChanges_TabIndexChanged(object sender, System.EventArgs e) 
	  // private void tabControlViewChanges_Click(object sender, System.EventArgs e) 
	  // private void tabPageGeneral_Click(object sender, System.EventArgs e) 
	  // private void tabPagePure_Click(object sender, System.EventArgs e) 
	  // private void tabPageBinary_Click(object sender, System.EventArgs e) 
	  //-------------------------------------
	  // private void tabPageTernary_Click(object sender, System.EventArgs e) 
	  // private void tabPagePair_Click(object sender, System.EventArgs e) 
	  // public void OnCheckBoxClicked(object sender, System.Collections.ICollection checkedList)
	  // public void MakeUnwantedButtonsInvisible()
	  // public void MakeAllButtonsVisible()

	  //-------------------------------------
	  //-------------------------------------
	  //        ApedViewChangesForm
	  //-------------------------------------
	  //-------------------------------------
      public ApedViewChangesForm()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
      }
	  //-------------------------------------
	  //-------------------------------------
      public ApedViewChangesForm(IDatabase database, IApedDatabase apedDatabase)
      {
		  myDatabase = database;
		  myApedDatabase = apedDatabase;
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
 		 // The buttons are created in InitializeComponent, so their state can only be set after
 		 // it. No row starts checked, so only Select All is enabled; Unselect All and Undo stay
 		 // off until something is checked.
 		 buttonUnselectAll.Enabled = false;
 		 buttonUndoSelectedChanges.Enabled = false;

         // Must also follow InitializeComponent, because apedViewChangesTabCtl1 is created there.
         apedViewChangesTabCtl1.SetDatabase(database, apedDatabase);
      }
	  //-------------------------------------
	  //-------------------------------------
      public void UpdateViewChangesForm(IDatabase database, IApedDatabase apedDatabase)
      {
		  // Re-points the form at another pair of databases without rebuilding it; unlike the
		  // two-argument constructor it leaves the buttons' enabled states as they were.
		  myDatabase = database;
		  myApedDatabase = apedDatabase;

         apedViewChangesTabCtl1.SetDatabase(database, apedDatabase);
      }
	  //-------------------------------------
	  //-------------------------------------
      protected override void Dispose( bool disposing )
	  {
			// Only a managed dispose call releases the designer container; with disposing false
			// the call goes straight to the base class.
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
      //-------------------------------------
      //-------------------------------------
      private void InitializeComponent() 
	  {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ApedViewChangesForm));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonUndoSelectedChanges = new System.Windows.Forms.Button();
            this.buttonSelectAll = new System.Windows.Forms.Button();
            this.buttonUnselectAll = new System.Windows.Forms.Button();
            this.apedViewChangesTabCtl1 = new ApedViewChangesTabCtl();
            this.SuspendLayout();

            this.buttonClose.AutoSize = true;
            this.buttonClose.Location = new System.Drawing.Point(542, 359);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(94, 25);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            this.buttonUndoSelectedChanges.AutoSize = true;
            this.buttonUndoSelectedChanges.Location = new System.Drawing.Point(361, 359);
            this.buttonUndoSelectedChanges.Name = "buttonUndoSelectedChanges";
            this.buttonUndoSelectedChanges.Size = new System.Drawing.Size(163, 25);
            this.buttonUndoSelectedChanges.TabIndex = 3;
            this.buttonUndoSelectedChanges.Text = "Undo Selected Changes";
            this.buttonUndoSelectedChanges.Click += new System.EventHandler(this.buttonUndoSelectedChanges_Click);

            this.buttonSelectAll.AutoSize = true;
            this.buttonSelectAll.Location = new System.Drawing.Point(99, 359);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(112, 25);
            this.buttonSelectAll.TabIndex = 4;
            this.buttonSelectAll.Text = "Select All";
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);

            this.buttonUnselectAll.AutoSize = true;
            this.buttonUnselectAll.Location = new System.Drawing.Point(229, 359);
            this.buttonUnselectAll.Name = "buttonUnselectAll";
            this.buttonUnselectAll.Size = new System.Drawing.Size(114, 25);
            this.buttonUnselectAll.TabIndex = 5;
            this.buttonUnselectAll.Text = "Unselect All";
            this.buttonUnselectAll.Click += new System.EventHandler(this.buttonUnselectAll_Click);

            this.apedViewChangesTabCtl1.Location = new System.Drawing.Point(10, 9);
            this.apedViewChangesTabCtl1.Name = "apedViewChangesTabCtl1";
            this.apedViewChangesTabCtl1.Size = new System.Drawing.Size(632, 336);
            this.apedViewChangesTabCtl1.TabIndex = 6;
            this.apedViewChangesTabCtl1.CheckBoxClicked += new ApedCheckEventHandler(this.OnCheckBoxClicked);

            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(650, 393);
            this.Controls.Add(this.apedViewChangesTabCtl1);
            this.Controls.Add(this.buttonUnselectAll);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonUndoSelectedChanges);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApedViewChangesForm";
            this.Text = "Summary of Changes";
            this.Load += new System.EventHandler(this.ApedViewChangesForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedViewChangesForm_Paint);
            this.Click += new System.EventHandler(this.ApedViewChangesForm_Click);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedViewChangesForm_Closing);
            this.Resize += new System.EventHandler(this.ApedViewChangesForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

      }
            #endregion
      //-------------------------------------
      //-------------------------------------
      private void ApedViewChangesForm_Click(object sender, System.EventArgs e)
      {
      }
	  //-------------------------------------
	  //-------------------------------------
      private void ApedViewChangesForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
          // Repaints the form while it closes; e.Cancel is left unchanged, so closing is never
          // stopped here.
          this.Refresh();
      }
	  //-------------------------------------
	  //-------------------------------------
      private void ApedViewChangesForm_Load(object sender, System.EventArgs e)
      {
      }
	  //-------------------------------------
	  //-------------------------------------
      private void ApedViewChangesForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
      }
	  //-------------------------------------
	  //-------------------------------------
      private void ApedViewChangesForm_Resize(object sender, System.EventArgs e)
      {
      }
	  //-------------------------------------
	  //-------------------------------------
      private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
      {
      }
	  //-------------------------------------
	  //-------------------------------------
      private void buttonSelectAll_Click(object sender, System.EventArgs e)
      {
		  // Once every row is checked there is nothing left to select, so Select All is disabled
		  // while Unselect All and Undo are enabled.
		  buttonUnselectAll.Enabled = true;
		  buttonUndoSelectedChanges.Enabled = true;
		  this.apedViewChangesTabCtl1.SelectAll();
          buttonSelectAll.Enabled = false;
      }
	  //-------------------------------------
	  //-------------------------------------
      private void buttonUnselectAll_Click(object sender, System.EventArgs e)
      {
		  // Clears every check in the tab control first, then reverses the button states, since
		  // with no row checked there is nothing to unselect or undo.
		  this.apedViewChangesTabCtl1.UnSelectAll();

          buttonSelectAll.Enabled = true;
		  buttonUnselectAll.Enabled = false;
 		  buttonUndoSelectedChanges.Enabled = false;
      }
	  //-------------------------------------
	  //-------------------------------------
      private void buttonUndoSelectedChanges_Click(object sender, System.EventArgs e)
      {
		  // The undo runs first, so the test below sees the database after the selected changes
		  // are gone; Undo stays disabled until a check-box click enables it again.
		  apedViewChangesTabCtl1.UndoSelectedChanges();
		  buttonUndoSelectedChanges.Enabled = false;
		  // AllChangedProperties is expected to be a SortedList, and any other type makes this
		  // cast throw. If changes remain, the list is redrawn; if it is null or empty, there is
		  // nothing left to show and the form closes.
		  if (myApedDatabase.AllChangedProperties !=null  && ((SortedList) myApedDatabase.AllChangedProperties).Count > 0) 
		  {
           apedViewChangesTabCtl1.ShowChanges();		      
		  }
          else
		  {
			  this.Close();
		  }

      }
	  //-------------------------------------
	  //-------------------------------------
      private void buttonClose_Click(object sender, System.EventArgs e)
      {
          this.Close();
      }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabControlViewChanges_SelectedIndexChanged(object sender, System.EventArgs e)	  
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabControlViewChanges_TabIndexChanged(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabControlViewChanges_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabPageGeneral_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabPagePure_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabPageBinary_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabPageTernary_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
	  private void tabPagePair_Click(object sender, System.EventArgs e)
	  {
	  }
	  //-------------------------------------
	  //-------------------------------------
      public void OnCheckBoxClicked(object sender, System.Collections.ICollection checkedList)
      {
          // Copies the tab control's two flags onto the buttons: all checked turns off Select All,
          // none checked turns off Unselect All and Undo, and a mix enables all three. When both
          // flags are true, no branch matches and the buttons keep their states. The checkedList
          // argument is not read.
          if (this.apedViewChangesTabCtl1.bSelectAll && !this.apedViewChangesTabCtl1.bUnSelectAll)
		  {
            			  buttonSelectAll.Enabled = false;
			  buttonUnselectAll.Enabled = true;
			  buttonUndoSelectedChanges.Enabled = true;

		  }
		  else if (!this.apedViewChangesTabCtl1.bSelectAll && this.apedViewChangesTabCtl1.bUnSelectAll)
		  {
              buttonSelectAll.Enabled = true;
			  buttonUnselectAll.Enabled = false;
			  buttonUndoSelectedChanges.Enabled = false;
		  }
		  else if (!this.apedViewChangesTabCtl1.bSelectAll && !this.apedViewChangesTabCtl1.bUnSelectAll)
		  {
              buttonSelectAll.Enabled = true;
			  buttonUnselectAll.Enabled = true;
			  buttonUndoSelectedChanges.Enabled = true;
		  }
      }

      /// <summary>
      /// Leaves only Close on screen, so the changes can be viewed without selecting or undoing;
      /// MakeAllButtonsVisible shows the three buttons again, and neither method changes their
      /// Enabled state.
      /// </summary>
      public void MakeUnwantedButtonsInvisible()
      {
          this.buttonSelectAll.Visible = false;
          this.buttonUnselectAll.Visible = false;
          this.buttonUndoSelectedChanges.Visible = false;


      }
      public void MakeAllButtonsVisible()
      {
          this.buttonSelectAll.Visible = true;
          this.buttonUnselectAll.Visible = true;
          this.buttonUndoSelectedChanges.Visible = true;
      }
	}
}
