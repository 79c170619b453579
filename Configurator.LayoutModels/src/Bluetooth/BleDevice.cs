/*
 * Serializable model of a Bluetooth LE device slot. The MAC address and the enums pass through
 * JSON converters, and Translate fills the readable names for the device type and scenario type.
 */
using System.Text.Json.Serialization;
using Configurator.Base.Converters;
using Configurator.Base.Device;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.LayoutModels.Bluetooth;

public class BleDevice : ITranslatable
{
    public int SlotId { get; set; }

    [JsonConverter(typeof(MacAddressConverter))]
    public MacAddress MacAddress { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BleDeviceType DeviceType { get; set; }

    public string? DeviceTypeName { get; private set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BleScenarioType ScenarioType { get; set; }

    public string? ScenarioTypeName { get; private set; }

    public string? DeviceName { get; set; }

    public virtual void Translate(IConfigurationTranslator translator)
    {
        // Uses the enum member name as the resource key. When no resource exists, the raw enum
        // name is used, so both names are non-null after Translate.
        ScenarioTypeName = Resources.ResourceManager.GetString(ScenarioType.ToString()) ?? ScenarioType.ToString();
        DeviceTypeName = Resources.ResourceManager.GetString(DeviceType.ToString()) ?? DeviceType.ToString();
    }
}
