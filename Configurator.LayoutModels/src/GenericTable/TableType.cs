/*
 * Table display styles written by name; FullSized is zero, and Default comes last at value 5.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.GenericTable;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TableType
{
    FullSized,
    Unknown,
    Compact,
    Borderless,
    Simple,
    Default
}
