using System.Text;
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Base.Device;

namespace Communication.Tests;

public sealed class DebugPortListenerTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Builds a table file: "MTAB", the CPU id in 4 bytes, version and build time each ending in
    /// '\0', then each message as a 2-byte id and '\0'-ended text. BitConverter writes in machine
    /// order, so cpuId 2 is 02 00 00 00 on little-endian hosts.
    /// </summary>
    internal static byte[] Table(string version, string time, int cpuId, params (ushort Id, string Text)[] messages)
    {
        var bytes = new List<byte>("MTAB"u8.ToArray());
        bytes.AddRange(BitConverter.GetBytes(cpuId));
        bytes.AddRange(Encoding.UTF8.GetBytes($"{version}\0{time}\0"));
        foreach (var (id, text) in messages)
        {
            bytes.AddRange(BitConverter.GetBytes(id));
            bytes.AddRange(Encoding.UTF8.GetBytes(text + "\0"));
        }
        return [.. bytes];
    }

    /// <summary>
    /// Frames a packet (4-byte uptime, 2-byte id, argument bytes) as 0xA5 and a 2-byte length, low
    /// byte first. Frame(0, 0xFFFF) holds 6 packet bytes and starts A5 06 00.
    /// </summary>
    private static byte[] Frame(uint uptimeMs, ushort id, string arguments = "")
    {
        var packet = BitConverter.GetBytes(uptimeMs).Concat(BitConverter.GetBytes(id)).Concat(Encoding.UTF8.GetBytes(arguments)).ToArray();
        return [0xA5, (byte)packet.Length, (byte)(packet.Length >> 8), .. packet];
    }

    /// <summary>
    /// Answers only the message table folders feature; every other feature is default and every
    /// flag is off.
    /// </summary>
    private sealed class Features(string folders) : IDynamicFeaturesChecker
    {
        public T? GetFeature<T>(DynamicFeature feature) => feature == DynamicFeature.FtFirmwareMessageTablesFolders ? (T)(object)folders : default;
        public bool HasFeatureFlag(DynamicFeature feature) => false;
        public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily family, string firmwareVersion) => false;
    }

    /// <summary>
    /// Never has data to read, so bytes reach the listener only through ReceiveBytes; only the last
    /// write is kept.
    /// </summary>
    private sealed class RecordingLink : ILink
    {
        public byte[] Written { get; private set; } = [];
        public Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct) => Task.FromResult(false);
        public Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct) => Task.FromResult(0);
        public Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct)
        {
            Written = bytes.ToArray();
            return Task.FromResult(true);
        }
    }

    private (IDebugPortListener, List<DebugPacket>) CreateListener()
    {
        // The table sits one folder below the configured one, and a missing folder comes first in
        // the list, so the lookup must pass over it.
        Directory.CreateDirectory(Path.Combine(_folder, "fw"));
        File.WriteAllBytes(Path.Combine(_folder, "fw", "log_database.bin"), Table("1.2.3", "Jan 5 2024 10:00:00", 2, (7, "[M:TAPP TS: {0} POS: {1}")));
        var listener = DebugCommunicationFacade.CreateDebugPortListener(new MessageTableLocator(new Features($"/nonexistent;{_folder}")),
            new DebugPortListenerOptions());
        var packets = new List<DebugPacket>();
        listener.OnPacketReceived += (_, packet) => packets.Add(packet);
        return (listener, packets);
    }

    [Fact]
    public async Task LivePortBuildInfoReplySelectsTableThenPacketsDecode()
    {
        var (listener, packets) = CreateListener();
        var link = new RecordingLink();

        await listener.InitAfterConnectedToPortAsync(link, CancellationToken.None);
        // The leading 0x00 comes before the 0xA5 start byte and must be skipped. The 0xFFFF frame
        // carries the build info reply: version, time and CPU id "2", matching the table.
        listener.ReceiveBytes([0x00, .. Frame(0, 0xFFFF, "1.2.3\0Jan 5 2024 10:00:00\02")]);
        var frame = Frame(1500, 7, "2024-01-05 10:00:01\0x");
        // Until the table is resolved, the packet is an unknown one, shown as its byte dump.
        for (var i = 0; i < 200 && !packets.Any(p => p.DeviceUptimeMs == 1500); i++)
        {
            // Splitting after 4 bytes cuts into the uptime field, so the listener must join
            // partial reads.
            listener.ReceiveBytes(frame.AsSpan(0, 4));
            listener.ReceiveBytes(frame.AsSpan(4));
            await Task.Delay(10);
        }

        // After connecting, the listener wrote an empty 0xFFFF frame, the build info request.
        Assert.Equal(Frame(0, 0xFFFF), link.Written);
        // "2024-01-05 10:00:01" and "x" fill {0} and {1} of message 7.
        Assert.Equal((1500u, "[M:TAPP TS: 2024-01-05 10:00:01 POS: x", true), (packets[^1].DeviceUptimeMs, packets[^1].Message, packets[^1].IsValid));
    }

    [Fact]
    public async Task UnknownPacketIsDumped()
    {
        var (listener, packets) = CreateListener();
        // The time here is in another format than the table's "Jan 5 2024 10:00:00" and still
        // resolves. CPU id 0 matches the table written with 2, while 3 below does not.
        var info = new MessageTableInfo("1.2.3", "2024/01/05 10:00:00 GMT +00:00", 0);

        Assert.True(await listener.ResolveMessageTableAsync(info, CancellationToken.None));
        Assert.False(await listener.ResolveMessageTableAsync(info with { CpuId = 3 }, CancellationToken.None));
        listener.ReceiveBytes(Frame(1, 99, "AB"));

        // The dump shows the packet's bytes with unprintable ones as dots. Uptime 1 is 01 00 00
        // 00, giving "....". Id 99 is 63 00, giving "c.". Then come the arguments "AB".
        Assert.Equal(("....c.AB", true), (Assert.Single(packets).Message, packets[0].IsValid));
    }

    public void Dispose() => Directory.Delete(_folder, true);
}
