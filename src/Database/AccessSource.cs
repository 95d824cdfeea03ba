/*
 * Reads an Access database through the Jet OLE DB provider, answering each Query kind with rows of
 * values in a fixed column order. Tables, columns, indexes, views, procedures and parameters come
 * from the connection's schema collections, and foreign keys come from the MSysRelationships
 * system table. The tables a view uses are found by searching its SQL for the names saved by the
 * Tables query, so Tables must be read on this instance before ViewTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// An Access database file, optionally secured by a workgroup file, read through the OLE DB
	/// provider's schema collections and its MSysRelationships system table.
	/// </summary>
	public class AccessSource : DatabaseSource
	{
		/// <summary>
		/// Rows are grouped by relationship and kept in column order within each, so the columns of
		/// a multi-column key stay together.
		/// </summary>
		private const string RelationshipQuery = "SELECT szRelationship, szColumn, szReferencedObject, szReferencedColumn FROM MSysRelationships WHERE szObject = {0} ORDER BY szRelationship, icolumn";

		private List<string> mTableNames;

		public string AccessFile { get; set; }

		public string WorkGroupFile { get; set; }

		public override string Location
		{
			get { return AccessFile; }
		}

		public override string SourceType
		{
			get { return DatabaseType.Access.ToString(); }
		}

		protected override string ProviderName
		{
			get { return "System.Data.OleDb"; }
		}

		public override string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
				builder["Data Source"] = AccessFile;
				// Workgroup security applies only when a non-blank workgroup file is set; only
				// then are the user name and password added.
				if (WorkGroupFile != null && WorkGroupFile.Trim().Length > 0)
				{
					builder["Jet OLEDB:System Database"] = WorkGroupFile;
					builder["User ID"] = UserName;
					builder["Password"] = Password;
				}
				return builder.ConnectionString;
			}
		}

		protected override List<object[]> Read(DbConnection connection, Query query, string item)
		{
			switch (query)
			{
				case Query.Tables:
					// The "TABLE" restriction on TABLE_TYPE leaves views and system tables out.
					List<object[]> tables = Select(connection.GetSchema("Tables", new string[] { null, null, null, "TABLE" }), "TABLE_NAME", "DESCRIPTION");
					mTableNames = new List<string>();
					foreach (object[] table in tables)
					{
						mTableNames.Add(Text(table[0]));
					}
					return tables;
				case Query.Columns:
					List<object[]> columns = Select(connection.GetSchema("Columns", new string[] { null, null, item }), "COLUMN_NAME", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "IS_NULLABLE", "COLUMN_DEFAULT", "DESCRIPTION", "ORDINAL_POSITION");
					// Sorting by ORDINAL_POSITION puts the columns in table order.
					columns.Sort(delegate(object[] a, object[] b) { return Convert.ToInt64(a[6]).CompareTo(Convert.ToInt64(b[6])); });
					foreach (object[] column in columns)
					{
						// DATA_TYPE arrives as a number and is replaced by its OleDbType name; for
						// example, 130 becomes WChar.
						column[1] = ((OleDbType)Convert.ToInt32(column[1])).ToString();
					}
					return columns;
				case Query.Indexes:
					return Select(connection.GetSchema("Indexes", new string[] { null, null, null, null, item }), "INDEX_NAME", "UNIQUE", "COLUMN_NAME");
				case Query.ForeignKeys:
					// OLE DB parameters are positional, so every marker is "?".
					return Run(connection, RelationshipQuery, delegate(int i) { return "?"; }, item);
				case Query.Views:
					return Select(connection.GetSchema("Views"), "TABLE_NAME", "VIEW_DEFINITION", "DESCRIPTION");
				case Query.ViewTables:
					return TablesUsed(connection, item);
				case Query.Procedures:
					return Select(connection.GetSchema("Procedures"), "PROCEDURE_NAME", "PROCEDURE_DEFINITION", "DESCRIPTION");
				case Query.Parameters:
					List<object[]> parameters = Select(connection.GetSchema("ProcedureParameters", new string[] { null, null, item }), "PARAMETER_NAME", "PARAMETER_TYPE", "DATA_TYPE", "DESCRIPTION");
					foreach (object[] parameter in parameters)
					{
						// PARAMETER_TYPE 1 to 4 maps to IN, INOUT, OUT and RETURN, and 0 gives an
						// empty direction. The modulo keeps any non-negative value inside the five
						// entries, so 5 also gives an empty direction.
						parameter[1] = new string[] { "", "IN", "INOUT", "OUT", "RETURN" }[Convert.ToInt32(parameter[1]) % 5];
						parameter[2] = ((OleDbType)Convert.ToInt32(parameter[2])).ToString();
					}
					return parameters;
				default:
					// Access has no triggers, and its check constraints are not in its schema
					// collections.
					return new List<object[]>();
			}
		}

		/// <summary>
		/// Access keeps no list of the tables a query uses: they are the tables its SQL names.
		/// </summary>
		private List<object[]> TablesUsed(DbConnection connection, string view)
		{
			string definition = "";
			foreach (object[] row in Select(connection.GetSchema("Views"), "TABLE_NAME", "VIEW_DEFINITION"))
			{
				// The last view with this name supplies the definition; an unknown name leaves it
				// empty, so no table matches.
				if (Text(row[0]) == view)
				{
					definition = Text(row[1]);
				}
			}
			List<object[]> tables = new List<object[]>();
			foreach (string table in mTableNames)
			{
				// A table counts when its name, bracketed or not, has no word character on either
				// side, ignoring case. Table Order matches "FROM [Order] AS o" but not "FROM
				// Orders".
				if (Regex.IsMatch(definition, @"(^|[^\w])\[?" + Regex.Escape(table) + @"\]?($|[^\w])", RegexOptions.IgnoreCase))
				{
					tables.Add(new object[] { table });
				}
			}
			return tables;
		}

		private static List<object[]> Select(DataTable table, params string[] columns)
		{
			List<object[]> rows = new List<object[]>();
			foreach (DataRow row in table.Rows)
			{
				object[] values = new object[columns.Length];
				for (int i = 0; i < columns.Length; i++)
				{
					values[i] = row[columns[i]];
				}
				rows.Add(values);
			}
			return rows;
		}
	}
}
