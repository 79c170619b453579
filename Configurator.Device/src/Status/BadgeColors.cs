/*
 * Badge color choices, serialized to JSON through a string enum converter. Light is zero.
 */
using System.Text.Json.Serialization;

namespace Configurator.Device.Status;

[JsonConverter(typeof(JsonStringEnumLowercaseConverter))]
public enum BadgeColors
{
    Light,
    Neutral,
    Info,
    Success,
    Warning,
    Critical
}
