using System.Text.Json;
using System.Text.Json.Serialization;
using Configurator.Base.Device;

namespace Configurator.Base.Converters;

/// <summary>
/// Enums as camelCase strings, the form the web clients read.
/// </summary>
public class JsonStringEnumWebConverter() : JsonStringEnumConverter(JsonNamingPolicy.CamelCase);

public class MacAddressConverter : JsonConverter<MacAddress>
{
    /// <summary>
    /// Expects a JSON string. MacAddress.Parse decides which text is accepted.
    /// </summary>
    public override MacAddress Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        MacAddress.Parse(reader.GetString()!);

    /// <summary>
    /// Writes ToString output, so a round trip needs Parse to accept that form.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, MacAddress value, JsonSerializerOptions options) =>
        writer.WriteStringValue(value.ToString());
}
