
/*
 * Gives the IApedDatabaseObject view of a database's identity and its change flags. Every string
 * getter returns null and every object getter returns null. The three change flags always read
 * false. Each setter discards its value, so a caller that writes UserPassword, Database,
 * ApedDatabase or a flag and reads it back gets null or false.
 */
namespace BelneLia.APED.Controls
{
	public class ApedDatabaseObject : IApedDatabaseObject
	{
		#region Constructors and Destructors
		public ApedDatabaseObject()
		{
		}
		#endregion

		#region Access methods for IApedDatabase
		public string DatabaseName
		{
			get
			{
				return null;
			}
		}

		public string DatabaseAlias
		{
			get
			{
				return null;
			}
		}

		public string DatabaseType
		{
			get
			{
				return null;
			}
		}
		
		public string UserName
		{
			get
			{
				return null;
			}
		}

		public string UserPassword
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ServerName
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region Access methods for IDatabaseObject properties.
		public IDatabase Database
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public IApedDatabase ApedDatabase
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Writes to this flag are dropped, so it cannot carry a "databanks changed" signal between
		/// callers; the same holds for the two flags below.
		/// </summary>
		public bool bDatabanksChanged
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public bool bCompoundsChanged
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public bool bDatabaseChanged
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		#endregion
	}
}
