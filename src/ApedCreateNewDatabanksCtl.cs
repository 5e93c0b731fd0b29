/*
 * Lays out a panel for entering a databank name and description, with Add, Change and Remove
 * buttons below and a list of new databanks on the right. InitializeComponent subscribes the text
 * boxes' TextChanged and Leave events, the three buttons' Click events and the list's
 * SelectedIndexChanged event to handlers in this class. Those handlers have empty bodies, so the
 * control keeps no data beyond what the designer sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for ApedCreateNewDatabanksCtl.
	/// </summary>
	public class ApedCreateNewDatabanksCtl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBoxTitle;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonChange;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listBoxDBList;
		private System.Windows.Forms.Label labelDBList;
        /// <summary>
        /// Never assigned in InitializeComponent, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components;

		public ApedCreateNewDatabanksCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonChange = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listBoxDBList = new System.Windows.Forms.ListBox();
            this.labelDBList = new System.Windows.Forms.Label();
            this.groupBoxTitle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.BackColor = System.Drawing.SystemColors.HighlightText;
            this.groupBoxTitle.Controls.Add(this.labelTitle);
            this.groupBoxTitle.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(470, 46);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(152, 16);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(120, 16);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Create new databanks:";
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
            this.groupBox1.Controls.Add(this.buttonChange);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456, 240);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(8, 80);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(100, 16);
            this.labelDescription.TabIndex = 10;
            this.labelDescription.Text = "Description:";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(8, 16);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(100, 16);
            this.labelName.TabIndex = 9;
            this.labelName.Text = "Name:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(8, 96);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(216, 20);
            this.textBoxDescription.TabIndex = 5;
            this.textBoxDescription.Text = "";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            this.textBoxDescription.Leave += new System.EventHandler(this.textBoxDescription_Leave);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(8, 32);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(216, 20);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.Text = "";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(168, 208);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.Location = new System.Drawing.Point(88, 208);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.TabIndex = 1;
            this.buttonChange.Text = "Change";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(8, 208);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listBoxDBList
            // 
            this.listBoxDBList.Location = new System.Drawing.Point(256, 32);
            this.listBoxDBList.Name = "listBoxDBList";
            this.listBoxDBList.Size = new System.Drawing.Size(192, 199);
            this.listBoxDBList.TabIndex = 11;
            this.listBoxDBList.SelectedIndexChanged += new System.EventHandler(this.listBoxDBList_SelectedIndexChanged);
            // 
            // labelDBList
            // 
            this.labelDBList.Location = new System.Drawing.Point(256, 16);
            this.labelDBList.Name = "labelDBList";
            this.labelDBList.Size = new System.Drawing.Size(100, 16);
            this.labelDBList.TabIndex = 12;
            this.labelDBList.Text = "New databanks:";
            // 
            // ApedCreateNewDatabanksCtl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTitle);
            this.Name = "ApedCreateNewDatabanksCtl";
            this.Size = new System.Drawing.Size(470, 300);
            this.groupBoxTitle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		private void comboBoxLookUp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxLookUp_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void textBoxName_Leave(object sender, System.EventArgs e)
		{
		}

		private void textBoxDescription_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void textBoxDescription_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboBoxDatabankType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxDatabankType_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboBoxBaseDatabank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxBaseDatabank_Leave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Subscribed to buttonAdd.Click in InitializeComponent; the Change and Remove handlers
		/// below are subscribed the same way to their own buttons.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonChange_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Subscribed to listBoxDBList.SelectedIndexChanged in InitializeComponent, so renaming
		/// this method also means editing that subscription.
		/// </summary>
		private void listBoxDBList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
