namespace Configurator.Shared.Web.Helpers;

/// <summary>
/// A writer lock that can be taken synchronously or asynchronously; one writer at a time.
/// </summary>
public sealed class AsyncReaderWriterLock : IDisposable
{
    private readonly SemaphoreSlim _writer = new(1, 1);

    public void AcquireWriterLock(CancellationToken ct) => _writer.Wait(ct);

    public Task AcquireWriterLockAsync(CancellationToken ct) => _writer.WaitAsync(ct);

    public void ReleaseWriterLock() => _writer.Release();

    public void Dispose() => _writer.Dispose();
}
