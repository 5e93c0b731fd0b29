/*
 * Provides IApedValidate's checks and copy steps for moving databanks, compounds, properties and
 * identifiers into a target database. Each validate method sets every out collection to null. The
 * three add methods set their out target object to null. The two clone methods return without
 * touching their ref arguments or reading their collections.
 */
using System.Collections;


namespace BelneLia.APED.Controls
{
	public class ApedValidate : IApedValidate
	{
		#region Constructors and Destructors
		public ApedValidate()
		{
		}
		#endregion


		/// <summary>
		/// All six out collections come back null whatever the source databank and target database
		/// are, so callers cannot tell matched from unmatched items.
		/// </summary>
		public void ValidateDatabank(IDatabank sourceDatabank, IDatabase targetDatabase, out ICollection sourceIdentifiers, out ICollection targetIdentifiers, out ICollection sourceCompounds, out ICollection targetCompounds, out ICollection sourceProperties, out ICollection targetProperties)
		{
			sourceIdentifiers = null;
			targetIdentifiers = null;
			sourceCompounds = null;
			targetCompounds = null;
			sourceProperties = null;
			targetProperties = null;
		}

		/// <summary>
		/// Same result with four out collections; the selected compounds are not read.
		/// </summary>
		public void ValidateCompounds(ICollection selectedSourceCompounds, IDatabase targetDatabase, out ICollection sourceIdentifiers, out ICollection targetIdentifiers, out ICollection sourceCompounds, out ICollection targetCompounds)
		{
			sourceIdentifiers = null;
			targetIdentifiers = null;
			sourceCompounds = null;
			targetCompounds = null;
		}

		public void ValidateProperties(ICollection selectedSourceProperties, IDatabase targetDatabase, out ICollection sourceProperties, out ICollection targetProperties)
		{
			sourceProperties = null;
			targetProperties = null;
		}

		/// <summary>
		/// The add methods create nothing: the target identifier, compound or property always comes
		/// back null, and targetDatabase keeps the reference the caller passed in.
		/// </summary>
		public void AddIdentifier(IIdentifier sourceIdentifier, string targetIdentifierName, ref IDatabase targetDatabase, out IIdentifier targetIdentifier)
		{
			targetIdentifier = null;
		}

		public void AddCompound1(IFoundCompounds sourceCompound, string targetCompoundName, string targetCompoundAlias, ref IDatabase targetDatabase, out IFoundCompounds targetCompound)
		{
			targetCompound = null;
		}

		public void AddProperty(IProperty sourceProperty, string targetPropertyName, string targetPropertyDescription, ref IDatabase targetDatabase, out IProperty targetProperty)
		{
			targetProperty = null;
		}

		/// <summary>
		/// The ref databank and database keep whatever the caller passed, and none of the six
		/// collections is read.
		/// </summary>
		public void CloneDatabank1(IDatabank sourceDatabank, ref IDatabank targetDatabank, ref IDatabase targetDatabase, ICollection sourceIdentifiers, ICollection targetIdentifiers, ICollection sourceCompounds, ICollection targetCompounds, ICollection sourceProperties, ICollection targetProperties)
		{
		}

		public void CloneCompound1(IFoundCompounds sourceCompound, ref IFoundCompounds targetCompound, ref IDatabank targetDatabank, ref IDatabase targetDatabase, IDatabank sourceDatabank, ICollection selectedSourceProperties, ICollection sourceProperties, ICollection targetProperties)
		{
		}
	}
}
