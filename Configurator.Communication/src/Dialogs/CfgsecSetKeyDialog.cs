using Configurator.Communication.Brirenex;
using Configurator.Device.Enums;
using Configurator.Shared.Web;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecSetKeyDialog : BrirenexDialogBase
{
    public CfgsecSetKeyDialog(ConfigurationKeyType keyNo, string key)
    {
        RequestMessage = new RootRequest
        {
            CfgsecSetKey = new CfgSecSetKeyRequest
            {
                KeyNo = (CfgSecKey)keyNo,
                Key = key,
            },
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Any reply other than Ack, including Nack, fails; on Ack the result is left at its
        // default.
        if (data.ResponseCase != RootResponse.ResponseOneofCase.Ack)
        {
            InteractionResult = Result.Fail("Key write unsuccessful");
        }
    }
}
