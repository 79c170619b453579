using Configurator.Base.Device;

namespace Configurator.Base;

/// <summary>
/// Feature switches and settings of the running program.
/// </summary>
public interface IDynamicFeaturesChecker
{
    T? GetFeature<T>(DynamicFeature feature);

    bool HasFeatureFlag(DynamicFeature feature);

    /// <summary>
    /// Whether the flag is on for a device family running the given firmware version.
    /// </summary>
    bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion);
}

public enum DynamicFeature
{
    ConfigurationsPath,
    FtFirmwareMessageTablesFolders,
    ComPortVidPidPairs,
    ExperimentalConfigurations,
    DisableLoggingDeviceIdentifier,
    SimulateDevice,
    FlagSimSecurityStatus,
    FlagSimSecurityStatusAlt,
    ShowFiltered,
    CommBoxesPreConfiguration,
    InputBoxUnlockThreshold
}
