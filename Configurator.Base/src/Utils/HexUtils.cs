/*
 * Formats byte sequences for logs as hyphenated or bare uppercase hex, escaped ASCII, or
 * dot-masked dumps. The ReadOnlyMemory overloads forward to the IEnumerable ones, and command
 * tracing picks a format from the payload's first bytes.
 */
using System.Text;

namespace Configurator.Base.Utils;

public static class LogFormatHelpers
{
    public static string ToHexOrAsciiString(IEnumerable<byte> bytes)
    {
        // Any byte above 0x7F switches to hex: {0x41, 0x0A} gives A\n with a literal backslash,
        // while {0x41, 0x80} gives 41-80. Empty input passes All and yields an empty string.
        if (bytes.All(b => b <= 0x7F))
        {
            return ToAsciiDumpString(bytes);
        }
        return ToHexString(bytes);
    }

    public static string ToHexString(IEnumerable<byte> bytes)
    {
        return string.Join("-", bytes.Select(ToHexString));
    }

    public static string ToHexString(byte b)
    {
        // Always two uppercase digits, so 10 becomes 0A.
        return $"{b:X02}";
    }

    public static string ToBareHexString(IEnumerable<byte> bytes)
    {
        return string.Concat(bytes.Select(ToHexString));
    }

    public static string ToAsciiDumpString(IEnumerable<byte> bytes)
    {
        return string.Concat(bytes.Select(ToAsciiCharString));
    }

    public static string ToDumpString(IEnumerable<byte> bytes)
    {
        return string.Concat(bytes.Select(ToDumpChar));
    }

    public static string ToDumpString2Chars(IEnumerable<byte> bytes)
    {
        // Same masking as ToDumpString but space-separated, so {0x41, 0x42, 0x00} gives "A B .".
        return string.Join(" ", bytes.Select(ToDumpChar));
    }

    public static char ToDumpChar(byte b)
    {
        // Only printable ASCII 0x20 to 0x7E is shown; control bytes and anything above become '.'.
        if (0x20 > b || b > 0x7E) return '.';
        return (char) b;
    }

    public static string ToAsciiCharString(byte b)
    {
        if (b == 0x0A) return "\\n";
        if (b == 0x0D) return "\\r";
        if (b == 0x09) return "\\t";
        if (0x20 <= b && b <= 0x7E) return ((char) b).ToString();
        // Any other byte, such as 0x00 or 0x7F, becomes \x00 or \x7F.
        return $"\\x{b:X02}";
    }

    public static string CommandToTraceString(byte[] commandBytes)
    {
        return LogFormatHelpersMem.CommandToTraceString(commandBytes.AsMemory());
    }
}

public static class LogFormatHelpersMem
{
    // Same helperes but input is ReadOnlyMemory
    public static string ToHexOrAsciiString(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToHexOrAsciiString(bytes.ToEnumerable());
    }

    public static string ToHexString(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToHexString(bytes.ToEnumerable());
    }

    public static string ToBareHexString(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToBareHexString(bytes.ToEnumerable());
    }

    public static string ToAsciiDumpString(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToAsciiDumpString(bytes.ToEnumerable());
    }

    public static string ToDumpString(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToDumpString(bytes.ToEnumerable());
    }

    public static string ToDumpString2Chars(this ReadOnlyMemory<byte> bytes)
    {
        return LogFormatHelpers.ToDumpString2Chars(bytes.ToEnumerable());
    }

    public static string CommandToTraceString(this ReadOnlyMemory<byte> commandBytes)
    {
        // Payloads beginning with the ASCII bytes FMBX are always shown as hex, even when every
        // byte is ASCII.
        if (commandBytes.Span.StartsWith(FmbxHeader.Span))
        {
            return ToHexString(commandBytes);
        }
        return ToHexOrAsciiString(commandBytes);
    }

    private static readonly ReadOnlyMemory<byte> FmbxHeader = Encoding.ASCII.GetBytes("FMBX");
}
