/*
 * Hosts the tab control in a fixed-size dialog and guards closing. When the tab control reports
 * pending changes, the user must confirm, and a confirmed close calls the tab control's cancel
 * routine before the form goes away.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedPropertiesAndParametersManagerForm.
	/// </summary>
	public class ApedPropertiesAndParametersManagerForm : System.Windows.Forms.Form
	{
		public ApedPropertiesAndParametersManagerTabCtl apedPropertiesAndParametersManagerTabCtl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ApedPropertiesAndParametersManagerForm()
		{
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


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedPropertiesAndParametersManagerForm));
			this.apedPropertiesAndParametersManagerTabCtl1 = new BelneLia.APED.Controls.ApedPropertiesAndParametersManagerTabCtl();
			this.SuspendLayout();
			// 
			// apedPropertiesAndParametersManagerTabCtl1
			// 
			this.apedPropertiesAndParametersManagerTabCtl1.Location = new System.Drawing.Point(10, 9);
			this.apedPropertiesAndParametersManagerTabCtl1.Name = "apedPropertiesAndParametersManagerTabCtl1";
			this.apedPropertiesAndParametersManagerTabCtl1.Size = new System.Drawing.Size(537, 413);
			this.apedPropertiesAndParametersManagerTabCtl1.TabIndex = 0;
			// 
			// ApedPropertiesAndParametersManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 391);
			this.Controls.Add(this.apedPropertiesAndParametersManagerTabCtl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApedPropertiesAndParametersManagerForm";
			this.Text = "Properties and Parameters";
			this.Load += new System.EventHandler(this.ApedPropertiesAndParametersManagerForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedPropertiesAndParametersManagerForm_Paint);
			this.Click += new System.EventHandler(this.ApedPropertiesAndParametersManagerForm_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedPropertiesAndParametersManagerForm_Closing);
			this.ResumeLayout(false);

		}

		private void ApedPropertiesAndParametersManagerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt appears only when IsAnyPendingChanges returns true, because &&
			// short-circuits; choosing Cancel keeps the form open.
			if ((apedPropertiesAndParametersManagerTabCtl1.IsAnyPendingChanges()) && 
				(System.Windows.Forms.DialogResult.Cancel == MessageBox.Show(this,
				"There are pending changes that have not been submitted to the database.\nIf you close this form you will lose all non-submitted changes.\nSelect OK to continue closing and lose changes\nSelect Cancel to return to the form",
				"Pending Changes",
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1)))
			{
				e.Cancel = true;
			}
                        // This is reached only for a close that goes ahead, and it checks the
                        // bPendingChanges field rather than the method above.
                        if (!e.Cancel && apedPropertiesAndParametersManagerTabCtl1.bPendingChanges)
			{
				apedPropertiesAndParametersManagerTabCtl1.OnCancelChangedApedProperties();
			}
			// Refresh runs whether or not the close was cancelled.
			this.Refresh();		
		}

		private void ApedPropertiesAndParametersManagerForm_Load(object sender, System.EventArgs e)
		{
		
		}

		private void ApedPropertiesAndParametersManagerForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void ApedPropertiesAndParametersManagerForm_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
