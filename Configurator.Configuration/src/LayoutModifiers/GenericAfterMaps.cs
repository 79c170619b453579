/*
 * Hides, in the collection components of a layout element, the item whose value equals a switch's
 * off value. Each public overload returns early when neither a numeric nor a dynamic switch id is
 * set. It then selects components that have a collection config and match the switch, and passes
 * them to SetCollectionItemToHide. The first overload reads the switch from the container itself,
 * while the second takes it separately.
 */
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Extensions;

namespace Configurator.Configuration.LayoutModifiers;

public static class GenericAfterMaps
{
    public static void MarkFirstSwitchableItemAsDisabled(ILayoutElement container)
    {
        // The cast throws when the container does not implement ISwitchable.
        ISwitchable switchInfo = (ISwitchable)container;

        // If this element does not have an on/off switch, don't continue
        if (switchInfo.SwitchId == 0 && string.IsNullOrEmpty(switchInfo.DynamicSwitchId))
        {
            return;
        }

        IEnumerable<Component> componentsToModify;
        // A dynamic id takes precedence: with SwitchId 5 and DynamicSwitchId "x", components are
        // matched only on "x" against LocalizationKey or GeofenceId, and SwitchId is ignored.
        if (string.IsNullOrEmpty(switchInfo.DynamicSwitchId))
        {
            componentsToModify = container.FindAllComponents()
                .Where((Component c) => c.CollectionConfig != null && c.ParameterId == switchInfo.SwitchId);
        }
        else
        {
            componentsToModify = container.FindAllComponents()
                .Where((Component c) => c.CollectionConfig != null && (c.LocalizationKey == switchInfo.DynamicSwitchId || c.GeofenceId == switchInfo.DynamicSwitchId));
        }

        SetCollectionItemToHide(componentsToModify, switchInfo);
    }

    /// <summary>
    /// Works like the overload above, but the container need not implement ISwitchable because the
    /// switch is passed in.
    /// </summary>
    public static void MarkFirstSwitchableItemAsDisabled(ISwitchable @switch, ILayoutElement container)
    {
        // If this element does not have an on/off switch, don't continue
        if (@switch.SwitchId == 0 && string.IsNullOrEmpty(@switch.DynamicSwitchId))
        {
            return;
        }

        IEnumerable<Component> componentsToModify;
        if (string.IsNullOrEmpty(@switch.DynamicSwitchId))
        {
            componentsToModify = container.FindAllComponents()
            .Where((Component c) => c.CollectionConfig != null && c.ParameterId == @switch.SwitchId);
        }
        else
        {
            componentsToModify = container.FindAllComponents()
            .Where((Component c) => c.CollectionConfig != null && (c.LocalizationKey == @switch.DynamicSwitchId || c.GeofenceId == @switch.DynamicSwitchId));
        }


        SetCollectionItemToHide(componentsToModify, @switch);
    }

    /// <summary>
    /// The Where query is deferred, so components are found and filtered only when this loop runs.
    /// The null-forgiving operator below depends on the CollectionConfig filter applied by the
    /// callers.
    /// </summary>
    private static void SetCollectionItemToHide(IEnumerable<Component> components, ISwitchable switchInfo)
    {
        // Iterate through all components that provide on/off switch
        foreach (Component component in components)
        {
            // Only the first item with the off value is hidden; later items with the same value
            // stay visible.
            CollectionItem? itemToHide = component.CollectionConfig!.CollectionItems
                .FirstOrDefault(ci => ci.Value == switchInfo.SwitchOffValue);

            // A collection with no off value is left as it is.
            if (itemToHide != null)
            {
                itemToHide.IsInvisible = true;
            }
        }
    }
}
