/*
 * Sets up the shared single-format list formatter to accept only lines of exactly sixteen
 * hexadecimal digits, with at most 10,000 lines. It reports results under the general auth-list
 * success and failure titles.
 */
using System.Text.RegularExpressions;
using Configurator.StaticResources;

namespace Configurator.Configuration.Csv.ListFileFormatters;

internal partial class IButtonListFormatter : SingleFormatListFormatter
{
    private const int MaxLineCount = 10_000;

    [GeneratedRegex(@"^[0-9A-Fa-f]{16}$", RegexOptions.IgnoreCase)]
    private static partial Regex IButtonListRegex();

    public IButtonListFormatter() : base(IButtonListRegex(), MaxLineCount)
    {
    }

    protected override string SuccessTitle => Resources.AuthListFormattingSuccess;
    protected override string FailureTitle => Resources.AuthListFormattingFailure;
}
