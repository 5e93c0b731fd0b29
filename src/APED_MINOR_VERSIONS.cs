namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Database schema release numbers (IDatabase.Version).
	/// </summary>
	public enum APED_MINOR_VERSIONS
	{
		VERSION_38 = 38
	}
}
