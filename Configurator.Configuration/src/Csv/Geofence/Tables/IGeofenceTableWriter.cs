namespace Configurator.Configuration.Csv.Geofence.Tables;

/// <summary>
/// Writes one geofence CSV table: its name line, the header and the rows.
/// </summary>
internal interface IGeofenceTableWriter
{
    List<string> WriteTable();
}
