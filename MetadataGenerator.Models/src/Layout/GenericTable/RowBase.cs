using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Layout.GenericTable;

/// <summary>
/// A table row; Components holds one cell per column, a None placeholder where it has none.
/// </summary>
public abstract class RowBase : ILayoutElement
{
    [XmlAttribute]
    public int AvlId { get; set; }

    [XmlIgnore]
    public List<Component> Components { get; init; } = [];

    public void AddComponent(Component component) => Components.Add(component);

    public IEnumerable<Component> GetAllComponents() => Components;

    /// <summary>
    /// Counts the row's cells into the columns and resolves their switches; null drops the row.
    /// </summary>
    internal abstract RowBase? ParseRow(List<ColumnName> columnNames, Action<Component, RowBase?> tryResolveSwitch);

    /// <summary>
    /// Removed cells become placeholders so that the cells stay under their columns.
    /// </summary>
    public void RemoveEmptyComponents(ConfigurationContext context) => Components.RemoveEmptyComponents(context, changeToNone: true);

    public bool CanRemove(ConfigurationContext context) => Components.All(component => component.ComponentType == ComponentType.None);

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        // Rows are filled by their table.
    }
}
