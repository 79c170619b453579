using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// A view drawn by the user interface itself; Type names it and Details carries its settings.
/// </summary>
public class Widget
{
    [XmlAttribute]
    public string Type { get; set; }

    [XmlAttribute]
    public string Details { get; set; }
}

public class UIWidget : Widget
{
    [XmlAttribute]
    public string Uid { get; set; }
}
