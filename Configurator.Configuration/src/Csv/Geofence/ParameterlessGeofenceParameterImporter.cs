using System.Linq;
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.Csv.Geofence;

/// <summary>
/// Parameter editor that handles editing of parameterless geofence components.
/// Parameterless geofences identify each parameter by a string ID instead of a numeric parameter ID.
/// </summary>
/// <param name="parameterEditor">Parameter editing service for individual and batch parameter updates</param>
/// <param name="geofenceService">Geofence service for geozone creation and deletion.</param>
/// <param name="geofence">Geofence in which the geozone is being edited.</param>
/// <param name="layout">Layout object that contains the geofence component with all its parameter metadata.</param>
internal class ParameterlessGeofenceParameterImporter(
    GeofenceParameterEditing parameterEditor,
    GeofenceService geofenceService,
    BaseManualGeofence geofence,
    Layout layout)
    : GeofenceParameterImporter<string>(geofence, layout)
{
    private readonly GeofenceParameterEditing _parameterEditor = parameterEditor;
    private readonly GeofenceService _geofenceService = geofenceService;

    /// <inheritdoc />
    protected override Task<Result<CreatedManualGeozone>> CreateGeozoneAsync(int geozoneId)
    {
        // Creation goes straight to the geofence service, so the layout is passed along for the
        // new geozone's components.
        Logger.LogDebug("Creating geozone with ID {GeozoneId} for geofence CSV import", geozoneId);
        return _geofenceService.CreateGeozoneAsync(Geofence, geozoneId, Layout);
    }

    /// <inheritdoc />
    protected override async Task<Result> DeleteGeozoneAsync(int geozoneId)
    {
        // Used to roll back a geozone created earlier in the same import when a later step fails.
        Logger.LogDebug("Deleting geozone with ID {GeozoneId} due to failure during geofence CSV import", geozoneId);
        return await _geofenceService.DeleteGeozoneAsync(geozoneId, Geofence);
    }

    /// <inheritdoc />
    protected override async Task<Result<DtResponse>> UpdateParameterAsync(RawParameter<string> parameter, CancellationToken ct)
        => await _parameterEditor.UpdateGeoParameterAsync(parameter.Id, parameter.Value, ct);

    /// <inheritdoc />
    protected override async Task<Result<DtResponse>> UpdateParametersAsync(RawParameter<string>[] parameters, bool skipErrors, CancellationToken ct)
        => await _parameterEditor.UpdateGeoParametersAsync(
            parameters
                .Select(param => new GeofenceParameter(param.Id, param.Value))
                .ToArray(), skipErrors, ct);

    /// <inheritdoc />
    protected override string GetParameterValue(Component component, string csvValue) => csvValue;
}
