using Configurator.Device.Communication;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Reads, writes and resets the device configuration. Reads come back as string key/value pairs.
/// StoreConfigurationAsync takes only the parameters the user changed, not the full set. PIN
/// configuration is a comma-separated pair, Pin0 then Pin1, e.g. "2834,2836".
/// GetPinConfigurationAsync returns it as a two-element array whose first entry is always -1, so
/// the Pin0 read back cannot be compared with the Pin0 that was sent.
/// </summary>
public interface IConfigurationCommands
{
    /// <summary>
    /// Asynchronously reads the device configuration and returns a list of key-value response pairs.
    /// </summary>
    /// <remarks>The returned list represents settings retrieved from the device. The operation can be
    /// cancelled using the provided cancellation token.</remarks>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the read operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a list of
    /// ResponseValueT&lt;string, string&gt; objects representing the configuration values.</returns>
    Task<Result<List<ResponseValueT<string, string>>>> ReadConfigurationAsyncCommand(CancellationToken cancellationToken);
    
    /// <summary>
    /// Asynchronously stores the specified configuration parameters for the device.
    /// </summary>
    /// <param name="changedParameters">List of parameters that have been changed by user.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a Result object indicating the
    /// outcome of the configuration storage operation.</returns>
    Task<Result> StoreConfigurationAsync(List<ParameterObjectWithType> changedParameters, CancellationToken cancellationToken);
    
    /// <summary>
    /// Asynchronously resets the device configuration to its factory default settings.
    /// </summary>
    /// <param name="token">A cancellation token that can be used to cancel the reset operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a Result object indicating the
    /// outcome of the configuration reset attempt.</returns>
    Task<Result> ResetToDefaultAsyncCommand(CancellationToken token);

    /// <summary>
    /// Sets the device PIN configuration (Pin0 and Pin1) asynchronously.
    /// </summary>
    /// <param name="pinConfiguration">PIN data as string (e.g., "2834,2836")</param>
    /// <param name="token">Cancellation token for the async operation</param>
    /// <returns>Result indicating success or failure of the operation</returns>
    Task<Result> SetPinConfigurationAsync(string pinConfiguration, CancellationToken token);
    
    /// <summary>
    /// Gets the current PIN configuration (Pin0 and Pin1) from the device.
    /// </summary>
    /// <param name="token">Cancellation token for the async operation</param>
    /// <returns>Result containing array of PIN values: [Pin0, Pin1], where Pin0 is always -1</returns>
    Task<Result<string[]>> GetPinConfigurationAsync(CancellationToken token);
}
