/*
 * Registers one common translator per device family and hands out per-spec translators built
 * lazily on top of it. Each setup call builds a translator source from embedded resources, a resx
 * folder or DTO dictionaries, initializes it and stores it as spec id 1 of that family. A lookup
 * for another spec id loads the localization resx folder of that spec from the manifest, merges it
 * over the common dictionaries and caches the result. A missing manifest entry or a load error
 * falls back to the common translator. A family must be registered before its first lookup.
 */
using System.Collections.Concurrent;
using Configurator.Base;
using Configurator.Base.Device;
using Localization.Client;
using Localization.Client.StringsTranslation;
using Localization.StringsTranslation;
using MetadataGenerator.Helpers;
using Microsoft.Extensions.Logging;
using Configurator.Base;
using Configurator.Shared.Web;

namespace Localization;

public class ConfigurationTranslatorFactory : IConfigurationTranslatorFactory, IConfigurationTranslatorFactorySetup
{
   private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
   private const string SpecLocalizationFolderName = "localization";
   private readonly ILoggerFactory _loggerFactory;
   private readonly ISpecManifestContainer _specManifestContainer;
   /// <summary>
   /// Outer key is the device family, inner key the spec id; slot 1 holds the family's common
   /// translator, and other slots cache whatever CreateSpecTranslator returned, including the
   /// common fallback, so a failed spec is not retried.
   /// </summary>
   private readonly ConcurrentDictionary<DeviceFamily, ConcurrentDictionary<int, IConfigurationTranslator>> _translators = new();

   public ConfigurationTranslatorFactory(ILoggerFactory loggerFactory, ISpecManifestContainer specManifestContainer)
   {
      _loggerFactory = loggerFactory;
      _specManifestContainer = specManifestContainer;
   }

   public IConfigurationTranslator GetConfigurationTranslator(DeviceFamily deviceFamily, int specId)
   {
      // An unregistered family throws instead of falling back, so setup must run first.
      if (!_translators.TryGetValue(deviceFamily, out var deviceFamilyTranslators))
      {
         throw new KeyNotFoundException($"Translations for family '{deviceFamily}' not found");
      }

      // search for a spec-specific first
      if (deviceFamilyTranslators.TryGetValue(specId, out var translator))
      {
         return translator;
      }

      // if it does not exist, load the spec configuration file
      var specTranslator = CreateSpecTranslator(deviceFamily, specId);

      // Two concurrent first lookups can both build a translator; TryAdd keeps the first one
      // cached while each caller gets the instance it built.
      deviceFamilyTranslators.TryAdd(specId, specTranslator);
      return specTranslator;
   }

   public void AddEmbeddedTranslator(DeviceFamily deviceFamily, string familyName)
   {
      AddTranslator(deviceFamily, () => CreateEmbeddedTranslator(familyName));
   }

   public void AddTranslatorFromPath(DeviceFamily deviceFamily, string pathToTranslations)
   {
      AddTranslator(deviceFamily, ()=>CreateResxFilesTranslator(pathToTranslations));
   }

   public void AddTranslatorFromDictionary(DeviceFamily deviceFamily, IEnumerable<LanguageDictionaryDto> translations)
   {
      AddTranslator(deviceFamily, () => CreateDictionaryTranslator(translations));
   }

   public IConfigurationTranslatorFactory GetFactory()
   {
      return this;
   }

   /// <summary>
   /// Virtual so a subclass can substitute the translator sources, including the resx reader used
   /// for spec folders.
   /// </summary>
   protected virtual IConfigurationTranslatorSetup CreateEmbeddedTranslator(string familyName) => new EmbeddedResourcesTranslator(familyName, _loggerFactory);
   protected virtual IConfigurationTranslatorSetup CreateResxFilesTranslator(string pathToTranslations) => new ResxFilesTranslator(pathToTranslations, _loggerFactory);
   protected virtual IConfigurationTranslatorSetup CreateDictionaryTranslator(IEnumerable<LanguageDictionaryDto> translations) => new DictionaryTranslator(translations, _loggerFactory);
   protected virtual IConfigurationTranslatorSetup CreateDictionaryTranslator(IEnumerable<LanguageDictionary> translations) => new DictionaryTranslator(translations, _loggerFactory);

   private static List<LanguageDictionary> MergeLanguageDictionaries(List<LanguageDictionary> primaryDictionaries, List<LanguageDictionary> specDictionaries)
   {
      var mergedDictionaries = new List<LanguageDictionary>();
      // Only cultures in the common set survive: with primary en and de and spec de and fr, the
      // result is en unchanged plus de merged, and fr is dropped.
      foreach (var primaryDictionary in primaryDictionaries)
      {
         var specDictionary = specDictionaries.FirstOrDefault(fd => fd.Culture == primaryDictionary.Culture);
         if (specDictionary == null)
         {
            // add the translation only as it is
            mergedDictionaries.Add(primaryDictionary);
            continue;
         }

         // Merge overridden spec specific values into the main translations for given culture 
         var updatedDictionary = primaryDictionary.CreateMergedWith(specDictionary);
         mergedDictionaries.Add(updatedDictionary);
      }

      return mergedDictionaries;
   }

   private void AddTranslator(DeviceFamily deviceFamily, Func<IConfigurationTranslatorSetup> translatorFactory)
   {
      // Initialize runs before the translator is taken, so a loading failure throws here and
      // nothing is registered.
      var translatorSetup = translatorFactory();
      translatorSetup.Initialize();

      AddCommonTranslator(deviceFamily, translatorSetup.GetTranslator());
   }

   private IConfigurationTranslator CreateSpecTranslator(DeviceFamily deviceFamily, int specId)
   {
      var common = _translators[deviceFamily][1];

      // More than one manifest entry with this id and platform makes SingleOrDefault throw outside
      // the try, so that exception reaches the caller.
      var specInfo = _specManifestContainer.KnownSpecConfigurations.SingleOrDefault(sd => sd.Id == specId && sd.Platform == deviceFamily);
      if (specInfo == null)
      {
         Log.LogWarning("Spec configuration {SpecId} for {DeviceFamily} not found", specId, deviceFamily);
         return common;
      }

      // A missing localization folder or main resx file, or a common translator that is not a
      // TranslatorBase, lands in the catch and yields the common translator.
      try
      {
         var resxFilesPath = Path.Combine(specInfo.FolderPath, SpecLocalizationFolderName);
         var resResxTranslator = CreateResxFilesTranslator(resxFilesPath);
         resResxTranslator.Initialize();

         var mergedDictionaries = MergeLanguageDictionaries(((TranslatorBase)common).GetLanguageDictionaries(), resResxTranslator.GetLanguageDictionaries());
         return CreateDictionaryTranslator(mergedDictionaries).GetTranslator();
      }
      catch (Exception ex)
      {
         Log.LogError(ex, "Error loading spec {SpecId} translations  for {DeviceFamily}", specId, deviceFamily);
         return common;
      }
   }

   private void AddCommonTranslator(DeviceFamily deviceFamily, IConfigurationTranslator translator)
   {
      // Replaces the family's whole inner dictionary, so registering a family again also discards
      // all spec translators cached for it.
      _translators[deviceFamily] = new ConcurrentDictionary<int, IConfigurationTranslator>
      {
         [1] = translator
      };
   }
}
