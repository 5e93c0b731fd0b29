namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Number of compounds a property or parameter relates. The ei* names are the same values.
	/// </summary>
	public enum InteractionType
	{
		NONE = -1,
		Unary = 0,
		eiUnary = Unary,
		Binary = 1,
		eiBinary = Binary,
		Ternary = 2,
		eiTernary = Ternary,
		Pair = 3,
		eiPair = Pair,
		/// <summary>The row of an electrolyte pair ("CATION ANION").</summary>
		BinaryPairRow = 4
	}
}
