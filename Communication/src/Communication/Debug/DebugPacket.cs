/*
 * Carries one debug message with its device uptime, local arrival time and a validity flag.
 */
using Configurator.Base.Utils;

namespace Communication.Debug;

public struct DebugPacket
{
    public UInt32 DeviceUptimeMs { get; set; }
    public DateTime TimeReceived { get; set; }
    public string Message { get; set; }
    public bool IsValid { get; set; }
}
