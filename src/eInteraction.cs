namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Interaction kinds of a property, with the values of the data layer's InteractionType.
	/// </summary>
	public enum eInteraction
	{
		PURE = InteractionType.eiUnary,
		BINARY = InteractionType.eiBinary,
		TERNARY = InteractionType.eiTernary,
		PAIR = InteractionType.eiPair
	}
}
