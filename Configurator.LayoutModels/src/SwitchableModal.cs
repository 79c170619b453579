using Configurator.Shared.Web;

namespace Configurator.LayoutModels;

/// <summary>
/// A switchable part shown in a modal window, with the window's own captions.
/// </summary>
public class SwitchableModal : Switchable
{
    public string? ModalName { get; set; }
    public string? ModalDescription { get; set; }
    public string? SaveCaption { get; set; }
    public string? CancelCaption { get; set; }
    public string? AddCaption { get; set; }
    public string? EditCaption { get; set; }

    /// <summary>
    /// Captions use the keys "{LocalizationKey} (Caption)", as LocalizedModal does; a missing
    /// translation keeps the current caption.
    /// </summary>
    public override void Translate(IConfigurationTranslator translator)
    {
        ModalName = translator.GetString($"{LocalizationKey} ({nameof(ModalName)})", ModalName);
        ModalDescription = translator.GetString($"{LocalizationKey} ({nameof(ModalDescription)})", ModalDescription, TranslationRequirement.Optional);
        SaveCaption = translator.GetString($"{LocalizationKey} ({nameof(SaveCaption)})", SaveCaption);
        CancelCaption = translator.GetString($"{LocalizationKey} ({nameof(CancelCaption)})", CancelCaption);
        AddCaption = translator.GetString($"{LocalizationKey} ({nameof(AddCaption)})", AddCaption, TranslationRequirement.Optional);
        EditCaption = translator.GetString($"{LocalizationKey} ({nameof(EditCaption)})", EditCaption, TranslationRequirement.Optional);
        base.Translate(translator);
    }
}
