using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// A reference from the layout to a parameter of the configuration (by Id, Guid, GeofenceId or
/// list ListId) with the UI attributes that override the parameter's own.
/// </summary>
public class Parameter
{
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string Guid { get; set; }

    [XmlAttribute]
    public string GeofenceId { get; set; }

    [XmlAttribute]
    public string ListId { get; set; }

    [XmlAttribute]
    public bool IsComponentComposite { get; set; }

    [XmlAttribute]
    public string Placeholder { get; set; }

    [XmlAttribute]
    public string Tooltip { get; set; }

    [XmlAttribute]
    public bool Switch { get; set; }

    [XmlAttribute]
    public string VisibilityDependOn { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnId { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string InvisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnMask { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnIdDelta { get; set; }

    [XmlAttribute]
    public string GoToTooltip { get; set; }

    [XmlAttribute]
    public string CollectionStyle { get; set; }

    [XmlAttribute]
    public string Condition { get; set; }

    [XmlAttribute]
    public string Validate { get; set; }
}

/// <summary>
/// A parameter shown again in a second place; with KeepIfOnly it keeps its container even when it
/// is the only thing left there.
/// </summary>
public class Mirror : Parameter
{
    [XmlAttribute]
    public bool KeepIfOnly { get; set; }
}
