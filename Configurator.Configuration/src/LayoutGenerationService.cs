/*
 * Turns layout metadata into a saved device configuration and returns a `GeneratedLayout` for it.
 * `GenerateLayoutAsync` first checks that configuration is supported, maps the metadata to a
 * `Layout`, and has layout management collect its parameters. It then translates the layout and
 * builds dependency trees for the integer-keyed parameters and, when a geofence frame exists, for
 * the string-keyed geofence values. The two tree responses are merged into the returned result,
 * and the configuration is then persisted. The two dependency-tree moderators keep state between
 * calls, and `SaveConfigurationAsync` reads their current contexts, so trees must be built before
 * saving.
 */
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers;
using Configurator.Configuration.LayoutModifiers.Visitors;
using Configurator.Configuration.Mappers;
using Configurator.Configuration.Models;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using EnsureThat;
using Localization.Client;
using MetadataGenerator.Models.Layout;
using System.Runtime.InteropServices;
using Configurator.StaticResources;
using Frame = Configurator.LayoutModels.Frame;
using FrameType = Configurator.LayoutModels.FrameType;

namespace Configurator.Configuration;

public class LayoutGenerationService
{
    private readonly IComponentsUpdater _componentsUpdater;
    private readonly IDeviceGuideCreator _deviceGuideCreator;
    private readonly ISearchPathCreator _searchPathCreator;
    /// <summary>
    /// Keyed by int parameter ids; its current context dictionary becomes the saved `Properties`
    /// and feeds the device guide.
    /// </summary>
    private readonly IDtModerator<int> _parameterDtModerator;
    /// <summary>
    /// Keyed by string geofence ids; only used when the layout holds a geofence frame, and its
    /// contexts become the saved `GeofenceProperties`.
    /// </summary>
    private readonly IDtModerator<string> _geofenceDtModerator;
    private readonly IDataService _dataService;
    private readonly ConfigurationsInfo _configurationsInfo;
    private readonly IConfigurationTranslatorFactory _configurationTranslatorFactory;
    private readonly ILayoutMapper _layoutMapper;
    private readonly ILayoutManagement _layoutManagement;

    public LayoutGenerationService(
        IDtModerator<int> parameterDtModerator,
        IDtModerator<string> geofenceDtModerator,
        IDataService dataService,
        IComponentsUpdater componentsUpdater,
        IDeviceGuideCreator deviceGuideCreator,
        ISearchPathCreator searchPathCreator,
        ConfigurationsInfo configurationsInfo,
        IConfigurationTranslatorFactory configurationTranslatorFactory,
        ILayoutMapper layoutMapper,
        ILayoutManagement layoutManagement)
    {
        _componentsUpdater = componentsUpdater;
        _deviceGuideCreator = deviceGuideCreator;
        _searchPathCreator = searchPathCreator;
        _parameterDtModerator = parameterDtModerator;
        _geofenceDtModerator = geofenceDtModerator;
        _dataService = dataService;
        _configurationsInfo = configurationsInfo;
        _configurationTranslatorFactory = configurationTranslatorFactory;
        _layoutMapper = layoutMapper;
        _layoutManagement = layoutManagement;
    }

    /// <summary>
    /// Reports unsupported layouts, mapping failures and tree failures as failed results, not
    /// exceptions. On success the layout has already been stored, so the returned `Id` and
    /// `Layout.ConfigurationId` hold the id from the data service.
    /// </summary>
    public async Task<Result<GeneratedLayout>> GenerateLayoutAsync(
        LayoutMetadata layout,
        Func<ILayoutElement, CurrentDevice, IDtModerator<int>, Task<DtResponse>> loadDeviceSettingsFilter,
        List<RawDeviceParameter> parameterObjects = null, DeviceOptions deviceOptions = null, FileOptions fileOptions = null,
        bool failIfUnsupported = false)
    {
        // The support check runs only when `failIfUnsupported` is true; otherwise an unsupported
        // layout is still generated and the result's `IsConfigurationSupported` is false.
        if(failIfUnsupported && layout.IsConfigurationSupported != ConfigurationSupport.Yes)
        {
            // `MissingMinimumFirmware` formats the message with the minimum configurable firmware
            // for the layout's device family, `MissingSpecification` has its own message, and
            // every other non-Yes value gets the generic not-supported message.
            return layout.IsConfigurationSupported switch
            {
                ConfigurationSupport.MissingMinimumFirmware => Result.Fail<GeneratedLayout>(
                    string.Format(
                        Resources.ConfigurationFileFwVersionNotSupportedFormat,
                        _configurationsInfo.GetMinConfigurableFirmwareVersion(layout.DeviceFamily))),
                ConfigurationSupport.MissingSpecification => Result.Fail<GeneratedLayout>(
                    Resources.ConfigurationFileSpecNotSupported),
                _ => Result.Fail<GeneratedLayout>(Resources.ConfigurationFileNotSupported),
            };
        }

        Result<Layout> mapLayoutResult = _layoutMapper.MapLayoutWithMetadata(layout);

        if (mapLayoutResult.IsFailure)
        {
            return Result.Fail<GeneratedLayout>(mapLayoutResult);
        }

        Layout mappedLayout = mapLayoutResult.Value;
        IConfigurationTranslator parameterConfigurationTranslator = _configurationTranslatorFactory.GetConfigurationTranslator(mappedLayout.DeviceFamily, mappedLayout.SpecId);
        // Null when no parameter objects are given; `Cast` throws if any element is not a
        // `RawParameter<int>`.
        List<RawParameter<int>> externalParameters = parameterObjects?.Cast<RawParameter<int>>().ToList();
        // The returned collector supplies the parameter contexts, geofence contexts and UI
        // dependables that the dependency trees are built from.
        ParameterCollector parameterCollector = _layoutManagement.UpdateLayout(mappedLayout, parameterConfigurationTranslator, deviceOptions?.OnlineDevice, externalParameters);

        // The same translator chosen for the layout's device family and spec id is applied to the
        // mapped layout and all of its children.
        mappedLayout.TranslateWithChildren(parameterConfigurationTranslator);

        Result<DtResponse> dtResponseResult = await GenerateDependencyTrees(mappedLayout, parameterCollector, externalParameters, deviceOptions?.OnlineDevice, loadDeviceSettingsFilter);

        if (dtResponseResult.IsFailure)
        {
            return Result.Fail<GeneratedLayout>(dtResponseResult);
        }

        GeneratedLayout generatedLayout = GetLayoutGenerationResultFromLayout(mappedLayout, dtResponseResult.Value, deviceOptions, fileOptions);
        await SaveConfigurationAsync(generatedLayout, fileOptions);
        return Result.Ok(generatedLayout);
    }

    /// <summary>
    /// Builds and updates the tree through the moderator, then, if a filter is given, awaits it
    /// with the same moderator and merges its response into the build response. Only after that are
    /// the latest values written back into the element, so the element reflects any values the
    /// filter changed. This method itself always returns a successful result.
    /// </summary>
    public static async Task<Result<DtResponse>> GenerateDependencyTree<T>(
        ILayoutElement element,
        ConfigurationParameters<T> configParams,
        IEnumerable<IDependable> dependableUi,
        CurrentDevice onlineDevice,
        Func<ILayoutElement, CurrentDevice, IDtModerator<T>, Task<DtResponse>> loadDeviceSettingsFilterAsync,
        GenerateDependencyTreeServices<T> services
    )
    {
        DtResponse buildResult = services.DtModerator.BuildAndUpdateDependencyTree(configParams, dependableUi);
        if (loadDeviceSettingsFilterAsync is not null)
        {
            DtResponse filteringResult = await loadDeviceSettingsFilterAsync(element, onlineDevice, services.DtModerator);
            buildResult.MergeWith(filteringResult);
        }

        services.ComponentsUpdater.UpdateLayoutElementWithLatestValues(element, services.DtModerator.GetCurrentParameterContextDictionary());
        return Result.Ok(buildResult);
    }

    /// <summary>
    /// The parameter tree covers the whole element and receives the caller's filter. The geofence
    /// tree covers only the geofence frame and gets no filter. A failure in either is returned as
    /// is.
    /// </summary>
    private async Task<Result<DtResponse>> GenerateDependencyTrees(
        ILayoutElement element,
        ParameterCollector elementParameters,
        ICollection<RawParameter<int>> externalParameters,
        CurrentDevice onlineDevice,
        Func<ILayoutElement, CurrentDevice, IDtModerator<int>, Task<DtResponse>> loadDeviceSettingsFilterAsync)
    {
        Result<DtResponse> parameterTreeResult = await GenerateDependencyTree(
                element,
                new ConfigurationParameters<int>(elementParameters.ParameterContexts.Values, externalParameters),
                elementParameters.UiDependables.Values,
                onlineDevice,
                loadDeviceSettingsFilterAsync,
                new GenerateDependencyTreeServices<int>(_parameterDtModerator, _componentsUpdater));

        if (parameterTreeResult.IsFailure)
        {
            return Result.Fail<DtResponse>(parameterTreeResult);
        }

        // When no geofence frame is found, the parameter response is returned alone and the
        // geofence moderator is not touched.
        Frame geofenceFrame = element.FindElement<Frame>(static frame => frame.Type == FrameType.Geofence);
        if(geofenceFrame is null)
        {
            return parameterTreeResult;
        }

        // Geofence contexts come from the same collector but are passed without external
        // parameters, since those are int-keyed.
        Result<DtResponse> geofenceTreeResult = await GenerateDependencyTree(
                geofenceFrame,
                new ConfigurationParameters<string>(elementParameters.GeofenceContexts.Values),
                elementParameters.UiDependables.Values,
                onlineDevice,
                null,
                new GenerateDependencyTreeServices<string>(_geofenceDtModerator, _componentsUpdater));

        if (geofenceTreeResult.IsFailure)
        {
            return Result.Fail<DtResponse>(geofenceTreeResult);
        }

        // `MergeWith` changes the parameter response object in place, so the returned response is
        // that same instance with the geofence data added.
        DtResponse result = parameterTreeResult.Value;
        result.MergeWith(geofenceTreeResult.Value);
        return Result.Ok(result);
    }

    /// <summary>
    /// Must run after the trees are built, because it reads the moderators' current context
    /// dictionaries rather than values from the generated layout. The id returned by the insert is
    /// written to both the result and its layout.
    /// </summary>
    private async Task SaveConfigurationAsync(GeneratedLayout layoutGenerationResult, FileOptions fileOptions = null)
    {
        EnsureArg6.IsNotNull(layoutGenerationResult);
        EnsureArg6.IsNotNull(layoutGenerationResult.Layout);

        Dictionary<int, ParameterContext> parameterContexts = _parameterDtModerator.GetCurrentParameterContextDictionary();
        Dictionary<string, ParameterContext> geofenceContexts = _geofenceDtModerator.GetCurrentParameterContextDictionary();

        DeviceConfiguration deviceConfiguration = new()
        {
            Layout = layoutGenerationResult.Layout,
            DeviceGuide = _deviceGuideCreator.Create(layoutGenerationResult.Layout, parameterContexts, _searchPathCreator),
            Properties = parameterContexts,
            GeofenceProperties = geofenceContexts,
            FileName = fileOptions?.FileName,
            FotaFileId = fileOptions?.FotaFileId ?? 0
        };

        layoutGenerationResult.Id = await _dataService.InsertDeviceConfigurationAsync(deviceConfiguration);
        layoutGenerationResult.Layout.ConfigurationId = layoutGenerationResult.Id;
    }

    /// <summary>
    /// Initial values come from the merged tree response: visibilities, warnings and the updated
    /// parameter and geofence pairs, each key/value pair turned into a raw parameter.
    /// </summary>
    private GeneratedLayout GetLayoutGenerationResultFromLayout(Layout layout, DtResponse dtResponse, DeviceOptions deviceOptions, FileOptions fileOptions)
    {
        return new GeneratedLayout
        {
            SpecId = layout.SpecId,
            FmType = layout.FmType,
            HwVersion = layout.HwVersion,
            Version = layout.Version,
            Title = layout.Title,
            Warnings = dtResponse.Warnings,
            DeviceFamily = layout.DeviceFamily,
            DeviceStatusWindow = layout.DeviceStatusWindow,
            InitialValues = new()
            {
                Visibilities = dtResponse.Visibilities,
                BindableLists = GenerateInitialListValues(layout),
                Parameters = dtResponse.UpdatedParameters.Select(kvp => new RawDeviceParameter(kvp.Key, kvp.Value)).ToList(),
                GeofenceParameters = dtResponse.UpdatedGeofenceParameters.Select(kvp => new RawParameter<string>(kvp.Key, kvp.Value)).ToList()
            },
            MenuItems = layout.MenuItems.Select(menuItem => new TranslatableName(menuItem.LocalizationKey ?? string.Empty, menuItem.Name ?? string.Empty, menuItem.Index)).ToList(),
            Layout = layout,
            Imei = deviceOptions?.OnlineDevice?.Imei,
            SupportsLvcanFileUpload = deviceOptions?.OnlineDevice?.SupportsLvcanFileUpload ?? false,
            FileName = fileOptions?.FileName,
            FotaFileId = fileOptions?.FotaFileId ?? 0,
            IsConfigurationSupported = layout.IsConfigurationSupported == ConfigurationSupport.Yes,
            Alerts = AlertGenerator.GenerateLayoutAlerts(layout, _configurationsInfo, deviceOptions?.OnlineDevice),
            ParameterSaveBanners = BannerGenerator.GetParameterSavingBanners(layout.DeviceFamily),
            ParameterConfiguration = new ParameterConfiguration(layout.Keyword, layout.RecoveryKeyword)
        };
    }

    /// <summary>
    /// The property pattern skips components whose `ListConfig` is null or not bindable. For
    /// example, with three list components of which only one is bindable, a single entry is
    /// produced, carrying that list's name and items.
    /// </summary>
    private static List<InitialBindableListValues> GenerateInitialListValues(Layout layout)
    {
        return [.. layout.FindAllComponents(static comp => comp.ListConfig is { IsBindable: true }).Select(static comp => new InitialBindableListValues { ListName = comp.ListConfig.Name, Items = comp.ListConfig.Items })];
    }
}
