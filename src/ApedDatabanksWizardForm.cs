/*
 * Runs a multi-page wizard that imports data into databanks, creates new databanks, or clones
 * databanks and compounds. It shows one page control at a time inside groupBoxFrame and moves
 * between pages with Back, Next, Finish and a Cancel button whose label changes as the run
 * advances. The first page's radio choice sets the wizard type, and each button handler dispatches
 * on that type to a route method. The route method compares the page counter myNext with the
 * direction flags to decide which page to hide and which to show. Pages are created on first
 * display and afterwards only hidden and reshown, so their entries survive Back. Progress pages
 * report back through OnProgressBarSent, which turns Cancel into a Report or Log file button
 * leading to the report page, whose Close label shuts the form and records whether the databank
 * count changed.
 */
#region Aspen DataPlus using directives
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
/////////////////////////////////////////////////////////////////////////////////
//  C# includes
/////////////////////////////////////////////////////////////////////////////////


#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedDatabanksWizardForm.
	/// </summary>
	public class ApedDatabanksWizardForm : System.Windows.Forms.Form, BelneLia.APED.Controls.IApedDatabaseObject
	{
		/// <summary>
		/// The four wizard buttons. buttonCancel's Text also holds the run state: "Cancel" while
		/// selections are made, "Report" or "Log file" once a progress page finishes, and "Close"
		/// on a report page. buttonCancel_Click and the Finish routes branch on these exact
		/// strings, so renaming a label changes the flow.
		/// </summary>
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		/// <summary>
		/// Host for every page control. Each page is added to its Controls at (0,0), and the
		/// non-clone pages are sized to its width and height.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxFrame;
		/// <summary>
		/// Sent, together with the import list, to the data conversion progress page each time
		/// ShowDataConversionProgressCtl runs.
		/// </summary>
		private string myUserPassword = "<user-password>";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		// IDatabaseObject members	
		IDatabank myDatabank;
		/// <summary>
		/// Database the wizard works on, supplied by the two-argument constructor. It stays null
		/// with the parameterless constructor, which skips databank counting both at start and on
		/// Close.
		/// </summary>
		IDatabase myDatabase;

		// IApedDatabaseObject members	
		IApedDatabank myApedDatabank;					
		/// <summary>
		/// Entry of myApedDatabases whose Name equals myDatabase.Alias. Pages read and write their
		/// selections on it, and the Finish routes test those selections before starting a run.
		/// </summary>
		IApedDatabase myApedDatabase;
		/// <summary>
		/// All aped databases handed to the constructor, kept only when that list is non-empty, and
		/// passed on to the clone pages.
		/// </summary>
		readonly SortedList myApedDatabases;

		// local members
		ApedWizardForm myWizardForm = ApedWizardForm.Databanks;
		/// <summary>
		/// Log file path copied from the import page when Finish starts a conversion, then given to
		/// both the progress page and the report page.
		/// </summary>
		string myLogFileName = CCommon.EmptyString;	
		/// <summary>
		/// Page counter: 0 is the first page, 1 the route's second page, and 2 the properties page
		/// of the clone-compounds route. Next adds one and Back subtracts one before the route
		/// method reads it.
		/// </summary>
		int myNext;
		/// <summary>
		/// Direction of the last move. Route methods hide the page being left only when the
		/// direction matches; for example, the first page is hidden only on Next.
		/// </summary>
		bool mybNext;
		bool mybBack;
		/// <summary>
		/// Set by the first page's radio buttons. While it is Unknown, Next does nothing.
		/// </summary>
		ApedNewDatabanksWizardType myNewDatabanksWizardType = ApedNewDatabanksWizardType.Unknown;
		
		// local data members
		ICollection myImportData;
		/// <summary>
		/// Import list from the import page. It is null until the page sends one, and
		/// FinishImportDataRoute will not start a conversion without it.
		/// </summary>
		ICollection myNewDatabanks;
		ICollection myNewCompounds;

		/// <summary>
		/// Change flags returned through the IApedDatabaseObject properties, so callers can read
		/// them after the form closes.
		/// </summary>
		bool mybDatabanksChanged = false;
		bool mybCompoundsChanged = false;
		bool mybDatabaseChanged = false;
		public event ApedClickEventHandler FinishClicked;

		 /// <summary>
		 /// Databank count taken at construction and compared with a fresh count when Close is
		 /// pressed. It stays 0 when there was no database or no databanks.
		 /// </summary>
		 int myOriginalDatabanks = 0;
		/// <summary>
		/// Last state of a report page's check box, as received by OnReportNewCompounds.
		/// </summary>
		bool mybCompoundsShown;
		/// <summary>
		/// True while the clone-compounds page's check box is on. The route then finishes directly
		/// from that page and skips the properties page.
		/// </summary>
		bool mybIdentifiers;
		/// <summary>
		/// State of the import page's check box. After a completed run it makes Cancel read "Log
		/// file" instead of "Report".
		/// </summary>
		bool mybLogFile;
		/// <summary>
		/// Set when a progress page reports failure, just before the form closes itself; callers
		/// read it through bAbort.
		/// </summary>
		bool mybAbort;
		/// <summary>
		/// Page controls. Each stays null until its Show method first creates it.
		/// </summary>
		private BelneLia.APED.Controls.ApedDatabanksFirstCtl apedDatabanksFirstCtl1;
		private BelneLia.APED.Controls.ApedImportDFMSFilesCtl apedImportDFMSFilesCtl1;
		private BelneLia.APED.Controls.ApedDataConversionProgressCtl apedDataConversionProgressCtl1;
		private BelneLia.APED.Controls.ApedDataConversionReportCtl apedDataConversionReportCtl1;
		private BelneLia.APED.Controls.ApedNewDatabanksCtl apedNewDatabanksCtl1;
		private BelneLia.APED.Controls.ApedCreateNewCompoundsCtl apedCreateNewCompoundsCtl1;
		private BelneLia.APED.Controls.ApedNewDatabanksProgressCtl apedNewDatabanksProgressCtl1;
		private BelneLia.APED.Controls.ApedNewDatabanksReportCtl apedNewDatabanksReportCtl1;
		private BelneLia.APED.Controls.ApedCloneDatabanksCtl apedCloneDatabanksCtl1;
		private BelneLia.APED.Controls.ApedCloneDatabanksProgressCtl apedCloneDatabanksProgressCtl1;
		private BelneLia.APED.Controls.ApedCloneDatabanksReportCtl apedCloneDatabanksReportCtl1;
		private BelneLia.APED.Controls.ApedCloneCompoundsCtl apedCloneCompoundsCtl1;
		private BelneLia.APED.Controls.ApedDatabankPropertiesCtl apedDatabankPropertiesCtl1;
		private BelneLia.APED.Controls.ApedCloneCompoundsProgressCtl apedCloneCompoundsProgressCtl1;
		private BelneLia.APED.Controls.ApedCloneCompoundsReportCtl apedCloneCompoundsReportCtl1;

		/// <summary>
		/// Form bounds taken right after InitializeComponent, before any resize.
		/// </summary>
		System.Drawing.Rectangle m_initBounds;
		System.Drawing.Rectangle m_prevBounds;
		/// <summary>
		/// Layout records for the form's direct child controls, keyed by control name.
		/// SortedList.Add throws on a duplicate key, so each direct child needs a distinct Name.
		/// </summary>
		SortedList m_Controls = new SortedList();

		/// <summary>
		/// Moves each recorded child by multiplying its stored X, Y, W and H by the given client
		/// width and height, truncating with the int cast. For example, an X of 0.25 with a width
		/// of 536 puts the left edge at 134. Page controls inside groupBoxFrame are not recorded
		/// here; each Show method resizes its own page.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if ((m_Controls != null) && (m_Controls.Count > 0))
			{
				foreach (IChildControl setting in m_Controls.Values)
				{
					Control ctrl = setting.Child;
					int newLeft = (int)(setting.X * width);
					int newTop = (int)(setting.Y * height);
					int newWidth = (int)(setting.W * width);
					int newHeight = (int)(setting.H * height);
					ctrl.SetBounds(newLeft, newTop, newWidth, newHeight);
				}
			}
			// Repaints once every recorded child has its new bounds.
			this.Refresh();
		}

		/// <summary>
		/// Builds the designer layout, picks the aped database whose name matches the database
		/// alias, records the starting databank count, and registers each direct child for
		/// proportional resizing. A null or empty apedDatabases leaves myApedDatabases and
		/// myApedDatabase null.
		/// </summary>
		public ApedDatabanksWizardForm(IDatabase database, SortedList apedDatabases)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// databases
			this.myDatabase = database;
			if (apedDatabases != null && apedDatabases.Count > 0)
			{
				myApedDatabases = apedDatabases;
				if (myDatabase != null)
				{
					IDatabankCollection databanks;
					// Scans every entry without stopping, so when several share the alias the last
					// match is kept.
					foreach (IApedDatabase aped in apedDatabases.Values)
					{ 
						if (aped.Name == myDatabase.Alias)
						{
							myApedDatabase = aped;
						}
					}
					// EnumerateDatabanks returns the collection through an out parameter; only its
					// count is kept.
					myDatabase.EnumerateDatabanks(out databanks);
					if (databanks != null)
					{
						if (((ICollection)databanks).Count > 0)
						{
							myOriginalDatabanks = ((ICollection)databanks).Count;
						}
					}					
				}
				// Clear the selection state carried on the aped database object so every page
				// starts empty. This runs whenever apedDatabases is non-empty and one entry matched
				// the alias.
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
					myApedDatabase.TargetDatabankName = CCommon.EmptyString;				
					myApedDatabase.TargetDatabank = null;	
					myApedDatabase.Creations = null;	
				}
			}
			
			// Captured after InitializeComponent so the bounds reflect the designer size.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			// Registers the designer's direct children: the frame and the four buttons. Pages
			// added later go into groupBoxFrame and are not registered.
			if ((this.Controls != null) && (this.Controls.Count > 0))
			{
				foreach(System.Windows.Forms.Control ctrl in this.Controls)
				{
				IChildControl setting = new ChildControl(this, ctrl);
				m_Controls.Add(ctrl.Name, setting);
				}
			}
		}

		/// <summary>
		/// Designer-compatible constructor. No database is set, so myApedDatabase stays null and
		/// databank counting is skipped. It sets ApedGlobal.bCheck to true, which the other
		/// constructor leaves unchanged.
		/// </summary>
		public ApedDatabanksWizardForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ApedGlobal.bCheck = true;

			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if ((this.Controls != null) && (this.Controls.Count > 0))
			{
				foreach(System.Windows.Forms.Control ctrl in this.Controls)
				{
				IChildControl setting = new ChildControl(this, ctrl);
				m_Controls.Add(ctrl.Name, setting);
				}
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedDatabanksWizardForm));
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
			this.groupBoxFrame.Size = new System.Drawing.Size(539, 300);
			this.groupBoxFrame.TabIndex = 0;
			this.groupBoxFrame.TabStop = false;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(440, 308);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
			// 
			// buttonFinish
			// 
			this.buttonFinish.Location = new System.Drawing.Point(342, 308);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(90, 25);
			this.buttonFinish.TabIndex = 2;
			this.buttonFinish.Text = "Finish";
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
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
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(154, 308);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(90, 25);
			this.buttonBack.TabIndex = 4;
			this.buttonBack.Text = "< Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
			// 
			// ApedDatabanksWizardForm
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
			this.Name = "ApedDatabanksWizardForm";
			this.Text = "Create New Databanks Wizard";
			this.Load += new System.EventHandler(this.ApedDatabanksWizardForm_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedDatabanksWizardForm_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedDatabanksWizardForm_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lays out the buttons and frame for the current client size, then shows the first page.
		/// </summary>
		private void ApedDatabanksWizardForm_Load(object sender, System.EventArgs e)
		{
			ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
			ShowFirstCtl();
		}

		private void ApedDatabanksWizardForm_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Repeats the load steps each time the form becomes visible. On a repeat, the first page
		/// already exists and is only re-enabled and reshown.
		/// </summary>
		private void ApedDatabanksWizardForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible == true)
				ApedDatabanksWizardForm_Load(sender, e);
		}

		/// <summary>
		/// Steps back one page on the current route. ShowFirstCtl disables Back on the first page,
		/// so the button cannot push myNext below zero. CloneDatabanks goes through
		/// ImportDataRoute, the same pages that ImportData uses.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			myNext--;
			mybBack = true;
			mybNext = false;

			switch (myNewDatabanksWizardType)
			{
				case ApedNewDatabanksWizardType.ImportData:					
					ImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.NewDatabanks:
					NewDatabanksRoute();
					break;
				case ApedNewDatabanksWizardType.CloneDatabanks:
					ImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.CloneCompounds:
					CloneCompoundsRoute();
					break;
			}
		}

		/// <summary>
		/// Back and Cancel set ApedGlobal.bCheck false; Next and Finish set it true. MouseEnter
		/// comes before a mouse click, so code that reads the flag during the click sees which kind
		/// of button was used. Keyboard activation raises no MouseEnter and leaves the last value
		/// in place.
		/// </summary>
		private void buttonBack_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// Until a wizard type is chosen on the first page, Next returns at once without
			// changing myNext.
			if (myNewDatabanksWizardType == ApedNewDatabanksWizardType.Unknown)
			{
				return;
			}
			myNext++;
			mybBack = false;
			mybNext = true;

			switch (myNewDatabanksWizardType)
			{
				case ApedNewDatabanksWizardType.ImportData:					
					ImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.NewDatabanks:
					NewDatabanksRoute();
					break;
				case ApedNewDatabanksWizardType.CloneDatabanks:
					ImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.CloneCompounds:
					CloneCompoundsRoute();
					break;
			}
		}

		private void buttonNext_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// Dispatches to the route's finish method. On a selection page this starts the progress
		/// page; after a run it shows the report.
		/// </summary>
		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			switch (myNewDatabanksWizardType)
			{
				case ApedNewDatabanksWizardType.ImportData:					
					FinishImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.NewDatabanks:
					FinishNewDatabanksRoute();
					break;
				case ApedNewDatabanksWizardType.CloneDatabanks:
					FinishImportDataRoute();
					break;
				case ApedNewDatabanksWizardType.CloneCompounds:
					FinishCloneCompoundsRoute();
					break;
			}
		}

		private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// After a completed run Cancel reads "Report" or "Log file". Pressing it runs the same
			// finish route, which then swaps the progress page for the report page.
			if (buttonCancel.Text == "Report" || buttonCancel.Text == "Log file")
			{
				switch (myNewDatabanksWizardType)
				{
					case ApedNewDatabanksWizardType.ImportData:					
						FinishImportDataRoute();
						break;
					case ApedNewDatabanksWizardType.NewDatabanks:
						FinishNewDatabanksRoute();
						break;
					case ApedNewDatabanksWizardType.CloneDatabanks:
						FinishImportDataRoute();
						break;
					case ApedNewDatabanksWizardType.CloneCompounds:
						FinishCloneCompoundsRoute();
						break;
				}
			}
			else if (buttonCancel.Text == "Cancel")
			{
				// All three navigation buttons are hidden only on progress pages, so in that case
				// Cancel stops the running progress thread instead of closing. The clone-compounds
				// progress page keeps Cancel visible, which makes this branch reachable there. The
				// import and new-databanks progress pages hide Cancel until they report.
				if (!buttonBack.Visible && !buttonNext.Visible && !buttonFinish.Visible)
				{
					switch (myNewDatabanksWizardType)
					{
						case ApedNewDatabanksWizardType.ImportData:
							apedDataConversionProgressCtl1.StopProgressThread();
							break;
						case ApedNewDatabanksWizardType.NewDatabanks:
							apedNewDatabanksProgressCtl1.StopProgressThread();
							break;
						case ApedNewDatabanksWizardType.CloneDatabanks:
							apedDataConversionProgressCtl1.StopProgressThread();
							break;
						case ApedNewDatabanksWizardType.CloneCompounds:
							apedCloneCompoundsProgressCtl1.StopProgressThread();
							break;
					}					
				}
				else
				{
					Close();
				}
			}
			else if (buttonCancel.Text == "Close")
			{
				// On a report page the label is "Close". The databanks are counted again: if 3
				// existed at start and 4 exist now, mybDatabanksChanged becomes true for callers
				// reading bDatabanksChanged.
				if (myDatabase != null)
				{
					IDatabankCollection databanks;
					myDatabase.EnumerateDatabanks(out databanks);
					if (databanks != null)
					{
						if (((ICollection)databanks).Count != myOriginalDatabanks)
						{
							mybDatabanksChanged = true;
						}
					}
				}
				Close();
			}			
		}

		private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void apedDatabanksFirstCtl1_RadioButtonClicked(object sender, object selectType)
		{
			// A null argument keeps the previously chosen type.
			if (selectType != null)
			{
				myNewDatabanksWizardType = (ApedNewDatabanksWizardType)selectType;
			}
		}

		private void apedImportDFMSFilesCtl1_DFMSDataSent(object sender, object selectType)
		{
			// Stores the list the import page sends. The SortedList cast throws
			// InvalidCastException for any other type, and null leaves the previous list in place.
			if (selectType != null)
			{
				SortedList importData = (SortedList)selectType;
				myImportData = importData;
			}
		}

		private void apedImportDFMSFilesCtl1_CheckedBoxClicked(object sender, ICollection checkedList)
		{
			// The page sends an ArrayList whose first element is the log file check box state.
			if (checkedList != null)
			{
				ArrayList array = (ArrayList)checkedList;		
				mybLogFile = (bool)array[0];
			}
		}

		/// <summary>
		/// Stores the new databank list and, when there is none, offers to close: OK closes the
		/// form, Cancel leaves the wizard on this page. A null argument keeps the previous list, so
		/// the warning appears only when nothing was ever sent or the stored list is empty.
		/// </summary>
		private void apedNewDatabanksCtl1_NewDatabanksSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				SortedList newDatabanks = (SortedList)selectType;
				myNewDatabanks = newDatabanks;
			}

			if (myNewDatabanks == null || myNewDatabanks.Count == 0)
			{
				DialogResult result = MessageBox.Show(this,
					"There are no new databanks defined." + "\n" + 
					"Select OK to close the wizard." + "\n" + 
					"Select Cancel to stay with the wizard to define new databanks.", 
					"Add New Databanks",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Cancel)
				{
				}
				else
				{
					Close();
				}
			}
		}

		private void apedCreateNewCompoundsCtl1_NewCompoundsSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				SortedList newCompounds = (SortedList)selectType;
				myNewCompounds = newCompounds;
			}
		}

		/// <summary>
		/// Completion handler shared by all progress pages. True shows Cancel again, labelled "Log
		/// file" when the import page's log option was on and "Report" otherwise, so the next click
		/// reaches the report page. False records the abort and closes the form. A null argument is
		/// ignored.
		/// </summary>
		private void OnProgressBarSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				bool complete = (bool)selectType;

				if (complete)
				{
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
					mybAbort = true;
					Close();
					return;
				}
			}
		}

		/// <summary>
		/// Shared by the new-databanks and clone-compounds report pages. The first list element
		/// sets both mybCompoundsShown and mybCompoundsChanged to the same value. It then clears
		/// one selection: SelectedCompounds for NewDatabanks, NewCompounds for CloneCompounds.
		/// Because it dereferences myApedDatabase, a matching aped database must exist.
		/// </summary>
		private void OnReportNewCompounds(object sender, ICollection checkedList)
		{
			if (checkedList != null)
			{
				ArrayList array = (ArrayList)checkedList;		
				mybCompoundsShown = (bool)array[0];
				if (mybCompoundsShown)
				{
					mybCompoundsChanged = true;
				}
				else
				{
					mybCompoundsChanged = false;
				}
				if (myNewDatabanksWizardType == ApedNewDatabanksWizardType.NewDatabanks)
				{
					myApedDatabase.SelectedCompounds = null;
				}
				else if (myNewDatabanksWizardType == ApedNewDatabanksWizardType.CloneCompounds)
				{
					myApedDatabase.NewCompounds = null;
				}
			}
		}

		/// <summary>
		/// With identifiers on, the run can finish from this page, so Next is disabled and Finish
		/// enabled. With identifiers off, the properties page is still needed and the two buttons
		/// swap.
		/// </summary>
		private void apedCloneCompoundsCtl1_CheckedBoxClicked(object sender, ICollection checkedList)
		{
			if (checkedList != null)
			{
				ArrayList array = (ArrayList)checkedList;		
				mybIdentifiers = (bool)array[0];
				if (mybIdentifiers == true)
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

		/// <summary>
		/// Two-step route: step 0 is the first page and step 1 the file import page. Any other
		/// myNext value changes nothing. CloneDatabanks also uses this route, and
		/// ShowImportDFMSFilesCtl then switches to the script file filter.
		/// </summary>
		private void ImportDataRoute()
		{
			if (myNext == 0)
			{
				if (mybBack)
				{
					HideImportDFMSFilesCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				if (mybNext)
				{
					HideFirstCtl();
				}
				ShowImportDFMSFilesCtl();
			}
		}

		/// <summary>
		/// Same two-step pattern, with the new databanks page as step 1.
		/// </summary>
		private void NewDatabanksRoute()
		{
			if (myNext == 0)
			{
				if (mybBack)
				{
					HideNewDatabanksCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				if (mybNext)
				{
					HideFirstCtl();
				}
				ShowNewDatabanksCtl();
			}
		}

		/// <summary>
		/// Same two-step pattern, with the clone databanks page as step 1.
		/// </summary>
		private void CloneDatabanksRoute()
		{
			if (myNext == 0)
			{
				if (mybBack)
				{
					HideCloneDatabanksCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				if (mybNext)
				{
					HideFirstCtl();
				}
				ShowCloneDatabanksCtl();
			}
		}

		/// <summary>
		/// Three-step route. Step 2, the properties page, is entered only when identifiers are off
		/// and at least one compound is selected.
		/// </summary>
		private void CloneCompoundsRoute()
		{
			if (myNext == 0)
			{
				if (mybBack)
				{
					HideCloneCompoundsCtl();
				}
				ShowFirstCtl();
			}
			else if (myNext == 1)
			{
				if (mybNext)
				{
					HideFirstCtl();
				}
 				ShowCloneCompoundsCtl();
			}
			else if (myNext == 2 && !mybIdentifiers)
			{
				// SelectedCompounds is cast to SortedList, so it must hold one when set.
				if (myApedDatabase.SelectedCompounds != null && ((SortedList)myApedDatabase.SelectedCompounds).Count > 0)
				{
					if (mybNext)
					{
						HideCloneCompoundsCtl();
					}
					ShowDatabankPropertiesCtl();
				}
				else 
				{
					// Reads SourceDatabase.Alias, so SourceDatabase must be set by the time Next
					// is pressed with nothing selected.
					string message = "There are no selected compounds from Database " + myApedDatabase.SourceDatabase.Alias.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + ". " + "\n" + 
							"Select OK to close the wizard." + "\n" + 
							"Select Cancel to stay with the wizard to select compounds.";
					DialogResult result = MessageBox.Show(this,
						message, 
						"Select Compounds",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					// Undoes the increment from buttonNext_Click so myNext matches the page still
					// shown, whichever button is chosen: Next moves it from 1 to 2, and this line
					// moves it back to 1.
					myNext -= 1;
					if (result == DialogResult.Cancel)
					{
					}
					else
					{
						Close();
					}
				}
			}			
		}

		/// <summary>
		/// Finish for import and clone databanks. With the label "Cancel" it needs an import list;
		/// it then sets GlobalControl.bAddData, takes the log name from the import page and swaps
		/// to the progress page. With "Report" or "Log file" it shows the report page; any other
		/// label closes the form.
		/// </summary>
		private void FinishImportDataRoute()
		{
			if (buttonCancel.Text == "Cancel")
			{
				if (myImportData != null)
				{
					GlobalControl.bAddData = true;
					// Read before the progress page is shown, because
					// ShowDataConversionProgressCtl forwards myLogFileName to it.
					myLogFileName = apedImportDFMSFilesCtl1.LogFileName;
					HideImportDFMSFilesCtl();
					ShowDataConversionProgressCtl();
				}
				else
				{
					DialogResult result = MessageBox.Show(this,
						"There are no data files imported." + "\n" + 
						"Select OK to close the wizard." + "\n" + 
						"Select Cancel to stay with the wizard to import data files.", 
						"Import data files",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Cancel)
					{
					}
					else
					{
						Close();
					}
				}
			}
			else if (buttonCancel.Text == "Report" || buttonCancel.Text == "Log file")
			{
				HideDataConversionProgressCtl();
				ShowDataConversionReportCtl();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// The start condition reads NewDatabanks on the shared aped database object, which the new
		/// databanks page received at creation. Only the "Report" label leads to the report page;
		/// "Log file" or "Close" falls to the last branch and closes the form.
		/// </summary>
		private void FinishNewDatabanksRoute()
		{
			if (buttonCancel.Text == "Cancel")
			{
				if (myApedDatabase.NewDatabanks != null)
				{
					HideNewDatabanksCtl();
					ShowNewDatabanksProgressCtl();
				}
				else
				{
					DialogResult result = MessageBox.Show(this,
						"There are no new databanks defined." + "\n" + 
						"Select OK to close the wizard." + "\n" + 
						"Select Cancel to stay with the wizard to define new databanks.", 
						"Add New Databanks",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Cancel)
					{
					}
					else
					{
						Close();
					}
				}
			}
			else if (buttonCancel.Text == "Report")
			{
				HideNewDatabanksProgressCtl();
				ShowNewDatabanksReportCtl();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Same pattern for cloning databanks. It requires SelectedDatabanks to be a non-empty
		/// ArrayList before the progress page starts.
		/// </summary>
		private void FinishCloneDatabanksRoute()
		{
			if (buttonCancel.Text == "Cancel")
			{
				if (myApedDatabase.SelectedDatabanks != null && ((ArrayList)myApedDatabase.SelectedDatabanks).Count > 0)
				{
					HideCloneDatabanksCtl();
					ShowCloneDatabanksProgressCtl();
				}
				else
				{
					DialogResult result = MessageBox.Show(this,
						"There are no databanks selected." + "\n" + 
						"Select OK to close the wizard." + "\n" + 
						"Select Cancel to stay with the wizard to make selection.", 
						"Select Databanks",
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Cancel)
					{
					}
					else
					{
						Close();
					}
				}
			}
			else if (buttonCancel.Text == "Report")
			{
				HideCloneDatabanksProgressCtl();
				ShowCloneDatabanksReportCtl();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// With identifiers on, Finish is pressed on the clone-compounds page, so selected
		/// compounds are required and that page is hidden. With identifiers off, Finish is pressed
		/// on the properties page and selected properties are required. Both warnings read
		/// SourceDatabase.Alias.
		/// </summary>
		private void FinishCloneCompoundsRoute()
		{
			if (buttonCancel.Text == "Cancel")
			{
				if (mybIdentifiers)
				{
					if (myApedDatabase.SelectedCompounds != null && ((SortedList)myApedDatabase.SelectedCompounds).Count > 0)
					{
						HideCloneCompoundsCtl();
						ShowCloneCompoundsProgressCtl();
					}
					else
					{
						DialogResult result = MessageBox.Show(this,
							"There are no selected compounds from Database " + myApedDatabase.SourceDatabase.Alias.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + ". " + "\n" + 
							"Select OK to close the wizard." + "\n" + 
							"Select Cancel to stay with the wizard to select compounds.", 
							"Select Compounds",
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button1);
						if (result == DialogResult.Cancel)
						{
						}
						else
						{
							Close();
						}
					}
				}
				else
				{
					if (myApedDatabase.SelectedProperties != null && ((ArrayList)myApedDatabase.SelectedProperties).Count > 0)
					{
						HideDatabankPropertiesCtl();
						ShowCloneCompoundsProgressCtl();
					}
					else
					{
						DialogResult result = MessageBox.Show(this,
							"There are no selected properties from Database " + myApedDatabase.SourceDatabase.Alias.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + ". " + "\n" + 
							"Select OK to close the wizard." + "\n" + 
							"Select Cancel to stay with the wizard to select properties.", 
							"Select Properties",
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button1);
						if (result == DialogResult.Cancel)
						{
						}
						else
						{
							Close();
						}
					}
				}
			}
			else if (buttonCancel.Text == "Report")
			{
				HideCloneCompoundsProgressCtl();
				ShowCloneCompoundsReportCtl();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Shows the first page with only Next enabled. The first call creates the page, wires its
		/// radio-button event and adds it to groupBoxFrame. Later calls re-enable and unhide the
		/// same instance, so its selection is kept.
		/// </summary>
		private void ShowFirstCtl()
		{
			buttonBack.Enabled = false;
			buttonNext.Enabled = true;
			buttonFinish.Enabled = false;

			if (apedDatabanksFirstCtl1 == null)
			{
				this.apedDatabanksFirstCtl1 = new BelneLia.APED.Controls.ApedDatabanksFirstCtl();
				this.apedDatabanksFirstCtl1.RadioButtonClicked += new BelneLia.APED.Controls.ApedSelectEventHandler(this.apedDatabanksFirstCtl1_RadioButtonClicked);
				this.apedDatabanksFirstCtl1.BackColor = System.Drawing.SystemColors.HighlightText;
				this.apedDatabanksFirstCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedDatabanksFirstCtl1.Name = "apedDatabanksFirstCtl1";
				this.apedDatabanksFirstCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);

				this.groupBoxFrame.Controls.Add(this.apedDatabanksFirstCtl1);
			}
			else
			{
				if (!apedDatabanksFirstCtl1.Enabled)
				{
					apedDatabanksFirstCtl1.Enabled = true;
				}
				if (!apedDatabanksFirstCtl1.Visible)
				{
					apedDatabanksFirstCtl1.Visible = true;
				}
			}
			apedDatabanksFirstCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			// Passes the list stored by EnableRadioButtons, which must be called before the form
			// loads; otherwise null is passed.
			apedDatabanksFirstCtl1.EnableRadioButtons(myRadioButtonsToEnableList);
			apedDatabanksFirstCtl1.Show();
		}

		/// <summary>
		/// Disables and hides instead of disposing, so Back can reshow the page with its state.
		/// Every Hide method follows this pattern.
		/// </summary>
		private void HideFirstCtl()
		{
			if (apedDatabanksFirstCtl1 != null)
			{
				apedDatabanksFirstCtl1.Enabled = false;
				apedDatabanksFirstCtl1.Visible = false;
			}		
		}

		/// <summary>
		/// Import page, with Back and Finish enabled. The filter and title depend on the first
		/// page's option and are reapplied on every show, so changing the route and returning
		/// updates the file dialog.
		/// </summary>
		private void ShowImportDFMSFilesCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			string filter = CCommon.EmptyString;
			string title = "Import DFMS/MMTBS files. Use Move Up/Down buttons to insure that the files are listed in the correct order:";
			if (apedDatabanksFirstCtl1.DatabanksOption == ApedNewDatabanksWizardType.ImportData)
			{
				if (GlobalControl.iNIST == 1)
				{
					// OpenFileDialog filter built from "description|pattern" pairs. The two NIST
					// entries are added only when GlobalControl.iNIST is 1.
					filter = "Aspen DFMS Files|*.inp" + "|Aspen MMTBS Files|*.dat" + "|Aspen List Files|*.lst" + "|DIPPR Access Database|*.mdb" + "|Aspen Molecular Structure Database|*.mdb" + "|NIST Database Files|*.xml" + "|NIST Database Zip File|*.zip";
				}
				else
				{
					filter = "Aspen DFMS Files|*.inp" + "|Aspen MMTBS Files|*.dat" + "|Aspen List Files|*.lst" + "|DIPPR Access Database|*.mdb" + "|Aspen Molecular Structure Database|*.mdb";
				}
			}
			else if (apedDatabanksFirstCtl1.DatabanksOption == ApedNewDatabanksWizardType.CloneDatabanks)
			{
				// CloneDatabanks gets a single script file filter and its own title. Any other
				// option keeps the empty filter and the default title.
				filter = "Aspen Properties Data Transfer Script File|*.aprdts";
				title = "Import Aspen Properties Data Transfer Script (APRDTS) file.";
			}

			if (apedImportDFMSFilesCtl1 == null)
			{
				this.apedImportDFMSFilesCtl1 = new BelneLia.APED.Controls.ApedImportDFMSFilesCtl();
				this.apedImportDFMSFilesCtl1.DFMSDataSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.apedImportDFMSFilesCtl1_DFMSDataSent);
				this.apedImportDFMSFilesCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.apedImportDFMSFilesCtl1_CheckedBoxClicked);
				this.apedImportDFMSFilesCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedImportDFMSFilesCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedImportDFMSFilesCtl1.Name = "apedImportDFMSFilesCtl1";
				this.apedImportDFMSFilesCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedImportDFMSFilesCtl1);
			}
			else
			{
				if (!apedImportDFMSFilesCtl1.Enabled)
				{
					apedImportDFMSFilesCtl1.Enabled = true;
				}
				if (!apedImportDFMSFilesCtl1.Visible)
				{
					apedImportDFMSFilesCtl1.Visible = true;
				}
			}
			apedImportDFMSFilesCtl1.SetFileDialogFilter(filter, title);
			apedImportDFMSFilesCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedImportDFMSFilesCtl1.Show();	
		}
		
		private void HideImportDFMSFilesCtl()
		{
			if (apedImportDFMSFilesCtl1 != null)
			{
				apedImportDFMSFilesCtl1.Enabled = false;
				apedImportDFMSFilesCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Hides all four buttons, Cancel included, until OnProgressBarSent shows Cancel again.
		/// </summary>
		private void ShowDataConversionProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Visible = false;

			if (apedDataConversionProgressCtl1 == null)
			{
				// The merge target is handed over only when this page is created, so
				// SetDatabankToMergeData must be called on this form before the first conversion.
				this.apedDataConversionProgressCtl1 = new BelneLia.APED.Controls.ApedDataConversionProgressCtl(myDatabase, myApedDatabase, false);
				this.apedDataConversionProgressCtl1.ProgressBarSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedDataConversionProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedDataConversionProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedDataConversionProgressCtl1.Name = "apedDataConversionProgressCtl1";
				this.apedDataConversionProgressCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				
				//*** Merging *** 
				apedDataConversionProgressCtl1.SetDatabankToMergeData(myMergeToDbank);
				//*** Merging ***

				this.groupBoxFrame.Controls.Add(this.apedDataConversionProgressCtl1);
			}
			else
			{
				if (!apedDataConversionProgressCtl1.Enabled)
				{
					apedDataConversionProgressCtl1.Enabled = true;
				}
				if (!apedDataConversionProgressCtl1.Visible)
				{
					apedDataConversionProgressCtl1.Visible = true;
				}
			}
			apedDataConversionProgressCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			// Import data, password and log name are sent before StartProgressBar, so the run
			// starts with them. They are sent again on each show.
			apedDataConversionProgressCtl1.SendImportData(myUserPassword, myImportData);
			apedDataConversionProgressCtl1.SendLogFileName(myLogFileName);
			apedDataConversionProgressCtl1.Show();
			apedDataConversionProgressCtl1.StartProgressBar();
		}

		private void HideDataConversionProgressCtl()
		{
			if (apedDataConversionProgressCtl1 != null)
			{
				apedDataConversionProgressCtl1.Enabled = false;
				apedDataConversionProgressCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Report page. Cancel becomes "Close", so its next click counts the databanks and closes
		/// the form.
		/// </summary>
		private void ShowDataConversionReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Text = "Close";

			if (apedDataConversionReportCtl1 == null)
			{
				this.apedDataConversionReportCtl1 = new BelneLia.APED.Controls.ApedDataConversionReportCtl(myDatabase, myApedDatabase);
				this.apedDataConversionReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedDataConversionReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedDataConversionReportCtl1.Name = "apedDataConversionReportCtl1";
				this.apedDataConversionReportCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedDataConversionReportCtl1);
			}
			else
			{
				if (!apedDataConversionReportCtl1.Enabled)
				{
					apedDataConversionReportCtl1.Enabled = true;
				}
				if (!apedDataConversionReportCtl1.Visible)
				{
					apedDataConversionReportCtl1.Visible = true;
				}
			}
			apedDataConversionReportCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedDataConversionReportCtl1.SendLogFileName(myLogFileName);
			apedDataConversionReportCtl1.Show();
		}

		/// <summary>
		/// The new databanks page receives myApedDatabase at creation and reports its list through
		/// NewDatabanksSent.
		/// </summary>
		private void ShowNewDatabanksCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (apedNewDatabanksCtl1 == null)
			{
				this.apedNewDatabanksCtl1 = new BelneLia.APED.Controls.ApedNewDatabanksCtl(myApedDatabase);
				this.apedNewDatabanksCtl1.NewDatabanksSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.apedNewDatabanksCtl1_NewDatabanksSent);
				this.apedNewDatabanksCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedNewDatabanksCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedNewDatabanksCtl1.Name = "apedNewDatabanksCtl1";
				this.apedNewDatabanksCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedNewDatabanksCtl1);
			}
			else
			{
				if (!apedNewDatabanksCtl1.Enabled)
				{
					apedNewDatabanksCtl1.Enabled = true;
				}									
				if (!apedNewDatabanksCtl1.Visible)
				{
					apedNewDatabanksCtl1.Visible = true;
				}									
			}
			apedNewDatabanksCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedNewDatabanksCtl1.Show();	
		}

		private void HideNewDatabanksCtl()
		{
			if (apedNewDatabanksCtl1 != null)
			{
				apedNewDatabanksCtl1.Enabled = false;
				apedNewDatabanksCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Hides the navigation buttons but leaves Cancel as it was. The page is built from
		/// myWizardForm, myDatabank and myApedDatabase.
		/// </summary>
		private void ShowCreateNewCompoundsCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;

			if (apedCreateNewCompoundsCtl1 == null)
			{
				this.apedCreateNewCompoundsCtl1 = new BelneLia.APED.Controls.ApedCreateNewCompoundsCtl(myWizardForm, myDatabank, myApedDatabase);
				this.apedCreateNewCompoundsCtl1.NewCompoundsSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.apedCreateNewCompoundsCtl1_NewCompoundsSent);
				this.apedCreateNewCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCreateNewCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCreateNewCompoundsCtl1.Name = "apedCreateNewCompoundsCtl1";
				this.apedCreateNewCompoundsCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedCreateNewCompoundsCtl1);
			}
			else
			{
				if (!apedCreateNewCompoundsCtl1.Enabled)
				{
					apedCreateNewCompoundsCtl1.Enabled = true;
				}																			
				if (!apedCreateNewCompoundsCtl1.Visible)
				{
					apedCreateNewCompoundsCtl1.Visible = true;
				}									
			}
			apedCreateNewCompoundsCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedCreateNewCompoundsCtl1.Show();	
		}

		private void HideCreateNewCompoundsCtl()
		{
			if (apedCreateNewCompoundsCtl1 != null)
			{
				apedCreateNewCompoundsCtl1.Enabled = false;
				apedCreateNewCompoundsCtl1.Visible = false;
			}		
		}

		/// <summary>
		/// Hides Cancel as well, like the conversion progress page. Completion is reported through
		/// OnProgressBarSent.
		/// </summary>
		private void ShowNewDatabanksProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Visible = false;

			if (apedNewDatabanksProgressCtl1 == null)
			{
				this.apedNewDatabanksProgressCtl1 = new BelneLia.APED.Controls.ApedNewDatabanksProgressCtl(myDatabase, myApedDatabase);
				this.apedNewDatabanksProgressCtl1.ProgressBarSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedNewDatabanksProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedNewDatabanksProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedNewDatabanksProgressCtl1.Name = "apedNewDatabanksProgressCtl1";
				this.apedNewDatabanksProgressCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedNewDatabanksProgressCtl1);
			}
			else
			{
				if (!apedNewDatabanksProgressCtl1.Enabled)
				{
					apedNewDatabanksProgressCtl1.Enabled = true;
				}									
				if (!apedNewDatabanksProgressCtl1.Visible)
				{
					apedNewDatabanksProgressCtl1.Visible = true;
				}									
			}
			apedNewDatabanksProgressCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedNewDatabanksProgressCtl1.Show();
			apedNewDatabanksProgressCtl1.StartProgressBar();
		}

		private void HideNewDatabanksProgressCtl()
		{
			if (apedNewDatabanksProgressCtl1 != null)
			{
				apedNewDatabanksProgressCtl1.Enabled = false;
				apedNewDatabanksProgressCtl1.Visible = false;
			}
		}

		private void ShowNewDatabanksReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Text = "Close";

			if (apedNewDatabanksReportCtl1 == null)
			{
				this.apedNewDatabanksReportCtl1 = new BelneLia.APED.Controls.ApedNewDatabanksReportCtl(myDatabase, myApedDatabase);
				// OnReportNewCompounds receives this page's check box and clears SelectedCompounds
				// on this route.
				this.apedNewDatabanksReportCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.OnReportNewCompounds);
				this.apedNewDatabanksReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedNewDatabanksReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedNewDatabanksReportCtl1.Name = "apedNewDatabanksReportCtl1";
				this.apedNewDatabanksReportCtl1.Size = new System.Drawing.Size(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
				this.groupBoxFrame.Controls.Add(this.apedNewDatabanksReportCtl1);
			}
			else
			{
				if (!apedNewDatabanksReportCtl1.Enabled)
				{
					apedNewDatabanksReportCtl1.Enabled = true;
				}									
				if (!apedNewDatabanksReportCtl1.Visible)
				{
					apedNewDatabanksReportCtl1.Visible = true;
				}									
			}
			apedNewDatabanksReportCtl1.ResizeAllControls(this.groupBoxFrame.Width, this.groupBoxFrame.Height);
			apedNewDatabanksReportCtl1.Show();
		}

		/// <summary>
		/// Clone pages use a fixed 470 by 300 size and are not passed through ResizeAllControls,
		/// unlike the pages sized from groupBoxFrame.
		/// </summary>
		private void ShowCloneDatabanksCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (apedCloneDatabanksCtl1 == null)
			{
				this.apedCloneDatabanksCtl1 = new BelneLia.APED.Controls.ApedCloneDatabanksCtl(myDatabase, myApedDatabase, myApedDatabases);
				this.apedCloneDatabanksCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneDatabanksCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneDatabanksCtl1.Name = "apedCloneDatabanksCtl1";
				this.apedCloneDatabanksCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksCtl1);
			}
			else
			{
				if (!apedCloneDatabanksCtl1.Enabled)
				{
					apedCloneDatabanksCtl1.Enabled = true;
				}									
				if (!apedCloneDatabanksCtl1.Visible)
				{
					apedCloneDatabanksCtl1.Visible = true;
				}									
			}
			apedCloneDatabanksCtl1.Show();	
		}

		private void HideCloneDatabanksCtl()
		{
			if (apedCloneDatabanksCtl1 != null)
			{
				apedCloneDatabanksCtl1.Enabled = false;
				apedCloneDatabanksCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Hides only the three navigation buttons, leaving Cancel in its current state.
		/// </summary>
		private void ShowCloneDatabanksProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;

			if (apedCloneDatabanksProgressCtl1 == null)
			{
				this.apedCloneDatabanksProgressCtl1 = new BelneLia.APED.Controls.ApedCloneDatabanksProgressCtl(myDatabase, myApedDatabase);
				this.apedCloneDatabanksProgressCtl1.ProgressBarSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedCloneDatabanksProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneDatabanksProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneDatabanksProgressCtl1.Name = "apedCloneDatabanksProgressCtl1";
				this.apedCloneDatabanksProgressCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksProgressCtl1);
			}
			else
			{
				if (!apedCloneDatabanksProgressCtl1.Enabled)
				{
					apedCloneDatabanksProgressCtl1.Enabled = true;
				}									
				if (!apedCloneDatabanksProgressCtl1.Visible)
				{
					apedCloneDatabanksProgressCtl1.Visible = true;
				}									
			}
			apedCloneDatabanksProgressCtl1.Show();
			apedCloneDatabanksProgressCtl1.StartProgressBar();
		}

		private void HideCloneDatabanksProgressCtl()
		{
			if (apedCloneDatabanksProgressCtl1 != null)
			{
				apedCloneDatabanksProgressCtl1.Enabled = false;
				apedCloneDatabanksProgressCtl1.Visible = false;
			}
		}

		private void ShowCloneDatabanksReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Text = "Close";

			if (apedCloneDatabanksReportCtl1 == null)
			{
				this.apedCloneDatabanksReportCtl1 = new BelneLia.APED.Controls.ApedCloneDatabanksReportCtl(myDatabase, myApedDatabase);
				this.apedCloneDatabanksReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneDatabanksReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneDatabanksReportCtl1.Name = "apedCloneDatabanksReportCtl1";
				this.apedCloneDatabanksReportCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneDatabanksReportCtl1);
			}
			else
			{
				if (!apedCloneDatabanksReportCtl1.Enabled)
				{
					apedCloneDatabanksReportCtl1.Enabled = true;
				}									
				if (!apedCloneDatabanksReportCtl1.Visible)
				{
					apedCloneDatabanksReportCtl1.Visible = true;
				}									
			}
			apedCloneDatabanksReportCtl1.Show();
		}

		private void ShowCloneCompoundsCtl()
		{
			buttonBack.Enabled = true;
			// Sets Next and Finish from mybIdentifiers, so returning to the page matches its check
			// box.
			buttonNext.Enabled = !mybIdentifiers;
			buttonFinish.Enabled = mybIdentifiers;

			if (apedCloneCompoundsCtl1 == null)
			{
				// Built with the current databank, database, aped databank, aped database and the
				// full aped database list.
				this.apedCloneCompoundsCtl1 = new BelneLia.APED.Controls.ApedCloneCompoundsCtl(myDatabank, myDatabase, myApedDatabank, myApedDatabase, myApedDatabases);
				this.apedCloneCompoundsCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.apedCloneCompoundsCtl1_CheckedBoxClicked);
				this.apedCloneCompoundsCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsCtl1.Name = "apedCloneCompoundsCtl1";
				this.apedCloneCompoundsCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsCtl1);
			}
			else
			{
				if (!apedCloneCompoundsCtl1.Enabled)
				{
					apedCloneCompoundsCtl1.Enabled = true;
				}										
				if (!apedCloneCompoundsCtl1.Visible)
				{
					apedCloneCompoundsCtl1.Visible = true;
				}								
			}
			apedCloneCompoundsCtl1.Show();	
		}

		private void HideCloneCompoundsCtl()
		{
			if (apedCloneCompoundsCtl1 != null)
			{
				apedCloneCompoundsCtl1.Enabled = false;
				apedCloneCompoundsCtl1.Visible = false;
			}		
		}		

		/// <summary>
		/// Properties page, reached as step 2. Finish here runs the properties branch of
		/// FinishCloneCompoundsRoute.
		/// </summary>
		private void ShowDatabankPropertiesCtl()
		{
			buttonBack.Enabled = true;
			buttonNext.Enabled = false;
			buttonFinish.Enabled = true;

			if (apedDatabankPropertiesCtl1 == null)
			{
				this.apedDatabankPropertiesCtl1 = new BelneLia.APED.Controls.ApedDatabankPropertiesCtl(myApedDatabase);
				this.apedDatabankPropertiesCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedDatabankPropertiesCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedDatabankPropertiesCtl1.Name = "apedDatabankPropertiesCtl1";
				this.apedDatabankPropertiesCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedDatabankPropertiesCtl1);
			}
			else
			{
				if (!apedDatabankPropertiesCtl1.Enabled)
				{
					apedDatabankPropertiesCtl1.Enabled = true;
				}									
				if (!apedDatabankPropertiesCtl1.Visible)
				{
					apedDatabankPropertiesCtl1.Visible = true;
				}									
			}
			apedDatabankPropertiesCtl1.Show();	
		}

		private void HideDatabankPropertiesCtl()
		{
			if (apedDatabankPropertiesCtl1 != null)
			{
				apedDatabankPropertiesCtl1.Enabled = false;
				apedDatabankPropertiesCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Leaves Cancel visible, so buttonCancel_Click can stop this page's progress thread.
		/// </summary>
		private void ShowCloneCompoundsProgressCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;

			if (apedCloneCompoundsProgressCtl1 == null)
			{
				this.apedCloneCompoundsProgressCtl1 = new BelneLia.APED.Controls.ApedCloneCompoundsProgressCtl(myDatabase, myApedDatabase);
				this.apedCloneCompoundsProgressCtl1.ProgressBarSent += new BelneLia.APED.Controls.ApedSelectEventHandler(this.OnProgressBarSent);
				this.apedCloneCompoundsProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsProgressCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsProgressCtl1.Name = "apedCloneCompoundsProgressCtl1";
				this.apedCloneCompoundsProgressCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsProgressCtl1);
			}
			else
			{
				if (!apedCloneCompoundsProgressCtl1.Enabled)
				{
					apedCloneCompoundsProgressCtl1.Enabled = true;
				}									
				if (!apedCloneCompoundsProgressCtl1.Visible)
				{
					apedCloneCompoundsProgressCtl1.Visible = true;
				}									
			}
			apedCloneCompoundsProgressCtl1.Show();
			apedCloneCompoundsProgressCtl1.StartProgressBar();
		}

		private void HideCloneCompoundsProgressCtl()
		{
			if (apedCloneCompoundsProgressCtl1 != null)
			{
				apedCloneCompoundsProgressCtl1.Enabled = false;
				apedCloneCompoundsProgressCtl1.Visible = false;
			}
		}

		private void ShowCloneCompoundsReportCtl()
		{
			buttonBack.Visible = false;
			buttonNext.Visible = false;
			buttonFinish.Visible = false;
			buttonCancel.Text = "Close";

			if (apedCloneCompoundsReportCtl1 == null)
			{
				// OnReportNewCompounds receives this page's check box and clears NewCompounds on
				// this route.
				this.apedCloneCompoundsReportCtl1 = new BelneLia.APED.Controls.ApedCloneCompoundsReportCtl(myDatabase, myApedDatabase);
				this.apedCloneCompoundsReportCtl1.CheckedBoxClicked += new ApedCheckEventHandler(this.OnReportNewCompounds);
				this.apedCloneCompoundsReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				this.apedCloneCompoundsReportCtl1.Location = new System.Drawing.Point(0, 0);
				this.apedCloneCompoundsReportCtl1.Name = "apedCloneCompoundsReportCtl1";
				this.apedCloneCompoundsReportCtl1.Size = new System.Drawing.Size(470, 300);
				this.groupBoxFrame.Controls.Add(this.apedCloneCompoundsReportCtl1);
			}
			else
			{
				if (!apedCloneCompoundsReportCtl1.Enabled)
				{
					apedCloneCompoundsReportCtl1.Enabled = true;
				}									
				if (!apedCloneCompoundsReportCtl1.Visible)
				{
					apedCloneCompoundsReportCtl1.Visible = true;
				}									
			}
			apedCloneCompoundsReportCtl1.Show();
		}

		/// <summary>
		/// True after a progress page reported failure and the form closed itself.
		/// </summary>
		public bool bAbort
		{
			get {return mybAbort;}
		}

		//*** Merging ***
		IDatabank myMergeToDbank;

		/// <summary>
		/// Stored for the conversion progress page, which receives it only when first created.
		/// </summary>
		public void SetDatabankToMergeData ( IDatabank MergeToThisDbank )
		{
			myMergeToDbank = MergeToThisDbank;
		}
		//*** Merging ***

		//*** User and Expert modes ***
		ArrayList myRadioButtonsToEnableList;

		/// <summary>
		/// Stored and passed to the first page each time ShowFirstCtl runs.
		/// </summary>
		public void EnableRadioButtons (System.Collections.ArrayList RadioButtonsToEnableList)
		{
			myRadioButtonsToEnableList = RadioButtonsToEnableList;
		}
        //*** User and Expert modes ***
        #region IApedDatabaseObject members
        public string DatabaseName
		{
			// Most IApedDatabaseObject members here return null and discard assigned values; only
			// the three change flags report state.
			get {return null;}
		}
		public string DatabaseAlias
		{
			get {return null;}
		}	
		public string DatabaseType
		{
			get {return null;}
		}
		public string UserName
		{
			get {return null;}
		}
		public string UserPassword
		{
			get {return null;}
			set {}
		}
		public string ServerName
		{
			get {return null;}
		}
		public IDatabase Database
		{
			get {return null;}
			set {}
		}
		public IApedDatabase ApedDatabase
		{
			get {return null;}
			set {}
		}
		public bool bDatabanksChanged
		{
			// The setter discards the value, so only the wizard itself changes the flag.
			get {return mybDatabanksChanged;}
			set {}
		}
		public bool bCompoundsChanged
		{
			get {return mybCompoundsChanged;}
			set {}
		}
		public bool bDatabaseChanged
		{
			get {return mybDatabaseChanged;}
			set {}
		}

        #endregion

    }
}
