/*
 * Calibration component that carries a title, a button caption, LlsInformation data and a
 * calibration modal, all translated together.
 */
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Lls;

public class LlsCalibration : Component
{
    public string? Title { get; set; }

    public string? CalibrateBtnCaption { get; set; }

    public LlsInformation? LlsInfo { get; set; }

    public LlsCalibrationModal Modal { get; set; } = new();

    /// <summary>
    /// Uses fixed keys built from the class name, such as "LlsCalibration (CalibrateBtnCaption)",
    /// so every instance gets the same text. The modal and then the base component translate
    /// afterwards.
    /// </summary>
    public override void Translate(IConfigurationTranslator translator)
    {
        Title = translator.GetString(nameof(LlsCalibration));
        Description = translator.GetString($"{nameof(LlsCalibration)} (Description)", "", TranslationRequirement.Optional);
        CalibrateBtnCaption = translator.GetString($"{nameof(LlsCalibration)} ({nameof(CalibrateBtnCaption)})", "");

        Modal.Translate(translator);
        
        base.Translate(translator);
    }
}
