/*
 * Loads language dictionaries from a folder of resx files named after a root name. The root file
 * itself is required and becomes the DefaultCulture dictionary, and each root.culture.resx file
 * adds a dictionary for the culture named in its file name. A missing folder or root file is
 * logged as critical and thrown, and only string-valued resources are kept.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources.NetStandard;
using Configurator.Base;
using Localization.Client;
using Localization.Client.StringsTranslation;
using Microsoft.Extensions.Logging;

namespace Localization.StringsTranslation;

public class ResxFilesTranslator : TranslatorBase
{
    private readonly ILogger _logger;
    private readonly string _resxFolderPath;
    private readonly string _rootFileName;

    public ResxFilesTranslator(string resxFolderPath, ILoggerFactory loggerFactory, string rootFileName = "Localizations")
    {
       // A null folder or root name fails at construction rather than in Initialize.
       _resxFolderPath = resxFolderPath ?? throw new ArgumentNullException(nameof(resxFolderPath));
       _rootFileName = rootFileName ?? throw new ArgumentNullException(nameof(rootFileName));
       _logger = loggerFactory.GetLogger(this);
    }

   protected override ILogger ClassLogger => _logger;

   public override void Initialize()
    {
      _logger.LogInformation($"Initializing localizations from localization folder {_resxFolderPath} using main file {_rootFileName}.resx.");

      Dictionaries.Clear();

        if (!Directory.Exists(_resxFolderPath))
        {
            _logger.LogCritical("Folder not found: " + _resxFolderPath);
            throw new DirectoryNotFoundException(_resxFolderPath);
        }

        var mainResourceFilePath = Path.Combine(_resxFolderPath, $"{_rootFileName}.resx");
        if (!File.Exists(mainResourceFilePath))
        {
            _logger.LogCritical("File not found: " + mainResourceFilePath);
            throw new FileNotFoundException(mainResourceFilePath);
        }

        var defaultTranslation = DefaultCulture;

        // Read common localization
        _logger.LogInformation($"Reading {defaultTranslation.Name} string resources from {mainResourceFilePath}...");
        var mainFileStrings = ReadResxFileStrings(mainResourceFilePath).ToArray();
        var neutralLanguage = new LanguageDictionary(defaultTranslation, mainFileStrings);
        // Stored with the indexer, so this entry replaces any dictionary already held under the
        // same culture key.
        Dictionaries[neutralLanguage.Culture] = neutralLanguage;
        _logger.LogInformation($"Found {mainFileStrings.Length} translations in {mainResourceFilePath}.");

        foreach (var resxFilesPath in Directory.GetFiles(_resxFolderPath, $"{_rootFileName}.*.resx"))
        {
            // The root file was already read as the default dictionary; this skip keeps it from
            // being loaded a second time if the search pattern matches it.
            if(resxFilesPath.Equals(mainResourceFilePath, StringComparison.OrdinalIgnoreCase))
                continue;

            var culture = GetCultureFromFilePath(resxFilesPath);
            // Files whose names cannot yield a culture are logged and skipped without stopping the
            // loop.
            if (culture == null)
            {
                _logger.LogError($"Could not determine language from file {resxFilesPath}");
                continue;
            }

            _logger.LogInformation($"Reading {culture.Name} string resources from {resxFilesPath}...");
            var localizationStrings = ReadResxFileStrings(resxFilesPath).ToArray();
            var language = new LanguageDictionary(culture, localizationStrings);
            Dictionaries[language.Culture] = language;
            _logger.LogInformation($"Found {localizationStrings.Length} translations in {resxFilesPath}.");
        }
    }


    private static CultureInfo? GetCultureFromFilePath(string resxFilePath)
    {
        // "Localizations.de.resx" splits into Localizations and de, giving culture de; a third
        // part is allowed and ignored, while a single part, four or more parts, or an empty second
        // part give null.
        var parts = Path.GetFileNameWithoutExtension(resxFilePath).Split(".");
        if( parts.Length < 2 || parts.Length > 3 || string.IsNullOrEmpty(parts[1]))
        {
             return null;
        }
        return new CultureInfo(parts[1]);
    }


    private static IEnumerable<DictionaryEntry> ReadResxFileStrings(string resxFilePath)
    {
        using var resxReader = new ResXResourceReader(resxFilePath);
        // Resources whose value is not a string are dropped.
        return resxReader.Cast<DictionaryEntry>().Where(dictEntry => dictEntry.Value is string);
    }

}
