using System.Buffers.Binary;
using System.Runtime.InteropServices;
using System.Text;
using Communication.Base;
using Microsoft.Extensions.Logging;

namespace MessageTableInternals;

using Communication.Debug;

/// <summary>
/// Frames on the debug port: the start byte 0xA5, the packet length as a uint16 (little-endian),
/// then the packet (see <see cref="MessageTable"/>). Bytes before a start byte are skipped. The
/// message id 0xFFFF is the build info: sent with no arguments it asks the device for it; the
/// device answers with the arguments build version, build time and CPU id (decimal).
/// </summary>
internal sealed class DebugPortListener(IMessageTableLocator messageTableLocator, DebugPortListenerOptions options) : IDebugPortListener
{
    private const byte StartByte = 0xA5;
    private const int FrameHeaderSize = 3;
    private const ushort BuildInfoId = 0xFFFF;
    private static readonly byte[] BuildInfoRequest = [StartByte, 6, 0, 0, 0, 0, 0, 0xFF, 0xFF];

    private readonly List<byte> _pendingBytes = [];
    private IMessageTable _messageTable = MessageTablesFacade.FtEmpty;
    private CancellationToken _ct;

    public event PacketReceivedHandler<DebugPacket>? OnPacketReceived;

    public async Task InitAfterConnectedToPortAsync(ILink link, CancellationToken ct)
    {
        _ct = ct;
        await link.WriteAsync(BuildInfoRequest, ct);
    }

    public async Task<bool> ResolveMessageTableAsync(MessageTableInfo messageTableInfo, CancellationToken ct)
    {
        var table = await messageTableLocator.FindMessageTableAsync(messageTableInfo, ct);
        if (table.IsEmpty)
        {
            return false;
        }

        _messageTable = table;
        return true;
    }

    /// <summary>
    /// The bytes of an unfinished frame are kept for the next call.
    /// </summary>
    public void ReceiveBytes(ReadOnlySpan<byte> bytes)
    {
        _pendingBytes.AddRange(bytes);
        while (true)
        {
            var start = _pendingBytes.IndexOf(StartByte);
            _pendingBytes.RemoveRange(0, start < 0 ? _pendingBytes.Count : start);
            if (_pendingBytes.Count < FrameHeaderSize)
            {
                return;
            }

            var length = _pendingBytes[1] | _pendingBytes[2] << 8;
            if (_pendingBytes.Count < FrameHeaderSize + length)
            {
                return;
            }

            var packet = CollectionsMarshal.AsSpan(_pendingBytes).Slice(FrameHeaderSize, length).ToArray();
            _pendingBytes.RemoveRange(0, FrameHeaderSize + length);
            Dispatch(packet);
        }
    }

    private void Dispatch(byte[] packet)
    {
        if (packet.Length > 6 && BinaryPrimitives.ReadUInt16LittleEndian(packet.AsSpan(4)) == BuildInfoId)
        {
            var fields = Encoding.UTF8.GetString(packet.AsSpan(6)).Split('\0');
            if (fields.Length == 3 && int.TryParse(fields[2], out var cpuId))
            {
                _ = ResolveFromDeviceAsync(new MessageTableInfo(fields[0], fields[1], cpuId));
                return;
            }
        }

        var debugPacket = _messageTable.DecodePacket(packet, DateTime.Now, options);
        if (debugPacket.IsValid)
        {
            OnPacketReceived?.Invoke(this, debugPacket);
        }
    }

    private async Task ResolveFromDeviceAsync(MessageTableInfo info)
    {
        try
        {
            if (!await ResolveMessageTableAsync(info, _ct))
            {
                Loggers.CommunicationLogger.LogWarning("No message table for {MessageTableInfo}", info);
            }
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            Loggers.CommunicationLogger.LogError(e, "Resolving message table for {MessageTableInfo}", info);
        }
    }
}
