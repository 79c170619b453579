/*
 * Reads an XML configuration by letting XmlSerializer map the stream onto
 * DeviceConfigurationParams and wraps it in a successful Result. Malformed XML raises an exception
 * rather than a failed Result.
 */
using System.Xml.Serialization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.CustomDeserializers;

public class RetroDeserializer : ICustomDeserializer<DeviceConfigurationParams>
{
    public Result<DeviceConfigurationParams> Deserialize(Stream stream)
    {
        var serializer = new XmlSerializer(typeof(DeviceConfigurationParams));
        var configuration = (DeviceConfigurationParams)serializer.Deserialize(stream);

        return Result.Ok(configuration);
    }
}
