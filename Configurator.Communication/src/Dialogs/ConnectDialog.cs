/*
 * Opens a session with the device and finishes on the first Ack or Nack reply.
 */
using Configurator.Communication.Brirenex;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class ConnectDialog : BrirenexDialogAckNack
{
    /// <summary>
    /// Two seconds before the connect attempt times out.
    /// </summary>
    public override int TimeoutMs => 2000;

    public ConnectDialog()
    {
        RequestMessage = new()
        {
            Connect = new()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
    }
}
