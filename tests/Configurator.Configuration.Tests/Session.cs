using Configurator.Base.Device;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers;
using Configurator.Configuration.Mappers;
using Configurator.Configuration.Models;
using Configurator.Configuration.Models.Hardware;
using Configurator.Data.Common;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.Device.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Helpers;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Localization.Client;
using LayoutMetadata = MetadataGenerator.Models.Layout.LayoutMetadata;
using Microsoft.Extensions.Logging.Abstractions;
using Layout = Configurator.LayoutModels.Layout;

namespace Configurator.Configuration.Tests;

/// <summary>
/// The configuration services of one session, joined as the start joins them, over one in-memory
/// data store. The layout mapper is the given one (a fixed layout for the layouts built in code).
/// </summary>
internal sealed class Session
{
    public readonly CurrentDevice Device = new();
    public readonly InMemoryDataService Data;
    public readonly LayoutGenerationService Generation;
    public readonly ParametersEditingService Editing;
    public readonly GeofenceService Geofence;
    public readonly ConfigurationPacker Packer;
    public readonly BleScenariosService Ble;
    public readonly LayoutRepositoryService Repository;
    public readonly SearchService Search;
    public readonly HelpService Help;

    public Session(ILayoutMapper mapper)
    {
        var loggers = NullLoggerFactory.Instance;
        var translators = new KeyTranslator();
        var guideUpdater = new DeviceGuideUpdater(new DeviceGuideParameterHelper(loggers));
        Data = new InMemoryDataService(new Store(), guideUpdater);
        var searchPaths = new SearchPathCreator(loggers);
        var layoutManagement = new LayoutManagement(new ValidationProvider(), searchPaths);
        var tree = new DependencyTree<int>();
        var geofenceTree = new DependencyTree<string>();
        var moderator = new DtModerator<int>(tree, Data, new DependencyBuilder<int>(tree));
        var geofenceModerator = new DtModerator<string>(geofenceTree, Data, new DependencyBuilder<string>(geofenceTree));
        var componentsUpdater = new ComponentsUpdater(Device);
        Generation = new LayoutGenerationService(moderator, geofenceModerator, Data, componentsUpdater,
            new DeviceGuideCreator(translators, new DeviceGuideParameterHelper(loggers), loggers), searchPaths,
            new ConfigurationsInfo(), translators, mapper, layoutManagement);
        Editing = new ParametersEditingService(tree, Data, new OpenConfiguration(loggers), Device,
            new ConfigurationFileValidator(new FtHardware()), guideUpdater, new NoOnlineCheck(), translators);
        var geofenceEditing = new GeofenceParameterEditing(geofenceTree, Data, Device, translators);
        Geofence = new GeofenceService(Data, Device, layoutManagement, translators, componentsUpdater, geofenceModerator,
            geofenceEditing, Editing);
        Packer = new ConfigurationPacker(Data, moderator, Device, new BasicDralavoConfiguration());
        Ble = new BleScenariosService(new BleParameterStorage(Data, Editing), Data, Editing);
        Repository = new LayoutRepositoryService(Data, componentsUpdater, guideUpdater);
        Search = new SearchService(Data, translators, loggers);
        Help = new HelpService(Data, translators, loggers);
    }

    public static async Task<Session> WithLayoutAsync(Layout layout)
    {
        var session = new Session(new FixedLayout(layout));
        var generated = await session.Generation.GenerateLayoutAsync(new LayoutMetadata(), null!);
        Assert.True(generated.IsSuccess, generated.Error);
        return session;
    }

    public string Value(int parameterId) => Data.GetDeviceConfiguration(1, true)!.Properties[parameterId].ParameterValue;

    /// <summary>
    /// A layout of family ATX with one menu item, one frame and one block of the given segments.
    /// </summary>
    public static Layout FtLayout(params Segment[] segments) => new()
    {
        DeviceFamily = DeviceFamily.ATX, HwVersion = "FT3000AA", FmType = "FT3000", Version = "1.1.0.0", SpecId = 1, Keyword = 10,
        MenuItems = [new MenuItem { Frames = [new Frame { Blocks = [new Block { Segments = [.. segments] }] }] }],
    };

    public static Component Number(int id, string defaultValue) =>
        new() { ParameterId = id, ParameterType = LayoutModels.Enums.ParameterType.UInt16, Min = 0, Max = 1000, Default = defaultValue };

    private sealed class FixedLayout(Layout layout) : ILayoutMapper
    {
        public Result<Layout> MapLayoutWithMetadata(LayoutMetadata src) => Result.Ok(layout);
    }

    private sealed class Store : IDataStore
    {
        public DeviceConfiguration? Configuration { get; set; }
        public DeviceGuide? DeviceGuide { get; set; }
        public void Save() { }
        public void Destroy() { }
    }

    private sealed class KeyTranslator : IConfigurationTranslatorFactory, IConfigurationTranslator
    {
        public IConfigurationTranslator GetConfigurationTranslator(DeviceFamily deviceFamily, int specId) => this;
        public string? GetString(string key, string? defaultString = null, TranslationRequirement requirement = default) => defaultString ?? key;
    }

    private sealed class NoOnlineCheck : IPasswordValueValidator
    {
        public Task<Result> ValidateAsync(ConfigurationKeyType passwordType, string password, CancellationToken cancellationToken) =>
            throw new InvalidOperationException("no device");
    }

    internal sealed class FtHardware : IHardwareVersionTypeProvider
    {
        public HardwareInfo GetHardwareInfo() =>
            new() { HardwareVersionTypes = [new HardwareVersionType { Version = "FT3000AA", Family = DeviceFamily.ATX }] };
    }
}
