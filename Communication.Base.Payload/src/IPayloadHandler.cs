namespace Communication.Base.Payload;

public interface IPayloadHandler
{
    /// <summary>
    /// A ReadOnlySpan cannot be kept on the heap, so copy the bytes to use them after this call
    /// returns.
    /// </summary>
    void DispatchPayload(byte channel, ReadOnlySpan<byte> payloadBytes);
}
