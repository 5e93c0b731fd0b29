using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Collects the compound properties by which compounds are identified (the identifiers:
	/// NAME, ALIAS, CASRN ...) of the databases of the given databanks.
	/// </summary>
	public class CompoundPropertyGateway : ICompoundPropertyGateway
	{
		private IDatabankCollection myDatabanks;

		public IDatabankCollection Databanks
		{
			set { myDatabanks = value; }
		}

		public void GetProperties(out SortedList properties)
		{
			properties = new SortedList();
			if (myDatabanks == null) return;
			foreach (IDatabank databank in myDatabanks)
			{
				ISupportsCompounds supportsCompounds = databank.Database as ISupportsCompounds;
				if (supportsCompounds == null) continue;
				ICollection identifiers;
				supportsCompounds.CompoundManager.GetAllIdentifiers(out identifiers);
				if (identifiers == null) continue;
				foreach (DictionaryEntry entry in (IDictionary)identifiers)
					if (!properties.ContainsKey(entry.Key)) properties.Add(entry.Key, entry.Value);
			}
		}
	}
}
