using Configurator.ParameterEditor.Models.Response;
using Configurator.Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.Localization;
using Configurator.ParameterEditor.Models;
using System.Text.Json.Serialization;

namespace Configurator.Configuration.Models;

/// <summary>
/// Data of a loaded configuration, sent to the client as JSON.
/// </summary>
public class GeneratedLayout
{
    /// <summary>
    /// The unique ID of the configuration in the database.
    /// <para/>
    /// Corresponds to <see cref="ISoftwareVersion.Id"/>.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// Together with DeviceFamily, selects the translator used for this configuration.
    /// </summary>
    public int SpecId { get; set; }
    public DeviceFamily DeviceFamily { get; set; }

    /// <summary>
    /// The parameter IMEI, if present.
    /// </summary>
    /// <remarks>
    /// We could also support <see cref="ParameterType.String"/> as IMEI value, but we currently
    /// don't have a requirement for such IMEI parameters.
    /// (They may hypothetically be introduced in device template configuration 3.1.0.)
    /// </remarks>
    public string? Imei { get; set; }
    public bool SupportsLvcanFileUpload { get; set; }
    public string FileName { get; set; } = string.Empty;
    public int FotaFileId { get; set; }
    public string Version { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string FmType { get; set; } = string.Empty;
    public string HwVersion { get; set; } = string.Empty;
    /// <summary>
    /// Indicates whether this configuration IS supported based on the modem firmware
    /// and the <see cref="DeviceFamily">DeviceFamily's</see> EoSP date.
    /// </summary>
    public bool IsConfigurationSupported { get; set; }
    /// <summary>
    /// Indicator for the Read Records button in Loader page (HTML)
    /// </summary>
    public bool ReadRecordsEnabled { get; set; }

    /// <summary>
    /// Layout is left out of JSON output and can be set only at creation.
    /// </summary>
    [JsonIgnore]
    public Layout? Layout { get; init; }
    public List<TranslatableName> MenuItems { get; set; } = [];
    public List<string> Warnings { get; set; } = [];

    public InitialGeneratedValues InitialValues { get; set; } = new InitialGeneratedValues();
    public List<Alert> Alerts { get; set; } = [];
    public Banner[] ParameterSaveBanners { get; set; } = [];
    public DeviceStatusWindow DeviceStatusWindow { get; set; } = new DeviceStatusWindow();

    /// <summary>
    /// Defaults to a ParameterConfiguration built with zeros, so the property is never null.
    /// </summary>
    public ParameterConfiguration ParameterConfiguration { get; set; } = new ParameterConfiguration(0, 0);

    /// <summary>
    /// Merges the response into InitialValues.
    /// </summary>
    public void AddDtResponse(DtResponse dtResponse) => InitialValues.MergeWith(dtResponse);
}
