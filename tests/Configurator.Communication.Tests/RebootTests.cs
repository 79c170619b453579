using System.IO.Compression;
using System.Text;
using Configurator.Firmware.Models.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.Messaging.Models;
using Configurator.Shared.Web.FirmwareBundleUpdate;
using Jalterex.Firmware.Tests;

namespace Configurator.Communication.Tests;

/// <summary>
/// Jobs after which the device reboots and comes back: firmware, bundle (DTB) and pins. Each class
/// runs beside the others, as the waits for the device are long.
/// </summary>
public class FirmwareUpdateTests
{
    [Fact]
    public async Task FirmwareFromAContainerIsUploadedAndTheDeviceComesBackUnlessTheContainerRefusesItsImei()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        // As in the program, status polling runs while connected (it keeps the device's info).
        rig.Status.StartUpdating();
        // Waits for the first status publish, so the device's info is known before the update
        // starts.
        await rig.Events.WaitFor("UpdateStatusInfoAsync");
        var path = Path.GetTempFileName();
        // The container lists only an IMEI other than the rig's, so the update must be refused
        // with InvalidImei.
        await File.WriteAllBytesAsync(path, TestImages.Container([7, 7, 7], ["350000000000009"], []));
        var progress = new List<UpdateStatus>();

        // Progress callbacks are added under a lock, and the list is read under the same lock.
        var refused = await rig.Firmware.UpdateFirmware(path, status => { lock (progress) progress.Add(status); return Task.CompletedTask; }, CancellationToken.None);
        await rig.ConnectAsync();
        await File.WriteAllBytesAsync(path, TestImages.Container([7, 7, 7], [Rig.Imei], []));
        var updated = await rig.Firmware.UpdateFirmware(path, status => { lock (progress) progress.Add(status); return Task.CompletedTask; }, CancellationToken.None);

        Assert.Equal(FirmwareUpdateResultType.InvalidImei, refused.Type);
        Assert.Equal(FirmwareUpdateResultType.Ok, updated.Type);
        lock (progress) Assert.Contains(progress, status => status.Percentage == 100);
        // The update ends in a reboot, so the device is connected again before its files are read.
        await rig.ConnectAsync();
        // The image on the device is the three bytes put into the container.
        Assert.Equal(3, (await rig.Executor.Files.DownloadFileFromDevice("/FwImage", Jalterex.Brirenex.ProtoMessages.FileType.ByPath, null, CancellationToken.None)).Value.Length);
    }
}

public class FirmwareBundleTests
{
    [Fact]
    public async Task BundleListsItsStepForTheDeviceAndUpdatesTheDtb()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        var bundle = new MemoryStream();
        // leaveOpen keeps the stream usable; the archive writes its directory when disposed, so
        // the bytes are read only after this block.
        using (var zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
        {
            await using (var manifest = new StreamWriter(zip.CreateEntry("manifest.json").Open()))
                await manifest.WriteAsync("""{"schema_version":"1","files":[{"type":"dtb","subType":"hostMcu","id":{"appId":"tapp","spec":1},"version":"1.2.0","ident":[{"id":"dtb-ft3000"}],"filename":"dtb.bin"}]}""");
            await using (var dtb = zip.CreateEntry("dtb.bin").Open())
                await dtb.WriteAsync(Encoding.ASCII.GetBytes("device tree"));
        }

        // Each call gets its own copy of the bundle, as each reads its stream through.
        var info = await rig.Firmware.GetFirmwareBundleUpdateInfoAsync(new MemoryStream(bundle.ToArray()), CancellationToken.None);
        var result = await rig.Firmware.UpdateFirmwareBundleAsync(new MemoryStream(bundle.ToArray()), new FirmwareBundleUpdateInfo([]), CancellationToken.None);

        Assert.Equal(new FirmwareBundleUpdateStep(McuType.TappMcu, BundleFileType.Dtb, "dtb.bin", "1.0.0", "1.2.0"), Assert.Single(info.Value.UpdateSteps));
        Assert.Equal(FirmwareUpdateResultType.Ok, result.Type);
        // The bundle status is published as true, and the device has rebooted, so it is no longer
        // connected.
        Assert.Equal(true, (await rig.Events.WaitFor("TransmitFirmwareBundleUpdateStatus"))[0]);
        Assert.False(rig.Current.Connected);
    }
}

public class PinConfigurationTests
{
    [Fact]
    public async Task PinsAreReadIntoTheLayoutAndAChangeRebootsTheDevice()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        // Each pin lists its allowed values; the device's setting is "1-4-2".
        rig.Current.Layout = new Layout { PinConfiguration = new DevicePinConfiguration { Pins = [Pin("1", "7"), Pin("3", "4"), Pin("2", "5")] } };

        var pins = (await rig.Service.GetPinConfigurationAsync(CancellationToken.None)).Value;
        // Values come back in layout order from the device's "1-4-2".
        Assert.Equal(["1", "4", "2"], pins.Pins.Select(pin => pin.Component.ParameterValue));
        // "5" is one of the third pin's allowed values ("2", "5").
        pins.Pins[2].Component.ParameterValue = "5";
        var set = await rig.Service.SetPinConfigurationAsync(pins, CancellationToken.None);

        Assert.True(set.IsSuccess, set.Error);
        Assert.Equal(["1", "4", "5"], (await rig.Executor.Configuration.GetPinConfigurationAsync(CancellationToken.None)).Value);
    }

    /// <summary>
    /// A configurable pin whose collection holds the given values.
    /// </summary>
    private static DevicePin Pin(params string[] values) => new()
    {
        IsConfigurable = true,
        Component = new Component { CollectionConfig = new CollectionConfiguration { CollectionItems = values.Select(v => new CollectionItem { Value = v }).ToList() } }
    };
}
