/*
 * Builds the warning lines shown after a list import. A blank-line message is added when any empty
 * lines were counted. A duplicates message is added when there are duplicates: it gives the total
 * count of repeated lines and lists up to maxDuplicatesToShow entries as "key (count)", in
 * dictionary enumeration order.
 */
using Configurator.StaticResources;

namespace Configurator.Configuration.Csv.ListFileFormatters;

internal static class BackendResultExtensions
{
    public static List<string> CreateWarningMessage(int emptyLineCount, Dictionary<string, int> duplicates, int maxDuplicatesToShow)
    {
        var result = new List<string>();

        if (emptyLineCount > 0)
        {
            result.Add(string.Format(Resources.EmptyLinesFoundFmt, emptyLineCount));
        }

        if (duplicates.Count == 0)
        {
            return result;
        }

        var separator = ", ";
        var displayedDuplicates =
            string.Join(separator, (duplicates.Count <= maxDuplicatesToShow
                ? duplicates
                : duplicates.Take(maxDuplicatesToShow)).Select(duplicate => $"{duplicate.Key} ({duplicate.Value})"));

        // The message ends with "..." only when entries were cut. For example, 5 duplicate keys
        // with a limit of 3 shows three entries followed by "...".
        var endingString = duplicates.Count > maxDuplicatesToShow ? "..." : ".";

        result.Add(
            string.Format(Resources.DuplicatesFoundFmt, duplicates.Sum(duplicate => duplicate.Value), displayedDuplicates) + endingString);

        return result;
    }
}
