namespace Communication.Base.Payload;

/// <summary>
/// Subscribers get the span only for the time of the call and must copy what they keep.
/// </summary>
public delegate void PayloadReceivedHandler(byte channel, ReadOnlySpan<byte> payloadBytes);

/// <summary>
/// Raises <see cref="OnPayloadReceived"/> for every payload dispatched to it.
/// </summary>
public class EventBasedPayloadHandler : IPayloadHandler
{
    public event PayloadReceivedHandler? OnPayloadReceived;

    public virtual void DispatchPayload(byte channel, ReadOnlySpan<byte> payloadBytes)
        => OnPayloadReceived?.Invoke(channel, payloadBytes);
}
