// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlDataReader wraps an NpgsqlDataReader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Rows from a <see cref="SqlCommand"/>. Column names come back in the case the SQL text
    /// wrote them (PostgreSQL folds unquoted names to lower case), and lookups by name ignore
    /// case. A column SQL Server leaves unnamed (a literal, or count(*) without an alias, which
    /// PostgreSQL calls "?column?" or "count") has the empty name, so DataAdapter.Fill calls it
    /// Column1, Column2, … as with SQL Server. character(1) values are strings, as SQL Server
    /// gives them.
    /// </summary>
    public sealed class SqlDataReader : DbDataReader
    {
        readonly SqlCommand _command;
        NpgsqlCommand _npgCommand;
        NpgsqlDataReader _npg;
        readonly SqlConnection _conn;
        readonly TSqlRewriter.Result _sql;
        readonly bool _closeConnection;
        bool _fillOutputs;
        string[] _names;
        bool _closed;

        internal SqlDataReader(SqlCommand command, NpgsqlCommand npgCommand, NpgsqlDataReader npg, SqlConnection conn,
            TSqlRewriter.Result sql, bool closeConnection, bool fillOutputs)
        {
            _command = command;
            _npgCommand = npgCommand;
            _npg = npg;
            _conn = conn;
            _sql = sql;
            _closeConnection = closeConnection;
            _fillOutputs = fillOutputs;
        }

        /// <summary>Npgsql's value as SqlClient would give it.</summary>
        internal static object FromNpgsql(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is char) return v.ToString();
            return v;
        }

        void CheckOpen(string method)
        {
            if (_closed) throw new InvalidOperationException("Invalid attempt to call " + method + " when reader is closed.");
        }

        string[] Names
        {
            get
            {
                if (_names == null)
                {
                    var names = new string[_npg.FieldCount];
                    for (int i = 0; i < names.Length; i++)
                    {
                        string n = _npg.GetName(i);
                        string spelled;
                        if (n == "?column?") n = "";
                        else if (n == n.ToLowerInvariant())
                        {
                            if (_sql.UnnamedFunctions.Contains(n)) n = "";
                            else if (_sql.Spellings.TryGetValue(n, out spelled)) n = spelled;
                        }
                        names[i] = n;
                    }
                    _names = names;
                }
                return _names;
            }
        }

        public override int Depth { get { return 0; } }

        public override int FieldCount
        {
            get { CheckOpen("FieldCount"); return _npg.FieldCount; }
        }

        public override bool HasRows
        {
            get { CheckOpen("HasRows"); return _npg.HasRows; }
        }

        public override bool IsClosed { get { return _closed; } }

        public override int RecordsAffected { get { return _npg != null ? _npg.RecordsAffected : -1; } }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            CheckOpen("Read");
            try
            {
                bool ok = _npg.Read();
                if (_fillOutputs)
                {
                    _fillOutputs = false;
                    _command.FillOutputs(ok ? _npg : null);
                }
                return ok;
            }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
        }

        public override bool NextResult()
        {
            CheckOpen("NextResult");
            try
            {
                _names = null;
                return _npg.NextResult();
            }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
        }

        public override string GetName(int ordinal) { CheckOpen("GetName"); return Names[ordinal]; }

        public override int GetOrdinal(string name)
        {
            CheckOpen("GetOrdinal");
            var names = Names;
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.Ordinal)) return i;
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// Gives PostgreSQL's type names, such as integer or text, where SqlClient gives SQL
        /// Server's, such as int or nvarchar.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { CheckOpen("GetDataTypeName"); return _npg.GetDataTypeName(ordinal); }

        public override Type GetFieldType(int ordinal)
        {
            CheckOpen("GetFieldType");
            var t = _npg.GetFieldType(ordinal);
            return t == typeof(char) ? typeof(string) : t;
        }

        public override object GetValue(int ordinal)
        {
            CheckOpen("GetValue");
            try { return FromNpgsql(_npg.GetValue(ordinal)); }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) { CheckOpen("IsDBNull"); return _npg.IsDBNull(ordinal); }

        object NotNull(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v is DBNull) throw new System.Data.SqlTypes.SqlNullValueException("Data is Null. This method or property cannot be called on Null values.");
            return v;
        }

        /// <summary>
        /// This getter and the typed getters below it, through GetInt64, convert with Convert, so a
        /// value of another type is changed (a number read by GetBoolean, a bigint read by
        /// GetInt32); SqlClient's throw InvalidCastException unless the column already has that
        /// type.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override byte GetByte(int ordinal) { return Convert.ToByte(NotNull(ordinal), CultureInfo.InvariantCulture); }

        /// <summary>
        /// SqlClient's GetChar always throws NotSupportedException; here any value that Convert can
        /// turn into a char, such as a one-letter string, is returned.
        /// </summary>
        public override char GetChar(int ordinal) { return Convert.ToChar(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override double GetDouble(int ordinal) { return Convert.ToDouble(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override float GetFloat(int ordinal) { return Convert.ToSingle(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override Guid GetGuid(int ordinal) { return (Guid)NotNull(ordinal); }

        public override short GetInt16(int ordinal) { return Convert.ToInt16(NotNull(ordinal), CultureInfo.InvariantCulture); }

        /// <summary>PostgreSQL's COUNT and SUM of integers are bigint where SQL Server's are int.</summary>
        public override int GetInt32(int ordinal) { return Convert.ToInt32(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override long GetInt64(int ordinal) { return Convert.ToInt64(NotNull(ordinal), CultureInfo.InvariantCulture); }

        public override string GetString(int ordinal)
        {
            object v = NotNull(ordinal);
            var s = v as string;
            if (s == null) throw new InvalidCastException("Unable to cast object of type '" + v.GetType().FullName + "' to type 'System.String'.");
            return s;
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            CheckOpen("GetBytes");
            return _npg.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string s = GetString(ordinal);
            if (buffer == null) return s.Length;
            int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, _closeConnection); }

        public override DataTable GetSchemaTable()
        {
            CheckOpen("GetSchemaTable");
            var table = _npg.GetSchemaTable();
            if (table != null && table.Columns.Contains("ColumnName"))
            {
                var names = Names;
                for (int i = 0; i < table.Rows.Count && i < names.Length; i++) table.Rows[i]["ColumnName"] = names[i];
            }
            return table;
        }

        public override void Close()
        {
            if (_closed) return;
            _closed = true;
            try
            {
                if (_fillOutputs) _command.FillOutputs(null);
                _npg.Dispose();
            }
            catch (NpgsqlException ex) { throw SqlException.From(ex); }
            finally
            {
                if (_npgCommand != null) _npgCommand.Dispose();
                _npgCommand = null;
                if (_conn.OpenReader != null && _conn.OpenReader.Target == this) _conn.OpenReader = null;
                if (_conn.OpenNpgsqlReader == _npg) _conn.OpenNpgsqlReader = null;
                if (_closeConnection) _conn.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
