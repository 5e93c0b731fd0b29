using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// An APED database: its registration (alias, server, login), its versions and its databanks.
	/// </summary>
	public partial interface IDatabase
	{
		/// <summary>Display and registration name; the key of the database everywhere.</summary>
		string Alias { get; }
		/// <summary>The server name exactly as given to Connect or CreateNew.</summary>
		string DataSource { get; }
		/// <summary>The login used to connect; empty for Windows authentication.</summary>
		string UserName { get; }
		string Description { get; }
		/// <summary>Schema release number; 0 for a database without APED schema.</summary>
		int Version { get; }
		/// <summary>Product-year version of the content (2006 has no reactions).</summary>
		int DatabaseVersion { get; }
		/// <summary>
		/// Opens the database databaseName (null: alias) on server dataSource. False when it cannot
		/// be opened; GatewayException when the login fails.
		/// </summary>
		bool Connect(string alias, string dataSource, string userName, string password, string databaseName);
		void EnumerateDatabanks(out IDatabankCollection databanks);
		/// <summary>Databanks (IDatabank) by the data they hold; a databank holding nothing counts as pure.</summary>
		void GetDbanksByContentDataTypes(out ICollection pure, out ICollection binary, out ICollection ternary,
			out ICollection pair, out ICollection reaction);
		/// <summary>True when the description was stored.</summary>
		bool UpdateDatabaseDescription(string description);
	}
}
