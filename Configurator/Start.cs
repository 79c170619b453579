using Communication.Base;
using Communication.Base.DiscoveringServices;
using Communication.Debug;
using Configurator.Base;
using Configurator.Base.Bluetooth;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Communication;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.PortTracking;
using Configurator.Communication.Windows;
using Configurator.Communication.Windows.DebugTerminal;
using Configurator.Configuration;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers;
using Configurator.Configuration.Mappers;
using Configurator.Configuration.Models;
using Configurator.Data;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.Firmware.Models;
using Configurator.Firmware.Update;
using Configurator.LayoutServices;
using Configurator.Messaging;
using Configurator.ParameterEditor.Helpers;
using Configurator.ParameterEditor.Interfaces;
using Configurator.ParameterEditor.Parameters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Configuration;
using Configurator.Shared.Web.Configuration;
using DeviceSimulator;
using Elastic.CommonSchema.NLog;
using Localization;
using Localization.Client;
using Localization.Helpers;
using MetadataGenerator;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models;
using MetadataGenerator.Models.BaseExtension;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog.Config;
using NLog.Extensions.Logging;
using NLog.Targets;
using System.Globalization;

namespace Configurator;

/// <summary>
/// The program's composition: the generic host that creates the real classes of every part, the
/// log file, and the classes only the start can give.
/// </summary>
internal static class Start
{
    /// <summary>The family of the product data (ResourcesLibrary).</summary>
    public const DeviceFamily Family = DeviceFamily.ATX;

    public static IHost Build(string[] args)
    {
        // The content root is the executable's folder, so the host finds its settings files there
        // whatever the working directory is.
        var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { Args = args, ContentRootPath = AppContext.BaseDirectory });
        // A missing or empty DataFolder setting falls back to a "Configurator" folder under the
        // temp path.
        var folder = builder.Configuration["DataFolder"] is { Length: > 0 } configured ? configured : Path.Combine(Path.GetTempPath(), "Configurator");
        // The folder must exist before the log file and the file store use it. Creating a folder
        // that already exists does nothing.
        Directory.CreateDirectory(folder);
        // Clearing the providers removes the console logger, whose output would mix with the
        // events on standard output. The host minimum is Trace, so the NLog rule alone decides the
        // level.
        builder.Logging.ClearProviders().SetMinimumLevel(LogLevel.Trace).AddNLog(LogFile(Path.Combine(folder, "configurator.log"), builder.Configuration["LogLevel"]));
        AddParts(builder.Services, builder.Configuration, folder);
        return builder.Build();
    }

    /// <summary>
    /// Standard output carries the command results and the published events, so the log goes to the
    /// file only, one ECS JSON document a line.
    /// </summary>
    private static LoggingConfiguration LogFile(string path, string? level)
    {
        var configuration = new LoggingConfiguration();
        // A missing LogLevel means Info. The rule covers that level up to Fatal. An unknown level
        // name makes FromString throw at start.
        configuration.AddRule(NLog.LogLevel.FromString(level ?? "Info"), NLog.LogLevel.Fatal, new FileTarget("file") { FileName = path, Layout = new EcsLayout() });
        return configuration;
    }

    private static void AddParts(IServiceCollection services, IConfiguration configuration, string folder)
    {
        // One Features instance answers both interfaces.
        var features = new Features(configuration);
        services.AddSingleton<IFeatureInspector>(features).AddSingleton<IDynamicFeaturesChecker>(features);
        // The interfaces forward to the one Publisher, so every service shares its lock and
        // output.
        services.AddSingleton<Publisher>().AddSingleton<ITerminalHubPublisher>(sp => sp.GetRequiredService<Publisher>())
            .AddSingleton<IAsynchronousMessagePublisher>(sp => sp.GetRequiredService<Publisher>());
        services.AddSingleton<IUserKeysService, UserKeys>();
        services.AddSingleton<IConfigurationFileStore>(new FileStore(folder));
        // A missing SupportedCultures section gives no cultures. An unknown culture name throws
        // CultureNotFoundException when this line runs.
        services.AddSingleton(new SupportedCultures { Cultures = (configuration.GetSection("SupportedCultures").Get<string[]>() ?? []).Select(CultureInfo.GetCultureInfo).ToArray() });
        services.AddSingleton<BasicDralavoConfiguration>().Configure<Shared.Models.Options.ConfigurationOptions>(configuration.GetSection("Configuration"));

        // Product data: metadata documents, translations and their source.
        services.AddSingleton(sp =>
        {
            var collector = ActivatorUtilities.CreateInstance<MetadataDocumentsCollector>(sp);
            var loaded = collector.InitFromAssembly(Family, Family.ToString());
            // A failed load throws when the collector is first resolved, not at registration.
            return loaded.IsSuccess ? collector : throw new InvalidOperationException(loaded.Error);
        });
        // All three interfaces resolve to the same collector, so the documents load once.
        services.AddSingleton<IMetadataDocumentsCollector>(sp => sp.GetRequiredService<MetadataDocumentsCollector>())
            .AddSingleton<IMetadataDocumentsCollectorInitializer>(sp => sp.GetRequiredService<MetadataDocumentsCollector>())
            .AddSingleton<ISpecManifestContainer>(sp => sp.GetRequiredService<MetadataDocumentsCollector>());
        services.AddSingleton<IConfigurationTranslatorFactory>(sp =>
        {
            var translators = ActivatorUtilities.CreateInstance<ConfigurationTranslatorFactory>(sp);
            translators.AddEmbeddedTranslator(Family, Family.ToString());
            return translators;
        });
        services.AddSingleton(sp =>
        {
            var info = new ConfigurationsInfo();
            info.GetOrAddConfigurationInfo(Family).SetAsEmbedded(new PublishedConfigurationDetails(null, null));
            // The first listed software is taken as the minimum configurable firmware version.
            // First() throws if the document lists none.
            var oldest = sp.GetRequiredService<IMetadataDocumentsCollector>().GetDocument<BaseExtensions>(Family).Softwares.First();
            info.SetMinConfigurableFirmwareVersion(Family, oldest.Version);
            return info;
        });
        services.AddSingleton<ILayoutCleanHelper, LayoutCleanHelper>().AddSingleton<ILayoutProvider, LayoutProvider>()
            .AddSingleton<IHardwareVersionTypeProvider, HardwareVersionTypeProvider>();
        services.AddSingleton<IResxDocumentsCollector, ResxDocumentsCollector>().AddSingleton<ILocalizationProvider, ResxLocalizationProvider>();

        // The session's data store (one session for the whole run) and the configuration services. Its
        // user settings (the language) are the data folder's UserSettings.json, read at the start and
        // saved when the host stops.
        services.AddSingleton(sp =>
        {
            var stores = new InMemoryDataStoreManager(folder);
            var data = new InMemoryServerDataService(sp.GetRequiredService<IDeviceGuideUpdater>(), stores);
            // The session's store is created when this service is first resolved, not on first
            // use.
            data.GetOrCreateDataStore(Guid.Empty);
            // The save is registered only once this factory has run. If nothing resolves the data
            // service, nothing is saved on stop.
            sp.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping.Register(stores.PersistAllDataStores);
            return data;
        });
        services.AddSingleton<IDataService>(sp => sp.GetRequiredService<InMemoryServerDataService>());
        services.AddSingleton<DeviceGuideParameterHelper>().AddSingleton<IDeviceGuideUpdater, DeviceGuideUpdater>();
        // These are open generics: each closed type gets its own singleton.
        services.AddSingleton(typeof(IDependencyTree<>), typeof(DependencyTree<>)).AddSingleton(typeof(IDependencyBuilder<>), typeof(DependencyBuilder<>))
            .AddSingleton(typeof(IDtModerator<>), typeof(DtModerator<>));
        services.AddSingleton<IOpenConfiguration, OpenConfiguration>().AddSingleton<IConfigurationFileValidator, ConfigurationFileValidator>()
            .AddSingleton<IValidationProvider, ValidationProvider>().AddSingleton<IPasswordValueValidator, OnlinePasswordValueValidator>();
        // The concrete type and the interface share one instance.
        services.AddSingleton<ParametersEditingService>().AddSingleton<IParametersEditingService>(sp => sp.GetRequiredService<ParametersEditingService>());
        services.AddSingleton<GeofenceParameterEditing>().AddSingleton<GeofenceService>();
        services.AddSingleton<IBleParameterStorage, BleParameterStorage>().AddSingleton<IBleScenariosService, BleScenariosService>();
        services.AddSingleton<ILayoutManagement, LayoutManagement>().AddSingleton<ISearchPathCreator, SearchPathCreator>()
            .AddSingleton<IDeviceGuideCreator, DeviceGuideCreator>().AddSingleton<IComponentsUpdater, ComponentsUpdater>()
            .AddSingleton<ILayoutMapper, LayoutMapper>();
        services.AddSingleton<LayoutGenerationService>().AddSingleton<LayoutRepositoryService>().AddSingleton<SearchService>()
            .AddSingleton<HelpService>().AddSingleton<ConfigurationPacker>();
        services.AddSingleton<ModemFirmwareFileNameValidator>().AddSingleton<UpdateFileService>();

        // The device: links (serial ports, or the device stand-in), session, commands and status.
        if (features.HasFeatureFlag(DynamicFeature.SimulateDevice))
        {
            // The stand-in writes its message table where the dump decoder looks: by default a folder of the data folder.
            if (features.GetFtFirmwareMessageTablesFolders().Length == 0)
                configuration["Features:FtFirmwareMessageTablesFolders"] = Path.Combine(folder, "message-tables");
            // The factory method builds the link factory from the service provider.
            services.AddSingleton<IDeviceLinkFactory>(SimulatedDevices.Create).AddSingleton<IDebugPortReaderFactory, SimulatedDevices.DebugPorts>();
        }
        else
            services.AddSingleton<IDeviceLinkFactory, DeviceLinkFactory>().AddSingleton<IDebugPortReaderFactory, DebugPortReaderFactory>();
        services.AddSingleton<CurrentDevice>();
        services.AddSingleton<IMessageTableLocator, MessageTableLocator>().AddSingleton<IFirmwareContainerUnpacker, FirmwareContainerUnpackerWrapper>();
        services.AddSingleton<ICommunication, CommandExecutor>();
        services.AddSingleton<IDeviceRecognizer, DeviceRecognizer>().AddSingleton<IPortTracker, PortTracker>();
        services.AddSingleton<IStatusUpdateService, StatusUpdateService>();
        services.AddSingleton<DeviceService>().AddSingleton<CommandsService>().AddSingleton<FirmwareUpdateService>()
            .AddSingleton<ICertificateService, CertificateService>().AddSingleton<DeviceIdentifier>();

        // Port discovery reports to the register, which identifies and tracks each device.
        services.AddSingleton<DeviceRegister>().AddSingleton<IDeviceRegister>(sp => sp.GetRequiredService<DeviceRegister>());
        // Port discovery starts when the host starts and reports to the register above.
        services.AddHostedService<SerialPortDiscoveringServiceWindows>();
    }
}
