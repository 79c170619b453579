/*
 * Enables the predefined log filters with the given ids and records which ones the device reported
 * as failed. GetFailedFilters throws until a response is handled.
 */
using Configurator.Communication.Brirenex;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs.LogFilters;

public class SetLogFiltersDialog : BrirenexDialogSingleResponse
{
    private SetPredefinedLogFiltersResponse.Types.SetPredefinedLogFilterFail[] _filterFails;

    public SetLogFiltersDialog(IEnumerable<ulong> filtersToEnable): base(RootResponse.ResponseOneofCase.SetLogFilters)
    {
        RequestMessage = new RootRequest
        {
            SetLogFilters = new SetPredefinedLogFiltersRequest
            {
                Ids = { filtersToEnable }
            }
        };
    }

    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        
        // ToArray copies the failures into a non-null array, so a reply with no failures yields an
        // empty array rather than the exception in GetFailedFilters.
        _filterFails = data.SetLogFilters.FailedFilters.ToArray();
    }

    public SetPredefinedLogFiltersResponse.Types.SetPredefinedLogFilterFail[] GetFailedFilters()
    {
        if(_filterFails == null)
        {
            throw new InvalidOperationException("Response not received");
        }
        
        return _filterFails;
    }
}
