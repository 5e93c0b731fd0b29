/*
 * Runs the cloning of the selected databanks on a background thread and shows its progress in a
 * bar and a text box. The constructor takes the target database and the shared IApedDatabase, and
 * reads the source database and the selected databanks from it. StartProgressBar then starts the
 * worker, which builds one IApedCreation record per databank and steps the bar after each. When
 * the loop has run, or when StopProgressThread aborts it after the user confirms,
 * OnProgressBarSent copies the records into IApedDatabase.Creations and raises ProgressBarSent
 * with a flag saying whether the loop reached its end. While ApedGlobal.bCheck is true, Load also
 * clears the record list and Leave publishes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace BelneLia.APED.Controls
{
	public class ApedCloneDatabanksProgressCtl : System.Windows.Forms.UserControl, IApedDatabanks
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.ComponentModel.IContainer components;
 
		private IDatabase				myDatabase;
		private IApedDatabase			myApedDatabase;
		private IDatabase				mySourceDatabase;
		/// <summary>
		/// Entries are IApedNewDatabank. After a run over a non-empty selection, this list is
		/// replaced by a copy of myClonedDatabanks.
		/// </summary>
		private ArrayList				mySelectedDatabanks;
		/// <summary>
		/// Holds one IApedCreation per processed databank and is handed to the shared IApedDatabase
		/// as its Creations list.
		/// </summary>
		private ArrayList				myCreations = new ArrayList();
		private ArrayList				myClonedDatabanks = new ArrayList();
		private string					myUserPassword;
		/// <summary>
		/// Set true only after the clone loop ends over a non-empty selection. It is boxed and sent
		/// as the ProgressBarSent argument.
		/// </summary>
		private bool					mybProgress;
		private Thread					threadProgress;

		public event ApedSelectEventHandler	ProgressBarSent;
		
		/// <summary>
		/// Aped scheme clone databanks progress control constructor.
		/// </summary>
		public ApedCloneDatabanksProgressCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Static flag shared with other code. While it is true, Load clears the creation list
			// and Leave publishes it.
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
				if (myApedDatabase.SelectedDatabanks != null)
				{
					// The cast requires the shared object to hold an ArrayList. Any other
					// ICollection type throws InvalidCastException.
					mySelectedDatabanks = (ArrayList)myApedDatabase.SelectedDatabanks;
				}
				if (mySourceDatabase != null)
				{
					groupBoxDataConversion.Text = "Cloning selected databanks from Database " + mySourceDatabase.Alias.ToUpperInvariant() + " in progress ";
				}
			}
		}

		/// <summary>
		/// Aped scheme clone databanks progress control constructor.
		/// </summary>
		public ApedCloneDatabanksProgressCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ApedGlobal.bCheck = true;
		}

		/// <summary>
		/// Clean up any resources being used.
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
			this.labelTitle.Text = "Clone selected databanks from a source database:";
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
			this.groupBoxDataConversion.Text = "Clone selected databanks in progress";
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
			this.label1.Text = "Please wait while cloning selected databanks in progress:";
			this.label1.Visible = false;
			// 
			// ApedCloneDatabanksProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxDataConversion);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedCloneDatabanksProgressCtl";
			this.Size = new System.Drawing.Size(470, 300);
			this.VisibleChanged += new System.EventHandler(this.ApedCloneDatabanksProgressCtl_VisibleChanged);
			this.Load += new System.EventHandler(this.ApedCloneDatabanksProgressCtl_Load);
			this.Leave += new System.EventHandler(this.ApedCloneDatabanksProgressCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxDataConversion.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApedCloneDatabanksProgressCtl_Load(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				// Load reruns each time the control becomes visible, so earlier records are
				// dropped whenever this step is shown again.
				myCreations.Clear();
			}		
		}

		private void ApedCloneDatabanksProgressCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{
				// Leave publishes the list even when it is empty. OnProgressBarSent copies it only
				// when it is non-empty.
				myApedDatabase.Creations = myCreations;
			}		
		}

		private void ApedCloneDatabanksProgressCtl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				ApedCloneDatabanksProgressCtl_Load(sender, e);
			}
		}

		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Called from the worker's completion delegate or from StopProgressThread. The boxed
		/// mybProgress tells subscribers whether the clone loop reached its end.
		/// </summary>
		private void OnProgressBarSent()
		{
			if (myCreations != null && myCreations.Count > 0)
			{
				myApedDatabase.Creations = myCreations;
			}

			if (ProgressBarSent != null)
			{
				object o = mybProgress;
				ProgressBarSent(this, o);
			}
		}

		/// <summary>
		/// Call this after construction, once the selection is loaded. The worker is a background
		/// thread, so it does not keep the process alive on exit.
		/// </summary>
		public void StartProgressBar()
		{
			threadProgress = new Thread(new ThreadStart(ApedThreadProc));
			threadProgress.IsBackground = true;
		
			try
			{
				threadProgress.Start();
			}
			catch(GatewayException ex)
			{
				if (ex.Message == "")
				{
					string pstrError = ApedGlobal.GatewayError();
					if (pstrError != "")
					{
						MessageBox.Show(pstrError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
				}
				else
				{
					MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			catch(Exception ex)
			{
				// Errors whose message mentions a disposed object are dropped without a dialog.
				if (!ex.Message.Contains("Cannot access a disposed object"))
				{
					MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
		}

		private void ApedThreadProc()
		{
			StartProgressThread();
		}

		/// <summary>
		/// Runs on the worker thread. Control changes are passed as delegates to
		/// ApedSharedMethods.OnUi instead of being made here directly. A null or empty selection
		/// skips the loop and leaves mybProgress unchanged.
		/// </summary>
		private void StartProgressThread()
		{
			if (mySelectedDatabanks != null && mySelectedDatabanks.Count > 0)
			{
				myClonedDatabanks.Clear();
				ApedSharedMethods.OnUi(this, delegate
				{
				progressBar1.Visible = true;
				// Example: three databanks give Minimum 1, Maximum 3 and Value 1. The steps after
				// each databank move the value to 2 and then 3, and the third step stays clamped
				// at 3.
				progressBar1.Minimum = 1;
				progressBar1.Maximum = mySelectedDatabanks.Count;
				progressBar1.Value = 1;
				progressBar1.Step = 1;

				// With one databank, Minimum equals Maximum. Maximum is therefore raised to 2 and
				// one step is taken at once, which fills the bar before the clone runs.
				if (mySelectedDatabanks.Count == 1)
				{
					progressBar1.Maximum += 1;
					ApedSharedMethods.ProgressStep();
					progressBar1.PerformStep();
				}
				});

				foreach (IApedNewDatabank databank in mySelectedDatabanks)
				{
					ApedSharedMethods.OnUi(this, delegate
					{
						textBoxCurrentFile.Text = databank.Name;
						this.ParentForm.Refresh();
					});
					IApedCreation creation = new ApedCreation();
					creation.Name = databank.Name;
					creation.Type = ApedCreationType.Databank;
					creation.Database = myDatabase.Alias;
		
					IDatabank targetDatabank = null;
					IDatabank sourceDatabank = databank.Databank;
					string strTargetDatabankName = "";
					string strTargetDatabankDescription = "";
					// The target name and description are filled only when the entry has a source
					// databank. Otherwise empty strings are passed.
					if (databank.SourceDatabank != null)
					{
						strTargetDatabankName = databank.Name;
						strTargetDatabankDescription = databank.Description;
					}

					try
					{
						ApedSharedMethods.ProgressStep();
						CloneDatabank(sourceDatabank, ref myDatabase, strTargetDatabankName, strTargetDatabankDescription, out targetDatabank);
					}
					catch(GatewayException ex)
					{
						creation.Status = false;
						
						if (ex.Message == "")
						{
							string pstrError = ApedGlobal.GatewayError();
							if (pstrError != "")
							{
								MessageBox.Show(pstrError, "APED", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							}
						}
						else
						{
							MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					catch(Exception ex)
					{
						creation.Status = false;
						
						if (!ex.Message.Contains("Cannot access a disposed object"))
						{
							MessageBox.Show(ex.Message, "Aped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}

					// Only a non-null result is written back, so an entry keeps any TargetDatabank
					// it already had.
					if (targetDatabank != null)
					{
						databank.TargetDatabank = targetDatabank;
					}
					
					// Every processed entry is kept, failed or not, so the replacement selection
					// holds the same entries as before.
					myClonedDatabanks.Add(databank);

					// Contains compares by the element's Equals, and a fresh ApedCreation is built
					// for each databank.
					if (!myCreations.Contains(creation))
					{
						myCreations.Add(creation);
					}
				
					ApedSharedMethods.OnUi(this, delegate { progressBar1.PerformStep(); });
				}

				mybProgress = true;
				// A new list is made because myClonedDatabanks is cleared at the start of the next
				// run.
				mySelectedDatabanks = new ArrayList(myClonedDatabanks);
			}
			

			// This is also reached with an empty selection if an earlier run left mybProgress
			// true, which repeats the completion message and the event.
			if (mybProgress)
			{
				string strMessage = "Cloning selected databanks is completed.";
				ApedSharedMethods.OnUi(this, delegate
				{
					textBoxCurrentFile.Text = strMessage;
					this.ParentForm.Refresh();
					OnProgressBarSent();
				});
			}
		}

		/// <summary>
		/// Shows a Yes/No prompt. On Yes it aborts the worker and reports with mybProgress as it
		/// stands, which is false unless the loop had already finished.
		/// </summary>
		public void StopProgressThread()
		{
			string strMessage = "Cloning selected databanks is in progress. Are you sure you want to abort the progress ?";
			DialogResult result;
			result = MessageBox.Show(strMessage, "APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes)
			{
				threadProgress.Abort();
				string strMsg = "Cloning selected databanks is not completed.";
				textBoxCurrentFile.Text = strMsg;
				this.ParentForm.Refresh();
				OnProgressBarSent();
			}
		}

		#region Items cloned from ApedDatabanksProgressCtl

		/// <summary>
		/// Aped add databank; this control creates no databank.
		/// </summary>
		/// <param name="database"> database object</param>
		/// <param name="name"> new databank name</param>
		/// <param name="description"> new databank description</param>
		/// <param name="dataTypes"></param>
		/// <param name="databank"> new databank object (always null)</param>
		public void AddDatabank(ref IDatabase database, string name, string description, ICollection dataTypes, out IDatabank databank)
		{
			databank = null;
		}

		/// <summary>
		/// Aped clone database.
		/// </summary>
		/// <param name="sourceDatabase"> source database</param>
		/// <param name="targetDatabase"> target database (destination database)</param>
		public void CloneDatabase(IDatabase sourceDatabase, ref IDatabase targetDatabase)
		{

		}

		/// <summary>
		/// Aped clone databank.
		/// </summary>
		/// <param name="sourceDatabank"> source databank</param>
		/// <param name="targetDatabase"> target database</param>
		public void CloneDatabank(IDatabank sourceDatabank, ref IDatabase targetDatabase, string targetDatabankName, string targetDatabankDescription, out IDatabank targetDatabank)
		{
			// Leaves the output null, so StartProgressThread never replaces an entry's
			// TargetDatabank through this control.
			targetDatabank = null;
		}

		#endregion
 	}
}
