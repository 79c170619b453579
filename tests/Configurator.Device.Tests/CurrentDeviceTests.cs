using Configurator.Base.Communication;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Device.Conventions;
using Configurator.Device.Enums;
using Configurator.Device.Status;
using Configurator.Device.Status.DeviceStatusMonitors;
using Semver;

namespace Configurator.Device.Tests;

public class CurrentDeviceTests
{
    private static DeviceInfo Info(string imei, ulong fwHwBits, ulong tetraBits)
    {
        var info = new DeviceInfo
        {
            Imei = imei, HwVersion = "FTC921", FirmwareVersion = SemVersion.Parse("1.2.3"), FirmwareRevision = "r7",
            SpecId = 4, KeywordSupported = true, LvcanIsPresent = true
        };
        info.FwHwFeatures.Set(fwHwBits);
        info.TetraFeatures.Set(tetraBits);
        return info;
    }

    [Fact]
    public void InitializedDeviceReportsTheFeaturesOfItsInfo()
    {
        var device = new CurrentDevice();
        // Before Initialize, Adas counts as present.
        Assert.True(device.FwHwFeatures.HasFeature(FwHwFeatureBits.Adas));

        // 0b101 sets bits 0 and 2, so HasFeatures(0, 2) holds and (0, 1) does not. Bit 12 of the
        // tetra features gives the file-upload-by-path flag checked below.
        device.Initialize("COM1", ConnectionType.COMPort, Info("111", 0b101, 1UL << 12), new CurrentConfigurationContext { DeviceFamily = DeviceFamily.ATX, FmType = "FT" });

        Assert.True(device.Initialized);
        // The version and the revision are joined with "_".
        Assert.Equal("1.2.3_r7", device.FirmwareVersionString);
        Assert.True(device.FwHwFeatures.HasFeatures(0, 2));
        Assert.False(device.FwHwFeatures.HasFeatures(0, 1));
        Assert.False(device.FwHwFeatures.HasFeature(FwHwFeatureBits.Adas));
        Assert.True(device.SupportsLvcanFileUpload);
        Assert.True(device.RecoveryKeywordSupported);
        Assert.Equal(StatusProtocolFeatures.FileUploadByPathSupported, device.StatusProtocolFeatures);
        Assert.Equal("111", device.AsAvailableDevice()!.Imei);
    }

    [Fact]
    public void KeywordsStayForTheSameDeviceAndGoForAnother()
    {
        var device = new CurrentDevice();
        var context = new CurrentConfigurationContext { DeviceFamily = DeviceFamily.FMB };
        device.Initialize("COM1", ConnectionType.COMPort, Info("111", 0, 0), context);
        device.SetPassword(ConfigurationKeyType.Primary, "1234");

        // Initializing again with the same IMEI keeps the stored keyword; another IMEI clears it.
        device.Initialize("COM1", ConnectionType.COMPort, Info("111", 0, 0), context);
        Assert.Equal("1234", device.Keyword);
        // False here, where the family is FMB and not ATX as in the test above.
        Assert.False(device.RecoveryKeywordSupported);

        device.Initialize("COM1", ConnectionType.COMPort, Info("222", 0, 0), context);
        Assert.Null(device.Keyword);
        // A Dmk password cannot be set on this device and throws.
        Assert.Throws<NotSupportedException>(() => device.SetPassword(ConfigurationKeyType.Dmk, "1"));
    }

    [Fact]
    public void AlertMonitorReportsOnlyChangesOfVisibility()
    {
        var monitor = new DeviceStatusBinaryAlertMonitor<int?>("Alert", status => status.DeviceInformation.BatteryStatusPercent,
            new OnOffValues<int?>(null, [null, 0]));
        DeviceStatusInformation Update(int percent)
        {
            var status = new CommonDeviceStatus { DeviceInformation = new DeviceInfoStatus { BatteryStatusPercent = percent } };
            var info = new DeviceStatusInformation(status, null);
            monitor.UpdateStatus(info, status);
            return info;
        }

        // 5 turns the alert on, 7 changes nothing so nothing is reported, and 0 turns it off.
        Assert.True(Update(5).AlertVisibilities["Alert"]);
        Assert.Empty(Update(7).AlertVisibilities);
        Assert.False(Update(0).AlertVisibilities["Alert"]);
    }
}
