/*
 * Paired BLE device that adds detection, signal and battery state. Translate runs the base name
 * lookups first, then sets the battery voltage unit text from resources.
 */
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.LayoutModels.Bluetooth;

public class PairedBleDevice : BleDevice
{
    public string BluetoothName { get; set; } = string.Empty;
    public bool IsDetected { get; set; }
    public int SignalStrength { get; set; }
    public bool IsBatteryLow { get; set; }
    public ulong BatteryVoltage { get; set; }
    public string? BatteryVoltageUnits { get; set; }

    public override void Translate(IConfigurationTranslator translator)
    {
        base.Translate(translator);
        
        BatteryVoltageUnits = Resources.mV;
    }
}
