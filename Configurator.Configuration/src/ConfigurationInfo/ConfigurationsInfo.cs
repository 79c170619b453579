using System.Collections.Concurrent;
using Configurator.Base.Device;

namespace Configurator.Configuration.ConfigurationInfo;

/// <summary>
/// Per device family: where its configuration came from and the lowest firmware version that can
/// be configured. Filled by whoever loads the metadata.
/// </summary>
public class ConfigurationsInfo
{
    private readonly ConcurrentDictionary<DeviceFamily, ConfigurationInfo> _configurationInfos = new();
    private readonly ConcurrentDictionary<DeviceFamily, string> _minConfigurableFirmwareVersions = new();

    public ConfigurationInfo? GetConfigurationInfo(DeviceFamily deviceFamily) =>
        _configurationInfos.GetValueOrDefault(deviceFamily);

    /// <summary>
    /// The family's entry, created on first use, for the SetAs* calls.
    /// </summary>
    public ConfigurationInfo GetOrAddConfigurationInfo(DeviceFamily deviceFamily) =>
        _configurationInfos.GetOrAdd(deviceFamily, _ => new ConfigurationInfo());

    public string? GetMinConfigurableFirmwareVersion(DeviceFamily deviceFamily) =>
        _minConfigurableFirmwareVersions.GetValueOrDefault(deviceFamily);

    public void SetMinConfigurableFirmwareVersion(DeviceFamily deviceFamily, string version) =>
        _minConfigurableFirmwareVersions[deviceFamily] = version;
}
