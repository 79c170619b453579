namespace Configurator.Device.Status;

/// <summary>
/// The device status as it is published to the user interface. The sections are typed as object
/// so that each is written with the values of its platform's record.
/// </summary>
public class DeviceStatusInformation(CommonDeviceStatus? status, DeviceInfo? deviceInfo)
{
    public DeviceInfo? DeviceInfo { get; } = deviceInfo;
    public object? DeviceInformation { get; } = status?.DeviceInformation;
    public object? CellularInformation { get; } = status?.CellularInformation;
    public object? GnssLocationInformation { get; } = status?.GnssLocationInformation;
    public object? GnssStatusInformation { get; } = status?.GnssStatusInformation;
    public SimSecurityInformationData SimSecurity { get; set; } = new(status?.SimSecurity);
    public bool IsBundleUpdateSupported { get; set; }

    /// <summary>
    /// Alerts whose visibility changed with this status, by alert key.
    /// </summary>
    public Dictionary<string, bool> AlertVisibilities { get; } = [];
}

/// <summary>
/// The SIM security part of the status; empty where the firmware does not report it.
/// </summary>
public record SimSecurityInformationData(object? Status = null);

/// <summary>
/// Progress of reading records from the device.
/// </summary>
public record RecordReadStatus;
