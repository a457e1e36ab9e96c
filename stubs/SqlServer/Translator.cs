// Part of the SQL Server stand-in: turns the T-SQL that WebPedidos' statements use into SQLite.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public static class Translator
{
    private enum Kind { Space, Text, Word, Number, Param, Symbol, Group }

    private sealed class Node
    {
        public Kind Kind;
        public string Value;
        public List<Node> Children;
        public override string ToString() => Kind == Kind.Group ? "(" + string.Concat(Children) + ")" : Value;
    }

    public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
    private const string Zero = "'1900-01-01 00:00:00'";

    public static string Translate(string sql)
    {
        if (Regex.IsMatch(sql, @"^\s*create\s+table", RegexOptions.IgnoreCase)) sql = TranslateTypes(sql);
        int pos = 0;
        return Emit(Parse(sql, ref pos));
    }

    // Column types: decimal(p,s) keeps its scale in the type name (and REAL affinity, so sums stay decimal); (max) goes; text columns compare without case.
    private static string TranslateTypes(string sql)
    {
        sql = Regex.Replace(sql, @"\b(decimal|numeric)\s*\(\s*(\d+)\s*,\s*(\d+)\s*\)", "real_decimal_$2_$3", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\b(n?varchar|n?char|n?text)\b(\s*\(\s*\d+\s*\))?", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
    }

    private static List<Node> Parse(string s, ref int i)
    {
        var nodes = new List<Node>();
        while (i < s.Length)
        {
            char c = s[i];
            int start = i;
            if (c == ')') { i++; return nodes; }
            if (c == '(') { i++; nodes.Add(new Node { Kind = Kind.Group, Children = Parse(s, ref i) }); continue; }
            if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; nodes.Add(new Node { Kind = Kind.Space, Value = s[start..i] }); continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var text = new StringBuilder();
                for (i++; i < s.Length; i++)
                {
                    if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') { text.Append('\''); i++; }
                    else if (s[i] == '\'') { i++; break; }
                    else text.Append(s[i]);
                }
                nodes.Add(new Node { Kind = Kind.Text, Value = text.ToString() });
                continue;
            }
            if (c == '[') { i = s.IndexOf(']', i) + 1; nodes.Add(new Node { Kind = Kind.Word, Value = "\"" + s[(start + 1)..(i - 1)] + "\"" }); continue; }
            if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
            {
                i++;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                nodes.Add(c == '@' ? new Node { Kind = Kind.Param, Value = s[start..i].ToLowerInvariant() } : new Node { Kind = Kind.Word, Value = s[start..i] });
                continue;
            }
            if (char.IsDigit(c)) { while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++; nodes.Add(new Node { Kind = Kind.Number, Value = s[start..i] }); continue; }
            i++;
            nodes.Add(new Node { Kind = Kind.Symbol, Value = c.ToString() });
        }
        return nodes;
    }

    private static string Emit(List<Node> nodes)
    {
        var parts = new List<(Node node, string text)>();
        for (int k = 0; k < nodes.Count; k++)
        {
            var n = nodes[k];
            int next = NextSolid(nodes, k + 1);
            if (n.Kind == Kind.Word && next >= 0 && nodes[next].Kind == Kind.Group)
            {
                string call = Function(n.Value.ToLowerInvariant(), Arguments(nodes[next].Children));
                if (call != null) { parts.Add((n, call)); k = next; continue; }
            }
            parts.Add((n, n.Kind switch
            {
                Kind.Text => Literal(n.Value),
                Kind.Group => "(" + Emit(n.Children) + ")",
                _ => n.Value,
            }));
        }
        return Concatenations(parts);
    }

    // T-SQL joins strings with +: a + next to a string literal (or chained to one) becomes ||.
    private static string Concatenations(List<(Node node, string text)> parts)
    {
        var solid = parts.Where(p => p.node.Kind != Kind.Space).ToList();
        var concat = new HashSet<int>();
        bool changed = true;
        while (changed)
        {
            changed = false;
            for (int k = 1; k < solid.Count - 1; k++)
            {
                if (solid[k].node.Value != "+" || concat.Contains(k)) continue;
                bool text = solid[k - 1].node.Kind == Kind.Text || solid[k + 1].node.Kind == Kind.Text
                    || concat.Contains(k - 2) || concat.Contains(k + 2);
                if (text) { concat.Add(k); changed = true; }
            }
        }
        var output = new StringBuilder();
        int index = 0;
        foreach (var p in parts)
        {
            if (p.node.Kind == Kind.Space) { output.Append(p.text); continue; }
            output.Append(concat.Contains(index) ? "||" : p.text);
            index++;
        }
        return output.ToString();
    }

    private static int NextSolid(List<Node> nodes, int k)
    {
        while (k < nodes.Count && nodes[k].Kind == Kind.Space) k++;
        return k < nodes.Count ? k : -1;
    }

    private static List<List<Node>> Arguments(List<Node> nodes)
    {
        var args = new List<List<Node>> { new() };
        foreach (var n in nodes)
        {
            if (n.Kind == Kind.Symbol && n.Value == ",") args.Add(new());
            else args[^1].Add(n);
        }
        return args;
    }

    private static string Function(string name, List<List<Node>> args)
    {
        string Arg(int k) => Emit(args[k]).Trim();
        string Date(int k) => Arg(k) == "0" ? Zero : Arg(k);
        switch (name)
        {
            // The time comes back to the second, without the milliseconds that SQL Server's
            // GETDATE keeps.
            case "getdate": return "datetime('now','localtime')";
            case "isnull": return $"ifnull({Arg(0)}, {Arg(1)})";
            case "dateadd":
                return $"strftime('%Y-%m-%d %H:%M:%S', {Date(2)}, ({Arg(1)}) || ' {Unit(Arg(0))}')";
            case "datediff":
                string a = Date(1), b = Date(2);
                // A DATEDIFF in seconds takes the day branch too, so it gives whole days where SQL
                // Server gives seconds.
                return Unit(Arg(0)) == "months"
                    ? $"((strftime('%Y',{b})-strftime('%Y',{a}))*12+strftime('%m',{b})-strftime('%m',{a}))"
                    : $"cast(julianday(date({b}))-julianday(date({a})) as integer)";
            case "convert":
                string type = string.Concat(args[0]).Trim().ToLowerInvariant();
                string style = args.Count > 2 ? Arg(2) : "";
                string value = Arg(1);
                if (type.StartsWith("datetime"))
                    return style == "112"
                        ? $"(substr({value},1,4)||'-'||substr({value},5,2)||'-'||substr({value},7,2)||' 00:00:00')"
                        : value;
                if (style == "111") return $"strftime('%Y/%m/%d', {value})";
                if (style == "112") return type.Contains("(6)") ? $"strftime('%Y%m', {value})" : $"strftime('%Y%m%d', {value})";
                // Only datetime targets and styles 111 and 112 are translated; any other CONVERT
                // returns null here and passes through as written, although SQLite has no CONVERT
                // function.
                break;
        }
        return null;
    }

    /// <summary>
    /// Any other datepart, such as yy, hh or wk, counts as days here, where SQL Server's DATEADD
    /// and DATEDIFF honour it: dateadd(yy, 1, x) adds one day.
    /// </summary>
    private static string Unit(string unit) => unit.ToLowerInvariant() switch
    {
        "mm" or "m" or "month" => "months",
        "s" or "ss" or "second" => "seconds",
        _ => "days",
    };

    // Bits written as 'True'/'False', and dates written month first ('12/31/2026'), as SQL Server (us_english) reads them.
    private static string Literal(string value)
    {
        // Every string literal reading true or false, in any case, becomes 1 or 0, even where SQL
        // Server keeps the text, as in an insert into a varchar column.
        if (value.Equals("true", StringComparison.OrdinalIgnoreCase)) return "1";
        if (value.Equals("false", StringComparison.OrdinalIgnoreCase)) return "0";
        if (DateTime.TryParseExact(value, new[] { "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            value = date.ToString(DateFormat, CultureInfo.InvariantCulture);
        return "'" + value.Replace("'", "''") + "'";
    }

    // A parameter's text that is a date (yyyy/MM/dd as the pages format it) is stored as the server stores dates.
    public static object Parameter(object value)
    {
        if (value is string s && DateTime.TryParseExact(s, new[] { "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        return value switch
        {
            bool b => b ? 1 : 0,
            decimal m => (double)m,
            _ => value,
        };
    }
}
