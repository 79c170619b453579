/*
 * Holds general device values, each tagged with a Status code, plus a list of storage statuses;
 * setters let values be assigned one by one.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Configurator.Device.Status.StatusBytes;

namespace Configurator.Device.Status;

/// <summary>
/// Lets System.Text.Json write an FtDeviceInfoStatus's extra properties when it is typed as
/// DeviceInfoStatus.
/// </summary>
[JsonDerivedType(typeof(FtDeviceInfoStatus))]
public record DeviceInfoStatus
{
    [Status(0x0)]
    public int BatteryStatusPercent { get; set; }
    [Status(0x1)]
    public int BatteryVoltageMv { get; set; }
    [Status(0x2)]
    public string DeviceImei { get; set; } = string.Empty;
    [Status(0x4)]
    public string DeviceName { get; set; } = string.Empty;
    [Status(0x5)]
    public string FirmwareVersion { get; set; } = string.Empty;
    [Status(0x3)]
    public int PowerVoltageMv { get; set; }
    [Status(0x6)]
    public long RtcTimeSeconds { get; set; }
    [Status(0x8)]
    public long UpTimeSeconds { get; set; }
    [Status(0x16)]
    public long FwSpecId { get; set; }
    
    /// <summary>
    /// Unlike the other properties it has no Status code, and it starts as an empty list.
    /// </summary>
    public List<StorageStatus> StorageStatuses { get; set; } = [];
}
