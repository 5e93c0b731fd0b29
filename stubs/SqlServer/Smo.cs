// Stands in for SQL Server Management Objects (namespaces Microsoft.SqlServer.Management.Common and .Smo): the members
// the library calls, working on the servers and databases of SqlServerStandIn.ApedServerHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SqlServerStandIn;

namespace Microsoft.SqlServer.Management.Common
{
	/// <summary>Connection settings of a server; the connection is made when the server is first asked something.</summary>
	public class ServerConnection
	{
		/// <summary>Windows authentication.</summary>
		public ServerConnection(string serverInstance)
		{
			ServerInstance = serverInstance;
			LoginSecure = true;
		}

		/// <summary>SQL authentication.</summary>
		public ServerConnection(string serverInstance, string login, string password)
		{
			ServerInstance = serverInstance;
			Login = login;
			Password = password;
		}

		internal string ServerInstance { get; private set; }
		internal string Login { get; private set; }
		internal string Password { get; private set; }
		internal bool IsOpen { get; private set; }

		/// <summary>True: Windows authentication (login and password are ignored).</summary>
		public bool LoginSecure { get; set; }

		/// <summary>The login used: "" for Windows authentication.</summary>
		internal string User { get { return LoginSecure ? "" : Login ?? ""; } }

		internal void Open()
		{
			if (IsOpen) return;
			try
			{
				if (!LoginSecure && string.IsNullOrEmpty(Login)) throw new Exception("Login failed for user ''.");
				ApedServerHost.Authenticate(ServerInstance, User, LoginSecure ? "" : Password);
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to connect to server " + ServerInstance + ".", ex);
			}
			IsOpen = true;
		}

		public void Disconnect() { IsOpen = false; }
	}

	/// <summary>A message the server sends (e.g. when a backup completes).</summary>
	public class ServerMessageEventArgs : EventArgs
	{
		readonly string myMessage;

		public ServerMessageEventArgs(string message) { myMessage = message; }

		public override string ToString() { return myMessage; }
	}

	public delegate void ServerMessageEventHandler(object sender, ServerMessageEventArgs e);
}

namespace Microsoft.SqlServer.Management.Smo
{
	using Microsoft.SqlServer.Management.Common;

	/// <summary>Failure of an SMO operation; the server's error is the inner exception.</summary>
	public class SmoException : Exception
	{
		public SmoException(string message, Exception inner) : base(message, inner) { }
	}

	public enum SqlSmoState { Pending, Creating, Existing, ToBeDropped, Dropped }

	public enum DeviceType { File = 2 }

	public enum BackupActionType { Database = 0 }

	/// <summary>A server reached through a ServerConnection.</summary>
	public class Server
	{
		readonly ServerConnection myConnection;

		public Server(ServerConnection serverConnection) { myConnection = serverConnection; }

		internal string Name { get { myConnection.Open(); return myConnection.ServerInstance; } }

		internal string User { get { return myConnection.User; } }

		/// <summary>Major version; connects first (throws "Failed to connect to server X." with the reason inside).</summary>
		public int VersionMajor { get { myConnection.Open(); return ApedServerHost.VersionMajor; } }

		/// <summary>The system and user databases.</summary>
		public DatabaseCollection Databases
		{
			get
			{
				string server = Name;
				return new DatabaseCollection(ApedServerHost.SystemDatabases.Select(n => new Database(n, true, true))
					.Concat(ApedServerHost.ListDatabases(server).Select(n => new Database(n, false, ApedServerHost.DatabaseRoles(server, User, n).Count > 0))).ToList());
			}
		}

		/// <summary>The SQL logins, then the Windows login running the program.</summary>
		public LoginCollection Logins
		{
			get
			{
				string server = Name;
				List<Login> logins = ApedServerHost.ReadLogins(server).Select(e => new Login(server, e.Name)).ToList();
				logins.Add(new Login(server, Environment.MachineName.ToUpperInvariant() + "\\" + Environment.UserName));
				return new LoginCollection(logins);
			}
		}

		/// <summary>Ends every connection to a database.</summary>
		public void KillAllProcesses(string databaseName)
		{
			if (ApedServerHost.ServerRoleLevel(Name, User) > 0)
				throw new SmoException("Kill all processes failed for Server '" + Name + "'.", new Exception("User does not have permission to use the KILL statement."));
			ApedServerHost.KillConnections(Name, databaseName, null);
		}
	}

	public class DatabaseCollection : IEnumerable
	{
		readonly List<Database> myItems;

		internal DatabaseCollection(List<Database> items) { myItems = items; }

		public int Count { get { return myItems.Count; } }

		/// <summary>The database of that name (compared without case), or null.</summary>
		public Database this[string name] { get { return myItems.FirstOrDefault(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase)); } }

		public IEnumerator GetEnumerator() { return myItems.GetEnumerator(); }
	}

	public class Database
	{
		internal Database(string name, bool system, bool accessible)
		{
			Name = name;
			IsSystemObject = system;
			IsAccessible = accessible;
			State = SqlSmoState.Existing;
		}

		public string Name { get; private set; }
		public bool IsSystemObject { get; private set; }
		/// <summary>True when the connected login may use the database.</summary>
		public bool IsAccessible { get; private set; }
		public SqlSmoState State { get; private set; }
	}

	public class LoginCollection : IEnumerable
	{
		readonly List<Login> myItems;

		internal LoginCollection(List<Login> items) { myItems = items; }

		public int Count { get { return myItems.Count; } }

		public IEnumerator GetEnumerator() { return myItems.GetEnumerator(); }
	}

	public class Login
	{
		readonly string myServer;

		internal Login(string server, string name) { myServer = server; Name = name; }

		public string Name { get; private set; }

		/// <summary>True when the login holds the server role ("sysadmin", "dbcreator"); the Windows login is sysadmin.</summary>
		public bool IsMember(string role)
		{
			string user = Name.Contains("\\") ? "" : Name;
			int level = ApedServerHost.ServerRoleLevel(myServer, user);
			if (role.Equals("sysadmin", StringComparison.OrdinalIgnoreCase)) return level == 0;
			return ApedServerHost.IsServerRoleMember(myServer, user, role);
		}
	}

	public class PercentCompleteEventArgs : EventArgs
	{
		public PercentCompleteEventArgs(int percent) { Percent = percent; }

		public int Percent { get; private set; }
	}

	public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

	/// <summary>The files a backup or restore works on.</summary>
	public class BackupDeviceList
	{
		internal readonly List<string> Files = new List<string>();

		public void AddDevice(string name, DeviceType deviceType) { Files.Add(name); }

		internal string First()
		{
			if (Files.Count == 0) throw new Exception("No backup device was specified.");
			return Files[0];
		}
	}

	/// <summary>What backups and restores share: database, devices, progress events.</summary>
	public abstract class BackupRestoreBase
	{
		protected BackupRestoreBase() { Devices = new BackupDeviceList(); PercentCompleteNotification = 10; }

		public string Database { get; set; }
		public BackupDeviceList Devices { get; private set; }
		/// <summary>Percent step between PercentComplete events.</summary>
		public int PercentCompleteNotification { get; set; }
		public event PercentCompleteEventHandler PercentComplete;
		public event ServerMessageEventHandler Complete;

		protected Action<int> Reporter()
		{
			return ApedServerHost.Steps(PercentCompleteNotification, pct =>
			{
				PercentCompleteEventHandler h = PercentComplete;
				if (h != null) OwnerThread.Call(h.Target, () => h(this, new PercentCompleteEventArgs(pct)));
			});
		}

		protected void Completed(string message)
		{
			ServerMessageEventHandler h = Complete;
			if (h != null) OwnerThread.Call(h.Target, () => h(this, new ServerMessageEventArgs(message)));
		}
	}

	public class Backup : BackupRestoreBase
	{
		public BackupActionType Action { get; set; }

		/// <summary>Backs the database up to the first device's file, raising PercentComplete then Complete.</summary>
		public void SqlBackup(Server srv)
		{
			string message;
			try
			{
				message = ApedServerHost.Backup(srv.Name, srv.User, Database, Devices.First(), Reporter());
			}
			catch (Exception ex)
			{
				throw new SmoException("Backup failed for Server '" + srv.Name + "'. ", ex);
			}
			Completed(message);
		}
	}

	public class RelocateFile
	{
		public RelocateFile() { }

		public RelocateFile(string logicalFileName, string physicalFileName)
		{
			LogicalFileName = logicalFileName;
			PhysicalFileName = physicalFileName;
		}

		public string LogicalFileName { get; set; }
		public string PhysicalFileName { get; set; }
	}

	public class Restore : BackupRestoreBase
	{
		public Restore() { RelocateFiles = new List<RelocateFile>(); }

		/// <summary>Where files go; the stand-in server keeps its files in its own folder.</summary>
		public List<RelocateFile> RelocateFiles { get; private set; }
		public bool ReplaceDatabase { get; set; }

		/// <summary>The backup's files: row 0 data, row 1 log; columns LogicalName, PhysicalName, Type.</summary>
		public DataTable ReadFileList(Server srv)
		{
			string[] names;
			string folder;
			try
			{
				folder = ApedServerHost.ServerFolder(srv.Name);
				names = ApedServerHost.ReadFileList(Devices.First());
			}
			catch (Exception ex)
			{
				throw new SmoException("Read File List failed for Server '" + srv.Name + "'. ", ex);
			}
			DataTable table = new DataTable("FileList");
			table.Columns.Add("LogicalName", typeof(string));
			table.Columns.Add("PhysicalName", typeof(string));
			table.Columns.Add("Type", typeof(string));
			table.Rows.Add(names[0], System.IO.Path.Combine(folder, names[0] + ".mdf"), "D");
			table.Rows.Add(names[1], System.IO.Path.Combine(folder, names[1] + ".ldf"), "L");
			return table;
		}

		/// <summary>Restores the database from the first device's file, raising PercentComplete then Complete.</summary>
		public void SqlRestore(Server srv)
		{
			string message;
			try
			{
				message = ApedServerHost.Restore(srv.Name, srv.User, Database, Devices.First(), ReplaceDatabase, Reporter());
			}
			catch (Exception ex)
			{
				throw new SmoException("Restore failed for Server '" + srv.Name + "'. ", ex);
			}
			Completed(message);
		}
	}
}
