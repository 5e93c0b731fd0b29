/*
 * Shows a list of property entries in a grid with a checkbox column, lets the user pick which ones
 * to save, and exposes the picks through read-only properties after the form closes. The
 * constructor stores the caller's lists and calls FillProperties. FillProperties picks one fill
 * routine by tab name and by myPureOrMix (1, 2 or 3); that routine writes the rows, presets the
 * checkboxes and seeds mySelectPropNames. Grid click events then keep mySelectPropNames, the
 * header checkbox and the OK button in step. OK validates the input each mode needs, sets
 * myClickOKHappened and closes, while Cancel or any other close empties the result lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Row 0 of gridControl1 is the caption row, with a select-all checkbox in column 1. Data rows
	/// start at 1: column 2 holds the DesProp text and, in modes 2 and 3, column 3 holds the Data
	/// ID.
	/// </summary>
	public class TDEPropertiesForm : System.Windows.Forms.Form
	{
		private Stingray.Grid.GridControl gridControl1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// checkBoxSaveData_CheckedChanged mirrors this box into mybSaveAcceptedOnly; FillMixData
		/// relabels it and starts it unchecked.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxSaveData;

        /// <summary>
        /// Full list of property keys. The constructor stores nothing unless it is non-empty, it
        /// sizes the grid in gridControl1_GridInitialized and FillDRSData, and the header checkbox
        /// is compared against its count.
        /// </summary>
        private ArrayList myPropNames;
        /// <summary>
        /// Keyed by the same entries as myPropNames; FillDRSData reads the column-3 Data ID from
        /// it.
        /// </summary>
        private SortedList myPropNamesUserDefined;
        //
        private System.Collections.ArrayList mySelectProperties;
        /// <summary>
        /// DesProp names of checked rows, seeded by the fill routines and kept current by the grid
        /// click handler.
        /// </summary>
        private System.Collections.ArrayList mySelectPropNames;
        /// <summary>
        /// Only buttonOK_Click fills this, from column 3 of checked rows in modes 2 and 3.
        /// </summary>
        private System.Collections.ArrayList mySelectPropNamesUserDefined;  // return user defined name for data
        /// <summary>
        /// After a successful mode-3 OK this holds two entries: the case ID first, then the
        /// property method name.
        /// </summary>
        private System.Collections.ArrayList myDRSID;                        // return data || regression case id

        /// <summary>
        /// FillParameters, FillData and FillEvaluated cast entries to IApedNISTPropValue and read
        /// them by index; FillMixData and FillDRSData cast them to IApedNISTMixPropValue, and
        /// FillDRSData looks them up by key.
        /// </summary>
        private System.Collections.SortedList myPropSortedList;
        /// <summary>
        /// FillProperties compares this with "Parameters", "Experimental Data" and "Predicted
        /// Values"; any other value leaves the grid unfilled.
        /// </summary>
        private string myTabName;
        /// <summary>
        /// Set by FillProperties when every row should start checked. FillParameters, FillData and
        /// FillEvaluated then skip per-row preselection, and SelectAllProperties checks everything.
        /// </summary>
        private bool mybAll;
        /// <summary>
        /// Starts true to match the designer's Checked state of checkBoxSaveData.
        /// </summary>
        private bool mybSaveAcceptedOnly = true;
        /// <summary>
        /// Set only on a successful OK, so TDEPropertiesForm_Closed can tell OK apart from Cancel
        /// or the title-bar close.
        /// </summary>
        private bool myClickOKHappened;
        /// <summary>
        /// On the Experimental Data tab, 1 selects FillData, 2 selects FillMixData and any other
        /// value selects FillDRSData; 2 and 3 also change how OK validates.
        /// </summary>
        private int myPureOrMix;//Pure component or Mixture
        /// <summary>
        /// Copied from radioButton1Regression only when a mode-3 OK succeeds.
        /// </summary>
        private bool myIsRegression;

        //pvt data NIST determine calculation related
        private System.Windows.Forms.Label labelDRSID;
        private System.Windows.Forms.Label labelPropertyMethodID;
        private System.Windows.Forms.TextBox textboxDRSID;
        /// <summary>
        /// Fixed drop-down list. FillDRSData preselects myDRSDefaultProperty only when it is among
        /// the items; otherwise Text stays empty and a mode-3 OK refuses to close.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1PropertyMethod;
        private System.Windows.Forms.GroupBox groupBox1CalcType;
        private System.Windows.Forms.RadioButton radioButton2Evalulation;
        private System.Windows.Forms.RadioButton radioButton1Regression;
        private string myDRSDefaultProperty;
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button buttonHelp;
        private Stingray.Grid.Style style1;
        /// <summary>
        /// Builds only the designer layout; the result lists stay null and no rows are filled.
        /// </summary>
        public TDEPropertiesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

        /// <summary>
        /// Creates the result lists first, so this constructor's properties are non-null even when
        /// no rows are filled.
        /// </summary>
        public TDEPropertiesForm(ArrayList propNames, 
                                 SortedList propNamesUserDefined, 
                                 ArrayList selectProperties, 
                                 SortedList propSortedList, 
                                 string tabName, 
                                 int PureOrMix, 
                                 string DRSDefaultProperty)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            mySelectPropNames = new ArrayList();
            mySelectPropNamesUserDefined = new ArrayList();
            // OK stays disabled until FillProperties finds a preselection or the user checks a
            // row.
            this.buttonOK.Enabled = false;
            // Only FillData, FillMixData and FillEvaluated make the checkbox visible.
            this.checkBoxSaveData.Visible = false;

            this.myPureOrMix = PureOrMix;
            this.myDRSID = new ArrayList();
            this.myDRSDefaultProperty = DRSDefaultProperty;
            // With a null or empty propNames the other arguments are not stored and no fill
            // routine runs.
            if ((null != propNames) && (propNames.Count > 0))
            {
                this.myPropNames = propNames;
                this.myPropNamesUserDefined = propNamesUserDefined;
                this.mySelectProperties = selectProperties;
                this.myPropSortedList = propSortedList;
                this.myTabName = tabName;

                // The fields above are assigned before Initialize because the grid's
                // GridInitialized handler reads myPropNames.
                this.gridControl1.Initialize();

                this.FillProperties(this.myPureOrMix);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TDEPropertiesForm));
            this.labelDRSID = new System.Windows.Forms.Label();
            this.textboxDRSID = new System.Windows.Forms.TextBox();
            this.labelPropertyMethodID = new System.Windows.Forms.Label();
            this.comboBox1PropertyMethod = new System.Windows.Forms.ComboBox();
            this.gridControl1 = new Stingray.Grid.GridControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxSaveData = new System.Windows.Forms.CheckBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.groupBox1CalcType = new System.Windows.Forms.GroupBox();
            this.radioButton1Regression = new System.Windows.Forms.RadioButton();
            this.radioButton2Evalulation = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.groupBox1CalcType.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDRSID
            // 
            this.labelDRSID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDRSID.Location = new System.Drawing.Point(8, 16);
            this.labelDRSID.Name = "labelDRSID";
            this.labelDRSID.TabIndex = 6;
            this.labelDRSID.Text = "Case ID:";
            this.labelDRSID.Size = new System.Drawing.Size(55, 16);
            this.labelDRSID.Visible = false;
            // 
            // textboxDRSID
            // 
            this.textboxDRSID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textboxDRSID.Location = new System.Drawing.Point(68, 12);
            this.textboxDRSID.Name = "textboxDRSID";
            this.textboxDRSID.TabIndex = 1;
            this.textboxDRSID.Size = new System.Drawing.Size(72, 16);
            this.textboxDRSID.MaxLength = 8; //only permit eight characters
            this.textboxDRSID.Visible = false;
            // 
            // labelPropertyMethodID
            // 
            this.labelPropertyMethodID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPropertyMethodID.Location = new System.Drawing.Point(180, 16);
            this.labelPropertyMethodID.Name = "labelPropertyMethodID";
            this.labelPropertyMethodID.TabIndex = 8;
            this.labelPropertyMethodID.Text = "Property method:";
            this.labelPropertyMethodID.Size = new System.Drawing.Size(100, 16);
            this.labelPropertyMethodID.Visible = false;
            // 
            // comboBox1PropertyMethod
            // 
            this.comboBox1PropertyMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBox1PropertyMethod.Location = new System.Drawing.Point(280, 12);
            this.comboBox1PropertyMethod.Name = "comboBox1PropertyMethod";
            this.comboBox1PropertyMethod.TabIndex = 2;
            this.comboBox1PropertyMethod.Size = new System.Drawing.Size(95, 16);
            this.comboBox1PropertyMethod.FormattingEnabled = true;
            this.comboBox1PropertyMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1PropertyMethod.Items.AddRange(new object[] {
            "B-PITZER",
            "BWR-LS",
            "BWRS",
            "ELECNRTL",
            "ENRTL-HF",
            "ENRTL-HG",
            "ENRTL-RK",
            "ENRTL-SR",
            "ENRTLSAC",
            "LK-PLOCK",
            "NRTL",
            "NRTL-2",
            "NRTL-HOC",
            "NRTL-NTH",
            "NRTL-RK",
            "NRTL-SAC",
            "PC-SAFT",
            "PENG-ROB",
            "PITZ-HG",
            "PITZER",
            "PR-BM",
            "PRMHV2",
            "PRWS",
            "PSRK",
            "RK-ASPEN",
            "RK-SOAVE",
            "RKS-BM",
            "RKSMHV2",
            "RKSWS",
            "SRK",
            "SRK-ML",
            "SRKKD",
            "SR-POLAR",
            "UNIF-DMD",
            "UNIF-HOC",
            "UNIF-LBY",
            "UNIF-LL",
            "UNIFAC",
            "UNIQ-2",
            "UNIQ-HOC",
            "UNIQ-NTH",
            "UNIQ-RK",
            "UNIQUAC",
            "VANL-2",
            "VANL-HOC",
            "VANL-NTH",
            "VANL-RK",
            "VANLAAR",
            "WILS-2",
            "WILS-GLR",
            "WILS-HF",
            "WILS-HOC",
            "WILS-LR",
            "WILS-NTH",
            "WILS-RK",
            "WILS-VOL",
            "WILSON"});
            this.comboBox1PropertyMethod.Visible = false;
            // 
            // gridControl1
            // 
            this.gridControl1.HierarchicalGrid = false;
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.ColCount = 30;
            this.gridControl1.CurrentCellDirty = false;
            this.gridControl1.DefaultColWidth = 70;
            this.gridControl1.DefaultRowHeight = 20;
            this.gridControl1.EnableUndo = true;
            this.gridControl1.FrozenCols = 0;
            this.gridControl1.FrozenRows = 0;
            this.gridControl1.HeaderCols = 0;
            this.gridControl1.HeaderRows = 0;
            this.gridControl1.Location = new System.Drawing.Point(8, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Param.Selections.EnableSelectCell = true;
            this.gridControl1.Param.Selections.EnableSelectCol = true;
            this.gridControl1.Param.Selections.EnableSelectKeyboard = true;
            this.gridControl1.Param.Selections.EnableSelectMultiple = true;
            this.gridControl1.Param.Selections.EnableSelectRow = true;
            this.gridControl1.Param.Selections.EnableSelectShift = true;
            this.gridControl1.Param.Selections.EnableSelectTable = true;
            this.gridControl1.RowCount = 30;
            this.gridControl1.Size = new System.Drawing.Size(472, 368);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.gridControl1_Paint);
            this.gridControl1.GridInitialized += new System.EventHandler(this.gridControl1_GridInitialized);
            this.gridControl1.HorizontalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_HorizontalScroll);
            this.gridControl1.ClickedButtonRowCol += new Stingray.Grid.ClickedButtonRowColEventHandler(this.gridControl1_ClickedButtonRowCol);
            this.gridControl1.Click += new System.EventHandler(this.gridControl1_Click);
            this.gridControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseUp);
            this.gridControl1.VerticalScroll += new System.Windows.Forms.ScrollEventHandler(this.gridControl1_VerticalScroll);
            this.gridControl1.LButtonHitRowCol += new Stingray.Grid.LButtonHitRowColEventHandler(this.gridControl1_LButtonHitRowCol);
            this.gridControl1.EndEditing += new Stingray.Grid.EndEditingEventHandler(this.gridControl1_EndEditing);
            this.gridControl1.Resize += new System.EventHandler(this.gridControl1_Resize);
            this.gridControl1.LButtonClickedRowCol += new Stingray.Grid.LButtonClickedRowColEventHandler(this.gridControl1_LButtonClickedRowCol);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(216, 400);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(310, 400);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxSaveData
            // 
            this.checkBoxSaveData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSaveData.Checked = true;
            this.checkBoxSaveData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSaveData.Location = new System.Drawing.Point(8, 384);
            this.checkBoxSaveData.Name = "checkBoxSaveData";
            this.checkBoxSaveData.Size = new System.Drawing.Size(195, 16);
            this.checkBoxSaveData.TabIndex = 4;
            this.checkBoxSaveData.Text = "Save accepted data only";
            this.checkBoxSaveData.CheckedChanged += new System.EventHandler(this.checkBoxSaveData_CheckedChanged);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(404, 400);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // groupBox1CalcType
            // 
            this.groupBox1CalcType.Controls.Add(this.radioButton2Evalulation);
            this.groupBox1CalcType.Controls.Add(this.radioButton1Regression);
            this.groupBox1CalcType.Location = new System.Drawing.Point(8, 12);
            this.groupBox1CalcType.Name = "groupBox1CalcType";
            this.groupBox1CalcType.Size = new System.Drawing.Size(176, 45);
            this.groupBox1CalcType.TabIndex = 9;
            this.groupBox1CalcType.TabStop = false;
            this.groupBox1CalcType.Text = "Calculation type";
            this.groupBox1CalcType.Visible = false;
            // 
            // radioButton1Regression
            // 
            this.radioButton1Regression.AutoSize = true;
            this.radioButton1Regression.Location = new System.Drawing.Point(92, 19);
            this.radioButton1Regression.Name = "radioButton1Regression";
            this.radioButton1Regression.Size = new System.Drawing.Size(80, 17);
            this.radioButton1Regression.TabIndex = 0;
            this.radioButton1Regression.TabStop = true;
            this.radioButton1Regression.Text = "Regression";
            this.radioButton1Regression.UseVisualStyleBackColor = true;
            this.radioButton1Regression.Checked = false;
            // 
            // radioButton2Evalulation
            // 
            this.radioButton2Evalulation.AutoSize = true;
            this.radioButton2Evalulation.Location = new System.Drawing.Point(6, 19);
            this.radioButton2Evalulation.Name = "radioButton2Evalulation";
            this.radioButton2Evalulation.Size = new System.Drawing.Size(75, 17);
            this.radioButton2Evalulation.TabIndex = 1;
            this.radioButton2Evalulation.TabStop = true;
            this.radioButton2Evalulation.Text = "Evaluation";
            this.radioButton2Evalulation.UseVisualStyleBackColor = true;
            this.radioButton2Evalulation.Checked = true;
            // 
            // TDEPropertiesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 430);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.checkBoxSaveData);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.labelDRSID);
            this.Controls.Add(this.textboxDRSID);
            this.Controls.Add(this.labelPropertyMethodID);
            this.Controls.Add(this.comboBox1PropertyMethod);
            this.Controls.Add(this.groupBox1CalcType);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "TDEPropertiesForm";
            this.Text = "Select Properties to Save";
            this.Resize += new System.EventHandler(this.TDEPropertiesForm_Resize);
            this.Load += new System.EventHandler(this.TDEPropertiesForm_Load);
            this.Closed += new System.EventHandler(this.TDEPropertiesForm_Closed);
            this.Leave += new System.EventHandler(this.TDEPropertiesForm_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.groupBox1CalcType.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Empty unless a mode-3 OK succeeded; index 0 is the case ID and index 1 the property
        /// method.
        /// </summary>
        public ArrayList DRSID
        {
            get { return myDRSID; }
        }
        /// <summary>
        /// Emptied whenever the form closes without a successful OK.
        /// </summary>
        public ArrayList SelectPropNames
        {
            get { return mySelectPropNames; }
        }
        /// <summary>
        /// In mix mode this reflects the relabelled "Save both data and its uncertainty" box and
        /// starts false.
        /// </summary>
        public bool bSaveAcceptedOnly
        {
            get { return mybSaveAcceptedOnly; }
        }
        /// <summary>
        /// Column-3 Data IDs of the checked rows, in grid row order.
        /// </summary>
        public ArrayList SelectPropNamesUserDefined
        {
            get { return mySelectPropNamesUserDefined; }
        }
        public bool IsRregression
        {
            get { return myIsRegression; }
        }
        /// <summary>
        /// Also fires when FillMixData sets Checked to false, which is how mix mode starts with the
        /// flag false.
        /// </summary>
        private void checkBoxSaveData_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxSaveData.Checked)
            {
                this.mybSaveAcceptedOnly = true;
            }
            else
            {
                this.mybSaveAcceptedOnly = false;
            }
        }
        /// <summary>
        /// Validates and commits the selection according to myPureOrMix. Only a path that reaches
        /// Close sets myClickOKHappened, so failed validation leaves the dialog open.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Mode 3 needs both a case ID and a property method before anything is recorded.
            if (3 == myPureOrMix)//pvt3
            {
                if (textboxDRSID.Text != "")
                {
                    if (comboBox1PropertyMethod.Text != "")
                    {
                        {
                            // The ID is added before the method, which gives DRSID its fixed
                            // positions.
                            myDRSID.Add(textboxDRSID.Text);//pvt3
                            myDRSID.Add(comboBox1PropertyMethod.Text);//pvt3
                            // Row indices run from 1 to RowCount because row 0 is the header; "1"
                            // in column 1 marks a checked row.
                            for (int i = 0; i < gridControl1.RowCount; i++)//pvt3
                            {
                                if ("1" == gridControl1[i + 1, 1].Style.Value.ToString())
                                {
                                    string str = gridControl1[i + 1, 3].Style.Value.ToString();
                                    this.mySelectPropNamesUserDefined.Add(str);
                                }
                            }
                            myClickOKHappened = true;
                            if (this.radioButton1Regression.Checked)
                            {
                                myIsRegression = true;
                            }
                            else
                            {
                                myIsRegression = false;
                            }
                            Close();
                        }
                    }
                    else
                    {
                        string str1 = "Please select Property method.";
                        MessageBox.Show(str1);
                    }
                }
                else
                {
                    string str = "Please enter data evaluation/regression case ID (maximum 8 characters).";
                    MessageBox.Show(str);
                }
            }
            else if (2 == myPureOrMix)
            {
                // errType is never reset inside the loop: 1 means duplicate, 2 contains a space
                // and 3 empty. Once it is non-zero no more names are added, and a later row can
                // overwrite it, so the last problem wins. Example: row "A B" sets 2, a later blank
                // row sets 3, and the blank-name message is shown.
                int errType = 0;

                // Cleared first so that a retry after a validation message does not add names
                // twice.
                this.mySelectPropNamesUserDefined.Clear();
                for (int i = 0; i < gridControl1.RowCount; i++)//pvt3
                {
                    if ("1" == gridControl1[i + 1, 1].Style.Value.ToString())
                    {
                        string str = gridControl1[i + 1, 3].Style.Value.ToString();
                        if (-1 != str.IndexOf(" "))
                        {
                            errType = 2;
                        }
                        if (string.IsNullOrEmpty(str))
                        {
                            errType = 3;
                        }

                        // A name already collected counts as a duplicate even when errType was
                        // already set by an earlier row.
                        if ((false == mySelectPropNamesUserDefined.Contains(str)) && (0 == errType))
                        {
                            this.mySelectPropNamesUserDefined.Add(str);
                        }
                        else if (true == mySelectPropNamesUserDefined.Contains(str))
                        {
                            errType = 1;
                        }
                    }
                }
                if (0 == errType)
                {
                    // Only mySelectPropNames is sorted; mySelectPropNamesUserDefined keeps grid
                    // row order.
                    this.mySelectPropNames.Sort();

                    myClickOKHappened = true;
                    Close();
                }
                else if (1 == errType)
                {
                    string str = "Data ID names can not be the same, please enter new names.";
                    MessageBox.Show(str);
                }
                else if (2 == errType)
                {
                    string str = "Data ID names can not contain blank, please enter new names.";
                    MessageBox.Show(str);
                }
                else if (3 == errType)
                {
                    string str = "Data ID names can not be blank, please enter new names.";
                    MessageBox.Show(str);
                }
            }
            else
            {
                // Mode 1 and any other value need no extra input.
                myClickOKHappened = true;
                Close();
            }
        }
        /// <summary>
        /// Empties every result list before closing so a caller sees no selection;
        /// TDEPropertiesForm_Closed repeats the clearing because myClickOKHappened is still false.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.mySelectPropNames.Clear();
            this.mySelectPropNamesUserDefined.Clear();
            this.myDRSID.Clear();
            Close();
        }
        /// <summary>
        /// Raised by buttonHelp_Click with a help topic number; nothing happens when no handler is
        /// attached.
        /// </summary>
        public event NISTDataButtonClickedEventHandler ButtonClicked = null;
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            if (null != ButtonClicked)
            {
                // Mode 3 uses its own topic number; every other mode uses 7.
                int tabHelpId = 7;
                if (3 == myPureOrMix)
                {
                    tabHelpId = 151;//TDEPROP
                }
                else
                {
                    tabHelpId = 7;
                }
                ButtonClicked(sender, null, "", null, tabHelpId);
            }
        }

        /// <summary>
        /// Runs on every close. Without a successful OK it clears the result lists, which covers
        /// the title-bar close that bypasses buttonCancel_Click.
        /// </summary>
        private void TDEPropertiesForm_Closed(object sender, System.EventArgs e)
        {
            if (myClickOKHappened == false)//click 'X' on the dialog
            {
                this.mySelectPropNames.Clear();
                this.mySelectPropNamesUserDefined.Clear();
                this.myDRSID.Clear();
                Close();
            }
        }

        /// <summary>
        /// Empty; the grid is already filled by the constructor.
        /// </summary>
        private void TDEPropertiesForm_Load(object sender, System.EventArgs e)
        {
            
        }

        private void TDEPropertiesForm_Leave(object sender, System.EventArgs e)
        {
          
        }

        /// <summary>
        /// Spreads the column widths again whenever the form, and with it the anchored grid,
        /// changes size.
        /// </summary>
        private void TDEPropertiesForm_Resize(object sender, System.EventArgs e)
        {
            SetGridColumnWidth(ref gridControl1);
        }
        /// <summary>
        /// Decides whether every row starts checked, then dispatches to a fill routine. The
        /// select-all pass runs last because it reads the names the fill routine wrote into column
        /// 2.
        /// </summary>
        private void FillProperties(int PureOrMix)
        {
            this.mybAll = false;
            if ((null != this.mySelectProperties) && (this.mySelectProperties.Count > 0))
            {
                this.buttonOK.Enabled = true;
                // A single "All" entry, or as many selections as there are properties, means every
                // row starts checked; any non-empty preselection enables OK.
                if ((this.mySelectProperties.Count == 1) && (this.mySelectProperties[0] == (object)"All")) // initial value of mySelectProperties
                {
                    this.mybAll = true;
                }
                else if (this.mySelectProperties.Count == this.myPropSortedList.Count) // all checkboxes are checked in TDE's tabs
                {
                    this.mybAll = true;
                }
            }
            // Only the Experimental Data tab looks at PureOrMix.
            switch (this.myTabName)//pvt,TDEPROP
            {
                case "Parameters":
                    FillParameters();
                    break;
                case "Experimental Data":
                    if (PureOrMix == 1)
                      FillData();
                    else if (PureOrMix == 2)
                      FillMixData();
                    else
                      FillDRSData();
                    break;
                case "Predicted Values":
                    FillEvaluated();
                    break;
                default:
                    break;
            }

            if (this.mybAll)
            {
                this.SelectAllProperties();
            }
        }

        /// <summary>
        /// Lists every entry of myPropSortedList without filtering, putting entry i in grid row
        /// i+1.
        /// </summary>
        private void FillParameters()
        {
            this.Text = "Select Parameters to Save";
            this.gridControl1.RowCount = this.myPropSortedList.Count;
            //Label Header
            this.gridControl1[0, 2].Style.Value = "Property";
            //fill data
            for (int intRow = 0; intRow < this.myPropSortedList.Count; intRow++)
            {
                IApedNISTPropValue nistPropValue = (IApedNISTPropValue)this.myPropSortedList.GetByIndex(intRow);
                string strDesProp = nistPropValue.DesProp;
                this.gridControl1[intRow + 1, 2].Style.Value = strDesProp;
                if ((this.mybAll == false) && (null != this.mySelectProperties) && (this.mySelectProperties.Contains(strDesProp)))
                {
                    this.gridControl1[intRow + 1, 1].Style.Value = "1";
                    if (this.mySelectPropNames.Contains(strDesProp) == false)
                    {
                        this.mySelectPropNames.Add(strDesProp);
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps only entries with experimental points and more than one variable, packed into
        /// consecutive rows. Example: with five entries where the second and fourth pass, they land
        /// in rows 1 and 2 and RowCount becomes 2.
        /// </summary>
        private void FillData()
        {
            this.Text = "Select Experimental Data to Save";
            this.checkBoxSaveData.Text = "Save accepted data only";
            this.checkBoxSaveData.Visible = true;
            this.gridControl1.RowCount = this.myPropSortedList.Count;
            //Label Header
            this.gridControl1[0, 2].Style.Value = "Property data set";
            //fill data
            int intCount = 0;
            for (int intRow = 0; intRow < this.myPropSortedList.Count; intRow++)
            {
                IApedNISTPropValue nistPropValue = (IApedNISTPropValue)this.myPropSortedList.GetByIndex(intRow);
                if ((nistPropValue.ExpNum > 0) && (nistPropValue.PropVariables > 1))
                {
                    intCount++;
                    string strDesProp = nistPropValue.DesProp;
                    this.gridControl1[intCount, 2].Style.Value = strDesProp;
                    if ((this.mybAll == false) && (null != this.mySelectProperties) && (this.mySelectProperties.Contains(strDesProp)))
                    {
                        this.gridControl1[intCount, 1].Style.Value = "1";
                        if (this.mySelectPropNames.Contains(strDesProp) == false)
                        {
                            this.mySelectPropNames.Add(strDesProp);
                        }
                    }
                }
            }
            // When no entry passes, RowCount stays at the full list count.
            if (intCount > 0)
            {
                this.gridControl1.RowCount = intCount;
            }
        }

        /// <summary>
        /// Lists entries that have mixture data and one of eight PropNameIdx types. It adds a Data
        /// ID column prefilled with DesPropShort, and that cell is enabled only on checked rows.
        /// </summary>
        private void FillMixData()
        {
            this.Text = "Select Binary Mixture Experimental Data to Save";
            this.checkBoxSaveData.Text = "Save both data and its uncertainty";
            this.checkBoxSaveData.Visible = true;
            // Setting Checked fires checkBoxSaveData_CheckedChanged, so mybSaveAcceptedOnly
            // becomes false here.
            this.checkBoxSaveData.Checked = false;
            this.gridControl1.RowCount = this.myPropSortedList.Count;
            this.gridControl1.ColCount =3;

            //Label Header
            this.gridControl1[0, 2].Style.Value = "Property data set";
            this.gridControl1[0, 3].Style.Value = "Data ID";
            //fill data
            int intCount = 0;
            for (int intRow = 0; intRow < this.myPropSortedList.Count; intRow++)
            {
                IApedNISTMixPropValue nistPropValue = (IApedNISTMixPropValue)this.myPropSortedList.GetByIndex(intRow);
                if (nistPropValue.ExpNumMix > 0)
                {
                    if (    (nistPropValue.PropNameIdx == "Binary VLE") 
                        || (nistPropValue.PropNameIdx == "Density")
                        || (nistPropValue.PropNameIdx == "Viscosity")
                        || (nistPropValue.PropNameIdx == "Thermal conductivity")
                        || (nistPropValue.PropNameIdx == "Surface tension")
                        || (nistPropValue.PropNameIdx == "Heat capacity at constant pressure")
                        || (nistPropValue.PropNameIdx == "Excess enthalpy")
                        || (nistPropValue.PropNameIdx == "Binary LLE"))
                    {
                        intCount++;
                        string strDesProp = nistPropValue.DesProp;
                        string strDesPropShort = nistPropValue.DesPropShort; ;
                        this.gridControl1[intCount, 2].Style.Value = strDesProp;
                        this.gridControl1[intCount, 3].Style.Value = strDesPropShort;
                        // The Data ID cell starts disabled but not read-only, so the click handler
                        // can unlock it just by enabling it; MaxLength caps it at eight
                        // characters.
                        this.gridControl1[intCount, 3].Style.Enabled = false;
                        this.gridControl1[intCount, 3].Style.ReadOnly = false;
                        this.gridControl1[intCount, 3].Style.MaxLength = 8;
                        // This preselection does not depend on mybAll.
                        if ((null != this.mySelectProperties) && (this.mySelectProperties.Contains(strDesProp)))
                        {
                            this.gridControl1[intCount, 1].Style.Value = "1";
                            this.gridControl1[intCount, 3].Style.Enabled = true;
                            this.gridControl1[intCount, 3].Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            if (this.mySelectPropNames.Contains(strDesProp) == false)
                            {
                                this.mySelectPropNames.Add(strDesProp);
                            }
                        }
                    }
                }
            }
            if (intCount > 0)
            {
                this.gridControl1.RowCount = intCount;
            }
            SetGridColumnWidth(ref gridControl1);
        }
        /// <summary>
        /// Shows the case ID, property method and calculation-type controls and stacks them above a
        /// shorter grid. It then lists the same eight property types, with read-only Data IDs taken
        /// from myPropNamesUserDefined.
        /// </summary>
        private void FillDRSData()
        {
            this.Text = "Specify Data Evaluation/Regression Case";
            this.checkBoxSaveData.Visible = false;

            this.labelDRSID.Visible = true;
            this.textboxDRSID.Visible = true;
            this.labelPropertyMethodID.Visible = true;
            this.comboBox1PropertyMethod.Visible = true;
            this.groupBox1CalcType.Visible = true;

            //Id
            this.labelDRSID.Top = this.groupBox1CalcType.Bottom + 16;
            // The label, ID box, method label and combo share one row, 16 pixels below the group
            // box.
            this.textboxDRSID.Top = this.labelDRSID.Top;
            this.labelPropertyMethodID.Top = this.labelDRSID.Top;
            this.comboBox1PropertyMethod.Top = this.labelDRSID.Top;

            //data grid
            this.gridControl1.Top = this.labelDRSID.Bottom + 16;
            // The grid fills the space between that row and the OK button, with a 16-pixel margin
            // at each end.
            this.gridControl1.Height = this.buttonOK.Top-this.labelDRSID.Bottom - 32;

            this.gridControl1.RowCount = this.myPropNames.Count;
            this.gridControl1.ColCount = 3;
            //Label Header
            this.gridControl1[0, 2].Style.Value = "Property data set";
            this.gridControl1[0, 3].Style.Value = "Data ID";
            //fill data
            int intCount = 0;
            for (int intRow = 0; intRow < this.myPropNames.Count; intRow++)
            {
                // Looked up by key rather than by index, so grid order follows myPropNames.
                IApedNISTMixPropValue nistPropValue = (IApedNISTMixPropValue)this.myPropSortedList[this.myPropNames[intRow]];//we know it is Data properties.

                if (nistPropValue.ExpNumMix > 0)
                {//ignore chemicals/methods
                    if ((nistPropValue.PropNameIdx == "Binary VLE") 
                        || (nistPropValue.PropNameIdx == "Density")
                        || (nistPropValue.PropNameIdx == "Viscosity")
                        || (nistPropValue.PropNameIdx == "Thermal conductivity")
                        || (nistPropValue.PropNameIdx == "Surface tension")
                        || (nistPropValue.PropNameIdx == "Heat capacity at constant pressure")
                        || (nistPropValue.PropNameIdx == "Excess enthalpy")
                        || (nistPropValue.PropNameIdx == "Binary LLE"))
                    {
                        intCount++;
                        string strDesProp = nistPropValue.DesProp;
                        string strDesPropShort = nistPropValue.DesPropShort;
                        this.gridControl1[intCount, 2].Style.Value = strDesProp;
                        // The Data ID is shown but cannot be edited here; buttonOK_Click returns
                        // it for checked rows.
                        this.gridControl1[intCount, 3].Style.Value = this.myPropNamesUserDefined[this.myPropNames[intRow]].ToString();
                        this.gridControl1[intCount, 3].Style.Enabled = false;
                        this.gridControl1[intCount, 3].Style.ReadOnly = true;
                        if ((null != this.mySelectProperties) && (this.mySelectProperties.Contains(strDesProp)))
                        {
                            this.gridControl1[intCount, 1].Style.Value = "1";
                            if (this.mySelectPropNames.Contains(strDesProp) == false)
                            this.mySelectPropNames.Add(strDesProp);
                        }
                    }
                }
            }

            int iMatch = 0;
            // IndexOf returns -1 when the default is not in the fixed list, and the combo then
            // stays unselected.
            iMatch = this.comboBox1PropertyMethod.Items.IndexOf(this.myDRSDefaultProperty);
            if (iMatch >= 0)
            {
                this.comboBox1PropertyMethod.SelectedIndex = iMatch;
            }
            if (intCount > 0)
            {
                this.gridControl1.RowCount = intCount;
            }
            SetGridColumnWidth(ref gridControl1);
            // Focus goes to the case ID box, the first thing OK checks.
            textboxDRSID.Focus();
        }
        /// <summary>
        /// Same packing as FillData, but it filters on evaluated counts and writes no column-2
        /// caption.
        /// </summary>
        private void FillEvaluated()
        {
            this.Text = "Select Evaluated Data to Save";
            this.checkBoxSaveData.Text = "Save accepted data only";
            this.checkBoxSaveData.Visible = true;
            this.gridControl1.RowCount = this.myPropSortedList.Count;
            //fill data
            int intCount = 0;
            for (int intRow = 0; intRow < this.myPropSortedList.Count; intRow++)
            {
                IApedNISTPropValue nistPropValue = (IApedNISTPropValue)this.myPropSortedList.GetByIndex(intRow);
                if ((nistPropValue.EvalNum > 0) && (nistPropValue.PropVariables > 1))
                {
                    intCount++;
                    string strDesProp = nistPropValue.DesProp;
                    this.gridControl1[intCount, 2].Style.Value = strDesProp;
                    if ((this.mybAll == false) && (null != this.mySelectProperties) && (this.mySelectProperties.Contains(strDesProp)))
                    {
                        this.gridControl1[intCount, 1].Style.Value = "1";
                        if (this.mySelectPropNames.Contains(strDesProp) == false)
                        {
                            this.mySelectPropNames.Add(strDesProp);
                        }
                    }
                }
            }
            if (intCount > 0)
            {
                this.gridControl1.RowCount = intCount;
            }
        }

        /// <summary>
        /// Starts at row 0 so the header's select-all box is checked too, and runs to RowCount
        /// inclusive because data rows are numbered from 1; the caption text is not added to the
        /// names.
        /// </summary>
        private void SelectAllProperties()
        {
            for (int intRow = 0; intRow <= this.gridControl1.RowCount; intRow++)
            {
                this.gridControl1[intRow, 1].Style.Value = "1";
                if (intRow > 0)
                {
                    string strDesProp = this.gridControl1[intRow, 2].Style.Value.ToString();
                    if (this.mySelectPropNames.Contains(strDesProp) == false)
                    {
                        this.mySelectPropNames.Add(strDesProp);
                    }
                }
            }
        }

        /// <summary>
        /// Writes "1" or an empty string into column 1 of every data row without touching the name
        /// lists; the caller updates those.
        /// </summary>
        private void SetCheckedColumn(bool bChecked)
        {
            if (true == bChecked)
            {
                for (int i = 0; i < gridControl1.RowCount; i++)
                {
                    gridControl1[i + 1, 1].Style.Value = "1";
                }
            }
            else
            {
                for (int i = 0; i < gridControl1.RowCount; i++)
                {
                    gridControl1[i + 1, 1].Style.Value = "";
                }
            }
            gridControl1.Refresh();
            this.Refresh();
        }
        /// <summary>
        /// Fixes the checkbox column at 20 pixels and shares the rest of the client width equally
        /// among columns 2 to ColCount. Example: a 460-pixel client width with three columns gives
        /// columns 2 and 3 (460 - 20) / 2 = 220 each.
        /// </summary>
        private static void SetGridColumnWidth(ref Stingray.Grid.GridControl gridControl0)
        {
            if (gridControl0.ColCount <= 0)
            {
                return;
            }
            int nWidth0 = 20;
            gridControl0.SetColWidth(0 + 1, 0 + 1, nWidth0);
            int nWidth = gridControl0.ClientRectangle.Right - gridControl0.ClientRectangle.Left - nWidth0;
            int w = nWidth / (gridControl0.ColCount - 1);
            gridControl0.SetColWidth(1 + 1, gridControl0.ColCount, w);
        }

        /// <summary>
        /// Gives columns 2 through nCols the control background and enables or disables them as one
        /// block.
        /// </summary>
        private void SetReadyStatus(int nCols, bool bSatus, ref Stingray.Grid.GridControl gridControl0)
        {
            Stingray.Grid.Range rgColumn = Stingray.Grid.Range.Cols(2, nCols);
            Stingray.Grid.Style my_Style = new Stingray.Grid.Style();
            my_Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
            my_Style.Enabled = bSatus;
            gridControl0.SetStyleRange(rgColumn, my_Style);
        }

        /// <summary>
        /// Turns column nCol, header row included, into left-aligned checkbox cells for rows 0 to
        /// the current RowCount.
        /// </summary>
        private void SetCheckBoxColumn(ref Stingray.Grid.GridControl gridControl0, int nCol)
        {
            Stingray.Grid.Range rgColumn = Stingray.Grid.Range.Cells(0, nCol, gridControl0.RowCount, nCol);
            Stingray.Grid.Style Style_Col2 = new Stingray.Grid.Style();
            Style_Col2.Control = Stingray.Grid.ControlType.CheckBoxWithText;
            Style_Col2.HorzAlign = Stingray.Grid.HorizontalAlignment.OGAlignLeft;
            Style_Col2.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);
            gridControl0.SetStyleRange(rgColumn, Style_Col2);
        }
        /// <summary>
        /// Turns off numbered headers and every selection mode so that clicks only toggle
        /// checkboxes. Header column 0 is hidden while row 0 stays visible as the caption row, and
        /// a two-column grid is built from myPropNames; fill routines may widen it to three.
        /// </summary>
        private void gridControl1_GridInitialized(object sender, System.EventArgs e)//pvt12, may be ok
        {
            //Initialize at the start of the grid building process
            gridControl1.Param.NumberedColHeaders = false;
            gridControl1.Param.NumberedRowHeaders = false;
            gridControl1.FrozenRows = 0;
            gridControl1.FrozenCols = 0;
            gridControl1.HeaderRows = 0;
            //set selection mode
            gridControl1.Param.Selections.EnableSelectCell = false;
            gridControl1.Param.Selections.EnableSelectCol = false;
            gridControl1.Param.Selections.EnableSelectKeyboard = false;
            gridControl1.Param.Selections.EnableSelectMultiple = false;
            gridControl1.Param.Selections.EnableSelectRow = false;
            gridControl1.Param.Selections.EnableSelectShift = false;
            gridControl1.Param.Selections.EnableSelectTable = false;
            gridControl1.HideCols(0, 0, true);
            gridControl1.HideRows(0, 0, false);

            gridControl1.RowCount = this.myPropNames.Count;
            gridControl1.ColCount = 2;

            SetGridColumnWidth(ref gridControl1);
            //Label Header
            this.gridControl1[0, 2].Style.Value = "Property data set";

            //Set Ready Status
            SetReadyStatus(this.gridControl1.ColCount, false, ref gridControl1);
            SetCheckBoxColumn(ref gridControl1, 1);
        }

        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_EndEditing(object sender, Stingray.Grid.EndEditingEventArgs e)
        {

        }

        private void gridControl1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void gridControl1_LButtonClickedRowCol(object sender, Stingray.Grid.LButtonClickedRowColEventArgs e)
        {
        }

        private void gridControl1_LButtonHitRowCol(object sender, Stingray.Grid.LButtonHitRowColEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the name lists, the OK button and the header checkbox consistent after a checkbox
        /// click. The cell value read here counts as the new state: "" or "0" is unchecked and "1"
        /// is checked.
        /// </summary>
        private void gridControl1_ClickedButtonRowCol(object sender, Stingray.Grid.ClickedButtonRowColEventArgs e)
        {
            // Ignores clicks outside the header and data rows.
            if (e.Row < 0 || e.Row > gridControl1.RowCount)
            {
                return;
            }
            if (e.Col == 1)
            {
                // Row 0 is the select-all box.
                if (e.Row == 0)
                {
                    if ((gridControl1[e.Row, e.Col].Style.Value == "") || (gridControl1[e.Row, e.Col].Style.Value == "0"))
                    {
                        // Clearing here also drops any Data IDs collected by an earlier OK
                        // attempt.
                        mySelectPropNames.Clear();
                        this.mySelectPropNamesUserDefined.Clear();
                        this.buttonOK.Enabled = false;
                        SetCheckedColumn(false);
                        // In mix mode the Data ID cells lock and grey out together with their
                        // rows.
                        if (this.myPureOrMix == 2)
                        {
                            for (int i = 0; i < gridControl1.RowCount; i++)
                            {
                                this.gridControl1[i + 1, 3].Style.Enabled = false;
                                this.gridControl1[i + 1, 3].Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);

                            }
                        }
                    }
                    else if (gridControl1[e.Row, e.Col].Style.Value == "1")
                    {
                        this.buttonOK.Enabled = true;
                        SetCheckedColumn(true);

                        for (int i = 0; i < gridControl1.RowCount; i++)
                        {
                            if (this.myPureOrMix == 2)
                            {
                                this.gridControl1[i + 1, 3].Style.Enabled = true;
                                this.gridControl1[i + 1, 3].Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            }
                            string strDesProp = gridControl1[i + 1, 2].Style.Value.ToString();
                            if (this.mySelectPropNames.Contains(strDesProp) == false)
                            {
                                this.mySelectPropNames.Add(strDesProp);
                            }
                        }
                    }
                }
                else
                {
                    // Rows with no text in column 2 are ignored.
                    string strDesProp = gridControl1[e.Row, 2].Style.Value.ToString();
                    if ((strDesProp != null) && (strDesProp != ""))
                    {
                        if ((gridControl1[e.Row, e.Col].Style.Value == "") || (gridControl1[e.Row, e.Col].Style.Value == "0"))
                        {
                            if (this.mySelectPropNames.Contains(strDesProp) == true)
                            {
                                this.mySelectPropNames.Remove(strDesProp);
                            }
                            if (this.myPureOrMix == 2)
                            {
                                this.gridControl1[e.Row, 3].Style.Enabled = false;
                                this.gridControl1[e.Row, 3].Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(SystemColors.Control);

                            }
                        }
                        else if (gridControl1[e.Row, e.Col].Style.Value == "1")
                        {
                            if (this.mySelectPropNames.Contains(strDesProp) == false)
                            {
                                this.mySelectPropNames.Add(strDesProp);
                            }
                            if (this.myPureOrMix == 2)
                            {
                                this.gridControl1[e.Row, 3].Style.Enabled = true;
                                this.gridControl1[e.Row, 3].Style.Interior = Stingray.Grid.OGBrush.OGSolidBrush(Color.White);
                            }
                        }

                        // OK is enabled only while at least one name is selected, and the header
                        // box is checked only when the selection count equals myPropNames.Count.
                        // Example: with 4 names all selected the header shows checked, and
                        // unchecking one clears it.
                        if (this.mySelectPropNames.Count > 0)
                        {
                            this.buttonOK.Enabled = true;
                            if (this.mySelectPropNames.Count == this.myPropNames.Count)
                            {
                                if (gridControl1[0, 1].Style.Value != "1")
                                {
                                    gridControl1[0, 1].Style.Value = "1";
                                }
                            }
                            else
                            {
                                if (gridControl1[0, 1].Style.Value == "1")
                                {
                                    gridControl1[0, 1].Style.Value = "";
                                }
                            }
                        }
                        else
                        {
                            this.buttonOK.Enabled = false;
                            if (gridControl1[0, 1].Style.Value == "1")
                            {
                                gridControl1[0, 1].Style.Value = "";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repaints after any click so checkbox changes show at once.
        /// </summary>
        private void gridControl1_Click(object sender, System.EventArgs e)
        {
            gridControl1.Refresh();
            this.Refresh();
        }

        private void gridControl1_VerticalScroll(object sender, ScrollEventArgs e)
        {
        }

        private void gridControl1_Resize(object sender, System.EventArgs e)
        {
        }

        private void gridControl1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void gridControl1_HorizontalScroll(object sender, ScrollEventArgs e)
        {
        }
    }
}
