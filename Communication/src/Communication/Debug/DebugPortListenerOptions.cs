namespace Communication.Debug;

public readonly struct DebugPortListenerOptions
{
    /// <summary>
    /// Set by the debug terminal, cleared for device dumps; a packet that cannot be decoded is shown
    /// as a byte dump either way (<see cref="MessageTableExtensions.DecodeAsUnknownPacket"/>).
    /// </summary>
    public bool ShowBinaryPacketDumpIfCantDecode { get; init; }
}
