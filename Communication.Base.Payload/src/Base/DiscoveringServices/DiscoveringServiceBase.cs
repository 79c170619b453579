using Configurator.Base.Communication;
using Configurator.Base.Device;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Communication.Base.DiscoveringServices;

/// <summary>
/// Once the host has started, lists the devices every <see cref="WaitBetweenDiscoveringMs"/> and
/// reports to the register each device that is new since the last list, and each that is gone.
/// </summary>
public abstract class DiscoveringServiceBase : BackgroundService
{
    private readonly ConnectionType _connectionType;
    private readonly IDeviceRegister _deviceRegister;
    private readonly IHostApplicationLifetime _lifetime;
    private readonly ILogger _logger;
    /// <summary>
    /// The devices reported in the last round. HashSet equality of DiscoveredDevice decides which
    /// devices count as new and which as gone.
    /// </summary>
    private HashSet<DiscoveredDevice> _knownDevices = [];

    protected DiscoveringServiceBase(ConnectionType connectionType, ILoggerFactory loggerFactory,
        IDeviceRegister deviceRegister, IHostApplicationLifetime lifetime)
    {
        _connectionType = connectionType;
        _deviceRegister = deviceRegister;
        _lifetime = lifetime;
        // The log category is the concrete subclass, not this base class.
        _logger = loggerFactory.CreateLogger(GetType());
    }

    /// <summary>
    /// The wait starts after reporting ends, so one round lasts discovery plus reporting plus this
    /// many milliseconds (1000 by default).
    /// </summary>
    protected virtual int WaitBetweenDiscoveringMs => 1000;

    /// <summary>
    /// Must return the full current set, not a change list. An empty set reports every known device
    /// as removed.
    /// </summary>
    protected abstract Task<HashSet<DiscoveredDevice>> DiscoverDeviceListCore(CancellationToken cancellationToken);

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Only cancellation from stoppingToken is swallowed. Any other exception, from discovery
        // or the register, ends this service with a fault.
        try
        {
            // No discovery runs before ApplicationStarted. If the host has already started,
            // Register runs the callback at once, so the wait does not hang.
            var started = new TaskCompletionSource();
            await using (_lifetime.ApplicationStarted.Register(() => started.TrySetResult()))
            {
                await started.Task.WaitAsync(stoppingToken);
            }

            while (!stoppingToken.IsCancellationRequested)
            {
                // WaitAsync lets StopAsync, also when a discovery calls it, end the loop without
                // waiting for that discovery.
                var devices = await DiscoverDeviceListCore(stoppingToken).WaitAsync(stoppingToken);
                // Changes are reported before the delay, so a new device is seen within one round.
                await ReportChangesAsync(devices, stoppingToken);
                await Task.Delay(WaitBetweenDiscoveringMs, stoppingToken);
            }
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
        }
    }

    /// <summary>
    /// Removals are reported before arrivals. Either kind passes the device's Address, the
    /// connection type and the device itself.
    /// </summary>
    private async Task ReportChangesAsync(HashSet<DiscoveredDevice> devices, CancellationToken ct)
    {
        foreach (var lost in _knownDevices.Except(devices))
        {
            _logger.LogInformation("{ConnectionType} device {Address} removed", _connectionType, lost.Address);
            await _deviceRegister.DeviceRemovedAsync(new PortChangedEventArgs(lost.Address, _connectionType, lost), ct);
        }

        foreach (var found in devices.Except(_knownDevices))
        {
            _logger.LogInformation("{ConnectionType} device {Address} arrived", _connectionType, found.Address);
            await _deviceRegister.DeviceArrivedAsync(new PortChangedEventArgs(found.Address, _connectionType, found), ct);
        }

        // This keeps the set returned by DiscoverDeviceListCore and compares it next round, so the
        // subclass must not change it afterwards. It is only updated once every change has been
        // reported.
        _knownDevices = devices;
    }
}
