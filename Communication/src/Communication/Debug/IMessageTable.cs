using Configurator.Base.Device;

namespace Communication.Debug;

/// <summary>
/// The message texts of one firmware build, by message id, used to decode its debug packets.
/// </summary>
public interface IMessageTable
{
    bool IsEmpty { get; }
    DeviceFamily DeviceFamily { get; }
    string BuildVersion { get; }
    string BuildTime { get; }
    int CpuId { get; }

    DebugPacket DecodePacket(ReadOnlySpan<byte> packet, DateTime timeReceived, DebugPortListenerOptions options);
}
