/*
 * Contract for listing supported languages, finding one by short name, reading the current culture
 * and parsing static translations.
 */
using Localization.Client;

namespace Localization.Helpers;

public interface IResxDocumentsCollector
{
   IEnumerable<LanguageInfoEx> AvailableLanguages { get; }

   LanguageInfoEx GetAvailableLanguage(string languageShortName);

   LanguageInfoEx GetCurrentLanguageInfo();

   List<Translation> ParseStaticTranslations();
}
