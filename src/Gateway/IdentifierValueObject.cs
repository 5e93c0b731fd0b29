namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The values of one compound under one identifier, as stored.
	/// </summary>
	internal sealed class IdentifierValueObject : IIdentifierValue
	{
		private long myCompoundId;
		private IIdentifier myIdentifier;
		private string[] myValueList;

		internal IdentifierValueObject(long compoundId, IIdentifier identifier, string[] valueList)
		{
			myCompoundId = compoundId;
			myIdentifier = identifier;
			myValueList = valueList;
		}

		/// <summary>The compound the values belong to.</summary>
		internal long CompoundId
		{
			get { return myCompoundId; }
		}

		public IIdentifier Identifier
		{
			get { return myIdentifier; }
		}

		public string[] ValueList
		{
			get { return myValueList; }
		}
	}
}
