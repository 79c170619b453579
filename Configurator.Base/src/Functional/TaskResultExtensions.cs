/*
 * Extension methods that chain asynchronous steps over Result, Result<T> and Maybe values. Each
 * method awaits the incoming task or inspects the incoming result, then decides whether to call
 * the supplied delegate and which result to pass on, so a pipeline reads as a fluent sequence of
 * calls. A failure usually skips the later steps, but most OnBoth overloads run their delegate
 * whatever the first outcome was. The Try methods turn thrown exceptions into a null or failed
 * outcome.
 */
using Configurator.Shared.Web;

namespace Configurator.Base.Functional;

public static class TaskResultExtensions
{
    public static async Task<Result<T>> ToTaskResult<T>(this T value)
    {
        return await Task.FromResult(Result.Ok(value));
    }

    /// <summary>
    /// An empty Maybe becomes a failure carrying errorMessage; otherwise its value is wrapped in a
    /// success.
    /// </summary>
    public static async Task<Result<T>> ToTaskResult<T>(this Maybe<T> maybe, string errorMessage) where T : class
    {
        if (maybe.HasNoValue)
        {
            return await Task.FromResult(Result.Fail<T>(errorMessage));
        }

        return await Task.FromResult(Result.Ok(maybe.Value));
    }

    /// <summary>
    /// An exception from the awaited task propagates to the caller instead of becoming a failed
    /// Result.
    /// </summary>
    public static async Task<Result<T>> ToTaskResult<T>(this Task<T> value)
    {
        return Result.Ok(await value);
    }

    public static async Task<TResult> MapAsync<TSource, TResult>(this Task<TSource> @this, Func<TSource, Task<TResult>> fn)
    {
        return await fn(await @this);
    }

    public static async Task<TResult> MapAsync<TSource, TResult>(this TSource @this, Func<TSource, Task<TResult>> fn)
    {
        return await fn(@this);
    }

    public static async Task<TResult> MapAsync<TSource, TResult>(this Task<TSource> @this, Func<TSource, TResult> fn)
    {
        return fn(await @this);
    }

    /// <summary>
    /// Both steps always run, so func runs even after a failure. The first failure wins: if the
    /// first result fails with A and func fails with B, A is returned. Func's result is returned
    /// only when the first result succeeded.
    /// </summary>
    public static async Task<Result> OnBoth(this Task<Result> resultTask, Func<Task<Result>> func)
    {
        var result = await resultTask;
        var result1 = await func();
        return result.IsFailure ? result : result1;
    }

    /// <summary>
    /// The action runs whatever the outcome, and the original result is returned unchanged.
    /// </summary>
    public static async Task<Result> OnBoth(this Task<Result> resultTask, Action action)
    {
        Result result = await resultTask;
        action();
        return result;
    }

    public static async Task<Result<T>> OnBoth<T>(this Task<Result<T>> resultTask, Action action)
    {
        Result<T> result = await resultTask;
        action();
        return result;
    }

    public static async Task<T?> OnBoth<T>(this Task<T?> resultTask, Action action)
    {
        T? result = await resultTask;
        action();
        return result;
    }

    /// <summary>
    /// Unlike the other OnBoth overloads, func runs only when the first result succeeded; a failed
    /// Result&lt;T&gt; is returned as a plain Result.
    /// </summary>
    public static async Task<Result> OnBoth<T>(this Task<Result<T>> resultTask, Func<Task<Result>> func)
    {
        Result<T> result1 = await resultTask;
        Result result = result1.IsFailure ? result1 : await func();
        return result;
    }

    public static async Task<T?> OnBoth<T>(this Task<Result> resultTask, Func<Result, Task<T?>> func)
    {
        Result result = await resultTask;
        return await func(result);
    }

    public static async Task<Result> OnBoth(this Task<Result> resultTask, Action<Result> action)
    {
        Result result = await resultTask;
        action(result);
        return result;
    }

    /// <summary>
    /// The first task is awaited, then func, then action. Both delegates run whatever the outcomes,
    /// and the first failure takes precedence as in the two-argument overload.
    /// </summary>
    public static async Task<Result> OnBoth(this Task<Result> resultTask, Func<Task<Result>> func, Action action)
    {
        var result = await resultTask;
        var result1 = await func();
        action();
        return result.IsFailure ? result : result1;
    }

    public static async Task<TK> OnBoth<T, TK>(this Task<Result<T>> resultTask, Func<Result<T>, Task<TK>> func)
    {
        Result<T> result = await resultTask;
        return await func(result);
    }

    public static async Task<Result<T>> OnBoth<T>(this Task<Result<T>> resultTask, Action<Result> action)
    {
        Result<T> result = await resultTask;
        action(result);
        return result;
    }

    public static async Task<T> OnBoth<T>(this Task<T> resultTask, Action<T> action)
    {
        T? result = await resultTask;
        action(result);
        return result;
    }

    /// <summary>
    /// A failed input skips the predicate and both branches and is carried over with its Error
    /// only; otherwise the predicate picks which branch receives the value.
    /// </summary>
    public static async Task<Result<TK>> Conditional<T, TK>(this Result<T> result,
        Func<T, bool> predicate,
        Func<T, Task<Result<TK>>> onSuccess,
        Func<T, Task<Result<TK>>> onFailure)
    {
        if (result.IsFailure)
        {
            return Result.Fail<TK>(result.Error);
        }

        if (predicate(result.Value))
        {
            return await onSuccess(result.Value);
        }

        return await onFailure(result.Value);
    }

    /// <summary>
    /// Branches the same way as the overload above, but a failure here keeps both Error and
    /// ErrorTitle.
    /// </summary>
    public static async Task<Result> Conditional<T>(this Result<T> result,
        Func<T, bool> predicate,
        Func<T, Task<Result>> onSuccess,
        Func<T, Task<Result>> onFailure)
    {
        if (result.IsFailure)
        {
            return Result.Fail(result.Error, result.ErrorTitle);
        }

        if (predicate(result.Value))
        {
            return await onSuccess(result.Value);
        }

        return await onFailure(result.Value);
    }

    /// <summary>
    /// Uses func as a guard. When the predicate is false, the value passes through; when it is
    /// true, a failing func replaces the result with func's error, and a succeeding func returns
    /// the original result unchanged.
    /// </summary>
    public static async Task<Result<T>> Conditional<T>(this Result<T> result,
        Func<T, bool> predicate,
        Func<Task<Result>> func)
    {
        if (result.IsFailure)
        {
            return Result.Fail<T>(result.Error);
        }

        if (!predicate(result.Value))
        {
            return Result.Ok(result.Value);
        }

        var conditionResult = await func();
        return conditionResult.IsFailure ? Result.Fail<T>(conditionResult.Error) : result;
    }

    /// <summary>
    /// These Task&lt;T?&gt; overloads check no failure state: the awaited value, possibly null,
    /// goes straight to the predicate, which must handle that case.
    /// </summary>
    public static async Task<T?> Conditional<T>(this Task<T?> taskResult,
        Func<T, bool> predicate,
        Func<T?> onSuccess,
        Func<T?> onFailure)
    {
        T? result = await taskResult;
        return predicate(result) ? onSuccess() : onFailure();
    }

    public static async Task<T?> Conditional<T>(this Task<T?> taskResult,
        Func<T, bool> predicate,
        Action onSuccess,
        Action onFailure)
    {
        // Runs exactly one of the two actions for its side effect, then hands back the awaited
        // value.
        T? result = await taskResult;
        if (predicate(result))
        {
            onSuccess();
        }
        else
        {
            onFailure();
        }

        return result;
    }

    public static async Task<TK> Conditional<T, TK>(this Task<T?> taskResult,
        Func<T, bool> predicate,
        Func<Task<TK>> onSuccess,
        Func<Task<TK>> onFailure)
    {
        T? result = await taskResult;
        return predicate(result) ? await onSuccess() : await onFailure();
    }

    public static async Task<TK> Conditional<T, TK>(this Task<T?> taskResult,
        Func<T, bool> predicate,
        Func<T, Task<TK>> onSuccess,
        Func<T, Task<TK>> onFailure)
    {
        T? result = await taskResult;
        return predicate(result) ? await onSuccess(result) : await onFailure(result);
    }

    /// <summary>
    /// Earlier failures keep their error. A success whose value fails the predicate becomes a
    /// failure with errorMessage; for example, a value of 0 with the predicate v =&gt; v &gt; 0
    /// fails.
    /// </summary>
    public static async Task<Result<T>> Ensure<T>(this Task<Result<T>> taskResult,
        Func<T, bool> predicate,
        string errorMessage)
    {
        var result = await taskResult;
        if (result.IsFailure)
        {
            return Result.Fail<T>(result.Error);
        }

        return !predicate(result.Value) ? Result.Fail<T>(errorMessage) : Result.Ok(result.Value);
    }

    /// <summary>
    /// The target is wrapped in a successful Result task for func. Because func's task is awaited
    /// inside the using block, the target is disposed only after that task completes or throws.
    /// </summary>
    public static async Task<TK> UsingAsync<T, TK>(this T target, Func<Task<Result<T>>, Task<TK>> func)
        where T : IDisposable
    {
        using (target)
        {
            return await func(target.ToTaskResult());
        }
    }

    /// <summary>
    /// Any exception, whether from the awaited task or from func, is caught and gives null, and a
    /// failed result also gives null, so the error text is not carried over in either case.
    /// </summary>
    public static async Task<Maybe<TK>> Try<T, TK>(this Task<Result<T>> taskResult, Func<T, Task<TK?>> func)
        where TK : class
    {
        try
        {
            Result<T> result = await taskResult;
            return result.IsFailure ? null : await func(result.Value);
        }
        catch
        {
            return null;
        }
    }

    public static async Task<Maybe<TK>> Try<T, TK>(this Task<Result<T>> taskResult, Func<T, TK?> func)
    where TK : class
    {
        try
        {
            Result<T> result = await taskResult;
            return result.IsFailure ? null : func(result.Value);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// A failed input keeps its Error and ErrorTitle; an exception thrown by the task or the action
    /// becomes a failure holding only the exception message.
    /// </summary>
    public static async Task<Result> Try<T>(this Task<Result<T>> taskResult, Action<T> action)
    {
        try
        {
            Result<T> result = await taskResult;
            if (result.IsFailure)
            {
                return Result.Fail(result.Error, result.ErrorTitle);
            }

            action(result.Value);
            return Result.Ok();
        }
        catch (Exception ex)
        {
            return Result.Fail(ex.Message);
        }
    }

    /// <summary>
    /// A success passes through; a failure is replaced by whatever func returns, so func may turn
    /// it into a success.
    /// </summary>
    public static async Task<Result> OnFailure(this Task<Result> taskResult, Func<Task<Result>> func)
    {
        Result result = await taskResult;
        return result.IsSuccess ? result : await func();
    }

    public static async Task<Result> OnFailure(this Task<Result> taskResult, Func<Result> func)
    {
        Result result = await taskResult;
        return result.IsSuccess ? result : func();
    }

    public static async Task<Result> OnFailure(this Task<Result> taskResult, Action<Result> action)
    {
        Result result = await taskResult;
        if (result.IsSuccess)
        {
            return result;
        }

        action(result);
        return result;
    }

    public static async Task<Result> OnFailure(this Task<Result> taskResult, Action action)
    {
        Result result = await taskResult;
        if (result.IsSuccess)
        {
            return result;
        }

        action();
        return result;
    }

    /// <summary>
    /// The outcome stays a failure even when func succeeds: a successful func keeps the original
    /// error, and a failing func replaces it with its own error.
    /// </summary>
    public static async Task<Result<T>> OnFailure<T>(this Task<Result<T>> taskResult, Func<Task<Result>> func)
    {
        Result<T> result = await taskResult;
        if (result.IsSuccess)
        {
            return result;
        }

        Result funcResult = await func();
        return funcResult.IsSuccess ? Result.Fail<T>(result.Error) : Result.Fail<T>(funcResult.Error);
    }

    public static async Task<Result<T>> OnFailure<T>(this Task<Result<T>> taskResult, Action action)
    {
        Result<T> result = await taskResult;
        if (result.IsFailure)
        {
            action();
        }

        return result;
    }

    public static async Task<Result<T>> OnFailure<T>(this Task<Result<T>> taskResult, Action<T> action)
    {
        Result<T> result = await taskResult;
        if (result.IsFailure)
        {
            action(result.Value);
        }

        return result;
    }
}
