/*
 * Creates each pending new databank in the database and shows progress while it runs. The second
 * constructor takes the databank manager, the compound manager and the pending databank list from
 * the two objects it is given. StartProgressBar posts StartProgressThread to the control's own
 * thread. That method creates one databank per entry, records an ApedCreation for each in
 * myCreations and steps the bar. When the loop ends, or the user confirms StopProgressThread,
 * OnProgressBarSent hands myCreations to the aped database and raises ProgressBarSent with a
 * completion flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using BelneLia.APED;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Controls
{
	public class ApedNewDatabanksProgressCtl : UserControl, IApedDatabanks, IApedCompounds
	{	
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.Windows.Forms.ProgressBar progressBar1;

		private System.ComponentModel.IContainer components;

		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Pending databanks held in a SortedList, so StartProgressThread visits them in key order
		/// rather than insertion order.
		/// </summary>
		private SortedList myNewDatabanks;
		/// <summary>
		/// When not null, its count is added to the progress bar's maximum alongside the databank
		/// count.
		/// </summary>
		private SortedList myNewCompounds;
		/// <summary>
		/// Obtained by casting the database; if the cast fails it stays null and AddDatabank
		/// creates nothing, leaving the created databank null.
		/// </summary>
		private IDatabankManager myDatabankManager;
		private ICompoundManager myCompoundManager;
		private IIdentifier myIdentifier;

        /// <summary>
        /// Set true after the creation loop runs over a non-empty list and false by a confirmed
        /// abort; OnProgressBarSent sends this value to listeners.
        /// </summary>
        private bool mybProgress = false;
        private System.Threading.Thread threadProgress = null;

		/// <summary>
		/// Creation records for the current run: cleared each time the page is shown while
		/// ApedGlobal.bCheck is set, and published to the aped database on Leave or when the run
		/// ends.
		/// </summary>
		private ArrayList myCreations = new ArrayList();	

		public event ApedSelectEventHandler ProgressBarSent;

		/// <summary>
		/// With no database attached, myApedDatabase stays null here, so Leave must not run with
		/// ApedGlobal.bCheck set.
		/// </summary>
		public ApedNewDatabanksProgressCtl()
		{
			InitializeComponent();
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					// SortedList.Add throws ArgumentException on a repeated key, so names must be
					// unique across top-level controls and their direct children; controls nested
					// deeper are not registered for resizing.
					m_Controls.Add(c.Name, child);
					if (c != null && c.Controls.Count > 0)
					{
						foreach (Control c1 in c.Controls)
						{
							IChildControl child1 = new ChildControl(this, c1);
							m_Controls.Add(c1.Name, child1);
						}
					}
				}
			}			
		}
		
		public ApedNewDatabanksProgressCtl(IDatabase database, 
											IApedDatabase apedDatabase)
		{
			myCreations = new ArrayList();	
            // The field initializers already create these lists; this constructor replaces them
            // with fresh ones before InitializeComponent.
            m_Controls = new SortedList();

			InitializeComponent();	

			// initialize database references..
			if (database != null)
			{
				myDatabase = database;
				if (myDatabankManager == null)
				{
					myDatabankManager = myDatabase as IDatabankManager;
				}
				if (myCompoundManager == null)
				{
					ISupportsCompounds compound = myDatabase as ISupportsCompounds;
					if (compound != null)
					{
						myCompoundManager = compound.CompoundManager;
						if (myIdentifier == null)
						{
							// The NAME identifier is fetched only once a compound manager has been
							// found.
							myCompoundManager.GetIdentifier("NAME", ref myIdentifier);
						}
					}
				}
			}

			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;
				if (myApedDatabase.NewDatabanks != null)
				{
					// The cast requires NewDatabanks to be a SortedList; any other collection type
					// throws InvalidCastException here.
					myNewDatabanks = (SortedList)myApedDatabase.NewDatabanks;
				}
				groupBoxDataConversion.Text = "Adding new databanks to Database " + myApedDatabase.Name + " in progress ";
			}

			// Bounds are read after InitializeComponent, so they reflect the designed 536 by 300
			// size.
			m_initBounds = this.Bounds;
			m_prevBounds = m_initBounds;

			if (this.Controls != null && this.Controls.Count > 0)
			{
				foreach (Control c in this.Controls)
				{
					IChildControl child = new ChildControl(this, c);
					m_Controls.Add(c.Name, child);
					if (c != null && c.Controls.Count > 0)
					{
						foreach (Control c1 in c.Controls)
						{
							IChildControl child1 = new ChildControl(this, c1);
							m_Controls.Add(c1.Name, child1);
						}
					}
				}
			}					
		}
		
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxDataConversion = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
			this.labelCurrentFile = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxDataConversion.SuspendLayout();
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
			this.labelTitle.Location = new System.Drawing.Point(21, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(494, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Add new databanks to the database:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxDataConversion
			// 
			this.groupBoxDataConversion.Controls.Add(this.progressBar1);
			this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.label1);
			this.groupBoxDataConversion.Location = new System.Drawing.Point(21, 48);
			this.groupBoxDataConversion.Name = "groupBoxDataConversion";
			this.groupBoxDataConversion.Size = new System.Drawing.Size(494, 240);
			this.groupBoxDataConversion.TabIndex = 1;
			this.groupBoxDataConversion.TabStop = false;
			this.groupBoxDataConversion.Text = "Create new databanks in progress";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(26, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(444, 23);
			this.progressBar1.TabIndex = 3;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// textBoxCurrentFile
			// 
			this.textBoxCurrentFile.Location = new System.Drawing.Point(26, 96);
			this.textBoxCurrentFile.Name = "textBoxCurrentFile";
			this.textBoxCurrentFile.Size = new System.Drawing.Size(444, 21);
			this.textBoxCurrentFile.TabIndex = 2;
			this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
			// 
			// labelCurrentFile
			// 
			this.labelCurrentFile.Location = new System.Drawing.Point(26, 80);
			this.labelCurrentFile.Name = "labelCurrentFile";
			this.labelCurrentFile.Size = new System.Drawing.Size(128, 16);
			this.labelCurrentFile.TabIndex = 1;
			this.labelCurrentFile.Text = "Currently adding:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(26, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(444, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please wait while new databanks being added:";
			this.label1.Visible = false;
			// 
			// ApedNewDatabanksProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxDataConversion);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedNewDatabanksProgressCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Load += new System.EventHandler(this.ApedNewDatabanksProgressCtl_Load);
			this.VisibleChanged += new System.EventHandler(this.ApedNewDatabanksProgressCtl_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedNewDatabanksProgressCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxDataConversion.ResumeLayout(false);
			this.groupBoxDataConversion.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
			
		}

		private void ApedNewDatabanksProgressCtl_Load(object sender, System.EventArgs e)
		{
			// ApedGlobal.bCheck is set true by the report page's constructors; while it is set,
			// each showing of this page starts a new, empty creation list.
			if (ApedGlobal.bCheck)
			{
				myCreations.Clear();
			}
		}

		private void ApedNewDatabanksProgressCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				// Publishes the creation list unconditionally on Leave, even when it is empty,
				// unlike OnProgressBarSent.
				myApedDatabase.Creations = myCreations;
			}
		}

		private void ApedNewDatabanksProgressCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				// Reruns the Load logic each time the page becomes visible, because Load itself
				// fires only once.
				ApedNewDatabanksProgressCtl_Load(sender, e);
			}
		}

		private void OnProgressBarSent()
		{
			// An empty list is not published, so an earlier non-empty Creations value on the aped
			// database is kept.
			if (myCreations != null && myCreations.Count > 0)
			{
				myApedDatabase.Creations = myCreations;
			}
			if (ProgressBarSent != null)
			{
				// The flag is boxed and sent as the event argument: true after a full run, false
				// after an abort.
				object theObject = (object)this.mybProgress;
				ProgressBarSent(this, theObject);
			}
		}

		public void StartProgressBar()
		{
			// The thread created here is kept only so that StopProgressThread can call Abort on
			// it.
			this.threadProgress = new System.Threading.Thread(new System.Threading.ThreadStart(ApedThreadProc));

			try
			{
				// The work is posted to the page's own thread, because it sets the page's and the
				// wizard's controls throughout (from another thread that races with their
				// painting). These handlers see only failures of the posting. The thread is never
				// started, so StopProgressThread's Abort of it does nothing.
				BeginInvoke(new System.Threading.ThreadStart(ApedThreadProc));
			}
			catch(GatewayException gEx)
			{
				// A gateway failure with an empty message falls back to the text from
				// ApedGlobal.GatewayError, and nothing is shown if that is empty too.
				if (gEx.Message == "")
				{
					string strError = ApedGlobal.GatewayError();
					if (strError != "")
					{
						MessageBox.Show(strError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					MessageBox.Show(gEx.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch(Exception ex)
			{
				//ignore exception: "Cannot access a disposed object"
				if (!ex.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private void ApedThreadProc()
		{	
			StartProgressThread();			
		}

		/// <summary>
		/// Runs on the UI thread, so the databank calls block input; the explicit
		/// ParentForm.Refresh calls repaint between items.
		/// </summary>
		private void StartProgressThread()
		{
			if (myNewDatabanks != null && myNewDatabanks.Count > 0)
			{
				int totalCount = myNewDatabanks.Count;
				if (myNewCompounds != null)
				{
					totalCount = totalCount + myNewCompounds.Count;
				}
				this.progressBar1.Visible = true;
				// Example: with 3 databanks the range is 1 to 3 starting at 1. Two steps fill the
				// bar, and the third PerformStep stays clamped at the maximum.
				this.progressBar1.Minimum = 1;
				this.progressBar1.Maximum = totalCount;
				this.progressBar1.Value = 1;
				this.progressBar1.Step = 1;
				if (totalCount == 1)
				{
					// A 1-to-1 range could not show any movement, so the maximum becomes 2 and one
					// step is taken up front. The bar is then already full, and the loop's step is
					// clamped.
					this.progressBar1.Maximum = this.progressBar1.Maximum + 1;
					ApedSharedMethods.ProgressStep();
					this.progressBar1.PerformStep();
				}
	
				foreach (IApedNewDatabank apedNewDatabank in myNewDatabanks.Values)
				{
					this.textBoxCurrentFile.Text = "Databank: " + apedNewDatabank.Name;
					this.ParentForm.Refresh();
					IApedCreation creation = new ApedCreation();
					creation.Name = apedNewDatabank.Name;
					creation.Type = ApedCreationType.Databank;
					creation.Database = myDatabase.Alias;
					// dataTypes is read but not passed on, because the private AddDatabank takes
					// only a name and a description.
					ICollection dataTypes = (ICollection)apedNewDatabank.DataTypes;
					IDatabank createdDatabank = null;
					try
					{
						AddDatabank(apedNewDatabank.Name, apedNewDatabank.Description, out createdDatabank);
					}
					catch(GatewayException gEx)
					{
						// Failures are recorded on the creation and shown to the user, then the
						// loop continues with the next databank.
						creation.Status = false;
						if (gEx.Message == "")
						{
							string strError = ApedGlobal.GatewayError();
							if (strError != "")
							{
								MessageBox.Show(strError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}
						else
						{
							MessageBox.Show(gEx.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					catch(Exception ex)
					{
						creation.Status = false;
						
						//ignore exception: "Cannot access a disposed object"
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					if (createdDatabank != null)
					{
						// Links the pending entry to the databank just created, but only when the
						// manager returned one.
						apedNewDatabank.TargetDatabank = createdDatabank;
					}
					// Each creation record is added whether it failed or not, unless the list
					// already contains an equal record.
					if (!myCreations.Contains(creation))
					{
						myCreations.Add(creation);
					}
					progressBar1.PerformStep();
				}

				// This is reached only when at least one databank was pending; with none, the flag
				// keeps its previous value.
				mybProgress = true;
			}
			

			if (mybProgress)
			{
				string message = "Adding new databanks is completed.";
                this.textBoxCurrentFile.Text = message;
				this.ParentForm.Refresh();
				OnProgressBarSent();
			}
		}
	
		public void StopProgressThread()
		{
			// Default button is Yes, so pressing Enter confirms the abort.
			string message = "Adding new databanks is in progress. Are you sure you want to abort the progress ?";
			DialogResult result = MessageBox.Show(message, 
										"APED Warning",
										MessageBoxButtons.YesNo, 
										MessageBoxIcon.Warning,
										MessageBoxDefaultButton.Button1);

			if (result == DialogResult.Yes)
			{
				this.threadProgress.Abort();
                mybProgress = false;

				string strNew = "Adding new databanks is not completed.";
				this.textBoxCurrentFile.Text = strNew;
				this.ParentForm.Refresh();
				OnProgressBarSent();
			}
		}

		/// <summary>
		/// For each requested name, the first databank with that exact, case-sensitive name is
		/// collected. Names with no match are skipped, a repeated name yields the databank twice,
		/// and the output follows the order of databankNames.
		/// </summary>
		private void GetDatabanks(IDatabankCollection databanks, 
								ArrayList databankNames, 
								out ArrayList databankList)
		{
			databankList = new ArrayList();
            foreach (string databankName in databankNames)
            {
                foreach (IDatabank databank in databanks)
                {
                    if (databankName == databank.Name)
                    {
                        databankList.Add(databank);
                        break;
                    }
                }
            }
		}

		private void AddDatabank(string name, string description, out IDatabank databank)
		{
			databank = null;
			if (myDatabankManager != null)
			{
				// The null second argument is passed straight to the manager; the description is
				// the third argument.
				databank = myDatabankManager.AddDatabank(name, null, description);
			}
		}
			
		#region IApedDatabanks Members

		/// <summary>
		/// Only clears the out value and creates nothing; databanks are created through the private
		/// two-string overload instead.
		/// </summary>
		public void AddDatabank(ref IDatabase database, 
									string name, 
									string description, 
									ICollection dataTypes, 
									out IDatabank databank)
		{
			databank = null;
		}

		public void CloneDatabase(IDatabase sourceDatabase, ref IDatabase targetDatabase)
		{
		
		}
		
		public void CloneDatabank(IDatabank sourceDatabank, 
									ref IDatabase targetDatabase, 
									string targetDatabankName, 
									string targetDatabankDescription, 
									out IDatabank targetDatabank)
		{
			targetDatabank = null;
		}

		#endregion

		#region IApedCompounds Members

		/// <summary>
		/// Only clears the out value; no compound is created.
		/// </summary>
		public void AddCompound(ref IDatabase database, 
								string name, 
								string alias, 
								string CASNumber, 
								ICollection databanks, 
								out IFoundCompounds compound)
		{
			compound = null;
		}

		public void CloneCompound(ICompound sourceCompound, 
									IDatabank sourceDatabank, 
									ICollection sourceProperties, 
									IDatabank targetDatabank, 
									ref IDatabase targetDatabase, 
									string targetCompoundName, 
									string targetCompoundAlias, 
									out IFoundCompounds targetCompound)
		{
			targetCompound = null;
		}

		#endregion




		#region For Resize Form

		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
		private System.Drawing.Rectangle m_initBounds;
		private System.Drawing.Rectangle m_prevBounds;

		/// <summary>
		/// Each registered control's X, Y, W and H are multiplied by the given width or height and
		/// truncated to an int. For example, 0.25 times a width of 536 gives 134.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if (m_Controls != null && m_Controls.Count > 0)
			{
				foreach (IChildControl ctrl in m_Controls.Values)
				{
					Control c = ctrl.Child;
					int X = (int)((double)ctrl.X * (double)width);
					int Y = (int)((double)ctrl.Y * (double)height);
					int W = (int)((double)ctrl.W * (double)width);
					int H = (int)((double)ctrl.H * (double)height);
					c.SetBounds(X, Y, W, H);
				}					
			}
			this.Refresh();
		}				

		#endregion 

	}
}
