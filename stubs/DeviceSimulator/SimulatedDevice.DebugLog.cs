// Stand-in for a real device: its own debug log. The simulated device records what happens to it
// (starts, the app's connects, configuration and pin changes, received files, reboots) as debug
// packets with the ids of its own message table, and keeps them as a log dump file; at each start and
// reboot it keeps the log so far as its exception dump. Both files begin with the dump header the
// app's dump decoder reads. Its debug port (SimulatedDebugLink) streams the packets as they come.
using System.Buffers.Binary;
using System.Text;
using Jalterex.Brirenex.ProtoMessages;

namespace DeviceSimulator;

public sealed partial class SimulatedDevice
{
    public const string LogDumpPath = "/log/debug.bin";
    public const string ExceptionDumpPath = "/log/exception.bin";
    private const int DumpHeaderSize = 160;

    /// <summary>The device's message table: the text of each message id, {0}, {1}, ... for its arguments.</summary>
    public static readonly IReadOnlyDictionary<ushort, string> Messages = new Dictionary<ushort, string>
    {
        [1] = "[M:SYS] Started: {0} firmware {1}, IMEI {2}",
        [2] = "[M:SYS] Rebooting",
        [3] = "[M:BRIRENEX_STP] App connected, current_ts: |{0}",
        [4] = "[M:BRIRENEX_STP] App disconnected",
        [5] = "[M:CFG] {0} parameters set, {1} refused",
        [6] = "[M:CFG] Configuration saved",
        [7] = "[M:CFG] Configuration reset to defaults",
        [8] = "[M:SDP] Pin configuration {0}",
        [9] = "[M:FS] File {0} received, {1} bytes",
        [10] = "[M:CERT] {0} certificate parts installed",
    };

    private const ushort BuildInfoId = 0xFFFF;

    private readonly List<byte> _debugLog = [];
    private string? _messageTableFolder;

    /// <summary>
    /// Writes the message table (README "Message-table files", any CPU) of this device's build as
    /// &lt;folder&gt;/&lt;build version&gt;/log_database.bin and gives its path; a firmware update
    /// writes the new build's table there too.
    /// </summary>
    public string WriteMessageTable(string folder)
    {
        static byte[] Text(string text) => [.. Encoding.UTF8.GetBytes(text), 0];
        _messageTableFolder = folder;
        List<byte> table = [.. "MTAB"u8, 0, 0, 0, 0, .. Text(_firmwareVersion), .. Text(_options.BuildTime)];
        foreach (var (id, text) in Messages)
            table.AddRange([(byte)id, (byte)(id >> 8), .. Text(text)]);

        var path = Path.Combine(folder, _firmwareVersion, "log_database.bin");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, [.. table]);
        return path;
    }

    internal int DebugLogLength
    {
        get { lock (_gate) return _debugLog.Count; }
    }

    /// <summary>
    /// Copies up to <paramref name="count"/> bytes of the debug log from <paramref name="position"/>
    /// on and moves the position past them.
    /// </summary>
    internal int ReadDebugLog(ref int position, byte[] buffer, int offset, int count)
    {
        lock (_gate)
        {
            var read = Math.Min(count, _debugLog.Count - position);
            _debugLog.CopyTo(position, buffer, offset, read);
            position += read;
            return read;
        }
    }

    /// <summary>
    /// The answer to the build-info request: the build version, build time and CPU id (0, any).
    /// </summary>
    internal byte[] BuildInfo()
    {
        lock (_gate) return Frame(BuildInfoId, _firmwareVersion, _options.BuildTime, 0);
    }

    /// <summary>
    /// Adds a debug packet (README "Debug packets") at the current uptime to the log dump.
    /// </summary>
    private void Log(ushort id, params object[] arguments)
    {
        _debugLog.AddRange(Frame(id, arguments));
        _files[LogDumpPath] = (FileType.LogFiles, Dump());
    }

    private byte[] Frame(ushort id, params object[] arguments)
    {
        var text = Encoding.UTF8.GetBytes(string.Join('\0', arguments));
        var packet = new byte[6 + text.Length];
        BinaryPrimitives.WriteUInt32LittleEndian(packet, (uint)_uptime.ElapsedMilliseconds);
        BinaryPrimitives.WriteUInt16LittleEndian(packet.AsSpan(4), id);
        text.CopyTo(packet, 6);
        return [0xA5, (byte)packet.Length, (byte)(packet.Length >> 8), .. packet];
    }

    private void LogStart() => Log(1, _options.HwVersion, _firmwareVersion, _options.Imei);

    /// <summary>
    /// Keeps the log so far as the exception dump, as the device does at its first start and at each reboot.
    /// </summary>
    private void KeepExceptionDump() => _files[ExceptionDumpPath] = (FileType.Exception, Dump());

    /// <summary>
    /// The dump: a 160-byte header ("DUMP", the header size as a uint16 at byte 6, the build version
    /// at byte 64 and the build time at byte 112, NUL-padded UTF-8 of 48 bytes each), then the packets.
    /// </summary>
    private byte[] Dump()
    {
        var dump = new byte[DumpHeaderSize + _debugLog.Count];
        "DUMP"u8.CopyTo(dump);
        BinaryPrimitives.WriteUInt16LittleEndian(dump.AsSpan(6), DumpHeaderSize);
        Encoding.UTF8.GetBytes(_firmwareVersion, dump.AsSpan(64, 48));
        Encoding.UTF8.GetBytes(_options.BuildTime, dump.AsSpan(112, 48));
        _debugLog.CopyTo(dump, DumpHeaderSize);
        return dump;
    }
}
