using System.Collections.Concurrent;
using System.Reflection;
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Base.Device;
using Configurator.Communication;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.PortTracking;
using Configurator.Configuration.Models;
using Configurator.Device;
using Configurator.Firmware.Update;
using Configurator.Messaging;
using Configurator.Shared.Configuration;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Communication.Debug;
using DeviceSimulator;
using Google.Protobuf;
using Jalterex.Brirenex.ProtoMessages;
using Localization;
using Localization.Helpers;
using MetadataGenerator;
using MetadataGenerator.Helpers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Configurator.Communication.Tests;

/// <summary>
/// One simulated FT device (the product data's FT3000AA, firmware 1.1.0) and the Configurator.Communication services joined
/// as the program joins them, with the start's feature flags (the message tables in one folder) and
/// file store (one folder); the publishers, which the start prints, are recorders.
/// </summary>
internal sealed class Rig : IAsyncDisposable
{
    /// <summary>
    /// Port name and IMEI of the one simulated device; tests match against both.
    /// </summary>
    public const string Port = "SIM1";
    public const string Imei = "350000000000001";

    public readonly SimulatedDeviceLinkFactory Factory = new();
    public readonly SimulatedDevice Device;
    public readonly CurrentDevice Current = new();
    public readonly Recorder Events;
    public readonly string SavedFiles = Directory.CreateTempSubdirectory().FullName;
    public readonly CommandExecutor Executor;
    public readonly DeviceService Service;
    public readonly CommandsService Commands;
    public readonly StatusUpdateService Status;
    public readonly FirmwareUpdateService Firmware;
    public readonly CertificateService Certificates;
    public readonly DeviceIdentifier Identifier;

    public Rig()
    {
        // The device is added to the link factory before any service is made, so connecting to
        // Port finds it.
        Device = Factory.AddDevice(Port, FtDevice());
        // Both publishers share one recorder queue, so Events also sees the hub's calls.
        var publisher = Recorder.Create<IAsynchronousMessagePublisher>(out Events);
        var hub = Recorder.Create<ITerminalHubPublisher>(Events);
        var messageTables = Directory.CreateTempSubdirectory().FullName;
        // The only feature set is the message table folder, which points at the temp folder made
        // above.
        var features = new Features(new ConfigurationBuilder()
            .AddInMemoryCollection([new("Features:FtFirmwareMessageTablesFolders", messageTables)]).Build());
        var dralavo = new BasicDralavoConfiguration();
        var collector = new MetadataDocumentsCollector(features, Options.Create(new Configurator.Shared.Models.Options.ConfigurationOptions()), dralavo);
        // The FT3000AA device is described by the ATX family data, loaded for both metadata and
        // translation.
        collector.InitFromAssembly(DeviceFamily.ATX, "ATX");
        var translators = new ConfigurationTranslatorFactory(NullLoggerFactory.Instance, collector);
        translators.AddEmbeddedTranslator(DeviceFamily.ATX, "ATX");

        // The device writes its table into the folder the features point to, so its dumps and
        // debug packets can be decoded.
        Device.WriteMessageTable(messageTables);
        // Files saved by the executor land in SavedFiles.
        Executor = new CommandExecutor(Current, new FileStore(SavedFiles), new MessageTableLocator(features), NullLoggerFactory.Instance,
            Factory, hub, new FirmwareContainerUnpackerWrapper());
        var localization = new ResxLocalizationProvider(new ResxDocumentsCollector(new SupportedCultures()));
        Status = new StatusUpdateService(Executor, Current, publisher, localization, features);
        var layouts = new LayoutProvider(collector, new LayoutCleanHelper(Current, dralavo, features), Current, dralavo);
        var recognizer = new DeviceRecognizer(features, NullLoggerFactory.Instance, Factory);
        Service = new DeviceService(Current, Executor, layouts, Status, new PortTracker(hub), recognizer);
        Identifier = new DeviceIdentifier(recognizer, new HardwareVersionTypeProvider(collector), NullLoggerFactory.Instance, features, Executor);
        Commands = new CommandsService(Executor, Status, Current, features);
        Firmware = new FirmwareUpdateService(Current, Executor, Status, publisher);
        Certificates = new CertificateService(Current, Executor, translators);
    }

    /// <summary>
    /// The ATX product data: parameters 10, 1000-1006 and 13003 with their defaults and kinds.
    /// </summary>
    public static SimulatedDeviceOptions FtDevice() => new()
    {
        HwVersion = "FT3000AA",
        Imei = Imei,
        SpecId = 1,
        FirmwareVersion = "1.1.0",
        Parameters =
        [
            new CfgParameter { Id = 10, StrVal = "" }, new CfgParameter { Id = 1000, IntVal = 60 },
            new CfgParameter { Id = 1001, IntVal = 0 }, new CfgParameter { Id = 1002, IntVal = 10 },
            new CfgParameter { Id = 1003, StrVal = "internet" }, new CfgParameter { Id = 1004, StrVal = "" },
            new CfgParameter { Id = 1005, StrVal = "" }, new CfgParameter { Id = 1006, StrVal = "" },
            new CfgParameter { Id = 13003, IntVal = 1 },
        ],
        PinConfiguration = "1-4-2",
        LogFilters = [new PredefinedLogFilter { Id = 2, Name = "GNSS" }, new PredefinedLogFilter { Id = 3, Name = "MODEM", Enabled = true }],
        Certificates = [new Certificate { Tag = "ca.crt" }, new Certificate { Tag = "client.key" }],
        DfuIdentities = [new DfuIdentity { ImgType = DfuIdentityImgType.ImageTypeDtbhostMcu, FwVersion = "1.0.0", Hash = "dtb-ft3000" }],
        BleDevices = [new() { Address6Bytes = ByteString.CopyFrom(1, 2, 3, 4, 5, 6), Name = "tag", SignalStrengthDBm = -60,
            DeviceType = STParamScanBLEDevices.Types.BLEDeviceType.BleDeviceEyeSensor }],
        RebootTime = TimeSpan.FromMilliseconds(200),
    };

    public async Task ConnectAsync()
    {
        var result = await Service.ConnectAsync(Port, ConnectionType.COMPort, CancellationToken.None);
        Assert.True(result.IsSuccess, result.Error);
    }

    /// <summary>
    /// Polling is stopped first, as it uses the executor that is disconnected next.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        Status.StopUpdating();
        await Executor.DisconnectFromDeviceAsync(CancellationToken.None);
    }
}

/// <summary>
/// Records every call to the interfaces it stands for and answers with completed tasks and defaults.
/// </summary>
public class Recorder : DispatchProxy
{
    /// <summary>
    /// Not readonly: Create replaces it with the queue of the recorder given, so several proxies
    /// record into one queue.
    /// </summary>
    private ConcurrentQueue<(string Name, object?[] Args)> _calls = new();

    public static T Create<T>(out Recorder recorder)
    {
        recorder = new Recorder();
        return Create<T>(recorder);
    }

    /// <summary>
    /// DispatchProxy makes a new Recorder for each proxy; taking over the given recorder's queue
    /// puts every proxy's calls in one place.
    /// </summary>
    public static T Create<T>(Recorder recorder)
    {
        var proxy = Create<T, Recorder>();
        ((Recorder)(object)proxy!)._calls = recorder._calls;
        return proxy;
    }

    public IEnumerable<object?[]> Calls(string name) => _calls.Where(c => c.Name == name).Select(c => c.Args);

    /// <summary>
    /// Checks every 20 ms for up to 20000 ms (1000 checks) and returns the first call by that name
    /// that matches. A null match takes any call. Otherwise it throws TimeoutException.
    /// </summary>
    public async Task<object?[]> WaitFor(string name, Func<object?[], bool>? match = null)
    {
        for (var waited = 0; waited < 20000; waited += 20)
        {
            if (Calls(name).FirstOrDefault(args => match?.Invoke(args) ?? true) is { } args)
                return args;
            await Task.Delay(20);
        }

        throw new TimeoutException($"No {name}");
    }

    /// <summary>
    /// Task gets a completed task and a value type its default instance. Every other type, void
    /// included, gets null.
    /// </summary>
    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        // A method without parameters records an empty array, so Calls never yields null.
        _calls.Enqueue((method!.Name, args ?? []));
        var type = method.ReturnType;
        return type == typeof(Task) ? Task.CompletedTask : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }
}
