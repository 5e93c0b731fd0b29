/*
 * Runs a wizard that updates a properties database from a server by swapping step controls inside
 * groupBoxFrame: a target-database step, a source-database step, a progress step and a report
 * step. Back and Next move a step counter that UpdateRoute maps onto the first two steps, and
 * Finish hides the source step and starts the progress step. The progress control reports back
 * through ProgressBarSent, and from then on the Cancel button's caption serves as the wizard
 * state, switching between Cancel, Report and Close. Each step control is created on its first
 * visit, sized to the frame, and afterwards only re-enabled and re-shown.
 */
using System;
using System.Drawing;
using System.Collections;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedUpdateDatabaseForm.
	/// </summary>
	public class ApedUpdateDatabaseForm : System.Windows.Forms.Form, IApedDatabaseObject
	{
		#region Constants
		private const string DBTYPE_ORACLE = "Oracle";
		private const string DBTYPE_SQLSERVER = "SQL Server";
		#endregion

		#region Windows form control declarations
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBoxFrame;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		#endregion

		#region Component designer declarations
		private System.ComponentModel.Container components = null;
		#endregion

		#region Instance member variables
		/// <summary>
		/// Replaced in the Close branch of buttonCancel_Click when a reconnect succeeds.
		/// </summary>
		private IDatabase myDatabase = null;
		private IApedDatabase myApedDatabase = null;
		private ICollection myLocalServerNames = null;
		/// <summary>
		/// Holds the databank count seen at construction. It stays 0 when no database is given or
		/// when the enumeration returns null or an empty collection.
		/// </summary>
		private int myOriginalDatabanks = 0;
		private bool mybDatabanksChanged = false;
		private bool mybCompoundsChanged = false;
		private bool mybDatabaseChanged = false;
		/// <summary>
		/// Set only when the progress control reports an unfinished run; exposed through bAbort.
		/// </summary>
		private bool mybAbort = false;

		/// <summary>
		/// Step counter changed by Back and Next. UpdateRoute acts only on 0 (target step) and 1
		/// (source step), and the button enabling in the Show methods keeps the counter in that
		/// range.
		/// </summary>
		private int myNext = 0;
		/// <summary>
		/// These two flags record which button moved the counter, so UpdateRoute knows which step
		/// to hide.
		/// </summary>
		private bool mybNext = false;
		private bool mybBack = false;
		private ApedUpdateTargetDatabaseCtl apedUpdateTargetDatabaseCtl1;
		private ApedUpdateSourceDatabaseCtl apedUpdateSourceDatabaseCtl1;
		private ApedUpdateProgressCtl apedUpdateProgressCtl1;
		private ApedUpdateReportCtl apedUpdateReportCtl1;
		public event ApedClickEventHandler OKClicked;

		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;
				
		/// <summary>
		/// Places each control registered in m_Controls by multiplying its stored X, Y, W and H by
		/// the given width and height, so these values act as fractions of the size. For example,
		/// an X of 0.5 with a width of 536 puts the left edge at 268. Step controls added to
		/// groupBoxFrame later are not in m_Controls and are resized through their own
		/// ResizeAllControls calls.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null)
			{
				if(m_Controls.Count > 0)
				{
					foreach(IChildControl child in m_Controls.Values)
					{
						System.Windows.Forms.Control myChild = child.Child;
						int x = (int)(((float)child.X) * width);
						int y = (int)(((float)child.Y) * height);
						int w = (int)(((float)child.W) * width);
						int h = (int)(((float)child.H) * height);
						myChild.SetBounds(x, y, w, h);
					}
				}
			}
            this.Refresh();
		}

		private string LOCAL_SERVER = string.Empty;
        /// <summary>
        /// Keyed by control name; SortedList.Add throws on a duplicate key, so top-level controls
        /// need distinct names.
        /// </summary>
        private System.Collections.SortedList m_Controls = new SortedList();
		#endregion

		#region Constructors
		public ApedUpdateDatabaseForm(IDatabase database, IApedDatabase apedDatabase)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LOCAL_SERVER = GlobalControl.serverName;
			if(database != null)
			{
				myDatabase = database;
				IDatabankCollection iddc;
				// The databank collection comes back through the out parameter and is checked for
				// null before use.
				myDatabase.EnumerateDatabanks(out iddc);
				if(iddc != null)
				{
					if(iddc.Count > 0)
					{
						myOriginalDatabanks = iddc.Count;
					}
				}
			}
			if(apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
			}            
            m_initBounds = this.Bounds;  //records the intial coordinates for the width and the height     
            m_prevBounds = this.Bounds; //stores the new dimensions of the form

            // Registers the five top-level controls the designer added (the four buttons and
            // groupBoxFrame) so ResizeAllControls can scale them. This must follow
            // InitializeComponent, which creates them.
            if(this.Controls != null)
            {
                if(this.Controls.Count > 0)
                {
                    foreach(System.Windows.Forms.Control control in this.Controls)
                    {
                        ChildControl child = new ChildControl(this, control);
                        m_Controls.Add(control.Name, child);
                    }
                }
            }
		}

		/// <summary>
		/// Leaves myDatabase and myApedDatabase null, so the later steps receive null database
		/// objects.
		/// </summary>
		public ApedUpdateDatabaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LOCAL_SERVER = GlobalControl.serverName;
            m_initBounds = this.Bounds;  //records the intial coordinates for the width and the height     
            m_prevBounds = this.Bounds; //stores the new dimensions of the form

            if(this.Controls != null)
            {
                if(this.Controls.Count > 0)
                {
                    foreach(System.Windows.Forms.Control control in this.Controls)
                    {
                        ChildControl child = new ChildControl(this, control);
                        m_Controls.Add(control.Name, child);
                    }
                }
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedUpdateDatabaseForm));
			this.groupBoxFrame = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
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
			this.buttonCancel.Location = new System.Drawing.Point(440, 308);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(335, 308);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 25);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "Finish";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.MouseEnter += new System.EventHandler(this.buttonOK_MouseEnter);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(229, 308);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(90, 25);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.Text = "Next>";
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(143, 308);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(90, 25);
			this.buttonBack.TabIndex = 0;
			this.buttonBack.Text = "<Back";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			this.buttonBack.MouseEnter += new System.EventHandler(this.buttonBack_MouseEnter);
			// 
			// ApedUpdateDatabaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(536, 341);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonNext,
																		  this.buttonOK,
																		  this.buttonCancel,
																		  this.groupBoxFrame,
																		  this.buttonBack});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApedUpdateDatabaseForm";
			this.Text = "Update A Properties Database From Server Wizard";
			this.Load += new System.EventHandler(this.ApedUpdateDatabaseForm_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedUpdateDatabaseForm_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedUpdateDatabaseForm_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers
		private void ApedUpdateDatabaseForm_Load(object sender, System.EventArgs e)
		{
			// Scales the top-level controls to the client size before the first step is built at
			// groupBoxFrame's size.
			ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
			ShowTargetDatabaseCtl();
		}

		private void ApedUpdateDatabaseForm_Leave(object sender, System.EventArgs e)
		{
	
		}

		private void ApedUpdateDatabaseForm_VisibleChanged(object sender, System.EventArgs e)
		{
	
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			// Back is enabled only on step 1, so this returns the counter to 0.
			myNext--;
			mybBack = true;
			mybNext = false;
			UpdateRoute();
		}

		private void buttonBack_MouseEnter(object sender, System.EventArgs e)
		{
			// Sets a shared flag on ApedGlobal as the pointer enters a button: false for Back and
			// Cancel, true for Next and Finish.
			ApedGlobal.bCheck = false;			
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			myNext++;
			mybBack = false;
			mybNext = true;
			UpdateRoute();
		}

		private void buttonNext_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void buttonOK_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = true;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Finish is enabled only on the source step, so that step is the one hidden before the
			// progress step takes the frame.
			HideSourceDatabaseCtl();
			ShowUpdateProgressCtl();
		}

		private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The caption is the state: Cancel before the run, Report after a completed run, and
			// Close once the report is shown.
			if(buttonCancel.Text == "Report")
			{
				HideUpdateProgressCtl();
				ShowUpdateReportCtl();
			}
			else if(buttonCancel.Text == "Cancel")
			{
				// buttonOK is hidden from the progress step onward. With the caption still reading
				// Cancel, this branch then stops the progress thread rather than closing the form.
				if(!this.buttonOK.Visible)
				{
					apedUpdateProgressCtl1.StopProgressThread();
				}
				else
				{
					this.Close();
				}
			}
			else if(buttonCancel.Text == "Close")
			{
				// Reconnects to the database described by myApedDatabase only when its Creations
				// is non-null. On a successful SQL Server connection, myDatabase is replaced and
				// its databanks are enumerated again, though the returned collection is not kept.
				mybDatabaseChanged = true;
				if(myApedDatabase.Creations != null)
				{
					IDatabase sourceDatabase = null;
					UpdateDatabase(myApedDatabase.Name, myApedDatabase.UserName, myApedDatabase.Password, myApedDatabase.ServerType, myApedDatabase.ServerName, out sourceDatabase);
					if(sourceDatabase != null)
					{
						myDatabase = sourceDatabase;
						IDatabankCollection iddc;
						myDatabase.EnumerateDatabanks(out iddc);
					}
				}
				this.Close();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Handles ProgressBarSent, whose payload must be a boxed bool. True turns Cancel into a
		/// visible Report button; false marks the run aborted and closes the form. A null payload
		/// is ignored.
		/// </summary>
		private void OnProgressBarSent(object sender, object selectType)
		{
			if(selectType != null)
			{
				bool bCompleted = (bool)selectType;
				if(bCompleted)
				{
					this.buttonCancel.Visible = true;
					this.buttonCancel.Text = "Report";
					this.Refresh();
				}
				else
				{
					mybAbort = true;
					this.Close();					
				}
			}			
		}

		/// <summary>
		/// The step being left is hidden only when the matching flag is set: arriving at 0 via Back
		/// hides the source step, and arriving at 1 via Next hides the target step. Counter values
		/// other than 0 and 1 change nothing.
		/// </summary>
		private void UpdateRoute()
		{
			if(myNext==0)
			{
				if(mybBack)
				{
					HideSourceDatabaseCtl();
				}
				ShowTargetDatabaseCtl();
			}				
			else if(myNext==1)
			{
				if(mybNext)
				{
					HideTargetDatabaseCtl();
				}
				ShowSourceDatabaseCtl();
			}
		}

		private void ShowTargetDatabaseCtl()
		{
			this.buttonBack.Enabled = false;
			this.buttonNext.Enabled = true;
			this.buttonOK.Enabled = false;
			// Built once and kept in groupBoxFrame; later visits only restore Enabled and Visible,
			// so the same instance, with whatever state it holds, is shown again.
			if(apedUpdateTargetDatabaseCtl1 == null)
			{
				apedUpdateTargetDatabaseCtl1 = new ApedUpdateTargetDatabaseCtl(myApedDatabase);
				apedUpdateTargetDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
				System.Drawing.Point point1 = new System.Drawing.Point(0, 0);
				apedUpdateTargetDatabaseCtl1.Location = point1;
				apedUpdateTargetDatabaseCtl1.Name = "apedUpdateTargetDatabaseCtl1";
				System.Drawing.Size size1 = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				apedUpdateTargetDatabaseCtl1.Size = size1;
				this.groupBoxFrame.Controls.Add(apedUpdateTargetDatabaseCtl1);
			}
			else
			{
				if(!apedUpdateTargetDatabaseCtl1.Enabled)
				{
					apedUpdateTargetDatabaseCtl1.Enabled = true;
				}
				if(!apedUpdateTargetDatabaseCtl1.Visible)
				{
					apedUpdateTargetDatabaseCtl1.Visible = true;
				}				
			}
			apedUpdateTargetDatabaseCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
			apedUpdateTargetDatabaseCtl1.Show();
		}

		private void HideTargetDatabaseCtl()
		{
			if(apedUpdateTargetDatabaseCtl1 != null)
			{
				apedUpdateTargetDatabaseCtl1.Enabled = false;
				apedUpdateTargetDatabaseCtl1.Visible = false;
			}
		}

		private void ShowSourceDatabaseCtl()
		{
			this.buttonBack.Enabled = true;
			this.buttonNext.Enabled = false;
			this.buttonOK.Enabled = true;
			if(apedUpdateSourceDatabaseCtl1 == null)
			{
				// myLocalServerNames is handed on only here, on the first visit, so
				// LocalServerNames must be set before the first Next for it to reach this step.
				apedUpdateSourceDatabaseCtl1 = new ApedUpdateSourceDatabaseCtl(myLocalServerNames, myDatabase, myApedDatabase);
				apedUpdateSourceDatabaseCtl1.BackColor = System.Drawing.SystemColors.Control;
				System.Drawing.Point point1 = new System.Drawing.Point(0, 0);
				apedUpdateSourceDatabaseCtl1.Location = point1;
				apedUpdateSourceDatabaseCtl1.Name = "apedUpdateSourceDatabaseCtl1";
				System.Drawing.Size size1 = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				apedUpdateSourceDatabaseCtl1.Size = size1;
				this.groupBoxFrame.Controls.Add(apedUpdateSourceDatabaseCtl1);
			}
			else
			{
				if(!apedUpdateSourceDatabaseCtl1.Enabled)
				{
					apedUpdateSourceDatabaseCtl1.Enabled = true;
				}
				if(!apedUpdateSourceDatabaseCtl1.Visible)
				{
					apedUpdateSourceDatabaseCtl1.Visible = true;
				}				
			}
			apedUpdateSourceDatabaseCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
			apedUpdateSourceDatabaseCtl1.Show();
		}

		private void HideSourceDatabaseCtl()
		{
			if(apedUpdateSourceDatabaseCtl1 != null)
			{
				apedUpdateSourceDatabaseCtl1.Enabled = false;
				apedUpdateSourceDatabaseCtl1.Visible = false;
			}
		}

		private void ShowUpdateProgressCtl()
		{
			// All four buttons are hidden while the update runs; OnProgressBarSent shows Cancel
			// again, captioned Report, when the run completes.
			this.buttonBack.Visible = false;
			this.buttonNext.Visible = false;
			this.buttonOK.Visible = false;
			this.buttonCancel.Visible = false;
			if(apedUpdateProgressCtl1 == null)
			{
				apedUpdateProgressCtl1 = new ApedUpdateProgressCtl(myDatabase, myApedDatabase);
				// Subscribed only when the control is created, so repeated visits do not attach
				// the handler twice.
				apedUpdateProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(this.OnProgressBarSent);
				apedUpdateProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				System.Drawing.Point point1 = new System.Drawing.Point(0, 0);
				apedUpdateProgressCtl1.Location = point1;
				apedUpdateProgressCtl1.Name = "apedUpdateProgressCtl1";
				System.Drawing.Size size1 = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				apedUpdateProgressCtl1.Size = size1;
				this.groupBoxFrame.Controls.Add(apedUpdateProgressCtl1);
			}
			else
			{
				if(!apedUpdateProgressCtl1.Enabled)
				{
					apedUpdateProgressCtl1.Enabled = true;
				}
				if(!apedUpdateProgressCtl1.Visible)
				{
					apedUpdateProgressCtl1.Visible = true;
				}				
			}
			apedUpdateProgressCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
			apedUpdateProgressCtl1.Show();
			// Started on every show, not only on creation.
			apedUpdateProgressCtl1.StartProgressBar();
		}

		private void HideUpdateProgressCtl()
		{
			if(apedUpdateProgressCtl1 != null)
			{
				apedUpdateProgressCtl1.Enabled = false;
				apedUpdateProgressCtl1.Visible = false;
			}
		}

		private void ShowUpdateReportCtl()
		{			
			this.buttonBack.Visible = false;
			this.buttonNext.Visible = false;
			this.buttonOK.Visible = false;
			// The next Cancel click therefore takes the Close branch.
			this.buttonCancel.Text = "Close";
			if(apedUpdateReportCtl1 == null)
			{
				apedUpdateReportCtl1 = new ApedUpdateReportCtl(myDatabase, myApedDatabase);
				apedUpdateReportCtl1.BackColor = System.Drawing.SystemColors.Control;
				System.Drawing.Point point1 = new System.Drawing.Point(0, 0);
				apedUpdateReportCtl1.Location = point1;
				apedUpdateReportCtl1.Name = "apedUpdateReportCtl1";
				System.Drawing.Size size1 = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				apedUpdateReportCtl1.Size = size1;
				this.groupBoxFrame.Controls.Add(apedUpdateReportCtl1);
			}
			else
			{
				if(!apedUpdateReportCtl1.Enabled)
				{
					apedUpdateReportCtl1.Enabled = true;
				}
				if(!apedUpdateReportCtl1.Visible)
				{
					apedUpdateReportCtl1.Visible = true;
				}				
			}
			apedUpdateReportCtl1.ResizeAllControls(groupBoxFrame.Width, groupBoxFrame.Height);
			apedUpdateReportCtl1.Show();		
		}
		#endregion

		#region Properties

		public ICollection LocalServerNames
		{
			get
			{
				return myLocalServerNames;
			}
			set
			{
				myLocalServerNames = value;
			}
		}

		private void UpdateDatabase(string databaseName, string userName, string userPassword, string databaseType, string serverName, out IDatabase sourceDatabase)
		{
			sourceDatabase = null;
			// Only SQL Server is handled. Any other type, such as DBTYPE_ORACLE, leaves
			// sourceDatabase null, as does a failed Connect.
			if(databaseType == DBTYPE_SQLSERVER)
			{
				SqlServerDatabase sqlServerDatabase = new SqlServerDatabase();
				if(sqlServerDatabase.Connect(databaseName, serverName, userName, userPassword, databaseName))
				{
					sourceDatabase = sqlServerDatabase;
				}
			}
		}

		#region IApedDatabaseObject Members

		/// <summary>
		/// Of the IApedDatabaseObject members, only bAbort and bDatabaseChanged report form state;
		/// the others return null or false, and their setters do nothing.
		/// </summary>
		public bool bAbort
		{
			get
			{
				return mybAbort;
			}
		}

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
				;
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
				;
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
				;
			}
		}

		public bool bDatabanksChanged
		{
			get
			{
				return false;
			}
			set
			{
				;
			}
		}

		public bool bCompoundsChanged
		{
			get
			{
				return false;
			}
			set
			{
				;
			}
		}

		public bool bDatabaseChanged
		{
			get
			{
				// True once the Close branch of buttonCancel_Click has run, whether or not a
				// reconnect succeeded.
				return mybDatabaseChanged;
			}
			set
			{
				;
			}
		}

		#endregion
		#endregion
	}
}
