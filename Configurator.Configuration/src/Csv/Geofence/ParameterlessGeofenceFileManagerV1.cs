/*
 * Supplies string-keyed export inputs. It gathers qualifying non-mirror components from the layout
 * and from every geozone the data service returns. It keeps one per geofence parameter ID and
 * looks up their contexts synchronously.
 */
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Csv.Geofence;

/// <inheritdoc />
internal class ParameterlessGeofenceFileManagerV1(IDataService dataService) : GeofenceFileManagerV1<string>(dataService)
{
    /// <inheritdoc />
    protected override Component[] GetGeozoneComponents(Layout layout)
        => layout.FindAllComponents(element =>
                element is not MirrorComponent && (element.AliasId != null || element.GeofenceId != null)).Union
            (DataService.GetGeozones().SelectMany(geozone => geozone.FindAllComponents(element =>
                element is not MirrorComponent && (element.AliasId != null || element.GeofenceId != null)))
            ).DistinctBy(component => component.GeofenceParameterId ?? string.Empty)
            .ToArray();

    /// <inheritdoc />
    protected override Task<Dictionary<string, ParameterContext>> GetParameterContextsAsync(Component[] geoComponents)
    {
        // Components without a geofence parameter ID are requested under the empty string. The
        // DistinctBy above also maps null to empty, so at most one such component remains. The
        // synchronous lookup is wrapped in a completed task.
        var parameterIds = geoComponents.Select(element => element.GeofenceParameterId ?? string.Empty);
        return Task.FromResult(DataService.GetParameterContextsWithDependencies(parameterIds));
    }
}
