/*
 * Link box button styles written to JSON by name, with Unknown last at value 2.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum LinkBoxStyle
{
    ButtonPrimary,
    ButtonSecondary,
    Unknown
}
