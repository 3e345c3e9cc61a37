// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlConnection takes the SQL Server connection string the program builds.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A SQL Server style connection that opens an <see cref="NpgsqlConnection"/>. It keeps
    /// SqlClient's rules: one open reader at a time, the connection string fixed while open, no
    /// parallel transactions, and every command given the pending transaction.
    /// </summary>
    public sealed class SqlConnection : DbConnection
    {
        string _connectionString = "";
        NpgsqlConnection _npg;
        string _npgString;

        internal SqlTransaction CurrentTransaction;
        internal WeakReference OpenReader;
        internal NpgsqlDataReader OpenNpgsqlReader;

        public SqlConnection() { }

        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        internal NpgsqlConnection Npgsql { get { return _npg; } }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                if (State == ConnectionState.Open)
                    throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                _connectionString = value ?? "";
            }
        }

        public override int ConnectionTimeout
        {
            // Before Open this gives 15 whatever Connect Timeout the string holds, unlike
            // SqlClient, which reports the string's value while closed; once open it is Npgsql's
            // timeout.
            get { return _npg != null ? _npg.ConnectionTimeout : 15; }
        }

        /// <summary>
        /// Empty until Open, unlike SqlClient, which gives the string's Initial Catalog while
        /// closed; once open it is the PostgreSQL database's name.
        /// </summary>
        public override string Database { get { return _npg != null ? _npg.Database : ""; } }

        /// <summary>
        /// Empty until Open, where SqlClient gives the string's Data Source while closed; once open
        /// it is Npgsql's data source.
        /// </summary>
        public override string DataSource { get { return _npg != null ? _npg.DataSource : ""; } }

        /// <summary>
        /// Empty until the first Open, unlike SqlClient, which throws InvalidOperationException
        /// while the connection is closed; once open it is the PostgreSQL server's version, not a
        /// SQL Server one.
        /// </summary>
        public override string ServerVersion { get { return _npg != null ? _npg.ServerVersion : ""; } }

        public override ConnectionState State
        {
            get
            {
                if (_npg == null) return ConnectionState.Closed;
                return (_npg.FullState & ConnectionState.Open) != 0 ? ConnectionState.Open : ConnectionState.Closed;
            }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            if (string.IsNullOrEmpty(_connectionString))
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            string npgString = ToNpgsql(_connectionString);
            if (_npg == null || npgString != _npgString)
            {
                if (_npg != null) _npg.Dispose();
                _npg = new NpgsqlConnection(npgString);
                _npgString = npgString;
            }
            try
            {
                if (_npg.FullState != ConnectionState.Closed) _npg.Close();   // broken by an earlier failure
                _npg.Open();
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (_npg == null || State == ConnectionState.Closed) return;
            CloseOpenReader();
            if (State == ConnectionState.Closed) return;   // the reader closed it (CloseConnection)
            if (CurrentTransaction != null) CurrentTransaction.Zombie();
            CurrentTransaction = null;
            _npg.Close();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        internal void CloseOpenReader()
        {
            var r = OpenReader != null ? OpenReader.Target as SqlDataReader : null;
            if (r != null && !r.IsClosed) r.Close();
            OpenReader = null;
            DropAbandonedReader();
        }

        /// <summary>
        /// A reader that was never closed and has been garbage-collected still holds the
        /// PostgreSQL connection; SqlClient recovers from that, so this does too.
        /// </summary>
        internal void DropAbandonedReader()
        {
            var n = OpenNpgsqlReader;
            OpenNpgsqlReader = null;
            if (n != null && !n.IsClosed)
            {
                try { n.Dispose(); } catch (NpgsqlException) { }
            }
        }

        public new SqlTransaction BeginTransaction() { return BeginTransaction(IsolationLevel.Unspecified, null); }

        public new SqlTransaction BeginTransaction(IsolationLevel iso) { return BeginTransaction(iso, null); }

        /// <summary>The name is SQL Server's; PostgreSQL needs none, so it is ignored.</summary>
        public SqlTransaction BeginTransaction(string transactionName) { return BeginTransaction(IsolationLevel.Unspecified, transactionName); }

        public SqlTransaction BeginTransaction(IsolationLevel iso, string transactionName)
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
            if (CurrentTransaction != null)
                throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            var r = OpenReader != null ? OpenReader.Target as SqlDataReader : null;
            if (r != null && !r.IsClosed)
                throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
            NpgsqlTransaction tx;
            try
            {
                tx = iso == IsolationLevel.Unspecified ? _npg.BeginTransaction() : _npg.BeginTransaction(iso);
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
            CurrentTransaction = new SqlTransaction(this, tx, iso == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : iso);
            return CurrentTransaction;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel, null);
        }

        public override void ChangeDatabase(string databaseName)
        {
            _npg.ChangeDatabase(databaseName);
        }

        public new SqlCommand CreateCommand() { return new SqlCommand(null, this); }

        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                if (_npg != null) _npg.Dispose();
                _npg = null;
                _npgString = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SQL Server keywords to Npgsql's: Data Source/Server "host[,port]" (port 5432 when
        /// none; "tcp:" and "\instance" dropped), Initial Catalog/Database, User ID/UID,
        /// Password/PWD, Connect Timeout, Pooling and pool sizes, Application Name. The rest
        /// (Integrated Security, MultipleActiveResultSets, Encrypt, …) has no counterpart and is
        /// ignored. Enlist is always off.
        /// </summary>
        internal static string ToNpgsql(string sqlServer)
        {
            var b = new NpgsqlConnectionStringBuilder();
            b.Host = "localhost";
            b.Port = 5432;
            b.Enlist = false;
            b.Pooling = true;
            var parsed = new DbConnectionStringBuilder();
            parsed.ConnectionString = sqlServer;
            foreach (string key in parsed.Keys)
            {
                string v = Convert.ToString(parsed[key], CultureInfo.InvariantCulture);
                switch (key.Replace(" ", "").Replace("_", "").ToLowerInvariant())
                {
                    case "datasource": case "server": case "address": case "addr": case "networkaddress":
                        string host = v.Trim();
                        if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) host = host.Substring(4);
                        int comma = host.IndexOf(',');
                        if (comma >= 0)
                        {
                            b.Port = int.Parse(host.Substring(comma + 1).Trim(), CultureInfo.InvariantCulture);
                            host = host.Substring(0, comma);
                        }
                        int slash = host.IndexOf('\\');
                        if (slash >= 0) host = host.Substring(0, slash);
                        host = host.Trim();
                        if (host == "." || host == "" || host.Equals("(local)", StringComparison.OrdinalIgnoreCase)) host = "localhost";
                        b.Host = host;
                        break;
                    case "port":
                        b.Port = int.Parse(v.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "initialcatalog": case "database":
                        b.Database = v;
                        break;
                    case "userid": case "uid": case "user": case "username":
                        b.Username = v;
                        break;
                    case "password": case "pwd":
                        b.Password = v;
                        break;
                    case "connecttimeout": case "connectiontimeout": case "timeout":
                        b.Timeout = Math.Min(1024, Math.Max(0, int.Parse(v.Trim(), CultureInfo.InvariantCulture)));
                        break;
                    case "pooling":
                        b.Pooling = v.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || v.Trim().Equals("yes", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "maxpoolsize":
                        b.MaxPoolSize = int.Parse(v.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "minpoolsize":
                        b.MinPoolSize = int.Parse(v.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "applicationname":
                        b.ApplicationName = v;
                        break;
                }
            }
            return b.ConnectionString;
        }
    }
}
