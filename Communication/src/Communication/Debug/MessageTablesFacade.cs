/*
 * Loads message tables from a file or from bytes. When the reader reports failure, it returns the
 * shared empty table instead, so callers always receive a table object rather than a failure flag.
 */
using MessageTableInternals;

namespace Communication.Debug;

using System.Collections.Immutable;

public static class MessageTablesFacade
{
    /// <summary>
    /// Lookups ignore case under the invariant culture, so either name matches in any
    /// capitalisation.
    /// </summary>
    public static readonly IImmutableSet<string> SupportedFileNames =
        ImmutableHashSet.Create(
            StringComparer.InvariantCultureIgnoreCase,
            "cm4_log_str.bin",
            "log_database.bin");

    public static IMessageTable FtEmpty => EmptyMessageTable.Instance;
    public static readonly long MaxMessageTableFileSize = 1000000;

    public static IMessageTable LoadFromFile(string filePath)
        => MessageTableReader.TryLoadFromFile(filePath, out var table) ? table : FtEmpty;

    public static IMessageTable LoadFromBytes(ReadOnlySpan<byte> bytes)
        => MessageTableReader.TryLoadFromBytes(bytes, out var table) ? table : FtEmpty;

    /// <summary>
    /// cpuId defaults to 0 and is passed unchanged to the info reader.
    /// </summary>
    public static MessageTableInfo GetFileInformation(string messageTableFilePath, int cpuId = 0)
        => MessageTableInfoReader.GetFileInformation(messageTableFilePath, cpuId);
}
