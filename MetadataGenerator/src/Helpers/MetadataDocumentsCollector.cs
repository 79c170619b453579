/*
 * Loads XML configuration documents for each device family, either from embedded resources in the
 * ResourcesLibrary assembly or from a folder tree, and keeps them in memory per family. It also
 * keeps a registry of spec folders per family. InitFromAssembly and InitFromFileSystem go through
 * LoadDocuments, which loads, validates and stores a family's documents. File-system loads then
 * also scan the "spec" subfolder and register each spec found. Lookups read the cached documents
 * to resolve hardware versions, software lists and device families, and hide filtered families
 * unless the ShowFiltered flag is on. GetSpec loads a registered spec folder's documents on
 * demand, and the reset methods drop cached data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Shared;
using Configurator.Shared.Extensions;
using Configurator.Shared.Helpers;
using Configurator.Shared.Models.Options;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.StaticResources;
using EnsureThat;
using MetadataGenerator.Models;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Hardware;
using MetadataGenerator.SpecExp;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace MetadataGenerator.Helpers
{
    /// <summary>
    /// Acts as the document collector, its initializer and the spec registry at once, so the loaded
    /// documents and the known specs live in a single instance.
    /// </summary>
    public class MetadataDocumentsCollector(
        IDynamicFeaturesChecker dynamicFeaturesChecker,
        IOptions<ConfigurationOptions> configurationOptions,
        BasicDralavoConfiguration dralavoConfiguration)
        : IMetadataDocumentsCollector, IMetadataDocumentsCollectorInitializer, ISpecManifestContainer
    {
        /// <summary>
        /// Holds each loaded family's documents, of mixed types, as deserialized; lookups pick an
        /// entry by its exact runtime type.
        /// </summary>
        private readonly Dictionary<DeviceFamily, List<object>> _familyDocuments = [];
        /// <summary>
        /// Used as a set of SpecInfo keys; the values are placeholder objects that are never read.
        /// </summary>
        private readonly ConcurrentDictionary<SpecInfo, object> _knownSpecManifests = new();
        /// <summary>
        /// Options are read once, at construction.
        /// </summary>
        private readonly ConfigurationOptions _configurationOptions = configurationOptions.Value;
        private readonly IDynamicFeaturesChecker _dynamicFeaturesChecker =
            EnsureArg6.IsNotNull(dynamicFeaturesChecker, null, nameof(dynamicFeaturesChecker));
        private readonly BasicDralavoConfiguration _dralavoConfiguration = dralavoConfiguration;
        /// <summary>
        /// Name of the assembly whose embedded resources LoadDocumentsFromAssembly reads.
        /// </summary>
        private const string AssemblyName = "ResourcesLibrary";
        private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

        public void ResetCollectorData()
        {
            // Clears every family's documents but keeps specs registered with the Custom source,
            // so those survive a full reload.
            _familyDocuments.Clear();
            // Keys on a ConcurrentDictionary returns a snapshot, so removing entries inside this
            // loop does not disturb the enumeration.
            foreach (var knownSpecManifest in _knownSpecManifests.Keys.Where(specInfo => specInfo.Source != ConfigurationSourceType.Custom))
            {
                _knownSpecManifests.TryRemove(knownSpecManifest, out _);
            }
        }

        public void ResetCollectorData(DeviceFamily deviceFamily)
        {
            // Same as the full reset, but only for one family; other families' documents and specs
            // stay, and so do this family's Custom specs.
            _familyDocuments.Remove(deviceFamily);
            
            foreach (var knownSpecManifest in _knownSpecManifests.Keys.Where(
                         specInfo => specInfo.Platform == deviceFamily && specInfo.Source != ConfigurationSourceType.Custom))
            {
                _knownSpecManifests.TryRemove(knownSpecManifest, out _);
            }
        }

        public Result InitFromAssembly(DeviceFamily deviceFamily, string familyName)
        {
            Logger.LogInformation("Initializing {DeviceFamily} configurations from Assembly", deviceFamily);
            return LoadDocuments(deviceFamily, familyName, ConfigurationSourceType.AssemblyResources, null);
        }

        public Result InitFromFileSystem(
            DeviceFamily deviceFamily, string familyName, ConfigurationSourceType sourceType, string path)
        {
            // Only file-based source types are accepted here; AssemblyResources goes through
            // InitFromAssembly.
            if (!sourceType.IsFileSource())
            {
                throw new NotSupportedException($"{nameof(InitFromFileSystem)} does not support source type of {sourceType}");
            }
            
            Logger.LogInformation(
                "Initializing {DeviceFamily} family configurations from File system as {SourceType} configurations from path: `{PathToConfigurations}`", deviceFamily, sourceType, path);
            return LoadDocuments(deviceFamily, familyName, sourceType, path);
        }

        public HardwareVersionType GetHardware(string hardwareVersion)
        {
            // Matches on either Version or BaseOf, ignoring case, over all visible families in
            // hardware order, and returns the first hit or null.
            return GetHardwares().FirstOrDefault(hardware => hardware.Version.Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase)
                                                             || (hardware.BaseOf?.Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase) ?? false));
        }

        public HardwareInfo GetHardwareInfo()
        {
            var hardwares = GetHardwares();
            // Technology strings are comma-separated; values such as "X, y" and "Y" collapse to X
            // and y, because the set ignores case and keeps whichever spelling it meets first
            // after sorting.
            var all = hardwares
                .Where(t => !string.IsNullOrEmpty(t.Technology))
                .SelectMany(t => t.Technology.Split(',').Select(s => s.Trim()))
                .OrderBy(t => t)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            return new HardwareInfo
            {
                HardwareVersionTypes = hardwares,
                TechnologyPriorities = [.. all.Select(p => new TechnologyPriority { Technology = p })]
            };
        }

        public T GetDocument<T>(DeviceFamily deviceFamily, bool deepClone = true) where T : class
        {
            // Returns null, rather than failing, when the family was never loaded or has no
            // document of type T.
            if (!_familyDocuments.TryGetValue(deviceFamily, out var familyDocs))
            {
                return null;
            }

            // Compares the exact runtime type, so a document of a type derived from T is not
            // returned.
            var document = familyDocs.FirstOrDefault(d => d.GetType() == typeof(T)) as T;
            if (document == null)
            {
                return null;
            }
            
            // With deepClone false the cached instance itself is returned, and any change the
            // caller makes shows up for every later reader.
            return deepClone ? document.DeepCloneViaXml() : document;
        }

        public Version GetLatestSoftwareVersion(DeviceFamily deviceFamily)
        {
            var baseExtensions = GetDocument<BaseExtensions>(deviceFamily);
            // Null is returned both when BaseExtensions is missing and when it has no Softwares
            // entries.
            if (baseExtensions == null || baseExtensions.Softwares.Count == 0)
            {
                return null;
            }

            // Relies on list order: the last entry in the document is taken as the latest, with no
            // comparison of versions.
            var latestSoftware = baseExtensions.Softwares.Last();

            // Version.TryParse needs at least major.minor, so "2.1" parses while a bare "2" fails
            // and lands in the error branch.
            if (Version.TryParse(latestSoftware.Version, out var version))
            {
                
                return version;
            }
            
            Logger.LogError("Could not parse latest software version {Version} for {DeviceFamily}",
                latestSoftware.Version, deviceFamily);
            return null;
        }

        public DeviceFamily GetDeviceFamily(string hardwareVersion)
        {
            var family = GetDeviceFamilyWithoutFilter(hardwareVersion);
            // A family listed in FilteredFamilies is reported as Unknown unless the ShowFiltered
            // feature flag is on.
            if (!_dynamicFeaturesChecker.HasFeatureFlag(DynamicFeature.ShowFiltered)
                && _configurationOptions.FilteredFamilies.Contains(family))
            {
                return DeviceFamily.Unknown;
            }

            return family;
        }

        public DeviceFamily GetDeviceFamilyWithoutFilter(string hardwareVersion)
        {
            // Families are visited in dictionary order, so when two families list the same
            // version, whichever is met first wins.
            foreach (var keyValuePair in _familyDocuments)
            {
                // Only the first HardwareVersionTypes document of a family is searched.
                var families = keyValuePair.Value.OfType<HardwareVersionTypes>();
                var hardwares = families.FirstOrDefault();
                if (hardwares?.VersionTypes
                        .Exists(hardwareVersionType => hardwareVersionType.Version
                            .Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase)
                            || (hardwareVersionType.BaseOf?.Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase)?? false)) ?? false)
                {
                    return keyValuePair.Key;
                }
            }

            return DeviceFamily.Unknown;
        }

        public bool IsSpecAvailable(int specId)
        {
            // Matches the Id across all platforms; GetSpec also requires the family to match.
            return _knownSpecManifests.Keys.Any(spec => spec.Id == specId);
        }

        public Result<SpecDocuments> GetSpec(DeviceFamily deviceFamily, int specId)
        {
            // The family must already be loaded, even though the spec documents are read from
            // their own folder.
            if (!_familyDocuments.ContainsKey(deviceFamily))
            {
                Logger.LogWarning("Requested device family ({DeviceFamily}) does not exist", deviceFamily);
                return Result.Fail<SpecDocuments>(string.Format(Resources.RequestedFamilyDoesNotExistFmt_0, deviceFamily));
            }

            // When several registered specs share the Id and family, the first one in key
            // enumeration order is used.
            var knownSpecInfo = _knownSpecManifests.Keys
                .FirstOrDefault(spec => spec.Id == specId && spec.Platform == deviceFamily);

            if(knownSpecInfo == null)
            {
                Logger.LogWarning("No configuration files were found for the requested spec key {SpecId} and device family ({DeviceFamily})",
                    specId, deviceFamily);
                return Result.Fail<SpecDocuments>(string.Format(Resources.NoFilesFoundForSpecFamilyFmt_0_1, specId, deviceFamily));
            }

            var specDirectoryPath = knownSpecInfo.FolderPath;
            
            // A whitespace-only path passes this check and then throws an ArgumentNullException in
            // LoadDocumentsFromFile.
            if (string.IsNullOrEmpty(specDirectoryPath))
            {
                Logger.LogWarning("No path to spec's (Id: {SpecId}; UUID: {Uuid}; family: {DeviceFamily}) was found",
                    specId, knownSpecInfo.SpecDesignator, deviceFamily);
                return Result.Fail<SpecDocuments>(string.Format(Resources.NoPathToSpecFoundFmt_0_1_2, specId, knownSpecInfo.SpecDesignator, deviceFamily));
            }
            
            // ignoreSpecs is false here, so subfolders whose path holds "spec" are read as part of
            // the spec; folders whose path holds "Specs" are still skipped.
            var result = LoadDocumentsFromFile(specDirectoryPath, false);
            // A missing directory, a failed deserialization and an empty folder all end in the
            // same "no files found" failure below.
            if (result is { IsSuccess: true, Value: not null and { Count: > 0 } })
            {
                return Result.Ok(new SpecDocuments(result.Value));
            }
            
            Logger.LogError("No documents found for spec id {SpecId}", specId);
            return Result.Fail<SpecDocuments>(string.Format(Resources.NoFilesFoundForSpecFamilyFmt_0_1, specId, deviceFamily));
        }

        public int[] GetSpecIdsForFamily(DeviceFamily deviceFamily)
        {
            // Distinct is needed because several SpecInfo keys, such as ones from different
            // sources or folders, can carry the same Id.
            return _knownSpecManifests.Keys.Where(spec => spec.Platform == deviceFamily).Select(spec => spec.Id).Distinct().ToArray();
        }

        public List<Software> GetSoftwaresForHardware(Configurator.Configuration.Models.Hardware.HardwareVersionType deviceType)
        {
            var result = new List<Software>();
            if (deviceType == null)
            {
                return result;
            }

            // The family comes from the hardware type itself, and the document is deep-cloned, so
            // the cache is not touched.
            var baseExtensions = GetDocument<BaseExtensions>(deviceType.Family, true);
            if (baseExtensions == null)
            {
                return result;
            }

            foreach (var software in baseExtensions.Softwares
                .Where(c => IsSoftwareValidForHardware(c, deviceType.Version)))
            {
                // Only Version and Title are copied into the result; the rest of each Software
                // entry is dropped.
                result.Add(new Software { Version = software.Version, Title = software.Title });
            }

            return result;
        }

        /// <summary>
        /// A software entry that has any Remove, Add or Replace items counts as valid for every
        /// hardware; only entries without them are checked against their hardware list.
        /// </summary>
        private static bool IsSoftwareValidForHardware(Software software, string deviceName)
        {
            if (software.Remove?.Items?.Count > 0) return true;
            if (software.Add?.Items?.Count > 0) return true;
            if (software.Replace?.Items?.Count > 0) return true;
            if (ComponentFilter.HardwareExistsInHardwareVersions(software.Hardwares, deviceName)) return true;
            return false;
        }
        /// <summary>
        /// Maps a version to the entry that names it in BaseOf: with an entry Version "B2", BaseOf
        /// "B1", passing "B1" returns "B2". In every other case the input comes back unchanged,
        /// including when the family is not loaded.
        /// </summary>
        public string GetBaseOfVersion(DeviceFamily deviceFamily, string hardwareVersion)
        {
            var document = GetDocument<HardwareVersionTypes>(deviceFamily);
            if (document == null)
            {
                return hardwareVersion;
            }
            
            var type = document.VersionTypes
                .FirstOrDefault(h => h.BaseOf?.Equals(hardwareVersion, StringComparison.InvariantCultureIgnoreCase) ?? false);
            if (type == null)
            {
                return hardwareVersion;
            }
            
            return type.Version;
        }
        private static bool FilterHardwareByEnvironment(HardwareVersionType hardware, DralavoEnvironment currentEnvironment)
        {
            // Compares the enum values: hardware is kept when its Environment is at or above the
            // configured environment.
            return hardware.Environment >= currentEnvironment;
        }

        private List<HardwareVersionType> GetHardwares()
        {
            var result = new List<HardwareVersionType>();
            // Families are ordered by DeviceFamilyRules.GetHardwareOrderIndex, and this order
            // decides which match GetHardware finds first.
            DeviceFamily[] orderedFamilies = [.. GetDeviceFamilies().OrderBy(DeviceFamilyRules.GetHardwareOrderIndex)];

            for (var i = 0; i < orderedFamilies.Length; i++)
            {
                DeviceFamily family = orderedFamilies[i];
                // deepClone is false, so the Family assignment below writes into the cached
                // documents themselves.
                var familyDocument = GetDocument<HardwareVersionTypes>(family, false);
                if (familyDocument == null)
                {
                    continue;
                }
                
                result.AddRange(familyDocument.VersionTypes
                    .Where(hwType => FilterHardwareByEnvironment(hwType, _dralavoConfiguration.Environment))
                    .Select(versionType =>
                    {
                        versionType.Family = family;
                        return versionType;
                    }));
            }

            // Entries listing several FmType values are replaced by one entry per value before the
            // list is returned.
            SplitFmTypes(result);
            return result;
        }

        private IEnumerable<DeviceFamily> GetDeviceFamilies(bool applyFilter = true)
        {
            // Starts from every value of the enum, not only the loaded families; families without
            // documents are skipped later by GetHardwares.
            var all = Enum.GetValues(typeof(DeviceFamily)).OfType<DeviceFamily>();
            if (applyFilter && !_dynamicFeaturesChecker.HasFeatureFlag(DynamicFeature.ShowFiltered))
            {
                all = all.Except(_configurationOptions.FilteredFamilies);
            }

            return all;
        }

        public IEnumerable<DeviceFamily> GetAvailableConfigurationDeviceFamilies()
        {
            // The query is deferred: it runs when the caller enumerates it, against the
            // dictionary's keys at that moment.
            var families = _familyDocuments.Keys.AsEnumerable();
            if (!_dynamicFeaturesChecker.HasFeatureFlag(DynamicFeature.ShowFiltered))
            {
                families = families.Except(_configurationOptions.FilteredFamilies);
            }

            return families;
        }

        private static Result<List<object>> LoadDocumentsFromFile(string directoryPath, bool ignoreSpecs, bool isSubfolder = false)
        {
            // Blank paths throw, while a path to a missing directory returns a failed Result
            // instead.
            if (string.IsNullOrWhiteSpace(directoryPath))
            {
                throw new ArgumentNullException(nameof(directoryPath), "The directory path cannot be null or empty");
            }

            if (!Directory.Exists(directoryPath))
            {
                return Result.Fail<List<object>>(string.Format(Resources.DirectoryNotFoundFmt_0, directoryPath));
            }
            
            return LoadDocumentsFromFileCore(directoryPath, ignoreSpecs, isSubfolder);
        }

        private static Result<List<object>> LoadDocumentsFromFileCore(string directoryPath, bool ignoreSpecs, bool isSubfolder)
        {
            var documents = new List<object>();
            // FilesLoader.GetObjectType picks the document type for each file, and files it cannot
            // map are skipped.
            foreach (var filePath in FilesLoader.FilterFilesFromDirectory(directoryPath))
            {
                var type = FilesLoader.GetObjectType(filePath, isSubfolder);
                if (type == null)
                {
                    continue;
                }
                
                var documentResult = XmlHelper.DeserializeFromFile(type, filePath);
                // A single file that fails to deserialize fails the whole load, including every
                // subfolder; no partial list is returned.
                if(documentResult.IsFailure)
                {
                    return Result.Fail<List<object>>(documentResult);
                }

                documents.Add(documentResult.Value);
            }
            
            // Checks are ordinal substring matches on the full path, not only the folder name. If
            // the root path itself contains "Presets", for example, every subfolder is skipped.
            foreach (var directory in Directory.GetDirectories(directoryPath).Where(path => 
                         !path.Contains("Specs") 
                         && !(ignoreSpecs && path.Contains("spec")) 
                         && !path.Contains("localization") 
                         && !path.Contains("Presets")
                         && !path.Contains(".git")))
            {
                // Recursion passes isSubfolder true, which FilesLoader.GetObjectType receives when
                // it maps nested files.
                var result = LoadDocumentsFromFileCore(directory, ignoreSpecs, true);
                if (result.IsFailure)
                {
                    return Result.Fail<List<object>>(result);
                }
                documents.AddRange(result.Value);
            }

            return Result.Ok(documents);
        }

        private static Result<List<object>> LoadDocumentsFromAssembly(string path)
        {
            var documents = new List<object>();
            // Resources are found by the "Configurations.{path}" prefix, where path is the family
            // name passed in from InitFromAssembly.
            foreach (var file in FilesLoader.FilterFilesFromAssembly(AssemblyName, $"Configurations.{path}"))
            {
                var type = FilesLoader.GetObjectType(AssemblyName, file, path);
                if (type == null)
                {
                    continue;
                }
                
                var documentResult = XmlHelper.DeserializeFromResource(type, AssemblyName, file);
                // Unlike file loading, a resource that fails to deserialize is skipped silently,
                // so this method always returns success, possibly with an empty list.
                if (documentResult.IsFailure)
                {
                    continue;
                }

                documents.Add(documentResult.Value);
            }

            return Result.Ok(documents);
        }

        private Result<List<object>> LoadFiles(ConfigurationSourceType sourceType, string familyName, string pathToConfigurations)
        {
            if (sourceType.IsFileSource())
            {
                // ignoreSpecs is true, so spec folders are left out of the family documents;
                // ScanFamilySpecs registers them separately.
                return LoadDocumentsFromFile(pathToConfigurations, true, false);
            }

            if (sourceType == ConfigurationSourceType.AssemblyResources)
            {
                return LoadDocumentsFromAssembly(familyName);
            }

            throw new NotSupportedException($"Loading files for source type {sourceType} is not supported");
            
        }

        private Result LoadDocuments(DeviceFamily deviceFamily, string familyName,
            ConfigurationSourceType sourceType, string pathToConfigurations)
        {
            var loadResult = LoadFiles(sourceType, familyName, pathToConfigurations);
            if(loadResult.IsFailure)
            {
                return loadResult;
            }
            
            var documents = loadResult.Value;
            // An empty load is a failure even when the source read succeeded, which covers an
            // empty folder or an unmatched resource prefix.
            if (documents.Count == 0)
            {
                Logger.LogInformation("Documents collector could not find any files for {FamilyName} device family",
                    familyName);
                return Result.Fail(string.Format(Resources.NoDocumentsCouldBeLoadedForFamilyFmt_0, familyName));
            }

            // ConfigurationDocumentValidator checks the documents before they are stored, so a
            // family missing required documents keeps whatever it had before.
            if (!ConfigurationDocumentValidator.ValidateConfiguration(deviceFamily, documents,
                    out var missingRequiredDocumentNames))
            {
                return Result.Fail(string.Format(Resources.ConfigurationForFamilyAtPathIsMissingRequiredDocumentsFmt_0_1_2,
                    deviceFamily, pathToConfigurations, string.Join(", ", missingRequiredDocumentNames)));
            }

            // Replaces any earlier documents for the family; old spec registrations are not
            // removed here.
            _familyDocuments[deviceFamily] = documents;
            // Assembly loads pass a null path, so specs are only registered for file-system
            // sources.
            if (!string.IsNullOrEmpty(pathToConfigurations))
            {
                ScanFamilySpecs(deviceFamily, Path.Combine(pathToConfigurations, "spec"), sourceType);
            }
            return Result.Ok();
        }

        private void ScanFamilySpecs(DeviceFamily family, string pathToSpecFolder, ConfigurationSourceType source)
        {
            if (!Directory.Exists(pathToSpecFolder))
            {
                return;
            }
            
            Logger.LogInformation("Searching for {DeviceFamily} family specs in {PathToSpecFolder}", family, pathToSpecFolder);
            // Each direct subfolder of "spec" is treated as one spec candidate; deeper folders are
            // not searched here.
            var specFolders = Directory.GetDirectories(pathToSpecFolder);
            Logger.LogInformation("Found {SpecCount} specs", specFolders.Length);
            Logger.LogDebug("Spec list: {SpecList}: ", (object)specFolders);

            foreach (var specSubfolder in specFolders)
            {
                // A subfolder without a Spec2 XML file, or whose file fails to deserialize, is
                // logged and skipped, and the scan goes on.
                var specFile = FilesLoader.FindXmlFileInDirectory<Spec2>(specSubfolder);
                if (specFile == null)
                {
                    Logger.LogDebug("Could not find spec file in {PathToSpecFolder}", specSubfolder);
                    continue;
                }
                
                var deserializeResult = XmlHelper.DeserializeFromFile(typeof(Spec2), specFile);
                if (deserializeResult.IsFailure || deserializeResult.Value is not Spec2 spec2)
                {
                    Logger.LogWarning("Could not retrieve spec file from {PathToSpecFile}", specFile);
                    continue;
                }
                
                // A spec with an empty UUID is skipped, because the UUID string becomes the
                // SpecDesignator that RemoveSpecConfiguration matches on.
                if (spec2.UUID == Guid.Empty)
                {
                    Logger.LogDebug("Spec does not have a valid UUID, path: {PathToSpecFolder}", pathToSpecFolder);
                    continue;
                }
                
                // The subfolder path is stored so that GetSpec can load the spec's documents from
                // it later.
                var specInfo = new SpecInfo(spec2.Id, family, specSubfolder, spec2.UUID.ToString(), source);
                AddSpecConfiguration(specInfo);
            }
        }

        private static void SplitFmTypes(List<HardwareVersionType> types)
        {
            // FindAll returns a new list, so changing types inside the loop is allowed.
            foreach (var type in types.FindAll(h => h.FmType.Split(',').Length > 1))
            {
                // Removes every entry with this Version, compared by exact case, before adding the
                // split entries back.
                types.RemoveAll(t => t.Version.Equals(type.Version, StringComparison.InvariantCulture));

                // For FmType "A, B X" the parts are "A" and " B X". ParseTechnology returns "X",
                // so the new entries get FmType "A X" and "B X".
                var fmTypes = type.FmType.Split(',');
                var technology = ParseTechnology(fmTypes);
                foreach (var fmType in fmTypes)
                {
                    // The new entries copy Version, Attributes, Technology and Family from the
                    // original, and set nothing else.
                    types.Add(new HardwareVersionType
                    {
                        Version = type.Version,
                        FmType = AddTechnologyToType(fmType.Trim(), technology),
                        Attributes = type.Attributes,
                        Technology = type.Technology,
                        Family = type.Family
                    });
                }
            }
        }

        private static string AddTechnologyToType(string fmType, string technology)
        {
            if (string.IsNullOrWhiteSpace(technology))
            {
                return fmType;
            }
            
            // The technology is not appended again when the type already contains it, ignoring
            // case, so "B X" stays "B X".
            if(fmType.Contains(technology, StringComparison.InvariantCultureIgnoreCase))
            {
                return fmType;
            }

            return (fmType + " " + technology).Trim();
        }

        private static string ParseTechnology(string[] fmTypes)
        {
            // Takes the first part with an inner space and treats everything after its first space
            // as the technology, so " B X Y" gives "X Y".
            var fmTypeWithTechnology = Array.Find(fmTypes, t => t.Trim().Contains(' '));
            if (fmTypeWithTechnology == null)
            {
                return "";
            }
            fmTypeWithTechnology = fmTypeWithTechnology.Trim();
            return fmTypeWithTechnology[(fmTypeWithTechnology.IndexOf(' ') + 1)..].Trim();
        }

        /// <summary>
        /// Each read of Keys gives a new snapshot of the registered specs.
        /// </summary>
        public IEnumerable<SpecInfo> KnownSpecConfigurations => _knownSpecManifests.Keys;

        public void RemoveSpecConfiguration(Guid specDesignator)
        {
            // Compares against Guid.ToString(), the default hyphenated form, the same form
            // ScanFamilySpecs stores. Unlike the resets, this removes Custom specs too.
            foreach (var spec in _knownSpecManifests.Keys.Where(spec => spec.SpecDesignator == specDesignator.ToString()).ToArray())
            {
                _knownSpecManifests.TryRemove(spec, out _);
            }
        }

        public void AddSpecConfiguration(SpecInfo spec)
        {
            // TryAdd keeps the existing entry when an equal SpecInfo is already registered.
            _knownSpecManifests.TryAdd(spec, new object());
        }
    }
}
