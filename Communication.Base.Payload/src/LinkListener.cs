/*
 * Wraps a link and, from construction on, runs a background loop that polls it for data and passes
 * each chunk read to a transport protocol handler. The constructor creates that handler with this
 * instance as its payload handler. Disposal cancels the token the loop watches. DisposeAsync also
 * awaits the loop's end and ignores the cancellation exception.
 */
using EnsureThat;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Communication.Base.Payload;

/// <summary>
/// Kapselt einen <see cref="ILink"/> und überwacht diesen auf eingehende Daten.
/// Entdeckte Daten des Links werden an einen <see cref="ITransportProtocolHandler"/> weitergeleitet.
/// </summary>
public class LinkListener : EventBasedPayloadHandler, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Each read takes at most this many bytes, so larger arrivals are split over several loop
    /// passes.
    /// </summary>
    private const int
        InputBufferSize = 1024;

    private readonly ILink _link;
    private readonly ITransportProtocolHandler _transportProtocolHandler;

    private readonly CancellationTokenSource _listenerCTSource;
    private readonly Task _linkListenerTask;

    private bool _isDisposed;

    public LinkListener([NotNull] ILink linkToListen, [NotNull] Func<IPayloadHandler, ITransportProtocolHandler> createProtocolHandlerFunc)
    {
        _link = linkToListen.IsNotNull();
        createProtocolHandlerFunc.IsNotNull();

        // The handler receives this instance as its IPayloadHandler before the loop starts.
        _transportProtocolHandler = createProtocolHandlerFunc.Invoke(this);
        _transportProtocolHandler.IsNotNull();

        _listenerCTSource = new CancellationTokenSource();
        // The token source must exist before this line, because the loop reads its token as soon
        // as it runs.
        _linkListenerTask = Task.Run(ListenToLinkInputLoop);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed == false)
        {
            if (disposing)
            {
                // Cancelling before disposing lets a pending wait or read in the loop observe
                // cancellation.
                _listenerCTSource.Cancel();
                _listenerCTSource.Dispose();
            }

            _isDisposed = true;
        }
    }

    ~LinkListener()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public async ValueTask DisposeAsync()
    {
        Dispose();
        GC.SuppressFinalize(this);
        try
        {
            // Faults of the loop other than cancellation reach the caller.
            await _linkListenerTask.ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
    }

    private async Task ListenToLinkInputLoop()
    {
        CancellationToken ct = _listenerCTSource.Token;
        byte[] buffer = new byte[InputBufferSize];

        while (ct.IsCancellationRequested == false)
        {
            // A read happens only when the wait reports data; otherwise the loop re-checks the
            // token.
            if (await _link.WaitForDataAsync(10, ct))
            {
                // Daten vorhanden? Dann auslesen
                Int32 bytesRead = await _link.ReadAsync(buffer, 0, buffer.Length, ct).ConfigureAwait(false);
                // A zero-byte read forwards nothing. The span covers only the bytes read, so the
                // buffer can be reused on every pass.
                if (bytesRead > 0)
                {
                    _transportProtocolHandler.ReceiveBytes(buffer.AsSpan(0, bytesRead));
                }
            }
        }
    }
}
