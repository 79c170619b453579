using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Base.Device;
using Configurator.Communication.PortTracking;
using Configurator.Messaging;
using Configurator.Messaging.Models;

namespace Configurator.Communication.Tests;

public class PortTrackerTests
{
    [Fact]
    public async Task DisconnectKeepsThePortTrackedAndPublishesItsState()
    {
        // The hub publisher is a recorder, so every port event is kept for the check below.
        var tracker = new PortTracker(Recorder.Create<ITerminalHubPublisher>(out var events));
        await tracker.SetArrivedAsync(new AvailableDevice(Rig.Port, "FT3000AA", ConnectionType.COMPort, Rig.Imei) { DeviceFamily = DeviceFamily.ATX });
        await tracker.SetConnectedAsync(Rig.Port);

        // Disconnecting keeps the port tracked. After the arrival's NewPortConnected, the three
        // connect and disconnect calls each publish only PortStateUpdated.
        await tracker.SetDisconnectedAsync(Rig.Port);
        Assert.False(tracker.IsConnected(Rig.Port));
        await tracker.SetConnectedAsync(Rig.Port);

        Assert.True(tracker.IsConnected(Rig.Port));
        Assert.Equal(
            [PortAvailabilityEventType.NewPortConnected, PortAvailabilityEventType.PortStateUpdated, PortAvailabilityEventType.PortStateUpdated, PortAvailabilityEventType.PortStateUpdated],
            events.Calls(nameof(ITerminalHubPublisher.SendPortAvailabilityEventAsync)).Select(args => ((PortAvailability)args[0]!).State));
    }
}
