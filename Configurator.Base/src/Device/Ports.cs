using Configurator.Base.Communication;

namespace Configurator.Base.Device;

public enum PortType
{
    Device,
    Debug
}

public class PortStatus(string address, PortType type, bool isConnected)
{
    public string Address { get; } = address;
    public PortType Type { get; } = type;
    public bool IsConnected { get; set; } = isConnected;
}

/// <summary>
/// A port found by discovery, with the debug port of the same device when there is one.
/// </summary>
public record DiscoveredDevice(string Address)
{
    public string? DebugPortAddress { get; init; }
}

public class PortChangedEventArgs(string portName, ConnectionType connectionType, DiscoveredDevice discoveredDevice) : EventArgs
{
    public string PortName { get; } = portName;
    public ConnectionType ConnectionType { get; } = connectionType;
    public DiscoveredDevice DiscoveredDevice { get; } = discoveredDevice;
}
