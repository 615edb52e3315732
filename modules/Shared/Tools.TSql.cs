/*
 * Translates T-SQL batch text into PostgreSQL text at the token level. Tokenize turns the text
 * into Tok objects, and each token carries the white space in front of it. ReadStatement cuts one
 * statement at a time from that list and advances a shared position. Rewrite then edits one
 * statement's tokens in order, passing CONVERT, STUFF, OBJECT_ID, CAST types and SELECT lists to
 * the private helpers, and Text joins the tokens again. Close and SplitArgs give the helpers
 * parenthesis matching and argument splitting. The static word sets and the type map are only
 * read, but the Tok objects are mutable and the rewrites change their fields in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Shared
{
    public partial class Tools
    {
        #region T-SQL text: tokens and rewrites
        /// <summary>
        /// Reads the T-SQL the module sends and rewrites only what PostgreSQL cannot take:
        /// N'..', numbers glued to keywords, [x], dbo., AS 'x', DELETE without FROM, CONVERT, TOP n, APPLY, WITH,
        /// #temp tables, OBJECT_ID, STUFF(.. FOR XML PATH('')), "alias = expr", EXEC and bare procedure calls.
        /// Quoted literals and comments are never touched.
        /// </summary>
        internal static class TSql
        {
            /// <summary>Kinds of tokens.</summary>
            public enum Kind { Word, Number, Str, QuotedId, Var, Op, LParen, RParen, Comma, Semi }

            /// <summary>One token with the white space before it.</summary>
            public sealed class Tok
            {
                /// <summary>
                /// Kind decides which checks see the token: Is and IsOp only match Word and Op
                /// tokens, so a quoted 'SELECT' or "do" is never taken for a keyword.
                /// </summary>
                public Kind eKind;
                /// <summary>
                /// Text exactly as written out, with the quotes included for Str and QuotedId
                /// tokens; rewrites may put several words in one token, such as "ON TRUE" or
                /// "CAST(NULL AS int)".
                /// </summary>
                public string sText;
                /// <summary>
                /// Text drops this white space for the first token and adds one space in a few
                /// cases where it is empty.
                /// </summary>
                public string sWs;
                /// <summary>
                /// Only Tokenize sets this, for names that began with '#'; Rewrite uses it to find
                /// the table to create as TEMP.
                /// </summary>
                public bool bTemp;
                /// <summary>
                /// Tokens built by the rewrites get one space in front unless an empty string is
                /// passed, which the rewrites do to glue parentheses and commas to the token before
                /// them.
                /// </summary>
                public Tok(Kind k, string s, string ws = " ") { eKind = k; sText = s; sWs = ws; }
                public bool Is(string sWord) { return eKind == Kind.Word && string.Equals(sText, sWord, StringComparison.OrdinalIgnoreCase); }
                /// <summary>
                /// The comparison is exact and case-sensitive, so "!&lt;" can never match here
                /// because Tokenize has already turned it into "&gt;=".
                /// </summary>
                public bool IsOp(string sOp) { return eKind == Kind.Op && sText == sOp; }
                public override string ToString() { return sText; }
            }

            /// <summary>Words that begin a statement of a batch.</summary>
            public static readonly HashSet<string> oStarters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "BEGIN", "END", "DECLARE", "SET", "WITH", "DROP", "EXEC",
              "EXECUTE", "TRUNCATE", "CREATE", "ALTER", "RETURN", "PRINT", "WHILE" };

            /// <summary>Words that can open a statement; any other first word is a procedure name.</summary>
            private static readonly HashSet<string> oSqlWords = new HashSet<string>(oStarters, StringComparer.OrdinalIgnoreCase)
            { "VALUES", "MERGE", "GRANT", "COMMIT", "ROLLBACK", "SAVEPOINT", "RELEASE", "FETCH", "CLOSE", "DO", "TABLE", "SHOW", "LOCK", "ANALYZE", "VACUUM", "COPY", "EXPLAIN" };

            /// <summary>T-SQL type names and the PostgreSQL types that take their place.</summary>
            private static readonly Dictionary<string, string> oTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            { { "NVARCHAR", "varchar" }, { "NCHAR", "char" }, { "NTEXT", "text" }, { "DATETIME", "timestamp" }, { "DATETIME2", "timestamp" },
              { "SMALLDATETIME", "timestamp" }, { "BIT", "integer" }, { "TINYINT", "smallint" }, { "MONEY", "numeric" },
              { "FLOAT", "float8" }, { "UNIQUEIDENTIFIER", "uuid" }, { "IMAGE", "bytea" }, { "VARBINARY", "bytea" } };

            #region Tokenizer
            /// <summary>
            /// Splits T-SQL into tokens. Comments become white space, N'..' becomes '..', [x] becomes x, #x becomes
            /// tmp_x (marked as temporary).
            /// </summary>
            public static List<Tok> Tokenize(string sSql)
            {
                List<Tok> oToks = new List<Tok>();
                // Holds the white space and comments seen since the last token and attaches them
                // to the next token, so white space after the last token is lost.
                StringBuilder sbWs = new StringBuilder();
                int i = 0, n = sSql.Length;
                while (i < n)
                {
                    char c = sSql[i];
                    if (char.IsWhiteSpace(c)) { sbWs.Append(c); i++; continue; }
                    // A line comment runs up to, but not including, the newline, and the next pass
                    // adds that newline as white space; the comment itself counts as one space.
                    if (c == '-' && i + 1 < n && sSql[i + 1] == '-')
                    {
                        while (i < n && sSql[i] != '\n') i++;
                        sbWs.Append(' ');
                        continue;
                    }
                    if (c == '/' && i + 1 < n && sSql[i + 1] == '*')
                    {
                        int iEnd = sSql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                        i = iEnd < 0 ? n : iEnd + 2;
                        sbWs.Append(' ');
                        continue;
                    }
                    int iStart = i;
                    Tok oTok;
                    // An N or n directly before a quote is taken as a Unicode prefix only when no
                    // letter, digit or underscore precedes it; the N is skipped and the literal is
                    // read from the quote, so N'abc' becomes 'abc'.
                    if ((c == 'N' || c == 'n') && i + 1 < n && sSql[i + 1] == '\'' && !WordChar(Prev(sSql, i)))
                    {
                        i++;
                        oTok = new Tok(Kind.Str, ReadQuoted(sSql, ref i, '\''));
                    }
                    else if (c == '\'') oTok = new Tok(Kind.Str, ReadQuoted(sSql, ref i, '\''));
                    else if (c == '"') oTok = new Tok(Kind.QuotedId, ReadQuoted(sSql, ref i, '"'));
                    else if (c == '[')
                    {
                        // A bracketed name made only of letters, digits and underscores becomes a
                        // plain word ([Name] -> Name); any other becomes a double-quoted
                        // identifier with inner double quotes doubled ([Order Date] -> "Order
                        // Date").
                        int iEnd = sSql.IndexOf(']', i);
                        if (iEnd < 0) iEnd = n - 1;
                        string sName = sSql.Substring(i + 1, iEnd - i - 1);
                        i = iEnd + 1;
                        oTok = sName.All(WordChar) && sName.Length > 0 ? new Tok(Kind.Word, sName) : new Tok(Kind.QuotedId, "\"" + sName.Replace("\"", "\"\"") + "\"");
                    }
                    else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sSql[i + 1])))
                    {
                        while (i < n && (char.IsDigit(sSql[i]) || sSql[i] == '.')) i++;
                        // An exponent is taken only when a digit, or a sign and a digit, follows
                        // the e, so 1e5 and 2E-3 are each one number, while 1END splits into the
                        // number 1 and the word END.
                        if (i + 1 < n && (sSql[i] == 'e' || sSql[i] == 'E') && (char.IsDigit(sSql[i + 1]) || ((sSql[i + 1] == '+' || sSql[i + 1] == '-') && i + 2 < n && char.IsDigit(sSql[i + 2]))))
                        {
                            // Skips the e and then the sign or the first digit; the loop below
                            // reads the remaining digits.
                            i += 2;
                            while (i < n && char.IsDigit(sSql[i])) i++;
                        }
                        oTok = new Tok(Kind.Number, sSql.Substring(iStart, i - iStart));
                    }
                    else if (WordChar(c) || c == '@' || c == '#')
                    {
                        // After the first character, @, # and $ also continue a word, so
                        // @@ROWCOUNT is one variable and ##g becomes tmp_g, because every leading
                        // '#' is trimmed.
                        i++;
                        while (i < n && (WordChar(sSql[i]) || sSql[i] == '@' || sSql[i] == '#' || sSql[i] == '$')) i++;
                        string sWord = sSql.Substring(iStart, i - iStart);
                        if (c == '@') oTok = new Tok(Kind.Var, sWord);
                        else if (c == '#') oTok = new Tok(Kind.Word, "tmp_" + sWord.TrimStart('#')) { bTemp = true };
                        else oTok = new Tok(Kind.Word, sWord);
                    }
                    else if (c == '(') { i++; oTok = new Tok(Kind.LParen, "("); }
                    else if (c == ')') { i++; oTok = new Tok(Kind.RParen, ")"); }
                    else if (c == ',') { i++; oTok = new Tok(Kind.Comma, ","); }
                    else if (c == ';') { i++; oTok = new Tok(Kind.Semi, ";"); }
                    else
                    {
                        // Two-character operators are tried first, and !< and !> are written as >=
                        // and <=. Any other character, '.' and '*' included, becomes a
                        // one-character operator, so dbo.x is three tokens.
                        string sTwo = i + 1 < n ? sSql.Substring(i, 2) : string.Empty;
                        if (sTwo == "<>" || sTwo == "!=" || sTwo == "<=" || sTwo == ">=" || sTwo == "||" || sTwo == "::" || sTwo == "!<" || sTwo == "!>")
                        {
                            i += 2;
                            oTok = new Tok(Kind.Op, sTwo == "!<" ? ">=" : sTwo == "!>" ? "<=" : sTwo);
                        }
                        else { i++; oTok = new Tok(Kind.Op, c.ToString()); }
                    }
                    oTok.sWs = sbWs.ToString();
                    sbWs.Clear();
                    oToks.Add(oTok);
                }
                return oToks;
            }

            /// <summary>
            /// char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones.
            /// </summary>
            private static bool WordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

            private static char Prev(string s, int i) { return i > 0 ? s[i - 1] : ' '; }

            /// <summary>
            /// Reads a literal that starts at the quote s[i], returns it with both quotes and
            /// leaves i just past the closing quote. A doubled quote is an escaped quote, so
            /// 'it''s' stays one literal.
            /// </summary>
            private static string ReadQuoted(string s, ref int i, char q)
            {
                int iStart = i;
                i++;
                while (i < s.Length)
                {
                    if (s[i] == q)
                    {
                        if (i + 1 < s.Length && s[i + 1] == q) { i += 2; continue; }
                        i++;
                        return s.Substring(iStart, i - iStart);
                    }
                    i++;
                }
                // An unterminated literal takes the rest of the text, gets a closing quote
                // appended, and leaves i at the end.
                return s.Substring(iStart) + q;
            }

            /// <summary>
            /// Writes tokens back as text, keeping the original spacing and putting a space between a number and
            /// a word glued to it (PostgreSQL 15 rejects "5AND").
            /// </summary>
            public static string Text(IList<Tok> oToks)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < oToks.Count; i++)
                {
                    string sWs = oToks[i].sWs;
                    if (i == 0) sWs = string.Empty;
                    else if (sWs.Length == 0 && oToks[i - 1].eKind == Kind.Number && (oToks[i].eKind == Kind.Word || oToks[i].eKind == Kind.Str || oToks[i].eKind == Kind.Number)) sWs = " ";
                    else if (sWs.Length == 0 && oToks[i - 1].eKind == Kind.Word && oToks[i].eKind == Kind.Word) sWs = " ";
                    sb.Append(sWs).Append(oToks[i].sText);
                }
                return sb.ToString();
            }

            /// <summary>The value of a string literal token.</summary>
            public static string Unquote(string sLiteral)
            {
                // Drops the outer quotes and undoes doubled quotes, so 'it''s' gives it's; the
                // text must hold at least two characters.
                return sLiteral.Substring(1, sLiteral.Length - 2).Replace("''", "'");
            }

            /// <summary>A string literal token for a value.</summary>
            public static string Quote(string sValue)
            {
                // Does the reverse of Unquote: it's gives 'it''s'.
                return "'" + sValue.Replace("'", "''") + "'";
            }
            #endregion

            #region Structure helpers
            /// <summary>Index of the token closing the parenthesis opened at iOpen (or Count).</summary>
            public static int Close(IList<Tok> t, int iOpen)
            {
                // t[iOpen] must be a '(' for the depth to return to zero; if the parenthesis never
                // closes, Count is returned.
                int iDepth = 0;
                for (int i = iOpen; i < t.Count; i++)
                {
                    if (t[i].eKind == Kind.LParen) iDepth++;
                    else if (t[i].eKind == Kind.RParen && --iDepth == 0) return i;
                }
                return t.Count;
            }

            /// <summary>Splits t[iFrom..iTo) at the commas of its own level.</summary>
            public static List<List<Tok>> SplitArgs(IList<Tok> t, int iFrom, int iTo)
            {
                // The result always holds at least one list: an empty range gives one empty
                // argument, and a,,b gives an empty middle one. Nested parentheses stay inside
                // their argument, so the inside of f(a, g(b, c)) splits into a and g(b, c).
                List<List<Tok>> oArgs = new List<List<Tok>> { new List<Tok>() };
                int iDepth = 0;
                for (int i = iFrom; i < iTo; i++)
                {
                    if (t[i].eKind == Kind.LParen) iDepth++;
                    else if (t[i].eKind == Kind.RParen) iDepth--;
                    if (t[i].eKind == Kind.Comma && iDepth == 0) oArgs.Add(new List<Tok>());
                    else oArgs[oArgs.Count - 1].Add(t[i]);
                }
                return oArgs;
            }

            /// <summary>
            /// Reads one statement of a batch from t[p]: up to a ';' or to the next word that starts a statement on
            /// the statement's own level (a SELECT after UNION, after INSERT .. or inside WITH .. and the SET of an
            /// UPDATE belong to the statement; END closes a CASE first). With bCondition the text of an IF condition
            /// is read, which ends at the first statement word.
            /// </summary>
            public static List<Tok> ReadStatement(IList<Tok> t, ref int p, bool bCondition)
            {
                List<Tok> oStmt = new List<Tok>();
                // iDepth counts open parentheses and iCase counts open CASE expressions; a
                // statement word ends the statement only when both are zero, so subqueries and
                // CASE .. END stay inside it.
                int iDepth = 0, iCase = 0;
                string sHead = bCondition ? "IF" : t[p].sText.ToUpperInvariant();
                // bVerbSeen is false only after WITH, so the first SELECT, INSERT, UPDATE or
                // DELETE after the CTEs continues the statement. bSetSeen lets one SET follow
                // UPDATE, and bBodySeen records that an INSERT already has its VALUES or SELECT.
                bool bVerbSeen = sHead != "WITH", bSetSeen = false, bBodySeen = false;
                while (p < t.Count)
                {
                    Tok o = t[p];
                    if (o.eKind == Kind.LParen) iDepth++;
                    else if (o.eKind == Kind.RParen) iDepth--;
                    else if (o.eKind == Kind.Semi && iDepth <= 0) { p++; break; }
                    else if (o.Is("CASE")) iCase++;
                    else if (o.Is("END") && iCase > 0) iCase--;
                    else if (o.eKind == Kind.Word && iDepth <= 0 && iCase == 0 && (oStmt.Count > 0 || bCondition) && oStarters.Contains(o.sText))
                    {
                        string sWord = o.sText.ToUpperInvariant();
                        Tok oPrev = oStmt.Count > 0 ? oStmt[oStmt.Count - 1] : null;
                        bool bGoesOn = false;
                        if (!bCondition)
                        {
                            // Example: INSERT INTO t SELECT 1 UNION SELECT 2 SELECT 3 is read up
                            // to 2. The first SELECT is the INSERT's body and the second follows
                            // UNION; the third starts a new statement because the body has been
                            // seen.
                            if (sWord == "SELECT" && oPrev != null && (oPrev.Is("UNION") || oPrev.Is("ALL") || oPrev.Is("EXCEPT") || oPrev.Is("INTERSECT"))) bGoesOn = true;
                            else if (sWord == "SELECT" && sHead == "INSERT" && !bBodySeen) bGoesOn = true;
                            else if (!bVerbSeen && (sWord == "SELECT" || sWord == "INSERT" || sWord == "UPDATE" || sWord == "DELETE")) { bGoesOn = true; bVerbSeen = true; }
                            else if (sWord == "SET" && sHead == "UPDATE" && !bSetSeen) { bGoesOn = true; bSetSeen = true; }
                            if (sWord == "SELECT" && sHead == "INSERT") bBodySeen = true;
                        }
                        // p is left on the word that ended the statement, so the next read begins
                        // with that word.
                        if (!bGoesOn) break;
                    }
                    else if (o.Is("VALUES")) bBodySeen = true;
                    oStmt.Add(o);
                    p++;
                }
                return oStmt;
            }
            #endregion

            #region Rewrites
            /// <summary>
            /// Rewrites one plain statement (no control flow, variables already replaced) into PostgreSQL text.
            /// sTempDrop receives the temporary table the statement creates (dropped first, since the
            /// connection lives on), else null.
            /// </summary>
            public static string Rewrite(List<Tok> t, out string sTempDrop)
            {
                sTempDrop = null;
                // The list is copied so inserts and removals stay local, but the Tok objects are
                // shared, so field edits such as the DO, AS 'x' and NULL rewrites also show in the
                // passed tokens.
                t = new List<Tok>(t);
                if (t.Count == 0) return string.Empty;

                // Procedure call: EXEC name args / bare name args -> SELECT * FROM name(args)
                int iProc = t[0].Is("EXEC") || t[0].Is("EXECUTE") ? 1 : (t[0].eKind == Kind.Word && !oSqlWords.Contains(t[0].sText) ? 0 : -1);
                // Example: EXEC dbo.GetX @id = 5, 'a' becomes SELECT * FROM GetX( id => 5, 'a').
                // The dbo. is dropped, @name = value becomes name => value, and the arguments keep
                // their own white space.
                if (iProc >= 0 && iProc < t.Count && t[iProc].eKind == Kind.Word)
                {
                    List<Tok> oCall = new List<Tok> { new Tok(Kind.Word, "SELECT", ""), new Tok(Kind.Op, "*"), new Tok(Kind.Word, "FROM") };
                    int i = iProc;
                    while (i < t.Count && (t[i].eKind == Kind.Word || t[i].IsOp(".")))
                    {
                        // Copies name words and dots up to the first other token; a dbo followed
                        // by '.' is skipped together with the dot.
                        if (!(t[i].Is("dbo") && i + 1 < t.Count && t[i + 1].IsOp("."))) oCall.Add(new Tok(Kind.Word, t[i].sText, oCall.Count == 3 ? " " : ""));
                        else i++;
                        i++;
                    }
                    oCall.Add(new Tok(Kind.LParen, "(", ""));
                    // Empty arguments are skipped, and a comma goes in front of every argument
                    // except the one right after the '('.
                    foreach (List<Tok> oArg in SplitArgs(t, i, t.Count).Where(a => a.Count > 0))
                    {
                        if (oCall[oCall.Count - 1].eKind != Kind.LParen) oCall.Add(new Tok(Kind.Comma, ",", ""));
                        List<Tok> oVal = oArg;
                        if (oArg.Count > 2 && oArg[0].eKind == Kind.Var && oArg[1].IsOp("="))
                        {
                            oCall.Add(new Tok(Kind.Word, oArg[0].sText.TrimStart('@')));
                            oCall.Add(new Tok(Kind.Op, "=>"));
                            oVal = oArg.Skip(2).ToList();
                        }
                        oCall.AddRange(oVal);
                    }
                    oCall.Add(new Tok(Kind.RParen, ")", ""));
                    t = oCall;
                }

                // T-SQL has no RECURSIVE keyword, so adding it to every WITH lets a CTE that
                // refers to itself run in PostgreSQL.
                if (t[0].Is("WITH") && t.Count > 1 && !t[1].Is("RECURSIVE")) t.Insert(1, new Tok(Kind.Word, "RECURSIVE"));
                // DELETE t WHERE .. becomes DELETE FROM t WHERE ..; FROM is inserted only when a
                // word follows DELETE.
                if (t[0].Is("DELETE") && t.Count > 1 && t[1].eKind == Kind.Word && !t[1].Is("FROM")) t.Insert(1, new Tok(Kind.Word, "FROM"));

                // Computed once for the whole statement, so the literal rule and the NULL rule
                // below both react to a UNION anywhere in it, subqueries included.
                bool bUnion = t.Any(x => x.Is("UNION"));
                // The loop visits every token, those inside parentheses included, so nested
                // SELECTs and calls get the same rewrites; a token a helper places at i is not
                // revisited, but the arguments it copies after i are.
                for (int i = 0; i < t.Count; i++)
                {
                    Tok o = t[i];
                    Tok oNext = i + 1 < t.Count ? t[i + 1] : null;
                    // DO is a keyword of PostgreSQL only: as an alias it is quoted.
                    if (i > 0 && o.Is("DO")) { o.eKind = Kind.QuotedId; o.sText = "\"do\""; }
                    // '' AS X of one UNION branch meets a number column of another: T-SQL reads it as 0/empty, so NULL.
                    else if (bUnion && o.eKind == Kind.Str && o.sText == "''" && oNext != null && oNext.Is("AS")) o.sText = "NULL";
                    // A NULL column of a select list is an int in T-SQL (SELECT NULL RULE_ID); PostgreSQL would make it text.
                    else if (!bUnion && o.Is("NULL") && i > 0 && (t[i - 1].Is("SELECT") || t[i - 1].eKind == Kind.Comma) && oNext != null
                        && (oNext.Is("AS") || oNext.eKind == Kind.Word && !new[] { "FROM", "INTO", "WHERE", "END", "THEN", "ELSE", "WHEN", "AND", "OR", "IS" }.Any(oNext.Is)))
                        o.sText = "CAST(NULL AS int)";
                    else if (o.Is("dbo") && oNext != null && oNext.IsOp("."))
                    {
                        // Removes dbo and the dot, gives dbo's white space to the next token, and
                        // the i-- makes the loop look at that token next; FROM dbo.T becomes FROM
                        // T.
                        t.RemoveRange(i, 2);
                        if (i < t.Count) t[i].sWs = o.sWs;
                        i--;
                    }
                    else if (o.Is("AS") && oNext != null && oNext.eKind == Kind.Str)
                    {
                        // Turns a string-literal alias into a quoted identifier: AS 'Total Sum'
                        // becomes AS "Total Sum".
                        oNext.eKind = Kind.QuotedId;
                        oNext.sText = "\"" + Unquote(oNext.sText).Replace("\"", "\"\"") + "\"";
                    }
                    else if (o.Is("APPLY") && i > 0 && (t[i - 1].Is("CROSS") || t[i - 1].Is("OUTER")))
                    {
                        // CROSS APPLY becomes CROSS JOIN LATERAL, which takes no join condition.
                        // OUTER APPLY becomes LEFT JOIN LATERAL, which needs one, so ON TRUE is
                        // added after the applied item.
                        bool bOuter = t[i - 1].Is("OUTER");
                        t[i - 1].sText = bOuter ? "LEFT" : "CROSS";
                        o.sText = "JOIN LATERAL";
                        if (bOuter)
                        {
                            // OUTER APPLY (q) a -> LEFT JOIN LATERAL (q) a ON TRUE
                            int j = i + 1;
                            while (j < t.Count && (t[j].eKind == Kind.Word || t[j].IsOp("."))) j++;
                            if (j < t.Count && t[j].eKind == Kind.LParen) j = Close(t, j) + 1;
                            if (j < t.Count && t[j].Is("AS")) j++;
                            if (j < t.Count && t[j].eKind == Kind.Word) j++;
                            if (j < t.Count && t[j].eKind == Kind.LParen) j = Close(t, j) + 1;
                            t.Insert(Math.Min(j, t.Count), new Tok(Kind.Word, "ON TRUE"));
                        }
                    }
                    else if (o.Is("CONVERT") && oNext != null && oNext.eKind == Kind.LParen) RewriteConvert(t, i);
                    else if (o.Is("STUFF") && oNext != null && oNext.eKind == Kind.LParen) RewriteStuff(t, i);
                    else if (o.Is("OBJECT_ID") && oNext != null && oNext.eKind == Kind.LParen) RewriteObjectId(t, i);
                    else if (o.Is("CAST") && oNext != null && oNext.eKind == Kind.LParen)
                    {
                        // The AS nearest the closing parenthesis belongs to this CAST, because an
                        // inner CAST's AS lies earlier inside its own parentheses; CAST(x AS
                        // NVARCHAR(MAX)) becomes CAST(x AS text).
                        int iClose = Close(t, i + 1);
                        for (int j = iClose - 1; j > i; j--)
                            if (t[j].Is("AS") && j + 1 < iClose) { MapType(t, j + 1, iClose); break; }
                    }
                    else if (o.Is("SELECT")) RewriteSelectList(t, i);
                    else if (o.bTemp && i > 0 && t[i - 1].Is("INTO") && !t[0].Is("INSERT") || o.bTemp && i > 1 && t[i - 1].Is("TABLE") && t[i - 2].Is("CREATE"))
                    {
                        // SELECT .. INTO #t (not INSERT INTO) and CREATE TABLE #t both create a
                        // table, so TEMP goes in front of the name and i++ skips the name that
                        // moved right. sTempDrop keeps the last such name: SELECT a INTO #x FROM y
                        // gives SELECT a INTO TEMP tmp_x FROM y and tmp_x.
                        t.Insert(i, new Tok(Kind.Word, "TEMP"));
                        sTempDrop = o.sText;
                        i++;
                    }
                }
                return Text(t);
            }

            /// <summary>Maps the T-SQL type at t[iFrom..iTo) to its PostgreSQL name (NVARCHAR(MAX) -> text).</summary>
            private static void MapType(List<Tok> t, int iFrom, int iTo)
            {
                string sMapped;
                // Only the first token is looked up, so names missing from oTypes, such as VARCHAR
                // or INT, keep their text, and NVARCHAR(50) becomes varchar(50).
                if (iFrom < iTo && t[iFrom].eKind == Kind.Word && oTypes.TryGetValue(t[iFrom].sText, out sMapped)) t[iFrom].sText = sMapped;
                if (iFrom + 2 < iTo && t[iFrom + 1].eKind == Kind.LParen && t[iFrom + 2].Is("MAX"))
                {
                    t[iFrom].sText = "text";
                    // Removes the '(' through its matching ')': for NVARCHAR ( MAX ), Close
                    // returns iFrom + 3, so three tokens go and text remains. iTo is not moved
                    // down after this removal.
                    t.RemoveRange(iFrom + 1, Close(t, iFrom + 1) - iFrom);
                }
            }

            /// <summary>
            /// CONVERT(type, x[, style]): text types -> convert_text(x, style) (schema function, T-SQL date styles;
            /// a length cuts with left()); other types -> CAST(x AS type).
            /// </summary>
            private static void RewriteConvert(List<Tok> t, int i)
            {
                int iClose = Close(t, i + 1);
                List<List<Tok>> oArgs = SplitArgs(t, i + 2, iClose);
                // With fewer than two arguments, or an empty type, the call is left unchanged.
                if (oArgs.Count < 2 || oArgs[0].Count == 0) return;
                List<Tok> oType = oArgs[0];
                string sType = oType[0].sText.ToUpperInvariant();
                List<Tok> oNew = new List<Tok>();
                // Any type name ending in CHAR or TEXT counts as text, so VARCHAR, NCHAR and NTEXT
                // take this path too.
                if (sType.EndsWith("CHAR") || sType.EndsWith("TEXT"))
                {
                    // A length is used only when it is a number, so VARCHAR(MAX) gets no left().
                    string sLen = oType.Count >= 3 && oType[1].eKind == Kind.LParen && oType[2].eKind == Kind.Number ? oType[2].sText : null;
                    if (sLen != null) oNew.AddRange(new[] { new Tok(Kind.Word, "left", t[i].sWs), new Tok(Kind.LParen, "(", "") });
                    oNew.Add(new Tok(Kind.Word, "convert_text", sLen != null ? "" : t[i].sWs));
                    oNew.Add(new Tok(Kind.LParen, "(", ""));
                    oNew.AddRange(oArgs[1]);
                    oNew.Add(new Tok(Kind.Comma, ",", ""));
                    // The style defaults to 0 when only the type and the value are given;
                    // CONVERT(VARCHAR(10), d, 120) becomes left(convert_text( d, 120), 10).
                    if (oArgs.Count > 2) oNew.AddRange(oArgs[2]); else oNew.Add(new Tok(Kind.Number, "0"));
                    oNew.Add(new Tok(Kind.RParen, ")", ""));
                    if (sLen != null) oNew.AddRange(new[] { new Tok(Kind.Comma, ",", ""), new Tok(Kind.Number, sLen), new Tok(Kind.RParen, ")", "") });
                }
                else
                {
                    // A third argument is not carried over on this path: CONVERT(DATETIME, s, 103)
                    // becomes CAST( s AS timestamp).
                    oNew.Add(new Tok(Kind.Word, "CAST", t[i].sWs));
                    oNew.Add(new Tok(Kind.LParen, "(", ""));
                    oNew.AddRange(oArgs[1]);
                    oNew.Add(new Tok(Kind.Word, "AS"));
                    int iType = oNew.Count;
                    // The type tokens are copied, so MapType changes the copies and not the passed
                    // tokens; the first copy gets a space after AS, and the rest keep a space only
                    // if they had one.
                    oNew.AddRange(oType.Select(o => new Tok(o.eKind, o.sText, o.sWs.Length > 0 || oNew.Count == iType ? " " : "")));
                    MapType(oNew, iType, oNew.Count);
                    oNew.Add(new Tok(Kind.RParen, ")", ""));
                }
                // Removes the tokens from CONVERT through its ')' and puts the new tokens in the
                // same place.
                t.RemoveRange(i, iClose - i + 1);
                t.InsertRange(i, oNew);
            }

            /// <summary>
            /// STUFF((SELECT sep + x FROM .. [ORDER BY ..] FOR XML PATH('')), 1, n, '') ->
            /// (SELECT string_agg(CAST(x AS text), sep [ORDER BY ..]) FROM ..).
            /// </summary>
            private static void RewriteStuff(List<Tok> t, int i)
            {
                int iClose = Close(t, i + 1);
                List<List<Tok>> oArgs = SplitArgs(t, i + 2, iClose);
                List<Tok> q = oArgs[0];
                // Requires four arguments, the first being a parenthesized SELECT; each failed
                // check returns before t is touched, so STUFF then stays as written.
                if (oArgs.Count != 4 || q.Count < 4 || q[0].eKind != Kind.LParen || !q[1].Is("SELECT")) return;
                int iXml = q.FindIndex(o => o.Is("XML"));
                if (iXml < 1 || !q[iXml - 1].Is("FOR")) return;
                int iFrom = -1, iOrder = -1, iDepth = 0;
                // Scans q's top level between SELECT and FOR XML: the first FROM ends the item,
                // and the last ORDER marks the ORDER BY that moves into string_agg.
                for (int j = 2; j < iXml; j++)
                {
                    if (q[j].eKind == Kind.LParen) iDepth++;
                    else if (q[j].eKind == Kind.RParen) iDepth--;
                    else if (iDepth == 0 && q[j].Is("FROM") && iFrom < 0) iFrom = j;
                    else if (iDepth == 0 && q[j].Is("ORDER")) iOrder = j;
                }
                if (iFrom < 0) return;
                List<Tok> oItem = q.GetRange(2, iFrom - 2);
                while (oItem.Count > 1 && oItem[0].eKind == Kind.LParen && Close(oItem, 0) == oItem.Count - 1) oItem = oItem.GetRange(1, oItem.Count - 2);
                // The item must begin with the separator literal and '+', and everything after the
                // '+' is the value being aggregated.
                if (oItem.Count < 3 || oItem[0].eKind != Kind.Str || !oItem[1].IsOp("+")) return;
                // string_agg puts the separator only between values, so no leading separator needs
                // cutting and STUFF's 1, n, '' arguments are dropped. STUFF((SELECT ', ' + name
                // FROM t ORDER BY name FOR XML PATH('')), 1, 2, '') becomes (SELECT
                // string_agg(CAST( name AS text), ', ' ORDER BY name) FROM t).
                List<Tok> oNew = new List<Tok> { new Tok(Kind.LParen, "(", t[i].sWs), new Tok(Kind.Word, "SELECT", ""), new Tok(Kind.Word, "string_agg"),
                    new Tok(Kind.LParen, "(", ""), new Tok(Kind.Word, "CAST", "") , new Tok(Kind.LParen, "(", "") };
                oNew.AddRange(oItem.Skip(2));
                oNew.Add(new Tok(Kind.Word, "AS"));
                oNew.Add(new Tok(Kind.Word, "text"));
                oNew.Add(new Tok(Kind.RParen, ")", ""));
                oNew.Add(new Tok(Kind.Comma, ",", ""));
                oNew.Add(oItem[0]);
                // Without ORDER BY the copied FROM part runs up to FOR; with it, the FROM part
                // runs up to ORDER.
                int iRestEnd = iOrder > 0 ? iOrder : iXml - 1;
                if (iOrder > 0) oNew.AddRange(q.GetRange(iOrder, iXml - 1 - iOrder));
                oNew.Add(new Tok(Kind.RParen, ")", ""));
                oNew.AddRange(q.GetRange(iFrom, iRestEnd - iFrom));
                oNew.Add(new Tok(Kind.RParen, ")", ""));
                t.RemoveRange(i, iClose - i + 1);
                t.InsertRange(i, oNew);
            }

            /// <summary>OBJECT_ID('tempdb..#x'[, 'U']) -> to_regclass('pg_temp.tmp_x'); OBJECT_ID('dbo.x') -> to_regclass('x').</summary>
            private static void RewriteObjectId(List<Tok> t, int i)
            {
                int iClose = Close(t, i + 1);
                List<List<Tok>> oArgs = SplitArgs(t, i + 2, iClose);
                // Only a single string-literal argument is rewritten, and a second argument such
                // as 'U' is dropped.
                if (oArgs[0].Count != 1 || oArgs[0][0].eKind != Kind.Str) return;
                string sName = Unquote(oArgs[0][0].sText);
                int iHash = sName.IndexOf('#');
                // Any '#' marks a temporary table and produces the name that Tokenize gives it:
                // 'tempdb..#x' and '#x' both become 'pg_temp.tmp_x'. 'dbo.T' becomes 'T', and
                // other names stay as they are.
                if (iHash >= 0) sName = "pg_temp.tmp_" + sName.Substring(iHash).TrimStart('#');
                else if (sName.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) sName = sName.Substring(4);
                string sWs = t[i].sWs;
                t.RemoveRange(i, iClose - i + 1);
                // to_regclass returns NULL for a relation that does not exist, so a test such as
                // OBJECT_ID(..) IS NULL keeps its meaning.
                t.InsertRange(i, new[] { new Tok(Kind.Word, "to_regclass", sWs), new Tok(Kind.LParen, "(", ""), new Tok(Kind.Str, Quote(sName), ""), new Tok(Kind.RParen, ")", "") });
            }

            /// <summary>
            /// Select list of the SELECT at t[i]: TOP n -> LIMIT n at the end of the same query level, and
            /// "alias = expr" items -> "expr AS alias".
            /// </summary>
            private static void RewriteSelectList(List<Tok> t, int i)
            {
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                if (j < t.Count && t[j].Is("TOP"))
                {
                    int iEndTop = j + 1;
                    List<Tok> oCount;
                    // TOP (expr) keeps its parentheses as the count; otherwise the single token
                    // after TOP is the count. PERCENT is dropped and the count is used as a row
                    // count.
                    if (iEndTop < t.Count && t[iEndTop].eKind == Kind.LParen)
                    {
                        int iClose = Close(t, iEndTop);
                        oCount = t.GetRange(iEndTop, iClose - iEndTop + 1);
                        iEndTop = iClose + 1;
                    }
                    else oCount = t.GetRange(iEndTop++, 1);
                    if (iEndTop < t.Count && t[iEndTop].Is("PERCENT")) iEndTop++;
                    // Removes TOP, the count and any PERCENT, while the next token keeps its own
                    // white space, so SELECT TOP 5 a becomes SELECT a.
                    t.RemoveRange(j, iEndTop - j);
                    // end of this query level: the ')' that closes the enclosing parenthesis, or the end
                    int iDepth = 0, iEnd = t.Count;
                    // Walks from the select list to the first ')' that closes more than the walk
                    // opened, which ends a subquery; at top level the end of the statement is used
                    // instead.
                    for (int k = j; k < t.Count; k++)
                    {
                        if (t[k].eKind == Kind.LParen) iDepth++;
                        else if (t[k].eKind == Kind.RParen && --iDepth < 0) { iEnd = k; break; }
                    }
                    // Example: SELECT TOP 5 a FROM t ORDER BY a becomes SELECT a FROM t ORDER BY a
                    // LIMIT 5, and (SELECT TOP 1 x FROM y) becomes (SELECT x FROM y LIMIT 1).
                    t.Insert(iEnd, new Tok(Kind.Word, "LIMIT"));
                    t.InsertRange(iEnd + 1, oCount.Select(o => new Tok(o.eKind, o.sText, o == oCount[0] ? " " : o.sWs)));
                }
                // "alias = expr" items of this select list
                int iItem = j, iLevel = 0;
                // k runs up to and including Count so the last item is closed at the end of the
                // list; t[k] is read only while k is below Count.
                for (int k = j; k <= t.Count; k++)
                {
                    bool bEnd = k == t.Count;
                    if (!bEnd)
                    {
                        // Inside parentheses nothing ends an item, and an unmatched ')' ends the
                        // select list of a subquery.
                        if (t[k].eKind == Kind.LParen) { iLevel++; continue; }
                        if (t[k].eKind == Kind.RParen) { if (--iLevel < 0) bEnd = true; else continue; }
                        else if (iLevel > 0) continue;
                        else if (t[k].Is("FROM") || t[k].Is("INTO") || t[k].Is("WHERE") || t[k].Is("UNION") || t[k].Is("GROUP") || t[k].Is("ORDER")) bEnd = true;
                    }
                    if (bEnd || t[k].eKind == Kind.Comma)
                    {
                        // An item of at least three tokens that begins with a word and '=' is an
                        // alias assignment: SELECT Total = a + b, c FROM t becomes SELECT a + b AS
                        // Total, c FROM t.
                        if (k - iItem > 2 && t[iItem].eKind == Kind.Word && t[iItem + 1].IsOp("="))
                        {
                            Tok oAlias = t[iItem];
                            t.RemoveRange(iItem, 2);
                            // After the alias and '=' are removed, k again points at the comma or
                            // end token; AS and the alias go in front of it, and k += 2 brings k
                            // back to that same token.
                            k -= 2;
                            t[iItem].sWs = oAlias.sWs;
                            t.Insert(k, new Tok(Kind.Word, "AS"));
                            t.Insert(k + 1, new Tok(Kind.Word, oAlias.sText));
                            k += 2;
                        }
                        if (bEnd) break;
                        iItem = k + 1;
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
