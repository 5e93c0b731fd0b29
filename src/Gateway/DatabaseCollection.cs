using System;
using System.Collections;
using System.IO;
using System.Text;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A set of connected databases, keyed by alias (without case). The registered databases are
	/// kept in a configuration file, one per line: alias, server, database name, user and
	/// password separated by tabs (user and password empty for Windows authentication); blank
	/// lines and lines starting with # are skipped.
	/// </summary>
	public class DatabaseCollection : IDatabaseCollection
	{
		private ArrayList myDatabases = new ArrayList();
		private Hashtable myPasswords = new Hashtable(StringComparer.OrdinalIgnoreCase);

		/// <summary>The default configuration file: $APED_DATABASES, else ~/.aped/databases.cfg.</summary>
		public static string DefaultConfigurationFile
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("APED_DATABASES");
				if (string.IsNullOrEmpty(file))
					file = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aped"), "databases.cfg");
				return file;
			}
		}

		/// <summary>
		/// Adds to the default configuration file a database to register (replacing one with the
		/// same alias); it connects as Connect(alias, dataSource, userName, password, databaseName).
		/// </summary>
		public static void Register(string alias, string dataSource, string userName, string password, string databaseName)
		{
			string[] fields = { alias, dataSource, databaseName ?? alias, userName ?? "", password ?? "" };
			foreach (string field in fields)
				if (field == null || field.IndexOfAny(new char[] { '\t', '\r', '\n' }) >= 0)
					throw new ArgumentException("A registered database needs an alias and a server, without tabs or line breaks.");
			ArrayList lines = OtherRegistrations(alias);
			lines.Add(string.Join("\t", fields));
			File.WriteAllLines(DefaultConfigurationFile, (string[])lines.ToArray(typeof(string)));
		}

		/// <summary>
		/// Removes a database from the default configuration file.
		/// </summary>
		public static void Unregister(string alias)
		{
			File.WriteAllLines(DefaultConfigurationFile, (string[])OtherRegistrations(alias).ToArray(typeof(string)));
		}

		/// <summary>The lines of the default configuration file that register other aliases.</summary>
		private static ArrayList OtherRegistrations(string alias)
		{
			string file = DefaultConfigurationFile;
			ArrayList lines = new ArrayList();
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
					if (!string.Equals(line.Split('\t')[0].Trim(), alias.Trim(), StringComparison.OrdinalIgnoreCase)) lines.Add(line);
			}
			else
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			}
			return lines;
		}

		/// <summary>
		/// Connects the databases registered in config (null: the default configuration file) and
		/// adds those not yet in the set; a database that cannot be connected is left out.
		/// </summary>
		/// <param name="applicationPassword">The caller's application password; the databases are opened with the registered logins.</param>
		public void InitializeFromConfigurationFile(Stream config, string applicationPassword)
		{
			string text;
			if (config == null)
			{
				string file = DefaultConfigurationFile;
				if (!File.Exists(file)) return;
				text = File.ReadAllText(file);
			}
			else
			{
				using (StreamReader reader = new StreamReader(config, Encoding.UTF8, true, 4096, true)) text = reader.ReadToEnd();
			}
			foreach (string line in text.Split('\n'))
			{
				string[] fields = line.TrimEnd('\r').Split('\t');
				if (fields[0].Trim().Length == 0 || fields[0].StartsWith("#") || fields.Length < 2 || Contains(fields[0].Trim())) continue;
				SqlServerDatabase database = new SqlServerDatabase();
				string password = fields.Length > 4 ? fields[4] : "";
				try
				{
					if (database.Connect(fields[0].Trim(), fields[1].Trim(), fields.Length > 3 ? fields[3] : "", password,
						fields.Length > 2 ? fields[2].Trim() : null))
					{
						Add(database);
						myPasswords[database.Alias] = password;
						continue;
					}
				}
				catch (GatewayException)
				{
				}
				database.Dispose();
			}
		}

		/// <summary>The password a database read from a configuration file connected with ("" for others).</summary>
		public string RegisteredPassword(string alias)
		{
			return (string)myPasswords[alias] ?? "";
		}

		public void Add(IDatabase database)
		{
			myDatabases.Add(database);
		}

		public bool Contains(string alias)
		{
			return this[alias] != null;
		}

		public int Count
		{
			get { return myDatabases.Count; }
		}

		public IDatabase this[int index]
		{
			get { return (IDatabase)myDatabases[index]; }
		}

		/// <summary>The database with that alias (without case), or null.</summary>
		public IDatabase this[string alias]
		{
			get
			{
				foreach (IDatabase database in myDatabases)
					if (string.Equals(database.Alias, alias, StringComparison.OrdinalIgnoreCase)) return database;
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return myDatabases.GetEnumerator();
		}
	}
}
