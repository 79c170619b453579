/*
 * Generated, case-insensitive regex for six hex byte pairs, each optionally followed by a colon or
 * hyphen, captured as b1 to b6.
 */
using System.Text.RegularExpressions;

namespace Configurator.Shared;

public static partial class Utils
{
    [GeneratedRegex(@"^(?<b1>[0-9A-F]{2})[:-]?(?<b2>[0-9A-F]{2})[:-]?(?<b3>[0-9A-F]{2})[:-]?(?<b4>[0-9A-F]{2})[:-]?(?<b5>[0-9A-F]{2})[:-]?(?<b6>[0-9A-F]{2})$", RegexOptions.IgnoreCase)]
    public static partial Regex MacAddressRegex();
}
