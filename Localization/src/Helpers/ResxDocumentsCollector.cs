/*
 * Builds the language list once from the configured supported cultures and reads the static
 * resource strings of the current UI culture into Translation objects. Keys of the form "Id
 * (Property)" are grouped, so all entries for one Id fill one Translation, and the bare key gives
 * its caption.
 */
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Threading;
using Configurator.Shared.Configuration;
using Localization.Client;
using Localization.Client.StringsTranslation;
using ResourcesLibrary;

namespace Localization.Helpers;

public class ResxDocumentsCollector : IResxDocumentsCollector
{
    private static readonly ResourceManager StaticResourceManager = Configurator.StaticResources.Resources.ResourceManager;
    private readonly IReadOnlyList<LanguageInfoEx> _availableLanguages;
    private readonly SupportedCultures _supportedCultures;

    public ResxDocumentsCollector(SupportedCultures supportedCultures)
    {
        _supportedCultures = supportedCultures;
        // ShortName is the two-letter ISO code, and Description is the native name with its first
        // letter upper-cased, so français becomes Français; this needs a non-empty native name.
        _availableLanguages = GetAvailableCultures()
           .Select(l =>
                new LanguageInfoEx
                {
                    Culture = l,
                    ShortName = l.TwoLetterISOLanguageName,
                    Description = $"{l.NativeName[0].ToString().ToUpper()}{l.NativeName[1..]}"
                })
           .ToList();
        // Sets case-insensitive lookup on the shared static manager, so it applies to every user
        // of that manager, not just this instance.
        StaticResourceManager.IgnoreCase = true;
    }

    public IEnumerable<LanguageInfoEx> AvailableLanguages => _availableLanguages;

    public LanguageInfoEx GetAvailableLanguage(string languageShortName)
    {
        // Null short names on either side compare as empty; returns null when nothing matches.
        return _availableLanguages.FirstOrDefault(lang => (lang?.ShortName ?? "").Equals(languageShortName ?? "", StringComparison.OrdinalIgnoreCase));
    }

    public LanguageInfoEx GetCurrentLanguageInfo()
    {
        // Only Culture is set; ShortName and Description stay null.
        return new LanguageInfoEx
        {
            Culture = TranslatorBase.CurrentCulture
        };
    }

    public List<Translation> ParseStaticTranslations()
    {
        return ParseTranslations(StaticResourceManager);
    }

    private IEnumerable<CultureInfo> GetAvailableCultures()
    {
       return _supportedCultures.Cultures;
    }

    private static ResourceSet GetResourceSetForCurrentCulture(ResourceManager resourceManager)
    {
        // Resource sets are fetched without parent fallback, so a UI culture with no exact set of
        // its own goes straight to the invariant one.
        return GetResourceSetForCulture(resourceManager, Thread.CurrentThread.CurrentUICulture) ?? GetResourceSetForCulture(resourceManager, CultureInfo.InvariantCulture);
    }

    private static ResourceSet GetResourceSetForCulture(ResourceManager resourceManager, CultureInfo culture)
    {
        return resourceManager.GetResourceSet(culture, true, false);
    }

    private static List<Translation> ParseTranslations(ResourceManager resourceManager)
    {
        var translations = new List<Translation>();

        foreach (var entry in GetResourceSetForCurrentCulture(resourceManager))
        {
            ManageTranslationPropertiesByEntry(translations, (DictionaryEntry)entry);
        }

        return translations;
    }

    private static void ManageTranslationPropertiesByEntry(ICollection<Translation> translations,
        DictionaryEntry entry)
    {
        string key;
        string propertyName;
        var rawKeyInformation = entry.Key.ToString()!;

        var separatorIndex = rawKeyInformation.LastIndexOf(" (", StringComparison.OrdinalIgnoreCase);
        var keyParts = separatorIndex != -1
            ? new[]
            {
                rawKeyInformation.Substring(0, separatorIndex),
                rawKeyInformation.Substring(separatorIndex + " (".Length)
            }
            : new[] { rawKeyInformation };

        // A suffix must be longer than five characters to count as a property, and its last
        // character is cut off: "Save (Tooltip)" gives key Save and property Tooltip, while "Size
        // (cm)" has the three-character suffix "cm)", so the whole text stays the key.
        if (keyParts.Length > 1 && keyParts[1].Length > 5)
        {
            key = keyParts[0];
            propertyName = keyParts[1].Substring(0, keyParts[1].Length - 1);
        }
        else
        {
            key = rawKeyInformation;
            propertyName = string.Empty;
        }

        var translation =
            translations.FirstOrDefault(tr => tr.Id.Equals(key, StringComparison.OrdinalIgnoreCase));

        if (translation == null)
        {
            translation = new Translation
            {
                Id = key
            };
            translations.Add(translation);
        }

        if (string.IsNullOrEmpty(propertyName))
        {
            translation.Caption = entry.Value?.ToString();

            return;
        }

        // The property is looked up by its exact public name; if Translation has no such property,
        // the value is ignored without error.
        translation.GetType()?.GetProperty(propertyName)?.SetValue(translation, entry.Value?.ToString());
    }
}
