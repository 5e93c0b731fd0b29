/*
 * Lets the user pick one plot type for a binary-mixture dataset. PutPlotType enables only the
 * radio buttons that a data type code allows, since all start disabled. OK maps the checked button
 * to a code from 111 to 117, or to 0 if none is checked, and clears the cancel flag. Cancel, or
 * closing the window, leaves the flag set. GetCancelStatus and GetUserInput return what OK or
 * Cancel left.
 */
#region CLR Namespaces
using System;
using System.Windows.Forms;
#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for TDE binary plot settings.
	/// </summary>
	public class TDEBinMixPlot : Form
	{
		/// <summary>
		/// Starts true, so closing the window counts as Cancel; set to false only by OK.
		/// </summary>
		private bool myCancel = true;
		/// <summary>
		/// Plot code from 111 (T-xy) to 117 (Prop-x), or 0 when OK is pressed with nothing checked.
		/// </summary>
		private int mySelectPlotType;
		/// <summary>
		/// Last code given to PutPlotType; only that method reads it.
		/// </summary>
		int myExptDataType;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private GroupBox groupBox1;
		private RadioButton radioButton3;
		private RadioButton radioButton2;
		private RadioButton radioButton1;
		private Button button1;
		private Button button2;
		private RadioButton radioButton5;
		private RadioButton radioButton6;
		private RadioButton radioButton4;
		private RadioButton radioButton7;

		public TDEBinMixPlot()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Copies the stored code into the caller's variable. The code is settled only after OK;
		/// after Cancel it holds whatever a CheckedChanged handler last set.
		/// </summary>
		public void GetUserInput(ref int UserSelectPlotType)
		{
			UserSelectPlotType = mySelectPlotType;
		}

		public void PutPlotType(int ExptDataType)
		{
			myExptDataType = ExptDataType;

			// Only enables, never disables, so each call adds to the buttons an earlier call
			// turned on. Codes other than 1 to 7 and 11 to 16 leave every button disabled. For
			// example, code 3 enables T-xy, y-x and T-x.
			if (myExptDataType == 1)
			{
				radioButton1.Enabled = true;
				radioButton2.Enabled = true;
				radioButton3.Enabled = true;
				radioButton4.Enabled = true;
				radioButton5.Enabled = true;
			}
			if (myExptDataType == 2)
			{
				radioButton4.Enabled = true;
				radioButton5.Enabled = true;
			}
			if (myExptDataType == 3)
			{
				radioButton1.Enabled = true;
				radioButton3.Enabled = true;
				radioButton4.Enabled = true;
			}
			if (myExptDataType == 4)
			{
				radioButton2.Enabled = true;
				radioButton3.Enabled = true;
				radioButton5.Enabled = true;
			}
			if (myExptDataType == 5)
			{
				radioButton4.Enabled = true;
			}
			if (myExptDataType == 6)
			{
				radioButton3.Enabled = true;
			}
			if (myExptDataType == 7)
			{
				radioButton5.Enabled = true;
			}

			if (myExptDataType == 11)
			{
				radioButton6.Enabled = true;
				radioButton7.Enabled = true;
				radioButton4.Enabled = true;
				radioButton5.Enabled = true;
			}
			if (myExptDataType == 12)
			{
				radioButton6.Enabled = true;
			}
			if (myExptDataType == 13)
			{
				radioButton7.Enabled = true;
				radioButton5.Enabled = true;
			}
			if (myExptDataType == 14)
			{
				radioButton6.Enabled = true;
				radioButton7.Enabled = true;
				radioButton4.Enabled = true;
			}
			if (myExptDataType == 15)
			{
				radioButton6.Enabled = true;
			}
			if (myExptDataType == 16)
			{
				radioButton7.Enabled = true;
			}
		}

		public bool GetCancelStatus()
		{
			return myCancel;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Reads each button's Checked state rather than the stored code, which CheckedChanged
			// also sets when a button is unchecked; with nothing checked, the result is 0.
			if (radioButton1.Checked)
				mySelectPlotType = 111;
			else if (radioButton2.Checked)
				mySelectPlotType = 112;
			else if (radioButton3.Checked)
				mySelectPlotType = 113;
			else if (radioButton4.Checked)
				mySelectPlotType = 114;
			else if (radioButton5.Checked)
				mySelectPlotType = 115;
			else if (radioButton6.Checked)
				mySelectPlotType = 116;
			else if (radioButton7.Checked)
				mySelectPlotType = 117;
			else
				mySelectPlotType = 0;

			// Cleared before Close so the caller sees the choice as accepted.
			myCancel = false;
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			myCancel = true;
			Close();
		}

		/// <summary>
		/// Also runs when this button loses its check, so the stored code can name a button that is
		/// no longer checked until OK recomputes it.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 111;
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 112;
		}

		private void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 113;
		}

		private void radioButton4_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 114;
		}

		private void radioButton5_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 115;
		}

		private void radioButton6_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 116;
		}

		private void radioButton7_CheckedChanged(object sender, EventArgs e)
		{
			mySelectPlotType = 117;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			radioButton3 = new RadioButton();
			radioButton2 = new RadioButton();
			radioButton1 = new RadioButton();
			button1 = new Button();
			button2 = new Button();
			radioButton5 = new RadioButton();
			radioButton6 = new RadioButton();
			radioButton4 = new RadioButton();
			radioButton7 = new RadioButton();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(radioButton4);
			groupBox1.Controls.Add(radioButton7);
			groupBox1.Controls.Add(radioButton5);
			groupBox1.Controls.Add(radioButton6);
			groupBox1.Controls.Add(radioButton3);
			groupBox1.Controls.Add(radioButton2);
			groupBox1.Controls.Add(radioButton1);
			groupBox1.Location = new System.Drawing.Point(11, 10);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(247, 127);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Plot type to generate";
			// 
			// radioButton3
			// 
			radioButton3.AutoSize = true;
			radioButton3.Enabled = false;
			radioButton3.Location = new System.Drawing.Point(29, 80);
			radioButton3.Name = "radioButton3";
			radioButton3.Size = new System.Drawing.Size(38, 17);
			radioButton3.TabIndex = 3;
			radioButton3.Text = "y-x";
			radioButton3.UseVisualStyleBackColor = true;
			radioButton3.CheckedChanged += radioButton3_CheckedChanged;
			// 
			// radioButton2
			// 
			radioButton2.AutoSize = true;
			radioButton2.Enabled = false;
			radioButton2.Location = new System.Drawing.Point(29, 57);
			radioButton2.Name = "radioButton2";
			radioButton2.Size = new System.Drawing.Size(45, 17);
			radioButton2.TabIndex = 2;
			radioButton2.Text = "P-xy";
			radioButton2.UseVisualStyleBackColor = true;
			radioButton2.CheckedChanged += radioButton2_CheckedChanged;
			// 
			// radioButton1
			// 
			radioButton1.AutoSize = true;
			radioButton1.Enabled = false;
			radioButton1.Location = new System.Drawing.Point(29, 35);
			radioButton1.Name = "radioButton1";
			radioButton1.Size = new System.Drawing.Size(45, 17);
			radioButton1.TabIndex = 1;
			radioButton1.Text = "T-xy";
			radioButton1.UseVisualStyleBackColor = true;
			radioButton1.CheckedChanged += radioButton1_CheckedChanged;
			// 
			// button1
			// 
			button1.Location = new System.Drawing.Point(83, 146);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(75, 23);
			button1.TabIndex = 4;
			button1.Text = "Ok";
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			// 
			// button2
			// 
			button2.Location = new System.Drawing.Point(183, 146);
			button2.Name = "button2";
			button2.Size = new System.Drawing.Size(75, 23);
			button2.TabIndex = 5;
			button2.Text = "Cancel";
			button2.UseVisualStyleBackColor = true;
			button2.Click += button2_Click;
			// 
			// radioButton5
			// 
			radioButton5.AutoSize = true;
			radioButton5.Enabled = false;
			radioButton5.Location = new System.Drawing.Point(101, 58);
			radioButton5.Name = "radioButton5";
			radioButton5.Size = new System.Drawing.Size(40, 17);
			radioButton5.TabIndex = 5;
			radioButton5.Text = "P-x";
			radioButton5.UseVisualStyleBackColor = true;
			// 
			// radioButton6
			// 
			radioButton6.AutoSize = true;
			radioButton6.Enabled = false;
			radioButton6.Location = new System.Drawing.Point(172, 35);
			radioButton6.Name = "radioButton6";
			radioButton6.Size = new System.Drawing.Size(57, 17);
			radioButton6.TabIndex = 4;
			radioButton6.Text = "Prop-T";
			radioButton6.UseVisualStyleBackColor = true;
			// 
			// radioButton4
			// 
			radioButton4.AutoSize = true;
			radioButton4.Enabled = false;
			radioButton4.Location = new System.Drawing.Point(101, 35);
			radioButton4.Name = "radioButton4";
			radioButton4.Size = new System.Drawing.Size(40, 17);
			radioButton4.TabIndex = 7;
			radioButton4.Text = "T-x";
			radioButton4.UseVisualStyleBackColor = true;
			// 
			// radioButton7
			// 
			radioButton7.AutoSize = true;
			radioButton7.Enabled = false;
			radioButton7.Location = new System.Drawing.Point(172, 57);
			radioButton7.Name = "radioButton7";
			radioButton7.Size = new System.Drawing.Size(55, 17);
			radioButton7.TabIndex = 6;
			radioButton7.Text = "Prop-x";
			radioButton7.UseVisualStyleBackColor = true;
			// 
			// TDEBinMixPlot
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(272, 181);
			Controls.Add(button2);
			Controls.Add(button1);
			Controls.Add(groupBox1);
			Name = "TDEBinMixPlot";
			Text = "TDE Plot";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
