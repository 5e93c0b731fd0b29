/*
 * Holds one property record for the property tools. It stores names for the property, model,
 * variables and units, plus three groups of ArrayLists for Exp, Eval and Calc points. Each group
 * pairs a count with a values list and Values1 and Values2 lists. The Exp and Eval groups also
 * keep uncertainty, status and citation lists; the Calc group has none, and PropValues has only
 * the single PropUncertainty. The long constructor copies all 32 arguments straight into fields,
 * and each property reads or replaces one field, so no member validates or derives anything.
 */
using System;
using System.Collections;
using System.Windows.Forms;

/*
 * These interfaces (plus some supporting classes) are generally used by 
 * the Compound Collections Manager and the DISPPR Data Extension tools 
 * to gather information for things like adding compounds, matching compounds, 
 * adding properties, and adding DISPPR data.
 */


namespace BelneLia.APED.Controls
{
    public class ApedNISTPropValue : IApedNISTPropValue
	{
        private string myPropName;
        private string myModelName;
        private string myDesProp;
        private string myDesPara;
        /// <summary>
        /// PropVariables is stored as given; nothing checks it against whether Var1Name, Var2Name
        /// or the Values1 and Values2 lists are filled.
        /// </summary>
        private int    myPropVariables;
        private string myVar1Name;
        private string myVar2Name;
        private string myPropUnits;
        /// <summary>
        /// PropNum, ExpNum, EvalNum and CalcNum are independent ints, not derived from or checked
        /// against the Count of their lists. Code that loops by the count and indexes the list will
        /// get an ArgumentOutOfRangeException from ArrayList if the count is larger.
        /// </summary>
        private int    myPropNum;
        private ArrayList myPropValues;
        /// <summary>
        /// Without an access modifier this field is private by default in C#, like its neighbours;
        /// unlike the list groups it is a single double rather than one value per point.
        /// </summary>
        double myPropUncertainty;
        private int myExpNum;
        /// <summary>
        /// The Exp lists are held by reference: the constructor and setters keep the caller's
        /// ArrayList objects, so later changes made through either side are seen by both.
        /// </summary>
        private ArrayList myExpValues;
        private ArrayList myExpValues1;
        private ArrayList myExpValues2;
        private ArrayList myExpUncertainty;
        private ArrayList myExpStatus;
        private ArrayList myExpCitation;
        private int myEvalNum;
        private ArrayList myEvalValues;
        private ArrayList myEvalValues1;
        private ArrayList myEvalValues2;
        private ArrayList myEvalUncertainty;
        private ArrayList myEvalStatus;
        private ArrayList myEvalCitation;
        private int myCalcNum;
        private ArrayList myCalcValues;
        private ArrayList myCalcValues1;
        private ArrayList myCalcValues2;
        /// <summary>
        /// ElemUnit is an ArrayList rather than a string like PropUnits; here it is only stored by
        /// the constructor and exposed through its property.
        /// </summary>
        private ArrayList myElemUnit;

        /// <summary>
        /// DipFamily and DipSubgrp are plain strings passed last to the long constructor; the
        /// parameterless constructor leaves these and every other reference field null and every
        /// count at 0.
        /// </summary>
        private string myDipFamily;
        private string myDipSubgrp;
		
		public ApedNISTPropValue()
		{
		}
        /// <summary>
        /// Arguments follow the field declarations in order, so a positional call that swaps two
        /// ArrayList arguments still compiles and stores each list in the other's field.
        /// </summary>
        public ApedNISTPropValue(string propName, string modelName, string desProp, string desPara,
                               int propVariables, string var1Name, string var2Name, string propUnits, int propNum,
                               ArrayList propValues, double propUncertainty, int expNum, ArrayList expValues, ArrayList expValues1, ArrayList expValues2, ArrayList expUncertainty, ArrayList expStatus, ArrayList expCitation,
                               int evalNum, ArrayList evalValues, ArrayList evalValues1, ArrayList evalValues2, ArrayList evalUncertainty, ArrayList evalStatus, ArrayList evalCitation,
                               int calcNum, ArrayList calcValues, ArrayList calcValues1, ArrayList calcValues2, ArrayList elemUnit, string DipFamily, string DipSubgrp)
        {				
			myPropName = propName;
			myModelName = modelName;
			myDesProp = desProp;
			myDesPara = desPara;
			myPropVariables = propVariables;
			myVar1Name = var1Name;
			myVar2Name = var2Name;
			myPropUnits = propUnits;
			myPropNum = propNum;
			myPropValues = propValues;
			// propUncertainty is copied as a value; every list argument, null included, is stored
			// as the same reference without a copy.
			myPropUncertainty = propUncertainty;
			myExpNum = expNum;
			myExpValues = expValues;
			myExpValues1 = expValues1;
			myExpValues2 = expValues2;
			myExpUncertainty = expUncertainty;
			myExpStatus = expStatus;
			myExpCitation = expCitation;
			myEvalNum = evalNum;
			myEvalValues = evalValues;
			myEvalValues1 = evalValues1;
			myEvalValues2 = evalValues2;
			myEvalUncertainty = evalUncertainty;
			myEvalStatus = evalStatus;
			myEvalCitation = evalCitation;
			myCalcNum = calcNum;
			myCalcValues = calcValues;
			myCalcValues1 = calcValues1;
			myCalcValues2 = calcValues2;
			myElemUnit = elemUnit;
			myDipFamily = DipFamily;
			myDipSubgrp = DipSubgrp;
        }
        
        #region Interface Implementation: IApedNISTPropValue
        public string PropName
        {
            get { return myPropName; }
            set { myPropName = value; }
        }
        public string ModelName
        {
            get { return myModelName; }
            set { myModelName = value; }
        }
        public string DesProp
        {
            get { return myDesProp; }
            set { myDesProp = value; }
        }
        public string DesPara
        {
            get { return myDesPara; }
            set { myDesPara = value; }
        }
        public int PropVariables
        {
            get { return myPropVariables; }
            set { myPropVariables = value; }
        }
        public string Var1Name
        {
            get { return myVar1Name; }
            set { myVar1Name = value; }
        }
        public string Var2Name
        {
            get { return myVar2Name; }
            set { myVar2Name = value; }
        }
        public string PropUnits
        {
            get { return myPropUnits; }
            set { myPropUnits = value; }
        }
        public int PropNum
        {
            get { return myPropNum; }
            set { myPropNum = value; }
        }
        public ArrayList PropValues
        {
            get { return myPropValues; }
            set { myPropValues = value; }
        }
        public double PropUncertainty
        {
            get { return myPropUncertainty; }
            set { myPropUncertainty = value; }
        }
        /// <summary>
        /// Declared Int32 while the field is int; these are the same type in C#, so no conversion
        /// happens.
        /// </summary>
        public Int32 ExpNum
        {
            get { return myExpNum; }
            set { myExpNum = value; }
        }
        public ArrayList ExpValues
        {
            get { return myExpValues; }
            set { myExpValues = value; }
        }
        public ArrayList ExpValues1
        {
            get { return myExpValues1; }
            set { myExpValues1 = value; }
        }
        public ArrayList ExpValues2
        {
            get { return myExpValues2; }
            set { myExpValues2 = value; }
        }
        public ArrayList ExpUncertainty
        {
            get { return myExpUncertainty; }
            set { myExpUncertainty = value; }
        }
        public ArrayList ExpStatus
        {
            get { return myExpStatus; }
            set { myExpStatus = value; }
        }
        public ArrayList ExpCitation
        {
            get { return myExpCitation; }
            set { myExpCitation = value; }
        }
        public Int32 EvalNum
        {
            get { return myEvalNum; }
            set { myEvalNum = value; }
        }
        public ArrayList EvalValues
        {
            get { return myEvalValues; }
            set { myEvalValues = value; }
        }
        public ArrayList EvalValues1
        {
            get { return myEvalValues1; }
            set { myEvalValues1 = value; }
        }
        public ArrayList EvalValues2
        {
            get { return myEvalValues2; }
            set { myEvalValues2 = value; }
        }
        public ArrayList EvalUncertainty
        {
            get { return myEvalUncertainty; }
            set { myEvalUncertainty = value; }
        }
        public ArrayList EvalStatus
        {
            get { return myEvalStatus; }
            set { myEvalStatus = value; }
        }
        public ArrayList EvalCitation
        {
            get { return myEvalCitation; }
            set { myEvalCitation = value; }
        }
        public Int32 CalcNum
        {
            get { return myCalcNum; }
            set { myCalcNum = value; }
        }
        public ArrayList CalcValues
        {
            get { return myCalcValues; }
            set { myCalcValues = value; }
        }
        public ArrayList CalcValues1
        {
            get { return myCalcValues1; }
            set { myCalcValues1 = value; }
        }
        public ArrayList CalcValues2
        {
            get { return myCalcValues2; }
            set { myCalcValues2 = value; }
        }
        public ArrayList ElemUnit
        {
            get { return myElemUnit; }
            set { myElemUnit = value; }
        }
        public string DipFamily
        {
            get { return myDipFamily; }
            set { myDipFamily = value; }
        }
        public string DipSubgrp
        {
            get { return myDipSubgrp; }
            set { myDipSubgrp = value; }
        }
        #endregion
	}
}
