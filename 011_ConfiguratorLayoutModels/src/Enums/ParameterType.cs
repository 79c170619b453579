using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

/// <summary>
/// String is member 0, so an unset parameter type reads as String, not Unknown.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ParameterType
{
    String,
    Int32,
    UInt32,
    Double,
    Float,
    Byte,
    Int16,
    UInt16,
    Int64,
    UInt64,
    LLS,
    Dallas,
    Hex,
    Unknown
}
