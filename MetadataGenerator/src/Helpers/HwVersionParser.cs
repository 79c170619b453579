/*
 * Converts between hardware version text and lists of family/modification pairs. TryParse splits
 * the text on commas and has ParseSinglePart read each "family:mod" entry, where mod is a positive
 * integer or a bracketed range that ParseMultiHwMods expands into one entry per modification.
 * Merge goes the other way: it groups entries by family and has MergeSingleFamily write each
 * family into one shared builder, collapsing consecutive modifications back into ranges.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Configurator.Shared.Web.Extensions;

namespace MetadataGenerator.Helpers;

public static class HwVersionParser
{
    /// <summary>
    /// Entries that fail to parse are dropped silently, since ParseSinglePart's result is ignored;
    /// the call succeeds when at least one entry was read, and otherwise the out list stays null.
    /// </summary>
    public static bool TryParse(string hwVersionString, [NotNullWhen(true)] out List<HwVersionStruct>? hwVersions)
    {
        hwVersions = null;
        if (string.IsNullOrEmpty(hwVersionString))
            return false;
        
        var parts = hwVersionString.Split(',', StringSplitOptions.RemoveEmptyEntries);
        var result = new List<HwVersionStruct>();
        parts.ApplyForAll(part => ParseSinglePart(part, result));
        if (result.Count > 0)
        {
            hwVersions = result;
            return true;
        }

        return false;
    }

    public static bool ParseSinglePart(string hwVersionPartString, [NotNull] List<HwVersionStruct>? hwVersions)
    {
        if (string.IsNullOrEmpty(hwVersionPartString))
            return false;

        // Only the whole part is trimmed; RemoveEmptyEntries leaves both halves non-empty, so the
        // index checks below stay in range.
        var subParts = hwVersionPartString.Trim().Split(':', StringSplitOptions.RemoveEmptyEntries);
        if (subParts.Length != 2)
            return false;

        var family = subParts[0];
        // A family must start with an uppercase ASCII letter and end with an ASCII digit: "A1"
        // passes, "a1" and "AB" fail.
        if (!char.IsAsciiLetterUpper(family[0]) || !char.IsAsciiDigit(family[^1]))
            return false;

        var hwModificationSpan = subParts[1].AsSpan();
        if (hwModificationSpan[0] == '[')
            return ParseMultiHwMods(hwVersions, subParts[1], family);
        
        if (int.TryParse(hwModificationSpan, out var hwModification))
        {
            // Zero and negative modifications are rejected. Entries are appended to the caller's
            // list, so earlier parts are kept.
            if (hwModification <= 0)
                return false;
            
            hwVersions.Add(new HwVersionStruct(family, hwModification));
            return true;
        }

        return false;
    }

    public static string Merge([NotNull] IEnumerable<HwVersionStruct> versions)
    {
        if (!versions.Any())
            return string.Empty;
        
        var sb = new StringBuilder();

        // Ordering the groups fixes the output order across families, and all groups write into
        // the same builder.
        var groupedVersions = versions.GroupBy(v => v.Family).OrderBy(grp => grp.Key);
        foreach (var group in groupedVersions)
            MergeSingleFamily(sb, group);

        return sb.ToString();
    }

    /// <summary>
    /// For "[2-5]" the split on '-' gives "[2" and "5]"; stripping the brackets yields 2 and 5, and
    /// modifications 2 through 5 are added. "[3-3]" is allowed; a reversed range or one with more
    /// than one dash adds nothing.
    /// </summary>
    private static bool ParseMultiHwMods(List<HwVersionStruct> hwVersions, string hwMods, string family)
    {
        if (hwMods[^1] is not ']')
            return false;

        var rangeParts = hwMods.Split('-');
        if (rangeParts.Length != 2)
            return false;

        if (!int.TryParse(rangeParts[0][1..], out var version1))
            return false;

        if (!int.TryParse(rangeParts[1][..^1], out var version2))
            return false;

        if (version1 <= 0 || version2 < version1)
            return false;
        
        for (var modVersion = version1; modVersion <= version2; modVersion++)
            hwVersions.Add(new HwVersionStruct(family, modVersion));
        
        return true;
    }
    
    private static void MergeSingleFamily([NotNull] StringBuilder sb, [NotNull] IEnumerable<HwVersionStruct> versions)
    {
        // Sort by HW mod for better order by family
        var hwModsSorted = versions.OrderBy(v => v.HwModification).ToArray();
        if (hwModsSorted.Length == 0)
            return;
        
        // A lone modification is written in the struct's own text form.
        if (hwModsSorted.Length == 1)
        {
            AppendComma().Append(hwModsSorted[0]);
            return;
        }
        
        var family = hwModsSorted[0].Family;
        // minHwMod and maxHwMod bound the open run of consecutive modifications, with -1 meaning
        // none is open; currentVersion keeps the run's first entry for the single-item form.
        var minHwMod = -1;
        var maxHwMod = -1;
        var currentVersion = default(HwVersionStruct);
        foreach (var hwVersion in hwModsSorted)
        {
            if (minHwMod == -1)
            {
                currentVersion = hwVersion;
                minHwMod = maxHwMod = currentVersion.HwModification;
                continue;
            }
            
            // Sorting puts duplicates side by side, so repeats of the run's end are skipped. For
            // 1, 2, 2, 3, 5 the run grows to 1-3, then 5 breaks it, "[1-3]" is written and a new
            // run starts at 5, which the final flush writes as a single entry.
            if (hwVersion.HwModification == maxHwMod)
                continue;
            
            if (hwVersion.HwModification == maxHwMod + 1)
            {
                maxHwMod = hwVersion.HwModification;
                continue;
            }

            EnqueueMultiMod();
            currentVersion = hwVersion;
            minHwMod = maxHwMod = currentVersion.HwModification;
        }
        // Flushes the last run, which the loop itself never writes.
        EnqueueMultiMod();

        // A comma goes before an entry only when the builder already holds text, so earlier
        // families are separated too.
        StringBuilder AppendComma() => sb.Length > 0 ? sb.Append(',') : sb;
        void EnqueueMultiMod()
        {
            if (minHwMod == -1)
                return;
            
            if (minHwMod == maxHwMod)
                AppendComma().Append(currentVersion);
            else
                AppendComma().Append(family).Append(":[").Append(minHwMod).Append('-').Append(maxHwMod).Append(']');

            minHwMod = maxHwMod = -1;
        }
    }
}
