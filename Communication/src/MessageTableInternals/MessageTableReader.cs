using System.Buffers.Binary;
using System.Text;
using Microsoft.Extensions.Logging;

namespace MessageTableInternals;

using Communication.Debug;

/// <summary>
/// Reads a message-table file: the 4 ASCII bytes "MTAB", the CPU id as an int32 (little-endian),
/// the build version and the build time as NUL-terminated UTF-8 strings, then up to the end of
/// the file one entry per message: its id as a uint16 and its text as a NUL-terminated UTF-8
/// string.
/// </summary>
internal static class MessageTableReader
{
    /// <summary>
    /// The first 4 bytes of every table. The CPU id follows at byte 4, and the strings start at
    /// byte 8.
    /// </summary>
    private static ReadOnlySpan<byte> Magic => "MTAB"u8;

    /// <summary>
    /// On any failure the table is FtEmpty.
    /// </summary>
    public static bool TryLoadFromFile(string filePath, out IMessageTable table)
    {
        table = MessageTablesFacade.FtEmpty;
        return TryReadFile(filePath, out var bytes) && TryLoadFromBytes(bytes, out table);
    }

    /// <summary>
    /// A header with no entries gives an empty table. For a repeated id, the last text wins. One
    /// truncated entry fails the whole table.
    /// </summary>
    public static bool TryLoadFromBytes(ReadOnlySpan<byte> bytes, out IMessageTable table)
    {
        table = MessageTablesFacade.FtEmpty;
        if (!TryReadHeader(bytes, out var info, out var position))
        {
            return false;
        }

        var messages = new Dictionary<ushort, string>();
        while (position < bytes.Length)
        {
            // Each entry needs 2 id bytes and a NUL. For example, 3 bytes 01 00 00 give id 1 with
            // empty text.
            if (bytes.Length - position < 2 || !TryReadString(bytes, position + 2, out var text, out var next))
            {
                Loggers.MessagesParsingLogger.LogWarning("Message table entry at byte {Position} is cut short", position);
                return false;
            }

            // Little-endian: bytes 2A 00 give id 42.
            messages[BinaryPrimitives.ReadUInt16LittleEndian(bytes[position..])] = text;
            position = next;
        }

        table = new MessageTable(info, messages);
        return true;
    }

    /// <summary>
    /// The size is checked before reading, so an oversized file is never loaded. A missing file
    /// fails through IOException. Only the listed exception types are caught.
    /// </summary>
    public static bool TryReadFile(string filePath, out byte[] bytes)
    {
        bytes = [];
        try
        {
            if (new FileInfo(filePath).Length > MessageTablesFacade.MaxMessageTableFileSize)
            {
                Loggers.MessagesParsingLogger.LogWarning("Message table {FilePath} is too large", filePath);
                return false;
            }

            bytes = File.ReadAllBytes(filePath);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            Loggers.MessagesParsingLogger.LogWarning(e, "Cannot read message table {FilePath}", filePath);
            return false;
        }
    }

    /// <summary>
    /// On success, end is the first byte after the build-time NUL. A header that parses but is not
    /// IsValid returns false with info set and no warning.
    /// </summary>
    public static bool TryReadHeader(ReadOnlySpan<byte> bytes, out MessageTableInfo info, out int end)
    {
        info = default;
        end = 0;
        // The length check guarantees 4 bytes for the CPU id at 4, and that slicing at 8 is in
        // range.
        if (bytes.Length < 8 || !bytes.StartsWith(Magic)
            || !TryReadString(bytes, 8, out var buildVersion, out var position)
            || !TryReadString(bytes, position, out var buildTime, out end))
        {
            Loggers.MessagesParsingLogger.LogWarning("Not a message table");
            return false;
        }

        info = new MessageTableInfo(buildVersion, buildTime, BinaryPrimitives.ReadInt32LittleEndian(bytes[4..]));
        return info.IsValid;
    }

    /// <summary>
    /// Requires start &lt;= bytes.Length. On success, end is one past the NUL: "AB\0" read from 0
    /// gives "AB" and end 3. Without a NUL, text is empty and end is start.
    /// </summary>
    private static bool TryReadString(ReadOnlySpan<byte> bytes, int start, out string text, out int end)
    {
        var length = bytes[start..].IndexOf((byte)0);
        text = length < 0 ? "" : Encoding.UTF8.GetString(bytes.Slice(start, length));
        end = start + length + 1;
        return length >= 0;
    }
}
