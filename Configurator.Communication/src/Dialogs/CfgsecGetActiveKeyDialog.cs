/*
 * Requests the active key and wraps the reply in KeywordInfo. Both CfgsecActiveKey and Nack
 * replies are accepted, so KeywordInfo has to handle either.
 */
using Configurator.Communication.Models;
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecGetActiveKeyDialog : BrirenexDialogWithResponseChecking
{
    public KeywordInfo? KeyInfo { get; private set; }

    public CfgsecGetActiveKeyDialog()
        : base([RootResponse.ResponseOneofCase.CfgsecActiveKey, RootResponse.ResponseOneofCase.Nack])
    {
        RequestMessage = new RootRequest
        {
            CfgsecGetActiveKey = new CfgSecGetActiveKeyRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Built from the whole response, whether it is CfgsecActiveKey or Nack.
        KeyInfo = new KeywordInfo(data);
    }
}
