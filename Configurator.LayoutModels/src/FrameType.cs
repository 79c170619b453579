/*
 * Frame kinds written by name; Geofence aliases ManualGeofence, so both equal 1.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FrameType
{
    Base = 0,
    ManualGeofence = 1,
    Geofence = ManualGeofence
}
