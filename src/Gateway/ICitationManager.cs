using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Reads and writes the database-wide citation list.
	/// </summary>
	public interface ICitationManager
	{
		/// <summary>Returns a SortedList keyed by citation Name, values ICitation.</summary>
		void GetAllCitations(ref SortedList citations);
		void AddCitation(string name, string title, string pages, string journal, string date, string book, string volume,
			string publisher, string notes, string authors, ref ICitation citation);
		void UpdateCitation(ref ICitation citation, string name, string title, string pages, string journal, string date,
			string book, string volume, string publisher, string notes, string authors);
	}
}
