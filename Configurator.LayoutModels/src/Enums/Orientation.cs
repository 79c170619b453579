/*
 * Orientation choices written by name; Vertical is zero, so it is the default.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum Orientation
{
    Vertical,
    Horizontal,
    Unknown
}
