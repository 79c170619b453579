/*
 * Data for one discovered Bluetooth LE device. The MAC address uses a custom JSON converter, and
 * the device type is written as its enum name string.
 */
using System.Text.Json.Serialization;
using Configurator.Base.Converters;
using Configurator.Base.Device;

namespace Configurator.LayoutModels.Bluetooth;

public class BleDeviceInfo
{
    [JsonConverter(typeof(MacAddressConverter))]
    public MacAddress MacAddress { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BleDeviceType DeviceType { get; set; }
    public int SignalStrength { get; set; }
    public bool IsPaired { get; set; }
    public string? BluetoothName { get; set; }
}
