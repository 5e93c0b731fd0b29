/*
 * Dialog that collects a name and description for a new databank and creates it through the
 * database's databank-manager interface. SetDatabase has to be called first. It stores the
 * database, casts it to IDatabankManager and fetches the databank collection that the
 * duplicate-name check walks. The OK handler runs its checks in order: manager present, name
 * non-empty, name not already taken, description non-empty. It then calls AddDatabank, and on
 * success sets DialogResult.OK so that NewDatabank holds the created databank. Cancel closes
 * through the DialogResult set on its button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for APEDAddNewDatabankForm.
	/// </summary>
	public class ApedAddNewDatabankForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxDbankName_;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxDbankDesc_;
		private System.Windows.Forms.Button buttonOK_;
		private System.Windows.Forms.Button buttonCancel_;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Reads the name box directly, so it returns whatever was typed whether or not a databank
		/// was created.
		/// </summary>
		public string NewDatabankName
		{
			get
			{
				return textBoxDbankName_.Text;
			}
		}

		/// <summary>
		/// Stays null unless the AddDatabank call in the OK handler returned without throwing.
		/// </summary>
		public IDatabank NewDatabank
		{
			get
			{
				return iNewDatabank_;
			}
		}

		public ApedAddNewDatabankForm()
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
				if(components != null)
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxDbankName_ = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxDbankDesc_ = new System.Windows.Forms.TextBox();
			this.buttonOK_ = new System.Windows.Forms.Button();
			this.buttonCancel_ = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Databank Name:";
			// 
			// textBoxDbankName_
			// 
			this.textBoxDbankName_.Location = new System.Drawing.Point(128, 16);
			this.textBoxDbankName_.Name = "textBoxDbankName_";
			this.textBoxDbankName_.Size = new System.Drawing.Size(312, 20);
			this.textBoxDbankName_.TabIndex = 1;
			this.textBoxDbankName_.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Databank Description:";
			// 
			// textBoxDbankDesc_
			// 
			this.textBoxDbankDesc_.Location = new System.Drawing.Point(128, 48);
			this.textBoxDbankDesc_.Name = "textBoxDbankDesc_";
			this.textBoxDbankDesc_.Size = new System.Drawing.Size(312, 20);
			this.textBoxDbankDesc_.TabIndex = 3;
			this.textBoxDbankDesc_.Text = "";
			// 
			// buttonOK_
			// 
			this.buttonOK_.Location = new System.Drawing.Point(160, 88);
			this.buttonOK_.Name = "buttonOK_";
			this.buttonOK_.Size = new System.Drawing.Size(77, 23);
			this.buttonOK_.TabIndex = 6;
			this.buttonOK_.Text = "OK";
			this.buttonOK_.Click += new System.EventHandler(this.buttonOK__Click);
			// 
			// buttonCancel_
			// 
			this.buttonCancel_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel_.Location = new System.Drawing.Point(248, 88);
			this.buttonCancel_.Name = "buttonCancel_";
			this.buttonCancel_.TabIndex = 7;
			this.buttonCancel_.Text = "Cancel";
			// 
			// ApedAddNewDatabankForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 133);
			this.Controls.Add(this.buttonCancel_);
			this.Controls.Add(this.buttonOK_);
			this.Controls.Add(this.textBoxDbankDesc_);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxDbankName_);
			this.Controls.Add(this.label1);
			this.Name = "ApedAddNewDatabankForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add New Databank";
			this.ResumeLayout(false);

		}
		#endregion

		private IDatabase iDB_;
		private IDatabankCollection iDBankCol_;
		private IDatabank iNewDatabank_;

		private IDatabankManager iDbankMgr_;

		public void SetDatabase(IDatabase iDB)
		{
			iDB_ = iDB;
			// The "as" cast gives null when the database does not implement IDatabankManager. If
			// SetDatabase was never called it is null too. Either way the OK handler stops at its
			// first check with an error box.
			iDbankMgr_ = iDB_ as IDatabankManager;
			iDB_.EnumerateDatabanks(out iDBankCol_);
		}

		private void buttonOK__Click(object sender, System.EventArgs e)
		{
			if (iDbankMgr_ == null)
			{
				MessageBox.Show(this, "Could not access the databank creation functions on the database", "Access violation", MessageBoxButtons.OK);
				return;
			}

			if (textBoxDbankName_.Text == null || textBoxDbankName_.Text == "")
			{
				MessageBox.Show(this, "You must enter a valid Databank name", "No name entered", MessageBoxButtons.OK);
				return;
			}

			// Each existing databank's Name is compared with the typed text using ==, and the
			// first match stops the handler before anything is created.
			foreach (IDatabank iDBnk in iDBankCol_)
			{
				if (iDBnk.Name == textBoxDbankName_.Text)
				{
					MessageBox.Show(this, "A databank with this name already exists", "Databank already exists", MessageBoxButtons.OK);
					return;
				}
			}

			if (textBoxDbankDesc_.Text == null || textBoxDbankDesc_.Text == "")
			{
				MessageBox.Show(this, "You must enter a valid Databank description", "No description entered", MessageBoxButtons.OK);
				return;
			}

			try
			{
				// The middle argument is passed as null. The result is kept so that the
				// NewDatabank property can return it after the dialog closes.
				iNewDatabank_ = iDbankMgr_.AddDatabank(textBoxDbankName_.Text, null, textBoxDbankDesc_.Text);
			}
			catch (Exception ex)
			{
				// Uses the inner exception's message when there is one, otherwise the outer
				// message. The form stays open so the user can change the input and press OK
				// again.
				string msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
				msg = "Failed to create the new databank: " + msg;
				MessageBox.Show(this, msg);
				return;
			}
			// The DialogResult is set only after creation succeeds, so a ShowDialog caller sees OK
			// only when NewDatabank is set.
			DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
