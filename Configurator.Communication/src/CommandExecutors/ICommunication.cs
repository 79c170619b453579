using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// One connection's worth of device access: each subsystem's commands are reached through a
/// property of this interface. Replies to requests go to the IBrirenexDialog passed to ProcessDialog,
/// which also handles PIN entry, keep-awake messages and entering configuration mode for that
/// dialog. OnDeviceEvent carries only events the device sends on its own. With ignoreInitialization
/// false, ConnectToDeviceAsync also runs the firmware check and possible update, so pass true when
/// only the link is wanted. After anything that reboots the device, resume with WaitForReboot,
/// since it succeeds only once the device is reachable again. TerminateDeviceLink and
/// EstablishDeviceLink return a plain Task with no Result, unlike connect and disconnect.
/// </summary>
public interface ICommunication
{
    /// <summary>
    /// Raised when a device-originated BRIRENEX event arrives (not a reply to a request).
    /// </summary>
    event EventHandler<DeviceEventArgs>? OnDeviceEvent;

    #region Command Executors
    /// <summary>
    /// Provides access to configuration-related commands for managing device settings.
    /// </summary>
    IConfigurationCommands Configuration { get; }

    /// <summary>
    /// Provides access to generic device commands that are not specific to any particular subsystem,
    /// such as obtaining device information or sending raw text commands.
    /// </summary>
    IGenericCommands Generic { get; }

    /// <summary>
    /// Provides access to security-related commands for managing device keywords and security status.
    /// </summary>
    ISecurityCommands Security { get; }

    /// <summary>
    /// Provides access to file transfer commands for downloading files, captures and dumps from the device.
    /// </summary>
    IFileCommands Files { get; }

    /// <summary>
    /// Provides access to firmware update commands for performing firmware, DTB, and other component updates.
    /// </summary>
    IFirmwareUpdateCommands Firmware { get; }

    /// <summary>
    /// Provides access to log filter commands for retrieving and managing log filters used for logging.
    /// </summary>
    ILogFilterCommands LogFilter { get; }

    /// <summary>
    /// Provides access to status commands for retrieving internal device status and SIM security status.
    /// </summary>
    IStatusCommands Status { get; }

    /// <summary>
    /// Provides access to Bluetooth commands for Bluetooth Low Energy (BLE) operations on the device.
    /// </summary>
    IBluetoothCommands Bluetooth { get; }
    #endregion

    /// <summary>
    /// Indicates whether the device link is established and operational.
    /// </summary>
    public bool IsDeviceLinkEstablished { get; }
    
    /// <summary>
    /// Connects to the device and optionally checks/updates its firmware.
    /// </summary>
    /// <param name="ignoreInitialization">Whether to skip automatic firmware check and update process.</param>
    /// <param name="ct">Cancellation token for the operation.</param>
    /// <returns>Result indicating whether the device was successfully connected to, or an error if connection failed.</returns>
    Task<Result> ConnectToDeviceAsync(bool ignoreInitialization, CancellationToken ct);

    /// <summary>
    /// Disconnects from the currently connected device and shuts down all communication operations.
    /// </summary>
    /// <param name="ct">Cancellation token for the operation.</param>
    /// <returns>Result indicating whether the device was successfully disconnected from, or an error if disconnection failed.</returns>
    Task<Result> DisconnectFromDeviceAsync(CancellationToken ct);

    /// <summary>
    /// Processes the provided dialog by performing the specified dialog processing workflow, including
    /// seamlesly entering pin code and sending keep awake messages.
    /// Enters configuration mode and checks for errors.
    /// </summary>
    /// <param name="dialog">The BRIRENEX dialog to be processed.</param>
    /// <param name="ct">The cancellation token that can be used to cancel the operation.</param>
    /// <returns>A result indicating the outcome of the dialog processing operation.</returns>
    Task<Result> ProcessDialog(IBrirenexDialog dialog, CancellationToken ct);

    /// <summary>
    /// Waits until the device reboots and re-establishes the device link.
    /// Returns success only when the device is confirmed reachable after the transition.
    /// </summary>
    /// <param name="ct">Cancellation token to allow for cancellation of the operation.</param>
    /// <returns>Result indicating the outcome of the operation.</returns>
    Task<Result> WaitForReboot(CancellationToken ct);

    /// <summary>
    /// Safely terminates the established connection with a device, ensuring that the communication link is closed in an orderly manner.
    /// </summary>
    Task TerminateDeviceLink(CancellationToken ct);

    /// <summary>
    /// Establishes a reliable communication link with the target device, preparing it for data exchange and command execution.
    /// </summary>
    Task EstablishDeviceLink(CancellationToken ct);
}
