/*
 * Holds one citation as ten strings, all set by the internal constructor; the setters are private,
 * so code outside this class can only read the fields.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A citation as read from the database.
	/// </summary>
	internal sealed class CitationObject : ICitation
	{
		/// <summary>
		/// Each argument is stored as passed, so null or empty fields stay that way, and only code
		/// in this assembly can create one.
		/// </summary>
		internal CitationObject(string name, string title, string authors, string journal, string volume, string book,
			string publisher, string pages, string date, string notes)
		{
			Name = name;
			Title = title;
			Authors = authors;
			Journal = journal;
			Volume = volume;
			Book = book;
			Publisher = publisher;
			Pages = pages;
			Date = date;
			Notes = notes;
		}

		public string Name { get; private set; }
		public string Title { get; private set; }
		public string Authors { get; private set; }
		public string Journal { get; private set; }
		public string Volume { get; private set; }
		public string Book { get; private set; }
		public string Publisher { get; private set; }
		public string Pages { get; private set; }
		public string Date { get; private set; }
		public string Notes { get; private set; }
	}
}
