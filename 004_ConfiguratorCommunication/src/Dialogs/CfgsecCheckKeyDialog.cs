using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecCheckKeyDialog : BrirenexDialogWithResponseChecking
{
    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // A Nack is taken as a wrong password. Any other reply is reported as an unsupported
        // keyword, so callers can tell the two apart.
        InteractionResult = data.ResponseCase switch
        {
            RootResponse.ResponseOneofCase.Ack => Result.Ok(),
            RootResponse.ResponseOneofCase.Nack => Result.Fail(Resources.InvalidPassword),
            _ => Result.Fail(Resources.NotSupported, null, ErrorType.NotSupportedKeyword),
        };
    }
}
