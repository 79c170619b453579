/*
 * Bluetooth sensor kinds, numbered implicitly from 0 in declared order, so reordering members
 * changes their numbers.
 */
namespace Configurator.LayoutModels.Enums;

public enum BluetoothSensorType
{
    EyeSensorByMac,
    EyeSensorByName,
    CustomSensor,
    NblSensor,
    TZBTSensor,
    EyeBeacon,
    IBeacon,
    Eddystone,
    Universal,
    Bluetooth30Link
}
