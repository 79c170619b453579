namespace Configurator.Configuration.Csv.Geofence.Tables;

/// <summary>
/// Reads the rows of one geofence CSV table from the reader.
/// </summary>
internal interface IGeofenceTableImporter
{
    Task<List<GeofenceParameter[]>> ImportTableAsync(StreamReader reader, string tableName, CancellationToken ct);
}
