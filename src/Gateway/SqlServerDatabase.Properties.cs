/*
 * Reads and writes property definitions: Property rows, their per-element rows (label, symmetry,
 * unit row), the UnitRow catalog and the enumerated text values. ReadProperties is the single
 * reader. It takes a SQL condition on Property plus parameters, loads the matching element rows,
 * then the Property rows, and builds PropertyObject instances. FindProperty, ResolveProperty and
 * the writers all read back through it, so a returned definition reflects what is stored. Writers
 * check name uniqueness first, then change rows in a transaction inside Run, replacing element
 * rows wholesale through WritePropertyElements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// IPropertyManager: property and parameter definitions (Property, PropertyElement), unit
	/// rows (UnitRow) and the acceptable values of global text properties (PropertyEnumeration).
	/// </summary>
	public partial class SqlServerDatabase
	{
		/// <summary>
		/// ReadProperties reads these columns by position, so their order here must match the
		/// indexes it uses.
		/// </summary>
		private const string PropertySelect = "SELECT Id, Name, Description, IsGlobal, DataType, InteractionType, CompoundType,"
			+ " ElementCount, IsUser FROM Property";

		/// <summary>The definitions chosen by condition (SQL after WHERE), by name.</summary>
		internal ArrayList ReadProperties(string condition, params object[] args)
		{
			// The condition is pasted into two queries, a subquery on the element rows and the
			// main Property query, and both get the same args. Any @pN it uses must therefore mean
			// the same value in each.
			return Run(() =>
			{
				Dictionary<long, List<object[]>> elements = new Dictionary<long, List<object[]>>();
				// The LEFT JOIN keeps an element whose unit row is not stored; its DefaultUOM is
				// then null. Ordering by PropertyId, then Idx, makes each element's position in
				// its list equal its Idx.
				foreach (object[] row in GatewaySql.Rows(Connection, "SELECT e.PropertyId, e.Label, e.Symmetry, e.UnitRowName, u.DefaultUOM"
					+ " FROM PropertyElement e LEFT JOIN UnitRow u ON u.Name = e.UnitRowName WHERE e.PropertyId IN (SELECT Id FROM Property WHERE "
					+ condition + ") ORDER BY e.PropertyId, e.Idx", args))
				{
					long id = GatewaySql.Long(row[0]);
					if (!elements.ContainsKey(id)) elements[id] = new List<object[]>();
					elements[id].Add(row);
				}
				ArrayList properties = new ArrayList();
				foreach (object[] row in GatewaySql.Rows(Connection, PropertySelect + " WHERE " + condition + " ORDER BY Name", args))
				{
					long id = GatewaySql.Long(row[0]);
					// A property with no element rows gets an empty list, so all three arrays
					// below have length 0.
					List<object[]> list = elements.ContainsKey(id) ? elements[id] : new List<object[]>();
					string[] labels = new string[list.Count];
					int[] symmetry = new int[list.Count];
					UnitRowObject[] units = new UnitRowObject[list.Count];
					bool anyLabel = false, anyUnit = false;
					for (int i = 0; i < list.Count; i++)
					{
						labels[i] = GatewaySql.Str(list[i][1]);
						symmetry[i] = (int)GatewaySql.Long(list[i][2]);
						if (list[i][3] != null) units[i] = new UnitRowObject(GatewaySql.Str(list[i][3]), GatewaySql.Str(list[i][4]));
						anyLabel |= labels[i] != null;
						anyUnit |= units[i] != null;
					}
					// Labels become null when none is set, symmetry becomes null only when there
					// are no elements, and units become an empty array, not null, when none is
					// set. For example, three elements with no labels or units give labels null,
					// symmetry int[3] and units UnitRowObject[0].
					properties.Add(new PropertyObject(id, GatewaySql.Str(row[1]), GatewaySql.Str(row[2]), GatewaySql.Long(row[3]) != 0,
						(PropertyDataType)(int)GatewaySql.Long(row[4]), (InteractionType)(int)GatewaySql.Long(row[5]),
						(CompoundType)(int)GatewaySql.Long(row[6]), (int)GatewaySql.Long(row[7]), anyLabel ? labels : null,
						list.Count > 0 ? symmetry : null, anyUnit ? units : new UnitRowObject[0], GatewaySql.Long(row[8]) != 0));
				}
				return properties;
			});
		}

		/// <summary>The definition with that name (without case), or null.</summary>
		internal PropertyObject FindProperty(string name)
		{
			// Name is UNIQUE COLLATE NOCASE, so the lookup ignores case and finds at most one row.
			ArrayList found = ReadProperties("Name = @p0", name);
			return found.Count == 0 ? null : (PropertyObject)found[0];
		}

		/// <summary>The stored definition of a property; GatewayException when there is none.</summary>
		internal PropertyObject ResolveProperty(IProperty property)
		{
			// The lookup goes by the caller's Name, not by any id it carries, so an IProperty
			// built elsewhere resolves as long as the name matches a stored row.
			PropertyObject found = property == null ? null : FindProperty(property.Name);
			if (found == null) throw new GatewayException("The property " + (property == null ? "" : property.Name) + " is not in the database " + Alias + ".");
			return found;
		}

		public void GetAllProperties(IDatabank databank, bool retrieve, out ICollection properties)
		{
			// With a databank and retrieve, only properties that have at least one value in that
			// databank are returned. Otherwise "1 = 1" is an always-true condition that selects
			// every definition.
			if (databank != null && retrieve)
				properties = ReadProperties("Id IN (SELECT PropertyId FROM PropertyValue WHERE DatabankId = @p0)", DatabankId(databank));
			else properties = ReadProperties("1 = 1");
		}

		public void GetProperty(string name, out IProperty property)
		{
			property = FindProperty(name);
		}

		public void GetAllUnitRows(out ICollection unitRows)
		{
			ArrayList list = new ArrayList();
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection, "SELECT Name, DefaultUOM FROM UnitRow ORDER BY Name")))
				list.Add(new UnitRowObject(GatewaySql.Str(row[0]), GatewaySql.Str(row[1])));
			unitRows = list;
		}

		public void GetPropertyEnumerations(string propertyName, ref ICollection values)
		{
			// An unknown property name gives null, the same as a known property with no
			// enumerations.
			PropertyObject property = FindProperty(propertyName);
			if (property == null)
			{
				values = null;
				return;
			}
			ArrayList list = new ArrayList();
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection, "SELECT Value FROM PropertyEnumeration WHERE PropertyId = @p0 ORDER BY Seq", property.Id)))
				list.Add(GatewaySql.Str(row[0]));
			// Null, not an empty list, when nothing is stored.
			values = list.Count == 0 ? null : list;
		}

		public void UpdatePropertyEnumerations(IProperty property, ICollection values)
		{
			// Resolving before Run makes an unknown property throw before any transaction starts.
			long id = ResolveProperty(property).Id;
			Run(() =>
			{
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// The old values are all deleted and the new ones reinserted with Seq 0, 1, 2
					// in the collection's order. A null collection leaves none, and a null item is
					// stored as NULL.
					GatewaySql.Exec(Connection, "DELETE FROM PropertyEnumeration WHERE PropertyId = @p0", id);
					int seq = 0;
					if (values != null)
						foreach (object value in values)
							GatewaySql.Exec(Connection, "INSERT INTO PropertyEnumeration(PropertyId, Seq, Value) VALUES(@p0, @p1, @p2)",
								id, seq++, value == null ? null : value.ToString());
					transaction.Commit();
				}
				return id;
			});
		}

		public void AddProperty(string name, string description, bool isGlobal, PropertyDataType dataType, InteractionType interactionType,
			CompoundType compoundType, int elementCount, int[] symmetry, string[] labels, IUnitRow[] units, bool userDefined, ref IProperty property)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A property needs a name.");
			long id = Run(() =>
			{
				// The check runs before the transaction; under NOCASE, a name differing only in
				// case counts as taken.
				if (GatewaySql.Scalar(Connection, "SELECT Id FROM Property WHERE Name = @p0", name) != null)
					throw new GatewayException("A property named " + name + " already exists in the database " + Alias + ".");
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					long newId = GatewaySql.Insert(Connection, "INSERT INTO Property(Name, Description, IsGlobal, DataType, InteractionType,"
						+ " CompoundType, ElementCount, IsUser) VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", name, description,
						isGlobal ? 1 : 0, (int)dataType, (int)interactionType, (int)compoundType, elementCount, userDefined ? 1 : 0);
					WritePropertyElements(newId, symmetry, labels, units);
					transaction.Commit();
					return newId;
				}
			});
			// Reading back returns the stored form; for example, labels come back null when every
			// label given was null.
			property = ReadProperties("Id = @p0", id)[0] as IProperty;
		}

		public void UpdateProperty(ref IProperty property, string name, string description, bool isGlobal, PropertyDataType dataType,
			InteractionType interactionType, CompoundType compoundType, int elementCount, int[] symmetry, string[] labels, IUnitRow[] units)
		{
			// Resolving comes before the name check, so an unknown property is reported before an
			// empty name is.
			long id = ResolveProperty(property).Id;
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A property needs a name.");
			Run(() =>
			{
				object other = GatewaySql.Scalar(Connection, "SELECT Id FROM Property WHERE Name = @p0", name);
				// A match with the property's own id is allowed, so a property can be renamed to a
				// different case of its own name.
				if (other != null && GatewaySql.Long(other) != id)
					throw new GatewayException("A property named " + name + " already exists in the database " + Alias + ".");
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// IsUser is not touched, so it keeps the value AddProperty stored.
					GatewaySql.Exec(Connection, "UPDATE Property SET Name = @p1, Description = @p2, IsGlobal = @p3, DataType = @p4,"
						+ " InteractionType = @p5, CompoundType = @p6, ElementCount = @p7 WHERE Id = @p0", id, name, description,
						isGlobal ? 1 : 0, (int)dataType, (int)interactionType, (int)compoundType, elementCount);
					// Element rows are replaced wholesale: all are deleted, then rewritten from
					// the arrays.
					GatewaySql.Exec(Connection, "DELETE FROM PropertyElement WHERE PropertyId = @p0", id);
					WritePropertyElements(id, symmetry, labels, units);
					transaction.Commit();
				}
				return id;
			});
			property = ReadProperties("Id = @p0", id)[0] as IProperty;
		}

		public void RemoveProperty(IProperty property)
		{
			long id = ResolveProperty(property).Id;
			Run(() =>
			{
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// Value elements go first because their subquery finds them through
					// PropertyValue rows that are deleted next. Everything is removed in one
					// transaction.
					GatewaySql.Exec(Connection, "DELETE FROM PropertyValueElement WHERE PropertyValueId IN (SELECT Id FROM PropertyValue WHERE PropertyId = @p0)", id);
					GatewaySql.Exec(Connection, "DELETE FROM PropertyValue WHERE PropertyId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM PropertyEnumeration WHERE PropertyId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM PropertyElement WHERE PropertyId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM Property WHERE Id = @p0", id);
					transaction.Commit();
				}
				return id;
			});
		}

		/// <summary>One element row per entry of the longest array; unit rows not yet stored are added.</summary>
		private void WritePropertyElements(long propertyId, int[] symmetry, string[] labels, IUnitRow[] units)
		{
			// One row is written for each index of the longest array; shorter or null arrays give
			// null for the missing entries. For example, symmetry of length 2, labels null and
			// units of length 3 give three rows, and row 2 has null symmetry and a null label.
			int n = Math.Max(symmetry == null ? 0 : symmetry.Length, Math.Max(labels == null ? 0 : labels.Length, units == null ? 0 : units.Length));
			for (int i = 0; i < n; i++)
			{
				IUnitRow unit = units != null && i < units.Length ? units[i] : null;
				// INSERT OR IGNORE leaves an already stored unit row, including its DefaultUOM,
				// unchanged.
				if (unit != null && unit.UnitRowName != null)
					GatewaySql.Exec(Connection, "INSERT OR IGNORE INTO UnitRow(Name, DefaultUOM) VALUES(@p0, @p1)", unit.UnitRowName, unit.DefaultUOM);
				// The cast to object lets the conditional yield null when there is no symmetry
				// entry at this index.
				GatewaySql.Exec(Connection, "INSERT INTO PropertyElement(PropertyId, Idx, Label, Symmetry, UnitRowName) VALUES(@p0, @p1, @p2, @p3, @p4)",
					propertyId, i, labels != null && i < labels.Length ? labels[i] : null, symmetry != null && i < symmetry.Length ? (object)symmetry[i] : null,
					unit == null ? null : unit.UnitRowName);
			}
		}
	}
}
