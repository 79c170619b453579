/*
 * Declares how device connection, status, sensor, update-progress and configuration events are
 * pushed to clients. Every member except the two UpdateConnectedDevices overloads returns a Task.
 * Every member except SendRecentMessagesToConnectionAsync takes a CancellationToken.
 */
using Configurator.Base.Device;
using Configurator.Device.EventArguments;
using Configurator.Device.Status;
using Configurator.Messaging.Models;

namespace Configurator.Messaging;

public interface IAsynchronousMessagePublisher
{
    Task NotifyConnectionLostAsync(CancellationToken ct);
    Task UpdateStatusInfoAsync(DeviceStatusInformation statuses, CancellationToken ct);
    Task UpdateIoStatusInfoAsync(string ioStatuses, CancellationToken ct);
    Task UpdateDallasSensorsAsync(List<string> sensors, CancellationToken ct);
    Task UpdateLlsSensorsAsync(List<string> sensors, CancellationToken ct);
    Task UpdateDataModeAsync(byte mode, CancellationToken ct);
    Task SignalAutoUpdateDownloadedAsync(CancellationToken ct);
    Task SignalAutoUpdatePercentageAsync(int percentage, CancellationToken ct);
    /// <summary>
    /// These two overloads are synchronous, so callers do not await them. One takes a plain device
    /// sequence and the other takes event arguments, and both carry the isLoggingEnabled flag.
    /// </summary>
    void UpdateConnectedDevices(IEnumerable<AvailableDevice> availableDevices, bool isLoggingEnabled, CancellationToken ct);
    void UpdateConnectedDevices(AvailableDevicesEventArgs availableDevices, bool isLoggingEnabled, CancellationToken ct);
    Task SendRichTextClientNotificationAsync(string notificationType, RichTextNotification notification, CancellationToken ct);
    /// <summary>
    /// Addresses a single connection by its id rather than all clients, and it is the only member
    /// without a CancellationToken.
    /// </summary>
    Task SendRecentMessagesToConnectionAsync(string connectionId);
    Task NotifyDralavoUpdateIsAvailableAsync(DralavoUpdateInfo dralavoUpdateInfo, CancellationToken ct);
    Task SignalRecordReadStatusAsync(RecordReadStatus recordReadStatus, CancellationToken ct);
    Task UpdateProgressBar(string progressBarName, UpdateStatus progressStatus, CancellationToken ct);
    Task UpdateBundleProgressBar(string progressBarName, BundleUpdateStatus progressStatus, CancellationToken ct);
    Task NotifyDralavoUpdateFailedAsync(ErrorMessage errorMessage, CancellationToken ct);
    Task TransmitFirmwareBundleUpdateStatus(bool isSuccessful, string message, CancellationToken ct);
    Task SignalConfigurationReloadAsync(List<string> errors, CancellationToken ct);
}
