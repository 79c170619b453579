/*
 * Reads ST parameters for the requested groups and keeps the whole response. GetParameters turns
 * that response into a map keyed by each parameter's oneof case.
 */
using Configurator.Communication.Brirenex;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public class StReadParamsDialog : BrirenexDialogSingleResponse
{
    private RootResponse _response;

    public StReadParamsDialog(IEnumerable<STParameterGroup> parameterGroups) : base(RootResponse.ResponseOneofCase.StReadParams)
    {
        RequestMessage = new RootRequest
        {
            StReadParams = new STReadParametersRequest
            {
                Groups = { parameterGroups }
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;

        _response = data;
    }

    /// <summary>
    /// Throws until a response is handled. Entries with case None are dropped, and ToDictionary
    /// throws ArgumentException if two entries share a case, such as two returned values of the
    /// same parameter.
    /// </summary>
    public Dictionary<STParameter.ParamOneofCase, STParameter> GetParameters()
    {
        if(_response == null)
        {
            throw new InvalidOperationException("Response not received");
        }

        return _response.StReadParams.Params.Where(param => param.ParamCase != STParameter.ParamOneofCase.None)
            .ToDictionary(
                responseValue => responseValue.ParamCase,
                responseValue => responseValue);
    }
}
