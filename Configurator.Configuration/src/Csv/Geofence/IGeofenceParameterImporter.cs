using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;

namespace Configurator.Configuration.Csv.Geofence;

/// <summary>
/// Applies the tables read from a geofence CSV file to the configuration.
/// </summary>
internal interface IGeofenceParameterImporter
{
    Task<Result<DtResponse>> ImportAsync(DtResponse response, List<TableParameters> tables);
}
