/*
 * Wraps the device's log filter operations as async calls that each build one dialog, run it
 * through the shared ICommunication, and turn a failed exchange into a failed Result that keeps
 * its error and title. Filters read from a dialog are converted into LogFilter models.
 * SetLogFiltersAndGetAvailableAsync chains three exchanges: it reads all filters, sends the merged
 * set of ids to enable, then reads all filters again so the caller gets the device's state after
 * the change.
 */
using Configurator.Communication.Dialogs.LogFilters;
using Configurator.Communication.Models;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.CommandExecutors;

internal class LogFilterCommands : ILogFilterCommands
{
    private static readonly ILogger Log = Configurator.Base.LoggingFacade.GetCurrentClassLogger();
    private readonly ICommunication _communication;

    public LogFilterCommands(ICommunication communication)
    {
        _communication = communication;
    }

    public Task<Result> SaveLogFiltersAsync(CancellationToken ct)
    {
        SaveLogFiltersDialog saveLogFiltersDialog = new();
        return _communication.ProcessDialog(saveLogFiltersDialog, ct);
    }

    public async Task<Result<LogFilter[]>> GetAllAvailableLogFiltersAsync(CancellationToken ct)
    {
        GetAllLogFiltersDialog logFiltersDialog = new();
        var result = await _communication.ProcessDialog(logFiltersDialog, ct);
        return result.IsFailure
            ? Result.Fail<LogFilter[]>(result.Error, result.ErrorTitle)
            : Result.Ok(logFiltersDialog.GetLogFilters().Select(f => new LogFilter(f)).ToArray());
    }

    public async Task<Result<LogFilter[]>> GetLogFiltersAsync(ulong[] filterIds, CancellationToken ct)
    {
        GetLogFiltersDialog logFiltersDialog = new(filterIds);
        var result = await _communication.ProcessDialog(logFiltersDialog, ct);
        return result.IsFailure
            ? Result.Fail<LogFilter[]>(result.Error, result.ErrorTitle)
            : Result.Ok(logFiltersDialog.GetLogFilters().Select(f => new LogFilter(f)).ToArray());
    }


    /// <summary>
    /// The set dialog receives only ids, so the full list is built here. Filters the device has
    /// enabled and the caller did not mention stay on, and caller filters marked Enabled are added.
    /// Ids 0 and 1 are dropped from both and replaced by 0 alone, or by 0 and 1 when save is true.
    /// Example: the device enables {0,5,7}, and the caller passes 5 disabled and 9 enabled with
    /// save false. Then {0,7} plus {9} gives {0,7,9}, filtering leaves {7,9}, and appending 0 and
    /// sorting sends [0,7,9].
    /// </summary>
    public async Task<Result<LogFilter[]>> SetLogFiltersAndGetAvailableAsync(LogFilterBase[] filters, bool save, CancellationToken ct)
    {
        var allFiltersResult = await GetAllAvailableLogFiltersAsync(ct);
        if (allFiltersResult.IsFailure)
        {
            return allFiltersResult;
        }

        var currentlyEnabledFilters = allFiltersResult.Value
            .Where(filter => filter.Enabled)
            .Select(filter => filter.Id);

        var availableFilterIds = filters.Select(filter => filter.Id);

        ulong[] solutionSavingIds = save ? [0ul, 1ul] : new ulong[1];
        var expectedFilters = filters
            .Where(filter => filter.Enabled)
            .Select(filter => filter.Id);

        var filtersToEnable = currentlyEnabledFilters.Except(availableFilterIds)
            .Concat(expectedFilters)
            .Where(id => id > 1)
            .Concat(solutionSavingIds)
            .OrderBy(id => id)
            .ToArray();

        SetLogFiltersDialog filtersDialog = new(filtersToEnable);
        var result = await _communication.ProcessDialog(filtersDialog, ct);
        if (result.IsFailure)
        {
            return Result.Fail<LogFilter[]>(result.Error, result.ErrorTitle);
        }

        // Filters the device rejected only produce a warning listing their ids and result codes.
        // The method still goes on to succeed with the re-read list, which shows which filters
        // ended up enabled.
        if (filtersDialog.GetFailedFilters().Length != 0)
        {
            Log.LogWarning(
                "Not all filters where set, trying to set filter Ids:[{Source}], set failed for filters: [{Failed}]",
                string.Join("],[", filtersToEnable),
                string.Join("],[", filtersDialog.GetFailedFilters().Select(f => $"Id:{f.Id}, ResultCode:{f.ResultCode}")));
        }

        return await GetAllAvailableLogFiltersAsync(ct);
    }

    public async Task<Result<LogFilter[]>> ResetLogFiltersAndGetAvailableAsync(CancellationToken ct)
    {
        ResetLogFiltersDialog logFiltersDialog = new();
        var result = await _communication.ProcessDialog(logFiltersDialog, ct);
        if (result.IsFailure)
        {
            return Result.Fail<LogFilter[]>(result.Error);
        }

        return await GetAllAvailableLogFiltersAsync(ct);
    }
}
