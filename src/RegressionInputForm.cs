/*
 * Fills and switches a dialog that shows the input ranges and fit statistics of one
 * interaction-parameter regression in three layouts, VLE, LLE and Henry, reusing one grid of text
 * boxes for all three. A caller builds the form, optionally with a type, then passes the databank,
 * parameter name, two component names and a result object to the matching Set…Data method. That
 * method stores the object and copies its limits, sigma and deviation figures into the controls.
 * SetRegType and the three layout methods decide which rows are visible and how they are labelled,
 * while myType, set by the constructor or the type combo, picks the layout and which stored object
 * Cancel reloads. The constructors also record each control and its nested children so
 * ResizeAllControls can scale them with the client area.
 */
using System;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
    public partial class RegressionInputForm : Form
    {
        #region Declarations
        /// <summary>
        /// Current regression type; the layout dispatch, the Henry unit mirroring and Cancel all
        /// branch on its exact text ("VLE", "LLE" or "HENRY"). It starts as "VLE" even when the
        /// parameterless constructor never calls SetType, so Cancel then reloads the VLE object.
        /// </summary>
        private string myType = "VLE";
        /// <summary>
        /// Hold the full display text of the chosen combo items, such as "Temperature, K" or
        /// "Pressure, kPa", not a bare unit symbol; only the SelectedIndexChanged handlers below
        /// write them.
        /// </summary>
        private string myTempUnit = string.Empty;
        private string myPressUnit = string.Empty;
        private string myHenryUnit = string.Empty;

        /// <summary>
        /// True when the constructor was given a fixed type; SetType then hides the type label and
        /// combo so the layout cannot be switched by the user.
        /// </summary>
        bool myTypeFixed = false;

        /// <summary>
        /// Kept so the layout methods can rebuild the window title; they stay empty until a
        /// Set…Data call, so a title set by SetType in the constructor shows blank names.
        /// </summary>
        string myParaName = string.Empty;
        string myComponentI = string.Empty;
        string myComponentJ = string.Empty;
        /// <summary>
        /// Each regression type has an initial and a current field; the Set…Data methods assign
        /// both from the same argument, Cancel repopulates the controls from the initial one and
        /// the Get…Data methods return the current one.
        /// </summary>
        IApedVleIpRegressHelpInfo myInitialVLEParams;

        IApedVleIpRegressHelpInfo myVLEParams = null;

        IApedLleIpRegressHelpInfo myInitialLLEParams;

        IApedLleIpRegressHelpInfo myLLEParams = null;

        IApedHenryIpRegressHelpInfo myInitialHENRYParams;

        IApedHenryIpRegressHelpInfo myHENRYParams = null;
        #endregion
        #region Constructors
        /// <summary>
        /// Builds the form with the default "VLE" type but without calling SetRegType, so the
        /// controls keep their designer layout until a type is chosen in comboBoxType.
        /// </summary>
        public RegressionInputForm()
        {
            InitializeComponent();

            // The starting bounds become the minimum size that OnResize enforces, and also the
            // first "previous" bounds it compares against.
            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;

            // Registers every top-level control and one level of nested children in m_Controls,
            // keyed by Name, so ResizeAllControls can multiply each wrapper's X, Y, W and H by the
            // client size. SortedList.Add throws ArgumentException on a duplicate or null key, so
            // every registered control needs a distinct, non-null Name; deeper nesting levels are
            // not registered.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control c in this.Controls)
                {
                    IChildControl ic = new ChildControl(this, c);
                    this.m_Controls.Add(c.Name, ic);

                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control cc in c.Controls)
                        {
                            IChildControl icc = new ChildControl(this, cc);
                            this.m_Controls.Add(cc.Name, icc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the form for a given type; bType true fixes the type and hides the selector.
        /// SetType runs before the bounds are captured, but it only changes control visibility and
        /// text, not the form's Bounds.
        /// </summary>
        public RegressionInputForm(string type, bool bType)
        {
            InitializeComponent();

            this.SetType(type, bType);

            m_initBounds = this.Bounds;
            m_prevBounds = m_initBounds;
            // Same registration as the parameterless constructor; hidden controls are registered
            // too, so they are still rescaled and keep their place when a later layout shows them.
            if (this.Controls != null && this.Controls.Count > 0)
            {
                foreach (System.Windows.Forms.Control c in this.Controls)
                {
                    IChildControl ic = new ChildControl(this, c);
                    this.m_Controls.Add(c.Name, ic);

                    if (c != null && c.Controls.Count > 0)
                    {
                        foreach (System.Windows.Forms.Control cc in c.Controls)
                        {
                            IChildControl icc = new ChildControl(this, cc);
                            this.m_Controls.Add(cc.Name, icc);
                        }
                    }
                }
            }
        }
        #endregion

        #region External Set Methods
        /// <summary>
        /// Stores the VLE result object and names, sets the title and header labels, then fills the
        /// controls. Example: parameter P with components A and B gives the title "VLE Regression
        /// information: P - A, B". It does not change myType or the layout, so the VLE layout has
        /// to be chosen through the constructor or the type combo. iDatabank is dereferenced
        /// without a check and must not be null.
        /// </summary>
        public void SetVLEData(IDatabank iDatabank, string strParaName, string strCompI,
            string strCompJ, IApedVleIpRegressHelpInfo vleParams)
        {
            myInitialVLEParams = vleParams;
            myVLEParams = vleParams;
            myParaName = strParaName;
            myComponentI = strCompI; myComponentJ = strCompJ;

            // This title is replaced by SetVLE, SetLLE or SetHENRY the next time the layout
            // changes, built from the same stored names.
            this.Text = "VLE Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;

            this.labelDatabankVal_.Text = iDatabank.Name;
            this.labelParameterVal_.Text = strParaName;
            this.labelComponentsVal_.Text = strCompI + ", " + strCompJ;

            // A null vleParams is accepted: SetInitialVLEData then only resets the unit combos.
            this.SetInitialVLEData(vleParams);
        }

        /// <summary>
        /// LLE counterpart of SetVLEData; the same ordering, title pattern and null handling apply,
        /// with the LLE object kept for Cancel and GetLLEData.
        /// </summary>
        public void SetLLEData(IDatabank iDatabank, string strParaName, string strCompI,
            string strCompJ, IApedLleIpRegressHelpInfo lleParams)
        {
            myInitialLLEParams = lleParams;
            myLLEParams = lleParams;
            myParaName = strParaName;
            myComponentI = strCompI; myComponentJ = strCompJ;

            this.Text = "LLE Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;

            this.labelDatabankVal_.Text = iDatabank.Name;
            this.labelParameterVal_.Text = strParaName;
            this.labelComponentsVal_.Text = strCompI + ", " + strCompJ;

            this.SetInitialLLEData(lleParams);
        }

        /// <summary>
        /// Henry counterpart of SetVLEData. Within this class the Henry layout is set only through
        /// the constructor's type argument, because comboBoxType lists only "VLE" and "LLE".
        /// </summary>
        public void SetHENRYData(IDatabank iDatabank, string strParaName, string strCompI,
            string strCompJ, IApedHenryIpRegressHelpInfo henryParams)
        {
            myInitialHENRYParams = henryParams;
            myHENRYParams = henryParams;
            myParaName = strParaName;
            myComponentI = strCompI; myComponentJ = strCompJ;

            this.Text = "Henry Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;

            this.labelDatabankVal_.Text = iDatabank.Name;
            this.labelParameterVal_.Text = strParaName;
            this.labelComponentsVal_.Text = strCompI + ", " + strCompJ;

            this.SetInitialHENRYData(henryParams);
        }
        #endregion

        #region UI Intialization
        /// <summary>
        /// Dispatches on the exact, case-sensitive type text; any other value, such as "Henry",
        /// leaves the layout untouched. Each branch sets the visibility of the Henry row, the
        /// second and third results rows, comboBoxPress1 and labelLFracI, so switching between any
        /// two types leaves no control of the previous layout showing.
        /// </summary>
        private void SetRegType(string type)
        {
            switch (type)
            {
                case "VLE":
                    this.SetVLE();
                    break;
                case "LLE":
                    this.SetLLE();
                    break;
                case "HENRY":
                    this.SetHENRY();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records the type and whether it is fixed, lays out the form, then either hides the type
        /// selector or selects the type in it. Selecting an item the combo lists raises
        /// comboBoxType_SelectedIndexChanged, which repeats the same layout with the same value.
        /// </summary>
        private void SetType(string type, bool bType)
        {
            this.myType = type;
            this.myTypeFixed = bType;
            this.SetRegType(type);
            if (myTypeFixed == true)
            {
                this.labelType.Visible = false;
                this.comboBoxType.Visible = false;
            }
            else
            {
                this.comboBoxType.SelectedItem = type;
            }
        }

        /// <summary>
        /// VLE layout: the temperature, pressure and liquid range rows are used, and the results
        /// table shows rows labelled Temperature, Pressure and Liquid mole fraction, matching the
        /// Temp, Pres and X deviations written by SetInitialVLEData.
        /// </summary>
        private void SetVLE()
        {
            this.Text = "VLE Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;
            // labelLFracI sits at almost the same spot as comboBoxPress1, and each layout shows
            // exactly one of the two.
            this.labelLFracI.Enabled = false;
            this.labelLFracI.Visible = false;

            this.SetHenryRow(false);

            this.comboBoxPress1.Enabled = true;
            this.comboBoxPress1.Visible = true;

            this.labelLFrac.Text = "Liquid mole fraction";
            this.labelLFracIA.Text = "Temperature";
            this.SetPresRow(true);
            this.labelLFracIIA.Text = "Pressure";

            this.SetVFracRow(true);
            this.labelVFrac.Text = "Liquid mole fraction";
        }

        private void SetLLE()
        {
            this.Text = "LLE Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;

            this.comboBoxPress1.Enabled = false;
            this.comboBoxPress1.Visible = false;

            this.SetHenryRow(false);

            this.labelLFracI.Enabled = true;
            this.labelLFracI.Visible = true;


            this.labelLFrac.Text = "Liquid II mole fraction";
            this.SetVFracRow(false);
            this.labelLFracIA.Text = "Liquid I mole fraction";

            this.SetPresRow(true);
            this.labelLFracIIA.Text = "Liquid II mole fraction";
        }

        /// <summary>
        /// Henry layout: the temperature, pressure and liquid ranges stay, the Henry's constant
        /// range row appears, and the results table keeps only its first row, relabelled "Henry's
        /// constant" to match SetInitialHENRYData. labelLFracIIA's text is not reset here because
        /// SetPresRow(false) hides it.
        /// </summary>
        private void SetHENRY()
        {
            this.Text = "Henry Regression information: " + myParaName + " - " + myComponentI + ", " + myComponentJ;
            this.labelLFracI.Enabled = false;
            this.labelLFracI.Visible = false;

            this.comboBoxPress1.Enabled = true;
            this.comboBoxPress1.Visible = true;

            this.labelLFrac.Text = "Liquid mole fraction";
            this.SetHenryRow(true);

            this.SetPresRow(false);
            this.SetVFracRow(false);
            this.labelLFracIA.Text = "Henry's constant";
        }

        /// <summary>
        /// Shows or hides the Henry's constant unit combo together with its From/To labels and
        /// boxes; only SetHENRY passes true.
        /// </summary>
        private void SetHenryRow(bool bVisible)
        {
            if (bVisible == true)
            {
                this.comboBoxHenry.Visible = true;
                this.labelHenryFrom.Visible = true;
                this.textBoxHenryFrom.Visible = true;
                this.labelHenryTo.Visible = true;
                this.textBoxHenryTo.Visible = true;
            }
            else
            {
                this.comboBoxHenry.Visible = false;
                this.labelHenryFrom.Visible = false;
                this.textBoxHenryFrom.Visible = false;
                this.labelHenryTo.Visible = false;
                this.textBoxHenryTo.Visible = false;
            }
        }

        /// <summary>
        /// Toggles the second row of the results table, meaning its label and the points, relative,
        /// absolute and maximum boxes. The pressure range boxes are not part of it and stay visible
        /// in every layout.
        /// </summary>
        private void SetPresRow(bool bVisible)
        {
            if (bVisible == true)
            {
                this.labelLFracIIA.Visible = true;
                this.textBoxPressPoints.Visible = true;
                this.textBoxPressRel.Visible = true;
                this.textBoxPressAbs.Visible = true;
                this.textBoxPressMax.Visible = true;
            }
            else
            {
                this.labelLFracIIA.Visible = false;
                this.textBoxPressPoints.Visible = false;
                this.textBoxPressRel.Visible = false;
                this.textBoxPressAbs.Visible = false;
                this.textBoxPressMax.Visible = false;
            }
        }

        /// <summary>
        /// Toggles the third row of the results table; the liquid range boxes are not affected.
        /// </summary>
        private void SetVFracRow(bool bVisible)
        {
            if (bVisible == true)
            {
                this.labelVFrac.Visible = true;
                this.textBoxVFracPoints.Visible = true;
                this.textBoxVFracRel.Visible = true;
                this.textBoxVfracAbs.Visible = true;
                this.textBoxVfracMax.Visible = true;
            }
            else
            {
                this.labelVFrac.Visible = false;
                this.textBoxVFracPoints.Visible = false;
                this.textBoxVFracRel.Visible = false;
                this.textBoxVfracAbs.Visible = false;
                this.textBoxVfracMax.Visible = false;
            }
        }

        /// <summary>
        /// Copies a VLE result object into the controls. Setting a combo's SelectedIndex raises its
        /// SelectedIndexChanged handler, which records the unit text. With null Params only the
        /// first units are selected and every text box keeps its current text.
        /// </summary>
        private void SetInitialVLEData(IApedVleIpRegressHelpInfo Params)
        {
            if (Params == null)
            {
                this.comboBoxTemp1.SelectedIndex = 0;
                this.comboBoxPress1.SelectedIndex = 0;

                return;
            }

            // A negative index from ApedGlobal falls back to the first item, "Temperature, C". A
            // non-negative index is used as is and must be below the combo's four items, or the
            // setter throws ArgumentOutOfRangeException.
            int index = ApedGlobal.GetTempUnitIndex(Params.TUnit);
            if (index >= 0)
            {
                this.comboBoxTemp1.SelectedIndex = index;
            }
            else
            {
                this.comboBoxTemp1.SelectedIndex = 0;
            }
            // Same fallback for pressure, where the first item is "Pressure, mmHg" and the index
            // must be below six.
            index = ApedGlobal.GetPressUnitIndex(Params.PUnit);
            if (index >= 0)
            {
                this.comboBoxPress1.SelectedIndex = index;
            }
            else
            {
                this.comboBoxPress1.SelectedIndex = 0;
            }

            // Each value is written as its ToString() text, and only a value whose text is null or
            // empty clears the box; the same pattern repeats for every field below.
            if (!string.IsNullOrEmpty(Params.Temp_Limits.Lower.ToString()))
            {
                this.textBoxTempFrom.Text = Params.Temp_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxTempFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Limits.Upper.ToString()))
            {
                this.textBoxTempTo.Text = Params.Temp_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxTempTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.Pres_Limits.Lower.ToString()))
            {
                this.textBoxPressFrom.Text = Params.Pres_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxPressFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Pres_Limits.Upper.ToString()))
            {
                this.textBoxPressTo.Text = Params.Pres_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxPressTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.X_Limits.Lower.ToString()))
            {
                this.textBoxLFracFrom.Text = Params.X_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxLFracFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X_Limits.Upper.ToString()))
            {
                this.textBoxLFracTo.Text = Params.X_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxLFracTo.Text = "";
            }

            // Sigma goes into the box beside the residual root mean squares error label.
            if (!string.IsNullOrEmpty(Params.Sigma.ToString()))
            {
                this.textBoxSigma.Text = Params.Sigma.ToString();
            }
            else
            {
                this.textBoxSigma.Text = "";
            }

            // Deviation figures map to the results columns: Npoints to No. points, Aard to
            // Relative %, Aad to Absolute and MaxDeviation to Maximum; Temp_Deviation fills the
            // first row.
            if (!string.IsNullOrEmpty(Params.Temp_Deviation.Npoints.ToString()))
            {
                this.textBoxTempPoints.Text = Params.Temp_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxTempPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Deviation.Aard.ToString()))
            {
                this.textBoxTempRel.Text = Params.Temp_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxTempRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Deviation.Aad.ToString()))
            {
                this.textBoxTempAbs.Text = Params.Temp_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxTempAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxTempMax.Text = Params.Temp_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxTempMax.Text = "";
            }

            // Pres_Deviation fills the second results row.
            if (!string.IsNullOrEmpty(Params.Pres_Deviation.Npoints.ToString()))
            {
                this.textBoxPressPoints.Text = Params.Pres_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxPressPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Pres_Deviation.Aard.ToString()))
            {
                this.textBoxPressRel.Text = Params.Pres_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxPressRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Pres_Deviation.Aad.ToString()))
            {
                this.textBoxPressAbs.Text = Params.Pres_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxPressAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Pres_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxPressMax.Text = Params.Pres_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxPressMax.Text = "";
            }

            // X_Deviation fills the third row, which SetVLE labels Liquid mole fraction.
            if (!string.IsNullOrEmpty(Params.X_Deviation.Npoints.ToString()))
            {
                this.textBoxVFracPoints.Text = Params.X_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxVFracPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X_Deviation.Aard.ToString()))
            {
                this.textBoxVFracRel.Text = Params.X_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxVFracRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X_Deviation.Aad.ToString()))
            {
                this.textBoxVfracAbs.Text = Params.X_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxVfracAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxVfracMax.Text = Params.X_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxVfracMax.Text = "";
            }
        }

        /// <summary>
        /// LLE version of the copy, reusing the VLE boxes under new labels. With null Params only
        /// the temperature unit is reset, and the pressure combo, hidden in this layout, is left
        /// alone. The third results row is never written, so it keeps whatever an earlier VLE fill
        /// put there.
        /// </summary>
        private void SetInitialLLEData(IApedLleIpRegressHelpInfo Params)
        {
            if (Params == null)
            {
                this.comboBoxTemp1.SelectedIndex = 0;
                return;
            }

            // Same temperature unit lookup and fallback as the VLE copy.
            int index = ApedGlobal.GetTempUnitIndex(Params.TUnit);
            if (index >= 0)
            {
                this.comboBoxTemp1.SelectedIndex = index;
            }
            else
            {
                this.comboBoxTemp1.SelectedIndex = 0;
            }

            if (!string.IsNullOrEmpty(Params.Temp_Limits.Lower.ToString()))
            {
                this.textBoxTempFrom.Text = Params.Temp_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxTempFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Limits.Upper.ToString()))
            {
                this.textBoxTempTo.Text = Params.Temp_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxTempTo.Text = "";
            }

            // X1 limits go into the pressure range boxes, which the LLE layout labels Liquid I.
            if (!string.IsNullOrEmpty(Params.X1_Limits.Lower.ToString()))
            {
                this.textBoxPressFrom.Text = Params.X1_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxPressFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X1_Limits.Upper.ToString()))
            {
                this.textBoxPressTo.Text = Params.X1_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxPressTo.Text = "";
            }

            // X2 limits go into the liquid range boxes, labelled Liquid II in this layout.
            if (!string.IsNullOrEmpty(Params.X2_Limits.Lower.ToString()))
            {
                this.textBoxLFracFrom.Text = Params.X2_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxLFracFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X2_Limits.Upper.ToString()))
            {
                this.textBoxLFracTo.Text = Params.X2_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxLFracTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.Sigma.ToString()))
            {
                this.textBoxSigma.Text = Params.Sigma.ToString();
            }
            else
            {
                this.textBoxSigma.Text = "";
            }

            // X1_Deviation fills the first results row and X2_Deviation the second, with the same
            // column mapping as the VLE copy.
            if (!string.IsNullOrEmpty(Params.X1_Deviation.Npoints.ToString()))
            {
                this.textBoxTempPoints.Text = Params.X1_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxTempPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X1_Deviation.Aard.ToString()))
            {
                this.textBoxTempRel.Text = Params.X1_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxTempRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X1_Deviation.Aad.ToString()))
            {
                this.textBoxTempAbs.Text = Params.X1_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxTempAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X1_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxTempMax.Text = Params.X1_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxTempMax.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.X2_Deviation.Npoints.ToString()))
            {
                this.textBoxPressPoints.Text = Params.X2_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxPressPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X2_Deviation.Aard.ToString()))
            {
                this.textBoxPressRel.Text = Params.X2_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxPressRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X2_Deviation.Aad.ToString()))
            {
                this.textBoxPressAbs.Text = Params.X2_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxPressAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X2_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxPressMax.Text = Params.X2_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxPressMax.Text = "";
            }
        }

        /// <summary>
        /// Henry version of the copy. The pressure unit index is written into both the pressure and
        /// the Henry combos, which list the same six units in the same order, so one index names
        /// the same unit in each. With null Params all three combos select their first item.
        /// </summary>
        private void SetInitialHENRYData(IApedHenryIpRegressHelpInfo Params)
        {
            if (Params == null)
            {
                this.comboBoxTemp1.SelectedIndex = 0;
                this.comboBoxPress1.SelectedIndex = 0;
                this.comboBoxHenry.SelectedIndex = 0;

                return;
            }

            int index = ApedGlobal.GetTempUnitIndex(Params.TUnit);
            if (index >= 0)
            {
                this.comboBoxTemp1.SelectedIndex = index;
            }
            else
            {
                this.comboBoxTemp1.SelectedIndex = 0;
            }
            // Setting comboBoxPress1 first lets its handler mirror the index into comboBoxHenry
            // when myType is "HENRY"; the explicit assignment on the next line then matches what
            // is already selected.
            index = ApedGlobal.GetPressUnitIndex(Params.PUnit);
            if (index >= 0)
            {
                this.comboBoxPress1.SelectedIndex = index;
                this.comboBoxHenry.SelectedIndex = index;
            }
            else
            {
                this.comboBoxPress1.SelectedIndex = 0;
                this.comboBoxHenry.SelectedIndex = 0;
            }

            if (!string.IsNullOrEmpty(Params.Temp_Limits.Lower.ToString()))
            {
                this.textBoxTempFrom.Text = Params.Temp_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxTempFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Temp_Limits.Upper.ToString()))
            {
                this.textBoxTempTo.Text = Params.Temp_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxTempTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.Pres_Limits.Lower.ToString()))
            {
                this.textBoxPressFrom.Text = Params.Pres_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxPressFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Pres_Limits.Upper.ToString()))
            {
                this.textBoxPressTo.Text = Params.Pres_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxPressTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.X_Limits.Lower.ToString()))
            {
                this.textBoxLFracFrom.Text = Params.X_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxLFracFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.X_Limits.Upper.ToString()))
            {
                this.textBoxLFracTo.Text = Params.X_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxLFracTo.Text = "";
            }

            // Henry_Limits fill the Henry's constant range row, shown only in the Henry layout.
            if (!string.IsNullOrEmpty(Params.Henry_Limits.Lower.ToString()))
            {
                this.textBoxHenryFrom.Text = Params.Henry_Limits.Lower.ToString();
            }
            else
            {
                this.textBoxHenryFrom.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Henry_Limits.Upper.ToString()))
            {
                this.textBoxHenryTo.Text = Params.Henry_Limits.Upper.ToString();
            }
            else
            {
                this.textBoxHenryTo.Text = "";
            }

            if (!string.IsNullOrEmpty(Params.Sigma.ToString()))
            {
                this.textBoxSigma.Text = Params.Sigma.ToString();
            }
            else
            {
                this.textBoxSigma.Text = "";
            }

            // Henry_Deviation fills the first results row, labelled "Henry's constant" by
            // SetHENRY; the second and third rows are not written.
            if (!string.IsNullOrEmpty(Params.Henry_Deviation.Npoints.ToString()))
            {
                this.textBoxTempPoints.Text = Params.Henry_Deviation.Npoints.ToString();
            }
            else
            {
                this.textBoxTempPoints.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Henry_Deviation.Aard.ToString()))
            {
                this.textBoxTempRel.Text = Params.Henry_Deviation.Aard.ToString();
            }
            else
            {
                this.textBoxTempRel.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Henry_Deviation.Aad.ToString()))
            {
                this.textBoxTempAbs.Text = Params.Henry_Deviation.Aad.ToString();
            }
            else
            {
                this.textBoxTempAbs.Text = "";
            }
            if (!string.IsNullOrEmpty(Params.Henry_Deviation.MaxDeviation.ToString()))
            {
                this.textBoxTempMax.Text = Params.Henry_Deviation.MaxDeviation.ToString();
            }
            else
            {
                this.textBoxTempMax.Text = "";
            }

        }
        #endregion

        #region External Get Methods
        /// <summary>
        /// Returns the object last passed to SetVLEData, or null before any such call.
        /// </summary>
        public IApedVleIpRegressHelpInfo GetVLEData()
        {
            return myVLEParams;
        }

        /// <summary>
        /// Returns the object last passed to SetLLEData, or null before any such call.
        /// </summary>
        public IApedLleIpRegressHelpInfo GetLLEData()
        {
            return myLLEParams;
        }

        /// <summary>
        /// Returns the object last passed to SetHENRYData, or null before any such call.
        /// </summary>
        public IApedHenryIpRegressHelpInfo GetHENRYData()
        {
            return myHENRYParams;
        }

        /// <summary>
        /// Returns the current type text. Having no parameters, it hides System.Object.GetType()
        /// rather than overloading it, so a call through an object-typed reference still returns
        /// the runtime Type.
        /// </summary>
        public string GetType()
        {
            return this.myType;
        }
        #endregion

        #region InitialInfo TextBoxes
        private void textBoxTempFrom_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxTempTo_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressFrom_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressTo_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxLFracFrom_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxLFracTo_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region InitialInfo ComboBox
        private void comboBoxTemp2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxPress2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region ResultsInfo TextBoxes
        private void textBoxTempPoints_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressPoints_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxVFracPoints_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxTempRel_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressRel_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxVFracRel_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxTempAbs_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressAbs_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxVfracAbs_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxTempMax_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxPressMax_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxVfracMax_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxSigma_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region HenryRow
        private void textBoxHenryFrom_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxHenryTo_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Stores the selected item's full text; a null SelectedItem, as at index -1, is ignored so
        /// the last unit is kept.
        /// </summary>
        private void comboBoxTemp1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxTemp1.SelectedItem == null)
            {
                return;
            }

            this.myTempUnit = this.comboBoxTemp1.SelectedItem.ToString();
        }

        /// <summary>
        /// Stores the pressure unit text and, in the Henry layout only, mirrors the index into
        /// comboBoxHenry. Example: picking "Pressure, bar" at index 2 selects "Henry's constant,
        /// bar"; comboBoxHenry's handler then assigns index 2 back to this combo, which already
        /// holds it, so the exchange stops.
        /// </summary>
        private void comboBoxPress1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxPress1.SelectedItem == null)
            {
                return;
            }

            this.myPressUnit = this.comboBoxPress1.SelectedItem.ToString();
            if (this.myType == "HENRY")
            {
                this.comboBoxHenry.SelectedIndex = this.comboBoxPress1.SelectedIndex;
            }
        }

        /// <summary>
        /// Switches the layout to the chosen item; the items "VLE" and "LLE" match SetRegType's
        /// cases exactly. Text box contents are kept as they were, so values from the previous type
        /// stay under the new labels.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxType.SelectedItem == null)
            {
                return;
            }

            this.myType = this.comboBoxType.SelectedItem.ToString();
            this.SetRegType(this.myType);
        }

        /// <summary>
        /// Unlike the pressure handler, this one mirrors into comboBoxPress1 in every layout,
        /// keeping the two unit lists on the same index.
        /// </summary>
        private void comboBoxHenry_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxHenry.SelectedItem == null)
            {
                return;
            }

            this.myHenryUnit = this.comboBoxHenry.SelectedItem.ToString();
            this.comboBoxPress1.SelectedIndex = this.comboBoxHenry.SelectedIndex;
        }

        /// <summary>
        /// Repopulates the controls from the initial object for the current type. If the type was
        /// switched to one whose data was never set, that initial field is null and only the unit
        /// combos are reset. The initial and current fields come from the same argument, so the
        /// values restored are read from the same object the matching Get…Data method returns.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            switch (myType)
            {
                case "VLE":
                    this.SetInitialVLEData(this.myInitialVLEParams);
                    break;
                case "LLE" :
                    this.SetInitialLLEData(this.myInitialLLEParams);
                    break;
                case "HENRY":
                    this.SetInitialHENRYData(this.myInitialHENRYParams);
                    break;
                default:
                    break;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

    }
}
