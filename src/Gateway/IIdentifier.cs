namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A kind of compound identifier (NAME, ALIAS, CASRN or user-defined); Name is unique without case.
	/// </summary>
	public interface IIdentifier
	{
		string Name { get; }
		string Description { get; }
		/// <summary>True when a compound may hold several values of it.</summary>
		bool AllowMultiples { get; }
	}
}
