using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Reads and writes the property and parameter definitions of a database, their unit rows
	/// and the acceptable values (enumerations) of global text properties.
	/// </summary>
	public interface IPropertyManager
	{
		IDatabase Database { get; }
		/// <summary>
		/// Every definition; with a databank and retrieve true, only those having values there.
		/// </summary>
		void GetAllProperties(IDatabank databank, bool retrieve, out ICollection properties);
		/// <summary>Sets null when no property has that name.</summary>
		void GetProperty(string name, out IProperty property);
		void GetAllUnitRows(out ICollection unitRows);
		/// <summary>Returns an ArrayList of string; null when the property has no acceptable values (free text).</summary>
		void GetPropertyEnumerations(string propertyName, ref ICollection values);
		void UpdatePropertyEnumerations(IProperty property, ICollection values);
		void AddProperty(string name, string description, bool isGlobal, PropertyDataType dataType, InteractionType interactionType,
			CompoundType compoundType, int elementCount, int[] symmetry, string[] labels, IUnitRow[] units, bool userDefined, ref IProperty property);
		void UpdateProperty(ref IProperty property, string name, string description, bool isGlobal, PropertyDataType dataType,
			InteractionType interactionType, CompoundType compoundType, int elementCount, int[] symmetry, string[] labels, IUnitRow[] units);
		/// <summary>Removes the definition and all its values.</summary>
		void RemoveProperty(IProperty property);
	}
}
