/*
 * A fixed-size dialog that lets the user rename a databank being cloned when its name clashes with
 * one in the target database. A constructor builds the new databank object, proposes the source
 * name with "1" appended, and hands the object back through an out parameter at once, so the
 * caller holds the same instance that the buttons later update. Change runs ValidateInput and
 * stores the trimmed name, while Overwrite keeps the source name and sets bOverwritten. Both set
 * DialogResult to OK before closing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
namespace BelneLia.APED.Controls
{
    //============================================================================
    // Name:		ApedChangeDatabankNameForm
    //
    // Description: This form is used to allow the user to change the name 
    //				for the cloned databank.
    //============================================================================
    public class ApedChangeDatabankNameForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox textBoxNewName;
		private System.Windows.Forms.Button buttonOverWrite;
		
        
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label labelNewName;
        private System.Windows.Forms.Label labelOldName;
        private System.Windows.Forms.Label labelNote;

        /// <summary>
        /// The source and new databank, the target database and the two name lists are filled only
        /// by the parameterised constructors.
        /// </summary>
        private IApedNewDatabank mySourceDatabank;
        private IApedNewDatabank myNewDatabank = new ApedNewDatabank();

        private IApedDatabase myApedDatabase;
        SortedList myDatabankList;
        /// <summary>
        /// Names of target databanks already planned; only the six-argument constructor sets it, so
        /// elsewhere the last check in ValidateInput is skipped.
        /// </summary>
        SortedList myNewDatabList;


        public ApedChangeDatabankNameForm(IApedNewDatabank sourceDatabank, IApedDatabase apedDatabase, SortedList databankList, out IApedNewDatabank newDatabank)
        {	 
            InitializeComponent();

            mySourceDatabank = sourceDatabank;
            myApedDatabase = apedDatabase;
            myDatabankList = databankList;
            // The out parameter gets the object before the dialog is shown, and the caller reads
            // Name and bOverwritten from it after the dialog closes.
            newDatabank = myNewDatabank;

            textBoxName.Text = mySourceDatabank.Name;
            // For a source named ABC this proposes ABC1.
            textBoxNewName.Text = textBoxName.Text + "1";
            textBoxName.Enabled = false;
            // The note names the target database so the user can see where the clash is.
            this.labelNote.Text = "A databank with the same name already exists in Database " + myApedDatabase.Name + ". Please enter a different name.";
            
            // When the source databank's database alias matches the target database name, the
            // clone stays in one database, so the overwrite button is hidden.
            if (mySourceDatabank.Databank.Database.Alias == myApedDatabase.Name)
            {
                groupBox1.Text = "Clone a databank within the same database";
                buttonOverWrite.Visible = false;
            }
            else
            {
                groupBox1.Text = "Clone a databank from a source database";
            }

            string sDescription = "A clone of " + mySourceDatabank.Description;
            
            // Set now so the object carries the proposed name even if neither button is pressed.
            myNewDatabank.Name = textBoxNewName.Text.Trim();
            myNewDatabank.Description = sDescription;
            myNewDatabank.SourceDatabank = mySourceDatabank;
        }

        /// <summary>
        /// A type of 1 or 2 picks the note text, and any other value keeps the designer text.
        /// Unlike the other constructor, this one sets no description. It also keeps the list of
        /// new databank names for the last check in ValidateInput.
        /// </summary>
        public ApedChangeDatabankNameForm(int type, IApedNewDatabank sourceDatabank, IApedDatabase apedDatabase, SortedList databankList, SortedList newDatabankList, out IApedNewDatabank newDatabank)
        {
            InitializeComponent();

            mySourceDatabank = sourceDatabank;
            myApedDatabase = apedDatabase;
            myDatabankList = databankList;
            myNewDatabList = newDatabankList;
            newDatabank = myNewDatabank;

            textBoxName.Text = mySourceDatabank.Name;
            textBoxNewName.Text = textBoxName.Text + "1";

            if (type == 1)
                this.labelNote.Text = "A databank with the same name already exists in Database " + myApedDatabase.Name + ". Please enter a different name.";
            else if (type == 2)
                this.labelNote.Text = "A target databank with the same name already exists in Database " + myApedDatabase.Name + ". Please enter a different name.";

            if (mySourceDatabank.Databank.Database.Alias == myApedDatabase.Name)
            {
                groupBox1.Text = "Clone a databank within the same database";
                buttonOverWrite.Visible = false;
            }
            else
                groupBox1.Text = "Clone a databank from a source database";

            myNewDatabank.Name = textBoxNewName.Text.Trim();
            myNewDatabank.SourceDatabank = mySourceDatabank;
            textBoxName.Enabled = false;
        }

 

        /// <summary>
        /// Leaves the source, database and lists unset, giving only the designer layout.
        /// </summary>
        public ApedChangeDatabankNameForm()
        {
            InitializeComponent();
        }
		
		// <summary>
		// Clean up our resources 
		// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit dispose; base.Dispose runs either way.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
        #region Windows Form Designer generated code
		// <summary>
		// This method is required for Windows Forms designer support.
		// Do not change the method contents inside the source code editor. The Forms designer might
		// need it to re-create the form.
		// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApedChangeDatabankNameForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.labelNewName = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelOldName = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonOverWrite = new System.Windows.Forms.Button();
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
            this.groupBox1.Size = new System.Drawing.Size(288, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Clone a databank within the same database";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxNewName);
            this.groupBox3.Controls.Add(this.labelNewName);
            this.groupBox3.Location = new System.Drawing.Point(8, 80);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(272, 52);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "New databank";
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
            this.groupBox2.Controls.Add(this.textBoxName);
            this.groupBox2.Controls.Add(this.labelOldName);
            this.groupBox2.Location = new System.Drawing.Point(8, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(272, 52);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Source databank";
            // 
            // textBoxName
            //
            this.textBoxName.Location = new System.Drawing.Point(80, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(184, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // labelOldName
            // 
            this.labelOldName.Location = new System.Drawing.Point(8, 20);
            this.labelOldName.Name = "labelOldName";
            this.labelOldName.Size = new System.Drawing.Size(80, 16);
            this.labelOldName.TabIndex = 0;
            this.labelOldName.Text = "Name:";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(224, 192);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Change";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelNote
            // 
            this.labelNote.ForeColor = System.Drawing.Color.Red;
            this.labelNote.Location = new System.Drawing.Point(16, 8);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(272, 32);
            this.labelNote.TabIndex = 2;
            this.labelNote.Text = "A databank with the same name already exists in Aped16. Please enter a different databank name. ";
            //
            // buttonOverWrite
            //
            this.buttonOverWrite.Location = new System.Drawing.Point(136, 192);
            this.buttonOverWrite.Name = "buttonOverWrite";
            this.buttonOverWrite.Size = new System.Drawing.Size(72, 23);
            this.buttonOverWrite.TabIndex = 3;
            this.buttonOverWrite.Text = "Overwritten";
            this.buttonOverWrite.Click += new System.EventHandler(this.buttonOverWrite_Click);
            // 
            // ApedChangeDatabankNameForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(304, 223);
            this.Controls.Add(this.buttonOverWrite);
            this.Controls.Add(this.labelNote);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ApedChangeDatabankNameForm";
            this.Text = "Databank Form";
            this.VisibleChanged += new System.EventHandler(this.ApedChangeDatabankNameForm_VisibleChanged);
            this.Leave += new System.EventHandler(this.ApedChangeDatabankNameForm_Leave);
            this.Load += new System.EventHandler(this.ApedChangeDatabankNameForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Puts the caret in the new-name box so the proposed name can be edited at once.
        /// </summary>
        private void ApedChangeDatabankNameForm_Load(object sender, System.EventArgs e)
        {
            textBoxNewName.Focus();
        }

        private void ApedChangeDatabankNameForm_Leave(object sender, System.EventArgs e)
        {
        }

        private void ApedChangeDatabankNameForm_VisibleChanged(object sender, System.EventArgs e)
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

        private void textBoxNewCASNum_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Nothing is stored and the dialog stays open while ValidateInput fails.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (ValidateInput())
            {
                // The trimmed name is stored.
                myNewDatabank.Name = textBoxNewName.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Skips ValidateInput: the name reverts to the source name, and bOverwritten is set on the
        /// shared object for the caller to read.
        /// </summary>
        private void buttonOverWrite_Click(object sender, System.EventArgs e)
        {
            myNewDatabank.Name = mySourceDatabank.Name;
            myNewDatabank.bOverwritten = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #region private void ValidateInput()
        /// <summary>
        /// Runs the checks in order and stops at the first failure, which shows a warning,
        /// refocuses the new-name box and returns false. The first two checks compare the text as
        /// entered, while the two list lookups use it trimmed. With source ABC, an entry of ABC
        /// fails the second check, and ABC2 passes if neither list holds it as a key.
        /// </summary>
        private bool ValidateInput()
        {

            if (textBoxNewName.Text == "")
            {
                MessageBox.Show("The target databank name is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxNewName.Focus();
                return false;
            }

            else if (textBoxNewName.Text == textBoxName.Text)
            {
                MessageBox.Show("The target databank name must be different from the source databank name", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxNewName.Focus();
                return false;
            }

            else if (myDatabankList != null && myDatabankList.ContainsKey(textBoxNewName.Text.Trim()))
            {
                string message = "A databank with this name already exists in Target Database " + myApedDatabase.Name;
                MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxNewName.Focus();
                return false;
            }

            else if (myNewDatabList != null && myNewDatabList.ContainsKey(textBoxNewName.Text.Trim()))
            {
                string message = "A target databank with this name already exists";
                MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxNewName.Focus();
                return false;
            }

            else
                return true;
        }
        #endregion

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {

        }
	}
}
