using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// Accepts only Ack and Nack responses; any other response case fails the dialog.
/// </summary>
public abstract class BrirenexDialogAckNack : BrirenexDialogWithResponseChecking
{
    protected BrirenexDialogAckNack()
        : base([RootResponse.ResponseOneofCase.Ack, RootResponse.ResponseOneofCase.Nack])
    { }
}
