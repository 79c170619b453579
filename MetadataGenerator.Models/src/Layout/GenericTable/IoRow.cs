/*
 * Table row bound to a device I/O or CAN item. AddIoItems resolves the item in a fixed order: the
 * I/O item by AvlId, then the CAN item by AvlId, then each of them by ParameterId. It stops at the
 * first hit and resolves that item's parameter ids. ParseRow then rebuilds the row's cells to
 * match the table's column names. It puts the shared None placeholder where the item has no
 * component of that name, counts filled cells per column and records distinct collections. Switch
 * references are first tried through the parser alone. Those still unresolved are retried against
 * this row once all its cells exist.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Extensions;

namespace MetadataGenerator.Models.Layout.GenericTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
[DebuggerDisplay("AvlId {AvlId} ParameterId={ParameterId} IsEmpty={IoItem is null && CanItem is null && Components?.Count == 0}")]
public class IoRow : RowBase
{
    [XmlAttribute]
    public int ParameterId { get; set; }

    [XmlIgnore]
    public IOItem? IoItem { get; set; }

    [XmlIgnore]
    public CanItem? CanItem { get; set; }

    internal List<ColumnName> GetAllPossibleColumnNames(bool includeCurrentValue)
    {
        if (CanItem != null)
        {
            return CanItem.GetAllPossibleColumnNames();
        }
        // Without a CAN item the column set comes from a static IOItem method, not from the IoItem
        // instance.
        return IOItem.GetAllPossibleColumnNames(includeCurrentValue);
    }

    internal override IoRow? ParseRow(List<ColumnName> columnNames, Action<Component, RowBase?> tryResolveSwitch)
    {
        // The deserialized cells are discarded and rebuilt from the bound item.
        Components.Clear();
        List<Component> unresolvedSwitchables = new();

        foreach (ColumnName columnName in columnNames)
        {
            if (!TryGetItem(columnName.Name, out Component? component))
            {
                // The placeholder keeps cell positions aligned with the column positions.
                AddComponent(None.Component);
                continue;
            }

            if (component.SwitchId > 0)
            {
                // Passing no row means only the parser lookup is tried at this point.
                tryResolveSwitch(component, null);

                if (component.SwitchComponent == null)
                {
                    // Kept for a retry after the loop, because the switch target may sit in a
                    // later column of this row.
                    unresolvedSwitchables.Add(component);
                }
            }

            AddComponent(component);
            columnName.NonEmptyComponentCount++;

            if (component.CollectionName != null)
            {
                // Only the first config seen for each collection name is kept.
                columnName.DistinctCollections.TryAdd(component.CollectionName, component.CollectionConfig);
            }
        }

        // Every column adds a cell, so this holds only when there are no column names at all.
        if (Components.Count <= 0)
        {
            return null;
        }

        foreach (Component switchable in unresolvedSwitchables)
        {
            tryResolveSwitch(switchable, this);
        }
        return this;
    }

    internal void AddIoItems(LayoutContext layoutContext)
    {
        IOItem? ioItem = layoutContext.UiItemsParser.GetIoItemByAvlId(AvlId);
        if (ioItem != null)
        {
            ioItem.ResolveParameterIds();
            IoItem = ioItem;
            return;
        }

        CanItem? canItem = layoutContext.UiItemsParser.GetCanItemByAvlId(AvlId);
        if (canItem != null)
        {
            canItem.ResolveParameterIds();
            CanItem = canItem;
            return;
        }

        ioItem = layoutContext.UiItemsParser.GetIoItemById(ParameterId);
        if (ioItem != null)
        {
            ioItem.ResolveParameterIds();
            IoItem = ioItem;
            return;
        }

        canItem = layoutContext.UiItemsParser.GetCanItemById(ParameterId);
        if (canItem != null)
        {
            canItem.ResolveParameterIds();
            CanItem = canItem;
        }
    }

    /// <summary>
    /// If both items are set, the CAN item is used.
    /// </summary>
    private bool TryGetItem(string itemName, [NotNullWhen(true)] out Component? item)
    {
        IoItemBase? ioItem = null;
        if (IoItem != null)
        {
            ioItem = IoItem;
        }

        if (CanItem != null)
        {
            ioItem = CanItem;
        }

        return TryGetItem(ioItem, itemName, out item);
    }

    private static bool TryGetItem(IoItemBase? ioItem, string itemName, [MaybeNullWhen(false)] out Component item)
    {
        if (ioItem == null)
        {
            item = null;
            return false;
        }

        if (ioItem.TryGetComponent(itemName, out item))
        {
            // The component's I/O type is the item prefix followed by the column name, and the
            // item label becomes its localization key.
            item.IoType = ioItem.Prefix + itemName;
            item.LocalizationKey = ioItem.Label;
            return true;
        }
        return false;
    }
}
