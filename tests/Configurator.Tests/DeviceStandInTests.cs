using System.Buffers.Binary;
using System.IO.Compression;
using System.Text.Json;
using System.Threading.Channels;
using Configurator.Device;
using Configurator.Device.Status;
using Jalterex.Firmware.Tests;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using static Configurator.Tests.StartSession;

namespace Configurator.Tests;

/// <summary>
/// The device jobs on the stand-in, through the start's commands as the program joins them.
/// </summary>
public class DeviceStandInTests
{
    [Fact]
    public async Task StatusAndItsEventShowTheValuesOfThePlatformRecords()
    {
        using var host = Host(NewFolder());

        // lines[1] is the status output; lines[0] belongs to connect.
        var lines = await RunAsync(host, "connect SIM1\nstatus\n");

        var device = host.Services.GetRequiredService<CurrentDevice>();
        // The published event must carry the same values as the command's output.
        var published = JsonSerializer.Serialize(new DeviceStatusInformation(device.CurrentStatuses, device.CurrentInfo), Publisher.JsonOptions);
        foreach (var json in new[] { lines[1], published })
        {
            Assert.Contains("\"storageStatuses\":[{\"storageType\":\"storageInternal\",\"storageState\":\"StoragePresent\",\"freeExtStorageB\":", json);
            Assert.Contains("\"gnssStatusInformation\":{\"moduleStatus\":\"gnssStatusOn\"", json);
            Assert.Contains("\"modemVersion\":\"1.0.0\",\"modemPowerState\":\"powerOn\",\"signalLevelStatus\":\"signalLevelNoSignal\"", json);
        }
        Assert.Contains("\"simSecurity\":{\"activeSimIndex\":\"sim1\"", lines[1]);
    }

    [Fact]
    public async Task StatusListsTheDallasSensorsOfTheSettings()
    {
        // Sensor ids are separated by ";" and the space after it is dropped. Layout comes before
        // status, and the expected ioIds, avlIds and names come from it.
        using var host = Host(NewFolder(), "--SimulatedDevice:DallasSensors=28FF641E0316045A; 28FF2A3B0416041C");

        var lines = await RunAsync(host, "connect SIM1\nlayout\nstatus\n");

        Assert.Equal("dallas sensors: [{\"ioId\":3020,\"avlId\":76,\"value\":\"28FF641E0316045A\",\"name\":\"Dallas Temperature ID 1\"}," +
                     "{\"ioId\":3030,\"avlId\":77,\"value\":\"28FF2A3B0416041C\",\"name\":\"Dallas Temperature ID 2\"}]", lines[6]);
    }

    [Fact]
    public async Task BleScanListsTheDevicesOfTheSettings()
    {
        // Each entry is MAC, name, RSSI and an optional label, which may contain spaces. An empty
        // setting gives no devices.
        using var two = Host(NewFolder(), "--SimulatedDevice:BleDevices=7C:D9:F4:00:11:22 EyeSensor -60 left door;7C:D9:F4:00:33:44 IBeacon -75");
        using var none = Host(NewFolder(), "--SimulatedDevice:BleDevices=");

        // The RSSI is printed with "dBm". A device without a label keeps the trailing space.
        Assert.Equal(["7C:D9:F4:00:11:22 EyeSensor -60 dBm left door", "7C:D9:F4:00:33:44 IBeacon -75 dBm "], (await RunAsync(two, "connect SIM1\nble-scan\n"))[1..3]);
        Assert.Equal("no device", (await RunAsync(none, "connect SIM1\nble-scan\n"))[1]);
    }

    [Fact]
    public async Task TheExceptionDumpIsDeletedRightAfterConnect()
    {
        using var host = Host(NewFolder());

        Assert.Equal("ok", (await RunAsync(host, "connect SIM1\nfiles delete exception\n"))[1]);
    }

    [Fact]
    public async Task LogFiltersSetWithSaveSurviveAReboot()
    {
        using var host = Host(NewFolder());

        // Filter 2 is set with save, and filter 3 without. The pin change reboots the device, and
        // after reconnect only the saved setting remains.
        var lines = await RunAsync(host, "connect SIM1\nlogfilters set 2=on save\nlogfilters set 3=off\nlayout\npins AIN1-DIN2-AIN2\nreconnect\nlogfilters get\n");

        Assert.Equal(["2:GNSS=on 3:MODEM=on", "2:GNSS=on 3:MODEM=off"], lines[1..3]);
        Assert.Equal(["ok", "ok 42 parameters", "2:GNSS=on 3:MODEM=on"], lines[6..9]);
    }

    [Fact]
    public async Task TheTerminalShowsTheDebugLogOfTheDeviceUntilDisconnect()
    {
        using var host = Host(NewFolder());
        var output = new StringWriter();
        var input = new TypedInput();
        var run = new Commands(host.Services, output).RunAsync(input);
        // Reads take the writer's lock because the commands write to it from another task.
        string Output() { lock (output) return output.ToString(); }

        input.Type("connect SIM1", "terminal SIM1-debug", "layout");
        await WaitFor(() => Output().Contains("ok layout"));
        // The log path is the rest of the "ok terminal" line.
        var log = Output().Split(Environment.NewLine).Single(line => line.StartsWith("ok terminal SIM1-debug, log "))["ok terminal SIM1-debug, log ".Length..];
        // The terminal decodes once it has found the device's message table, a moment after it starts.
        for (var mode = 1; mode < 20 && !File.ReadAllText(log).Contains("[M:CFG] 1 parameters set, 0 refused"); mode++)
        {
            // Alternates 1001 between 2 and 1 (mode % 2 + 1), so every write carries a changed
            // value. At most 19 tries, half a second apart.
            input.Type($"set 1001 {mode % 2 + 1}", "write");
            await Task.Delay(500);
        }

        Assert.Contains("[M:CFG] 1 parameters set, 0 refused", File.ReadAllText(log));
        input.Type("disconnect");
        await WaitFor(() => Output().EndsWith($"ok{Environment.NewLine}"));
        // The pause lets lines written after the disconnect reach the log before it is checked.
        await Task.Delay(1000);
        input.Type("quit");
        await run;

        Assert.DoesNotContain("App disconnected", File.ReadAllText(log));
    }

    /// <summary>
    /// Polls up to 200 times at 50 ms, about 10 s. The final assert fails the test on a timeout.
    /// </summary>
    internal static async Task WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition());
    }

    /// <summary>
    /// A GFH package as the minifier reads it (README "Minified firmware") that names its version in
    /// its file record; a partition whose CRC field is 1 is left out by the minifier.
    /// </summary>
    internal static byte[] Gfh(string version, params (ushort Kind, uint Crc, int Size)[] partitions)
    {
        // Partition i is filled with byte i + 1, so the partitions' contents differ.
        var bytes = TestImages.Gfh([.. partitions.Select((p, i) => (p.Kind, p.Crc, Enumerable.Repeat((byte)(i + 1), p.Size).ToArray()))]);
        // The version must be three dot-separated numbers that fit ushort. Major and minor are
        // cast to one byte each at offsets 36 and 37, and the patch is little-endian at 38. For
        // "1.2.0": 36=1, 37=2, 38..39=0.
        var parts = version.Split('.').Select(ushort.Parse).ToArray();
        (bytes[36], bytes[37]) = ((byte)parts[0], (byte)parts[1]);
        BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(38), parts[2]);
        return bytes;
    }

    /// <summary>
    /// Standard input typed while the commands run.
    /// </summary>
    private sealed class TypedInput : TextReader
    {
        /// <summary>
        /// The channel is unbounded, so Type never blocks. The writer is never completed, so
        /// ReadLineAsync never returns null and the run ends only on "quit".
        /// </summary>
        private readonly Channel<string> _lines = Channel.CreateUnbounded<string>();

        public void Type(params string[] lines) => Array.ForEach(lines, line => _lines.Writer.TryWrite(line));

        public override async Task<string?> ReadLineAsync() => await _lines.Reader.ReadAsync();
    }
}

public class FirmwareUpdateOnTheStandInTests
{
    [Fact]
    public async Task FirmwareUpdateRightAfterConnectSendsTheMinifiedImageAndTheDeviceRunsItsVersion()
    {
        var folder = NewFolder();
        using var host = Host(folder);
        // The second partition has CRC field 1, so the minifier leaves it out.
        var image = DeviceStandInTests.Gfh("1.2.0", (1, 0, 3000), (2, 1, 5000));
        await File.WriteAllBytesAsync(Path.Combine(folder, "fw.xim"), TestImages.Container(image, [], []));

        var lines = await RunAsync(host, $"connect SIM1\nupdate fw {folder}/fw.xim\nreconnect\ninfo\nfiles download /FwImage {folder}/received\n");

        Assert.DoesNotContain(lines, line => line.StartsWith("error"));
        Assert.Contains("\"firmwareVersion\":\"1.2.0\"", lines[^3]);
        // The 5000-byte partition left out by the minifier is not in the received image.
        Assert.Equal(996 + 3000, new FileInfo(Path.Combine(folder, "received")).Length);
    }
}

public class DtbAndBundleOnTheStandInTests
{
    [Fact]
    public async Task TheDeviceRunsTheDtbAndTheBundleItWasGiven()
    {
        var folder = NewFolder();
        using var host = Host(folder);
        await File.WriteAllBytesAsync(Path.Combine(folder, "dtb.e.xim"), TestImages.Container(DeviceStandInTests.Gfh("1.3.0", (1, 0, 100)), [], []));
        using (var zip = ZipFile.Open(Path.Combine(folder, "bundle.zip"), ZipArchiveMode.Create))
        {
            await using (var manifest = new StreamWriter(zip.CreateEntry("manifest.json").Open()))
                await manifest.WriteAsync("""
                    {"schema_version":"1","files":[
                    {"type":"mainFw","subType":"hostMcu","id":{"appId":"tapp","spec":1},"version":"1.4.0","ident":[{"id":"fw-ft3000"}],"filename":"fw.bin"},
                    {"type":"dtb","subType":"hostMcu","id":{"appId":"tapp","spec":1},"version":"1.5.0","ident":[{"id":"dtb-ft3000"}],"filename":"dtb.bin"}]}
                    """);
            // Each bundle entry is a GFH image whose version matches its manifest entry.
            foreach (var (name, version) in new[] { ("fw.bin", "1.4.0"), ("dtb.bin", "1.5.0") })
                await using (var entry = zip.CreateEntry(name).Open())
                    await entry.WriteAsync(DeviceStandInTests.Gfh(version, (1, 0, 100)));
        }

        var lines = await RunAsync(host, $"connect SIM1\nupdate dtb {folder}/dtb.e.xim\nreconnect\nupdate dfu\nbundle {folder}/bundle.zip apply\nreconnect\nupdate dfu\n");

        Assert.DoesNotContain(lines, line => line.StartsWith("error"));
        // After the DTB update and reconnect, the device reports the DTB at 1.3.0 and the firmware
        // still at 1.1.0.
        Assert.Equal(["ImageTypeMainFwHostMcu 1.1.0 fw-ft3000", "ImageTypeDtbhostMcu 1.3.0 dtb-ft3000"], lines.SkipWhile(line => line != "ok 42 parameters").Skip(1).Take(2));
        Assert.Equal(["1 TappMcu Binary fw.bin 1.1.0 -> 1.4.0 will update", "2 TappMcu DeviceTreeBlob dtb.bin 1.3.0 -> 1.5.0 will update"], lines.SkipWhile(line => !line.StartsWith("1 TappMcu")).Take(2));
        // After the bundle and another reconnect, both images run the bundle's versions. The last
        // line is excluded.
        Assert.Equal(["ImageTypeMainFwHostMcu 1.4.0 fw-ft3000", "ImageTypeDtbhostMcu 1.5.0 dtb-ft3000"], lines[^3..^1]);
    }
}
