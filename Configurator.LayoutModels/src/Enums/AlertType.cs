/*
 * Alert severities, written to JSON by member name; Info is the zero default.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum AlertType
{
    Info,
    Critical,
    Warning,
    Success
}
