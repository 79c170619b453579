/*
 * Two device dialogs for batch settings. The first sends a caller-built SetParams request and
 * reads back the count of acknowledged parameters and the list of failed ones. The second sends a
 * pin configuration string and turns a Nack reply into a failed result.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class SetParamsDialog : BrirenexDialogSingleResponse
{
    public int NumAcked { get; private set; }

    /// <summary>
    /// Stays an empty sequence until a response is handled, so callers reading it early see no
    /// failures rather than null.
    /// </summary>
    public IEnumerable<SetParamFail> FailedParams { get; private set; } = [];

    public SetParamsDialog(RootRequest request): base(RootResponse.ResponseOneofCase.SetParam)
    {
        // Only a request whose oneof holds SetParams is accepted; any other case, including None,
        // throws before RequestMessage is set.
        if(request.RequestCase != RootRequest.RequestOneofCase.SetParams)
        {
            throw new ArgumentException($"Expected SetParams request, but got {request.RequestCase}");
        }

        RequestMessage = request;
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        FailedParams = data.SetParam.FailedParams;
        NumAcked = (int)data.SetParam.NumAcked;
    }
}

public class SetPinConfigurationDialog : BrirenexDialogAckNack
{
    public SetPinConfigurationDialog(string pinConfiguration)
    {
        RequestMessage = new RootRequest
        {
            SdpSetConfig = new SdpSetConfigRequest
            {
                Config = pinConfiguration
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        if(data.ResponseCase == RootResponse.ResponseOneofCase.Nack)
        {
            InteractionResult = Result.Fail(
                string.Format(Resources.ReceivedNegativeResponseFmt2, data.Nack.ErrorCode, data.Nack.Category));
        }
    }
}
