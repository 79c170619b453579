/*
 * Holds a generic table's rows, deserialized as IoRow or ComponentRow. ProcessRows asks each row
 * to rebuild itself against the column names and passes a callback that resolves switch
 * references. It returns a new list holding only the rows that parsed and contain at least one
 * real component, and GenericTable assigns that list back. TryResolveSwitch looks the switch id up
 * through the UI items parser and, if that fails and a row is given, among that row's components.
 * Unresolved ids are left unchanged.
 */
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.Models.Layout.ModelBases;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class RowContainer : ILayoutElement
{
    [XmlElement(nameof(IoRow), typeof(IoRow))]
    [XmlElement(nameof(ComponentRow), typeof(ComponentRow))]
    public List<RowBase>? Rows { get; set; }

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        // RowContainer is only removed based on the parent GenericTable
        Rows?.RemoveEmptyComponents(context);
    }

    public bool CanRemove(ConfigurationContext context)
    {
        return (Rows?.Count ?? 0) == 0;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        // No implementation needed
    }

    internal List<RowBase> ProcessRows(List<ColumnName> columnNames, LayoutContext context)
    {
        // An absent row list is treated as empty, so the result is an empty list.
        Rows ??= new List<RowBase>();

        List<RowBase> processedRows = new();

        foreach (RowBase row in Rows)
        {
            RowBase? parsedRow = row.ParseRow(columnNames, (component, containingRow) =>
                TryResolveSwitch(component, context, containingRow)
            );

            // ParseRow returns null when it produces no cells; such rows are skipped.
            if (parsedRow is null) continue;

            var components = parsedRow.Components;
            // A row in which every cell is the None placeholder is dropped. For example, an I/O
            // row whose item has none of the columns' components is dropped.
            if (components.Any(component => component.ComponentType != Enum.ComponentType.None))
            {
                processedRows.Add(parsedRow);
            }
        }

        return processedRows;
    }

    private static void TryResolveSwitch(Component switchable, LayoutContext context, RowBase? containingRow = null)
    {
        // An id of 0 means no switch is set, so nothing is looked up.
        if (switchable.SwitchId == 0)
        {
            return;
        }

        var component = context.UiItemsParser.GetParameterById(switchable.SwitchId);

        // If not found via GetParameterById, check components in the current row
        if (component == null && containingRow != null)
        {
            component = containingRow.Components.FirstOrDefault(comp => comp.ParameterId == switchable.SwitchId);
        }

        if (component == null)
        {
            return;
        }

        // Only reached when a target was found; the switchable is linked to it.
        switchable.SetupSwitch(component);
    }
}
