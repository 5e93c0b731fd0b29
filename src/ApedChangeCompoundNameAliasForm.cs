/*
 * Shows a dialog that asks for a new name and alias when a compound being cloned clashes with an
 * existing one in the target databank, or lets the user overwrite it instead. The constructor
 * stores the caller's context and pre-fills the source and target boxes. It also passes out the
 * compound object that both buttons later fill in. buttonOK_Click validates the name, then the
 * alias, each against the source value, the keys of the new-compound list and the target's name or
 * alias list. buttonOverwritten_Click skips validation, keeps the source name and alias, and sets
 * the object's bOverwritten flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedChangeCompoundNameAliasForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox textBoxOldName;
		private System.Windows.Forms.TextBox textBoxNewName;
		private System.Windows.Forms.Label labelNewName;
		private System.Windows.Forms.Label labelOldName;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Label labelOldAlias;
		private System.Windows.Forms.TextBox textBoxOldAlias;
		private System.Windows.Forms.Label labelNewAlias;
		private System.Windows.Forms.TextBox textBoxNewAlias;
		private System.Windows.Forms.Button buttonOverwritten;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Context supplied by the caller: validation checks the keys of myNewCompounds for both
		/// name and alias, plus myCompoundNames and myCompoundAlias, and myTargetDatabank supplies
		/// the name used in messages.
		/// </summary>
		private IDatabank mySourceDatabank = null;
		private IApedNewCompound mySourceCompound = null;
		private IApedDatabase myApedDatabase = null;
		private IDatabank myTargetDatabank = null;
		private System.Collections.SortedList myNewCompounds = null;
		private System.Collections.ArrayList myCompoundNames = null;
		private System.Collections.ArrayList myCompoundAlias = null;

		/// <summary>
		/// Created with the form and returned through the constructor's out parameter, so the
		/// caller reads the results from this same object after the dialog closes.
		/// </summary>
		private IApedNewCompound myNewCompound  = new ApedNewCompound();
		
		public ApedChangeCompoundNameAliasForm(IDatabank sourceDatabank, 
			IApedNewCompound sourceCompound, 
			IApedDatabase apedDatabase, 
			IDatabank targetDatabank,
			System.Collections.SortedList newCompounds,
			System.Collections.ArrayList compoundNames,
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
			myCompoundNames  = compoundNames;
			myCompoundAlias  = compoundAlias;
			// Assigned before any property is set, so the caller and the form share one object
			// from the start.
			newCompound = myNewCompound;

			textBoxOldName.Text = mySourceCompound.Name;
			// Both target boxes start as the source value with 1 appended, e.g. ABC becomes ABC1.
			textBoxNewName.Text = textBoxOldName.Text + "1";
			textBoxOldName.Enabled = false;
			textBoxOldAlias.Text = mySourceCompound.Alias;
			textBoxNewAlias.Text = textBoxOldAlias.Text + "1";
			textBoxOldAlias.Enabled = false;
			labelNote.Text = "A compound with the same name and alias already exists in Databank " + myTargetDatabank.Name + ". Please enter different name and alias.";
			groupBox1.Text = "Clone a compound from a source databank";
			// Source and target are the same databank when the database alias and the databank
			// name both match; in that case the Overwritten button is hidden, so overwriting is
			// offered only across databanks.
			if (mySourceDatabank.Database.Alias == myTargetDatabank.Database.Alias
				&& mySourceDatabank.Name == myTargetDatabank.Name)
			{
				groupBox1.Text = "Clone a compound within the same databank";
				buttonOverwritten.Visible = false;
			}
			// The suggested name and alias are stored now, so the object carries them before any
			// button is pressed.
			myNewCompound.Name  = textBoxNewName.Text.Trim();
			myNewCompound.Alias = textBoxNewAlias.Text.Trim();
			myNewCompound.SourceCompound = mySourceCompound;
		}

		/// <summary>
		/// Only builds the controls; none of the context fields or prefilled values are set.
		/// </summary>
		public ApedChangeCompoundNameAliasForm()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedChangeCompoundNameAliasForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBoxNewAlias = new System.Windows.Forms.TextBox();
			this.labelNewAlias = new System.Windows.Forms.Label();
			this.textBoxNewName = new System.Windows.Forms.TextBox();
			this.labelNewName = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxOldAlias = new System.Windows.Forms.TextBox();
			this.labelOldAlias = new System.Windows.Forms.Label();
			this.textBoxOldName = new System.Windows.Forms.TextBox();
			this.labelOldName = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelNote = new System.Windows.Forms.Label();
			this.buttonOverwritten = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(8, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 192);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Clone a compound within the same database";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.textBoxNewAlias);
			this.groupBox3.Controls.Add(this.labelNewAlias);
			this.groupBox3.Controls.Add(this.textBoxNewName);
			this.groupBox3.Controls.Add(this.labelNewName);
			this.groupBox3.Location = new System.Drawing.Point(8, 104);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(272, 80);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Target compound";
			// 
			// textBoxNewAlias
			// 
			this.textBoxNewAlias.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBoxNewAlias.Location = new System.Drawing.Point(80, 48);
			this.textBoxNewAlias.Name = "textBoxNewAlias";
			this.textBoxNewAlias.Size = new System.Drawing.Size(184, 20);
			this.textBoxNewAlias.TabIndex = 4;
			this.textBoxNewAlias.TextChanged += new System.EventHandler(this.textBoxNewAlias_TextChanged);
			// 
			// labelNewAlias
			// 
			this.labelNewAlias.Location = new System.Drawing.Point(8, 48);
			this.labelNewAlias.Name = "labelNewAlias";
			this.labelNewAlias.Size = new System.Drawing.Size(64, 16);
			this.labelNewAlias.TabIndex = 3;
			this.labelNewAlias.Text = "Alias";
			// 
			// textBoxNewName
			// 
			this.textBoxNewName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textBoxNewName.Location = new System.Drawing.Point(80, 20);
			this.textBoxNewName.Name = "textBoxNewName";
			this.textBoxNewName.Size = new System.Drawing.Size(184, 20);
			this.textBoxNewName.TabIndex = 0;
			this.textBoxNewName.Leave += new System.EventHandler(this.textBoxNewName_Leave);
			this.textBoxNewName.TextChanged += new System.EventHandler(this.textBoxNewName_TextChanged);
			// 
			// labelNewName
			// 
			this.labelNewName.Location = new System.Drawing.Point(8, 20);
			this.labelNewName.Name = "labelNewName";
			this.labelNewName.Size = new System.Drawing.Size(72, 16);
			this.labelNewName.TabIndex = 2;
			this.labelNewName.Text = "Name:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxOldAlias);
			this.groupBox2.Controls.Add(this.labelOldAlias);
			this.groupBox2.Controls.Add(this.textBoxOldName);
			this.groupBox2.Controls.Add(this.labelOldName);
			this.groupBox2.Location = new System.Drawing.Point(8, 20);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(272, 80);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Source compound";
			// 
			// textBoxOldAlias
			// 
			this.textBoxOldAlias.Location = new System.Drawing.Point(80, 48);
			this.textBoxOldAlias.Name = "textBoxOldAlias";
			this.textBoxOldAlias.Size = new System.Drawing.Size(184, 20);
			this.textBoxOldAlias.TabIndex = 3;
			// 
			// labelOldAlias
			// 
			this.labelOldAlias.Location = new System.Drawing.Point(8, 48);
			this.labelOldAlias.Name = "labelOldAlias";
			this.labelOldAlias.Size = new System.Drawing.Size(56, 16);
			this.labelOldAlias.TabIndex = 2;
			this.labelOldAlias.Text = "Alias";
			// 
			// textBoxOldName
			// 
			this.textBoxOldName.Location = new System.Drawing.Point(80, 20);
			this.textBoxOldName.Name = "textBoxOldName";
			this.textBoxOldName.Size = new System.Drawing.Size(184, 20);
			this.textBoxOldName.TabIndex = 1;
			// 
			// labelOldName
			// 
			this.labelOldName.Location = new System.Drawing.Point(8, 20);
			this.labelOldName.Name = "labelOldName";
			this.labelOldName.Size = new System.Drawing.Size(56, 16);
			this.labelOldName.TabIndex = 0;
			this.labelOldName.Text = "Name:";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(222, 256);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "Change";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelNote
			// 
			this.labelNote.ForeColor = System.Drawing.Color.Red;
			this.labelNote.Location = new System.Drawing.Point(16, 8);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(272, 40);
			this.labelNote.TabIndex = 2;
			this.labelNote.Text = "A compound with the same name already exists in Database. Please enter a differen" +
				"t name.  This is a test for another case.";
			// 
			// buttonOverwritten
			// 
			this.buttonOverwritten.Location = new System.Drawing.Point(136, 256);
			this.buttonOverwritten.Name = "buttonOverwritten";
			this.buttonOverwritten.Size = new System.Drawing.Size(75, 23);
			this.buttonOverwritten.TabIndex = 3;
			this.buttonOverwritten.Text = "Overwritten";
			this.buttonOverwritten.Click += new System.EventHandler(this.buttonOverwritten_Click);
			// 
			// ApedChangeCompoundNameAliasForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 287);
			this.Controls.Add(this.buttonOverwritten);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ApedChangeCompoundNameAliasForm";
			this.Text = "Compound Form";
			this.VisibleChanged += new System.EventHandler(this.ApedChangeCompoundNameAliasForm_VisibleChanged);
			this.Leave += new System.EventHandler(this.ApedChangeCompoundNameAliasForm_Leave);
			this.Load += new System.EventHandler(this.ApedChangeCompoundNameAliasForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		private void ApedChangeCompoundNameAliasForm_Load(object sender, System.EventArgs e)
		{
			// Starts the caret in the new name box, the first of the two target fields.
			textBoxNewName.Focus();
		}

		private void ApedChangeCompoundNameAliasForm_Leave(object sender, System.EventArgs e)
		{
			
		}

		private void ApedChangeCompoundNameAliasForm_VisibleChanged(object sender, System.EventArgs e)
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
			// The name is validated first; if that check fails, the handler returns before the
			// alias is examined.
			if (!ValidateInputName())
			{
				return;
			}
			// The name is stored before the alias check runs, so if the alias is then rejected the
			// shared compound already holds the new name while the dialog stays open.
			myNewCompound.Name = textBoxNewName.Text.Trim();
			
			if (!ValidateInputAlias())
			{
				return;
			}
			myNewCompound.Alias = textBoxNewAlias.Text.Trim();
		
			// Both edits passed, so DialogResult is set to OK for a ShowDialog caller and the
			// dialog closes.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonOverwritten_Click(object sender, System.EventArgs e)
		{
			// Overwriting reuses the source name and alias unchanged and runs no validation. Both
			// buttons end with DialogResult OK, so bOverwritten is what tells the two outcomes
			// apart.
			myNewCompound.Name = mySourceCompound.Name;
			myNewCompound.Alias = mySourceCompound.Alias;
			myNewCompound.bOverwritten = true;

			DialogResult = DialogResult.OK;
			Close();
		}

		private bool ValidateInputName ()
		{
			// Whitespace-only input counts as empty because the text is trimmed before comparing.
			if (textBoxNewName.Text.Trim() == "")
			{
				System.Windows.Forms.MessageBox.Show("The target compound name is required", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewName.Focus();
				return false;
			}
			
			// Compares the box text as typed with the read-only source name.
			if (textBoxNewName.Text == textBoxOldName.Text)
			{
				System.Windows.Forms.MessageBox.Show("The target compound name must be different from the source compound name", "APED", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewName.Focus();
				return false;
			}
			
			// The same myNewCompounds keys are checked here against the name and in
			// ValidateInputAlias against the alias; a null list skips both checks.
			if (myNewCompounds != null && myNewCompounds.ContainsKey(textBoxNewName.Text.Trim()))
			{
				System.Windows.Forms.MessageBox.Show("A target compound with this name already exists",
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewName.Focus();
				return false;
			}

			// ArrayList.Contains uses string equality, so the match is exact and case-sensitive;
			// the new name box converts typed characters to upper case.
			if (myCompoundNames.Contains(textBoxNewName.Text.Trim()))
			{
				string msg = "A compound with this name already exists in Target Databank " + myTargetDatabank.Name;
				System.Windows.Forms.MessageBox.Show(msg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxNewName.Focus();
				return false;
			}
			return true;
		}

		private bool ValidateInputAlias ()
		{
			// Whitespace-only alias counts as empty because the text is trimmed before comparing.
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

			// Exact, case-sensitive match against the target databank's alias list supplied by the
			// caller.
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
