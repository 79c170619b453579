/*
 * Chooses how an imported configuration is read: only an extension that is exactly "config"
 * (case-sensitive, no dot) gets RetroDeserializer, and any other value gets DefaultDeserializer,
 * the only one given the logger factory.
 */
using Configurator.Configuration.CustomDeserializers;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration;

public static class ConfigurationDeserializerFactory
{
    public static ICustomDeserializer<DeviceConfigurationParams> GetDeserializer(string extension, ILoggerFactory loggerFactory)
    {
        return extension == "config"
            ? new RetroDeserializer()
            : new DefaultDeserializer(loggerFactory);
    }
}
