namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The unit rows the database hands out. Callers build UnitRowObject arrays and store the
	/// rows of GetAllUnitRows in them, so every row handed out is of this class.
	/// </summary>
	public class UnitRowObject : IUnitRow
	{
		private string myUnitRowName;
		private string myDefaultUOM;

		public UnitRowObject()
		{
		}

		internal UnitRowObject(string unitRowName, string defaultUOM)
		{
			myUnitRowName = unitRowName;
			myDefaultUOM = defaultUOM;
		}

		public string UnitRowName
		{
			get { return myUnitRowName; }
		}

		public string DefaultUOM
		{
			get { return myDefaultUOM; }
		}
	}
}
