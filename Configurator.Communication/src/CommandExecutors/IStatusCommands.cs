using Configurator.Device.Status;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Only the SIM security read is stated to need no authentication and to work on a locked device.
/// It is also read-only. The internal status read makes no such promise.
/// </summary>
public interface IStatusCommands
{
    /// <summary>
    /// Asynchronously retrieves the current internal status of the device.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a Result object with the device's
    /// common status information if successful.</returns>
    Task<Result<CommonDeviceStatus>> GetInternalStatusAsync(CancellationToken cancellationToken);
    
    /// <summary>
    /// Retrieves the SIM security status from the device.
    /// </summary>
    /// <remarks>
    /// This method is read-only and does not authenticate.
    /// It does not require authentication and can be called even when the device is locked.
    /// </remarks>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A result containing the parsed <see cref="SimSecurityStatus"/>.</returns>
    Task<Result<SimSecurityStatus>> GetSimSecurityStatusAsync(CancellationToken cancellationToken);
}
