using System.Globalization;
using Configurator.Shared.Web.Localization;
using Localization.Client;
using Localization.Client.StringsTranslation;
using Microsoft.Extensions.Logging.Abstractions;

namespace Localization.Client.Tests;

public class TranslatorTests
{
    private static DictionaryTranslator CreateTranslator() => new(
        [
            new LanguageDictionaryDto("en", new Dictionary<string, string> { ["Title"] = "Settings" }),
            new LanguageDictionaryDto("de", new Dictionary<string, string> { ["Title"] = "Einstellungen" })
        ],
        NullLoggerFactory.Instance);

    [Fact]
    public void LookupFollowsTheCultureScopeAndFallsBackToTheDefault()
    {
        var translator = CreateTranslator();

        using (new CurrentCultureScope(new CultureInfo("de-AT")))
        {
            // Lookup ignores the case of the key, and de-AT is served by the de dictionary.
            Assert.Equal("Einstellungen", translator.GetString("title"));
            // A missing key returns the given default.
            Assert.Equal("Default", translator.GetString("Missing", "Default"));
        }

        using (new CurrentCultureScope(new CultureInfo("fr")))
        {
            // No French dictionary: English is used.
            Assert.Equal("Settings", translator.GetString("Title"));
        }
    }

    [Fact]
    public void AMergedKeyThatDiffersOnlyInCaseTakesTheSpecificText()
    {
        var primary = new LanguageDictionary("en", [new("Title", "Settings"), new("Save", "Save")]);
        var specific = new LanguageDictionary("en", [new("title", "Device settings"), new("Port", "Port")]);

        var merged = primary.CreateMergedWith(specific);

        // "Title" and "title" collapse into one key: the primary's spelling stays, but the
        // specific text wins.
        Assert.Equal(["Port", "Save", "Title"], merged.Keys.Order());
        Assert.Equal("Device settings", merged["TITLE"]);
    }
}
