// Stand-in for System.Data.OleDb (the Access engine) under Mono on Linux (compiled into the
// program on Mono only). Mono's OleDbConnection throws in its constructor and its finalizer then
// ends the process. These classes hand on to SQLite through Mono.Data.Sqlite: the file named by
// "Data Source=" (Data.mdb, made from Data.sql by the build) is the database; the other keys of
// the connection string are ignored. Only the members AccessDB and its callers use.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            SqliteConnectionStringBuilder file = new SqliteConnectionStringBuilder { FailIfMissing = true };
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file.DataSource = part.Substring(eq + 1).Trim().Replace('\\', '/');
            }
            Sqlite = new SqliteConnection(file.ToString());
        }

        public ConnectionState State => Sqlite.State;

        public void Open() => Sqlite.Open();

        public void Close() => Sqlite.Close();

        public OleDbTransaction BeginTransaction() => new OleDbTransaction(Sqlite.BeginTransaction());
    }

    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(SqliteTransaction transaction)
        {
            Sqlite = transaction;
        }

        public void Commit() => Sqlite.Commit();

        public void Rollback() => Sqlite.Rollback();
    }

    public sealed class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbTransaction Transaction { get; set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
                return cmd.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(Prepare().ExecuteReader());

        // A finished transaction that the command still holds is ignored, as OleDb does.
        private SqliteCommand Prepare() => new SqliteCommand(CommandText, Connection.Sqlite, Transaction?.Sqlite.Connection != null ? Transaction.Sqlite : null);
    }

    public sealed class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public object this[int ordinal] => reader[ordinal];

        public bool Read() => reader.Read();

        public void Close() => reader.Close();
    }
}
