using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration;

/// <summary>
/// Reads a configuration file in the format its extension names.
/// </summary>
public interface IOpenConfiguration
{
    Result<DeviceConfigurationParams> GetConfiguration(Stream stream, string fileName);
}

public class OpenConfiguration(ILoggerFactory loggerFactory) : IOpenConfiguration
{
    /// <summary>
    /// The factory takes the extension without its dot, so "a.config" picks the retro format.
    /// </summary>
    public Result<DeviceConfigurationParams> GetConfiguration(Stream stream, string fileName) =>
        ConfigurationDeserializerFactory
            .GetDeserializer(Path.GetExtension(fileName).TrimStart('.'), loggerFactory)
            .Deserialize(stream);
}
