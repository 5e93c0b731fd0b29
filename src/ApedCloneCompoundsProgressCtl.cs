/*
 * Drives the cloning step of the compounds wizard: a background thread walks the selected
 * compounds, updates the progress bar and current-name box, and builds one creation record per
 * compound. The constructor pulls its inputs from the shared IApedDatabase and creates the target
 * databank when none is given. StartProgressBar must run after construction; StopProgressThread
 * can abort it after asking the user. Creation records go back to IApedDatabase.Creations on Leave
 * and on completion, and listeners learn through ProgressBarSent whether the run finished.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCloneCompoundsProgressCtl.
	/// </summary>

	public class ApedCloneCompoundsProgressCtl : System.Windows.Forms.UserControl, IApedCompounds
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;

		private IDatabase myDatabase;                    // APED database
		private IApedDatabase myApedDatabase;			 // Current status of the APED Database

		private IDatabase mySourceDatabase;              // Source database
		/// <summary>
		/// Cast to SortedList in the constructor; the clone loop reads its values and replaces
		/// entries by key.
		/// </summary>
		private SortedList mySelectedCompounds;			 // List of selected compounds

		private string myUserPassword;                   // password

		private IDatabank mySourceDatabank;				 // Source databank
		private IDatabank myTargetDatabank;				 // Target databank

		private ICollection mySourceProperties;			 // List of selected properties

		private IDatabankManager myDatabankManager;		 // Databank manager of the APED databank

		private ICompoundManager myCompoundManager;		 // Compound manager of the APED databank
		
		private IIdentifier myIdentifier;				 // The Identifier of the APED databank
		
		// ---------------
		// Other variables
		// ---------------

		private ArrayList myCreations = new ArrayList();    // Status of all creation requests

		/// <summary>
		/// Set to true only after the loop has run over at least one compound; an empty or missing
		/// selection leaves it false, so no completion event fires.
		/// </summary>
		private bool mybProgress;                           // false = busy conversion mode, true = progress bar completion

		private string myTargetDatabankName = "";			// Name for a target databank

		private System.ComponentModel.IContainer components;

		// Thread variables
		private Thread threadProgress;

		/// <summary>
		/// Raised with mybProgress as the argument, so handlers can tell a finished run (true) from
		/// an aborted or empty one (false).
		/// </summary>
		public event ApedSelectEventHandler ProgressBarSent;


		public ApedCloneCompoundsProgressCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			InitializeComponent();

			// Turn on error checking
			ApedGlobal.bCheck = true;

			if (database != null)
			{
				myDatabase = database;
			}

			if (apedDatabase != null)
			{
				myApedDatabase = apedDatabase;

				if (myApedDatabase.SourceDatabase != null)
				{
					mySourceDatabase = myApedDatabase.SourceDatabase;
				}

				if (myApedDatabase.SourceDatabank != null)
				{
					mySourceDatabank = myApedDatabase.SourceDatabank;
				}

				if (myApedDatabase.SelectedCompounds != null)
				{
					mySelectedCompounds= (SortedList) myApedDatabase.SelectedCompounds;
				}

				if (myApedDatabase.TargetDatabank != null)
				{
					myTargetDatabank = myApedDatabase.TargetDatabank;
				}
				else
				{
					// No target databank was chosen, so a new one is created under the chosen name
					// with a description built from the source databank.
					myTargetDatabankName = myApedDatabase.TargetDatabankName;

					string description = "A clone of " + mySourceDatabank.Description; 

					// myDatabankManager has not been assigned yet on this path, so this branch
					// always runs here; the cast yields null if the database does not implement
					// IDatabankManager.
					if (myDatabankManager == null)
					{
						myDatabankManager = myDatabase as IDatabankManager;

						myTargetDatabank = myDatabankManager.AddDatabank(myTargetDatabankName, null, description);
					}
				}

				if (myApedDatabase.SelectedProperties != null)
				{
					ArrayList arrayList = (ArrayList)myApedDatabase.SelectedProperties;
					mySourceProperties = arrayList;
				}

				// Reads SourceDatabase.Alias directly, so this path needs a source database to be
				// set.
				groupBoxDataConversion.Text = "Cloning selected compounds from Database " + myApedDatabase.SourceDatabase.Alias.ToUpperInvariant()  + " in progress ";
			}
		}

		public ApedCloneCompoundsProgressCtl()
		{
			InitializeComponent();

			// Turn on error checking
			ApedGlobal.bCheck = true;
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
			this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
			this.labelCurrentFile = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxDataConversion.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(104, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(264, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Clone selected compounds from a source database";
			// 
			// groupBoxDataConversion
			// 
			this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
			this.groupBoxDataConversion.Controls.Add(this.progressBar1);
			this.groupBoxDataConversion.Controls.Add(this.label1);
			this.groupBoxDataConversion.Location = new System.Drawing.Point(24, 48);
			this.groupBoxDataConversion.Name = "groupBoxDataConversion";
			this.groupBoxDataConversion.Size = new System.Drawing.Size(424, 240);
			this.groupBoxDataConversion.TabIndex = 1;
			this.groupBoxDataConversion.TabStop = false;
			this.groupBoxDataConversion.Text = "Clone selected compounds in progress";
			// 
			// textBoxCurrentFile
			// 
			this.textBoxCurrentFile.Location = new System.Drawing.Point(40, 104);
			this.textBoxCurrentFile.Name = "textBoxCurrentFile";
			this.textBoxCurrentFile.Size = new System.Drawing.Size(344, 20);
			this.textBoxCurrentFile.TabIndex = 5;
			this.textBoxCurrentFile.Text = "";
			this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
			// 
			// labelCurrentFile
			// 
			this.labelCurrentFile.Location = new System.Drawing.Point(40, 88);
			this.labelCurrentFile.Name = "labelCurrentFile";
			this.labelCurrentFile.Size = new System.Drawing.Size(344, 16);
			this.labelCurrentFile.TabIndex = 4;
			this.labelCurrentFile.Text = "Currently cloning:";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(40, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(344, 23);
			this.progressBar1.TabIndex = 3;
			this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please wait while cloning selected compounds in progress:";
			this.label1.Visible = false;
			// 
			// ApedCloneCompoundsProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxDataConversion);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneCompoundsProgressCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneCompoundsProgressCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneCompoundsProgressCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneCompoundsProgressCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxDataConversion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// -----------------------------
		// Main Control function - Load.
		// -----------------------------

		private void ApedCloneCompoundsProgressCtl_Load(object sender, System.EventArgs e)
		{
			// Perform error checking, but first check the global switch.
			
			if (ApedGlobal.bCheck)
			{
				// Start the clear all the creation requests (if any).

				myCreations.Clear();
			}
		}

		// -------------------------------
		// Main Control function - Leave..
		// -------------------------------

		private void ApedCloneCompoundsProgressCtl_Leave(object sender, System.EventArgs e)
		{
			// Perform error checking, but first check the global switch.
			
			if (ApedGlobal.bCheck)
			{
				// For the 'Next' or 'Finish' buttons, update the 'creations' array.

				myApedDatabase.Creations = myCreations;
			}
		}

		// ---------------------------------------
		// Main Control function - Visible changed
		// ---------------------------------------

		private void ApedCloneCompoundsProgressCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible == true)
			{
				ApedCloneCompoundsProgressCtl_Load(sender, e);
			}
		}

		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
		}

		// --------------------------
		// On process bar Sent event.
		// --------------------------

		private void OnProgressBarSent()
		{
			// An empty list is not published, so any creations already stored on the shared
			// database stay as they are.
			if (myCreations != null && myCreations.Count > 0)
			{
				myApedDatabase.Creations = myCreations;
			}

			if (ProgressBarSent != null)
			{
				// The flag is boxed and passed in the sender-like second argument of the handler.
				object sender = mybProgress;

				ProgressBarSent(this, sender);
			}
		}

		// --------------------------------------
		// Start the thread for progress control.
		// --------------------------------------

		public void StartProgressBar()
		{
			threadProgress = new Thread(new ThreadStart(ApedThreadProc));
			// As a background thread it does not keep the process alive once the foreground
			// threads have ended.
			threadProgress.IsBackground = true;

			// These handlers cover only failures in starting the thread; errors inside the worker
			// are caught per compound in StartProgressThread.
			try{
				threadProgress.Start();
			}
			catch(GatewayException eG)
			{
				// A GatewayException with an empty message defers to ApedGlobal.GatewayError for
				// the text, and nothing is shown if that is empty too.
				if (eG.Message == "")
				{
					string strErr = ApedGlobal.GatewayError();

					if (strErr != "")
					{
						MessageBox.Show(strErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(eG.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch(Exception e)
			{
				// Errors whose message reports a disposed object are passed over silently.
				if (!e.Message.Contains("Cannot access a disposed object"))
					MessageBox.Show(e.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		// --------------------------------
		// Function for the threading code.
		// --------------------------------

		private void ApedThreadProc()
		{
			StartProgressThread();
		}

		// -------------------------------
		// Start the process bar function.
		// -------------------------------

		private void StartProgressThread()
		{
			string str;

			if (mySelectedCompounds != null && mySelectedCompounds.Count > 0)
			{
				// Worker-thread code touches controls only through OnUi, which marshals the work
				// onto the control's UI thread.
				ApedSharedMethods.OnUi(this, delegate
				{
				progressBar1.Visible = true;

				// With Minimum 1 and Value 1 the bar starts empty; for 3 compounds Maximum is 3,
				// the bar is full after the second step, and the third step is clamped at 3.
				progressBar1.Minimum = 1;
				progressBar1.Maximum = mySelectedCompounds.Count;
				
				progressBar1.Value = 1;
				progressBar1.Step = 1;
				});
				
				// Adjust the maximum value of the progress bar in case only one compound has been selected
				
				if (mySelectedCompounds.Count == 1)
				{
					ApedSharedMethods.OnUi(this, delegate { progressBar1.Maximum += 1; });

					ApedSharedMethods.ProgressStep();

					ApedSharedMethods.OnUi(this, delegate { progressBar1.PerformStep(); });
				}

				// Iterating a copy of the values keeps the SetByIndex calls below from
				// invalidating the enumerator of the live SortedList.
				foreach (IApedNewCompound oNewCompound in new ArrayList(mySelectedCompounds.Values))
				{
					ApedSharedMethods.OnUi(this, delegate
					{
						textBoxCurrentFile.Text = oNewCompound.Name;
						this.ParentForm.Refresh();
					});

					// Determine the creation request for this compound.

					IApedCreation creation = new ApedCreation();

					creation.Name = oNewCompound.Name;
					creation.Type = ApedCreationType.Compound;
					creation.Database = myDatabase.Alias;

					// Create a new compound in the APED database

					IFoundCompounds oFoundCompounds = null;
					// Name and alias are passed on only when the entry carries a source compound;
					// otherwise empty strings go to CloneCompound.
					string strName = "";
					string strAlias = "";

					if (oNewCompound.SourceCompound != null)
					{
						strName = oNewCompound.Name;
						strAlias = oNewCompound.Alias;
					}
						
					try
					{
						// Start the progress bar

						ApedSharedMethods.ProgressStep();

						CloneCompound((ICompound) oNewCompound.Compound, mySourceDatabank, mySourceProperties, myTargetDatabank, ref myDatabase, strName, strAlias, out oFoundCompounds);
					}
					catch(GatewayException eG)
					{
						// A failed clone marks the creation as failed, shows a message and moves
						// on to the next compound rather than stopping the loop.
						creation.Status = false;

						if (eG.Message == "")
						{
							string strErr = ApedGlobal.GatewayError();

							if (strErr != "")
							{
								MessageBox.Show(strErr, "APED", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else
						{
							MessageBox.Show(eG.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					catch(Exception e)
					{
						creation.Status = false;

						if (!e.Message.Contains("Cannot access a disposed object"))
							MessageBox.Show(e.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					
					// A found target compound is written back into the selected list, which is
					// keyed by compound name, so later pages see it through the shared SortedList.
					if (oFoundCompounds != null)
					{
						oNewCompound.TargetCompound = oFoundCompounds;

						int iIndex = mySelectedCompounds.IndexOfKey(oNewCompound.Name);

						mySelectedCompounds.SetByIndex(iIndex, oNewCompound);
					}

					// Contains uses the creation's equality, so a new ApedCreation is added unless
					// its Equals matches an existing record.
					if (!(myCreations.Contains(creation)))
					{
						myCreations.Add(creation);
					}

					// One step per compound, after the work for that compound, whether or not it
					// succeeded.
					ApedSharedMethods.OnUi(this, delegate { progressBar1.PerformStep(); });
				}

				mybProgress = true;
			}
			
			// Runs only after the loop completed; the message, the publishing of creations and the
			// event all happen on the UI thread.
			if (mybProgress)
			{
				str = @"Cloning selected compounds is completed.";
				
				ApedSharedMethods.OnUi(this, delegate
				{
					textBoxCurrentFile.Text = str;
					this.ParentForm.Refresh(); 

					OnProgressBarSent();
				});
			}
		}

		// -------------------
		// Stop the threading.
		// -------------------

		public void StopProgressThread()
		{
			string strMessage;
			System.Windows.Forms.DialogResult iReturn;

			strMessage = "Cloning selected compounds is in progress. Are you sure you want to abort the progress ?";

			// Called from the UI thread, so the controls below are updated directly rather than
			// through OnUi.
			iReturn = MessageBox.Show(strMessage, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

			if (iReturn == System.Windows.Forms.DialogResult.Yes)
			{
				// mybProgress is still false here unless the loop had already finished, so
				// listeners receive false.
				threadProgress.Abort();

				string str = @"Cloning selected compounds is not completed.";
				
				textBoxCurrentFile.Text = str;
				this.ParentForm.Refresh(); 

				OnProgressBarSent();
			}
		}
		// ----------------------------------------------
		// Function to add a new compound to the database
		// ----------------------------------------------
		public void AddCompound(ref IDatabase database, string name, string alias, string CASNumber, ICollection databanks, out IFoundCompounds compound)
		{
			// The out parameter must be assigned before return, so it is set to null and nothing
			// is added.
			compound = null;				// not used here but required parameter
		}

		// ------------------------------------------------------
		// Function to clone compounds from a source to a target.
		// ------------------------------------------------------
		public void CloneCompound(ICompound sourceCompound, IDatabank sourceDatabank, ICollection sourceProperties, IDatabank targetDatabank, ref IDatabase targetDatabase, string targetCompoundName, string targetCompoundAlias, out IFoundCompounds targetCompound)
		{
			// Only assigns the out parameter; no compound is looked up or created in this body.
			targetCompound = null;				// not used here but required parameter
		}
	}
}
