using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public enum DatabaseType
	{
		Access,
		SqlServer,
		Oracle
	}

	/// <summary>
	/// A database source: opens its provider's connection and reads the catalog into items. Each
	/// kind of database answers the same questions (the Query members) in its own way; every
	/// provider failure reaches the caller as a DataException.
	/// </summary>
	public abstract class DatabaseSource : Source
	{
		protected enum Query
		{
			Tables,          // name, description
			Columns,         // name, data type, length, nullable, default, description (of a table)
			Indexes,         // name, unique, column (of a table)
			ForeignKeys,     // name, column, referenced table, referenced column (of a table)
			CheckConstraints,// name, clause (of a table)
			Triggers,        // name, definition (of a table or view)
			Views,           // name, definition, description
			ViewTables,      // table name (of a view)
			Procedures,      // name, definition, description
			Parameters       // name, direction, data type, description (of a procedure)
		}

		public string UserName { get; set; }

		public string Password { get; set; }

		protected abstract string ProviderName { get; }

		public abstract string ConnectionString { get; }

		public override void Load(ISettings settings)
		{
			try
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory(ProviderName);
				using (DbConnection connection = factory.CreateConnection())
				{
					connection.ConnectionString = ConnectionString;
					connection.Open();
					Items = ReadCatalog(connection);
				}
			}
			catch (DataException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new DataException(e.Message, e);
			}
		}

		/// <summary>
		/// The rows that answer the query for the named item (a table, view or procedure).
		/// </summary>
		protected abstract List<object[]> Read(DbConnection connection, Query query, string item);

		private List<SourceItem> ReadCatalog(DbConnection connection)
		{
			List<SourceItem> items = new List<SourceItem>();
			foreach (object[] row in Read(connection, Query.Tables, null))
			{
				SourceItem table = NewItem(Table, row[0], row[1]);
				foreach (object[] column in Read(connection, Query.Columns, table.Name))
				{
					SourceItem item = NewItem(Column, column[0], column[5]);
					item.DataType = Text(column[1]) + (Text(column[2]).Length > 0 && Text(column[2]) != "-1" ? "(" + Text(column[2]) + ")" : "");
					item.Nullable = IsTrue(column[3]);
					item.Default = Text(column[4]);
					table.Items.Add(item);
				}
				AddGrouped(table, Read(connection, Query.Indexes, table.Name), "Index");
				AddGrouped(table, Read(connection, Query.ForeignKeys, table.Name), "Foreign Key");
				AddDefinitions(connection, table, Query.CheckConstraints, "Check Constraint");
				AddDefinitions(connection, table, Query.Triggers, "Trigger");
				items.Add(table);
			}
			foreach (object[] row in Read(connection, Query.Views, null))
			{
				SourceItem view = NewItem(View, row[0], row[2]);
				view.Definition = Text(row[1]);
				foreach (object[] table in Read(connection, Query.ViewTables, view.Name))
				{
					view.References.Add(Text(table[0]));
				}
				AddDefinitions(connection, view, Query.Triggers, "Trigger");
				items.Add(view);
			}
			foreach (object[] row in Read(connection, Query.Procedures, null))
			{
				SourceItem procedure = NewItem(Procedure, row[0], row[2]);
				procedure.Definition = Text(row[1]);
				foreach (object[] parameter in Read(connection, Query.Parameters, procedure.Name))
				{
					SourceItem item = NewItem(Parameter, parameter[0], parameter[3]);
					item.Direction = Text(parameter[1]);
					item.DataType = Text(parameter[2]);
					procedure.Items.Add(item);
				}
				items.Add(procedure);
			}
			return items;
		}

		/// <summary>
		/// Indexes and foreign keys come a row per column: rows of one name become one item whose
		/// definition lists the columns.
		/// </summary>
		private void AddGrouped(SourceItem table, List<object[]> rows, string type)
		{
			Dictionary<string, SourceItem> byName = new Dictionary<string, SourceItem>();
			foreach (object[] row in rows)
			{
				SourceItem item;
				if (!byName.TryGetValue(Text(row[0]), out item))
				{
					item = NewItem(type, row[0], null);
					byName[item.Name] = item;
					table.Items.Add(item);
				}
				string column = type == "Index" ? Text(row[2]) : Text(row[1]) + " references " + Text(row[2]) + "." + Text(row[3]);
				item.Definition = item.Definition == null ? column : item.Definition + ", " + column;
				if (type == "Index")
				{
					item.DataType = IsTrue(row[1]) ? "Unique" : "";
				}
			}
		}

		private void AddDefinitions(DbConnection connection, SourceItem parent, Query query, string type)
		{
			foreach (object[] row in Read(connection, query, parent.Name))
			{
				SourceItem item = NewItem(type, row[0], null);
				item.Definition = Text(row[1]);
				parent.Items.Add(item);
			}
		}

		private static SourceItem NewItem(string type, object name, object description)
		{
			SourceItem item = new SourceItem(type, Text(name));
			item.Description = Text(description);
			return item;
		}

		protected static string Text(object value)
		{
			return (value == null || value == DBNull.Value) ? "" : Convert.ToString(value).Trim();
		}

		private static bool IsTrue(object value)
		{
			string text = Text(value).ToUpperInvariant();
			return text == "YES" || text == "Y" || text == "TRUE" || text == "1";
		}

		/// <summary>
		/// Runs a catalog query. The values that the placeholders {0}, {1}... use become parameters
		/// named for the provider (unnamed for the positional "?").
		/// </summary>
		protected static List<object[]> Run(DbConnection connection, string sql, Func<int, string> parameterName, params object[] values)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				string[] names = new string[values.Length];
				for (int i = 0; i < values.Length; i++)
				{
					names[i] = parameterName(i);
					if (!sql.Contains("{" + i + "}"))
					{
						continue;
					}
					DbParameter parameter = command.CreateParameter();
					if (names[i] != "?")
					{
						parameter.ParameterName = names[i];
					}
					parameter.Value = values[i] ?? (object)DBNull.Value;
					command.Parameters.Add(parameter);
				}
				command.CommandText = string.Format(sql, names);
				List<object[]> rows = new List<object[]>();
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				}
				return rows;
			}
		}
	}
}
