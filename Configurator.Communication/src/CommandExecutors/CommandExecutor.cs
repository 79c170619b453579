/*
 * Holds the executor's shared state and public surface: the command-group properties, the device
 * event, the link fields guarded by _locker, and the handler that turns BRIRENEX command-channel
 * messages into terminal lines for the hub publisher.
 */
using System;
using System.Linq;
using Configurator.Device;
using System.Threading;
using Configurator.Communication.Brirenex;
using Configurator.Messaging;
using Communication.Base;
using Microsoft.Extensions.Logging;
using Configurator.Configuration;
using Configurator.Firmware.Models;
using Communication.Debug;
using EnsureThat;
using Configurator.Messaging.Models;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Parent class for commands when methods will be called by controllers in API.
/// e.g. CommandExecutor().Configuration.ReadConfigurationCommand(...)
/// </summary>
public sealed partial class CommandExecutor : ICommunication
{
    /// <summary>
    /// Raised for each device event forwarded from the current communicator.
    /// </summary>
    public event EventHandler<DeviceEventArgs>? OnDeviceEvent;

    
    /// <summary>
    /// These group properties are assigned only in InitCommands, which the public constructor
    /// calls.
    /// </summary>
    public IBluetoothCommands Bluetooth { get; private set; } = null!;

    public IConfigurationCommands Configuration { get; private set; } = null!;

    public IFileCommands Files { get; private set; } = null!;

    public IFirmwareUpdateCommands Firmware { get; private set; } = null!;

    public IGenericCommands Generic { get; private set; } = null!;

    public ILogFilterCommands LogFilter { get; private set; } = null!;

    public ISecurityCommands Security { get; private set; } = null!;

    public IStatusCommands Status { get; private set; } = null!;

    /// <summary>
    /// True whenever a link object exists, whether or not the device is flagged connected.
    /// </summary>
    public bool IsDeviceLinkEstablished => _deviceLink != null;

    public CommandExecutor(
        CurrentDevice currentDevice, 
        IConfigurationFileStore fileStore,
        IMessageTableLocator messageTableLocator,
        ILoggerFactory loggerFactory,
        IDeviceLinkFactory linkFactory,
        ITerminalHubPublisher hubPublisher, 
        IFirmwareContainerUnpacker firmwareContainerUnpacker)
        : this(currentDevice, linkFactory, hubPublisher)
    {
        // Assigned before InitCommands runs, because InitCommands passes this field to
        // FileManagement.
        _messageTableLocator = EnsureArg6.IsNotNull(messageTableLocator, null, nameof(messageTableLocator));
        InitCommands(currentDevice, fileStore, loggerFactory, firmwareContainerUnpacker);
    }

    /// <summary>
    /// Single-slot semaphore that serializes link creation, teardown, connect and disconnect; it is
    /// not reentrant.
    /// </summary>
    private readonly SemaphoreSlim _locker = new(1, 1);
    private readonly CurrentDevice _currentDevice;
    private readonly IDeviceLinkFactory _linkFactory;
    private readonly ITerminalHubPublisher _hubPublisher;
    private readonly IMessageTableLocator _messageTableLocator;
    private IDeviceLink? _deviceLink;
    private BrirenexCommunicator? _brirenexCommunicator;

    private CommandExecutor(CurrentDevice currentDevice, IDeviceLinkFactory linkFactory, ITerminalHubPublisher hubPublisher)
    {
        _currentDevice = currentDevice;
        _linkFactory = linkFactory;
        _hubPublisher = hubPublisher;
    }

    private void PublishBrirenexMessage(object? sender, BrirenexMessageEventArgs e)
    {
        // Only the command channel is published; messages on other channels are logged and
        // dropped.
        if (e.Channel != (int)Jalterex.Brirenex.ProtoMessages.BRIRENEXChannel.Cmd)
        {
            Log.LogWarning("Received BRIRENEX message channel {Channel} is unknown", e.Channel);
            return;
        }
        var asciiString = System.Text.Encoding.ASCII.GetString(e.Message);
        var receivedTime = DateTime.Now;
        // Each newline-separated line becomes one TerminalMessage, and all of them share one
        // timestamp; for example "a\nb\n" yields "a", "b" and an empty final line.
        var lines = asciiString.Split('\n');
        // The send is not awaited, and messages are grouped under the link name, or under an empty
        // name when no link exists.
        _ = _hubPublisher.SendPortMessagesForGroupAsync(_deviceLink?.LinkName ?? "", lines.Select(line => new TerminalMessage(receivedTime, line, _deviceLink?.LinkName ?? "")));
    }
}
