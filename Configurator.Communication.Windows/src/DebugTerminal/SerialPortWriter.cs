/*
 * Sends bytes out of an open serial port and reports success as a bool, trace-logging the sent
 * data only when the write succeeds. Both public methods go through the private WriteAsync, which
 * checks the port, clears its buffers and then flushes, writes and flushes the base stream. A null
 * or closed port fails before anything is written.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Configurator.Base;
using Configurator.Base.Utils;
using Microsoft.Extensions.Logging;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.Communication.Windows.DebugTerminal;

internal class SerialPortWriter
{
    private readonly ILogger _logger;

    public SerialPortWriter(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.GetLogger<SerialPortWriter>(this);
    }
    
    public async Task<bool> FmbWriteAsync(SerialPort port, byte[] array, int offset, int count, CancellationToken ct)
    {
        // The slice is made before any try block, so an offset and count outside the array (offset
        // 4, count 8 on a 10-byte array) throw to the caller instead of returning false.
        var res = await WriteAsync(port, array.AsMemory(offset, count), true, ct);
        if (res.IsSuccess)
        {
            _logger.LogTrace(() => LogFormatting.FormatForLog(array, offset, count));
            return true;
        }

        return false;
    }

    public async Task<bool> WriteAsync(SerialPort port, ReadOnlyMemory<byte> bytes, CancellationToken ct)
    {
        // Unlike FmbWriteAsync, this path leaves unread incoming bytes in place.
        var res = await WriteAsync(port, bytes, false, ct);

        if (res.IsSuccess)
        {
            _logger.LogTrace(() => bytes.CommandToTraceString());
            return true;
        }

        return false;
    }
    
    
    private async Task<Result> WriteAsync(SerialPort port, ReadOnlyMemory<byte> bytes, bool discardInBufferBeforeWrite, CancellationToken ct)
    {
        // Checked first because the IsOpen test and the later PortName uses would throw on a null
        // port.
        if (port == null)
        {
            return Result.Fail(Resources.PortIsNull);
        }
        if (!port.IsOpen)
        {
            return Result.Fail(string.Format(Resources.PortIsNotOpenFmt0, port.PortName));
        }
        
        _logger.LogTrace(() => $"{port.PortName}: Writing {bytes.Length} bytes.");

        try
        {
            // Bytes left over from an earlier write are dropped before the new command is sent.
            port.DiscardOutBuffer();
            
            // Dropping unread input here means a read after this write sees only bytes that arrive
            // after it.
            if (discardInBufferBeforeWrite)
            {
                port.DiscardInBuffer();
            }

            var stream = port.BaseStream;

            // Flushing before writing pushes out anything still pending, and flushing afterwards
            // sends the command now instead of leaving it buffered.
            await stream.FlushAsync(ct).ConfigureAwait(false);
            await stream.WriteAsync(bytes, ct).ConfigureAwait(false);
            await stream.FlushAsync(ct).ConfigureAwait(false);

            return Result.Ok();
        }
        catch (Exception x)
        {
            // Errors become a failed result, and the public wrappers turn that into false.
            _logger.LogError("{0}: Writing {1} bytes failed: {2}.", port.PortName, bytes.Length, x);
            return Result.Fail(x.Message);
        }
    }
}
