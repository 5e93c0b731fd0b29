using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A list of databanks.
	/// </summary>
	public interface IDatabankCollection : ICollection
	{
		IDatabank this[int index] { get; }
		/// <summary>The databank with that name (without case), or null.</summary>
		IDatabank this[string name] { get; }
		void Add(IDatabank databank);
		void Remove(IDatabank databank);
		void Clear();
	}
}
