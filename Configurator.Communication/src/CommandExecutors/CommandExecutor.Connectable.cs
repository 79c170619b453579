/*
 * Manages the connection to the device under one SemaphoreSlim. A link-layer IDeviceLink from the
 * factory is wrapped in a BrirenexCommunicator whose events are forwarded, and connect, disconnect
 * and reboot waiting are built on creating and tearing down that pair. Public methods take _locker
 * and then call the WithoutLock helpers. Because the semaphore is not reentrant, a method that
 * calls another locking method does so before taking the lock itself. Connection state lives in
 * the shared CurrentDevice flags Initialized, Connected and Connecting, and ProcessDialog checks
 * Connected before any dialog is sent.
 */
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Communication.Dialogs;
using Configurator.Configuration;
using Configurator.Device;
using Configurator.Firmware.Models;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Communication.Base;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Communication.Brirenex;

namespace Configurator.Communication.CommandExecutors;

public sealed partial class CommandExecutor : ICommunication
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
    /// <summary>
    /// Poll interval in milliseconds, used by CycleRebootWait between availability checks and again
    /// after a retried exception.
    /// </summary>
    private const int MillisecondsBetweenDeviceChecks = 3000;
    
    /// <summary>
    /// Connects to device and initializes it.
    /// </summary>
    /// <param name="ignoreInitialization">
    /// Ignores uninitialized device configurator.
    /// Usually used to reconnect when device just changed it's value of region.
    /// </param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of operation.</returns>
    public async Task<Result> ConnectToDeviceAsync(bool ignoreInitialization, CancellationToken ct)
    {
        // Precondition: the device must already be marked initialized, unless the caller opts out,
        // and a port must be known; otherwise nothing is attempted and no lock is taken.
        if ((!_currentDevice.Initialized && !ignoreInitialization) || string.IsNullOrEmpty(_currentDevice.Port))
        {
            return Result.Fail(Resources.DeviceNotConnected);
        }

        // An existing connection is closed before _locker is taken, because
        // DisconnectFromDeviceAsync acquires the same non-reentrant semaphore and would wait
        // forever if it were called while the lock is held.
        if (_currentDevice.Connected)
        {
            await DisconnectFromDeviceAsync(ct);
        }

        await _locker.WaitAsync(ct);
        try
        {
            // Connecting stays true for the whole attempt and is cleared in finally whatever the
            // outcome.
            _currentDevice.Connecting = true;
            // A link left in place, for example by EstablishDeviceLink, is reused; otherwise one
            // is created here, which also sets _brirenexCommunicator.
            if (_deviceLink == null)
            {
                await CreateDeviceLinkWithoutLock(ct);
            }

            var d = new ConnectDialog();
            var res = await _brirenexCommunicator!.PerformDialog(d, ct);
            if (res.IsSuccess)
            {
                // Only a successful ConnectDialog marks the device both initialized and connected.
                _currentDevice.Initialized = true;
                _currentDevice.Connected = true;
                return Result.Ok();
            }

            _currentDevice.Initialized = false;
            _currentDevice.Connected = false;
        }
        catch (Exception e)
        {
            Log.LogWarning(e, "Error on device connect");
            _currentDevice.Initialized = false;
            _currentDevice.Connected = false;
        }
        finally
        {
            // A failed attempt, whether the dialog failed or an exception was thrown, tears down
            // the link so that no half-open link remains for the next call.
            if (!_currentDevice.Connected)
            {
                await TerminateDeviceLinkWithoutLock();
            }

            _currentDevice.Connecting = false;
            _locker.Release();
        }

        // Reached after a failed dialog or a caught exception; cancellation while waiting for the
        // lock is thrown to the caller instead.
        return Result.Fail(Resources.DeviceNotConnected);
    }

    /// <summary>
    /// Disconnects from device.
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>The task of the communication with the device.</returns>
    public async Task<Result> DisconnectFromDeviceAsync(CancellationToken ct)
    {
        // Nothing to do when not connected, and in that case the lock is not touched.
        if (!_currentDevice.Connected)
        {
            return Result.Ok();
        }

        await _locker.WaitAsync(ct);
        try
        {
            if (_brirenexCommunicator != null)
            {
                var d = new DisconnectDialog();
                // The DisconnectDialog result is discarded: teardown in finally runs regardless,
                // and Ok is returned unless an exception occurs.
                _ = await _brirenexCommunicator.PerformDialog(d, ct);
            }

            return Result.Ok();
        }
        catch (Exception e)
        {
            Log.LogError(e, "Error on device disconnect");
        }
        finally
        {
            // The finally block drops the link and resets Connected, Initialized and the cached
            // hardware option values even when the dialog threw, so a failed disconnect still
            // leaves the device marked disconnected.
            await TerminateDeviceLinkWithoutLock();
            _currentDevice.Connected = false;
            _currentDevice.Initialized = false;
            _currentDevice.HardwareInfo.HardwareOptionValues.Clear();
            _locker.Release();
        }

        // Only reached when the dialog threw; the state was still reset above.
        return Result.Fail(Resources.Fail);
    }
    
    /// <summary>
    ///  Performs a BRIRENEX dialog
    /// </summary>
    /// <param name="dialog"><inheritdoc cref="IBrirenexDialog"/></param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>The communiaction result.</returns>
    public Task<Result> ProcessDialog(IBrirenexDialog dialog, CancellationToken ct)
    {
        // Dialogs are forwarded only when the device is flagged connected and both the link and
        // the communicator exist; this path does not take _locker.
        if (_currentDevice.Connected && IsDeviceLinkEstablished && _brirenexCommunicator != null)
        {
            return _brirenexCommunicator.PerformDialog(dialog, ct);
        }
        
        // Instead of throwing, the dialog itself is marked failed and its InteractionResult is
        // returned as a failed Result.
        dialog.SetError("Device not connected");
        return Task.FromResult(dialog.InteractionResult);
    }

    /// <summary>
    /// Waits for a device to reboot
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    public async Task<Result> WaitForReboot(CancellationToken ct)
    {
        // Port and connection type are captured before teardown so that polling can target the
        // same address afterwards.
        var address = _currentDevice.Port;
        if (string.IsNullOrEmpty(address))
        {
            return Result.Fail("Device not connected ");
        }
        var connectionType = _currentDevice.ConnectionType;
        try
        {
            // A failure while closing the old link is only logged, and the wait goes on.
            await TerminateDeviceLink(ct);
        }
        catch (Exception e)
        {
            Log.LogError(e, "Unexpected fail while terminating {Address}", address);
        }

        return await CycleRebootWait(address, connectionType, ct);
    }

    /// <summary>
    /// Polls every MillisecondsBetweenDeviceChecks until the factory reports the address reachable,
    /// then creates a link if none exists and returns Ok. It returns Fail on cancellation or when
    /// ShouldRetryOnException refuses another try. The attempt counter rises only when link
    /// creation is tried, so simple unavailability keeps polling until cancelled.
    /// </summary>
    private async Task<Result> CycleRebootWait(string address, ConnectionType connectionType, CancellationToken ct)
    {
        var currentReconnectAttempts = 0;
        
        while (!ct.IsCancellationRequested)
        {
            try
            {
                if (_linkFactory.IsLinkPossible(address, connectionType))
                {
                    if (_deviceLink == null)
                    {
                        Log.LogInformation("Device alive - {Address} is available. Will connect", address);
                        currentReconnectAttempts++;
                        await CreateDeviceLinkWithoutLock(ct);
                    }
                    else
                    {
                        Log.LogInformation("Device alive - {Address} is already connected", address);
                    }
                    
                    return Result.Ok();
                }
                
                await Task.Delay(MillisecondsBetweenDeviceChecks, ct);
            }
            catch (Exception e)
            {
                // A cancellation during the delay at the end of the try also lands here and stops
                // the loop, because ShouldRetryOnException returns false for
                // OperationCanceledException.
                var shouldRetry = ShouldRetryOnException(e, address, currentReconnectAttempts);
                if (!shouldRetry)
                {
                    break;
                }

                // The retry delay can itself be cancelled; cancellation here ends the loop with
                // Fail rather than throwing.
                try
                {
                    await Task.Delay(MillisecondsBetweenDeviceChecks, ct);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }

        return Result.Fail("Failed to reconnect to the device.");
    }

    /// <summary>
    /// IOExceptions are retried while fewer than four creation attempts have been made: after the
    /// fourth failed attempt the count is 4, and 4 &lt; 4 is false, so the loop stops. Cancellation
    /// is never retried; any other exception is retried.
    /// </summary>
    private static bool ShouldRetryOnException(Exception ex, string address, int currentReconnectAttempts)
    {
        var shouldRetry = ex switch
        {
            IOException => currentReconnectAttempts < 4,
            OperationCanceledException => false,
            _ => true
        };

        Log.LogDebug(ex, "Failed to reconnect to {Address} on attempt #{AttemptNo}, will retry: {ShouldRetry}", address, currentReconnectAttempts, shouldRetry);
        return shouldRetry;
    }

    /// <summary>
    /// Establishes a link layer connection to the device
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    public async Task EstablishDeviceLink(CancellationToken ct)
    {
        // Without a port there is nothing to link to, so the method returns silently.
        if (string.IsNullOrEmpty(_currentDevice.Port))
        {
            return;
        }
        
        // An existing link is closed through the locking TerminateDeviceLink before this method
        // takes _locker itself, since the semaphore is not reentrant.
        if (_deviceLink != null) { await TerminateDeviceLink(ct); }
        
        await _locker.WaitAsync(ct);
        try
        {
            await CreateDeviceLinkWithoutLock(ct);
            Log.LogInformation("Device link to {LinkName} established", _deviceLink?.LinkName);
        }
        catch (Exception e)
        {
            // Creation errors are logged and swallowed; IsDeviceLinkEstablished shows whether a
            // link now exists.
            Log.LogWarning(e, "Error on device connect");
        }
        finally
        {
            _locker.Release();
        }
    }

    /// <summary>
    /// Terminate the configured device link connection
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    public async Task TerminateDeviceLink(CancellationToken ct)
    {
        await _locker.WaitAsync(ct);
        try
        {
            await TerminateDeviceLinkWithoutLock();
        }
        finally
        {
            _locker.Release();
        }
    }
    


    /// <summary>
    /// Caller must hold _locker. Throws when no port is set. The new communicator is started and
    /// its device and message events are subscribed; TerminateDeviceLinkWithoutLock removes exactly
    /// these subscriptions.
    /// </summary>
    private async Task CreateDeviceLinkWithoutLock(CancellationToken ct)
    {
        if (string.IsNullOrEmpty(_currentDevice.Port))
        {
            throw new InvalidOperationException("Current device port not set");
        }
        
        _deviceLink = await _linkFactory.Create(_currentDevice.Port!, _currentDevice.ConnectionType, ct);
        _brirenexCommunicator = new BrirenexCommunicator(_deviceLink);
        _brirenexCommunicator.StartCommunication();
        _brirenexCommunicator.OnDeviceEvent += DeviceEventPropagator;
        _brirenexCommunicator.OnBrirenexMessageEvent += PublishBrirenexMessage;
    }

    /// <summary>
    /// Caller must hold _locker. Handlers are removed before the communicator is disposed, and the
    /// communicator is disposed before the link it wraps. Each part is set to null after disposal
    /// and skipped when already null, so repeated calls do nothing further.
    /// </summary>
    private async Task TerminateDeviceLinkWithoutLock()
    {
        if (_brirenexCommunicator != null)
        {
            _brirenexCommunicator.OnDeviceEvent -= DeviceEventPropagator;
            _brirenexCommunicator.OnBrirenexMessageEvent -= PublishBrirenexMessage;
            await _brirenexCommunicator.DisposeAsync();
            _brirenexCommunicator = null;
        }

        if (_deviceLink == null)
        {
            return;
        }

        Log.LogInformation("Device link to {LinkName} terminated", _deviceLink.LinkName);
        _deviceLink.Dispose();
        _deviceLink = null;
    }

    /// <summary>
    /// Builds each command group with this executor as its communication channel. It reads
    /// _messageTableLocator, so that field must be assigned before this runs.
    /// </summary>
    private void InitCommands(CurrentDevice currentDevice, IConfigurationFileStore fileStore, ILoggerFactory loggerFactory, IFirmwareContainerUnpacker firmwareContainerUnpacker)
    {
        Bluetooth = new Bluetooth(this);
        Configuration = new Configuration(this, currentDevice, loggerFactory);
        Files = new FileManagement(fileStore, _messageTableLocator, this, _currentDevice);
        Firmware = new FirmwareUpdate(currentDevice, this, firmwareContainerUnpacker);
        Generic = new GenericCommands(this);
        LogFilter = new LogFilterCommands(this);
        Security = new Security(currentDevice, this, _linkFactory);
        Status = new Status(this);
    }

    /// <summary>
    /// Re-raises communicator device events with the executor as sender, so subscribers to
    /// OnDeviceEvent stay attached across reconnects, when the communicator is replaced.
    /// </summary>
    private void DeviceEventPropagator(object? sender, DeviceEventArgs args)
    {
        OnDeviceEvent?.Invoke(this, args);
    }
}
