/*
 * Stores and queries property values. Each PropertyValue row holds a property, a databank (0 for a
 * global value), a Kind and four compound columns C1 to C4 whose meaning depends on Kind. Its
 * numbers or texts sit in PropertyValueElement rows ordered by Idx. A query builds a SQL condition
 * on alias pv together with a parameter list, through ValueArg and the filter helpers. ReadValues
 * then turns the matching rows into PropertyValueObject instances, using a ValueReader that loads
 * each property, compound, databank and citation only once per query. Writers resolve names to row
 * ids, change rows in a transaction inside Run, record a History line and read the value back
 * through ReadValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// IPropertyValueManager: property values (PropertyValue) and their elements
	/// (PropertyValueElement, a number or a text each).
	/// </summary>
	public partial class SqlServerDatabase
	{
		/// <summary>
		/// The constant ends in "WHERE " so a condition can be appended directly. ReadValues reads
		/// these columns by position.
		/// </summary>
		private const string ValueSelect = "SELECT pv.Id, pv.PropertyId, pv.DatabankId, pv.Kind, pv.C1, pv.C2, pv.C3, pv.C4, pv.IsText,"
			+ " pv.Uncertainty, pv.UncertaintySource, pv.DataSourceType, pv.Notes, pv.History, pv.CitationName FROM PropertyValue pv WHERE ";

		/// <summary>What one value query resolves once: definitions, databanks, compounds and citations by id.</summary>
		private sealed class ValueReader
		{
			/// <summary>
			/// The identifier under which compounds are loaded and named. It may be null;
			/// ReadCompound then falls back to loading with null.
			/// </summary>
			internal IIdentifier Identifier;
			/// <summary>
			/// Each cache also stores null for an id that found nothing, so a missing row is
			/// queried only once.
			/// </summary>
			internal Dictionary<long, IProperty> Properties = new Dictionary<long, IProperty>();
			internal Dictionary<long, IDatabank> Databanks = new Dictionary<long, IDatabank>();
			internal Dictionary<long, ICompound> Compounds = new Dictionary<long, ICompound>();
			/// <summary>
			/// The citation cache ignores case, matching the NOCASE Name column, so names differing
			/// only in case share one entry.
			/// </summary>
			internal Hashtable Citations = new Hashtable(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>Adds a parameter value and returns its name.</summary>
		private static string ValueArg(List<object> args, object value)
		{
			args.Add(value);
			// A parameter's name comes from its position in args: the first value is @p0 and the
			// third is @p2. So args and the SQL text must be built in the same order, and a
			// condition may only use names handed out from this same list.
			return "@p" + (args.Count - 1);
		}

		private static ValueReader NewReader(IIdentifier identifier)
		{
			ValueReader reader = new ValueReader();
			reader.Identifier = identifier;
			return reader;
		}

		private IProperty ReadProperty(ValueReader reader, long id)
		{
			IProperty property;
			if (!reader.Properties.TryGetValue(id, out property))
			{
				ArrayList found = ReadProperties("Id = @p0", id);
				// Null is cached too, so ReadValues skips every value of a missing property after
				// one lookup.
				reader.Properties[id] = property = found.Count == 0 ? null : (IProperty)found[0];
			}
			return property;
		}

		private ICitation ReadCitation(ValueReader reader, string name)
		{
			if (name == null) return null;
			// ContainsKey is used rather than a null test because a citation found missing is
			// cached as null.
			if (!reader.Citations.ContainsKey(name))
			{
				List<object[]> rows = GatewaySql.Rows(Connection, "SELECT Name, Title, Authors, Journal, Volume, Book, Publisher, Pages, Date, Notes"
					+ " FROM Citation WHERE Name = @p0", name);
				reader.Citations[name] = rows.Count == 0 ? null : new CitationObject(GatewaySql.Str(rows[0][0]), GatewaySql.Str(rows[0][1]),
					GatewaySql.Str(rows[0][2]), GatewaySql.Str(rows[0][3]), GatewaySql.Str(rows[0][4]), GatewaySql.Str(rows[0][5]),
					GatewaySql.Str(rows[0][6]), GatewaySql.Str(rows[0][7]), GatewaySql.Str(rows[0][8]), GatewaySql.Str(rows[0][9]));
			}
			return (ICitation)reader.Citations[name];
		}

		/// <summary>A compound named under the reader's identifier (NAME when it has no value there).</summary>
		private ICompound ReadCompound(ValueReader reader, long id)
		{
			ICompound compound;
			if (!reader.Compounds.TryGetValue(id, out compound))
			{
				// The compound is loaded under the reader's identifier, then with null. If both
				// fail, a placeholder named by its id stands in, so a value is never returned
				// without a compound; for example, id 42 gives a compound named "42".
				compound = Compounds.LoadCompound(id, reader.Identifier) ?? Compounds.LoadCompound(id, null);
				if (compound == null) compound = new CompoundObject((int)id, id.ToString(CultureInfo.InvariantCulture), "", "", "",
					reader.Identifier, CompoundType.Standard, InteractionType.NONE, false);
				reader.Compounds[id] = compound;
			}
			return compound;
		}

		/// <summary>A pair member: a compound, or the pair row "CATION ANION" of two compounds.</summary>
		private ICompound ReadMember(ValueReader reader, long first, long second)
		{
			ICompound compound = ReadCompound(reader, first);
			// A second id of 0 marks a plain compound. Otherwise the two names are joined with a
			// space; for example, C1 named NA+ and C2 named CL- give a pair row named "NA+ CL-".
			if (second == 0) return compound;
			string anion = ReadCompound(reader, second).Compound1Name;
			return new CompoundObject(compound.Compound1Name + " " + anion, "", compound.Compound1Name, anion, reader.Identifier,
				CompoundType.ElectrolytePair, InteractionType.BinaryPairRow, false);
		}

		private IDatabank ReadDatabank(ValueReader reader, long id)
		{
			IDatabank databank;
			// Databank id 0 marks a global value, which has no databank.
			if (id == 0) return null;
			if (!reader.Databanks.TryGetValue(id, out databank)) reader.Databanks[id] = databank = GetDatabank(id);
			return databank;
		}

		/// <summary>The values chosen by condition (SQL on PropertyValue pv), in the order stored.</summary>
		private List<PropertyValueObject> ReadValues(ValueReader reader, string condition, List<object> args)
		{
			return Run(() =>
			{
				Dictionary<long, List<object[]>> elements = new Dictionary<long, List<object[]>>();
				// All element rows of the chosen values are loaded in one query and grouped by
				// value id. The Idx order makes each array index equal the element's Idx.
				foreach (object[] row in GatewaySql.Rows(Connection, "SELECT PropertyValueId, Num, Text FROM PropertyValueElement"
					+ " WHERE PropertyValueId IN (SELECT pv.Id FROM PropertyValue pv WHERE " + condition + ") ORDER BY PropertyValueId, Idx", args.ToArray()))
				{
					long id = GatewaySql.Long(row[0]);
					if (!elements.ContainsKey(id)) elements[id] = new List<object[]>();
					elements[id].Add(row);
				}
				List<PropertyValueObject> values = new List<PropertyValueObject>();
				foreach (object[] row in GatewaySql.Rows(Connection, ValueSelect + condition + " ORDER BY pv.Id", args.ToArray()))
				{
					long id = GatewaySql.Long(row[0]);
					IProperty property = ReadProperty(reader, GatewaySql.Long(row[1]));
					// A value whose property cannot be read is left out of the result.
					if (property == null) continue;
					List<object[]> list = elements.ContainsKey(id) ? elements[id] : new List<object[]>();
					object value;
					// IsText chooses a string[] from the Text column or a double[] from Num. A
					// NULL number becomes NaN, mirroring ValueElements, which stores NaN as NULL.
					if (GatewaySql.Long(row[8]) != 0)
					{
						string[] texts = new string[list.Count];
						for (int i = 0; i < texts.Length; i++) texts[i] = GatewaySql.Str(list[i][2]);
						value = texts;
					}
					else
					{
						double[] numbers = new double[list.Count];
						for (int i = 0; i < numbers.Length; i++) numbers[i] = list[i][1] == null ? double.NaN : Convert.ToDouble(list[i][1], CultureInfo.InvariantCulture);
						value = numbers;
					}
					int kind = (int)GatewaySql.Long(row[3]);
					long c1 = GatewaySql.Long(row[4]), c2 = GatewaySql.Long(row[5]), c3 = GatewaySql.Long(row[6]), c4 = GatewaySql.Long(row[7]);
					ICompound compound;
					// A binary or pair value gets one combined compound whose first two names are
					// the two sides, with its id taken from C1. For a pair, each side is a member
					// that may itself be a "CATION ANION" pair row.
					if (kind == KindBinary || kind == KindPair)
					{
						string i = kind == KindPair ? ReadMember(reader, c1, c2).Compound1Name : ReadCompound(reader, c1).Compound1Name;
						string j = kind == KindPair ? ReadMember(reader, c3, c4).Compound1Name : ReadCompound(reader, c2).Compound1Name;
						compound = new CompoundObject((int)c1, i, j, "", "", reader.Identifier, CompoundType.Standard, property.InteractionType, false);
					}
					else compound = ReadCompound(reader, c1);
					values.Add(new PropertyValueObject(id, value, property, compound, ReadDatabank(reader, GatewaySql.Long(row[2])),
						GatewaySql.Str(row[9]), GatewaySql.Str(row[10]), GatewaySql.Str(row[11]), GatewaySql.Str(row[12]), GatewaySql.Str(row[13]),
						ReadCitation(reader, GatewaySql.Str(row[14]))));
				}
				return values;
			});
		}

		/// <summary>SQL narrowing pv to the given databanks (IDatabank; unknown ones match nothing), or "" for null.</summary>
		private string DatabankFilter(ICollection databanks, List<object> args)
		{
			// A null collection means no databank filter. The "-1" seed keeps the IN list
			// non-empty, so an empty collection, or one whose names are all unknown, matches no
			// row. Databanks are matched by Name, not by the objects given.
			if (databanks == null) return "";
			List<string> ids = new List<string> { "-1" };
			foreach (IDatabank databank in databanks)
			{
				object id = databank == null ? null : Run(() => GatewaySql.Scalar(Connection, "SELECT Id FROM Databank WHERE Name = @p0", databank.Name));
				if (id != null) ids.Add(ValueArg(args, GatewaySql.Long(id)));
			}
			return " AND pv.DatabankId IN (" + string.Join(", ", ids) + ")";
		}

		/// <summary>SQL narrowing pv to the given properties (IProperty), or "" for null.</summary>
		private string PropertyFilter(ICollection properties, List<object> args)
		{
			if (properties == null) return "";
			// The NULL seed keeps the list valid; IN (NULL) matches nothing, so an empty
			// collection selects no values.
			List<string> names = new List<string> { "NULL" };
			foreach (IProperty property in properties) if (property != null) names.Add(ValueArg(args, property.Name));
			return " AND pv.PropertyId IN (SELECT Id FROM Property WHERE Name IN (" + string.Join(", ", names) + "))";
		}

		/// <summary>The row id of a compound given to a filter, or 0 when it is not stored here.</summary>
		private long FilterCompoundId(ICompound compound)
		{
			try
			{
				// A compound that CompoundId cannot place gives 0, and the filters then leave it
				// out.
				return compound == null ? 0 : Compounds.CompoundId(compound);
			}
			catch (GatewayException)
			{
				return 0;
			}
		}

		/// <summary>SQL narrowing column (C1 or C2) to the given compounds (ICompound), or "" for null.</summary>
		private string CompoundFilter(ICollection compounds, string column, List<object> args)
		{
			if (compounds == null) return "";
			// The same "-1" seed as DatabankFilter: an empty collection or all-unknown compounds
			// match no row.
			List<string> ids = new List<string> { "-1" };
			foreach (ICompound compound in compounds)
			{
				long id = FilterCompoundId(compound);
				if (id != 0) ids.Add(ValueArg(args, id));
			}
			return " AND pv." + column + " IN (" + string.Join(", ", ids) + ")";
		}

		/// <summary>
		/// SQL narrowing a pair member (columns first, second) to the given compounds or pair rows
		/// (ICompound), or "" for null.
		/// </summary>
		private string MemberFilter(ICollection members, string first, string second, List<object> args)
		{
			if (members == null) return "";
			// The "0 = 1" seed keeps the OR valid and false when no member resolves. Each resolved
			// member adds a term such as (pv.C1 = @p3 AND pv.C2 = @p4).
			List<string> terms = new List<string> { "0 = 1" };
			foreach (ICompound member in members)
			{
				long[] ids = FilterMemberIds(member);
				if (ids != null) terms.Add("(pv." + first + " = " + ValueArg(args, ids[0]) + " AND pv." + second + " = " + ValueArg(args, ids[1]) + ")");
			}
			return " AND (" + string.Join(" OR ", terms) + ")";
		}

		private long[] FilterMemberIds(ICompound member)
		{
			if (member == null) return null;
			long id = FilterCompoundId(member);
			// A stored compound is matched as a plain member, with 0 in the second column.
			if (id != 0) return new long[] { id, 0 };
			CompoundObject row = member as CompoundObject;
			// A CompoundObject supplies its cation and anion from Compound3Name and Compound4Name.
			// Otherwise the trimmed name is split at its first space: "NA+ CL-" gives NA+ and CL-.
			// A name with no space gives null.
			string cation = row != null ? row.Compound3Name : null, anion = row != null ? row.Compound4Name : null;
			if (string.IsNullOrEmpty(cation) || string.IsNullOrEmpty(anion))
			{
				string name = (member.Compound1Name ?? "").Trim();
				int p = name.IndexOf(' ');
				if (p <= 0) return null;
				cation = name.Substring(0, p);
				anion = name.Substring(p + 1);
			}
			long c = Compounds.FindCompoundId(cation, member.Identifier), a = Compounds.FindCompoundId(anion, member.Identifier);
			// If either ion is unknown, the member is dropped from the filter.
			return c == 0 || a == 0 ? null : new long[] { c, a };
		}

		/// <summary>The distinct objects of a list by a key (first one kept).</summary>
		private static ArrayList Distinct(IEnumerable items, Func<object, string> key)
		{
			ArrayList list = new ArrayList();
			Hashtable seen = new Hashtable();
			foreach (object item in items)
			{
				if (item == null) continue;
				// Null items are skipped before the key is computed, so the null databank of a
				// global value never reaches a key function. A null key counts as "". The first
				// item of each key is kept, in input order.
				string k = key(item) ?? "";
				if (seen.ContainsKey(k)) continue;
				seen.Add(k, null);
				list.Add(item);
			}
			return list;
		}

		private static ArrayList DistinctDatabanks(IEnumerable<PropertyValueObject> values)
		{
			ArrayList list = new ArrayList();
			foreach (PropertyValueObject value in values) list.Add(value.Databank);
			// Upper-casing makes databank and property names compare without case. Compound keys
			// elsewhere use Compound1Name as it is, so they keep case.
			return Distinct(list, o => ((IDatabank)o).Name.ToUpperInvariant());
		}

		private static ArrayList DistinctProperties(IEnumerable<PropertyValueObject> values)
		{
			ArrayList list = new ArrayList();
			foreach (PropertyValueObject value in values) list.Add(value.Property);
			return Distinct(list, o => ((IProperty)o).Name.ToUpperInvariant());
		}

		public void GetAllUnaryPropertyValues(ICollection databanks, ICollection compounds, ICollection properties,
			ref ICollection outDatabanks, ref ICollection outCompounds, ref ICollection outProperties, ref ICollection outValues)
		{
			List<object> args = new List<object>();
			string condition = "pv.Kind = " + ValueArg(args, KindUnary) + DatabankFilter(databanks, args) + CompoundFilter(compounds, "C1", args)
				+ PropertyFilter(properties, args);
			// The caller's own compound objects are put in the cache first, so the results return
			// them rather than reloaded copies.
			ValueReader reader = NewReader(null);
			if (compounds != null)
				foreach (ICompound compound in compounds)
				{
					long id = FilterCompoundId(compound);
					if (id != 0 && !reader.Compounds.ContainsKey(id)) reader.Compounds[id] = compound;
				}
			List<PropertyValueObject> values = ReadValues(reader, condition, args);
			ArrayList valueCompounds = new ArrayList();
			foreach (PropertyValueObject value in values) valueCompounds.Add(value.Compound);
			outDatabanks = DistinctDatabanks(values);
			outCompounds = Distinct(valueCompounds, o => ((ICompound)o).Compound1Name);
			outProperties = DistinctProperties(values);
			outValues = new ArrayList(values);
		}

		public void GetAllUnaryPropertyValues(IDatabank databank, string compoundValue, string identifierName, ref ICollection values)
		{
			IIdentifier identifier = ResolveIdentifier(identifierName);
			long compoundId = ResolveCompoundId(compoundValue, identifier);
			List<object> args = new List<object>();
			// The databank is required here. The compound is found under the identifier, then
			// NAME, then ALIAS, and the call throws if none of them holds it.
			string condition = "pv.Kind = " + ValueArg(args, KindUnary) + " AND pv.DatabankId = " + ValueArg(args, DatabankId(databank))
				+ " AND pv.C1 = " + ValueArg(args, compoundId);
			values = new ArrayList(ReadValues(NewReader(identifier), condition, args));
		}

		public void GetAllBinaryPropertyValues(ICollection databanks, ICollection compounds1, ICollection compounds2, ICollection properties,
			IIdentifier identifier, out ICollection outDatabanks, out ICollection outCompounds1, out ICollection outCompounds2,
			out ICollection outProperties, bool includeValues, out ICollection outValues)
		{
			List<object> args = new List<object>();
			string condition = "pv.Kind = " + ValueArg(args, KindBinary) + DatabankFilter(databanks, args) + CompoundFilter(compounds1, "C1", args)
				+ CompoundFilter(compounds2, "C2", args) + PropertyFilter(properties, args);
			ValueReader reader = NewReader(identifier);
			List<PropertyValueObject> values = ReadValues(reader, condition, args);
			Hashtable first = new Hashtable(), second = new Hashtable();
			// The same condition and args are run again only to collect the C1 and C2 ids; the
			// Hashtables serve as sets. This query does not skip rows whose property cannot be
			// read.
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection, "SELECT pv.C1, pv.C2 FROM PropertyValue pv WHERE " + condition + " ORDER BY pv.Id", args.ToArray())))
			{
				first[GatewaySql.Long(row[0])] = null;
				second[GatewaySql.Long(row[1])] = null;
			}
			outDatabanks = DistinctDatabanks(values);
			outCompounds1 = DistinctCompounds(reader, first.Keys);
			outCompounds2 = DistinctCompounds(reader, second.Keys);
			outProperties = DistinctProperties(values);
			// When includeValues is false, outValues is null rather than empty.
			outValues = includeValues ? new ArrayList(values) : null;
		}

		private ArrayList DistinctCompounds(ValueReader reader, ICollection ids)
		{
			ArrayList list = new ArrayList();
			foreach (long id in ids) list.Add(ReadCompound(reader, id));
			ArrayList distinct = Distinct(list, o => ((ICompound)o).Compound1Name);
			// Sorting by name, ignoring case, gives a fixed order, since Hashtable key order is
			// unspecified.
			distinct.Sort(new CompoundNameComparer());
			return distinct;
		}

		/// <summary>Orders compounds by Compound1Name, without case.</summary>
		private sealed class CompoundNameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((ICompound)x).Compound1Name, ((ICompound)y).Compound1Name, StringComparison.OrdinalIgnoreCase);
			}
		}

		public void GetAllPairPropertyValues(ICollection databanks, ICollection compounds1, ICollection compounds2, IIdentifier identifier,
			ICollection properties, ref ICollection outDatabanks, ref ICollection outCompounds1, ref ICollection outCompounds2,
			ref ICollection outProperties, bool includeValues, ref ICollection outValues)
		{
			List<object> args = new List<object>();
			string condition = "pv.Kind = " + ValueArg(args, KindPair) + DatabankFilter(databanks, args) + MemberFilter(compounds1, "C1", "C2", args)
				+ MemberFilter(compounds2, "C3", "C4", args) + PropertyFilter(properties, args);
			ValueReader reader = NewReader(identifier);
			List<PropertyValueObject> values = ReadValues(reader, condition, args);
			ArrayList first = new ArrayList(), second = new ArrayList();
			// Pair members keep the order of pv.Id and are not sorted, unlike the binary lists.
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection, "SELECT pv.C1, pv.C2, pv.C3, pv.C4 FROM PropertyValue pv WHERE " + condition + " ORDER BY pv.Id", args.ToArray())))
			{
				first.Add(ReadMember(reader, GatewaySql.Long(row[0]), GatewaySql.Long(row[1])));
				second.Add(ReadMember(reader, GatewaySql.Long(row[2]), GatewaySql.Long(row[3])));
			}
			outDatabanks = DistinctDatabanks(values);
			outCompounds1 = Distinct(first, o => ((ICompound)o).Compound1Name);
			outCompounds2 = Distinct(second, o => ((ICompound)o).Compound1Name);
			outProperties = DistinctProperties(values);
			outValues = includeValues ? new ArrayList(values) : null;
		}

		public void GetAllGlobalPropertyValues(ICompound compound, int speedups, out string molStructure, out ICollection identifierValues,
			out ICollection propertyValues)
		{
			long id = Compounds.CompoundId(compound);
			// Format = 1 DESC ranks Format 1 first, then the lowest other format; LIMIT 1 takes
			// one structure. When none is stored, the result is null.
			molStructure = GatewaySql.Str(Run(() => GatewaySql.Scalar(Connection,
				"SELECT Structure FROM MolStructure WHERE CompoundId = @p0 ORDER BY Format = 1 DESC, Format LIMIT 1", id)));
			identifierValues = Compounds.ReadIdentifierValues(id);
			ValueReader reader = NewReader(compound.Identifier);
			// The caller's compound is cached under its id, so the values carry that object.
			reader.Compounds[id] = compound;
			List<object> args = new List<object>();
			// Global values are chosen by Kind and C1 only, whatever their DatabankId.
			propertyValues = new ArrayList(ReadValues(reader, "pv.Kind = " + ValueArg(args, KindGlobal) + " AND pv.C1 = " + ValueArg(args, id), args));
		}

		/// <summary>The identifier of that name (null or "": NAME); GatewayException when there is none.</summary>
		private IIdentifier ResolveIdentifier(string identifierName)
		{
			// A null or empty name means the NAME identifier.
			if (string.IsNullOrEmpty(identifierName)) identifierName = SqlServerCompoundManager.NameIdentifier;
			IIdentifier identifier = Compounds.FindIdentifier(identifierName);
			if (identifier == null) throw new GatewayException("The identifier " + identifierName + " is not in the database " + Alias + ".");
			return identifier;
		}

		/// <summary>
		/// The row id of the compound holding value under identifier, else under NAME or ALIAS;
		/// GatewayException when none holds it.
		/// </summary>
		private long ResolveCompoundId(string value, IIdentifier identifier)
		{
			// Tries the given identifier first, then null (NAME), then ALIAS.
			long id = Compounds.FindCompoundId(value, identifier);
			if (id == 0) id = Compounds.FindCompoundId(value, null);
			if (id == 0) id = Compounds.FindCompoundId(value, Compounds.FindIdentifier(SqlServerCompoundManager.AliasIdentifier));
			if (id == 0) throw new GatewayException("The compound " + value + " is not in the database " + Alias + ".");
			return id;
		}

		/// <summary>A pair member (type, alias): a compound (name, "") or a pair row (cation, anion).</summary>
		private long[] ResolveMember(string type, string alias, IIdentifier identifier)
		{
			// With an alias, the member is a pair row: type is the cation and alias the anion, and
			// both must resolve.
			if (!string.IsNullOrEmpty(alias)) return new long[] { ResolveCompoundId(type, identifier), ResolveCompoundId(alias, identifier) };
			string name = (type ?? "").Trim();
			int p = name.IndexOf(' ');
			// A name containing a space that is stored as a compound neither under the identifier
			// nor with null is split at its first space. For example, "NA+ CL-" becomes
			// ResolveMember("NA+", "CL-", identifier).
			if (p > 0 && Compounds.FindCompoundId(name, identifier) == 0 && Compounds.FindCompoundId(name, null) == 0)
				return ResolveMember(name.Substring(0, p), name.Substring(p + 1), identifier);
			return new long[] { ResolveCompoundId(name, identifier), 0 };
		}

		/// <summary>The elements to store for values (double[] or string[]; a single number or text also).</summary>
		private static object[] ValueElements(object values, out bool isText)
		{
			// A string counts as text. It is handled before the IEnumerable branch, which would
			// otherwise split it into characters. Other enumerables are expanded, and any other
			// object becomes one element.
			isText = values is string || values is string[];
			if (values == null) return new object[0];
			if (values is string) return new object[] { values };
			ArrayList list = new ArrayList();
			if (values is IEnumerable) foreach (object item in (IEnumerable)values) list.Add(item);
			else list.Add(values);
			// One string item makes every element text. For example, {1.5, "x"} is stored as the
			// texts "1.5" and "x".
			foreach (object item in list) if (item is string) isText = true;
			object[] elements = new object[list.Count];
			for (int i = 0; i < elements.Length; i++)
			{
				object item = list[i];
				if (item == null) elements[i] = null;
				else if (isText) elements[i] = Convert.ToString(item, CultureInfo.InvariantCulture);
				else if (item is double && double.IsNaN((double)item)) elements[i] = null;
				else elements[i] = Convert.ToDouble(item, CultureInfo.InvariantCulture);
			}
			return elements;
		}

		private string HistoryLine(string action)
		{
			// Local time in minutes, followed by the database's UserName, or the operating system
			// user when that is empty.
			return action + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " by "
				+ (string.IsNullOrEmpty(UserName) ? Environment.UserName : UserName);
		}

		private void WriteValueElements(long valueId, object values)
		{
			bool isText;
			object[] elements = ValueElements(values, out isText);
			// All old elements are deleted and IsText is set again, so a rewrite replaces the
			// whole value. It also overwrites the IsText placeholder of 0 that InsertValue writes.
			GatewaySql.Exec(Connection, "DELETE FROM PropertyValueElement WHERE PropertyValueId = @p0", valueId);
			GatewaySql.Exec(Connection, "UPDATE PropertyValue SET IsText = @p1 WHERE Id = @p0", valueId, isText ? 1 : 0);
			for (int i = 0; i < elements.Length; i++)
				GatewaySql.Exec(Connection, "INSERT INTO PropertyValueElement(PropertyValueId, Idx, Num, Text) VALUES(@p0, @p1, @p2, @p3)",
					valueId, i, isText ? null : elements[i], isText ? elements[i] : null);
		}

		/// <summary>Stores a new value; compounds are (C1, C2, C3, C4), 0 for none. Returns it read back.</summary>
		private IPropertyValue InsertValue(long databankId, int kind, long[] compounds, IProperty property, object values, string uncertainty,
			string uncertaintySource, string dataSourceType, ICitation citation, string notes, IIdentifier identifier)
		{
			long propertyId = ResolveProperty(property).Id;
			long id = Run(() =>
			{
				// This check matches the table's UNIQUE constraint and turns a clash into a
				// readable GatewayException.
				if (GatewaySql.Scalar(Connection, "SELECT Id FROM PropertyValue WHERE PropertyId = @p0 AND DatabankId = @p1 AND C1 = @p2 AND C2 = @p3"
					+ " AND C3 = @p4 AND C4 = @p5", propertyId, databankId, compounds[0], compounds[1], compounds[2], compounds[3]) != null)
					throw new GatewayException("A value of " + property.Name + " is already stored for this compound" + (databankId == 0 ? "." : " in this databank."));
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					long newId = GatewaySql.Insert(Connection, "INSERT INTO PropertyValue(PropertyId, DatabankId, Kind, C1, C2, C3, C4, IsText, Uncertainty,"
						+ " UncertaintySource, DataSourceType, Notes, History, CitationName) VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, 0, @p7, @p8, @p9, @p10, @p11, @p12)",
						propertyId, databankId, kind, compounds[0], compounds[1], compounds[2], compounds[3], uncertainty, uncertaintySource, dataSourceType,
						notes, HistoryLine("Added"), citation == null ? null : citation.Name);
					WriteValueElements(newId, values);
					// Global values, whose databank is 0, skip this. Otherwise each nonzero
					// compound column is passed to LinkCompound with the databank id.
					if (databankId != 0)
						foreach (long compound in compounds)
							if (compound != 0) LinkCompound(databankId, compound);
					transaction.Commit();
					return newId;
				}
			});
			// The value is read back after Run returns, so the caller gets the stored form.
			return ReadValue(id, identifier);
		}

		/// <summary>Rewrites a stored value, with its attributes when updateAttributes. Returns it read back.</summary>
		private IPropertyValue RewriteValue(long id, bool updateAttributes, object values, string uncertainty, string uncertaintySource,
			string dataSourceType, ICitation citation, string notes, IIdentifier identifier)
		{
			Run(() =>
			{
				// The existing history is read before the transaction. The new line is appended
				// after "; ", so "Added … by a" becomes "Added … by a; Updated … by b".
				string history = GatewaySql.Str(GatewaySql.Scalar(Connection, "SELECT History FROM PropertyValue WHERE Id = @p0", id));
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					GatewaySql.Exec(Connection, "UPDATE PropertyValue SET History = @p1 WHERE Id = @p0", id,
						(string.IsNullOrEmpty(history) ? "" : history + "; ") + HistoryLine("Updated"));
					// Without updateAttributes, only the history and the elements change.
					if (updateAttributes)
						GatewaySql.Exec(Connection, "UPDATE PropertyValue SET Uncertainty = @p1, UncertaintySource = @p2, DataSourceType = @p3, Notes = @p4,"
							+ " CitationName = @p5 WHERE Id = @p0", id, uncertainty, uncertaintySource, dataSourceType, notes, citation == null ? null : citation.Name);
					WriteValueElements(id, values);
					transaction.Commit();
				}
				return id;
			});
			return ReadValue(id, identifier);
		}

		private IPropertyValue ReadValue(long id, IIdentifier identifier)
		{
			List<object> args = new List<object>();
			List<PropertyValueObject> values = ReadValues(NewReader(identifier), "pv.Id = " + ValueArg(args, id), args);
			if (values.Count == 0) throw new GatewayException("The value is no longer in the database " + Alias + ".");
			return values[0];
		}

		/// <summary>The row id of a stored value of the given address; GatewayException when there is none.</summary>
		private long FindValueId(string propertyName, long databankId, long[] compounds)
		{
			// The property is found by name through a subquery. An unknown name matches no row, so
			// the check below throws.
			object id = Run(() => GatewaySql.Scalar(Connection, "SELECT Id FROM PropertyValue WHERE PropertyId = (SELECT Id FROM Property WHERE Name = @p0)"
				+ " AND DatabankId = @p1 AND C1 = @p2 AND C2 = @p3 AND C3 = @p4 AND C4 = @p5", propertyName, databankId, compounds[0], compounds[1],
				compounds[2], compounds[3]));
			if (id == null) throw new GatewayException("No value of " + propertyName + " is stored for these compounds.");
			return GatewaySql.Long(id);
		}

		/// <summary>The row id of a value read from this database; GatewayException for others.</summary>
		private long ValueId(IPropertyValue propertyValue)
		{
			// Only values read from this class carry a row id; any other IPropertyValue is
			// refused.
			PropertyValueObject own = propertyValue as PropertyValueObject;
			if (own == null) throw new GatewayException("The value is not from the database " + Alias + ".");
			return own.Id;
		}

		public void AddPropertyValue(IDatabank databank, ICompound compound, IProperty property, object values, string uncertainty,
			string uncertaintySource, string dataSourceType, ICitation citation, string notes, ref IPropertyValue propertyValue)
		{
			// A null databank stores a global value with DatabankId 0. CompoundId must find the
			// compound.
			long databankId = databank == null ? 0 : DatabankId(databank);
			propertyValue = InsertValue(databankId, databank == null ? KindGlobal : KindUnary, new long[] { Compounds.CompoundId(compound), 0, 0, 0 },
				property, values, uncertainty, uncertaintySource, dataSourceType, citation, notes, compound.Identifier);
		}

		public void UpdatePropertyValue(ref IPropertyValue propertyValue, bool updateAttributes, object values, string uncertainty,
			string uncertaintySource, string dataSourceType, ICitation citation, string notes)
		{
			// The value's own compound supplies the identifier used to read the rewritten value
			// back.
			IIdentifier identifier = propertyValue == null || propertyValue.Compound == null ? null : propertyValue.Compound.Identifier;
			propertyValue = RewriteValue(ValueId(propertyValue), updateAttributes, values, uncertainty, uncertaintySource, dataSourceType,
				citation, notes, identifier);
		}

		public void RemovePropertyValue(IPropertyValue propertyValue)
		{
			long id = ValueId(propertyValue);
			int removed = Run(() =>
			{
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					GatewaySql.Exec(Connection, "DELETE FROM PropertyValueElement WHERE PropertyValueId = @p0", id);
					int count = GatewaySql.Exec(Connection, "DELETE FROM PropertyValue WHERE Id = @p0", id);
					transaction.Commit();
					return count;
				}
			});
			// A count of 0 means the row was already removed; throwing comes after the commit.
			if (removed == 0) throw new GatewayException("The value is no longer in the database " + Alias + ".");
		}

		public void AddBinaryPropertyValue(IDatabank databank, string compoundI, string compoundJ, string identifierName, string propertyName,
			object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation, string notes,
			ref IPropertyValue propertyValue)
		{
			IIdentifier identifier = ResolveIdentifier(identifierName);
			IProperty property = FindProperty(propertyName);
			if (property == null) throw new GatewayException("The property " + propertyName + " is not in the database " + Alias + ".");
			// The compounds are stored in C1, C2 order, so (i, j) and (j, i) are distinct values.
			propertyValue = InsertValue(DatabankId(databank), KindBinary, new long[] { ResolveCompoundId(compoundI, identifier),
				ResolveCompoundId(compoundJ, identifier), 0, 0 }, property, values, uncertainty, uncertaintySource, dataSourceType, citation, notes, identifier);
		}

		public void GetBinaryParameterValues(IDatabank databank, string compoundI, string compoundJ, string identifierName, string parameterName,
			out IInteractionParameterValueObject values)
		{
			// Unlike the other methods, this one returns null instead of throwing when the
			// identifier, either compound or the parameter is missing. The lookup for j is skipped
			// when i is 0.
			values = null;
			IIdentifier identifier = Compounds.FindIdentifier(string.IsNullOrEmpty(identifierName) ? SqlServerCompoundManager.NameIdentifier : identifierName);
			long i = identifier == null ? 0 : Compounds.FindCompoundId(compoundI, identifier), j = i == 0 ? 0 : Compounds.FindCompoundId(compoundJ, identifier);
			IProperty property = FindProperty(parameterName);
			if (j == 0 || property == null) return;
			List<object> args = new List<object>();
			string condition = "pv.Kind = " + ValueArg(args, KindBinary) + " AND pv.DatabankId = " + ValueArg(args, DatabankId(databank))
				+ " AND pv.C1 = " + ValueArg(args, i) + " AND pv.C2 = " + ValueArg(args, j) + PropertyFilter(new object[] { property }, args);
			List<PropertyValueObject> found = ReadValues(NewReader(identifier), condition, args);
			if (found.Count > 0) values = found[0];
		}

		public void UpdateBinaryPropertyValue(IDatabank databank, string compoundI, string compoundJ, string identifierName, string propertyName,
			bool updateAttributes, object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation,
			string notes, ref IPropertyValue propertyValue)
		{
			IIdentifier identifier = ResolveIdentifier(identifierName);
			// The existing value is located by its full address; FindValueId throws when none is
			// stored.
			long id = FindValueId(propertyName, DatabankId(databank), new long[] { ResolveCompoundId(compoundI, identifier),
				ResolveCompoundId(compoundJ, identifier), 0, 0 });
			propertyValue = RewriteValue(id, updateAttributes, values, uncertainty, uncertaintySource, dataSourceType, citation, notes, identifier);
		}

		public void AddPairPropertyValue(IDatabank databank, string type1, string alias1, string type2, string alias2, string identifierName,
			string propertyName, object values, string uncertainty, string uncertaintySource, string dataSourceType, ICitation citation,
			string notes, ref IPropertyValue propertyValue)
		{
			IIdentifier identifier = ResolveIdentifier(identifierName);
			IProperty property = FindProperty(propertyName);
			if (property == null) throw new GatewayException("The property " + propertyName + " is not in the database " + Alias + ".");
			// Each member resolves to (compound, 0) or (cation, anion), filling C1 to C4 in that
			// order.
			long[] first = ResolveMember(type1, alias1, identifier), second = ResolveMember(type2, alias2, identifier);
			propertyValue = InsertValue(DatabankId(databank), KindPair, new long[] { first[0], first[1], second[0], second[1] }, property, values,
				uncertainty, uncertaintySource, dataSourceType, citation, notes, identifier);
		}

		public void UpdatePairPropertyValue(IDatabank databank, string type1, string alias1, string type2, string alias2, string identifierName,
			string propertyName, bool updateAttributes, object values, string uncertainty, string uncertaintySource, string dataSourceType,
			ICitation citation, string notes, ref IPropertyValue propertyValue)
		{
			IIdentifier identifier = ResolveIdentifier(identifierName);
			long[] first = ResolveMember(type1, alias1, identifier), second = ResolveMember(type2, alias2, identifier);
			long id = FindValueId(propertyName, DatabankId(databank), new long[] { first[0], first[1], second[0], second[1] });
			propertyValue = RewriteValue(id, updateAttributes, values, uncertainty, uncertaintySource, dataSourceType, citation, notes, identifier);
		}

		public bool CheckDatabankHasPurePropertyValues(IDatabank databank)
		{
			long id = DatabankId(databank);
			// LIMIT 1 stops at the first matching row; only whether a row exists matters.
			return Run(() => GatewaySql.Scalar(Connection, "SELECT 1 FROM PropertyValue WHERE DatabankId = @p0 AND Kind = @p1 LIMIT 1", id, KindUnary)) != null;
		}

		public bool CheckDatabankHasPropertyValues(IProperty property, IDatabank databank)
		{
			long id = DatabankId(databank);
			// A null property gives a null name; the subquery then yields no id, so the result is
			// false.
			return Run(() => GatewaySql.Scalar(Connection, "SELECT 1 FROM PropertyValue WHERE DatabankId = @p0"
				+ " AND PropertyId = (SELECT Id FROM Property WHERE Name = @p1) LIMIT 1", id, property == null ? null : property.Name)) != null;
		}
	}
}
