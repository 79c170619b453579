/*
 * Tells the device to save its parameters, logging success on Ack and turning any other reply into
 * a failure that carries the Nack's error code and category.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;

using Microsoft.Extensions.Logging;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class SaveParamsDialog : BrirenexDialogAckNack
{
    public SaveParamsDialog()
    {
        RequestMessage = new RootRequest
        {
            SaveParams = new()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        // Any reply other than Ack goes to the failure branch, which reads its details from the
        // Nack part.
        if (data.ResponseCase == RootResponse.ResponseOneofCase.Ack)
        {
            Log.LogInformation("Parameters saved successfully");
        }
        else
        {
            InteractionResult = Result.Fail(string.Format(
                Resources.FailedToSaveParametersWithErrorFmt2,
                data.Nack.ErrorCode,
                data.Nack.Category));
            Log.LogWarning("Failed to save parameters. Error code: {ErrorCode}, Category: {ErrorCategory}", data.Nack.ErrorCode, data.Nack.Category);
        }
    }
}
