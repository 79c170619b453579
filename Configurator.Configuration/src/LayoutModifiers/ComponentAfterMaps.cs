/*
 * Post-processes layout model objects after mapping, changing each object passed in and keeping no
 * state between calls. Collection components become drop-downs. IO and CAN items get parameter ids
 * on their child parts, and each child gets the parent's localization key and an IoType name.
 * Collection items record their collection's inheritance order, and table cells take row labels
 * from the first column. Most ids come from an IIoParameterIdsResolver keyed by the item's IoId;
 * custom options, and operands with a nonzero offset, instead use IoId plus that offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Configuration.Helpers;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Table;
using MetadataGeneratorComponent = MetadataGenerator.Models.Base.Component;
using MetadataGeneratorTableControl = MetadataGenerator.Models.Base.Table.TableControl;

namespace Configurator.Configuration.LayoutModifiers;

public static class ComponentAfterMaps
{
    #region Static Methods

    /// <summary>
    /// Only the Collection type is changed; a component of any other type keeps its type.
    /// </summary>
    public static void CheckForDropDownCollection(Component component)
    {
        if (component.ComponentType == ComponentType.Collection)
        {
            component.ComponentType = ComponentType.DropDown;
        }
    }

    /// <summary>
    /// Handles priority and operand first, then the CAN-specific parts. The two steps set different
    /// child properties, so neither depends on the other's result.
    /// </summary>
    public static void ResolveCanItemParameterIds(CanItem canItem, IIoParameterIdsResolver resolver)
    {
        HandleMainCanElements(canItem, resolver);
        HandleCanIoElements(canItem, resolver);
    }

    /// <summary>
    /// Resolver ids for the main elements are set first; custom options then take IoId plus their
    /// own offset with no resolver call.
    /// </summary>
    public static void ResolveIoItemParameterIds(IoItem ioItem, IIoParameterIdsResolver resolver)
    {
        HandleMainIoElements(ioItem, resolver);
        HandleCustomOptions(ioItem);
    }

    /// <summary>
    /// Walks the columns in order. Column 0 supplies one label per row, with null labels turned
    /// into empty strings, and each later column fills its blank cell labels from these by row
    /// position. For example, a first column labelled "A","B" followed by a column of two
    /// unlabelled cells gives those cells "A" and "B".
    /// </summary>
    public static void UpdateTableControl(MetadataGeneratorTableControl src, TableControl dest)
    {
        dest.LocalizationKey = src.Label;
        // first column is used as a row label
        int columnIndex = 0;
        List<string?> rowLabels = [];

        foreach (Column column in dest.Columns)
        {
            if (columnIndex == 0)
            {
                rowLabels = [.. column.Components.Select((Component tableLabel) => tableLabel.Label ?? "")];
            }
            else
            {
                TrySetRowInputLabels(column, rowLabels, dest.LocalizationKey);
            }
            // Post-increment, so each column's Index is its position counted from 0.
            column.Index = columnIndex++;
        }
    }

    private static void HandleCustomOptions(IoItem ioItem)
    {
        if (ioItem.CustomOptions == null || ioItem.CustomOptions.Count == 0)
        {
            return;
        }

        foreach (IoCustom option in ioItem.CustomOptions)
        {
            // The offset is added even when it is zero, so an option with Offset 0 gets the item's
            // own IoId; IoId 100 with Offset 3 gives 103.
            option.ParameterId = ioItem.IoId + option.Offset;
        }
    }

    private static void HandleMainCanElements(CanItem canItem, IIoParameterIdsResolver resolver)
    {
        if (canItem.Priority != null)
        {
            canItem.Priority.ParameterId = resolver.GetPriorityParameterId(canItem.IoId);
        }

        if (canItem.Operand != null)
        {
            // A nonzero offset takes precedence over the resolver: IoId 200 with Offset 2 gives
            // 202, while Offset 0 asks the resolver instead.
            if (canItem.Operand.Offset != 0)
            {
                canItem.Operand.ParameterId = canItem.IoId + canItem.Operand.Offset;
            }
            else
            {
                canItem.Operand.ParameterId = resolver.GetOperandParameterId(canItem.IoId);
            }
        }
    }

    private static void HandleMainIoElements(IoItem ioItem, IIoParameterIdsResolver resolver)
    {
        if (ioItem.Priority != null)
        {
            ioItem.Priority.ParameterId = resolver.GetPriorityParameterId(ioItem.IoId);
        }

        if (ioItem.Operand != null)
        {
            if (ioItem.Operand.Offset != 0)
            {
                ioItem.Operand.ParameterId = ioItem.IoId + ioItem.Operand.Offset;
            }
            else
            {
                ioItem.Operand.ParameterId = resolver.GetOperandParameterId(ioItem.IoId);
            }
        }

        if (ioItem.HighLevel != null)
        {
            ioItem.HighLevel.ParameterId = resolver.GetHighLevelParameterId(ioItem.IoId);

            // Logically linking low-level parameter as minimum to high-level only if both parameters are set
            if (ioItem.LowLevel != null)
            {
                ioItem.HighLevel.MinId = resolver.GetLowLevelParameterId(ioItem.IoId);
            }
        }

        if (ioItem.LowLevel != null)
        {
            ioItem.LowLevel.ParameterId = resolver.GetLowLevelParameterId(ioItem.IoId);

            if (ioItem.HighLevel != null)
            {
                // Mirrors the MinId link above, so the two levels point at each other as bounds
                // only when both are present.
                ioItem.LowLevel.MaxId = resolver.GetHighLevelParameterId(ioItem.IoId);
            }
        }

        if (ioItem.EventOnly != null)
        {
            ioItem.EventOnly.ParameterId = resolver.GetEventOnlyParameterId(ioItem.IoId);
        }

        if (ioItem.AveragingConstant != null)
        {
            ioItem.AveragingConstant.ParameterId = resolver.GetAveragingConstantParameterId(ioItem.IoId);
        }
    }

    /// <summary>
    /// Each CAN part that is present gets its id from the resolver for the item's IoId; parts that
    /// are null are skipped.
    /// </summary>
    private static void HandleCanIoElements(CanItem canItem, IIoParameterIdsResolver resolver)
    {
        if (canItem.CanType != null)
        {
            canItem.CanType.ParameterId = resolver.GetCanTypeParameterId(canItem.IoId);
        }

        if (canItem.DataMask != null)
        {
            canItem.DataMask.ParameterId = resolver.GetDataMaskParameterId(canItem.IoId);
        }

        if (canItem.CanId != null)
        {
            canItem.CanId.ParameterId = resolver.GetCanIdParameterId(canItem.IoId);
        }

        if (canItem.CanSrc != null)
        {
            canItem.CanSrc.ParameterId = resolver.GetCanSrcParameterId(canItem.IoId);
        }

        if (canItem.TimeInterval != null)
        {
            canItem.TimeInterval.ParameterId = resolver.GeTimeIntervalParameterId(canItem.IoId);
        }
    }

    /// <summary>
    /// Copies the item's own localization key onto priority and operand and stamps each with its
    /// class name as IoType. The key is null when the item is not a Localized. skipLocalization
    /// only suppresses the key copy; IoType is set either way. The method then hands off to the IO-
    /// or CAN-specific children.
    /// </summary>
    public static void CopyIoItemBaseLocalizationKeyToChildComponents(IIoItemBase ioItemBase, bool skipLocalization = false)
    {
        Localized? localized = ioItemBase as Localized;

        // Set Priority and Operand
        if (ioItemBase.Priority != null)
        {
            SetLocalizationKey(key => ioItemBase.Priority.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItemBase.Priority.IoType = nameof(IoPriority);
        }

        if (ioItemBase.Operand != null)
        {
            SetLocalizationKey(key => ioItemBase.Operand.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItemBase.Operand.IoType = nameof(IoOperand);
        }

        if (ioItemBase is IIoItem ioItem)
        {
            CopyIoItemLocalizationKeyToChildComponents(ioItem, skipLocalization);
            // Returning here means an object that implements both IIoItem and ICanItem has only
            // its IO children handled.
            return;
        }

        if (ioItemBase is ICanItem canItem)
        {
            CopyCanItemLocalizationKeyToChildComponents(canItem, skipLocalization);
        }
    }

    /// <summary>
    /// Every item in the collection records the collection's InheritanceOrder; an empty collection
    /// changes nothing.
    /// </summary>
    public static void SetContainingCollectionNames(CollectionConfiguration collection)
    {
        foreach (CollectionItem collectionItem in collection.CollectionItems)
        {
            collectionItem.ContainingCollInheritanceOrder = collection.InheritanceOrder;
        }
    }

    private static void CopyCanItemLocalizationKeyToChildComponents(ICanItem canItem, bool skipLocalization)
    {
        Localized? localized = canItem as Localized;

        if (canItem.CanType != null)
        {
            SetLocalizationKey(key => canItem.CanType.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            canItem.CanType.IoType = nameof(CanCanType);
        }

        if (canItem.DataMask != null)
        {
            SetLocalizationKey(key => canItem.DataMask.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            canItem.DataMask.IoType = nameof(CanDataMask);
        }

        if (canItem.CanId != null)
        {
            SetLocalizationKey(key => canItem.CanId.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            canItem.CanId.IoType = nameof(CanCanId);
        }

        if (canItem.CanSrc != null)
        {
            SetLocalizationKey(key => canItem.CanSrc.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            canItem.CanSrc.IoType = nameof(CanCanSrc);
        }

        if (canItem.TimeInterval != null)
        {
            SetLocalizationKey(key => canItem.TimeInterval.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            canItem.TimeInterval.IoType = nameof(CanTimeInterval);
        }
    }

    private static void CopyIoItemLocalizationKeyToChildComponents(IIoItem ioItem, bool skipLocalization)
    {
        Localized? localized = ioItem as Localized;

        if (ioItem.HighLevel != null)
        {
            SetLocalizationKey(key => ioItem.HighLevel.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItem.HighLevel.IoType = nameof(IoHighLevel);
        }

        if (ioItem.LowLevel != null)
        {
            SetLocalizationKey(key => ioItem.LowLevel.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItem.LowLevel.IoType = nameof(IoLowLevel);
        }

        if (ioItem.EventOnly != null)
        {
            SetLocalizationKey(key => ioItem.EventOnly.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItem.EventOnly.IoType = nameof(IoEventOnly);
        }

        if (ioItem.AveragingConstant != null)
        {
            SetLocalizationKey(key => ioItem.AveragingConstant.LocalizationKey = key, localized?.LocalizationKey, skipLocalization);
            ioItem.AveragingConstant.IoType = nameof(IoAveragingConstant);
        }
    }

    /// <summary>
    /// When skipSetter is true the setter never runs, so existing keys stay. Otherwise a null key
    /// is still passed through; the null-forgiving operator does not stop that.
    /// </summary>
    private static void SetLocalizationKey(Action<string> setter, string? key, bool skipSetter)
    {
        if (skipSetter)
        {
            return;
        }

        setter(key!);
    }

    /// <summary>
    /// Matches cells to row labels by index. Cells that already have a label, and cells past the
    /// end of the label list, keep their label. Every cell still receives the table's localization
    /// key.
    /// </summary>
    private static void TrySetRowInputLabels(Column column, List<string?> tableRowLabels, string? tableLocalizationKey)
    {
        int componentIndex = 0;
        foreach (Component component in column.Components)
        {
            // If component label is not set, set it from the table row label
            // Components which are defining additionaly to table should be added to the configuration file with correct label and localization key
            if (string.IsNullOrEmpty(component.Label) && tableRowLabels.Count > componentIndex)
            {
                component.Label = tableRowLabels[componentIndex];
                // Only cells filled here use their label as their localization key.
                component.LocalizationKey = component.Label;
            }
            component.TableLocalizationKey = tableLocalizationKey;

            componentIndex++;
        }
    }

    #endregion
}
