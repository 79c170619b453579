/*
 * Builds a LayoutMetadata for one hardware version, software version and spec. It loads the
 * hardware's family documents from the documents collector, applies the software extensions to the
 * family Configuration's components, and adds templates, collections, lists and pin-derived
 * hardware attributes. The layout is then filled from the resulting components. Environment
 * settings in the BaseExtensions document can lower the software version used and supply GUIDs
 * whose items are stripped from the software extensions first. Provide mutates one LayoutMetadata
 * and one Configuration step by step, so later steps depend on what earlier ones wrote. Lookup
 * failures and exceptions in component resolution come back as failed Results, not thrown
 * exceptions.
 */
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Device;
using Configurator.StaticResources;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.Models.BaseExtension.Environments;
using MetadataGenerator.Models.Hardware;
using MetadataGenerator.Models.IoTemplates;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Lists;
using MetadataGenerator.Models.PinConfiguration;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator;

public class LayoutProvider : ILayoutProvider
{
    /// <summary>
    /// A single static logger is shared by every instance; the static helpers below also write to
    /// it.
    /// </summary>
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// Only its Connected flag is read, and it is passed into the layout fill context.
    /// </summary>
    private readonly CurrentDevice _currentDevice;

    private readonly IMetadataDocumentsCollector _documentsCollector;

    private readonly ILayoutCleanHelper _layoutCleanHelper;

    /// <summary>
    /// Its Environment value selects the SoftwareEnvironment entry whose version caps and
    /// blocklists apply in GetEnvironmentRestrictions.
    /// </summary>
    private readonly BasicDralavoConfiguration _basicDralavoConfiguration;

    public LayoutProvider(IMetadataDocumentsCollector documentsCollector, ILayoutCleanHelper layoutCleanHelper,
        CurrentDevice currentDevice, BasicDralavoConfiguration basicDralavoConfiguration)
    {
        _documentsCollector = documentsCollector;
        _layoutCleanHelper = layoutCleanHelper;
        _currentDevice = currentDevice;
        _basicDralavoConfiguration = basicDralavoConfiguration;
    }

    /// <summary>
    /// Provide parsed layout for hardwareVersion, appVersion and specID
    /// </summary>
    /// <param name="specId">Filtering spec file</param>
    /// <param name="featureSet">List feature IDs</param>
    /// <param name="resolveComponents">If false, the layout is returned without menu items</param>
    /// <param name="devicePins">List pin configurations, need to resolve pin restrictions</param>
    public Result<LayoutMetadata> Provide(string hardwareVersion, Version softwareVersion, int specId = 1,
        IEnumerable<int> featureSet = null, bool resolveComponents = true, string[] devicePins = null)
    {
        // Checked before any document lookup, so an empty string fails without touching the
        // collector.
        if (string.IsNullOrEmpty(hardwareVersion))
        {
            Log.LogError("HardwareVersion can not be null or empty");
            return Result.Fail<LayoutMetadata>(Resources.VersionNoNull);
        }

        HardwareVersionType hardware = _documentsCollector.GetHardware(hardwareVersion);
        if (hardware == null)
        {
            Log.LogError("Couldn't find hardware for hardware version {HardwareVersion}", hardwareVersion);
            return Result.Fail<LayoutMetadata>(Resources.HardwareNotSupported);
        }

        // The family is the key for every later document lookup, so an Unknown family stops the
        // method here.
        DeviceFamily deviceFamily = hardware.Family;
        if (deviceFamily == DeviceFamily.Unknown)
        {
            Log.LogError("Couldn't get device family for hardware version {HardwareVersion}", hardwareVersion);
            return Result.Fail<LayoutMetadata>(Resources.DeviceFamilyUnknown);
        }

        // This object is edited in place below (version fields, menu items, pin configuration,
        // spec merge) and returned as the result.
        LayoutMetadata mainLayoutMetadata = _documentsCollector.GetDocument<LayoutMetadata>(deviceFamily);
        if (mainLayoutMetadata == null)
        {
            Log.LogError("Couldn't get {DocumentType} document for hardware version {HardwareVersion} from device family {DeviceFamily}",
                typeof(LayoutMetadata).Name, hardwareVersion, deviceFamily);
            return Result.Fail<LayoutMetadata>(Resources.NoLayoutMetadata);
        }

        Configuration mainConfiguration = _documentsCollector.GetDocument<Configuration>(deviceFamily);
        if (mainConfiguration == null)
        {
            Log.LogError("Couldn't get {DocumentType} document for hardware version {HardwareVersion} from device family {DeviceFamily}",
                typeof(Configuration).Name, hardwareVersion, deviceFamily);
            return Result.Fail<LayoutMetadata>(Resources.NoConfiguration);
        }

        // May be null here: GetEnvironmentRestrictions then keeps the requested version, and
        // GetSoftwares fetches the document again and fails with BaseExtensionsDocumentNotFound.
        BaseExtensions baseExtensions = _documentsCollector.GetDocument<BaseExtensions>(deviceFamily);
        var environmentRestrictions = GetEnvironmentRestrictions(baseExtensions, softwareVersion, hardware);
        Result<List<Software>> result1 = GetSoftwares(deviceFamily, environmentRestrictions.SupportedSoftwareVersion);
        if (result1.IsFailure)
        {
            return Result.Fail<LayoutMetadata>(result1.Error);
        }

        List<Software> softwares = result1.Value;

        // The last entry of the filtered list supplies Version and Title. If the list is empty,
        // both become empty strings and support is decided by the spec check alone.
        AddHardwareSoftwareInfo(mainLayoutMetadata, softwares.LastOrDefault(), mainConfiguration, hardware, specId);

        // EndOfLife or SpecNotAvailable overrides the caller's resolveComponents, so such layouts
        // come back without menu items.
        if (mainLayoutMetadata.IsConfigurationSupported != ConfigurationSupport.None)
        {
            Log.LogInformation("Unsupported firmware ({ReasonNotSupported}), will not resolve components", mainLayoutMetadata.IsConfigurationSupported);
            resolveComponents = false;
        }

        // The keyword values were already taken from the existing menu items in
        // AddHardwareSoftwareInfo before the items are cleared here.
        if (!resolveComponents)
        {
            mainLayoutMetadata.MenuItems = new List<MenuItem>();

            return Result.Ok(mainLayoutMetadata);
        }

        // Any exception from here on yields a failed Result carrying only the exception message.
        try
        {
            SpecDocuments spec = null;
            List<CollectionConfiguration> collectionConfigurations = new List<CollectionConfiguration>();
            List<ListConfiguration> listConfigurations = new List<ListConfiguration>();
            // Spec id 1 loads no spec: spec stays null and both spec-specific lists stay empty, so
            // the merges below keep only the family documents.
            if (specId != 1)
            {
                Result<SpecDocuments> specResult = _documentsCollector.GetSpec(deviceFamily, specId);
                if (specResult.IsFailure)
                {
                    return Result.Fail<LayoutMetadata>(specResult.Error);
                }

                spec = specResult.Value;

                // A spec without collection or list documents contributes empty lists rather than
                // null.
                collectionConfigurations = spec.GetDocument<CollectionConfigurations>()?.Configurations
                    ?? new List<CollectionConfiguration>();
                listConfigurations = spec.GetDocument<ListConfigurations>()?.Configurations
                    ?? new List<ListConfiguration>();
            }

            // The order matters: placeholders become items, the softwares are narrowed for the
            // hardware and spec, blocked GUIDs are removed, and only then are the softwares
            // applied to the configuration.
            ComponentFilter.ReplaceSoftwarePlaceholdersWithItems(mainConfiguration.Components, softwares);
            ComponentFilter.UpdateSoftwaresForExtendedHardware(softwares, hardwareVersion);
            
            ComponentFilter.UpdateSoftwaresForHardware(softwares, hardwareVersion, spec?.GetSpec());
            FilterFilesByRestrictions(softwares, environmentRestrictions.GuidsToRemove);

            UpdateConfigurationWithSoftwares(mainConfiguration, softwares);

            // Templates are added after the software edits, so they act on the already modified
            // component set.
            ComponentProcessingHelper.AddTemplates(mainConfiguration,
                _documentsCollector.GetDocument<IOTemplates>(deviceFamily));

            // Not null-checked; a missing document throws and is turned into a failed Result by
            // the catch. The merged list replaces Configurations on the family document object.
            CollectionConfigurations collections = _documentsCollector.GetDocument<CollectionConfigurations>(deviceFamily);
            collections.Configurations = collections.GetMerged(collectionConfigurations);

            ListConfigurations lists = _documentsCollector.GetDocument<ListConfigurations>(deviceFamily);
            lists.Configurations = lists.GetMerged(listConfigurations);

            ComponentProcessingHelper.AddCollectionValues(mainConfiguration.Components, collections);
            ComponentProcessingHelper.AddLists(mainConfiguration.Components, lists);

            // Runs after collections and lists are attached, so it sees the completed components.
            ComponentFilter.RemoveNotMatchingCustomIoItems(mainConfiguration.Components);

            // A null featureSet skips feature filtering entirely, while an empty set is still
            // passed on to the helper.
            if (featureSet != null)
            {
                ComponentProcessingHelper.RemoveNotMatchingFeatures(mainConfiguration, featureSet.ToList());
            }

            // Parses the software version set earlier; an empty or malformed string throws here
            // and the catch returns a failed Result.
            var layout = Version.Parse(mainLayoutMetadata.Version);
            PinConfigurations pinsConfigurations = _documentsCollector.GetDocument<PinConfigurations>(deviceFamily);
            // Stays null when the family has no PinConfigurations document, which makes
            // ResolveHwAttributes add no pin options.
            mainLayoutMetadata.PinConfiguration = pinsConfigurations?.GetPinConfiguration(hardwareVersion, layout);

            List<string> hardwareAttributes =
                ResolveHwAttributes(hardware.GetListOfAttributes(layout), mainLayoutMetadata.PinConfiguration,
                    devicePins);

            ComponentProcessingHelper.FilterComponentsByHwAttribute(mainConfiguration, hardwareAttributes);

            // The spec layout is merged after component filtering and before Fill, so Fill sees
            // both the family and the spec layout items.
            if (spec != null)
            {
                mainLayoutMetadata.Merge(spec.GetLayout());
            }

            // Built on the final, filtered components and the merged list configurations; the same
            // instance later supplies the certificate groups.
            var uiItemsParser = new UiItemsParser(mainConfiguration.Components, lists.Configurations);
            LayoutModals layoutModals = _documentsCollector.GetDocument<LayoutModals>(deviceFamily);

            mainLayoutMetadata.Fill(new LayoutContext
            {
                UiItemsParser = uiItemsParser,
                IsDeviceConnected = _currentDevice.Connected,
                LayoutModals = layoutModals,
            }, new ContainerContext());

            // Cleanup runs after Fill; certificate groups are read from the parser only after both
            // steps.
            _layoutCleanHelper.CleanupLayout(mainLayoutMetadata);
            mainLayoutMetadata.CertificateGroups = uiItemsParser.GetCertificateGroups();

            return Result.Ok(mainLayoutMetadata);
        }
        catch (Exception e)
        {
            return Result.Fail<LayoutMetadata>(e.Message);
        }
    }

    /// <summary>
    /// Carries the software version to filter by and the feature GUIDs whose items are stripped
    /// from the software extensions.
    /// </summary>
    private record EnvironmentRestrictions(Version SupportedSoftwareVersion, string[] GuidsToRemove);

    /// <summary>
    /// With no document or no matching environment, the requested version is kept and nothing is
    /// blocked. Otherwise the environment's exclusive upper bound caps the version: a null request
    /// takes the cap, and a higher request is lowered to it. A hardware override bound then
    /// replaces the version outright, even if it is higher. Example: request 1.5 with environment
    /// bound 2.0 stays 1.5, and a hardware override bound of 1.3 then turns it into
    /// 1.2.MaxValue.MaxValue.
    /// </summary>
    private EnvironmentRestrictions GetEnvironmentRestrictions(BaseExtensions document, Version softwareVersion, HardwareVersionType hardware)
    {
        SoftwareEnvironment environment = document?.Environments?.GetEnvironment(_basicDralavoConfiguration.Environment);
        if (environment == null)
        {
            return new EnvironmentRestrictions(softwareVersion, Array.Empty<string>());
        }
        
        Version environmentVersion = ToVersionLessThan(environment.SoftwareVersionLessThan);
        if (softwareVersion == null)
        {
            softwareVersion = environmentVersion;
        }
        else if (environmentVersion != null && softwareVersion > environmentVersion)
        {
            Log.LogInformation("Software version `{SoftwareVersion}` changing to environment version `{EnvironmentVersion}` due environment restrictions",
                softwareVersion, environmentVersion);
            softwareVersion = environmentVersion;
        }
        
        HardwareOverride hardwareOverride = environment.HardwareOverrides?.GetHardwareOverride(hardware.Version);
        Version supportedVersion = ToVersionLessThan(hardwareOverride?.SoftwareVersionLessThan);
        if (supportedVersion != null)
        {
            Log.LogInformation("Software version `{SoftwareVersion}` changing to supported by hardware version `{SupportedVersion}` due environment restrictions",
                softwareVersion, supportedVersion);
            softwareVersion = supportedVersion;
        }
        
        // Override GUIDs come first and environment GUIDs are appended after them. Distinct drops
        // repeats, so a GUID listed in both appears once.
        var hardwareOverrideGuidsToRemove = hardwareOverride?.FeatureBlocklist?.Features
            ?.Select(feature => feature.Guid) ?? [];
        var guidsToRemove = environment.FeatureBlocklist?.Features?.Select(feature => feature.Guid) ?? [];
        var guids = hardwareOverrideGuidsToRemove.Concat(guidsToRemove).Distinct().ToArray();
        return new EnvironmentRestrictions(softwareVersion, guids);
    }
    
    private static Version ToVersionLessThan(string version)
    {
        if (version == null)
        {
            return null;
        }

        Version minVersion = version.ToVersion();
        if (minVersion.Revision > 0)
        {
            return new Version(minVersion.Major, minVersion.Minor, minVersion.Build, minVersion.Revision - 1);
        }
        if (minVersion.Build > 0)
        {
            return new Version(minVersion.Major, minVersion.Minor, minVersion.Build - 1, int.MaxValue);
        }
        if (minVersion.Minor > 0)
        {
            return new Version(minVersion.Major, minVersion.Minor - 1, int.MaxValue, int.MaxValue);
        }
        if (minVersion.Major > 0)
        {
            return new Version(minVersion.Major - 1, int.MaxValue, int.MaxValue, int.MaxValue);
        }
        
        return minVersion;
    }

    /// <summary>
    /// An empty GUID array returns before any logging. Otherwise the add and replace item lists of
    /// each software and of each of its hardware entries are filtered; a null Hardwares list is
    /// treated as empty.
    /// </summary>
    private static void FilterFilesByRestrictions(List<Software> softwares, string[] guidsToRemove)
    {
        if (guidsToRemove.Length == 0)
        {
            return;
        }
        
        Log.LogInformation("Trying to remove components by GUIDs: {Guids}", string.Join(", ", guidsToRemove));
        foreach (Software software in softwares)
        {
            ComponentProcessingHelper.RemoveElementsByGuid(software.Add?.Items, guidsToRemove);
            ComponentProcessingHelper.RemoveElementsByGuid(software.Replace?.Items, guidsToRemove);

            foreach (Hardware hardware in software.Hardwares ?? new List<Hardware>())
            {
                ComponentProcessingHelper.RemoveElementsByGuid(hardware.Add?.Items, guidsToRemove);
                ComponentProcessingHelper.RemoveElementsByGuid(hardware.Replace?.Items, guidsToRemove);
            }
        }
    }

    /// <summary>
    /// Each software is applied in list order as remove, then replace, then add. A later software
    /// therefore works on the configuration already changed by earlier ones.
    /// </summary>
    internal static void UpdateConfigurationWithSoftwares(Configuration baseConfiguration, List<Software> softwares)
    {
        foreach (Software software in softwares)
        {
            ComponentProcessingHelper.RemoveAllItems(baseConfiguration, software);
            ComponentProcessingHelper.ReplaceAllItems(baseConfiguration, software);
            ComponentProcessingHelper.AddAllItems(baseConfiguration, software);
        }
    }

    /// <summary>
    /// Any exception from FilterSoftwares is collapsed into SoftwareVersionNotFound, and the
    /// original exception is discarded.
    /// </summary>
    private Result<List<Software>> GetSoftwares(DeviceFamily deviceFamily, Version softwareVersion)
    {
        BaseExtensions baseExtensions = _documentsCollector.GetDocument<BaseExtensions>(deviceFamily);
        if (baseExtensions == null)
        {
            return Result.Fail<List<Software>>(Resources.BaseExtensionsDocumentNotFound);
        }

        try
        {
            return Result.Ok(ComponentFilter.FilterSoftwares(baseExtensions, softwareVersion));
        }
        catch
        {
            return Result.Fail<List<Software>>(Resources.SoftwareVersionNotFound);
        }
    }

    /// <summary>
    /// Keywords are set first because they read the menu items currently on the layout. Null
    /// software or hardware values become empty strings or DeviceFamily.Unknown.
    /// </summary>
    private void AddHardwareSoftwareInfo(LayoutMetadata layoutMetadata, Software currentSoftware,
        Configuration baseFile, HardwareVersionType hardware, int specId)
    {
        TrySetKeywords(baseFile, layoutMetadata);

        layoutMetadata.Version = currentSoftware?.Version ?? "";
        layoutMetadata.HwVersion = hardware?.Version ?? "";
        layoutMetadata.SpecId = specId;
        layoutMetadata.Title = currentSoftware?.Title ?? "";
        layoutMetadata.FmType = hardware?.FmType ?? "";
        layoutMetadata.DeviceFamily = hardware?.Family ?? DeviceFamily.Unknown;
        layoutMetadata.IsConfigurationSupported = ResolveConfigurationSupport(currentSoftware, specId);
    }

    /// <summary>
    /// Collects the ParameterId of every password box across all menu item segments. Keyword uses
    /// the configuration's Key parameter when one exists, otherwise 10 if a password box uses 10,
    /// otherwise 0. RecoveryKeyword is 11 when a password box uses 11, otherwise 0.
    /// </summary>
    private static void TrySetKeywords(Configuration baseFile, LayoutMetadata layoutMetadata)
    {
        HashSet<int> parameters = layoutMetadata.MenuItems
            .SelectMany(x => x.Frames).SelectMany(f => f.Blocks).SelectMany(b => b.Segments).Select(s => s.PasswordBox)
            .Where(x => x != null).Select(x => x.ParameterId).ToHashSet();

        layoutMetadata.Keyword = baseFile?.Key?.ParameterId ?? (parameters.Contains(10) ? 10 : 0);
        layoutMetadata.RecoveryKeyword = parameters.Contains(11) ? 11 : 0;
    }

    /// <summary>
    /// The EOL check wins over the spec check. Spec ids of 1 or below skip the availability lookup
    /// and count as supported.
    /// </summary>
    private ConfigurationSupport ResolveConfigurationSupport(Software software, int specId)
    {
        if (software?.Eol == true)
        {
            Log.LogInformation("Configuration is not supported, because software `{SoftwareVersion}` for FW `{SoftwareTitle}` is EOL",
                software.Version, software.Title);
            return ConfigurationSupport.EndOfLife;
        }

        if (specId > 1 && !_documentsCollector.IsSpecAvailable(specId))
        {
            Log.LogInformation("Configuration is not supported, because spec Id: {SpecId} is not available", specId);
            return ConfigurationSupport.SpecNotAvailable;
        }

        return ConfigurationSupport.None;
    }

    /// <summary>
    /// Adds the pin options to the list it receives and returns that same instance; a null pin
    /// configuration adds nothing.
    /// </summary>
    private static List<string> ResolveHwAttributes(List<string> hardwareAttributes,
        DevicePinConfiguration pinConfiguration, string[] devicePins)
    {
        IEnumerable<string> possibleAttributes = pinConfiguration?.GetAllPossiblePinOptions(devicePins) ?? [];

        hardwareAttributes.AddRange(possibleAttributes);

        return hardwareAttributes;
    }
}
