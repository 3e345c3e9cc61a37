// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlTransaction wraps an NpgsqlTransaction.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A transaction on a <see cref="SqlConnection"/>. As in SqlClient, once committed or
    /// rolled back its Connection is null and a further Commit or Rollback throws.
    /// </summary>
    public sealed class SqlTransaction : DbTransaction
    {
        SqlConnection _conn;
        NpgsqlTransaction _npg;
        readonly IsolationLevel _iso;

        internal SqlTransaction(SqlConnection conn, NpgsqlTransaction npg, IsolationLevel iso)
        {
            _conn = conn;
            _npg = npg;
            _iso = iso;
        }

        internal NpgsqlTransaction Npgsql { get { return _npg; } }

        internal bool IsCompleted { get { return _conn == null; } }

        public new SqlConnection Connection { get { return _conn; } }

        protected override DbConnection DbConnection { get { return _conn; } }

        public override IsolationLevel IsolationLevel { get { return _iso; } }

        public override void Commit()
        {
            Check();
            _conn.CloseOpenReader();
            try { _npg.Commit(); }
            catch (NpgsqlException ex) { Zombie(); throw SqlException.From(ex); }
            Zombie();
        }

        public override void Rollback()
        {
            Check();
            _conn.CloseOpenReader();
            try { _npg.Rollback(); }
            catch (NpgsqlException ex) { Zombie(); throw SqlException.From(ex); }
            Zombie();
        }

        void Check()
        {
            if (_conn == null)
                throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
        }

        /// <summary>Detaches the transaction from its connection once it is over.</summary>
        internal void Zombie()
        {
            if (_conn != null && _conn.CurrentTransaction == this) _conn.CurrentTransaction = null;
            _conn = null;
            if (_npg != null) _npg.Dispose();
            _npg = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _conn != null)
            {
                try { Rollback(); } catch { Zombie(); }
            }
            base.Dispose(disposing);
        }
    }
}
