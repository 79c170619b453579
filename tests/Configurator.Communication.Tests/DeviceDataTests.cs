/*
 * Drives the connection and command services against the simulated device end to end: each test
 * opens a Rig, connects, runs calls through its Commands, Service or Executor, and checks both the
 * returned results and the state the device keeps between calls. One test needs no device and
 * calls the dump parser's time helpers directly. The dump tests also build a MessageTableLocator
 * from an in-memory configuration, pointing it either at no folder or at a folder the simulated
 * device writes its message table into.
 */
using Communication.Debug;
using Configurator.Base;
using Configurator.Communication.Brirenex.Files;
using Configurator.Communication.Dialogs.Files;
using Configurator.Communication.Helpers;
using Configurator.Communication.Models;
using Configurator.Device.Enums;
using Configurator.Device.Status;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Jalterex.Brirenex.ProtoMessages;
using Microsoft.Extensions.Configuration;

namespace Configurator.Communication.Tests;

/// <summary>
/// Passwords, SIMs, status, BLE, files and log filters on the device stand-in.
/// </summary>
public class DeviceDataTests
{
    /// <summary>
    /// Passed to every call; no test here cancels anything.
    /// </summary>
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task PasswordIsSetThenAskedOnConnectAndAWrongOneUsesAnAttempt()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        Assert.True((await rig.Commands.SetDevicePassword("abc12", ConfigurationKeyType.Primary, None)).IsSuccess);
        // Disconnecting is needed so that the next connect has to deal with the password just set.
        await rig.Service.DisconnectAsync(None);

        // With a password set, a plain connect is refused and a wrong password throws; the
        // security info read afterwards shows what that wrong entry cost.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => rig.Service.ConnectAsync(Rig.Port, Base.Communication.ConnectionType.COMPort, None));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => rig.Service.EnterPasswordAsync("wrong1", None));
        var security = await rig.Service.GetSecurityInfoAsync(Rig.Port, None);
        var entered = await rig.Service.EnterPasswordAsync("abc12", None);

        // Four attempts is the count left after the one wrong entry above.
        Assert.Equal((true, 4), (security.Value.RequiresPassword, security.Value.PasswordAttemptsLeft));
        Assert.True(entered.Value.KeywordInfo.IsAuthorized);
        // Once authorized, reading the configuration succeeds, and the keyword check accepts only
        // the password that was set.
        Assert.True((await rig.Executor.Configuration.ReadConfigurationAsyncCommand(None)).IsSuccess);
        Assert.True((await rig.Executor.Security.CheckKeyword(ConfigurationKeyType.Primary, "abc12", None)).IsSuccess);
        Assert.True((await rig.Executor.Security.CheckKeyword(ConfigurationKeyType.Primary, "abc99", None)).IsFailure);
    }

    [Fact]
    public async Task SimPinProtectionIsRefusedWithAWrongPinAndEnabledWithTheRightOne()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        rig.Current.Layout = new Layout();

        // Only 0000 is accepted as the PIN of SIM 0; the refused 1111 leaves protection off until
        // the second call enables it, which the status read afterwards shows.
        var wrong = await rig.Commands.ExecuteSimPinOperationAsync(0, SimPinOperationCode.EnablePinProtection, "1111", null, None);
        var right = await rig.Commands.ExecuteSimPinOperationAsync(0, SimPinOperationCode.EnablePinProtection, "0000", null, None);
        var sims = await rig.Executor.Status.GetSimSecurityStatusAsync(None);

        Assert.False(wrong.Value.Success);
        Assert.True(right.Value.Success);
        Assert.True(((FtSimSecurityStatus)sims.Value).SimStatuses[0].PinEnabled);
    }

    [Fact]
    public async Task StatusPollingPublishesTheDeviceStatus()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        // Polling starts, the test waits for the first UpdateStatusInfoAsync publication, whose
        // first argument is the status info, and stops polling before checking both the published
        // info and the status stored in Current.
        rig.Status.StartUpdating();
        var published = (DeviceStatusInformation)(await rig.Events.WaitFor(nameof(Messaging.IAsynchronousMessagePublisher.UpdateStatusInfoAsync)))[0]!;
        rig.Status.StopUpdating();

        var status = Assert.IsType<FtDeviceStatus>(rig.Current.CurrentStatuses);
        Assert.Equal("1.0.0", status.ModemInformation!.Version);
        Assert.True(status.SwFeatures!.FileSystemFeatures!.ExceptionDumpSupported);
        // The stand-in reports no constellation mask, so every system, IRNSS too, counts as enabled.
        Assert.Equal(0, Assert.IsType<FtGnssStatus>(status.GnssStatusInformation).IrnssInUseCount);
        Assert.Equal(Rig.Imei, published.DeviceInfo!.Imei);
    }

    [Fact]
    public async Task BleScanListsTheDevicesAround()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        // The simulated scan returns exactly one device; Assert.Single fails on zero or several.
        var device = Assert.Single((await rig.Executor.Bluetooth.ScanBleDevices(None)).Value);

        Assert.Equal(("01:02:03:04:05:06", BleDeviceType.EyeSensor, -60, "tag"),
            (device.MacAddress.ToString(), device.DeviceType, device.SignalStrength, device.BluetoothName));
    }

    [Fact]
    public async Task FilesAreUploadedListedDownloadedAndDumped()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        // 20000 bytes of the repeating pattern 0 to 255, so a dropped, repeated or reordered chunk
        // changes the content and fails the comparison after download.
        var content = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
        // Stores the device's internal status in the session before any file command runs.
        rig.Current.CurrentStatuses = (await rig.Executor.Status.GetInternalStatusAsync(None)).Value;

        var uploaded = await rig.Commands.UploadFileAsync("/data/file.bin", new MemoryStream(content), None);
        var info = await rig.Commands.GetFileInfo("/data/file.bin", None);
        var downloaded = await rig.Commands.DownloadFileAsync("/data/file.bin", None);
        // The exception dump is saved as exception.bin under rig.SavedFiles, and its first four
        // bytes must be DUMP; the progress callback does nothing.
        var dumped = await rig.Executor.Files.CaptureExceptionDump("exception.bin", (_, _) => Task.CompletedTask, None);

        Assert.True(uploaded.IsSuccess, uploaded.Error);
        Assert.Equal("file.bin", info.Value!.FileName);
        Assert.Equal(content, downloaded.Value);
        Assert.True(dumped.IsSuccess, dumped.Error);
        Assert.Equal("DUMP"u8.ToArray(), File.ReadAllBytes(Path.Combine(rig.SavedFiles, "exception.bin"))[..4]);
        // After DeleteFile the exception file can no longer be downloaded, so the failure shows
        // the delete took effect.
        Assert.True((await rig.Commands.DeleteFile(FileType.Exception, None)).IsSuccess);
        Assert.True((await rig.Commands.DownloadFileAsync(FileType.Exception, None)).IsFailure);
    }

    [Fact]
    public async Task DumpIsDecodedWithTheMessageTableOfTheDevicesBuild()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        var folder = Directory.CreateTempSubdirectory().FullName;

        // CaptureDump writes the decoded lines to debug.txt and the raw dump to debug.bin in the
        // given folder; both files are read below.
        var dumped = await rig.Executor.Files.CaptureDump(folder, null, null, None);

        Assert.True(dumped.IsSuccess, dumped.Error);
        var log = File.ReadAllLines(Path.Combine(folder, "debug.txt"));
        Assert.EndsWith("| [M:SYS] Started: FT3000AA firmware 1.1.0, IMEI 350000000000001", log[0]);
        Assert.Contains(" * ", log[1]);
        // With no tables folder configured the locator has no table to find, and ParseAsync
        // returns false for the same raw dump.
        var noTables = new MessageTableLocator(new Features(new ConfigurationBuilder().Build()));
        Assert.False(await new FtDumpParser(noTables).ParseAsync(File.ReadAllBytes(Path.Combine(folder, "debug.bin")), None));

        // The same parser used again gives only the second dump's lines; a dump cut short in its
        // header is refused.
        var tables = Directory.CreateTempSubdirectory().FullName;
        // The device writes its build's table into the folder the second locator reads through
        // Features:FtFirmwareMessageTablesFolders.
        rig.Device.WriteMessageTable(tables);
        var parser = new FtDumpParser(new MessageTableLocator(new Features(new ConfigurationBuilder()
            .AddInMemoryCollection([new("Features:FtFirmwareMessageTablesFolders", tables)]).Build())));
        var dump = File.ReadAllBytes(Path.Combine(folder, "debug.bin"));
        Assert.True(await parser.ParseAsync(dump, None));
        Assert.True(await parser.ParseAsync(dump, None));
        // After two parses of the same dump the parser holds as many lines as debug.txt, not twice
        // as many.
        Assert.Equal(log.Length, parser.ParsedLines.Count);
        Assert.False(await parser.ParseAsync(new byte[20], None));
    }

    [Fact]
    public void DumpLinesBeforeATimeFixAreTimedBackFromItAndAMarkerWithoutDigitsGivesNoTime()
    {
        var fix = new DateTime(2026, 1, 1, 12, 0, 10);
        List<FtDumpParser.LogLine> lines =
        [
            new() { DeviceUptimeMs = 15000, Line = "a" },
            new() { DeviceUptimeMs = 18000, Line = "b" },
            new() { DeviceUptimeMs = 20000, Line = "c", WorldTime = fix, IsTimeFix = true },
        ];

        // The fix is at uptime 20000 ms and world time 12:00:10; line a at 15000 ms lies 5 s
        // before it and gets 12:00:05, line b at 18000 ms lies 2 s before and gets 12:00:08.
        FtDumpParser.AdjustWorldTimesByTimeFixes(lines);

        Assert.Equal([fix.AddSeconds(-5), fix.AddSeconds(-2), fix], lines.Select(line => line.WorldTime));
        var parser = new FtDumpParser(new MessageTableLocator(new Features(new ConfigurationBuilder().Build())));
        // A message with the time: marker but no digits after it yields DateTime.MinValue.
        Assert.Equal(DateTime.MinValue, parser.GetWorldTimeFromLogMessage("[M:TETRA] PINGER REQ imei: 1 time:"));
    }

    [Fact]
    public async Task UploadWithAWrongCrcIsRefusedByTheDevice()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        byte[] content = [1, 2, 3, 4];

        // XOR with 1 flips the lowest bit, so the declared CRC16 cannot equal the real one; the
        // negotiation itself still succeeds and the refusal comes with the upload.
        var negotiation = new UploadNegotiationDialog(FileType.ByPath, content.Length, Communication.Crc16.ComputeChecksum(content) ^ 1u, "/data/x.bin");
        Assert.True((await rig.Executor.ProcessDialog(negotiation, None)).IsSuccess);
        var upload = await rig.Executor.ProcessDialog(new BrirenexFileUploadDialog(negotiation.TransferParameters, content, null), None);

        Assert.Contains(nameof(FileStatus.StatusCrcMismatch), upload.Error);
        // The refused upload leaves no file: GetFileInfo on the path reports an empty info.
        Assert.True((await rig.Commands.GetFileInfo("/data/x.bin", None)).Value!.IsEmpty);
    }

    [Fact]
    public async Task LogFiltersAreSetSavedAndReset()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        var set = await rig.Service.SetLogFiltersAndGetAsync([new LogFilterBase(2, true), new LogFilterBase(3, false)], true, None);
        var reset = await rig.Service.ResetLogFiltersAsync(None);

        // The returned list echoes the ids and enabled states that were set, in order.
        Assert.Equal([(2ul, true), (3ul, false)], set.Value.Select(f => (f.Id, f.Enabled)));
        // Reset gives the opposite state for both ids, so the check proves the filters changed
        // rather than being echoed back.
        Assert.Equal([(2ul, false), (3ul, true)], reset.Value.Select(f => (f.Id, f.Enabled)));
    }
}
