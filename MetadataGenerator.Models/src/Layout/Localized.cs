using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// A layout item with a translatable name.
/// </summary>
public class Localized
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public string AliasId { get; set; }
}

public class Accordion : Localized
{
}

/// <summary>
/// A link to another place of the layout, shown as a button.
/// </summary>
public class LinkBox : Localized
{
    [XmlAttribute]
    public string Link { get; set; }

    [XmlAttribute]
    public LinkBoxStyle Style { get; set; }

    [XmlAttribute]
    public string Button { get; set; }
}
