using Communication.Base.DiscoveringServices;
using Configurator.Base.Communication;
using Configurator.Base.Device;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Abstractions;

namespace Communication.Base.Payload.Tests;

public class DiscoveringServiceBaseTests
{
    private sealed class StartedLifetime : IHostApplicationLifetime
    {
        public CancellationToken ApplicationStarted => new(true);
        public CancellationToken ApplicationStopping => CancellationToken.None;
        public CancellationToken ApplicationStopped => CancellationToken.None;
        public void StopApplication() { }
    }

    private sealed class Register : IDeviceRegister
    {
        public List<string> Events { get; } = [];

        public Task DeviceArrivedAsync(PortChangedEventArgs args, CancellationToken ct)
        {
            lock (Events) Events.Add($"arrived {args.PortName} {args.ConnectionType} {args.DiscoveredDevice.DebugPortAddress}");
            return Task.CompletedTask;
        }

        public Task DeviceRemovedAsync(PortChangedEventArgs args, CancellationToken ct)
        {
            lock (Events) Events.Add($"removed {args.PortName}");
            return Task.CompletedTask;
        }
    }

    // Finds the device in the first two rounds and nothing after.
    private sealed class FakeDiscovery(IDeviceRegister register)
        : DiscoveringServiceBase(ConnectionType.COMPort, NullLoggerFactory.Instance, register, new StartedLifetime())
    {
        private int _round;
        protected override int WaitBetweenDiscoveringMs => 5;

        protected override Task<HashSet<DiscoveredDevice>> DiscoverDeviceListCore(CancellationToken cancellationToken)
            => Task.FromResult(_round++ < 2 ? new HashSet<DiscoveredDevice> { new("COM7") { DebugPortAddress = "COM8" } } : []);
    }

    [Fact]
    public async Task FoundDevice_IsReportedOnce_ThenReportedLost()
    {
        var register = new Register();
        var service = new FakeDiscovery(register);

        await service.StartAsync(CancellationToken.None);
        for (var i = 0; i < 200 && register.Events.Count < 2; i++)
            await Task.Delay(10);
        await service.StopAsync(CancellationToken.None);

        Assert.Equal(["arrived COM7 COMPort COM8", "removed COM7"], register.Events);
    }
}
