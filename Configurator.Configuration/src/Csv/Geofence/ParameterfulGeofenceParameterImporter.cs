using System.Linq;
using Configurator.Base;
using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.Csv.Geofence;

/// <summary>
/// Parameter editor that handles editing of parameterful geofence components.
/// Parameterful geofences identify each component by a numeric <c>ParameterId</c>
/// and parameter values use a <c>Dictionary&lt;int, ParameterContext&gt;</c>.
/// </summary>
/// <param name="parameterEditor">Parameter editing service for updating and resetting individual and batches parameters.</param>
/// <param name="dataService">Data service used to retrieve parameter contexts with dependencies.</param>
/// <param name="geofence">Manual geofence in which the geozone is being edited.</param>
/// <param name="layout">Layout object that contains the geofence component with all its parameter metadata.</param>
internal class ParameterfulGeofenceParameterImporter(
    ParametersEditingService parameterEditor,
    IDataService dataService,
    BaseManualGeofence geofence,
    Layout layout)
    : GeofenceParameterImporter<int>(geofence, layout)
{
    private readonly ParametersEditingService _parameterEditor = parameterEditor;
    private readonly IDataService _dataService = dataService;
    /// <summary>
    /// Only a ManualGeofence exposes ManualGeozones, so any other geofence type is rejected at
    /// construction rather than failing later during import.
    /// </summary>
    private readonly ManualGeofence _manualGeofence = geofence is ManualGeofence mg ? mg : throw new ArgumentException("Geofence is not a ManualGeofence", nameof(geofence));

    /// <inheritdoc />
    protected override async Task<Result<CreatedManualGeozone>> CreateGeozoneAsync(int geozoneId)
    {
        // The geozone must already exist in the layout; this importer only gathers its parameter
        // contexts and never adds a layout element.
        var geozoneResult = GetManualGeozone(geozoneId);
        if (geozoneResult.IsFailure)
        {
            return Result.Fail<CreatedManualGeozone>(geozoneResult);
        }

        // Dependencies are fetched along with the geozone's own parameters so later updates see
        // related values.
        var createdParameters = await _dataService.GetParameterContextsWithDependenciesAsync(
            ConfigurationConstants.ConfigurationId, GetParameterIds(geozoneResult.Value));

        // The string-keyed dictionary is left empty because this variant keys parameters by
        // numeric ID.
        return Result.Ok(new CreatedManualGeozone(
            geozoneId, geozoneResult.Value, 
            new Dictionary<string, ParameterContext>(),
            createdParameters));
    }

    /// <inheritdoc />
    protected override async Task<Result> DeleteGeozoneAsync(int geozoneId)
    {
        // Deletion resets the geozone's parameters to their defaults; the geozone itself stays in
        // the layout.
        var geozone = GetManualGeozone(geozoneId);
        if (geozone.IsFailure)
        {
            return Result.Fail<CreatedManualGeozone>(geozone);
        }

        return await _parameterEditor.ResetParametersAsync(ConfigurationConstants.ConfigurationId, GetParameterIds(geozone.Value));
    }

    /// <inheritdoc />
    protected override async Task<Result<DtResponse>> UpdateParameterAsync(RawParameter<int> parameter, CancellationToken ct)
        => await _parameterEditor.UpdateParameterAsync(ConfigurationConstants.ConfigurationId,
            parameter.Id, parameter.Value ?? string.Empty, false, false, ct);

    /// <inheritdoc />
    protected override async Task<Result<DtResponse>> UpdateParametersAsync(RawParameter<int>[] parameters, bool skipErrors, CancellationToken ct)
        => await _parameterEditor.UpdateParametersAsync(
            ConfigurationConstants.ConfigurationId,
            [.. parameters], skipErrors, skipErrors, false, false, ct);

    /// <inheritdoc />
    protected override string GetParameterValue(Component component, string csvValue)
        => component.CollectionConfig == null
            ? csvValue
            : CollectionTransformer.GetDralavoValue(component.CollectionConfig.Name, csvValue) ?? csvValue;

    private Result<ManualGeozone> GetManualGeozone(int geozoneId)
    {
        // A null list and an out-of-range index are reported with different messages.
        if (_manualGeofence.ManualGeozones is null)
        {
            return Result.Fail<ManualGeozone>(Resources.GeozoneNotAvailable);
        }

        // geozoneId is a zero-based index, so with 3 geozones the valid IDs are 0 to 2.
        if ((_manualGeofence.ManualGeozones?.Count ?? 0) <= geozoneId)
        {
            return Result.Fail<ManualGeozone>(string.Format(Resources.GeozoneNotFoundFmt1, geozoneId));
        }

        return Result.Ok(_manualGeofence.ManualGeozones![geozoneId]);
    }

    /// <summary>
    /// Gets the list of parameter IDs for a given manual geozone.
    /// </summary>
    /// <param name="element">Geofence or geozone whose components parameter IDs are being retrieved.</param>
    /// <returns>Array of parameter IDs.</returns>
    private static int[] GetParameterIds(ILayoutElement element)
        => element.FindAllComponents(comp => comp.ParameterId > 0)
                .Select(comp => comp.ParameterId)
                .ToArray();
}
