/*
 * Implements keyword (password) and SIM PIN commands for the device's configuration security by
 * sending Cfgsec and Sim dialogs through the shared ICommunication. Setting, removing and changing
 * a keyword end by re-reading the key state through GetKeywordStatus. That method combines the
 * active key dialog, the keys status dialog and, when a key exists, the authorisation status
 * dialog into one KeywordInfo. After the device accepts a set, check, change or removal, the
 * keyword is recorded on CurrentDevice via SetPassword, with null after removal. GetKeywordStatus
 * can also run without an open connection by creating a temporary link for a given port.
 */
using Communication.Base;
using Configurator.Base.Extensions;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Models;
using Configurator.Communication.Brirenex;
using Configurator.Device;
using Configurator.Device.Enums;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Communication.CommandExecutors;

internal class Security : ISecurityCommands
{
    /// <summary>
    /// Shared device state. Its Connected flag chooses between the open connection and a temporary
    /// link, and it stores the keywords the device has accepted.
    /// </summary>
    private readonly CurrentDevice _currentDevice;
    private readonly ICommunication _communication;
    private readonly IDeviceLinkFactory _deviceLinkFactory;

    public Security(CurrentDevice currentDevice, ICommunication communication, IDeviceLinkFactory deviceLinkFactory)
    {
        _currentDevice = currentDevice;
        _communication = communication;
        _deviceLinkFactory = deviceLinkFactory;
    }
    /// <summary>
    /// Validates both entries, asks the device to set keyword keyNo, and on success records the
    /// keyword and returns the re-read status. A device rejection is reported as InvalidPassword
    /// under the Configuration title, not with the device's own error.
    /// </summary>
    public async Task<Result<KeywordInfo>> SetKeyword(string setKeywordText, string setKeywordTextRepeat,
        ConfigurationKeyType keyNo, CancellationToken cancellationToken)
    {
        Result validationResult = ValidatePassword(setKeywordText, setKeywordTextRepeat);
        if (validationResult.IsFailure)
        {
            return Result.Fail<KeywordInfo>(validationResult.Error, validationResult.ErrorTitle);
        }

        CfgsecSetKeyDialog setKeyDialog = new(keyNo, setKeywordText);
        var result = await _communication.ProcessDialog(setKeyDialog, cancellationToken);
        if (result.IsFailure)
        {
            return Result.Fail<KeywordInfo>(Resources.InvalidPassword, Resources.Configuration);
        }

        _currentDevice.SetPassword(keyNo, setKeywordText);
        return await GetKeywordStatus(cancellationToken);
    }

    /// <summary>
    /// Checks, in order, that the keyword is not empty, that it equals the repeat when one is
    /// given, and that it has 5 to 10 ASCII letters or digits. So "abc12" passes while "abc1" or
    /// "abc-12" fails. The first failed check throws, and its message becomes a failed Result
    /// titled BadArguments.
    /// </summary>
    private static Result ValidatePassword(string keyword, string? repeatedKeyword = null)
    {
        try
        {
            EnsureThat.EnsureArg6.IsNotEmpty(keyword, null, nameof(keyword));
            if (repeatedKeyword != null)
            {
                EnsureThat.EnsureArg6.IsEqualTo(keyword, repeatedKeyword, null, nameof(keyword));
            }
            EnsureThat.EnsureArg6.Matches(keyword, @"^[a-zA-Z0-9]{5,10}$", null, nameof(keyword));
        }
        catch (Exception ex)
        {
            return Result.Fail(ex.Message, Resources.BadArguments);
        }

        return Result.Ok();
    }


    /// <summary>
    /// Authorisation is judged by the dialog's IsAuthorised flag rather than the ProcessDialog
    /// result, and a null keyword is sent as an empty string. A rejected keyword returns the
    /// current status instead of a failure. An accepted one builds KeywordInfo from the device
    /// response and adds the password flags when the keys status read succeeds.
    /// </summary>
    public async Task<Result<KeywordInfo>> EnterKeyword(string keyword, CancellationToken cancellationToken)
    {
        CfgsecAuthoriseDialog authoriseDialog = new(keyword ?? string.Empty);
        await _communication.ProcessDialog(authoriseDialog, cancellationToken);
        if (!authoriseDialog.IsAuthorised)
        {
            return await GetKeywordStatus(cancellationToken);
        }

        KeywordInfo keywordInfo = new(authoriseDialog.Response);

        CfgsecGetKeysStatusDialog keysStatusDialog = new();
        var keysStatusResult = await _communication.ProcessDialog(keysStatusDialog, cancellationToken);
        if (keysStatusResult.IsSuccess && keysStatusDialog.StatusKeyInfo != null)
        {
            keywordInfo.HasPrimaryPassword = keysStatusDialog.StatusKeyInfo.HasPrimaryPassword;
            keywordInfo.HasRecoveryPassword = keysStatusDialog.StatusKeyInfo.HasRecoveryPassword;
            // IsSecured is OR-ed, so a true value already set is never cleared by the status
            // dialog.
            keywordInfo.IsSecured |= keysStatusDialog.StatusKeyInfo.IsSecured;
        }
        
        return Result.Ok(keywordInfo);
    }

    public Task<Result<KeywordInfo>> GetKeywordStatus(CancellationToken cancellationToken)
    {
        return GetKeywordStatus((dialog, ct) => _communication.ProcessDialog(dialog, ct), cancellationToken);
    }
    
    /// <summary>
    /// When already connected, this delegates to the open connection. Otherwise it creates a link
    /// for port and the device's connection type, then runs the same status sequence over a started
    /// BrirenexCommunicator. The communicator is disposed in finally and the link through using, so
    /// a failure still releases both.
    /// </summary>
    public async Task<Result<KeywordInfo>> GetKeywordStatus(string? port, bool disableLog, CancellationToken cancellationToken)
    {
        if (_currentDevice.Connected)
        {
            return await GetKeywordStatus(cancellationToken);
        }

        using var deviceLink = await _deviceLinkFactory.Create(port, _currentDevice.ConnectionType, cancellationToken);
        var brirenexCommunicator = new BrirenexCommunicator(deviceLink);

        try
        {
            brirenexCommunicator.StartCommunication();
            return await GetKeywordStatus((dialog, ct) => brirenexCommunicator.PerformDialog(dialog, ct), cancellationToken);
        }
        finally
        {
            await brirenexCommunicator.DisposeAsync();
        }
    }

    /// <summary>
    /// The executor lets one sequence serve both the shared connection and a temporary
    /// communicator. Only the active key read is required; the keys status read just enriches the
    /// result when it succeeds. With no key set, the authorisation check is skipped. Otherwise, if
    /// the auth dialog's IsAuthorized flag is set, the info is marked both secured and authorised.
    /// </summary>
    private static async Task<Result<KeywordInfo>> GetKeywordStatus(
        Func<IBrirenexDialog, CancellationToken, Task<Result>> executor, CancellationToken ct)
    {
        CfgsecGetActiveKeyDialog activeKeyDialog = new();
        var result = await executor(activeKeyDialog, ct);
        if (result.IsFailure || activeKeyDialog.KeyInfo == null)
        {
            return Result.Fail<KeywordInfo>("Unable to read keyword info from device");
        }

        var keyInfo = activeKeyDialog.KeyInfo;

        CfgsecGetKeysStatusDialog keysStatusDialog = new();
        var keysStatusResult = await executor(keysStatusDialog, ct);
        if (keysStatusResult.IsSuccess && keysStatusDialog.StatusKeyInfo != null)
        {
            keyInfo.HasPrimaryPassword = keysStatusDialog.StatusKeyInfo.HasPrimaryPassword;
            keyInfo.HasRecoveryPassword = keysStatusDialog.StatusKeyInfo.HasRecoveryPassword;
            keyInfo.IsSecured |= keysStatusDialog.StatusKeyInfo.IsSecured;
        }

        if (keyInfo.KeyType == ConfigurationKeyType.NoKey)
        {
            return Result.Ok(keyInfo);
        }

        CfgsecGetAuthStatusDialog authStatusDialog = new();
        await executor(authStatusDialog, ct);
        if (authStatusDialog.IsAuthorized)
        {
            keyInfo.IsSecured = true;
            keyInfo.IsAuthorized = true;
        }

        return Result.Ok(keyInfo);
    }

    public async Task<Result<KeywordInfo>> RemoveKeyword(ConfigurationKeyType keyNo, CancellationToken cancellationToken)
    {
        Result<KeywordInfo> keywordResult = await GetKeywordStatus(cancellationToken);
        if (keywordResult.IsFailure)
        {
            return keywordResult;
        }

        // When the device reports no key, only a Recovery removal still goes ahead; any other
        // keyNo returns the current status without sending anything.
        if (keywordResult.Value.KeyType == ConfigurationKeyType.NoKey &&
            keyNo != ConfigurationKeyType.Recovery)
        {
            return keywordResult;
        }

        // Setting an empty keyword removes the key; afterwards the stored keyword is cleared with
        // null.
        CfgsecSetKeyDialog setKeyDialog = new(keyNo, string.Empty);
        var result = await _communication.ProcessDialog(setKeyDialog, cancellationToken);

        if (result.IsFailure)
        {
            return Result.Fail<KeywordInfo>(result.Error, result.ErrorTitle);
        }

        _currentDevice.SetPassword(keyNo, null);
        return await GetKeywordStatus(cancellationToken);
    }

    /// <summary>
    /// Only the new keyword is validated up front, with no repeat. For keys other than Primary, the
    /// new keyword is set directly. For Primary, the old keyword is first validated and sent for
    /// authorisation, and the new one is then set under the key type the device reports as active
    /// rather than under keyNo. On success the new keyword is recorded under keyNo.
    /// </summary>
    public async Task<Result<KeywordInfo>> ChangeKeyword(string changeOldKeyword, string changeNewKeyword, ConfigurationKeyType keyNo, CancellationToken cancellationToken)
    {
        Result validationResult = ValidatePassword(changeNewKeyword);
        if (validationResult.IsFailure)
        {
            return Result.Fail<KeywordInfo>(validationResult.Error, validationResult.ErrorTitle);
        }

        Result<KeywordInfo> keywordResult = await GetKeywordStatus(cancellationToken);
        if (keywordResult.IsFailure)
        {
            return keywordResult;
        }

        Result<KeywordInfo> result;
        if (keyNo != ConfigurationKeyType.Primary)
        {
            result = await SetKeyword(changeNewKeyword, changeNewKeyword, keyNo, cancellationToken);
        }
        else
        {
            validationResult = ValidatePassword(changeOldKeyword);
            if (validationResult.IsFailure)
            {
                return Result.Fail<KeywordInfo>(validationResult.Error, validationResult.ErrorTitle);
            }

            CfgsecAuthoriseDialog authoriseDialog = new(changeOldKeyword);
            var authoriseResult = await _communication.ProcessDialog(authoriseDialog, cancellationToken);
            if (authoriseResult.IsFailure)
            {
                return Result.Fail<KeywordInfo>(authoriseResult.Error, authoriseResult.ErrorTitle);
            }

            result = await SetKeyword(changeNewKeyword, changeNewKeyword, keywordResult.Value.KeyType, cancellationToken);
        }

        if (result.IsSuccess)
        {
            _currentDevice.SetPassword(keyNo, changeNewKeyword);
        }

        return result;
    }

    /// <summary>
    /// Reads the unlock code over the shared connection. On success the dialog's Dmk is returned,
    /// treated as non-null, and failures carry the DeviceConfiguration title.
    /// </summary>
    public async Task<Result<string>> OnGetUnlockCode(string? port, bool disableLog, CancellationToken cancellationToken)
    {
        CfgsecGetDmkDialog dmkDialog = new();
        var result = await _communication.ProcessDialog(dmkDialog, cancellationToken);
        if (result.IsFailure)
        {
            return Result.Fail<string>(result.Error, Resources.DeviceConfiguration);
        }

        return Result.Ok(dmkDialog.Dmk!);
    }

    /// <summary>
    /// A wrong code does not fail the call. The outcome goes into ResultSuccess, which is true only
    /// when the dialog succeeds and the device reports it authorised, and the info is returned as
    /// Ok after the password flags are refreshed.
    /// </summary>
    public async Task<Result<KeywordInfo>> UnlockDevice(string code, CancellationToken token)
    {
        Result<KeywordInfo> keywordResult = await GetKeywordStatus(token);
        if (!keywordResult.IsSuccess)
        {
            return keywordResult;
        }

        var keyInfo = keywordResult.Value;
        CfgsecAuthoriseDialog authoriseDialog = new(code);
        var result = await _communication.ProcessDialog(authoriseDialog, token);

        keyInfo.ResultSuccess = result.IsSuccess && authoriseDialog.IsAuthorised;

        keyInfo = await UpdateKeywordWithPwdStatusAsync(keyInfo, token);

        return Result.Ok(keyInfo);
    }

    /// <summary>
    /// Copies the primary and recovery password flags from the keys status dialog onto keyInfo. It
    /// returns keyInfo unchanged when the read fails or yields no status.
    /// </summary>
    private async
        Task<KeywordInfo> UpdateKeywordWithPwdStatusAsync(KeywordInfo keyInfo, CancellationToken cancellationToken)
    {
        CfgsecGetKeysStatusDialog keyStatusDialog = new();
        var statusKeysResult = await _communication.ProcessDialog(keyStatusDialog, cancellationToken);
        if (statusKeysResult.IsFailure || keyStatusDialog.StatusKeyInfo == null)
        {
            return keyInfo;
        }
        keyInfo.HasPrimaryPassword = keyStatusDialog.StatusKeyInfo.HasPrimaryPassword;
        keyInfo.HasRecoveryPassword = keyStatusDialog.StatusKeyInfo.HasRecoveryPassword;
        keyInfo.IsSecured |= keyStatusDialog.StatusKeyInfo.IsSecured;
        return keyInfo;
    }
    
    /// <summary>
    /// Maps each operation code to its SIM dialog for simId; EnablePinProtection and
    /// DisablePinProtection share one dialog with a flag. The PINs an operation uses are treated as
    /// non-null. An undefined code throws ArgumentOutOfRangeException instead of returning a failed
    /// Result.
    /// </summary>
    public async Task<Result<SimOperationInfo>> PerformSimPinOperationAsync(int simId, SimPinOperationCode operationCode,
            string? currentPin, string? newPin, CancellationToken cancellationToken)
    {
        return operationCode switch
        {
            SimPinOperationCode.ToggleActiveSim =>
                await RunSimOperation(new SimChangeActiveDialog(simId), cancellationToken),
            SimPinOperationCode.EnterPin =>
                await RunSimOperation(new SimPinEnterDialog(simId, currentPin!), cancellationToken),
            SimPinOperationCode.ChangePin =>
                await RunSimOperation(new SimPinChangeDialog(simId, currentPin!, newPin!), cancellationToken),
            SimPinOperationCode.EnablePinProtection => await RunSimOperation(
                new SimPinEnableDialog(simId, currentPin!, true), cancellationToken),
            SimPinOperationCode.DisablePinProtection => await RunSimOperation(
                new SimPinEnableDialog(simId, currentPin!, false), cancellationToken),
            _ => throw new ArgumentOutOfRangeException(nameof(operationCode), operationCode,
                $"SIM PIN operation {operationCode} is not defined")
        };
    }

    
    /// <summary>
    /// On success, returns the operation info the dialog holds after the exchange; a failure keeps
    /// only the error message.
    /// </summary>
    private async Task<Result<SimOperationInfo>> RunSimOperation(SimDialogBase dialog, CancellationToken cancellationToken)
    {
        var result = await _communication.ProcessDialog(dialog, cancellationToken);
        return result.IsSuccess ? Result.Ok(dialog.OperationInfo) : Result.Fail<SimOperationInfo>(result.Error);
    }

    /// <summary>
    /// Accepts only the Primary and Recovery key numbers, then validates the keyword format before
    /// asking the device to check it, so malformed input never reaches the device. A successful
    /// check records the keyword for keyNo, and the device's result is returned as is.
    /// </summary>
    public async Task<Result> CheckKeyword(ConfigurationKeyType keyNo, string keyword, CancellationToken cancellationToken)
    {
        bool validKeyNo = new[]
        {
            ConfigurationKeyType.Primary,
            ConfigurationKeyType.Recovery
        }.Contains(keyNo);

        if (!validKeyNo)
        {
            return Result.Fail(Resources.InvalidPassword, Resources.BadArguments);
        }

        Result validationResult = ValidatePassword(keyword);
        if (validationResult.IsFailure)
        {
            return validationResult;
        }

        CfgsecCheckKeyDialog checkDialog = new(keyNo, keyword);
        var result = await _communication.ProcessDialog(checkDialog, cancellationToken);
        if (result.IsSuccess)
        {
            _currentDevice.SetPassword(keyNo, keyword);
        }

        return result;
    }
}
