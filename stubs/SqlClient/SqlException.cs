// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlException carries a PostgreSQL or Npgsql error with the server's own text.
using System;
using System.Data.Common;
using Npgsql;

namespace System.Data.SqlClient
{
    /// <summary>
    /// The error a command or connection raised. Message is the server's message alone
    /// (PostgresException puts the SQLSTATE in front; that code is kept in SqlState), and the
    /// Npgsql exception is the InnerException.
    /// </summary>
    [Serializable]
    public sealed class SqlException : DbException
    {
        SqlException(string message, Exception inner) : base(message, inner) { }

        /// <summary>The PostgreSQL SQLSTATE code, e.g. "42P01"; empty when the server sent none.</summary>
        public string SqlState { get; private set; }

        /// <summary>SQL Server's error number has no counterpart; always 0.</summary>
        public int Number { get { return 0; } }

        /// <summary>An error SQL Server itself would have raised before running anything.</summary>
        internal static SqlException Server(string message)
        {
            return new SqlException(message, null) { SqlState = "" };
        }

        internal static Exception From(Exception ex)
        {
            var pg = ex as PostgresException;
            if (pg != null) return new SqlException(pg.MessageText, pg) { SqlState = pg.SqlState };
            if (ex is NpgsqlException)
            {
                string msg = ex.Message;
                if (ex.InnerException != null && ex.InnerException.Message != msg) msg += " " + ex.InnerException.Message;
                return new SqlException(msg, ex) { SqlState = "" };
            }
            return ex;
        }
    }
}
