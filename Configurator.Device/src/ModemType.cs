/*
 * Modem kinds, serialized to JSON by name rather than number.
 */
using System.Text.Json.Serialization;

namespace Configurator.Device;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ModemType
{
    Unknown = 0,
    Cydevex = 1,
    Meig = 2,
    Netprisma = 3,
    Nb1 = 4,
}
