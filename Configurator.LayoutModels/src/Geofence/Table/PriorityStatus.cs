/*
 * Priority levels from Disabled at 0 through Low and High to Panic at 3, written by name.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Geofence.Table;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PriorityStatus
{
    Disabled,
    Low,
    High,
    Panic
}
