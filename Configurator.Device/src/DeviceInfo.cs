using Configurator.Device.Conventions;
using Semver;

namespace Configurator.Device;

/// <summary>
/// What a device tells about itself when asked for its info (the cfg_info reply).
/// </summary>
public class DeviceInfo
{
    public string? Imei { get; set; }
    public string? HwVersion { get; set; }
    public SemVersion? FirmwareVersion { get; set; }
    public string? FirmwareRevision { get; set; }
    public Version? ConfigurationVersion { get; set; }
    public int SpecId { get; set; }
    public bool KeywordSupported { get; set; }
    public bool Authorized { get; set; }
    public bool ReadRecordsEnabled { get; set; }
    public bool SupportXimMinification { get; set; }
    public bool LvcanIsPresent { get; set; }
    public int ActiveSimRetryLeft { get; set; }
    public FwHwFeatures FwHwFeatures { get; set; } = new();
    public TetraFeatures TetraFeatures { get; set; } = new();
    public HardwareInformation HardwareInformation { get; set; } = new();

    /// <summary>
    /// The reply named the hardware or the firmware.
    /// </summary>
    public bool InfoAvailable => !string.IsNullOrEmpty(HwVersion) || FirmwareVersion is not null;

    public string FirmwareVersionString => FormatFirmwareVersionString(FirmwareVersion, FirmwareRevision);

    /// <summary>
    /// "3.7.7" with revision "r20993" gives "3.7.7_r20993"; no version gives an empty string.
    /// </summary>
    public static string FormatFirmwareVersionString(SemVersion? firmwareVersion, string? firmwareRevision) =>
        firmwareVersion is null ? string.Empty
        : string.IsNullOrEmpty(firmwareRevision) ? firmwareVersion.ToString()
        : $"{firmwareVersion}_{firmwareRevision}";
}

public class HardwareInformation
{
    /// <summary>
    /// Hardware options read from the connected device, by option name.
    /// </summary>
    public Dictionary<string, string> HardwareOptionValues { get; } = [];
}
