using Configurator.Communication.Models;
using Configurator.Device.Enums;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// The device holds two keywords, chosen by ConfigurationKeyType (keyword 0 or 1). Most calls
/// return the updated KeywordInfo so the caller can refresh its state without another status query.
/// CheckKeyword returns only success or failure. The overloads that take a port name target a
/// device directly by port, and disableLog suppresses logging of that exchange. OnGetUnlockCode
/// only reads the code and changes nothing on the device. UnlockDevice is the call that applies the
/// code. ChangeKeyword needs the old keyword to match the stored one. SetKeyword takes the new
/// keyword twice so that two different entries are caught. SIM PIN operations address SIM 1 or 2.
/// currentPin is needed for most operations and newPin only for ChangePin, which is why both are
/// nullable. EnterPin is a one-off entry that leaves the stored SIM PIN unchanged, and
/// ToggleActiveSim switches the active SIM.
/// </summary>
public interface ISecurityCommands
{
    /// <summary>
    /// Asynchronously retrieves the keyword status from the device and returns the operation result.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="Result{T}"/> with the
    /// <see cref="KeywordInfo"/> for the connected device on success.</returns>
    Task<Result<KeywordInfo>> GetKeywordStatus(CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves the keyword status from the device at the specified port.
    /// </summary>
    /// <param name="port">Port name to connect.</param>
    /// <param name="disableLog">true to disable log communication.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="Result{T}"/> with the
    /// <see cref="KeywordInfo"/> for the device on success.</returns>
    Task<Result<KeywordInfo>> GetKeywordStatus(string port, bool disableLog, CancellationToken cancellationToken);

    /// <summary>
    /// Attempts to enter the specified keyword asynchronously and returns the resulting keyword information.
    /// </summary>
    /// <param name="keyword">The keyword to be entered for authentication or unlocking.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains <see cref="Result{KeywordInfo}"/>
    /// object with the result of the keyword entry attempt, including status information.</returns>
    Task<Result<KeywordInfo>> EnterKeyword(string keyword, CancellationToken cancellationToken);

    /// <summary>
    /// Asynchronously retrieves the unlock code from the device only (no device state changes).
    /// </summary>
    /// <param name="port">Port name to connect.</param>
    /// <param name="disableLog">true to disable logging.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains <see cref="Result{String}"/>
    /// object with the unlock code if available.</returns>
    Task<Result<string>> OnGetUnlockCode(string port, bool disableLog, CancellationToken cancellationToken);

    /// <summary>
    /// Unlocks the device using the provided unlock code.
    /// </summary>
    /// <param name="code">The unlock code to use for unlocking the device.</param>
    /// <param name="token">A cancellation token.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    Task<Result<KeywordInfo>> UnlockDevice(string code, CancellationToken token);

    /// <summary>
    /// Changes the specified keyword asynchronously and returns the resulting keyword information.
    /// </summary>
    /// <param name="changeOldKeyword">The current keyword value to be changed. This value must match the stored keyword.</param>
    /// <param name="changeNewKeyword">The new keyword value to replace the existing one. This value must not be null.</param>
    /// <param name="keyNo"> Which of the two keywords to change</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains <see cref="Result{KeywordInfo}"/>
    /// object with the updated keyword information.</returns>
    Task<Result<KeywordInfo>> ChangeKeyword(string changeOldKeyword, string changeNewKeyword, ConfigurationKeyType keyNo, CancellationToken cancellationToken);

    /// <summary>
    /// Removes the specified keyword from the device asynchronously.
    /// </summary>
    /// <param name="keyNo">The keyword to be removed.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains a <see cref="Result{T}"/> object with the
    /// updated keyword information.</returns>
    Task<Result<KeywordInfo>> RemoveKeyword(ConfigurationKeyType keyNo, CancellationToken cancellationToken);

    /// <summary>
    /// Sets a new keyword on the device asynchronously and returns the updated keyword information.
    /// </summary>
    /// <param name="setKeywordText">The first entry of the new keyword to set.</param>
    /// <param name="setKeywordTextRepeat">The second entry of the same keyword, used to check if both match.</param>
    /// <param name="keyNo">Which of the two keywords is being set.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains a <see cref="Result{KeywordInfo}"/> object with the
    /// updated keyword information.</returns>
    Task<Result<KeywordInfo>> SetKeyword(string setKeywordText, string setKeywordTextRepeat, ConfigurationKeyType keyNo, CancellationToken cancellationToken);

    /// <summary>
    /// Performs a SIM PIN operation (enable/disable/change/enter) for the specified SIM.
    /// </summary>
    /// <param name="simId">SIM ID (1 or 2).</param>
    /// <param name="operationCode">Operation code to perform.</param>
    /// <param name="currentPin">Current PIN (required for most operations).</param>
    /// <param name="newPin">New PIN (required for change operation).</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Result containing updated SIM operation information.</returns>
    Task<Result<SimOperationInfo>> PerformSimPinOperationAsync(
        int simId,
        SimPinOperationCode operationCode,
        string? currentPin,
        string? newPin,
        CancellationToken cancellationToken
    );


    /// <summary>
    /// Checks the keyword.
    /// </summary>
    /// <param name="keyNo">keyword 0 or 1</param>
    /// <param name="keyword">The password to compare with</param>
    /// <param name="cancellationToken">Cancellation token.</param>

    Task<Result> CheckKeyword(
            ConfigurationKeyType keyNo,
            string keyword,
            CancellationToken cancellationToken
            );
}
