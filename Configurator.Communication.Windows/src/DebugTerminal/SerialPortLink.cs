/*
 * Manages one RS232 serial connection for the debug terminal. OpenAsync builds and opens a
 * SerialPort, making up to four timed attempts, and on success stores the port, a logger named
 * after the address, and the address itself in shared fields. Reads and writes first check for
 * cancellation, then hand the current port to a SerialPortReader or SerialPortWriter. Close
 * detaches and disposes the port but keeps the last address, so TryReopenAsync and
 * WaitForArrivalAsync can still use it after a disconnect.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Base.Utils;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Windows.DebugTerminal;

public sealed class SerialPortLink : IDebugTerminalLink
{
    /// <summary>
    /// Each attempt waits 300 ms before opening, so a port that never opens fails only after at
    /// least 4 × 300 = 1200 ms of delays.
    /// </summary>
    private const int MaxNumberOfRetries = 4;
    private const int OpenPortAttemptIntervalMs = 300;
    private readonly ILoggerFactory _loggerFactory;
    private readonly SerialPortReader _reader;
    private readonly SerialPortWriter _writer;
    private ILogger _logger;
    /// <summary>
    /// Holds the address of the last port that opened successfully. Close leaves it set, so
    /// reopening and arrival polling can still use it once _port is null.
    /// </summary>
    private string _oldAddress;
    private SerialPort _port;
    
    public SerialPortLink(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
        _logger = _loggerFactory.CreateLogger("Serial Link [-]");
        _reader = new SerialPortReader(loggerFactory);
        _writer = new SerialPortWriter(loggerFactory);
    }

    public SerialPort SerialPort => _port;
    public string Address => _port?.PortName;

    public bool LinkCreated => _port != null;

    public bool Connected => LinkCreated && _port?.IsOpen == true;

    public LinkType LinkType => LinkType.RS232;

    public async Task<Result> TryReopenAsync(CancellationToken ct)
    {
        // This stays null until the first successful OpenAsync, so there is no address to reopen.
        if (_oldAddress == null)
        {
            return Result.Fail(Resources.PortIsNotInitialized);
        }
        
        return await OpenAsync(_oldAddress, ct);
    }
    

    /// <summary>
    /// Creates and opens a new serial port.
    /// Will retry up to <see cref="MaxNumberOfRetries"/>.
    /// </summary>
    /// <param name="address"></param>
    /// <param name="ct"></param>
    /// <returns>Returns <see cref="Result"/>.Ok if succeeded.</returns>
    public async Task<Result> OpenAsync(string address, CancellationToken ct)
    {
        var log = _loggerFactory.CreateLogger($"Serial link [{address}]");

        // CompareExchange with null as both value and comparand only reads _port atomically and
        // never changes the field.
        var port = Interlocked.CompareExchange(ref _port, null, null);
        if (port != null)
        {
            // An open port means the previous link was never closed, so the new address is refused
            // rather than replacing a live connection.
            if (port.IsOpen)
            {
                log.LogError($"Link not closed. Port {address} rejected.");
                return Result.Fail($"Port {address} rejected connection. Something has already connected to {address}.");
            }

            try
            {
                // A closed leftover port is disposed before a new one is built. A failure here is
                // only logged and does not stop the open.
                port.Dispose();
            }
            catch (Exception x)
            {
                log.LogWarning(x, $"Error while disposing port {address}.");
            }
        }


        try
        {
            var attempt = 1;
            while (attempt <= MaxNumberOfRetries)
            {
                // A fresh SerialPort is created on every attempt, because a port that fails to
                // open is disposed at the end of the loop body.
                port = new SerialPort
                {
                    PortName = address,
                    BaudRate = 115200,
                    Parity = Parity.None,
                    StopBits = StopBits.One,
                    DtrEnable = true,
                    RtsEnable = true,
                    ReadTimeout = 500,
                    WriteTimeout = 500,
                    ReceivedBytesThreshold = 1,
                    ReadBufferSize = 1024 * 1024
                };


                try
                {
                    // The wait also runs before the first attempt. Cancelling it throws
                    // OperationCanceledException, which ends the loop.
                    await Task.Delay(OpenPortAttemptIntervalMs, ct).ConfigureAwait(false);

                    log.LogDebug($"[Attempt: {attempt} out of {MaxNumberOfRetries}] opening port {address}.");

                    port.Open();
                    log.LogDebug($"Port {address} opened");

                    // The port, logger and address are stored only after Open succeeds, so a
                    // failed open leaves the previous values in place.
                    Interlocked.Exchange(ref _port, port);
                    Interlocked.Exchange(ref _logger, log);
                    Interlocked.Exchange(ref _oldAddress, port.PortName);
                    return Result.Ok();
                }
                catch (OperationCanceledException)
                {
                    // Cancellation leaves the loop early and returns the same failure result as
                    // running out of attempts.
                    break;
                }
                catch (Exception x)
                {
                    _logger.LogWarning(x, $"[Attempt: {attempt} out of {MaxNumberOfRetries}] Unable to open port {address}.");
                }
                try
                {
                    port.Dispose();
                }
                catch (Exception x)
                {
                    _logger.LogWarning(x, $"[Attempt: {attempt} out of {MaxNumberOfRetries}] Error while disposing port {address}.");
                }

                 attempt++;
            }

            _logger.LogError($"Tried to connect {address} {MaxNumberOfRetries} times.");
            return Result.Fail(string.Format(Resources.UnableToOpenFmt0, address));
        }
        catch (Exception x)
        {
            // This catches exceptions raised outside the per-attempt try, such as one thrown while
            // building the SerialPort and setting its properties.
            _logger.LogError(x, $"Open {address}");
            return Result.Fail(string.Format(Resources.UnableToOpenFmt0, address));
        }
    }

    public void Close()
    {
        // Swapping in null first means that concurrent Close calls dispose the port only once. It
        // also makes Address null from here on, which is why every message falls back to
        // _oldAddress.
        var port = Interlocked.Exchange(ref _port, null);
        if (port == null)
        {
            return;
        }

        if (port.IsOpen)
        {
            try
            {
                _logger.LogDebug($"Closing {Address ?? _oldAddress} port.");
                port.Close();
                _logger.LogDebug($"Port {Address ?? _oldAddress} closed.");
            }
            catch (Exception x)
            {
                _logger.LogError(x, $"Failed to close {Address ?? _oldAddress} port.");
            }
        }

        try
        {
            _logger.LogDebug($"Disposing {Address ?? _oldAddress} port.");
            port.Dispose();
            _logger.LogDebug($"Port {Address ?? _oldAddress} disposed.");
        }
        catch (Exception x)
        {
            _logger.LogError(x, $"Failed to dispose {Address ?? _oldAddress} port.");
        }
    }

    public async Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            _logger.LogDebug($"Won't read {Address} because cancellation was requested.");
            // This throws OperationCanceledException before the reader is reached. A null or
            // closed port is left for the reader to report.
            ct.ThrowIfCancellationRequested();
        }

        return await _reader.ReadAsync(_port, array, offset, count, ct);
    }

    public async Task<int> ReadAsync(byte[] array, int offset, int count, int timeoutMs, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            _logger.LogDebug($"Won't read {Address} because cancellation was requested.");
            ct.ThrowIfCancellationRequested();
        }

        return await _reader.ReadAsync(_port, array, offset, count, timeoutMs, ct);
    }

    public async Task<bool> FmbWriteAsync(byte[] array, int offset, int count, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            _logger.LogError("Won't write because cancelation was requested.");
            ct.ThrowIfCancellationRequested();
        }

        return await _writer.FmbWriteAsync(_port, array, offset, count, ct);
    }

    /// <summary>
    /// Writes to port if it's open
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="ct"></param>
    public async Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            _logger.LogTrace("Won't write because cancelation was requested.");
            ct.ThrowIfCancellationRequested();
        }

        return await _writer.WriteAsync(_port, bytes, ct);
    }

    public async Task<bool> WaitForArrivalAsync(CancellationToken ct)
    {
        return await WaitForArrivalAsync(1000, ct);
    }

    public async Task<bool> WaitForArrivalAsync(int delayBeforeCheckMs, CancellationToken ct)
    {
        // Polls the system's port names until the last opened address appears again. If
        // cancellation happens during the delay, control skips to the loop test and the method
        // returns false. With a zero delay the loop polls with no pause.
        while (!ct.IsCancellationRequested)
        {
            if (delayBeforeCheckMs > 0)
            {
                try
                {
                    await Task.Delay(delayBeforeCheckMs, ct).ConfigureAwait(false);
                }
                catch(OperationCanceledException)
                {
                    continue;
                }
            }
            var ports = SerialPort.GetPortNames();
            // The comparison ignores case. If no port was ever opened, _oldAddress is null and no
            // listed name matches, so the loop runs until it is cancelled.
            if (Array.Exists(ports, address => string.Equals(address, _oldAddress, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
        }

        return false;
    }

    public async Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            if (delayBetweenChecksMs > 0)
            {
                try
                {
                    await Task.Delay(delayBetweenChecksMs, ct).ConfigureAwait(false);
                }
                catch(OperationCanceledException)
                {
                    continue;
                }
            }

            // A local copy keeps both checks on the same instance, even if Close sets _port to
            // null between them.
            var port = _port;
            // Returns true only when an open port has unread bytes buffered. A closed or missing
            // port keeps the loop polling.
            if (port?.IsOpen == true && port.BytesToRead > 0)
            {
                return true;
            }
        }

        return false;
    }
}
