namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A compound found in, or added to, a database.
	/// </summary>
	public interface IFoundCompounds
	{
	}
}
