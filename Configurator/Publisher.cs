using System.Text.Json;
using System.Text.Json.Serialization;
using Configurator.Base.Device;
using Configurator.Device.EventArguments;
using Configurator.Device.Status;
using Configurator.Messaging;
using Configurator.Messaging.Models;
using Configurator.Shared.Web.JsonSerialization;
using Semver;

namespace Configurator;

/// <summary>
/// Stands for the user interface: each event the services publish is printed as one line,
/// "event &lt;name&gt; &lt;json&gt;", on standard output.
/// </summary>
internal sealed class Publisher : ITerminalHubPublisher, IAsynchronousMessagePublisher
{
    /// <summary>
    /// One lock shared by every event, so lines from concurrently publishing services never
    /// interleave on standard output.
    /// </summary>
    private static readonly object Gate = new();

    /// <summary>
    /// The publishing settings, with versions written as text.
    /// </summary>
    internal static readonly JsonSerializerOptions JsonOptions = new(PublishingSettings.JsonOptions) { Converters = { new VersionAsText() } };

    /// <summary>
    /// Writes synchronously and returns an already completed task. A null value prints only "event
    /// &lt;name&gt;".
    /// </summary>
    private static Task Print(string name, object? value = null)
    {
        // The value is serialized before the lock is taken, so the lock covers only the write.
        var line = value is null ? $"event {name}" : $"event {name} {JsonSerializer.Serialize(value, JsonOptions)}";
        lock (Gate) Console.WriteLine(line);
        return Task.CompletedTask;
    }

    public Task SendPortAvailabilityEventAsync(PortAvailability portAvailability) => Print("port", portAvailability);
    /// <summary>
    /// The port name becomes the second word of the event name. For example, port COM3 gives "event
    /// terminal COM3 [...]".
    /// </summary>
    public Task SendPortMessagesForGroupAsync(string portName, IEnumerable<TerminalMessage> messages) => Print($"terminal {portName}", messages);
    public Task SendPortMessagesEventAsync(IEnumerable<TerminalMessage> messages) => Print("terminal", messages);

    /// <summary>
    /// None of these methods consult the cancellation token. The line is written before the task is
    /// returned.
    /// </summary>
    public Task NotifyConnectionLostAsync(CancellationToken ct) => Print("connection-lost");
    public Task UpdateStatusInfoAsync(DeviceStatusInformation statuses, CancellationToken ct) => Print("status", statuses);
    public Task UpdateIoStatusInfoAsync(string ioStatuses, CancellationToken ct) => Print("io", ioStatuses);
    public Task UpdateDallasSensorsAsync(List<string> sensors, CancellationToken ct) => Print("dallas", sensors);
    public Task UpdateLlsSensorsAsync(List<string> sensors, CancellationToken ct) => Print("lls", sensors);
    public Task UpdateDataModeAsync(byte mode, CancellationToken ct) => Print("data-mode", mode);
    public Task SignalAutoUpdateDownloadedAsync(CancellationToken ct) => Print("auto-update-downloaded");
    public Task SignalAutoUpdatePercentageAsync(int percentage, CancellationToken ct) => Print("auto-update", percentage);
    /// <summary>
    /// Both overloads publish under "devices". The logging flag is not part of the event, and the
    /// task from Print is discarded.
    /// </summary>
    public void UpdateConnectedDevices(IEnumerable<AvailableDevice> availableDevices, bool isLoggingEnabled, CancellationToken ct) => Print("devices", availableDevices);
    public void UpdateConnectedDevices(AvailableDevicesEventArgs availableDevices, bool isLoggingEnabled, CancellationToken ct) => Print("devices", availableDevices);
    public Task SendRichTextClientNotificationAsync(string notificationType, RichTextNotification notification, CancellationToken ct) => Print($"notification {notificationType}", notification);
    public Task SendRecentMessagesToConnectionAsync(string connectionId) => Print("recent-messages", connectionId);
    public Task NotifyDralavoUpdateIsAvailableAsync(DralavoUpdateInfo dralavoUpdateInfo, CancellationToken ct) => Print("app-update", dralavoUpdateInfo);
    public Task SignalRecordReadStatusAsync(RecordReadStatus recordReadStatus, CancellationToken ct) => Print("records", recordReadStatus);
    public Task UpdateProgressBar(string progressBarName, UpdateStatus progressStatus, CancellationToken ct) => Print($"progress {progressBarName}", progressStatus);
    public Task UpdateBundleProgressBar(string progressBarName, BundleUpdateStatus progressStatus, CancellationToken ct) => Print($"progress {progressBarName}", progressStatus);
    public Task NotifyDralavoUpdateFailedAsync(ErrorMessage errorMessage, CancellationToken ct) => Print("app-update-failed", errorMessage);
    /// <summary>
    /// An anonymous object gives the event two fields, named after the parameters and then shaped
    /// by the options' naming policy.
    /// </summary>
    public Task TransmitFirmwareBundleUpdateStatus(bool isSuccessful, string message, CancellationToken ct) => Print("bundle", new { isSuccessful, message });
    public Task SignalConfigurationReloadAsync(List<string> errors, CancellationToken ct) => Print("configuration-reload", errors);

    /// <summary>
    /// Writes versions as JSON strings, such as "1.2.3", instead of as objects.
    /// </summary>
    private sealed class VersionAsText : JsonConverter<SemVersion>
    {
        /// <summary>
        /// A JSON null or text that is not a valid version makes SemVersion.Parse throw.
        /// </summary>
        public override SemVersion Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => SemVersion.Parse(reader.GetString()!);

        public override void Write(Utf8JsonWriter writer, SemVersion value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString());
    }
}
