/*
 * Supplies the banners to show when parameters are saved for a device family. A static table maps
 * each family to banners keyed by parameter id, and a banner is returned only when its id is also
 * among the family's required configuration parameters.
 */
using System.Collections.ObjectModel;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.LayoutModels.Banners;
using Configurator.StaticResources;

namespace Configurator.Configuration.Helpers;

public static class BannerGenerator
{
    /// <summary>
    /// Returns an empty array when the family has no banner table or no required-parameter set. For
    /// example, FMB has a banner for 13003, so that banner is returned only if 13003 is among the
    /// FMB required ids; Intersect keeps the order of the banner table's keys.
    /// </summary>
    public static Banner[] GetParameterSavingBanners(DeviceFamily deviceFamily) {
        if (!ParameterBanners.TryGetValue(deviceFamily, out var banners)) {
            return [];
        }

        if (!ConfigurationConstants.RequiredConfigurationParameterIds.TryGetValue(deviceFamily, out var requiredParameters)) {
            return [];
        }

        return banners.Keys.Intersect(requiredParameters).Select(id => banners[id]).ToArray();
    }

    /// <summary>
    /// FMB, FMC, FT and FTC each carry the same single info banner for parameter 13003; families
    /// absent here get no banners.
    /// </summary>
    private static readonly ReadOnlyDictionary<DeviceFamily, IReadOnlyDictionary<int, Banner>> ParameterBanners = new Dictionary<DeviceFamily, IReadOnlyDictionary<int, Banner>> {
        {
            DeviceFamily.FMB, new Dictionary<int, Banner> {
                {
                    13003, new InfoBanner {
                        Description = Resources.Only_changes_always_includes_fota_web_settings
                    }
                }
            }.AsReadOnly()
        },
        {
            DeviceFamily.FMC, new Dictionary<int, Banner> {
                {
                    13003, new InfoBanner {
                        Description = Resources.Only_changes_always_includes_fota_web_settings
                    }
                }
            }.AsReadOnly()
        },
        {
            DeviceFamily.FT, new Dictionary<int, Banner> {
                {
                    13003, new InfoBanner {
                        Description = Resources.Only_changes_always_includes_fota_web_settings
                    }
                }
            }.AsReadOnly()
        },
        {
            DeviceFamily.FTC, new Dictionary<int, Banner> {
                {
                    13003, new InfoBanner {
                        Description = Resources.Only_changes_always_includes_fota_web_settings
                    }
                }
            }.AsReadOnly()
        }
    }.AsReadOnly();
}
