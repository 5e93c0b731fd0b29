using System;
using System.Collections;
using System.Windows.Forms;
using BelneLia.APED.Controls;

namespace BelneLia.APED.Manager
{
	/// <summary>
	/// The dialog around the library's RegisteredDatabaseControl: the control picks the server, login
	/// and databases, and OK hands the connected databases to the manager.
	/// </summary>
	public class ApedRegisterDatabaseForm : Form
	{
		private RegisteredDatabaseControl myRegisteredDatabaseControl;
		private Button myOKButton;
		private Button myCancelButton;

		/// <summary>
		/// Creates the dialog; databases already registered are not offered again.
		/// </summary>
		public ApedRegisterDatabaseForm(SortedList apedDatabases)
		{
			InitializeComponent();
			myRegisteredDatabaseControl.SetApedDatabases(apedDatabases);
			myRegisteredDatabaseControl.SetAuthentication();
		}

		private void InitializeComponent()
		{
			this.myRegisteredDatabaseControl = new RegisteredDatabaseControl();
			this.myOKButton = new Button();
			this.myCancelButton = new Button();
			this.myRegisteredDatabaseControl.Location = new System.Drawing.Point(8, 8);
			this.myOKButton.Text = "OK";
			this.myOKButton.Name = "myOKButton";
			this.myOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myOKButton.Click += new EventHandler(this.OKButton_Click);
			this.myCancelButton.Text = "Cancel";
			this.myCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myCancelButton.DialogResult = DialogResult.Cancel;
			this.ClientSize = new System.Drawing.Size(this.myRegisteredDatabaseControl.Width + 16,
				this.myRegisteredDatabaseControl.Height + 48);
			this.myOKButton.Location = new System.Drawing.Point(this.ClientSize.Width - 168, this.ClientSize.Height - 32);
			this.myCancelButton.Location = new System.Drawing.Point(this.ClientSize.Width - 84, this.ClientSize.Height - 32);
			this.Controls.Add(this.myRegisteredDatabaseControl);
			this.Controls.Add(this.myOKButton);
			this.Controls.Add(this.myCancelButton);
			this.CancelButton = this.myCancelButton;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Text = "Register Databases";
		}

		/// <summary>The control that asks for server, login and databases.</summary>
		public RegisteredDatabaseControl RegisteredDatabaseControl
		{
			get { return myRegisteredDatabaseControl; }
		}

		/// <summary>The connected databases chosen in the dialog (the control lists every one it offered).</summary>
		public ICollection Databases
		{
			get
			{
				ArrayList chosen = new ArrayList();
				SortedList offered = myRegisteredDatabaseControl.IDatabaseList;
				foreach (string name in myRegisteredDatabaseControl.DatabaseName)
					if (offered != null && offered.ContainsKey(name))
						chosen.Add(offered[name]);
				return chosen;
			}
		}

		/// <summary>The password of the login used.</summary>
		public string Password
		{
			get { return myRegisteredDatabaseControl.Password; }
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			if (myRegisteredDatabaseControl.ValidateInput())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
