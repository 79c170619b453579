using System.Globalization;
using Communication.Base;
using Communication.Debug;
using Configurator.Base;
using Configurator.Communication.Windows.DebugTerminal;
using Configurator.Configuration.Mappers;
using Configurator.LayoutModels.Extensions;
using Configurator.Messaging;
using Configurator.ParameterEditor.Models.Parameters;
using DeviceSimulator;
using Google.Protobuf;
using Jalterex.Brirenex.ProtoMessages;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Configurator;

/// <summary>
/// With DynamicFeature.SimulateDevice on: the device stand-in (stubs/DeviceSimulator) with one device
/// on port "SIM1" that fits the product data: its first hardware version, the latest software, and the
/// parameters (ids, defaults and kinds, as the parameter editor sends them) of the layout that the
/// metadata generator gives for that hardware, its pins and certificate slots, and the DFU identities
/// of its main firmware and DTB; the message table of its debug log goes to the first
/// FtFirmwareMessageTablesFolders folder. What it sees around it comes from the settings
/// SimulatedDevice:BleDevices (";"-separated, each "&lt;MAC&gt; &lt;device type&gt; &lt;dBm&gt; [name]") and
/// SimulatedDevice:DallasSensors (";"-separated hex sensor ids, the values of the product data's Dallas
/// IO items in order).
/// </summary>
internal static class SimulatedDevices
{
    public const string Port = "SIM1";

    public static IDeviceLinkFactory Create(IServiceProvider services)
    {
        var collector = services.GetRequiredService<IMetadataDocumentsCollector>();
        var hardware = collector.GetHardwareInfo().HardwareVersionTypes[0];
        var metadata = services.GetRequiredService<ILayoutProvider>().Provide(hardware.Version, null).Value;
        var layout = services.GetRequiredService<ILayoutMapper>().MapLayoutWithMetadata(metadata).Value;
        var logger = services.GetRequiredService<ILoggerFactory>().CreateLogger(typeof(SimulatedDevices));
        var settings = services.GetRequiredService<IConfiguration>().GetSection("SimulatedDevice");
        var dallasIoIds = layout.FindAllIoItems().Where(io => io.Name?.StartsWith("Dallas Temperature ID ") == true).Select(io => (uint)io.AvlId);
        var factory = new SimulatedDeviceLinkFactory();
        var device = factory.AddDevice(Port, new SimulatedDeviceOptions
        {
            HwVersion = hardware.Version,
            Imei = "350000000000001",
            SpecId = 1,
            FirmwareVersion = collector.GetLatestSoftwareVersion(hardware.Family).ToString(3),
            Parameters = layout.FindAllComponents(component => component.ParameterId > 0).DistinctBy(component => component.ParameterId)
                .Select(component => new ParameterObjectWithType { Id = component.ParameterId, Value = component.Default ?? string.Empty, ParameterType = component.ParameterType }
                    .ToCfgParameter(logger)).ToList(),
            PinConfiguration = string.Join('-', layout.PinConfiguration?.Pins.Where(pin => pin.IsConfigurable).Select(pin => pin.Component.Default) ?? []),
            PinOptions = layout.PinConfiguration?.Pins.Where(pin => pin.IsConfigurable)
                .Select(pin => pin.Component.CollectionConfig?.CollectionItems.Select(item => item.Value).ToArray() ?? []).ToList() ?? [],
            Certificates = layout.CertificateGroups?.SelectMany(group => group.CertificateComponents.Select(component =>
                new Certificate { Tag = component.Tag, Group = Enum.Parse<CertificateGroup>(group.Group, true) })).ToList() ?? [],
            LogFilters = [new PredefinedLogFilter { Id = 2, Name = "GNSS" }, new PredefinedLogFilter { Id = 3, Name = "MODEM", Enabled = true }],
            DfuIdentities =
            [
                new DfuIdentity { ImgType = DfuIdentityImgType.ImageTypeMainFwHostMcu, Hash = $"fw-{hardware.FmType}".ToLowerInvariant() },
                new DfuIdentity { ImgType = DfuIdentityImgType.ImageTypeDtbhostMcu, Hash = $"dtb-{hardware.FmType}".ToLowerInvariant() },
            ],
            IoValues = dallasIoIds.Zip(List(settings["DallasSensors"]).Select(id => ulong.Parse(id, NumberStyles.HexNumber))).ToDictionary(),
            BleDevices = List(settings["BleDevices"]).Select(device => device.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)).Select(fields =>
                new STParamScanBLEDevices.Types.BLEShortInfo
                {
                    Address6Bytes = ByteString.CopyFrom(Convert.FromHexString(fields[0].Replace(":", ""))),
                    DeviceType = Enum.Parse<STParamScanBLEDevices.Types.BLEDeviceType>($"BleDevice{fields[1]}", true),
                    SignalStrengthDBm = int.Parse(fields[2], CultureInfo.InvariantCulture),
                    Name = fields.ElementAtOrDefault(3) ?? string.Empty,
                }).ToList(),
            RebootTime = TimeSpan.FromSeconds(1),
        });
        // The message table of the device's firmware build, in the first folder the dump decoder searches.
        if (services.GetRequiredService<IDynamicFeaturesChecker>().GetFtFirmwareMessageTablesFolders().Split(';', StringSplitOptions.TrimEntries)[0] is { Length: > 0 } tables)
            logger.LogInformation("Message table of {Port}: {Path}", Port, device.WriteMessageTable(tables));
#if MMI_STAND_IN
        // The port discovery sees the simulated device through the WMI stand-in, for the whole run.
        _ = factory.PublishPorts();
#endif
        return factory;
    }

    private static IEnumerable<string> List(string? setting) => (setting ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    /// <summary>
    /// The debug terminal on the stand-in: each reader reads a debug port of the stand-in's devices
    /// through the link seam of DebugPortReader.
    /// </summary>
    internal sealed class DebugPorts(IDeviceLinkFactory devices, ITerminalHubPublisher hubPublisher, IMessageTableLocator messageTableLocator,
        ILoggerFactory loggerFactory) : IDebugPortReaderFactory
    {
        public IDebugPortReader Create(string portName, string? oldFilePath, CancellationToken cancellationToken) =>
            new DebugPortReader(portName, oldFilePath, hubPublisher, messageTableLocator, loggerFactory,
                ((SimulatedDeviceLinkFactory)devices).CreateDebugLink(), cancellationToken);
    }
}
