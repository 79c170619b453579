/*
 * Implements the configuration command group by building BRIRENEX dialogs and passing each one
 * through ICommunication.ProcessDialog. Reads cache their results on the shared CurrentDevice as
 * parameter responses and device pins. Storing parameters has two phases: the changed values are
 * sent in size-limited SetParams chunks, and a SaveParams dialog is sent only if every chunk
 * succeeds. Failures become localized messages, and per-parameter failures are serialized as JSON.
 */
using Configurator.Device;
using Configurator.Device.Communication;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Configurator.Shared.Web.JsonSerialization;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Base;
using Configurator.Communication.Brirenex;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Helpers;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Configuration commands
/// </summary>
internal class Configuration : IConfigurationCommands
{
    private readonly ICommunication _communication;
    private readonly CurrentDevice _currentDevice;
    private readonly ILogger _logger;

    public Configuration(ICommunication communication, CurrentDevice currentDevice, ILoggerFactory loggerFactory)
    {
        _communication = communication;
        _currentDevice = currentDevice;
        _logger = loggerFactory.GetLogger(this);
    }

    public async Task<Result<List<ResponseValueT<string, string>>>> ReadConfigurationAsyncCommand(CancellationToken cancellationToken)
    {
        var paramDialog = new GetTableDialog();
        var res = await _communication.ProcessDialog(paramDialog, cancellationToken);
        if (res.IsFailure)
        {
            return Result.Fail<List<ResponseValueT<string, string>>>(res.Error);
        }

        var responseValues = paramDialog.GetParameters();
        // Parameter responses are cached on the device only after a successful read; duplicate
        // keys would make ToDictionary throw.
        _currentDevice.ParameterResponses = responseValues.ToDictionary(k => k.Key, v => v.Value);
        return Result.Ok(responseValues);
    }

    public async Task<Result> StoreConfigurationAsync(List<ParameterObjectWithType> changedParameters,
        CancellationToken cancellationToken)
    {
        // Parameters whose conversion leaves no value set are dropped; if none remain, nothing is
        // sent and the call succeeds.
        var cfgParameters = changedParameters
            .Select(param => param.ToCfgParameter(_logger))
            .Where(cfgParam => cfgParam.ValueCase != CfgParameter.ValueOneofCase.None)
            .ToArray();
        if (cfgParameters.Length == 0)
        {
            _logger.LogWarning("Found no parameters to store.");
            return Result.Ok();
        }

        // Parameters are packed into as many RootRequest messages as needed so that none exceeds
        // BrirenexConstants.MaxParametersWriteMessageSize when serialized; each chunk becomes one
        // SetParamsDialog.
        var dialogs = ProtobufHelpers.SplitToMultipleMessagesByMaxSerializedSize(() => new RootRequest { SetParams = new() }, rootRequest => rootRequest.SetParams.Params, cfgParameters, BrirenexConstants.MaxParametersWriteMessageSize)
            .Select(s => new SetParamsDialog(s))
            .ToArray();

        _logger.LogInformation("{ParameterCount} parameters will be saved using {DialogCount} {DialogName} dialog(s)", cfgParameters.Length, dialogs.Length, nameof(SetParamsDialog));

        // All chunks are sent concurrently; each one's result is read from its FailedParams and
        // from the returned Result.
        var chunkResults = await Task.WhenAll(dialogs.Select(s => _communication.ProcessDialog(s, cancellationToken)));
        // Per-parameter rejections reported by the device take precedence over a failed chunk
        // Result and produce the detailed JSON message.
        var failedParams = dialogs.SelectMany(s => s.FailedParams).ToList();
        if (failedParams.Count > 0)
        {
            return Result.Fail(CreateStoringParamsErrorMessage(failedParams, changedParameters));
        }

        if (chunkResults.Any(r => r.IsFailure))
        {
            return chunkResults.First(r => r.IsFailure);
        }

        // Saving is attempted only when every chunk was accepted.
        var saveParamsDialog = new SaveParamsDialog();

        if ((await _communication.ProcessDialog(saveParamsDialog, cancellationToken)).IsFailure)
        {
            // NumAcked summed over the chunks is compared with the number sent. With 10 sent and
            // 10 acked, the generic message is used; with 7 acked, the resource format receives 7
            // and 10.
            return Result.Fail(CreateSaveParamsErrorMessage(cfgParameters.Length, dialogs.Sum(s => s.NumAcked)));
        }

        return Result.Ok();
    }

    public Task<Result> ResetToDefaultAsyncCommand(CancellationToken token)
    {
        var d = new ResetParametersDialog();
        return _communication.ProcessDialog(d, token);
    }

    public Task<Result> SetPinConfigurationAsync(string pinConfiguration, CancellationToken token)
    {
        var d = new SetPinConfigurationDialog(pinConfiguration);
        return _communication.ProcessDialog(d, token);
    }

    public async Task<Result<string[]>> GetPinConfigurationAsync(CancellationToken token)
    {
        var dialog = new GetPinConfigurationDialog();
        var res = await _communication.ProcessDialog(dialog, token);

        if (res.IsFailure)
        {
            // Both the transport result and the dialog's own InteractionResult are checked, since
            // either can report failure.
            return Result.Fail<string[]>(res);
        }

        if (dialog.InteractionResult.IsFailure)
        {
            return Result.Fail<string[]>(dialog.InteractionResult);
        }

        // Entries are separated by hyphens, trimmed, and empty ones dropped, so "A - B--C" gives
        // A, B and C; the result is cached in DevicePins.
        var pinConfigurations = dialog.PinConfigurations.Split("-",
            System.StringSplitOptions.TrimEntries | System.StringSplitOptions.RemoveEmptyEntries);

        _currentDevice.DevicePins = pinConfigurations;

        return Result.Ok(pinConfigurations);
    }

    /// <summary>
    /// Matches each failed parameter id against the changed parameters, using the id cast to ulong.
    /// GroupJoin keeps every failure even without a match, which then gets an empty value string.
    /// Matched parameters contribute their item values joined by commas, and the ParamFail list is
    /// serialized with the publishing JSON options.
    /// </summary>
    private static string CreateStoringParamsErrorMessage(List<SetParamFail> failedParams, IEnumerable<ParameterObjectWithType> changedParameters)
    {
        var parametersById = changedParameters.ToLookup(x => (ulong)x.Id);
        var failureReason = failedParams.GroupJoin(parametersById, f => f.Id, p => p.Key, (f, p) =>
        {
            var parameterId = f.Id;
            var failReason = LocalizeFailReason(f.FailReason);
            var values = string.Join(",", p?.SelectMany(x => x.Select(y => y.Value)) ?? Enumerable.Empty<string>());
            return new ParamFail(parameterId, failReason, values);
        });
        return JsonSerializer.Serialize(failureReason, PublishingSettings.JsonOptions);
    }

    private static string CreateSaveParamsErrorMessage(int allParametersCount, int numAcked)
    {
        return numAcked == allParametersCount ? "Failed to save parameters" : string.Format(Resources.SavedNotAllParametersToDeviceFmt1, numAcked, allParametersCount);
    }

    /// <summary>
    /// Known device fail codes map to localized texts; any other code falls back to a formatted
    /// message that contains the number.
    /// </summary>
    private static string LocalizeFailReason(int failReason) =>
        (SetParamFail.Types.SetParamFailReason)failReason switch
        {
            SetParamFail.Types.SetParamFailReason.NoParam => Resources.ParamDoesNotExist,
            SetParamFail.Types.SetParamFailReason.Range => Resources.ParamOutOfBounds,
            SetParamFail.Types.SetParamFailReason.WrongValue => Resources.ParamValueNotPresent,
            SetParamFail.Types.SetParamFailReason.NoImpl => Resources.ParamTypeNotSupported,
            _ => string.Format(Resources.ErrorCodeFmt, failReason)
        };
}
