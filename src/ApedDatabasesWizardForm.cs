/*
 * Runs a multi-page wizard inside one form: a fixed frame hosts one page control at a time, and
 * Back, Next, Finish and Cancel buttons move between the pages. The wizard type chosen on the
 * first page picks a route method, and myNext holds the page index. ProcessNext and ProcessBack
 * change that index, then the route hides the page that was left and shows the page for the new
 * index. Each page is built on first use, kept in a field and afterwards only hidden or re-shown,
 * so all pages share the IApedDatabase produced by the create-database page. Finish and the Cancel
 * button, whose caption doubles as a stage marker, dispatch on the wizard case to start a progress
 * page, then a report page, then close; results such as bAbort, LogFileName and the change flags
 * are exposed as properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
   /// <summary>
   /// UI Class for anything related to the "Database Wizard".
   /// </summary>
   public class ApedDatabasesWizardForm : Form, IApedDatabaseObject
   {
      #region Private Data Members

      /// <summary>
      /// Its Text is also a stage marker: "Cancel", "Report", "Log file" or "Close" decides what
      /// ProcessCancel and the finish routes do, so changing a caption changes behaviour.
      /// </summary>
      private Button buttonCancel;

      private Button buttonFinish;

      private Button buttonNext;

      private Button buttonBack;

      /// <summary>
      /// Host for every page; each page is added to its Controls at the top-left corner, and most
      /// are sized from its width and height (536 by 300 in the layout).
      /// </summary>
      private GroupBox groupBoxFrame;

      /// <summary>
      /// Passed only to the create-compounds page; it is set from outside through the Databank
      /// property.
      /// </summary>
      private IDatabank myDatabank;

      /// <summary>
      /// Target database. While it is null, ProcessFinish raises FinishClicked first, and each
      /// finish route closes the form instead of running.
      /// </summary>
      private IDatabase myDatabase;

      /// <summary>
      /// Filled by the create-database page through its out argument on first build, then handed to
      /// the later pages and read by the finish routes.
      /// </summary>
      private IApedDatabase myApedDatabase;

      /// <summary>
      /// Database list given to the second constructor and passed to the first, create, source and
      /// clone-options pages; the parameterless constructor leaves it null.
      /// </summary>
      private SortedList myApedDatabases;

      private bool mybDatabanksChanged;

      /// <summary>
      /// Follows the report pages' check box in OnReportNewCompounds and is also readable and
      /// writable through bCompoundsChanged.
      /// </summary>
      private bool mybCompoundsChanged;

      /// <summary>
      /// Set true by this form only when the user leaves a report page through the Close caption;
      /// it can also be set from outside.
      /// </summary>
      private bool mybDatabaseChanged;

      /// <summary>
      /// Last check state sent by a report page.
      /// </summary>
      private bool mybCompoundsShown;

      /// <summary>
      /// Check state sent by the clone-compounds page: true makes that page the last one before
      /// Finish, false adds the databank-properties page at index 6.
      /// </summary>
      private bool mybIdentifiers = false;
      /// <summary>
      /// Whether page index 2, the security page, belongs to the route. The first page sets it true
      /// for import and new-databanks types and false for clone; when false, ProcessNext and
      /// ProcessBack step over index 2.
      /// </summary>
      private bool mybSecurity = true;

      /// <summary>
      /// Set from the import page's check box; after a successful run it picks the "Log file"
      /// caption instead of "Report".
      /// </summary>
      private bool mybLogFile = false;

      /// <summary>
      /// Set true only when a progress page reports failure, at the same moment the form closes;
      /// exposed through bAbort.
      /// </summary>
      private bool mybAbort = false;

      /// <summary>
      /// Current page index, starting at 0 for the first page. The route methods map it to a page,
      /// and may move it back when the create page rejects its input or a selection is empty.
      /// </summary>
      private int myNext = 0;

      /// <summary>
      /// Direction of the last move, with mybBack below: after any Back or Next press exactly one
      /// of the two is true, and the routes use them to pick which page to hide.
      /// </summary>
      private bool mybNext = false;

      private bool mybBack = false;

      /// <summary>
      /// Read from the import page when Finish starts a conversion, or when the user closes with no
      /// import data, and passed to the progress and report pages.
      /// </summary>
      private string myLogFileName = "";

      /// <summary>
      /// Fixed at Database and passed only to the create-compounds page.
      /// </summary>
      private ApedWizardForm myWizardForm = ApedWizardForm.Database;

      /// <summary>
      /// Chosen on the first page; on every Back and Next press it selects ImportDataRoute or
      /// CloneDatabaseRoute, and while it is Unknown those presses change only myNext.
      /// </summary>
      private ApedNewDatabaseWizardType myNewDatabaseWizardType = ApedNewDatabaseWizardType.Unknown;
      /// <summary>
      /// Chosen on the clone-options page; it decides between cases three, four and five.
      /// </summary>
      private ApedCloneDatabaseOption myCloneDatabaseOption = ApedCloneDatabaseOption.Unknown;

      /// <summary>
      /// Selects which finish route runs. The first page sets CaseOne or CaseThree, and the
      /// clone-options page sets CaseThree, CaseFour or CaseFive; while it is Unknown the case
      /// switches do nothing.
      /// </summary>
      private ApedDatabaseWizardCase myDatabaseWizardCase = ApedDatabaseWizardCase.Unknown;

      /// <summary>
      /// List the import page last sent; a non-null value is what lets FinishOneRoute start the
      /// conversion. A null payload never clears it.
      /// </summary>
      private ICollection myImportData;
      /// <summary>
      /// A null or empty value after a send makes the new-databanks handler offer to close the
      /// wizard; FinishTwoRoute checks only for null.
      /// </summary>
      private ICollection myNewDatabanks;
      private ICollection myNewCompounds;

      /// <summary>
      /// Page controls, each null until its Show method first builds it. After that the same
      /// instance is hidden and re-shown, so each page gets the constructor arguments that were
      /// current at its first show.
      /// </summary>
      private ApedDatabasesFirstCtl              apedDatabasesFirstCtl1;
      private ApedCreateNewDatabaseCtl           apedCreateNewDatabaseCtl1;
      private ApedDatabaseSecurityCtl            apedDatabaseSecurityCtl1;
      private ApedImportDFMSFilesCtl             apedImportDFMSFilesCtl1;
      private ApedDataConversionProgressCtl      apedDataConversionProgressCtl1;
      private ApedDataConversionReportCtl        apedDataConversionReportCtl1;
      private ApedNewDatabanksCtl                apedNewDatabanksCtl1;
      private ApedCreateNewCompoundsCtl          apedCreateNewCompoundsCtl1;
      private ApedNewDatabanksProgressCtl        apedNewDatabanksProgressCtl1;
      private ApedNewDatabanksReportCtl          apedNewDatabanksReportCtl1;
      private ApedSourceDatabaseCtl              apedSourceDatabaseCtl1;
      private ApedCloneDatabaseOptionsCtl        apedCloneDatabaseOptionsCtl1;
      private ApedCloneFullDatabaseProgressCtl   apedCloneFullDatabaseProgressCtl1;
      private ApedCloneFullDatabaseReportCtl     apedCloneFullDatabaseReportCtl1;
      private ApedCloneDatabanksCtl              apedCloneDatabanksCtl1;
      private ApedCloneDatabanksProgressCtl      apedCloneDatabanksProgressCtl1;
      private ApedCloneDatabanksReportCtl        apedCloneDatabanksReportCtl1;
      private ApedCloneCompoundsCtl              apedCloneCompoundsCtl1;
      private ApedDatabankPropertiesCtl          apedDatabankPropertiesCtl1;
      private ApedCloneCompoundsProgressCtl      apedCloneCompoundsProgressCtl1;
      private ApedCloneCompoundsReportCtl        apedCloneCompoundsReportCtl1;

      private System.ComponentModel.Container components;

      /// <summary>
      /// Form bounds just after layout, recorded together with m_prevBounds by both constructors.
      /// </summary>
      private System.Drawing.Rectangle m_initBounds;

      private System.Drawing.Rectangle m_prevBounds;

      /// <summary>
      /// Maps each top-level control's Name to a ChildControl wrapper that ResizeAllControls reads.
      /// SortedList.Add throws on a duplicate key, so the names in the layout must stay unique.
      /// </summary>
      private SortedList m_Controls = new SortedList();

      #endregion Private Data Members

      #region Public Methods

      /// <summary>
      /// Constructor.
      /// </summary>
      public ApedDatabasesWizardForm()
      {
         // Layout must run before Bounds and Controls are read below.
         InitializeComponent();

         this.m_initBounds = this.Bounds;
         this.m_prevBounds = m_initBounds;

         // Wraps the five top-level controls: the frame and the four buttons. Pages added later to
         // the frame are not in this list, and they are sized by their own ResizeAllControls.
         if (this.Controls != null && this.Controls.Count > 0)
         {
            foreach (Control control in this.Controls)
            {
               IChildControl childControl =
                  new ChildControl(this, control);

               this.m_Controls.Add(control.Name, childControl);
            }
         }
      }

      /// <summary>
      /// Construct a new instance of ApedDatabasesWizardForm class.
      /// </summary>
      /// <param name="apedDatabases">Apriori Databank that contains
      /// an instance of Aspen DFMS databank and databases.</param>
      /// <returns>
      /// An instance of ApedDatabasesWizardForm class.
      /// </returns>
      public ApedDatabasesWizardForm(SortedList apedDatabases)
      {
         // A null argument leaves myApedDatabases null, and that null is passed as is to the pages
         // that take the list.
         if (apedDatabases != null)
         {
            this.myApedDatabases = apedDatabases;
         }

         InitializeComponent();

         // Starts with bCheck true, the same value the Next and Finish buttons set when the
         // pointer enters them.
         ApedGlobal.bCheck = true;

         this.m_initBounds = this.Bounds;
         this.m_prevBounds = m_initBounds;

         if (this.Controls != null && this.Controls.Count > 0)
         {
            foreach (Control control in this.Controls)
            {
               IChildControl childControl =
                  new ChildControl(this, control);

               this.m_Controls.Add(control.Name, childControl);
            }
         }
      }

      /// <summary>
      /// Resizes all child controls to the given client size.
      /// </summary>
      /// <param name="width">The width for all controls.</param>
      /// <param name="height">The height for all controls.</param>
      public void ResizeAllControls(int width, int height)
      {
         // Each wrapper's X, Y, W and H are multiplied by the given size and truncated to int; for
         // example, with the 536-pixel client width an X of 0.3 gives (int)160.8 = 160.
         if (this.m_Controls != null && this.m_Controls.Count > 0)
         {
            foreach (IChildControl childControl in this.m_Controls.Values)
            {
               System.Windows.Forms.Control control = childControl.Child;

               int x = (int)(childControl.X * width);
               int y = (int)(childControl.Y * height);
               int w = (int)(childControl.W * width);
               int h = (int)(childControl.H * height);

               control.SetBounds(x, y, w, h);
            }
         }
         // Repaints once, after every bound has been set.
         Refresh();
      }
      #endregion Public Methods

      #region Control Event Handlers
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Only a disposing call releases the component container; base.Dispose runs in both
         // cases.
         if (disposing)
         {
            if (components != null) 
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Lays out a 536 by 341 client area. The frame fills the top 300 pixels, and the four 90 by
      /// 25 buttons sit in a row at y = 308, each wired for Click, MouseEnter and the Enter key.
      /// The fixed single border and the removed maximize and minimize boxes keep that size.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDatabasesWizardForm));
         this.groupBoxFrame = new System.Windows.Forms.GroupBox();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonFinish = new System.Windows.Forms.Button();
         this.buttonNext = new System.Windows.Forms.Button();
         this.buttonBack = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // groupBoxFrame
         // 
         this.groupBoxFrame.Location = new System.Drawing.Point(0, 0);
         this.groupBoxFrame.Name = "groupBoxFrame";
         this.groupBoxFrame.Size = new System.Drawing.Size(536, 300);
         this.groupBoxFrame.TabIndex = 0;
         this.groupBoxFrame.TabStop = false;
         // 
         // buttonCancel
         // 
         this.buttonCancel.Location = new System.Drawing.Point(439, 308);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(90, 25);
         this.buttonCancel.TabIndex = 1;
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
         this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
         this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyDown);
         // 
         // buttonFinish
         // 
         this.buttonFinish.Location = new System.Drawing.Point(343, 308);
         this.buttonFinish.Name = "buttonFinish";
         this.buttonFinish.Size = new System.Drawing.Size(90, 25);
         this.buttonFinish.TabIndex = 2;
         this.buttonFinish.Text = "Finish";
         this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
         this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
         this.buttonFinish.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonFinish_KeyDown);
         // 
         // buttonNext
         // 
         this.buttonNext.Location = new System.Drawing.Point(240, 308);
         this.buttonNext.Name = "buttonNext";
         this.buttonNext.Size = new System.Drawing.Size(90, 25);
         this.buttonNext.TabIndex = 3;
         this.buttonNext.Text = "Next >";
         this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
         this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
         this.buttonNext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonNext_KeyDown);
         // 
         // buttonBack
         // 
         this.buttonBack.Location = new System.Drawing.Point(153, 308);
         this.buttonBack.Name = "buttonBack";
         this.buttonBack.Size = new System.Drawing.Size(90, 25);
         this.buttonBack.TabIndex = 4;
         this.buttonBack.Text = "< Back";
         this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
         this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
         this.buttonBack.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBack_KeyDown);
         // 
         // ApedDatabasesWizardForm
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
         this.ClientSize = new System.Drawing.Size(536, 341);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApedDatabasesWizardForm";
            this.Text = "Create A New Properties Database Wizard";
            this.Load += new System.EventHandler(this.ApedDatabasesWizardForm_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedDatabasesWizardForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedDatabasesWizardForm_Leave);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedDatabasesWizardForm_Closing);
            this.ResumeLayout(false);

      }
      #endregion

      #region Form Event Handlers
      /// <summary>
      /// Sizes the top-level controls to the client area and then shows page 0; myNext starts at 0,
      /// so the routes agree with the page on screen.
      /// </summary>
      private void ApedDatabasesWizardForm_Load(
         object sender,
         System.EventArgs e)
      {
         //The following reisizes BelneLia.APED.Controls object.
         ResizeAllControls(
            this.ClientSize.Width,
            this.ClientSize.Height);

         ShowFirstCtl();
      }

      private void ApedDatabasesWizardForm_Leave(
         object sender,
         System.EventArgs e)
      {
      }

      private void ApedDatabasesWizardForm_VisibleChanged(
         object sender,
         System.EventArgs e)
      {
      }

      /// <summary>
      /// Only repaints; this handler never cancels the close.
      /// </summary>
      private void ApedDatabasesWizardForm_Closing(
         object sender,
         System.ComponentModel.CancelEventArgs e)
      {
         Refresh();
      }

      private void buttonBack_Click(
         object sender,
         System.EventArgs e)
      {
         ProcessBack();
      }

      private void buttonBack_KeyDown(
         object sender,
         System.Windows.Forms.KeyEventArgs e)
      {
         // Enter on a focused button performs that button's action; marking the key handled stops
         // any further processing of it.
         if (e.KeyCode == System.Windows.Forms.Keys.Enter)
         {
            e.Handled = true;
            ProcessBack();
         }
      }

      /// <summary>
      /// Steps myNext down and records a backward move. It skips index 2 when the security page is
      /// not in use, then lets the route for the current type hide and show pages.
      /// </summary>
      private void ProcessBack()
      {
         myNext--;

         mybBack = true;
         mybNext = false;

         // Example on the clone route, where mybSecurity is false: Back from index 3 gives 2 and
         // then 1, so the create-database page reappears.
         if (myNext == 2 && !mybSecurity)
         {
            myNext--;
         }

         // The import and new-databanks types both use ImportDataRoute; an Unknown type shows no
         // page, though the index has already changed.
         switch (myNewDatabaseWizardType)
         {
            case ApedNewDatabaseWizardType.ImportData:
               ImportDataRoute();
               break;
            case ApedNewDatabaseWizardType.NewDatabanks:
               ImportDataRoute();
               break;
            case ApedNewDatabaseWizardType.Clone:
               CloneDatabaseRoute();
               break;
         }
      }

      /// <summary>
      /// The pointer over Back or Cancel sets bCheck false; over Next or Finish it sets it true.
      /// </summary>
      private void buttonBack_MouseEnter(
         object sender,
         System.EventArgs e)
      {
         ApedGlobal.bCheck = false;
      }

      private void buttonNext_Click(
         object sender,
         System.EventArgs e)
      {
         ProcessNext();
      }

      private void buttonNext_KeyDown(
         object sender,
         System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == System.Windows.Forms.Keys.Enter)
         {
            e.Handled = true;
            ProcessNext();
         }
      }

      /// <summary>
      /// Mirror of ProcessBack: it steps myNext up, records a forward move, and jumps from 1
      /// straight to 3 when mybSecurity is false.
      /// </summary>
      private void ProcessNext()
      {
         myNext++;

         mybBack = false;
         mybNext = true;

         // Example on the clone route: Next from index 1 gives 2 and then 3, which validates the
         // create page and shows the source-database page.
         if (myNext == 2 && !mybSecurity)
         {
            myNext++;
         }

         switch (myNewDatabaseWizardType)
         {
            case ApedNewDatabaseWizardType.ImportData:
               ImportDataRoute();
               break;
            case ApedNewDatabaseWizardType.NewDatabanks:
               ImportDataRoute();
               break;
            case ApedNewDatabaseWizardType.Clone:
               CloneDatabaseRoute();
               break;
         }
      }

      private void buttonNext_MouseEnter(
         object sender,
         System.EventArgs e)
      {
         ApedGlobal.bCheck = true;
      }

      private void buttonFinish_Click(
         object sender,
         System.EventArgs e)
      {
         ProcessFinish();
      }

      private void buttonFinish_KeyDown(
         object sender,
         System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == System.Windows.Forms.Keys.Enter)
         {
            e.Handled = true;
            ProcessFinish();
         }
      }

      /// <summary>
      /// With no target database yet, FinishClicked lets a subscriber set Database before the case
      /// route runs. If Database is still null at that point, the route closes the form.
      /// </summary>
      private void ProcessFinish()
      {
         if (this.myDatabase == null)
         {
            OnFinishClicked();
         }

         // Finish is visible only before any progress page, so the Cancel caption is still
         // "Cancel" here, and each route starts the progress step for its case.
         switch (myDatabaseWizardCase)
         {
            case ApedDatabaseWizardCase.CaseOne:
               FinishOneRoute();
               break;
            case ApedDatabaseWizardCase.CaseTwo:
               FinishTwoRoute();
               break;
            case ApedDatabaseWizardCase.CaseThree:
               FinishThreeRoute();
               break;
            case ApedDatabaseWizardCase.CaseFour:
               FinishFourRoute();
               break;
            case ApedDatabaseWizardCase.CaseFive:
               FinishFiveRoute();
               break;
         }
      }

      private void buttonFinish_MouseEnter(
         object sender,
         System.EventArgs e)
      {
         ApedGlobal.bCheck = true;
      }

      private void buttonCancel_Click(
         object sender,
         System.EventArgs e)
      {
         ProcessCancel();
      }

      private void buttonCancel_KeyDown(
         object sender,
         System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == System.Windows.Forms.Keys.Enter)
         {
            e.Handled = true;
            ProcessCancel();
         }
      }

      /// <summary>
      /// The caption selects the action, because this one button serves as Cancel, Report, Log file
      /// and Close across the wizard's stages.
      /// </summary>
      private void ProcessCancel()
      {
         string s = buttonCancel.Text;

         // After a successful run the caption is Report or Log file, and the finish route for the
         // case swaps the progress page for the report page.
         if (s == "Report" || s == "Log file")
         {
            switch (myDatabaseWizardCase)
            {
               case ApedDatabaseWizardCase.CaseOne:
                  FinishOneRoute();
                  break;
               case ApedDatabaseWizardCase.CaseTwo:
                  FinishTwoRoute();
                  break;
               case ApedDatabaseWizardCase.CaseThree:
                  FinishThreeRoute();
                  break;
               case ApedDatabaseWizardCase.CaseFour:
                  FinishFourRoute();
                  break;
               case ApedDatabaseWizardCase.CaseFive:
                  FinishFiveRoute();
                  break;
            }
            return;
         }
         else if (s == "Cancel")
         {
            // All three navigation buttons are hidden only while a progress or report page is up.
            // In that state Cancel asks the current case's progress page to stop its thread, and
            // the form stays open.
            if (!buttonBack.Visible && !buttonNext.Visible && !buttonFinish.Visible)
            {
               switch (myDatabaseWizardCase)
               {
                  case ApedDatabaseWizardCase.CaseOne:
                     apedDataConversionProgressCtl1.StopProgressThread();
                     break;
                  case ApedDatabaseWizardCase.CaseTwo:
                     apedNewDatabanksProgressCtl1.StopProgressThread();
                     break;
                  case ApedDatabaseWizardCase.CaseThree:
                     apedCloneFullDatabaseProgressCtl1.StopProgressThread();
                     break;
                  case ApedDatabaseWizardCase.CaseFour:
                     apedCloneDatabanksProgressCtl1.StopProgressThread();
                     break;
                  case ApedDatabaseWizardCase.CaseFive:
                     apedCloneCompoundsProgressCtl1.StopProgressThread();
                     break;
               }

               return;
            }

            // On an ordinary page Cancel closes without setting any result flag.
            Close();
         }
         else if (s == "Close")
         {
            // Close is the caption shown on report pages; leaving from there records that the
            // database changed.
            mybDatabaseChanged = true;
            Close();
         }
      }

      private void buttonCancel_MouseEnter(
         object sender,
         System.EventArgs e)
      {
         ApedGlobal.bCheck = false;
      }

      /// <summary>
      /// Raises FinishClicked with null event data; with no subscriber nothing happens.
      /// </summary>
      private void OnFinishClicked()
      {
         if (this.FinishClicked != null)
         {
            this.FinishClicked(this, null);
         }
      }

      #endregion

      #region BelneLia.APED.Controls Event Handlers

      //Radio Button: Class apedDatabasesFirstCtl Event Handler
      private void apedDatabasesFirstCtl1_RadioButtonClicked(
         object sender,
         object selectType)
      {
         // The first page sends the chosen wizard type. Import and new-databanks share CaseOne and
         // keep the security page; clone starts at CaseThree and steps over the security page. The
         // clone-options page may later move the case on.
         if (selectType != null)
         {
            myNewDatabaseWizardType = (ApedNewDatabaseWizardType)selectType;

            if (myNewDatabaseWizardType == ApedNewDatabaseWizardType.ImportData ||
                myNewDatabaseWizardType == ApedNewDatabaseWizardType.NewDatabanks )
            {
               this.mybSecurity = true;

               myDatabaseWizardCase = ApedDatabaseWizardCase.CaseOne;

            }
            else if (myNewDatabaseWizardType == ApedNewDatabaseWizardType.Clone)
            {
               this.mybSecurity = false;

               myDatabaseWizardCase = ApedDatabaseWizardCase.CaseThree;
            }
         }
      }

      //Radio Button: Class apedCloneDatabaseOptionsCtl Event Handler
      private void apedCloneDatabaseOptionsCtl1_RadioButtonClicked(
         object sender,
         object selectType)
      {
         if (selectType != null)
         {
            myCloneDatabaseOption = (ApedCloneDatabaseOption)selectType;

            // A full clone can finish from the options page, so Finish is enabled. The databanks
            // and compounds options need one more selection page, so Next is enabled instead.
            switch (myCloneDatabaseOption)
            {
               case ApedCloneDatabaseOption.Full:
                  myDatabaseWizardCase = ApedDatabaseWizardCase.CaseThree;
                  buttonNext.Enabled   = false;
                  buttonFinish.Enabled = true;

                  break;
               case ApedCloneDatabaseOption.Databanks:
                  myDatabaseWizardCase = ApedDatabaseWizardCase.CaseFour;
                  buttonNext.Enabled = true;
                  buttonFinish.Enabled = false;
                  break;
               case ApedCloneDatabaseOption.Compounds:
                  myDatabaseWizardCase = ApedDatabaseWizardCase.CaseFive;
                  buttonNext.Enabled = true;
                  buttonFinish.Enabled = false;
                  break;
            }
         }
      }

      //Radio Button: Class apedImportDFMSFilesCtl Event Handler
      private void apedImportDFMSFilesCtl1_DFMSDataSent(
         object sender,
         object selectType)
      {
         // A null payload keeps the earlier list; otherwise the sent SortedList replaces it, and a
         // payload of another type makes the cast throw.
         if (selectType != null)
         {
            SortedList sortedList = (SortedList)selectType;

            myImportData = sortedList;
         }
      }

      //Check Box: Class apedImportDFMSFilesCtl Event Handler
      private void apedImportDFMSFilesCtl1_CheckedBoxClicked(
         object sender,
         System.Collections.ICollection checkedList)
      {
         // The page sends a list whose first element is the log-file check state. It must be a
         // non-empty ArrayList holding a bool, or the casts and the index throw.
         if (checkedList != null)
         {
            System.Collections.ArrayList arrayList =
               (ArrayList)(Object)checkedList;

            mybLogFile = (bool)arrayList[0];
         }
      }

      //Radio Button: Class apedNewDatabanksCtl Event Handler
      private void apedNewDatabanksCtl1_NewDatabanksSent(
         object sender,
         object selectType)
      {
         // This handler checks the stored list even when the payload is null, so a missing or
         // empty list always brings up the OK/Cancel prompt.
         if (selectType != null)
         {
            SortedList sortedList = (SortedList)selectType;

            myNewDatabanks = sortedList;
         }

         if (myNewDatabanks == null || myNewDatabanks.Count == 0)
         {
            DialogResult result;

            result = System.Windows.Forms.MessageBox.Show(
               this,
               "There are no new databanks defined." +
               "\nSelect OK to close the wizard." +
               "\nSelect Cancel to stay with the wizard to define new databanks.",
               "Add New Databanks",
               System.Windows.Forms.MessageBoxButtons.OKCancel,
               System.Windows.Forms.MessageBoxIcon.Exclamation,
               System.Windows.Forms.MessageBoxDefaultButton.Button1);

            // OK closes the wizard; Cancel leaves the current page as it is.
            if (result == DialogResult.OK)
            {
               Close();
            }
         }
      }

      //Radio Button: Class apedCreateNewCompoundsCtl Event Handler
      private void apedCreateNewCompoundsCtl1_NewCompoundsSent(
         object sender,
         object selectType)
      {
         if (selectType != null)
         {
            SortedList sortedList = (SortedList)selectType;

            myNewCompounds = sortedList;
         }
      }

      //Progress Bar: Class ApedDataConversionProgressCtl,
      //              ApedNewDatabanksProgressCtl,
      //              ApedCloneFullDatabaseProgressCtl, and
      //              ApedCloneDatabanksProgressCtl Event Handler
      private void OnProgressBarSent(
         object sender,
         object selectType)
      {
         // Shared by all five progress pages. A true payload sets bProperty on the APED database
         // and brings Cancel back with a caption that ProcessCancel treats as a request for the
         // report.
         if (selectType != null)
         {
            System.Boolean b = (System.Boolean)selectType;

            if (b)
            {
               myApedDatabase.bProperty = true;

               if (mybLogFile)
               {
                  buttonCancel.Visible = true;
                  buttonCancel.Text = "Log file";
               }
               else
               {
                  buttonCancel.Visible = true;
                  buttonCancel.Text = "Report";
               }

               Refresh();
            }
            else
            {
               // False means the run did not complete; the form closes, and bAbort exposes that
               // afterwards.
               mybAbort = true;
               Close();
            }
         }
      }

      //Check Box: Class ApedNewDatabanksReportCtl and ApedCloneCompoundsReportCtl
      //              Event Handler
      private void OnReportNewCompounds(
         object sender,
         System.Collections.ICollection checkedList)
      {
         // Both report pages send their check box through here, and the changed flag simply
         // follows the shown flag.
         if (checkedList != null)
         {
            System.Collections.ArrayList arrayList =
               (ArrayList)(Object)checkedList;

            mybCompoundsShown = (bool)arrayList[0];

            if (mybCompoundsShown == true)
            {
               mybCompoundsChanged = true;
            }
            else
            {
               mybCompoundsChanged = false;
            }

            // The case decides which list on the APED database is cleared: SelectedCompounds for
            // case two, NewCompounds for case five, and none for any other case.
            if (this.myDatabaseWizardCase == ApedDatabaseWizardCase.CaseTwo)
            {
               this.myApedDatabase.SelectedCompounds = null;
            }
            else if (this.myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive)
            {
               this.myApedDatabase.NewCompounds = null;
            }
         }
      }

      //Radio Button: Class apedCloneCompoundsCtl Event Handler
      private void apedCloneCompoundsCtl1_CheckedBoxClicked(
         object sender,
         System.Collections.ICollection checkedList)
      {
         // A checked box makes the compounds page the last one, so Finish replaces Next.
         // Unchecked, Next leads to the databank-properties page at index 6.
         if (checkedList != null)
         {
            System.Collections.ArrayList arrayList =
               (ArrayList)(Object)checkedList;

            mybIdentifiers = (bool)arrayList[0];

            if (mybIdentifiers)
            {
               buttonNext.Enabled = false;
               buttonFinish.Enabled = true;
            }
            else
            {
               buttonNext.Enabled = true;
               buttonFinish.Enabled = false;
            }
         }
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Maps myNext to pages for the import and new-databanks types: 0 is the first page, 1 create
      /// database, 2 security, 3 file import. Each step hides the page that was left, chosen by the
      /// move direction, then shows the page for the index.
      /// </summary>
      private void ImportDataRoute()
      {
         if (myNext == 0)
         {
            if (mybBack)
            {
               HideNewDatabaseCtl();
            }

            ShowFirstCtl();
         }
         else if (myNext == 1)
         {
            if (mybBack)
            {
               // When coming back to index 1, the page left is the security page, or the import
               // page if index 2 was stepped over.
               if (mybSecurity)
               {
                  HideSecurityCtl();

               }
               else
               {
                  HideImportDFMSFilesCtl();
               }
            }

            if (mybNext)
            {
               HideFirstCtl();
            }

            ShowNewDatabaseCtl();
         }
         else if (myNext == 2)
         {
            if (mybBack)
            {
               HideImportDFMSFilesCtl();
            }

            if (mybNext)
            {
               // Moving forward off the create page validates it. A local database skips
               // CheckSQLInput; otherwise a non-empty message returns the index to 1 and leaves
               // the create page on screen.
               string s = string.Empty;

               // If not bCheckUserLocalDB() then have to check everything
               // from APIMPERSONATE permission to DNSNAME for remote access
               // other wise just avoid everything and skip over this check
               // if doing local connect.
               if (apedCreateNewDatabaseCtl1.bCheckUserLocalDB() == false)
               {
                  s = apedCreateNewDatabaseCtl1.CheckSQLInput();
               }

               if (string.IsNullOrEmpty(s))
               {
                  HideNewDatabaseCtl();
                  ShowSecurityCtl();
               }
               else
               {
                  // Undoing the increment keeps myNext matching the create page that is still
                  // shown.
                  myNext--;
               }
            }
            else
            {
               // When arriving back from index 3, the import page was already hidden above.
               ShowSecurityCtl();
            }
         }
         else if (myNext == 3)
         {
            // On a forward move, the page to hide depends on whether index 2 was the security page
            // or was stepped over.
            if (mybNext)
            {
               if (mybSecurity)
               {
                  HideSecurityCtl();
               }
               else
               {
                  HideNewDatabaseCtl();
               }
            }

            ShowImportDFMSFilesCtl();
         }
      }

      /// <summary>
      /// Page sequence with create database, security, new databanks, new compounds, progress and
      /// report at indexes 1 to 6 after the first page at 0. It uses the same hide-then-show
      /// pattern as ImportDataRoute, with the direction flags picking the page to hide.
      /// </summary>
      private void NewDatabanksRoute()
      {
         if (myNext == 0)
         {
            if (mybBack)
            {
               HideNewDatabaseCtl();
            }

            ShowFirstCtl();
         }
         else if (myNext == 1)
         {
            if (mybBack)
            {
               if (mybSecurity)
               {
                  HideSecurityCtl();

               }
               else
               {
                  HideNewDatabanksCtl();
               }
            }

            if (mybNext)
            {
               HideFirstCtl();
            }

            ShowNewDatabaseCtl();
         }
         else if (myNext == 2)
         {
            if (mybBack)
            {
               HideNewDatabanksCtl();
            }

            if (mybNext)
            {
               HideNewDatabaseCtl();
            }

            ShowSecurityCtl();
         }
         else if (myNext == 3)
         {
            // Index 3 hides the compounds page when coming back, and the security or create page
            // when going forward, before showing the new-databanks page.
            if (mybBack)
            {
               HideCreateNewCompoundsCtl();
            }

            if (mybNext)
            {
               if (mybSecurity)
               {
                  HideSecurityCtl();

               }
               else
               {
                  HideNewDatabaseCtl();
               }
            }

            ShowNewDatabanksCtl();
         }
         else if (myNext == 4)
         {
            if (mybNext)
            {
               HideNewDatabanksCtl();
            }

            ShowCreateNewCompoundsCtl();
         }
         else if (myNext == 5)
         {
            if (mybNext)
            {
               HideCreateNewCompoundsCtl();
            }

            // Index 5 swaps the compounds page for the progress page; index 6 swaps the progress
            // page for the report.
            ShowNewDatabanksProgressCtl();
         }
         else if (myNext == 6)
         {
            if (mybNext)
            {
               HideNewDatabanksProgressCtl();
            }

            ShowNewDatabanksReportCtl();
         }
      }

      /// <summary>
      /// Maps myNext for the clone type: 0 first page, 1 create database, 2 security, 3 source
      /// database, 4 clone options, 5 databanks or compounds selection by case, and 6 databank
      /// properties for case five without identifiers.
      /// </summary>
      private void CloneDatabaseRoute()
      {
         if (myNext == 0)
         {
            if (mybBack)
            {
               HideNewDatabaseCtl();
            }

            ShowFirstCtl();
         }
         else if (myNext == 1)
         {
            if (mybBack)
            {
               if (mybSecurity)
               {
                  HideSecurityCtl();

               }
               else
               {
                  HideSourceDatabaseCtl();
               }
            }

            if (mybNext)
            {
               HideFirstCtl();
            }

            ShowNewDatabaseCtl();
         }
         else if (myNext == 2)
         {
            // Index 2 is entered only when mybSecurity is true; ProcessNext and ProcessBack step
            // over it otherwise.
            if (mybBack)
            {
               HideSourceDatabaseCtl();
            }

            if (mybNext)
            {
               HideNewDatabaseCtl();
            }

            ShowSecurityCtl();
         }
         else if (myNext == 3)
         {
            if (mybBack)
            {
               HideCloneDatabaseOptionsCtl();
            }

            if (mybNext)
            {
               if (mybSecurity)
               {
                  HideSecurityCtl();

               }
               else
               {
                  // As on the import route, a rejected target input keeps the create page shown,
                  // with the index back on it (the security page was stepped over).
                  if (!apedCreateNewDatabaseCtl1.bCheckUserLocalDB() &&
                      !string.IsNullOrEmpty(apedCreateNewDatabaseCtl1.CheckSQLInput()))
                  {
                     myNext = 1;
                     return;
                  }

                  HideNewDatabaseCtl();
               }
            }

            ShowSourceDatabaseCtl();
         }
         else if (myNext == 4)
         {
            // When coming back from index 5, the page to hide is the one the current case showed
            // there.
            if (mybBack)
            {
               if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFour)
               {
                  HideCloneDatabanksCtl();
               }
               else if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive)
               {
                  HideCloneCompoundsCtl();
               }
            }

            if (mybNext)
            {
               HideSourceDatabaseCtl();
            }

            ShowCloneDatabaseOptionsCtl();
         }
         else if (myNext == 5)
         {
            if (mybBack)
            {
               // When coming back from index 6, the properties page is hidden; only case five
               // without identifiers shows it.
               if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive &&
                  mybIdentifiers == false)
               {
                  HideDatabankPropertiesCtl();
               }
            }

            if (mybNext)
            {
               HideCloneDatabaseOptionsCtl();
            }

            // Case four shows the databank selection and case five the compound selection; the
            // case was fixed by the option chosen at index 4.
            if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFour)
            {
               ShowCloneDatabanksCtl();
            }
            else if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive)
            {
               ShowCloneCompoundsCtl();
            }
         }
         else if (myNext == 6)
         {
            if (myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive &&
               mybIdentifiers == false)
            {
               // The compounds picked on the previous page must form a non-empty SortedList before
               // the properties page appears.
               if (myApedDatabase.SelectedCompounds != null &&
                   ((SortedList)myApedDatabase.SelectedCompounds).Count > 0)
               {
                  if (mybNext)
                  {
                     HideCloneCompoundsCtl();
                  }

                  ShowDatabankPropertiesCtl();
               }
               else
               {
                  string s =
                     "There are no selected compounds from Database " +
                     myApedDatabase.SourceDatabase.Alias.ToUpperInvariant() +
                     ". "  +
                     "\nSelect OK to close the wizard.\nSelect Cancel to stay with the wizard to select compounds.";

                  DialogResult result;

                  result = System.Windows.Forms.MessageBox.Show(
                     this,
                     s,
                     "Select Compounds",
                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                     System.Windows.Forms.MessageBoxIcon.Exclamation,
                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                  // The index returns to 5 whatever the answer, so after Cancel the compounds
                  // page, which was never hidden, is current again.
                  myNext--;

                  if (result == DialogResult.OK)
                  {
                     Close();
                  }
               }
            }
         }
      }

      /// <summary>
      /// Finish and the Report or Log file caption both arrive here for case one; the Cancel
      /// caption tells which stage the wizard has reached.
      /// </summary>
      private void FinishOneRoute()
      {
         if (this.myDatabase != null)
         {
            string s = buttonCancel.Text;

            if (s == "Cancel")
            {
               // With import data, the progress page takes over from the import page. Without it
               // the user may confirm and close, and the log file name is still recorded.
               if (myImportData != null)
               {
                  myLogFileName = apedImportDFMSFilesCtl1.LogFileName;

                  HideImportDFMSFilesCtl();

                  ShowDataConversionProgressCtl();
               }
               else
               {
                  DialogResult result;

                  result = System.Windows.Forms.MessageBox.Show(
                     this,
                     "There are no data files imported." +
                     "\nSelect OK to create an empty database." +
                     "\nSelect Cancel to stay with the wizard to import data files.",
                     "Import Data Files",
                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                     System.Windows.Forms.MessageBoxIcon.Exclamation,
                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                  if (result == DialogResult.OK)
                  {
                     myLogFileName = apedImportDFMSFilesCtl1.LogFileName;
                     Close();
                  }
               }
            }
            else if (s == "Report" || s == "Log file")
            {
               // After a successful run the caption is Report or Log file, and the progress page
               // gives way to the report.
               HideDataConversionProgressCtl();

               ShowDataConversionReportCtl();
            }
            else
            {
               // Any other caption closes the form.
               Close();
            }
         }
         else
         {
            Close();
         }
      }

      /// <summary>
      /// Case two counterpart of FinishOneRoute: a non-null new-databanks list starts the progress
      /// page in place of the compounds page, and a null list leads to a prompt to close.
      /// </summary>
      private void FinishTwoRoute()
      {
         if (this.myDatabase != null)
         {
            string s = buttonCancel.Text;

            if (s == "Cancel")
            {
               if (myNewDatabanks != null)
               {
                  HideCreateNewCompoundsCtl();

                  ShowNewDatabanksProgressCtl();
               }
               else
               {
                  DialogResult result;

                  result = System.Windows.Forms.MessageBox.Show(
                     this,
                     "There are no new databanks defined." +
                     "\nSelect OK to close the wizard." +
                     "\nSelect Cancel to stay with the wizard to define new databanks.",
                     "Add New Databanks",
                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                     System.Windows.Forms.MessageBoxIcon.Exclamation,
                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                  if (result == DialogResult.OK)
                  {
                     Close();
                  }
               }
            }
            else if (s == "Report")
            {
               // Only the Report caption opens the report here; any other caption closes the form.
               HideNewDatabanksProgressCtl();

               ShowNewDatabanksReportCtl();
            }
            else
            {
               Close();
            }
         }
         else
         {
            Close();
         }
      }

      /// <summary>
      /// A full clone has no selection to check, so Finish goes straight from the clone-options
      /// page to the progress page.
      /// </summary>
      private void FinishThreeRoute()
      {
         if (this.myDatabase != null)
         {
            string s = buttonCancel.Text;

            if (s == "Cancel")
            {
               HideCloneDatabaseOptionsCtl();

               ShowCloneFullDatabaseProgressCtl();
            }
            else if (s == "Report")
            {
               HideCloneFullDatabaseProgressCtl();

               ShowCloneFullDatabaseReportCtl();
            }
            else
            {
               Close();
            }
         }
         else
         {
            Close();
         }
      }

      private void FinishFourRoute()
      {
         if (this.myDatabase != null)
         {
            string s = buttonCancel.Text;

            if (s == "Cancel")
            {
               // The selected databanks, read as an ArrayList, must be non-empty before cloning
               // starts; otherwise the user chooses between closing and staying on the selection
               // page.
               if (myApedDatabase.SelectedDatabanks != null &&
                   ((ArrayList)myApedDatabase.SelectedDatabanks).Count > 0)
               {
                  HideCloneDatabanksCtl();

                  ShowCloneDatabanksProgressCtl();
               }
               else
               {
                  // The message upper-cases the source database alias, so SourceDatabase and its
                  // Alias must be set by the earlier pages.
                  string s1 =
                     "There are no selected databanks from Database " +
                     myApedDatabase.SourceDatabase.Alias.ToUpperInvariant() +
                     ". "  +
                     "\nSelect OK to close the wizard.\nSelect Cancel to stay with the wizard to select databanks.";

                  DialogResult result;

                  result = System.Windows.Forms.MessageBox.Show(
                     this,
                     s1,
                     "Select Databanks",
                     System.Windows.Forms.MessageBoxButtons.OKCancel,
                     System.Windows.Forms.MessageBoxIcon.Exclamation,
                     System.Windows.Forms.MessageBoxDefaultButton.Button1);

                  if (result == DialogResult.OK)
                  {
                     Close();
                  }
               }
            }
            else if (s == "Report")
            {
               HideCloneDatabanksProgressCtl();

               ShowCloneDatabanksReportCtl();
            }
            else
            {
               Close();
            }
         }
         else
         {
            Close();
         }
      }

      /// <summary>
      /// For case five, Finish comes from the compounds page when identifiers are checked and from
      /// the properties page otherwise; the selection checked and the page hidden both follow
      /// mybIdentifiers.
      /// </summary>
      private void FinishFiveRoute()
      {
         if (this.myDatabase != null)
         {
            string s = buttonCancel.Text;

            if (s == "Cancel")
            {
               if (this.mybIdentifiers)
               {
                  // Selected compounds are read as a SortedList here, and selected properties as
                  // an ArrayList below; the casts throw if the pages stored other types.
                  if (myApedDatabase.SelectedCompounds != null &&
                     ((SortedList)myApedDatabase.SelectedCompounds).Count > 0)
                  {
                     HideCloneCompoundsCtl();

                     ShowCloneCompoundsProgressCtl();
                  }
                  else
                  {
                     string s1 =
                        "There are no selected compounds from Database " +
                        myApedDatabase.SourceDatabase.Alias.ToUpperInvariant() +
                        ". "  +
                        "\nSelect OK to close the wizard.\nSelect Cancel to stay with the wizard to select compounds.";

                     DialogResult result;

                     result = System.Windows.Forms.MessageBox.Show(
                        this,
                        s1,
                        "Select Compounds",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Exclamation,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);

                     if (result == DialogResult.OK)
                     {
                        Close();
                     }
                  }
               }
               else
               {
                  // Without identifiers, the properties chosen on the last page must be non-empty
                  // before the progress page starts.
                  if (myApedDatabase.SelectedProperties != null &&
                     ((ArrayList)myApedDatabase.SelectedProperties).Count > 0)
                  {
                     HideDatabankPropertiesCtl();

                     ShowCloneCompoundsProgressCtl();
                  }
                  else
                  {
                     string s1 =
                        "There are no selected properties from Database " +
                        myApedDatabase.SourceDatabase.Alias.ToUpperInvariant() +
                        ". "  +
                        "\nSelect OK to close the wizard.\nSelect Cancel to stay with the wizard to select properties.";

                     DialogResult result;

                     result = System.Windows.Forms.MessageBox.Show(
                        this,
                        s1,
                        "Select Properties",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Exclamation,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1);

                     if (result == DialogResult.OK)
                     {
                        Close();
                     }
                  }
               }
            }
            else if (s == "Report")
            {
               // The report replaces the progress page once the run has set the Report caption.
               HideCloneCompoundsProgressCtl();

               ShowCloneCompoundsReportCtl();

            }
            else
            {
               Close();
            }
         }
         else
         {
            Close();
         }
      }

      /// <summary>
      /// Page 0 has no Back and cannot finish. On first show the page is built from
      /// myApedDatabases, and its radio event is wired to set the wizard type and case.
      /// </summary>
      private void ShowFirstCtl()
      {
         buttonBack.Enabled = false;
         buttonNext.Enabled = true;
         buttonFinish.Enabled = false;

         if (apedDatabasesFirstCtl1 == null)
         {
            apedDatabasesFirstCtl1 = new ApedDatabasesFirstCtl(myApedDatabases);

            apedDatabasesFirstCtl1.RadioButtonClicked +=
               new ApedSelectEventHandler(apedDatabasesFirstCtl1_RadioButtonClicked);

            this.apedDatabasesFirstCtl1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.apedDatabasesFirstCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedDatabasesFirstCtl1.Name = "apedDatabasesFirstCtl1";
            this.apedDatabasesFirstCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedDatabasesFirstCtl1);
         }
         else
         {
            // Later shows only undo what HideFirstCtl did, since hiding sets both Enabled and
            // Visible to false.
            if (apedDatabasesFirstCtl1.Enabled == false)
            {
               this.apedDatabasesFirstCtl1.Enabled = true;
            }

            if (apedDatabasesFirstCtl1.Visible == false)
            {
               this.apedDatabasesFirstCtl1.Visible = true;
            }
         }

         // The page is resized to the frame on every show, not only when it is built.
         apedDatabasesFirstCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedDatabasesFirstCtl1.Show();
      }

      /// <summary>
      /// Hide methods accept pages that were never built. They disable as well as hide, and the
      /// matching Show method reverses both.
      /// </summary>
      private void HideFirstCtl()
      {
         if (this.apedDatabasesFirstCtl1 != null)
         {
            this.apedDatabasesFirstCtl1.Enabled = false;
            this.apedDatabasesFirstCtl1.Visible = false;
         }
      }

      /// <summary>
      /// The first build fills myApedDatabase through the out argument, so this page must appear
      /// before any page or setter that uses that object; later shows reuse the same control and do
      /// not replace it.
      /// </summary>
      private void ShowNewDatabaseCtl()
      {
         buttonBack.Enabled   = true;
         buttonNext.Enabled   = true;
         buttonFinish.Enabled = false;

         if (apedCreateNewDatabaseCtl1 == null)
         {
            apedCreateNewDatabaseCtl1 =
               new ApedCreateNewDatabaseCtl(
                                            myNewDatabaseWizardType,
                                            myApedDatabases,
                                            out myApedDatabase);

            this.apedCreateNewDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCreateNewDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCreateNewDatabaseCtl1.Name = "apedCreateNewDatabaseCtl1";
            this.apedCreateNewDatabaseCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            // LastClicked moves focus to a usable navigation button.
            this.apedCreateNewDatabaseCtl1.LastClicked +=
               new ApedClickEventHandler(apedCreateNewDatabaseCtl1_LastClicked);

            this.groupBoxFrame.Controls.Add(this.apedCreateNewDatabaseCtl1);
         }
         else
         {
            if (apedCreateNewDatabaseCtl1.Enabled == false)
            {
               this.apedCreateNewDatabaseCtl1.Enabled = true;
            }

            if (apedCreateNewDatabaseCtl1.Visible == false)
            {
               this.apedCreateNewDatabaseCtl1.Visible = true;
            }
         }

         apedCreateNewDatabaseCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedCreateNewDatabaseCtl1.Show();
      }

      /// <summary>
      /// Checks Next, Finish, Back and then Cancel in that order. bCheck is set true in the Next
      /// and Finish branches and false in the remaining two.
      /// </summary>
      private void apedCreateNewDatabaseCtl1_LastClicked(
         object sender,
         object changedPropertyList)
      {
         // Since this control forces a final "Enter" key to close
         // this form, do a screen refresh to put focus onto the
         // appropriate button and set the flag (bCheck), so we don't
         // enter into this control before the field can accept the focus
         // to accept the enter key.
         if (buttonNext.Enabled == true)
         {
            ApedGlobal.bCheck = true;
            buttonNext.Focus();
         }
         else if (buttonFinish.Enabled == true)
         {
            ApedGlobal.bCheck = true;
            buttonFinish.Focus();
         }
         else if (buttonBack.Enabled == true)
         {
            ApedGlobal.bCheck = false;
            buttonBack.Focus();
         }
         else if (buttonCancel.Enabled == true)
         {
            ApedGlobal.bCheck = false;
            buttonBack.Focus();
         }
      }

      private void HideNewDatabaseCtl()
      {
         if (this.apedCreateNewDatabaseCtl1 != null)
         {
            this.apedCreateNewDatabaseCtl1.Enabled = false;
            this.apedCreateNewDatabaseCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Built once from myApedDatabase as it stands at first show.
      /// </summary>
      private void ShowSecurityCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = true;
         buttonFinish.Enabled = false;

         if (apedDatabaseSecurityCtl1 == null)
         {
            apedDatabaseSecurityCtl1 =
               new ApedDatabaseSecurityCtl(myApedDatabase);

            this.apedDatabaseSecurityCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedDatabaseSecurityCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedDatabaseSecurityCtl1.Name = "apedDatabaseSecurityCtl1";
            this.apedDatabaseSecurityCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedDatabaseSecurityCtl1);
         }
         else
         {
            if (this.apedDatabaseSecurityCtl1.Enabled == false)
            {
               this.apedDatabaseSecurityCtl1.Enabled = true;
            }

            if (this.apedDatabaseSecurityCtl1.Visible == false)
            {
               this.apedDatabaseSecurityCtl1.Visible = true;
            }
         }

         apedDatabaseSecurityCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedDatabaseSecurityCtl1.Show();
      }

      private void HideSecurityCtl()
      {
         if (this.apedDatabaseSecurityCtl1 != null)
         {
            this.apedDatabaseSecurityCtl1.Enabled = false;
            this.apedDatabaseSecurityCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Last page of the import route, so Finish replaces Next. The file filter and title depend
      /// on the type held by the first page control, and they are reapplied on every show so they
      /// follow a changed choice.
      /// </summary>
      private void ShowImportDFMSFilesCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = false;
         buttonFinish.Enabled = true;

         string filter = "";
         string title =
            "Import DFMS/MMTBS files. "
            + "Use Move Up/Down buttons to insure that the files are listed "
            + "in the correct order:";

         if (this.apedDatabasesFirstCtl1.NewDatabaseWizardType ==
             ApedNewDatabaseWizardType.ImportData)
         {
            // When GlobalControl.iNIST equals 1, the filter gains two more entries; each entry is
            // a label and a wildcard pattern separated by |, in the usual file-dialog filter
            // format.
            if (GlobalControl.iNIST == 1)
            {
               filter =
               "Aspen DFMS Files|*.inp|Aspen MMTBS Files|*.dat|Aspen List Files|*.lst|DIPPR Access Database|*.mdb|Aspen Molecular Structure Database|*.mdb|NIST Database Files|*.xml|NIST Database Zip File|*.zip";
            }
            else
            {
               filter =
                  "Aspen DFMS Files|*.inp|Aspen MMTBS Files|*.dat|Aspen List Files|*.lst|DIPPR Access Database|*.mdb|Aspen Molecular Structure Database|*.mdb";
            }
         }
         else if (this.apedDatabasesFirstCtl1.NewDatabaseWizardType ==
                  ApedNewDatabaseWizardType.NewDatabanks)
         {
            // The new-databanks type accepts only the script file type and replaces the title as
            // well.
            filter =
               "Aspen Properties Data Transfer Script File|*.aprdts";

            title =
               "Import Aspen Properties Data Transfer Script (APRDTS) file.";
         }

         // Event handlers are wired only on first build, so a re-shown page never has them
         // attached twice.
         if (apedImportDFMSFilesCtl1 == null)
         {
            apedImportDFMSFilesCtl1 =
               new ApedImportDFMSFilesCtl();

            this.apedImportDFMSFilesCtl1.DFMSDataSent +=
               new ApedSelectEventHandler(apedImportDFMSFilesCtl1_DFMSDataSent);

            this.apedImportDFMSFilesCtl1.CheckedBoxClicked +=
               new ApedCheckEventHandler(this.apedImportDFMSFilesCtl1_CheckedBoxClicked);

            this.apedImportDFMSFilesCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedImportDFMSFilesCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedImportDFMSFilesCtl1.Name = "apedImportDFMSFilesCtl1";
            this.apedImportDFMSFilesCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedImportDFMSFilesCtl1);
         }
         else
         {
            if (this.apedImportDFMSFilesCtl1.Enabled == false)
            {
               this.apedImportDFMSFilesCtl1.Enabled = true;
            }

            if (this.apedImportDFMSFilesCtl1.Visible == false)
            {
               this.apedImportDFMSFilesCtl1.Visible = true;
            }
         }

         this.apedImportDFMSFilesCtl1.SetFileDialogFilter(filter, title);

         apedImportDFMSFilesCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedImportDFMSFilesCtl1.Show();
      }

      private void HideImportDFMSFilesCtl()
      {
         if (this.apedImportDFMSFilesCtl1 != null)
         {
            this.apedImportDFMSFilesCtl1.Enabled = false;
            this.apedImportDFMSFilesCtl1.Visible = false;
         }
      }

      /// <summary>
      /// All four buttons disappear while the conversion runs; OnProgressBarSent brings Cancel back
      /// with a new caption when the run ends.
      /// </summary>
      private void ShowDataConversionProgressCtl()
      {
         this.buttonBack.Visible   = false;
         this.buttonNext.Visible   = false;
         this.buttonFinish.Visible = false;
         this.buttonCancel.Visible = false;

         if (apedDataConversionProgressCtl1 == null)
         {
            apedDataConversionProgressCtl1 =
               new ApedDataConversionProgressCtl(
                                                 myDatabase,
                                                 myApedDatabase,
                                                 true);

            this.apedDataConversionProgressCtl1.ProgressBarSent +=
               new ApedSelectEventHandler(OnProgressBarSent);

            this.apedDataConversionProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedDataConversionProgressCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedDataConversionProgressCtl1.Name = "apedDataConversionProgressCtl1";
            this.apedDataConversionProgressCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedDataConversionProgressCtl1);
         }
         else
         {
            if (this.apedDataConversionProgressCtl1.Enabled == false)
            {
               this.apedDataConversionProgressCtl1.Enabled = true;
            }

            if (this.apedDataConversionProgressCtl1.Visible == false)
            {
               this.apedDataConversionProgressCtl1.Visible = true;
            }
         }

         apedDataConversionProgressCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         // The password, import list and log file name are sent on every show, before the bar
         // starts, so the run uses the values current at Finish.
         System.String pw = myApedDatabase.Password;

         this.apedDataConversionProgressCtl1.SendImportData(pw, myImportData);
         this.apedDataConversionProgressCtl1.SendLogFileName(myLogFileName);

         apedDataConversionProgressCtl1.Show();
         // The bar starts last, after the page has its data and is visible.
         apedDataConversionProgressCtl1.StartProgressBar();
      }

      private void HideDataConversionProgressCtl()
      {
         if (this.apedDataConversionProgressCtl1 != null)
         {
            this.apedDataConversionProgressCtl1.Enabled = false;
            this.apedDataConversionProgressCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Report pages leave only the Cancel button, now captioned Close, which ProcessCancel turns
      /// into setting the database-changed flag and closing.
      /// </summary>
      private void ShowDataConversionReportCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         this.buttonCancel.Text = "Close";

         if (apedDataConversionReportCtl1 == null)
         {
            apedDataConversionReportCtl1 =
               new ApedDataConversionReportCtl(
                                               myDatabase,
                                               myApedDatabase);

            this.apedDataConversionReportCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedDataConversionReportCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedDataConversionReportCtl1.Name = "apedDataConversionReportCtl1";
            this.apedDataConversionReportCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedDataConversionReportCtl1);
         }
         else
         {
            if (this.apedDataConversionReportCtl1.Enabled == false)
            {
               this.apedDataConversionReportCtl1.Enabled = true;
            }

            if (this.apedDataConversionReportCtl1.Visible == false)
            {
               this.apedDataConversionReportCtl1.Visible = true;
            }
         }

         apedDataConversionReportCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         // The report page gets the same log file name that the progress run received.
         apedDataConversionReportCtl1.SendLogFileName(myLogFileName);

         apedDataConversionReportCtl1.Show();
      }

      /// <summary>
      /// This page and the other pages built at a fixed 470 by 300 are not passed through
      /// ResizeAllControls when shown.
      /// </summary>
      private void ShowNewDatabanksCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = true;
         buttonFinish.Enabled = false;

         if (apedNewDatabanksCtl1 == null)
         {
            apedNewDatabanksCtl1 =
               new ApedNewDatabanksCtl(myApedDatabase);

            this.apedNewDatabanksCtl1.NewDatabanksSent +=
               new ApedSelectEventHandler(apedNewDatabanksCtl1_NewDatabanksSent);

            this.apedNewDatabanksCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedNewDatabanksCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedNewDatabanksCtl1.Name = "apedNewDatabanksCtl1";
            this.apedNewDatabanksCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedNewDatabanksCtl1);
         }
         else
         {
            if (this.apedNewDatabanksCtl1.Enabled == false)
            {
               this.apedNewDatabanksCtl1.Enabled = true;
            }

            if (this.apedNewDatabanksCtl1.Visible == false)
            {
               this.apedNewDatabanksCtl1.Visible = true;
            }
         }

         apedNewDatabanksCtl1.Show();
      }

      private void HideNewDatabanksCtl()
      {
         if (this.apedNewDatabanksCtl1 != null)
         {
            this.apedNewDatabanksCtl1.Enabled = false;
            this.apedNewDatabanksCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Final input page for new databanks, so Finish replaces Next. It is built from the fixed
      /// myWizardForm value, the databank set through the Databank property, and myApedDatabase.
      /// </summary>
      private void ShowCreateNewCompoundsCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = false;
         buttonFinish.Enabled = true;

         if (apedCreateNewCompoundsCtl1 == null)
         {
            apedCreateNewCompoundsCtl1 =
               new ApedCreateNewCompoundsCtl(
                                             myWizardForm,
                                             myDatabank,
                                             myApedDatabase);

            this.apedCreateNewCompoundsCtl1.NewCompoundsSent +=
               new ApedSelectEventHandler(apedCreateNewCompoundsCtl1_NewCompoundsSent);

            this.apedCreateNewCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCreateNewCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCreateNewCompoundsCtl1.Name = "apedCreateNewCompoundsCtl1";
            this.apedCreateNewCompoundsCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCreateNewCompoundsCtl1);
         }
         else
         {
            if (this.apedCreateNewCompoundsCtl1.Enabled == false)
            {
               this.apedCreateNewCompoundsCtl1.Enabled = true;
            }

            if (this.apedCreateNewCompoundsCtl1.Visible == false)
            {
               this.apedCreateNewCompoundsCtl1.Visible = true;
            }
         }

         apedCreateNewCompoundsCtl1.Show();
      }

      private void HideCreateNewCompoundsCtl()
      {
         if (this.apedCreateNewCompoundsCtl1 != null)
         {
            this.apedCreateNewCompoundsCtl1.Enabled = false;
            this.apedCreateNewCompoundsCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Same pattern as the conversion progress page, but no data is sent before the bar starts.
      /// </summary>
      private void ShowNewDatabanksProgressCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;
         this.buttonCancel.Visible = false;

         if (apedNewDatabanksProgressCtl1 == null)
         {
            apedNewDatabanksProgressCtl1 =
               new ApedNewDatabanksProgressCtl(
                                               myDatabase,
                                               myApedDatabase);

            this.apedNewDatabanksProgressCtl1.ProgressBarSent +=
               new ApedSelectEventHandler(OnProgressBarSent);

            this.apedNewDatabanksProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedNewDatabanksProgressCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedNewDatabanksProgressCtl1.Name = "apedNewDatabanksProgressCtl1";
            this.apedNewDatabanksProgressCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedNewDatabanksProgressCtl1);
         }
         else
         {
            if (this.apedNewDatabanksProgressCtl1.Enabled == false)
            {
               this.apedNewDatabanksProgressCtl1.Enabled = true;
            }

            if (this.apedNewDatabanksProgressCtl1.Visible == false)
            {
               this.apedNewDatabanksProgressCtl1.Visible = true;
            }
         }

         apedNewDatabanksProgressCtl1.Show();
         apedNewDatabanksProgressCtl1.StartProgressBar();
      }

      private void HideNewDatabanksProgressCtl()
      {
         if (this.apedNewDatabanksProgressCtl1 != null)
         {
            this.apedNewDatabanksProgressCtl1.Enabled = false;
            this.apedNewDatabanksProgressCtl1.Visible = false;
         }
      }

      private void ShowNewDatabanksReportCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         // The Close caption routes the next Cancel press to setting the database-changed flag and
         // closing.
         this.buttonCancel.Text = "Close";

         if (apedNewDatabanksReportCtl1 == null)
         {
            apedNewDatabanksReportCtl1 =
               new ApedNewDatabanksReportCtl(
                                             myDatabase,
                                             myApedDatabase);

            // Its check box reaches OnReportNewCompounds, which for case two clears
            // SelectedCompounds on the APED database.
            this.apedNewDatabanksReportCtl1.CheckedBoxClicked +=
               new ApedCheckEventHandler(OnReportNewCompounds);

            this.apedNewDatabanksReportCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedNewDatabanksReportCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedNewDatabanksReportCtl1.Name = "apedNewDatabanksReportCtl1";
            this.apedNewDatabanksReportCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedNewDatabanksReportCtl1);
         }
         else
         {
            if (this.apedNewDatabanksReportCtl1.Enabled == false)
            {
               this.apedNewDatabanksReportCtl1.Enabled = true;
            }

            if (this.apedNewDatabanksReportCtl1.Visible == false)
            {
               this.apedNewDatabanksReportCtl1.Visible = true;
            }
         }

         apedNewDatabanksReportCtl1.Show();
      }

      /// <summary>
      /// On first build it receives the wizard type, the new APED database and the full database
      /// list.
      /// </summary>
      private void ShowSourceDatabaseCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = true;
         buttonFinish.Enabled = false;

         if (apedSourceDatabaseCtl1 == null)
         {
            apedSourceDatabaseCtl1 =
               new ApedSourceDatabaseCtl(
                                         myNewDatabaseWizardType,
                                         myApedDatabase,
                                         myApedDatabases);

            this.apedSourceDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedSourceDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedSourceDatabaseCtl1.Name = "apedSourceDatabaseCtl1";
            this.apedSourceDatabaseCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedSourceDatabaseCtl1);
         }
         else
         {
            if (this.apedSourceDatabaseCtl1.Enabled == false)
            {
               this.apedSourceDatabaseCtl1.Enabled = true;
            }

            if (this.apedSourceDatabaseCtl1.Visible == false)
            {
               this.apedSourceDatabaseCtl1.Visible = true;
            }
         }

         apedSourceDatabaseCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedSourceDatabaseCtl1.Show();
      }

      private void HideSourceDatabaseCtl()
      {
         if (this.apedSourceDatabaseCtl1 != null)
         {
            this.apedSourceDatabaseCtl1.Enabled = false;
            this.apedSourceDatabaseCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Buttons default to a full clone that finishes here, and cases four and five switch back to
      /// Next. Returning with Back therefore restores the buttons for the option chosen before.
      /// </summary>
      private void ShowCloneDatabaseOptionsCtl()
      {
         buttonBack.Enabled   = true;
         buttonNext.Enabled   = false;
         buttonFinish.Enabled = true;

         if (this.myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFour ||
             this.myDatabaseWizardCase == ApedDatabaseWizardCase.CaseFive)
         {
            buttonNext.Enabled   = true;
            buttonFinish.Enabled = false;
         }

         if (apedCloneDatabaseOptionsCtl1 == null)
         {
            apedCloneDatabaseOptionsCtl1 =
               new ApedCloneDatabaseOptionsCtl(
                                               myApedDatabase,
                                               myApedDatabases);

            this.apedCloneDatabaseOptionsCtl1.RadioButtonClicked +=
               new ApedSelectEventHandler(apedCloneDatabaseOptionsCtl1_RadioButtonClicked);

            this.apedCloneDatabaseOptionsCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneDatabaseOptionsCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneDatabaseOptionsCtl1.Name = "apedCloneDatabaseOptionsCtl1";
            this.apedCloneDatabaseOptionsCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedCloneDatabaseOptionsCtl1);
         }
         else
         {
            if (this.apedCloneDatabaseOptionsCtl1.Enabled == false)
            {
               this.apedCloneDatabaseOptionsCtl1.Enabled = true;
            }

            if (this.apedCloneDatabaseOptionsCtl1.Visible == false)
            {
               this.apedCloneDatabaseOptionsCtl1.Visible = true;
            }
         }

         apedCloneDatabaseOptionsCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedCloneDatabaseOptionsCtl1.Show();
      }

      private void HideCloneDatabaseOptionsCtl()
      {
         if (this.apedCloneDatabaseOptionsCtl1 != null)
         {
            this.apedCloneDatabaseOptionsCtl1.Enabled = false;
            this.apedCloneDatabaseOptionsCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Any exception while building this progress page is reported as a permission message and
      /// closes the form; the return leaves the field null and skips wiring and starting it.
      /// </summary>
      private void ShowCloneFullDatabaseProgressCtl()
      {
         this.buttonBack.Visible   = false;
         this.buttonNext.Visible   = false;
         this.buttonFinish.Visible = false;
         this.buttonCancel.Visible = false;

         if (apedCloneFullDatabaseProgressCtl1 == null)
         {
            try
            {
               apedCloneFullDatabaseProgressCtl1 =
                  new ApedCloneFullDatabaseProgressCtl(
                                                       myDatabase,
                                                       myApedDatabase);
            }
            catch
            {
               System.Windows.Forms.MessageBox.Show(
                  "You do not have permission to access this database using Aspen Properties Database Manager.",
                  "APED",
                  System.Windows.Forms.MessageBoxButtons.OK,
                  System.Windows.Forms.MessageBoxIcon.Exclamation);

               Close();
               return;
            }

            this.apedCloneFullDatabaseProgressCtl1.ProgressBarSent +=
               new ApedSelectEventHandler(OnProgressBarSent);

            this.apedCloneFullDatabaseProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneFullDatabaseProgressCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneFullDatabaseProgressCtl1.Name = "apedCloneFullDatabaseProgressCtl1";
            this.apedCloneFullDatabaseProgressCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedCloneFullDatabaseProgressCtl1);
         }
         else
         {
            if (this.apedCloneFullDatabaseProgressCtl1.Enabled == false)
            {
               this.apedCloneFullDatabaseProgressCtl1.Enabled = true;
            }

            if (this.apedCloneFullDatabaseProgressCtl1.Visible == false)
            {
               this.apedCloneFullDatabaseProgressCtl1.Visible = true;
            }
         }

         apedCloneFullDatabaseProgressCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedCloneFullDatabaseProgressCtl1.Show();
         apedCloneFullDatabaseProgressCtl1.StartProgressBar();
      }

      private void HideCloneFullDatabaseProgressCtl()
      {
         if (this.apedCloneFullDatabaseProgressCtl1 != null)
         {
            this.apedCloneFullDatabaseProgressCtl1.Enabled = false;
            this.apedCloneFullDatabaseProgressCtl1.Visible = false;
         }
      }

      private void ShowCloneFullDatabaseReportCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         this.buttonCancel.Text = "Close";

         if (apedCloneFullDatabaseReportCtl1 == null)
         {
            apedCloneFullDatabaseReportCtl1 =
               new ApedCloneFullDatabaseReportCtl(
                                                  myDatabase,
                                                  myApedDatabase);

            this.apedCloneFullDatabaseReportCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneFullDatabaseReportCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneFullDatabaseReportCtl1.Name = "apedCloneFullDatabaseReportCtl1";
            this.apedCloneFullDatabaseReportCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);

            this.groupBoxFrame.Controls.Add(this.apedCloneFullDatabaseReportCtl1);
         }
         else
         {
            if (this.apedCloneFullDatabaseReportCtl1.Enabled == false)
            {
               this.apedCloneFullDatabaseReportCtl1.Enabled = true;
            }

            if (this.apedCloneFullDatabaseReportCtl1.Visible == false)
            {
               this.apedCloneFullDatabaseReportCtl1.Visible = true;
            }
         }

         apedCloneFullDatabaseReportCtl1.ResizeAllControls(
            groupBoxFrame.Width,
            groupBoxFrame.Height);

         apedCloneFullDatabaseReportCtl1.Show();
      }

      /// <summary>
      /// Databank selection is the last input page for case four, so Finish replaces Next.
      /// </summary>
      private void ShowCloneDatabanksCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = false;
         buttonFinish.Enabled = true;

         if (apedCloneDatabanksCtl1 == null)
         {
            apedCloneDatabanksCtl1 =
               new ApedCloneDatabanksCtl(
                                         myDatabase,
                                         myApedDatabase);

            this.apedCloneDatabanksCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneDatabanksCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneDatabanksCtl1.Name = "apedCloneDatabanksCtl1";
            this.apedCloneDatabanksCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksCtl1);
         }
         else
         {
            if (this.apedCloneDatabanksCtl1.Enabled == false)
            {
               this.apedCloneDatabanksCtl1.Enabled = true;
            }

            if (this.apedCloneDatabanksCtl1.Visible == false)
            {
               this.apedCloneDatabanksCtl1.Visible = true;
            }
         }

         apedCloneDatabanksCtl1.Show();
      }

      private void HideCloneDatabanksCtl()
      {
         if (this.apedCloneDatabanksCtl1 != null)
         {
            this.apedCloneDatabanksCtl1.Enabled = false;
            this.apedCloneDatabanksCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Unlike the conversion, new-databanks and full-clone progress pages, this one leaves Cancel
      /// visible, so ProcessCancel can ask it to stop while it runs.
      /// </summary>
      private void ShowCloneDatabanksProgressCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         if (apedCloneDatabanksProgressCtl1 == null)
         {
            apedCloneDatabanksProgressCtl1 =
               new ApedCloneDatabanksProgressCtl(
                                                 myDatabase,
                                                 myApedDatabase);

            this.apedCloneDatabanksProgressCtl1.ProgressBarSent +=
               new ApedSelectEventHandler(OnProgressBarSent);

            this.apedCloneDatabanksProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneDatabanksProgressCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneDatabanksProgressCtl1.Name = "apedCloneDatabanksProgressCtl1";
            this.apedCloneDatabanksProgressCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksProgressCtl1);
         }
         else
         {
            if (this.apedCloneDatabanksProgressCtl1.Enabled == false)
            {
               this.apedCloneDatabanksProgressCtl1.Enabled = true;
            }

            if (this.apedCloneDatabanksProgressCtl1.Visible == false)
            {
               this.apedCloneDatabanksProgressCtl1.Visible = true;
            }
         }

         apedCloneDatabanksProgressCtl1.Show();
         apedCloneDatabanksProgressCtl1.StartProgressBar();
      }

      private void HideCloneDatabanksProgressCtl()
      {
         if (this.apedCloneDatabanksProgressCtl1 != null)
         {
            this.apedCloneDatabanksProgressCtl1.Enabled = false;
            this.apedCloneDatabanksProgressCtl1.Visible = false;
         }
      }

      private void ShowCloneDatabanksReportCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         this.buttonCancel.Text = "Close";

         if (apedCloneDatabanksReportCtl1 == null)
         {
            apedCloneDatabanksReportCtl1 =
               new ApedCloneDatabanksReportCtl(
                                               myDatabase,
                                               myApedDatabase);

            this.apedCloneDatabanksReportCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneDatabanksReportCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneDatabanksReportCtl1.Name = "apedCloneDatabanksReportCtl1";
            this.apedCloneDatabanksReportCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksReportCtl1);
         }
         else
         {
            if (this.apedCloneDatabanksReportCtl1.Enabled == false)
            {
               this.apedCloneDatabanksReportCtl1.Enabled = true;
            }

            if (this.apedCloneDatabanksReportCtl1.Visible == false)
            {
               this.apedCloneDatabanksReportCtl1.Visible = true;
            }
         }

         apedCloneDatabanksReportCtl1.Show();
      }

      /// <summary>
      /// Starts with Next enabled; the identifiers check box handler switches to Finish when it is
      /// checked.
      /// </summary>
      private void ShowCloneCompoundsCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = true;
         buttonFinish.Enabled = false;

         if (apedCloneCompoundsCtl1 == null)
         {
            apedCloneCompoundsCtl1 =
               new ApedCloneCompoundsCtl(
                                         myDatabase,
                                         myApedDatabase);

            this.apedCloneCompoundsCtl1.CheckedBoxClicked +=
               new ApedCheckEventHandler(apedCloneCompoundsCtl1_CheckedBoxClicked);

            this.apedCloneCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneCompoundsCtl1.Name = "apedCloneCompoundsCtl1";
            this.apedCloneCompoundsCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsCtl1);
         }
         else
         {
            if (this.apedCloneCompoundsCtl1.Enabled == false)
            {
               this.apedCloneCompoundsCtl1.Enabled = true;
            }

            if (this.apedCloneCompoundsCtl1.Visible == false)
            {
               this.apedCloneCompoundsCtl1.Visible = true;
            }
         }

         apedCloneCompoundsCtl1.Show();
      }

      private void HideCloneCompoundsCtl()
      {
         if (this.apedCloneCompoundsCtl1 != null)
         {
            this.apedCloneCompoundsCtl1.Enabled = false;
            this.apedCloneCompoundsCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Last page for case five without identifiers, so Finish replaces Next.
      /// </summary>
      private void ShowDatabankPropertiesCtl()
      {
         buttonBack.Enabled = true;
         buttonNext.Enabled = false;
         buttonFinish.Enabled = true;

         if (apedDatabankPropertiesCtl1 == null)
         {
            apedDatabankPropertiesCtl1 =
               new ApedDatabankPropertiesCtl(
                                             myApedDatabase);

            this.apedDatabankPropertiesCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedDatabankPropertiesCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedDatabankPropertiesCtl1.Name = "apedDatabankPropertiesCtl1";
            this.apedDatabankPropertiesCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedDatabankPropertiesCtl1);
         }
         else
         {
            if (this.apedDatabankPropertiesCtl1.Enabled == false)
            {
               this.apedDatabankPropertiesCtl1.Enabled = true;
            }

            if (this.apedDatabankPropertiesCtl1.Visible == false)
            {
               this.apedDatabankPropertiesCtl1.Visible = true;
            }
         }

         apedDatabankPropertiesCtl1.Show();
      }

      private void HideDatabankPropertiesCtl()
      {
         if (this.apedDatabankPropertiesCtl1 != null)
         {
            this.apedDatabankPropertiesCtl1.Enabled = false;
            this.apedDatabankPropertiesCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Cancel stays visible here as well, so a running compound clone can be asked to stop.
      /// </summary>
      private void ShowCloneCompoundsProgressCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         if (apedCloneCompoundsProgressCtl1 == null)
         {
            apedCloneCompoundsProgressCtl1 =
               new ApedCloneCompoundsProgressCtl(
                                                 myDatabase,
                                                 myApedDatabase);

            this.apedCloneCompoundsProgressCtl1.ProgressBarSent +=
               new ApedSelectEventHandler(OnProgressBarSent);

            this.apedCloneCompoundsProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneCompoundsProgressCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneCompoundsProgressCtl1.Name = "apedCloneCompoundsProgressCtl1";
            this.apedCloneCompoundsProgressCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsProgressCtl1);
         }
         else
         {
            if (this.apedCloneCompoundsProgressCtl1.Enabled == false)
            {
               this.apedCloneCompoundsProgressCtl1.Enabled = true;
            }

            if (this.apedCloneCompoundsProgressCtl1.Visible == false)
            {
               this.apedCloneCompoundsProgressCtl1.Visible = true;
            }
         }

         apedCloneCompoundsProgressCtl1.Show();
         apedCloneCompoundsProgressCtl1.StartProgressBar();
      }

      private void HideCloneCompoundsProgressCtl()
      {
         if (this.apedCloneCompoundsProgressCtl1 != null)
         {
            this.apedCloneCompoundsProgressCtl1.Enabled = false;
            this.apedCloneCompoundsProgressCtl1.Visible = false;
         }
      }

      /// <summary>
      /// Its check box goes through OnReportNewCompounds, which for case five clears NewCompounds
      /// on the APED database.
      /// </summary>
      private void ShowCloneCompoundsReportCtl()
      {
         this.buttonBack.Visible = false;
         this.buttonNext.Visible = false;
         this.buttonFinish.Visible = false;

         this.buttonCancel.Text = "Close";

         if (apedCloneCompoundsReportCtl1 == null)
         {
            apedCloneCompoundsReportCtl1 =
               new ApedCloneCompoundsReportCtl(
                                               myDatabase,
                                               myApedDatabase);

            this.apedCloneCompoundsReportCtl1.CheckedBoxClicked +=
               new ApedCheckEventHandler(OnReportNewCompounds);

            this.apedCloneCompoundsReportCtl1.BackColor = System.Drawing.SystemColors.Control;
            this.apedCloneCompoundsReportCtl1.Location = new System.Drawing.Point(0, 0);
            this.apedCloneCompoundsReportCtl1.Name = "apedCloneCompoundsReportCtl1";
            this.apedCloneCompoundsReportCtl1.Size = new System.Drawing.Size(470, 300);

            this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsReportCtl1);
         }
         else
         {
            if (this.apedCloneCompoundsReportCtl1.Enabled == false)
            {
               this.apedCloneCompoundsReportCtl1.Enabled = true;
            }

            if (this.apedCloneCompoundsReportCtl1.Visible == false)
            {
               this.apedCloneCompoundsReportCtl1.Visible = true;
            }
         }

         apedCloneCompoundsReportCtl1.Show();
      }

      #endregion Private Methods

      #region Public Property Definitions
      /// <summary>
      /// Event that is fired when a finish click occurs.
      /// </summary>
      public event ApedClickEventHandler FinishClicked;

      /// <summary>
      /// Gets the database wizard case.
      /// </summary>
      public ApedDatabaseWizardCase DatabaseWizardCase
      {
         get { return this.myDatabaseWizardCase; }
      }

      /// <summary>
      /// Gets whether any changes have been aborted.
      /// </summary>
      public bool bAbort
      {
         get { return this.mybAbort; }
      }

      /// <summary>
      /// Gets the log file name.
      /// </summary>
      public string LogFileName
      {
         get
         {
            return this.myLogFileName;
         }
      }

      /// <summary>
      /// Gets the database name.
      /// </summary>
      public string DatabaseName
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets the database alias.
      /// </summary>
      public string DatabaseAlias
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets the database type.
      /// </summary>
      public string DatabaseType
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets the database user name.
      /// </summary>
      public string UserName
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets or sets the database user password.
      /// </summary>
      public string UserPassword
      {
         get
         {
            return null;
         }

         set
         {
         }
      }

      /// <summary>
      /// Gets the server name.
      /// </summary>
      public string ServerName
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Gets or sets the Aspen Properties Database object of the database that
      /// is currently selected in Database Management UI.
      /// </summary>
      public IApedDatabase ApedDatabase
      {
         get
         {
            return this.myApedDatabase;
         }
         set
         {
            this.myApedDatabase = value;
         }
      }

      /// <summary>
      /// Gets or sets the databanks changed flag.
      /// </summary>
      public bool bDatabanksChanged
      {
         get
         {
            return false;
         }

         set
         {
         }
      }

      /// <summary>
      /// Gets or sets the database wizard compounds changed flag.
      /// </summary>
      public bool bCompoundsChanged
      {
         get
         {
            return this.mybCompoundsChanged;
         }

         set
         {
            this.mybCompoundsChanged = value;
         }
      }

      /// <summary>
      /// Gets or sets the Aspen Plus Databank object of the database that
      /// is currently selected in Database Management UI.
      /// </summary>
      public IDatabank Databank
      {
         // Must be set before the create-compounds page is first shown for that page to receive
         // it.
         get
         {
            return this.myDatabank;
         }
         set
         {
            this.myDatabank = value;
         }
      }

      /// <summary>
      /// Gets or sets the database changed flag.
      /// </summary>
      public bool bDatabaseChanged
      {
         get
         {
            return this.mybDatabaseChanged;
         }

         set
         {
            this.mybDatabaseChanged = value;
         }
      }

      /// <summary>
      /// Gets or sets the APED database.
      /// </summary>
      public IDatabase Database
      {
         get
         {
            return this.myDatabase;
         }

         set
         {
            this.myDatabase = value;

            // Also assigns the value onto myApedDatabase, so that object must already exist,
            // either from the create page or from the ApedDatabase setter.
            this.myApedDatabase.Database = this.myDatabase;
         }
      }

      #endregion Public Property Definitions
   }
}
