/*
 * Requests the predefined log filters with the given ids and keeps the Filters of the LogFilters
 * reply. GetLogFilters throws until a response has been handled.
 */
using Configurator.Communication.Brirenex;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.LogFilters;

public class GetLogFiltersDialog : BrirenexDialogSingleResponse
{
    private IEnumerable<PredefinedLogFilter> _logFilters;

    public GetLogFiltersDialog(IEnumerable<ulong> filterIds): base(RootResponse.ResponseOneofCase.LogFilters)
    {
        // The collection initializer adds every id from filterIds to the repeated Ids field, so an
        // empty sequence sends a request with no ids.
        RequestMessage = new RootRequest
        {
            GetLogFilters = new GetPredefinedLogFiltersRequest
            {
                Ids = { filterIds }
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        _logFilters = data.LogFilters.Filters;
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
