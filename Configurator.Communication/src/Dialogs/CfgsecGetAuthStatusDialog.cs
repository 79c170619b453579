/*
 * Queries the authorisation state and treats any reply that has no Nack part as authorised.
 */
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecGetAuthStatusDialog : BrirenexDialogAckNack
{
    public bool IsAuthorized { get; private set; }

    public CfgsecGetAuthStatusDialog()
    {
        RequestMessage = new RootRequest
        {
            CfgsecGetAuthStatus = new CfgSecGetAuthStatusRequest(),
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Any non-Nack reply, not just Ack, counts as authorised.
        IsAuthorized = data.Nack is null;
    }
}
