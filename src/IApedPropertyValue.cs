/*
 * Holds a property value with its context: the property, compound, databank and element count,
 * then object-typed value, uncertainty, source, citation, note and history fields. Most of these
 * fields have a matching ApedChangeType member; bOldPropertyValue and bRegressionInfo have no
 * matching field here.
 */
using System;
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IApedPropertyValue
	{
		string Name{get;set;}
		System.Object PropertyValue{get;set;}
		IApedProperty ApedProperty{get;set;}
		System.Object Compounds{get;set;}
		IApedCompound ApedCompound{get;set;}
		IDatabank Databank{get;set;}
		int ElementCount{get;set;}
		Object Value{get;set;}
		Object Uncertainty{get;set;}
		Object UncertaintySource{get;set;}
		Object DataSourceType{get;set;}
		Object Citation{get;set;}
		/// <summary>
		/// CitationList sits beside the object-typed Citation, and nothing here ties the two
		/// together.
		/// </summary>
		ArrayList CitationList{get;set;}
		Object Note{get;set;}
		Object History{get;set;}
		IpHelpInfoObject IpobjHelpInfo{get;set;}
		ApedChangeType bPropertyValue{get;set;}
		ApedChangeType bOldPropertyValue{get;set;}
		ApedChangeType bValue{get;set;}
		ApedChangeType	bUncertainty{get;set;}
		ApedChangeType	bUncertaintySource{get;set;}
		ApedChangeType bDataSourceType{get;set;}
		ApedChangeType bCitation{get;set;}
		ApedChangeType bNote{get;set;}
		ApedChangeType bHistory{get;set;}
		ApedChangeType bRegressionInfo{get;set;}
		bool bIdentifier{get;set;}
		bool bGlobal{get;set;}
	}
}
