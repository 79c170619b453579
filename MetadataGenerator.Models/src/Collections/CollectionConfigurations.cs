using System.Xml.Serialization;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Collections;

/// <summary>
/// Root of Collections.xml: named value lists that components refer to by their Collection
/// attribute.
/// </summary>
public class CollectionConfigurations
{
    [XmlElement("Collection")]
    public List<CollectionConfiguration> Configurations { get; set; } = [];

    /// <summary>
    /// These collections with those of a spec; a spec collection replaces the one of the same name.
    /// </summary>
    public List<CollectionConfiguration> GetMerged(List<CollectionConfiguration> overrides) =>
        (Configurations ?? []).Where(own => overrides.All(other => other.Name != own.Name)).Concat(overrides).ToList();

    /// <summary>
    /// Null for a null or unknown name.
    /// </summary>
    public CollectionConfiguration GetCollection(string name) =>
        name == null ? null : Configurations?.FirstOrDefault(collection => collection.Name == name);
}

public class CollectionConfiguration
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public string AliasId { get; set; }

    /// <summary>
    /// Type of the values.
    /// </summary>
    [XmlAttribute]
    public ParameterType CollectionType { get; set; }

    [XmlAttribute]
    public string ButtonsInRow { get; set; }

    [XmlAttribute]
    public string Mask { get; set; }

    [XmlAttribute]
    public SortRule SortBy { get; set; }

    /// <summary>
    /// Space-separated names of the collections this one inherits items from, in order.
    /// </summary>
    [XmlAttribute]
    public string[] InheritanceOrder { get; set; }

    [XmlElement("Item")]
    public List<CollectionItem> CollectionItems { get; set; } = [];
}

public class CollectionItem
{
    [XmlAttribute]
    public string Text { get; set; }

    [XmlAttribute]
    public string Value { get; set; }

    [XmlAttribute]
    public string HWAttribute { get; set; }

    [XmlAttribute]
    public string AliasId { get; set; }

    [XmlAttribute]
    public bool IsInvisible { get; set; }

    [XmlAttribute]
    public string VisibilityDependOn { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnId { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string DisableOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnMask { get; set; }

    [XmlAttribute]
    public string InvisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnIdDelta { get; set; }

    [XmlAttribute]
    public string DependsOnList { get; set; }

    [XmlAttribute]
    public string GoToTooltip { get; set; }
}
