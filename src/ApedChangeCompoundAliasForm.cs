/*
 * Shows a dialog that asks for a new alias when a compound being cloned into a target databank
 * clashes with an existing alias. The constructor copies the caller's context into fields and
 * pre-fills the boxes. Through its out parameter it returns the same compound object that the OK
 * handler later updates. buttonOK_Click runs ValidateInputAlias, which checks the trimmed alias
 * against the source alias, the keys of the new-compound list and the target's alias list. Only
 * when all checks pass does it store the alias, set DialogResult to OK and close.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedChangeCompoundAliasForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Label labelOldAlias;
		private System.Windows.Forms.TextBox textBoxOldAlias;
		private System.Windows.Forms.Label labelNewAlias;
		private System.Windows.Forms.TextBox textBoxNewAlias;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Context supplied by the caller: validation reads the keys of myNewCompounds and the
		/// entries of myCompoundAlias, and myTargetDatabank supplies the databank name used in
		/// messages.
		/// </summary>
		private IDatabank mySourceDatabank = null;
		private IApedNewCompound mySourceCompound = null;
		private IApedDatabase myApedDatabase = null;
		private IDatabank myTargetDatabank = null;
		private System.Collections.SortedList myNewCompounds = null;
		private System.Collections.ArrayList myCompoundAlias = null;

		/// <summary>
		/// Created with the form and returned to the caller through the constructor's out
		/// parameter, so changes made here are visible to the caller after the dialog closes.
		/// </summary>
		private IApedNewCompound myNewCompound  = new ApedNewCompound();
		
		public ApedChangeCompoundAliasForm(IDatabank sourceDatabank, 
			IApedNewCompound sourceCompound, 
			IApedDatabase apedDatabase, 
			IDatabank targetDatabank,
			System.Collections.SortedList newCompounds,
			System.Collections.ArrayList compoundAlias,
			out IApedNewCompound newCompound)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			mySourceDatabank = sourceDatabank;
			mySourceCompound = sourceCompound;
			myApedDatabase   = apedDatabase;
			myTargetDatabank = targetDatabank;
			myNewCompounds   = newCompounds;
			myCompoundAlias  = compoundAlias;
			// Assigned before any property is set, so the caller's reference and myNewCompound are
			// the same object from the start.
			newCompound = myNewCompound;

			textBoxOldAlias.Text = mySourceCompound.Alias;
			// Suggests a distinct alias by appending 1, e.g. source alias ABC gives ABC1, which
			// the user may keep or edit.
			textBoxNewAlias.Text = textBoxOldAlias.Text + "1";
			textBoxOldAlias.Enabled = false;
			labelNote.Text = "A compound with the same alias already exists in Databank " + myTargetDatabank.Name + ". Please enter a different alias.";
			groupBox1.Text = "Clone a compound from a source databank";
			// Source and target count as the same databank only when both the database alias and
			// the databank name match; then the group title says the clone stays within one
			// databank.
			if (mySourceDatabank.Database.Alias == myTargetDatabank.Database.Alias
				&& mySourceDatabank.Name == myTargetDatabank.Name)
			{
				groupBox1.Text = "Clone a compound within the same databank";
			}
			// The clone keeps the source name, since this form changes only the alias; the
			// prefilled alias is stored now, so the object already holds a value before OK is
			// pressed.
			myNewCompound.Name  = mySourceCompound.Name;
			myNewCompound.Alias = textBoxNewAlias.Text.Trim();
			myNewCompound.SourceCompound = mySourceCompound;
		}

		/// <summary>
		/// Only builds the controls; none of the context fields or prefilled values are set.
		/// </summary>
		public ApedChangeCompoundAliasForm()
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
			// Designer components are released only on an explicit dispose, then the base form
			// does its own cleanup.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedChangeCompoundAliasForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBoxNewAlias = new System.Windows.Forms.TextBox();
			this.labelNewAlias = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxOldAlias = new System.Windows.Forms.TextBox();
			this.labelOldAlias = new System.Windows.Forms.Label();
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
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.textBoxNewAlias);
			this.groupBox3.Controls.Add(this.labelNewAlias);
			this.groupBox3.Location = new System.Drawing.Point(8, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(272, 64);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Target compound";
			// 
			// textBoxNewAlias
			// 
			this.textBoxNewAlias.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBoxNewAlias.Location = new System.Drawing.Point(80, 24);
			this.textBoxNewAlias.Name = "textBoxNewAlias";
			this.textBoxNewAlias.Size = new System.Drawing.Size(184, 20);
			this.textBoxNewAlias.TabIndex = 4;
			this.textBoxNewAlias.TextChanged += new System.EventHandler(this.textBoxNewAlias_TextChanged);
			// 
			// labelNewAlias
			// 
			this.labelNewAlias.Location = new System.Drawing.Point(8, 24);
			this.labelNewAlias.Name = "labelNewAlias";
			this.labelNewAlias.Size = new System.Drawing.Size(64, 16);
			this.labelNewAlias.TabIndex = 3;
			this.labelNewAlias.Text = "Alias";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxOldAlias);
			this.groupBox2.Controls.Add(this.labelOldAlias);
			this.groupBox2.Location = new System.Drawing.Point(8, 20);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(272, 64);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Source compound";
			// 
			// textBoxOldAlias
			// 
			this.textBoxOldAlias.Location = new System.Drawing.Point(80, 24);
			this.textBoxOldAlias.Name = "textBoxOldAlias";
			this.textBoxOldAlias.Size = new System.Drawing.Size(184, 20);
			this.textBoxOldAlias.TabIndex = 3;
			// 
			// labelOldAlias
			// 
			this.labelOldAlias.Location = new System.Drawing.Point(8, 24);
			this.labelOldAlias.Name = "labelOldAlias";
			this.labelOldAlias.Size = new System.Drawing.Size(56, 16);
			this.labelOldAlias.TabIndex = 2;
			this.labelOldAlias.Text = "Alias";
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
			// ApedChangeCompoundAliasForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 248);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedChangeCompoundAliasForm";
			this.Text = "Compound Form";
			this.VisibleChanged += new System.EventHandler(this.ApedChangeCompoundAliasForm_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedChangeCompoundAliasForm_Leave);
			this.Load += new System.EventHandler(this.ApedChangeCompoundAliasForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		private void ApedChangeCompoundAliasForm_Load(object sender, System.EventArgs e)
		{
			// Puts the caret in the new alias box, the only editable field.
			textBoxNewAlias.Focus();
		}

		private void ApedChangeCompoundAliasForm_Leave(object sender, System.EventArgs e)
		{
			
		}

		private void ApedChangeCompoundAliasForm_VisibleChanged(object sender, System.EventArgs e)
		{
			
		}

		private void textBoxNewName_TextChanged(object sender, System.EventArgs e)
		{
						
		}

		private void textBoxNewName_Leave(object sender, System.EventArgs e)
		{
		
		}

		private void textBoxNewAlias_TextChanged(object sender, System.EventArgs e)
		{
			
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
		
			// The alias reaches the shared compound only after validation succeeds; on failure the
			// dialog stays open with focus back in the alias box.
			if (ValidateInputAlias())
			{
				myNewCompound.Alias = textBoxNewAlias.Text.Trim();
				// Setting DialogResult lets a ShowDialog caller see OK, and Close then ends the
				// dialog.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private bool ValidateInputAlias ()
		{
			// Whitespace-only input counts as empty because the text is trimmed before comparing.
			if (textBoxNewAlias.Text.Trim() == "")
			{
				System.Windows.Forms.MessageBox.Show("The target compound alias is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewAlias.Focus();
				return false;
			}
			
			// Compares the box text as typed with the read-only source alias.
			if (textBoxNewAlias.Text == textBoxOldAlias.Text)
			{
				System.Windows.Forms.MessageBox.Show("The target compound alias must be different from the source compound alias", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewAlias.Focus();
				return false;
			}
			
			// When myNewCompounds is null this check is skipped; otherwise the trimmed alias must
			// not already be one of its keys.
			if (myNewCompounds != null && myNewCompounds.ContainsKey(textBoxNewAlias.Text.Trim()))
			{
				System.Windows.Forms.MessageBox.Show("A target compound with this alias already exists",
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewAlias.Focus();
				return false;
			}

			// ArrayList.Contains uses string equality, so the match is exact and case-sensitive;
			// the new alias box converts typed characters to upper case.
			if (myCompoundAlias.Contains(textBoxNewAlias.Text.Trim()))
			{
				string msg = "A compound with this alias already exists in Target Databank " + myTargetDatabank.Name;
				System.Windows.Forms.MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewAlias.Focus();
				return false;
			}
			return true;
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
