namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Base class of the data layer's databases.
	/// </summary>
	public abstract class Database
	{
		/// <summary>Removes a databank and everything stored in it.</summary>
		public abstract void DeleteDatabank(IDatabank databank);
	}
}
