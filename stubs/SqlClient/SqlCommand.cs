// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlCommand rewrites the T-SQL, binds the parameters and calls stored
// procedures as PostgreSQL functions.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A command on a <see cref="SqlConnection"/>.
    /// <para>Text: the T-SQL goes through <see cref="TSqlRewriter"/>; each <c>@name</c> becomes a
    /// positional parameter. Strings (and bools, as '1'/'0') go untyped, so PostgreSQL converts
    /// them by context as SQL Server does; DateTime goes as timestamp, numbers as numbers, a
    /// DataTable as json (an array of objects keyed by the lower-case column names), null as
    /// NULL.</para>
    /// <para>StoredProcedure: <c>SELECT * FROM name(arg => value, …)</c>. Input parameters become
    /// named arguments (name without @; one whose Value is null is left out, so the function's
    /// default applies). Every value goes untyped, so the function's declared types decide.
    /// Output/InputOutput/ReturnValue parameters are not passed; they take their values from
    /// the first row's column of the same name.</para>
    /// </summary>
    public sealed class SqlCommand : DbCommand
    {
        string _text = "";
        CommandType _type = CommandType.Text;
        int _timeout = 30;
        SqlConnection _conn;
        SqlTransaction _tx;
        readonly SqlParameterCollection _params = new SqlParameterCollection();
        NpgsqlCommand _running;

        public SqlCommand() { }

        public SqlCommand(string cmdText) { CommandText = cmdText; }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            _conn = connection;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
            : this(cmdText, connection)
        {
            _tx = transaction;
        }

        public override string CommandText
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public override int CommandTimeout
        {
            get { return _timeout; }
            set
            {
                if (value < 0) throw new ArgumentException("Invalid CommandTimeout value " + value + "; the value must be >= 0.");
                _timeout = value;
            }
        }

        public override CommandType CommandType
        {
            get { return _type; }
            set { _type = value; }
        }

        public new SqlConnection Connection
        {
            get { return _conn; }
            set { _conn = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _conn; }
            set { _conn = (SqlConnection)value; }
        }

        public new SqlTransaction Transaction
        {
            get
            {
                if (_tx != null && _tx.IsCompleted) _tx = null;
                return _tx;
            }
            set { _tx = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { _tx = (SqlTransaction)value; }
        }

        public new SqlParameterCollection Parameters { get { return _params; } }

        protected override DbParameterCollection DbParameterCollection { get { return _params; } }

        public override bool DesignTimeVisible { get; set; } = true;

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public override void Cancel()
        {
            var c = _running;
            if (c != null) c.Cancel();
        }

        /// <summary>
        /// Does nothing in this stub, whereas SqlClient's Prepare creates a prepared version of the
        /// command on the server.
        /// </summary>
        public override void Prepare() { }

        public new SqlParameter CreateParameter() { return new SqlParameter(); }

        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        public override int ExecuteNonQuery()
        {
            var rw = Build("ExecuteNonQuery");
            // A skipped statement (DBCC, ALTER DATABASE) is never sent and gives -1 here, whereas
            // SqlClient runs it on the server.
            if (rw == null) return -1;
            try
            {
                using (var r = Run(rw, CommandBehavior.Default))
                {
                    if (_type == CommandType.StoredProcedure)
                    {
                        FillOutputs(r.Read() ? r : null);
                        while (r.NextResult()) { }
                        // A procedure call always reports -1 here, whereas SqlClient returns the
                        // number of rows the procedure affected unless NOCOUNT is on.
                        return -1;
                    }
                    while (r.NextResult()) { }
                    long rows = 0;
                    bool any = false;
                    foreach (var st in r.Statements)
                    {
                        if (st.StatementType == global::Npgsql.StatementType.Insert || st.StatementType == global::Npgsql.StatementType.Update ||
                            st.StatementType == global::Npgsql.StatementType.Delete || st.StatementType == global::Npgsql.StatementType.CreateTableAs)
                        {
                            rows += st.Rows;
                            any = true;
                        }
                    }
                    return any ? (int)rows : -1;
                }
            }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
            finally { Done(); }
        }

        public override object ExecuteScalar()
        {
            var rw = Build("ExecuteScalar");
            // A skipped statement gives null without running anything, whereas SqlClient would run
            // it and return its first column of the first row.
            if (rw == null) return null;
            try
            {
                using (var r = Run(rw, CommandBehavior.Default))
                {
                    object result = null;
                    if (r.Read())
                    {
                        if (r.FieldCount > 0) result = SqlDataReader.FromNpgsql(r.GetValue(0));
                        if (_type == CommandType.StoredProcedure) FillOutputs(r);
                    }
                    else if (_type == CommandType.StoredProcedure) FillOutputs(null);
                    while (r.NextResult()) { }
                    return result;
                }
            }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
            finally { Done(); }
        }

        public new SqlDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            var rw = Build("ExecuteReader");
            if (rw == null)
            {
                // A skipped statement gets an empty result here instead of running on the server
                // as it would under SqlClient; the rewritten placeholder has its parameter list
                // cleared so nothing is bound.
                rw = TSqlRewriter.Rewrite("SELECT 1 WHERE false");
                rw.ParameterOrder.Clear();
            }
            NpgsqlDataReader r;
            try
            {
                // Sequential access and closing the connection are handled here, not by Npgsql.
                r = Run(rw, behavior & ~(CommandBehavior.SequentialAccess | CommandBehavior.CloseConnection));
            }
            catch (NpgsqlException ex) { Done(); throw SqlException.From(ex); }
            catch { Done(); throw; }
            var reader = new SqlDataReader(this, _running, r, _conn, rw,
                (behavior & CommandBehavior.CloseConnection) != 0,
                _type == CommandType.StoredProcedure && HasOutputs());
            _running = null;
            _conn.OpenReader = new WeakReference(reader);
            _conn.OpenNpgsqlReader = r;
            return reader;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>
        /// Runs the statement. SQL Server reads an empty string as 0 where it wants a whole
        /// number; PostgreSQL refuses it when binding and names the parameter ($N), so the
        /// statement goes again with that parameter as 0 (in a transaction, under a savepoint).
        /// </summary>
        NpgsqlDataReader Run(TSqlRewriter.Result rw, CommandBehavior behavior, HashSet<string> zero = null)
        {
            zero = zero ?? new HashSet<string>();
            bool empty = false;
            var cmd = new NpgsqlCommand(rw.Sql, _conn.Npgsql, _tx != null ? _tx.Npgsql : null);
            cmd.CommandTimeout = _timeout;
            for (int k = 0; k < rw.ParameterOrder.Count; k++)
            {
                var np = zero.Contains("p" + (k + 1).ToString(CultureInfo.InvariantCulture)) ? new NpgsqlParameter { Value = "0", NpgsqlDbType = NpgsqlDbType.Unknown }
                    : Bind(_params[_params.IndexOf(rw.ParameterOrder[k])], _type != CommandType.StoredProcedure);
                empty |= "".Equals(np.Value);
                np.ParameterName = "p" + (k + 1).ToString(CultureInfo.InvariantCulture);
                cmd.Parameters.Add(np);
            }
            _running = cmd;
            if (empty && _tx != null) _tx.Npgsql.Save("empty_as_zero");
            try { return cmd.ExecuteReader(behavior); }
            catch (PostgresException ex) when (empty && EmptyWholeNumber(ex) is string p && zero.Add(p))
            {
                if (_tx != null) _tx.Npgsql.Rollback("empty_as_zero");
                cmd.Dispose();
                return Run(rw, behavior, zero);
            }
        }

        /// <summary>The parameter PostgreSQL refused as an empty whole number; null for any other error.</summary>
        static string EmptyWholeNumber(PostgresException ex)
        {
            var m = Regex.Match(ex.Where ?? "", @"parameter \$(\d+)");
            if (ex.SqlState != "22P02" || ex.Statement == null || !m.Success || !Regex.IsMatch(ex.MessageText, "type (integer|smallint|bigint): \"\"$")) return null;
            return ex.Statement.InputParameters[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - 1].ParameterName;
        }

        void Done()
        {
            if (_running != null) _running.Dispose();
            _running = null;
        }

        /// <summary>
        /// Checks what SqlClient checks before running, and returns the PostgreSQL text with its
        /// parameter order, or null for a statement that is skipped (DBCC, ALTER DATABASE).
        /// </summary>
        TSqlRewriter.Result Build(string method)
        {
            if (_conn == null)
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            // The message always names the state as closed, whereas SqlClient names the
            // connection's actual state (for example Connecting or Broken).
            if (_conn.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
            if (_tx != null && _tx.IsCompleted) _tx = null;
            if (_tx == null && _conn.CurrentTransaction != null)
                throw new InvalidOperationException(method + " requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.  The Transaction property of the command has not been initialized.");
            if (_tx != null && _tx != _conn.CurrentTransaction)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
            var open = _conn.OpenReader != null ? _conn.OpenReader.Target as SqlDataReader : null;
            if (open != null && !open.IsClosed)
                throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
            _conn.DropAbandonedReader();
            if (string.IsNullOrWhiteSpace(_text))
                throw new InvalidOperationException(method + ": CommandText property has not been initialized");

            TSqlRewriter.Result rw;
            if (_type == CommandType.StoredProcedure)
                rw = ProcedureCall();
            else
                rw = TSqlRewriter.Rewrite(_text);
            if (rw.NoOp) return null;

            if (_type != CommandType.StoredProcedure)
            {
                foreach (string name in rw.ParameterOrder)
                {
                    int i = _params.IndexOf(name);
                    if (i < 0) throw SqlException.Server("Must declare the scalar variable \"" + name + "\".");
                    if (_params[i].Value == null)
                        throw SqlException.Server("The parameterized query '" + _text + "' expects the parameter '" + name + "', which was not supplied.");
                }
            }
            return rw;
        }

        /// <summary>SELECT * FROM proc(arg => @arg, …) for the input parameters.</summary>
        TSqlRewriter.Result ProcedureCall()
        {
            string name = _text.Trim();
            foreach (string prefix in new[] { "[dbo].", "dbo." })
                if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) name = name.Substring(prefix.Length);
            name = name.Replace("[", "").Replace("]", "");
            var sql = new StringBuilder("SELECT * FROM ").Append(Identifier(name)).Append('(');
            var order = new List<string>();
            foreach (var p in _params.Items)
            {
                if (p.Direction != ParameterDirection.Input || p.Value == null) continue;
                string arg = p.ParameterName.TrimStart('@');
                if (order.Count > 0) sql.Append(", ");
                order.Add(p.ParameterName);
                sql.Append(Identifier(arg)).Append(" => @p").Append(order.Count.ToString(CultureInfo.InvariantCulture));
            }
            sql.Append(')');
            var rw = new TSqlRewriter.Result { Sql = sql.ToString() };
            rw.ParameterOrder.AddRange(order);
            return rw;
        }

        /// <summary>A name as PostgreSQL folds it; quoted (in lower case) when reserved.</summary>
        static string Identifier(string name)
        {
            foreach (char c in name)
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '.')) return "\"" + name.Replace("\"", "\"\"") + "\"";
            if (TSqlRewriter.Reserved.Contains(name)) return "\"" + name.ToLowerInvariant() + "\"";
            return name;
        }

        bool HasOutputs()
        {
            foreach (var p in _params.Items)
                if (p.Direction != ParameterDirection.Input) return true;
            return false;
        }

        /// <summary>Sets Output/InputOutput/ReturnValue parameters from the current row (null: no row).</summary>
        internal void FillOutputs(IDataRecord row)
        {
            foreach (var p in _params.Items)
            {
                if (p.Direction == ParameterDirection.Input) continue;
                string want = p.ParameterName.TrimStart('@');
                // ReturnValue is read from a column named return_value and is 0 when no such
                // column comes back, whereas SqlClient gives the value of the procedure's RETURN
                // statement.
                if (p.Direction == ParameterDirection.ReturnValue) want = "return_value";
                // Output and InputOutput parameters with no matching column get DBNull here,
                // whereas SqlClient sets them from the procedure's OUTPUT arguments.
                object value = p.Direction == ParameterDirection.ReturnValue ? (object)0 : DBNull.Value;
                if (row != null)
                {
                    for (int i = 0; i < row.FieldCount; i++)
                    {
                        if (string.Equals(row.GetName(i), want, StringComparison.OrdinalIgnoreCase))
                        {
                            value = SqlDataReader.FromNpgsql(row.GetValue(i));
                            break;
                        }
                    }
                }
                p.Value = value;
            }
        }

        /// <summary>One parameter for Npgsql. typed: text commands; procedure arguments go untyped.</summary>
        static NpgsqlParameter Bind(SqlParameter p, bool typed)
        {
            object v = p.HasExplicitType ? Coerce(p.Value, p.SqlDbType, p.Size) : p.Value;
            if (v == null || v is DBNull) return new NpgsqlParameter { Value = DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown };
            if (v is byte[]) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Bytea };
            var table = v as DataTable;
            if (table != null)
                return new NpgsqlParameter { Value = ToJson(table), NpgsqlDbType = typed ? NpgsqlDbType.Json : NpgsqlDbType.Unknown };
            if (typed)
            {
                if (v is DateTime) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Timestamp };
                if (v is DateTimeOffset) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.TimestampTz };
                if (v is TimeSpan) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Time };
                if (v is int) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Integer };
                if (v is long) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Bigint };
                if (v is short) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Smallint };
                if (v is byte || v is sbyte) return new NpgsqlParameter { Value = Convert.ToInt16(v), NpgsqlDbType = NpgsqlDbType.Smallint };
                if (v is ushort || v is uint) return new NpgsqlParameter { Value = Convert.ToInt64(v), NpgsqlDbType = NpgsqlDbType.Bigint };
                if (v is ulong) return new NpgsqlParameter { Value = Convert.ToDecimal(v), NpgsqlDbType = NpgsqlDbType.Numeric };
                if (v is decimal) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Numeric };
                if (v is double) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Double };
                if (v is float) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Real };
                if (v is Guid) return new NpgsqlParameter { Value = v, NpgsqlDbType = NpgsqlDbType.Uuid };
                if (v is Enum) return new NpgsqlParameter { Value = Convert.ToInt64(v), NpgsqlDbType = NpgsqlDbType.Bigint };
            }
            // Strings go with no type at all, whereas SqlClient sends them as nvarchar (or the
            // SqlDbType given), so PostgreSQL may convert them differently by context.
            return new NpgsqlParameter { Value = Text(v), NpgsqlDbType = NpgsqlDbType.Unknown };
        }

        /// <summary>A value as PostgreSQL reads it from text.</summary>
        static string Text(object v)
        {
            // A bool becomes the text '1' or '0' here, whereas SqlClient sends it as a bit.
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            if (v is DateTimeOffset) return ((DateTimeOffset)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
            if (v is TimeSpan) return ((TimeSpan)v).ToString("c", CultureInfo.InvariantCulture);
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is float) return ((float)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is Enum) return Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>What SqlClient does with a value whose SqlDbType was given.</summary>
        static object Coerce(object v, SqlDbType type, int size)
        {
            if (v == null || v is DBNull || v is DataTable) return v;
            var culture = CultureInfo.CurrentCulture;
            try
            {
                switch (type)
                {
                    case SqlDbType.BigInt: return Convert.ToInt64(v, culture);
                    case SqlDbType.Int: return Convert.ToInt32(v, culture);
                    case SqlDbType.SmallInt: return Convert.ToInt16(v, culture);
                    case SqlDbType.TinyInt: return Convert.ToByte(v, culture);
                    case SqlDbType.Bit: return Convert.ToBoolean(v, culture);
                    case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return Convert.ToDecimal(v, culture);
                    case SqlDbType.Float: return Convert.ToDouble(v, culture);
                    case SqlDbType.Real: return Convert.ToSingle(v, culture);
                    case SqlDbType.Date: return Convert.ToDateTime(v, culture).Date;
                    case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.DateTime2:
                        return Convert.ToDateTime(v, culture);
                    case SqlDbType.Time: return v is string ? TimeSpan.Parse((string)v, culture) : v;
                    case SqlDbType.UniqueIdentifier: return v is string ? new Guid((string)v) : v;
                    case SqlDbType.Char: case SqlDbType.NChar: case SqlDbType.VarChar: case SqlDbType.NVarChar:
                    case SqlDbType.Text: case SqlDbType.NText: case SqlDbType.Xml:
                        string s = v as string ?? Convert.ToString(v, culture);
                        if (size > 0 && s.Length > size) s = s.Substring(0, size);
                        return s;
                    default: return v;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                string msg = "Failed to convert parameter value from a " + v.GetType().Name + " to a " + type + ".";
                if (ex is FormatException) throw new FormatException(msg, ex);
                throw new InvalidCastException(msg, ex);
            }
        }

        /// <summary>A DataTable as a json array of objects keyed by lower-case column name.</summary>
        internal static string ToJson(DataTable table)
        {
            var sb = new StringBuilder("[");
            bool firstRow = true;
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                if (!firstRow) sb.Append(',');
                firstRow = false;
                sb.Append('{');
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    JsonString(sb, table.Columns[i].ColumnName.ToLowerInvariant());
                    sb.Append(':');
                    JsonValue(sb, row[i]);
                }
                sb.Append('}');
            }
            return sb.Append(']').ToString();
        }

        static void JsonValue(StringBuilder sb, object v)
        {
            if (v == null || v is DBNull) sb.Append("null");
            else if (v is bool) sb.Append((bool)v ? "true" : "false");
            else if (v is double || v is float)
            {
                double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d)) sb.Append("null");
                else sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
            }
            else if (v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ulong || v is ushort || v is decimal)
                sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (v is DateTime) JsonString(sb, ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture));
            else if (v is byte[]) JsonString(sb, Convert.ToBase64String((byte[])v));
            else JsonString(sb, Text(v));
        }

        static void JsonString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
