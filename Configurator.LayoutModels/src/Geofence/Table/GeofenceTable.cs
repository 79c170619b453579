/*
 * Holds the geofence table's rows, which are its only child elements, along with a row limit.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Geofence.Table
{
    public class GeofenceTable : ILayoutElement
    {
        public int MaxRowsCount { get; set; }
        public List<GeofenceRow> Rows { get; set; } = new();

        [JsonIgnore]
        public IEnumerable<ILayoutElement> ChildElements =>
        Rows;
    }
}
