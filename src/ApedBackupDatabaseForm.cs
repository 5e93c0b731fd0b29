/*
 * Runs a backup wizard inside one fixed-size dialog. Each page is a child control hosted in
 * groupBoxFrame: database selection first, an optional security page, then a progress page. Pages
 * are created on first use and afterwards only hidden or shown. The text of buttonFinish ("Next"
 * or "Finish") and buttonCancel ("Cancel" or "Close") records which step the wizard is on, and the
 * click handlers branch on it. The database and file name are captured when the user leaves the
 * first page and are handed to the progress control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedBackupDatabaseForm.
	/// </summary>
	public class ApedBackupDatabaseForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.GroupBox groupBoxFrame;
		private ApedBackupDatabaseCtl apedBackupDatabaseCtl1;
		private ApedBackupSecurityCtl apedBackupSecurityCtl1;
		private ApedBackupDatabaseProgressCtl apedBackupDatabaseProgressCtl1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Copied from the selection control on Next or Finish; the progress control's constructor
		/// receives it when that control is first created.
		/// </summary>
		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Set true once the progress control reports a completed backup.
		/// </summary>
		private bool   mybComplete;
		private System.Windows.Forms.Button buttonBack;
		/// <summary>
		/// Set when the progress control reports failure, just before the form closes itself;
		/// callers read it through bAbort.
		/// </summary>
		private bool   mybAbort;
		/// <summary>
		/// Records whether the security page was visible at Finish, which selects the argument set
		/// passed to StartProgressBar.
		/// </summary>
		private bool   myUseSecurity;
		private string  myBackupFileName = "";

		public ApedBackupDatabaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Taken after InitializeComponent so the designer's final bounds are captured.
			m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            if ( this.Controls != null && this.Controls.Count > 0 )
            {
                // Registers the four top-level controls by Name; SortedList throws on a duplicate
                // key, so two controls with the same Name would fail here. Pages added later to
                // groupBoxFrame are not registered.
                foreach ( Control _control in this.Controls )
                {
                    IChildControl _childControl = new ChildControl( this, _control );
                    m_Controls.Add( _control.Name, _childControl );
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
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedBackupDatabaseForm));
            this.groupBoxFrame = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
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
            this.buttonCancel.Location = new System.Drawing.Point(438, 308);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(333, 308);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(90, 25);
            this.buttonFinish.TabIndex = 2;
            this.buttonFinish.Text = "Finish";
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(227, 308);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(90, 25);
            this.buttonBack.TabIndex = 3;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Visible = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // ApedBackupDatabaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(536, 341);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApedBackupDatabaseForm";
            this.Text = "Backup Database Wizard";
            this.Load += new System.EventHandler(this.ApedBackupDatabaseForm_Load);
            this.VisibleChanged += new System.EventHandler(this.ApedBackupDatabaseForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedBackupDatabaseForm_Leave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApedBackupDatabaseForm_FormClosing);
            this.ResumeLayout(false);

		}
		#endregion

		#region Event Handling


        #region Resizing Functionality
        public event ApedClickEventHandler FinishClicked;

        /// <summary>
        /// Stored X, Y, W and H are multiplied by the given size, so they act as fractions of it;
        /// for example X of 0.5 with width 536 gives x = 268, and the int cast truncates.
        /// </summary>
        public void ResizeAllControls( int width, int height )
        {
            if ( m_Controls != null && m_Controls.Count > 0 )
            {
                foreach ( IChildControl _childControl in m_Controls.Values )
                {
                    Control _control = _childControl.Child;

                    int x = (int)(_childControl.X * width );
                    int y = (int)(_childControl.Y * height);
                    int w = (int)(_childControl.W * width );
                    int h = (int)(_childControl.H * height);

                    _control.SetBounds( x, y, w, h );
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// Keyed by control Name, filled only in the constructor.
        /// </summary>
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        #endregion

		/// <summary>
		/// Lays out the registered controls against the client size before the first page is sized
		/// from groupBoxFrame.
		/// </summary>
		private void ApedBackupDatabaseForm_Load(object sender, System.EventArgs e)
		{
            ResizeAllControls( this.ClientSize.Width, this.ClientSize.Height );
			ShowBackupDatabaseCtl1();
		}

		private void ApedBackupDatabaseForm_Leave(object sender, System.EventArgs e)
		{
		}

		private void ApedBackupDatabaseForm_VisibleChanged(object sender, System.EventArgs e)
		{			
		}

		/// <summary>
		/// Closes and disposes every entry in the selection control's database list; the foreach
		/// cast throws InvalidCastException if an entry is not a SqlServerDatabase.
		/// </summary>
		private void ApedBackupDatabaseForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			/*******************************************************
			 * Dispose the database objects if there is any left
			*******************************************************/
			if (apedBackupDatabaseCtl1 != null)
			{
				ArrayList arrSqlServerDatabases = apedBackupDatabaseCtl1.DatabaseList;
				if (arrSqlServerDatabases != null)
				{
					if (arrSqlServerDatabases != null && arrSqlServerDatabases.Count > 0)
					{
						foreach (SqlServerDatabase oSqlServerDatabase in arrSqlServerDatabases)
						{
							oSqlServerDatabase.CloseConnection();
							oSqlServerDatabase.Dispose();
						}
						
						arrSqlServerDatabases.Clear();
						arrSqlServerDatabases = null;
					}
				}
			}
		}

		/// <summary>
		/// Branches on the button text, which apedBackupDatabaseCtl1_SecurityChecked,
		/// ShowBackupSecurityCtl and buttonBack_Click set.
		/// </summary>
		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			if (buttonFinish.Text == "Finish")
			{
				// The vendor string is required only when the security page is on screen and the
				// vendor option is chosen.
				if ( apedBackupSecurityCtl1 != null && apedBackupSecurityCtl1.Visible && apedBackupSecurityCtl1.WithinVendorCompany )
				{
					if ( apedBackupSecurityCtl1.VendorCompanyLicStr == null || apedBackupSecurityCtl1.VendorCompanyLicStr == "")
					{
						MessageBox.Show("Vendor validation string can not be empty.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}

				myApedDatabase = apedBackupDatabaseCtl1.ApedDatabase;
				myBackupFileName = apedBackupDatabaseCtl1.BackupFileName;
				
				// When no database is chosen or the file name is the empty string, the click does
				// nothing and shows no message.
				if ( myApedDatabase != null && myBackupFileName != "")
				{
					// Must be read before HideBackupSecurityCtl runs, because hiding makes Visible
					// false and would always select the no-security path.
					myUseSecurity = apedBackupSecurityCtl1 != null && apedBackupSecurityCtl1.Visible;
					HideBackupDatabaseCtl();
					HideBackupSecurityCtl();
					ShowBackupDatabaseProgressCtl(apedBackupDatabaseCtl1.OriginalDatabaseId);
				}
			}
			else if (buttonFinish.Text == "Next")
			{
				// The Next path requires a selected database and a correct creator password before
				// the security page opens.
				if (apedBackupDatabaseCtl1.Database == null)
				{
					MessageBox.Show("You must select database to backup.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (!apedBackupDatabaseCtl1.Database.ConfirmCreatorsPwd(apedBackupDatabaseCtl1.CreatorPwd))
				{
					MessageBox.Show("Incorrect Password.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				myApedDatabase = apedBackupDatabaseCtl1.ApedDatabase;
				myBackupFileName = apedBackupDatabaseCtl1.BackupFileName;
				
				if ( myApedDatabase != null && myBackupFileName != "")
				{
					HideBackupDatabaseCtl();
					ShowBackupSecurityCtl();
				}
			}
		}

		/// <summary>
		/// Creates the security page the first time; later calls re-enable and reshow the same
		/// instance, so earlier entries are kept.
		/// </summary>
		private void ShowBackupSecurityCtl()
		{
			buttonFinish.Text = "Finish";
			buttonFinish.Visible = true;
			buttonCancel.Visible = true;
			buttonBack.Visible = true;

			if (apedBackupSecurityCtl1 == null)
			{
				apedBackupSecurityCtl1 = new ApedBackupSecurityCtl();
				apedBackupSecurityCtl1.BackColor = System.Drawing.SystemColors.Control;
				apedBackupSecurityCtl1.Location = new System.Drawing.Point(0, 0);
				apedBackupSecurityCtl1.Name = "apedBackupSecurityCtl1";
				apedBackupSecurityCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				groupBoxFrame.Controls.Add(apedBackupSecurityCtl1);
			}
			else
			{
				if (apedBackupSecurityCtl1.Enabled == false)
					apedBackupSecurityCtl1.Enabled = true;
				if (apedBackupSecurityCtl1.Visible == false)
					apedBackupSecurityCtl1.Visible = true;
			}

            // Rescales the page's inner controls to the frame size.
            apedBackupSecurityCtl1.ResizeAllControls( groupBoxFrame.Width, groupBoxFrame.Height );
			apedBackupSecurityCtl1.Show();
		}

		private void buttonFinish_MouseEnter(object sender, System.EventArgs e)
		{
			// ApedGlobal.bCheck is shared state; the two MouseEnter handlers leave it true after
			// the pointer enters Finish and false after it enters Cancel.
			ApedGlobal.bCheck = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (buttonCancel.Text == "Cancel")
			{
				// Finish is hidden only while the progress page is showing, so Cancel then stops
				// the backup thread instead of closing the form.
				if (buttonFinish.Visible == false)
				{
					apedBackupDatabaseProgressCtl1.StopProgressThread();
				}
				else
				{
					this.Close();
				}
			}
			else if (buttonCancel.Text == "Close")
			{
				// After a successful backup OnProgressBarSent renames Cancel to "Close", so this
				// branch closes the form.
				this.Close();
			}
		}

		private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		private void OnFinishClicked()
		{
			// Raised with null arguments; nothing is done when no handler is attached.
			this.FinishClicked?.Invoke(this, null);
		}

		#endregion	//Event Handling


		#region Helpers

		/// <summary>
		/// selectType is a boxed bool: true marks completion and offers Close, false marks an abort
		/// and closes the form. Null is ignored, and any other type throws on the cast.
		/// </summary>
		private void OnProgressBarSent(object sender, object selectType)
		{
			if (selectType != null)
			{
				bool bComplete = (bool)selectType;
				
				if (bComplete)
				{
					mybComplete = true;
					buttonCancel.Visible = true;
					buttonCancel.Text = "Close";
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
		/// Shows the first page, creating it if needed; used on Load and by Back.
		/// </summary>
		private void ShowBackupDatabaseCtl1()
		{
			if (apedBackupDatabaseCtl1 == null)
			{
				apedBackupDatabaseCtl1 = new ApedBackupDatabaseCtl();
				apedBackupDatabaseCtl1.Location = new System.Drawing.Point(0, 0);
				apedBackupDatabaseCtl1.Name = "apedBackupDatabaseCtl1";
				apedBackupDatabaseCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				// Subscribed only when the control is created, so showing the page again does not
				// add a second handler.
				apedBackupDatabaseCtl1.SecurityChecked += new ApedClickEventHandler(apedBackupDatabaseCtl1_SecurityChecked);
				groupBoxFrame.Controls.Add(apedBackupDatabaseCtl1);
			}
			else
			{
				if (apedBackupDatabaseCtl1.Enabled == false)
					apedBackupDatabaseCtl1.Enabled = true;
				if (apedBackupDatabaseCtl1.Visible == false)
					apedBackupDatabaseCtl1.Visible = true;
			}

            apedBackupDatabaseCtl1.ResizeAllControls( groupBoxFrame.Width, groupBoxFrame.Height );
			apedBackupDatabaseCtl1.Show();
		}

		/// <summary>
		/// The argument is a boxed bool; true means a security step follows, so the button reads
		/// "Next", and false lets the backup start straight from this page.
		/// </summary>
		private void apedBackupDatabaseCtl1_SecurityChecked(object sender, object changedPropertyList)
		{
			bool bChanged = (bool)changedPropertyList;

			if (bChanged)
			{
				buttonFinish.Text = "Next";
			}
			else
			{
				buttonFinish.Text = "Finish";
			}
		}

		private void HideBackupDatabaseCtl()
		{
			if (apedBackupDatabaseCtl1 != null)
			{
				apedBackupDatabaseCtl1.Enabled = false;
				apedBackupDatabaseCtl1.Visible = false;
			}
		}

		private void HideBackupSecurityCtl()
		{
			if (apedBackupSecurityCtl1 != null)
			{
				apedBackupSecurityCtl1.Enabled = false;
				apedBackupSecurityCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Hides all three buttons, so the user cannot act until OnProgressBarSent shows Cancel
		/// again or the form closes.
		/// </summary>
		private void ShowBackupDatabaseProgressCtl(string origDbIdentity)
		{
			buttonFinish.Visible = false;
			buttonBack.Visible = false;
			buttonCancel.Visible = false;

			if (apedBackupDatabaseProgressCtl1 == null)
			{
				// The file name and database are passed only here, on first creation; a reused
				// control keeps the values it was built with.
				apedBackupDatabaseProgressCtl1 = new ApedBackupDatabaseProgressCtl(myBackupFileName, myApedDatabase);
				apedBackupDatabaseProgressCtl1.ProgressBarSent += new ApedSelectEventHandler(this.OnProgressBarSent);
				apedBackupDatabaseProgressCtl1.BackColor = System.Drawing.SystemColors.Control;
				apedBackupDatabaseProgressCtl1.Location = new System.Drawing.Point(0, 0);
				apedBackupDatabaseProgressCtl1.Name = "apedBackupDatabaseProgressCtl1";
				apedBackupDatabaseProgressCtl1.Size = new System.Drawing.Size(groupBoxFrame.Width, groupBoxFrame.Height);
				groupBoxFrame.Controls.Add(apedBackupDatabaseProgressCtl1);
			}
			else
			{
				if (apedBackupDatabaseProgressCtl1.Enabled == false)
					apedBackupDatabaseProgressCtl1.Enabled = true;
				if (apedBackupDatabaseProgressCtl1.Visible == false)
					apedBackupDatabaseProgressCtl1.Visible = true;
			}

            apedBackupDatabaseProgressCtl1.ResizeAllControls( groupBoxFrame.Width, groupBoxFrame.Height );
			apedBackupDatabaseProgressCtl1.Show();
			
			// This branches on whether the security panel was showing when Finish was clicked, so
			// its settings do not apply after Back.
			if (apedBackupSecurityCtl1 != null && myUseSecurity)
			{
				bool   bAccessDataManager = apedBackupSecurityCtl1.AccessDataManager;
				bool   bAccessAspenPlus = apedBackupSecurityCtl1.AccessAspenPlus;
				bool   bWithinMyCompany = apedBackupSecurityCtl1.WithinMyCompany;
				string  vendorCompanyStr = apedBackupSecurityCtl1.VendorCompanyLicStr;
				string  sOrigDbIdentity = origDbIdentity;
				apedBackupDatabaseProgressCtl1.StartProgressBar( sOrigDbIdentity, bAccessDataManager, bAccessAspenPlus, bWithinMyCompany, vendorCompanyStr, true);
			}
			else
			{
				// Without security the call passes an empty identity, both access flags false,
				// within-my-company true, an empty vendor string and false as the last flag.
				apedBackupDatabaseProgressCtl1.StartProgressBar( "", false, false, true, "", false);
			}
		}

		private void HideBackupDatabaseProgressCtl()
		{
			if (apedBackupDatabaseProgressCtl1 != null)
			{
				apedBackupDatabaseProgressCtl1.Enabled = false;
				apedBackupDatabaseProgressCtl1.Visible = false;
			}
		}

		/// <summary>
		/// Read by the caller after the dialog closes to tell an aborted backup from a finished
		/// one.
		/// </summary>
		public bool bAbort
		{
			get
			{
				return mybAbort;
			}
		}


		/// <summary>
		/// Returns the file name captured at the last Next or Finish, or the empty string if
		/// neither captured one.
		/// </summary>
		public string BackupFileName
		{
			get
			{
				return myBackupFileName;
			}
		}

		#endregion	//Helpers

		#region Back One Screen

		/// <summary>
		/// Back is visible only on the security page, which is reached through Next, so the first
		/// page returns with "Next" and the entries made on it.
		/// </summary>
		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			buttonFinish.Text = "Next";
			buttonBack.Visible = false;
			HideBackupSecurityCtl();
			ShowBackupDatabaseCtl1();
		}

		#endregion	//Back One Screen

		/// <summary>
		/// Both bounds are set in the constructor; nothing else in the class reads or writes them.
		/// </summary>
		private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
	}
}
