namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A compound found for a simulation engine by ICompoundManager.OptimizedFind.
	/// </summary>
	public interface IEngineCompound
	{
		int CompoundIndex { get; }
		string CompoundName { get; }
		string CompoundAlias { get; }
	}
}
