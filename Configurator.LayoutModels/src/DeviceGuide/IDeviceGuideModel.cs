/*
 * Contract for a type that exposes a list of device guide models, settable only during
 * initialization.
 */
namespace Configurator.LayoutModels.DeviceGuide;

public interface IDeviceGuideModel
{
    List<DeviceGuideModel> DeviceGuideModels { get; init; }
}
