/*
 * Holds one manually defined geozone with its id, name, shape and segments; its children list the
 * segments first and the shape last.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Extensions;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.Geofence
{
    public class ManualGeozone : ILayoutElement
    {
        public int Id { get; set; }
        public string GeozoneName { get; set; }
        public GeoShape GeoShape { get; init; }
        public List<Segment> Segments { get; init; } = new();

        [JsonIgnore]
        public IEnumerable<ILayoutElement> ChildElements =>
        ILayoutElement.NoChildren
        .ConcatSafe(Segments)
        .ConcatSafe(GeoShape);
    }
}
