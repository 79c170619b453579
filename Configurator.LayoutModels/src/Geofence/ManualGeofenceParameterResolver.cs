/*
 * Resolves parameter names to parameter ids in a manual geofence, where each name repeats once per
 * geozone. The constructor stores each component's GeofenceId paired with its item's position,
 * first for the geozones and then for the table rows. FindAllComponents tags elements with a
 * ManualGeozoneContext carrying that same position, and TryResolve rebuilds the key from it, so
 * both must number items the same way.
 */
using Configurator.LayoutModels.Extensions;

namespace Configurator.LayoutModels.Geofence;

public class ManualGeofenceParameterResolver : RelativeParameterResolver
{
    /// <summary>
    /// Composite key of GeofenceId and position; for example, "Priority" in the third geozone gives
    /// "Priority-2".
    /// </summary>
    private const string KeyFormat = "{0}-{1}";

    private readonly Dictionary<string, int> _parameterNameToIdMap;

    public ManualGeofenceParameterResolver(ManualGeofence geofence)
    {
        _parameterNameToIdMap = [];

        if (geofence.ManualGeozones == null)
        {
            return;
        }

        var geozoneId = 0;
        foreach (var geozone in geofence.ManualGeozones)
        {
            TryAddParameters(geozone, geozoneId);

            geozoneId++;
        }

        if (geofence.GeofenceTable == null)
        {
            return;
        }

        // Table rows restart at 0, so row n shares keys with geozone n; TryAdd keeps the geozone's
        // id when the key already exists.
        geozoneId = 0;
        //Generate key for parameters from the table
        foreach (var row in geofence.GeofenceTable.Rows)
        {
            TryAddParameters(row, geozoneId);

            geozoneId++;
        }
    }

    protected override bool TryResolve(string parameterName, out int parameterId, IRelativeParameterContext parameterContext = null)
    {
        string key;
        if (parameterContext is ManualGeozoneContext context)
        {
            key = string.Format(KeyFormat, parameterName, context.GeozoneId);
        }
        else
        {
            // Stored keys always carry a position suffix, so a bare name matches only if it equals
            // such a composite key.
            key = parameterName;
        }

        return _parameterNameToIdMap.TryGetValue(key, out parameterId);
    }

    protected override IEnumerable<LayoutElementWithContext> FindAllComponents(IRelativeParameterContainer container)
    {
        if (container is not ManualGeofence geofence)
        {
            yield break;
        }

        if (geofence.ManualGeozones == null)
        {
            yield break;
        }

        var geozoneId = 0;
        foreach (var geozone in geofence.ManualGeozones)
        {
            foreach (var component in geozone.FindAllElements<IDependable, IValidatable>())
            {
                // The position is the loop counter, not ManualGeozone.Id, which matches the
                // constructor's numbering.
                yield return new LayoutElementWithContext(component, new ManualGeozoneContext(geozoneId));
            }

            geozoneId++;
        }

        geozoneId = 0;
        //For all parameters from table generate context with ids
        foreach (var row in geofence.GeofenceTable.Rows)
        {
            foreach (var component in row.FindAllElements<IDependable, IValidatable>())
            {
                yield return new LayoutElementWithContext(component, new ManualGeozoneContext(geozoneId));
            }

            geozoneId++;
        }
    }

    private void TryAddParameters(ILayoutElement element, int geozoneId)
    {
        foreach (var component in element.FindAllComponents())
        {
            // Components without a GeofenceId cannot be looked up by name and are skipped.
            if (component.GeofenceId != null)
            {
                _parameterNameToIdMap.TryAdd(string.Format(KeyFormat, component.GeofenceId, geozoneId), component.ParameterId);
            }
        }
    }
}
