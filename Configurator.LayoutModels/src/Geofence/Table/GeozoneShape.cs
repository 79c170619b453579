/*
 * Geozone shapes (circle, rectangle or polygon), written to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Geofence.Table;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum GeozoneShape
{
    Circle,
    Rectangle,
    Polygon
}
