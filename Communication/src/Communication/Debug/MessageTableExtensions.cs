/*
 * Extends message tables with helpers to summarise their identity and to check that version and
 * build time are both present. It also wraps undecodable bytes as a dump-string packet and parses
 * build-time strings. Parsing collapses whitespace and then tries a fixed list of formats in the
 * invariant culture. Failure yields DateTime.MinValue, which GetFormattedDateTime treats as the
 * signal to hand back the original text unchanged.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Configurator.Base.Utils;

namespace Communication.Debug;

public static class MessageTableExtensions
{
    public static MessageTableInfo GetInfo(this IMessageTable table)
        => new(table.BuildVersion, table.BuildTime, table.CpuId);

    public static bool IsValid(this IMessageTable table)
        => !string.IsNullOrEmpty(table.BuildVersion) && !string.IsNullOrEmpty(table.BuildTime);

    /// <summary>
    /// The packet is marked valid even though nothing was decoded. DeviceUptimeMs keeps its default
    /// of 0, and a null dump becomes an empty message.
    /// </summary>
    public static DebugPacket DecodeAsUnknownPacket(this IMessageTable table, ReadOnlySpan<byte> packet, DateTime timeReceived, DebugPortListenerOptions options)
    {
        ArgumentNullException.ThrowIfNull(table);

        return new DebugPacket
        {
            IsValid = true,
            TimeReceived = timeReceived,
            Message = ((ReadOnlyMemory<byte>)packet.ToArray()).ToDumpString() ?? "",
        };
    }

    public const string BuildTimeFormat = "yyyy/MM/dd HH:mm:ss 'GMT' zzz";
    private static readonly string[] BuildTimeFormats = ["yyyy/MM/dd HH:mm:ss 'GMT' zzz", "yyyy/MM/dd HH:mm:ss 'GMT' K", "yyyy/MM/dd HH:mm:ss", "MMM d yyyy HH:mm:ss", "MMM dd yyyy HH:mm:ss", "MMMM d yyyy HH:mm:ss", "MMMM dd yyyy HH:mm:ss", "ddd, d MMM yyyy HH:mm:ss", "ddd, dd MMM yyyy HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fffffffK"];

    public static DateTime ParseDateTime(string buildTime)
    {
        if (string.IsNullOrEmpty(buildTime))
        {
            return DateTime.MinValue;
        }

        // Runs of spaces or tabs become a single space, so a space-padded day field can still
        // match the single-space "MMM d yyyy HH:mm:ss" patterns.
        var normalized = WhitespaceRegex.Replace(buildTime, " ").Trim();

        return DateTime.TryParseExact(
            normalized,
            BuildTimeFormats,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal,
            out var parsed)
            ? parsed
            : DateTime.MinValue;
    }

    public static string GetFormattedDateTime(string buildTime)
    {
        var dt = ParseDateTime(buildTime);
        // The parsed value is labelled UTC, so every successfully parsed input is rewritten with a
        // +00:00 offset in BuildTimeFormat. Null, empty or unparseable input comes back exactly as
        // given.
        return dt > DateTime.MinValue ? new DateTimeOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc)).ToString(BuildTimeFormat, CultureInfo.InvariantCulture) : buildTime;
    }

    private static readonly Regex WhitespaceRegex = new(@"\s+", RegexOptions.Compiled);
}
