/*
 * Holds one mixture property record: descriptive strings, an int count, groups of untyped
 * ArrayLists for experimental, calculated and uncertainty data, and a double with four more
 * ArrayLists under t-prefixed names. Nothing here computes anything; implementers only store the
 * values.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IApedNISTMixPropValue
	{
		string DesProp{get;set;}
		string DesPropShort{get;set;}
		string PropNameIdx{get;set;}
		string PhaseVarIdx{get;set;}
		string AuthorIdx{get;set;}
		string TheCitation{get;set;}
		string PropUnit{get;set;}
		string DataYear{get;set;}
		string DataTRange{get;set;}
		string DataPRange{get;set;}
		int ExpNumMix{get;set;}
		/// <summary>
		/// ArrayList is untyped, so nothing here makes these lists the same length or makes them
		/// hold numbers; each element must be cast when read.
		/// </summary>
		ArrayList ExpValues{get;set;}
		ArrayList ExpX1{get;set;}
		ArrayList ExpTemp{get;set;}
		ArrayList ExpPres{get;set;}
		ArrayList CalValues{get;set;}
		ArrayList CalX1{get;set;}
		ArrayList CalTemp{get;set;}
		ArrayList CalPres{get;set;}
		ArrayList ExpUncertainty{get;set;}
		ArrayList ExpUncX1{get;set;}
		ArrayList ExpUncT{get;set;}
		ArrayList ExpUncP{get;set;}
		ArrayList ExpStatus{get;set;}
		int nVar{get;set;}
		bool IsFromDataSetForm{get;set;}
		double t0VLEQuality{get;set;}
		ArrayList t1Herington{get;set;}
		ArrayList t2VanNess{get;set;}
		ArrayList t3Point{get;set;}
		ArrayList t4Infinite{get;set;}	
	}
}
