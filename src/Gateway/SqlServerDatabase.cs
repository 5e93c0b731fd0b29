using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SqlServerStandIn;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// An APED database on a SQL Server: one SQLite file that SqlServerStandIn.ApedServerHost keeps
	/// for the server. This part holds the connection, the creation of the database, its
	/// DatabaseInfo settings and its databanks.
	/// </summary>
	public partial class SqlServerDatabase : Database, IDatabase, IDatabankManager, ISupportsCompounds, IDisposable
	{
		/// <summary>Product-year version given to new databases (reactions with symmetric constants).</summary>
		internal const int CurrentDatabaseVersion = 2008;

		/// <summary>Content flags of a databank, as filled by ReadDatabankContents.</summary>
		internal const int ContentPure = 1, ContentBinary = 2, ContentTernary = 4, ContentPair = 8, ContentReaction = 16;

		private SqliteConnection myConnection;
		private string myAlias = "";
		private string myDataSource = "";
		private string myUserName = "";
		private string myDatabaseName = "";
		private SqlServerCompoundManager myCompoundManager;

		public SqlServerDatabase()
		{
			myCompoundManager = new SqlServerCompoundManager(this);
		}

		/// <summary>Called by CreateNew after the tables of this part, outside any transaction.</summary>
		partial void CreateDataSchema(SqliteConnection connection);

		/// <summary>
		/// Adds to contents (databank Id to int) the Content* flags of the data each databank
		/// holds; databanks not listed hold nothing.
		/// </summary>
		partial void ReadDatabankContents(SqliteConnection connection, Hashtable contents);

		/// <summary>Deletes everything stored in a databank; runs inside DeleteDatabank's transaction.</summary>
		partial void DeleteDatabankData(SqliteConnection connection, long databankId);

		#region Connection
		/// <summary>The open connection; GatewayException when the database is not connected.</summary>
		internal SqliteConnection Connection
		{
			get
			{
				if (myConnection == null) throw new GatewayException("The database " + myAlias + " is not connected.");
				return myConnection;
			}
		}

		/// <summary>The name of the database on its server.</summary>
		public string DatabaseName
		{
			get { return myDatabaseName; }
		}

		public string Alias
		{
			get { return myAlias; }
		}

		public string DataSource
		{
			get { return myDataSource; }
		}

		public string UserName
		{
			get { return myUserName; }
		}

		public bool Connect(string alias, string dataSource, string userName, string password, string databaseName)
		{
			CloseConnection();
			if (string.IsNullOrEmpty(databaseName)) databaseName = alias;
			try
			{
				ApedServerHost.Authenticate(dataSource, userName, password);
			}
			catch (Exception ex)
			{
				throw new GatewayException(ex.Message, ex);
			}
			if (!ApedServerHost.DatabaseExists(dataSource, databaseName)) return false;
			try
			{
				ApedServerHost.CheckDatabaseAccess(dataSource, userName, databaseName, false);
				myConnection = ApedServerHost.Open(dataSource, databaseName, false);
			}
			catch (Exception)
			{
				return false;
			}
			SetIdentity(alias, dataSource, userName, databaseName);
			return true;
		}

		/// <summary>
		/// Creates the database databaseName on server dataSource with the APED schema and connects
		/// to it under alias. The server keeps its databases in its own folder, so dataFilePath and
		/// logFilePath (empty at every call) name nothing here.
		/// </summary>
		public void CreateNew(string databaseName, string dataSource, string userName, string password, string alias,
			string dataFilePath, string logFilePath, string creatorPassword)
		{
			CloseConnection();
			SqliteConnection connection;
			try
			{
				ApedServerHost.Authenticate(dataSource, userName, password);
				if (!ApedServerHost.IsServerRoleMember(dataSource, userName, "dbcreator"))
					throw new Exception("CREATE DATABASE permission denied in database 'master'.");
				connection = ApedServerHost.Open(dataSource, databaseName, true);
			}
			catch (Exception ex)
			{
				throw new GatewayException(ex.Message, ex);
			}
			try
			{
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					GatewaySql.Exec(connection,
						"CREATE TABLE DatabaseInfo(Key TEXT PRIMARY KEY, Value TEXT);"
						+ "CREATE TABLE Databank(Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL UNIQUE COLLATE NOCASE,"
						+ " Description TEXT, ContentTypes INTEGER);"
						+ "CREATE TABLE Compound(Id INTEGER PRIMARY KEY AUTOINCREMENT, CompoundType INTEGER NOT NULL DEFAULT 0);"
						+ "CREATE TABLE Identifier(Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL UNIQUE COLLATE NOCASE,"
						+ " Description TEXT, AllowMultiples INTEGER NOT NULL);"
						+ "CREATE TABLE IdentifierValue(CompoundId INTEGER NOT NULL REFERENCES Compound(Id),"
						+ " IdentifierId INTEGER NOT NULL REFERENCES Identifier(Id), Seq INTEGER NOT NULL, Value TEXT NOT NULL COLLATE NOCASE,"
						+ " PRIMARY KEY(CompoundId, IdentifierId, Seq));"
						+ "CREATE INDEX IX_IdentifierValue_Value ON IdentifierValue(IdentifierId, Value);"
						+ "CREATE TABLE DatabankCompound(DatabankId INTEGER NOT NULL REFERENCES Databank(Id),"
						+ " CompoundId INTEGER NOT NULL REFERENCES Compound(Id), PRIMARY KEY(DatabankId, CompoundId));"
						+ "CREATE INDEX IX_DatabankCompound_Compound ON DatabankCompound(CompoundId);");
					string insertInfo = "INSERT INTO DatabaseInfo(Key, Value) VALUES(@p0, @p1)";
					GatewaySql.Exec(connection, insertInfo, "Description", "");
					GatewaySql.Exec(connection, insertInfo, "Version", ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER.ToString());
					GatewaySql.Exec(connection, insertInfo, "DatabaseVersion", CurrentDatabaseVersion.ToString());
					GatewaySql.Exec(connection, insertInfo, "DatabaseIdentity", Guid.NewGuid().ToString());
					GatewaySql.Exec(connection, insertInfo, "CreatorPwdHash", ApedServerHost.HashPassword(creatorPassword));
					string insertIdentifier = "INSERT INTO Identifier(Name, Description, AllowMultiples) VALUES(@p0, @p1, 0)";
					GatewaySql.Exec(connection, insertIdentifier, SqlServerCompoundManager.NameIdentifier, "Compound name");
					GatewaySql.Exec(connection, insertIdentifier, SqlServerCompoundManager.AliasIdentifier, "Compound alias");
					GatewaySql.Exec(connection, insertIdentifier, SqlServerCompoundManager.CasrnIdentifier, "CAS registry number");
					transaction.Commit();
				}
				CreateDataSchema(connection);
			}
			catch (Exception ex)
			{
				ApedServerHost.Close(connection);
				ApedServerHost.Drop(dataSource, databaseName);
				throw new GatewayException("The database " + databaseName + " could not be created: " + ex.Message, ex);
			}
			myConnection = connection;
			SetIdentity(alias, dataSource, userName, databaseName);
		}

		private void SetIdentity(string alias, string dataSource, string userName, string databaseName)
		{
			myAlias = alias;
			myDataSource = dataSource;
			myUserName = userName ?? "";
			myDatabaseName = databaseName;
		}

		/// <summary>Closes the connection; the object can connect again.</summary>
		public void CloseConnection()
		{
			SqliteConnection connection = myConnection;
			myConnection = null;
			ApedServerHost.Close(connection);
		}

		public void Dispose()
		{
			CloseConnection();
		}
		#endregion

		#region DatabaseInfo
		/// <summary>A DatabaseInfo value, or null when the key (or the table) is missing.</summary>
		internal string GetInfo(string key)
		{
			try
			{
				return GatewaySql.Str(GatewaySql.Scalar(Connection, "SELECT Value FROM DatabaseInfo WHERE Key = @p0", key));
			}
			catch (SqliteException)
			{
				return null;
			}
		}

		/// <summary>Stores a DatabaseInfo value.</summary>
		internal void SetInfo(string key, string value)
		{
			GatewaySql.Exec(Connection, "INSERT OR REPLACE INTO DatabaseInfo(Key, Value) VALUES(@p0, @p1)", key, value);
		}

		private int GetIntInfo(string key)
		{
			int value;
			return int.TryParse(GetInfo(key), out value) ? value : 0;
		}

		public string Description
		{
			get { return GetInfo("Description") ?? ""; }
		}

		public int Version
		{
			get { return GetIntInfo("Version"); }
		}

		public int DatabaseVersion
		{
			get { return GetIntInfo("DatabaseVersion"); }
		}

		public bool UpdateDatabaseDescription(string description)
		{
			try
			{
				SetInfo("Description", description ?? "");
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		#region Databanks
		public ICompoundManager CompoundManager
		{
			get { return myCompoundManager; }
		}

		/// <summary>The compound manager with its helpers for the other parts.</summary>
		internal SqlServerCompoundManager Compounds
		{
			get { return myCompoundManager; }
		}

		public void EnumerateDatabanks(out IDatabankCollection databanks)
		{
			DatabankCollection collection = new DatabankCollection();
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection, "SELECT Id, Name, Description FROM Databank ORDER BY Name")))
				collection.Add(new SqlServerDatabank(this, GatewaySql.Long(row[0]), GatewaySql.Str(row[1]), GatewaySql.Str(row[2])));
			databanks = collection;
		}

		public void GetDbanksByContentDataTypes(out ICollection pure, out ICollection binary, out ICollection ternary,
			out ICollection pair, out ICollection reaction)
		{
			ArrayList[] lists = { new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList() };
			Hashtable contents = new Hashtable();
			List<object[]> rows = Run(() =>
			{
				ReadDatabankContents(Connection, contents);
				return GatewaySql.Rows(Connection, "SELECT Id, Name, Description, ContentTypes FROM Databank ORDER BY Name");
			});
			foreach (object[] row in rows)
			{
				long id = GatewaySql.Long(row[0]);
				int flags = (int)GatewaySql.Long(row[3]) | (contents.ContainsKey(id) ? (int)contents[id] : 0);
				if (flags == 0) flags = ContentPure;
				SqlServerDatabank databank = new SqlServerDatabank(this, id, GatewaySql.Str(row[1]), GatewaySql.Str(row[2]));
				for (int i = 0; i < lists.Length; i++)
					if ((flags & (1 << i)) != 0) lists[i].Add(databank);
			}
			pure = lists[0];
			binary = lists[1];
			ternary = lists[2];
			pair = lists[3];
			reaction = lists[4];
		}

		public IDatabank AddDatabank(string name, ICollection dataTypes, string description)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A databank needs a name.");
			object flags = null;
			if (dataTypes != null)
			{
				int value = 0;
				foreach (InteractionType type in dataTypes) value |= 1 << (int)type;
				flags = value;
			}
			long id = Run(() =>
			{
				if (GatewaySql.Scalar(Connection, "SELECT Id FROM Databank WHERE Name = @p0", name) != null)
					throw new GatewayException("A databank named " + name + " already exists in the database " + myAlias + ".");
				return GatewaySql.Insert(Connection, "INSERT INTO Databank(Name, Description, ContentTypes) VALUES(@p0, @p1, @p2)",
					name, description, flags);
			});
			return new SqlServerDatabank(this, id, name, description);
		}

		public override void DeleteDatabank(IDatabank databank)
		{
			Run(() =>
			{
				long id = DatabankId(databank);
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					DeleteDatabankData(Connection, id);
					GatewaySql.Exec(Connection, "DELETE FROM DatabankCompound WHERE DatabankId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM Databank WHERE Id = @p0", id);
					transaction.Commit();
				}
				return id;
			});
		}

		/// <summary>Stores a databank's description; false when no row was changed.</summary>
		internal bool UpdateDatabankDescription(long databankId, string description)
		{
			return Run(() => GatewaySql.Exec(Connection, "UPDATE Databank SET Description = @p1 WHERE Id = @p0", databankId, description)) == 1;
		}

		/// <summary>The row id of a databank of this database (found by name if it comes from elsewhere).</summary>
		internal long DatabankId(IDatabank databank)
		{
			SqlServerDatabank own = databank as SqlServerDatabank;
			if (own != null && own.Database == this) return own.Id;
			object id = databank == null ? null : Run(() => GatewaySql.Scalar(Connection, "SELECT Id FROM Databank WHERE Name = @p0", databank.Name));
			if (id == null) throw new GatewayException("The databank " + (databank == null ? "" : databank.Name) + " is not in the database " + myAlias + ".");
			return GatewaySql.Long(id);
		}

		/// <summary>The databank with that row id, or null.</summary>
		internal IDatabank GetDatabank(long databankId)
		{
			List<object[]> rows = Run(() => GatewaySql.Rows(Connection, "SELECT Name, Description FROM Databank WHERE Id = @p0", databankId));
			return rows.Count == 0 ? null : new SqlServerDatabank(this, databankId, GatewaySql.Str(rows[0][0]), GatewaySql.Str(rows[0][1]));
		}

		/// <summary>Records that a compound is stored in a databank (done when a value is stored there).</summary>
		internal void LinkCompound(long databankId, long compoundId)
		{
			Run(() => GatewaySql.Exec(Connection, "INSERT OR IGNORE INTO DatabankCompound(DatabankId, CompoundId) VALUES(@p0, @p1)",
				databankId, compoundId));
		}
		#endregion

		/// <summary>Runs database work, turning SQLite errors into GatewayException.</summary>
		internal T Run<T>(Func<T> work)
		{
			try
			{
				return work();
			}
			catch (SqliteException ex)
			{
				throw new GatewayException(ex.Message, ex);
			}
		}
	}
}
