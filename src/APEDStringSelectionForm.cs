/*
 * Two-list picker that moves strings between an "Available" and a "Selected" list view. The state
 * is held in three ArrayLists: every known string, the chosen strings, and the strings not chosen.
 * Each button edits only the chosen list, then calls UpdateListViews, which rebuilds both views
 * and the not-chosen list from the full list. The caller fills the picker with AddAvailableString
 * and AddSelectedString. It reads SelectedStrings and UnSelectedStrings after the OK or Cancel
 * button closes the form through its DialogResult.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for APEDStringSelectionForm.
	/// </summary>
	public class ApedStringSelectionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView listViewAvail_;
		private System.Windows.Forms.ListView listViewSelected_;
		private System.Windows.Forms.Button buttonMoveSelectedToSelected_;
		private System.Windows.Forms.Button buttonMoveAllToSelected;
		private System.Windows.Forms.Button buttonMoveSelectedToAvailable_;
		private System.Windows.Forms.Button buttonMoveAllToAvailable_;
		private System.Windows.Forms.Button buttonOK_;
		private System.Windows.Forms.Button buttonCancel_;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Returns the live chosen list. It can hold strings passed to AddSelectedString that were
		/// never added as available; those appear in neither view.
		/// </summary>
		public System.Collections.ArrayList SelectedStrings
		{
			get
			{
				return arrCurSelected_;
			}
		}
		public System.Collections.ArrayList UnSelectedStrings
		{
			get
			{
				return arrCurAvailable_;
			}
		}
		/// <summary>
		/// Master list in insertion order, and both views list their strings in this order.
		/// </summary>
		System.Collections.ArrayList arrAllAvailable_ = new System.Collections.ArrayList();
		/// <summary>
		/// Written only by UpdateListViews, which clears and refills it on every rebuild.
		/// </summary>
		System.Collections.ArrayList arrCurAvailable_ = new System.Collections.ArrayList();
		System.Collections.ArrayList arrCurSelected_ = new System.Collections.ArrayList();

		public ApedStringSelectionForm()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listViewAvail_ = new System.Windows.Forms.ListView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.listViewSelected_ = new System.Windows.Forms.ListView();
			this.buttonMoveSelectedToSelected_ = new System.Windows.Forms.Button();
			this.buttonMoveAllToSelected = new System.Windows.Forms.Button();
			this.buttonMoveSelectedToAvailable_ = new System.Windows.Forms.Button();
			this.buttonMoveAllToAvailable_ = new System.Windows.Forms.Button();
			this.buttonOK_ = new System.Windows.Forms.Button();
			this.buttonCancel_ = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listViewAvail_);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 416);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Available";
			// 
			// listViewAvail_
			// 
			this.listViewAvail_.Location = new System.Drawing.Point(8, 16);
			this.listViewAvail_.Name = "listViewAvail_";
			this.listViewAvail_.Size = new System.Drawing.Size(184, 392);
			this.listViewAvail_.TabIndex = 0;
			this.listViewAvail_.View = System.Windows.Forms.View.List;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listViewSelected_);
			this.groupBox2.Location = new System.Drawing.Point(256, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 416);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Selected";
			// 
			// listViewSelected_
			// 
			this.listViewSelected_.Location = new System.Drawing.Point(8, 16);
			this.listViewSelected_.Name = "listViewSelected_";
			this.listViewSelected_.Size = new System.Drawing.Size(184, 392);
			this.listViewSelected_.TabIndex = 1;
			this.listViewSelected_.View = System.Windows.Forms.View.List;
			// 
			// buttonMoveSelectedToSelected_
			// 
			this.buttonMoveSelectedToSelected_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonMoveSelectedToSelected_.Location = new System.Drawing.Point(216, 124);
			this.buttonMoveSelectedToSelected_.Name = "buttonMoveSelectedToSelected_";
			this.buttonMoveSelectedToSelected_.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveSelectedToSelected_.TabIndex = 2;
			this.buttonMoveSelectedToSelected_.Text = ">";
			this.buttonMoveSelectedToSelected_.Click += new System.EventHandler(this.buttonMoveSelectedToSelected__Click);
			// 
			// buttonMoveAllToSelected
			// 
			this.buttonMoveAllToSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonMoveAllToSelected.Location = new System.Drawing.Point(216, 164);
			this.buttonMoveAllToSelected.Name = "buttonMoveAllToSelected";
			this.buttonMoveAllToSelected.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveAllToSelected.TabIndex = 3;
			this.buttonMoveAllToSelected.Text = ">>";
			this.buttonMoveAllToSelected.Click += new System.EventHandler(this.buttonMoveAllToSelected_Click);
			// 
			// buttonMoveSelectedToAvailable_
			// 
			this.buttonMoveSelectedToAvailable_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonMoveSelectedToAvailable_.Location = new System.Drawing.Point(216, 236);
			this.buttonMoveSelectedToAvailable_.Name = "buttonMoveSelectedToAvailable_";
			this.buttonMoveSelectedToAvailable_.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveSelectedToAvailable_.TabIndex = 4;
			this.buttonMoveSelectedToAvailable_.Text = "<";
			this.buttonMoveSelectedToAvailable_.Click += new System.EventHandler(this.buttonMoveSelectedToAvailable__Click);
			// 
			// buttonMoveAllToAvailable_
			// 
			this.buttonMoveAllToAvailable_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonMoveAllToAvailable_.Location = new System.Drawing.Point(216, 276);
			this.buttonMoveAllToAvailable_.Name = "buttonMoveAllToAvailable_";
			this.buttonMoveAllToAvailable_.Size = new System.Drawing.Size(32, 32);
			this.buttonMoveAllToAvailable_.TabIndex = 5;
			this.buttonMoveAllToAvailable_.Text = "<<";
			this.buttonMoveAllToAvailable_.Click += new System.EventHandler(this.buttonMoveAllToAvailable__Click);
			// 
			// buttonOK_
			// 
			this.buttonOK_.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK_.Location = new System.Drawing.Point(139, 440);
			this.buttonOK_.Name = "buttonOK_";
			this.buttonOK_.TabIndex = 6;
			this.buttonOK_.Text = "OK";
			// 
			// buttonCancel_
			// 
			this.buttonCancel_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel_.Location = new System.Drawing.Point(251, 440);
			this.buttonCancel_.Name = "buttonCancel_";
			this.buttonCancel_.TabIndex = 7;
			this.buttonCancel_.Text = "Cancel";
			// 
			// ApedStringSelectionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 472);
			this.Controls.Add(this.buttonCancel_);
			this.Controls.Add(this.buttonOK_);
			this.Controls.Add(this.buttonMoveAllToAvailable_);
			this.Controls.Add(this.buttonMoveSelectedToAvailable_);
			this.Controls.Add(this.buttonMoveAllToSelected);
			this.Controls.Add(this.buttonMoveSelectedToSelected_);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "ApedBinParamSelectionForm";
			this.Text = "Databank Binary Parameter Selection";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Walks the master list once and sends each string to Selected if the chosen list contains
		/// it, otherwise to Available and into arrCurAvailable_. For example, all = [A, B, C] with
		/// chosen = [B] shows Selected [B] and Available [A, C]. BeginUpdate and EndUpdate stop
		/// repainting while both views are refilled.
		/// </summary>
		private void UpdateListViews()
		{
			listViewSelected_.BeginUpdate();
			listViewSelected_.Items.Clear();
			listViewAvail_.BeginUpdate();
			listViewAvail_.Items.Clear();
			
			arrCurAvailable_.Clear();

			foreach (string str in arrAllAvailable_)
			{
				if (arrCurSelected_.Contains(str))
				{
					listViewSelected_.Items.Add(str);
				}
				else
				{
					listViewAvail_.Items.Add(str);
					arrCurAvailable_.Add(str);
				}
			}
			listViewSelected_.EndUpdate();
			listViewAvail_.EndUpdate();
		}

		private void buttonMoveSelectedToSelected__Click(object sender, System.EventArgs e)
		{
			if (0 >= listViewAvail_.SelectedItems.Count)
				return;
			
			foreach (ListViewItem lv in listViewAvail_.SelectedItems)
			{
				// Strings shown under Available are never in the chosen list, so this adds no
				// duplicates.
				arrCurSelected_.Add(lv.Text);
			}
			UpdateListViews();
		}

		private void buttonMoveAllToSelected_Click(object sender, System.EventArgs e)
		{
			// Clearing first also drops chosen strings that are not in the master list, leaving
			// the chosen list equal to the master list.
			arrCurSelected_.Clear();
			foreach (string str in arrAllAvailable_)
			{
				arrCurSelected_.Add(str);
			}
			UpdateListViews();
		}

		private void buttonMoveSelectedToAvailable__Click(object sender, System.EventArgs e)
		{
			if (0 >= listViewSelected_.SelectedItems.Count)
				return;

			foreach (ListViewItem lv in listViewSelected_.SelectedItems)
			{
				arrCurSelected_.Remove(lv.Text);
			}
			UpdateListViews();
		}

		private void buttonMoveAllToAvailable__Click(object sender, System.EventArgs e)
		{
			arrCurSelected_.Clear();
			UpdateListViews();
		}

		/// <summary>
		/// Duplicates are ignored. A string not in the master list is stored but stays hidden until
		/// AddAvailableString adds it.
		/// </summary>
		public void AddSelectedString(string strNew)
		{
			if (!arrCurSelected_.Contains(strNew))
			{
				arrCurSelected_.Add(strNew);
			}
			UpdateListViews();
		}
		/// <summary>
		/// Every call rebuilds both views, so adding n strings one by one performs n full rebuilds.
		/// </summary>
		public void AddAvailableString(string strNew)
		{
			if (!arrAllAvailable_.Contains(strNew))
			{
				arrAllAvailable_.Add(strNew);
			}
			UpdateListViews();
		}
	}
}
