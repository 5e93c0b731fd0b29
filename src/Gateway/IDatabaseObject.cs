namespace BelneLia.APED.Controls
{
	/// <summary>
	/// An item of the database's sundry data store.
	/// </summary>
	public interface IDatabaseObject
	{
	}
}
