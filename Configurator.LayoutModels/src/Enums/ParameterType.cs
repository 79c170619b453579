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
    Unknown,
    // None matches the metadata's value, which the layout mapping copies by number.
    None,
    // Types the editor and the configuration code name that the metadata has no value for.
    Password,
    Int8,
    Bool,
    LString,
    HHString,
    FirmwareVersion,
    IPv4,
    IpV6Address,
    CtrlPageServerBlob,
    JuiceBundlePaperSizesBlob,
    Static
}
