using Configurator.Base.Device;

namespace Communication.Base.DiscoveringServices;

/// <summary>
/// Told by a discovering service of each device that appears or goes away; PortName is the
/// device's address.
/// </summary>
public interface IDeviceRegister
{
    Task DeviceArrivedAsync(PortChangedEventArgs args, CancellationToken ct);

    Task DeviceRemovedAsync(PortChangedEventArgs args, CancellationToken ct);
}
