using System.Buffers.Binary;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// Builds Brirenex frames. A frame is, little-endian: the sync bytes 0xA5 0x5A; the channel (1
/// byte); the <see cref="BrirenexBits"/> flags (1 byte); the sequence number (uint16); the payload
/// length (uint16, at most <see cref="BrirenexBuffers.MaxAllowedBrirenexPacketSize"/>); the payload;
/// the <see cref="Crc16"/> of every byte after the sync bytes, as uint16.
/// A multipart message is a run of frames with the Multipart flag, one channel and one sequence
/// number; each payload starts with the piece number and the piece count (uint16 each), followed
/// by that piece of the message, at most <see cref="BrirenexBuffers.MaxAllowedBrirenexDataSize"/>
/// bytes.
/// </summary>
public static class BrirenexTransportProtocolHandler
{
    public const byte SyncByte1 = 0xA5;
    public const byte SyncByte2 = 0x5A;
    public const int HeaderSize = 8;
    public const int CrcSize = 2;
    public const int MultipartHeaderSize = 4;

    public static byte[] CreateBrirenexPacket(byte channel, ushort sequenceNr, BrirenexBits bits, byte[] payload)
    {
        if (payload.Length > BrirenexBuffers.MaxAllowedBrirenexPacketSize)
        {
            throw new ArgumentException($"Payload of {payload.Length} bytes does not fit one packet", nameof(payload));
        }

        var packet = new byte[HeaderSize + payload.Length + CrcSize];
        packet[0] = SyncByte1;
        packet[1] = SyncByte2;
        packet[2] = channel;
        packet[3] = (byte)bits;
        BinaryPrimitives.WriteUInt16LittleEndian(packet.AsSpan(4), sequenceNr);
        BinaryPrimitives.WriteUInt16LittleEndian(packet.AsSpan(6), (ushort)payload.Length);
        payload.CopyTo(packet, HeaderSize);
        var crc = Crc16.ComputeChecksum(packet.AsSpan(2, HeaderSize - 2 + payload.Length));
        BinaryPrimitives.WriteUInt16LittleEndian(packet.AsSpan(HeaderSize + payload.Length), crc);
        return packet;
    }

    public static byte[][] CreateMultipartBrirenexPackets(byte channel, ushort sequenceNr, BrirenexBits bits, byte[] payload)
    {
        var pieceSize = BrirenexBuffers.MaxAllowedBrirenexDataSize;
        var pieceCount = Math.Max(1, (payload.Length + pieceSize - 1) / pieceSize);
        if (pieceCount > ushort.MaxValue)
        {
            throw new ArgumentException($"Payload of {payload.Length} bytes needs too many pieces", nameof(payload));
        }

        var packets = new byte[pieceCount][];
        for (var i = 0; i < pieceCount; i++)
        {
            var piece = payload.AsSpan(i * pieceSize, Math.Min(pieceSize, payload.Length - i * pieceSize));
            var piecePayload = new byte[MultipartHeaderSize + piece.Length];
            BinaryPrimitives.WriteUInt16LittleEndian(piecePayload, (ushort)i);
            BinaryPrimitives.WriteUInt16LittleEndian(piecePayload.AsSpan(2), (ushort)pieceCount);
            piece.CopyTo(piecePayload.AsSpan(MultipartHeaderSize));
            packets[i] = CreateBrirenexPacket(channel, sequenceNr, bits | BrirenexBits.Multipart, piecePayload);
        }

        return packets;
    }
}
