namespace Communication.Base;

public delegate void PacketReceivedHandler<T>(IEventBasedProtocolHandler<T> sender, T packet);

/// <summary>
/// Decodes the bytes it receives into packets and raises <see cref="OnPacketReceived"/> for each,
/// during the <see cref="ReceiveBytes"/> call that completes it.
/// </summary>
public interface IEventBasedProtocolHandler<T>
{
    event PacketReceivedHandler<T>? OnPacketReceived;

    void ReceiveBytes(ReadOnlySpan<byte> bytes);
}
