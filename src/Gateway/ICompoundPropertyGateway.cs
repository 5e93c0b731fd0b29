using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The compound properties that identify compounds (the identifiers) in the databases of a
	/// set of databanks.
	/// </summary>
	public interface ICompoundPropertyGateway
	{
		IDatabankCollection Databanks { set; }
		/// <summary>A SortedList: identifier Name to IIdentifier.</summary>
		void GetProperties(out SortedList properties);
	}
}
