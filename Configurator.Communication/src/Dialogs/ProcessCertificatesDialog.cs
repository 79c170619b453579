/*
 * Asks the device to process merged certificates and records how many parts were accepted, which
 * part failed and the result code.
 */
using Configurator.Communication.Brirenex;

using System;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class ProcessCertificatesDialog : BrirenexDialogBase
{
    public int Accepted { get; private set; }

    public int FailedIndex { get; private set; }

    public ResultCode? ResultCode { get; private set; }

    public ProcessCertificatesDialog()
    {
        RequestMessage = new RootRequest
        {
            ProcessMergedCert = new ProcessMergedCertificateRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        // With any other reply type, Accepted and FailedIndex stay 0 and ResultCode stays null.
        if (data.ResponseCase == RootResponse.ResponseOneofCase.ProcessMergedCert)
        {
            // Convert.ToInt32 throws OverflowException if a value does not fit in an int.
            Accepted = Convert.ToInt32(data.ProcessMergedCert.PartsAccepted);
            FailedIndex = Convert.ToInt32(data.ProcessMergedCert.FailedPartNo);
            ResultCode = data.ProcessMergedCert.ResultCode;
        }
    }
}
