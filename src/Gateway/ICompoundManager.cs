using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Reads and writes the compounds of a database, their identifiers and identifier values.
	/// Not found sets the result to null; expected errors throw GatewayException.
	/// </summary>
	public interface ICompoundManager
	{
		IDatabase Database { get; }
		/// <summary>Sets null when no identifier has that name.</summary>
		void GetIdentifier(string identifierName, ref IIdentifier identifier);
		/// <summary>A SortedList: identifier Name to IIdentifier.</summary>
		void GetAllIdentifiers(out ICollection identifiers);
		void AddIdentifier(string name, string description, bool allowMultiples, ref IIdentifier identifier);
		void UpdateIdentifier(ref IIdentifier identifier, string name, string description, bool allowMultiples);
		/// <summary>Removes the identifier and all its values.</summary>
		void RemoveIdentifier(IIdentifier identifier);
		/// <summary>Creates a compound whose value under nameIdentifier (null: NAME) is name.</summary>
		void AddCompound(string name, IIdentifier nameIdentifier, ref ICompound compound);
		/// <summary>The compound holding identifierValue under identifier, or null.</summary>
		void GetCompound(string identifierValue, IIdentifier identifier, ref ICompound compound);
		void AddIdentifierValue(ICompound compound, IIdentifier identifier, string[] values, ref IIdentifierValue identifierValue);
		void UpdateIdentifierValue(ref IIdentifierValue identifierValue, string[] newValues);
		void RemoveIdentifierValue(IIdentifierValue identifierValue);
		/// <summary>
		/// Compounds (ICompound, named under resultIdentifier, null: NAME) whose value under
		/// identifier (null: NAME) matches searchText: matchMode 0 equal, 1 begins with, 2 contains,
		/// all without case; "" matches every compound. databanks (IDatabank) and compoundTypes
		/// (CompoundType) narrow the search when not null.
		/// </summary>
		void Find(IIdentifier identifier, int matchMode, string searchText, ICollection databanks, ICollection compoundTypes,
			IIdentifier resultIdentifier, out ICollection compounds);
		/// <summary>An ArrayList of the compounds (ICompound, by NAME) stored in the databank.</summary>
		void GetAllCompounds(IDatabank databank, ref ICollection compounds);
		/// <summary>The databanks (IDatabank) the compound is stored in.</summary>
		void GetCompoundDatabankList(ICompound compound, out ICollection databanks);
		/// <summary>Throws GatewayException when a value is already a NAME, ALIAS or CASRN; false otherwise.</summary>
		bool NameAliasCasrnAlreadyExists(ArrayList values);
		/// <summary>
		/// For each alias of idToIndex (alias to ordinal) found in this database, puts an
		/// IEngineCompound under its ordinal into indexToCompound and the database alias under the
		/// alias into aliasMapper; entries already there are kept.
		/// </summary>
		void OptimizedFind(Hashtable idToIndex, string databaseAlias, ref Hashtable indexToCompound, ref Hashtable aliasMapper,
			int optimizationLevel, int optimizationTolerance);
	}
}
