/*
 * Converts the metadata generator's hardware model into this project's HardwareInfo, with Mapperly
 * generating the bodies of these partial methods at build time.
 */
using Configurator.Configuration.Models.Hardware;
using Riok.Mapperly.Abstractions;

namespace Configurator.Configuration.Mappers;

[Mapper]
public partial class HardwareInfoMapper
{
    public partial HardwareInfo MapToHardwareInfo(MetadataGenerator.Models.Hardware.HardwareInfo hardwareInfo);

    /// <summary>
    /// The two collection mappers build lists from read-only collections and apply the matching
    /// single-item mapper to each element.
    /// </summary>
    private partial List<TechnologyPriority> MapToListOfTechnologyPriority(IReadOnlyCollection<MetadataGenerator.Models.Hardware.TechnologyPriority> source);

    private partial TechnologyPriority MapToTechnologyPriority(MetadataGenerator.Models.Hardware.TechnologyPriority source);

    private partial List<HardwareVersionType> MapToListOfHardwareVersionType(IReadOnlyCollection<MetadataGenerator.Models.Hardware.HardwareVersionType> source);

    private partial HardwareVersionType MapToHardwareVersionType(MetadataGenerator.Models.Hardware.HardwareVersionType source);
}
