/*
 * Collects the parameter table, which arrives as several GetParam replies followed by a closing
 * Ack or Nack. HandleResult buffers each GetParam reply and stops receiving only on Ack or Nack.
 * GetParameters then flattens the buffered replies into id/value string pairs, so call it after
 * the dialog completes.
 */
using Configurator.Communication.Brirenex;
using Configurator.Device.Communication;
using Configurator.Shared.Web;

using Google.Protobuf.Collections;

using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.Linq;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class GetTableDialog : BrirenexDialogBase
{
    /// <summary>
    /// Grows with each GetParam reply and is never cleared, so one instance serves one request.
    /// </summary>
    private readonly List<RootResponse> _receivedResponses = [];

    public GetTableDialog()
    {
        RequestMessage = new()
        {
            GetTable = new GetParametersTableRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        // Receiving goes on until Ack or Nack; other replies are only logged.
        switch (data.ResponseCase)
        {
            case RootResponse.ResponseOneofCase.GetParam:
                _receivedResponses.Add(data);
                break;
            // Ack closes the stream and leaves the result successful.
            case RootResponse.ResponseOneofCase.Ack:
                IsReceiveCompleted = true;
                break;
            case RootResponse.ResponseOneofCase.Nack:
                // Parameters already buffered are kept even after a Nack.
                IsReceiveCompleted = true;
                InteractionResult = Result.Fail(
                    $"RequestId {RequestId} received Nack response. Error code: {data.Nack.ErrorCode}, category: {data.Nack.Category}");
                Log.LogError(InteractionResult.Error);
                break;
            default:
                Log.LogWarning($"RequestId {RequestId} received not supported response {data.ResponseCase}");
                break;
        }
    }

    public List<ResponseValueT<string, string>> GetParameters()
    {
        // Flattens every buffered reply in arrival order; for example, replies with 3 and 2 params
        // give 5 entries, with ids written as decimal strings.
        var paramResponses = _receivedResponses
            .SelectMany(resp => resp.GetParam.Params)
            .Select(param => new ResponseValueT<string, string>(param.Id.ToString(), GetValueAsString(param))
        ).ToList();
        Log.LogInformation($"Request {RequestId} received {paramResponses.Count} parameters");
        return paramResponses;
    }

    private static string GetValueAsString(CfgParameter param)
    {
        // Numbers use the invariant culture, so 1.5 is always "1.5" and never "1,5". ByteVal and
        // unknown cases throw, which aborts the whole GetParameters call.
        return param.ValueCase switch
        {
            CfgParameter.ValueOneofCase.IntVal => param.IntVal.ToString(System.Globalization.CultureInfo.InvariantCulture),
            CfgParameter.ValueOneofCase.StrVal => param.StrVal,
            CfgParameter.ValueOneofCase.DoubleVal => param.DoubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture),
            CfgParameter.ValueOneofCase.ByteVal => throw new NotSupportedException($"Parameter {param.Id}: ByteVal type is not yet implemented."),
            CfgParameter.ValueOneofCase.UlongVal => param.UlongVal.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _ => throw new ArgumentOutOfRangeException(nameof(param), $"Parameter {param.Id}: unknown param.ValueCase value: {param.ValueCase}"),
        };
    }
}
