using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Runs parameterised SQL on a database file: the arguments become @p0, @p1 ... (null as
	/// DBNull).
	/// </summary>
	internal static class GatewaySql
	{
		internal static SqliteCommand Command(SqliteConnection connection, string sql, object[] args)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < args.Length; i++)
				command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
			return command;
		}

		internal static int Exec(SqliteConnection connection, string sql, params object[] args)
		{
			using (SqliteCommand command = Command(connection, sql, args)) return command.ExecuteNonQuery();
		}

		/// <summary>The first column of the first row; null when there is no row or it is NULL.</summary>
		internal static object Scalar(SqliteConnection connection, string sql, params object[] args)
		{
			using (SqliteCommand command = Command(connection, sql, args))
			{
				object o = command.ExecuteScalar();
				return o == DBNull.Value ? null : o;
			}
		}

		/// <summary>Every row, NULL columns as null.</summary>
		internal static List<object[]> Rows(SqliteConnection connection, string sql, params object[] args)
		{
			List<object[]> rows = new List<object[]>();
			using (SqliteCommand command = Command(connection, sql, args))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					rows.Add(row);
				}
			}
			return rows;
		}

		/// <summary>Inserts and returns the new row's id.</summary>
		internal static long Insert(SqliteConnection connection, string sql, params object[] args)
		{
			Exec(connection, sql, args);
			return Convert.ToInt64(Scalar(connection, "SELECT last_insert_rowid()"));
		}

		internal static string Str(object o)
		{
			return o == null ? null : Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static long Long(object o)
		{
			return o == null ? 0 : Convert.ToInt64(o);
		}
	}
}
