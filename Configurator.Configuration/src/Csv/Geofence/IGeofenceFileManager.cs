using Configurator.LayoutModels;
using Configurator.LayoutModels.Geofence;
using Configurator.Shared.Web;

namespace Configurator.Configuration.Csv.Geofence;

/// <summary>
/// Writes a geofence to CSV bytes and reads a CSV file back into its tables.
/// </summary>
internal interface IGeofenceFileManager
{
    Task<Result<byte[]>> WriteAsync(Layout layout, BaseManualGeofence geofence, CancellationToken ct);

    Task<Result<List<TableParameters>>> ReadAsync(Stream fileStream, BaseManualGeofence geofence, CancellationToken ct);
}
