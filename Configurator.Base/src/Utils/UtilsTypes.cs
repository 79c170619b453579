using System.Runtime.InteropServices;
using Configurator.Base.Device;

namespace Configurator.Base.Utils;

public record FamilyName(DeviceFamily Family, string Name);

public static class LogFormatting
{
    /// <summary>
    /// ArraySegment throws if offset and count fall outside bytes.
    /// </summary>
    public static string FormatForLog(byte[] bytes, int offset, int count) =>
        LogFormatHelpers.ToHexOrAsciiString(new ArraySegment<byte>(bytes, offset, count));
}

public static class MemoryExtensions
{
    /// <summary>
    /// Enumerates the memory lazily, reading it as it goes.
    /// </summary>
    public static IEnumerable<T> ToEnumerable<T>(this ReadOnlyMemory<T> memory) => MemoryMarshal.ToEnumerable(memory);
}
