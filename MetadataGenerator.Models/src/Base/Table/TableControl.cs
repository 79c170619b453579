using System.Xml.Serialization;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Table;

/// <summary>
/// A table of parameters given column by column; the first column holds the row labels.
/// </summary>
public class TableControl : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.TableControl;

    [XmlElement("Column")]
    public List<Column> Columns { get; set; } = [];

    [XmlAttribute]
    public string Title { get; set; }

    [XmlAttribute]
    public bool IsWriteToDevice { get; set; }

    [XmlAttribute]
    public bool CanBeExportedToReport { get; set; }

    [XmlAttribute]
    public bool IsNonEditable { get; set; }

    [XmlAttribute]
    public string DeviceType { get; set; }

    /// <summary>
    /// A table is removed only once it has no columns.
    /// </summary>
    public override bool CanRemove(ConfigurationContext context) => (Columns?.Count ?? 0) == 0;
}

/// <summary>
/// One table column; its components are the column's cells.
/// </summary>
public class Column : NestedComponent
{
}
