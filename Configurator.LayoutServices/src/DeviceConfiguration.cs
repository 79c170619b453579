/*
 * Groups everything saved for one device configuration: the file name, optional FOTA file id,
 * device parameter contexts keyed by int id, geofence parameter contexts keyed by string id,
 * manual geozones, the layout and the device guide.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Geofence;
using Configurator.ParameterEditor.Models.Parameters;
using System.Text.Json.Serialization;



namespace Configurator.LayoutServices;

public class DeviceConfiguration
{
    // json ignore preventing from fetching of primary key from API
    [JsonIgnore]
    public int Id { get; set; }
    public string FileName { get; init; }
    /// <summary>
    /// When serializing, the id is omitted if it is 0.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int FotaFileId { get; init; }
    /// <summary>
    /// Collections and nested objects start out empty rather than null when they are not provided.
    /// </summary>
    public Dictionary<int, ParameterContext> Properties { get; init; } = [];
    public Dictionary<string, ParameterContext> GeofenceProperties { get; init; } = [];
    public Dictionary<int, ManualGeozone> Geozones { get; init; } = [];
    public Layout Layout { get; set; } = new();
    public DeviceGuide DeviceGuide { get; init; } = new();
}
