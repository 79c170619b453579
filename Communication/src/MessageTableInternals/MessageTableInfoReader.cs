namespace MessageTableInternals;

using Communication.Debug;

internal static class MessageTableInfoReader
{
    /// <summary>
    /// Reads only the header. A <paramref name="cpuId"/> other than 0 accepts only that CPU's
    /// table; an unreadable file or another CPU's table gives <c>default</c>, which is not valid.
    /// </summary>
    public static MessageTableInfo GetFileInformation(string messageTableFilePath, int cpuId)
        => MessageTableReader.TryReadFile(messageTableFilePath, out var bytes)
           && MessageTableReader.TryReadHeader(bytes, out var info, out _)
           && (cpuId == 0 || info.CpuId == cpuId)
            ? info
            : default;
}
