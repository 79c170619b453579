/*
 * Ends the session and completes on whatever reply arrives first, with a two-second timeout.
 */
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class DisconnectDialog : BrirenexDialogBase
{
    public override int TimeoutMs => 2000;

    public DisconnectDialog()
    {
        RequestMessage = new RootRequest
        {
            Disconnect = new DisconnectRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
    }
}
