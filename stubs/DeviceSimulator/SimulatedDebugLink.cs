// Stand-in for a real device: the link to a simulated device's debug port, "<port>-debug", as the debug
// terminal reads it in place of a serial port. It answers the build-info request (README "Debug
// packets") and then streams the debug packets that the device logs from the time the link opened.
using System.IO.Ports;
using Configurator.Communication.Windows.DebugTerminal;
using Configurator.Shared.Web;

namespace DeviceSimulator;

public sealed class SimulatedDebugLink : IDebugTerminalLink
{
    public const string PortSuffix = "-debug";

    private readonly Func<string, SimulatedDevice?> _findDevice;
    private readonly Queue<byte> _answers = new();
    private SimulatedDevice? _device;
    private int _position;

    internal SimulatedDebugLink(Func<string, SimulatedDevice?> findDevice)
    {
        _findDevice = findDevice;
    }

    /// <summary>No serial port is behind the link.</summary>
    public SerialPort SerialPort => null!;

    public bool Connected => _device is not null;

    public Task<Result> OpenAsync(string address, CancellationToken ct)
    {
        var device = address.EndsWith(PortSuffix, StringComparison.OrdinalIgnoreCase) ? _findDevice(address[..^PortSuffix.Length]) : null;
        if (device is not { IsUp: true })
            return Task.FromResult(Result.Fail($"{address} is not available"));

        _position = device.DebugLogLength;
        _device = device;
        return Task.FromResult(Result.Ok());
    }

    public void Close() => _device = null;

    public async Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(delayBetweenChecksMs, ct);
            }
            catch (OperationCanceledException)
            {
                return false;
            }

            lock (_answers)
            {
                if (_answers.Count > 0 || _device?.DebugLogLength > _position)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The answers first, then the debug log; -1 once the link is closed.
    /// </summary>
    public Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct)
    {
        lock (_answers)
        {
            if (_device is not { } device)
                return Task.FromResult(-1);

            var read = 0;
            while (read < count && _answers.TryDequeue(out var answer))
                array[offset + read++] = answer;
            return Task.FromResult(read + device.ReadDebugLog(ref _position, array, offset + read, count - read));
        }
    }

    public Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct)
    {
        lock (_answers)
        {
            if (_device is not { } device)
                return Task.FromResult(false);

            // The build-info request: a packet of no arguments with message id 0xFFFF.
            if (bytes.Span is [0xA5, 6, 0, _, _, _, _, 0xFF, 0xFF])
                foreach (var answer in device.BuildInfo())
                    _answers.Enqueue(answer);
            return Task.FromResult(true);
        }
    }
}
