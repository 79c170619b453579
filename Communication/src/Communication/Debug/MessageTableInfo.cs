namespace Communication.Debug;

/// <summary>
/// Identifies a message table by the firmware build it belongs to. A CPU id of 0 stands for any
/// CPU; <c>default</c> is not valid.
/// </summary>
public readonly record struct MessageTableInfo(string BuildVersion, string BuildTime, int CpuId)
{
    public bool IsValid => !string.IsNullOrEmpty(BuildVersion) && !string.IsNullOrEmpty(BuildTime);
}
