namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The kind of server a database lives on. The four names are one and the same SQL Server.
	/// </summary>
	public enum DatabaseProviderType
	{
		SqlServer = 0,
		SQLServer = SqlServer,
		DatabaseProviderSqlServer = SqlServer,
		Microsoft_SQLServer = SqlServer
	}
}
