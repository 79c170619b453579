namespace Configurator.Base.Asynchronous;

/// <summary>
/// Runs a task with a token that is cancelled after the timeout or by the caller.
/// </summary>
public class TaskRunnerWithTimeout(int timeoutMs)
{
    public async Task<T> RunAsync<T>(Func<CancellationToken, Task<T>> func, CancellationToken ct)
    {
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        cts.CancelAfter(timeoutMs);
        return await func(cts.Token);
    }
}
