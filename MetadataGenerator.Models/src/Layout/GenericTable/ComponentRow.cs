/*
 * Turns declared parameters into a row of components and then records, per column, which
 * components are present. FillRowParameters looks up each parameter's component by id, adds a
 * placeholder for None or unknown ids, wraps Mirror entries, and sets up switches for every
 * switchable component in the row. ParseRow later reads the Components built that way, counting
 * non-empty components per column and collecting their collection names. Switches it cannot
 * resolve globally are retried against this row once every column has been visited.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
[DebuggerDisplay("TotalParameters={Parameters?.Count ?? 0} IsEmpty={Components?.Count == 0}")]
public class ComponentRow : RowBase
{
    /// <summary>
    /// The three element mappings let Parameter, None and Mirror entries share one list in document
    /// order.
    /// </summary>
    [XmlElement(nameof(Parameter), typeof(Parameter))]
    [XmlElement(nameof(None), typeof(None))]
    [XmlElement(nameof(Mirror), typeof(Mirror))]
    public List<Parameter>? Parameters { get; set; }

    internal override RowBase ParseRow(List<ColumnName> columnNames, Action<Component, RowBase?> tryResolveSwitch)
    {
        List<Component> unresolvedSwitchables = new();

        foreach (ColumnName columnName in columnNames)
        {
            // Rows shorter than the column list simply contribute nothing to the missing columns.
            if (Components.Count <= columnName.Index)
            {
                continue;
            }

            // The component is picked by the column's Index, not by its position in columnNames.
            Component component = Components[columnName.Index];

            // Components of type None are skipped, so they never count toward a column's
            // NonEmptyComponentCount.
            if (component.ComponentType == Enum.ComponentType.None) continue;

            // Switches already set up in FillRowParameters are skipped.
            if (component is { SwitchId: > 0, SwitchComponent: null })
            {
                tryResolveSwitch(component, null);

                if (component.SwitchComponent == null)
                {
                    unresolvedSwitchables.Add(component);
                }
            }

            // Counted even if the switch is still unresolved; a column left at zero is treated as
            // empty.
            columnName.NonEmptyComponentCount++;

            if (component.CollectionName != null)
            {
                // TryAdd keeps the first config seen for a collection name and ignores later
                // duplicates.
                columnName.DistinctCollections.TryAdd(component.CollectionName, component.CollectionConfig);
            }
        }

        foreach (Component switchable in unresolvedSwitchables)
        {
            // Passing this row lets the resolver match a switch defined elsewhere in the same row.
            tryResolveSwitch(switchable, this);
        }
        return this;
    }

    internal void FillRowParameters(LayoutContext layoutContext)
    {
        if (Parameters == null)
        {
            return;
        }

        foreach (Parameter parameter in Parameters)
        {
            // None and missing parameters both keep a placeholder so later entries stay in their
            // column.
            if (parameter is None)
            {
                AddComponent(None.Component);
                continue;
            }

            Component? component = layoutContext.UiItemsParser.GetParameterById(parameter.Id);

            if (component == null)
            {
                AddComponent(None.Component);
                continue;
            }

            if (parameter is Mirror mirror)
            {
                // A mirror wraps the found component instead of using it directly.
                component = MirrorComponent.FromComponent(component, keepIfOnly: mirror.KeepIfOnly);
            }

            // The parameter's tooltip and placeholder replace those on the found component, or on
            // the mirror wrapper.
            component.Tooltip = parameter.Tooltip;
            component.Placeholder = parameter.Placeholder;
            component.CopyUiControlAttributes(parameter);
            AddComponent(component);
        }

        // Resolves switches globally; a null result is still passed to SetupSwitch.
        foreach (ISwitchableComponent switchable in GetAllComponents().OfType<ISwitchableComponent>())
        {
            Component? switchComponent = layoutContext.UiItemsParser.GetParameterById(switchable.SwitchId);

            switchable.SetupSwitch(switchComponent);
        }
    }
}
