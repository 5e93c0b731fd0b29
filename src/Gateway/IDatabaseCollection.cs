using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A set of databases (IDatabase), enumerated in the order they were added.
	/// </summary>
	public interface IDatabaseCollection : IEnumerable
	{
	}
}
