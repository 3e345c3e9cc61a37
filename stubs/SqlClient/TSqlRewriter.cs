// Stand-in for SQL Server's System.Data.SqlClient: hands every call on to Npgsql and
// PostgreSQL. This file turns the T-SQL the program writes into PostgreSQL SQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.SqlClient
{
    /// <summary>
    /// Rewrites the T-SQL that the program uses into PostgreSQL, working on tokens so that
    /// nothing inside string literals or comments changes:
    /// <list type="bullet">
    /// <item><c>@name</c> parameters become <c>@p1</c>, <c>@p2</c>, … in order of first use (names
    /// match without regard to case; Npgsql binds them by these names);</item>
    /// <item><c>N'…'</c> becomes <c>'…'</c>; <c>[name]</c> becomes <c>name</c>, or <c>"name"</c>
    /// when it is not a plain word or is a PostgreSQL reserved word;</item>
    /// <item><c>SELECT [DISTINCT] TOP n …</c> / <c>TOP (n)</c> becomes <c>SELECT … LIMIT n</c>,
    /// the LIMIT going at the end of that SELECT (its closing parenthesis, a <c>;</c>, or the end);</item>
    /// <item><c>ISNULL(</c> becomes <c>COALESCE(</c>;</item>
    /// <item><c>CONVERT(type, x)</c> becomes <c>CAST(x AS type)</c>; <c>CONVERT(varchar, x, 111)</c>
    /// (and styles 101, 103, 108, 112, 120) becomes <c>to_char(…)</c>;</item>
    /// <item><c>DATEDIFF(unit, a, b)</c> becomes <c>datediff('unit', CAST(a AS timestamp),
    /// CAST(b AS timestamp))</c>, a function in compat.sql.</item>
    /// </list>
    /// <c>GETDATE()</c>, <c>LEN()</c> and <c>+</c> between texts need no rewrite: compat.sql
    /// defines them.
    /// </summary>
    internal static class TSqlRewriter
    {
        internal enum Kind { Space, Comment, Str, QuotedId, Word, Param, Number, Punct, Raw }

        internal struct Token
        {
            public Kind Kind;
            public string Text;
            public Token(Kind kind, string text) { Kind = kind; Text = text; }
            public override string ToString() { return Text; }
        }

        /// <summary>The result of a rewrite.</summary>
        internal sealed class Result
        {
            /// <summary>PostgreSQL text, parameters as @p1, @p2, … .</summary>
            public string Sql;
            /// <summary>Lower-case parameter names (with @) in @pN order.</summary>
            public List<string> ParameterOrder = new List<string>();
            /// <summary>Lower-case identifier → spelling in the SQL text (aliases win).</summary>
            public Dictionary<string, string> Spellings = new Dictionary<string, string>(StringComparer.Ordinal);
            /// <summary>
            /// Lower-case names called as functions in the final SQL and not used as an alias:
            /// a result column PostgreSQL names after such a function (count, sum, to_char, …)
            /// had no name in SQL Server.
            /// </summary>
            public HashSet<string> UnnamedFunctions = new HashSet<string>(StringComparer.Ordinal);
            /// <summary>True for DBCC and ALTER DATABASE, which have no counterpart and are skipped.</summary>
            public bool NoOp;
        }

        // PostgreSQL's reserved words: such a name in brackets must be quoted.
        internal static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "all","analyse","analyze","and","any","array","as","asc","asymmetric","authorization","binary",
            "both","case","cast","check","collate","collation","column","concurrently","constraint","create",
            "cross","current_catalog","current_date","current_role","current_schema","current_time",
            "current_timestamp","current_user","default","deferrable","desc","distinct","do","else","end",
            "except","false","fetch","for","foreign","freeze","from","full","grant","group","having","ilike",
            "in","initially","inner","intersect","into","is","isnull","join","lateral","leading","left","like",
            "limit","localtime","localtimestamp","natural","not","notnull","null","offset","on","only","or",
            "order","outer","overlaps","placing","primary","references","returning","right","select",
            "session_user","similar","some","symmetric","table","tablesample","then","to","trailing","true",
            "union","unique","user","using","variadic","verbose","when","where","window","with"
        };

        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Token(Kind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    list.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;               // N'…' : the N is dropped
                    int s = i;
                    i = SkipQuoted(sql, i, '\'');
                    list.Add(new Token(Kind.Str, sql.Substring(s, i - s)));
                }
                else if (c == '"')
                {
                    i = SkipQuoted(sql, i, '"');
                    list.Add(new Token(Kind.QuotedId, sql.Substring(start, i - start)));
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == ']')
                        {
                            if (i + 1 < n && sql[i + 1] == ']') { sb.Append(']'); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    string name = sb.ToString();
                    if (IsPlainWord(name) && !Reserved.Contains(name))
                        list.Add(new Token(Kind.Word, name));
                    else
                        list.Add(new Token(Kind.QuotedId, "\"" + (IsPlainWord(name) ? name.ToLowerInvariant() : name).Replace("\"", "\"\"") + "\""));
                }
                else if (c == '@')
                {
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Kind.Param, sql.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Kind.Word, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n &&
                        (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    list.Add(new Token(Kind.Number, sql.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    list.Add(new Token(Kind.Punct, c.ToString()));
                }
            }
            return list;
        }

        static int SkipQuoted(string sql, int i, char q)
        {
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == q)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == q) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return i;
        }

        static bool IsPlainWord(string s)
        {
            if (s.Length == 0 || !(char.IsLetter(s[0]) || s[0] == '_')) return false;
            foreach (char ch in s) if (!(char.IsLetterOrDigit(ch) || ch == '_')) return false;
            return true;
        }

        static bool IsWord(Token t, string w)
        {
            return t.Kind == Kind.Word && string.Equals(t.Text, w, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Index of the next token that is not space or comment, or -1.</summary>
        static int Next(List<Token> t, int i)
        {
            for (i++; i < t.Count; i++)
                if (t[i].Kind != Kind.Space && t[i].Kind != Kind.Comment) return i;
            return -1;
        }

        static int Prev(List<Token> t, int i)
        {
            for (i--; i >= 0; i--)
                if (t[i].Kind != Kind.Space && t[i].Kind != Kind.Comment) return i;
            return -1;
        }

        /// <summary>Index of the ')' matching the '(' at open, or -1.</summary>
        static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind != Kind.Punct) continue;
                if (t[i].Text == "(") depth++;
                else if (t[i].Text == ")" && --depth == 0) return i;
            }
            return -1;
        }

        /// <summary>The text of the comma-separated arguments between open and close.</summary>
        static List<string> Args(List<Token> t, int open, int close)
        {
            var args = new List<string>();
            var sb = new StringBuilder();
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                var k = t[i];
                if (k.Kind == Kind.Punct)
                {
                    if (k.Text == "(") depth++;
                    else if (k.Text == ")") depth--;
                    else if (k.Text == "," && depth == 0) { args.Add(sb.ToString().Trim()); sb.Clear(); continue; }
                }
                sb.Append(k.Text);
            }
            args.Add(sb.ToString().Trim());
            return args;
        }

        static void Replace(List<Token> t, int from, int to, string text)
        {
            t.RemoveRange(from, to - from + 1);
            t.Insert(from, new Token(Kind.Raw, text));
        }

        public static Result Rewrite(string sql)
        {
            var res = new Result();
            var t = Tokenize(sql ?? "");

            int first = Next(t, -1);
            if (first >= 0 && (IsWord(t[first], "DBCC") ||
                (IsWord(t[first], "ALTER") && Next(t, first) >= 0 && IsWord(t[Next(t, first)], "DATABASE"))))
            {
                res.NoOp = true;
                res.Sql = "";
                return res;
            }

            // Spellings of names, for giving result columns back the case the SQL wrote.
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != Kind.Word) continue;
                string lower = t[i].Text.ToLowerInvariant();
                int p = Prev(t, i);
                bool alias = p >= 0 && IsWord(t[p], "AS");
                if (alias || !res.Spellings.ContainsKey(lower)) res.Spellings[lower] = t[i].Text;
            }

            // Parameters → @p1, @p2, …; ISNULL → COALESCE.
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Kind == Kind.Param && !k.Text.StartsWith("@@", StringComparison.Ordinal) && k.Text.Length > 1)
                {
                    string name = k.Text.ToLowerInvariant();
                    int idx = res.ParameterOrder.IndexOf(name);
                    if (idx < 0) { res.ParameterOrder.Add(name); idx = res.ParameterOrder.Count - 1; }
                    t[i] = new Token(Kind.Raw, "@p" + (idx + 1).ToString(CultureInfo.InvariantCulture));
                }
                else if (IsWord(k, "ISNULL"))
                {
                    int nx = Next(t, i);
                    if (nx >= 0 && t[nx].Text == "(") t[i] = new Token(Kind.Word, "COALESCE");
                }
            }

            RewriteTop(t);

            // CONVERT and DATEDIFF, last first so that a call nested in another's arguments is
            // rewritten before the outer one takes its text.
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (t[i].Kind != Kind.Word) continue;
                bool convert = IsWord(t[i], "CONVERT"), datediff = IsWord(t[i], "DATEDIFF");
                if (!convert && !datediff) continue;
                int open = Next(t, i);
                if (open < 0 || t[open].Text != "(") continue;
                int close = Close(t, open);
                if (close < 0) continue;
                var a = Args(t, open, close);
                if (convert && (a.Count == 2 || a.Count == 3))
                    Replace(t, i, close, Convert(a));
                else if (datediff && a.Count == 3)
                    Replace(t, i, close, "datediff('" + a[0].Trim('\'').ToLowerInvariant() + "', CAST(" + a[1] +
                        " AS timestamp), CAST(" + a[2] + " AS timestamp))");
            }

            var sb = new StringBuilder();
            foreach (var k in t) sb.Append(k.Text);
            res.Sql = sb.ToString();

            var final = Tokenize(res.Sql);
            var aliases = new HashSet<string>(StringComparer.Ordinal);
            for (int i = 0; i < final.Count; i++)
            {
                if (final[i].Kind != Kind.Word) continue;
                int p = Prev(final, i), nx = Next(final, i);
                if (p >= 0 && IsWord(final[p], "AS")) aliases.Add(final[i].Text.ToLowerInvariant());
                else if (nx >= 0 && final[nx].Text == "(") res.UnnamedFunctions.Add(final[i].Text.ToLowerInvariant());
            }
            res.UnnamedFunctions.ExceptWith(aliases);
            return res;
        }

        static string Convert(List<string> a)
        {
            string type = a[0].Trim().ToLowerInvariant();
            string baseType = type;
            int paren = type.IndexOf('(');
            if (paren >= 0) baseType = type.Substring(0, paren).Trim();
            bool text = baseType == "varchar" || baseType == "nvarchar" || baseType == "char" || baseType == "nchar";
            if (text && a.Count == 3)
            {
                string fmt = null;
                switch (a[2].Trim())
                {
                    case "101": fmt = "MM/DD/YYYY"; break;
                    case "103": fmt = "DD/MM/YYYY"; break;
                    case "108": fmt = "HH24:MI:SS"; break;
                    case "111": fmt = "YYYY/MM/DD"; break;
                    case "112": fmt = "YYYYMMDD"; break;
                    case "120": fmt = "YYYY-MM-DD HH24:MI:SS"; break;
                }
                if (fmt != null) return "to_char(CAST(" + a[1] + " AS timestamp), '" + fmt + "')";
            }
            string pg;
            switch (baseType)
            {
                case "float": pg = "float8"; break;
                case "real": pg = "float4"; break;
                case "int": case "integer": pg = "integer"; break;
                case "bigint": pg = "bigint"; break;
                case "smallint": case "tinyint": pg = "smallint"; break;
                case "money": case "smallmoney": pg = "numeric(19,4)"; break;
                case "datetime": case "datetime2": case "smalldatetime": pg = "timestamp"; break;
                case "nvarchar": case "varchar": pg = type.Contains("max") || paren < 0 ? "varchar" : "varchar" + type.Substring(paren); break;
                case "nchar": pg = paren < 0 ? "char" : "char" + type.Substring(paren); break;
                case "ntext": pg = "text"; break;
                case "bit": pg = "boolean"; break;
                default: pg = type; break;   // date, time, decimal(p,s), numeric(p,s), char(n), text
            }
            return "CAST(" + a[1] + " AS " + pg + ")";
        }

        /// <summary>SELECT [ALL|DISTINCT] TOP n / TOP (n) → SELECT … LIMIT n.</summary>
        static void RewriteTop(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!IsWord(t[i], "SELECT")) continue;
                int top = Next(t, i);
                if (top >= 0 && (IsWord(t[top], "DISTINCT") || IsWord(t[top], "ALL"))) top = Next(t, top);
                if (top < 0 || !IsWord(t[top], "TOP")) continue;
                int cnt = Next(t, top);
                if (cnt < 0) continue;
                int cntEnd = cnt;
                string count;
                if (t[cnt].Text == "(")
                {
                    cntEnd = Close(t, cnt);
                    if (cntEnd < 0) continue;
                    var sb = new StringBuilder();
                    for (int j = cnt; j <= cntEnd; j++) sb.Append(t[j].Text);
                    count = sb.ToString();
                }
                else count = t[cnt].Text;

                // End of this SELECT: the parenthesis that closes around it, a ';', or the end.
                int depth = 0, end = t.Count;
                for (int j = cntEnd + 1; j < t.Count; j++)
                {
                    if (t[j].Kind != Kind.Punct) continue;
                    if (t[j].Text == "(") depth++;
                    else if (t[j].Text == ")") { if (depth == 0) { end = j; break; } depth--; }
                    else if (t[j].Text == ";" && depth == 0) { end = j; break; }
                }
                int last = Prev(t, end);                        // last real token of the SELECT
                t.Insert(last + 1, new Token(Kind.Raw, " LIMIT " + count));
                // Drop "TOP n" and the space after it.
                int after = cntEnd + 1;
                if (after < t.Count && t[after].Kind == Kind.Space) cntEnd = after;
                t.RemoveRange(top, cntEnd - top + 1);
            }
        }
    }
}
