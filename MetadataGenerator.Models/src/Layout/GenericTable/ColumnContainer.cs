/*
 * Holds a generic table's header cells, each deserialized as a TableLabel or EmptyLabel. It prunes
 * empty components and reports itself removable once the list is null or empty. Fill does nothing
 * because GenericTable.Generate rebuilds the columns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class ColumnContainer : ILayoutElement
{
    [XmlElement(nameof(TableLabel), typeof(TableLabel))]
    [XmlElement(nameof(EmptyLabel), typeof(EmptyLabel))]
    public List<Component> Columns { get; set; } = new();

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Columns?.RemoveEmptyComponents(context);
    }

    public bool CanRemove(ConfigurationContext context)
    {
        return (Columns?.Count ?? 0) == 0;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        // No implementation needed
    }
}
