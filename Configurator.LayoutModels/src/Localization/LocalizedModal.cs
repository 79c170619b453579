/*
 * Adds a modal name and save and cancel captions to a localized element.
 */
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Localization;

public class LocalizedModal : Localized
{
    public string? ModalName { get; set; }

    public string? SaveCaption { get; set; }

    public string? CancelCaption { get; set; }

    /// <summary>
    /// These three lookups run before the blank-key check in Localized.Translate and regardless of
    /// it; Name, Description and Tooltip are translated after them.
    /// </summary>
    public override void Translate(IConfigurationTranslator translator)
    {
        ModalName = translator.GetString($"{LocalizationKey} ({nameof(ModalName)})");
        SaveCaption = translator.GetString($"{LocalizationKey} ({nameof(SaveCaption)})");
        CancelCaption = translator.GetString($"{LocalizationKey} ({nameof(CancelCaption)})");
        
        base.Translate(translator);
    }
}
