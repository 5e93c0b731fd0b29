using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The properties that hold values in a set of databanks.
	/// </summary>
	public interface ICompoundPropertyGateway
	{
		IDatabankCollection Databanks { set; }
		/// <summary>A SortedList: property Name to IProperty.</summary>
		void GetProperties(out SortedList properties);
	}
}
