/*
 * Provides a WinForms control where the user builds a list of new databanks, each with a name and
 * a description, for an IApedDatabase. The constructor gathers the names of existing and already
 * pending databanks into myAllDatabankNames and records every child control for proportional
 * resizing. The name and description boxes are checked when focus leaves them, and checked again
 * by ValidateInput when Add is used. Valid entries go into the sorted myNewDatabanks, and the list
 * box is rebuilt from it. When the control loses focus and ApedGlobal.bCheck is set, the pending
 * list is written back to the database object and NewDatabanksSent is raised.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public class ApedNewDatabanksCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listBoxDBList;
		private System.Windows.Forms.Label labelDBList;

		/// <summary>
		/// Raised by OnNewDatabanksSent, with the myNewDatabanks SortedList passed as the event
		/// argument.
		/// </summary>
		public event BelneLia.APED.Controls.ApedSelectEventHandler NewDatabanksSent;
	
		private System.ComponentModel.Container components = null;

		private IApedDatabase		myApedDatabase; 
		private IDatabase			myDatabase;
		private IDatabankCollection myDatabanks;
		
		/// <summary>
		/// Holds the names of existing databanks plus pending new ones; AddToAllDatabankNames and
		/// RemoveFromAllDatabankNames keep each name in it at most once.
		/// </summary>
		private System.Collections.ArrayList	myAllDatabankNames    = new System.Collections.ArrayList();
		private System.Collections.ArrayList	mySelectedDataTypes   = new System.Collections.ArrayList();
		/// <summary>
		/// Maps each databank name to its IApedNewDatabank; the sorted key order sets the order
		/// shown in listBoxDBList.
		/// </summary>
		private System.Collections.SortedList	myNewDatabanks = new SortedList();
	
		private	bool		mybSelect			  = true;
		/// <summary>
		/// True while the fields hold user input; SetText clears it so the Leave handlers skip
		/// validation of values loaded from the list, and SetFocus sets it again.
		/// </summary>
		private	bool		mybCheck = true;
		/// <summary>
		/// Keyed by control name, so every registered control needs a distinct Name, or
		/// SortedList.Add throws.
		/// </summary>
		private System.Collections.SortedList m_Controls = new SortedList();
		/// <summary>
		/// Captured in the constructors after InitializeComponent, so it holds the designer size of
		/// 536 by 300.
		/// </summary>
		private System.Drawing.Rectangle       m_initBounds;
		private System.Drawing.Rectangle       m_prevBounds;

		/// <summary>
		/// Each stored X, Y, W, H factor is multiplied by the new width or height and truncated;
		/// for example, a factor of 0.5 with a width of 536 gives a left edge of 268.
		/// </summary>
		public void ResizeAllControls(int width, int height)
		{
			if(m_Controls != null && m_Controls.Count > 0)
			{
				foreach(IChildControl myControl in m_Controls.Values)
				{
					Control control = myControl.Child;
					int left = (int)(myControl.X * width);
					int top = (int)(myControl.Y * height);
					int wid = (int)(myControl.W * width);
					int ht = (int)(myControl.H * height);
					control.SetBounds(left, top, wid, ht);
				}
			}
			this.Refresh();
		}		

		/// <summary>
		/// InitializeComponent must run first because the child controls registered at the end must
		/// already exist.
		/// </summary>
		public ApedNewDatabanksCtl(IApedDatabase apedDatabase)
		{
			InitializeComponent();
			ApedGlobal.bCheck = true;

			if(apedDatabase != null)
			{				
				this.myApedDatabase = apedDatabase;
				if(myApedDatabase.Database != null)
				{
					myDatabase = this.myApedDatabase.Database;
					// myDatabanks is also kept for the duplicate-name check in textBoxName_Leave.
					myDatabase.EnumerateDatabanks(out myDatabanks);
					if(myDatabanks != null)
					{
						foreach ( IDatabank databank in myDatabanks)
						{			
							myAllDatabankNames.Add( databank.Name );
						}		
					}
				}
				if(myApedDatabase.NewDatabanks != null)
				{
					// The cast requires NewDatabanks to be a SortedList; any other type throws
					// InvalidCastException.
					myNewDatabanks = (System.Collections.SortedList)myApedDatabase.NewDatabanks;
					for(int i = 0; i < myNewDatabanks.Count; i++)
					{
						// Pending names are appended after the existing ones, in sorted key order.
						myAllDatabankNames.Add(myNewDatabanks.GetKey(i));
					}
				}
				else
				{
					myNewDatabanks = new SortedList();
				}
				myApedDatabase.AllDatabankNames = myAllDatabankNames;
			}
			// Tested again because the parameter may be null, in which case the group box keeps
			// its designer text.
			if(myApedDatabase != null)
			{
				groupBox1.Text = "Add new databanks to Database " + myApedDatabase.Name.ToUpperInvariant(); 
			}

			m_initBounds  = this.Bounds;
			m_prevBounds  = m_initBounds;

			// Only two levels are walked, the top-level controls and their direct children; here
			// that covers both group boxes, the title label and the eight controls inside
			// groupBox1.
			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control control in this.Controls)
				{
					IChildControl childControl = new ChildControl(this, control);
					m_Controls.Add(control.Name, childControl);

					if(control != null && control.Controls.Count > 0)
					{
						foreach(Control control2 in control.Controls)
						{
							IChildControl childControl2 = new ChildControl(this, control2);
							m_Controls.Add(control2.Name, childControl2);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets up the same resize registration without a database, so no names are loaded.
		/// </summary>
		public ApedNewDatabanksCtl()
		{
			InitializeComponent();
			ApedGlobal.bCheck = true;
			m_initBounds  = this.Bounds;
			m_prevBounds  = m_initBounds;

			if(this.Controls != null && this.Controls.Count > 0)
			{
				foreach(Control control in this.Controls)
				{
					IChildControl childControl = new ChildControl(this, control);
					m_Controls.Add(control.Name, childControl);

					if(control != null && control.Controls.Count > 0)
					{
						foreach(Control control2 in control.Controls)
						{
							IChildControl childControl2 = new ChildControl(this, control2);
							m_Controls.Add(control2.Name, childControl2);
						}
					}
				}
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxTitle = new System.Windows.Forms.GroupBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelDBList = new System.Windows.Forms.Label();
			this.listBoxDBList = new System.Windows.Forms.ListBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();

			groupBoxTitle.SuspendLayout();
			groupBox1.SuspendLayout();
			this.SuspendLayout();

			//
			// groupBoxTitle
			// 
			this.groupBoxTitle.BackColor = SystemColors.HighlightText;

			this.groupBoxTitle.Controls.Add(this.labelTitle);
			this.groupBoxTitle.Location = new System.Drawing.Point(0, -6);
			this.groupBoxTitle.Name = "groupBoxTitle";
			this.groupBoxTitle.Size = new System.Drawing.Size(536, 46);
			this.groupBoxTitle.TabIndex = 0;
			this.groupBoxTitle.TabStop = false;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(16, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(502, 16);
			this.labelTitle.TabIndex = 0;
			this.labelTitle.Text = "Add new databanks:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelDBList);
			this.groupBox1.Controls.Add(this.listBoxDBList);
			this.groupBox1.Controls.Add(this.labelDescription);
			this.groupBox1.Controls.Add(this.labelName);
			this.groupBox1.Controls.Add(this.textBoxDescription);
			this.groupBox1.Controls.Add(this.textBoxName);
			this.groupBox1.Controls.Add(this.buttonRemove);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Location = new System.Drawing.Point(16, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(502, 240);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// labelDBList
			// 
			this.labelDBList.Location = new System.Drawing.Point(259, 16);
			this.labelDBList.Name = "labelDBList";
			this.labelDBList.Size = new System.Drawing.Size(122, 16);
			this.labelDBList.TabIndex = 8;
			this.labelDBList.Text = "New databanks:";
			// 
			// listBoxDBList
			// 
			this.listBoxDBList.ItemHeight = 12;
			this.listBoxDBList.Location = new System.Drawing.Point(259, 32);
			this.listBoxDBList.Name = "listBoxDBList";
			this.listBoxDBList.Size = new System.Drawing.Size(225, 196);
			this.listBoxDBList.TabIndex = 3;
			this.listBoxDBList.SelectedIndexChanged += new System.EventHandler(this.listBoxDBList_SelectedIndexChanged);
			this.listBoxDBList.KeyDown += new KeyEventHandler(listBoxDBList_KeyDown);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(16, 76);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(100, 16);
			this.labelDescription.TabIndex = 7;
			this.labelDescription.Text = "Description:";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(16, 16);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(100, 16);
			this.labelName.TabIndex = 6;
			this.labelName.Text = "Name:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(16, 92);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(226, 21);
			this.textBoxDescription.TabIndex = 1;
			this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
			this.textBoxDescription.KeyDown += new KeyEventHandler(textBoxDescription_KeyDown);
			this.textBoxDescription.Leave += new System.EventHandler(this.textBoxDescription_Leave);
			this.textBoxDescription.Enter += new System.EventHandler(this.textBoxDescription_Enter);
			// 
			// textBoxName
			// 
			this.textBoxName.CharacterCasing = CharacterCasing.Upper;
			this.textBoxName.Location = new System.Drawing.Point(16, 32);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(226, 21);
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			this.textBoxName.KeyDown += new KeyEventHandler(textBoxName_KeyDown);
			this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
			this.textBoxName.Enter += new System.EventHandler(this.textBoxName_Enter);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(104, 208);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 5;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			this.buttonRemove.KeyDown += new KeyEventHandler(buttonRemove_KeyDown);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(16, 208);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 4;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonAdd.KeyDown += new KeyEventHandler(buttonAdd_KeyDown);

			// 
			// ApedNewDatabanks
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBoxTitle);
			this.Name = "ApedNewDatabanksCtl";
			this.Size = new System.Drawing.Size(536, 300);

			this.Load += new System.EventHandler(this.ApedNewDatabanksCtl_Load);
			this.VisibleChanged +=new EventHandler(ApedNewDatabanksCtl_VisibleChanged);
			this.Leave+=new EventHandler(ApedNewDatabanksCtl_Leave);

			groupBoxTitle.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void ApedNewDatabanksCtl_Load(object sender, EventArgs e)
		{
			SetFocus();
		}

		/// <summary>
		/// Writes back only when there is at least one pending databank, but raises the event
		/// whenever the global flag is set.
		/// </summary>
		private void ApedNewDatabanksCtl_Leave(object sender, EventArgs e)
		{
			if (ApedGlobal.bCheck)
			{				
				if(myNewDatabanks.Count > 0)
				{
					myApedDatabase.NewDatabanks = this.myNewDatabanks;
					myApedDatabase.AllDatabankNames = this.myAllDatabankNames;
				}
				this.OnNewDatabanksSent();
			}
		}

		/// <summary>
		/// Each time the control is shown again, the fields are cleared and the list is rebuilt.
		/// </summary>
		private void ApedNewDatabanksCtl_VisibleChanged(object sender, EventArgs e)
		{
			if(this.Visible)
			{
				ApedNewDatabanksCtl_Load(sender,e);
			}
		}

		/// <summary>
		/// Trimmed names longer than nine characters are cut back; for example, "ABCDEFGHIJ"
		/// becomes "ABCDEFGHI" after a warning. Setting Text raises this handler again, but nine
		/// characters pass.
		/// </summary>
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			string s = "";
			if(this.textBoxName.Text.Trim() != "")
			{
				if(this.textBoxName.Text.Trim().Length > 9)
				{
					s = this.textBoxName.Text.Trim().Substring(0,9);
					string strspace = "Databank name cannot exceed nine characters.";
					MessageBox.Show(strspace,"APED",
						MessageBoxButtons.OK ,MessageBoxIcon.Warning);
					this.textBoxName.Text = s;
					this.textBoxName.Focus();
					return;
				}
			}
		}

		private void textBoxName_Enter(object sender, EventArgs e)
		{
			ReSetDataTypes();
			ReSetDatabanks();
		}

		/// <summary>
		/// The checks run in sequence, and any failing check clears the box. After a clear, the
		/// guard before the first-letter check skips the remaining checks.
		/// </summary>
		private void textBoxName_Leave(object sender, EventArgs e)
		{
			//verify if the textbox is empty
			if(this.textBoxName.Text.Trim() != "")
			{	
				if(mybCheck)
				{
					if(this.textBoxName.Text.Trim().Length > 9)
					{
						string strspace = "Databank name cannot exceed nine characters.";
						MessageBox.Show(strspace,"APED",
							MessageBoxButtons.OK ,MessageBoxIcon.Warning);
						this.textBoxName.Focus();
					}				

					// Compares trimmed text, while ProcessAdd looks up the untrimmed Text.
					if(this.myNewDatabanks.ContainsKey(this.textBoxName.Text.Trim()))
					{
						MessageBox.Show("A new databank with this name already exists", "APED", 
							MessageBoxButtons.OK ,MessageBoxIcon.Warning);
						this.textBoxName.Text = "";
						this.textBoxName.Focus();
					}
					if(myDatabanks != null )
					{
						foreach( IDatabank databank in myDatabanks)
						{
							if(databank.Name == textBoxName.Text.Trim())
							{
								MessageBox.Show("A databank with this name already exists", "APED", 
									MessageBoxButtons.OK ,MessageBoxIcon.Warning);
								this.textBoxName.Text = "";
								this.textBoxName.Focus();
							}
						}
					}
					//verify the name contains any white space em or special chars
					if(this.textBoxName.Text.Trim() != "")
					{
						if(!ApedSharedMethods.IsFirstALetter(this.textBoxName.Text.Trim()))
						{
							char firstchar = ' ';
							ApedSharedMethods.GetFirstLetter(this.textBoxName.Text.Trim(), out firstchar);
							MessageBox.Show("A databank name cannot begin with \"" + firstchar.ToString() + "\"","APED",
								MessageBoxButtons.OK ,MessageBoxIcon.Warning);
							this.textBoxName.Text = "";
							this.textBoxName.Focus();
						}

						char culprit;
						string cul;

						// TrimEnd(null) removes only trailing white space, so a leading or inner
						// space is reported with the white-space message.
						if(ApedSharedMethods.IsAnySpecialCharacterForDatabank(textBoxName.Text.TrimEnd(null),out culprit))
						{
							if(culprit == ' ')
							{
								MessageBox.Show("A databank name cannot contain a white space","APED",
									MessageBoxButtons.OK ,MessageBoxIcon.Warning);
						
							}
							else
							{
								cul = "A databank name cannot contain \"" + culprit.ToString() + "\"";
								MessageBox.Show(cul,"APED",
									MessageBoxButtons.OK ,MessageBoxIcon.Warning);
							}
							textBoxName.Text = "";
							textBoxName.Focus();
						}
					}
				}
			}
		}

		private void textBoxDescription_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Skips validation when mybCheck is false, so a description loaded by SetText is not
		/// cleared.
		/// </summary>
		private void textBoxDescription_Leave(object sender, EventArgs e)
		{
			//verify if the textbox is empty
			if(this.textBoxDescription.Text.Trim() != "")
			{
				if(mybCheck)
				{
					if(!ApedSharedMethods.IsFirstAUpperLetter(this.textBoxDescription.Text.Trim()))
					{
						MessageBox.Show("The description must begin with a capital letter","APED",
							MessageBoxButtons.OK ,MessageBoxIcon.Warning);
						this.textBoxDescription.Text = "";
						this.textBoxDescription.Focus();
					}

					char culprit;
					if(ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(this.textBoxDescription.Text.Trim(),out culprit))
					{
						string cul = "The description cannot contain \"" + culprit.ToString() + "\"";
						MessageBox.Show(cul,"APED",
							MessageBoxButtons.OK ,MessageBoxIcon.Warning);
						this.textBoxDescription.Text = "";
						this.textBoxDescription.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the list box from myNewDatabanks whenever the description box gains focus.
		/// </summary>
		private void textBoxDescription_Enter(object sender, EventArgs e)
		{
			ReSetDataTypes();
			ReSetDatabanks(); 
		}

		private void listBoxDataTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void listBoxDataTypes_Enter(object sender, EventArgs e)
		{
			ReSetDatabanks();
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			ProcessAdd();
		}

		/// <summary>
		/// Add, triggered by Click or Return, validates the fields, rejects a name already pending,
		/// otherwise stores the new entry, and then resets the form.
		/// </summary>
		private void ProcessAdd()
		{
			// if the add button is "New", then it will trigger a new adding sequence
			if (this.buttonAdd.Text == "New")
			{
				SetFocus();
				return;
			}

			//a new databank can be added to the newDatabanks list if it has a legal name and a legal description
			if(this.ValidateInput()==true)
			{
				//not to add this new databank if it has the same with as any other one that has already been added
				if(this.myNewDatabanks.ContainsKey(this.textBoxName.Text) == true)
				{
					MessageBox.Show("A new databank with this name already exists", "APED", 
						MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				}
				else
				{
					//the new items in the databank are valid, create a new databank item and put this new databank into the 
					// new databanks list
					IApedNewDatabank newDatabank = new ApedNewDatabank(this.textBoxName.Text,
						this.textBoxDescription.Text);

					this.myNewDatabanks.Add(this.textBoxName.Text, newDatabank);
					AddToAllDatabankNames(this.textBoxName.Text);
				}
				// Runs after a duplicate as well as after a success, so the fields are cleared
				// either way.
				SetFocus();
			}
			else
			{
				return;
			}
		}
			

		private void buttonChange_Click(object sender, EventArgs e)
		{
			
		}
		private void buttonRemove_Click(object sender, EventArgs e)
		{
			ProcessRemove();
		}

		/// <summary>
		/// Removes an entry only when the selected text is a key of myNewDatabanks, and keeps
		/// myAllDatabankNames in step with it.
		/// </summary>
		private void ProcessRemove()
		{
			if(this.listBoxDBList.SelectedItem==null)
			{
				MessageBox.Show("No databank selected to be removed","APED",
					MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				this.listBoxDBList.Focus();
				return;
			}
			string stritem = this.listBoxDBList.SelectedItem.ToString();
			if(this.myNewDatabanks.ContainsKey(stritem))
			{
				this.myNewDatabanks.Remove(stritem);
				RemoveFromAllDatabankNames(stritem);
				SetFocus();
			}
		}

		/// <summary>
		/// Loads the chosen entry into the fields through SetText, which switches the form into
		/// view mode.
		/// </summary>
		private void listBoxDBList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.listBoxDBList.SelectedItem == null)
				return;
			string stritem = this.listBoxDBList.SelectedItem.ToString();
			if(stritem != "")
			{
				IApedNewDatabank newDB =  (IApedNewDatabank)myNewDatabanks[stritem];
				SetText(newDB);
			}
		}


		/// <summary>
		/// Return moves focus to the description only when a name has been typed; Handled stops the
		/// default key processing.
		/// </summary>
		private void textBoxName_KeyDown(object sender, KeyEventArgs e)
		{
			if(textBoxName.Text.Trim() == "")
			  return;

			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				this.textBoxDescription.Focus();
			}
		}

		/// <summary>
		/// Return moves focus to the Add button once a description has been typed.
		/// </summary>
		private void textBoxDescription_KeyDown(object sender, KeyEventArgs e)
		{
			if(textBoxDescription.Text.Trim() == "")
				return;

			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				this.buttonAdd.Focus();
			}
		}

		/// <summary>
		/// Return on the focused Add button runs the same path as a click.
		/// </summary>
		private void buttonAdd_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				ProcessAdd();
			}
		}
		private void buttonRemove_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				ProcessRemove();
			}
		}
		private void listBoxDBList_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void AddToAllDatabankNames(string databankName)
		{
			if(!myAllDatabankNames.Contains(databankName))
			{
				myAllDatabankNames.Add(databankName);
			}
		}
		private void RemoveFromAllDatabankNames(string databankName)
		{
			if(myAllDatabankNames.Contains(databankName))
			{
				myAllDatabankNames.Remove(databankName);
			}
		}
		/// <summary>
		/// Restores entry mode: validation on, empty fields, "Add" caption, and Remove disabled
		/// until a list entry is selected.
		/// </summary>
		private void SetFocus()
		{
			mybCheck = true;
			textBoxName.Text         = "";
			textBoxDescription.Text  = "";

			this.buttonAdd.Text      = "Add";
			this.buttonRemove.Enabled= false;

			ReSetDataTypes();
			ReSetDatabanks();
			textBoxName.Focus();
		}

		private void ReSetDataTypes()
		{

		}

		/// <summary>
		/// Rebuilds the list from scratch, so its order follows the sorted keys of myNewDatabanks.
		/// </summary>
		private void ReSetDatabanks()
		{
			listBoxDBList.Items.Clear();
			if(myNewDatabanks.Count > 0)
			{
				foreach(IApedNewDatabank newDatabank in myNewDatabanks.Values)
				{
					listBoxDBList.Items.Add(newDatabank.Name);
				}
			}
			listBoxDBList.Refresh();
		}

		/// <summary>
		/// mybCheck is cleared before Text is set, so that the Leave handlers accept the loaded
		/// values unchanged.
		/// </summary>
		private void SetText(IApedNewDatabank newDatabank)
		{
			mybCheck = false;

			this.textBoxName.Text = newDatabank.Name.ToString();
			this.textBoxDescription.Text = newDatabank.Description.ToString();

			this.buttonAdd.Text = "New";
			this.buttonRemove.Enabled = true;
		}

		/// <summary>
		/// Checks run in this order: name required, name characters, description required,
		/// description characters. It stops at the first failure, shows a warning and focuses the
		/// field. Duplicates and the first letter are not checked here.
		/// </summary>
		public bool ValidateInput()
		{
			if(this.textBoxName.Text=="")
			{
				MessageBox.Show("The databank name is required", "APED", 
					MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				textBoxName.Focus();
				return false;
			}

			//check if the databank name contains any white space em or special chars
			char culprit = ' ';
			string cul;
			if(ApedSharedMethods.IsAnySpecialCharacterForDatabank(textBoxName.Text.TrimEnd(null),out culprit))
			{
				if(culprit == ' ')
				{
					MessageBox.Show("A databank name cannot contain a white space","APED",
						MessageBoxButtons.OK ,MessageBoxIcon.Warning);										
				}
				else
				{
					cul = "A databank name cannot contain \"" + culprit.ToString() + "\"";
					MessageBox.Show(cul,"APED",
						MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				}
				
				textBoxName.Focus();
				return false;
			}

			//check if description is blank
			if(this.textBoxDescription.Text == "")
			{
				MessageBox.Show("The description is required", "APED", 
					MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				textBoxDescription.Focus();
				return false;
			}
			//check if description contains any special chars
			char culprit2 = ' ';
			if(ApedSharedMethods.IsAnyNoWhiteSpaceSpecialCharacter(this.textBoxDescription.Text,out culprit2))
			{
				string cul2 = "The description cannot contain \"" + culprit2.ToString() + "\"";
				MessageBox.Show(cul2,"APED",
					MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				textBoxDescription.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Subscribers receive the SortedList as a plain object and must cast it back.
		/// </summary>
		private void OnNewDatabanksSent()
		{
			if( NewDatabanksSent != null )
			{
				object arg = (object) myNewDatabanks;
				NewDatabanksSent(this, arg);
			}
		}
	}
}
