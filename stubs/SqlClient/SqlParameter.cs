// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. SqlParameter and SqlParameterCollection hold the values; SqlCommand binds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlClient
{
    /// <summary>
    /// A named value for a command. Like SqlClient, a parameter belongs to at most one
    /// collection, and an explicit SqlDbType decides how the value is converted.
    /// </summary>
    public sealed class SqlParameter : DbParameter
    {
        string _name = "";
        object _value;
        SqlDbType? _sqlDbType;
        ParameterDirection _direction = ParameterDirection.Input;
        internal SqlParameterCollection Parent;

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
            Size = size;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn)
            : this(parameterName, dbType, size)
        {
            SourceColumn = sourceColumn;
        }

        public override string ParameterName
        {
            get { return _name; }
            set { _name = value ?? ""; }
        }

        public override object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>True when the type was given, not inferred from the value.</summary>
        internal bool HasExplicitType { get { return _sqlDbType.HasValue; } }

        public SqlDbType SqlDbType
        {
            get { return _sqlDbType ?? Infer(_value); }
            set { _sqlDbType = value; }
        }

        public override DbType DbType
        {
            get { return ToDbType(SqlDbType); }
            set { _sqlDbType = FromDbType(value); }
        }

        public override void ResetDbType() { _sqlDbType = null; }

        public override ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override int Size { get; set; }

        public override byte Precision { get; set; }

        public override byte Scale { get; set; }

        public override string SourceColumn { get; set; } = "";

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override string ToString() { return _name; }

        static SqlDbType Infer(object v)
        {
            if (v == null || v is DBNull || v is string || v is char) return SqlDbType.NVarChar;
            if (v is int) return SqlDbType.Int;
            if (v is long) return SqlDbType.BigInt;
            if (v is short) return SqlDbType.SmallInt;
            if (v is byte) return SqlDbType.TinyInt;
            if (v is decimal) return SqlDbType.Decimal;
            if (v is double) return SqlDbType.Float;
            if (v is float) return SqlDbType.Real;
            if (v is bool) return SqlDbType.Bit;
            if (v is DateTime) return SqlDbType.DateTime;
            if (v is DateTimeOffset) return SqlDbType.DateTimeOffset;
            if (v is TimeSpan) return SqlDbType.Time;
            if (v is Guid) return SqlDbType.UniqueIdentifier;
            if (v is byte[]) return SqlDbType.VarBinary;
            if (v is DataTable) return SqlDbType.Structured;
            // Any value whose type is not listed above is inferred as Variant here, whereas
            // SqlClient throws an ArgumentException because it has no mapping for that type.
            return SqlDbType.Variant;
        }

        // SqlDbType ↔ DbType for the common types (DbParameter requires DbType).
        static readonly KeyValuePair<SqlDbType, DbType>[] DbTypes =
        {
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.NVarChar, DbType.String),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.VarChar, DbType.AnsiString),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.NChar, DbType.StringFixedLength),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Char, DbType.AnsiStringFixedLength),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Int, DbType.Int32),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.BigInt, DbType.Int64),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.SmallInt, DbType.Int16),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.TinyInt, DbType.Byte),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Bit, DbType.Boolean),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Decimal, DbType.Decimal),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Money, DbType.Currency),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Float, DbType.Double),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Real, DbType.Single),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.DateTime, DbType.DateTime),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Date, DbType.Date),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.DateTime2, DbType.DateTime2),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.DateTimeOffset, DbType.DateTimeOffset),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Time, DbType.Time),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.UniqueIdentifier, DbType.Guid),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.VarBinary, DbType.Binary),
            new KeyValuePair<SqlDbType, DbType>(SqlDbType.Variant, DbType.Object),
        };

        static DbType ToDbType(SqlDbType t)
        {
            foreach (var kv in DbTypes) if (kv.Key == t) return kv.Value;
            // A SqlDbType missing from the table, such as Text, NText, Image, Xml or
            // SmallDateTime, reports DbType.Object here, whereas SqlClient maps these to
            // AnsiString, String, Binary, Xml and DateTime.
            return DbType.Object;
        }

        static SqlDbType FromDbType(DbType t)
        {
            foreach (var kv in DbTypes) if (kv.Value == t) return kv.Key;
            // A DbType missing from the table, such as DbType.Xml, becomes Variant here, whereas
            // SqlClient maps Xml to SqlDbType.Xml.
            return SqlDbType.Variant;
        }
    }

    /// <summary>The parameters of a <see cref="SqlCommand"/>; names match without regard to case.</summary>
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        readonly List<SqlParameter> _items = new List<SqlParameter>();

        internal SqlParameterCollection() { }

        public override int Count { get { return _items.Count; } }

        public override object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }

        public new SqlParameter this[int index]
        {
            get { return _items[index]; }
            set { SetParameter(index, value); }
        }

        public new SqlParameter this[string parameterName]
        {
            get
            {
                int i = IndexOf(parameterName);
                if (i < 0) throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
                return _items[i];
            }
            set { SetParameter(parameterName, value); }
        }

        public SqlParameter Add(SqlParameter value)
        {
            Validate(value);
            value.Parent = this;
            _items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            Add(Cast(value));
            return _items.Count - 1;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            return Add(new SqlParameter(parameterName, sqlDbType));
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            return Add(new SqlParameter(parameterName, sqlDbType, size));
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlParameter(parameterName, value));
        }

        public void AddRange(SqlParameter[] values)
        {
            AddRange((Array)values);
        }

        public override void AddRange(Array values)
        {
            if (values == null) throw new ArgumentNullException("values");
            foreach (object v in values) Validate(Cast(v));
            foreach (object v in values) Add((SqlParameter)v);
        }

        public override void Clear()
        {
            foreach (var p in _items) p.Parent = null;
            _items.Clear();
        }

        public override bool Contains(object value) { return _items.Contains(value as SqlParameter); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }

        public override int IndexOf(object value) { return _items.IndexOf(value as SqlParameter); }

        public override int IndexOf(string parameterName)
        {
            string want = Bare(parameterName);
            for (int i = 0; i < _items.Count; i++)
                if (string.Equals(Bare(_items[i].ParameterName), want, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public override void Insert(int index, object value)
        {
            var p = Cast(value);
            Validate(p);
            p.Parent = this;
            _items.Insert(index, p);
        }

        public override void Remove(object value)
        {
            var p = Cast(value);
            // A parameter that is not in this collection is silently ignored here, whereas
            // SqlClient throws an ArgumentException.
            if (_items.Remove(p)) p.Parent = null;
        }

        public override void RemoveAt(int index)
        {
            _items[index].Parent = null;
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
            RemoveAt(i);
        }

        protected override DbParameter GetParameter(int index) { return _items[index]; }

        protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }

        protected override void SetParameter(int index, DbParameter value)
        {
            var p = Cast(value);
            if (_items[index] == p) return;
            Validate(p);
            _items[index].Parent = null;
            p.Parent = this;
            _items[index] = p;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
            SetParameter(i, value);
        }

        static string Bare(string name)
        {
            name = name ?? "";
            return name.StartsWith("@", StringComparison.Ordinal) ? name.Substring(1) : name;
        }

        static SqlParameter Cast(object value)
        {
            if (value == null) throw new ArgumentNullException("value", "The SqlParameterCollection only accepts non-null SqlParameter type objects.");
            var p = value as SqlParameter;
            if (p == null) throw new InvalidCastException("The SqlParameterCollection only accepts non-null SqlParameter type objects, not " + value.GetType().Name + " objects.");
            return p;
        }

        void Validate(SqlParameter p)
        {
            if (p == null) throw new ArgumentNullException("value", "The SqlParameterCollection only accepts non-null SqlParameter type objects.");
            // An empty ParameterName is left empty here, whereas SqlClient gives the parameter a
            // generated name such as Parameter1 when it is added.
            if (p.Parent != null) throw new ArgumentException("The SqlParameter is already contained by another SqlParameterCollection.");
        }

        internal IEnumerable<SqlParameter> Items { get { return _items; } }
    }
}
