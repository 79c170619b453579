/*
 * Fills the language dictionaries from the resources that a family name resolves to. Initialize
 * clears them and probes every neutral culture, keeping only cultures that have a resource set of
 * their own. The invariant resources are filed under DefaultCulture. A failure on one culture is
 * logged, and the scan moves on to the next.
 */
using System.Globalization;
using System.Resources;
using System.Resources.NetStandard;
using Configurator.Base;
using ResourcesLibrary;
using Localization.Client;
using Localization.Client.StringsTranslation;
using Microsoft.Extensions.Logging;

namespace Localization.StringsTranslation;

public class EmbeddedResourcesTranslator : TranslatorBase
{
   private readonly ILogger _logger;
   private readonly ResourceManager _dynamicResourceManager;
   protected override ILogger ClassLogger => _logger;

   public EmbeddedResourcesTranslator(string familyName, ILoggerFactory loggerFactory)
   {
      _dynamicResourceManager = new Localizations(familyName).ResourceManager;
      _logger = loggerFactory.GetLogger(this);
   }

   public override void Initialize()
   {
      _logger.LogInformation("Initializing localizations from embedded resources.");

      // Clearing first lets a repeated Initialize rebuild the set rather than add to it.
      Dictionaries.Clear();

      // collect all available languages
      foreach (var language in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
      {
         try
         {
            // No parent fallback is tried, so a null result means this culture has no resources of
            // its own.
            var culture = _dynamicResourceManager.GetResourceSet(language, true, false);
            if (culture == null)
               // No translation found
               continue;

            if(language.Equals(CultureInfo.InvariantCulture))
            {
               // Find the language for neutral culture
               _logger.LogInformation($"Adding language dictionary for {DefaultCulture.Name}({DefaultCulture.TwoLetterISOLanguageName}) for culture {language.Name}({language.TwoLetterISOLanguageName})");
               var neutralLanguage = new LanguageDictionary(DefaultCulture, culture);
               // The indexer overwrites any entry already stored for the default culture.
               Dictionaries[neutralLanguage.Culture] = neutralLanguage;
            }
            else if (!Dictionaries.ContainsKey(language.TwoLetterISOLanguageName))
            {
               _logger.LogInformation($"Adding language dictionary for {language.Name}({language.TwoLetterISOLanguageName}).");
               var languageDictionary = new LanguageDictionary(language, culture);
               Dictionaries.Add(languageDictionary.Culture, languageDictionary);
            }
         }
         catch (Exception ex)
         {
            _logger.LogError(ex, $"Error with culture {language}");
         }
      }
   }
}
