using System.Text.Json.Serialization;
using Configurator.Base.Device;
using Configurator.LayoutModels.Certificates;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.LayoutModels;

/// <summary>
/// The whole settings layout of one device configuration: the menu and what belongs to the device.
/// </summary>
public class Layout : ILayoutElement
{
    public List<MenuItem> MenuItems { get; set; } = [];
    public string? Name { get; set; }
    public int ConfigurationId { get; set; }
    public int SpecId { get; set; }
    public DeviceFamily DeviceFamily { get; set; }
    public string? FmType { get; set; }
    public string? HwVersion { get; set; }
    public string? Version { get; set; }
    public string? FileVersion { get; set; }
    public string? Title { get; set; }
    public int Keyword { get; set; }
    public int RecoveryKeyword { get; set; }
    public int ControllerId { get; set; }
    public int FileId { get; set; }
    public ConfigurationSupport IsConfigurationSupported { get; set; }
    public DeviceStatusWindow DeviceStatusWindow { get; set; } = new();
    public DevicePinConfiguration? PinConfiguration { get; set; }
    public List<CertificateGroup>? CertificateGroups { get; set; }
    /// <summary>
    /// The device guide's steps as the metadata gives them.
    /// </summary>
    public List<DeviceGuide.DeviceGuideModel> GuideSteps { get; set; } = [];

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => MenuItems;

    /// <summary>
    /// Translates every translatable element of the menu tree, then the pin configuration and the
    /// certificate groups, which lie outside the tree.
    /// </summary>
    public void TranslateWithChildren(IConfigurationTranslator translator)
    {
        foreach (var element in this.FindAllElements<ITranslatable>())
        {
            element.Translate(translator);
        }

        PinConfiguration?.Translate(translator);
        CertificateGroups?.ForEach(group => group.Translate(translator));
    }
}
