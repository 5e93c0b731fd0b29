/*
 * Shows the stored results of four consistency tests on one dataset, one test at a time, in a
 * fixed-size dialog. The constructor keeps each result list only if it holds items, then checks
 * the first radio button. Each radio handler clears the text box, calls the matching Show method
 * and then records a test index from 171 to 174. A Show method reads a status code from item 0 and
 * writes a verdict; unless the test was not run or has no result, it also writes the remaining
 * numbers and the pass criteria, and it turns the Plot button on or off to match. Plot and Help
 * raise ButtonClicked, with that index or with 175.
 */
#region CLR Namespaces
using System;
using System.Collections;
using System.Windows.Forms;
#endregion

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Summary description for TDE consistency test.
	/// </summary>
	public class TDEBinMixConsistency : Form
	{

		/// <summary>
		/// Passed unchanged to ButtonClicked by both buttons; stays null if the constructor got a
		/// null or empty list.
		/// </summary>
		ArrayList myPropName;
		/// <summary>
		/// Herington results, read by position: status code, area above zero (A), area below zero
		/// (B), D, J and A*. Null when none were given.
		/// </summary>
		ArrayList myt1Herington;
		/// <summary>
		/// Van Ness results, read by position: status code, A12, A21, B12, B21, C12, pressure
		/// deviation and vapor composition deviation.
		/// </summary>
		ArrayList myt2VanNess;
		/// <summary>
		/// Point test results: status code and d.
		/// </summary>
		ArrayList myt3Point;
		/// <summary>
		/// Infinite dilution results, read by position: status code, G1, g1, G2, g2, I1 and I2.
		/// </summary>
		ArrayList myt4Infinite;
		/// <summary>
		/// Dataset text appended after the passed or failed verdict.
		/// </summary>
		string mydesProp;
		/// <summary>
		/// Index of the test last shown, from 171 to 174, which the Plot button sends; it stays 0
		/// until a radio handler finishes.
		/// </summary>
		private int myConstTestIndex;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private RadioButton radioButton1_Herington;
		private RadioButton radioButton2_VanNess;
		private RadioButton radioButton3_Point;
		private RadioButton radioButton4_Infinite;
		private Button button1_plotConsistency;
		private Button button2_closeConsistency;
		private TextBox textBox1;
		private Label label1;
		/// <summary>
		/// Raised by Plot with the chosen test's index and by Help with 175; with no subscriber,
		/// neither button does anything.
		/// </summary>
		public event NISTDataButtonClickedEventHandler ButtonClicked;

		/// <summary>
		/// Leaves every result list null and no test checked, so any test the user picks reports
		/// that results are not available.
		/// </summary>
		public TDEBinMixConsistency()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public TDEBinMixConsistency(
			string desProp,
			ArrayList PropName,
			ArrayList t1Herington,
			ArrayList t2VanNess,
			ArrayList t3Point,
			ArrayList t4Infinite)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			mydesProp = desProp;

			// Empty lists are kept as null, so ShowNoResults reports them as unavailable and the
			// Show methods never index into them.
			if (t1Herington != null && t1Herington.Count > 0)
			{
				myt1Herington = t1Herington;
			}
			if (t2VanNess != null && t2VanNess.Count > 0)
			{
				myt2VanNess = t2VanNess;
			}
			if (t3Point != null && t3Point.Count > 0)
			{
				myt3Point = t3Point;
			}
			if (t4Infinite != null && t4Infinite.Count > 0)
			{
				myt4Infinite = t4Infinite;
			}
			if (PropName != null && PropName.Count > 0)
			{
				myPropName = PropName;
			}

			// Checking the button raises CheckedChanged, which already clears the box, shows the
			// Herington text and sets the index to 171; clearing again before the second call
			// keeps the text from appearing twice.
			radioButton1_Herington.Checked = true;
			textBox1.Clear();
			ShowHeringtonTest();
		}

		private void button1_plotConsistency_Click(object sender, EventArgs e)
		{
			// Close runs only when a subscriber exists, so without one the dialog stays open.
			if (ButtonClicked != null)
			{
				// The index of the test last shown; for example, after Point test is picked, the
				// subscriber gets 173.
				int idx = myConstTestIndex;
				ButtonClicked(sender, myPropName, "Experimental Data", null, idx);
				Close();
			}
		}

		private void button2_closeConsistency_Click(object sender, EventArgs e)
		{
			if (ButtonClicked != null)
			{
				// Fixed code for the Help button; unlike Plot, this handler leaves the dialog
				// open.
				int idx = 175;
				ButtonClicked(sender, myPropName, "Experimental Data", null, idx);
			}


		}

		/// <summary>
		/// With no results for the chosen test, says so and turns the plot button off.
		/// </summary>
		private bool ShowNoResults(ArrayList results)
		{
			// Only null counts as no results, and the constructor makes empty lists null too; a
			// true return tells the caller to stop.
			if (results != null)
				return false;
			textBox1.Text += "Test results are not available.";
			button1_plotConsistency.Enabled = false;
			return true;
		}

		private void ShowHeringtonTest()
		{
			if (ShowNoResults(myt1Herington))
				return;
			// The list must hold at least six items, each a boxed double, since unboxing a boxed
			// int as double throws. Item 0 is a status code, not a measurement.
			double definedQ = (double)myt1Herington[0];
			double positiveArea = (double)myt1Herington[1];
			double negativeArea = (double)myt1Herington[2];
			double H1 = (double)myt1Herington[3];
			double j = (double)myt1Herington[4];
			double k = (double)myt1Herington[5];
			// For example, D = 4 and J = 12 give ABS(D-J) = 8, which meets the isobaric criterion
			// of under 10.
			double H2sH1j = Math.Abs(H1 - j);

			bool havHTcov = true;

			// Status codes are compared within 0.00001: 0 means not run, -1 means no result, 1
			// means passed, and any other value, such as 2 or 0.5, means failed.
			if (Math.Abs(definedQ - 0.0) < 0.00001)
			{
				textBox1.Text += "Herington test is not performed.";
				havHTcov = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - (-1.0)) < 0.00001)
			{
				textBox1.Text += "Test results are not available.";
				havHTcov = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - 1.0) < 0.00001)
			{
				textBox1.Text +=
					"Passed test for dataset " +
					mydesProp;
			}
			else
			{
				textBox1.Text +=
					"Failed test for dataset " +
					mydesProp;
			}


			// A failed test still shows its numbers and turns Plot on, because only codes 0 and -1
			// clear the flag.
			if (havHTcov)
			{
				// Turned back on here because a test shown earlier in this dialog may have turned
				// it off.
				button1_plotConsistency.Enabled = true;

				textBox1.Text += Environment.NewLine;
				textBox1.Text = textBox1.Text;

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Area above the zero line = A= " + positiveArea.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Area below the zero line = B= " + negativeArea.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "D=100*ABS(A-B)/(A+B)= " + H1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "J=150*(Tmax-Tmin)/Tmin= " + j.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "ABS(D-J): " + H2sH1j.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Net area multiplied by 100 = A*= " + k.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Criteria to Pass: D<5 (for isothermal data set) or ABS(D-J)<10 (for isobaric data set) or ABS(A*)<3";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "See NIST/TDE help in Thermodesk for details.";
			}
		}

		/// <summary>
		/// Handles status codes the same way as the Herington test; the list needs at least eight
		/// boxed doubles.
		/// </summary>
		private void ShowVanNessTest()
		{
			if (ShowNoResults(myt2VanNess))
				return;
			double definedQ = (double)myt2VanNess[0];
			double a1 = (double)myt2VanNess[1];
			double a2 = (double)myt2VanNess[2];
			double b1 = (double)myt2VanNess[3];
			double b2 = (double)myt2VanNess[4];
			double c = (double)myt2VanNess[5];
			double h1 = (double)myt2VanNess[6];
			double h2 = (double)myt2VanNess[7];

			bool r = true;

			if (Math.Abs(definedQ - 0.0) < 0.00001)
			{
				textBox1.Text += "Van Ness test is not performed.";
				r = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - (-1.0)) < 0.00001)
			{
				textBox1.Text += "Test results are not available.";
				r = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - 1.0) < 0.00001)
			{
				textBox1.Text +=
					"Passed test for dataset " +
					mydesProp;
			}
			else
			{
				textBox1.Text +=
					"Failed test for dataset " +
					mydesProp;
			}


			// As with Herington, a failed result still lists the fitted parameters and deviations
			// and enables Plot.
			if (r)
			{
				button1_plotConsistency.Enabled = true;
				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "NRTL parameter A12= " + a1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "NRTL parameter A21= " + a2.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "NRTL parameter B12= " + b1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "NRTL parameter B21= " + b2.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "NRTL parameter C12 = C21= " + c.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Average absolute pressure deviation (100 x DP/P)= " + h1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Average absolute vapor composition deviation (DY)= " + h2.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Criteria to Pass: 100*DP/P < 1 and DY < 0.01";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "See NIST/TDE help in Thermodesk for details.";

			}
		}

		/// <summary>
		/// The list needs at least two boxed doubles; d is reported against a pass limit of 3.
		/// </summary>
		private void ShowPointTest()
		{
			if (ShowNoResults(myt3Point))
				return;
			double definedQ = ((double)myt3Point[0]);
			double d = ((double)myt3Point[1]);

			bool a1 = true;

			if (Math.Abs(definedQ - 0.0) < 0.00001)
			{
				textBox1.Text += "Point test is not performed.";
				a1 = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - (-1.0)) < 0.00001)
			{
				textBox1.Text += "Test results are not available.";
				a1 = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - 1.0) < 0.00001)
			{
				textBox1.Text +=
					"Passed test for dataset " +
					mydesProp;
			}
			else
			{
				textBox1.Text +=
					"Failed test for dataset " +
					mydesProp;
			}


			if (a1)
			{
				button1_plotConsistency.Enabled = true;

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "d* = [d(GE/RT)/d(x1) - ln(gamma1/gamma2)]";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "d = 100 x (Sum of d* over the N experimental values)/N=" + d.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Criterion to Pass: d < 3";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "See NIST/TDE help in Thermodesk for details.";
			}
		}

		/// <summary>
		/// The list needs at least seven boxed doubles; I1 and I2 are shown as given, not computed
		/// here.
		/// </summary>
		private void ShowInfiniteTest()
		{
			if (ShowNoResults(myt4Infinite))
				return;
			double definedQ = ((double)myt4Infinite[0]);
			double g1 = ((double)myt4Infinite[1]);
			double g2 = ((double)myt4Infinite[2]);
			double g3 = ((double)myt4Infinite[3]);
			double g4 = ((double)myt4Infinite[4]);
			double h1 = ((double)myt4Infinite[5]);
			double h2 = ((double)myt4Infinite[6]);

			bool ic = true;

			if (Math.Abs(definedQ - 0.0) < 0.00001)
			{
				textBox1.Text += "Infinite Dilution test is not performed.";
				ic = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - (-1.0)) < 0.00001)
			{
				textBox1.Text += "Test results are not available.";
				ic = false;
				button1_plotConsistency.Enabled = false;
			}
			else if (Math.Abs(definedQ - 1.0) < 0.00001)
			{
				textBox1.Text +=
					"Passed test for dataset " +
					mydesProp;
			}
			else
			{
				textBox1.Text +=
					"Failed test for dataset " +
					mydesProp;
			}

			// Only codes 0 and -1 hide the details and keep Plot off.
			if (ic)
			{
				button1_plotConsistency.Enabled = true;
				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Activity coefficient at infinite dilution for component…";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "1 from the Excess Gibbs Energy expression {GE/(x1.x2.RT)} = G1= " + g1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "1 from extrapolated experimental ln(gamma1) values = g1= " + g2.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "2 from the Excess Gibbs Energy expression {GE/(x1.x2.RT)} = G2= " + g3.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "2 from extrapolated experimental ln(gamma2) values = g2= " + g4.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "I1 = 100*ABS((G1 - g1)/g1) = " + h1.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "I2 = 100*ABS((G2 - g2)/g2) = " + h2.ToString();

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "Criteria to Pass: I1 < 30 and I2 < 30";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "";

				textBox1.Text += Environment.NewLine;
				textBox1.Text += "See NIST/TDE help in Thermodesk for details.";
			}
		}

		/// <summary>
		/// CheckedChanged fires both when a button gains its check and when it loses it, and this
		/// handler doesn't test Checked, so it also runs when another test is chosen.
		/// </summary>
		private void radioButton1_Herington_CheckedChanged(object sender, EventArgs e)
		{
			textBox1.Clear();
			ShowHeringtonTest();
			// Set after the text is shown, so if the list is too short to be read the code keeps
			// the previous test's value.
			myConstTestIndex = 171;
		}

		/// <summary>
		/// Follows the same order as the Herington handler; 172 marks Van Ness for the Plot button.
		/// </summary>
		private void radioButton2_VanNess_CheckedChanged(object sender, EventArgs e)
		{
			textBox1.Clear();
			ShowVanNessTest();
			myConstTestIndex = 172;
		}

		/// <summary>
		/// 173 marks the Point test for the Plot button.
		/// </summary>
		private void radioButton3_Point_CheckedChanged(object sender, EventArgs e)
		{
			textBox1.Clear();
			ShowPointTest();
			myConstTestIndex = 173;
		}

		/// <summary>
		/// 174 marks the infinite dilution test for the Plot button.
		/// </summary>
		private void radioButton4_Infinite_CheckedChanged(object sender, EventArgs e)
		{
			textBox1.Clear();
			ShowInfiniteTest();
			myConstTestIndex = 174;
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
			radioButton1_Herington = new RadioButton();
			radioButton2_VanNess = new RadioButton();
			radioButton3_Point = new RadioButton();
			radioButton4_Infinite = new RadioButton();
			button1_plotConsistency = new Button();
			button2_closeConsistency = new Button();
			textBox1 = new TextBox();
			label1 = new Label();
			SuspendLayout();
			// 
			// radioButton1_Herington
			// 
			radioButton1_Herington.AutoSize = true;
			radioButton1_Herington.Location = new System.Drawing.Point(12, 30);
			radioButton1_Herington.Name = "radioButton1_Herington";
			radioButton1_Herington.Size = new System.Drawing.Size(91, 17);
			radioButton1_Herington.TabIndex = 0;
			radioButton1_Herington.TabStop = true;
			radioButton1_Herington.Text = "Herington test";
			radioButton1_Herington.UseVisualStyleBackColor = true;
			radioButton1_Herington.CheckedChanged += radioButton1_Herington_CheckedChanged;
			// 
			// radioButton2_VanNess
			// 
			radioButton2_VanNess.AutoSize = true;
			radioButton2_VanNess.Location = new System.Drawing.Point(12, 59);
			radioButton2_VanNess.Name = "radioButton2_VanNess";
			radioButton2_VanNess.Size = new System.Drawing.Size(91, 17);
			radioButton2_VanNess.TabIndex = 1;
			radioButton2_VanNess.TabStop = true;
			radioButton2_VanNess.Text = "Van Ness test";
			radioButton2_VanNess.UseVisualStyleBackColor = true;
			radioButton2_VanNess.CheckedChanged += radioButton2_VanNess_CheckedChanged;
			// 
			// radioButton3_Point
			// 
			radioButton3_Point.AutoSize = true;
			radioButton3_Point.Location = new System.Drawing.Point(109, 30);
			radioButton3_Point.Name = "radioButton3_Point";
			radioButton3_Point.Size = new System.Drawing.Size(69, 17);
			radioButton3_Point.TabIndex = 2;
			radioButton3_Point.TabStop = true;
			radioButton3_Point.Text = "Point test";
			radioButton3_Point.UseVisualStyleBackColor = true;
			radioButton3_Point.CheckedChanged += radioButton3_Point_CheckedChanged;
			// 
			// radioButton4_Infinite
			// 
			radioButton4_Infinite.AutoSize = true;
			radioButton4_Infinite.Location = new System.Drawing.Point(109, 59);
			radioButton4_Infinite.Name = "radioButton4_Infinite";
			radioButton4_Infinite.Size = new System.Drawing.Size(112, 17);
			radioButton4_Infinite.TabIndex = 3;
			radioButton4_Infinite.TabStop = true;
			radioButton4_Infinite.Text = "Infinite dilution test";
			radioButton4_Infinite.UseVisualStyleBackColor = true;
			radioButton4_Infinite.CheckedChanged += radioButton4_Infinite_CheckedChanged;
			// 
			// button1_plotConsistency
			// 
			button1_plotConsistency.Location = new System.Drawing.Point(301, 23);
			button1_plotConsistency.Name = "button1_plotConsistency";
			button1_plotConsistency.Size = new System.Drawing.Size(75, 23);
			button1_plotConsistency.TabIndex = 4;
			button1_plotConsistency.Text = "Plot ";
			button1_plotConsistency.UseVisualStyleBackColor = true;
			button1_plotConsistency.Click += button1_plotConsistency_Click;
			// 
			// button2_closeConsistency
			// 
			button2_closeConsistency.Location = new System.Drawing.Point(301, 52);
			button2_closeConsistency.Name = "button2_closeConsistency";
			button2_closeConsistency.Size = new System.Drawing.Size(75, 23);
			button2_closeConsistency.TabIndex = 5;
			button2_closeConsistency.Text = "Help";
			button2_closeConsistency.UseVisualStyleBackColor = true;
			button2_closeConsistency.Click += button2_closeConsistency_Click;
			// 
			// textBox1
			// 
			textBox1.Location = new System.Drawing.Point(7, 81);
			textBox1.Multiline = true;
			textBox1.Name = "textBox1";
			textBox1.ReadOnly = true;
			textBox1.Size = new System.Drawing.Size(369, 200);
			textBox1.TabIndex = 6;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
				((byte)(0)));
			label1.Location = new System.Drawing.Point(9, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(351, 13);
			label1.TabIndex = 7;
			label1.Text = "Summary of consistency tests is located on the parent nodes";
			// 
			// TDEBinMixConsistency
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(380, 293);
			Controls.Add(label1);
			Controls.Add(textBox1);
			Controls.Add(button2_closeConsistency);
			Controls.Add(button1_plotConsistency);
			Controls.Add(radioButton4_Infinite);
			Controls.Add(radioButton3_Point);
			Controls.Add(radioButton2_VanNess);
			Controls.Add(radioButton1_Herington);
			MaximizeBox = false;
			MaximumSize = new System.Drawing.Size(388, 320);
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(388, 320);
			Name = "TDEBinMixConsistency";
			Text = "Binary mixture VLE data consistency test results";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
