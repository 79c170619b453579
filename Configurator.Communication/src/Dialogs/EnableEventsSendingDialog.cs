/*
 * Turns event sending on or off and fails when the device's EnableEventsSending reply reports an
 * error.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
/// <summary>
/// Enables sending events to TH and switches all parameters to realtime sending.
/// </summary>
public class EnableEventsSendingDialog : BrirenexDialogSingleResponse
{
    public EnableEventsSendingDialog(bool allowSending)
        : base(RootResponse.ResponseOneofCase.EnableEventsSending)
    {
        RequestMessage = new()
        {
            EnableEventsSending = new()
            {
                Enabled = allowSending
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Zero means success; any other code is put into the failure message.
        if (data.EnableEventsSending.ErrorCode != 0)
        {
            InteractionResult = Result.Fail($"Received error {data.EnableEventsSending.ErrorCode} on events dialog");
        }
    }
}
