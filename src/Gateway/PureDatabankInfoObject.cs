namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Sundry-data entry kept for each databank holding pure property values, stored under
	/// GetSundryDataTableEntryName(databank name).
	/// </summary>
	public class PureDatabankInfoObject : IDatabaseObject
	{
		private const string EntryPrefix = "PureDatabankInfo:";
		private string myDatabankName;

		public PureDatabankInfoObject(string databankName)
		{
			myDatabankName = databankName;
		}

		/// <summary>The sundry-data key of a databank's entry.</summary>
		public static string GetSundryDataTableEntryName(string databankName)
		{
			return EntryPrefix + databankName;
		}

		internal string DatabankName
		{
			get { return myDatabankName; }
		}

		public string DatabankType { get; set; }
		public string DisplayNameMM { get; set; }
		public string Password { get; set; }
		public string Product { get; set; }
		public string PromptMM { get; set; }
	}
}
