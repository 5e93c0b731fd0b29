/*
 * Reads and writes compounds and their names in the SQLite tables Identifier, IdentifierValue,
 * Compound and DatabankCompound, through the connection of the owning SqlServerDatabase. Every
 * database call is routed through myDatabase.Run. Writes of several statements run inside one
 * transaction within a single Run call. An IIdentifier is turned into its stored row by name
 * (Resolve, where null means NAME) before it is used. A compound is located by its name under its
 * identifier (CompoundId) and read back through ReadCompounds, which also fills in its ALIAS.
 * Query parameters are positional, @p0, @p1 and so on. ReadCompounds always takes @p0 and @p1 for
 * itself, so the conditions passed to it start at @p2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// The compounds of a SqlServerDatabase: a compound is a row of Compound, its names are
	/// IdentifierValue rows under the identifiers (NAME, ALIAS, CASRN built in; others added by
	/// the user). Values of NAME, ALIAS and CASRN belong to one compound each.
	/// </summary>
	internal sealed class SqlServerCompoundManager : ICompoundManager
	{
		/// <summary>
		/// IsBuiltIn matches these names without case. A built-in identifier cannot be removed, its
		/// name can change only in case, and writing its values first checks that no other compound
		/// holds them.
		/// </summary>
		internal const string NameIdentifier = "NAME", AliasIdentifier = "ALIAS", CasrnIdentifier = "CASRN";

		/// <summary>
		/// ToIdentifier reads the columns by position in this order, and treats any non-zero
		/// AllowMultiples as true.
		/// </summary>
		private const string IdentifierSelect = "SELECT Id, Name, Description, AllowMultiples FROM Identifier";
		/// <summary>Compound rows named under the identifier @p0, with their ALIAS (@p1).</summary>
		private const string CompoundSelect = "SELECT c.Id, c.CompoundType,"
			+ " (SELECT v.Value FROM IdentifierValue v WHERE v.CompoundId = c.Id AND v.IdentifierId = @p0 ORDER BY v.Seq LIMIT 1) AS CName,"
			+ " (SELECT v.Value FROM IdentifierValue v JOIN Identifier i ON i.Id = v.IdentifierId"
			+ " WHERE v.CompoundId = c.Id AND i.Name = @p1 ORDER BY v.Seq LIMIT 1)"
			+ " FROM Compound c WHERE ";

		/// <summary>
		/// The owner that supplies the connection, Run, Alias and DatabankId. It is fixed for the
		/// life of this manager.
		/// </summary>
		private SqlServerDatabase myDatabase;

		internal SqlServerCompoundManager(SqlServerDatabase database)
		{
			myDatabase = database;
		}

		public IDatabase Database
		{
			get { return myDatabase; }
		}

		private SqliteConnection Connection
		{
			get { return myDatabase.Connection; }
		}

		private static bool IsBuiltIn(string identifierName)
		{
			return string.Equals(identifierName, NameIdentifier, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(identifierName, AliasIdentifier, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(identifierName, CasrnIdentifier, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Adds a parameter value and returns its name.</summary>
		private static string Arg(List<object> args, object value)
		{
			// The name follows the list position: with two entries already in the list, a third
			// value is named "@p2".
			args.Add(value);
			return "@p" + (args.Count - 1);
		}

		#region Identifiers
		/// <summary>The identifier with that name (without case), or null.</summary>
		internal IdentifierObject FindIdentifier(string name)
		{
			// When several rows match, only the first one returned is used.
			List<object[]> rows = myDatabase.Run(() => GatewaySql.Rows(Connection, IdentifierSelect + " WHERE Name = @p0", name));
			return rows.Count == 0 ? null : ToIdentifier(rows[0]);
		}

		private static IdentifierObject ToIdentifier(object[] row)
		{
			return new IdentifierObject(GatewaySql.Long(row[0]), GatewaySql.Str(row[1]), GatewaySql.Str(row[2]), GatewaySql.Long(row[3]) != 0);
		}

		/// <summary>The stored identifier of that name (null: NAME); GatewayException when there is none.</summary>
		private IdentifierObject Resolve(IIdentifier identifier)
		{
			// Only the name of the passed identifier is used. Its id and flags are read again from
			// the database, so an identifier object from elsewhere resolves to the stored row with
			// that name.
			return ResolveName(identifier == null ? NameIdentifier : identifier.Name);
		}

		private IdentifierObject ResolveName(string name)
		{
			IdentifierObject found = FindIdentifier(name);
			if (found == null) throw new GatewayException("The identifier " + name + " is not in the database " + myDatabase.Alias + ".");
			return found;
		}

		public void GetIdentifier(string identifierName, ref IIdentifier identifier)
		{
			// Sets the identifier to null when no identifier has that name.
			identifier = FindIdentifier(identifierName);
		}

		public void GetAllIdentifiers(out ICollection identifiers)
		{
			// Keyed by name, so enumeration yields identifiers sorted by name. A repeated key
			// overwrites the earlier entry.
			SortedList list = new SortedList();
			foreach (object[] row in myDatabase.Run(() => GatewaySql.Rows(Connection, IdentifierSelect)))
			{
				IdentifierObject identifier = ToIdentifier(row);
				list[identifier.Name] = identifier;
			}
			identifiers = list;
		}

		public void AddIdentifier(string name, string description, bool allowMultiples, ref IIdentifier identifier)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("An identifier needs a name.");
			// This name check runs outside the insert's Run call.
			if (FindIdentifier(name) != null) throw new GatewayException("The identifier " + name + " already exists in the database " + myDatabase.Alias + ".");
			long id = myDatabase.Run(() => GatewaySql.Insert(Connection, "INSERT INTO Identifier(Name, Description, AllowMultiples) VALUES(@p0, @p1, @p2)",
				name, description, allowMultiples ? 1 : 0));
			// The id returned by the insert becomes the new identifier's id.
			identifier = new IdentifierObject(id, name, description, allowMultiples);
		}

		public void UpdateIdentifier(ref IIdentifier identifier, string name, string description, bool allowMultiples)
		{
			// Resolving first means an identifier missing from the database fails before any of
			// the name checks run.
			IdentifierObject old = Resolve(identifier);
			if (string.IsNullOrEmpty(name)) throw new GatewayException("An identifier needs a name.");
			// A built-in identifier may still change its description, its AllowMultiples flag and
			// the case of its name.
			if (IsBuiltIn(old.Name) && !old.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				throw new GatewayException("The identifier " + old.Name + " is built in and keeps its name.");
			IdentifierObject other = FindIdentifier(name);
			// Keeping its own name is allowed. The check fails only when a different identifier
			// already has the new name.
			if (other != null && other.Id != old.Id) throw new GatewayException("The identifier " + name + " already exists in the database " + myDatabase.Alias + ".");
			myDatabase.Run(() => GatewaySql.Exec(Connection, "UPDATE Identifier SET Name = @p1, Description = @p2, AllowMultiples = @p3 WHERE Id = @p0",
				old.Id, name, description, allowMultiples ? 1 : 0));
			// The caller's reference is replaced by a new object that carries the stored id and
			// the new settings.
			identifier = new IdentifierObject(old.Id, name, description, allowMultiples);
		}

		public void RemoveIdentifier(IIdentifier identifier)
		{
			IdentifierObject old = Resolve(identifier);
			if (IsBuiltIn(old.Name)) throw new GatewayException("The identifier " + old.Name + " is built in and cannot be removed.");
			// The values are deleted before the identifier, in one transaction, and only Commit
			// makes the change stick. If an exception comes before Commit, disposing the
			// transaction rolls both deletes back.
			myDatabase.Run(() =>
			{
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					GatewaySql.Exec(Connection, "DELETE FROM IdentifierValue WHERE IdentifierId = @p0", old.Id);
					GatewaySql.Exec(Connection, "DELETE FROM Identifier WHERE Id = @p0", old.Id);
					transaction.Commit();
				}
				// The id is returned only because Run is given a function that returns a value.
				return old.Id;
			});
		}
		#endregion

		#region Compounds
		/// <summary>
		/// The compounds chosen by condition (parameters from @p2 on), named under identifier;
		/// those without a value under it are left out.
		/// </summary>
		private ArrayList ReadCompounds(IdentifierObject identifier, string condition, List<object> args)
		{
			// The identifier id and the name ALIAS become @p0 and @p1, and the caller's values
			// shift to @p2 onward. For this reason every condition passed here numbers its
			// placeholders from @p2.
			args.InsertRange(0, new object[] { identifier.Id, AliasIdentifier });
			ArrayList compounds = new ArrayList();
			// COLLATE NOCASE sorts the compounds by name without case.
			foreach (object[] row in myDatabase.Run(() => GatewaySql.Rows(Connection, CompoundSelect + condition + " ORDER BY CName COLLATE NOCASE", args.ToArray())))
			{
				// A null name column means the compound has no value under the identifier, so it
				// is skipped.
				if (row[2] == null) continue;
				// A compound without an ALIAS gets an empty alias rather than null.
				compounds.Add(new CompoundObject((int)GatewaySql.Long(row[0]), GatewaySql.Str(row[2]), GatewaySql.Str(row[3]) ?? "", "", "",
					identifier, (CompoundType)(int)GatewaySql.Long(row[1]), InteractionType.NONE, false));
			}
			return compounds;
		}

		/// <summary>The compound with that row id named under identifier (null: NAME), or null.</summary>
		internal ICompound LoadCompound(long compoundId, IIdentifier identifier)
		{
			// The condition uses @p2 because ReadCompounds takes @p0 and @p1 for itself.
			ArrayList found = ReadCompounds(Resolve(identifier), "c.Id = @p2", new List<object> { compoundId });
			return found.Count == 0 ? null : (ICompound)found[0];
		}

		/// <summary>The row id of the compound holding value under identifier (null: NAME); 0 when none.</summary>
		internal long FindCompoundId(string value, IIdentifier identifier)
		{
			IdentifierObject stored = Resolve(identifier);
			// When several compounds hold the value, the lowest compound id is returned.
			return GatewaySql.Long(myDatabase.Run(() => GatewaySql.Scalar(Connection,
				"SELECT CompoundId FROM IdentifierValue WHERE IdentifierId = @p0 AND Value = @p1 ORDER BY CompoundId LIMIT 1", stored.Id, value)));
		}

		/// <summary>The row id of a compound of this database, found by its name under its identifier.</summary>
		internal long CompoundId(ICompound compound)
		{
			if (compound == null) throw new GatewayException("No compound was given.");
			IdentifierObject identifier = Resolve(compound.Identifier);
			// The ORDER BY puts first the row whose CompoundId equals compound.Id, and otherwise
			// takes the lowest id. For example, if compounds 4 and 9 share the name and
			// compound.Id is 9, the result is 9.
			long id = GatewaySql.Long(myDatabase.Run(() => GatewaySql.Scalar(Connection, "SELECT CompoundId FROM IdentifierValue"
				+ " WHERE IdentifierId = @p0 AND Value = @p1 ORDER BY CompoundId = @p2 DESC, CompoundId LIMIT 1",
				identifier.Id, compound.Compound1Name, compound.Id)));
			if (id == 0) throw new GatewayException("The compound " + compound.Compound1Name + " is not in the database " + myDatabase.Alias + ".");
			return id;
		}

		public void AddCompound(string name, IIdentifier nameIdentifier, ref ICompound compound)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A compound needs a name.");
			IdentifierObject identifier = Resolve(nameIdentifier);
			long id = myDatabase.Run(() =>
			{
				// The value is checked against every compound, whether or not the identifier is
				// built in, because a new compound has no row of its own to exclude.
				CheckUnused(identifier, name, 0);
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// Every new compound is of type Standard. Its first and only value is stored
					// with Seq 0.
					long newId = GatewaySql.Insert(Connection, "INSERT INTO Compound(CompoundType) VALUES(@p0)", (int)CompoundType.Standard);
					GatewaySql.Exec(Connection, "INSERT INTO IdentifierValue(CompoundId, IdentifierId, Seq, Value) VALUES(@p0, @p1, 0, @p2)",
						newId, identifier.Id, name);
					transaction.Commit();
					return newId;
				}
			});
			// The new compound is read back so the returned object carries the name and alias
			// exactly as ReadCompounds builds them.
			compound = LoadCompound(id, identifier);
		}

		public void GetCompound(string identifierValue, IIdentifier identifier, ref ICompound compound)
		{
			long id = FindCompoundId(identifierValue, identifier);
			// The caller's compound is set to null when no compound holds the value.
			compound = id == 0 ? null : LoadCompound(id, identifier);
		}

		public void Find(IIdentifier identifier, int matchMode, string searchText, ICollection databanks, ICollection compoundTypes,
			IIdentifier resultIdentifier, out ICollection compounds)
		{
			// The two nulls reserve @p0 and @p1 so that Arg numbers the condition's parameters
			// from @p2. They are removed again before ReadCompounds inserts its own two values.
			List<object> args = new List<object> { null, null };
			string condition = "1 = 1";
			if (!string.IsNullOrEmpty(searchText))
			{
				// A matchMode of 0 compares exactly, 1 matches a prefix and any other value
				// matches anywhere. Backslash, % and _ are escaped so they match themselves. For
				// example, "5%_" in a contains search becomes "%5\%\_%".
				string pattern = matchMode == 0 ? searchText
					: (matchMode == 1 ? "" : "%") + searchText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
				// The searched identifier is resolved on its own, and may differ from
				// resultIdentifier, which names the compounds that are returned.
				condition += " AND EXISTS (SELECT 1 FROM IdentifierValue s WHERE s.CompoundId = c.Id AND s.IdentifierId = "
					+ Arg(args, Resolve(identifier).Id) + " AND s.Value " + (matchMode == 0 ? "= " : "LIKE ") + Arg(args, pattern)
					+ (matchMode == 0 ? ")" : " ESCAPE '\\')");
			}
			if (databanks != null)
			{
				List<string> names = new List<string>();
				// Each databank id becomes its own parameter. A compound matches when it belongs
				// to any of the listed databanks.
				foreach (IDatabank databank in databanks) names.Add(Arg(args, myDatabase.DatabankId(databank)));
				condition += " AND c.Id IN (SELECT CompoundId FROM DatabankCompound WHERE DatabankId IN (" + string.Join(", ", names) + "))";
			}
			if (compoundTypes != null)
			{
				List<string> names = new List<string>();
				foreach (CompoundType type in compoundTypes) names.Add(Arg(args, (int)type));
				condition += " AND c.CompoundType IN (" + string.Join(", ", names) + ")";
			}
			// Dropping the two reserved slots leaves the first condition value at index 0.
			// ReadCompounds puts the real @p0 and @p1 back in front of it.
			args.RemoveRange(0, 2);
			compounds = ReadCompounds(Resolve(resultIdentifier), condition, args);
		}

		public void GetAllCompounds(IDatabank databank, ref ICollection compounds)
		{
			// Resolving null selects NAME, so the compounds are named by their NAME values.
			compounds = ReadCompounds(Resolve(null), "c.Id IN (SELECT CompoundId FROM DatabankCompound WHERE DatabankId = @p2)",
				new List<object> { myDatabase.DatabankId(databank) });
		}

		public void GetCompoundDatabankList(ICompound compound, out ICollection databanks)
		{
			// This throws when the compound is not in this database.
			long id = CompoundId(compound);
			ArrayList list = new ArrayList();
			foreach (object[] row in myDatabase.Run(() => GatewaySql.Rows(Connection, "SELECT d.Id, d.Name, d.Description FROM Databank d"
				+ " JOIN DatabankCompound dc ON dc.DatabankId = d.Id WHERE dc.CompoundId = @p0 ORDER BY d.Name", id)))
				list.Add(new SqlServerDatabank(myDatabase, GatewaySql.Long(row[0]), GatewaySql.Str(row[1]), GatewaySql.Str(row[2])));
			databanks = list;
		}

		public bool NameAliasCasrnAlreadyExists(ArrayList values)
		{
			foreach (object item in values)
			{
				string value = item as string;
				// Items that are not strings, and empty strings, are skipped.
				if (string.IsNullOrEmpty(value)) continue;
				object used = myDatabase.Run(() => GatewaySql.Scalar(Connection, "SELECT i.Name FROM IdentifierValue v JOIN Identifier i ON i.Id = v.IdentifierId"
					+ " WHERE i.Name IN (@p0, @p1, @p2) AND v.Value = @p3 LIMIT 1", NameIdentifier, AliasIdentifier, CasrnIdentifier, value));
				// The method throws on the first value already held under NAME, ALIAS or CASRN. It
				// returns false only when none of the values is in use.
				if (used != null)
					throw new GatewayException("\"" + value + "\" is already the " + used + " of a compound in the database " + myDatabase.Alias + ".");
			}
			return false;
		}

		/// <param name="optimizationLevel">0 at every call: one lookup per alias.</param>
		/// <param name="optimizationTolerance">0 at every call: exact aliases only.</param>
		public void OptimizedFind(Hashtable idToIndex, string databaseAlias, ref Hashtable indexToCompound, ref Hashtable aliasMapper,
			int optimizationLevel, int optimizationTolerance)
		{
			// Missing tables are created even when there is nothing to look up, so both are never
			// null on return.
			if (indexToCompound == null) indexToCompound = new Hashtable();
			if (aliasMapper == null) aliasMapper = new Hashtable();
			if (idToIndex == null) return;
			// Every key of idToIndex is looked up as an ALIAS value.
			IdentifierObject alias = ResolveName(AliasIdentifier);
			foreach (DictionaryEntry entry in idToIndex)
			{
				string id = Convert.ToString(entry.Key);
				long compoundId = FindCompoundId(id, alias);
				if (compoundId == 0) continue;
				// The first entry for an index wins. Each compound is loaded with its NAME as its
				// name.
				if (!indexToCompound.ContainsKey(entry.Value)) indexToCompound.Add(entry.Value, LoadCompound(compoundId, null));
				if (!aliasMapper.ContainsKey(id)) aliasMapper.Add(id, databaseAlias);
			}
		}
		#endregion

		#region Identifier values
		/// <summary>Every identifier value (IIdentifierValue) of a compound, by identifier name.</summary>
		internal ArrayList ReadIdentifierValues(long compoundId)
		{
			ArrayList result = new ArrayList();
			IdentifierObject current = null;
			List<string> values = new List<string>();
			// The rows are ordered by identifier name and then Seq, so the values of one
			// identifier arrive together and in their stored order.
			foreach (object[] row in myDatabase.Run(() => GatewaySql.Rows(Connection, "SELECT i.Id, i.Name, i.Description, i.AllowMultiples, v.Value"
				+ " FROM IdentifierValue v JOIN Identifier i ON i.Id = v.IdentifierId WHERE v.CompoundId = @p0 ORDER BY i.Name, v.Seq", compoundId)))
			{
				// A change of identifier id closes the current group and starts a new one.
				if (current == null || current.Id != GatewaySql.Long(row[0]))
				{
					if (current != null) result.Add(new IdentifierValueObject(compoundId, current, values.ToArray()));
					current = ToIdentifier(row);
					values.Clear();
				}
				values.Add(GatewaySql.Str(row[4]));
			}
			// The last group is flushed here. A compound with no values gives an empty list.
			if (current != null) result.Add(new IdentifierValueObject(compoundId, current, values.ToArray()));
			return result;
		}

		/// <summary>GatewayException when another compound already holds value under identifier.</summary>
		private void CheckUnused(IdentifierObject identifier, string value, long compoundId)
		{
			// The compound's own rows are excluded, so rewriting its existing values passes. This
			// method makes no Run call of its own, and its callers call it inside a Run.
			if (GatewaySql.Scalar(Connection, "SELECT 1 FROM IdentifierValue WHERE IdentifierId = @p0 AND Value = @p1 AND CompoundId <> @p2",
				identifier.Id, value, compoundId) != null)
				throw new GatewayException("The " + identifier.Name + " " + value + " is already used by a compound in the database " + myDatabase.Alias + ".");
		}

		/// <summary>The non-empty values, checked against the identifier.</summary>
		private static string[] CheckValues(IdentifierObject identifier, string[] values)
		{
			List<string> list = new List<string>();
			// Null and empty values are dropped. For example, {"", "A", null} becomes {"A"}, which
			// then passes even when the identifier takes one value.
			if (values != null) foreach (string value in values) if (!string.IsNullOrEmpty(value)) list.Add(value);
			if (list.Count == 0) throw new GatewayException("No value was given for the identifier " + identifier.Name + ".");
			if (list.Count > 1 && !identifier.AllowMultiples) throw new GatewayException("The identifier " + identifier.Name + " takes one value.");
			return list.ToArray();
		}

		/// <summary>Replaces the values of a compound under an identifier.</summary>
		private void WriteValues(long compoundId, IdentifierObject identifier, string[] values)
		{
			myDatabase.Run(() =>
			{
				// Only built-in identifiers are checked, so values under other identifiers may be
				// shared between compounds.
				if (IsBuiltIn(identifier.Name)) foreach (string value in values) CheckUnused(identifier, value, compoundId);
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// The delete and the inserts share one transaction. Seq counts from 0 in the
					// given order, which is the order ReadIdentifierValues returns the values in.
					GatewaySql.Exec(Connection, "DELETE FROM IdentifierValue WHERE CompoundId = @p0 AND IdentifierId = @p1", compoundId, identifier.Id);
					for (int i = 0; i < values.Length; i++)
						GatewaySql.Exec(Connection, "INSERT INTO IdentifierValue(CompoundId, IdentifierId, Seq, Value) VALUES(@p0, @p1, @p2, @p3)",
							compoundId, identifier.Id, i, values[i]);
					transaction.Commit();
				}
				return values.Length;
			});
		}

		public void AddIdentifierValue(ICompound compound, IIdentifier identifier, string[] values, ref IIdentifierValue identifierValue)
		{
			long compoundId = CompoundId(compound);
			IdentifierObject stored = Resolve(identifier);
			string[] list = CheckValues(stored, values);
			// Adding fails when the compound already has any value under this identifier.
			// Replacing those values goes through UpdateIdentifierValue.
			if (myDatabase.Run(() => GatewaySql.Scalar(Connection, "SELECT 1 FROM IdentifierValue WHERE CompoundId = @p0 AND IdentifierId = @p1",
				compoundId, stored.Id)) != null)
				throw new GatewayException("The compound " + compound.Compound1Name + " already has a value under the identifier " + stored.Name + ".");
			WriteValues(compoundId, stored, list);
			identifierValue = new IdentifierValueObject(compoundId, stored, list);
		}

		public void UpdateIdentifierValue(ref IIdentifierValue identifierValue, string[] newValues)
		{
			// Only values made by this manager are accepted, because they carry the compound id.
			IdentifierValueObject old = identifierValue as IdentifierValueObject;
			if (old == null) throw new GatewayException("The identifier value is not from the database " + myDatabase.Alias + ".");
			IdentifierObject stored = Resolve(old.Identifier);
			string[] list = CheckValues(stored, newValues);
			WriteValues(old.CompoundId, stored, list);
			identifierValue = new IdentifierValueObject(old.CompoundId, stored, list);
		}

		public void RemoveIdentifierValue(IIdentifierValue identifierValue)
		{
			IdentifierValueObject old = identifierValue as IdentifierValueObject;
			if (old == null) throw new GatewayException("The identifier value is not from the database " + myDatabase.Alias + ".");
			IdentifierObject stored = Resolve(old.Identifier);
			// NAME values cannot be removed. For any other identifier, every value of the compound
			// under it is deleted.
			if (stored.Name.Equals(NameIdentifier, StringComparison.OrdinalIgnoreCase))
				throw new GatewayException("A compound keeps its " + NameIdentifier + ".");
			myDatabase.Run(() => GatewaySql.Exec(Connection, "DELETE FROM IdentifierValue WHERE CompoundId = @p0 AND IdentifierId = @p1",
				old.CompoundId, stored.Id));
		}
		#endregion
	}
}
