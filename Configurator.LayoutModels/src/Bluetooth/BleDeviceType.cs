/*
 * Bluetooth device kinds with explicit numbers; None aliases Unknown, so both equal zero.
 */
namespace Configurator.LayoutModels.Bluetooth;
public enum BleDeviceType
{
    Unknown = 0,
    IBeacon = 1,
    EddyStone = 2,
    EyeBeacon = 3,
    EyeSensor = 4,
    None = Unknown
}
