/*
 * Accepts a response only if its case is in the set copied at construction; any other case fails
 * the dialog with an unexpected-response message, and the base WriteResponse then ends it.
 */
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

public abstract class BrirenexDialogWithResponseChecking : BrirenexDialogBase
{
    private readonly RootResponse.ResponseOneofCase[] _allowedResponses;

    protected BrirenexDialogWithResponseChecking(IEnumerable<RootResponse.ResponseOneofCase> allowedResponses)
    {
        _allowedResponses = allowedResponses.ToArray();
    }

    protected override bool IsResponseValid(RootResponse data)
    {
        if (_allowedResponses.Contains(data.ResponseCase))
            return true;

        InteractionResult = Shared.Web.Result.Fail($"Received unexpected response {data.ResponseCase}");
        return false;
    }

}
