using Configurator.LayoutModels.DeviceGuide;
using Configurator.Shared.Web.Extensions;

namespace Configurator.Configuration.Helpers;

public static class DeviceGuideModelsFactory
{
    /// <summary>
    /// A null hardware version, or any that is not FT type, falls back to the FMB guide model.
    /// </summary>
    public static IDeviceGuideModel Create(string? hwVersion) {
        IDeviceGuideModel deviceGuideModel;

        // The metadata defines no guide steps, so the guides start empty.
        if (hwVersion is not null && hwVersion.IsFtTypeDevice()) {
            deviceGuideModel = new DeviceGuideModelFt { DeviceGuideModels = [] };
        } else {
            deviceGuideModel = new DeviceGuideModelFmb { DeviceGuideModels = [] };
        }

        return deviceGuideModel;
    }
}
