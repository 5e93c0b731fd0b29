namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A literature reference; Name is its unique key in the database.
	/// </summary>
	public interface ICitation
	{
		string Name { get; }
		string Title { get; }
		string Authors { get; }
		string Journal { get; }
		string Volume { get; }
		string Book { get; }
		string Publisher { get; }
		string Pages { get; }
		string Date { get; }
		string Notes { get; }
	}
}
