/*
 * Reads an Oracle schema's catalog for the base class by mapping each Query to a USER_ dictionary
 * statement and passing it to Run with a fixed list of eight values. Each placeholder {n} in a
 * statement stands for the nth value, so one value list serves every query, and Run binds only the
 * values a statement actually uses. The Procedures query returns no text for a procedure; Read
 * fills it in afterwards with one further query per procedure.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// An Oracle schema, read through the USER_ data dictionary views; descriptions are the table
	/// and column comments.
	/// </summary>
	public class OracleSource : DatabaseSource
	{
		/// <summary>
		/// Values by index: {0} item name, {1} "R", {2} "C", {3} "USER NAME", {4} "UNIQUE", {5}
		/// "VIEW", {6} "TABLE", {7} "PROCEDURE". Indexes turns uniqueness into 'YES' or 'NO' so
		/// that the base class's IsTrue can read it. ForeignKeys pairs local and referenced columns
		/// by POSITION, so a two-column key yields two rows.
		/// </summary>
		private static readonly Dictionary<Query, string> Queries = new Dictionary<Query, string>
		{
			{ Query.Tables, "SELECT t.TABLE_NAME, c.COMMENTS FROM USER_TABLES t LEFT JOIN USER_TAB_COMMENTS c ON c.TABLE_NAME = t.TABLE_NAME ORDER BY t.TABLE_NAME" },
			{ Query.Columns, "SELECT c.COLUMN_NAME, c.DATA_TYPE, c.DATA_LENGTH, c.NULLABLE, c.DATA_DEFAULT, m.COMMENTS FROM USER_TAB_COLUMNS c LEFT JOIN USER_COL_COMMENTS m ON m.TABLE_NAME = c.TABLE_NAME AND m.COLUMN_NAME = c.COLUMN_NAME WHERE c.TABLE_NAME = {0} ORDER BY c.COLUMN_ID" },
			{ Query.Indexes, "SELECT i.INDEX_NAME, CASE WHEN i.UNIQUENESS = {4} THEN 'YES' ELSE 'NO' END, c.COLUMN_NAME FROM USER_INDEXES i JOIN USER_IND_COLUMNS c ON c.INDEX_NAME = i.INDEX_NAME WHERE i.TABLE_NAME = {0} ORDER BY i.INDEX_NAME, c.COLUMN_POSITION" },
			{ Query.ForeignKeys, "SELECT c.CONSTRAINT_NAME, cc.COLUMN_NAME, r.TABLE_NAME, rc.COLUMN_NAME FROM USER_CONSTRAINTS c JOIN USER_CONS_COLUMNS cc ON cc.CONSTRAINT_NAME = c.CONSTRAINT_NAME JOIN USER_CONSTRAINTS r ON r.CONSTRAINT_NAME = c.R_CONSTRAINT_NAME JOIN USER_CONS_COLUMNS rc ON rc.CONSTRAINT_NAME = r.CONSTRAINT_NAME AND rc.POSITION = cc.POSITION WHERE c.CONSTRAINT_TYPE = {1} AND c.TABLE_NAME = {0} ORDER BY c.CONSTRAINT_NAME, cc.POSITION" },
			{ Query.CheckConstraints, "SELECT CONSTRAINT_NAME, SEARCH_CONDITION FROM USER_CONSTRAINTS WHERE CONSTRAINT_TYPE = {2} AND GENERATED = {3} AND TABLE_NAME = {0} ORDER BY CONSTRAINT_NAME" },
			{ Query.Triggers, "SELECT TRIGGER_NAME, TRIGGER_BODY FROM USER_TRIGGERS WHERE TABLE_NAME = {0} ORDER BY TRIGGER_NAME" },
			{ Query.Views, "SELECT v.VIEW_NAME, v.TEXT, c.COMMENTS FROM USER_VIEWS v LEFT JOIN USER_TAB_COMMENTS c ON c.TABLE_NAME = v.VIEW_NAME ORDER BY v.VIEW_NAME" },
			{ Query.ViewTables, "SELECT REFERENCED_NAME FROM USER_DEPENDENCIES WHERE NAME = {0} AND TYPE = {5} AND REFERENCED_TYPE = {6} ORDER BY REFERENCED_NAME" },
			{ Query.Procedures, "SELECT p.OBJECT_NAME, NULL, NULL FROM USER_PROCEDURES p WHERE p.OBJECT_TYPE = {7} ORDER BY p.OBJECT_NAME" },
			{ Query.Parameters, "SELECT ARGUMENT_NAME, IN_OUT, DATA_TYPE, NULL FROM USER_ARGUMENTS WHERE OBJECT_NAME = {0} AND ARGUMENT_NAME IS NOT NULL ORDER BY POSITION" }
		};

		private const string SourceQuery = "SELECT TEXT FROM USER_SOURCE WHERE NAME = {0} AND TYPE = {7} ORDER BY LINE";

		public string DataSource { get; set; }

		public bool IntegratedSecurity { get; set; }

		public override string Location
		{
			get { return DataSource; }
		}

		public override string SourceType
		{
			get { return DatabaseType.Oracle.ToString(); }
		}

		protected override string ProviderName
		{
			get { return "System.Data.OracleClient"; }
		}

		public override string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder["Data Source"] = DataSource;
				if (IntegratedSecurity)
				{
					builder["Integrated Security"] = "yes";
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
			List<object[]> rows = Run(connection, Queries[query], ParameterName, item, "R", "C", "USER NAME", "UNIQUE", "VIEW", "TABLE", "PROCEDURE");
			if (query == Query.Procedures)
			{
				// A procedure's text is kept a line a row.
				foreach (object[] row in rows)
				{
					string text = "";
					// The nulls keep "PROCEDURE" at index 7 to match {7}. Slots 1 to 6 have no
					// placeholder in SourceQuery, so Run binds only :p0 and :p7.
					foreach (object[] line in Run(connection, SourceQuery, ParameterName, Text(row[0]), null, null, null, null, null, null, "PROCEDURE"))
					{
						// Text trims each line before the newline is added, so a line "  BEGIN"
						// becomes "BEGIN\n" and its indentation is lost.
						text += Text(line[0]) + "\n";
					}
					// Replaces the NULL definition column, which the base class later reads as
					// row[1].
					row[1] = text;
				}
			}
			return rows;
		}

		private static string ParameterName(int i)
		{
			return ":p" + i;
		}
	}
}
