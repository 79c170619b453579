/*
 * Numeric device family codes; values 6 through 9 are unassigned.
 */
namespace Configurator.Firmware.Update.Enums;

public enum DeviceId
{
    Unknown = 0,
    FMB,
    FMB640,
    FM36,
    FML,
    FMB641,
    FT = 10,
}
