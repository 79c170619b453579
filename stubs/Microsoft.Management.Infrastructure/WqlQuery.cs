// Stand-in for the Microsoft.Management.Infrastructure package (WMI/CIM) on non-Windows builds: the
// part of WQL that the port discovery sends. Strings are in single quotes with backslash escapes;
// '=' and LIKE compare without regard to case; LIKE knows %, _ and [set] / [^set].
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Management.Infrastructure;

internal sealed partial class WqlQuery
{
    private readonly List<(string Property, Func<string, bool> Test)> _conditions = [];
    private List<string>? _selected;

    private WqlQuery(string className) => ClassName = className;

    public string ClassName { get; }

    public static WqlQuery Parse(string text)
    {
        var tokens = Tokens().Matches(text).Select(m => m.Value).ToList();
        // WMI also takes OR, NOT, parentheses and <, > or <>; here these throw InvalidQuery.
        if (tokens.Any(t => t.Length == 1 && !char.IsLetterOrDigit(t[0]) && !"*,=_".Contains(t[0])))
            throw Invalid(text);

        var position = 0;
        string Next() => position < tokens.Count ? tokens[position++] : throw Invalid(text);
        bool IsKeyword(string token, string keyword) => string.Equals(token, keyword, StringComparison.OrdinalIgnoreCase);

        if (!IsKeyword(Next(), "SELECT")) throw Invalid(text);
        List<string> selected = [];
        for (var token = Next(); !IsKeyword(token, "FROM"); token = Next())
        {
            if (token != ",") selected.Add(token);
        }

        var query = new WqlQuery(Next()) { _selected = selected is ["*"] ? null : selected };
        if (position == tokens.Count) return query;
        if (!IsKeyword(Next(), "WHERE")) throw Invalid(text);
        while (true)
        {
            var property = Next();
            var comparison = Next();
            var value = Next();
            // Only quoted strings are taken; a number, boolean or NULL, which WMI compares, throws
            // here.
            if (!value.StartsWith('\'')) throw Invalid(text);
            value = Regex.Replace(value[1..^1], @"\\(.)", "$1");
            Func<string, bool> test = comparison == "=" ? v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase)
                : IsKeyword(comparison, "LIKE") ? LikeToRegex(value).IsMatch
                : throw Invalid(text);
            query._conditions.Add((property, test));
            if (position == tokens.Count) return query;
            if (!IsKeyword(Next(), "AND")) throw Invalid(text);
        }
    }

    public bool Matches(IReadOnlyDictionary<string, object?> properties) => _conditions.All(condition =>
        properties.TryGetValue(condition.Property, out var value)
            ? value is string text && condition.Test(text)
            : throw new CimException(NativeErrorCode.InvalidQuery, $"Property {condition.Property} is not known"));

    public CimInstance Select(Dictionary<string, object?> properties) =>
        new(properties.Where(p => _selected is null || _selected.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
            .ToDictionary(p => p.Key, p => new CimProperty(p.Key, p.Value), StringComparer.OrdinalIgnoreCase));

    private static Regex LikeToRegex(string pattern)
    {
        var regex = new StringBuilder("^");
        for (var i = 0; i < pattern.Length; i++)
        {
            var end = pattern[i] == '[' ? pattern.IndexOf(']', i + 1) : -1;
            if (end > i)
            {
                var set = pattern[(i + 1)..end];
                regex.Append('[').Append(set.StartsWith('^') ? "^" + Escape(set[1..]) : Escape(set)).Append(']');
                i = end;
                continue;
            }

            regex.Append(pattern[i] switch { '%' => ".*", '_' => ".", var c => Regex.Escape(c.ToString()) });
        }

        return new Regex(regex.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);

        static string Escape(string set) => set.Replace(@"\", @"\\").Replace("[", @"\[").Replace("^", @"\^");
    }

    private static CimException Invalid(string text) => new(NativeErrorCode.InvalidQuery, $"Invalid query: {text}");

    [GeneratedRegex(@"'(?:\\.|[^'\\])*'|\w+|\S")]
    private static partial Regex Tokens();
}
