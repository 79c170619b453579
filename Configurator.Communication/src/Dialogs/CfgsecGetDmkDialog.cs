/*
 * Requests the device's Dmk value, expecting a CfgsecDmk reply, and fails the interaction when the
 * value is missing or empty.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecGetDmkDialog : BrirenexDialogSingleResponse
{
    public string? Dmk { get; private set; }

    public CfgsecGetDmkDialog()
        : base(RootResponse.ResponseOneofCase.CfgsecDmk)
    {
        RequestMessage = new RootRequest
        {
            CfgsecGetDmk = new CfgSecGetDmkRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Null when the reply has no CfgsecDmk part.
        Dmk = data.CfgsecDmk?.Dmk;

        // An empty string counts as not found, just as null does.
        if (string.IsNullOrEmpty(Dmk))
        {
            InteractionResult = Result.Fail<string>("Dmk code not found", Resources.DeviceConfiguration);
        }
    }
}
