/*
 * Holds one sigma profile record behind IApedSigmaProfile: key, name, alias and CASNum strings,
 * the integers iName, iAlias and iCASNum, a volume and surface, and the profile data as an untyped
 * object. Each property only stores and returns its value.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Description of the ApedSigmaProfile class.
	/// </summary>
	public class ApedSigmaProfile : IApedSigmaProfile
	{
		/// <summary>
		/// The strings start empty, so they read as "" rather than null before any setter runs.
		/// </summary>
		private string myKey = "";
		private string myName = "";
		private string myAlias = "";
		private string myCASNum = "";
		/// <summary>
		/// The integers and doubles start at zero, and SigmaProfile stays null until set, so
		/// callers that cast it must check it first.
		/// </summary>
		private int myiName;
		private int myiAlias;
		private int myiCASNum;
		private double myVolume;
		private double mySurface;
		private object mySigmaProfile;

		public ApedSigmaProfile()
		{
		}

		#region IApedSigmaProfile members
		public string Key
		{
			get
			{
				return this.myKey;
			}
			set
			{
				this.myKey = value;
			}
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

		public string Alias
		{
			get
			{
				return this.myAlias;
			}
			set
			{
				this.myAlias = value;
			}
		}

		public string CASNum
		{
			get
			{
				return this.myCASNum;
			}
			set
			{
				this.myCASNum = value;
			}
		}

		public int iName
		{
			get
			{
				return this.myiName;
			}
			set
			{
				this.myiName = value;
			}
		}

		public int iAlias
		{
			get
			{
				return this.myiAlias;
			}
			set
			{
				this.myiAlias = value;
			}
		}

		public int iCASNum
		{
			get
			{
				return this.myiCASNum;
			}
			set
			{
				this.myiCASNum = value;
			}
		}

		public double Volume
		{
			get
			{
				return this.myVolume;
			}
			set
			{
				this.myVolume = value;
			}
		}

		public double Surface
		{
			get
			{
				return this.mySurface;
			}
			set
			{
				this.mySurface = value;
			}
		}

		public object SigmaProfile
		{
			get
			{
				return this.mySigmaProfile;
			}
			set
			{
				this.mySigmaProfile = value;
			}
		}

		#endregion
	}
}
