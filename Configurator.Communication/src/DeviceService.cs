/*
 * Coordinates connecting to a device, its password and unlock handling, resetting it, log filters,
 * sensor readings and pin configuration, on top of a command layer, a layout provider, a port
 * tracker and a device recognizer. The shared state is the CurrentDevice instance, which records
 * the port, the layout, the stored passwords and the last statuses. ConnectAsync and
 * ReconnectAsync fill that state in a fixed order: device info, layout-based initialization,
 * session, authorization, then a read of parameters or configuration. Most other operations check
 * CurrentDevice.Connected first and return a failed Result instead of sending anything. Some
 * authorization failures throw UnauthorizedAccessException instead of returning a failed Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Base.Configuration;
using Configurator.Base.Functional;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Extensions;
using Configurator.Communication.Models;
using Configurator.Device;
using Configurator.Firmware.Models.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.Messaging.Models;
using Configurator.ParameterEditor.Parameters.Converters;
using Communication.Base;
using Configurator.Device.Communication;
using Configurator.Device.Enums;
using Configurator.Shared.Web;
using MetadataGenerator.Models;
using Microsoft.Extensions.Logging;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;
using ICommunication = Configurator.Communication.CommandExecutors.ICommunication;

namespace Configurator.Communication;

public class DeviceService
{
    /// <summary>
    /// One logger is shared by every instance, so log entries do not say which instance wrote them.
    /// </summary>
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
    private readonly ICommunication _communication;
    /// <summary>
    /// The mutable device state that this class reads and writes; every connect, password and pin
    /// step goes through it.
    /// </summary>
    private readonly CurrentDevice _currentDevice;
    private readonly ILayoutProvider _layoutProvider;
    private readonly IPortTracker _portTracker;
    private readonly IDeviceRecognizer _deviceRecognizer;
    private readonly IStatusUpdateService _statusUpdateService;

    /// <summary>
    /// Only stores the collaborators; nothing is contacted until a method is called.
    /// </summary>
    public DeviceService(CurrentDevice currentDevice, ICommunication communication, ILayoutProvider layoutProvider, IStatusUpdateService statusUpdateService, IPortTracker portTracker, IDeviceRecognizer deviceRecognizer)
    {
        _currentDevice = currentDevice;
        _communication = communication;
        _layoutProvider = layoutProvider;
        _statusUpdateService = statusUpdateService;
        _portTracker = portTracker;
        _deviceRecognizer = deviceRecognizer;
    }

    /// <summary>
    /// Returns the device's parameter table as key/value pairs. Each failing step ends the method
    /// with that step's error, so later steps, including marking the port connected, run only when
    /// all earlier ones succeeded.
    /// </summary>
    public async Task<Result<List<ResponseValueT<string, string>>>> ConnectAsync(string portName,
        ConnectionType connectionType, CancellationToken ct)
    {
        // True only when a session is already open on this same port. In that case device info is
        // read over that session; otherwise the recognizer probes the port.
        var disconnectOnWrongPort = await DisconnectOnWrongPort(portName, ct);
        var deviceInfoResult = disconnectOnWrongPort
            ? await GetDeviceInfoAsync(ct)
            : await GetDeviceInfoAsync(portName, connectionType, ct);

        if (!deviceInfoResult.IsSuccess)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(deviceInfoResult.Error);
        }

        var deviceInfo = deviceInfoResult.Value;
        // The layout and CurrentDevice are set up before the session is created, so the session
        // starts with the device already initialized.
        var initializeDevice = InitializeDeviceAsOnline(deviceInfo, portName, connectionType);
        if (!initializeDevice.IsSuccess)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(initializeDevice.Error);
        }

        var createSessionResult = await _communication.ConnectToDeviceAsync(ignoreInitialization: false, ct);

        if (!createSessionResult.IsSuccess)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(createSessionResult.Error);
        }

        // A device that reports a keyword without authorization clears the stored primary password
        // and throws, so the user is asked for it.
        if (deviceInfo.KeywordSupported && !deviceInfo.Authorized)
        {
            _currentDevice.SetPrimaryPassword(null);
            throw new UnauthorizedAccessException();
        }

        // A stored primary keyword wins over the recovery keyword. "*" is skipped because
        // EnterPasswordAsync passes that value to SetRecoveryPassword when the device only reports
        // that a recovery password exists.
        if (!string.IsNullOrWhiteSpace(_currentDevice.Keyword))
        {
            var securityResult = await EnterPasswordAsync(_currentDevice.Keyword, ct);
            if (!securityResult.IsSuccess)
            {
                return Result.Fail<List<ResponseValueT<string, string>>>(securityResult.Error);
            }
        }
        else if (!string.IsNullOrWhiteSpace(_currentDevice.RecoveryKeyword) && _currentDevice.RecoveryKeyword != "*")
        {
            var secIdResult = await EnterPasswordAsync(_currentDevice.RecoveryKeyword, ct);
            if (!secIdResult.IsSuccess)
            {
                return Result.Fail<List<ResponseValueT<string, string>>>(secIdResult.Error);
            }
        }

        // The dialog object holds the parsed parameters after ProcessDialog completes, which is
        // why GetParameters is read from it afterwards.
        var configParametersDialog = new GetTableDialog();
        var getParametersResult = await _communication.ProcessDialog(configParametersDialog, ct);
        if (getParametersResult.IsFailure)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>("Unable to read device parameters");
        }

        var response = Result.Ok(configParametersDialog.GetParameters());
        // The status that the file and update checks read is there from the connect on.
        if (await _communication.Status.GetInternalStatusAsync(ct) is { IsSuccess: true } status)
            _currentDevice.CurrentStatuses = status.Value;
        await _portTracker.SetConnectedAsync(portName);
        return response;
    }

    /// <summary>
    /// Reads the whole configuration again using the port and connection type already stored on
    /// CurrentDevice, so it needs an earlier ConnectAsync.
    /// </summary>
    public async Task<Result<List<ResponseValueT<string, string>>>> ReconnectAsync(CancellationToken ct)
    {
        // Ensure connection is established before device info
        if (!_currentDevice.Connected)
        {
            // Reconnects with ignoreInitialization set, unlike ConnectAsync, and only when no session is
            // open.
            var connectResult = await _communication.ConnectToDeviceAsync(ignoreInitialization: true, ct);
            if (!connectResult.IsSuccess)
            {
                return Result.Fail<List<ResponseValueT<string, string>>>(connectResult.Error);
            }
        }
        var deviceInfoResult = await GetDeviceInfoAsync(ct);
        if (!deviceInfoResult.IsSuccess)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(deviceInfoResult.Error);
        }

        var deviceInfo = deviceInfoResult.Value;

        var initializeDevice = InitializeDeviceAsOnline(deviceInfo, _currentDevice.Port, _currentDevice.ConnectionType);
        if (!initializeDevice.IsSuccess)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(initializeDevice.Error);
        }

        // An unauthorized device goes straight to password entry. TryAuthorizeAndReadConfiguration
        // throws when no primary keyword is stored.
        if (deviceInfo.KeywordSupported && !deviceInfo.Authorized)
        {
            return await TryAuthorizeAndReadConfiguration(ct);
        }

        var response = await _communication.Configuration.ReadConfigurationAsyncCommand(ct);

        // A failed read is retried once after entering the password, only when the device supports
        // keywords and a keyword is stored. Any other failure is returned as is.
        if (response.IsFailure && deviceInfo.KeywordSupported && !string.IsNullOrEmpty(_currentDevice.Keyword))
        {
            return await TryAuthorizeAndReadConfiguration(ct);
        }

        return response;
    }

    public async Task<Result> SendTextCommandToDeviceAsync(string command, CancellationToken ct)
    {
        // A blank command counts as success even when no device is connected, because it is
        // checked before the connection.
        if(string.IsNullOrWhiteSpace(command))
        {
            return Result.Ok();
        }

        if (!_currentDevice.Connected)
        {
            return Result.Fail(Resources.NotConnected);
        }

        return await _communication.Generic.OnSendTextCommandToDeviceAsync(command, ct);
    }

    /// <summary>
    /// Turns the parameter list into a dictionary keyed by parameter ID. For keys ["a","b","a"] the
    /// grouping yields "a", the error is logged and a failure is returned. An empty list gives an
    /// empty dictionary. The check is needed because ToDictionary would throw on a repeated key.
    /// </summary>
    public static Result<Dictionary<string, string>> ValidateAndParseDeviceResponses(List<ResponseValueT<string, string>> deviceResponse)
    {
        var dupIds = deviceResponse
            .Select(d => d.Key)
            .GroupBy(k => k)
            .Where(g => g.Count() > 1)
            .Select(y => y.Key);

        if (dupIds.Any())
        {
            Logger.LogError("Device has reported duplicate parameter IDs: [{DuplicateParameterIds}]", string.Join(',', dupIds));
            return Result.Fail<Dictionary<string, string>>(Resources.DeviceReturnedDuplicatedParameters);
        }

        return Result.Ok(deviceResponse.ToDictionary(respVal => respVal.Key, respVal => respVal.Value));
    }

    /// <summary>
    /// Enters the password only when the device is secured and not yet authorized. Otherwise it
    /// returns the current keyword status as success without sending anything, even when the
    /// password is blank.
    /// </summary>
    public async Task<Result<SecurityInfo>> EnterPasswordAsync(string password, CancellationToken ct)
    {
        if (!_currentDevice.Connected)
        {
            return Result.Fail<SecurityInfo>(Resources.NotConnected);
        }

        var keywordStatusResult = await _communication.Security.GetKeywordStatus(ct);
        if (!keywordStatusResult.IsSuccess)
        {
            return Result.Fail<SecurityInfo>(keywordStatusResult.Error);
        }

        var keywordInfo = keywordStatusResult.Value;

        // Records that a recovery password exists by storing "*" as its value, the marker that
        // ConnectAsync skips.
        if (keywordInfo.HasRecoveryPassword)
        {
            _currentDevice.SetRecoveryPassword("*");
        }

        if (!keywordInfo.IsSecured || keywordInfo.IsAuthorized)
        {
            return Result.Ok(new SecurityInfo(keywordInfo));
        }

        return await ProcessKeywordAsync(keywordInfo, password, ct);
    }

    /// <summary>
    /// Both conditions are needed: a session open on another port returns false.
    /// </summary>
    public bool IsConnectedToPort(string port)
    {
        return _currentDevice.Connected && _currentDevice.Port == port;
    }

    /// <summary>
    /// Uses the unlock code only when the device reports itself locked. An unlocked device returns
    /// its status and the code is ignored.
    /// </summary>
    public async Task<Result<SecurityInfo>> EnterUnlockCodeAsync(string port, string unlockCode, CancellationToken ct)
    {
        if (!_currentDevice.Connected || _currentDevice.Port != port)
        {
            return Result.Fail<SecurityInfo>(Resources.NotConnected);
        }

        var keywordStatusResult = await _communication.Security.GetKeywordStatus(port, false, ct);
        if (!keywordStatusResult.IsSuccess)
        {
            return Result.Fail<SecurityInfo>(keywordStatusResult.Error);
        }

        var keywordStatus = keywordStatusResult.Value;

        if (keywordStatus.IsLocked)
        {
            if (string.IsNullOrWhiteSpace(unlockCode))
            {
                return Result.Fail<SecurityInfo>(Resources.DeviceIsLocked);
            }

            var unlockResult = await _communication.Security.UnlockDevice(unlockCode, ct);
            if (!unlockResult.IsSuccess)
            {
                return Result.Fail<SecurityInfo>(unlockResult.Error);
            }

            // The transport succeeded but the device rejected the code; this is reported by
            // throwing, not as a failed Result.
            if (!unlockResult.Value.ResultSuccess)
            {
                throw new UnauthorizedAccessException("Invalid unlock code");
            }

            // A Dmk (unlock code) unlock resets the stored passwords; any other key type clears only
            // the password of that type.
            if (keywordStatus.KeyType == ConfigurationKeyType.Dmk)
            {
                _currentDevice.ResetPassword();
            }
            else
            {
                _currentDevice.SetPassword(keywordStatus.KeyType, null);
            }
        }

        return Result.Ok(new SecurityInfo(keywordStatus));
    }

    /// <summary>
    /// Order: close the session, mark the port disconnected in the tracker, then stop status
    /// polling. The result of the communication call is returned even though the other two steps
    /// have run.
    /// </summary>
    public async Task<Result> DisconnectAsync(CancellationToken ct)
    {
        if (_currentDevice.Connected)
        {
            var result = await _communication.DisconnectFromDeviceAsync(ct);
            await _portTracker.SetDisconnectedAsync(_currentDevice.Port);
            _statusUpdateService.StopUpdating();
            return result;
        }

        return Result.Fail(Resources.AlreadyDisconnected);
    }

    /// <summary>
    /// After a successful reset the flag is set and the session is closed. A failed disconnect is
    /// only logged, so callers still get the successful reset result.
    /// </summary>
    public async Task<Result> ResetConfigurationAsync(CancellationToken ct)
    {
        var resetResult = await _communication.Configuration.ResetToDefaultAsyncCommand(ct);
        if(resetResult.IsSuccess)
        {
            _currentDevice.ConfigurationWasReset = true;
            Logger.LogInformation("Device's configuration reset was successful. Disconnecting from the device");
            var disconnectResult = await DisconnectAsync(ct);
            if (disconnectResult.IsFailure)
            {
                Logger.LogError("Failed to disconnect: {Error}", disconnectResult.Error);
            }
            return resetResult;
        }

        Logger.LogError("Failed to reset the device's configuration because {Error}", resetResult.Error);
        return resetResult;
    }

    /// <summary>
    /// Reads the keyword status of the given port; it does not check that this port is the
    /// connected one. When the status needs an unlock, the unlock code is fetched and attached, and
    /// failing to fetch it fails the whole call.
    /// </summary>
    public async Task<Result<SecurityInfo>> GetSecurityInfoAsync(string port, CancellationToken ct)
    {
        var getSecurityResult = await _communication.Security.GetKeywordStatus(port, disableLog: false, ct);
        if (getSecurityResult.IsFailure)
        {
            return Result.Fail<SecurityInfo>(getSecurityResult.Error);
        }

        var securityInfo = new SecurityInfo(getSecurityResult.Value);

        if (securityInfo.RequiresUnlock)
        {
            var unlockCodeResult = await GetUnlockCodeAsync(port, ct);
            if (unlockCodeResult.IsFailure)
            {
                return Result.Fail<SecurityInfo>(unlockCodeResult.Error);
            }
            securityInfo.UnlockCode = unlockCodeResult.Value;
        }

        return Result.Ok(securityInfo);
    }

    /// <summary>
    /// The log filter methods below pass straight through to the command layer, without the
    /// connection check that other methods make.
    /// </summary>
    public async Task<Result<LogFilter[]>> GetAllLogFiltersAsync(CancellationToken ct)
    {
        return await _communication.LogFilter.GetAllAvailableLogFiltersAsync(ct);
    }

    public async Task<Result<LogFilter[]>> GetLogFiltersAsync(ulong[] filterIds, CancellationToken ct)
    {
        return await _communication.LogFilter.GetLogFiltersAsync(filterIds, ct);
    }

    public async Task<Result<LogFilter[]>> SetLogFiltersAndGetAsync(LogFilterBase[] filters, bool save,
        CancellationToken ct)
    {
        return await _communication.LogFilter.SetLogFiltersAndGetAvailableAsync(filters, save, ct);
    }

    public async Task<Result> SaveLogFiltersAsync(CancellationToken ct)
    {
        return await _communication.LogFilter.SaveLogFiltersAsync(ct);

    }

    public async Task<Result<LogFilter[]>> ResetLogFiltersAsync(CancellationToken ct)
    {
        return await _communication.LogFilter.ResetLogFiltersAndGetAvailableAsync(ct);
    }

    /// <summary>
    /// Lists Dallas temperature sensors that currently report a value. It needs both a layout and
    /// statuses that are not empty; if either is missing it returns an empty array instead of
    /// throwing.
    /// </summary>
    public SensorStatus[] GetConnectedDallasSensors()
    {
        if( _currentDevice.Layout == null ||
            _currentDevice.CurrentStatuses?.IoStatuses == null ||
            _currentDevice.CurrentStatuses.IoStatuses.Count == 0)
        {
            return Array.Empty<SensorStatus>();
        }

        // IO items named with the Dallas prefix are matched to statuses whose numeric Id equals
        // the item's AvlId. Example: an item with AvlId 10 pairs with the status whose Id is 10,
        // and its raw value goes through the item's converter. A converted value of exactly "0"
        // drops the sensor, as does having no matching status.
        return _currentDevice.Layout
            .FindAllIoItems()
            .Where(item => !string.IsNullOrEmpty(item.Name) && item.Name.StartsWith("Dallas Temperature ID "))
            .Join(
                _currentDevice.CurrentStatuses.IoStatuses.Values,
                ioItem => ioItem.AvlId,
                stParamIoValue => (int)stParamIoValue.Id,
                (ioItem, stParamIoValue) => new SensorStatus(
                    ioItem.IoId,
                    ioItem.AvlId,
                    ValueConvertersFacade.ConvertFrom(ioItem.ValueConverter,
                        stParamIoValue.ValueToString()),
                    ioItem.Name ?? ""
                )
            )
            .Where(x => x.Value != "0")
            .ToArray();
    }

    /// <summary>
    /// Returns the layout's own PinConfiguration object after writing the device's current choices
    /// into its components. Repeated calls change that same layout object and do not work on a
    /// copy.
    /// </summary>
    public async Task<Result<DevicePinConfiguration>> GetPinConfigurationAsync(CancellationToken ct)
    {
        if (!_currentDevice.Connected)
        {
            return Result.Fail<DevicePinConfiguration>(Resources.NotConnected);
        }

        var defaultPinConfiguration = _currentDevice.Layout?.PinConfiguration;
        if (defaultPinConfiguration is null)
        {
            return Result.Fail<DevicePinConfiguration>(Resources.NoPinConfigurationForDevice);
        }

        var getPinConfigurationResult = await _communication.Configuration.GetPinConfigurationAsync(ct);
        if (!getPinConfigurationResult.IsSuccess)
        {
            return Result.Fail<DevicePinConfiguration>(getPinConfigurationResult);
        }

        // An empty reply from the device keeps the layout defaults unchanged.
        if (getPinConfigurationResult.Value.Length == 0)
        {
            return Result.Ok(defaultPinConfiguration);
        }

        var configurablePins = defaultPinConfiguration.Pins.Where(pin => pin.IsConfigurable).ToArray();
        // A mismatch is only logged: each reported value is still matched on its own below, and
        // pins with no reported value keep their previous value.
        if (getPinConfigurationResult.Value.Length != configurablePins.Length)
        {
            Logger.LogWarning("Device pin configuration length mismatch. Device {DeviceType} reported {DevicePinsLength} pins, but pin configuration has {ConfigurablePinsLength} configurable pins",
                _currentDevice.FmType, getPinConfigurationResult.Value.Length, configurablePins.Length);
        }

        foreach (var devicePin in getPinConfigurationResult.Value)
        {
            // A value goes to the first configurable pin whose option list contains it. For a
            // reply ["A","B"], "A" lands on the first pin that offers "A". A value no pin offers
            // is logged and skipped.
            var configurablePin = configurablePins.FirstOrDefault(pin =>
                pin.Component.CollectionConfig?.CollectionItems.Any(ci => ci.Value == devicePin) is true);
            var component = configurablePin?.Component;
            if (component == null)
            {
                Logger.LogWarning("Device {DeviceType} pin configuration contains unknown pin option: {DevicePin}",
                    _currentDevice.FmType, devicePin);
            }
            else
            {
                component.ParameterValue = devicePin;
            }
        }

        return Result.Ok(defaultPinConfiguration);
    }

    /// <summary>
    /// Only configurable pins are sent, joined by "-" in layout order. Values "A" and "B" become
    /// "A-B", which the device must accept as one string.
    /// </summary>
    public async Task<Result> SetPinConfigurationAsync(DevicePinConfiguration pinConfiguration, CancellationToken ct)
    {
        if (!_currentDevice.Connected)
        {
            return Result.Fail(Resources.NotConnected);
        }

        // The flag stays set for the write and the whole reconnect wait. The finally block clears
        // it on every exit, including early returns and exceptions.
        _currentDevice.SettingSoftwareDefinedPins = true;
        try
        {
            var pinConfigStr = string.Join("-", pinConfiguration.Pins
                .Where(pin => pin.IsConfigurable)
                .Select(pin => pin.Component.ParameterValue));

            var setPinConfigurationResult = await _communication.Configuration.SetPinConfigurationAsync(pinConfigStr, ct);
            if (!setPinConfigurationResult.IsSuccess)
            {
                return setPinConfigurationResult;
            }

            // The pin write is only reported as successful once the device has come back; a
            // successful write followed by a failed wait returns FailedToReconnectToDevice.
            var resurrector = new Resurrector(_communication, _currentDevice);

            // Progress updates are thrown away; the callback is only there because
            // WaitForResurrection takes one.
            var progress = (UpdateStatus _) => Task.CompletedTask;
            // The device is expected to restart after the pin write, so success means it came back
            // with the same IMEI. The wait uses 3000 and shows no simulated reboot progress.
            var ressurectionResults = await resurrector.WaitForResurrection(
                _currentDevice.Imei, 3000, progress, ct, skipFakeRebootProgress: true);
            if (ressurectionResults.Type == FirmwareUpdateResultType.Success)
            {
                return Result.Ok();
            }

            return Result.Fail(Resources.FailedToReconnectToDevice);
        }
        finally
        {
            _currentDevice.SettingSoftwareDefinedPins = false;
        }
    }

    /// <summary>
    /// Closes a session that is open on a different port. The return value is the connection state
    /// afterwards, so it is false when there was no session or when it was closed.
    /// </summary>
    private async Task<bool> DisconnectOnWrongPort(string portName, CancellationToken ct)
    {
        var connected = _currentDevice.Connected;
        if (connected && _currentDevice.Port != portName)
        {
            // The disconnect result is ignored; the Connected state read next decides what
            // ConnectAsync does.
            await DisconnectAsync(ct);
            connected = _currentDevice.Connected;
        }

        return connected;
    }

    /// <summary>
    /// Enters the stored primary keyword, then reads the configuration. With no keyword it throws,
    /// so the caller can ask the user for a password.
    /// </summary>
    private async Task<Result<List<ResponseValueT<string, string>>>> TryAuthorizeAndReadConfiguration(CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(_currentDevice.Keyword))
        {
            throw new UnauthorizedAccessException();
        }

        var enterResult = await EnterPasswordAsync(_currentDevice.Keyword, ct);
        if (enterResult.IsFailure)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(enterResult.Error);
        }

        return await _communication.Configuration.ReadConfigurationAsyncCommand(ct);
    }

    /// <summary>
    /// Sends the password and sorts the reply. Only a full success stores it, under recovery or
    /// primary depending on the key type reported before entry. A reply that arrived but was not a
    /// full success throws "Invalid password". A failed transport returns a failed Result.
    /// </summary>
    private async Task<Result<SecurityInfo>> ProcessKeywordAsync(KeywordInfo keywordStatus, string password, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(password))
        {
            return Result.Fail<SecurityInfo>(Resources.DeviceIsPasswordProtected);
        }

        var keywordResult = await _communication.Security.EnterKeyword(password, ct);
        switch (keywordResult)
        {
            case { IsSuccess: true, Value.ResultSuccess: true, Value.IsAuthorized: true }:
                // The password is written to the trace as asterisks of the same length, so its
                // length is logged but not its text.
                Logger.LogTrace(() => $"ProcessKeywordAsync(type:{keywordStatus.KeyType}, pwd:{new string('*', password.Length)}) -> Pasword set successfully, result:{keywordResult.Value}");
                if (keywordStatus.KeyType == ConfigurationKeyType.Recovery)
                {
                    _currentDevice.SetRecoveryPassword(password);
                }
                else
                {
                    _currentDevice.SetPrimaryPassword(password);
                }
                // The reply replaces the pre-entry status, so the returned SecurityInfo shows the
                // authorized state.
                keywordStatus = keywordResult.Value;
                return Result.Ok(new SecurityInfo(keywordStatus));

            case { IsSuccess: true, Value.ResultSuccess: true, Value.IsAuthorized: false }:
            case { IsSuccess: true, Value.ResultSuccess: false, Value.IsAuthorized: true }:
            case { IsSuccess: true, Value.ResultSuccess: false, Value.IsAuthorized: false }:
                throw new UnauthorizedAccessException("Invalid password");

            default:
                return Result.Fail<SecurityInfo>(keywordResult.Error);
        }
    }

    /// <summary>
    /// Reads device info over the already open session. The dialog's own success or failure is
    /// discarded and GetDeviceInfo decides the result. Authorization is asked for only after info
    /// was read.
    /// </summary>
    private async Task<Result<DeviceInfo>> GetDeviceInfoAsync(CancellationToken ct)
    {
        var deviceDialog = new DeviceInfoDialog();

        _ = await _communication.ProcessDialog(deviceDialog, ct);

        var deviceInfo = deviceDialog.GetDeviceInfo();

        if (deviceInfo.IsSuccess)
        {
            var auth = new AuthStatusDialog();
            _ = await _communication.ProcessDialog(auth, ct);
            deviceInfo.Value.Authorized = auth.IsAuthorised;
        }

        return deviceInfo;
    }

    /// <summary>
    /// A reply with InfoAvailable false is turned into a failure with NoInfoWasReceivedFromDevice,
    /// so callers never get an empty DeviceInfo as success.
    /// </summary>
    private async Task<Result<DeviceInfo>> GetDeviceInfoAsync(string portName, ConnectionType connectionType, CancellationToken ct)
    {
        return await _deviceRecognizer.GetDeviceInfoFromPortAsync(portName, connectionType, ct).Ensure(
            static (info) => info.InfoAvailable, Resources.NoInfoWasReceivedFromDevice);
    }

    /// <summary>
    /// Looks up the layout by hardware version and spec ID. CurrentDevice is initialized only when
    /// the lookup succeeds; a failed lookup is returned and leaves the device state untouched.
    /// </summary>
    private Result InitializeDeviceAsOnline(
        DeviceInfo deviceInfo,
        string portName,
        ConnectionType connectionType)
    {
        return (Result)_layoutProvider.Provide(deviceInfo.HwVersion, null,
            deviceInfo.SpecId).OnSuccess(layoutMetadata =>
        {
            var currentConfigurationContext =
                new CurrentConfigurationContext
                {
                    SoftwareVersion = layoutMetadata.Version,
                    DeviceFamily = layoutMetadata.DeviceFamily,
                    FmType = layoutMetadata.FmType,
                    HardwareVersion = layoutMetadata.HwVersion,
                    Title = layoutMetadata.Title
                };

            _currentDevice.Initialize(portName, connectionType, deviceInfo,
                currentConfigurationContext);
        });
    }

    /// <summary>
    /// Passes false for the same parameter position that GetSecurityInfoAsync names disableLog.
    /// </summary>
    private async Task<Result<string>> GetUnlockCodeAsync(string port, CancellationToken ct)
    {
        return await _communication.Security.OnGetUnlockCode(port, false, ct);
    }
}
