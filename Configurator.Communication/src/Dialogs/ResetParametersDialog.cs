/*
 * Resets the device parameters and turns a Nack reply into a failure that carries its error code
 * and category.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class ResetParametersDialog : BrirenexDialogAckNack
{
    public ResetParametersDialog()
    {
        RequestMessage = new RootRequest
        {
            ResetParams = new ResetParametersRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Only Nack fails; Ack leaves the default result.
        if (data.ResponseCase == RootResponse.ResponseOneofCase.Nack)
        {
            InteractionResult = Result.Fail(string.Format(
                Resources.ReceivedNegativeResponseFmt2,
                 data.Nack.ErrorCode,
                 data.Nack.Category));
        }
    }
}
