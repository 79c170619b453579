/*
 * Sends a request to save the predefined log filters. Only a Nack changes the outcome, becoming a
 * failed result formatted with its error code and category.
 */
using Configurator.Communication.Brirenex;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.LogFilters;

public class SaveLogFiltersDialog : BrirenexDialogAckNack
{
    public SaveLogFiltersDialog()
    {
        RequestMessage = new RootRequest
        {
            SaveLogFilters = new SavePredefinedLogFiltersRequest()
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
