/*
 * OnSuccess overloads run the next step only when the previous Result succeeded, and otherwise
 * forward the failure.
 */
using System.Collections.Concurrent;
using Configurator.Shared.Web;

namespace Configurator.Base.Functional;

public static class TaskResultsExtensions
{
    public static async Task<Result<TK>> OnSuccess<T, TK>(this Task<Result<T>> taskResult,
        Func<T, Task<Result<TK>>> func)
    {
        Result<T> result = await taskResult;
        return result.IsFailure ? Result.Fail<TK>(result.Error, result.ErrorTitle) : await func(result.Value);
    }

    /// <summary>
    /// Unlike the overload above, a failure here forwards only Error, so ErrorTitle is dropped.
    /// </summary>
    public static async Task<Result<TK>> OnSuccess<T, TK>(this Task<Result<T>> taskResult,
        Func<T, Result<TK>> func)
    {
        Result<T> result = await taskResult;
        return result.IsFailure ? Result.Fail<TK>(result.Error) : func(result.Value);
    }

    /// <summary>
    /// The failure is rebuilt as a Result&lt;T&gt; and returned through the plain Result return
    /// type.
    /// </summary>
    public static async Task<Result> OnSuccess<T>(this Result<T> result,
        Func<T, Task<Result>> func)
    {
        return result.IsFailure ? Result.Fail<T>(result.Error) : await func(result.Value);
    }
}
