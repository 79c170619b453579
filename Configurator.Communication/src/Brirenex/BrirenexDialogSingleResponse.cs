/*
 * Accepts exactly one response case; any other case records a failure naming the expected and
 * received cases, and the base WriteResponse then ends the dialog.
 */
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Brirenex;

public abstract class BrirenexDialogSingleResponse : BrirenexDialogBase
{
    private readonly RootResponse.ResponseOneofCase _allowedResponse;

    protected BrirenexDialogSingleResponse(RootResponse.ResponseOneofCase allowedResponse)
    {
        _allowedResponse = allowedResponse;
    }

    protected override bool IsResponseValid(RootResponse data)
    {
        if (data.ResponseCase == _allowedResponse)
            return true;

        InteractionResult = Shared.Web.Result.Fail($"Expected {_allowedResponse}, but received {data.ResponseCase}");
        return false;
    }
}
