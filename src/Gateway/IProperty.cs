namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Definition of a property (unary) or of an interaction parameter (binary, ternary, pair).
	/// Name is unique in the database, compared without case.
	/// </summary>
	public interface IProperty
	{
		string Name { get; }
		string Description { get; }
		/// <summary>True for a compound-level property whose values belong to no databank.</summary>
		bool IsGlobal { get; }
		PropertyDataType DataType { get; }
		InteractionType InteractionType { get; }
		CompoundType CompoundType { get; }
		/// <summary>1 for a scalar, more for a vector.</summary>
		int ElementCount { get; }
		/// <summary>One label per element; may be null.</summary>
		string[] LabelList { get; }
		int[] SymmetryList { get; }
		/// <summary>One unit row per element; elements may be null.</summary>
		IUnitRow[] UnitsTypeList { get; }
		/// <summary>True for a user-defined property, false for a system one.</summary>
		bool Status { get; }
	}
}
