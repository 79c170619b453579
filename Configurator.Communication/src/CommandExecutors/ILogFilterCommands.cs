using Configurator.Communication.Models;
using Configurator.Shared.Web;

namespace Configurator.Communication.CommandExecutors;

/// <summary>
/// Log filters are identified by ulong IDs. Getting all filters includes disabled ones, and the
/// array is empty when the device reports none. Setting filters persists them only when save is
/// true or SaveLogFiltersAsync is called afterwards. The set and reset calls both return the
/// resulting available filters, so no separate read is needed. Reset enables logging for every
/// filter except CNS.
/// </summary>
public interface ILogFilterCommands
{
    /// <summary>
    /// Asynchronously retrieves all available log filters from the device and returns them as an array
    /// </summary>
    /// <remarks>The operation enumerates all known log filters and queries the device for their current enabled state.
    /// The returned array may contain both enabled and disabled filters.</remarks>
    /// <param name="ct">A cancellation token that can be used to cancel the asynchronous operation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains an array of <see cref="LogFilter"/>
    /// objects that represent all available log filters, including those that are currently disabled. The array is empty if no
    /// filters are available.</returns>
    Task<Result<LogFilter[]>> GetAllAvailableLogFiltersAsync(CancellationToken ct);

    /// <summary>
    /// Asynchronously retrieves the log filters specified by their unique identifiers.
    /// </summary>
    /// <param name="filterIds">An array of log filter identifiers to retrieve.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a <see cref="Result{T}"/> with an array of
    /// <see cref="LogFilter"/> objects corresponding to the requested IDs.</returns>
    Task<Result<LogFilter[]>> GetLogFiltersAsync(ulong[] filterIds, CancellationToken ct);
    
    /// <summary>
    /// Asynchronously sets the given log filters on the device and retrieves the available log filters.
    /// </summary>
    /// <param name="filters">Filters that are set to the device.</param>
    /// <param name="save">If set, after setting filters the device is asked to save them to a file.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the operation.</returns>
    
    Task<Result<LogFilter[]>> SetLogFiltersAndGetAvailableAsync(LogFilterBase[] filters, bool save, CancellationToken ct);

    /// <summary>
    /// Saves log filter settings to the device asynchronously.
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the operation.</returns>
    Task<Result> SaveLogFiltersAsync(CancellationToken ct);

    /// <summary>
    /// Send a command to reset log filters to default values. Returns all log filters and sets them to be logged, except CNS filter.
    /// </summary>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>Result of the operation.</returns>
    Task<Result<LogFilter[]>> ResetLogFiltersAndGetAvailableAsync(CancellationToken ct);
}
