/*
 * Holds the captions of the calibration modal, from its title to the CSV export button. Translate
 * fills each caption from a fixed key, so every instance carries identical texts.
 */
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Lls;

public class LlsCalibrationModal : ITranslatable
{
    public string? Title { get; set; }

    public string? Description { get; set; }

    public string? DropdownList { get; set; }

    public string? FuelCaption { get; set; }

    public string? ValueCaption { get; set; }

    public string? AddRowCaption { get; set; }

    public string? CancelCaption { get; set; }

    public string? CalculateCaption { get; set; }

    public string? PolynomialValuesCaption { get; set; }

    public string? GoBackCaption { get; set; }

    public string? ExportCsvCaption { get; set; }

    /// <summary>
    /// Title reads the bare key "Lls_Modal", and each other property reads "Lls_Modal
    /// (PropertyName)", for example "Lls_Modal (FuelCaption)". Every lookup passes an empty string
    /// as the second argument. Keys are listed by hand, so a new caption property needs its own
    /// line here.
    /// </summary>
    public void Translate(IConfigurationTranslator translator)
    {
        Title = translator.GetString("Lls_Modal", "");
        Description = translator.GetString($"Lls_Modal ({nameof(Description)})", "");
        DropdownList = translator.GetString($"Lls_Modal ({nameof(DropdownList)})", "");
        FuelCaption = translator.GetString($"Lls_Modal ({nameof(FuelCaption)})", "");
        ValueCaption = translator.GetString($"Lls_Modal ({nameof(ValueCaption)})", "");
        AddRowCaption = translator.GetString($"Lls_Modal ({nameof(AddRowCaption)})", "");
        CancelCaption = translator.GetString($"Lls_Modal ({nameof(CancelCaption)})", "");
        CalculateCaption = translator.GetString($"Lls_Modal ({nameof(CalculateCaption)})", "");
        PolynomialValuesCaption = translator.GetString($"Lls_Modal ({nameof(PolynomialValuesCaption)})", "");
        GoBackCaption = translator.GetString($"Lls_Modal ({nameof(GoBackCaption)})", "");
        ExportCsvCaption = translator.GetString($"Lls_Modal ({nameof(ExportCsvCaption)})", "");
    }
}
