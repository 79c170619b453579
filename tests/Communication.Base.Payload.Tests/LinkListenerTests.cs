using System.Collections.Concurrent;
using Communication.Base;
using Communication.Base.Payload;

namespace Communication.Base.Payload.Tests;

public class LinkListenerTests
{
    // Holds no data until the test enqueues it, as a link's data comes after its caller has subscribed.
    private sealed class FakeLink : ILink
    {
        public ConcurrentQueue<byte[]> Chunks { get; } = new();

        /// <summary>
        /// Checks the queue every delayBetweenChecksMs until a chunk is queued or the token is
        /// cancelled, so it returns false only when cancelled with nothing queued.
        /// </summary>
        public async Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct)
        {
            while (Chunks.IsEmpty && !ct.IsCancellationRequested)
                await Task.Delay(delayBetweenChecksMs);
            return !Chunks.IsEmpty;
        }

        /// <summary>
        /// Each read hands back one whole queued chunk and ignores count, so an empty chunk reads
        /// as zero bytes.
        /// </summary>
        public Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct)
        {
            Chunks.TryDequeue(out var chunk);
            chunk.CopyTo(array, offset);
            return Task.FromResult(chunk.Length);
        }

        public Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct) => Task.FromResult(true);
    }

    // Takes the first byte of each read as the channel and the rest as the payload.
    private sealed class ChannelPrefixHandler(IPayloadHandler payloadHandler) : ITransportProtocolHandler
    {
        public void ReceiveBytes(ReadOnlySpan<byte> bytes) => payloadHandler.DispatchPayload(bytes[0], bytes[1..]);
    }

    [Fact]
    public async Task LinkBytesReachTheHandlerAndComeBackAsPayloads()
    {
        var payloads = new ConcurrentQueue<(byte, byte[])>();
        var link = new FakeLink();
        var listener = new LinkListener(link, handler => new ChannelPrefixHandler(handler));
        listener.OnPayloadReceived += (channel, bytes) => payloads.Enqueue((channel, bytes.ToArray()));
        // The empty chunk in the middle must give no payload; only the other two are expected
        // below.
        foreach (var chunk in new byte[][] { [3, 1, 2], [], [4, 9] })
            link.Chunks.Enqueue(chunk);

        // Waits up to 200 × 10 ms = 2 s for both payloads, then disposes the listener so its read
        // loop stops.
        for (var i = 0; i < 200 && payloads.Count < 2; i++)
            await Task.Delay(10);
        await listener.DisposeAsync();

        Assert.Equal([((byte)3, new byte[] { 1, 2 }), ((byte)4, new byte[] { 9 })], payloads);
    }
}
