/*
 * Reads the pin configuration text, expecting an SdpGetConfig reply, and fails when that reply
 * carries no config.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Configurator.StaticResources;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class GetPinConfigurationDialog : BrirenexDialogSingleResponse
{
    public string PinConfigurations { get; private set; } = string.Empty;

    public GetPinConfigurationDialog()
        : base(RootResponse.ResponseOneofCase.SdpGetConfig)
    {
        RequestMessage = new RootRequest
        {
            SdpGetConfig = new SdpGetConfigRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // On failure PinConfigurations keeps its empty-string default.
        if (data.SdpGetConfig?.Config is null)
        {
            InteractionResult = Result.Fail(Resources.ReceivedEmptyPinConfiguration);
            return;
        }
        PinConfigurations = data.SdpGetConfig.Config;
    }
}
