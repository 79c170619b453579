/*
 * Sends a request to reset the predefined log filters. A Nack reply becomes a failed result
 * carrying its error code and category; any other reply changes nothing here.
 */
using Configurator.Communication.Brirenex;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.LogFilters;

public class ResetLogFiltersDialog: BrirenexDialogAckNack
{
    public ResetLogFiltersDialog()
    {
        RequestMessage = new RootRequest
        {
            ResetLogFilters = new ResetPredefinedLogFiltersRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        if(data.ResponseCase == RootResponse.ResponseOneofCase.Nack)
        {
            InteractionResult = Shared.Web.Result.Fail(
                string.Format(Resources.ReceivedNegativeResponseFmt2, data.Nack.ErrorCode, data.Nack.Category));
        }
    }
}
