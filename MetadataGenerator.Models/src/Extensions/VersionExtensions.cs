namespace MetadataGenerator.Models.Extensions;

public static class VersionExtensions
{
    /// <summary>
    /// Expands a hardware version list into single versions: "AB1:[1-3],CD2:4" gives AB1:1, AB1:2,
    /// AB1:3 and CD2:4. Entries without a bracketed range are kept as written (trimmed).
    /// </summary>
    public static List<string> ExpandHwVersions(this string hwVersions)
    {
        List<string> result = [];
        foreach (var entry in (hwVersions ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var open = entry.IndexOf(":[", StringComparison.Ordinal);
            var range = open < 0 || !entry.EndsWith(']') ? null : entry[(open + 2)..^1].Split('-');
            if (range is { Length: 2 } && int.TryParse(range[0], out var first) && int.TryParse(range[1], out var last))
            {
                for (var modification = first; modification <= last; modification++)
                    result.Add($"{entry[..open]}:{modification}");
            }
            else
            {
                result.Add(entry);
            }
        }

        return result;
    }

    /// <summary>
    /// Parses a software version such as "1.2.3.4"; text that is not a version throws.
    /// </summary>
    public static Version ToVersion(this string version) => Version.Parse(version);
}
