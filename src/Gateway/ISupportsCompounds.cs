namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the ICompoundManager.
	/// </summary>
	public interface ISupportsCompounds
	{
		ICompoundManager CompoundManager { get; }
	}
}
