/*
 * Stores a point's longitude and latitude as strings and converts either to a requested type on
 * demand.
 */
using System;

namespace Configurator.LayoutModels.Geofence;

public record Coordinate(
    string Longitude,
    string Latitude
)
{
    /// <summary>
    /// Parsing follows the current culture, so the decimal separator must match it.
    /// </summary>
    public T GetLongitudeAs<T>() => (T)Convert.ChangeType(Longitude, typeof(T));

    public T GetLatitudeAs<T>() => (T)Convert.ChangeType(Latitude, typeof(T));
}
