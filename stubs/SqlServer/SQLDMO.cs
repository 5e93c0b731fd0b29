// Stands in for SQL-DMO (namespace SQLDMO, the COM interop of SQL Server's distributed management objects):
// the members the library calls, working on the servers and databases of SqlServerStandIn.ApedServerHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SqlServerStandIn;

namespace SQLDMO
{
	/// <summary>A connection to a server.</summary>
	public class SQLServer
	{
		string myServer;
		string myLogin = "";

		/// <summary>True: Windows (integrated) authentication; the login and password given to Connect are ignored.</summary>
		public bool LoginSecure { get; set; }

		/// <summary>Connects to a server; throws when the server or the login is refused.</summary>
		public void Connect(object ServerName, object Login, object Password)
		{
			string server = Convert.ToString(ServerName) ?? "";
			string login = LoginSecure ? "" : Convert.ToString(Login) ?? "";
			if (!LoginSecure && login.Length == 0) throw new Exception("[Microsoft][ODBC SQL Server Driver][SQL Server]Login failed for user ''.");
			ApedServerHost.Authenticate(server, login, LoginSecure ? "" : Convert.ToString(Password));
			myServer = server;
			myLogin = login;
		}

		/// <summary>The server name given to Connect.</summary>
		internal string Server { get { RequireConnection(); return myServer; } }

		/// <summary>The SQL login ("" for Windows authentication).</summary>
		internal string Login { get { return myLogin; } }

		void RequireConnection()
		{
			if (myServer == null) throw new Exception("[SQL-DMO]This operation requires a connection to SQL Server.");
		}

		/// <summary>The system and user databases of the server.</summary>
		public Databases Databases
		{
			get
			{
				RequireConnection();
				return new Databases(ApedServerHost.SystemDatabases.Select(n => new Database(n, true))
					.Concat(ApedServerHost.ListDatabases(myServer).Select(n => new Database(n, false))).ToList());
			}
		}

		/// <summary>Network name of the server's machine.</summary>
		public string NetName
		{
			get
			{
				RequireConnection();
				string host = myServer.Split('\\')[0];
				return ApedServerHost.IsLocal(host) ? Environment.MachineName.ToUpperInvariant() : host.ToUpperInvariant();
			}
		}

		public int VersionMajor { get { RequireConnection(); return ApedServerHost.VersionMajor; } }

		public string VersionString { get { RequireConnection(); return "Microsoft SQL Server stand-in - " + ApedServerHost.VersionString; } }
	}

	public class SQLServerClass : SQLServer { }

	public class SQLServer2 : SQLServer
	{
		/// <summary>Names of the instances installed on a machine ("(local)" = this one), 1-based.</summary>
		public NameList ListInstalledInstances(object Server)
		{
			return new NameList(ApedServerHost.ListInstances(Convert.ToString(Server)));
		}
	}

	public class SQLServer2Class : SQLServer2 { }

	public interface Application
	{
		NameList ListAvailableSQLServers();
	}

	public class ApplicationClass : Application
	{
		/// <summary>The servers known here, 1-based.</summary>
		public NameList ListAvailableSQLServers()
		{
			return new NameList(ApedServerHost.ListServers());
		}
	}

	/// <summary>A 1-based list of names.</summary>
	public class NameList
	{
		readonly List<string> myNames;

		internal NameList(List<string> names) { myNames = names; }

		public int Count { get { return myNames.Count; } }

		public string Item(object index)
		{
			int i = Convert.ToInt32(index);
			if (i < 1 || i > myNames.Count) throw new ArgumentOutOfRangeException("index", "[SQL-DMO]The index is out of range.");
			return myNames[i - 1];
		}
	}

	/// <summary>The databases of a server.</summary>
	public class Databases : IEnumerable
	{
		readonly List<Database> myItems;

		internal Databases(List<Database> items) { myItems = items; }

		public int Count { get { return myItems.Count; } }

		public IEnumerator GetEnumerator() { return myItems.GetEnumerator(); }
	}

	public class Database
	{
		internal Database(string name, bool system) { Name = name; SystemObject = system; }

		public string Name { get; private set; }

		public bool SystemObject { get; private set; }
	}

	/// <summary>Event sink of Backup (IID 10021F09-E260-11CF-AE68-00AA004A34D5).</summary>
	public interface BackupSink
	{
		void PercentComplete(string Message, int Percent);
		void NextMedia(string Message);
		void Complete(string Message);
	}

	/// <summary>Event sink of Restore (IID 10023206-E260-11CF-AE68-00AA004A34D5).</summary>
	public interface RestoreSink
	{
		void PercentComplete(string Message, int Percent);
		void NextMedia(string Message);
		void Complete(string Message);
	}

	public interface Backup
	{
		string Devices { get; set; }
		string Files { get; set; }
		string Database { get; set; }
		void SQLBackup(SQLServer ServerObject);
		void Abort();
	}

	/// <summary>Backs a database up to a file, calling its BackupSink sinks.</summary>
	public class BackupClass : EventSourceObject, Backup
	{
		volatile bool myAbort;

		public BackupClass() : base(new Guid("10021F09-E260-11CF-AE68-00AA004A34D5"), typeof(BackupSink)) { Devices = ""; Files = ""; Database = ""; }

		public string Devices { get; set; }

		/// <summary>Target file(s): "[path]" or a bare path; the first is used.</summary>
		public string Files { get; set; }

		public string Database { get; set; }

		/// <summary>Stops a running backup at its next progress step.</summary>
		public void Abort() { myAbort = true; }

		public void SQLBackup(SQLServer ServerObject)
		{
			string file = FirstFile(Files, Devices);
			myAbort = false;
			string message = ApedServerHost.Backup(ServerObject.Server, ServerObject.Login, Database, file, ApedServerHost.Steps(10, pct =>
			{
				if (myAbort) throw new Exception("[SQL-DMO]The backup was aborted.");
				Raise<BackupSink>(s => s.PercentComplete(pct + " percent backed up.", pct));
			}));
			Raise<BackupSink>(s => s.Complete(message));
		}

		internal static string FirstFile(string files, string devices)
		{
			string list = string.IsNullOrEmpty(files) ? devices : files;
			if (string.IsNullOrEmpty(list)) throw new Exception("[SQL-DMO]No backup file or device was specified.");
			return list.StartsWith("[") ? list.Substring(0, list.IndexOf(']') + 1) : list.Split(',')[0];
		}
	}

	/// <summary>The file list of a backup: row 1 the data file, row 2 the log file; column 1 logical name, 2 physical name, 3 type.</summary>
	public class QueryResults
	{
		readonly string[,] myCells;

		internal QueryResults(string[,] cells) { myCells = cells; }

		public int Rows { get { return myCells.GetLength(0); } }

		public int Columns { get { return myCells.GetLength(1); } }

		public string GetColumnString(int Row, int Column)
		{
			if (Row < 1 || Row > Rows || Column < 1 || Column > Columns) throw new ArgumentOutOfRangeException("Row", "[SQL-DMO]The index is out of range.");
			return myCells[Row - 1, Column - 1];
		}
	}

	public interface Restore
	{
		string Devices { get; set; }
		string Files { get; set; }
		string Database { get; set; }
		bool ReplaceDatabase { get; set; }
		string RelocateFiles { get; set; }
		void SQLRestore(SQLServer ServerObject);
		QueryResults ReadFileList(SQLServer ServerObject);
	}

	/// <summary>Restores a database from a backup file, calling its RestoreSink sinks.</summary>
	public class RestoreClass : EventSourceObject, Restore
	{
		public RestoreClass() : base(new Guid("10023206-E260-11CF-AE68-00AA004A34D5"), typeof(RestoreSink)) { Devices = ""; Files = ""; Database = ""; RelocateFiles = ""; }

		public string Devices { get; set; }

		public string Files { get; set; }

		public string Database { get; set; }

		public bool ReplaceDatabase { get; set; }

		/// <summary>"[logical],[physical],..." pairs; the stand-in server keeps its files in its own folder.</summary>
		public string RelocateFiles { get; set; }

		public QueryResults ReadFileList(SQLServer ServerObject)
		{
			string folder = ApedServerHost.ServerFolder(ServerObject.Server);
			string[] names = ApedServerHost.ReadFileList(BackupClass.FirstFile(Files, Devices));
			return new QueryResults(new[,] { { names[0], System.IO.Path.Combine(folder, names[0] + ".mdf"), "D" }, { names[1], System.IO.Path.Combine(folder, names[1] + ".ldf"), "L" } });
		}

		public void SQLRestore(SQLServer ServerObject)
		{
			string message = ApedServerHost.Restore(ServerObject.Server, ServerObject.Login, Database, BackupClass.FirstFile(Files, Devices), ReplaceDatabase,
				ApedServerHost.Steps(10, pct => Raise<RestoreSink>(s => s.PercentComplete(pct + " percent restored.", pct))));
			Raise<RestoreSink>(s => s.Complete(message));
		}
	}
}
