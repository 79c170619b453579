using System.Collections.Concurrent;
using Communication.Base.DiscoveringServices;
using Configurator.Base.Device;
using Configurator.Communication;
using Configurator.Device;

namespace Configurator;

/// <summary>
/// Where the port discovery reports: a device that arrives is identified (through the open session
/// when it is the connected one, once it answers again after a reboot) and tracked; one that leaves is
/// dropped from the tracker.
/// </summary>
internal sealed class DeviceRegister(DeviceIdentifier identifier, IPortTracker tracker, CurrentDevice currentDevice) : IDeviceRegister
{
    private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(1);

    private readonly ConcurrentDictionary<string, AvailableDevice> _devices = new();

    public IReadOnlyCollection<AvailableDevice> Devices => _devices.Values.ToArray();

    public async Task DeviceArrivedAsync(PortChangedEventArgs args, CancellationToken ct)
    {
        while (true)
        {
            var connected = currentDevice.Connected && currentDevice.Port == args.PortName;
            var device = connected ? await identifier.IdentifyCurrentDeviceAsync(args, ct) : await identifier.IdentifyDeviceAsync(args, ct);
            if (device.IsSuccess)
            {
                _devices[args.PortName] = device.Value;
                await tracker.SetArrivedAsync(device.Value, connected);
                return;
            }

            if (!connected)
                return;
            // After a reboot the connected device is back before its session's link is: asked again
            // until the session answers, or ends.
            await Task.Delay(RetryDelay, ct);
        }
    }

    public async Task DeviceRemovedAsync(PortChangedEventArgs args, CancellationToken ct)
    {
        if (_devices.TryRemove(args.PortName, out var device))
            await tracker.SetRemovedAsync(device);
    }
}
