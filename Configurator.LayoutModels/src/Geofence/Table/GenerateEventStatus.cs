/*
 * Geozone event settings: no event, on exit, on entrance, or on both, written by name.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Geofence.Table;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum GenerateEventStatus
{
    NoEvent,
    OnExit,
    OnEntrance,
    OnBoth
}
