/*
 * Stands in for the SQL Server dialect of SQL Server Compact where SQLite lacks it: rewrites only what
 * the DAL's compact paths send (MireRo.DAL); the rest of the text goes to SQLite as written.
 *   IF OBJECT_ID('T') IS NOT NULL s, IF EXISTS (q) s  ->  s   (GetActivationKeys, DeleteLog)
 *   SELECT [DISTINCT] TOP n | TOP (x) ...             ->  SELECT ... LIMIT n, also in subqueries
 *   WITH (NOLOCK), WITH (UPDLOCK, HOLDLOCK)            ->  (nothing)               (GetConfig, DeleteLog, usp_SaveConfig)
 *   ALTER TABLE T DISABLE|ENABLE TRIGGER t             ->  (nothing: no triggers)  (usp_SaveConfig)
 *   LEN(x)                                             ->  length(x)               (GetEmailRecebimentoNotificacoes)
 *   CHARINDEX('c', Column, 0)                          ->  instr(Column, 'c')      (GetFalhasConexaoGravador...)
 *   @@IDENTITY                                         ->  last_insert_rowid()     (both InsertCall)
 *   CONVERT(DATE, x)                                   ->  date(x)                 (GetTickets)
 *   'text' + x, COALESCE(x, '') + y                    ->  'text' || x, ... || y   (UpdateCall)
 *   GETDATE() - DATEADD(ss, @s, 0)                     ->  datetime('now', 'localtime', '-' || @s || ' seconds')  (GetCallsToConvert, GetCallsToNormalize)
 *   INFORMATION_SCHEMA.COLUMNS                         ->  its TABLE_NAME, COLUMN_NAME from SQLite's catalog (UpdateFenbeVoIdOnAllTables)
 */
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSyntax
    {
        private static readonly Regex Guard = new Regex(
            @"^\s*IF\s+(?:OBJECT_ID\s*\(\s*'\w+'\s*\)\s+IS\s+NOT\s+NULL|EXISTS\s*(?<open>\())", RegexOptions.IgnoreCase);

        // String literals are matched (and kept) first, so nothing inside them is rewritten.
        private static readonly Regex Pieces = new Regex(
            @"'(?:[^']|'')*'|\s*\bWITH\s*\(\s*(?:NOLOCK|UPDLOCK\s*,\s*HOLDLOCK)\s*\)|\bALTER\s+TABLE\s+\w+\s+(?:DISABLE|ENABLE)\s+TRIGGER\s+\w+" +
            @"|\bLEN\s*\(|\bCHARINDEX\s*\(\s*(?<what>'(?:[^']|'')*')\s*,\s*(?<in>\w+)\s*(?:,\s*\d+\s*)?\)" +
            @"|\bGETDATE\s*\(\s*\)\s*-\s*DATEADD\s*\(\s*ss\s*,\s*(?<secs>@\w+)\s*,\s*0\s*\)|\bINFORMATION_SCHEMA\.COLUMNS\b|@@IDENTITY\b|\bCONVERT\s*\(\s*DATE\s*,|(?<='\s*\)?\s*)\+|\+(?=\s*')", RegexOptions.IgnoreCase);

        private static readonly Regex Top = new Regex(
            @"\bSELECT\s+(?:DISTINCT\s+)?(?<top>TOP\s*(?<n>\([^()]*\)|\d+)\s*)", RegexOptions.IgnoreCase);

        public static string ToSqlite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;

            var guard = Guard.Match(sql);
            if (guard.Success)
                sql = sql.Substring(guard.Groups["open"].Success ? End(sql, guard.Groups["open"].Index + 1) + 1 : guard.Length);

            sql = Pieces.Replace(sql, m =>
            {
                var piece = m.Value.Trim().ToUpperInvariant();
                if (piece.StartsWith("'")) return m.Value;
                if (piece.StartsWith("WITH") || piece.StartsWith("ALTER")) return "";
                if (piece.StartsWith("LEN")) return "length(";
                if (piece.StartsWith("CHARINDEX")) return "instr(" + m.Groups["in"].Value + ", " + m.Groups["what"].Value + ")";
                if (piece.StartsWith("CONVERT")) return "date(";
                if (piece.StartsWith("GETDATE")) return "datetime('now', 'localtime', '-' || " + m.Groups["secs"].Value + " || ' seconds')";
                if (piece.StartsWith("INFORMATION_SCHEMA")) return "(SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')";
                if (piece == "+") return "||";
                return "last_insert_rowid()";
            });

            for (var top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                var clause = top.Groups["top"];
                sql = sql.Remove(clause.Index, clause.Length);
                var end = End(sql, clause.Index);
                while (end > clause.Index && char.IsWhiteSpace(sql[end - 1])) end--;
                sql = sql.Insert(end, " LIMIT " + top.Groups["n"].Value);
            }

            return sql;
        }

        // Where the statement or parenthesis open at 'from' ends: its closing ')', a ';' or the end of the text.
        private static int End(string sql, int from)
        {
            for (int i = from, depth = 0; i < sql.Length; i++)
            {
                switch (sql[i])
                {
                    case '\'':
                        i = sql.IndexOf('\'', i + 1);
                        if (i < 0) return sql.Length;
                        break;
                    case '(':
                        depth++;
                        break;
                    case ')':
                        if (depth-- == 0) return i;
                        break;
                    case ';':
                        if (depth == 0) return i;
                        break;
                }
            }
            return sql.Length;
        }
    }
}
