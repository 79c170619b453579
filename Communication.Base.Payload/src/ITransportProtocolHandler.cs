namespace Communication.Base.Payload;

/// <summary>
/// Takes the raw bytes of a link, finds the frames in them and hands each payload to its
/// <see cref="IPayloadHandler"/>.
/// </summary>
public interface ITransportProtocolHandler
{
    void ReceiveBytes(ReadOnlySpan<byte> bytes);
}
