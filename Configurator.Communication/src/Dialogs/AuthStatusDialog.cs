using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
/// <summary>
/// Reports authorised on a plain Ack; any other reply counts as not authorised.
/// </summary>
public class AuthStatusDialog : BrirenexDialogBase
{
    // Ar įrenginys atsakė tinkama žinute apie autorizacijos būseną.
    public bool IsAuthorised { get; private set; }

    public AuthStatusDialog()
    {
        RequestMessage = new RootRequest
        {
            CfgsecGetAuthStatus = new CfgSecGetAuthStatusRequest(),
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        // Marks the dialog done on any reply, so a single response ends the exchange.
        IsReceiveCompleted = true;
        IsAuthorised = data.ResponseCase is
            RootResponse.ResponseOneofCase.Ack;
    }


}
