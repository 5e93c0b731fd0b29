/*
 * Hosts one identifiers-and-global-properties manager control in a fixed-size dialog and guards
 * the close of that dialog. When the form is closing, it asks the control whether changes are
 * pending and lets the user cancel the close. If the close goes ahead and the control's pending
 * flag is set, it calls the control's cancel method for changed properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedIdentifiersAndGlobalPropertiesManagerForm.
	/// </summary>
	public class ApedIdentifiersAndGlobalPropertiesManagerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public, so code outside the form can reach the hosted control; the designer code leaves
		/// its Database null.
		/// </summary>
		public ApedIdentifiersAndGlobalPropertiesManagerCtl apedIdentifiersAndGlobalPropertiesManagerCtl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ApedIdentifiersAndGlobalPropertiesManagerForm()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedIdentifiersAndGlobalPropertiesManagerForm));
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1 = new BelneLia.APED.Controls.ApedIdentifiersAndGlobalPropertiesManagerCtl();
			this.SuspendLayout();
			// 
			// apedIdentifiersAndGlobalPropertiesManagerCtl1
			// 
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.bPendingChanges = false;
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.Database = null;
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.Location = new System.Drawing.Point(5, 9);
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.Name = "apedIdentifiersAndGlobalPropertiesManagerCtl1";
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.Size = new System.Drawing.Size(503, 280);
			this.apedIdentifiersAndGlobalPropertiesManagerCtl1.TabIndex = 0;
			// 
			// ApedIdentifiersAndGlobalPropertiesManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(513, 287);
			this.Controls.Add(this.apedIdentifiersAndGlobalPropertiesManagerCtl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApedIdentifiersAndGlobalPropertiesManagerForm";
			this.Text = "Compound Identifiers and Global Properties";
			this.Load += new System.EventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerForm_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerForm_Paint);
			this.Click += new System.EventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerForm_Click);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ApedIdentifiersAndGlobalPropertiesManagerForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApedIdentifiersAndGlobalPropertiesManagerForm_Load(object sender, System.EventArgs e)
		{
		
		}

		private void ApedIdentifiersAndGlobalPropertiesManagerForm_Click(object sender, System.EventArgs e)
		{
		
		}

		private void ApedIdentifiersAndGlobalPropertiesManagerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The prompt appears only when the control reports pending changes; answering Cancel
			// sets e.Cancel and stops the close.
			if (apedIdentifiersAndGlobalPropertiesManagerCtl1.IsAnyPendingChanges())
			{
				if (MessageBox.Show(this, "There are pending changes that have not been submitted to the database.\nIf you close this form you will lose all non-submitted changes.\nSelect OK to continue closing and lose changes\nSelect Cancel to return to the form", "Pending Changes",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
				{
					e.Cancel=true;
				}
			}
			// e.Cancel is true here only when the user chose Cancel or another handler had already
			// set it, so changed properties are kept while the form stays open.
			if (e.Cancel == false)
			{
				// This checks the control's bPendingChanges field rather than IsAnyPendingChanges,
				// so the cancel call can run even when no prompt was shown.
				if (apedIdentifiersAndGlobalPropertiesManagerCtl1.bPendingChanges == true)
				{
					apedIdentifiersAndGlobalPropertiesManagerCtl1.OnCancelChangedApedProperties();
				} 
			}
			// Runs whether or not the close was cancelled.
			this.Refresh();
		}

		private void ApedIdentifiersAndGlobalPropertiesManagerForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}


	}
}
