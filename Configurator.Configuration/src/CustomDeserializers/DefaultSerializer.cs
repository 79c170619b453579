using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.CustomDeserializers;

/// <summary>
/// Writes a configuration as the "key:value;" text that DefaultDeserializer reads: the header keys
/// first (a ':' in their values written as '_'), then each parameter as "id:value;".
/// </summary>
public static class DefaultSerializer
{
    public static void Serialize(DeviceConfigurationParams configuration, Stream stream)
    {
        (string Key, string? Value)[] header =
        [
            ("configurationversion", configuration.ConfigurationVersion), ("hwversion", configuration.HwVersion),
            ("title", configuration.Title), ("fmtype", configuration.FmType), ("specid", configuration.SpecId.ToString()),
            ("application", configuration.Application), ("appversion", configuration.AppVersion),
        ];

        using var writer = new StreamWriter(stream, leaveOpen: true);
        foreach (var (key, value) in header.Where(entry => entry.Value is not null))
        {
            writer.Write($"{key}:{value!.Replace(':', '_')};");
        }

        foreach (var parameter in configuration.RawParameters)
        {
            writer.Write($"{parameter.Id}:{parameter.Value};");
        }
    }
}
