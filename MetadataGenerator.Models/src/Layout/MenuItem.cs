using System.Xml.Serialization;
using MetadataGenerator.Models.Layout.Banners;
using MetadataGenerator.Models.Layout.Geofence;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// An entry of the layout's menu holding frames.
/// </summary>
public class MenuItem : LayoutBase, ILayoutElement
{
    [XmlElement("Frame", typeof(Frame))]
    [XmlElement("ManualGeofenceFrame", typeof(ManualGeofenceFrame))]
    public List<Frame> Frames { get; set; } = [];

    [XmlElement("Accordion")]
    public List<Accordion> Accordions { get; set; }

    [XmlElement("Banner", typeof(Banner))]
    [XmlElement("ErrorBanner", typeof(ErrorBanner))]
    [XmlElement("SuccessBanner", typeof(SuccessBanner))]
    [XmlElement("InfoBanner", typeof(InfoBanner))]
    public List<Banner> Banners { get; set; }

    /// <summary>
    /// Space-separated aliases of the menu item's default components.
    /// </summary>
    [XmlAttribute]
    public string[] Aliases { get; set; }

    [XmlAttribute]
    public string[] InternalAliases { get; set; }

    /// <summary>
    /// Whether the menu item is removed once no frame is left in it.
    /// </summary>
    [XmlAttribute]
    public bool IsRemovable { get; set; } = true;

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        if (Frames == null) return;
        var notModifiedFrames = Frames.ToArray();
        Frames.RemoveEmptyComponents(context);
        context.LogRemovedComponents(this, notModifiedFrames, Frames);
    }

    /// <summary>
    /// Hidden evaluation menus, menus whose feature flag is off or whose VisibleWhen is false, and
    /// removable menus without frames are removed.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) =>
        (context.HideEvaluationMenus && Evaluation) || !IsVisible(context) || (IsRemovable && (Frames?.Count ?? 0) == 0);

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        foreach (var frame in Frames ?? [])
        {
            frame.Fill(layoutContext, containerContext);
        }
    }
}
