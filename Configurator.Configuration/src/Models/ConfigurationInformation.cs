/*
 * Builds one SourceInformation per supported device family, in the order the families are given,
 * describing where that family's configuration comes from. Create hands the families to
 * CreateConfigurationsInformation, which looks up each family's ConfigurationInfo and derives a
 * localized label, a source string, a version, a publish time and a short hash through small
 * static helpers. The helpers accept a missing info and fall back to null or "none".
 */
using System.Globalization;
using Configurator.Base.Device;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.StaticResources;

namespace Configurator.Configuration.Models;

public record ConfigurationInformation(IEnumerable<SourceInformation> Configurations)
{
    public static ConfigurationInformation Create(ConfigurationsInfo configurationsInfo, IEnumerable<DeviceFamily> supportedDeviceFamilies) =>
        new(CreateConfigurationsInformation(configurationsInfo, supportedDeviceFamilies));

    /// <summary>
    /// Only cloud and experimental sources carry a version; any other source type, or no info,
    /// gives null.
    /// </summary>
    private static string? GetConfigurationVersion(ConfigurationInfo.ConfigurationInfo? info) => info?.SourceType is Shared.Web.Configuration.ConfigurationSourceType.Cloud or Shared.Web.Configuration.ConfigurationSourceType.Experimental
        ? info.CloudVersion
        : null;

    private static DateTime? GetConfigurationPublishDate(ConfigurationInfo.ConfigurationInfo? info) => info?.PublishTime;

    private static List<SourceInformation> CreateConfigurationsInformation(ConfigurationsInfo configurationsInfo, IEnumerable<DeviceFamily> supportedDeviceFamilies)
    {
        var deviceConfigurations = new List<SourceInformation>();
        foreach (var deviceFamily in supportedDeviceFamilies)
        {
            var platformName = GetLocalizedDeviceFamilyName(deviceFamily);

            var configurationInfo = configurationsInfo.GetConfigurationInfo(deviceFamily);
            var configurationSource = GetConfigurationSource(configurationInfo);
            var configurationVersion = GetConfigurationVersion(configurationInfo);
            var configurationPublishDate = GetConfigurationPublishDate(configurationInfo);
            // Keeps the first seven characters of the hash; stays null when the family has no info
            // or the info has no details.
            var sourceHash = configurationInfo?.Details?.Hash[..7];

            deviceConfigurations.Add(new SourceInformation(platformName, deviceFamily, configurationSource, configurationVersion, configurationPublishDate, sourceHash));
        }

        return deviceConfigurations;
    }

    /// <summary>
    /// A null info or source type falls to the discard arm and reads "none"; a local source is
    /// reported by its external path instead of a label.
    /// </summary>
    private static string GetConfigurationSource(ConfigurationInfo.ConfigurationInfo? info) => info?.SourceType switch
    {
        Shared.Web.Configuration.ConfigurationSourceType.BuiltIn => "built-in",
        Shared.Web.Configuration.ConfigurationSourceType.Cloud => "cloud",
        Shared.Web.Configuration.ConfigurationSourceType.Experimental => "experimental",
        Shared.Web.Configuration.ConfigurationSourceType.None => "none",
        Shared.Web.Configuration.ConfigurationSourceType.Local => info.ExternalPath,
        _ => "none",
    };

    private static string GetLocalizedDeviceFamilyName(DeviceFamily deviceFamily)
    {
        var deviceFamilyName = deviceFamily.ToString();
        // Tries a resource keyed by the family name plus "configuration", then one keyed by the
        // bare name, and finally uses the enum name itself.
        var localizedName = Resources.ResourceManager.GetString(deviceFamilyName + "configuration",
            CultureInfo.CurrentUICulture) ?? Resources.ResourceManager.GetString(deviceFamilyName,
            CultureInfo.CurrentUICulture) ?? deviceFamilyName;
        return localizedName + ":";
    }
}
