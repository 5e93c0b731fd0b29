namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Key to object store for databank bookkeeping (PureDatabankInfoObject,
	/// InteractionParameterDatabankInformationObject) and regression information (IpRegressHelpInfo).
	/// </summary>
	public interface ISundryDataManager
	{
		/// <summary>Returns null when no item has that key.</summary>
		IDatabaseObject GetItem(string key);
		/// <summary>Inserts or replaces the item under its own key.</summary>
		void UpdateItem(IDatabaseObject item);
		void DeleteItem(string key);
	}
}
