using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Collects the properties that hold values in the given databanks, through the property
	/// managers of their databases.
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
				ISupportsProperties supportsProperties = databank.Database as ISupportsProperties;
				if (supportsProperties == null) continue;
				ICollection list;
				supportsProperties.PropertyManager.GetAllProperties(databank, true, out list);
				if (list == null) continue;
				foreach (IProperty property in list)
					if (!properties.ContainsKey(property.Name)) properties.Add(property.Name, property);
			}
		}
	}
}
