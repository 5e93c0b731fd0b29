/*
 * Records one property change: a string key, property and databank names, links to the property
 * and compound, the value, a GUI object, and two enum-typed change kinds.
 */
using System;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IApedPropertyChange
	{
		string Key{get;set;}
		string PropertyName{get;set;}
		string DatabankName{get;set;}
		object Compounds{get;set;}
		IApedProperty ApedProperty{get;set;}
		IApedCompound ApedCompound{get;set;}
		Object Value{get;set;}
		object GUIProperty{get;set;}
		ApedPropertyChangeType Type{get;set;}
		ApedChangeType ChangeType{get;set;}
		object AttributeList{get;set;}

	}
}
