/*
 * Named group of certificate components. Translate overwrites only Name from LocalizationKey and
 * does not translate the entries in CertificateComponents.
 */
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Certificates;

public class CertificateGroup : ITranslatable
{
    public string Name { get; set; } = string.Empty;
    public string LocalizationKey { get; set; } = string.Empty;
    public string Group { get; set; } = string.Empty;
    public List<CertificateComponent> CertificateComponents { get; set; } = new();

    public void Translate(IConfigurationTranslator translator)
    {
        Name = translator.GetString(LocalizationKey, LocalizationKey);
    }
}
