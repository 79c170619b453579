using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Lists;

/// <summary>
/// Root of Lists.xml.
/// </summary>
public class ListConfigurations
{
    [XmlElement("List")]
    public List<ListConfiguration> Configurations { get; set; } = [];

    /// <summary>
    /// These lists with those of a spec; a spec list replaces the one of the same name.
    /// </summary>
    public List<ListConfiguration> GetMerged(List<ListConfiguration> overrides) =>
        (Configurations ?? []).Where(own => overrides.All(other => other.Name != own.Name)).Concat(overrides).ToList();
}

/// <summary>
/// A list of values kept in consecutive parameters: NumberOfItems from StartId, then
/// NumberOfItemsSecond from StartIdSecond. A composite list instead shows the components of those
/// parameters.
/// </summary>
public class ListConfiguration
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public int StartId { get; set; }

    [XmlAttribute]
    public int NumberOfItems { get; set; }

    [XmlAttribute]
    public int StartIdSecond { get; set; }

    [XmlAttribute]
    public int NumberOfItemsSecond { get; set; }

    [XmlAttribute]
    public ParameterType ListType { get; set; }

    [XmlAttribute]
    public int TextMaxLength { get; set; }

    [XmlAttribute]
    public string Mask { get; set; }

    [XmlAttribute]
    public string Validate { get; set; }

    [XmlAttribute]
    public string ValueConverter { get; set; }

    [XmlAttribute]
    public string Default { get; set; }

    [XmlAttribute]
    public bool IsComponentComposite { get; set; }

    /// <summary>
    /// Components of a composite list, resolved when the layout is built.
    /// </summary>
    [XmlIgnore]
    public List<Component> Components { get; set; }

    public IEnumerable<int> GetListParameterIds() =>
        Enumerable.Range(StartId, NumberOfItems).Concat(Enumerable.Range(StartIdSecond, NumberOfItemsSecond));
}
