/*
 * Holds the details of one device: four constructor-set values fix its identity, and the remaining
 * properties are settable and filled in afterwards. Equality and hashing use only those four
 * identity values, so two records with the same port name, hardware version, connection type and
 * Imei compare equal whatever their other details. Changing a settable property never changes the
 * hash of a device already stored in a set or dictionary.
 */
using Configurator.Base.Communication;

namespace Configurator.Base.Device;

public sealed class AvailableDevice : IEquatable<AvailableDevice>
{
    /// <summary>
    /// hwVersion and imei default to empty strings and the connection type defaults to COMPort, so
    /// a device built from a port name alone still has non-null identity values.
    /// </summary>
    public AvailableDevice(
        string portName,
        string hwVersion = "",
        ConnectionType connectionType = ConnectionType.COMPort,
        string imei = "")
    {
        ConnectionType = connectionType;
        PortName = portName;
        Imei = imei;
        HwVersion = hwVersion;
    }

    public string PortName { get; }
    public string? DebugPortName { get; set; }
    public string? FmType { get; set; }
    public string Imei { get; }
    public string? Firmware { get; set; }
    public int SpecId { get; set; }
    public string? HwVersion { get; }
    public ConnectionType ConnectionType { get; }
    public List<string>? Technologies { get; set; }
    public bool IsAuthorized { get; set; }
    public DeviceFamily DeviceFamily { get; set; }
    public bool IsConfigurable { get; set; }

    public bool Equals(AvailableDevice? other)
    {
        if (other == null)
        {
            return false;
        }

        return PortName == other.PortName
               && HwVersion == other.HwVersion
               && ConnectionType == other.ConnectionType
               && Imei == other.Imei;
    }

    public override bool Equals(object obj) => obj is AvailableDevice device && Equals(device);

    public override int GetHashCode()
    {
        return HashCode.Combine(
            PortName,
            Imei,
            HwVersion,
            ConnectionType);
    }

    public override string ToString()
    {
        // A null Technologies list prints as empty brackets, the same as an empty list.
        return $"{nameof(PortName)}: {PortName}, {nameof(DebugPortName)}: {DebugPortName}, " +
               $"{nameof(FmType)}: {FmType}, {nameof(Imei)}: {Imei}, {nameof(Firmware)}: {Firmware}, " +
               $"{nameof(SpecId)}: {SpecId}, {nameof(HwVersion)}: {HwVersion}, " +
               $"{nameof(ConnectionType)}: {ConnectionType}, {nameof(Technologies)}: " +
               $"[{string.Join(",", Technologies ?? new List<string>())}], {nameof(IsAuthorized)}: {IsAuthorized}, " +
               $"{nameof(DeviceFamily)}: {DeviceFamily}, " +
               $"{nameof(IsConfigurable)}: {IsConfigurable}";
    }
}
