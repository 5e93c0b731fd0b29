/*
 * Lets the user edit a list of compound class names held by an IApedProperty. The constructor
 * copies the property's NewValues into a working list and keeps OldValues only for lookups, since
 * names already there are rejected as existing. The list box is rebuilt from the working list
 * after every edit. The Add button toggles between "Add" (commit the typed name) and "New" (clear
 * the box for a fresh entry), depending on whether a list item was picked. Only OK writes the
 * working list back to the property, as null when it is empty; Cancel just closes, so the copy is
 * dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCompClassValuesForm.
	/// </summary>
	public class ApedCompClassValuesForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ListBox listBoxClasses;
        /// <summary>
        /// Its CharacterCasing is set to Upper in InitializeComponent, so typed names arrive
        /// uppercased.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxClass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelClass;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonChange;

        /// <summary>
        /// Set only when the constructor receives a non-null property; buttonOK_Click writes the
        /// result back through it.
        /// </summary>
        private IApedProperty myApedProperty;

        /// <summary>
        /// Names already held in OldValues; a new or changed name found here gets the "already
        /// exists" warning. It stays null when OldValues is null, so every lookup tests it for null
        /// first.
        /// </summary>
        private ArrayList myDefaultCompClasses;

        /// <summary>
        /// Working copy shown in the list box; Add, Change and Remove edit only this list until OK
        /// is pressed.
        /// </summary>
        private ArrayList myNewCompClasses;
        /// <summary>
        /// Set on Enter and read on Leave: true when the box is entered with no list item selected
        /// or with empty text, so the Leave checks run for fresh entries and not for edits of a
        /// selected item.
        /// </summary>
        private bool mybCheck = true;

        public ApedCompClassValuesForm()
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
        }

        public ApedCompClassValuesForm(IApedProperty apedProperty)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (apedProperty != null)
            {
                this.myApedProperty = apedProperty;

                if (apedProperty.OldValues != null)
                {
                    // The cast needs OldValues to be an ArrayList; the list is kept by reference
                    // and only read.
                    this.myDefaultCompClasses = (ArrayList)apedProperty.OldValues;
                }

                if (apedProperty.NewValues != null)
                {
                    // Edits go into a copy, so the property's own list changes only on OK.
                    this.myNewCompClasses = new ArrayList((ArrayList)apedProperty.NewValues);

                    // Fills the list box right away, before Load runs SetFocus and rebuilds it
                    // again.
                    this.ReSetCompClasses();
                }
                else
                {
                    // An empty working list lets later Contains, Add and Count calls run without
                    // null checks.
                    this.myNewCompClasses = new ArrayList();
                }

            }
        }
		

        /// <summary>
        /// Change is enabled only when an item is selected and the trimmed text differs from it;
        /// for selected "ABC" and text "ABC ", the trim makes them equal, so Change stays disabled.
        /// With no selection the button state is left as it is.
        /// </summary>
        private void textBoxClass_TextChanged(object sender, System.EventArgs e)
        {
            if (this.listBoxClasses.SelectedItem != null)
            {
                if (this.listBoxClasses.SelectedItem.ToString() == this.textBoxClass.Text.Trim())
                {
                    this.buttonChange.Enabled = false;
                }
                else
                {
                    this.buttonChange.Enabled = true;
                }
            }
         }

        private void textBoxClass_Enter(object sender, EventArgs e)
        {
            if ((this.listBoxClasses.SelectedItem == null) || (this.textBoxClass.Text.Trim() == ""))
            {
                this.mybCheck = true;
            }
            else
            {
                this.mybCheck = false;
            }
        }

        /// <summary>
        /// Early validation when focus leaves the box: the three checks run one after another, and
        /// each failure warns, clears the text and puts focus back.
        /// </summary>
        private void textBoxClass_Leave(object sender, EventArgs e)
        {
            if (this.mybCheck)
            {
                if (this.textBoxClass.Text.Trim() != "")
                {
                    if ((myDefaultCompClasses != null) && (this.myDefaultCompClasses.Count > 0) &&
                        (this.myDefaultCompClasses.Contains(this.textBoxClass.Text.Trim())))
                    {
                        MessageBox.Show("This compound class already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.textBoxClass.Text = "";
                        this.textBoxClass.Focus();
                    }
                    if ((this.myNewCompClasses != null) && (this.myNewCompClasses.Count > 0) &&
                        (this.myNewCompClasses.Contains(this.textBoxClass.Text.Trim())))
                    {
                        MessageBox.Show("This compound class is already added", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.textBoxClass.Text = "";
                        this.textBoxClass.Focus();
                    }
                    char inputChar;
                    // The out parameter carries the offending character, and a space gets its own
                    // message.
                    if (ApedSharedMethods.IsAnySpecialCharacter(this.textBoxClass.Text.Trim(), out inputChar))
                    {
                        if (inputChar == ' ')
                        {
                            MessageBox.Show("A compound class cannot contain a white space", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            string strMsg = "A compound class cannot contain \"" + inputChar.ToString() + "\"";
                            MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        this.textBoxClass.Text = "";
                        this.textBoxClass.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Return adds only in Add mode; Handled stops the key from being processed further.
        /// </summary>
        private void textBoxClass_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((this.buttonAdd.Text == "Add") && (e.KeyCode == Keys.Return))
            {
                e.Handled = true;
                this.AddClass();
            }
        }

        /// <summary>
        /// Picking an item loads it into the text box and switches the form to New mode; empty
        /// entries are ignored.
        /// </summary>
        private void listBoxClasses_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.listBoxClasses.SelectedItem == null)
            {
                return;
            }
            string strSelectedItem = this.listBoxClasses.SelectedItem.ToString();
            if (strSelectedItem != "")
            {
                this.SetText(strSelectedItem);
            }
        }

        /// <summary>
        /// In New mode the click only clears the box for a fresh entry; in Add mode it commits the
        /// text.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            if (this.buttonAdd.Text == "New")
            {
                this.SetFocus();
            }
            else
            {
                this.AddClass();
            }
        }

        /// <summary>
        /// Replacing a selected entry needs valid input that is in neither the default nor the
        /// working list; any failure warns and leaves the list unchanged.
        /// </summary>
        private void buttonChange_Click(object sender, System.EventArgs e)
        {
            if (this.listBoxClasses.SelectedItem != null)
            {
                if (!this.ValidateInput())
                {
                    return;
                }
                if ((this.myDefaultCompClasses != null) && this.myDefaultCompClasses.Contains(this.textBoxClass.Text.Trim()))
                {
                    MessageBox.Show("This compound class already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.textBoxClass.Focus();
                    return;
                }
                if (this.myNewCompClasses.Contains(this.textBoxClass.Text.Trim()))
                {
                    MessageBox.Show("This compound class is already added", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.textBoxClass.Focus();
                    return;
                }
                this.listBoxClasses.SelectedItem = this.textBoxClass.Text.Trim();
                this.RemoveFromNewCompClasses(this.listBoxClasses.SelectedItem.ToString());
                this.AddToNewCompClasses(this.textBoxClass.Text.Trim());
                // SetFocus rebuilds the list box from the working list, so the display follows the
                // replacement.
                this.SetFocus();
            }
        }

        private void buttonChange_Enter(object sender, EventArgs e)
        {
        }

        private void buttonChange_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The list box mirrors the working list, so a selected item is normally found and removed;
        /// SetFocus then returns to Add mode.
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            if (this.listBoxClasses.SelectedItem == null)
            {
                MessageBox.Show("No compound classes selected to be removed", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.listBoxClasses.Focus();
            }
            else
            {
                string strSelectedItem = this.listBoxClasses.SelectedItem.ToString();
                if (this.myNewCompClasses.Contains(strSelectedItem))
                {
                    this.RemoveFromNewCompClasses(strSelectedItem);
                    this.SetFocus();
                }
            }
        }

        /// <summary>
        /// Hands over the working copy itself; an empty list is stored as null rather than as an
        /// empty list.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.myNewCompClasses.Count > 0)
            {
                this.myApedProperty.NewValues = this.myNewCompClasses;
            }
            else
            {
                this.myApedProperty.NewValues = null;
            }
            this.Close();
        }

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Starts in Add mode with the list box filled from the working list.
		/// </summary>
		private void ApedCompClassValuesForm_Load(object sender, System.EventArgs e)
		{
            this.SetFocus();
		}

		private void ApedCompClassValuesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Only repaints; the close is not cancelled.
			this.Refresh();
		}

        /// <summary>
        /// The Contains guard keeps the working list free of duplicates even if a caller skips its
        /// own check.
        /// </summary>
        private void AddToNewCompClasses(string newClass)
        {
            if (!myNewCompClasses.Contains(newClass))
            {
                myNewCompClasses.Add(newClass);
            }
        }

        private void RemoveFromNewCompClasses(string newClass)
        {
            if (myNewCompClasses.Contains(newClass))
            {
                myNewCompClasses.Remove(newClass);
            }
        }

        /// <summary>
        /// Resets to Add mode. Change is disabled after the text is cleared because clearing fires
        /// TextChanged, which can enable Change while an item is still selected; rebuilding the
        /// list then drops that selection.
        /// </summary>
        private void SetFocus()
        {
            this.textBoxClass.Text = "";
            this.buttonAdd.Text = "Add";
            this.buttonChange.Enabled = false;
            this.buttonRemove.Enabled = false;
            this.ReSetCompClasses();
            this.textBoxClass.Focus();
        }

        /// <summary>
        /// After valid input either warns about a duplicate or adds the trimmed name; SetFocus runs
        /// in both cases, so the box is cleared even after a warning.
        /// </summary>
        private void AddClass()
        {
            if (this.ValidateInput())
            {
                if ((this.myDefaultCompClasses != null) && this.myDefaultCompClasses.Contains(this.textBoxClass.Text.Trim()))
                {
                    MessageBox.Show("This compound class already exists", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (this.myNewCompClasses.Contains(this.textBoxClass.Text.Trim()))
                {
                    MessageBox.Show("This compound class is already added", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    this.AddToNewCompClasses(this.textBoxClass.Text.Trim());
                }
                this.SetFocus();
            }
        }

        /// <summary>
        /// Rebuilds the list box from scratch; the foreach casts each entry to string, so the
        /// working list must hold only strings.
        /// </summary>
        private void ReSetCompClasses()
        {
            this.listBoxClasses.Items.Clear();
            
            if (this.myNewCompClasses.Count > 0)
            {
                // Items appear in working-list order, so newly added names go to the end.
                foreach (string strCompClass in this.myNewCompClasses)
                {
                    this.listBoxClasses.Items.Add(strCompClass);
                }
            }
            this.listBoxClasses.Refresh();
        }

        /// <summary>
        /// Switches to New mode with Remove enabled. Setting the text fires TextChanged with text
        /// equal to the selection, so Change stays disabled until the user edits it.
        /// </summary>
        private void SetText(string newClass)
        {
            this.textBoxClass.Text = newClass;
            this.buttonAdd.Text = "New";
            this.buttonChange.Enabled = false;
            this.buttonRemove.Enabled = true;
        }

        /// <summary>
        /// Checks the untrimmed text: only a truly empty box fails the first test, and anything
        /// else, spaces included, goes to the special-character check. Each failure warns,
        /// refocuses the box and returns false.
        /// </summary>
        public bool ValidateInput()
        {
            if (this.textBoxClass.Text == "")
            {
                MessageBox.Show("The compound class is required", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.textBoxClass.Focus();
                return false;
            }
            else
            {
                char inputChar = ' ';
                if (ApedSharedMethods.IsAnySpecialCharacter(this.textBoxClass.Text, out inputChar))
                {
                    if (inputChar == ' ')
                    {
                        MessageBox.Show("A compound class cannot contain a white space", "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string strMsg = "A compound class cannot contain \"" + inputChar.ToString() + "\"";
                        MessageBox.Show(strMsg, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    this.textBoxClass.Focus();
                    return false;
                }
            }
            return true;
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not from the finalizer
			// path.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listBoxClasses = new System.Windows.Forms.ListBox();
            this.textBoxClass = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelClass = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonChange);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.listBoxClasses);
            this.groupBox1.Controls.Add(this.textBoxClass);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelClass);
            this.groupBox1.Location = new System.Drawing.Point(6, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(258, 271);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(154, 238);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(67, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(6, 238);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(67, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listBoxClasses
            // 
            this.listBoxClasses.FormattingEnabled = true;
            this.listBoxClasses.Location = new System.Drawing.Point(7, 66);
            this.listBoxClasses.Name = "listBoxClasses";
            this.listBoxClasses.Size = new System.Drawing.Size(243, 160);
            this.listBoxClasses.TabIndex = 1;
            this.listBoxClasses.SelectedIndexChanged += new System.EventHandler(this.listBoxClasses_SelectedIndexChanged);
            // 
            // textBoxClass
            // 
            this.textBoxClass.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxClass.Location = new System.Drawing.Point(6, 28);
            this.textBoxClass.Name = "textBoxClass";
            this.textBoxClass.Size = new System.Drawing.Size(244, 20);
            this.textBoxClass.TabIndex = 0;
            this.textBoxClass.Enter += new System.EventHandler(this.textBoxClass_Enter);
            this.textBoxClass.Leave += new System.EventHandler(this.textBoxClass_Leave);
            this.textBoxClass.TextChanged += new System.EventHandler(this.textBoxClass_TextChanged);
            this.textBoxClass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxClass_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Compound classes:";
            // 
            // labelClass
            // 
            this.labelClass.AutoSize = true;
            this.labelClass.Location = new System.Drawing.Point(6, 13);
            this.labelClass.Name = "labelClass";
            this.labelClass.Size = new System.Drawing.Size(88, 13);
            this.labelClass.TabIndex = 5;
            this.labelClass.Text = "Compound class:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(189, 279);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(108, 279);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(80, 238);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(67, 23);
            this.buttonChange.TabIndex = 6;
            this.buttonChange.Text = "Change";
            this.buttonChange.UseVisualStyleBackColor = true;
            this.buttonChange.Enter += new System.EventHandler(this.buttonChange_Enter);
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            this.buttonChange.Leave += new System.EventHandler(this.buttonChange_Leave);
            // 
            // ApedCompClassValuesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 308);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ApedCompClassValuesForm";
            this.Text = "Add compound class";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApedCompClassValuesForm_FormClosing);
            this.Load += new System.EventHandler(this.ApedCompClassValuesForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
