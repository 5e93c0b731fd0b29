/*
 * Shows progress while a list of data files is converted into an APED database on SQL Server, and
 * reports when the conversion has finished. The host first calls SendImportData to store the
 * database, password and file list, then calls StartProgressBar. StartProgressBar puts two global
 * files ahead of the stored files and passes the list to ConvertDFMSAndMMTBSFiles, which processes
 * the files one at a time with a single Processor. Each file's name is shown in the text box and
 * the progress bar steps once per file. When the run succeeds, the control raises ProgressBarSent,
 * passing its completion flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	public class ApedScratchProgressCtl : System.Windows.Forms.UserControl, IApedDataConversion 
	{
		/// <summary>
		/// Raised by OnProgressBarSent with the control as sender and bDataConversion boxed as the
		/// second argument.
		/// </summary>
		public event ApedSelectEventHandler ProgressBarSent;
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxDataConversion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelCurrentFile;
		private System.Windows.Forms.TextBox textBoxCurrentFile;
		private System.Windows.Forms.ProgressBar progressBar1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by SendImportData and read later by StartProgressBar, so SendImportData has to run
		/// first.
		/// </summary>
		private IDatabase myDatabase;
		private string myUserPassword;
		/// <summary>
		/// Starts empty, so StartProgressBar converts nothing and raises no event if SendImportData
		/// never supplied files.
		/// </summary>
		private ArrayList myDataFiles = new ArrayList();
		//True when done with control
		private bool bDataConversion; 

		public ApedScratchProgressCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();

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
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(152, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(120, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Run Data Conversion:";
            // 
            // groupBoxDataConversion
            // 
            this.groupBoxDataConversion.Controls.Add(this.progressBar1);
            this.groupBoxDataConversion.Controls.Add(this.textBoxCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.labelCurrentFile);
            this.groupBoxDataConversion.Controls.Add(this.label1);
            this.groupBoxDataConversion.Location = new System.Drawing.Point(24, 48);
            this.groupBoxDataConversion.Name = "groupBoxDataConversion";
            this.groupBoxDataConversion.Size = new System.Drawing.Size(424, 232);
            this.groupBoxDataConversion.TabIndex = 1;
            this.groupBoxDataConversion.TabStop = false;
            this.groupBoxDataConversion.Text = "Data conversion in progress";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(40, 152);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(344, 23);
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // textBoxCurrentFile
            // 
            this.textBoxCurrentFile.Location = new System.Drawing.Point(40, 96);
            this.textBoxCurrentFile.Name = "textBoxCurrentFile";
            this.textBoxCurrentFile.Size = new System.Drawing.Size(344, 20);
            this.textBoxCurrentFile.TabIndex = 2;
            this.textBoxCurrentFile.Text = "";
            this.textBoxCurrentFile.TextChanged += new System.EventHandler(this.textBoxCurrentFile_TextChanged);
            // 
            // labelCurrentFile
            // 
            this.labelCurrentFile.Location = new System.Drawing.Point(40, 80);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(128, 16);
            this.labelCurrentFile.TabIndex = 1;
            this.labelCurrentFile.Text = "Currently converting:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while specified data being converted into APED...";
            // 
            // ApedScratchProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedScratchProgressCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.Load += new System.EventHandler(this.ApedScratchProgressCtl_Load);
            this.Leave += new System.EventHandler(this.ApedScratchProgressCtl_Leave);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBoxDataConversion.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void textBoxCurrentFile_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void progressBar1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void ApedScratchProgressCtl_Load(object sender, System.EventArgs e)
		{
		
		}

		private void ApedScratchProgressCtl_Leave(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The null check skips raising the event when nothing is subscribed.
		/// </summary>
		private void OnProgressBarSent()
		{
			if (ProgressBarSent != null)
			{
				object eventParameter = this.bDataConversion;
				ProgressBarSent(this, eventParameter);
			}
		}

		#region #IApedDataConversion Implementation

		/// <summary>
		/// Stores the arguments only when database is non-null, otherwise it keeps the earlier
		/// values. DFMSFiles is cast to ArrayList, so callers must pass that type. MoleStructData
		/// and DIPPRData are not used here.
		/// </summary>
		public void SendImportData(IDatabase database, string userPassword, System.Collections.ICollection DFMSFiles, System.Collections.ICollection MoleStructData, System.Collections.ICollection DIPPRData)
		{
			if (database != null)
			{
				this.myDatabase = database;
				this.myUserPassword = userPassword;
				if (DFMSFiles != null)
					myDataFiles = (ArrayList)DFMSFiles;
			}
		}
		/// <summary>
		/// Clears the completion flag before each run, so the event reports only the result of this
		/// run.
		/// </summary>
		public void StartProgressBar()
		{
			
			//Initial progressbar value
			bDataConversion = false; 
			if (myDataFiles.Count > 0)
			{
				System.Collections.ICollection databanks;
				System.Collections.ArrayList myDataArr = new ArrayList();
				// Builds the list in this order: the units file, the definitions file, then the
				// stored files. For example, three stored files give five entries.
				myDataArr.Add(GlobalControl.rcunitsFile);
				myDataArr.Add(GlobalControl.pplcdefsFile);
				// Counts from 1 and reads index i-1, so every stored file is added in its original
				// order.
				for (int i = 1 ; i <= myDataFiles.Count; i++)
				{
					string curDataFile = myDataFiles[i-1].ToString();
					myDataArr.Add(curDataFile);
				}
				if (this.ConvertDFMSAndMMTBSFiles(ref myDatabase, this.myUserPassword, myDataArr, out databanks))
				{
					progressBar1.PerformStep();
					if (!(bDataConversion))
					{
						// When progressbar is completed, proceed to next page
						bDataConversion = true;
					}
				}
				
			}
			// The flag is true only when conversion returned true. On failure the text box keeps
			// the last file name and no event is raised.
			if (bDataConversion)
			{
				textBoxCurrentFile.Text = "The data conversion is completed." ;
				this.ParentForm.Refresh();
				OnProgressBarSent();
			}
		}

		/// <summary>
		/// Convert DFMS data file into APED database
		/// </summary>
		/// <param name="database">The APED database in which data to be imported to</param>
		/// <param name="userPassword">User password for the APED database</param>
		/// <param name="dataFile">The DFMS data file to be imported from</param>
		/// <param name="databank">The APED databank that will be returned from the process</param>
		/// <returns>True if the process is successful</returns>
		public bool ConvertDFMSAndMMTBSFile(ref IDatabase database, string userPassword, string dataFile, out IDatabank databank)
		{
			databank = null;
            string file = null;
            

			BelneLia.APED.APropDataConvertor.Processor task = new BelneLia.APED.APropDataConvertor.Processor();

			task.SetErrorLog(BelneLia.APED.APropDataConvertor.ReaderLog.LogType.File, false, "");

            // If the writer cannot be created, the error log is closed and the method returns
            // false before any file is read.
            if (!task.CreateDBwriter(database.Alias, database.DataSource, database.Alias, database.UserName, userPassword, DatabaseProviderType.SqlServer, false))
            {
                task.CloseErrorLog();
                return false;
            }

			task.ProcessFile(dataFile, ref file);

            return true;
		}

		public bool ConvertDFMSAndMMTBSFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;
            string file = null;

			BelneLia.APED.APropDataConvertor.Processor task = new BelneLia.APED.APropDataConvertor.Processor();

			task.SetErrorLog(BelneLia.APED.APropDataConvertor.ReaderLog.LogType.File, false, "");

            if (!task.CreateDBwriter(database.Alias, database.DataSource, database.Alias, database.UserName, userPassword, DatabaseProviderType.SqlServer, false))
            {
                task.CloseErrorLog();
                return false;
            }

            // Copies the collection into an array so that files can be read by index in the loop.
            Array array = Array.CreateInstance(typeof(string), dataFiles.Count);
            dataFiles.CopyTo(array, 0);
			progressBar1.Visible = true;
			// Example with five files: the range is 1 to 5 and the value starts at 1. After the
			// fourth step the bar is full, and later steps stay at 5 because PerformStep stops at
			// Maximum.
			progressBar1.Minimum = 1;
			progressBar1.Maximum = (array.Length);
			progressBar1.Value = 1;
			progressBar1.Step = 1;

			this.textBoxCurrentFile.Text = "Initializing database.";
			// The loop runs on the calling thread, so Refresh redraws the form before each
			// blocking ProcessFile call. Without it the new text would not appear until the whole
			// run ends.
			this.ParentForm.Refresh();
			for (int i = 0; i < array.Length ; i++)
			{
				this.textBoxCurrentFile.Text = (string)array.GetValue(i);
				this.ParentForm.Refresh();
				task.ProcessFile ((string)array.GetValue(i),ref file);

				progressBar1.PerformStep();
			}

            return true;
		}

		public bool ConvertLSTFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;
            return false;
		}

		public bool ConvertMoleStructData(ref IDatabase database, string userPassword, ICollection moleStructData)
		{
            return false;
		}

		public bool ConvertDIPPRData(ArrayList databankLst, string userPassword, ICollection DIPPRData)
		{
			return false;
		}

		#endregion

	}
}
