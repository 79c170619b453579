/*
 * Content alignment options written by name; Normal is zero, so it is the default, and Unknown
 * comes last.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ContentAlignment
{
    Normal,
    Center,
    SpaceBetween,
    SpaceAround,
    SpaceEvenly,
    Unknown
}
