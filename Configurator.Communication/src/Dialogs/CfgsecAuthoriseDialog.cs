/*
 * Sends an authorise request carrying a key and marks the connection as authorised only when the
 * device answers with Ack; the full reply is kept for callers that need more detail.
 */
using Configurator.Communication.Brirenex;


using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;
public class CfgsecAuthoriseDialog : BrirenexDialogAckNack
{
    /// <summary>
    /// Ar įrenginys autorizavo prisijungimą sėkmingai
    /// </summary>
    public bool IsAuthorised { get; private set; }

    public RootResponse? Response { get; private set; }

    /// <summary>
    /// A new request id is taken for each dialog, so build a fresh instance for each attempt.
    /// </summary>
    public CfgsecAuthoriseDialog(string keyword)
    {
        RequestMessage = new RootRequest
        {
            RequestId = CommonFt.GetNextRequestId(),
            CfgsecAuthorise = new CfgSecAuthoriseRequest()
            {
                Key = keyword
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Nack, or any other reply, leaves this false.
        IsAuthorised = data.ResponseCase == RootResponse.ResponseOneofCase.Ack;
        // Kept so callers can inspect a Nack's details.
        Response = data;
    }
}
