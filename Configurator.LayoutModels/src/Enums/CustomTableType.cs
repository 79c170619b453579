using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

/// <summary>
/// Unknown is last, so an unset table type is CustomSensorTable, not Unknown.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CustomTableType
{
    /// <summary>
    /// Custom sensor table comparer
    /// </summary>
    CustomSensorTable,

    /// <summary>
    /// Universal Bluetooth comparer
    /// </summary>
    UniversalBle,

    /// <summary>
    /// SMS event List comparer
    /// </summary>
    SmsEventList,
    Unknown
}
