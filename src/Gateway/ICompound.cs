namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A compound as seen through one identifier.
	/// </summary>
	public interface ICompound
	{
		/// <summary>The compound's value under Identifier (e.g. its NAME).</summary>
		string Compound1Name { get; }
		/// <summary>The second name: the ALIAS of a compound, the j-component of a binary row.</summary>
		string Compound2Name { get; }
		CompoundType CompoundType { get; }
		/// <summary>The compound index in its database; 0 for a compound not stored there.</summary>
		int Id { get; }
		/// <summary>The identifier Compound1Name is expressed in.</summary>
		IIdentifier Identifier { get; }
	}
}
