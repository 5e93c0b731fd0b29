/*
 * Reads, counts, adds and deletes reactions kept in three SQLite tables: Reaction rows, their
 * ordered ReactionSpecies rows, and ReactionConstant rows split into plain and symmetric lists.
 * Queries are built as SQL text whose values go into an argument list through ValueArg, and each
 * database step runs inside Run. GetCompoundsReactions and AddReaction both end in ReadReactions,
 * which builds ReactionObject values from one condition on Reaction r. AddReaction and
 * DeleteReaction write all three tables inside one transaction, so a reaction's rows are committed
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// IReactionManager: reactions (Reaction), their species (ReactionSpecies: alias,
	/// coefficient, exponent) and constants (ReactionConstant).
	/// </summary>
	public partial class SqlServerDatabase
	{
		public void GetCompoundsReactions(ArrayList compoundKeys, string identifierName, ArrayList databankNames, ref ICollection reactions)
		{
			List<object> args = new List<object>();
			// The list starts with NULL so the IN list is never empty; IN (NULL) matches no row,
			// so a null or empty compoundKeys gives no reactions, while keys {"x"} give "NULL, "
			// followed by the text ValueArg returns for "x".
			List<string> keys = new List<string> { "NULL" };
			if (compoundKeys != null)
				foreach (object key in compoundKeys) if (key != null) keys.Add(ValueArg(args, key.ToString()));
			string keyList = string.Join(", ", keys);
			// Species are aliases: keys are matched as aliases, or give the aliases of the compounds they name.
			string aliases = "SELECT a.Value FROM IdentifierValue a JOIN Identifier ai ON ai.Id = a.IdentifierId WHERE ai.Name = "
				+ ValueArg(args, SqlServerCompoundManager.AliasIdentifier) + " AND a.CompoundId IN ";
			string species;
			// With CompoundIndex the keys are compound ids compared as text, and a species matches
			// when its synonym is an alias of one of those compounds.
			if (string.Equals(identifierName, "CompoundIndex", StringComparison.OrdinalIgnoreCase))
				species = "s.Synonym IN (" + aliases + "(SELECT Id FROM Compound WHERE CAST(Id AS TEXT) IN (" + keyList + ")))";
			else if (string.Equals(identifierName, SqlServerCompoundManager.AliasIdentifier, StringComparison.OrdinalIgnoreCase))
				species = "s.Synonym IN (" + keyList + ")";
			else
				species = "s.Synonym IN (" + keyList + ") OR s.Synonym IN (" + aliases + "(SELECT n.CompoundId FROM IdentifierValue n"
					+ " JOIN Identifier ni ON ni.Id = n.IdentifierId WHERE ni.Name = " + ValueArg(args, string.IsNullOrEmpty(identifierName)
					|| identifierName == "CompoundName" ? SqlServerCompoundManager.NameIdentifier : identifierName) + " AND n.Value IN (" + keyList + ")))";
			string condition = "r.Id IN (SELECT s.ReactionId FROM ReactionSpecies s WHERE " + species + ")";
			// A null databankNames applies no databank filter, but an empty list leaves only NULL
			// in the list and so matches nothing.
			if (databankNames != null)
			{
				List<string> names = new List<string> { "NULL" };
				foreach (object name in databankNames) if (name != null) names.Add(ValueArg(args, name.ToString()));
				condition += " AND r.DatabankId IN (SELECT Id FROM Databank WHERE Name IN (" + string.Join(", ", names) + "))";
			}
			// The one argument array serves all three queries in ReadReactions, since each repeats
			// the same condition text.
			reactions = ReadReactions(condition, args.ToArray());
		}

		/// <summary>The reactions (ReactionObject) chosen by condition on Reaction r, by name.</summary>
		private ArrayList ReadReactions(string condition, object[] args)
		{
			return Run(() =>
			{
				// Species rows are grouped by reaction id and ordered by Seq, so position i in the
				// synonym, coefficient and exponent lists describes the same species.
				Dictionary<long, List<object[]>> species = new Dictionary<long, List<object[]>>();
				foreach (object[] row in GatewaySql.Rows(Connection, "SELECT ReactionId, Synonym, Coefficient, Exponent FROM ReactionSpecies"
					+ " WHERE ReactionId IN (SELECT r.Id FROM Reaction r WHERE " + condition + ") ORDER BY ReactionId, Seq", args))
				{
					long id = GatewaySql.Long(row[0]);
					if (!species.ContainsKey(id)) species[id] = new List<object[]>();
					species[id].Add(row);
				}
				// Each reaction gets two lists: index 0 holds plain constants and index 1
				// symmetric ones, each in Seq order, with null values kept as null.
				Dictionary<long, ArrayList[]> constants = new Dictionary<long, ArrayList[]>();
				foreach (object[] row in GatewaySql.Rows(Connection, "SELECT ReactionId, Symmetric, Value FROM ReactionConstant"
					+ " WHERE ReactionId IN (SELECT r.Id FROM Reaction r WHERE " + condition + ") ORDER BY ReactionId, Symmetric, Seq", args))
				{
					long id = GatewaySql.Long(row[0]);
					if (!constants.ContainsKey(id)) constants[id] = new ArrayList[] { new ArrayList(), new ArrayList() };
					constants[id][GatewaySql.Long(row[1]) != 0 ? 1 : 0].Add(row[2] == null ? null : (object)Convert.ToDouble(row[2], CultureInfo.InvariantCulture));
				}
				// Caches databanks so GetDatabank runs once per databank id rather than once per
				// reaction.
				Dictionary<long, IDatabank> databanks = new Dictionary<long, IDatabank>();
				ArrayList reactions = new ArrayList();
				foreach (object[] row in GatewaySql.Rows(Connection, "SELECT r.Id, r.DatabankId, r.Name, r.Type, r.Basis, r.Phase, r.EquationType,"
					+ " r.SymEqConstBasis FROM Reaction r WHERE " + condition + " ORDER BY r.Name", args))
				{
					long id = GatewaySql.Long(row[0]), databankId = GatewaySql.Long(row[1]);
					if (!databanks.ContainsKey(databankId)) databanks[databankId] = GetDatabank(databankId);
					ArrayList synonyms = new ArrayList(), coefficients = new ArrayList(), exponents = new ArrayList();
					if (species.ContainsKey(id))
						foreach (object[] s in species[id])
						{
							synonyms.Add(GatewaySql.Str(s[1]));
							// A missing coefficient becomes 0.0, while a missing exponent stays
							// null.
							coefficients.Add(s[2] == null ? 0.0 : Convert.ToDouble(s[2], CultureInfo.InvariantCulture));
							exponents.Add(s[3] == null ? null : (object)Convert.ToDouble(s[3], CultureInfo.InvariantCulture));
						}
					// A reaction without constant rows still receives two empty lists.
					ArrayList[] k = constants.ContainsKey(id) ? constants[id] : new ArrayList[] { new ArrayList(), new ArrayList() };
					reactions.Add(new ReactionObject(databanks[databankId], (int)id, GatewaySql.Str(row[2]), GatewaySql.Str(row[3]), GatewaySql.Str(row[4]),
						synonyms, coefficients, exponents, k[0], GatewaySql.Str(row[5]), GatewaySql.Str(row[6]), k[1], GatewaySql.Str(row[7])));
				}
				return reactions;
			});
		}

		public void GetAllReactionsCount(IDatabank databank, ref int count)
		{
			// A null databank counts the reactions of every databank.
			long databankId = databank == null ? 0 : DatabankId(databank);
			count = (int)GatewaySql.Long(Run(() => databank == null ? GatewaySql.Scalar(Connection, "SELECT COUNT(*) FROM Reaction")
				: GatewaySql.Scalar(Connection, "SELECT COUNT(*) FROM Reaction WHERE DatabankId = @p0", databankId)));
		}

		public void AddReaction(IDatabank databank, string name, string type, ArrayList synonyms, ArrayList coefficients, ArrayList exponents,
			ArrayList eqConsts, string basis, string phase, string equationType, ArrayList symmetricEqConsts, string symmetricEqConstBasis,
			ref IReaction reaction)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A reaction needs a name.");
			long databankId = DatabankId(databank);
			long id = Run(() =>
			{
				// Names are checked across the whole Reaction table, not per databank, which
				// DeleteReaction relies on when it finds a reaction by name alone.
				if (GatewaySql.Scalar(Connection, "SELECT 1 FROM Reaction WHERE Name = @p0", name) != null)
					throw new GatewayException("A reaction named " + name + " already exists in the database " + Alias + ".");
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					long newId = GatewaySql.Insert(Connection, "INSERT INTO Reaction(DatabankId, Name, Type, Basis, Phase, EquationType, SymEqConstBasis)"
						+ " VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6)", databankId, name, type, basis, phase, equationType, symmetricEqConstBasis);
					// Seq is the list position, which ReadReactions uses to restore the order;
					// coefficients or exponents shorter than synonyms store null for the missing
					// entries.
					for (int i = 0; synonyms != null && i < synonyms.Count; i++)
						GatewaySql.Exec(Connection, "INSERT INTO ReactionSpecies(ReactionId, Seq, Synonym, Coefficient, Exponent) VALUES(@p0, @p1, @p2, @p3, @p4)",
							newId, i, synonyms[i] == null ? null : synonyms[i].ToString(), Number(coefficients, i), Number(exponents, i));
					for (int i = 0; eqConsts != null && i < eqConsts.Count; i++)
						GatewaySql.Exec(Connection, "INSERT INTO ReactionConstant(ReactionId, Symmetric, Seq, Value) VALUES(@p0, 0, @p1, @p2)", newId, i, Number(eqConsts, i));
					for (int i = 0; symmetricEqConsts != null && i < symmetricEqConsts.Count; i++)
						GatewaySql.Exec(Connection, "INSERT INTO ReactionConstant(ReactionId, Symmetric, Seq, Value) VALUES(@p0, 1, @p1, @p2)", newId, i,
							Number(symmetricEqConsts, i));
					transaction.Commit();
					return newId;
				}
			});
			// Reads the stored reaction back, so the caller gets the values as the database holds
			// them, such as numbers that Number turned to null.
			reaction = (IReaction)ReadReactions("r.Id = @p0", new object[] { id })[0];
		}

		/// <summary>Entry i of a list as a double, or null when missing, null or not a number.</summary>
		private static object Number(ArrayList list, int i)
		{
			// Examples: "1.5" gives 1.5, "2,5" gives null because NumberStyles.Float allows no
			// group separator, and "abc" gives null.
			if (list == null || i >= list.Count || list[i] == null) return null;
			double value;
			// Values are formatted with the invariant culture before parsing, so a double, an int
			// or a numeric string all go through the same path; NaN is turned away.
			if (list[i] is IConvertible && double.TryParse(Convert.ToString(list[i], CultureInfo.InvariantCulture), NumberStyles.Float,
				CultureInfo.InvariantCulture, out value) && !double.IsNaN(value)) return value;
			return null;
		}

		public void DeleteReaction(string name)
		{
			Run(() =>
			{
				// The reaction is found by name; an unknown name throws before any transaction
				// starts.
				object id = GatewaySql.Scalar(Connection, "SELECT Id FROM Reaction WHERE Name = @p0", name);
				if (id == null) throw new GatewayException("The reaction " + name + " is not in the database " + Alias + ".");
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					// Species and constant rows are deleted before the Reaction row they refer to.
					GatewaySql.Exec(Connection, "DELETE FROM ReactionSpecies WHERE ReactionId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM ReactionConstant WHERE ReactionId = @p0", id);
					GatewaySql.Exec(Connection, "DELETE FROM Reaction WHERE Id = @p0", id);
					transaction.Commit();
				}
				return id;
			});
		}
	}
}
