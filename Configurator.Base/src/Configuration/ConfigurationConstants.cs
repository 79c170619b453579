using Configurator.Base.Device;

namespace Configurator.Base.Configuration;

public record CommitInfo(string Hash);

public static class ConfigurationConstants
{
    /// <summary>
    /// The one configuration a session edits.
    /// </summary>
    public const int ConfigurationId = 1;

    /// <summary>
    /// Parameters every configuration of a family must hold.
    /// </summary>
    public static readonly IReadOnlyDictionary<DeviceFamily, IEnumerable<int>> RequiredConfigurationParameterIds =
        new Dictionary<DeviceFamily, IEnumerable<int>>
        {
            [DeviceFamily.FMB] = [13003],
            [DeviceFamily.FMC] = [13003],
            [DeviceFamily.FT] = [13003],
            [DeviceFamily.FTC] = [13003]
        };
}
