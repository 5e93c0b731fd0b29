/*
 * Describes one undo entry: its key, a separate ChangeKey, field, property and databank names,
 * compound links, change type, value and a bAdd flag.
 */
using System;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	public interface IApedUndoField
	{
		string Key{get;set;}
		string ChangeKey{get;set;}
		string Field{get;set;}
		string PropertyName{get;set;}
		string DatabankName{get;set;}
		object Compounds{get;set;}
		IApedCompound ApedCompound{get;set;}
		ApedPropertyChangeType Type{get;set;}
		Object Value{get;set;} 
		bool bAdd{get;set;}

	}
}
