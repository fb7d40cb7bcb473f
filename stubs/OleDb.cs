// Stand-in for Access's OLE DB provider (System.Data.OleDb). Mono does not implement OLE DB and the
// Jet/ACE engine is Windows-only, so these classes hand every call on to Mono.Data.Sqlite, on the file
// that the connection string's Data Source names (Provider and other keys are ignored). The Access SQL
// that the program writes runs unchanged: SWITCH is a SQLite function here, each "TOP n" becomes a LIMIT
// at the end of its own SELECT, and integers come back as Int32, as Access's Long does.
// Only the members that the program calls are here.
namespace System.Data.OleDb
{
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	public enum OleDbType
	{
		Integer = 3,
		VarChar = 200
	}

	public class OleDbParameter
	{
		internal string sName;

		public OleDbParameter(string name, OleDbType dataType, int size)
		{
			sName = name;
		}

		public object Value { get; set; }

		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
	}

	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection conn;

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(AccessSwitch));
		}

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			SqliteConnectionStringBuilder sqliteBuilder = new SqliteConnectionStringBuilder();
			sqliteBuilder.DataSource = (string)builder["Data Source"];
			// Jet does not create a missing database file, and neither does this stand-in.
			sqliteBuilder.FailIfMissing = true;
			conn = new SqliteConnection(sqliteBuilder.ConnectionString);
		}

		public ConnectionState State
		{
			get { return conn.State; }
		}

		public void Open()
		{
			conn.Open();
		}

		public void Close()
		{
			conn.Close();
		}

		public void Dispose()
		{
			conn.Dispose();
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(this);
		}
	}

	public class OleDbTransaction
	{
		internal SqliteTransaction trans;

		internal OleDbTransaction(OleDbConnection connection)
		{
			Connection = connection;
			trans = connection.conn.BeginTransaction();
		}

		public OleDbConnection Connection { get; private set; }

		public void Commit()
		{
			trans.Commit();
		}

		public void Rollback()
		{
			trans.Rollback();
		}
	}

	public class OleDbCommand
	{
		public OleDbConnection Connection { get; set; }

		public OleDbTransaction Transaction { get; set; }

		public string CommandText { get; set; }

		public CommandType CommandType { get; set; }

		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = CreateSqliteCommand())
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand cmd = CreateSqliteCommand())
			{
				return OleDbDataReader.ToAccess(cmd.ExecuteScalar());
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			return new OleDbDataReader(CreateSqliteCommand().ExecuteReader(behavior));
		}

		private SqliteCommand CreateSqliteCommand()
		{
			SqliteCommand cmd = new SqliteCommand(ToSqlite(CommandText), Connection.conn);
			if (Transaction != null)
				cmd.Transaction = Transaction.trans;
			// Parameters bind by name; one that the statement does not name is passed over.
			foreach (OleDbParameter p in Parameters)
				cmd.Parameters.Add(new SqliteParameter(p.sName, p.Value ?? DBNull.Value));
			return cmd;
		}

		/// <summary>
		/// Turns each "Select Top n ..." into "Select ... Limit n", the LIMIT placed where that SELECT
		/// ends: at the parenthesis that closes it, or at the end of the statement.
		/// </summary>
		internal static string ToSqlite(string sql)
		{
			Match m;
			while ((m = Regex.Match(sql, @"\bSelect\s+Top\s+(\d+)\s+", RegexOptions.IgnoreCase)).Success)
			{
				int iBody = m.Index + m.Length;
				int iEnd = iBody;
				for (int iDepth = 0; iEnd < sql.Length; iEnd++)
				{
					if (sql[iEnd] == '(')
						iDepth++;
					else if (sql[iEnd] == ')' && iDepth-- == 0)
						break;
				}
				sql = sql.Substring(0, m.Index) + "Select " + sql.Substring(iBody, iEnd - iBody) + " Limit " + m.Groups[1].Value + sql.Substring(iEnd);
			}
			return sql;
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		/// <summary>
		/// SQLite gives integers as Int64; Access's Long is an Int32.
		/// </summary>
		internal static object ToAccess(object value)
		{
			return (value is long) ? (object)Convert.ToInt32(value) : value;
		}

		internal int FieldCount
		{
			get { return reader.FieldCount; }
		}

		internal string GetName(int i)
		{
			return reader.GetName(i);
		}

		public bool Read()
		{
			return reader.Read();
		}

		public bool IsDBNull(int i)
		{
			return reader.IsDBNull(i);
		}

		public object GetValue(int i)
		{
			return ToAccess(reader.GetValue(i));
		}

		public object this[int i]
		{
			get { return GetValue(i); }
		}

		public void Close()
		{
			reader.Close();
		}
	}

	public class OleDbDataAdapter
	{
		private OleDbCommand command;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			command = selectCommand;
		}

		/// <summary>
		/// Fills one table named "Table"; a column takes the type of its first value that is not null.
		/// </summary>
		public int Fill(DataSet dataSet)
		{
			OleDbDataReader reader = command.ExecuteReader();
			List<object[]> rows = new List<object[]>();
			try
			{
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					for (int i = 0; i < values.Length; i++)
						values[i] = reader.GetValue(i);
					rows.Add(values);
				}
				DataTable dt = dataSet.Tables.Add("Table");
				for (int i = 0; i < reader.FieldCount; i++)
				{
					Type type = typeof(string);
					foreach (object[] values in rows)
					{
						if (!(values[i] is DBNull))
						{
							type = values[i].GetType();
							break;
						}
					}
					dt.Columns.Add(reader.GetName(i), type);
				}
				foreach (object[] values in rows)
					dt.Rows.Add(values);
			}
			finally
			{
				reader.Close();
			}
			return rows.Count;
		}
	}

	/// <summary>
	/// Access's SWITCH(cond1, v1, cond2, v2, ...): the value after the first true condition, else Null.
	/// </summary>
	[SqliteFunction(Name = "SWITCH", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal class AccessSwitch : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (!(args[i] is DBNull) && Convert.ToDouble(args[i]) != 0)
					return args[i + 1];
			}
			return DBNull.Value;
		}
	}
}
