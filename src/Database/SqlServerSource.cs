/*
 * Reads a SQL Server database's catalog for the base class. Each Query maps to one statement over
 * the INFORMATION_SCHEMA and sys views, and Read runs it through Run with four positional values
 * bound as @p0 to @p3. Descriptions come from extended properties named by {1}, cast from
 * sql_variant to nvarchar so that the reader returns text. Connection details come from
 * ServerName, DatabaseName and either Windows authentication or the inherited UserName and
 * Password.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// A SQL Server database, read through its INFORMATION_SCHEMA views and sys catalog views;
	/// descriptions are the MS_Description extended properties.
	/// </summary>
	public class SqlServerSource : DatabaseSource
	{
		/// <summary>
		/// In Columns, CHARACTER_MAXIMUM_LENGTH is null for non-character types and -1 for max
		/// types, and the base class adds no length for either: int stays "int", while nvarchar of
		/// 50 becomes "nvarchar(50)". Indexes skips rows with a null name and returns is_unique as
		/// a bit, which the base class reads as "True". Parameter descriptions use extended
		/// property class 2 with the parameter id as minor_id, where the other queries use class 1.
		/// </summary>
		private static readonly Dictionary<Query, string> Queries = new Dictionary<Query, string>
		{
			{ Query.Tables, "SELECT t.TABLE_NAME, CAST(ep.value AS nvarchar(4000)) FROM INFORMATION_SCHEMA.TABLES t JOIN sys.objects o ON o.name = t.TABLE_NAME LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = 0 AND ep.name = {1} WHERE t.TABLE_TYPE = {2} ORDER BY t.TABLE_NAME" },
			{ Query.Columns, "SELECT c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.IS_NULLABLE, c.COLUMN_DEFAULT, CAST(ep.value AS nvarchar(4000)) FROM INFORMATION_SCHEMA.COLUMNS c JOIN sys.objects o ON o.name = c.TABLE_NAME JOIN sys.columns sc ON sc.object_id = o.object_id AND sc.name = c.COLUMN_NAME LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = sc.column_id AND ep.name = {1} WHERE c.TABLE_NAME = {0} ORDER BY c.ORDINAL_POSITION" },
			{ Query.Indexes, "SELECT i.name, i.is_unique, c.name FROM sys.indexes i JOIN sys.objects o ON o.object_id = i.object_id JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id WHERE o.name = {0} AND i.name IS NOT NULL ORDER BY i.name, ic.key_ordinal" },
			{ Query.ForeignKeys, "SELECT rc.CONSTRAINT_NAME, fk.COLUMN_NAME, pk.TABLE_NAME, pk.COLUMN_NAME FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE fk ON fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE pk ON pk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME AND pk.ORDINAL_POSITION = fk.ORDINAL_POSITION WHERE fk.TABLE_NAME = {0} ORDER BY rc.CONSTRAINT_NAME, fk.ORDINAL_POSITION" },
			{ Query.CheckConstraints, "SELECT cc.CONSTRAINT_NAME, cc.CHECK_CLAUSE FROM INFORMATION_SCHEMA.CHECK_CONSTRAINTS cc JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc ON tc.CONSTRAINT_NAME = cc.CONSTRAINT_NAME WHERE tc.TABLE_NAME = {0} ORDER BY cc.CONSTRAINT_NAME" },
			{ Query.Triggers, "SELECT t.name, m.definition FROM sys.triggers t JOIN sys.objects o ON o.object_id = t.parent_id JOIN sys.sql_modules m ON m.object_id = t.object_id WHERE o.name = {0} ORDER BY t.name" },
			{ Query.Views, "SELECT v.TABLE_NAME, v.VIEW_DEFINITION, CAST(ep.value AS nvarchar(4000)) FROM INFORMATION_SCHEMA.VIEWS v JOIN sys.objects o ON o.name = v.TABLE_NAME LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = 0 AND ep.name = {1} ORDER BY v.TABLE_NAME" },
			{ Query.ViewTables, "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEW_TABLE_USAGE WHERE VIEW_NAME = {0} ORDER BY TABLE_NAME" },
			{ Query.Procedures, "SELECT r.ROUTINE_NAME, r.ROUTINE_DEFINITION, CAST(ep.value AS nvarchar(4000)) FROM INFORMATION_SCHEMA.ROUTINES r JOIN sys.objects o ON o.name = r.ROUTINE_NAME LEFT JOIN sys.extended_properties ep ON ep.class = 1 AND ep.major_id = o.object_id AND ep.minor_id = 0 AND ep.name = {1} WHERE r.ROUTINE_TYPE = {3} ORDER BY r.ROUTINE_NAME" },
			{ Query.Parameters, "SELECT p.PARAMETER_NAME, p.PARAMETER_MODE, p.DATA_TYPE, CAST(ep.value AS nvarchar(4000)) FROM INFORMATION_SCHEMA.PARAMETERS p JOIN sys.objects o ON o.name = p.SPECIFIC_NAME JOIN sys.parameters sp ON sp.object_id = o.object_id AND sp.name = p.PARAMETER_NAME LEFT JOIN sys.extended_properties ep ON ep.class = 2 AND ep.major_id = o.object_id AND ep.minor_id = sp.parameter_id AND ep.name = {1} WHERE p.SPECIFIC_NAME = {0} ORDER BY p.ORDINAL_POSITION" }
		};

		public SqlServerSource()
		{
			// New sources default to Windows authentication; UserName and Password are written to
			// the connection string only when this is turned off.
			IntegratedSecurity = true;
		}

		public string ServerName { get; set; }

		public string DatabaseName { get; set; }

		public bool IntegratedSecurity { get; set; }

		public override string Location
		{
			// Joins the two names with a slash: server "srv" and database "Sales" give
			// "srv/Sales".
			get { return ServerName + "/" + DatabaseName; }
		}

		public override string SourceType
		{
			get { return DatabaseType.SqlServer.ToString(); }
		}

		protected override string ProviderName
		{
			get { return "System.Data.SqlClient"; }
		}

		public override string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder["Data Source"] = ServerName;
				builder["Initial Catalog"] = DatabaseName;
				if (IntegratedSecurity)
				{
					builder["Integrated Security"] = "SSPI";
				}
				else
				{
					builder["User ID"] = UserName;
					builder["Password"] = Password;
				}
				return builder.ConnectionString;
			}
		}

		protected override List<object[]> Read(DbConnection connection, Query query, string item)
		{
			// Values by index: {0} item name, {1} "MS_Description", {2} "BASE TABLE" so that views
			// are not listed as tables, and {3} "PROCEDURE" so that functions are left out of
			// Procedures. Only placeholders that are present get bound: the Tables query, read
			// with a null item, binds just @p1 and @p2.
			return Run(connection, Queries[query], delegate(int i) { return "@p" + i; }, item, "MS_Description", "BASE TABLE", "PROCEDURE");
		}
	}
}
