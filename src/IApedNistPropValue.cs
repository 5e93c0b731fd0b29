/*
 * Holds one pure-component property record: naming and unit strings, then three groups, Exp, Eval
 * and Calc, each with an int count and ArrayLists of values. Exp and Eval also carry uncertainty,
 * status and citation lists, while Calc carries values only.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IApedNISTPropValue
	{
		string PropName{get;set;}
		string ModelName{get;set;}
		string DesProp{get;set;}
		string DesPara{get;set;}
		int PropVariables{get;set;}
		string Var1Name{get;set;}
		string Var2Name{get;set;}
		string PropUnits{get;set;}
		int PropNum{get;set;}
		ArrayList PropValues{get;set;}
		double PropUncertainty{get;set;}
		/// <summary>
		/// Each int count is separate from its lists' Count, so nothing here keeps them in step; a
		/// reader should check both.
		/// </summary>
		int ExpNum{get;set;}
		ArrayList ExpValues{get;set;}
		ArrayList ExpValues1{get;set;}
		ArrayList ExpValues2{get;set;}
		ArrayList ExpUncertainty{get;set;}
		ArrayList ExpStatus{get;set;}
		ArrayList ExpCitation{get;set;}
		int EvalNum{get;set;}
		ArrayList EvalValues{get;set;}
		ArrayList EvalValues1{get;set;}
		ArrayList EvalValues2{get;set;}
		ArrayList EvalUncertainty{get;set;}
		ArrayList EvalStatus{get;set;}
		ArrayList EvalCitation{get;set;}
		int CalcNum{get;set;}
		ArrayList CalcValues{get;set;}
		ArrayList CalcValues1{get;set;}
		ArrayList CalcValues2{get;set;}
		ArrayList ElemUnit{get;set;}
		string DipFamily{get;set;}
		string DipSubgrp{get;set;}
	}
}
