namespace BelneLia.APED.Controls
{
    partial class RegressionInputForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #region Resize
        private System.Drawing.Rectangle m_initBounds;
        private System.Drawing.Rectangle m_prevBounds;
        private System.Collections.SortedList m_Controls = new System.Collections.SortedList();
        public void ResizeAllControls(int width, int height)
        {
            if (this.m_Controls != null && this.m_Controls.Count > 0)
            {
                foreach (IChildControl ic in this.m_Controls.Values)
                {
                    System.Windows.Forms.Control c = ic.Child;

                    int newLeftPoint = (int)(ic.X * width);
                    int newTopPoint = (int)(ic.Y * height);
                    int newWidth = (int)(ic.W * width);
                    int newHeight = (int)(ic.H * height);
                    c.SetBounds(newLeftPoint, newTopPoint, newWidth, newHeight);
                }
            }
            this.Refresh();
        }
        private void OnResize(object sender, System.EventArgs e)
        {
            System.Drawing.Rectangle rect = this.Bounds;

            if (rect.Height != m_prevBounds.Height || rect.Width != m_prevBounds.Width)
            {
                if (rect.Height < m_initBounds.Height)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, m_initBounds.Height, System.Windows.Forms.BoundsSpecified.Height);
                }

                if (rect.Width < m_initBounds.Width)
                {
                    this.SetBounds(this.Bounds.Left, this.Bounds.Top, m_initBounds.Width, this.Bounds.Height, System.Windows.Forms.BoundsSpecified.Width);
                }
                m_prevBounds = this.Bounds;
                this.ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
            }
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            this.ResizeAllControls(this.ClientSize.Width, this.ClientSize.Height);
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegressionInputForm));
            this.label1 = new System.Windows.Forms.Label();
            this.labelDatabankVal_ = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelParameterVal_ = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelComponentsVal_ = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelLFrac = new System.Windows.Forms.Label();
            this.labelTempRangeVal_ = new System.Windows.Forms.Label();
            this.labelPresRangeVal_ = new System.Windows.Forms.Label();
            this.labelLiquidMoleFracRangeVal_ = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.labelVFrac = new System.Windows.Forms.Label();
            this.comboBoxTemp1 = new System.Windows.Forms.ComboBox();
            this.comboBoxPress1 = new System.Windows.Forms.ComboBox();
            this.textBoxTempFrom = new System.Windows.Forms.TextBox();
            this.textBoxPressFrom = new System.Windows.Forms.TextBox();
            this.textBoxLFracFrom = new System.Windows.Forms.TextBox();
            this.labelTempTo = new System.Windows.Forms.Label();
            this.textBoxTempTo = new System.Windows.Forms.TextBox();
            this.textBoxPressTo = new System.Windows.Forms.TextBox();
            this.labelPressTo = new System.Windows.Forms.Label();
            this.labelLFracTo = new System.Windows.Forms.Label();
            this.textBoxLFracTo = new System.Windows.Forms.TextBox();
            this.textBoxTempPoints = new System.Windows.Forms.TextBox();
            this.textBoxPressPoints = new System.Windows.Forms.TextBox();
            this.textBoxVFracPoints = new System.Windows.Forms.TextBox();
            this.textBoxTempRel = new System.Windows.Forms.TextBox();
            this.textBoxPressRel = new System.Windows.Forms.TextBox();
            this.textBoxVFracRel = new System.Windows.Forms.TextBox();
            this.textBoxTempAbs = new System.Windows.Forms.TextBox();
            this.textBoxPressAbs = new System.Windows.Forms.TextBox();
            this.textBoxVfracAbs = new System.Windows.Forms.TextBox();
            this.textBoxTempMax = new System.Windows.Forms.TextBox();
            this.textBoxPressMax = new System.Windows.Forms.TextBox();
            this.textBoxVfracMax = new System.Windows.Forms.TextBox();
            this.textBoxSigma = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxHenry = new System.Windows.Forms.ComboBox();
            this.labelHenryFrom = new System.Windows.Forms.Label();
            this.textBoxHenryFrom = new System.Windows.Forms.TextBox();
            this.labelHenryTo = new System.Windows.Forms.Label();
            this.textBoxHenryTo = new System.Windows.Forms.TextBox();
            this.labelLFracI = new System.Windows.Forms.Label();
            this.labelLFracIA = new System.Windows.Forms.Label();
            this.labelLFracIIA = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "Databank:";
            // 
            // labelDatabankVal_
            // 
            this.labelDatabankVal_.Location = new System.Drawing.Point(106, 9);
            this.labelDatabankVal_.Name = "labelDatabankVal_";
            this.labelDatabankVal_.Size = new System.Drawing.Size(120, 27);
            this.labelDatabankVal_.TabIndex = 1;
            this.labelDatabankVal_.Text = "DatabankName";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(250, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 27);
            this.label2.TabIndex = 2;
            this.label2.Text = "Parameter:";
            // 
            // labelParameterVal_
            // 
            this.labelParameterVal_.Location = new System.Drawing.Point(346, 9);
            this.labelParameterVal_.Name = "labelParameterVal_";
            this.labelParameterVal_.Size = new System.Drawing.Size(120, 27);
            this.labelParameterVal_.TabIndex = 3;
            this.labelParameterVal_.Text = "ParameterName";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 27);
            this.label3.TabIndex = 4;
            this.label3.Text = "Components:";
            // 
            // labelComponentsVal_
            // 
            this.labelComponentsVal_.Location = new System.Drawing.Point(115, 46);
            this.labelComponentsVal_.Name = "labelComponentsVal_";
            this.labelComponentsVal_.Size = new System.Drawing.Size(672, 27);
            this.labelComponentsVal_.TabIndex = 5;
            this.labelComponentsVal_.Text = "Comp1,Comp2";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(289, 21);
            this.label4.TabIndex = 6;
            this.label4.Text = "Range of data used:";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(34, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(156, 21);
            this.label5.TabIndex = 7;
            this.label5.Text = "State variable";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(345, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 21);
            this.label6.TabIndex = 8;
            this.label6.Text = "Range";
            // 
            // labelLFrac
            // 
            this.labelLFrac.Location = new System.Drawing.Point(34, 208);
            this.labelLFrac.Name = "labelLFrac";
            this.labelLFrac.Size = new System.Drawing.Size(216, 24);
            this.labelLFrac.TabIndex = 11;
            this.labelLFrac.Text = "Liquid mole fraction";
            // 
            // labelTempRangeVal_
            // 
            this.labelTempRangeVal_.Location = new System.Drawing.Point(345, 132);
            this.labelTempRangeVal_.Name = "labelTempRangeVal_";
            this.labelTempRangeVal_.Size = new System.Drawing.Size(54, 24);
            this.labelTempRangeVal_.TabIndex = 12;
            this.labelTempRangeVal_.Text = "From";
            // 
            // labelPresRangeVal_
            // 
            this.labelPresRangeVal_.Location = new System.Drawing.Point(345, 168);
            this.labelPresRangeVal_.Name = "labelPresRangeVal_";
            this.labelPresRangeVal_.Size = new System.Drawing.Size(54, 26);
            this.labelPresRangeVal_.TabIndex = 13;
            this.labelPresRangeVal_.Text = "From";
            // 
            // labelLiquidMoleFracRangeVal_
            // 
            this.labelLiquidMoleFracRangeVal_.Location = new System.Drawing.Point(345, 207);
            this.labelLiquidMoleFracRangeVal_.Name = "labelLiquidMoleFracRangeVal_";
            this.labelLiquidMoleFracRangeVal_.Size = new System.Drawing.Size(54, 25);
            this.labelLiquidMoleFracRangeVal_.TabIndex = 14;
            this.labelLiquidMoleFracRangeVal_.Text = "From";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(10, 294);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(240, 26);
            this.label10.TabIndex = 15;
            this.label10.Text = "Residual root mean squares error:";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(10, 338);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(240, 27);
            this.label11.TabIndex = 17;
            this.label11.Text = "Average deviations:";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(34, 365);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(156, 21);
            this.label12.TabIndex = 18;
            this.label12.Text = "State variable";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(280, 365);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 27);
            this.label13.TabIndex = 19;
            this.label13.Text = "No. points";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(414, 365);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(102, 27);
            this.label14.TabIndex = 20;
            this.label14.Text = "Relative %";
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(548, 365);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 27);
            this.label15.TabIndex = 21;
            this.label15.Text = "Absolute";
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(692, 365);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(96, 27);
            this.label16.TabIndex = 22;
            this.label16.Text = "Maximum";
            // 
            // labelVFrac
            // 
            this.labelVFrac.Location = new System.Drawing.Point(34, 466);
            this.labelVFrac.Name = "labelVFrac";
            this.labelVFrac.Size = new System.Drawing.Size(216, 21);
            this.labelVFrac.TabIndex = 25;
            this.labelVFrac.Text = "Vapor mole fraction";
            // 
            // comboBoxTemp1
            // 
            this.comboBoxTemp1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemp1.FormattingEnabled = true;
            this.comboBoxTemp1.Items.AddRange(new object[] {
            "Temperature, C",
            "Temperature, F",
            "Temperature, K",
            "Temperature, R"});
            this.comboBoxTemp1.Location = new System.Drawing.Point(34, 132);
            this.comboBoxTemp1.Name = "comboBoxTemp1";
            this.comboBoxTemp1.Size = new System.Drawing.Size(216, 24);
            this.comboBoxTemp1.TabIndex = 38;
            this.comboBoxTemp1.SelectedIndexChanged += new System.EventHandler(this.comboBoxTemp1_SelectedIndexChanged);
            // 
            // comboBoxPress1
            // 
            this.comboBoxPress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPress1.FormattingEnabled = true;
            this.comboBoxPress1.Items.AddRange(new object[] {
            "Pressure, mmHg",
            "Pressure, atm",
            "Pressure, bar",
            "Pressure, Pa",
            "Pressure, psi",
            "Pressure, kPa"});
            this.comboBoxPress1.Location = new System.Drawing.Point(34, 170);
            this.comboBoxPress1.Name = "comboBoxPress1";
            this.comboBoxPress1.Size = new System.Drawing.Size(216, 24);
            this.comboBoxPress1.TabIndex = 39;
            this.comboBoxPress1.SelectedIndexChanged += new System.EventHandler(this.comboBoxPress1_SelectedIndexChanged);
            // 
            // textBoxTempFrom
            // 
            this.textBoxTempFrom.Location = new System.Drawing.Point(412, 134);
            this.textBoxTempFrom.Name = "textBoxTempFrom";
            this.textBoxTempFrom.Size = new System.Drawing.Size(93, 22);
            this.textBoxTempFrom.TabIndex = 40;
            this.textBoxTempFrom.TextChanged += new System.EventHandler(this.textBoxTempFrom_TextChanged);
            // 
            // textBoxPressFrom
            // 
            this.textBoxPressFrom.Location = new System.Drawing.Point(412, 172);
            this.textBoxPressFrom.Name = "textBoxPressFrom";
            this.textBoxPressFrom.Size = new System.Drawing.Size(93, 22);
            this.textBoxPressFrom.TabIndex = 41;
            this.textBoxPressFrom.TextChanged += new System.EventHandler(this.textBoxPressFrom_TextChanged);
            // 
            // textBoxLFracFrom
            // 
            this.textBoxLFracFrom.Location = new System.Drawing.Point(412, 210);
            this.textBoxLFracFrom.Name = "textBoxLFracFrom";
            this.textBoxLFracFrom.Size = new System.Drawing.Size(93, 22);
            this.textBoxLFracFrom.TabIndex = 42;
            this.textBoxLFracFrom.TextChanged += new System.EventHandler(this.textBoxLFracFrom_TextChanged);
            // 
            // labelTempTo
            // 
            this.labelTempTo.AutoSize = true;
            this.labelTempTo.Location = new System.Drawing.Point(526, 139);
            this.labelTempTo.Name = "labelTempTo";
            this.labelTempTo.Size = new System.Drawing.Size(25, 17);
            this.labelTempTo.TabIndex = 43;
            this.labelTempTo.Text = "To";
            // 
            // textBoxTempTo
            // 
            this.textBoxTempTo.Location = new System.Drawing.Point(569, 134);
            this.textBoxTempTo.Name = "textBoxTempTo";
            this.textBoxTempTo.Size = new System.Drawing.Size(93, 22);
            this.textBoxTempTo.TabIndex = 44;
            this.textBoxTempTo.TextChanged += new System.EventHandler(this.textBoxTempTo_TextChanged);
            // 
            // textBoxPressTo
            // 
            this.textBoxPressTo.Location = new System.Drawing.Point(569, 172);
            this.textBoxPressTo.Name = "textBoxPressTo";
            this.textBoxPressTo.Size = new System.Drawing.Size(93, 22);
            this.textBoxPressTo.TabIndex = 45;
            this.textBoxPressTo.TextChanged += new System.EventHandler(this.textBoxPressTo_TextChanged);
            // 
            // labelPressTo
            // 
            this.labelPressTo.AutoSize = true;
            this.labelPressTo.Location = new System.Drawing.Point(527, 177);
            this.labelPressTo.Name = "labelPressTo";
            this.labelPressTo.Size = new System.Drawing.Size(25, 17);
            this.labelPressTo.TabIndex = 46;
            this.labelPressTo.Text = "To";
            // 
            // labelLFracTo
            // 
            this.labelLFracTo.AutoSize = true;
            this.labelLFracTo.Location = new System.Drawing.Point(527, 215);
            this.labelLFracTo.Name = "labelLFracTo";
            this.labelLFracTo.Size = new System.Drawing.Size(25, 17);
            this.labelLFracTo.TabIndex = 47;
            this.labelLFracTo.Text = "To";
            // 
            // textBoxLFracTo
            // 
            this.textBoxLFracTo.Location = new System.Drawing.Point(569, 210);
            this.textBoxLFracTo.Name = "textBoxLFracTo";
            this.textBoxLFracTo.Size = new System.Drawing.Size(93, 22);
            this.textBoxLFracTo.TabIndex = 48;
            this.textBoxLFracTo.TextChanged += new System.EventHandler(this.textBoxLFracTo_TextChanged);
            // 
            // textBoxTempPoints
            // 
            this.textBoxTempPoints.Location = new System.Drawing.Point(283, 396);
            this.textBoxTempPoints.Name = "textBoxTempPoints";
            this.textBoxTempPoints.Size = new System.Drawing.Size(79, 22);
            this.textBoxTempPoints.TabIndex = 51;
            this.textBoxTempPoints.TextChanged += new System.EventHandler(this.textBoxTempPoints_TextChanged);
            // 
            // textBoxPressPoints
            // 
            this.textBoxPressPoints.Location = new System.Drawing.Point(283, 430);
            this.textBoxPressPoints.Name = "textBoxPressPoints";
            this.textBoxPressPoints.Size = new System.Drawing.Size(79, 22);
            this.textBoxPressPoints.TabIndex = 52;
            this.textBoxPressPoints.TextChanged += new System.EventHandler(this.textBoxPressPoints_TextChanged);
            // 
            // textBoxVFracPoints
            // 
            this.textBoxVFracPoints.Location = new System.Drawing.Point(283, 465);
            this.textBoxVFracPoints.Name = "textBoxVFracPoints";
            this.textBoxVFracPoints.Size = new System.Drawing.Size(79, 22);
            this.textBoxVFracPoints.TabIndex = 53;
            this.textBoxVFracPoints.TextChanged += new System.EventHandler(this.textBoxVFracPoints_TextChanged);
            // 
            // textBoxTempRel
            // 
            this.textBoxTempRel.Location = new System.Drawing.Point(417, 396);
            this.textBoxTempRel.Name = "textBoxTempRel";
            this.textBoxTempRel.Size = new System.Drawing.Size(79, 22);
            this.textBoxTempRel.TabIndex = 54;
            this.textBoxTempRel.TextChanged += new System.EventHandler(this.textBoxTempRel_TextChanged);
            // 
            // textBoxPressRel
            // 
            this.textBoxPressRel.Location = new System.Drawing.Point(417, 430);
            this.textBoxPressRel.Name = "textBoxPressRel";
            this.textBoxPressRel.Size = new System.Drawing.Size(79, 22);
            this.textBoxPressRel.TabIndex = 55;
            this.textBoxPressRel.TextChanged += new System.EventHandler(this.textBoxPressRel_TextChanged);
            // 
            // textBoxVFracRel
            // 
            this.textBoxVFracRel.Location = new System.Drawing.Point(417, 465);
            this.textBoxVFracRel.Name = "textBoxVFracRel";
            this.textBoxVFracRel.Size = new System.Drawing.Size(79, 22);
            this.textBoxVFracRel.TabIndex = 56;
            this.textBoxVFracRel.TextChanged += new System.EventHandler(this.textBoxVFracRel_TextChanged);
            // 
            // textBoxTempAbs
            // 
            this.textBoxTempAbs.Location = new System.Drawing.Point(551, 396);
            this.textBoxTempAbs.Name = "textBoxTempAbs";
            this.textBoxTempAbs.Size = new System.Drawing.Size(79, 22);
            this.textBoxTempAbs.TabIndex = 57;
            this.textBoxTempAbs.TextChanged += new System.EventHandler(this.textBoxTempAbs_TextChanged);
            // 
            // textBoxPressAbs
            // 
            this.textBoxPressAbs.Location = new System.Drawing.Point(551, 430);
            this.textBoxPressAbs.Name = "textBoxPressAbs";
            this.textBoxPressAbs.Size = new System.Drawing.Size(79, 22);
            this.textBoxPressAbs.TabIndex = 58;
            this.textBoxPressAbs.TextChanged += new System.EventHandler(this.textBoxPressAbs_TextChanged);
            // 
            // textBoxVfracAbs
            // 
            this.textBoxVfracAbs.Location = new System.Drawing.Point(551, 465);
            this.textBoxVfracAbs.Name = "textBoxVfracAbs";
            this.textBoxVfracAbs.Size = new System.Drawing.Size(79, 22);
            this.textBoxVfracAbs.TabIndex = 59;
            this.textBoxVfracAbs.TextChanged += new System.EventHandler(this.textBoxVfracAbs_TextChanged);
            // 
            // textBoxTempMax
            // 
            this.textBoxTempMax.Location = new System.Drawing.Point(695, 396);
            this.textBoxTempMax.Name = "textBoxTempMax";
            this.textBoxTempMax.Size = new System.Drawing.Size(79, 22);
            this.textBoxTempMax.TabIndex = 60;
            this.textBoxTempMax.TextChanged += new System.EventHandler(this.textBoxTempMax_TextChanged);
            // 
            // textBoxPressMax
            // 
            this.textBoxPressMax.Location = new System.Drawing.Point(695, 430);
            this.textBoxPressMax.Name = "textBoxPressMax";
            this.textBoxPressMax.Size = new System.Drawing.Size(79, 22);
            this.textBoxPressMax.TabIndex = 61;
            this.textBoxPressMax.TextChanged += new System.EventHandler(this.textBoxPressMax_TextChanged);
            // 
            // textBoxVfracMax
            // 
            this.textBoxVfracMax.Location = new System.Drawing.Point(695, 465);
            this.textBoxVfracMax.Name = "textBoxVfracMax";
            this.textBoxVfracMax.Size = new System.Drawing.Size(79, 22);
            this.textBoxVfracMax.TabIndex = 62;
            this.textBoxVfracMax.TextChanged += new System.EventHandler(this.textBoxVfracMax_TextChanged);
            // 
            // textBoxSigma
            // 
            this.textBoxSigma.Location = new System.Drawing.Point(309, 298);
            this.textBoxSigma.Name = "textBoxSigma";
            this.textBoxSigma.Size = new System.Drawing.Size(100, 22);
            this.textBoxSigma.TabIndex = 63;
            this.textBoxSigma.TextChanged += new System.EventHandler(this.textBoxSigma_TextChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(699, 515);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 64;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(555, 515);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 65;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(490, 10);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(44, 17);
            this.labelType.TabIndex = 67;
            this.labelType.Text = "Type:";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "VLE",
            "LLE"});
            this.comboBoxType.Location = new System.Drawing.Point(554, 6);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(121, 24);
            this.comboBoxType.TabIndex = 68;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // comboBoxHenry
            // 
            this.comboBoxHenry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHenry.FormattingEnabled = true;
            this.comboBoxHenry.Items.AddRange(new object[] {
            "Henry\'s constant, mmHg",
            "Henry\'s constant, atm",
            "Henry\'s constant, bar",
            "Henry\'s constant, Pa",
            "Henry\'s constant, psi",
            "Henry\'s constant, kPa"});
            this.comboBoxHenry.Location = new System.Drawing.Point(34, 246);
            this.comboBoxHenry.Name = "comboBoxHenry";
            this.comboBoxHenry.Size = new System.Drawing.Size(216, 24);
            this.comboBoxHenry.TabIndex = 69;
            this.comboBoxHenry.SelectedIndexChanged += new System.EventHandler(this.comboBoxHenry_SelectedIndexChanged);
            // 
            // labelHenryFrom
            // 
            this.labelHenryFrom.AutoSize = true;
            this.labelHenryFrom.Location = new System.Drawing.Point(345, 253);
            this.labelHenryFrom.Name = "labelHenryFrom";
            this.labelHenryFrom.Size = new System.Drawing.Size(40, 17);
            this.labelHenryFrom.TabIndex = 70;
            this.labelHenryFrom.Text = "From";
            // 
            // textBoxHenryFrom
            // 
            this.textBoxHenryFrom.Location = new System.Drawing.Point(412, 248);
            this.textBoxHenryFrom.Name = "textBoxHenryFrom";
            this.textBoxHenryFrom.Size = new System.Drawing.Size(93, 22);
            this.textBoxHenryFrom.TabIndex = 71;
            this.textBoxHenryFrom.TextChanged += new System.EventHandler(this.textBoxHenryFrom_TextChanged);
            // 
            // labelHenryTo
            // 
            this.labelHenryTo.AutoSize = true;
            this.labelHenryTo.Location = new System.Drawing.Point(527, 258);
            this.labelHenryTo.Name = "labelHenryTo";
            this.labelHenryTo.Size = new System.Drawing.Size(25, 17);
            this.labelHenryTo.TabIndex = 72;
            this.labelHenryTo.Text = "To";
            // 
            // textBoxHenryTo
            // 
            this.textBoxHenryTo.Location = new System.Drawing.Point(569, 248);
            this.textBoxHenryTo.Name = "textBoxHenryTo";
            this.textBoxHenryTo.Size = new System.Drawing.Size(93, 22);
            this.textBoxHenryTo.TabIndex = 73;
            this.textBoxHenryTo.TextChanged += new System.EventHandler(this.textBoxHenryTo_TextChanged);
            // 
            // labelLFracI
            // 
            this.labelLFracI.AutoSize = true;
            this.labelLFracI.Location = new System.Drawing.Point(34, 172);
            this.labelLFracI.Name = "labelLFracI";
            this.labelLFracI.Size = new System.Drawing.Size(138, 17);
            this.labelLFracI.TabIndex = 74;
            this.labelLFracI.Text = "Liquid I mole fraction";
            this.labelLFracI.Visible = false;
            // 
            // labelLFracIA
            // 
            this.labelLFracIA.AutoSize = true;
            this.labelLFracIA.Location = new System.Drawing.Point(34, 401);
            this.labelLFracIA.Name = "labelLFracIA";
            this.labelLFracIA.Size = new System.Drawing.Size(90, 17);
            this.labelLFracIA.TabIndex = 75;
            this.labelLFracIA.Text = "Temperature";
            // 
            // labelLFracIIA
            // 
            this.labelLFracIIA.AutoSize = true;
            this.labelLFracIIA.Location = new System.Drawing.Point(34, 435);
            this.labelLFracIIA.Name = "labelLFracIIA";
            this.labelLFracIIA.Size = new System.Drawing.Size(65, 17);
            this.labelLFracIIA.TabIndex = 76;
            this.labelLFracIIA.Text = "Pressure";
            // 
            // RegressionInputForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(802, 568);
            this.Controls.Add(this.labelLFracIIA);
            this.Controls.Add(this.labelLFracIA);
            this.Controls.Add(this.labelLFracI);
            this.Controls.Add(this.textBoxHenryTo);
            this.Controls.Add(this.labelHenryTo);
            this.Controls.Add(this.textBoxHenryFrom);
            this.Controls.Add(this.labelHenryFrom);
            this.Controls.Add(this.comboBoxHenry);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxSigma);
            this.Controls.Add(this.textBoxVfracMax);
            this.Controls.Add(this.textBoxPressMax);
            this.Controls.Add(this.textBoxTempMax);
            this.Controls.Add(this.textBoxVfracAbs);
            this.Controls.Add(this.textBoxPressAbs);
            this.Controls.Add(this.textBoxTempAbs);
            this.Controls.Add(this.textBoxVFracRel);
            this.Controls.Add(this.textBoxPressRel);
            this.Controls.Add(this.textBoxTempRel);
            this.Controls.Add(this.textBoxVFracPoints);
            this.Controls.Add(this.textBoxPressPoints);
            this.Controls.Add(this.textBoxTempPoints);
            this.Controls.Add(this.textBoxLFracTo);
            this.Controls.Add(this.labelLFracTo);
            this.Controls.Add(this.labelPressTo);
            this.Controls.Add(this.textBoxPressTo);
            this.Controls.Add(this.textBoxTempTo);
            this.Controls.Add(this.labelTempTo);
            this.Controls.Add(this.textBoxLFracFrom);
            this.Controls.Add(this.textBoxPressFrom);
            this.Controls.Add(this.textBoxTempFrom);
            this.Controls.Add(this.comboBoxPress1);
            this.Controls.Add(this.comboBoxTemp1);
            this.Controls.Add(this.labelVFrac);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.labelLiquidMoleFracRangeVal_);
            this.Controls.Add(this.labelPresRangeVal_);
            this.Controls.Add(this.labelTempRangeVal_);
            this.Controls.Add(this.labelLFrac);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelComponentsVal_);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelParameterVal_);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelDatabankVal_);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RegressionInputForm";
            this.Text = "RegressionInputForm";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDatabankVal_;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelParameterVal_;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelComponentsVal_;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelLFrac;
        private System.Windows.Forms.Label labelTempRangeVal_;
        private System.Windows.Forms.Label labelPresRangeVal_;
        private System.Windows.Forms.Label labelLiquidMoleFracRangeVal_;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label labelVFrac;
        private System.Windows.Forms.ComboBox comboBoxTemp1;
        private System.Windows.Forms.ComboBox comboBoxPress1;
        private System.Windows.Forms.TextBox textBoxTempFrom;
        private System.Windows.Forms.TextBox textBoxPressFrom;
        private System.Windows.Forms.TextBox textBoxLFracFrom;
        private System.Windows.Forms.Label labelTempTo;
        private System.Windows.Forms.TextBox textBoxTempTo;
        private System.Windows.Forms.TextBox textBoxPressTo;
        private System.Windows.Forms.Label labelPressTo;
        private System.Windows.Forms.Label labelLFracTo;
        private System.Windows.Forms.TextBox textBoxLFracTo;
        private System.Windows.Forms.TextBox textBoxTempPoints;
        private System.Windows.Forms.TextBox textBoxPressPoints;
        private System.Windows.Forms.TextBox textBoxVFracPoints;
        private System.Windows.Forms.TextBox textBoxTempRel;
        private System.Windows.Forms.TextBox textBoxPressRel;
        private System.Windows.Forms.TextBox textBoxVFracRel;
        private System.Windows.Forms.TextBox textBoxTempAbs;
        private System.Windows.Forms.TextBox textBoxPressAbs;
        private System.Windows.Forms.TextBox textBoxVfracAbs;
        private System.Windows.Forms.TextBox textBoxTempMax;
        private System.Windows.Forms.TextBox textBoxPressMax;
        private System.Windows.Forms.TextBox textBoxVfracMax;
        private System.Windows.Forms.TextBox textBoxSigma;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.ComboBox comboBoxHenry;
        private System.Windows.Forms.Label labelHenryFrom;
        private System.Windows.Forms.TextBox textBoxHenryFrom;
        private System.Windows.Forms.Label labelHenryTo;
        private System.Windows.Forms.Label labelLFracI;
        private System.Windows.Forms.Label labelLFracIA;
        private System.Windows.Forms.Label labelLFracIIA;
        private System.Windows.Forms.TextBox textBoxHenryTo;
    }
}
