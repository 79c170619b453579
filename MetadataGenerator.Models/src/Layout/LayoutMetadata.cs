using System.Xml.Serialization;
using Configurator.Base.Device;
using Configurator.Shared.Web.Configuration;
using MetadataGenerator.Models.Base.Certificates;
using MetadataGenerator.Models.Layout.Geofence;
using MetadataGenerator.Models.PinConfiguration;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Root of Layout.xml: the menu of the settings layout. The header (versions, family, keywords,
/// support) is filled in for the device when the layout is built.
/// </summary>
public class LayoutMetadata : ILayoutElement
{
    [XmlElement("MenuItem")]
    public List<MenuItem> MenuItems { get; set; } = [];

    /// <summary>
    /// The steps of the device guide, in order.
    /// </summary>
    [XmlElement("GuideStep")]
    public List<GuideStep> GuideSteps { get; set; } = [];

    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute]
    public string HwVersion { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public string FmType { get; set; }

    [XmlAttribute]
    public int SpecId { get; set; }

    [XmlAttribute]
    public int Keyword { get; set; }

    [XmlAttribute]
    public int RecoveryKeyword { get; set; }

    [XmlAttribute]
    public DeviceFamily DeviceFamily { get; set; }

    [XmlIgnore]
    public ConfigurationSupport IsConfigurationSupported { get; set; }

    [XmlIgnore]
    public DevicePinConfiguration PinConfiguration { get; set; }

    [XmlIgnore]
    public List<CertificateGroup> CertificateGroups { get; set; }

    // Descriptive attributes of the document, kept as read.
    [XmlAttribute]
    public string Origin { get; set; }

    [XmlAttribute]
    public string Style { get; set; }

    [XmlAttribute]
    public string LayoutVariante { get; set; }

    [XmlAttribute]
    public string AndroidDeviceArchitecture { get; set; }

    [XmlAttribute]
    public string AndroidDeviceModel { get; set; }

    [XmlAttribute]
    public string FirmwareVersion { get; set; }

    [XmlAttribute]
    public string LastUpdate { get; set; }

    [XmlAttribute]
    public string MinimumAppReleaseVersion { get; set; }

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        MenuItems?.RemoveEmptyComponents(context);
    }

    public bool CanRemove(ConfigurationContext context) => false;

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        foreach (var menuItem in MenuItems ?? [])
        {
            menuItem.Fill(layoutContext, containerContext);
        }
    }

    /// <summary>
    /// Merges a spec layout in: a spec frame replaces the frame of the same name in the menu item of
    /// the same name, other frames and menu items are added; the menu items are then ordered by
    /// SortIndex (equal ones keep their order).
    /// </summary>
    public void Merge(LayoutMetadata? spec)
    {
        if (spec == null)
            return;

        foreach (var specMenuItem in spec.MenuItems ?? [])
        {
            var menuItem = MenuItems.Find(item => item.Name == specMenuItem.Name);
            if (menuItem == null)
            {
                MenuItems.Add(specMenuItem);
                continue;
            }

            foreach (var frame in specMenuItem.Frames ?? [])
            {
                var index = menuItem.Frames.FindIndex(own => own.Name == frame.Name);
                if (index < 0)
                    menuItem.Frames.Add(frame);
                else
                    menuItem.Frames[index] = frame;
            }
        }

        MenuItems = MenuItems.OrderBy(menuItem => menuItem.SortIndex).ToList();
    }
}

/// <summary>
/// A step of the device guide: the parameter it points to (and checks, for ParameterCheck), its text's
/// localization key and its kind (a GuideStepType name: Necessary, Optional or ParameterCheck).
/// </summary>
public class GuideStep
{
    [XmlAttribute]
    public int ParameterId { get; set; }

    [XmlAttribute]
    public string LocalizationKey { get; set; }

    [XmlAttribute]
    public string GuideType { get; set; }
}

/// <summary>
/// Root of Layout.Modals.xml: frames that other frames open by name (LinkToModal).
/// </summary>
public class LayoutModals
{
    [XmlElement("Frame", typeof(Frame))]
    [XmlElement("ManualGeofenceFrame", typeof(ManualGeofenceFrame))]
    public List<Frame> Modals { get; set; } = [];
}
