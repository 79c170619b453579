/*
 * Event data carrying available devices. ToString lists their FmType values in brackets, or empty
 * brackets when the list is null.
 */
using Configurator.Base.Device;

namespace Configurator.Device.EventArguments;

public class AvailableDevicesEventArgs : EventArgs
{
    public List<AvailableDevice> Devices { get; set; } = [];

    public override string ToString() => $"[ {string.Join(", ", Devices?.Select(device => device.FmType) ?? Enumerable.Empty<string>())} ]";
}
