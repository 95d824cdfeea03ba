// Stand-in for the database servers (SQL Server, Oracle and the Access engine), which can't run
// here: an ADO.NET provider over SQLite. Each database is a script that creates and fills the
// catalog tables and views the program reads; for Access the .mdb file itself holds the script,
// for SQL Server and Oracle it is stubs/databases/sqlserver.<server>.<database>.sql or
// oracle.<data source>.sql. A database with no script fails as the real server would.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace StandIn
{
	public enum ServerKind
	{
		Access,
		SqlServer,
		Oracle
	}

	public class StandInFactory : DbProviderFactory
	{
		private ServerKind mKind;

		protected StandInFactory(ServerKind kind)
		{
			mKind = kind;
		}

		public override DbConnection CreateConnection()
		{
			return new StandInConnection(mKind);
		}

		public override DbCommand CreateCommand()
		{
			return new SqliteCommand();
		}

		public override DbParameter CreateParameter()
		{
			return new SqliteParameter();
		}

		public override DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new DbConnectionStringBuilder();
		}

		/// <summary>
		/// The folder of the SQL Server and Oracle scripts: stubs/databases above the running
		/// program.
		/// </summary>
		public static string DatabaseFolder
		{
			get
			{
				string folder = AppDomain.CurrentDomain.BaseDirectory;
				while (folder != null && !Directory.Exists(Path.Combine(folder, "stubs/databases")))
				{
					folder = Path.GetDirectoryName(folder);
				}
				return folder == null ? null : Path.Combine(folder, "stubs/databases");
			}
		}

		/// <summary>
		/// Points the built-in provider names at the stand-ins in this application domain; must run
		/// before the first use of DbProviderFactories.
		/// </summary>
		public static void Install()
		{
			DbProviderFactories.GetFactoryClasses();
			FieldInfo field = typeof(DbProviderFactories).GetField("_providerTable", BindingFlags.NonPublic | BindingFlags.Static);
			DataTable table = (DataTable)field.GetValue(null);
			table.Columns["AssemblyQualifiedName"].ReadOnly = false;
			Dictionary<string, Type> factories = new Dictionary<string, Type>
			{
				{ "System.Data.OleDb", typeof(AccessFactory) },
				{ "System.Data.SqlClient", typeof(SqlServerFactory) },
				{ "System.Data.OracleClient", typeof(OracleFactory) }
			};
			foreach (KeyValuePair<string, Type> factory in factories)
			{
				DataRow row = table.Rows.Find(factory.Key);
				if (row == null)
				{
					row = table.NewRow();
					row["Name"] = factory.Key;
					row["InvariantName"] = factory.Key;
					row["Description"] = factory.Key;
					table.Rows.Add(row);
				}
				row["AssemblyQualifiedName"] = factory.Value.AssemblyQualifiedName;
			}
		}
	}

	public class AccessFactory : StandInFactory
	{
		public static readonly AccessFactory Instance = new AccessFactory();

		private AccessFactory() : base(ServerKind.Access)
		{
		}
	}

	public class SqlServerFactory : StandInFactory
	{
		public static readonly SqlServerFactory Instance = new SqlServerFactory();

		private SqlServerFactory() : base(ServerKind.SqlServer)
		{
		}
	}

	public class OracleFactory : StandInFactory
	{
		public static readonly OracleFactory Instance = new OracleFactory();

		private OracleFactory() : base(ServerKind.Oracle)
		{
		}
	}

	/// <summary>
	/// A connection to an in-memory SQLite database made from the named database's script.
	/// </summary>
	public class StandInConnection : DbConnection
	{
		private ServerKind mKind;
		private string mConnectionString = "";
		private SqliteConnection mDatabase;

		public StandInConnection(ServerKind kind)
		{
			mKind = kind;
		}

		public override string ConnectionString
		{
			get { return mConnectionString; }
			set { mConnectionString = value ?? ""; }
		}

		public override string Database
		{
			get { return Setting("Initial Catalog"); }
		}

		public override string DataSource
		{
			get { return Setting("Data Source"); }
		}

		public override string ServerVersion
		{
			get { return "stand-in"; }
		}

		public override ConnectionState State
		{
			get { return mDatabase == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException("The stand-in does not change databases.");
		}

		public override void Open()
		{
			string script = File.ReadAllText(FindScript());
			SqliteConnection database = new SqliteConnection("Data Source=:memory:");
			database.Open();
			using (SqliteCommand command = database.CreateCommand())
			{
				command.CommandText = script;
				command.ExecuteNonQuery();
			}
			mDatabase = database;
		}

		public override void Close()
		{
			if (mDatabase != null)
			{
				mDatabase.Dispose();
				mDatabase = null;
			}
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return mDatabase.BeginTransaction(isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			return mDatabase.CreateCommand();
		}

		public override DataTable GetSchema(string collectionName)
		{
			return GetSchema(collectionName, new string[0]);
		}

		/// <summary>
		/// A schema collection is the script's table of that name; each restriction filters the
		/// column that the script's Restrictions table names for its position.
		/// </summary>
		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			using (SqliteCommand command = mDatabase.CreateCommand())
			{
				command.CommandText = "SELECT RestrictionName FROM Restrictions WHERE CollectionName = @collection ORDER BY RestrictionNumber";
				command.Parameters.AddWithValue("@collection", collectionName);
				List<string> columns = new List<string>();
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						columns.Add(reader.GetString(0));
					}
				}
				command.Parameters.Clear();
				command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @collection";
				command.Parameters.AddWithValue("@collection", collectionName);
				if (command.ExecuteScalar() == null)
				{
					throw new ArgumentException(string.Format("The requested collection ({0}) is not defined.", collectionName));
				}

				string sql = "SELECT * FROM [" + collectionName.Replace("]", "]]") + "] WHERE 1 = 1";
				for (int i = 0; i < restrictionValues.Length; i++)
				{
					if (restrictionValues[i] != null)
					{
						if (i >= columns.Count)
						{
							throw new ArgumentException(string.Format("More restrictions were provided than the requested schema ({0}) supports.", collectionName));
						}
						sql += " AND [" + columns[i] + "] = @r" + i;
						command.Parameters.AddWithValue("@r" + i, restrictionValues[i]);
					}
				}
				command.CommandText = sql;
				DataTable table = new DataTable(collectionName);
				using (DbDataReader reader = command.ExecuteReader())
				{
					table.Load(reader);
				}
				return table;
			}
		}

		private string Setting(string key)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = mConnectionString;
			object value;
			return builder.TryGetValue(key, out value) ? Convert.ToString(value) : "";
		}

		/// <summary>
		/// The script of the database that the connection string names, or the error that the real
		/// server gives when it has no such database.
		/// </summary>
		private string FindScript()
		{
			string folder = StandInFactory.DatabaseFolder ?? "";
			switch (mKind)
			{
				case ServerKind.Access:
					string workgroup = Setting("Jet OLEDB:System Database");
					if (!File.Exists(DataSource))
					{
						throw new StandInException(string.Format("Could not find file '{0}'.", DataSource));
					}
					if (workgroup.Length > 0 && !File.Exists(workgroup))
					{
						throw new StandInException(string.Format("Cannot start your application. The workgroup information file is missing or opened exclusively by another user. ({0})", workgroup));
					}
					return DataSource;
				case ServerKind.SqlServer:
					if (Directory.GetFiles(folder, "sqlserver." + DataSource + ".*.sql").Length == 0)
					{
						throw new StandInException("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. (provider: Named Pipes Provider, error: 40 - Could not open a connection to SQL Server)");
					}
					string database = Path.Combine(folder, "sqlserver." + DataSource + "." + Database + ".sql");
					if (!File.Exists(database))
					{
						throw new StandInException(string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", Database));
					}
					return database;
				default:
					string schema = Path.Combine(folder, "oracle." + DataSource + ".sql");
					if (!File.Exists(schema))
					{
						throw new StandInException("ORA-12154: TNS:could not resolve the connect identifier specified");
					}
					return schema;
			}
		}
	}

	public class StandInException : DbException
	{
		public StandInException(string message) : base(message)
		{
		}
	}
}
