/*
 * Bit indices for the Tetra feature mask, where only bit 12 has a descriptive name.
 */
namespace Configurator.Device.Conventions;

public enum TetraFeatureBits
{
    BIT0 = 0,
    BIT1 = 1,
    BIT2 = 2,
    BIT3 = 3,
    BIT4 = 4,
    BIT5 = 5,
    BIT6 = 6,
    BIT7 = 7,
    BIT8 = 8,
    BIT9 = 9,
    BIT10 = 10,
    BIT11 = 11,
    SupportsVehicleMakeModelYear = 12,
}
