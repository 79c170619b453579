/*
 * Fetches the device's certificates and keeps them only when the reply is a GetCertificates
 * response.
 */
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class GetCertificatesDialog : BrirenexDialogBase
{
    public Certificate[]? Certificates { get; private set; }

    public GetCertificatesDialog()
    {
        RequestMessage = new RootRequest
        {
            GetCertificates = new GetCertificatesRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        if (data.ResponseCase == RootResponse.ResponseOneofCase.GetCertificates)
        {
            // Copied into a new array, so later changes to the protobuf list do not affect it.
            Certificates = [.. data.GetCertificates.Certificates];
        }
    }
}
