/*
 * Groups boolean flags that say which status features and actions a device supports. The class
 * holds no logic, so each flag stays false until a caller sets it, and consumers read the flags as
 * they are.
 */
namespace Configurator.Base.Device;

/// <summary>
/// With only auto-properties and no equality override, two instances compare by reference, not by
/// their flag values.
/// </summary>
public sealed class DeviceStatusWindow
{
    public bool AccelerometerSupport { get; set; }
    public bool IsNetworkStatusSupported { get; set; }
    public bool IsSocketStatusSupported { get; set; }
    public bool IsRecordsStatusSupported { get; set; }
    public bool IsSmsStatusSupported { get; set; }
    public bool IsDoutSupported { get; set; }
    public bool IsRebootSupported { get; set; }
    public bool IsFormatSupported { get; set; }
    public bool IsDataCountResetSupported { get; set; }
    public bool IsSmsCountResetSupported { get; set; }
    public bool IsCaptureLogSupported { get; set; }
    public bool IsDownloadLogDumpSupported { get; set; }
    public bool IsReadRecordsSupported { get; set; }
    public bool HasDtb { get; set; }
    public bool CanUpdateModemFw { get; set; }
    public bool IsDtbUpdateSupported { get; set; }
    public bool CanReportModemFwUpdate { get; set; }
    public bool ExceptionDumpSupported { get; set; }
    public bool AreCertificatesSupported { get; set; }
    public bool HasPinConfiguration { get; set; }
}
