/*
 * Declares status protocol capabilities as single-bit flags in a 64-bit mask, so they combine with
 * OR and are tested with AND. Bits 5–7, 12, 15, 18–20 and 22 have no name.
 */
namespace Configurator.Device.Conventions;

[Flags]
public enum StatusProtocolFeatures : ulong
{
    None = 0,
    StatusProtocol10Commands = 1 << 0,
    BleScanEnabled = 1 << 1,
    Maintenance = 1 << 2,
    Mqtt = 1 << 3,
    DallasTemperatureSensors = 1 << 4,
    GnssSatellites = 1 << 8,
    LogInList = 1 << 9,
    FmsCommands = 1 << 10,
    ExtendedStatusData = 1 << 11,
    LvCanObdPresence = 1 << 13,
    DynamicDouts = 1 << 14,
    FileUploadByPathSupported = 1 << 16,
    FileInfoRequestSupported = 1 << 17,
    CanAutoScanEnabled = 1 << 21,
    CheckTsmConnectionEnabled = 1 << 23,
    Tst100LockFunctionality = 1 << 24,
    IccidBindingSupported = 1 << 25,
    ResetSpecId = 1 << 26,
}
