/*
 * Keeps a thread-safe map from port name to PortStatus for device and debug ports, and publishes
 * changes as port-availability events through the hub publisher. Arrival adds entries, and a
 * device's debug port is added alongside it. Connect and disconnect flip the IsConnected flag of a
 * tracked entry. Removal deletes device ports but keeps debug ports. Events follow successful
 * adds, successful removals and flag changes, plus a skip event when a debug port removal is
 * refused. Queries on an unknown port throw.
 */
using Microsoft.Extensions.Logging;
using Configurator.Base;
using Configurator.Base.Device;
using Communication.Base;
using EnsureThat;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Configurator.Messaging;
using Configurator.Messaging.Models;

namespace Configurator.Communication.PortTracking;

public class PortTracker : IPortTracker
{
    private readonly ITerminalHubPublisher _hubPublisher;

    private readonly ILogger _log = LoggingFacade.GetCurrentClassLogger();

    private readonly ConcurrentDictionary<string, PortStatus>
        _portStates = new ConcurrentDictionary<string, PortStatus>();

    public PortTracker(ITerminalHubPublisher hubPublisher)
    {
        _hubPublisher = hubPublisher;
    }

    public async Task SetConnectedAsync(string portName)
    {
        // An unknown port is ignored and no event is sent. The flag is set on the object held in
        // the map, so no re-insert is needed.
        if (!TryGetPortState(portName, out var trackerPortState))
        {
            _log.LogTrace(() => nameof(SetConnectedAsync) + '(' + portName + ") -> not found");
            return;
        }

        trackerPortState.IsConnected = true;
        _log.LogTrace(() => nameof(SetConnectedAsync) + '(' + portName + ") -> IsConnected: true");
        await PublishPortAvailabilityAsync(portName, PortAvailabilityEventType.PortStateUpdated);
    }

    /// <summary>
    /// The device stays plugged in, so the port stays tracked: only IsConnected is cleared and published.
    /// </summary>
    public async Task SetDisconnectedAsync(string portName)
    {
        if (!TryGetPortState(portName, out var trackerPortState))
        {
            _log.LogTrace(() => nameof(SetDisconnectedAsync) + '(' + portName + ") -> not found");
            return;
        }

        trackerPortState.IsConnected = false;
        _log.LogTrace(() => nameof(SetDisconnectedAsync) + '(' + portName + ") -> IsConnected: false");
        await PublishPortAvailabilityAsync(portName, PortAvailabilityEventType.PortStateUpdated);
    }

    public bool IsConnected(string portName)
    {
        // An unknown port throws ArgumentOutOfRangeException here, whereas the setters ignore it.
        if (!TryGetPortState(portName, out PortStatus? existingPort))
        {
            _log.LogTrace(() => nameof(IsConnected) + '(' + portName + ") -> not found");
            throw new ArgumentOutOfRangeException(nameof(portName), "Port with address `" + portName + "` is unknown");
        }

        _log.LogTrace(() => nameof(IsConnected) + '(' + portName + ") -> IsConnected:" + existingPort.IsConnected);
        return existingPort.IsConnected;
    }

    public bool IsDebugPort(string portName)
    {
        if (!TryGetPortState(portName, out var trackerPortState))
        {
            _log.LogTrace(() => nameof(IsDebugPort) + '(' + portName + ") -> not found");
            throw new ArgumentOutOfRangeException(nameof(portName), "Port with address `" + portName + "` is unknown");
        }

        var response = trackerPortState.Type is PortType.Debug;
        _log.LogTrace(() => nameof(IsDebugPort) + '(' + portName + ") -> " + response);
        return response;
    }

    public async Task SetArrivedAsync(AvailableDevice device, bool isConnected = false)
    {
        // Devices outside the new platform are not tracked at all, and neither are their debug
        // ports.
        if (!device.DeviceFamily.IsNewPlatform())
        {
            return;
        }

        _log.LogTrace(() => nameof(SetArrivedAsync) + "() -> " + device);
        var successfulAdd = AddPort(new PortStatus(device.PortName, PortType.Device, isConnected) );
        // A port that is already tracked produces no event and keeps its old IsConnected value;
        // the debug port is still processed.
        if (successfulAdd)
        {
            await PublishPortAvailabilityAsync(device.PortName, PortAvailabilityEventType.NewPortConnected);
        }

        if (!string.IsNullOrEmpty(device.DebugPortName))
        {
            await SetArrivedDebugPortAsync(device.DebugPortName);
        }
    }

    public async Task SetArrivedDebugPortAsync(string debugPortName)
    {
        EnsureArg.IsNotEmpty(debugPortName, nameof(debugPortName));
        _log.LogTrace(() => nameof(SetArrivedDebugPortAsync) + "() -> " + debugPortName);
        // Debug ports start disconnected here, and adding a name that is already tracked publishes
        // nothing.
        if (AddPort(new PortStatus(debugPortName, PortType.Debug, false)))
        {
            await PublishPortAvailabilityAsync(debugPortName, PortAvailabilityEventType.NewPortConnected);
        }
    }

    public async Task SetRemovedAsync(AvailableDevice device)
    {
        EnsureArg.IsNotNull(device, nameof(device));

        _log.LogTrace(() => nameof(SetRemovedAsync) + "() -> " + device);
        // The debug port name is not passed, so its entry is left as it is.
        _ = await RemovePort(device.PortName);
    }

    private async Task<bool> RemovePort(string? portName)
    {
        // The lookup comes first, so IsDebugPort below cannot throw for an unknown name.
        if (!TryGetPortState(portName ?? "", out var portStatus))
        {
            _log.LogTrace(() => nameof(RemovePort) + '(' + portName + ") -> not found");
            return false;
        }

        _log.LogInformation(nameof(RemovePort) + '(' + portName + ") -> removing");
        // Debug-type entries are kept: only a PortSkipped event goes out, and the caller gets
        // false.
        if (IsDebugPort(portName))
        {
            _log.LogInformation(nameof(RemovePort) + '(' + portName + ") -> port is debug port, skipping");
            await PublishPortAvailabilityAsync(portName, PortAvailabilityEventType.PortSkipped);
            return false;
        }

        _log.LogInformation(nameof(RemovePort) + '(' + portName + ") -> removed");
        // TryRemove can still fail if another call removed the entry after the lookup, and then no
        // event is published.
        if (_portStates.TryRemove(portName, out portStatus))
        {
            await PublishPortAvailabilityAsync(portName, PortAvailabilityEventType.PortDisconnected);
            return true;
        }

        return false;
    }

    private bool AddPort(PortStatus portStatus)
    {
        // The lookup avoids a needless TryAdd. TryAdd still returns false if another thread added
        // the same name in between, so only one of the racing callers publishes the arrival.
        if (TryGetPortState(portStatus.Address, out var trackerPortState))
        {
            _log.LogTrace(() => nameof(AddPort) + '(' + portStatus.Address + ") -> already exists");
            return false;
        }

        var addSuccessful = _portStates.TryAdd(portStatus.Address, portStatus);
        _log.LogTrace(() => nameof(AddPort) + '(' + portStatus.Address + ") -> success: " + addSuccessful);

        return addSuccessful;
    }

    private bool TryGetPortState(string portName, out PortStatus trackerPortState)
    {
        // On a miss the out value is the default, and callers read it only after a true result.
        return _portStates.TryGetValue(portName, out trackerPortState!);
    }

    private async Task PublishPortAvailabilityAsync(string portName, PortAvailabilityEventType eventType)
    {
        // Each event carries only the port name and the event type, and the caller awaits the hub
        // send.
        var eventData = new PortAvailability(portName, eventType);
        _log.LogDebug(nameof(PublishPortAvailabilityAsync) + '(' + portName + ") -> " + eventType);
        await _hubPublisher.SendPortAvailabilityEventAsync(eventData);
    }
}
