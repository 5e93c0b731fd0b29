namespace BelneLia.APED.Controls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections;

	/// <summary>
	/// Security page of the Create New Database wizard. The wizard reads nothing back from it:
	/// the creator password entered here is written into the wizard's IApedDatabase, from where
	/// the database is created with it (it later guards backups of the database).
	/// </summary>
	public class ApedDatabaseSecurityCtl : System.Windows.Forms.UserControl
	{
		#region Windows Form Designer generated code

		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBoxCreator;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelConfirm;
		private System.Windows.Forms.TextBox textBoxConfirm;
		private System.Windows.Forms.Label labelNote;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		private IApedDatabase myApedDatabase;
		/// <summary>
		/// Keyed by control Name; holds the group boxes and the controls placed directly in them.
		/// </summary>
		private System.Collections.SortedList m_Controls = new System.Collections.SortedList();

		/// <summary>
		/// Shows the creator password already held by apedDatabase, if any.
		/// </summary>
		public ApedDatabaseSecurityCtl(IApedDatabase apedDatabase)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			myApedDatabase = apedDatabase;
			if (myApedDatabase != null && myApedDatabase.CreatorPwd != null)
			{
				textBoxPassword.Text = myApedDatabase.CreatorPwd;
				textBoxConfirm.Text = myApedDatabase.CreatorPwd;
			}

			foreach (System.Windows.Forms.Control ctrl in Controls)
			{
				m_Controls.Add(ctrl.Name, new ChildControl(this, ctrl));
				foreach (System.Windows.Forms.Control childCtrl in ctrl.Controls)
				{
					m_Controls.Add(childCtrl.Name, new ChildControl(this, childCtrl));
				}
			}
		}

		/// <summary>
		/// Places every registered control at its stored fractions of the given size.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			foreach (IChildControl info in m_Controls.Values)
			{
				info.Child.SetBounds((int)(info.X * width), (int)(info.Y * height), (int)(info.W * width), (int)(info.H * height));
			}
			Refresh();
		}

		/// <summary>
		/// The password is kept only while both entries agree; otherwise the database would be
		/// created without one, so the note says so.
		/// </summary>
		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			bool bMatch = (textBoxPassword.Text == textBoxConfirm.Text);
			labelNote.Visible = !bMatch;
			if (myApedDatabase != null)
			{
				myApedDatabase.CreatorPwd = bMatch ? textBoxPassword.Text : "";
			}
		}

		/// <summary>
		/// Leaving towards Next or Finish (bCheck set) with two different entries asks for them
		/// again.
		/// </summary>
		private void ApedDatabaseSecurityCtl_Leave(object sender, System.EventArgs e)
		{
			if (ApedGlobal.bCheck && textBoxPassword.Text != textBoxConfirm.Text)
			{
				MessageBox.Show("The creator password and its confirmation do not match. The database will be created without a creator password unless both are entered again.",
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxConfirm.Focus();
			}
		}

		/// <summary>
		/// Hovering an entry means the user is still typing, so the next Leave is not checked.
		/// </summary>
		private void textBox_MouseEnter(object sender, System.EventArgs e)
		{
			ApedGlobal.bCheck = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
			this.groupBoxCreator = new System.Windows.Forms.GroupBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelConfirm = new System.Windows.Forms.Label();
			this.textBoxConfirm = new System.Windows.Forms.TextBox();
			this.labelNote = new System.Windows.Forms.Label();
			this.groupBoxTitle.SuspendLayout();
			this.groupBoxCreator.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(0, 0);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(536, 42);
			this.groupBoxTitle.TabIndex = 1;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(14, 15);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(507, 15);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Set up security options of the new database.";
			// 
			// groupBoxCreator
			// 
			this.groupBoxCreator.Controls.Add(this.labelDescription);
			this.groupBoxCreator.Controls.Add(this.labelPassword);
			this.groupBoxCreator.Controls.Add(this.textBoxPassword);
			this.groupBoxCreator.Controls.Add(this.labelConfirm);
			this.groupBoxCreator.Controls.Add(this.textBoxConfirm);
			this.groupBoxCreator.Controls.Add(this.labelNote);
			this.groupBoxCreator.Location = new System.Drawing.Point(14, 48);
			this.groupBoxCreator.Name = "groupBoxCreator";
			this.groupBoxCreator.Size = new System.Drawing.Size(507, 150);
			this.groupBoxCreator.TabIndex = 2;
			this.groupBoxCreator.TabStop = false;
			this.groupBoxCreator.Text = "Database Creator";
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(18, 20);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(473, 30);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "The creator password is asked for when a backup of this database is made with new security settings. Leave both fields empty for none.";
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(18, 60);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(150, 16);
			this.labelPassword.TabIndex = 1;
			this.labelPassword.Text = "Creator password";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(180, 57);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(249, 21);
			this.textBoxPassword.TabIndex = 2;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxPassword.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
			// 
			// labelConfirm
			// 
			this.labelConfirm.Location = new System.Drawing.Point(18, 90);
			this.labelConfirm.Name = "labelConfirm";
			this.labelConfirm.Size = new System.Drawing.Size(150, 16);
			this.labelConfirm.TabIndex = 3;
			this.labelConfirm.Text = "Confirm password";
			// 
			// textBoxConfirm
			// 
			this.textBoxConfirm.Location = new System.Drawing.Point(180, 87);
			this.textBoxConfirm.Name = "textBoxConfirm";
			this.textBoxConfirm.PasswordChar = '*';
			this.textBoxConfirm.Size = new System.Drawing.Size(249, 21);
			this.textBoxConfirm.TabIndex = 4;
			this.textBoxConfirm.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxConfirm.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
			// 
			// labelNote
			// 
			this.labelNote.ForeColor = System.Drawing.Color.Red;
			this.labelNote.Location = new System.Drawing.Point(180, 117);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(249, 16);
			this.labelNote.TabIndex = 5;
			this.labelNote.Text = "The two entries do not match.";
			this.labelNote.Visible = false;
			// 
			// ApedDatabaseSecurityCtl
			// 
			this.Controls.Add(this.groupBoxCreator);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedDatabaseSecurityCtl";
			this.Size = new System.Drawing.Size(536, 300);
			this.Leave += new System.EventHandler(this.ApedDatabaseSecurityCtl_Leave);
			this.groupBoxTitle.ResumeLayout(false);
			this.groupBoxCreator.ResumeLayout(false);
			this.groupBoxCreator.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
