namespace Communication.Debug;

public readonly struct DebugPortListenerOptions
{
    /// <summary>
    /// When set, packets that cannot be decoded are shown as a byte dump.
    /// </summary>
    public bool ShowBinaryPacketDumpIfCantDecode { get; init; }
}
