/*
 * Runs a wizard that either creates new compounds or clones selected compounds from a source
 * database, by swapping step controls in and out of one group box. The first step's radio
 * selection fixes the route. Back and Next then move a step counter, and the route methods map
 * that counter to which control to show and which to hide. Each step control is built on first use
 * and shares one IApedDatabase object, whose selection fields the constructor clears and the
 * Finish routes check before starting progress. The Cancel button's text doubles as the end-of-run
 * state: it reads Cancel during the steps, Report once progress completes, and Close once the
 * report is shown.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Also implements IApedDatabaseObject, but only bCompoundsChanged and bDatabaseChanged return
	/// values set by the wizard; the other members return null or false.
	/// </summary>
	public class ApedCompoundsWizardForm : System.Windows.Forms.Form, IApedDatabaseObject
	{

		#region Member Variables

		/// <summary>
		/// Passed unchanged to the create-new-compounds step control when that control is built.
		/// </summary>
		private ApedWizardForm myWizardForm = ApedWizardForm.Compounds;
        /// <summary>
        /// Stays Unknown until the first step reports a selection. While it is Unknown, Next
        /// returns at once and the Back and Finish switches match no case.
        /// </summary>
        private ApedNewCompoundsWizardType myNewCompoundsWizardType = ApedNewCompoundsWizardType.Unknown;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.GroupBox groupBoxFrame;
		/// <summary>
		/// Every step control stays null until its Show method first runs; that method creates it
		/// and adds it inside groupBoxFrame.
		/// </summary>
		private ApedCompoundsFirstCtl apedCompoundsFirstCtl1;
		private ApedCreateNewCompoundsCtl apedCreateNewCompoundsCtl1;
		private ApedNewCompoundsProgressCtl apedNewCompoundsProgressCtl1;
		private ApedNewCompoundsReportCtl apedNewCompoundsReportCtl1;
		private ApedCloneCompoundsCtl apedCloneCompoundsCtl1;
		private ApedDatabankPropertiesCtl apedDatabankPropertiesCtl1;
		private ApedCloneCompoundsProgressCtl apedCloneCompoundsProgressCtl1;
		private ApedCloneCompoundsReportCtl apedCloneCompoundsReportCtl1;

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds ChildControl wrappers keyed by control Name, for the form's direct children as
        /// they exist after InitializeComponent: the group box and the five buttons. Step controls
        /// are added later inside the group box and are not in this list.
        /// </summary>
        private SortedList m_Controls = new SortedList();
		/// <summary>
		/// Both bounds start equal to the form's bounds at construction.
		/// </summary>
		private Rectangle m_initBounds;
		private Rectangle m_prevBounds;

		private IDatabank myDatabank = null;
		private IDatabase myDatabase = null;
		private IApedDatabank myApedDatabank = null;
		private IApedDatabase myApedDatabase = null;
		/// <summary>
		/// Keyed by database alias; the constructors look up the current database's alias here.
		/// </summary>
		private SortedList myApedDatabases = null;

		/// <summary>
		/// Current step index, where 0 is the first step. Next adds one, Back subtracts one, and
		/// the clone route subtracts one again when step 2 is refused for lack of selected
		/// compounds.
		/// </summary>
		private int myNext = 0;
		/// <summary>
		/// Record which button caused the current route call. With Next set, the route hides the
		/// previous step's control; with Back set, it hides the following step's control.
		/// </summary>
		private bool mybNext = false;
		private bool mybBack = false;

		private bool mybDatabanksChanged = false;
		private bool mybCompoundsChanged = false;
		private bool mybDatabaseChanged = false;

		/// <summary>
		/// Count of databanks the database had at construction; it stays 0 if the alias is not
		/// found or the enumeration returns null or empty.
		/// </summary>
		private int myOriginalDatabanks = 0;
		private bool mybCompoundsShown = false;

		/// <summary>
		/// Set from the create step's NewCompoundsSent payload; a null payload leaves the previous
		/// value in place.
		/// </summary>
		private ICollection myNewCompounds = null;

		/// <summary>
		/// Set by the clone step's checkbox. When true, Finish clones directly from the compound
		/// step and the properties step is skipped.
		/// </summary>
		private bool mybIdentifiers = false;

		#endregion

		#region Events

		public event ApedClickEventHandler FinishClicked;

		#endregion

		#region Constructors

		/// <summary>
		/// apedDatabank, database and apedDatabases are all dereferenced here, so none of them may
		/// be null.
		/// </summary>
		public ApedCompoundsWizardForm(IApedDatabank apedDatabank, IDatabase database, SortedList apedDatabases)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			myApedDatabank = apedDatabank;
			myDatabank = myApedDatabank.Databank;
			myDatabase = database;
			myApedDatabases = apedDatabases;
			// Later steps read myApedDatabase without a null check, so they rely on this alias
			// lookup succeeding.
			if (myApedDatabases.ContainsKey(myDatabase.Alias))
			{
				myApedDatabase = (IApedDatabase)myApedDatabases[myDatabase.Alias];
				IDatabankCollection databanks = null;
				myDatabase.EnumerateDatabanks(out databanks);
				if (databanks != null && databanks.Count > 0)
				{
					myOriginalDatabanks = databanks.Count;
				}
			}
			// This clears every selection field on the shared database object so a new run starts
			// empty. The step controls receive this same object and read and write these fields.
			// It runs only when the alias lookup above has set myApedDatabase.
			if (myApedDatabase != null)
			{
				myApedDatabase.SourceDatabase = null;
				myApedDatabase.SourceDatabank = null;
				myApedDatabase.AllDatabankNames = null;
				myApedDatabase.NewDatabanks = null;
				myApedDatabase.NewCompounds = null;
				myApedDatabase.SelectedDatabanks = null;
				myApedDatabase.SelectedCompounds = null;
				myApedDatabase.SelectedProperties = null;
				myApedDatabase.TargetDatabankName = "";
				myApedDatabase.TargetDatabank = null;
				myApedDatabase.Creations = null;
			}

			// Taken after InitializeComponent, so the bounds reflect the designer size.
			this.m_initBounds = this.Bounds;
			this.m_prevBounds = this.m_initBounds;

			// SortedList.Add throws ArgumentException on a duplicate key, so the child controls
			// need distinct Names.
			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control child in this.Controls)
				{
					IChildControl childCtrl = new ChildControl(this, child);
					this.m_Controls.Add(child.Name, childCtrl);
				}
			}

		}

		/// <summary>
		/// Same setup as the first constructor, but with no databank: myDatabank and myApedDatabank
		/// stay null and are passed as null to the step controls that take them.
		/// </summary>
		public ApedCompoundsWizardForm(IDatabase database, SortedList apedDatabases)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			myDatabase = database;
			myApedDatabases = apedDatabases;
			if (myApedDatabases.ContainsKey(myDatabase.Alias))
			{
				myApedDatabase = (IApedDatabase)myApedDatabases[myDatabase.Alias];
				IDatabankCollection databanks = null;
				myDatabase.EnumerateDatabanks(out databanks);
				if (databanks != null && databanks.Count > 0)
				{
					myOriginalDatabanks = databanks.Count;
				}
			}
			if (myApedDatabase != null)
			{
				myApedDatabase.SourceDatabase = null;
				myApedDatabase.SourceDatabank = null;
				myApedDatabase.AllDatabankNames = null;
				myApedDatabase.NewDatabanks = null;
				myApedDatabase.NewCompounds = null;
				myApedDatabase.SelectedDatabanks = null;
				myApedDatabase.SelectedCompounds = null;
				myApedDatabase.SelectedProperties = null;
				myApedDatabase.TargetDatabankName = "";
				myApedDatabase.TargetDatabank = null;
				myApedDatabase.Creations = null;
			}

			this.m_initBounds = this.Bounds;
			this.m_prevBounds = this.m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control child in this.Controls)
				{
					IChildControl childCtrl = new ChildControl(this, child);
					this.m_Controls.Add(child.Name, childCtrl);
				}
			}
		}

		/// <summary>
		/// Builds only the layout; no database is attached, so myApedDatabase stays null.
		/// </summary>
		public ApedCompoundsWizardForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.m_initBounds = this.Bounds;
			this.m_prevBounds = this.m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control child in this.Controls)
				{
					IChildControl childCtrl = new ChildControl(this, child);
					this.m_Controls.Add(child.Name, childCtrl);
				}
			}
		}

		/// <summary>
		/// Multiplies each wrapper's X, Y, W and H by the given size and truncates to int. For
		/// example, an X of 0.25 with width 536 gives left = (int)134.0 = 134. Only the direct
		/// children held in m_Controls are moved.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (this.m_Controls != null && this.m_Controls.Count > 0)
			{
				foreach (IChildControl childCtrl in this.m_Controls.Values)
				{
					Control child = childCtrl.Child;
					int left = (int)((childCtrl.X) * width);
					int top = (int)((childCtrl.Y) * height);
					int childWidth = (int)((childCtrl.W) * width);
					int childHeight = (int)((childCtrl.H) * height);
					child.SetBounds(left, top, childWidth, childHeight);
				}
			}
			this.Refresh();
		}
		#endregion

		#region Clean Up

		/// <summary>
		/// Disposes the designer component container when disposing is true, then lets the base
		/// Form release the window and its controls.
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

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: groupBoxFrame (536 by 300) at the top hosts the step controls, and the
		/// five buttons sit in a row beneath it. The step controls themselves are not created here;
		/// they are created lazily by the Show methods.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedCompoundsWizardForm));
			this.groupBoxFrame = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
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
			this.buttonCancel.Location = new System.Drawing.Point(335, 308);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
			// 
			// buttonFinish
			// 
			this.buttonFinish.Location = new System.Drawing.Point(228, 308);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(90, 25);
			this.buttonFinish.TabIndex = 2;
			this.buttonFinish.Text = "Finish";
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(122, 308);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(90, 25);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.Text = "Next >";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(36, 308);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(90, 25);
			this.buttonBack.TabIndex = 4;
			this.buttonBack.Text = "< Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(441, 308);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(90, 25);
			this.buttonHelp.TabIndex = 5;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// ApedCompoundsWizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(536, 341);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBoxFrame);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApedCompoundsWizardForm";
			this.Text = "Create New Compounds Wizard";
			this.Load += new System.EventHandler(this.ApedCompoundsWizardForm_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedCompoundsWizardForm_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedCompoundsWizardForm_Leave);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedCompoundsWizardForm_Closing);
			this.ResumeLayout(false);

		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Lays out the children for the current client size, then shows step 0, which matches the
		/// initial myNext of 0.
		/// </summary>
		private void ApedCompoundsWizardForm_Load(object sender, System.EventArgs e)
		{
			this.ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);

			ShowFirstCtl();
		}

		private void ApedCompoundsWizardForm_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedCompoundsWizardForm_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only repaints; the close is never cancelled here.
		/// </summary>
		private void ApedCompoundsWizardForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Refresh();
		}
	
		/// <summary>
		/// ShowFirstCtl disables Back, so in normal use this handler runs only from step 1 or
		/// later.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			//Back
			//Step back to the previous step of the wizard.
			myNext -= 1;
			mybBack = true;
			mybNext = false;
			// While the type is still Unknown, no route runs, but myNext has already been
			// decremented.
			switch (myNewCompoundsWizardType)
			{
				case ApedNewCompoundsWizardType.New:
					NewCompoundsRoute();
					break;
				case ApedNewCompoundsWizardType.Clone:
					CloneCompoundsRoute();
					break;
			}
		}

		/// <summary>
		/// Back and Cancel set ApedGlobal.bCheck to false on hover, while Next and Finish set it to
		/// true, so the flag reflects which kind of button the pointer last entered.
		/// </summary>
		private void buttonBack_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			//Next
			//Move to the next step of the wizard according to the selection in the
			//first step of the wizard.
			if (myNewCompoundsWizardType == ApedNewCompoundsWizardType.Unknown)
			{
				// Without a route chosen on the first step, Next neither advances the counter nor
				// changes the shown control.
				return;
			}
			myNext += 1;
			mybBack = false;
			mybNext = true;
			switch (myNewCompoundsWizardType)
			{
				case ApedNewCompoundsWizardType.New:
					NewCompoundsRoute();
					break;
				case ApedNewCompoundsWizardType.Clone:
					CloneCompoundsRoute();
					break;
			}
		}

		private void buttonNext_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// The Next and Finish buttons are hidden once progress starts, so in practice this reaches
		/// only the "Cancel" branches of the Finish routes.
		/// </summary>
		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			//Finish
			//Finish the actions in the wizard according to the selection
			//in the first step of the wizard.
			switch (myNewCompoundsWizardType)
			{
				case ApedNewCompoundsWizardType.New:
					FinishNewCompoundsRoute();
					break;
				case ApedNewCompoundsWizardType.Clone:
					FinishCloneCompoundsRoute();
					break;
			}
		}

		private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// The button's text selects the action. "Report" asks the route to show the report,
		/// "Cancel" stops a running progress or closes the form, and "Close" marks the database as
		/// changed before closing.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			//Cancel
			//Show the report, stop the running progress or quit the wizard.
			if (buttonCancel.Text == "Report")
			{
				switch (myNewCompoundsWizardType)
				{
					case ApedNewCompoundsWizardType.New:
						FinishNewCompoundsRoute();
						break;
					case ApedNewCompoundsWizardType.Clone:
						FinishCloneCompoundsRoute();
						break;
				}
			}
			else if (buttonCancel.Text == "Cancel")
			{
				// The progress and report Show methods hide all three navigation buttons, so this
				// condition identifies a progress control on screen.
				if (!buttonBack.Visible && !buttonNext.Visible && !buttonFinish.Visible)
				{
					switch (myNewCompoundsWizardType)
					{
						case ApedNewCompoundsWizardType.New:
							apedNewCompoundsProgressCtl1.StopProgressThread();
							break;
						case ApedNewCompoundsWizardType.Clone:
							apedCloneCompoundsProgressCtl1.StopProgressThread();
							break;
					}
				}
				else
				{
					this.Close();
				}
			}
			else if (buttonCancel.Text == "Close")
			{
				// This flag is exposed through bDatabaseChanged; it is set only on this path.
				mybDatabaseChanged = true;
				this.Close();
			}
		}

		private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		/// <summary>
		/// Appends the wizard's topic anchor to the help file path, so the help viewer opens at
		/// this wizard's page.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			//Help
			//Invoke the help file with a TOPIC string included
			//to allow context sensitive help.
			string helpString = GlobalControl.HelpFile + "#html/Create_New_Compounds_Wizard.htm";
			ApedApplication.APEDHtmlHelpDisplay(helpString);
		}

		/// <summary>
		/// Casts the payload to ApedNewCompoundsWizardType; a null payload leaves the current route
		/// unchanged.
		/// </summary>
		private void apedCompoundsFirstCtl1_RadioButtonClicked(object sender, object selectType)
		{
			if (selectType != null)
			{
				myNewCompoundsWizardType = (ApedNewCompoundsWizardType)selectType;
			}
		}

		private void apedCreateNewCompoundsCtl1_NewCompoundsSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				// The cast throws InvalidCastException if the control sends anything other than a
				// SortedList.
				SortedList compounds = (SortedList)selectType;
				myNewCompounds = compounds;
			}

			// OK closes the wizard; Cancel leaves it on the create step so the user can keep
			// defining compounds.
			if (myNewCompounds == null || myNewCompounds.Count == 0)
			{
				string s = "";
				s += "There are no new compounds defined.\n";
				s += "Select OK to close the wizard.\n";
				s += "Select Cancel to stay with the wizard to define new compounds.";
				DialogResult result = MessageBox.Show(this, s, "Add new compounds",
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.OK)
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// Shared by both progress controls. True means the run completed, so Cancel becomes
		/// Report; false closes the wizard.
		/// </summary>
		private void OnProgressBarSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				bool bComplete = (bool)selectType;
				if (bComplete)
				{
					buttonCancel.Text = "Report";
					this.Refresh();
				}
				else
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// Shared by both report controls. The first element of the list is read as the "compounds
		/// shown" flag, so an empty list throws ArgumentOutOfRangeException.
		/// </summary>
		private void OnReportNewCompounds(object sender, ICollection checkedList)
		{
			if (checkedList != null)
			{
				ArrayList checkedArray = (ArrayList)checkedList;
				mybCompoundsShown = (bool)checkedArray[0];
				if (mybCompoundsShown)
				{
					// mybCompoundsChanged always ends up equal to mybCompoundsShown; it is exposed
					// through bCompoundsChanged.
					mybCompoundsChanged = true;
				}
				else
				{
					mybCompoundsChanged = false;
				}

				// After the report, the route's working list on the shared database object is
				// cleared: SelectedCompounds for New, NewCompounds for Clone.
				if (myNewCompoundsWizardType == ApedNewCompoundsWizardType.New)
				{
					myApedDatabase.SelectedCompounds = null;
				}
				else if (myNewCompoundsWizardType == ApedNewCompoundsWizardType.Clone)
				{
					myApedDatabase.NewCompounds = null;
				}
			}
		}

		/// <summary>
		/// The checkbox decides which button ends the compound step. Checked leaves Finish as the
		/// only way on; unchecked leaves Next as the only way on, which leads to the properties
		/// step.
		/// </summary>
		private void apedCloneCompoundsCtl1_CheckedBoxClicked(object sender, ICollection checkedList)
		{
			if (checkedList != null)
			{
				ArrayList checkedArray = (ArrayList)checkedList;
				mybIdentifiers = (bool)checkedArray[0];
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

		#region Route Functions

		/// <summary>
		/// Only steps 0 and 1 exist on this route. ShowCreateNewCompoundsCtl disables Next, so step
		/// 2 is not reached from there.
		/// </summary>
		private void NewCompoundsRoute()
		{
			if (myNext == 0)
			{
				//Show the first step of the wizard.
				if (mybBack)
				{
					HideCreateNewCompoundsCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				//Show the create new compounds control.
				if (mybNext)
				{
					HideFirstCtl();
				}
				ShowCreateNewCompoundsCtl();
			}
		}

		/// <summary>
		/// Steps 0 and 1 mirror the new route. Step 2 shows the properties control, but only when
		/// compounds are selected and the identifiers box is unchecked.
		/// </summary>
		private void CloneCompoundsRoute()
		{
			if (myNext == 0)
			{
				//Show the first step of the wizard.
				if (mybBack)
				{
					HideCloneCompoundsCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				//Show the select compounds control.
				if (mybNext)
				{
					HideFirstCtl();
				}
				ShowCloneCompoundsCtl();
			}
			else if (myNext == 2)
			{
				// With identifiers checked, nothing is shown at step 2; the checkbox handler keeps
				// Next disabled in that state.
				if (!mybIdentifiers)
				{
					if (myApedDatabase.SelectedCompounds != null && ((ICollection)myApedDatabase.SelectedCompounds).Count > 0)
					{
						//Show the select properties control.
						if (mybNext)
						{
							HideCloneCompoundsCtl();
						}
						ShowDatabankPropertiesCtl();
					}
					else
					{
						string s = "";
						s += "There are no selected compounds from Database ";
						// This message reads SourceDatabase.Alias, so SourceDatabase must be set
						// by the time compounds are checked.
						s += myApedDatabase.SourceDatabase.Alias.ToUpperInvariant();
						s += ". \n";
						s += "Select OK to close the wizard.\n";
						s += "Select Cancel to stay with the wizard to select compounds.";
						DialogResult result = MessageBox.Show(this, s, "Select Compounds",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						// Undoes the Next increment, so the wizard stays on step 1 whether the
						// user picks OK or Cancel.
						myNext -= 1;
						if (result == DialogResult.OK)
						{
							this.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// "Cancel" means the wizard is still on its steps, so Finish starts the run. Any other
		/// text means the run is over, and the method either shows the report or closes.
		/// </summary>
		private void FinishNewCompoundsRoute()
		{
			//Create the new compounds.
			if (buttonCancel.Text == "Cancel")
			{
				//Check current settings for new compounds.
				if (myApedDatabase.NewCompounds == null)
				{
					string s = "";
					s += "There are no new compounds added.\n";
					s += "Select OK to close the wizard.\n";
					s += "Select Cancel to stay with the wizard to add new compounds.";
					DialogResult result = MessageBox.Show(this, s, "Add New Compounds",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.OK)
					{
						this.Close();
						return;
					}
				}
				else
				{
					HideCreateNewCompoundsCtl();
					ShowNewCompoundsProgressCtl();
				}
			}
			else
			{
				// Reached from the Cancel button once its text reads Report. The progress control
				// is hidden and the report replaces it.
				if (buttonCancel.Text == "Report")
				{
					HideNewCompoundsProgressCtl();
					ShowNewCompoundsReportCtl();
				}
				else
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// With identifiers checked, the run starts from the compound step and needs selected
		/// compounds. Otherwise it starts from the properties step and needs selected properties.
		/// Either way, a failed check offers to close and stays put on Cancel.
		/// </summary>
		private void FinishCloneCompoundsRoute()
		{
			//Clone the selected compounds.
			if (buttonCancel.Text == "Cancel")
			{
				if (mybIdentifiers)
				{
					if (myApedDatabase.SelectedCompounds != null && ((ICollection)myApedDatabase.SelectedCompounds).Count > 0)
					{
						HideCloneCompoundsCtl();
						ShowCloneCompoundsProgressCtl();
					}
					else
					{
						string s = "";
						s += "There are no selected compounds from Database ";
						s += myApedDatabase.SourceDatabase.Alias.ToUpperInvariant();
						s += ". \n";
						s += "Select OK to close the wizard.\n";
						s += "Select Cancel to stay with the wizard to select compounds.";
						DialogResult result = MessageBox.Show(this, s, "Select Compounds",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						if (result == DialogResult.OK)
						{
							this.Close();
						}
					}
				}
				else
				{
					if (myApedDatabase.SelectedProperties != null && ((ICollection)myApedDatabase.SelectedProperties).Count > 0)
					{
						HideDatabankPropertiesCtl();
						ShowCloneCompoundsProgressCtl();
					}
					else
					{
						string s = "";
						s += "There are no selected properties from Database ";
						s += myApedDatabase.SourceDatabase.Alias.ToUpperInvariant();
						s += ". \n";
						s += "Select OK to close the wizard.\n";
						s += "Select Cancel to stay with the wizard to select properties.";
						DialogResult result = MessageBox.Show(this, s, "Select Properties",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						if (result == DialogResult.OK)
						{
							this.Close();
						}
					}
				}
			}
			else
			{
				if (buttonCancel.Text == "Report")
				{
					HideCloneCompoundsProgressCtl();
					ShowCloneCompoundsReportCtl();
				}
				else
				{
					this.Close();
				}
			}
		}

		#endregion

		#region Show and Hide Controls

		/// <summary>
		/// Puts the buttons in their first-step state: Back off, Next on, Finish off.
		/// </summary>
		private void ShowFirstCtl()
		{
			buttonBack.Enabled = false;
			buttonNext.Enabled = true;
			buttonFinish.Enabled = false;

			// The control and its event handler are created once. Later calls only re-enable and
			// re-show the existing control, so the handler is never attached twice.
			if (this.apedCompoundsFirstCtl1 == null)
			{
				this.apedCompoundsFirstCtl1 = new ApedCompoundsFirstCtl();
				this.apedCompoundsFirstCtl1.RadioButtonClicked += new ApedSelectEventHandler(this.apedCompoundsFirstCtl1_RadioButtonClicked);
				this.apedCompoundsFirstCtl1.BackColor = System.Drawing.SystemColors.HighlightText;
				this.apedCompoundsFirstCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCompoundsFirstCtl1.Name = "apedCompoundsFirstCtl1";
				this.apedCompoundsFirstCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedCompoundsFirstCtl1);
			}
			else
			{
		    if (!this.apedCompoundsFirstCtl1.Enabled)
		    {
		    	this.apedCompoundsFirstCtl1.Enabled = true;
		    }
		    if (!this.apedCompoundsFirstCtl1.Visible)
		    {
		    	this.apedCompoundsFirstCtl1.Visible = true;
		    }
			}
			this.apedCompoundsFirstCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			this.apedCompoundsFirstCtl1.Show();
		}

		/// <summary>
		/// Disables as well as hides the control, so a hidden step cannot take input.
		/// </summary>
		private void HideFirstCtl()
		{
			if (this.apedCompoundsFirstCtl1 != null)
			{
				this.apedCompoundsFirstCtl1.Enabled = false;
				this.apedCompoundsFirstCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Finish is the only way forward from this step, since Next is disabled here.
		/// </summary>
		private void ShowCreateNewCompoundsCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (this.apedCreateNewCompoundsCtl1 == null)
			{
				this.apedCreateNewCompoundsCtl1 = new ApedCreateNewCompoundsCtl(myWizardForm, myDatabank, myApedDatabase);
				this.apedCreateNewCompoundsCtl1.NewCompoundsSent += new ApedSelectEventHandler(this.apedCreateNewCompoundsCtl1_NewCompoundsSent);
				this.apedCreateNewCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCreateNewCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCreateNewCompoundsCtl1.Name = "apedCreateNewCompoundsCtl1";
				this.apedCreateNewCompoundsCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedCreateNewCompoundsCtl1);
			}
			else
			{
		    if (!this.apedCreateNewCompoundsCtl1.Enabled)
		    {
		    	this.apedCreateNewCompoundsCtl1.Enabled = true;
		    }
		    if (!this.apedCreateNewCompoundsCtl1.Visible)
		    {
		    	this.apedCreateNewCompoundsCtl1.Visible = true;
		    }
			}
			this.apedCreateNewCompoundsCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			this.apedCreateNewCompoundsCtl1.Show();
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
		/// Hides all navigation so that only Cancel remains, which buttonCancel_Click then treats
		/// as a stop request. StartProgressBar runs on every show, not only on the first.
		/// </summary>
		private void ShowNewCompoundsProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;

			if (this.apedNewCompoundsProgressCtl1 == null)
			{
				this.apedNewCompoundsProgressCtl1 = new ApedNewCompoundsProgressCtl(myDatabase, myApedDatabase);
				this.apedNewCompoundsProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedNewCompoundsProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedNewCompoundsProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedNewCompoundsProgressCtl1.Name = "apedNewCompoundsProgressCtl1";
				this.apedNewCompoundsProgressCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedNewCompoundsProgressCtl1);
			}
			else
			{
		    if (!this.apedNewCompoundsProgressCtl1.Enabled)
		    {
		    	this.apedNewCompoundsProgressCtl1.Enabled = true;
		    }
		    if (!this.apedNewCompoundsProgressCtl1.Visible)
		    {
		    	this.apedNewCompoundsProgressCtl1.Visible = true;
		    }
			}
			this.apedNewCompoundsProgressCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			this.apedNewCompoundsProgressCtl1.Show();
			this.apedNewCompoundsProgressCtl1.StartProgressBar();
		}

		private void HideNewCompoundsProgressCtl()
		{
			if (this.apedNewCompoundsProgressCtl1 != null)
			{
				this.apedNewCompoundsProgressCtl1.Enabled = false;
				this.apedNewCompoundsProgressCtl1.Visible = false;
			}
		}

		private void ShowNewCompoundsReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			// Switching to Close makes the next Cancel click set mybDatabaseChanged and close the
			// form.
			buttonCancel.Text = "Close";

			if (this.apedNewCompoundsReportCtl1 == null)
			{
				this.apedNewCompoundsReportCtl1 = new ApedNewCompoundsReportCtl(myDatabase, myApedDatabase);
				this.apedNewCompoundsReportCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.OnReportNewCompounds);
				this.apedNewCompoundsReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedNewCompoundsReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedNewCompoundsReportCtl1.Name = "apedNewCompoundsReportCtl1";
				this.apedNewCompoundsReportCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedNewCompoundsReportCtl1);
			}
			else
			{
		    if (!this.apedNewCompoundsReportCtl1.Enabled)
		    {
		    	this.apedNewCompoundsReportCtl1.Enabled = true;
		    }
		    if (!this.apedNewCompoundsReportCtl1.Visible)
		    {
		    	this.apedNewCompoundsReportCtl1.Visible = true;
		    }
			}
			this.apedNewCompoundsReportCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			this.apedNewCompoundsReportCtl1.Show();
		}

		/// <summary>
		/// Next stays disabled until the clone control's checkbox event enables it. Unlike the
		/// new-route controls, the clone-route controls get a fixed 470 by 300 size and are not
		/// resized to the group box.
		/// </summary>
		private void ShowCloneCompoundsCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (this.apedCloneCompoundsCtl1 == null)
			{
				this.apedCloneCompoundsCtl1 = new ApedCloneCompoundsCtl(myDatabank, myDatabase, myApedDatabank, myApedDatabase, myApedDatabases);
				this.apedCloneCompoundsCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.apedCloneCompoundsCtl1_CheckedBoxClicked);
				this.apedCloneCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsCtl1.Name = "apedCloneCompoundsCtl1";
				this.apedCloneCompoundsCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsCtl1);
			}
			else
			{
		    if (!this.apedCloneCompoundsCtl1.Enabled)
		    {
		    	this.apedCloneCompoundsCtl1.Enabled = true;
		    }
		    if (!this.apedCloneCompoundsCtl1.Visible)
		    {
		    	this.apedCloneCompoundsCtl1.Visible = true;
		    }
			}
			this.apedCloneCompoundsCtl1.Show();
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
		/// This step has no event hookup; its results are read back through SelectedProperties on
		/// the shared database object when Finish is pressed.
		/// </summary>
		private void ShowDatabankPropertiesCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (this.apedDatabankPropertiesCtl1 == null)
			{
				this.apedDatabankPropertiesCtl1 = new ApedDatabankPropertiesCtl(myApedDatabase);
				this.apedDatabankPropertiesCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedDatabankPropertiesCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedDatabankPropertiesCtl1.Name = "apedDatabankPropertiesCtl1";
				this.apedDatabankPropertiesCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedDatabankPropertiesCtl1);
			}
			else
			{
		    if (!this.apedDatabankPropertiesCtl1.Enabled)
		    {
		    	this.apedDatabankPropertiesCtl1.Enabled = true;
		    }
		    if (!this.apedDatabankPropertiesCtl1.Visible)
		    {
		    	this.apedDatabankPropertiesCtl1.Visible = true;
		    }
			}
			this.apedDatabankPropertiesCtl1.Show();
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
		/// Uses the same OnProgressBarSent handler as the new route, so completion and failure act
		/// the same way on both routes.
		/// </summary>
		private void ShowCloneCompoundsProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;

			if (this.apedCloneCompoundsProgressCtl1 == null)
			{
				this.apedCloneCompoundsProgressCtl1 = new ApedCloneCompoundsProgressCtl(myDatabase, myApedDatabase);
				this.apedCloneCompoundsProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedCloneCompoundsProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsProgressCtl1.Name = "apedCloneCompoundsProgressCtl1";
				this.apedCloneCompoundsProgressCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsProgressCtl1);
			}
			else
			{
		    if (!this.apedCloneCompoundsProgressCtl1.Enabled)
		    {
		    	this.apedCloneCompoundsProgressCtl1.Enabled = true;
		    }
		    if (!this.apedCloneCompoundsProgressCtl1.Visible)
		    {
		    	this.apedCloneCompoundsProgressCtl1.Visible = true;
		    }
			}
			this.apedCloneCompoundsProgressCtl1.Show();
			this.apedCloneCompoundsProgressCtl1.StartProgressBar();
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
		/// Shares OnReportNewCompounds with the new-route report, which picks the field to clear
		/// from myNewCompoundsWizardType.
		/// </summary>
		private void ShowCloneCompoundsReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Text = "Close";

			if (this.apedCloneCompoundsReportCtl1 == null)
			{
				this.apedCloneCompoundsReportCtl1 = new ApedCloneCompoundsReportCtl(myDatabase, myApedDatabase);
				this.apedCloneCompoundsReportCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.OnReportNewCompounds);
				this.apedCloneCompoundsReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsReportCtl1.Name = "apedCloneCompoundsReportCtl1";
				this.apedCloneCompoundsReportCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsReportCtl1);
			}
			else
			{
		    if (!this.apedCloneCompoundsReportCtl1.Enabled)
		    {
		    	this.apedCloneCompoundsReportCtl1.Enabled = true;
		    }
		    if (!this.apedCloneCompoundsReportCtl1.Visible)
		    {
		    	this.apedCloneCompoundsReportCtl1.Visible = true;
		    }
			}
			this.apedCloneCompoundsReportCtl1.Show();
		}

		#endregion

		#region IApedDatabaseObject Properties

		/// <summary>
		/// Every identity and connection member of IApedDatabaseObject returns null here, and their
		/// setters discard the value.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				return null;
			}
		}

		public string DatabaseAlias
		{
			get
			{
				return null;
			}
		}

		public string DatabaseType
		{
			get
			{
				return null;
			}
		}

		public string UserName
		{
			get
			{
				return null;
			}
		}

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

		public string ServerName
		{
			get
			{
				return null;
			}
		}

		public IDatabase Database
		{
			get
			{
				return null;
			}

			set
			{
			}
		}

		public IApedDatabase ApedDatabase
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
		/// Always false; the setter ignores its value.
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
		/// Returns the value set by OnReportNewCompounds; the setter ignores its value.
		/// </summary>
		public bool bCompoundsChanged
		{
			get
			{
				return mybCompoundsChanged;
			}

			set
			{
			}
		}

		/// <summary>
		/// True only after the user has closed the wizard through the Close button; the setter
		/// ignores its value.
		/// </summary>
		public bool bDatabaseChanged
		{
			get
			{
				return mybDatabaseChanged;
			}

			set
			{
			}
		}

		#endregion

	}
}
