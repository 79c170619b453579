/*
 * Contract for loading a device family's metadata either from an assembly or from a file-system
 * path of a given source type, clearing loaded data for all families or one, and reading documents
 * back.
 */
using Configurator.Base.Device;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace MetadataGenerator.Helpers;

public interface IMetadataDocumentsCollectorInitializer
{
    Result InitFromAssembly(DeviceFamily deviceFamily, string familyName);

    Result InitFromFileSystem(
        DeviceFamily deviceFamily, string familyName, ConfigurationSourceType sourceType, string path);

    void ResetCollectorData();

    void ResetCollectorData(DeviceFamily deviceFamily);

    T GetDocument<T>(DeviceFamily deviceFamily, bool deepClone = true) where T : class;
}
