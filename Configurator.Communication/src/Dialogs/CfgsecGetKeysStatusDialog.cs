/*
 * Requests the status of the device's configuration keys and keeps the reply as keyword
 * information once a response arrives.
 */
using Configurator.Communication.Models;
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecGetKeysStatusDialog : BrirenexDialogWithResponseChecking
{
    /// <summary>
    /// Stays null until a reply is handled.
    /// </summary>
    public KeywordInfo? StatusKeyInfo { get; private set; }

    /// <summary>
    /// Nack is listed beside the status reply, so a refusal is also handed to KeywordInfo.
    /// </summary>
    public CfgsecGetKeysStatusDialog()
        : base([RootResponse.ResponseOneofCase.CfgsecKeysStatus, RootResponse.ResponseOneofCase.Nack])
    {
        RequestMessage = new RootRequest
        {
            CfgsecGetKeysStatus = new CfgSecGetKeysStatusRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // The full reply goes to KeywordInfo unchanged.
        StatusKeyInfo = new KeywordInfo(data);
    }
}
