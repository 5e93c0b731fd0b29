// Stands in for a SQL Server instance: the one store behind the SQLDMO, DTS and SMO replacements and the data layer.
// A server is a folder under $APED_SQLSERVER_ROOT (default ~/.aped/sqlserver), a database is one SQLite file
// <NAME>.mdf in it, SQL logins and their roles are lines of the server's logins.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	/// <summary>Resolves servers and databases to folders and files, checks logins and keeps the open connections.</summary>
	public static class ApedServerHost
	{
		/// <summary>Name of the logins file kept in each server folder.</summary>
		public const string LoginsFileName = "logins.txt";
		/// <summary>Major version the stand-in server reports.</summary>
		public const int VersionMajor = 10;
		/// <summary>Version string the stand-in server reports.</summary>
		public const string VersionString = "10.50.1600.1";
		static readonly string[] systemDatabases = { "master", "model", "msdb", "tempdb" };
		static readonly object registryLock = new object();
		static readonly List<KeyValuePair<string, SqliteConnection>> registry = new List<KeyValuePair<string, SqliteConnection>>();

		/// <summary>The folder holding the servers.</summary>
		public static string Root
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("APED_SQLSERVER_ROOT");
				if (string.IsNullOrEmpty(root))
					root = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aped"), "sqlserver");
				return Path.GetFullPath(root);
			}
		}

		/// <summary>The names of the system databases, reported but not stored.</summary>
		public static string[] SystemDatabases { get { return (string[])systemDatabases.Clone(); } }

		/// <summary>The name the local server goes by.</summary>
		public static string LocalServerName { get { return Environment.MachineName.ToUpperInvariant(); } }

		/// <summary>True when the name means the local (default) server.</summary>
		public static bool IsLocal(string server)
		{
			string s = (server ?? "").Trim();
			if (s.Length == 0 || s == "." || s.Equals("(local)", StringComparison.OrdinalIgnoreCase)
				|| s.Equals("localhost", StringComparison.OrdinalIgnoreCase)
				|| s.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return true;
			if (s.StartsWith("(localdb)", StringComparison.OrdinalIgnoreCase)) return true;
			return s.Contains("pipe") && s.Contains("tsql") && s.Contains("query");
		}

		/// <summary>Folder name a server name maps to ("HOST\INST" is a server of its own).</summary>
		static string FolderName(string server)
		{
			string s = server.Trim();
			int slash = s.IndexOf('\\');
			if (slash > 0 && IsLocal(s.Substring(0, slash))) s = LocalServerName + "\\" + s.Substring(slash + 1);
			return s.Replace('\\', '$').Replace('/', '$');
		}

		/// <summary>The folder of a server; the local server's is created, others must exist.</summary>
		public static string ServerFolder(string server)
		{
			string root = Root;
			if (IsLocal(server))
			{
				string local = Path.Combine(root, LocalServerName);
				if (!Directory.Exists(local))
				{
					string found = Directory.Exists(root) ? FindEntry(root, LocalServerName, true) : null;
					if (found != null) return found;
					Directory.CreateDirectory(local);
				}
				return local;
			}
			string folder = Directory.Exists(root) ? FindEntry(root, FolderName(server), true) : null;
			if (folder == null)
				throw new Exception("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. (server not found: " + server + ")");
			return folder;
		}

		static string FindEntry(string folder, string name, bool directory)
		{
			IEnumerable<string> entries = directory ? Directory.GetDirectories(folder) : Directory.GetFiles(folder);
			return entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The names of the known servers: the local one first, then the other folders under Root.</summary>
		public static List<string> ListServers()
		{
			List<string> names = new List<string> { LocalServerName };
			if (Directory.Exists(Root))
				foreach (string d in Directory.GetDirectories(Root))
				{
					string n = Path.GetFileName(d);
					if (!n.Equals(LocalServerName, StringComparison.OrdinalIgnoreCase)) names.Add(n.Replace('$', '\\'));
				}
			return names;
		}

		/// <summary>The instances of a machine ("(local)" = this one): MSSQLSERVER for the default one, then "HOST$INST" folders.</summary>
		public static List<string> ListInstances(string machine)
		{
			string host = IsLocal(machine) ? LocalServerName : (machine ?? "").Trim();
			List<string> names = new List<string>();
			if (IsLocal(machine) || (Directory.Exists(Root) && FindEntry(Root, host, true) != null)) names.Add("MSSQLSERVER");
			if (Directory.Exists(Root))
				foreach (string d in Directory.GetDirectories(Root))
				{
					string n = Path.GetFileName(d);
					if (n.StartsWith(host + "$", StringComparison.OrdinalIgnoreCase)) names.Add(n.Substring(host.Length + 1));
				}
			return names;
		}

		/// <summary>The file of a database: an existing one matched without case, else &lt;DATABASE upper&gt;.mdf.</summary>
		public static string DatabaseFile(string server, string database)
		{
			string folder = ServerFolder(server);
			string name = database.Trim().Trim('[', ']').ToUpperInvariant() + ".mdf";
			return FindEntry(folder, name, false) ?? Path.Combine(folder, name);
		}

		/// <summary>True when the database's file exists.</summary>
		public static bool DatabaseExists(string server, string database)
		{
			return File.Exists(DatabaseFile(server, database));
		}

		/// <summary>The user databases of a server (file names without .mdf), sorted.</summary>
		public static List<string> ListDatabases(string server)
		{
			return Directory.GetFiles(ServerFolder(server)).Where(f => f.EndsWith(".mdf", StringComparison.OrdinalIgnoreCase))
				.Select(f => Path.GetFileNameWithoutExtension(f)).Distinct(StringComparer.OrdinalIgnoreCase)
				.OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
		}

		#region Logins
		/// <summary>A SQL login of a server: name, password hash, server roles and database roles (db -> roles).</summary>
		public sealed class LoginEntry
		{
			public string Name;
			public string Hash = "";
			public List<string> ServerRoles = new List<string>();
			public Dictionary<string, List<string>> DatabaseRoles = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>True for an empty user (Windows authentication) or the Windows login running the program ([MACHINE\]user).</summary>
		public static bool IsWindowsUser(string user)
		{
			return string.IsNullOrEmpty(user) || user.Substring(user.IndexOf('\\') + 1).Equals(Environment.UserName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Reads the logins of a server. Line format: name TAB hash TAB serverrole,... TAB db:role+role;...</summary>
		public static List<LoginEntry> ReadLogins(string server)
		{
			string file = Path.Combine(ServerFolder(server), LoginsFileName);
			if (!File.Exists(file)) return new List<LoginEntry>();
			return File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(ParseLogin).ToList();
		}

		static LoginEntry ParseLogin(string line)
		{
			string[] f = line.Split('\t');
			LoginEntry e = new LoginEntry { Name = f[0].Trim(), Hash = f.Length > 1 ? f[1].Trim() : "" };
			if (f.Length > 2) e.ServerRoles.AddRange(f[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()));
			if (f.Length > 3)
				foreach (string dr in f[3].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int c = dr.IndexOf(':');
					if (c > 0) e.DatabaseRoles[dr.Substring(0, c).Trim()] = dr.Substring(c + 1).Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).ToList();
				}
			return e;
		}

		/// <summary>Adds or replaces a SQL login: roles "sysadmin,dbcreator"; database roles "DB:db_owner+db_backupoperator;DB2:db_datareader".</summary>
		public static void SetLogin(string server, string name, string password, string serverRoles, string databaseRoles)
		{
			List<LoginEntry> logins = ReadLogins(server);
			logins.RemoveAll(e => e.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
			logins.Add(ParseLogin(name + "\t" + HashPassword(password) + "\t" + serverRoles + "\t" + databaseRoles));
			WriteLogins(server, logins);
		}

		/// <summary>Writes the logins of a server.</summary>
		static void WriteLogins(string server, List<LoginEntry> logins)
		{
			File.WriteAllLines(Path.Combine(ServerFolder(server), LoginsFileName), logins.Select(e => e.Name + "\t" + e.Hash + "\t"
				+ string.Join(",", e.ServerRoles) + "\t" + string.Join(";", e.DatabaseRoles.Select(kv => kv.Key + ":" + string.Join("+", kv.Value)))).ToArray());
		}

		/// <summary>The login of a server with that name, or null.</summary>
		static LoginEntry FindLogin(string server, string user)
		{
			return ReadLogins(server).FirstOrDefault(e => e.Name.Equals(user, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>PBKDF2 hash of a password as "salt:hash" (base64).</summary>
		public static string HashPassword(string password)
		{
			byte[] salt = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password ?? "", salt, 10000))
				return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
		}

		/// <summary>True when the password matches a "salt:hash" made by HashPassword.</summary>
		public static bool VerifyPassword(string password, string hash)
		{
			int c = (hash ?? "").IndexOf(':');
			if (c <= 0) return false;
			byte[] salt = Convert.FromBase64String(hash.Substring(0, c));
			using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password ?? "", salt, 10000))
				return Convert.ToBase64String(kdf.GetBytes(32)) == hash.Substring(c + 1);
		}

		/// <summary>Checks a SQL login against the logins file; "" or null user is Windows authentication (the OS user, a sysadmin).</summary>
		public static void Authenticate(string server, string user, string password)
		{
			ServerFolder(server);
			if (string.IsNullOrEmpty(user)) return;
			LoginEntry e = FindLogin(server, user);
			if (e == null || !VerifyPassword(password, e.Hash))
				throw new Exception("Login failed for user '" + user + "'.");
		}

		/// <summary>True when the user holds the server role (Windows users hold all of them).</summary>
		public static bool IsServerRoleMember(string server, string user, string role)
		{
			LoginEntry e = string.IsNullOrEmpty(user) ? null : FindLogin(server, user);
			if (e == null) return IsWindowsUser(user);
			return e.ServerRoles.Any(r => r.Equals(role, StringComparison.OrdinalIgnoreCase) || r.Equals("sysadmin", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The database roles a user holds in a database (sysadmins and dbcreators count as db_owner everywhere).</summary>
		public static List<string> DatabaseRoles(string server, string user, string database)
		{
			LoginEntry e = string.IsNullOrEmpty(user) ? null : FindLogin(server, user);
			if (ServerRoleLevel(server, user) <= 1) return new List<string> { "db_owner" };
			List<string> roles;
			return e != null && e.DatabaseRoles.TryGetValue(database, out roles) ? new List<string>(roles) : new List<string>();
		}
		#endregion

		#region Connections
		/// <summary>Opens a database; create=true makes a new file (with __server_meta), else the file must exist.</summary>
		public static SqliteConnection Open(string server, string database, bool create)
		{
			string file = DatabaseFile(server, database);
			bool exists = File.Exists(file);
			if (create && exists)
				throw new Exception("Database '" + database + "' already exists. Choose a different database name.");
			if (!create && !exists)
				throw new Exception("Cannot open database \"" + database + "\" requested by the login. The login failed.");
			SqliteConnection connection = OpenFile(file);
			try
			{
				if (create) WriteMeta(connection, database.Trim().Trim('[', ']').ToUpperInvariant());
			}
			catch
			{
				connection.Dispose();
				File.Delete(file);
				throw;
			}
			lock (registryLock) registry.Add(new KeyValuePair<string, SqliteConnection>(Path.GetFullPath(file), connection));
			return connection;
		}

		/// <summary>(Re)writes the __server_meta row with the logical file names of a database.</summary>
		static void WriteMeta(SqliteConnection connection, string logicalName)
		{
			using (SqliteCommand cmd = connection.CreateCommand())
			{
				cmd.CommandText = "CREATE TABLE IF NOT EXISTS __server_meta(logical_data TEXT, logical_log TEXT, server_version INTEGER, created TEXT);"
					+ "DELETE FROM __server_meta;"
					+ "INSERT INTO __server_meta VALUES(@data, @log, @version, @created)";
				cmd.Parameters.AddWithValue("@data", logicalName + "_Data");
				cmd.Parameters.AddWithValue("@log", logicalName + "_Log");
				cmd.Parameters.AddWithValue("@version", VersionMajor);
				cmd.Parameters.AddWithValue("@created", DateTime.Now.ToString("s"));
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>Unregisters and closes a connection.</summary>
		public static void Close(SqliteConnection connection)
		{
			if (connection == null) return;
			lock (registryLock) registry.RemoveAll(kv => ReferenceEquals(kv.Value, connection));
			connection.Dispose();
		}

		/// <summary>The open connections to a database, except the one given.</summary>
		static List<SqliteConnection> Connections(string server, string database, SqliteConnection except)
		{
			string file = Path.GetFullPath(DatabaseFile(server, database));
			lock (registryLock)
				return registry.Where(kv => string.Equals(kv.Key, file, StringComparison.OrdinalIgnoreCase)
					&& !ReferenceEquals(kv.Value, except)).Select(kv => kv.Value).ToList();
		}

		/// <summary>True when a connection other than the one given uses the database (in this or another process).</summary>
		public static bool InUse(string server, string database, SqliteConnection except)
		{
			if (Connections(server, database, except).Count > 0) return true;
			string file = DatabaseFile(server, database);
			if (!File.Exists(file)) return false;
			try
			{
				using (SqliteConnection test = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 0, FailIfMissing = true }.ToString()))
				{
					test.Open();
					using (SqliteCommand cmd = test.CreateCommand())
					{
						cmd.CommandText = "BEGIN EXCLUSIVE; COMMIT;";
						cmd.ExecuteNonQuery();
					}
				}
				return false;
			}
			catch (SqliteException) { return true; }
		}

		/// <summary>Closes every registered connection to a database (except the one given); returns how many.</summary>
		public static int KillConnections(string server, string database, SqliteConnection except)
		{
			List<SqliteConnection> list = Connections(server, database, except);
			foreach (SqliteConnection c in list) Close(c);
			SqliteConnection.ClearAllPools();
			return list.Count;
		}

		/// <summary>Drops a database: kills its connections and deletes its file.</summary>
		public static void Drop(string server, string database)
		{
			string file = DatabaseFile(server, database);
			if (!File.Exists(file)) throw new Exception("Cannot drop the database '" + database + "', because it does not exist or you do not have permission.");
			KillConnections(server, database, null);
			File.Delete(file);
			foreach (string extra in new[] { "-journal", "-wal", "-shm" }) if (File.Exists(file + extra)) File.Delete(file + extra);
		}
		#endregion

		#region Permissions
		/// <summary>Server role level of a login: 0 sysadmin (Windows users), 1 dbcreator, 3 public.</summary>
		public static int ServerRoleLevel(string server, string user)
		{
			LoginEntry e = string.IsNullOrEmpty(user) ? null : FindLogin(server, user);
			if (e == null) return IsWindowsUser(user) ? 0 : 3;
			if (e.ServerRoles.Contains("sysadmin", StringComparer.OrdinalIgnoreCase)) return 0;
			return e.ServerRoles.Contains("dbcreator", StringComparer.OrdinalIgnoreCase) ? 1 : 3;
		}

		/// <summary>Throws unless the login may read (any role) or own (db_owner) a database.</summary>
		public static void CheckDatabaseAccess(string server, string user, string database, bool owner)
		{
			List<string> roles = DatabaseRoles(server, user, database);
			if (owner ? !roles.Contains("db_owner", StringComparer.OrdinalIgnoreCase) : roles.Count == 0)
				throw new Exception("The server principal \"" + (string.IsNullOrEmpty(user) ? Environment.UserName : user)
					+ "\" is not able to access the database \"" + database + "\" under the current security context.");
		}
		#endregion

		#region Operations
		/// <summary>A file name as the tools pass it ("[path]", backslashes) as a full local path.</summary>
		static string LocalPath(string file)
		{
			string f = (file ?? "").Trim();
			if (f.StartsWith("[") && f.EndsWith("]")) f = f.Substring(1, f.Length - 2);
			if (Path.DirectorySeparatorChar == '/') f = f.Replace('\\', '/');
			return Path.GetFullPath(f);
		}

		static SqliteConnection OpenFile(string file)
		{
			SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
			c.Open();
			Exec(c, "PRAGMA journal_mode=DELETE");
			return c;
		}

		static void Exec(SqliteConnection c, string sql)
		{
			using (SqliteCommand cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
		}

		static long Scalar(SqliteConnection c, string sql)
		{
			using (SqliteCommand cmd = c.CreateCommand()) { cmd.CommandText = sql; return Convert.ToInt64(cmd.ExecuteScalar()); }
		}

		static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }

		/// <summary>
		/// Replaces the content of targetFile (created when missing) with that of sourceFile, object by object, in one
		/// transaction; keepTargetMeta keeps the target's __server_meta. Reports ("Copying T: n rows", n, percent) per table;
		/// returns the target's page count.
		/// </summary>
		static long CopyContent(string sourceFile, string targetFile, bool keepTargetMeta, Action<string, long, int> progress)
		{
			using (SqliteConnection c = OpenFile(targetFile))
			{
				using (SqliteCommand a = c.CreateCommand())
				{
					a.CommandText = "ATTACH DATABASE @file AS src";
					a.Parameters.AddWithValue("@file", sourceFile);
					a.ExecuteNonQuery();
				}
				try
				{
					using (SqliteTransaction tx = c.BeginTransaction())
					{
						string skip = keepTargetMeta ? " AND name <> '__server_meta'" : "";
						List<string[]> drop = new List<string[]>(), copy = new List<string[]>();
						using (SqliteCommand q = c.CreateCommand())
						{
							q.CommandText = "SELECT type, name, sql FROM main.sqlite_master WHERE type IN ('view','trigger','table') AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\'" + skip
								+ " ORDER BY CASE type WHEN 'view' THEN 0 WHEN 'trigger' THEN 1 ELSE 2 END";
							using (SqliteDataReader r = q.ExecuteReader()) while (r.Read()) drop.Add(new[] { r.GetString(0), r.GetString(1) });
							q.CommandText = "SELECT type, name, sql FROM src.sqlite_master WHERE sql IS NOT NULL AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\'" + skip + " ORDER BY rowid";
							using (SqliteDataReader r = q.ExecuteReader()) while (r.Read()) copy.Add(new[] { r.GetString(0), r.GetString(1), r.GetString(2) });
						}
						foreach (string[] o in drop) Exec(c, "DROP " + o[0].ToUpperInvariant() + " IF EXISTS main." + Quote(o[1]));
						List<string[]> tables = copy.Where(o => o[0] == "table").ToList();
						foreach (string[] t in tables) Exec(c, t[2]);
						long[] counts = tables.Select(t => Scalar(c, "SELECT COUNT(*) FROM src." + Quote(t[1]))).ToArray();
						long total = counts.Sum() + counts.Length, done = 0;
						for (int i = 0; i < tables.Count; i++)
						{
							Exec(c, "INSERT INTO main." + Quote(tables[i][1]) + " SELECT * FROM src." + Quote(tables[i][1]));
							done += counts[i] + 1;
							if (progress != null) progress("Copying " + tables[i][1] + ": " + counts[i] + " rows", counts[i], (int)(done * 100 / total));
						}
						if (Scalar(c, "SELECT COUNT(*) FROM main.sqlite_master WHERE name = 'sqlite_sequence'") > 0)
						{
							Exec(c, "DELETE FROM main.sqlite_sequence");
							if (Scalar(c, "SELECT COUNT(*) FROM src.sqlite_master WHERE name = 'sqlite_sequence'") > 0)
								Exec(c, "INSERT INTO main.sqlite_sequence SELECT * FROM src.sqlite_sequence");
						}
						foreach (string[] o in copy.Where(o => o[0] != "table")) Exec(c, o[2]);
						Exec(c, "PRAGMA main.user_version = " + Scalar(c, "PRAGMA src.user_version"));
						tx.Commit();
					}
				}
				finally
				{
					Exec(c, "DETACH DATABASE src");
				}
				return Scalar(c, "PRAGMA main.page_count");
			}
		}

		/// <summary>A percent reporter that calls raise once for each multiple of step reached (10, 20, ... 100).</summary>
		public static Action<int> Steps(int step, Action<int> raise)
		{
			int last = 0;
			step = Math.Max(step, 1);
			return pct =>
			{
				for (int p = (last / step + 1) * step; p <= Math.Min(pct, 100); p += step) raise(p);
				last = Math.Max(last, Math.Min(pct, 100) / step * step);
			};
		}

		/// <summary>Text of a finished backup or restore, as the server reports it.</summary>
		static string Processed(string action, long pages, long bytes, TimeSpan time)
		{
			double seconds = Math.Max(time.TotalSeconds, 0.001);
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} DATABASE successfully processed {1} pages in {2:0.000} seconds ({3:0.000} MB/sec).",
				action, pages, seconds, bytes / 1048576.0 / seconds);
		}

		/// <summary>Backs a database up to a file (replaced if present); returns the completion text.</summary>
		public static string Backup(string server, string user, string database, string file, Action<int> percent)
		{
			string source = DatabaseFile(server, database);
			if (!File.Exists(source))
				throw new Exception("Could not locate entry in sysdatabases for database '" + database + "'. No entry found with that name. BACKUP DATABASE is terminating abnormally.");
			if (!DatabaseRoles(server, user, database).Any(r => r.Equals("db_owner", StringComparison.OrdinalIgnoreCase) || r.Equals("db_backupoperator", StringComparison.OrdinalIgnoreCase)))
				throw new Exception("BACKUP DATABASE permission denied in database '" + database + "'. BACKUP DATABASE is terminating abnormally.");
			string target = LocalPath(file), temp = target + ".tmp";
			if (!Directory.Exists(Path.GetDirectoryName(target)))
				throw new Exception("Cannot open backup device '" + target + "'. Operating system error 3(The system cannot find the path specified.). BACKUP DATABASE is terminating abnormally.");
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			if (File.Exists(temp)) File.Delete(temp);
			long pages;
			try
			{
				pages = CopyContent(source, temp, false, (text, rows, pct) => { if (percent != null) percent(pct); });
				if (File.Exists(target)) File.Delete(target);
				File.Move(temp, target);
			}
			finally
			{
				if (File.Exists(temp)) File.Delete(temp);
			}
			return Processed("BACKUP", pages, new FileInfo(target).Length, watch.Elapsed);
		}

		/// <summary>Checks a backup file (SQLite header, __server_meta, version); returns its logical data and log names.</summary>
		public static string[] ReadFileList(string file)
		{
			string path = LocalPath(file);
			if (!File.Exists(path))
				throw new Exception("Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.). RESTORE FILELIST is terminating abnormally.");
			string bad = "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family. RESTORE FILELIST is terminating abnormally.";
			byte[] header = new byte[16];
			using (FileStream fs = File.OpenRead(path)) if (fs.Read(header, 0, 16) < 16) throw new Exception(bad);
			if (System.Text.Encoding.ASCII.GetString(header) != "SQLite format 3\0") throw new Exception(bad);
			try
			{
				using (SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, ReadOnly = true, FailIfMissing = true }.ToString()))
				{
					c.Open();
					using (SqliteCommand cmd = c.CreateCommand())
					{
						cmd.CommandText = "SELECT logical_data, logical_log, server_version FROM __server_meta";
						using (SqliteDataReader r = cmd.ExecuteReader())
						{
							if (!r.Read() || Convert.ToInt32(r.GetValue(2)) > VersionMajor) throw new Exception(bad);
							return new[] { r.GetString(0), r.GetString(1) };
						}
					}
				}
			}
			catch (SqliteException) { throw new Exception(bad); }
		}

		/// <summary>Restores a database from a backup file (replacing an existing one only when asked); returns the completion text.</summary>
		public static string Restore(string server, string user, string database, string file, bool replace, Action<int> percent)
		{
			ReadFileList(file);
			if (ServerRoleLevel(server, user) > 1)
				throw new Exception("CREATE DATABASE permission denied in database 'master'. RESTORE DATABASE is terminating abnormally.");
			string source = LocalPath(file), target = DatabaseFile(server, database), temp = target + ".tmp";
			if (File.Exists(target))
			{
				if (!replace)
					throw new Exception("The backup set holds a backup of a database other than the existing '" + database + "' database. RESTORE DATABASE is terminating abnormally.");
				KillConnections(server, database, null);
				if (InUse(server, database, null))
					throw new Exception("Exclusive access could not be obtained because the database is in use. RESTORE DATABASE is terminating abnormally.");
			}
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			long length = new FileInfo(source).Length, done = 0;
			int reported = 0;
			try
			{
				using (FileStream from = File.OpenRead(source))
				using (FileStream to = File.Create(temp))
				{
					byte[] buffer = new byte[1 << 16];
					for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0; )
					{
						to.Write(buffer, 0, n);
						done += n;
						int pct = (int)(done * 100 / Math.Max(length, 1));
						if (percent != null && pct > reported) { reported = pct; percent(pct); }
					}
				}
				if (File.Exists(target)) File.Delete(target);
				File.Move(temp, target);
			}
			finally
			{
				if (File.Exists(temp)) File.Delete(temp);
			}
			long pages;
			using (SqliteConnection c = OpenFile(target)) pages = Scalar(c, "PRAGMA page_count");
			return Processed("RESTORE", pages, length, watch.Elapsed);
		}

		/// <summary>
		/// Copies a whole database into an existing one on the same or another server (both logins checked; the target
		/// keeps its __server_meta and its logins). Reports ("Copying T: n rows", percent) per table.
		/// </summary>
		public static void CopyDatabase(string sourceServer, string sourceDatabase, string sourceUser, string sourcePassword,
			string targetServer, string targetDatabase, string targetUser, string targetPassword, Action<string, long, int> progress)
		{
			Authenticate(sourceServer, sourceUser, sourcePassword);
			Authenticate(targetServer, targetUser, targetPassword);
			foreach (string[] side in new[] { new[] { sourceServer, sourceDatabase, sourceUser }, new[] { targetServer, targetDatabase, targetUser } })
				if (!DatabaseExists(side[0], side[1]))
					throw new Exception("Cannot open database \"" + side[1] + "\" requested by the login. The login failed.");
			CheckDatabaseAccess(sourceServer, sourceUser, sourceDatabase, false);
			CheckDatabaseAccess(targetServer, targetUser, targetDatabase, true);
			string source = DatabaseFile(sourceServer, sourceDatabase), target = DatabaseFile(targetServer, targetDatabase);
			if (string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
				throw new Exception("The source and destination databases are the same.");
			CopyContent(source, target, true, progress);
		}
		#endregion
	}
}
