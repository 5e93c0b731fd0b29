using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Progress page of the Update Database wizard. On a worker thread it replaces each databank
	/// of the local database by the databank of the same name in the server's copy (databanks
	/// only the server has are added; databanks only the local database has stay), and records
	/// one "Copied databank" creation per databank for the report page.
	/// </summary>
	public class ApedUpdateProgressCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxUpdate;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The local database being updated; its alias goes on each creation.
		/// </summary>
		private IDatabase myDatabase;
		private IApedDatabase myApedDatabase;
		private IApedDatabase myApedSourceDatabase;
		private ArrayList myCreations = new ArrayList();
		private bool mybProgress = false;
		private Thread threadProgress;
		private SortedList m_Controls = new SortedList();

		/// <summary>
		/// Raised with a boxed bool: true when the update has run through, false when it was
		/// aborted.
		/// </summary>
		public event ApedSelectEventHandler ProgressBarSent;

		/// <summary>
		/// apedDatabase describes the local database and carries the server's copy as
		/// ApedSourceDatabase (set by the source page).
		/// </summary>
		public ApedUpdateProgressCtl(IDatabase database, IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ApedGlobal.bCheck = true;
			myDatabase = database;
			myApedDatabase = apedDatabase;
			if (myApedDatabase != null)
			{
				myApedSourceDatabase = myApedDatabase.ApedSourceDatabase as IApedDatabase;
			}
			if (myApedSourceDatabase != null && myApedSourceDatabase.Name != null)
			{
				groupBoxUpdate.Text = "Updating Database " + myApedSourceDatabase.Name.ToUpperInvariant() + " from Server "
					+ (myApedSourceDatabase.ServerName ?? "").ToUpperInvariant() + " in progress";
			}

			foreach (Control ctl in this.Controls)
			{
				m_Controls.Add(ctl.Name, new ChildControl(this, ctl));
				foreach (Control childctl in ctl.Controls)
				{
					m_Controls.Add(childctl.Name, new ChildControl(this, childctl));
				}
			}
		}

		/// <summary>
		/// Places every recorded control at its stored fractions of the given size.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			foreach (IChildControl childCtl in m_Controls.Values)
			{
				childCtl.Child.SetBounds((int)(childCtl.X * width), (int)(childCtl.Y * height), (int)(childCtl.W * width), (int)(childCtl.H * height));
			}
			this.Refresh();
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

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBoxUpdate = new System.Windows.Forms.GroupBox();
			this.textBoxCurrentFile = new System.Windows.Forms.TextBox();
			this.labelCurrentFile = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxUpdate.SuspendLayout();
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
			this.labelTitle.Location = new System.Drawing.Point(24, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(487, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Update the database from the server:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBoxUpdate
			// 
			this.groupBoxUpdate.Controls.Add(this.textBoxCurrentFile);
			this.groupBoxUpdate.Controls.Add(this.labelCurrentFile);
			this.groupBoxUpdate.Controls.Add(this.progressBar1);
			this.groupBoxUpdate.Location = new System.Drawing.Point(24, 48);
			this.groupBoxUpdate.Name = "groupBoxUpdate";
			this.groupBoxUpdate.Size = new System.Drawing.Size(487, 240);
			this.groupBoxUpdate.TabIndex = 1;
			this.groupBoxUpdate.TabStop = false;
			this.groupBoxUpdate.Text = "Update the database in progress";
			// 
			// textBoxCurrentFile
			// 
			this.textBoxCurrentFile.Location = new System.Drawing.Point(25, 104);
			this.textBoxCurrentFile.Name = "textBoxCurrentFile";
			this.textBoxCurrentFile.ReadOnly = true;
			this.textBoxCurrentFile.Size = new System.Drawing.Size(437, 21);
			this.textBoxCurrentFile.TabIndex = 2;
			// 
			// labelCurrentFile
			// 
			this.labelCurrentFile.Location = new System.Drawing.Point(25, 88);
			this.labelCurrentFile.Name = "labelCurrentFile";
			this.labelCurrentFile.Size = new System.Drawing.Size(437, 16);
			this.labelCurrentFile.TabIndex = 1;
			this.labelCurrentFile.Text = "Currently copying databank:";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(25, 152);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(437, 23);
			this.progressBar1.TabIndex = 3;
			// 
			// ApedUpdateProgressCtl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBoxUpdate);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedUpdateProgressCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxUpdate.ResumeLayout(false);
			this.groupBoxUpdate.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Starts the update on a background thread; a new run starts with an empty creation list.
		/// </summary>
		public void StartProgressBar()
		{
			myCreations = new ArrayList();
			mybProgress = false;
			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			progressBar1.Value = 0;
			threadProgress = new Thread(new ThreadStart(ApedThreadProc));
			threadProgress.IsBackground = true;
			threadProgress.Start();
		}

		private void ApedThreadProc()
		{
			try
			{
				UpdateDatabase();
			}
			catch (ThreadAbortException)
			{
				// StopProgressThread has already told the wizard.
				return;
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
			mybProgress = true;
			ApedSharedMethods.OnUi(this, delegate
			{
				textBoxCurrentFile.Text = "Updating the database is completed.";
				OnProgressBarSent();
			});
		}

		/// <summary>
		/// Copies every databank of the server's copy; a databank that fails is reported as failed
		/// and the next one is copied.
		/// </summary>
		private void UpdateDatabase()
		{
			IDatabase source = myApedSourceDatabase == null ? null : myApedSourceDatabase.Database;
			if (source == null || myDatabase == null)
			{
				throw new GatewayException("The database on the server is not connected; no databank was copied.");
			}
			IDatabankCollection sourceDatabanks;
			source.EnumerateDatabanks(out sourceDatabanks);
			if (sourceDatabanks == null || sourceDatabanks.Count == 0)
			{
				return;
			}
			ApedDataCopier copier = new ApedDataCopier(source, myDatabase);
			int done = 0;
			foreach (IDatabank databank in sourceDatabanks)
			{
				string name = databank.Name;
				ApedSharedMethods.OnUi(this, delegate { textBoxCurrentFile.Text = name; });
				IApedCreation creation = new ApedCreation();
				creation.Name = name;
				creation.Type = ApedCreationType.Databank;
				creation.Database = myDatabase.Alias;
				try
				{
					IDatabankCollection localDatabanks;
					myDatabase.EnumerateDatabanks(out localDatabanks);
					IDatabank local = localDatabanks == null ? null : localDatabanks[name];
					if (local != null && myDatabase is Database)
					{
						((Database)myDatabase).DeleteDatabank(local);
					}
					creation.Databank = copier.CopyDatabank(databank);
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception ex)
				{
					creation.Status = false;
					creation.Databank = name;
					ShowError(ex);
				}
				myCreations.Add(creation);
				done++;
				int percent = done * 100 / sourceDatabanks.Count;
				ApedSharedMethods.OnUi(this, delegate { progressBar1.Value = percent; });
			}
		}

		/// <summary>
		/// Asks before aborting; on Yes the worker is stopped, the creations so far are kept and the
		/// wizard is told with false.
		/// </summary>
		public void StopProgressThread()
		{
			DialogResult result = MessageBox.Show("Updating the database is in progress. Are you sure you want to abort the progress ?",
				"APED Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes)
			{
				if (threadProgress != null && threadProgress.IsAlive)
				{
					threadProgress.Abort();
				}
				textBoxCurrentFile.Text = "Updating the database is not completed.";
				mybProgress = false;
				OnProgressBarSent();
			}
		}

		private void OnProgressBarSent()
		{
			if (myApedDatabase != null && myCreations.Count > 0)
			{
				myApedDatabase.Creations = myCreations;
			}
			if (ProgressBarSent != null)
			{
				ProgressBarSent(this, mybProgress);
			}
		}

		private void ShowError(Exception ex)
		{
			string message = ex.Message;
			if (ex is GatewayException && message == "")
			{
				message = ApedGlobal.GatewayError();
			}
			if (message != "" && !message.Contains("Cannot access a disposed object"))
			{
				ApedSharedMethods.OnUi(this, delegate { MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning); });
			}
		}
	}
}
