using System;
using System.IO;
using System.Windows.Forms;
using SqlServerStandIn;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Application-wide helpers of the wizards: linking to a SQL server through SQL-DMO, the names
	/// and versions of instances, the authentication preference, files and help.
	/// </summary>
	public class ApedApplication
	{
		/// <summary>File in sharedFilePath that UpdateErrorReports appends to.</summary>
		public const string ErrorReportFileName = "APEDErrors.log";

		private ApedApplication()
		{
		}

		#region Linking

		/// <summary>
		/// True when a SQL-DMO connection to the server succeeds. An empty user name means Windows
		/// authentication; the password is then not used.
		/// </summary>
		public static bool LinkingToSQLServer(string serverName, string userName, string userPassword)
		{
			SQLDMO.SQLServer server = null;
			return LinkingToSQLServer(serverName, userName, userPassword, ref server);
		}

		/// <summary>
		/// Connects a new SQL-DMO server object. On success server holds it and true is returned;
		/// on failure server is null and false is returned (the callers tell the user).
		/// </summary>
		public static bool LinkingToSQLServer(string serverName, string userName, string userPassword, ref SQLDMO.SQLServer server)
		{
			server = null;
			if (string.IsNullOrEmpty(serverName)) return false;
			try
			{
				SQLDMO.SQLServer linked = new SQLDMO.SQLServer2Class();
				linked.LoginSecure = string.IsNullOrEmpty(userName);
				linked.Connect(serverName, userName, userPassword);
				server = linked;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// 2 (SQL authentication) when the host set a default SQL login in GlobalControl.userName;
		/// 1 (Windows authentication) otherwise.
		/// </summary>
		public static int GetSQLAuthPreference()
		{
			return string.IsNullOrEmpty(GlobalControl.userName)
				? (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_WIN : (int)APED_AUTHENTICATION_MODE.AUTHENT_LOCAL_SQL;
		}

		/// <summary>
		/// Reads the state of the server's instance: isSysAdmin 2 when both Windows and SQL logins
		/// are accepted (the stand-in server accepts both), serverVersion the version text. Both
		/// stay as they were when the server cannot be linked with the given login.
		/// </summary>
		public static void GetSQLInstanceStatus(string serverName, string userName, string userPassword,
			ref int isSysAdmin, ref bool isSysAdminSpecified, ref string serverVersion)
		{
			SQLDMO.SQLServer server = null;
			if (!LinkingToSQLServer(serverName, userName, userPassword, ref server)) return;
			isSysAdmin = 2;
			isSysAdminSpecified = true;
			serverVersion = GetSQLVersionName(server.VersionMajor, server.VersionString);
		}

		#endregion

		#region Instances

		/// <summary>True for a name of this machine's server or of one of its instances ("HOST\INST").</summary>
		public static bool IsLocalServerInstance(string serverName)
		{
			if (string.IsNullOrEmpty(serverName) || IsLocalDB(serverName)) return false;
			return ApedServerHost.IsLocal(serverName.Split('\\')[0]);
		}

		/// <summary>True for a LocalDB name: a "(localdb)\..." name or a named pipe holding "pipe", "tsql" and "query".</summary>
		public static bool IsLocalDB(string serverName)
		{
			if (string.IsNullOrEmpty(serverName)) return false;
			return serverName.StartsWith("(localdb)", StringComparison.OrdinalIgnoreCase)
				|| (serverName.Contains("pipe") && serverName.Contains("tsql") && serverName.Contains("query"));
		}

		/// <summary>The instance label of a server: its version name and instance, or "" when it is unknown.</summary>
		public static string GetSQLInstanceNameFromServer(string serverName)
		{
			int index = -1;
			return GetSQLInstanceNameFromDataSource(serverName, ref index);
		}

		/// <summary>
		/// The instance label of a server, e.g. "SQL Server 2008 R2 (MSSQLSERVER)". index receives the
		/// position of the instance in GlobalControl.listOfSQLInstances, or -1 when it is not listed
		/// (the label then comes from the server itself, or is "" when it cannot be reached).
		/// </summary>
		public static string GetSQLInstanceNameFromDataSource(string serverName, ref int index)
		{
			index = -1;
			if (string.IsNullOrEmpty(serverName)) return "";
			string name = serverName.Trim();
			if (GlobalControl.listOfSQLInstances != null)
			{
				for (int i = 0; i < GlobalControl.listOfSQLInstances.Count; i++)
				{
					string key = GlobalControl.listOfSQLInstances.GetKey(i).ToString();
					if (!string.Equals(APEDSMOGlobal.GetServerName(key), name, StringComparison.OrdinalIgnoreCase)) continue;
					index = i;
					string[] fields = GlobalControl.listOfSQLInstances.GetByIndex(i).ToString().Split(';');
					int number;
					if (fields.Length > 5 && int.TryParse(fields[5], out number))
						return GetSQLVersionName(number / 1000000, (number / 1000000) + "." + (number / 10000 % 100)) + " (" + key + ")";
					return key;
				}
			}
			if (GetServiceStatus(name) != "") return "";
			string instance = name.Contains("\\") ? name.Substring(name.IndexOf('\\') + 1).ToUpperInvariant() : "MSSQLSERVER";
			return GetSQLVersionName(ApedServerHost.VersionMajor, ApedServerHost.VersionString) + " (" + instance + ")";
		}

		/// <summary>The product name of a major version, e.g. 10 gives "SQL Server 2008".</summary>
		public static string GetSQLVersionName(int majorVersion)
		{
			return APEDSMOGlobal.GetSQLVersionName(majorVersion, "");
		}

		/// <summary>The product name of a version, e.g. 10 with "10.50.1600.1" gives "SQL Server 2008 R2".</summary>
		public static string GetSQLVersionName(int majorVersion, string versionString)
		{
			return APEDSMOGlobal.GetSQLVersionName(majorVersion, versionString);
		}

		/// <summary>
		/// The machine-wide name of a server: "." "(local)" and "localhost" become this machine's
		/// name (keeping an instance part); other names are returned trimmed.
		/// </summary>
		public static string GetGenricServiceName(string serverName)
		{
			string name = (serverName ?? "").Trim();
			int slash = name.IndexOf('\\');
			string host = slash < 0 ? name : name.Substring(0, slash);
			if (IsLocalDB(name) || !ApedServerHost.IsLocal(host)) return name;
			return Environment.MachineName.ToUpperInvariant() + (slash < 0 ? "" : name.Substring(slash));
		}

		/// <summary>"" when the server's service runs (the server can be reached); otherwise the reason.</summary>
		public static string GetServiceStatus(string serverName)
		{
			try
			{
				ApedServerHost.ServerFolder(serverName);
				return "";
			}
			catch (Exception ex)
			{
				return "The SQL Server service of '" + serverName + "' is not running or cannot be reached. " + ex.Message;
			}
		}

		#endregion

		#region Files and help

		/// <summary>
		/// Deletes the file so that it can be written anew; returns "" when it is gone (or was not
		/// there), otherwise why it could not be deleted.
		/// </summary>
		public static string CanTheFileBeDeleted(string fileName)
		{
			try
			{
				if (File.Exists(fileName))
				{
					File.SetAttributes(fileName, FileAttributes.Normal);
					File.Delete(fileName);
				}
				return "";
			}
			catch (Exception ex)
			{
				return "The file " + fileName + " cannot be deleted. " + ex.Message;
			}
		}

		/// <summary>
		/// Appends the message, with the time, to APEDErrors.log in GlobalControl.sharedFilePath,
		/// and also shows it when showMessage is true.
		/// </summary>
		public static void UpdateErrorReports(string message, bool showMessage)
		{
			try
			{
				File.AppendAllText(Path.Combine(GlobalControl.sharedFilePath, ErrorReportFileName),
					DateTime.Now.ToString("s") + "\t" + message + Environment.NewLine);
			}
			catch (Exception)
			{
				// The report is best effort; the message box below still tells the user.
			}
			if (showMessage)
			{
				MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Shows a help topic given as "helpfile#topic" (e.g. GlobalControl.HelpFile +
		/// "#html/Create_New_Compounds_Wizard.htm"); tells the user when the help file is missing.
		/// </summary>
		public static void APEDHtmlHelpDisplay(string helpString)
		{
			string file = helpString ?? "";
			string topic = "";
			int hash = file.IndexOf('#');
			if (hash >= 0)
			{
				topic = file.Substring(hash + 1);
				file = file.Substring(0, hash);
			}
			if (!File.Exists(file))
			{
				MessageBox.Show("The help file " + file + " was not found.", "APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			Help.ShowHelp(null, file, HelpNavigator.Topic, topic);
		}

		#endregion
	}
}
