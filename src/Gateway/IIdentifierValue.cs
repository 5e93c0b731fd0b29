namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The values one compound holds under one identifier.
	/// </summary>
	public interface IIdentifierValue
	{
		IIdentifier Identifier { get; }
		/// <summary>One element unless the identifier allows multiples.</summary>
		string[] ValueList { get; }
	}
}
