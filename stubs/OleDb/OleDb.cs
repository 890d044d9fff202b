// Replacement of the OLE DB (Jet) provider: Mono's System.Data.OleDb throws "OleDb is not
// implemented". Only the types and members that DataAccess and DataSyncService call. It hands on
// to Mono.Data.Sqlite: it opens the file that the connection string's Data Source names (with the
// platform's separators), runs the SQL it is given, fills and updates tables through Sqlite's
// adapter and command builder, and gives integer results as Int32 where they fit, as Jet does.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        BigInt = 20
    }

    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            const string key = "Data Source=";
            int start = connectionString.IndexOf(key, StringComparison.OrdinalIgnoreCase) + key.Length;
            int end = connectionString.IndexOf(';', start);
            string file = (end < 0 ? connectionString.Substring(start) : connectionString.Substring(start, end - start)).Trim();
            file = file.Replace('\\', Path.DirectorySeparatorChar);
            // Like Jet, opening a file that is not there is an error rather than a new database.
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, FailIfMissing = true }.ToString());
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }
    }

    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            Direction = direction;
            Value = value;
        }

        internal ParameterDirection Direction = ParameterDirection.Input;

        internal object Value;
    }

    public class OleDbCommand
    {
        internal readonly SqliteCommand Inner;
        private OleDbConnection connection;
        private OleDbTransaction transaction;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Inner = new SqliteCommand(commandText, connection.Inner);
            this.connection = connection;
        }

        public CommandType CommandType { get; set; } = CommandType.Text;

        /// <summary>
        /// Bound by position to the ? marks of the SQL, as OLE DB binds them.
        /// </summary>
        public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();

        public OleDbConnection Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                Inner.Connection = value.Inner;
            }
        }

        public OleDbTransaction Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                Inner.Transaction = value == null ? null : value.Inner;
            }
        }

        private SqliteCommand Prepared()
        {
            Inner.Parameters.Clear();
            foreach (OleDbParameter parameter in Parameters)
            {
                if (parameter.Direction == ParameterDirection.Input)
                {
                    Inner.Parameters.Add(new SqliteParameter { Value = parameter.Value ?? DBNull.Value });
                }
            }
            return Inner;
        }

        public int ExecuteNonQuery()
        {
            return Prepared().ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Prepared().ExecuteReader());
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Prepared().ExecuteReader(behavior));
        }

        public object ExecuteScalar()
        {
            object value = Prepared().ExecuteScalar();
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
            {
                return (int)(long)value;
            }
            return value;
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public object this[string name]
        {
            get { return inner[name]; }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }
    }

    public class OleDbDataAdapter
    {
        internal readonly SqliteDataAdapter Inner;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
            Inner = new SqliteDataAdapter(selectCommand.Inner);
        }

        public OleDbCommand SelectCommand { get; }

        public int Fill(DataSet dataSet)
        {
            return Inner.Fill(dataSet);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return Inner.Fill(dataSet, srcTable);
        }

        public int Update(DataSet dataSet)
        {
            return Inner.Update(dataSet);
        }

        public int Update(DataTable dataTable)
        {
            return Inner.Update(dataTable);
        }
    }

    public class OleDbCommandBuilder
    {
        /// <summary>
        /// Attaches Sqlite's builder, which supplies the adapter's insert, update and delete commands.
        /// </summary>
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            new SqliteCommandBuilder(adapter.Inner);
        }
    }
}
