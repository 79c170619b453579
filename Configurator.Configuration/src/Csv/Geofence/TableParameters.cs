/*
 * Holds a named table whose rows are arrays of geofence parameters.
 */
using System.Collections.Generic;

namespace Configurator.Configuration.Csv.Geofence
{
    /// <summary>
    /// Record equality compares Rows by list reference, not by contents.
    /// </summary>
    public record TableParameters(string Name,
                                  List<GeofenceParameter[]> Rows);
}
