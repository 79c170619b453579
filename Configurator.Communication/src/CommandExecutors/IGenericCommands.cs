 using Configurator.Device;
 using Configurator.Shared.Web;

 namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// GetDeviceInfo checks authorization status unless checkAuthorizationStatus is false.
/// OnSendTextCommandToDeviceAsync sends raw text, and the command must not be null or empty.
/// </summary>
public interface IGenericCommands
{
    /// <summary>
    /// Gets device general information, including version string, version code and imei.
    /// </summary>
    /// <returns>a result of a device info call</returns>
    Task<Result<DeviceInfo>> GetDeviceInfo(CancellationToken ct, bool checkAuthorizationStatus = true);

    /// <summary>
    /// Sends the specified command to the device for processing.
    /// </summary>
    /// <param name="command">The command string to be executed on the device. Cannot be null or empty.</param>
    /// <param name="ct">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a Result object indicating the
    /// outcome of the command execution.</returns>
    Task<Result> OnSendTextCommandToDeviceAsync(string command, CancellationToken ct);
}
