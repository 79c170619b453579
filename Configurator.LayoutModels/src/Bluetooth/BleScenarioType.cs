/*
 * Bluetooth scenario kinds numbered 0 to 4 in order, with Custom fixed at 5 and None aliasing
 * Unknown.
 */
namespace Configurator.LayoutModels.Bluetooth;

public enum BleScenarioType
{
    Unknown,
    Identification,
    MagnetDetection,
    TemperatureHumidity,
    ActivityMonitoring,
    Custom = 5,
    None = Unknown
}
