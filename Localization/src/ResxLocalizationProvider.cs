/*
 * Serves language support and static translations by delegating to an IResxDocumentsCollector. The
 * current culture is taken from the collector once, in the constructor, and afterwards changes
 * only when a caller sets it. Supported languages are the collector's short names, and a language
 * counts as supported when the collector finds it by short name.
 */
using System.Globalization;
using Localization.Client;
using Localization.Helpers;

namespace Localization;

public class ResxLocalizationProvider : ILocalizationProvider
{
   private readonly IResxDocumentsCollector _collector;

   public CultureInfo CurrentCulture { get; set; }

   public ResxLocalizationProvider(IResxDocumentsCollector collector)
   {
      _collector = collector;
      var languageInfo = _collector.GetCurrentLanguageInfo();
      CurrentCulture = languageInfo.Culture;
   }

   public bool IsLanguageSupported(string languageShortName)
   {
      return _collector.GetAvailableLanguage(languageShortName) != null;
   }

   public IEnumerable<string> GetSupportedLanguages()
   {
      return _collector.AvailableLanguages.Select(langInfo => langInfo.ShortName);
   }

   public List<Translation> GetListOfTranslations()
   {
      return _collector.ParseStaticTranslations();
   }
}
