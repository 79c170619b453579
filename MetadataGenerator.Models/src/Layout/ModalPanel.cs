using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// A modal window of a segment holding components and segments.
/// </summary>
public class ModalPanel : SwitchableLayoutBase, ILayoutElement
{
    [XmlAttribute]
    public bool Border { get; set; }

    [XmlAttribute]
    public ModalType Type { get; set; }

    [XmlAttribute]
    public string Orientation { get; set; }

    /// <summary>
    /// The element name picks the Component subtype; only these five names are read into this list.
    /// </summary>
    [XmlElement("NumberInput", typeof(NumberInput))]
    [XmlElement("TextBox", typeof(TextBox))]
    [XmlElement("DropDownList", typeof(DropDownList))]
    [XmlElement("Collection", typeof(Collection))]
    [XmlElement("List", typeof(List))]
    public List<Component> Components { get; set; } = [];

    [XmlElement("Segment")]
    public List<Segment> Segments { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Components?.RemoveEmptyComponents(context);
        Segments?.RemoveEmptyComponents(context);
        // The callback drops the switch once it is empty, so CanRemove can then see the panel as
        // empty.
        SwitchComponent?.RemoveEmptyComponents(() => SwitchComponent = null, context);
    }

    /// <summary>
    /// Null lists count as empty here.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) =>
        SwitchComponent == null && (Components?.Count ?? 0) == 0 && (Segments?.Count ?? 0) == 0;

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        this.SetupSwitch(layoutContext.UiItemsParser.GetParameterById(SwitchId));
        foreach (var component in Components ?? [])
        {
            component.Fill(layoutContext, containerContext);
        }

        foreach (var segment in Segments ?? [])
        {
            segment.Fill(layoutContext, containerContext);
        }
    }
}
