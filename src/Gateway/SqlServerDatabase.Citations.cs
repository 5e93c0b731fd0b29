/*
 * Lists, adds and rewrites the citations in the Citation table, whose Name key compares without
 * case. Every statement runs through Run on Connection. AddCitation refuses a name that is already
 * stored. UpdateCitation first checks that the old name is stored and the new one is free, then
 * renames the citation and repoints every PropertyValue that cites it, all in one transaction. The
 * ref arguments receive a CitationObject built from the given arguments, not one read back from
 * the table.
 */
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// ICitationManager: the citations of a database (Citation), keyed by name.
	/// </summary>
	public partial class SqlServerDatabase
	{
		public void GetAllCitations(ref SortedList citations)
		{
			SortedList list = new SortedList();
			foreach (object[] row in Run(() => GatewaySql.Rows(Connection,
				"SELECT Name, Title, Authors, Journal, Volume, Book, Publisher, Pages, Date, Notes FROM Citation ORDER BY Name")))
			{
				// Assigning through the indexer rather than Add means a repeated key replaces the
				// earlier entry instead of throwing. The SortedList orders entries by its own key
				// comparison, so the SQL ORDER BY does not decide the final order.
				list[GatewaySql.Str(row[0])] = new CitationObject(GatewaySql.Str(row[0]), GatewaySql.Str(row[1]), GatewaySql.Str(row[2]),
					GatewaySql.Str(row[3]), GatewaySql.Str(row[4]), GatewaySql.Str(row[5]), GatewaySql.Str(row[6]), GatewaySql.Str(row[7]),
					GatewaySql.Str(row[8]), GatewaySql.Str(row[9]));
			}
			// The caller's list is replaced by a new one; it is never filled in place.
			citations = list;
		}

		public void AddCitation(string name, string title, string pages, string journal, string date, string book, string volume,
			string publisher, string notes, string authors, ref ICitation citation)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A citation needs a name.");
			Run(() =>
			{
				if (GatewaySql.Scalar(Connection, "SELECT 1 FROM Citation WHERE Name = @p0", name) != null)
					throw new GatewayException("A citation named " + name + " already exists in the database " + Alias + ".");
				return GatewaySql.Exec(Connection, "INSERT INTO Citation(Name, Title, Authors, Journal, Volume, Book, Publisher, Pages, Date, Notes)"
					+ " VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)", name, title, authors, journal, volume, book, publisher, pages, date, notes);
			});
			// The parameters arrive in a different order from the constructor's, which follows the
			// table's column order.
			citation = new CitationObject(name, title, authors, journal, volume, book, publisher, pages, date, notes);
		}

		/// <summary>Rewrites a citation; a new name is also given to the values that cite it.</summary>
		public void UpdateCitation(ref ICitation citation, string name, string title, string pages, string journal, string date,
			string book, string volume, string publisher, string notes, string authors)
		{
			if (string.IsNullOrEmpty(name)) throw new GatewayException("A citation needs a name.");
			// A null citation gives a null oldName. Name = NULL matches no row, so the check below
			// throws.
			string oldName = citation == null ? null : citation.Name;
			Run(() =>
			{
				if (GatewaySql.Scalar(Connection, "SELECT 1 FROM Citation WHERE Name = @p0", oldName) == null)
					throw new GatewayException("The citation " + oldName + " is not in the database " + Alias + ".");
				// When the new name differs from the old one only in case, the clash check is
				// skipped, because under NOCASE it would find the citation being renamed.
				if (string.Compare(oldName, name, System.StringComparison.OrdinalIgnoreCase) != 0
					&& GatewaySql.Scalar(Connection, "SELECT 1 FROM Citation WHERE Name = @p0", name) != null)
					throw new GatewayException("A citation named " + name + " already exists in the database " + Alias + ".");
				using (SqliteTransaction transaction = Connection.BeginTransaction())
				{
					GatewaySql.Exec(Connection, "UPDATE Citation SET Name = @p1, Title = @p2, Authors = @p3, Journal = @p4, Volume = @p5, Book = @p6,"
						+ " Publisher = @p7, Pages = @p8, Date = @p9, Notes = @p10 WHERE Name = @p0", oldName, name, title, authors, journal, volume, book,
						publisher, pages, date, notes);
					// COLLATE NOCASE also moves values whose CitationName differs from the old
					// name only in case. This runs in the same transaction as the rename, so
					// either both changes are stored or neither is.
					GatewaySql.Exec(Connection, "UPDATE PropertyValue SET CitationName = @p1 WHERE CitationName = @p0 COLLATE NOCASE", oldName, name);
					transaction.Commit();
				}
				return 0;
			});
			citation = new CitationObject(name, title, authors, journal, volume, book, publisher, pages, date, notes);
		}
	}
}
