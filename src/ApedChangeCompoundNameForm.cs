/*
 * Lets the user give a compound that is being cloned a new name when its name already exists in
 * the target databank. The constructor fills in the source name and a suggested new name, and
 * hands the caller a result object through its out parameter. When OK is clicked,
 * ValidateInputName checks the typed name against the source name, the names already chosen for
 * other new compounds and the target's compound names. Only if every check passes is the result's
 * Name updated and the dialog closed with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Dialog shown when a compound's name already exists in the target databank. It asks for a
	/// new name and returns the result through the constructor's out parameter.
	/// </summary>
	public class ApedChangeCompoundNameForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Label labelOldName;
		private System.Windows.Forms.TextBox textBoxOldName;
		private System.Windows.Forms.Label labelNewName;
		private System.Windows.Forms.TextBox textBoxNewName;
		private System.ComponentModel.Container components = null;

		private IApedNewCompound mySourceCompound = null;
		/// <summary>
		/// Keyed by name; a key equal to the entered name makes that name invalid.
		/// </summary>
		private System.Collections.SortedList myNewCompounds = null;
		/// <summary>
		/// Target databank compound names, matched with ArrayList.Contains, so the entered name
		/// must match an entry exactly.
		/// </summary>
		private System.Collections.ArrayList myCompoundNames = null;
		/// <summary>
		/// Name of the target databank, for the messages; the wizard's new databank name when the
		/// target databank does not exist yet.
		/// </summary>
		private string myTargetDatabankName = "";

		/// <summary>
		/// Created with the field so the constructor can hand it out before the dialog is shown.
		/// </summary>
		private IApedNewCompound myNewCompound = new ApedNewCompound();

		/// <summary>
		/// The caller gets the result object at once; it holds the suggested name until OK stores
		/// a name that passed the checks.
		/// </summary>
		public ApedChangeCompoundNameForm(IDatabank sourceDatabank,
			IApedNewCompound sourceCompound,
			IApedDatabase apedDatabase,
			IDatabank targetDatabank,
			System.Collections.SortedList newCompounds,
			System.Collections.ArrayList compoundNames,
			out IApedNewCompound newCompound)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			mySourceCompound = sourceCompound;
			myNewCompounds = newCompounds;
			myCompoundNames = compoundNames;
			// The caller holds this same object, so the Name assigned in buttonOK_Click is visible
			// to the caller without any return value.
			newCompound = myNewCompound;
			if (targetDatabank != null)
			{
				myTargetDatabankName = targetDatabank.Name;
			}
			else if (apedDatabase != null && apedDatabase.TargetDatabankName != null)
			{
				myTargetDatabankName = apedDatabase.TargetDatabankName;
			}

			// The source compound is dereferenced here, so it must not be null.
			textBoxOldName.Text = mySourceCompound.Name;
			// Suggests the source name with "1" appended, so "WATER" becomes "WATER1".
			textBoxNewName.Text = textBoxOldName.Text + "1";
			// The old name is for display only; ValidateInputName compares against this text.
			textBoxOldName.Enabled = false;
			labelNote.Text = "A compound with the same name already exists in Databank " + myTargetDatabankName + ". Please enter a different name.";
			groupBox1.Text = "Clone a compound from a source databank";
			// Counts as the same databank only when both the database alias and the databank name
			// match, which needs both databanks to be non-null.
			if (targetDatabank != null && sourceDatabank != null
				&& sourceDatabank.Database.Alias == targetDatabank.Database.Alias && sourceDatabank.Name == targetDatabank.Name)
			{
				groupBox1.Text = "Clone a compound within the same databank";
			}
			// The alias is kept from the source compound. This dialog changes only the name.
			myNewCompound.Name = textBoxNewName.Text.Trim();
			myNewCompound.Alias = mySourceCompound.Alias;
			// Links the result back to the source compound.
			myNewCompound.SourceCompound = mySourceCompound;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedChangeCompoundNameForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBoxNewName = new System.Windows.Forms.TextBox();
			this.labelNewName = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxOldName = new System.Windows.Forms.TextBox();
			this.labelOldName = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelNote = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Clone a compound within the same database";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.textBoxNewName);
			this.groupBox3.Controls.Add(this.labelNewName);
			this.groupBox3.Location = new System.Drawing.Point(8, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(272, 64);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Target compound";
			// 
			// textBoxNewName
			// 
			this.textBoxNewName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBoxNewName.Location = new System.Drawing.Point(80, 24);
			this.textBoxNewName.Name = "textBoxNewName";
			this.textBoxNewName.Size = new System.Drawing.Size(184, 20);
			this.textBoxNewName.TabIndex = 4;
			// 
			// labelNewName
			// 
			this.labelNewName.Location = new System.Drawing.Point(8, 24);
			this.labelNewName.Name = "labelNewName";
			this.labelNewName.Size = new System.Drawing.Size(64, 16);
			this.labelNewName.TabIndex = 3;
			this.labelNewName.Text = "Name";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxOldName);
			this.groupBox2.Controls.Add(this.labelOldName);
			this.groupBox2.Location = new System.Drawing.Point(8, 20);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(272, 64);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Source compound";
			// 
			// textBoxOldName
			// 
			this.textBoxOldName.Location = new System.Drawing.Point(80, 24);
			this.textBoxOldName.Name = "textBoxOldName";
			this.textBoxOldName.Size = new System.Drawing.Size(184, 20);
			this.textBoxOldName.TabIndex = 3;
			// 
			// labelOldName
			// 
			this.labelOldName.Location = new System.Drawing.Point(8, 24);
			this.labelOldName.Name = "labelOldName";
			this.labelOldName.Size = new System.Drawing.Size(56, 16);
			this.labelOldName.TabIndex = 2;
			this.labelOldName.Text = "Name";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(222, 216);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelNote
			// 
			this.labelNote.ForeColor = System.Drawing.Color.Red;
			this.labelNote.Location = new System.Drawing.Point(16, 8);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(272, 24);
			this.labelNote.TabIndex = 2;
			this.labelNote.Text = "A compound with the same name already exists in Database. Please enter a differen" +
				"t name. ";
			// 
			// ApedChangeCompoundNameForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 248);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedChangeCompoundNameForm";
			this.Text = "Compound Form";
			this.Load += new System.EventHandler(this.ApedChangeCompoundNameForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Focus goes to the new-name box so the suggested name can be edited straight away.
		/// </summary>
		private void ApedChangeCompoundNameForm_Load(object sender, System.EventArgs e)
		{
			textBoxNewName.Focus();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// On a failed check the dialog stays open and the name of the result is unchanged.
			if (ValidateInputName())
			{
				// Trimmed here just as in the check, so the stored name is exactly the name that
				// was validated.
				myNewCompound.Name = textBoxNewName.Text.Trim();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// The checks run in order and only the first failure is reported. For example, with source
		/// "WATER", typing "water " shows as "WATER " because the box upper-cases what is typed; it
		/// trims to "WATER" and is rejected as equal to the source.
		/// </summary>
		private bool ValidateInputName()
		{
			string name = textBoxNewName.Text.Trim();
			string message = null;
			if (name == "")
			{
				message = "The target compound name is required";
			}
			else if (name == textBoxOldName.Text)
			{
				message = "The target compound name must be different from the source compound name";
			}
			else if (myNewCompounds != null && myNewCompounds.ContainsKey(name))
			{
				message = "A target compound with this name already exists";
			}
			else if (myCompoundNames != null && myCompoundNames.Contains(name))
			{
				message = "A compound with this name already exists in Target Databank " + myTargetDatabankName;
			}
			// On failure, the message is shown, focus returns to the new-name box and false keeps
			// the dialog open.
			if (message != null)
			{
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewName.Focus();
				return false;
			}
			return true;
		}
	}
}
