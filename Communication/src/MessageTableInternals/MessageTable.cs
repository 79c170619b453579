using System.Buffers.Binary;
using System.Globalization;
using System.Text;
using Configurator.Base.Device;

namespace MessageTableInternals;

using Communication.Debug;

/// <summary>
/// A packet is the device uptime in ms as a uint32 (little-endian), the message id as a uint16,
/// then the arguments as UTF-8 strings separated by NUL bytes. The message is the id's text with
/// {0}, {1}, ... replaced by the arguments; a packet that does not fit is decoded as unknown.
/// </summary>
internal sealed class MessageTable(MessageTableInfo info, IReadOnlyDictionary<ushort, string> messages) : IMessageTable
{
    public bool IsEmpty => false;
    public DeviceFamily DeviceFamily => DeviceFamily.Ft2Nrf;

    public string BuildVersion => info.BuildVersion;
    public string BuildTime => info.BuildTime;
    public int CpuId => info.CpuId;

    public DebugPacket DecodePacket(ReadOnlySpan<byte> packet, DateTime timeReceived, DebugPortListenerOptions options)
    {
        if (packet.Length < 6 || !messages.TryGetValue(BinaryPrimitives.ReadUInt16LittleEndian(packet[4..]), out var text))
        {
            return this.DecodeAsUnknownPacket(packet, timeReceived, options);
        }

        string[] arguments = packet.Length > 6 ? Encoding.UTF8.GetString(packet[6..]).Split('\0') : [];
        try
        {
            return new DebugPacket
            {
                DeviceUptimeMs = BinaryPrimitives.ReadUInt32LittleEndian(packet),
                TimeReceived = timeReceived,
                Message = string.Format(CultureInfo.InvariantCulture, text, arguments),
                IsValid = true,
            };
        }
        catch (FormatException)
        {
            return this.DecodeAsUnknownPacket(packet, timeReceived, options);
        }
    }
}
