/*
 * Device families; Unknown comes first, so default(DeviceType) is Unknown.
 */
namespace Configurator.Firmware.Models.Enums
{
    public enum DeviceType
    {
        Unknown,
        FM,
        AT,
        TM,
        FMB,
        TSM,
        FT
    }
}
