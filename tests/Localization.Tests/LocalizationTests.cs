using System.Globalization;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Shared.Configuration;
using Configurator.Shared.Models.Options;
using Configurator.Shared.Web.Configuration;
using Configurator.Shared.Web.Localization;
using Localization.Helpers;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Localization.Tests;

/// <summary>
/// Translators of the ATX family, registered from the product's embedded translations (ResourcesLibrary).
/// </summary>
public class LocalizationTests
{
    /// <summary>
    /// The collector is shared with the factory, so specs added inside a test are seen by its
    /// translators.
    /// </summary>
    private readonly MetadataDocumentsCollector _specs =
        new(new NoFeatures(), Options.Create(new ConfigurationOptions()), new BasicDralavoConfiguration());

    private readonly ConfigurationTranslatorFactory _factory;

    public LocalizationTests()
    {
        _factory = new ConfigurationTranslatorFactory(NullLoggerFactory.Instance, _specs);
        // Only ATX is registered; FMB has no translations and throws.
        _factory.AddEmbeddedTranslator(DeviceFamily.ATX, "ATX");
    }

    [Theory]
    [InlineData("en", "Sleep timeout")]
    [InlineData("de-AT", "Ruhezeit")]
    [InlineData("fr", "Sleep timeout")]
    public void EmbeddedTranslatorGivesTheFamilyTextsOfTheUiLanguage(string culture, string expected)
    {
        var translator = _factory.GetFactory().GetConfigurationTranslator(DeviceFamily.ATX, 1);

        // The culture is set after the translator is fetched, so texts follow the culture current
        // at lookup.
        using var scope = new CurrentCultureScope(new CultureInfo(culture));
        Assert.Equal(expected, translator.GetString("SleepTimeout"));
    }

    [Fact]
    public void SpecTranslatorLaysTheSpecResxFilesOverTheFamilyTexts()
    {
        var specFolder = Directory.CreateTempSubdirectory().FullName;
        var localization = Directory.CreateDirectory(Path.Combine(specFolder, "localization")).FullName;
        File.WriteAllText(Path.Combine(localization, "Localizations.resx"), Resx("Idle time"));
        File.WriteAllText(Path.Combine(localization, "Localizations.de.resx"), Resx("Leerlaufzeit"));
        // Spec 7 has the resx files, while spec 8 points at a folder that does not exist.
        _specs.AddSpecConfiguration(new SpecInfo(7, DeviceFamily.ATX, specFolder, Guid.NewGuid().ToString(), ConfigurationSourceType.Custom));
        _specs.AddSpecConfiguration(new SpecInfo(8, DeviceFamily.ATX, Path.Combine(specFolder, "none"), Guid.NewGuid().ToString(), ConfigurationSourceType.Custom));

        var translator = _factory.GetConfigurationTranslator(DeviceFamily.ATX, 7);

        using (new CurrentCultureScope(new CultureInfo("de")))
        {
            Assert.Equal("Leerlaufzeit", translator.GetString("SleepTimeout"));
            // SleepMode is not in the spec files, so the family text shows through.
            Assert.Equal("Ruhemodus", translator.GetString("SleepMode"));
        }
        // A spec without translations, or an unknown one, gets the family's common translator.
        var common = _factory.GetConfigurationTranslator(DeviceFamily.ATX, 1);
        Assert.Same(common, _factory.GetConfigurationTranslator(DeviceFamily.ATX, 8));
        Assert.Same(common, _factory.GetConfigurationTranslator(DeviceFamily.ATX, 9));
    }

    [Fact]
    public void GetConfigurationTranslatorThrowsForAFamilyWithoutTranslations() =>
        Assert.Throws<KeyNotFoundException>(() => _factory.GetConfigurationTranslator(DeviceFamily.FMB, 1));

    [Fact]
    public void StaticTranslationsFallBackToTheNeutralStaticResources()
    {
        var provider = new ResxLocalizationProvider(new ResxDocumentsCollector(
            new SupportedCultures { Cultures = [new CultureInfo("en"), new CultureInfo("de")] }));

        // The static resources have no German set: the neutral texts are listed.
        using var scope = new CurrentCultureScope(new CultureInfo("de"));
        var translation = provider.GetListOfTranslations().Single(t => t.Id == "ConfigurationPasswordPrimaryRequired");

        Assert.Equal(("Primary configuration password required", "Enter the primary configuration password."),
            (translation.Caption, translation.Description));
        // Language names are compared without regard to case.
        Assert.True(provider.IsLanguageSupported("DE"));
    }

    /// <summary>
    /// Only SleepTimeout is defined, so every other key comes from the family texts.
    /// </summary>
    private static string Resx(string sleepTimeout) =>
        $"""<root><data name="SleepTimeout" xml:space="preserve"><value>{sleepTimeout}</value></data></root>""";

    /// <summary>
    /// Every feature is off, and every feature value is the type's default.
    /// </summary>
    private sealed class NoFeatures : IDynamicFeaturesChecker
    {
        public T? GetFeature<T>(DynamicFeature feature) => default;

        public bool HasFeatureFlag(DynamicFeature feature) => false;

        public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion) => false;
    }
}
