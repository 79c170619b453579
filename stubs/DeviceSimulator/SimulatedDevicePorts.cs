// Stand-in for a real device, built only where the stand-in of Microsoft.Management.Infrastructure is
// (not on Windows): shows each present simulated device to the port discovery as a USB device with two
// serial interfaces, its data port (interface MI_00) and its debug port (MI_02).
using System.Text;
using Microsoft.Management.Infrastructure;

namespace DeviceSimulator;

public static class SimulatedDevicePorts
{
    /// <summary>
    /// USB vendor and product id of the simulated devices, as DynamicFeature.ComPortVidPidPairs lists them.
    /// </summary>
    public const string VidPid = "1209:0001";

    private const string PortsClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";

    /// <summary>
    /// Until the returned handle is disposed, the PnP registry shows the ports of the devices that are
    /// present (a rebooting device is absent). A device's debug port is named "&lt;port&gt;-debug".
    /// </summary>
    public static IDisposable PublishPorts(this SimulatedDeviceLinkFactory factory) =>
        PnPEntityRegistry.Publish(() => factory.Ports.SelectMany(port =>
        {
            // Both interfaces share the instance id up to the interface number, as on a real device.
            var instance = $"7&{Convert.ToHexString(Encoding.UTF8.GetBytes(port))}&0";
            var (vid, pid) = (VidPid[..4], VidPid[5..]);
            return new[]
            {
                new PnPEntity($@"USB\VID_{vid}&PID_{pid}&MI_00\{instance}&0000", $"USB Serial Device ({port})", PortsClassGuid),
                new PnPEntity($@"USB\VID_{vid}&PID_{pid}&MI_02\{instance}&0002", $"USB Serial Device ({port}-debug)", PortsClassGuid),
            };
        }));
}
