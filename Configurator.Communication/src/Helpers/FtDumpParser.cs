/*
 * Turns a binary device debug dump into time-stamped text lines. ParseAsync reads the version and
 * build time from the fixed header and has the listener resolve the matching message table. It
 * then feeds the bytes after the header to the listener, whose packet event appends one LogLine
 * per text line to ParsedLines. Lines whose text carries a world time are then marked as time
 * fixes, and world times are spread forwards and backwards from them by device uptime.
 * ParseAndSaveAsync writes the lines to a text file and stamps it with the earliest and latest
 * world times. ParsedLines is instance state cleared at each parse, so overlapping parses on one
 * instance would mix their lines.
 */
using System.Text;
using Communication.Base;
using Communication.Debug;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Helpers;

/// <summary>
/// Decodes a device debug dump into text log lines with device uptime and,
/// where it can be determined, world time.
/// </summary>
public sealed class FtDumpParser
{
    private static readonly ILogger Log = Configurator.Base.LoggingFacade.GetCurrentClassLogger();
    /// <summary>
    /// World times not later than this count as unknown, both for parsed values and for file time
    /// stamps.
    /// </summary>
    private static readonly DateTime MinLogDate = new(year: 2000, month: 1, day: 1, hour: 0, minute: 0, second: 0, kind: DateTimeKind.Local);
    private static readonly DebugPortListenerOptions ListenerOptions = new()
    {
        ShowBinaryPacketDumpIfCantDecode = false,
    };

    private readonly IDebugPortListener _packetsListener;
    /// <summary>
    /// When true, parsed times stay in UTC; when false, they are converted to local time.
    /// </summary>
    private readonly bool _useUtcTimes;

    public FtDumpParser(IMessageTableLocator messageTableLocator, bool useUtcTimes = false)
    {
        ArgumentNullException.ThrowIfNull(messageTableLocator);
        
        ParsedLines = [];
        _packetsListener = DebugCommunicationFacade.CreateDebugPortListener(
            messageTableLocator,
            ListenerOptions);
        _useUtcTimes = useUtcTimes;
    }

    /// <summary>
    /// Filled only by the packet handler while ParseAsync runs; its contents are replaced by each
    /// parse.
    /// </summary>
    public List<LogLine> ParsedLines { get; init; }

    /// <summary>
    /// Returns false on an invalid header, an unresolved message table or a dump that decodes to no
    /// lines; otherwise returns true with ParsedLines filled and time-corrected.
    /// </summary>
    public async Task<bool> ParseAsync(ReadOnlyMemory<byte> dumpBytes, CancellationToken ct)
    {
        // Each parse starts with no lines of an earlier one.
        ParsedLines.Clear();

        var messageTableInfo = TryGetMessageTableInfo(dumpBytes.Span, out var headerSize);
        if (!messageTableInfo.IsValid)
            return false;

        var resolved = await _packetsListener.ResolveMessageTableAsync(messageTableInfo, ct);
        if (!resolved)
        {
            Log.LogError("Could not find message table {messageTableInfo}", messageTableInfo);
            return false;
        }

        // The handler is attached only around ReceiveBytes and removed in finally, so a failed
        // parse cannot leave it attached and a later parse does not add every line twice.
        _packetsListener.OnPacketReceived += PacketsListenerOnPacketReceived;
        try
        {
            // Decoding starts after the header, whose length comes from the header's own size
            // field.
            _packetsListener.ReceiveBytes(dumpBytes[headerSize..].Span);
        }
        finally
        {
            _packetsListener.OnPacketReceived -= PacketsListenerOnPacketReceived;
        }

        if (ParsedLines.Count == 0)
            return false;

        // Order matters: AdjustWorldTimesByTimeFixes relies on the IsTimeFix and WorldTime values
        // set by the first call.
        ExtractAndApplyTimeFixes(ParsedLines);
        AdjustWorldTimesByTimeFixes(ParsedLines);
        return true;
    }

    public async Task<bool> ParseAndSaveAsync(
        ReadOnlyMemory<byte> dumpBytes,
        string pathToTextFile,
        CancellationToken ct)
    {
        if (!await ParseAsync(dumpBytes, ct))
        {
            Log.LogWarning(
                "Device dump ({dumpBytes.Length} bytes) not converted, file {pathToTextFile}.",
                dumpBytes.Length,
                pathToTextFile);
            return false;
        }

        try
        {
            var text = string.Join(Environment.NewLine, ParsedLines);
            await File.WriteAllTextAsync(pathToTextFile, text, ct);

            // Use world (server) time as birthtime:
            var birthTime = ParsedLines
                .Where(ln => ln is { HasWorldTime: true, WorldTime: var ts } && ts >= MinLogDate)
                .DefaultIfEmpty()
                .Min(ln => ln.WorldTime);
            // When no line qualifies, DefaultIfEmpty yields a default LogLine whose WorldTime is
            // DateTime.MinValue, so the file keeps its own creation time. A time exactly equal to
            // MinLogDate is skipped as well.
            if (birthTime > MinLogDate)
                File.SetCreationTime(pathToTextFile, birthTime);

            // The latest known world time becomes the last write time, with the same handling when
            // no line has a world time.
            var lastAccessTime = ParsedLines
                .Where(ln => ln is { HasWorldTime: true, WorldTime: var ts } && ts >= MinLogDate)
                .DefaultIfEmpty()
                .Max(ln => ln.WorldTime);
            if (lastAccessTime > MinLogDate)
                File.SetLastWriteTime(pathToTextFile, lastAccessTime);

            return true;
        }
        catch (Exception exc)
        {
            // Failures in writing or in setting the time stamps both return false, even though the
            // text may already have been written.
            Log.LogError(exc, "Converting device dump file bytes to {pathToTextFile}.", pathToTextFile);
            return false;
        }
    }

    /// <summary>
    /// All lines of one packet share the packet's uptime; only the first is flagged FirstLine,
    /// which decides whether ToString prints the time columns.
    /// </summary>
    private void PacketsListenerOnPacketReceived(IEventBasedProtocolHandler<DebugPacket> sender, DebugPacket packet)
    {
        using var reader = new StringReader(packet.Message);
        string? line;
        var firstLine = true;
        while ((line = reader.ReadLine()) is not null)
        {
            ParsedLines.Add(
                new LogLine
                {
                    DeviceUptimeMs = packet.DeviceUptimeMs,
                    Line = line,
                    FirstLine = firstLine,
                });
            firstLine = false;
        }
    }

    /// <summary>
    /// Lines whose text yields no world time are left untouched; any line that does yield one
    /// becomes a time fix.
    /// </summary>
    internal void ExtractAndApplyTimeFixes(List<LogLine> logLines)
    {
        for (var idx = 0; idx < logLines.Count; idx++)
        {
            var logLine = logLines[idx];
            var linesWorldTime = GetWorldTimeFromLogMessage(logLine.Line);
            if (linesWorldTime != DateTime.MinValue)
            {
                // LogLine is a struct, so the indexer returns a copy and the modified copy must be
                // written back into the list.
                logLines[idx] = logLine with
                {
                    WorldTime = linesWorldTime,
                    IsTimeFix = true,
                };
            }
        }
    }

    /// <summary>
    /// Extracts world time from `[M:TAPP` (value between `TS:` and `POS:`),
    /// `[M:BRIRENEX_STP` and `[M:TETRA` messages.
    /// </summary>
    internal DateTime GetWorldTimeFromLogMessage(string line)
    {
        // DateTime.MinValue is the "no world time" result throughout, matching HasWorldTime.
        if (string.IsNullOrEmpty(line))
            return DateTime.MinValue;

        if (!line.StartsWith("[M:", StringComparison.OrdinalIgnoreCase))
            return DateTime.MinValue;

        if (line.StartsWith("[M:TAPP", StringComparison.OrdinalIgnoreCase))
            return GetWorldTimeFromTappMessage(line);

        if (line.StartsWith("[M:BRIRENEX_STP", StringComparison.OrdinalIgnoreCase))
            return GetWorldTimeFromBrirenexStpMessage(line);

        if (line.StartsWith("[M:TETRA", StringComparison.OrdinalIgnoreCase))
            return GetWorldTimeFromTetraMessage(line);

        return DateTime.MinValue;
    }

    private DateTime GetWorldTimeFromTappMessage(string line)
    {
        // The text between "TS:" and "POS:" is trimmed and parsed with the invariant culture; a
        // missing "POS:" gives -1, which is less than tsIdx, so no time is returned.
        var tsIdx = line.IndexOf("TS:");
        if (tsIdx < 0)
            return DateTime.MinValue;

        var posIdx = line.IndexOf("POS:");
        if (posIdx < tsIdx)
            return DateTime.MinValue;

        if (DateTime.TryParse(
                line.Substring(tsIdx + 3, posIdx - tsIdx - 3).Trim(),
                System.Globalization.CultureInfo.InvariantCulture,
                out var wTime) &&
            wTime > MinLogDate)
        {
            // ToLocalTime treats an Unspecified kind as UTC, so a time without zone information is
            // read as UTC before conversion.
            return _useUtcTimes ? wTime : wTime.ToLocalTime();
        }

        return DateTime.MinValue;
    }

    private DateTime GetWorldTimeFromBrirenexStpMessage(string line)
    {
        var wTimeIdx = line.IndexOf("current_ts: |", StringComparison.OrdinalIgnoreCase);
        // 13 is the length of "current_ts: |", so parsing starts right after the bar.
        return wTimeIdx > 0 ? GetFromUnixEpochTime(line, wTimeIdx + 13) : DateTime.MinValue;
    }

    private DateTime GetWorldTimeFromTetraMessage(string line)
    {
        if (line.Contains("PINGER REQ imei:", StringComparison.OrdinalIgnoreCase))
        {
            var wTimeIdx = line.IndexOf("time:", StringComparison.OrdinalIgnoreCase);
            // 5 is the length of "time:"; the digits after it are read as Unix seconds.
            return wTimeIdx > 0 ? GetFromUnixEpochTime(line, wTimeIdx + 5) : DateTime.MinValue;
        }

        return DateTime.MinValue;
    }

    private DateTime GetFromUnixEpochTime(string line, int pos)
    {
        var chars = line.ToCharArray();
        var endPos = pos - 1;
        // endPos ends on the last consecutive ASCII digit; with no digit at pos (or the line ending
        // there) the slice is empty and fails TryParse. E.g. "time:1700000000 x" reads "1700000000".
        for (var idx = pos; idx < chars.Length && char.IsAsciiDigit(chars[idx]); idx++)
            endPos = idx;
        var str = new string(chars[pos..(endPos + 1)]);
        if (long.TryParse(str, out var unixEpoch))
        {
            // Results not later than MinLogDate are rejected, so an epoch of 0 yields no world
            // time.
            var dt = _useUtcTimes
                ? DateTimeOffset.FromUnixTimeSeconds(unixEpoch).UtcDateTime
                : DateTimeOffset.FromUnixTimeSeconds(unixEpoch).LocalDateTime;
            if (dt > MinLogDate)
                return dt;
        }

        return DateTime.MinValue;
    }

    /// <summary>
    /// Header layout: a little-endian 16-bit header size at bytes 6–7, then NUL-padded UTF-8 SDK
    /// version and build time fields of 48 bytes each at 64 and 112, giving a 160-byte minimum. Any
    /// failure returns default, which callers treat as invalid.
    /// </summary>
    private static MessageTableInfo TryGetMessageTableInfo(
        ReadOnlySpan<byte> dumpBytes,
        out int headerSize)
    {
        const int headerSizeFieldOffset = 6;
        const int headerSizeFieldLength = 2;
        const int sdkVersionOffset = 64;
        const int sdkVersionLength = 48;
        const int firmwareBuildTimeLength = 48;
        // The header size field and the version and build time fields must all be present to read.
        const int minDumpLength = sdkVersionOffset + sdkVersionLength + firmwareBuildTimeLength;

        headerSize = 0;

        if (dumpBytes.Length < minDumpLength)
        {
            Log.LogError($"Dump length too short: {dumpBytes.Length} bytes, expected min {minDumpLength}.");
            return default;
        }

        headerSize = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(
            dumpBytes.Slice(headerSizeFieldOffset, headerSizeFieldLength));

        // A dump exactly as long as the header passes, but it leaves no bytes to decode and so
        // ends with no lines.
        if (dumpBytes.Length < headerSize)
        {
            Log.LogError(
                "Dump length too short: {DumpLengthBytes} bytes, expected min {HeaderSizeBytes}",
                dumpBytes.Length,
                headerSize);
            return default;
        }

        var pos = sdkVersionOffset;
        var endPos = pos + sdkVersionLength;
        var sdkVersionSpan = dumpBytes[pos..endPos];
        pos = endPos;
        endPos = endPos + firmwareBuildTimeLength;
        var buildTimeSpan = dumpBytes[pos..endPos];

        // Trailing NUL padding is trimmed, so a field made only of NULs becomes empty and the
        // header is rejected.
        var sdkVersion = Encoding.UTF8.GetString(sdkVersionSpan).TrimEnd('\0');
        var buildTime = Encoding.UTF8.GetString(buildTimeSpan).TrimEnd('\0');
        if (!string.IsNullOrEmpty(sdkVersion) && !string.IsNullOrEmpty(buildTime))
        {
            return new MessageTableInfo(sdkVersion, buildTime, 0);
        }

        Log.LogError(
            "Parsing result invalid: sdkVersion: `{SdkVersion}`, buildTime: `{BuildTime}`",
            sdkVersion,
            buildTime);
        return default;
    }

    /// <summary>
    /// Lines marked as time fix (`*`) carry a known world time; world times of the
    /// following lines are derived from it by device uptime, and lines before it
    /// without world time are adjusted back while uptime keeps ascending.
    /// </summary>
    internal static void AdjustWorldTimesByTimeFixes(List<LogLine> logLines)
    {
        // lastFixTime equal to DateTime.MinValue means no fix is active, so lines after it keep
        // their own WorldTime.
        var lastFixTime = DateTime.MinValue;
        var lastFixTimeInUptime = 0U;
        var lastMessageUptime = 0U;
        for (var idx = 0; idx < logLines.Count; idx++)
        {
            var linesDeviceUptime = logLines[idx].DeviceUptimeMs;
            // Uptime lower than on the previous line cancels the active fix. Lines after the drop
            // get no derived time until the next fix, and a fix on that line does not walk back.
            var uptimeMovedBackIn = lastMessageUptime > linesDeviceUptime;
            if (uptimeMovedBackIn)
                lastFixTime = DateTime.MinValue;
            if (logLines[idx].IsTimeFix)
            {
                lastFixTime = logLines[idx].WorldTime;
                lastFixTimeInUptime = linesDeviceUptime;

                if (!uptimeMovedBackIn && idx > 0)
                {
                    AdjustWorldTimesBack(logLines, idx);
                }
            }
            else if (lastFixTime != DateTime.MinValue && !uptimeMovedBackIn)
            {
                // Adjust subsequent log lines world times by fix world time:
                var msAfterLastFixTime = (int)(linesDeviceUptime - lastFixTimeInUptime);
                // Example: a fix of 12:00:00 at uptime 5000 ms gives a later line at 7500 ms the
                // world time 12:00:02.500.
                if (msAfterLastFixTime >= 0)
                {
                    var fixedWorldTime = lastFixTime.Add(TimeSpan.FromMilliseconds(msAfterLastFixTime));
                    logLines[idx] = logLines[idx] with
                    {
                        WorldTime = fixedWorldTime,
                    };
                }
            }

            lastMessageUptime = linesDeviceUptime;
        }
    }

    /// <summary>
    /// Walks backwards from a fix and stops at a line that already has a world time (an earlier fix
    /// or a line filled forwards) or at the start of the list.
    /// </summary>
    private static void AdjustWorldTimesBack(List<LogLine> logLines, int idx)
    {
        // Callers must pass the index of a time-fix line.
        if (!logLines[idx].IsTimeFix)
            throw new InvalidOperationException("Shall be time fix");

        if (idx == 0)
            return;

        var fixedWorldTime = logLines[idx].WorldTime;
        var lastUptime = (int)logLines[idx].DeviceUptimeMs;
        for (var backIdx = idx - 1; backIdx >= 0; backIdx--)
        {
            if (logLines[backIdx].HasWorldTime)
                break; // World time is known, stop ajusting the world time

            // Steps are measured from the neighbouring later line and add up, so a drop in uptime
            // going backwards ends the walk. E.g. fix 12:00:10 at uptime 20000, a line at 18000 gets
            // 12:00:08 and one before it at 15000 gets 12:00:05.
            var msBeforeLastFixTime = lastUptime - (int)logLines[backIdx].DeviceUptimeMs;
            if (msBeforeLastFixTime < 0)
                break; // Uptime not ascending, stop adjusting
            
            var fixedWorldTimeBack = fixedWorldTime.Subtract(TimeSpan.FromMilliseconds(msBeforeLastFixTime));
            logLines[backIdx] = logLines[backIdx] with
            {
                WorldTime = fixedWorldTimeBack,
            };

            fixedWorldTime = fixedWorldTimeBack;
            lastUptime = (int)logLines[backIdx].DeviceUptimeMs;
        }
    }

    /// <summary>
    /// A single output line: its device uptime, an optional world time, a fix marker and the text
    /// of one line of a packet.
    /// </summary>
    public struct LogLine
    {
        /// <summary>
        /// Device uptime, 4 bytes [ms].
        /// </summary>
        public uint DeviceUptimeMs { get; set; }

        /// <summary>
        /// World Time according to device time sync mechanism for this DebugPacket
        /// </summary>
        public DateTime WorldTime { get; set; }
        /// <summary>
        /// Set only when this line's own text supplied the world time; ToString shows it as '*'
        /// instead of '|'.
        /// </summary>
        public bool IsTimeFix { get; set; }

        public readonly bool HasWorldTime
            => WorldTime != DateTime.MinValue;
        public string Line { get; set; }
        public bool FirstLine { get; set; }

        public override readonly string ToString()
        {
            if (!FirstLine)
            {
                // Continuation lines of a packet print a blank prefix and a bar instead of the
                // time columns.
                return "                                     | " + Line;
            }

            const string uninitializedTime = "    No Time Sync   ";
            var wTimeStr = HasWorldTime ? WorldTime.ToString("yyyy-MM-dd HH:mm:ss") : uninitializedTime;
            // The day count is printed in front, so 90061001 ms prints as "1.01:01:01.001".
            var uptimeStr = TimeSpan
                .FromMilliseconds(DeviceUptimeMs)
                .ToString(@"d\.hh\:mm\:ss\.fff");
            var timeFixIndicator = IsTimeFix ? '*' :'|';
            return $"{wTimeStr} {timeFixIndicator} {uptimeStr} | {Line}";
        }
    }
}
