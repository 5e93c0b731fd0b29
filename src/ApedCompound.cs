/*
 * Carries one compound's data as settable fields behind IApedCompound: a name, a Compounds
 * reference plus two ICompound references, four name strings, an identifier, a charge, and a
 * compound and interaction type. Nothing is derived, and every getter returns what the last setter
 * stored.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedCompound class.
	/// </summary>
	public class ApedCompound : IApedCompound
	{
		private string myName = "";
		/// <summary>
		/// Compounds, Compound1, Compound2 and the identifier stay null until set, so readers must
		/// check them before dereferencing.
		/// </summary>
		private ICompound myCompounds;
		private ICompound myCompound1;
		private ICompound myCompound2;
		private IIdentifier myIdentifier;
		private int myCharge = 0;
		/// <summary>
		/// There are four name slots but only two ICompound fields, and this class never ties the
		/// names to the references.
		/// </summary>
		private string myCompound1Name = "";
		private string myCompound2Name = "";
		private string myCompound3Name = "";
		private string myCompound4Name = "";
		private ApedCompoundType myCompoundType;
		private ApedInteractionType myInteractionType;

		/// <summary>
		/// Sets both enums to Unknown explicitly, so a fresh compound reports Unknown rather than
		/// the enum's zero-valued default.
		/// </summary>
		public ApedCompound()
		{
			this.myCompoundType = ApedCompoundType.Unknown;
			this.myInteractionType = ApedInteractionType.Unknown;
		}

		public string Name
		{
			get
			{
				return this.myName;
			}
			set
			{
				this.myName = value;
			}
		}

		public ICompound Compounds
		{
			get 
			{
				return this.myCompounds;
			}
			set
			{
				this.myCompounds = value;
			}
		}

		public ICompound Compound1
		{
			get 
			{
				return this.myCompound1;
			}
			set
			{
				this.myCompound1 = value;
			}
		}

		public ICompound Compound2
		{
			get 
			{
				return this.myCompound2;
			}
			set
			{
				this.myCompound2 = value;
			}
		}

		public string Compound1Name
		{
			get
			{
				return this.myCompound1Name;
			}
			set
			{
				this.myCompound1Name = value;
			}
		}

		public string Compound2Name
		{
			get
			{
				return this.myCompound2Name;
			}
			set
			{
				this.myCompound2Name = value;
			}
		}

		public string Compound3Name
		{
			get
			{
				return this.myCompound3Name;
			}
			set
			{
				this.myCompound3Name = value;
			}
		}

		public string Compound4Name
		{
			get
			{
				return this.myCompound4Name;
			}
			set
			{
				this.myCompound4Name = value;
			}
		}

		public IIdentifier Identifier 
		{
			get
			{
				return this.myIdentifier;
			}
			set
			{
				this.myIdentifier = value;
			}
		}

		public ApedCompoundType CompoundType 
		{
			get
			{
				return this.myCompoundType;
			}
			set
			{
				this.myCompoundType = value;
			}
		}

		public ApedInteractionType InteractionType
		{
			get
			{
				return this.myInteractionType;
			}
			set
			{
				this.myInteractionType = value;
			}
		}

		public int Charge
		{
			get
			{
				return this.myCharge;
			}
			set
			{
				this.myCharge = value;
			}
		}
	}
}
