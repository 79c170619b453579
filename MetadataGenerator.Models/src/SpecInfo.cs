using Configurator.Base.Device;
using Configurator.Shared.Web.Configuration;

namespace MetadataGenerator.Models;

/// <summary>
/// A known spec folder of a device family; compared by value, as the collector keys its spec
/// registry by it.
/// </summary>
public record SpecInfo(int Id, DeviceFamily Platform, string FolderPath, string SpecDesignator, ConfigurationSourceType Source);
