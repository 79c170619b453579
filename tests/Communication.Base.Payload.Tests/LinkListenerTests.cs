using System.Collections.Concurrent;
using Communication.Base;
using Communication.Base.Payload;

namespace Communication.Base.Payload.Tests;

public class LinkListenerTests
{
    private sealed class FakeLink(params byte[][] chunks) : ILink
    {
        private readonly ConcurrentQueue<byte[]> _chunks = new(chunks);

        public async Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct)
        {
            while (_chunks.IsEmpty && !ct.IsCancellationRequested)
                await Task.Delay(delayBetweenChecksMs);
            return !_chunks.IsEmpty;
        }

        public Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct)
        {
            _chunks.TryDequeue(out var chunk);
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
        var listener = new LinkListener(new FakeLink([3, 1, 2], [], [4, 9]), handler => new ChannelPrefixHandler(handler));
        listener.OnPayloadReceived += (channel, bytes) => payloads.Enqueue((channel, bytes.ToArray()));

        for (var i = 0; i < 200 && payloads.Count < 2; i++)
            await Task.Delay(10);
        await listener.DisposeAsync();

        Assert.Equal([((byte)3, new byte[] { 1, 2 }), ((byte)4, new byte[] { 9 })], payloads);
    }
}
