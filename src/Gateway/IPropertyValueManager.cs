using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Reads and writes property values. Input filters are collections of IDatabank, ICompound
	/// and IProperty, null meaning no filter; outputs hold distinct objects.
	/// </summary>
	public interface IPropertyValueManager
	{
		IDatabase Database { get; }
		void GetAllUnaryPropertyValues(ICollection databanks, ICollection compounds, ICollection properties,
			ref ICollection outDatabanks, ref ICollection outCompounds, ref ICollection outProperties, ref ICollection outValues);
		/// <summary>Values of one compound, given by its value under an identifier, in one databank.</summary>
		void GetAllUnaryPropertyValues(IDatabank databank, string compoundValue, string identifierName, ref ICollection values);
		void GetAllBinaryPropertyValues(ICollection databanks, ICollection compounds1, ICollection compounds2, ICollection properties,
			IIdentifier identifier, out ICollection outDatabanks, out ICollection outCompounds1, out ICollection outCompounds2,
			out ICollection outProperties, bool includeValues, out ICollection outValues);
		void GetAllPairPropertyValues(ICollection databanks, ICollection compounds1, ICollection compounds2, IIdentifier identifier,
			ICollection properties, ref ICollection outDatabanks, ref ICollection outCompounds1, ref ICollection outCompounds2,
			ref ICollection outProperties, bool includeValues, ref ICollection outValues);
		void GetAllGlobalPropertyValues(ICompound compound, int speedups, out string molStructure, out ICollection identifierValues,
			out ICollection propertyValues);
		/// <summary>A null databank stores a global value.</summary>
		void AddPropertyValue(IDatabank databank, ICompound compound, IProperty property, object values, string uncertainty,
			string uncertaintySource, string dataSourceType, ICitation citation, string notes, ref IPropertyValue propertyValue);
		void UpdatePropertyValue(ref IPropertyValue propertyValue, bool updateAttributes, object values, string uncertainty,
			string uncertaintySource, string dataSourceType, ICitation citation, string notes);
		void RemovePropertyValue(IPropertyValue propertyValue);
		void AddBinaryPropertyValue(IDatabank databank, string compoundI, string compoundJ, string identifierName, string propertyName,
			object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation, string notes,
			ref IPropertyValue propertyValue);
		/// <summary>
		/// The value of a binary parameter stored for compounds i and j (named under identifierName,
		/// null: NAME) in the databank; null when none is stored or a name is unknown.
		/// </summary>
		void GetBinaryParameterValues(IDatabank databank, string compoundI, string compoundJ, string identifierName, string parameterName,
			out IInteractionParameterValueObject values);
		void UpdateBinaryPropertyValue(IDatabank databank, string compoundI, string compoundJ, string identifierName, string propertyName,
			bool updateAttributes, object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation,
			string notes, ref IPropertyValue propertyValue);
		/// <summary>Each member is (type, alias): a compound is (name, ""), a pair row "CATION ANION" is ("CATION", "ANION").</summary>
		void AddPairPropertyValue(IDatabank databank, string type1, string alias1, string type2, string alias2, string identifierName,
			string propertyName, object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation,
			string notes, ref IPropertyValue propertyValue);
		void UpdatePairPropertyValue(IDatabank databank, string type1, string alias1, string type2, string alias2, string identifierName,
			string propertyName, bool updateAttributes, object values, string uncertainty, string uncertaintySource, string dataSourceType,
			ICitation citation, string notes, ref IPropertyValue propertyValue);
		bool CheckDatabankHasPurePropertyValues(IDatabank databank);
		bool CheckDatabankHasPropertyValues(IProperty property, IDatabank databank);
	}
}
