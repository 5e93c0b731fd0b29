/*
 * Describes a property definition: name, description, data, interaction and compound types,
 * element count, and object-typed symmetry, label and units lists. Several ApedChangeType members
 * named after those parts record what changed, alongside OldName and slots for old, new and all
 * values.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace BelneLia.APED.Controls
{
	public interface IApedProperty
	{
		string Name{get;set;}
		object Property{get;set;}
		string Description{get;set;}
		ApedDataType DataType{get;set;}
 		string Status{get;set;}
		ApedInteractionType InteractionType{get;set;}
		ApedCompoundType CompoundType{get;set;}
		int ElementCount{get;set;}
		object SymmetryList{get;set;}
		object LabelList{get;set;}
		object UnitsTypeList{get;set;}
		ApedChangeType bProperty{get;set;}
		ApedChangeType bOldProperty{get;set;}
		ApedChangeType bName{get;set;}
		ApedChangeType bDescription{get;set;}
		ApedChangeType bLabelList{get;set;}
		ApedChangeType bUnitsTypeList{get;set;}
		ApedChangeType bValue{get;set;}
		string OldName{get;set;}
		bool bIdentifier{get;set;}
		bool bGlobal{get;set;}
		object OldValues{get;set;}
		object NewValues{get;set;}
		object AllValues{get;set;}
	}
}
