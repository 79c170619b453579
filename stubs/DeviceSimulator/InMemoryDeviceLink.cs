// Stand-in for a real device: the link to a simulated device, a duplex byte pipe in memory that
// behaves like a serial port (closed while the device reboots, reopened by TryOpenLink).
using Communication.Base;

namespace DeviceSimulator;

public sealed class InMemoryDeviceLink : IDeviceLink
{
    private readonly SimulatedDevice _device;
    private readonly List<byte> _incoming = [];
    private volatile bool _isOpen;
    private volatile bool _isDisposed;

    internal InMemoryDeviceLink(SimulatedDevice device)
    {
        _device = device;
    }

    public string LinkName => _device.Port;

    public bool IsOpen => _isOpen;

    public int BytesToRead
    {
        get
        {
            lock (_incoming)
            {
                ThrowIfClosed();
                return _incoming.Count;
            }
        }
    }

    public event EventHandler? Disposing;

    public void Write(byte[] buffer, int offset, int count)
    {
        ThrowIfClosed();
        _device.Receive(this, buffer.AsSpan(offset, count).ToArray());
    }

    public int Read(byte[] buffer, int offset, int count)
    {
        lock (_incoming)
        {
            ThrowIfClosed();
            var read = Math.Min(count, _incoming.Count);
            _incoming.CopyTo(0, buffer, offset, read);
            _incoming.RemoveRange(0, read);
            return read;
        }
    }

    /// <summary>
    /// Waits until the device is present again and reattaches to it; cancellation ends it quietly.
    /// </summary>
    public async Task TryOpenLink(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested && !_isDisposed && !_isOpen && !_device.TryAttach(this))
        {
            try
            {
                await Task.Delay(100, ct);
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }
    }

    public void Dispose()
    {
        if (_isDisposed) return;
        Disposing?.Invoke(this, EventArgs.Empty);
        _isDisposed = true;
        _device.Detach(this);
        Close();
    }

    internal void Open()
    {
        lock (_incoming) _isOpen = !_isDisposed;
    }

    /// <summary>
    /// Bytes not read yet are lost, as on a port whose device is gone.
    /// </summary>
    internal void Close()
    {
        lock (_incoming)
        {
            _isOpen = false;
            _incoming.Clear();
        }
    }

    internal void Deliver(byte[] bytes)
    {
        lock (_incoming)
        {
            if (_isOpen) _incoming.AddRange(bytes);
        }
    }

    private void ThrowIfClosed()
    {
        if (!_isOpen) throw new InvalidOperationException($"{LinkName} is closed");
    }
}
