/*
 * Groups the components describing one geofence shape: its enable switch, name, shape type,
 * border, radius, point count and coordinates. It exposes them as child layout elements,
 * coordinates first and the single components after.
 */
using Configurator.LayoutModels.Extensions;
using Configurator.Shared.Web.Extensions;
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Geofence
{
    public class GeoShape : ILayoutElement
    {
        public Component Enable { get; init; }
        public Component Name { get; init; }
        public Component ShapeType { get; init; }
        public Component FrameBorder { get; init; }
        public Component Radius { get; init; }
        public Component PointCount { get; init; }
        public List<Component> Coordinates { get; init; } = [];
        public List<ShapeCoordinates> ShapeCoordinateIds { get; init; } = [];
        /// <summary>
        /// Holds a comma-separated list of names that GeofenceRow splits into the attributes it
        /// displays.
        /// </summary>
        public string ValuesToDisplay { get; set; } = string.Empty;

        [JsonIgnore]
        public IEnumerable<ILayoutElement> ChildElements =>
        Coordinates.ConcatSafe(ShapeType)
        .ConcatSafe(FrameBorder)
        .ConcatSafe(Radius)
        .ConcatSafe(Name)
        .ConcatSafe(PointCount)
        .ConcatSafe(Enable);
    }
}
