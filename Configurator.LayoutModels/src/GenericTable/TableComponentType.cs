/*
 * Table component kinds; Generic is the single member and the zero default.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.GenericTable;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TableComponentType
{
    Generic,
}
