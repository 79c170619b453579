/*
 * Sets up the shared single-format list formatter to accept only lines of exactly twelve
 * hexadecimal digits with no separators. It allows at most 10,000 lines and reports results under
 * the MAC-specific success and failure titles.
 */
using System.Text.RegularExpressions;
using Configurator.StaticResources;

namespace Configurator.Configuration.Csv.ListFileFormatters;

internal partial class ColonlessMacListFormatter : SingleFormatListFormatter
{
    private const int MaxLineCount = 10_000;

    [GeneratedRegex(@"^[0-9A-Fa-f]{12}$", RegexOptions.IgnoreCase)]
    private static partial Regex ColonlessMacListRegex();

    public ColonlessMacListFormatter() : base(ColonlessMacListRegex(), MaxLineCount)
    {
    }

    protected override string SuccessTitle => Resources.AuthListMacFormattingSuccess;
    protected override string FailureTitle => Resources.AuthListMacFormattingFailure;
}
