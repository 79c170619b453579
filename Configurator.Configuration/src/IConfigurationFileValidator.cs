using Configurator.Base.Device;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Configuration;

/// <summary>
/// Decides whether a configuration file made for a hardware version may be applied to a layout of a
/// device family.
/// </summary>
public interface IConfigurationFileValidator
{
    Result CanApplyParametersFromFile(string hwVersion, DeviceFamily deviceFamily);
}

/// <summary>
/// The file's hardware version must be a known one of the layout's family.
/// </summary>
public class ConfigurationFileValidator(IHardwareVersionTypeProvider hardwareVersionTypeProvider) : IConfigurationFileValidator
{
    public Result CanApplyParametersFromFile(string hwVersion, DeviceFamily deviceFamily)
    {
        var hardware = hardwareVersionTypeProvider.GetHardwareInfo().HardwareVersionTypes
            .FirstOrDefault(type => string.Equals(type.Version, hwVersion, StringComparison.OrdinalIgnoreCase));
        if (hardware is null)
        {
            return Result.Fail(Resources.HardwareNotSupported);
        }

        return hardware.Family == deviceFamily ? Result.Ok() : Result.Fail(Resources.ConfigurationFileNotSupported);
    }
}
