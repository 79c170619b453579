using System.Xml.Serialization;
using Configurator.Base.Device;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Table;

/// <summary>
/// A column heading or a text cell of a table; TableLabelProps holds the value labels of the
/// collections used in its column.
/// </summary>
public class TableLabel : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.Label;

    [XmlAttribute]
    public int Index { get; set; }

    [XmlIgnore]
    public List<TableLabelProps> TableLabelProps { get; set; } = [];
}

/// <summary>
/// A column without heading.
/// </summary>
public class EmptyLabel : TableLabel
{
}
