/*
 * Asks the device to check a key of a given type and maps the answer to a result: Ack passes, Nack
 * means the password is wrong, and an UnknownRequest reply marks the check as not supported. The
 * three reply kinds given to the base are the ones this dialog accepts.
 */
using Configurator.Communication.Brirenex;
using Configurator.Device.Enums;
using Configurator.Shared.Web;
using Configurator.StaticResources;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecCheckKeyDialog : BrirenexDialogWithResponseChecking
{
    /// <summary>
    /// A device that does not know the check answers UnknownRequest, which reaches HandleResult.
    /// </summary>
    public CfgsecCheckKeyDialog(ConfigurationKeyType keyNo, string key)
        : base([RootResponse.ResponseOneofCase.Ack, RootResponse.ResponseOneofCase.Nack, RootResponse.ResponseOneofCase.UnknownRequest])
    {
        // The key type is cast to the protocol enum by numeric value, so both enums must keep
        // matching numbers.
        RequestMessage = new RootRequest
        {
            CfgsecCheckKey = new CfgSecCheckKeyRequest { KeyNo = (CfgSecKey)keyNo, Key = key }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Only UnknownRequest reaches the default arm, because the base accepts just these three
        // cases; its ErrorType lets callers tell "not supported" from a wrong key.
        InteractionResult = data.ResponseCase switch
        {
            RootResponse.ResponseOneofCase.Ack => Result.Ok(),
            RootResponse.ResponseOneofCase.Nack => Result.Fail(Resources.InvalidPassword),
            _ => Result.Fail(Resources.NotSupported, null, ErrorType.NotSupportedKeyword),
        };
    }
}
