using Configurator.Base.Device;

namespace Configurator.Shared.Models.Options;

public class ConfigurationOptions
{
    /// <summary>
    /// Empty by default, not null.
    /// </summary>
    public IEnumerable<DeviceFamily> FilteredFamilies { get; set; } = [];
}
