// Stand-in for the filter engine of Outlook's Items.Restrict/Find and Redemption's RDOItems.Restrict/Find,
// written for running the Rentarel ZALDAZO add-in here; not the real library. It evaluates the Jet and DASL
// filter forms: [Field] or Field or "dasl-name" compared with = <> < > <= >= like ci_startswith
// ci_phrasematch, IS [NOT] NULL, joined by and / or / not and parentheses; an "@SQL=" prefix is accepted.
// Outlook's own filters are stricter: a Jet filter names a property only as [Field], a DASL filter
// ("@SQL=" prefix) only as "name". Dates are compared in local time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OutlookStandIn
{
    public static class ItemFilter
    {
        enum K { Name, Literal, Op, Word, LParen, RParen, End }
        struct Tok { public K Kind; public string Text; public override string ToString() => Kind + ":" + Text; }

        /// <summary>Compiles a filter (outlook: in Outlook's stricter form); throws COMException (invalid parameter) when it cannot be parsed.</summary>
        public static Func<MailItemData, bool> Parse(string filter, bool outlook = false)
        {
            string f = (filter ?? "").Trim();
            bool sql = f.StartsWith("@SQL=", StringComparison.OrdinalIgnoreCase);
            if (sql) f = f.Substring(5);
            var toks = Lex(f, filter, outlook ? (sql ? '"' : '[') : '\0');
            int pos = 0;
            var e = Or(toks, ref pos, filter);
            if (toks[pos].Kind != K.End) throw Bad(filter, "unexpected '" + toks[pos].Text + "'");
            return e;
        }

        public static List<MailItemData> Apply(IEnumerable<MailItemData> items, string filter, bool outlook = false)
        {
            var p = Parse(filter, outlook);
            return items.Where(p).ToList();
        }

        static Exception Bad(string filter, string why) => MapiError.Make(MapiError.InvalidParameter, "Cannot parse condition \"" + filter + "\": " + why + ".");

        /// <summary>nameQuote: when not '\0', the only quote that makes a property name; other names and plain words then lex as values.</summary>
        static List<Tok> Lex(string s, string filter, char nameQuote)
        {
            var r = new List<Tok>();
            int i = 0;
            while (true)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                if (i >= s.Length) { r.Add(new Tok { Kind = K.End, Text = "" }); return r; }
                char c = s[i];
                if (c == '(') { r.Add(new Tok { Kind = K.LParen, Text = "(" }); i++; }
                else if (c == ')') { r.Add(new Tok { Kind = K.RParen, Text = ")" }); i++; }
                else if (c == '"' || c == '[')
                {
                    char close = c == '"' ? '"' : ']';
                    int end = s.IndexOf(close, i + 1);
                    if (end < 0) throw Bad(filter, "unclosed " + c);
                    r.Add(new Tok { Kind = nameQuote == '\0' || c == nameQuote ? K.Name : K.Literal, Text = s.Substring(i + 1, end - i - 1) }); i = end + 1;
                }
                else if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= s.Length) throw Bad(filter, "unclosed '");
                        if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok { Kind = K.Literal, Text = sb.ToString() });
                }
                else if (c == '=' || c == '<' || c == '>')
                {
                    string op = c.ToString(); i++;
                    if (i < s.Length && (s[i] == '=' || (c == '<' && s[i] == '>'))) op += s[i++];
                    r.Add(new Tok { Kind = K.Op, Text = op });
                }
                else
                {
                    int st = i;
                    while (i < s.Length && !char.IsWhiteSpace(s[i]) && "()=<>'\"".IndexOf(s[i]) < 0) i++;
                    string w = s.Substring(st, i - st);
                    bool keyword = Keywords.Contains(w.ToLowerInvariant());
                    r.Add(new Tok { Kind = nameQuote == '\0' || keyword ? K.Word : K.Literal, Text = w });
                }
            }
        }

        static readonly string[] Keywords = { "and", "or", "not", "is", "null", "like", "ci_startswith", "ci_phrasematch" };

        static bool IsWord(Tok t, string w) => t.Kind == K.Word && t.Text.Equals(w, StringComparison.OrdinalIgnoreCase);

        static Func<MailItemData, bool> Or(List<Tok> t, ref int p, string f)
        {
            var l = And(t, ref p, f);
            while (IsWord(t[p], "or")) { p++; var a = l; var b = And(t, ref p, f); l = x => a(x) || b(x); }
            return l;
        }

        static Func<MailItemData, bool> And(List<Tok> t, ref int p, string f)
        {
            var l = Unary(t, ref p, f);
            while (IsWord(t[p], "and")) { p++; var a = l; var b = Unary(t, ref p, f); l = x => a(x) && b(x); }
            return l;
        }

        static Func<MailItemData, bool> Unary(List<Tok> t, ref int p, string f)
        {
            if (IsWord(t[p], "not")) { p++; var e = Unary(t, ref p, f); return x => !e(x); }
            if (t[p].Kind == K.LParen)
            {
                p++;
                var e = Or(t, ref p, f);
                if (t[p].Kind != K.RParen) throw Bad(f, "missing )");
                p++;
                return e;
            }
            return Condition(t, ref p, f);
        }

        static Func<MailItemData, bool> Condition(List<Tok> t, ref int p, string f)
        {
            var nt = t[p];
            if (nt.Kind != K.Name && nt.Kind != K.Word) throw Bad(f, "a property name was expected at '" + nt.Text + "'");
            string name = nt.Text.Trim();
            p++;
            // A "urn:" name goes to GetProperty, which reads only proptag and public-string names.
            // So a namespace name that Outlook accepts in DASL filters, such as
            // urn:schemas:httpmail:subject, reads as null here unless it was set under that exact
            // name, and it then matches only IS NULL.
            bool dasl = name.IndexOf("://", StringComparison.Ordinal) > 0 || name.StartsWith("urn:", StringComparison.OrdinalIgnoreCase);
            Func<MailItemData, object> get = dasl ? (Func<MailItemData, object>)(x => x.GetProperty(name)) : x => x.GetField(name);

            if (IsWord(t[p], "is"))
            {
                p++;
                bool not = false;
                if (IsWord(t[p], "not")) { not = true; p++; }
                if (!IsWord(t[p], "null")) throw Bad(f, "NULL was expected after IS");
                p++;
                return x => IsNull(get(x)) != not;
            }
            // LIKE, ci_startswith and ci_phrasematch are accepted in any filter, even with outlook
            // set and no "@SQL=" prefix. Outlook accepts these three operators only in DASL
            // filters.
            string op;
            if (t[p].Kind == K.Op) op = t[p].Text;
            else if (IsWord(t[p], "like") || IsWord(t[p], "ci_startswith") || IsWord(t[p], "ci_phrasematch")) op = t[p].Text.ToLowerInvariant();
            else throw Bad(f, "an operator was expected after " + name);
            p++;
            var lt = t[p];
            if (lt.Kind != K.Literal && lt.Kind != K.Word) throw Bad(f, "a value was expected after " + op);
            p++;
            string lit = lt.Text;
            return x => Compare(get(x), op, lit);
        }

        static bool IsNull(object v) => v == null || (v is DateTime d && d == Mailbox.NoDate);

        static bool Compare(object v, string op, string lit)
        {
            if (IsNull(v)) return false;
            var inv = CultureInfo.InvariantCulture;
            if (op == "like" || op == "ci_startswith" || op == "ci_phrasematch")
            {
                string s = Text(v);
                if (op == "ci_startswith") return s.StartsWith(lit, StringComparison.OrdinalIgnoreCase);
                if (op == "ci_phrasematch") return Regex.IsMatch(s, @"\b" + Regex.Escape(lit) + @"\b", RegexOptions.IgnoreCase);
                string rx = "^" + string.Join(".*", lit.Split('%').Select(Regex.Escape)) + "$";
                return Regex.IsMatch(s, rx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int c;
            if (v is DateTime dv)
            {
                // Both filter forms read the literal as local time. Outlook does this for Jet
                // filters, but it reads the date-times in a DASL filter as UTC.
                if (!DateTime.TryParse(lit, inv, DateTimeStyles.AssumeLocal | DateTimeStyles.AllowWhiteSpaces, out var dl)
                    && !DateTime.TryParse(lit, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AllowWhiteSpaces, out dl))
                    return false;
                c = dv.CompareTo(dl);
            }
            else if (v is bool || v is int || v is long || v is double || v is float || v is decimal)
            {
                double dvn = Convert.ToDouble(v, inv), dln;
                if (lit.Equals("true", StringComparison.OrdinalIgnoreCase)) dln = 1;
                else if (lit.Equals("false", StringComparison.OrdinalIgnoreCase)) dln = 0;
                else if (!double.TryParse(lit, NumberStyles.Float, inv, out dln)) return false;
                if (v is bool && dln != 0) dln = 1;
                c = dvn.CompareTo(dln);
            }
            else c = string.Compare(Text(v), lit, StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                case ">=": return c >= 0;
                default: return false;
            }
        }

        static string Text(object v) => v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
