/*
 * Requests every predefined log filter and accepts whatever response case comes back. A Nack fails
 * the interaction and leaves the filters unset. A LogFilters reply stores its filters, and any
 * other case stores an empty list. GetLogFilters then returns the stored filters, or throws if
 * nothing was stored.
 */
using Configurator.Communication.Brirenex;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.LogFilters;

public class GetAllLogFiltersDialog : BrirenexDialogWithResponseChecking
{
    private IEnumerable<PredefinedLogFilter> _logFilters;

    /// <summary>
    /// Every value of ResponseOneofCase is passed as the accepted set, which is why HandleResult
    /// needs its default branch.
    /// </summary>
    public GetAllLogFiltersDialog()
        : base(Enum.GetValues<RootResponse.ResponseOneofCase>())
    {
        RequestMessage = new RootRequest
        {
            GetAllLogFilters = new GetAllPredefinedLogFiltersRequest()
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        switch(data.ResponseCase)
        {
            case RootResponse.ResponseOneofCase.Nack:
                InteractionResult = Result.Fail($"Received Nack with error {data.Nack.ErrorCode} {data.Nack.Category}"); 
                return;
            
            case RootResponse.ResponseOneofCase.LogFilters:
                _logFilters = data.LogFilters.Filters;
                return;
            
            default:
                _logFilters = [];
                return;
        }
    }

    public IEnumerable<PredefinedLogFilter> GetLogFilters()
    {
        if(_logFilters == null)
        {
            throw new InvalidOperationException("Log filters not received");
        }

        return _logFilters;
    }
}
