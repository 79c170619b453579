using System.Buffers.Binary;
using System.Runtime.InteropServices;
using Communication.Base.Payload;
using Configurator.Base;
using Microsoft.Extensions.Logging;
using static Configurator.Communication.Brirenex.BrirenexTransportProtocolHandler;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// Finds the frames of <see cref="BrirenexTransportProtocolHandler"/> in the bytes of a link, drops
/// those whose CRC does not match, joins multipart messages and hands each payload to the payload
/// handler. Bytes outside frames are text the device writes without framing, such as the reply to
/// the raw cfg_info request: each of its lines, up to '\n', goes to the handler as a payload of
/// channel 32, printable ASCII only.
/// </summary>
public sealed class BrirenexProtocolHandler : ITransportProtocolHandler
{
    public const byte UnframedTextChannel = 32;

    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    private readonly IPayloadHandler _payloadHandler;
    private readonly byte[] _buffer;
    private int _count;
    private readonly List<byte> _textLine = [];
    private readonly Dictionary<(byte Channel, ushort Sequence), MultipartMessage> _multipartMessages = [];

    /// <param name="bufferSize">Bytes kept while a frame is incomplete; a longer frame is dropped.</param>
    public BrirenexProtocolHandler(int bufferSize, IPayloadHandler payloadHandler)
    {
        _buffer = new byte[bufferSize];
        _payloadHandler = payloadHandler;
    }

    public void ReceiveBytes(ReadOnlySpan<byte> bytes)
    {
        while (!bytes.IsEmpty)
        {
            var taken = Math.Min(bytes.Length, _buffer.Length - _count);
            bytes[..taken].CopyTo(_buffer.AsSpan(_count));
            _count += taken;
            bytes = bytes[taken..];

            // Only an incomplete frame that fits the buffer is kept, so there is room again after
            // this call.
            var used = ProcessBuffer();
            _buffer.AsSpan(used, _count - used).CopyTo(_buffer);
            _count -= used;
        }
    }

    private int ProcessBuffer()
    {
        var pos = 0;
        while (pos < _count)
        {
            if (_buffer[pos] != SyncByte1)
            {
                TakeText(_buffer[pos++]);
                continue;
            }

            var frame = _buffer.AsSpan(pos, _count - pos);
            if (frame.Length >= 2 && frame[1] != SyncByte2)
            {
                pos++;
                continue;
            }

            if (frame.Length < HeaderSize)
                break;

            var length = BinaryPrimitives.ReadUInt16LittleEndian(frame[6..]);
            var frameSize = HeaderSize + length + CrcSize;
            if (length > BrirenexBuffers.MaxAllowedBrirenexPacketSize || frameSize > _buffer.Length)
            {
                pos++;
                continue;
            }

            if (frame.Length < frameSize)
                break;

            var crc = BinaryPrimitives.ReadUInt16LittleEndian(frame[(HeaderSize + length)..]);
            if (crc != Crc16.ComputeChecksum(frame[2..(HeaderSize + length)]))
            {
                Log.LogWarning("Dropped a frame of channel {Channel} with a wrong CRC", frame[2]);
                pos++;
                continue;
            }

            HandleFrame(frame[2], (BrirenexBits)frame[3], BinaryPrimitives.ReadUInt16LittleEndian(frame[4..]),
                frame.Slice(HeaderSize, length));
            pos += frameSize;
        }

        return pos;
    }

    private void HandleFrame(byte channel, BrirenexBits bits, ushort sequence, ReadOnlySpan<byte> payload)
    {
        if (!bits.HasFlag(BrirenexBits.Multipart))
        {
            _payloadHandler.DispatchPayload(channel, payload);
            return;
        }

        if (payload.Length < MultipartHeaderSize)
            return;

        var pieceNo = BinaryPrimitives.ReadUInt16LittleEndian(payload);
        var key = (channel, sequence);
        if (!_multipartMessages.TryGetValue(key, out var message))
        {
            message = new MultipartMessage(BinaryPrimitives.ReadUInt16LittleEndian(payload[2..]));
            _multipartMessages[key] = message;
        }

        try
        {
            message.Add(pieceNo, payload[MultipartHeaderSize..].ToArray());
        }
        catch (InvalidOperationException ex)
        {
            Log.LogWarning(ex, "Dropped a multipart message of channel {Channel}", channel);
            _multipartMessages.Remove(key);
            return;
        }

        if (!message.IsMessageCompleted)
            return;

        _multipartMessages.Remove(key);
        _payloadHandler.DispatchPayload(channel, message.GetJoinedMessage());
    }

    private void TakeText(byte b)
    {
        if (b == (byte)'\n')
        {
            if (_textLine.Count > 0)
                _payloadHandler.DispatchPayload(UnframedTextChannel, CollectionsMarshal.AsSpan(_textLine));
            _textLine.Clear();
        }
        else if (b is >= 0x20 and < 0x7F && _textLine.Count < _buffer.Length)
        {
            _textLine.Add(b);
        }
    }
}
