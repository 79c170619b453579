/*
 * Keeps the connected device's status current by polling it in a background loop and publishing
 * the results. StartUpdating creates a cancellation source and runs ExecuteUpdateAsync, which
 * repeatedly calls ExecuteUpdateLoopBodyAsync; each pass asks the communication layer for internal
 * status and device info, stores both on CurrentDevice, adjusts them by feature flags, feeds the
 * device's status monitors and publishes them, and for FT devices also publishes IO values as
 * JSON. Consecutive failed pulls are counted across passes, and the fourth one disconnects and
 * reports connection loss. StopUpdating, and the loop itself when it ends, cancel the shared
 * source guarded by _ctsLock.
 */
using Configurator.Communication.CommandExecutors;
using Configurator.Device;
using Configurator.Messaging;
using Microsoft.Extensions.Logging;
using EnsureThat;
using Localization;
using Configurator.Configuration.Models;
using Configurator.Device.Status;
using Configurator.Shared.Web.JsonSerialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Communication.Extensions;
using Configurator.LayoutModels.Extensions;
using Configurator.ParameterEditor.Parameters.Converters;

namespace Configurator.Communication
{
    public class StatusUpdateService : IStatusUpdateService
    {
        /// <summary>
        /// Number of consecutive failed pulls after which the device is disconnected and connection
        /// loss is published.
        /// </summary>
        private const int NotifyDisconnectedThreshold = 4;
        /// <summary>
        /// Wait after each pass that does not fail; the log prints it as 5000 / 1000 = 5 seconds.
        /// </summary>
        private const int StatusUpdateTimeoutMs = 5000;
        private const int DelayBetweenConnectionLostChecksMs = 1000;
        private const int DelayBetweenFailedStatusUpdatesMs = 1000;
        private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

        private readonly ICommunication _communication;
        private readonly CurrentDevice _currentDevice;
        private readonly IAsynchronousMessagePublisher _messagePublisher;
        private readonly ILocalizationProvider _localizationProvider;
        private readonly IFeatureInspector _featuresChecker;
        /// <summary>
        /// Null before the first start; a cancelled source means no loop is running or one is
        /// ending, which lets StartUpdating create a new one.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;
        private readonly object _ctsLock = new object();

        public StatusUpdateService(
            ICommunication communication,
            CurrentDevice currentDevice,
            IAsynchronousMessagePublisher messagePublisher,
            ILocalizationProvider provider, IFeatureInspector dynamicFeatures)
        {
            _communication = communication;
            _currentDevice = currentDevice;
            _messagePublisher = messagePublisher;
            _localizationProvider = EnsureArg.IsNotNull(provider, nameof(provider));
            _featuresChecker = EnsureArg.IsNotNull(dynamicFeatures, nameof(dynamicFeatures));
        }

        private bool IsUpdating => _currentDevice.StatusUpdating;

        public void StartUpdating()
        {
            lock (_ctsLock)
            {
                // A live, uncancelled source means a loop already runs, so only one loop exists at
                // a time.
                if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                Log.LogInformation("Starting device status update");

                _cancellationTokenSource = new CancellationTokenSource();
                // The token goes to both the loop and Task.Run, so a cancel before the task starts
                // skips the loop entirely.
                Task.Run(() => ExecuteUpdateAsync(_cancellationTokenSource.Token), _cancellationTokenSource.Token);
            }
        }

        public void StopUpdating()
        {
            lock (_ctsLock)
            {
                // Nothing to stop when there is no source or it is already cancelled.
                if (_cancellationTokenSource?.IsCancellationRequested ?? true)
                {
                    return;
                }
            }

            Log.LogInformation("Stopping device status update");
            CancelStatusUpdate();
        }

        public async Task TranslateCurrentStatusAsync(CancellationToken ct)
        {
            // Republishes the last stored statuses and info under the localization provider's
            // culture scope without polling the device; nothing is sent while no update is
            // running.
            if (IsUpdating)
            {
                using (_localizationProvider.SetCurrentCultureScope())
                {
                    await _messagePublisher.UpdateStatusInfoAsync(
                        new DeviceStatusInformation(_currentDevice.CurrentStatuses, _currentDevice.CurrentInfo), ct);
                }
            }
        }

        public async Task TriggerStatusUpdateAsync(CancellationToken ct)
        {
            // Runs a single pass with a fresh counter, so one failure can never reach the
            // disconnect threshold; the returned counter is discarded. The call completes only
            // after the pass's wait: 1 s after a failure, otherwise 5 s.
            await ExecuteUpdateLoopBodyAsync(0, ct).ConfigureAwait(false);
        }

        private async Task ExecuteUpdateAsync(CancellationToken ct)
        {
            try
            {
                // Carried from pass to pass so only consecutive failures add up.
                int notifyDisconnectedCtr = 0;
                while (_currentDevice.Connected && !ct.IsCancellationRequested)
                {
                    try
                    {
                        notifyDisconnectedCtr = await ExecuteUpdateLoopBodyAsync(notifyDisconnectedCtr, ct).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException)
                    {
                        Log.LogWarning("Cancelling status update loop");
                        break;
                    }
                    catch (Exception e)
                    {
                        Log.LogError(e, "Error in status update loop");
                        // Errors other than cancellation do not end the loop; it retries after 1 s
                        // while the device stays connected.
                        await Task.Delay(DelayBetweenConnectionLostChecksMs, ct).ConfigureAwait(false);
                    }
                }
                
                Log.LogInformation("Status update loop has finished");
                // Clearing the flag makes TranslateCurrentStatusAsync stop republishing, and
                // cancelling the source lets a later StartUpdating start a fresh loop.
                _currentDevice.StatusUpdating = false;
                CancelStatusUpdate();
            }
            catch (Exception e)
            {
                Log.LogError(e,"Error outside of status update loop");
            }
        }

        private async Task<int> ExecuteUpdateLoopBodyAsync(int notifyDisconnectedCtr, CancellationToken ct)
        {
            // While the device is busy or cancellation is requested the pull is skipped, the
            // counter is left unchanged and only the 5 s wait runs.
            if (!_currentDevice.IsDeviceBusy() && !ct.IsCancellationRequested)
            {
                using (_localizationProvider.SetCurrentCultureScope())
                {
                    _currentDevice.StatusUpdating = true;
                    if (!await ExecuteStatusUpdateInternal(ct))
                    {
                        // Trace: failures 1, 2 and 3 each wait 1 s and return the count; the
                        // fourth disconnects and notifies, then falls through to reset the counter
                        // to 0, after which the outer loop checks Connected again.
                        notifyDisconnectedCtr++;
                        Log.LogInformation("Connection lost. Failed {FailedCount} of {DisconnectedThreshold} attempts", 
                            notifyDisconnectedCtr, NotifyDisconnectedThreshold);
                        if (notifyDisconnectedCtr >= NotifyDisconnectedThreshold)
                        {
                            await _communication.DisconnectFromDeviceAsync(ct);
                            await _messagePublisher.NotifyConnectionLostAsync(ct);
                        }
                        else
                        {
                            await Task.Delay(DelayBetweenFailedStatusUpdatesMs, ct);
                            return notifyDisconnectedCtr;
                        }
                    }

                    // Any completed pull resets the count, so the threshold counts only failures
                    // in a row.
                    notifyDisconnectedCtr = 0;
                    Log.LogInformation("Time until next internal status pull: {StatusUpdateTimeoutMs}s, device is {ConnectionState}", 
                        StatusUpdateTimeoutMs / 1000, _currentDevice.Connected ? "Connected" : "Disconnected");
                }
            }
            await Task.Delay(StatusUpdateTimeoutMs, ct);
            return notifyDisconnectedCtr;
        }

        private async Task<bool> ExecuteStatusUpdateInternal(CancellationToken ct)
        {
            // A firmware update in progress counts as a failed pull and adds to the disconnect
            // count.
            if (_currentDevice.FirmwareUpdateInProgress)
            {
                Log.LogWarning("Skipping status update: firmware update is in progress");
                return false;
            }

            var statusDataResult = await _communication.Status.GetInternalStatusAsync(ct);
            if (statusDataResult.IsFailure)
            {
                Log.LogWarning("Failed to get device internal status. Reason: {ErrorMessage}", statusDataResult.Error);
                return false;
            }

            // Checked again because an update may have started while the status request was
            // awaited.
            if (_currentDevice.FirmwareUpdateInProgress)
            {
                Log.LogWarning("Skipping status update: firmware update is in progress");
                return false;
            }


            var deviceInfoResult = await _communication.Generic.GetDeviceInfo(ct, false);
            if (deviceInfoResult.IsFailure)
            {
                Log.LogWarning("Failed to get device info. Reason: {ErrorMessage}", deviceInfoResult.Error);
                return false;
            }

            // Statuses are stored and published only when both the status and the device info were
            // fetched.
            await UpdateCurrentDeviceStatuses(statusDataResult.Value, deviceInfoResult.Value, ct).ConfigureAwait(false);
            return true;
        }


        private async Task UpdateCurrentDeviceStatuses(CommonDeviceStatus statusData, DeviceInfo deviceInfo, CancellationToken ct)
        {
            try
            {
                // A cancelled loop returns here, so a stopped update does not overwrite the stored
                // statuses.
                if (ct.IsCancellationRequested)
                {
                    return;
                }

                // Stored before publishing so TranslateCurrentStatusAsync can republish the same
                // data later.
                _currentDevice.CurrentStatuses = statusData;
                _currentDevice.CurrentInfo = deviceInfo;

                // An exception here, including from building the IO JSON, is caught below, so
                // monitors and the publisher get no update in that pass.
                await HandlePlatformSpecificStatusesAsync(statusData, ct).ConfigureAwait(false);

                var deviceStatusInfo = new DeviceStatusInformation(statusData, deviceInfo);
                // Adjusted before the monitors and the publisher see the data, so all of them get
                // the same values.
                ToggleStatusByFeatures(deviceStatusInfo);

                foreach (var monitor in _currentDevice.DeviceStatusMonitors)
                {
                    monitor.UpdateStatus(deviceStatusInfo, statusData);
                }

                await _messagePublisher.UpdateStatusInfoAsync(deviceStatusInfo, ct).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so ExecuteStatusUpdateInternal still
                // reports success and the failure counter does not grow.
                Log.LogError(e, "An exception occurred while updating current device's status");
            }
        }

        private void ToggleStatusByFeatures(DeviceStatusInformation deviceStatusInfo)
        {
            // On a new-platform family whose firmware has neither SIM security flag, the SIM
            // security data from the device is replaced with an empty instance; other families
            // keep it unchanged.
            if (!(_featuresChecker.HasFeatureFlag(DynamicFeature.FlagSimSecurityStatus, _currentDevice.DeviceFamily,
                    _currentDevice.FirmwareVersionString) || _featuresChecker.HasFeatureFlag(DynamicFeature.FlagSimSecurityStatusAlt, _currentDevice.DeviceFamily,
                    _currentDevice.FirmwareVersionString)) && _currentDevice.DeviceFamily.IsNewPlatform())
            {
                deviceStatusInfo.SimSecurity = new SimSecurityInformationData();
            }

            // Bundle updates are reported as supported only when the device supports firmware
            // bundles and the FeltLib feature is enabled.
            deviceStatusInfo.IsBundleUpdateSupported = _currentDevice.IsFirmwareBundleSupported &&
                                                       _featuresChecker.IsFeatureEnabled(OptionalFeatures.FeltLib);
        }

        private async Task HandlePlatformSpecificStatusesAsync(CommonDeviceStatus statusData, CancellationToken ct)
        {
            // Only FT statuses carry IO values; every other status type publishes no IO data.
            if (statusData is not FtDeviceStatus ftDeviceStatus)
            {
                return;
            }

            // Without a layout there are no IO items to match the values against.
            if (_currentDevice.Layout is null)
            {
                Log.LogDebug("Layout is not set on {ClassName}, skipping IO status update", _currentDevice.GetType().Name);
                return;
            }

            var ioItems = _currentDevice.Layout.FindAllIoItems();
            var jsonString = FormatFtIoStatuses(ftDeviceStatus.IoStatuses.Values, ioItems);
            await _messagePublisher.UpdateIoStatusInfoAsync(jsonString, ct);
        }

        private static string FormatFtIoStatuses(IEnumerable<Jalterex.Brirenex.ProtoMessages.STParamIOElements.Types.STParamIOValue> ioValues, IEnumerable<LayoutModels.IoItems.IoItem> ioItems)
        {
            // Inner join on the value's numeric id and the item's AvlId: values without a matching
            // item, and items without a value, are dropped. Each result is keyed by the item's
            // IoId, with the converted value followed by the units; TrimEnd removes the trailing
            // space when Units is empty, so a converted "12" becomes "12 V" with units "V" and
            // "12" with none.
            var ioElementValues =
                from ioValue in ioValues.Select(ioValue => (Id: (int)ioValue.Id, Value: ioValue.ValueToString()))
                join ioItem in ioItems on ioValue.Id equals ioItem.AvlId
                // Value is concatenated with item units, since detailed info shows all of the IO items info,
                // that might not come in the same response as the IO values & all IO values is defined as
                // strings for detailed info, while multiple types are used 
                select new KeyValuePair<string, string>(ioItem.IoId.ToString(),
                    (ValueConvertersFacade.ConvertTo(ioItem.ValueConverter, ioValue.Value) + " " + ioItem.Units).TrimEnd());

            // ToDictionary throws if two joined pairs share an IoId; the exception reaches the
            // handler in UpdateCurrentDeviceStatuses.
            return JsonSerializer.Serialize(ioElementValues.ToDictionary(kv => kv.Key, kv => kv.Value), SerializerOptions.WebSerializerOptions);
        }

        private void CancelStatusUpdate()
        {
            lock (_ctsLock)
            {
                // Cancelling under the same lock as StartUpdating keeps it from interleaving with
                // creation of a new source.
                _cancellationTokenSource?.Cancel();
            }
        }

    }
}
