// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlDataAdapter fills DataSets through DbDataAdapter and SqlCommand.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Fill and FillSchema come from DbDataAdapter, which opens a closed connection for the
    /// fill and closes it again, as SqlClient's does.
    /// </summary>
    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() { }

        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand(selectCommandText, selectConnection);
        }

        public SqlDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new SqlCommand(selectCommandText, new SqlConnection(selectConnectionString));
        }

        public new SqlCommand SelectCommand
        {
            get { return (SqlCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }
}
