namespace Configurator.Base.Device;

/// <summary>
/// Unknown is 0, so an unset value reads as Unknown. Each member's number depends on its position,
/// so inserting one renumbers those after it.
/// </summary>
public enum DeviceFamily
{
    Unknown = 0,
    [DefaultFamily, FamilySettings("FMB")] FMB,
    [FamilySettings("FMB4")] FMB4,
    [FamilySettings("FMB640")] FMB640,
    [FamilySettings("FMC")] FMC,
    [FamilySettings("FMx")] FMx,
    [FamilySettings("FT")] FT,
    [FamilySettings("FTC")] FTC,
    [FamilySettings("Ft2Nrf")] Ft2Nrf,
    [FamilySettings("TAT")] TAT,
    [FamilySettings("ATX")] ATX,
    [FamilySettings("LOC")] LOC
}
