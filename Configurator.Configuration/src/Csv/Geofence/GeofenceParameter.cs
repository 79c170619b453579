using System.Diagnostics;
using System.Text.Json.Serialization;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.Csv.Geofence;

/// <inheritdoc />
[DebuggerDisplay("Id={Id}, Value={Value}")]
public record GeofenceParameter : RawParameter<string>
{
    /// <inheritdoc />
    [JsonConstructor]
    public GeofenceParameter(string id, string value) 
    {
        Id = id;
        Value = value;
    }

    /// <summary>
    /// Creates a new instance of <see cref="GeofenceParameter"/> with the specified geozone ID, parameter ID and value.
    /// </summary>
    /// <param name="geozoneId">The geozone ID.</param>
    /// <param name="id">The parameter ID.</param>
    /// <param name="value">The parameter value.</param>
    public GeofenceParameter(int geozoneId, string id, string value)
    {
        // Scoped ID combines parameter and geozone, e.g. id "Speed" with geozone 3 gives
        // "Speed-3".
        Id = $"{id}-{geozoneId}";
        Value = value;
    }

    /// <summary>
    /// Creates a new instance of <see cref="GeofenceParameter"/> with the specified geozone ID and parameter.
    /// </summary>
    /// <param name="geozoneId">The geozone ID.</param>
    /// <param name="parameter">The parameter.</param>
    public GeofenceParameter(int geozoneId, GeofenceParameter parameter) : this(geozoneId, parameter.Id, parameter.Value)
    {
    }
}
