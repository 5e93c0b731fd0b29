/*
 * Declares the schema for the property, value, citation, reaction, structure and sundry-data
 * tables, and lets this one object serve as every data manager by returning itself.
 * CreateDataSchema, ReadDatabankContents and DeleteDatabankData implement partial methods declared
 * in another part of the class. They work on the connection passed to them, not on the Connection
 * property. In a PropertyValue row, Kind says how to read the compound columns C1 to C4, and the
 * constants here are those Kind codes.
 */
using System.Collections;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The property, value, citation, reaction, structure and sundry-data tables of a database,
	/// and the managers that read and write them (this object itself).
	/// </summary>
	public partial class SqlServerDatabase : IPropertyManager, IPropertyValueManager, ICitationManager, IReactionManager,
		IMolDataManager, ISundryDataManager, ISupportsProperties, ISupportsPropertyValues, ISupportsCitations,
		ISupportsReactions, ISupportsMolData, ISupportsSundryData
	{
		/// <summary>PropertyValue.Kind of each kind of value.</summary>
		internal const int KindUnary = 0, KindGlobal = 1, KindBinary = 2, KindPair = 3, KindTernary = 4;

		/// <summary>The tables of this part; every statement may run again on an existing database.</summary>
		private const string DataSchema =
			"CREATE TABLE IF NOT EXISTS UnitRow(Name TEXT PRIMARY KEY COLLATE NOCASE, DefaultUOM TEXT);"
			+ "CREATE TABLE IF NOT EXISTS Property(Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL UNIQUE COLLATE NOCASE,"
			+ " Description TEXT, IsGlobal INTEGER NOT NULL, DataType INTEGER NOT NULL, InteractionType INTEGER NOT NULL,"
			+ " CompoundType INTEGER NOT NULL, ElementCount INTEGER NOT NULL, IsUser INTEGER NOT NULL);"
			+ "CREATE TABLE IF NOT EXISTS PropertyElement(PropertyId INTEGER NOT NULL, Idx INTEGER NOT NULL, Label TEXT,"
			+ " Symmetry INTEGER, UnitRowName TEXT, PRIMARY KEY(PropertyId, Idx));"
			+ "CREATE TABLE IF NOT EXISTS PropertyEnumeration(PropertyId INTEGER NOT NULL, Seq INTEGER NOT NULL, Value TEXT,"
			+ " PRIMARY KEY(PropertyId, Seq));"
			// Kind 0 unary, 1 global (DatabankId 0), 2 binary (C1 i, C2 j), 3 pair (members (C1, C2) and (C3, C4), 0 = none)
			+ "CREATE TABLE IF NOT EXISTS PropertyValue(Id INTEGER PRIMARY KEY AUTOINCREMENT, PropertyId INTEGER NOT NULL,"
			+ " DatabankId INTEGER NOT NULL, Kind INTEGER NOT NULL, C1 INTEGER NOT NULL, C2 INTEGER NOT NULL, C3 INTEGER NOT NULL,"
			+ " C4 INTEGER NOT NULL, IsText INTEGER NOT NULL, Uncertainty TEXT, UncertaintySource TEXT, DataSourceType TEXT,"
			+ " Notes TEXT, History TEXT, CitationName TEXT, UNIQUE(PropertyId, DatabankId, C1, C2, C3, C4));"
			+ "CREATE INDEX IF NOT EXISTS IX_PropertyValue_Databank ON PropertyValue(DatabankId, Kind);"
			+ "CREATE INDEX IF NOT EXISTS IX_PropertyValue_C1 ON PropertyValue(C1);"
			+ "CREATE TABLE IF NOT EXISTS PropertyValueElement(PropertyValueId INTEGER NOT NULL, Idx INTEGER NOT NULL, Num DOUBLE,"
			+ " Text TEXT, PRIMARY KEY(PropertyValueId, Idx));"
			+ "CREATE TABLE IF NOT EXISTS Citation(Name TEXT PRIMARY KEY COLLATE NOCASE, Title TEXT, Authors TEXT, Journal TEXT,"
			+ " Volume TEXT, Book TEXT, Publisher TEXT, Pages TEXT, Date TEXT, Notes TEXT);"
			+ "CREATE TABLE IF NOT EXISTS Reaction(Id INTEGER PRIMARY KEY AUTOINCREMENT, DatabankId INTEGER NOT NULL,"
			+ " Name TEXT NOT NULL UNIQUE COLLATE NOCASE, Type TEXT, Basis TEXT, Phase TEXT, EquationType TEXT, SymEqConstBasis TEXT);"
			+ "CREATE TABLE IF NOT EXISTS ReactionSpecies(ReactionId INTEGER NOT NULL, Seq INTEGER NOT NULL,"
			+ " Synonym TEXT COLLATE NOCASE, Coefficient DOUBLE, Exponent DOUBLE, PRIMARY KEY(ReactionId, Seq));"
			+ "CREATE INDEX IF NOT EXISTS IX_ReactionSpecies_Synonym ON ReactionSpecies(Synonym);"
			+ "CREATE TABLE IF NOT EXISTS ReactionConstant(ReactionId INTEGER NOT NULL, Symmetric INTEGER NOT NULL,"
			+ " Seq INTEGER NOT NULL, Value DOUBLE, PRIMARY KEY(ReactionId, Symmetric, Seq));"
			+ "CREATE TABLE IF NOT EXISTS MolStructure(CompoundId INTEGER NOT NULL, Format INTEGER NOT NULL, Structure TEXT,"
			+ " PRIMARY KEY(CompoundId, Format));"
			+ "CREATE TABLE IF NOT EXISTS SundryData(Key TEXT PRIMARY KEY COLLATE NOCASE, Kind TEXT NOT NULL,"
			+ " DatabankName TEXT COLLATE NOCASE, Payload TEXT);";

		/// <summary>
		/// If any statement of the script throws, Commit is never reached and disposing the
		/// transaction rolls back whatever the script had already done. The IF NOT EXISTS clauses
		/// make a repeat run on an existing database leave its tables as they are.
		/// </summary>
		partial void CreateDataSchema(SqliteConnection connection)
		{
			using (SqliteTransaction transaction = connection.BeginTransaction())
			{
				GatewaySql.Exec(connection, DataSchema);
				transaction.Commit();
			}
		}

		partial void ReadDatabankContents(SqliteConnection connection, Hashtable contents)
		{
			// The array is indexed by Kind: 0 unary gives ContentPure, 1 global gives 0 (those
			// rows are excluded by the WHERE anyway), 2 gives ContentBinary, 3 gives ContentPair
			// and 4 gives ContentTernary. So only Kind values 0 to 4 can be read here.
			int[] flags = { ContentPure, 0, ContentBinary, ContentPair, ContentTernary };
			foreach (object[] row in GatewaySql.Rows(connection, "SELECT DISTINCT DatabankId, Kind FROM PropertyValue WHERE Kind <> @p0", KindGlobal))
				AddContent(contents, GatewaySql.Long(row[0]), flags[(int)GatewaySql.Long(row[1])]);
			// A databank with at least one reaction also gets ContentReaction.
			foreach (object[] row in GatewaySql.Rows(connection, "SELECT DISTINCT DatabankId FROM Reaction"))
				AddContent(contents, GatewaySql.Long(row[0]), ContentReaction);
		}

		private static void AddContent(Hashtable contents, long databankId, int flag)
		{
			// ORs the flag into whatever the databank already has. For example, databank 7 with
			// unary and binary rows goes from 0 to ContentPure, then to ContentPure |
			// ContentBinary. The keys are boxed long values, so lookups must use a long.
			contents[databankId] = (contents.ContainsKey(databankId) ? (int)contents[databankId] : 0) | flag;
		}

		partial void DeleteDatabankData(SqliteConnection connection, long databankId)
		{
			// The name is read first because SundryData links to a databank by name, not by id.
			// When no Databank row has this id, the name is null and the SundryData delete matches
			// nothing.
			string name = GatewaySql.Str(GatewaySql.Scalar(connection, "SELECT Name FROM Databank WHERE Id = @p0", databankId));
			// Element, species and constant rows are deleted before their parent rows, because the
			// subqueries find them through parent rows that must still exist.
			GatewaySql.Exec(connection, "DELETE FROM PropertyValueElement WHERE PropertyValueId IN (SELECT Id FROM PropertyValue WHERE DatabankId = @p0);"
				+ "DELETE FROM PropertyValue WHERE DatabankId = @p0;"
				+ "DELETE FROM ReactionSpecies WHERE ReactionId IN (SELECT Id FROM Reaction WHERE DatabankId = @p0);"
				+ "DELETE FROM ReactionConstant WHERE ReactionId IN (SELECT Id FROM Reaction WHERE DatabankId = @p0);"
				+ "DELETE FROM Reaction WHERE DatabankId = @p0;"
				+ "DELETE FROM SundryData WHERE DatabankName = @p1;", databankId, name);
		}

		/// <summary>
		/// Each manager property returns this object, so all managers share one connection and its
		/// state.
		/// </summary>
		public IPropertyManager PropertyManager
		{
			get { return this; }
		}

		public IPropertyValueManager PropertyValueManager
		{
			get { return this; }
		}

		public ICitationManager CitationManager
		{
			get { return this; }
		}

		public IReactionManager ReactionManager
		{
			get { return this; }
		}

		public IMolDataManager MolDataManager
		{
			get { return this; }
		}

		public ISundryDataManager SundryDataManager
		{
			get { return this; }
		}

		/// <summary>
		/// These explicit interface members give each manager's Database back as this same object.
		/// </summary>
		IDatabase IPropertyManager.Database
		{
			get { return this; }
		}

		IDatabase IPropertyValueManager.Database
		{
			get { return this; }
		}

		IDatabase IReactionManager.Database
		{
			get { return this; }
		}
	}
}
