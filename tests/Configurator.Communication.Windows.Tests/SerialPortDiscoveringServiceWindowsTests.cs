using System.Threading.Channels;
using Communication.Base.DiscoveringServices;
using Configurator.Base;
using Configurator.Base.Device;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Management.Infrastructure;

namespace Configurator.Communication.Windows.Tests;

public class SerialPortDiscoveringServiceWindowsTests
{
    /// <summary>
    /// The device class of serial ports; the last entry below uses a different class.
    /// </summary>
    private const string PortsClass = "{4d36e978-e325-11ce-bfc1-08002be10318}";

    [Fact]
    public async Task ReportsAConfiguredUsbDeviceWithItsDebugPortAndThenItsLoss()
    {
        // Only the first two entries share the allowed VID/PID pair and the instance segment
        // 7&AB12, so one device is expected, with its MI_02 port as the debug port. The third has
        // PID 0002, which is not configured, and the fourth is not in the ports class.
        List<PnPEntity> entities =
        [
            new(@"USB\VID_1209&PID_0001&MI_02\7&AB12&0&0002", "USB Serial Device (SIM7-debug)", PortsClass),
            new(@"USB\VID_1209&PID_0001&MI_00\7&AB12&0&0000", "USB Serial Device (SIM7)", PortsClass),
            new(@"USB\VID_1209&PID_0002&MI_00\7&CD34&0&0000", "USB Serial Device (OTHER)", PortsClass),
            new(@"USB\VID_1209&PID_0001&MI_00\7&EF56&0&0000", "Modem (NOTAPORT)", "{4d36e96d-e325-11ce-bfc1-08002be10318}"),
        ];
        // The service reads the list from another thread while the test clears it, so both sides
        // take the same lock and the reader gets a copy.
        using var publication = PnPEntityRegistry.Publish(() => { lock (entities) return entities.ToArray(); });
        var register = new Register();
        // StartedLifetime's ApplicationStarted token is created already cancelled, so anything
        // waiting for the application start goes on at once.
        var service = new SerialPortDiscoveringServiceWindows(NullLoggerFactory.Instance, register, new StartedLifetime(), new Features());
        await service.StartAsync(CancellationToken.None);

        var expected = new DiscoveredDevice("SIM7") { DebugPortAddress = "SIM7-debug" };
        // Bounded to 10 s so a missing event fails the test instead of hanging it.
        Assert.Equal((true, expected), await register.Events.Reader.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(10)));
        // Emptying the list stands for unplugging the device; the same device must then be
        // reported as removed.
        lock (entities) entities.Clear();
        Assert.Equal((false, expected), await register.Events.Reader.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(10)));
        await service.StopAsync(CancellationToken.None);
        // Nothing more may arrive after stopping, such as a repeated arrival or removal.
        Assert.False(register.Events.Reader.TryRead(out _));
    }

    private sealed class Register : IDeviceRegister
    {
        /// <summary>
        /// Unbounded, so the service's writes never wait on the test.
        /// </summary>
        public Channel<(bool Arrived, DiscoveredDevice Device)> Events { get; } = Channel.CreateUnbounded<(bool, DiscoveredDevice)>();

        public Task DeviceArrivedAsync(PortChangedEventArgs args, CancellationToken ct) => Events.Writer.WriteAsync((true, args.DiscoveredDevice), ct).AsTask();

        public Task DeviceRemovedAsync(PortChangedEventArgs args, CancellationToken ct) => Events.Writer.WriteAsync((false, args.DiscoveredDevice), ct).AsTask();
    }

    private sealed class Features : IDynamicFeaturesChecker
    {
        /// <summary>
        /// Only the VID:PID allow-list is supplied; every other feature gives its default.
        /// </summary>
        public T? GetFeature<T>(DynamicFeature feature) =>
            feature == DynamicFeature.ComPortVidPidPairs ? (T)(object)new[] { "1209:0001" } : default;

        public bool HasFeatureFlag(DynamicFeature feature) => false;

        public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion) => false;
    }

    private sealed class StartedLifetime : IHostApplicationLifetime
    {
        public CancellationToken ApplicationStarted { get; } = new(true);
        public CancellationToken ApplicationStopping => CancellationToken.None;
        public CancellationToken ApplicationStopped => CancellationToken.None;

        public void StopApplication()
        {
        }
    }
}
