/*
 * Base for translatable elements: Name, Description and Tooltip are translated from
 * LocalizationKey.
 */
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Localization;

public abstract class Localized : ITranslatable
{
    public virtual string? LocalizationKey { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }

    public string? Tooltip { get; set; }

    public virtual void Translate(IConfigurationTranslator translator)
    {
        // A null, empty or blank key leaves all three texts unchanged.
        if (string.IsNullOrWhiteSpace(LocalizationKey))
        {
            return;
        }

        Name = translator.GetString(LocalizationKey, Name);
        // Uses suffixed optional keys: key "Speed" reads "Speed (Description)" and "Speed
        // (Tooltip)".
        Description = translator.GetString($"{LocalizationKey} ({nameof(Description)})", "", TranslationRequirement.Optional);
        Tooltip = translator.GetString($"{LocalizationKey} ({nameof(Tooltip)})", "", TranslationRequirement.Optional);
    }
}
