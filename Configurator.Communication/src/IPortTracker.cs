using Configurator.Base.Device;

namespace Configurator.Communication;

/// <summary>
/// Tracks the device and debug ports that are present and connected, and publishes their changes.
/// </summary>
public interface IPortTracker
{
    Task SetConnectedAsync(string portName);
    Task SetDisconnectedAsync(string portName);
    bool IsConnected(string portName);
    bool IsDebugPort(string portName);
    Task SetArrivedAsync(AvailableDevice device, bool isConnected = false);
    Task SetArrivedDebugPortAsync(string debugPortName);
    Task SetRemovedAsync(AvailableDevice device);
}
