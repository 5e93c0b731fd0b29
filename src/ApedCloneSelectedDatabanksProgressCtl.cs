/*
 * Steps through a list of data file names one at a time, showing each name in a text box and
 * advancing a progress bar, then raises ProgressBarSent when it finishes. A caller first passes
 * the database, password and file list to SendImportData and then calls StartProgressBar. That
 * method runs on the calling thread and repaints the parent form after each file name is shown.
 * The bDataConversion flag carries the outcome of StartProgressBar into the event argument.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCloneSelectedDatabanksProgressCtl.
	/// </summary>
	public class ApedCloneSelectedDatabanksProgressCtl : System.Windows.Forms.UserControl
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
		private string myUserPassword;
		/// <summary>
		/// Starts as an empty list, so if SendImportData never supplies files, StartProgressBar
		/// shows nothing and raises no event.
		/// </summary>
		private ArrayList myDataFiles = new ArrayList();
		private bool bDataConversion;
        /// <summary>
        /// Raised by OnProgressBarSent with this control and the completion flag.
        /// </summary>
        public event ApedSelectEventHandler ProgressBarSent;
        public ApedCloneSelectedDatabanksProgressCtl()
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
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(80, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(304, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Final step for cloning selected databanks in a database:";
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
            this.groupBoxDataConversion.Text = "Cloning selected databanks in a database in progress";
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
            this.labelCurrentFile.Text = "Currently cloning:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(368, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while specified databanks being cloned:";
            // 
            // ApedCloneSelectedDatabanksProgressCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxDataConversion);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCloneSelectedDatabanksProgressCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.Load += new System.EventHandler(this.ApedCloneSelectedDatabanksProgressCtl_Load);
            this.Leave += new System.EventHandler(this.ApedCloneSelectedDatabanksProgressCtl_Leave);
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

		private void ApedCloneSelectedDatabanksProgressCtl_Load(object sender, System.EventArgs e)
		{
		}

		private void ApedCloneSelectedDatabanksProgressCtl_Leave(object sender, System.EventArgs e)
		{
		}

        // Create the OnProgressBarSent method to raise the event.
        private void OnProgressBarSent()
        {
            // Nothing is raised when no handler is attached.
            if (ProgressBarSent != null)
            {
                Boolean i = bDataConversion;

                // Raise event
                ProgressBarSent(this, i);
            }
        }
		
		/// <summary>
		/// Stores nothing unless database is non-null; a non-null DFMSFiles replaces the file list
		/// and must be an ArrayList, or the cast throws InvalidCastException.
		/// </summary>
		public void SendImportData(IDatabase database, string userPassword, ICollection DFMSFiles, ICollection MoleStructData, ICollection DIPPRData)
		{
			if (database != null)
			{
				myDatabase = database;
				myUserPassword = userPassword;
				if (DFMSFiles != null)
				{
					myDataFiles = (ArrayList)DFMSFiles;
				}
			}
		}

		public void StartProgressBar()
		{
			bDataConversion = false;
			string fileName;
			// An empty list skips the loop and leaves bDataConversion false, so the completion
			// text and the event are skipped as well.
			if(myDataFiles.Count > 0)
			{
				progressBar1.Visible = true;
				// Minimum and Value both start at 1 and each file steps by 1, so with 3 files the
				// value goes to 2, then 3, then stays at 3, because PerformStep does not go past
				// Maximum.
				progressBar1.Minimum = 1;
				progressBar1.Maximum = myDataFiles.Count;
				progressBar1.Value = 1;
				progressBar1.Step = 1;
				for(Int32 k = 1; k <= myDataFiles.Count; k++)
				{
					fileName = myDataFiles[k - 1].ToString();
					textBoxCurrentFile.Text = fileName;
					// ParentForm is dereferenced, so the control must be hosted on a form; the
					// refresh makes the new file name paint while the loop below keeps the thread
					// busy.
					ParentForm.Refresh();

					Int32 Indx = 0;
					// Counts through 50000000 increments before each step, which keeps the current
					// file name on screen for that time.
					for(Int32 i = 0; i < 50000000; i++)
					{
						Indx++;
					}
					if(bDataConversion == false)
					{
						bDataConversion = true;
					}
					progressBar1.PerformStep();
 				}
			}

			if(bDataConversion == true)
			{
				textBoxCurrentFile.Text = "The data conversion is completed.";
				ParentForm.Refresh();
                OnProgressBarSent();
            }
		}
	}
}
