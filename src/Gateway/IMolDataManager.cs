namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Stores the molecular structure (an MDL molfile string) of a compound named by its value
	/// under an identifier ("NAME" or "ALIAS").
	/// </summary>
	public interface IMolDataManager
	{
		void AddStructureByName(string compoundValue, string identifierName, string molStructure, int format);
		void DeleteStructureByName(string compoundValue, string identifierName, int format);
	}
}
