namespace Communication.Base;

public enum LinkType
{
    RS232
}

/// <summary>
/// A byte stream to a device, such as a debug serial port.
/// </summary>
public interface ILink
{
    /// <summary>
    /// Checks every <paramref name="delayBetweenChecksMs"/> until data can be read; false when
    /// cancelled first.
    /// </summary>
    Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct);

    Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct);

    Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct);
}
