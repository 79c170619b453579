/*
 * Supplies integer-keyed export inputs. It takes the layout's non-mirror components that have an
 * alias or geofence ID, keeping one per ParameterId. It then loads their parameter contexts, with
 * dependencies, asynchronously for the fixed configuration ID.
 */
using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Csv.Geofence;

/// <inheritdoc />
internal class ParameterfulGeofenceFileManagerV1(IDataService dataService) : GeofenceFileManagerV1<int>(dataService)
{
    /// <inheritdoc />
    protected override Component[] GetGeozoneComponents(Layout layout)
        => layout.FindAllComponents(element =>
                element is not MirrorComponent && (element.AliasId != null || element.GeofenceId != null))
            .DistinctBy(component => component.ParameterId)
            .ToArray();

    /// <inheritdoc />
    protected override async Task<Dictionary<int, ParameterContext>> GetParameterContextsAsync(
        Component[] geoComponents)
    {
        // The components are already unique by ParameterId, so no ID is requested twice.
        var parameterIds = geoComponents.Select(element => element.ParameterId).ToArray();
        return await DataService.GetParameterContextsWithDependenciesAsync(ConfigurationConstants.ConfigurationId,
            parameterIds);
    }
}
