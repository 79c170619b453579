using Configurator.Configuration;
using Configurator.Configuration.Mappers;
using Configurator.Configuration.Models.Hardware;
using MetadataGenerator.Helpers;

namespace MetadataGenerator;

/// <summary>
/// The hardware versions of the loaded hardware documents, in the configuration's hardware model.
/// </summary>
public class HardwareVersionTypeProvider : IHardwareVersionTypeProvider
{
    private static readonly HardwareInfoMapper Mapper = new();

    private readonly IMetadataDocumentsCollector _metadataDocumentsCollector;

    public HardwareVersionTypeProvider(IMetadataDocumentsCollector metadataDocumentsCollector)
    {
        _metadataDocumentsCollector = metadataDocumentsCollector;
    }

    /// <summary>
    /// Read anew at each call, so families loaded later are included.
    /// </summary>
    public HardwareInfo GetHardwareInfo() => Mapper.MapToHardwareInfo(_metadataDocumentsCollector.GetHardwareInfo());
}
