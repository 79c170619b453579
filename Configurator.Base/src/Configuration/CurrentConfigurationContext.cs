/*
 * Holds init-only descriptive values about the active configuration. The constructor sets every
 * string to empty so none starts null, while DeviceFamily keeps its default.
 */
using Configurator.Base.Device;

namespace Configurator.Base.Configuration;

public record CurrentConfigurationContext
{
    public CurrentConfigurationContext()
    {
        SoftwareVersion = string.Empty;
        HardwareVersion = string.Empty;
        FmType = string.Empty;
        Title = string.Empty;
    }

    public string SoftwareVersion { get; init; }

    public string HardwareVersion { get; init; }

    public string FmType { get; init; }

    public string Title { get; init; }

    public DeviceFamily DeviceFamily { get; init; }
}
