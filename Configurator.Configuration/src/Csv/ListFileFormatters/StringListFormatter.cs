/*
 * Turns uploaded list files into validated, de-duplicated lines, or into an error or warning
 * result. SingleFormatListFormatter checks each line against one regex and counts blank and
 * repeated lines. It rejects the file when there are too many lines or any invalid line, then
 * sorts the rest so that lines containing configured wildcard substrings come first.
 * MultiFormatListFormatter reads the stream once and routes each line to the first per-data-type
 * formatter whose regex matches. It then runs that formatter's Format over its group and
 * concatenates the groups in data type order, merging their warnings with its own duplicate
 * report. Uniqueness is checked case-insensitively at both levels.
 */
using System.IO;
using System.Text.RegularExpressions;
using Configurator.LayoutModels;
using Configurator.Shared.Web.Results;
using Configurator.StaticResources;
using StringComparer = System.StringComparer;

namespace Configurator.Configuration.Csv.ListFileFormatters;

/// <summary>
/// Useful for cases where we capture different formats in the same file for the same thing, such as 2101202601000 and 2101202601 2021048343485 and 1234
/// </summary>
internal class MultiFormatListFormatter : IListFormatter
{
    /// <summary>
    /// Reading stops once this many distinct invalid lines have been collected; the value is also
    /// passed to the warning builder along with the duplicate counts.
    /// </summary>
    private const int MaxFailedItemCount = 5;

    private readonly SingleFormatListFormatter[] _listFormatters;
    /// <summary>
    /// This default cap is replaced by the transfer's MaxItemCount when that is positive.
    /// </summary>
    private readonly int _maxLineCount = 10000;

    private string SuccessTitle { get; } = Resources.FileSuccessfullyFormatted;
    private string FailureTitle { get; } = Resources.FailedToFormatFile;

    public MultiFormatListFormatter(TypedFileTransfer fileTransfer)
    {
        if (fileTransfer.DataTypes == null || fileTransfer.DataTypes.Count == 0)
            throw new ArgumentException($"TypedFileTransfer {fileTransfer.FileType} must have at least one DataType defined", nameof(fileTransfer));

        if (fileTransfer.MaxItemCount > 0)
            _maxLineCount = fileTransfer.MaxItemCount;

        // The order of DataTypes sets routing priority: a line matching several regexes goes only
        // to the earliest formatter.
        _listFormatters = new SingleFormatListFormatter[fileTransfer.DataTypes.Count];
        for (var i = 0; i < fileTransfer.DataTypes.Count; i++)
            _listFormatters[i] = new SingleFormatListFormatter(fileTransfer.DataTypes[i]);
    }

    /// <summary>
    /// Checks run in a fixed order: empty stream, then the overall line cap, then invalid values,
    /// then each group's own checks. For example, with a cap of 10000, reading stops at the 10001st
    /// distinct valid line and an error is returned.
    /// </summary>
    public BackendResult<string[]> Format(Stream inputStream)
    {
        // Reading Length requires a stream that can report it.
        if (inputStream.Length == 0)
            return BackendResult<string[]>.CreateError(null, FailureTitle, Resources.FileIsEmpty);

        HashSet<string> invalidValues = new(StringComparer.InvariantCultureIgnoreCase);
        Dictionary<string, int> duplicates = [];
        var formatterLines = ReadFile(inputStream, invalidValues, duplicates, out var lineCountFormatted, out var lineCountEmpty);

        if (lineCountFormatted > _maxLineCount)
            return BackendResult<string[]>.CreateError(null, FailureTitle, string.Format(Resources.FileExceedsLimitIdsFmt, $"{_maxLineCount:N0}"));
        if (invalidValues.Count > 0)
            return BackendResult<string[]>.CreateError(null, FailureTitle, Resources.InvalidValuesFound + ": [" + string.Join(", ", invalidValues) + ']');

        List<string> warningMessages = [];
        List<string> result = [];

        foreach (var (formatter, lines) in formatterLines)
        {
            // Empty groups are skipped whenever another group has lines, because an empty call
            // would return the inner "no lines" error. If every group is empty, for example in a
            // file of blank lines only, the first group's error is returned.
            if (lines.Count == 0 && formatterLines.Any(f => f.Values.Count > 0))
                continue;

            // Each inner formatter applies its own cap and sort to its group only, and an error
            // from any group aborts the whole file.
            var formatResult = formatter.Format(lines);
            if (formatResult.IsError)
                return formatResult;

            result.AddRange(formatResult.Result);
            if (formatResult.Warning != null)
                warningMessages.AddRange(formatResult.Warning.Paragraphs);
        }

        if (duplicates.Count == 0)
            return new BackendResult<string[]>(result.ToArray());
        // The blank-line count and duplicate counts are added after any warnings collected from
        // the groups.
        warningMessages.AddRange(BackendResultExtensions.CreateWarningMessage(lineCountEmpty, duplicates, MaxFailedItemCount));
        return BackendResult<string[]>.CreateWarning(result.ToArray(), SuccessTitle, warningMessages.ToArray());
    }

    /// <summary>
    /// Pairs a formatter with the lines routed to it; ReadFile fills Values.
    /// </summary>
    record FormatterLines(SingleFormatListFormatter Formatter, List<string> Values);

    private FormatterLines[] ReadFile(Stream inputStream, HashSet<string> invalidValues, Dictionary<string, int> duplicates, out int validLineCount, out int emptyLineCount)
    {
        validLineCount = 0;
        emptyLineCount = 0;

        using StreamReader sr = new(inputStream);
        HashSet<string> uniqueLines = new(StringComparer.InvariantCultureIgnoreCase);

        var formatterLines = _listFormatters
            .Select(formatter => new FormatterLines(formatter, []))
            .ToArray();

        while (true)
        {
            var lineRaw = sr.ReadLine();
            // Because the cap is checked before each line, the valid count ends at most one past
            // the cap, which is enough for Format to report the overflow without reading the rest
            // of the file.
            if (lineRaw == null || validLineCount > _maxLineCount || invalidValues.Count >= MaxFailedItemCount)
                break;

            // Only trailing whitespace is trimmed, so leading spaces stay part of the value and
            // must pass the regex.
            var line = lineRaw.TrimEnd();
            if (string.IsNullOrEmpty(line))
                emptyLineCount++;
            else if (uniqueLines.Contains(line))
            {
                // The first repeat records 2, counting the original and this copy, and each later
                // repeat adds one; for example, three identical "A1" lines give a count of 3. This
                // dictionary keys by exact text.
                if (!duplicates.TryAdd(line, 2))
                    duplicates[line]++;
            }
            else if (!AddLineIfSupported(formatterLines, line))
                invalidValues.Add(line);
            else
            {
                uniqueLines.Add(line);
                validLineCount++;
            }
        }

        return formatterLines;
    }

    /// <summary>
    /// Formatters are tried in array order, and the line goes only to the first that matches.
    /// </summary>
    private static bool AddLineIfSupported(FormatterLines[] formatterLines, string line)
    {
        foreach (var formatterValue in formatterLines)
        {
            var formatter = formatterValue.Formatter;
            if (formatter.CanFormat(line))
            {
                formatterValue.Values.Add(line);
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// Contains logic for formatting csv list files, rejects invalid lines and removes duplicate lines
/// </summary>
internal class SingleFormatListFormatter : IListFormatter
{
    private const int MaxFailedItemCount = 5;

    /// <summary>
    /// Being virtual, these titles can be overridden by subclasses.
    /// </summary>
    protected virtual string SuccessTitle { get; } = Resources.FileSuccessfullyFormatted;
    protected virtual string FailureTitle { get; } = Resources.FailedToFormatFile;

    private readonly Regex _lineValidationRegex;
    private readonly WildcardComparer _wildcardComparer;
    private readonly int _maxLineCount = 10000;

    /// <summary>
    /// Without wildcards, the comparer sorts plainly, case-insensitively.
    /// </summary>
    public SingleFormatListFormatter(Regex lineValidationRegex, int maxLineCount)
    {
        _lineValidationRegex = lineValidationRegex;
        if (maxLineCount > 0)
            _maxLineCount = maxLineCount;
        _wildcardComparer = new WildcardComparer();
    }
    public SingleFormatListFormatter(TypedFileTransfer fileTransfer)
    {
        // Throws when Validate is null or empty, so every formatter has a regex.
        ArgumentException.ThrowIfNullOrEmpty(fileTransfer.Validate);
        _lineValidationRegex = new Regex(fileTransfer.Validate);
        if (fileTransfer.MaxItemCount > 0)
            _maxLineCount = fileTransfer.MaxItemCount;
        _wildcardComparer = CreateWildcardComparer(fileTransfer.Wildcards);
    }
    public SingleFormatListFormatter(FileDataType dataType)
    {
        ArgumentException.ThrowIfNullOrEmpty(dataType.Validate);
        _lineValidationRegex = new Regex(dataType.Validate);
        if (dataType.MaxItemCount > 0)
            _maxLineCount = dataType.MaxItemCount;
        _wildcardComparer = CreateWildcardComparer(dataType.Wildcards);
    }

    /// <summary>
    /// Disposing the reader also closes inputStream; ReadLines is lazy, but Format consumes it
    /// before returning, so disposal at method exit comes after reading.
    /// </summary>
    public BackendResult<string[]> Format(Stream inputStream)
    {
        if (inputStream.Length == 0)
            return BackendResult<string[]>.CreateError(null, FailureTitle, Resources.FileIsEmpty);
        using StreamReader sr = new(inputStream);
        return Format(ReadLines(sr));
    }

    /// <summary>
    /// For example, lines "B", "a", "a" succeed with a warning holding ["a", "B"]. A file of blank
    /// lines only gives an error with an empty array, because a duplicate can only follow a valid
    /// line. Blank lines alone, with valid lines and no duplicates, produce a plain success.
    /// </summary>
    public BackendResult<string[]> Format(IEnumerable<string> lines)
    {
        HashSet<string> invalidValues = new(StringComparer.InvariantCultureIgnoreCase);
        Dictionary<string, int> duplicates = [];
        var result = ReadFile(lines, invalidValues, duplicates, out var lineCountFormatted, out var lineCountEmpty);

        if (lineCountFormatted > _maxLineCount)
            return BackendResult<string[]>.CreateError(null, FailureTitle, string.Format(Resources.FileExceedsLimitIdsFmt, $"{_maxLineCount:N0}"));
        if (invalidValues.Count > 0)
            return BackendResult<string[]>.CreateError(null, FailureTitle, Resources.InvalidValuesFound + ": [" + string.Join(", ", invalidValues) + ']');

        var formattedLines = result.OrderBy(line => line, _wildcardComparer).ToArray();
        if (duplicates.Count == 0 && formattedLines.Length != 0)
            return new BackendResult<string[]>(formattedLines);

        var warningMessages = BackendResultExtensions.CreateWarningMessage(lineCountEmpty, duplicates, MaxFailedItemCount);
        if (formattedLines.Length != 0)
            return BackendResult<string[]>.CreateWarning(formattedLines, SuccessTitle, warningMessages.ToArray());

        return BackendResult<string[]>.CreateError(formattedLines, FailureTitle, warningMessages.ToArray());
    }

    public bool CanFormat(string line)
    {
        return _lineValidationRegex.IsMatch(line);
    }

    /// <summary>
    /// Yields lines one at a time until ReadLine reports end of stream.
    /// </summary>
    private static IEnumerable<string> ReadLines(StreamReader reader)
    {
        while (true)
        {
            var lineRaw = reader.ReadLine();
            if (lineRaw == null)
                break;
            yield return lineRaw;
        }
    }

    /// <summary>
    /// The returned set has no meaningful order, so Format sorts it afterwards.
    /// </summary>
    private HashSet<string> ReadFile(IEnumerable<string> lines, HashSet<string> invalidValues, Dictionary<string, int> duplicates, out int validLineCount, out int emptyLineCount)
    {
        validLineCount = 0;
        emptyLineCount = 0;
        HashSet<string> uniqueLines = new(StringComparer.InvariantCultureIgnoreCase);

        foreach (var lineRaw in lines)
        {
            // This has the same early-stop rule as the multi-format reader: at most one line past
            // the cap, or MaxFailedItemCount invalid values.
            if (validLineCount > _maxLineCount || invalidValues.Count >= MaxFailedItemCount)
                break;

            var line = lineRaw.TrimEnd();
            if (string.IsNullOrEmpty(line))
                emptyLineCount++;
            else if (uniqueLines.Contains(line))
            {
                if (!duplicates.TryAdd(line, 2))
                    duplicates[line]++;
            }
            else if (!_lineValidationRegex.IsMatch(line))
                invalidValues.Add(line);
            else
            {
                uniqueLines.Add(line);
                validLineCount++;
            }
        }

        return uniqueLines;
    }

    /// <summary>
    /// Splits on commas, trims entries and drops blanks, so "*, ?,," yields ["*", "?"]; a null or
    /// blank setting yields none and plain ordering.
    /// </summary>
    private static WildcardComparer CreateWildcardComparer(string? wildcards)
    {
        string[] wildcardArray = [];
        if (!string.IsNullOrWhiteSpace(wildcards))
            wildcardArray = wildcards.Split([','], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return new WildcardComparer(wildcardArray);
    }

    private class WildcardComparer : IComparer<string>
    {
        private readonly string[] _wildcards;

        public WildcardComparer()
        {
            _wildcards = [];
        }

        public WildcardComparer(string[] wildcards)
        {
            _wildcards = wildcards;
        }

        /// <summary>
        /// Lines containing any wildcard substring, matched case-sensitively, sort before those
        /// without. Within each side, order is invariant and case-insensitive; for example, with
        /// ["*"] the lines "10", "12*", "11" sort as "12*", "10", "11". A null counts as containing
        /// no wildcard.
        /// </summary>
        public int Compare(string? first, string? second)
        {
            if (_wildcards.Length == 0 || (first == null && second == null))
                return DefaultComparer.Compare(first, second);

            var firstContainsWildcard = _wildcards.Any(w => first?.Contains(w) ?? false);
            var secondContainsWildcard = _wildcards.Any(w => second?.Contains(w) ?? false);
            if (firstContainsWildcard && secondContainsWildcard)
                return DefaultComparer.Compare(first, second);

            if (firstContainsWildcard)
                return -1;

            if (secondContainsWildcard)
                return 1;

            return DefaultComparer.Compare(first, second);
        }

        private static readonly StringComparer DefaultComparer = StringComparer.InvariantCultureIgnoreCase;
    }
}
