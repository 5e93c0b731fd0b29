namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A databank of a database; its name is unique in the database, compared without case.
	/// </summary>
	public interface IDatabank
	{
		string Name { get; }
		/// <summary>May be null.</summary>
		string Description { get; }
		IDatabase Database { get; }
		void UpdateDatabankDescription(string description, out bool updated);
	}
}
