using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using SqlServerStandIn;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// SMO helpers of the wizards: linking to a server, login and database rights, database lists,
	/// instance and version names, and the message shown when linking fails. Every method reports
	/// failure through its returned text ("" means success) and does not throw.
	/// </summary>
	public class APEDSMOGlobal
	{
		/// <summary>Server role levels, as CheckLogin returns them.</summary>
		public const int LEVEL_SYSADMIN = 0, LEVEL_DBCREATOR = 1, LEVEL_PUBLIC = 3;

		/// <summary>Bits of GetDatabaseRole's rolesBitmap, in the order of the fixed database roles.</summary>
		private static readonly string[] DatabaseRoleNames = { "db_owner", "db_securityadmin", "db_accessadmin",
			"db_backupoperator", "db_ddladmin", "db_datawriter", "db_datareader", "db_denydatawriter", "db_denydatareader" };

		private APEDSMOGlobal()
		{
		}

		#region Linking

		/// <summary>
		/// Connects an SMO server: Windows authentication when userName is empty. Returns "" and
		/// sets server on success; returns the reason and leaves server null on failure.
		/// </summary>
		public static string LinkingToSQLServer(string serverName, string userName, string userPassword, ref Server server)
		{
			server = null;
			try
			{
				ServerConnection connection = string.IsNullOrEmpty(userName)
					? new ServerConnection(serverName) : new ServerConnection(serverName, userName, userPassword);
				connection.LoginSecure = string.IsNullOrEmpty(userName);
				Server linked = new Server(connection);
				int version = linked.VersionMajor;
				server = linked;
				return "";
			}
			catch (Exception ex)
			{
				return Reason(ex);
			}
		}

		/// <summary>Links to the server; privilegeLevel receives the login's level (see CheckLogin). "" means linked.</summary>
		public static string LinkingToSQLServer(string serverName, string userName, string userPassword, ref int privilegeLevel)
		{
			Server server = null;
			string error = LinkingToSQLServer(serverName, userName, userPassword, ref server);
			if (error == "") privilegeLevel = ApedServerHost.ServerRoleLevel(serverName, userName);
			return error;
		}

		/// <summary>True when the server can be linked with the login.</summary>
		public static bool LinkingToSQLServer(string serverName, string userName, string userPassword)
		{
			Server server = null;
			return LinkingToSQLServer(serverName, userName, userPassword, ref server) == "";
		}

		/// <summary>
		/// Completes a "Login failed" error met on a remote server with what the user can check.
		/// </summary>
		public static void LinkingToRemoteSQLServer(string serverName, string userName, string userPassword, ref string error)
		{
			string status = ApedApplication.GetServiceStatus(serverName);
			if (status != "")
				error = status;
			else if (!string.IsNullOrEmpty(userName))
				error = error.TrimEnd() + " Check that the login '" + userName + "' exists on the server '" + serverName + "' and that its password is correct.";
			else
				error = error.TrimEnd() + " The Windows login '" + Environment.UserName + "' has no access to the server '" + serverName + "'.";
		}

		/// <summary>
		/// Builds, and shows when showMessage is true, the message of a failed link; returns it.
		/// </summary>
		public static string LinkingToServerFailed(string error, bool localDB, string serverName, bool showMessage)
		{
			string server = localDB ? GlobalControl.localSQLShareName : serverName;
			string message = "Linking to the server '" + server + "' failed. " + error;
			if (showMessage)
			{
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return message;
		}

		/// <summary>
		/// As the four-argument form; with localMode 2 (SQL authentication) the message also asks
		/// to check the login name and password.
		/// </summary>
		public static string LinkingToServerFailed(string error, bool localDB, string serverName, bool showMessage, int localMode)
		{
			if (localMode == (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL && !localDB)
			{
				error = error.TrimEnd() + " Check your input for Login Name and Password.";
			}
			return LinkingToServerFailed(error, localDB, serverName, showMessage);
		}

		/// <summary>The reason of a failed link: the server's own text (inside SMO's "Failed to connect").</summary>
		private static string Reason(Exception ex)
		{
			Exception inner = ex.GetBaseException() ?? ex;
			return string.IsNullOrEmpty(inner.Message) ? ex.Message : inner.Message;
		}

		#endregion

		#region Rights

		/// <summary>
		/// Checks a login on the server; privilegeLevel receives 0 (sysadmin), 1 (dbcreator) or 3
		/// (neither: no right to create or restore databases). "" means the login is valid.
		/// </summary>
		public static string CheckLogin(string serverName, string userName, string userPassword, ref int privilegeLevel)
		{
			return LinkingToSQLServer(serverName, userName, userPassword, ref privilegeLevel);
		}

		/// <summary>
		/// The level (see the other form) of a Windows login: the user running the program is
		/// known to the server with Windows authentication; other Windows logins are not (3).
		/// </summary>
		public static string CheckLogin(string serverName, string windowsLogin, ref int privilegeLevel)
		{
			string error = LinkingToSQLServer(serverName, "", "", ref privilegeLevel);
			if (error == "" && !ApedServerHost.IsWindowsUser(windowsLogin ?? ""))
			{
				privilegeLevel = LEVEL_PUBLIC;
			}
			return error;
		}

		/// <summary>
		/// The rights of a login in a database: rc the server level (see CheckLogin), result 1 when
		/// it may back the database up (db_owner or db_backupoperator, else 3), rolesBitmap one bit
		/// per fixed database role held (bit 0 db_owner ... bit 8 db_denydatareader).
		/// </summary>
		public static string GetDatabaseRole(string serverName, string databaseName, string userName, string userPassword,
			ref int rc, ref int result, ref int rolesBitmap)
		{
			int level = LEVEL_PUBLIC;
			string error = LinkingToSQLServer(serverName, userName, userPassword, ref level);
			if (error != "") return error;
			rc = level;
			rolesBitmap = 0;
			List<string> roles = ApedServerHost.DatabaseRoles(serverName, userName, databaseName);
			for (int i = 0; i < DatabaseRoleNames.Length; i++)
			{
				if (roles.Exists(r => r.Equals(DatabaseRoleNames[i], StringComparison.OrdinalIgnoreCase))) rolesBitmap |= 1 << i;
			}
			result = (rolesBitmap & (1 | 1 << 3)) != 0 ? 1 : 3;
			return "";
		}

		/// <summary>True when the server has the database and the linked login may use it.</summary>
		public static bool IsDBAccessible(Server server, string databaseName)
		{
			try
			{
				Microsoft.SqlServer.Management.Smo.Database database = server.Databases[databaseName];
				return database != null && database.IsAccessible;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion

		#region Lists

		/// <summary>
		/// The upper-cased names of all databases of the server, system databases included;
		/// isSysAdmin receives the login's level (see CheckLogin). error is "" on success.
		/// </summary>
		public static ArrayList GetSQLDatabaseList(string serverName, string userName, string userPassword, ref string error, ref int isSysAdmin)
		{
			ArrayList names = new ArrayList();
			Server server = null;
			error = LinkingToSQLServer(serverName, userName, userPassword, ref server);
			if (error != "") return names;
			try
			{
				foreach (Microsoft.SqlServer.Management.Smo.Database database in server.Databases)
				{
					names.Add(database.Name.ToUpperInvariant());
				}
				isSysAdmin = ApedServerHost.ServerRoleLevel(serverName, userName);
			}
			catch (Exception ex)
			{
				error = Reason(ex);
			}
			return names;
		}

		/// <summary>
		/// The names of the user databases the login may use (candidates for registration);
		/// version receives the server's major version and sqlInstance its version text.
		/// </summary>
		public static ArrayList GetRegisteredDatabaseList(string serverName, string userName, string userPassword, ref string error,
			ref int version, ref string sqlInstance)
		{
			ArrayList names = new ArrayList();
			Server server = null;
			error = LinkingToSQLServer(serverName, userName, userPassword, ref server);
			if (error != "") return names;
			try
			{
				version = server.VersionMajor;
				sqlInstance = ApedServerHost.VersionString;
				foreach (Microsoft.SqlServer.Management.Smo.Database database in server.Databases)
				{
					if (!database.IsSystemObject && database.IsAccessible && database.State != SqlSmoState.Pending)
						names.Add(database.Name);
				}
			}
			catch (Exception ex)
			{
				error = Reason(ex);
			}
			return names;
		}

		#endregion

		#region Names

		/// <summary>
		/// The server name shown for a key of GlobalControl.listOfSQLInstances: the host (field 0 of
		/// the value) for the default instance MSSQLSERVER, "host\instance" for a named one.
		/// </summary>
		public static string GetServerName(string instanceKey)
		{
			string host = Environment.MachineName;
			if (GlobalControl.listOfSQLInstances != null && GlobalControl.listOfSQLInstances.ContainsKey(instanceKey))
			{
				string first = GlobalControl.listOfSQLInstances[instanceKey].ToString().Split(';')[0];
				if (first.Length > 0) host = first;
			}
			return string.Equals(instanceKey, "MSSQLSERVER", StringComparison.OrdinalIgnoreCase) ? host : host + "\\" + instanceKey;
		}

		/// <summary>The version label of a server linked with the login; "" when it cannot be linked.</summary>
		public static string SetRemoteSQLInstance(string serverName, string userName, string userPassword)
		{
			Server server = null;
			if (LinkingToSQLServer(serverName, userName, userPassword, ref server) != "") return "";
			return GetSQLVersionName(server.VersionMajor, ApedServerHost.VersionString);
		}

		/// <summary>
		/// The product name of a version: 8 "SQL Server 2000", 9 "2005", 10 "2008" (10.50 and up
		/// "2008 R2"), 11 "2012", 12 "2014", 13 "2016", 14 "2017", 15 "2019", 16 "2022". The minor
		/// version is read from versionString ("10.50.1600.1" or a text holding it).
		/// </summary>
		public static string GetSQLVersionName(int version, string versionString)
		{
			Match match = Regex.Match(versionString ?? "", @"\b" + version + @"\.(\d+)");
			int minor = match.Success ? int.Parse(match.Groups[1].Value) : 0;
			switch (version)
			{
				case 8: return "SQL Server 2000";
				case 9: return "SQL Server 2005";
				case 10: return minor >= 50 ? "SQL Server 2008 R2" : "SQL Server 2008";
				case 11: return "SQL Server 2012";
				case 12: return "SQL Server 2014";
				case 13: return "SQL Server 2016";
				case 14: return "SQL Server 2017";
				case 15: return "SQL Server 2019";
				case 16: return "SQL Server 2022";
				default: return version > 0 ? "SQL Server version " + version + (match.Success ? "." + minor : "") : "";
			}
		}

		#endregion
	}
}
