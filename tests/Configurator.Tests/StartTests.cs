using Communication.Base;
using Communication.Base.DiscoveringServices;
using Communication.Debug;
using Configurator.Base.Bluetooth;
using Configurator.Communication;
using Configurator.Communication.CommandExecutors;
using Configurator.Configuration;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.Models;
using Configurator.Data;
using DeviceSimulator;
using Localization;
using MetadataGenerator.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Configurator.Tests;

/// <summary>
/// The start joins every part, with the device stand-in switched on by the product's own flag.
/// </summary>
public class StartTests
{
    private static IHost Host() => StartSession.Host(StartSession.NewFolder());

    [Fact]
    public void EveryJobsEntryPointIsComposed()
    {
        using var host = Host();
        // Resolving each type proves that the start registers it and everything it depends on.
        Type[] entryPoints =
        [
            typeof(IDeviceRegister), typeof(IHostedService), typeof(DeviceService), typeof(CommandsService), typeof(ICommunication),
            typeof(IStatusUpdateService), typeof(FirmwareUpdateService), typeof(ICertificateService), typeof(IDebugPortReaderFactory),
            typeof(ILayoutProvider), typeof(LayoutGenerationService), typeof(LayoutRepositoryService), typeof(SearchService), typeof(HelpService),
            typeof(ParametersEditingService), typeof(ConfigurationPacker), typeof(GeofenceService), typeof(IBleScenariosService),
            typeof(UpdateFileService), typeof(ConfigurationsInfo), typeof(InMemoryServerDataService), typeof(ILocalizationProvider), typeof(IUserKeysService),
        ];

        Assert.All(entryPoints, type => Assert.NotNull(host.Services.GetRequiredService(type)));
        // The simulated link factory is what lets "connect SIM1" reach a device without hardware.
        Assert.IsType<SimulatedDeviceLinkFactory>(host.Services.GetRequiredService<IDeviceLinkFactory>());
    }

    [Fact]
    public async Task APipedSessionRunsFromConnectToDisconnect()
    {
        using var host = Host();
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "x.cfg");

        // "set 1000 9999" is rejected, so the write that follows sends only 1001. "conect" checks
        // the unknown-command answer.
        var lines = await StartSession.RunAsync(host,
            $"connect SIM1\nread\nlayout\nset 1001 1\nset 1000 9999\nwrite\nstatus\nsave {file}\nopen {file}\ndisconnect\nconect\nquit\nread\n");

        Assert.StartsWith("ok FT3000AA firmware 1.1.0 IMEI 350000000000001", lines[0]);
        Assert.Contains("1000=60 1001=0", lines[1]);
        Assert.StartsWith("ok layout 1: FT3000AA", lines[2]);
        Assert.Contains("\"parameterId\":1002", lines[5]);
        Assert.StartsWith("error: ", lines[6]);
        Assert.Equal("ok 1 parameters written 1001=1", lines[7]);
        Assert.Contains("\"deviceImei\":\"350000000000001\"", lines[8]);
        Assert.StartsWith("ok 40 parameters saved", lines[11]);
        Assert.Contains("\"1001\":\"1\"", lines[12]);
        Assert.Equal("ok", lines[13]);
        Assert.StartsWith("unknown command 'conect'; commands: ports, connect", lines[14]);
        // Nothing after quit is run: the trailing read adds no answer, leaving only the empty last
        // line.
        Assert.Equal([""], lines[15..]);
    }
}
