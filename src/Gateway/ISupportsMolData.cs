namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the IMolDataManager.
	/// </summary>
	public interface ISupportsMolData
	{
		IMolDataManager MolDataManager { get; }
	}
}
