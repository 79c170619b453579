/*
 * Certificate upload slot. Translate replaces Tag with the translator's string for
 * LocalizationKey, passing the key again as the second argument.
 */
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Certificates;

public class CertificateComponent : ITranslatable
{
    public string LocalizationKey { get; set; } = string.Empty;
    public string Tag { get; set; } = string.Empty;
    public string AllowedExtensions { get; set; } = string.Empty;

    public void Translate(IConfigurationTranslator translator)
    {
        Tag = translator.GetString(LocalizationKey, LocalizationKey);
    }
}
