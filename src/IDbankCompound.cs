/*
 * Describes a compound as found in a databank: names, databank name and link, molecular weight and
 * boiling point as doubles, CAS number, class, synonyms and the matched synonym.
 */
namespace BelneLia.APED.Controls
{
	public interface IDbankCompound
	{
		string			AspenName{get; set;}
		string			AspenAlias{get; set;}
		string			DatabankName{get; set;}
		IDatabank		DatabankInterface{get; set;}
		double			MolecularWeight{get; set;}
		double			BoilingPoint{get; set;}
		string			CASnumber{get; set;}
		string			CompoundClass{get; set;}
		object			Synonyms{get;set;}
		string			MatchedSynonym{get; set;}
		ICompoundObject	CompoundObjectOfId{get; set;}

		BelneLia.APED.Controls.ICompound Compound{get;set;}

		/// <summary>
		/// Follows the try pattern: it returns a bool and hands the result back through out.
		/// </summary>
		bool GetCompoundProperty(string propertyName, out IDatabaseObject resultObject);
	}
}
