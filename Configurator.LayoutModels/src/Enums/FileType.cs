/*
 * File kinds written by name; after Unknown at 0, the two list types have fixed numbers 5 and 6.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FileType
{
    Unknown,
    IbeaconList = 5,
    IbuttonList = 6,
}
