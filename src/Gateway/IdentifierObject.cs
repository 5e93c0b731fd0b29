/*
 * Holds one identifier row as values fixed at construction, showing its name, description and
 * multiples flag publicly while the row id stays internal to the data layer.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// An identifier row of a database.
	/// </summary>
	internal sealed class IdentifierObject : IIdentifier
	{
		private long myId;
		private string myName;
		private string myDescription;
		private bool myAllowMultiples;

		/// <summary>
		/// Stores each argument as given, with no checks, so a null name or description passes
		/// through unchanged.
		/// </summary>
		internal IdentifierObject(long id, string name, string description, bool allowMultiples)
		{
			myId = id;
			myName = name;
			myDescription = description;
			myAllowMultiples = allowMultiples;
		}

		/// <summary>Row id in the Identifier table.</summary>
		internal long Id
		{
			get { return myId; }
		}

		public string Name
		{
			get { return myName; }
		}

		public string Description
		{
			get { return myDescription; }
		}

		public bool AllowMultiples
		{
			get { return myAllowMultiples; }
		}
	}
}
