/*
 * Wraps a value as a successful Result, and runs a side effect only on success while returning the
 * same result for chaining.
 */
using Configurator.Shared.Web;

namespace Configurator.Base.Functional;

public static class ResultExtensions
{
    public static Result<T> ToResult<T>(this T value)
    {
        return Result.Ok(value);
    }

    public static Result<T> OnSuccess<T>(this Result<T> result, Action<T> action)
    {
        if (result.IsSuccess)
        {
            action(result.Value);
        }
        return result;
    }
}
