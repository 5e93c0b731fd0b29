using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// One stored value of a property: unary (one compound in a databank), global (one compound,
	/// no databank), binary (compounds i and j) or pair (two members, each a compound or a
	/// cation-anion pair).
	/// </summary>
	public interface IPropertyValue
	{
		/// <summary>double[] for numeric values, string[] for text values.</summary>
		object Value { get; }
		IProperty Property { get; }
		/// <summary>The compound; for binary and pair values Compound1Name is i and Compound2Name is j.</summary>
		ICompound Compound { get; }
		/// <summary>Null for global values.</summary>
		IDatabank Databank { get; }
		string Uncertainty { get; }
		string UncertaintySource { get; }
		string DataSourceType { get; }
		string Notes { get; }
		string History { get; }
		ICitation Citation { get; }
		/// <summary>ICitation elements; null when the value has no citation.</summary>
		ArrayList CitationList { get; }
	}
}
