/*
 * Reads raw bytes from a serial debug port, passes them to a packet listener, and forwards each
 * decoded packet to a log-file writer and a hub publisher. Construction opens the port through the
 * link, starts a background polling loop and initializes the listener. If any of that fails, it
 * stops logging, closes the log file and throws. A single cancellation source, linked to the
 * caller's token, is shared by the loop, the publisher and the writer; cancelling it in
 * StopLoggingAsync ends the loop and makes the packet handler drop packets. Read failures raise
 * OnPortInaccessible with the port name.
 */
using System.IO.Ports;
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Messaging;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;
using Microsoft.Extensions.Logging;
using ILogger=Microsoft.Extensions.Logging.ILogger;

namespace Configurator.Communication.Windows.DebugTerminal;

public sealed class DebugPortReader : IDebugPortReader, IAsyncDisposable
{
    private const int ReadBufferSize = 4096;
    /// <summary>
    /// Every read reuses this one buffer, and only its first bytesRead bytes are dispatched, so
    /// bytes left over from an earlier, longer read never reach the listener.
    /// </summary>
    private readonly byte[] _readBuffer = new byte[ReadBufferSize];
    private readonly ILogger _log;

    private readonly IDebugPortListener _packetsListener;
    private readonly DebugPortPublisher _publisher;
    private readonly IDebugTerminalLink _serialPortLink;

    /// <summary>
    /// Cancelling the caller's token also cancels this source. Its token is the one handed to the
    /// publisher and the writer, so stopping here also stops them from handling packets.
    /// </summary>
    private readonly CancellationTokenSource _tokenSource;
    private readonly DebugPortWriter _writer;

    /// <summary>
    /// A child of _tokenSource that is used only to initialize the listener. It is cancelled and
    /// replaced on each successful start.
    /// </summary>
    private CancellationTokenSource? _packetsListenerTokenSource;

    /// <summary>
    /// Link.SerialPort returns an ILink, so the cast throws InvalidCastException if that object is
    /// not a SerialPortLink.
    /// </summary>
    public DebugPortReader(string portName, string? oldLogFilePath,
        ITerminalHubPublisher hubPublisher, IMessageTableLocator messageTableLocator, ILoggerFactory loggerFactory,
        CancellationToken cancellationToken)
        : this(portName, oldLogFilePath, hubPublisher, messageTableLocator, loggerFactory,
            (SerialPortLink) Link.SerialPort(loggerFactory), cancellationToken)
    {
    }

    /// <summary>
    /// Reads the port through <paramref name="link"/>, which is opened here unless it is connected.
    /// </summary>
    internal DebugPortReader(string portName, string? oldLogFilePath,
        ITerminalHubPublisher hubPublisher, IMessageTableLocator messageTableLocator, ILoggerFactory loggerFactory,
        IDebugTerminalLink link, CancellationToken cancellationToken)
    {
        _tokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        PortName = portName;

        _log = loggerFactory.GetLogger(this);
        _log.LogDebug("Constructor ({PortName})", portName);

        _serialPortLink = link;
        // Create listener for packets
        _packetsListener = DebugCommunicationFacade.CreateDebugPortListener(messageTableLocator,
            new DebugPortListenerOptions
            {
                ShowBinaryPacketDumpIfCantDecode = true
            });
        // StopLoggingAsync removes this handler, so no packet reaches the writer or the publisher
        // after a stop.
        _packetsListener.OnPacketReceived += PacketsListener_OnPacketReceived;


        _publisher = new DebugPortPublisher(portName, hubPublisher, _tokenSource.Token);
        _writer ??= new DebugPortWriter(PortName, oldLogFilePath, _tokenSource.Token);


        // Blocks on the async start so that a reader is never handed out without an open port;
        // failure has already run StopLoggingAsync, and the log file is closed here, so nothing is
        // left running or open when this throws.
        if (!StartReadingAsync().GetAwaiter().GetResult())
        {
            _writer.TerminateAsync().GetAwaiter().GetResult();
            throw new InvalidOperationException("Device not connected");
        }
    }


    public string PortName { get; }

    /// <summary>
    /// Comes from the writer, which falls back to its temp-folder path when no stream is open.
    /// </summary>
    public string? LogFileName => _writer.LogFileName;

    public bool Connected => _serialPortLink.Connected;

    public event EventHandler<string>? OnPortInaccessible;


    /// <summary>
    /// Stops reading before closing the file. SuppressFinalize keeps the finalizer from logging its
    /// "not disposed" error for a reader that was disposed properly.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        _log.LogTrace("disposing...");
        await TerminateAsync();
        _log.LogTrace("suppressing...");
        GC.SuppressFinalize(this);
    }


    public async Task<Result> RedirectDebugPortLogAsync(string newFilePath)
    {
        _log.LogDebug("FileName:[{FileName}], reader:[{Reader}]", newFilePath, ToString());

        // An invalid path returns BadArguments and leaves the current log file open and in use.
        if (!StringHelpers.TryGetValidPath(newFilePath, out var validatedFilePath))
            return Result.Fail(StaticResources.Resources.BadArguments);

        return await _writer.RedirectDebugPortLog(validatedFilePath);
    }

    /// <summary>
    /// Stopping first unsubscribes the handler and cancels the token before the writer disposes its
    /// stream.
    /// </summary>
    private async Task TerminateAsync()
    {
        await StopLoggingAsync();
        await _writer.TerminateAsync();
    }

    /// <summary>
    /// A failed open runs this twice, once in OpenPortAsync and again in StartReadingAsync. On the
    /// second pass CancelAsync on the disposed source throws ObjectDisposedException, which is
    /// logged and ignored, and removing the handler again has no effect.
    /// </summary>
    private async Task StopLoggingAsync()
    {
        _log.LogDebug("{Reader} -  stopping", ToString());
        _packetsListener.OnPacketReceived -= PacketsListener_OnPacketReceived;

        try
        {
            await _tokenSource.CancelAsync();
            _tokenSource.Dispose();
        }
        catch (ObjectDisposedException)
        {
            _log.LogWarning("{Reader} - _tokenSource already disposed", ToString());
        }

        // A close error is only logged, so the stop always reaches its final log line.
        if (_serialPortLink.SerialPort is not null)
        {
            _log.LogDebug("{Reader} - DataReceived unsubscribed", ToString());
            try
            {
                _serialPortLink.Close();
            }
            catch (Exception e)
            {
                _log.LogWarning(e, "Port closing");
            }
        }

        _log.LogInformation("{Reader} - stopped", ToString());
    }

    /// <summary>
    ///     Reads port for new data and passes it to packet parser
    /// </summary>
    private async Task<bool> StartReadingAsync()
    {
        if (!await OpenPortAsync().ConfigureAwait(false))
        {
            _log.LogTrace(() => "StartReadingAsync(" + ToString() + ") -> error on open port");
            await StopLoggingAsync();
            return false;
        }

        try
        {
            // Cancels and disposes the token from any earlier start before the listener gets a new
            // one.
            var packetListenerCanceledToken = await CreateTokenAndDisposePreviousAsync();

            // Fire-and-forget: the polling loop runs until the token is cancelled or the port
            // fails while it waits for data, which it reports as inaccessible.
            _ = ReadPortAndDispatchReceivedBytesAsync();

            // Runs after the loop has started. If it throws, the catch stops logging, and
            // cancelling _tokenSource also ends the loop.
            await _packetsListener.InitAfterConnectedToPortAsync(_serialPortLink, packetListenerCanceledToken);
            _log.LogTrace(() => "StartReadingAsync(" + ToString() + ") -> started");
            return true;
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "{Reader}", ToString());
            await StopLoggingAsync();
            return false;
        }
    }

    private async Task<CancellationToken> CreateTokenAndDisposePreviousAsync()
    {
        await DisposeTokenSourceAsync(_packetsListenerTokenSource);
        _packetsListenerTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_tokenSource.Token);
        return _packetsListenerTokenSource.Token;
    }

    /// <summary>
    /// An already connected link is not reopened; this returns true as it is.
    /// </summary>
    private async Task<bool> OpenPortAsync()
    {
        if (_serialPortLink.Connected)
            return true;

        var openResult = await _serialPortLink.OpenAsync(PortName, _tokenSource.Token).ConfigureAwait(false);
        if (openResult.IsSuccess)
            return true;

        _log.LogError(
            "[{Reader}] -> cannot open port for terminal reader on {PortName}, so tying to close and stop logging until port arriving, error: {Error} ", ToString(), PortName,
            openResult.Error);
        await StopLoggingAsync();

        return false;
    }

    private void PacketsListener_OnPacketReceived(IEventBasedProtocolHandler<DebugPacket> sender,
        DebugPacket packet)
    {
        // Packets that the listener decodes after a stop are dropped here.
        if (_tokenSource.IsCancellationRequested)
        {
            _log.LogWarning("[{Reader}] -> cancellation requested, skipping data operations", ToString());
            return;
        }

        // The writer gets each packet before the publisher does.
        _writer.OnNext(packet);
        _publisher.OnNext(packet);
    }

    // ---------- reading helpers ----------

    private void DispatchReceivedBytes(int bytesRead)
    {
        if (bytesRead == 0)
            return;

        try
        {
            _packetsListener.ReceiveBytes(_readBuffer.AsSpan()[..bytesRead]);
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "[{Reader}]", ToString());
            OnPortInaccessible?.Invoke(this, PortName);
        }
    }

    private async Task<int> ReadReceivedBytesAsync(CancellationToken ct)
    {
        try
        {
            // Reads at most 4096 bytes per call; anything beyond that is left for the next loop
            // pass. The link answers -1 when its port is closed or the read failed.
            var bytesRead = await _serialPortLink.ReadAsync(_readBuffer, 0, _readBuffer.Length, ct);
            if (bytesRead < 0 && !ct.IsCancellationRequested)
                OnPortInaccessible?.Invoke(this, PortName);
            // For example, -1 from a closed port becomes 0, so DispatchReceivedBytes skips it.
            return Math.Max(bytesRead, 0);
        }
        catch (OperationCanceledException)
        {
            // Cancellation during a read is the normal way to stop, so it returns 0 without
            // raising OnPortInaccessible.
            return 0;
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "[{Reader}]", ToString());
            OnPortInaccessible?.Invoke(this, PortName);
            return 0;
        }
    }

    private async Task ReadPortAndDispatchReceivedBytesAsync()
    {
        // Taken once: the source is disposed when logging stops.
        var ct = _tokenSource.Token;

        while (!_tokenSource.IsCancellationRequested)
        {
            // Polls every 50 ms while idle instead of using the DataReceived event. A port that
            // fails here (for example unplugged) ends the loop.
            try
            {
                // A false result means no data arrived within 50 ms. The loop then re-checks
                // cancellation before waiting again.
                if (!await _serialPortLink.WaitForDataAsync(50, ct).ConfigureAwait(false))
                    continue;
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "[{Reader}]", ToString());
                OnPortInaccessible?.Invoke(this, PortName);
                return;
            }

            var bytesRead = await ReadReceivedBytesAsync(ct).ConfigureAwait(false);
            DispatchReceivedBytes(bytesRead);
            // Each pass reads at most 4096 bytes and then pauses for 10 ms before polling again.
            await Task.Delay(10).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Used in most log messages here. It includes the writer's own ToString for the log file.
    /// </summary>
    public override string ToString() =>
        $"PortName: {PortName}, Connected: {_serialPortLink.Connected}, LogFile: {_writer}";


    /// <summary>
    /// Cancels the source before disposing it, so anything still waiting on its token is released.
    /// </summary>
    private async Task DisposeTokenSourceAsync(CancellationTokenSource? tokenSource)
    {
        if (tokenSource is null)
            return;

        try
        {
            await tokenSource.CancelAsync();
        }
        catch (ObjectDisposedException)
        {
            _log.LogTrace("[{ Reader}] -> token source is already disposed", ToString());
        }

        tokenSource.Dispose();
    }

    /// <summary>
    /// Only logs that the reader was not disposed; it releases nothing.
    /// </summary>
    ~DebugPortReader()
    {
        _log.LogError("PortName: {PortName} -> destructor: not disposed", PortName);
    }
}
