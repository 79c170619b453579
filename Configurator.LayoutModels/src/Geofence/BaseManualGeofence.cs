/*
 * Models a manual geofence layout with an optional zone template, table and file structure.
 * System.Text.Json writes a "base" or "parameterful" type discriminator, so a ManualGeofence keeps
 * its own type when stored and read back. Child elements list the table first, then the template.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Geofence.Table;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.Geofence;

[JsonDerivedType(typeof(ManualGeofence), "parameterful")]
[JsonDerivedType(typeof(BaseManualGeofence), "base")]
public class BaseManualGeofence : ILayoutElement
{
    public string? Version { get; set; }

    public ManualGeozone? ManualGeozoneTemplate { get; set; }

    public GeofenceTable? GeofenceTable { get; set; }

    public FileStructure? FileStructure { get; set; }

    [JsonIgnore]
    public virtual IEnumerable<ILayoutElement> ChildElements => 
        ILayoutElement.NoChildren
        .ConcatSafe(GeofenceTable)
        .ConcatSafe(ManualGeozoneTemplate);
}
