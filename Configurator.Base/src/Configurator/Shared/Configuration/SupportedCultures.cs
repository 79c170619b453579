using System.Globalization;

namespace Configurator.Shared.Configuration;

public class SupportedCultures
{
    /// <summary>
    /// Starts as an empty sequence rather than null.
    /// </summary>
    public IEnumerable<CultureInfo> Cultures { get; set; } = [];
}
