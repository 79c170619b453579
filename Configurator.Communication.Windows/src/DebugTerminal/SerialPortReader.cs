/*
 * Reads from an open SerialPort's base stream under a time limit. It returns the byte count, or -1
 * when the port is null or closed or the read throws, or 0 when an IOException is caught.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Configurator.Base;
using Configurator.Base.Asynchronous;
using Configurator.Base.Utils;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Windows.DebugTerminal;

internal sealed class SerialPortReader
{
    /// <summary>
    /// The overload that takes no timeout uses this 10-second default.
    /// </summary>
    private const int ReadTimeoutMs = 10_000;
    private readonly ILogger _logger;
    
    public SerialPortReader(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.GetLogger<SerialPortReader>(this);
    }

    public Task<int> ReadAsync(SerialPort port, byte[] array, int offset, int count, CancellationToken cancellationToken)
    {
        return ReadAsync(port, array, offset, count, ReadTimeoutMs, cancellationToken);
    }

    public async Task<int> ReadAsync(SerialPort port, byte[] array, int offset, int count, int timeoutMs, CancellationToken cancellationToken)
    {
        if (port is not { IsOpen: true })
        {
            return -1;
        }
        
        // Any exception that escapes the timed read, cancellation included, is logged and turned
        // into -1 instead of propagating.
        try
        {
            var bytesRead = await TryReadWithTimeoutAsync(port.BaseStream, array, offset, count, timeoutMs, cancellationToken);

            // Bytes are traced only when some were read, and only the filled range starting at
            // offset is formatted.
            if (bytesRead > 0)
            {
                _logger.LogTrace(
                    () => LogFormatting.FormatForLog(array, offset, bytesRead));
            }
            
            return bytesRead;
        }
        catch (Exception x)
        {
            _logger.LogError($"Failed to read from : {port.PortName}. Reason : {x}");
            return -1;
        }
    }
    
    
    private async Task<int> TryReadWithTimeoutAsync(Stream stream, byte[] array, int offset, int count, int timeoutMs, CancellationToken ct)
    {
        var taskRunner = new TaskRunnerWithTimeout(timeoutMs);
        try
        {
            return await taskRunner.RunAsync(async token =>
            {
                return await stream.ReadAsync(array.AsMemory(offset, count), token);
            }, ct);
        }
        catch (IOException io)
        {
            // An IOException from the stream read becomes 0, which looks the same as a read that
            // returned no bytes.
            _logger.LogError(io,"Try read with timeout call failed with IoException");
            return 0;
        }
    }
}
