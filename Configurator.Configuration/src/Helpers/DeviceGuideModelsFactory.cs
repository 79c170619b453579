using Configurator.LayoutModels.DeviceGuide;
using Configurator.Shared.Web.Extensions;

namespace Configurator.Configuration.Helpers;

public static class DeviceGuideModelsFactory
{
    /// <summary>
    /// A null hardware version, or any that is not FT type, falls back to the FMB guide model. The
    /// steps are the ones the layout's metadata defines.
    /// </summary>
    public static IDeviceGuideModel Create(string? hwVersion, List<DeviceGuideModel> steps) {
        IDeviceGuideModel deviceGuideModel;

        if (hwVersion is not null && hwVersion.IsFtTypeDevice()) {
            deviceGuideModel = new DeviceGuideModelFt { DeviceGuideModels = steps };
        } else {
            deviceGuideModel = new DeviceGuideModelFmb { DeviceGuideModels = steps };
        }

        return deviceGuideModel;
    }
}
