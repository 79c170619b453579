using System.Text.Json;
using System.Text.Json.Serialization;

namespace Configurator.Shared.Web.JsonSerialization;

public static class SerializerOptions
{
    /// <summary>
    /// Web defaults: camelCase names, case-insensitive reading. Enums are written as camelCase
    /// strings.
    /// </summary>
    public static readonly JsonSerializerOptions WebSerializerOptions = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) }
    };
}

public static class PublishingSettings
{
    /// <summary>
    /// Like WebSerializerOptions but omits null properties on write. A shared instance; it cannot
    /// be changed after first use.
    /// </summary>
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) }
    };
}
