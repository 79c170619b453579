/*
 * The table handed out when loading fails. Its build version and build time are empty, so IsValid
 * reports false, and every packet it decodes becomes a raw byte dump.
 */
using Configurator.Base.Device;

namespace MessageTableInternals;

using Communication.Debug;

internal class EmptyMessageTable : IMessageTable
{
    public bool IsEmpty => true;
    public DeviceFamily DeviceFamily => DeviceFamily.Ft2Nrf;

    public string BuildVersion => string.Empty;
    public string BuildTime => string.Empty;
    public int CpuId => 0;

    public DebugPacket DecodePacket(ReadOnlySpan<byte> packet, DateTime timeReceived, DebugPortListenerOptions options)
        => this.DecodeAsUnknownPacket(packet, timeReceived, options);

    public static readonly IMessageTable Instance = new EmptyMessageTable();
}
