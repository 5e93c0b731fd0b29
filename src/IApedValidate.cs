/*
 * Lays out the steps for copying data from a source into a target database. The Validate methods
 * fill paired source and target collections of identifiers, compounds and properties through out
 * parameters. The Add methods create one target item under a given name. The Clone methods take
 * paired collections shaped like the Validate outputs as their inputs.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IApedValidate
	{
		/// <summary>
		/// Only ValidateDatabank returns all three pairs; ValidateCompounds returns identifiers and
		/// compounds, and ValidateProperties returns properties only.
		/// </summary>
		void ValidateDatabank(IDatabank sourceDatabank, IDatabase targetDatabase, out ICollection sourceIdentifiers, out ICollection targetIdentifiers, out ICollection sourceCompounds, out ICollection targetCompounds, out ICollection sourceProperties, out ICollection targetProperties);
		void ValidateCompounds(ICollection selectedSourceCompounds, IDatabase targetDatabase, out ICollection sourceIdentifiers, out ICollection targetIdentifiers, out ICollection sourceCompounds, out ICollection targetCompounds);
		void ValidateProperties(ICollection selectedSourceProperties, IDatabase targetDatabase, out ICollection sourceProperties, out ICollection targetProperties);
		/// <summary>
		/// Each Add method takes the target database by ref and returns the new item through out,
		/// so the call may replace the caller's database reference.
		/// </summary>
		void AddIdentifier(IIdentifier sourceIdentifier, string targetIdentifierName, ref IDatabase targetDatabase, out IIdentifier targetIdentifier);
		void AddCompound1(IFoundCompounds sourceCompound, string targetCompoundName, string targetCompoundAlias, ref IDatabase targetDatabase, out IFoundCompounds targetCompound);
		void AddProperty(IProperty sourceProperty, string targetPropertyName, string targetPropertyDescription, ref IDatabase targetDatabase, out IProperty targetProperty);
		/// <summary>
		/// The target databank and database are both ref parameters, and the eight collections are
		/// passed in as inputs.
		/// </summary>
		void CloneDatabank1(IDatabank sourceDatabank, ref IDatabank targetDatabank, ref IDatabase targetDatabase, ICollection sourceIdentifiers, ICollection targetIdentifiers, ICollection sourceCompounds, ICollection targetCompounds, ICollection sourceProperties, ICollection targetProperties);
		/// <summary>
		/// Takes the selected source properties as well as the paired property collections, plus
		/// the source databank.
		/// </summary>
		void CloneCompound1(IFoundCompounds sourceCompound, ref IFoundCompounds targetCompound, ref IDatabank targetDatabank, ref IDatabase targetDatabase, IDatabank sourceDatabank, ICollection selectedSourceProperties, ICollection sourceProperties, ICollection targetProperties);
	}
}
