namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A compound: up to four names, the identifier the first is expressed in, its type and the
	/// interaction it takes part in.
	/// </summary>
	public class CompoundObject : ICompound, ICompoundObject, IFoundCompounds, IEngineCompound
	{
		private int myId;
		private string myCompound1Name;
		private string myCompound2Name;
		private string myCompound3Name;
		private string myCompound4Name;
		private IIdentifier myIdentifier;
		private CompoundType myCompoundType;
		private InteractionType myInteractionType;

		/// <summary>A compound stored under index id.</summary>
		/// <param name="flag">Not used by this data layer (false at every call).</param>
		public CompoundObject(int id, string compound1Name, string compound2Name, string compound3Name, string compound4Name,
			IIdentifier identifier, CompoundType compoundType, InteractionType interactionType, bool flag)
		{
			myId = id;
			myCompound1Name = compound1Name;
			myCompound2Name = compound2Name;
			myCompound3Name = compound3Name;
			myCompound4Name = compound4Name;
			myIdentifier = identifier;
			myCompoundType = compoundType;
			myInteractionType = interactionType;
		}

		/// <summary>A compound not stored in a database (Id 0), e.g. an electrolyte pair row.</summary>
		/// <param name="flag">Not used by this data layer (false at every call).</param>
		public CompoundObject(string compound1Name, string compound2Name, string compound3Name, string compound4Name,
			IIdentifier identifier, CompoundType compoundType, InteractionType interactionType, bool flag)
			: this(0, compound1Name, compound2Name, compound3Name, compound4Name, identifier, compoundType, interactionType, flag)
		{
		}

		public int Id
		{
			get { return myId; }
		}

		public string Compound1Name
		{
			get { return myCompound1Name; }
		}

		public string Compound2Name
		{
			get { return myCompound2Name; }
		}

		public string Compound3Name
		{
			get { return myCompound3Name; }
		}

		public string Compound4Name
		{
			get { return myCompound4Name; }
		}

		public IIdentifier Identifier
		{
			get { return myIdentifier; }
		}

		public CompoundType CompoundType
		{
			get { return myCompoundType; }
		}

		public InteractionType InteractionType
		{
			get { return myInteractionType; }
		}

		int IEngineCompound.CompoundIndex
		{
			get { return myId; }
		}

		string IEngineCompound.CompoundName
		{
			get { return myCompound1Name; }
		}

		string IEngineCompound.CompoundAlias
		{
			get { return myCompound2Name; }
		}
	}
}
