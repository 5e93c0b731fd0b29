/*
 * Shows an ApedUserOptionsCtl with OK and Cancel buttons. Callers configure the hosted control
 * through MyUserOptionsCtl before showing the form. OK copies the combo selection into the options
 * object and closes the form, while Cancel closes it without writing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedUserOptionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private ApedUserOptionsCtl apedUserOptionsCtl1;
		private System.ComponentModel.Container components = null;
		
		public ApedUserOptionsForm()
		{
			InitializeComponent();
		}

		public ApedUserOptionsCtl MyUserOptionsCtl
		{
			get
			{
				return apedUserOptionsCtl1;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.apedUserOptionsCtl1 = new ApedUserOptionsCtl();
			this.SuspendLayout();
			//
			// buttonOK
			//
			this.buttonOK.Location = new System.Drawing.Point(72, 216);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.Location = new System.Drawing.Point(192, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			
			//
			// apedUserOptionsCtl1
			//
			this.apedUserOptionsCtl1.Location = new System.Drawing.Point(8, 8);
			this.apedUserOptionsCtl1.Name = "apedUserOptionsCtl1";
			this.apedUserOptionsCtl1.Size = new System.Drawing.Size(352, 192);
			this.apedUserOptionsCtl1.TabIndex = 2;
			//
			// ApedUserOptionsForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 245);
			this.Controls.Add(this.apedUserOptionsCtl1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Name = "ApedUserOptionsForm";
			this.Text = "ApedUserOptionsForm";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The selection is written back before Close, so the options object already holds it
			// when the form goes away.
			apedUserOptionsCtl1.SetUserOptionsToCurrentValuesInDialog();
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
