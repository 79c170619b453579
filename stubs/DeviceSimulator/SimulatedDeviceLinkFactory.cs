// Stand-in for a real device: hands out in-memory links to the simulated devices registered here,
// one device per port name, and to their debug ports, in place of serial ports.
using System.Collections.Concurrent;
using Communication.Base;
using Configurator.Base.Communication;

namespace DeviceSimulator;

public sealed class SimulatedDeviceLinkFactory : IDeviceLinkFactory
{
    private readonly ConcurrentDictionary<string, SimulatedDevice> _devices = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Registers a device at <paramref name="port"/>, replacing one registered there before.
    /// </summary>
    public SimulatedDevice AddDevice(string port, SimulatedDeviceOptions options) =>
        _devices[port] = new SimulatedDevice(port, options);

    /// <summary>
    /// Ports whose device is present now; a rebooting device is absent until it is up again.
    /// </summary>
    public IReadOnlyCollection<string> Ports => _devices.Values.Where(d => d.IsUp).Select(d => d.Port).ToArray();

    public Task<IDeviceLink> Create(string port, ConnectionType connectionType, CancellationToken ct)
    {
        if (!IsLinkPossible(port, connectionType))
        {
            throw new IOException($"{port} is not available");
        }

        var link = new InMemoryDeviceLink(_devices[port]);
        if (!_devices[port].TryAttach(link))
        {
            throw new IOException($"{port} is not available");
        }

        return Task.FromResult<IDeviceLink>(link);
    }

    /// <summary>
    /// A link to the debug port of a device registered here, opened by the port name "&lt;port&gt;-debug".
    /// </summary>
    public SimulatedDebugLink CreateDebugLink() => new(port => _devices.GetValueOrDefault(port));

    public bool IsLinkPossible(string port, ConnectionType connectionType) =>
        connectionType == ConnectionType.COMPort && _devices.TryGetValue(port, out var device) && device.IsUp;
}
