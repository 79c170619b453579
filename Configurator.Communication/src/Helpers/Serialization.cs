using System.Text.Json.Serialization;

namespace Configurator.Communication.Helpers;

/// <summary>
/// Represents the type of firmware bundle item.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FirmwareBundleItemType
{
    /// <summary>Main firmware image.</summary>
    MainFw,

    /// <summary>External firmware module.</summary>
    ExtFw,

    /// <summary>Device tree blob.</summary>
    Dtb
}

/// <summary>
/// Represents the subtype of a firmware bundle item.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FirmwareBundleItemSubType
{
    /// <summary>Host MCU firmware.</summary>
    HostMcu,

    /// <summary>BLE MCU firmware.</summary>
    BleMcu,

    /// <summary>CAN MCU firmware.</summary>
    CanMcu
}
