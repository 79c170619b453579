/*
 * Pushes the latest parameter state into layout components: value, disabled flag, validation data,
 * collection item states and list items, plus visibility through dependency solving.
 * UpdateComponentWithLatestValues first copies the component's own parameter properties, then
 * rebuilds its list, so both stages read the same context dictionary. Parameter contexts are keyed
 * by a generic id type. List building only runs when that key type is int, because it derives keys
 * from integer id ranges and from each listed component's ParameterId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.List;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters;
using Configurator.ParameterEditor.Parameters.Converters;



namespace Configurator.LayoutServices;

public static class ComponentUpdater
{
    public static void UpdateComponentWithLatestValues<T>(Component component, IDictionary<T, ParameterContext> parameterContexts)
    {
        UpdateComponentProperties(component, parameterContexts);
        UpdateListProperties(component, parameterContexts);
    }

    /// <summary>
    /// Runs the dependency solver once for each dependent id that has a context. Ids missing from
    /// the dictionary are skipped.
    /// </summary>
    public static void UpdateLayoutElementsVisibility<T>(IDependable dependable, IDictionary<T, ParameterContext> parameterContexts)
    {
        foreach (var id in dependable.GetDependentIds<T>())
        {
            if (parameterContexts.TryGetValue(id, out var context))
            {
                DependencySolver<T>.Solve(dependable, context);
            }
        }
    }

    private static void UpdateListProperties<T>(Component component, IDictionary<T, ParameterContext> parameterContexts)
    {
        // Items is cleared first, so each call rebuilds the list from scratch in this order: the
        // first id range, then the second range, then the explicit component list.
        if (component.ListConfig != null)
        {
            component.ListConfig.Items.Clear();
            AddListItems(component, parameterContexts, component.ListConfig.StartId, component.ListConfig.NumberOfItems);
            AddListItems(component, parameterContexts, component.ListConfig.StartIdSecond, component.ListConfig.NumberOfItemsSecond);
            AddListItems(component, parameterContexts, component.ListConfig.Components);
        }
    }

    private static void AddListItems<T>(Component component, IDictionary<T, ParameterContext> parameterContexts, int startId, int numberOfItems)
    {
        if (typeof(T) != typeof(int))
        {
            return;
        }
        if(component.ListConfig == null) 
        { 
            return;
        }
        // A zero start id means that range is not configured. For example, StartIdSecond 0 adds
        // nothing even if NumberOfItemsSecond is set.
        if (startId == 0) return;

        // The range covers startId through startId + numberOfItems - 1. For example, start 100 and
        // count 3 look up keys 100, 101 and 102.
        for (var idx = 0; idx < numberOfItems; idx++)
        {
            var id = startId + idx;
            // T is known to be int here, so this only moves the computed id into the generic key
            // type.
            var key = (T)Convert.ChangeType(id, typeof(T));
            
            
            if (!parameterContexts.TryGetValue(key, out var parameterContext)) continue;

            // Only parameters whose ListName matches this component's list name are added. Other
            // ids in the range are ignored.
            if(parameterContext.ParameterProperties.ListName == component.ListConfig.Name) {
                
                // Unlike UpdateComponentProperties, this converts the value without first checking
                // whether the converter name is empty. The id serves as both key fields of the
                // ListValue.
                var value = ValueConvertersFacade.ConvertFrom(parameterContext.ParameterProperties.ValueConverter, parameterContext.ParameterProperties.ParameterValue);
                component.ListConfig.Items.Add(new ListValue(value, id, id));

            }
        }
    }

    private static void AddListItems<T>(Component component, IDictionary<T, ParameterContext> parameterContexts, List<Component> components)
    {
        if (typeof(T) != typeof(int))
        {
            return;
        }

        if (component.ListConfig == null)
        {
            return;
        }

        if (components == null)
        {
            return;
        }

        // Iterate over the provided components
        foreach (var comp in components)
        {
            // Check if the component's ParameterId exists in the dictionary
            if (!parameterContexts.TryGetValue(comp.GetParameterId<T>(), out var parameterContext)) continue;

            // Check if the list name matches
            if (parameterContext.ParameterProperties.ListName == component.ListConfig.Name)
            {
                // Add the list item
                component.ListConfig.Items.Add(new ListValue(parameterContext.ParameterProperties.ParameterValue, comp.ParameterId, comp.ParameterId));
            }
        }
    }

    private static void UpdateComponentProperties<T>(Component component, IDictionary<T, ParameterContext> parameterContexts)
    {
        var id = component.GetParameterId<T>();
        // With no matching context, the component keeps all its current values, including its
        // validation and collection state.
        if (!parameterContexts.TryGetValue(id, out var parameterContext))
        {
            return;
        }

        var parameterValue = parameterContext.ParameterProperties.ParameterValue;
        // A converter runs only when one is named. Otherwise the stored parameter value is used as
        // is.
        if (!string.IsNullOrEmpty(parameterContext.ParameterProperties.ValueConverter))
        {
            parameterValue = ValueConvertersFacade.ConvertFrom(parameterContext.ParameterProperties.ValueConverter, parameterValue);
        }

        component.DependentParameterIds = parameterContext.DependencyProperties.DependentIdsByVisibility;
        component.ParameterValue = parameterValue;
        component.IsDisabled = parameterContext.ParameterProperties.IsDisabled;
        UpdateValidationProperties(component, parameterContext);
        UpdateCollectionProperties(component.CollectionConfig, parameterContext.ParameterProperties.CollectionConfig);
    }

    private static void UpdateCollectionProperties(CollectionConfiguration componentCollection, CollectionConfiguration parameterCollection)
    {
        // Collection states are synced only when both the component and the parameter define a
        // collection.
        if (componentCollection == null || parameterCollection == null)
        {
            return;
        }

        foreach (var collectionItem in componentCollection.CollectionItems)
        {
            // First throws if any component item has no parameter item with the same Value, so the
            // two collections must agree on values.
            var paramCollectionItem = parameterCollection.CollectionItems.First(ci => ci.Value == collectionItem.Value);

            collectionItem.IsDisabled = paramCollectionItem.IsDisabled;
        }
    }

    private static void UpdateValidationProperties(Component component, ParameterContext parameterContext)
    {
        // The component's validation fields are overwritten wholesale with the parameter's,
        // including null values.
        component.ValidationMessage = parameterContext.ParameterProperties.ValidationMessage;
        component.ValidationMessageIds = parameterContext.ParameterProperties.ValidationMessageIds;
        component.ValidationMessageParams = parameterContext.ParameterProperties.ValidationMessageParams;
        component.Validate = parameterContext.ParameterProperties.Validate;
    }
}
