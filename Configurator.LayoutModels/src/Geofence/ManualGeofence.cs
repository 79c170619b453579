/*
 * Adds a list of manual zones to the base geofence and appends them after the base children, so
 * traversal sees table, template, then zones.
 */
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.Geofence;

public class ManualGeofence : BaseManualGeofence, IRelativeParameterContainer
{
    public List<ManualGeozone> ManualGeozones { get; set; } = [];

    public override IEnumerable<ILayoutElement> ChildElements => 
        base.ChildElements
        .ConcatSafe(ManualGeozones);
}
