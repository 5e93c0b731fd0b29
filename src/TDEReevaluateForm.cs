/*
 * Collects a temperature range in kelvin, plus either a number of points or a fixed increment, and
 * hands the values back to the caller. The five-argument constructor builds the controls around
 * the starting range, copies every argument into a field and selects points mode. The radio-button
 * handlers switch which of the two inputs is enabled and zero the field belonging to the one
 * turned off. The OK handler parses and checks the boxes in a fixed order and closes only when
 * every check passes. The caller then reads GetCancelStatus and, when it is false, GetUserInput.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    /// <summary>
    /// Summary description for TDEREevaluateForm.
    /// </summary>
    public class TDEReevaluateForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// These are working copies of the range, point count and increment. The OK handler
        /// overwrites them as it parses each box, and GetUserInput returns them as they stand.
        /// </summary>
        private double myTempUpper;
        private double myTempLower;
        private int myTempPoint;
        private double myTempIncrt;
        private string myPropName;
        /// <summary>
        /// Starts true, so closing the window counts as Cancel; set to false only at the end of the OK handler.
        /// </summary>
        private bool myCancel = true;

        private System.Windows.Forms.TextBox textBoxTlower;
        private System.Windows.Forms.TextBox textBoxTupper;
        private System.Windows.Forms.Label labelTlower;
        private System.Windows.Forms.Label labelTupper;
        private System.Windows.Forms.NumericUpDown numericUpDownTpoint;
        private System.Windows.Forms.TextBox textBoxIncrements;
        private System.Windows.Forms.RadioButton radioButtonPoints;
        private System.Windows.Forms.RadioButton radioButtonIncrements;
        private System.Windows.Forms.Button buttonReevalOK;
        private System.Windows.Forms.Button buttonReevalCancel;
        private System.Windows.Forms.GroupBox groupBoxTDEREeval;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor with no input
        /// </summary>
        public TDEReevaluateForm()
        {
            // Call InitializeComponent
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with input parameter
        /// </summary>
        /// <param name="TempLower">Lower limit of Temperature evaluation</param>
        /// <param name="TempUpper">Upper limit of Temperature evaluation</param>
        /// <param name="TempPoint">Number of temperature points for evaluation</param>
        /// <param name="TempIncrt">Temperature increments for evaluation</param>
        /// <param name="propName">Name of the property</param>
        public TDEReevaluateForm(double TempLower, double TempUpper, int TempPoint, double TempIncrt, string propName)
        {
            // Call InitializeComponent
            InitializeComponent(TempLower, TempUpper);

            myTempLower = TempLower;
            myTempUpper = TempUpper;
            myTempPoint = TempPoint;
            myTempIncrt = TempIncrt;
            myPropName  = propName;

            // Setting Checked raises radioButtonPoints_CheckedChanged, which runs after the
            // assignments above. That handler clears the increment box and sets myTempIncrt to 0,
            // so the TempIncrt argument is replaced by 0 here.
            radioButtonPoints.Checked = true;
            numericUpDownTpoint.Enabled = true;
            textBoxIncrements.Enabled = false;
        }

        /// <summary>
        /// Get the user input from the TDE Reevaluate form
        /// </summary>
        /// <param name="TempLower">Lower limit of Temperature evaluation</param>
        /// <param name="TempUpper">Upper limit of Temperature evaluation</param>
        /// <param name="TempPoint">Number of temperature points for evaluation</param>
        /// <param name="TempIncrt">Temperature increments for evaluation</param>
        public void GetUserInput(ref double TempLower, ref double TempUpper, ref int TempPoint, ref double TempIncrt)
        {
            // Check GetCancelStatus first; after Cancel these are the constructor values or values
            // parsed by a rejected OK, and a radio-button handler may have zeroed the increment or the point count.
            TempLower = myTempLower;
            TempUpper = myTempUpper;
            TempPoint = myTempPoint;
            TempIncrt = myTempIncrt;
        }

        /// <summary>
        /// Get cancel button status
        /// </summary>
        public bool GetCancelStatus()
        {
            // Returns true unless the most recent OK click passed every check.
            return myCancel;
        }

        private void TDEReevaluateForm_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Checks run in this order: lower limit parsed, upper limit parsed, point count or
        /// increment read, both limits above 0, upper above lower, increment below the range width.
        /// The first failure shows a message, focuses the offending box and returns with the form
        /// still open.
        /// </summary>
        private void buttonReevalOK_Click(object sender, System.EventArgs e)
        {
            // Trim makes a box holding only spaces count as empty, and the else branch rejects it.
            string myText = textBoxTlower.Text.Trim();
            if (myText != "")
            {
                try
                {
                    myTempLower = System.Convert.ToDouble(myText);
                }
                catch (Exception ex)
                {
                    string myMessage = ex.Message;
                    System.Windows.Forms.MessageBox.Show(this, "Please only enter number in Lower limit: "+myMessage);
                                                          
                    textBoxTlower.Focus();
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter number in Lower limit");
                textBoxTlower.Focus();
                return;
            }

            string myText2 = textBoxTupper.Text.Trim();
            if (myText2 != "")
            {
                try
                {
                    myTempUpper = System.Convert.ToDouble(myText2);
                }
                catch (Exception ex)
                {
                    string myMessage = ex.Message;
                    System.Windows.Forms.MessageBox.Show(this, "Please only enter number in Upper limit: "+myMessage);
                    textBoxTupper.Focus();
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter number in Upper limit");
                textBoxTupper.Focus();
                return;
            }

            // Only the enabled input is read. In increments mode myTempPoint keeps the 0 that the
            // radio handler stored.
            if (numericUpDownTpoint.Enabled)
            {
                decimal myNumber = numericUpDownTpoint.Value;
                myTempPoint = System.Convert.ToInt32(myNumber);
            }

            if (textBoxIncrements.Enabled)
            {
                string myText3 = textBoxIncrements.Text.Trim();
                if (myText3 != "" && textBoxIncrements.Enabled)
                {
                    try
                    {
                        myTempIncrt = System.Convert.ToDouble(myText3);
                        // Zero and negative increments are both rejected. The parsed value is
                        // already stored in myTempIncrt when this check fails.
                        if (myTempIncrt <= 0)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "Please enter positive number in Increments:");
                            textBoxIncrements.Focus();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        string myMessage = ex.Message;
                        System.Windows.Forms.MessageBox.Show(this, "Please only enter number in Increments: "+myMessage);
                        textBoxIncrements.Focus();
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(this, "Please enter number in Increments:");
                    textBoxIncrements.Focus();
                    return;
                }
            }

            // Both limits must be strictly above 0 K. If both fail, focus ends on the lower box
            // because its Focus call runs second.
            if ((myTempUpper <= 0) || (myTempLower <= 0))
            {
                System.Windows.Forms.MessageBox.Show(this, "WARNING: Temperature is below absolute zero!");
                if (myTempUpper <= 0)
                {
                    textBoxTupper.Focus();
                }
                if (myTempLower <= 0)
                {
                    textBoxTlower.Focus();
                }
                return;
            }
            // Equal limits are rejected as well, so the range width computed below is always
            // positive.
            if (myTempUpper <= myTempLower)
            {
                System.Windows.Forms.MessageBox.Show(this, "WARNING: Temperature upper limit is smaller than lower limit");
                textBoxTupper.Focus();
                return;
            }
            double diffTemp = myTempUpper - myTempLower;
            // In points mode myTempIncrt is 0 after the radio handler, so this check passes. In
            // increments mode the step must be smaller than the range: 300 to 400 with a step of
            // 100 is rejected, and a step of 50 is accepted.
            if (myTempIncrt >= diffTemp)
            {
                System.Windows.Forms.MessageBox.Show(this, "WARNING: Temperature increment is larger than temperature range");
                textBoxIncrements.Focus();
                return;
            }

            // The flag is cleared only here, after every check, so any earlier return leaves it
            // true.
            myCancel = false;
            Close();
        }

        private void buttonReevalCancel_Click(object sender, System.EventArgs e)
        {
            myCancel = true;
            Close();
        }

        private void textBoxTlower_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void textBoxTupper_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void textBoxIncrements_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void numericUpDownTpoint_ValueChanged(object sender, System.EventArgs e)
        {

        }

        private void radioButtonPoints_CheckedChanged(object sender, System.EventArgs e)
        {
            numericUpDownTpoint.Enabled = true;
            // Points mode always restarts the count at 20, the designer's starting value. The
            // increment is zeroed so that GetUserInput reports none in this mode.
            numericUpDownTpoint.Value = 20;
            textBoxIncrements.Text = "";
            textBoxIncrements.Enabled = false;
            myTempIncrt = 0;
        }

        private void radioButtonIncrements_CheckedChanged(object sender, System.EventArgs e)
        {
            textBoxIncrements.Enabled = true;
            // The value 2 is the control's minimum. The box is then disabled so the OK handler
            // will not read it, and myTempPoint is zeroed so that GetUserInput reports no point
            // count in increments mode.
            numericUpDownTpoint.Value = 2;
            numericUpDownTpoint.Enabled = false;
            myTempPoint = 0;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Builds every control and fills the two limit boxes from the starting values using the
        /// current culture. The point-count box accepts 2 to 99999 and starts at 20, while the
        /// increment box starts empty. The parameterless InitializeComponent above creates none of
        /// these controls.
        /// </summary>
        private void InitializeComponent(double TempLower, double TempUpper)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TDEReevaluateForm));
            this.textBoxTlower = new System.Windows.Forms.TextBox();
            this.textBoxTupper = new System.Windows.Forms.TextBox();
            this.labelTlower = new System.Windows.Forms.Label();
            this.labelTupper = new System.Windows.Forms.Label();
            this.numericUpDownTpoint = new System.Windows.Forms.NumericUpDown();
            this.textBoxIncrements = new System.Windows.Forms.TextBox();
            this.radioButtonPoints = new System.Windows.Forms.RadioButton();
            this.radioButtonIncrements = new System.Windows.Forms.RadioButton();
            this.buttonReevalOK = new System.Windows.Forms.Button();
            this.buttonReevalCancel = new System.Windows.Forms.Button();
            this.groupBoxTDEREeval = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTpoint)).BeginInit();
            this.groupBoxTDEREeval.SuspendLayout();
            this.SuspendLayout();
            //
            // textBoxTlower
            //
            this.textBoxTlower.Location = new System.Drawing.Point(52, 31);
            this.textBoxTlower.Name = "textBoxTlower";
            this.textBoxTlower.Size = new System.Drawing.Size(95, 20);
            this.textBoxTlower.TabIndex = 1;
            this.textBoxTlower.TextChanged += new System.EventHandler(this.textBoxTlower_TextChanged);
            this.textBoxTlower.Text = TempLower.ToString();
            //
            // textBoxTupper
            //
            this.textBoxTupper.Location = new System.Drawing.Point(223, 31);
            this.textBoxTupper.Name = "textBoxTupper";
            this.textBoxTupper.Size = new System.Drawing.Size(95, 20);
            this.textBoxTupper.TabIndex = 2;
            this.textBoxTupper.TextChanged += new System.EventHandler(this.textBoxTupper_TextChanged);
            this.textBoxTupper.Text = TempUpper.ToString();
            //
            // labelTlower
            //
            this.labelTlower.AutoSize = true;
            this.labelTlower.Location = new System.Drawing.Point(10, 34);
            this.labelTlower.Name = "labelTlower";
            this.labelTlower.Size = new System.Drawing.Size(39, 13);
            this.labelTlower.TabIndex = 1;
            this.labelTlower.Text = "Lower:";
            //
            // labelTupper
            //
            this.labelTupper.AutoSize = true;
            this.labelTupper.Location = new System.Drawing.Point(180, 34);
            this.labelTupper.Name = "labelTupper";
            this.labelTupper.Size = new System.Drawing.Size(39, 13);
            this.labelTupper.TabIndex = 1;
            this.labelTupper.Text = "Upper:";
            //
            // numericUpDownTpoint
            //
            this.numericUpDownTpoint.Location = new System.Drawing.Point(67, 70);
            this.numericUpDownTpoint.Maximum = new decimal(new int[] {
                                                                         99999,
                                                                         0,
                                                                         0,
                                                                         0});
            this.numericUpDownTpoint.Minimum = new decimal(new int[] {
                                                                         2,
                                                                         0,
                                                                         0,
                                                                         0});
            this.numericUpDownTpoint.Name = "numericUpDownTpoint";
            this.numericUpDownTpoint.Size = new System.Drawing.Size(79, 20);
            this.numericUpDownTpoint.TabIndex = 4;
            this.numericUpDownTpoint.Value = new decimal(new int[] {
                                                                       20,
                                                                       0,
                                                                       0,
                                                                       0});
            this.numericUpDownTpoint.ValueChanged += new System.EventHandler(this.numericUpDownTpoint_ValueChanged);
            //
            // textBoxIncrements
            //
            this.textBoxIncrements.Location = new System.Drawing.Point(254, 70);
            this.textBoxIncrements.Name = "textBoxIncrements";
            this.textBoxIncrements.Size = new System.Drawing.Size(64, 20);
            this.textBoxIncrements.TabIndex = 6;
            this.textBoxIncrements.TextChanged += new System.EventHandler(this.textBoxIncrements_TextChanged);
            //
            // radioButtonPoints
            //
            this.radioButtonPoints.AutoSize = true;
            this.radioButtonPoints.Location = new System.Drawing.Point(14, 71);
            this.radioButtonPoints.Name = "radioButtonPoints";
            this.radioButtonPoints.Size = new System.Drawing.Size(54, 17);
            this.radioButtonPoints.TabIndex = 3;
            this.radioButtonPoints.TabStop = true;
            this.radioButtonPoints.Text = "Points";
            this.radioButtonPoints.UseVisualStyleBackColor = true;
            this.radioButtonPoints.CheckedChanged += new System.EventHandler(this.radioButtonPoints_CheckedChanged);
            //
            // radioButtonIncrements
            //
            this.radioButtonIncrements.AutoSize = true;
            this.radioButtonIncrements.Location = new System.Drawing.Point(177, 71);
            this.radioButtonIncrements.Name = "radioButtonIncrements";
            this.radioButtonIncrements.Size = new System.Drawing.Size(77, 17);
            this.radioButtonIncrements.TabIndex = 5;
            this.radioButtonIncrements.TabStop = true;
            this.radioButtonIncrements.Text = "Increments";
            this.radioButtonIncrements.UseVisualStyleBackColor = true;
            this.radioButtonIncrements.CheckedChanged += new System.EventHandler(this.radioButtonIncrements_CheckedChanged);
            //
            // buttonReevalOK
            //
            this.buttonReevalOK.Location = new System.Drawing.Point(95, 148);
            this.buttonReevalOK.Name = "buttonReevalOK";
            this.buttonReevalOK.Size = new System.Drawing.Size(75, 23);
            this.buttonReevalOK.TabIndex = 7;
            this.buttonReevalOK.Text = "OK";
            this.buttonReevalOK.UseVisualStyleBackColor = true;
            this.buttonReevalOK.Click += new System.EventHandler(this.buttonReevalOK_Click);
            //
            // buttonReevalCancel
            //
            this.buttonReevalCancel.Location = new System.Drawing.Point(199, 148);
            this.buttonReevalCancel.Name = "buttonReevalCancel";
            this.buttonReevalCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonReevalCancel.TabIndex = 8;
            this.buttonReevalCancel.Text = "Cancel";
            this.buttonReevalCancel.UseVisualStyleBackColor = true;
            this.buttonReevalCancel.Click += new System.EventHandler(this.buttonReevalCancel_Click);
            //
            // groupBoxTDEREeval
            //
            this.groupBoxTDEREeval.Controls.Add(this.radioButtonIncrements);
            this.groupBoxTDEREeval.Controls.Add(this.radioButtonPoints);
            this.groupBoxTDEREeval.Controls.Add(this.numericUpDownTpoint);
            this.groupBoxTDEREeval.Controls.Add(this.labelTupper);
            this.groupBoxTDEREeval.Controls.Add(this.labelTlower);
            this.groupBoxTDEREeval.Controls.Add(this.textBoxIncrements);
            this.groupBoxTDEREeval.Controls.Add(this.textBoxTupper);
            this.groupBoxTDEREeval.Controls.Add(this.textBoxTlower);
            this.groupBoxTDEREeval.Location = new System.Drawing.Point(8, 17);
            this.groupBoxTDEREeval.Name = "groupBoxTDEREeval";
            this.groupBoxTDEREeval.Size = new System.Drawing.Size(332, 114);
            this.groupBoxTDEREeval.TabIndex = 6;
            this.groupBoxTDEREeval.TabStop = false;
            this.groupBoxTDEREeval.Text = "Temperature range (K)";
            //
            // TDEReevaluateForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 193);
            this.Controls.Add(this.groupBoxTDEREeval);
            this.Controls.Add(this.buttonReevalCancel);
            this.Controls.Add(this.buttonReevalOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TDEReevaluateForm";
            this.Text = "TDE Re-evaluate";
            this.Load += new System.EventHandler(this.TDEReevaluateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTpoint)).EndInit();
            this.groupBoxTDEREeval.ResumeLayout(false);
            this.groupBoxTDEREeval.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
