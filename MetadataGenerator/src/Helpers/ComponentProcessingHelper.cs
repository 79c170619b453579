/*
 * Edits a tree of components held in IComponentContainer instances. It removes, adds and replaces
 * items described by a Software object, attaches collection and list configurations, filters by
 * feature number and hardware attribute, and applies IO and CAN templates. Most methods recurse:
 * they handle a container's direct components, then descend into each child that is itself a
 * container, while removal by RemoPack walks the tree with an explicit stack. IOItem, CanItem and
 * TableControl hold components in properties, so they are reached through dedicated accessors or
 * reflection. The only shared state is a per-type cache of reflected component properties and a
 * logger.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Configurator.Base;
using Configurator.Shared.Extensions;
using MetadataGenerator.Models;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.IoTemplates;
using MetadataGenerator.Models.Lists;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator.Helpers
{
    public static class ComponentProcessingHelper
    {
        /// <summary>
        /// Caches, per concrete component type, the properties whose type derives from Component;
        /// GetInnerComponents fills it lazily, and it is a ConcurrentDictionary so concurrent calls
        /// can share it.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> ComponenTableProperties = new();
        private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();

        public static void RemoveAllItems(IComponentContainer container, Software software)
        {
            // A null container or missing Remove section leaves the tree unchanged; software
            // itself is dereferenced here.
            if (container == null || software.Remove == null) return;
            RemoPack remoPack = new RemoPack(software.Remove.Items);
            RemoveElementsFromBase(container, remoPack);
        }

        public static void AddAllItems(IComponentContainer container, Software software)
        {
            if (container == null || software.Add == null) return;

            foreach (var item in software.Add.Items)
            {
                // Appending the item's Guid to every nested component's Guid is what lets
                // RemoveElementsFromBase later match any of the ';'-separated parts.
                SetGuidForNestedItems(item, item.Guid);
                container.AddComponents(item.Components);
            }
        }

        public static void ReplaceAllItems(IComponentContainer container, Software software)
        {
            if (container == null || software.Replace == null) return;

            // Items replace one at a time; each replaces every component anywhere in the tree
            // whose Guid equals its ReplaceGuid.
            foreach (var item in software.Replace.Items)
            {
                ReplaceItemsByGuid(container, item);
            }
        }

        public static void AddCollectionValues(List<Component> components, CollectionConfigurations collectionDocument)
        {
            foreach (var component in components)
            {
                // Nested components get their configurations before the component itself;
                // TryAddCollectionValuesToNestedComponents calls back into this method, which
                // gives the recursion.
                TryAddCollectionValuesToNestedComponents(component, collectionDocument);

                component.CollectionConfig = collectionDocument.GetCollection(component.CollectionName);
                if (component is IoOperand operand)
                {
                    operand.CustomScenarioCollectionConfig = collectionDocument.GetCollection(operand.CustomScenarioCollection);
                    operand.CustomScenarioDeactivationCollectionConfig = collectionDocument.GetCollection(operand.CustomScenarioDeactivationCollection);
                }
            }
        }

        public static void AddLists(IEnumerable<Component> components, ListConfigurations lists)
        {
            foreach (var component in components)
            {
                // Children of a container get their lists before the container, so the walk is
                // depth-first.
                if (component is IComponentContainer container)
                {
                    AddLists(container.GetAllComponents(), lists);
                }

                FillList(component, lists);
            }
        }

        public static void RemoveNotMatchingFeatures(IComponentContainer container, List<int> features)
        {
            // A null feature list disables filtering, while an empty list removes every component
            // with a numeric Feature (see FeatureMustBeRemoved).
            if (features == null) return;

            // Removal runs before the recursion below, so subtrees of removed components are never
            // visited.
            container.RemoveComponents(c =>
            {
                return FeatureMustBeRemoved(c?.Feature, features);
            });

            foreach (var component in container.GetAllComponents())
            {
                if (component is not IComponentContainer componentContainer) continue;

                RemoveNotMatchingFeatures(componentContainer, features);
            }
        }

        public static void FilterComponentsByHwAttribute(IComponentContainer container, List<string> definedHardwareAttributes)
        {
            // A component survives when its attribute is blank or matches a defined one
            // case-insensitively; for example, with defined ["HW-A"], "hw-a" and "" stay and
            // "HW-B" goes.
            container.RemoveComponents(component =>
            {
                return !ContainsHardwareAttribute(component?.HWAttribute, definedHardwareAttributes);
            });

            foreach (var component in container.GetAllComponents())
            {
                // Collection items are filtered only on components whose CollectionConfig is
                // already set, such as by AddCollectionValues.
                component.CollectionConfig?.CollectionItems.RemoveAll(collectionItem =>
                {
                    return !ContainsHardwareAttribute(collectionItem.HWAttribute, definedHardwareAttributes);
                });

                if (component is IComponentContainer componentContainer)
                {
                    FilterComponentsByHwAttribute(componentContainer, definedHardwareAttributes);
                }
            }
        }

        public static void AddTemplates(IComponentContainer container, IOTemplates iOTemplates)
        {
            foreach (var component in container.GetAllComponents())
            {
                if (component is IComponentContainer componentContainer)
                {
                    // Children get their templates before the component itself.
                    AddTemplates(componentContainer, iOTemplates);
                }

                AddIoTemplate(component, iOTemplates);
                AddCanTemplate(component, iOTemplates);
            }
        }

        public static void RemoveElementsByGuid(List<Item> list, string[] restrictedGuids)
        {
            // Null or empty inputs leave the list unchanged.
            if (restrictedGuids == null || restrictedGuids.Length == 0 || list == null || list.Count == 0) return;

            list.RemoveAll(element =>
            {
                // Matching is exact on the whole Guid, so a combined guid such as "X;G" is not
                // matched by "G"; a matched element is dropped with its whole subtree, and an
                // unmatched one is searched further.
                if (element.Guid != null && restrictedGuids.Contains(element.Guid))
                {
                    Log.LogInformation("Removed element with Guid: {Guid}", element.Guid);
                    return true;
                }

                RemoveComponentsByRestrictedGuids(element, restrictedGuids);
                return false;
            });
        }

        private static void FillList(Component component, ListConfigurations lists)
        {
            if (component is not List list) return;
            if (string.IsNullOrEmpty(list.ListAttribute)) return;

            // The first configuration whose Name equals ListAttribute, ignoring case, is used.
            var listConfiguration = lists.Configurations
                .FirstOrDefault(l => l.Name.Equals(list.ListAttribute, StringComparison.InvariantCultureIgnoreCase));

            if (listConfiguration == null) return;

            //clone the list Configuration so that lists can be referenced multiple times
            list.ListConfig = MetadataCloner.Clone(listConfiguration);
        }

        private static bool ContainsHardwareAttribute(string? componentsHardwareAttribute, IEnumerable<string> definedHardwareAttributes)
        {
            // A component or collection item with no hardware attribute counts as matching and
            // always survives the filter.
            if (string.IsNullOrWhiteSpace(componentsHardwareAttribute))
                return true;

            return definedHardwareAttributes.Any(hardwareAttribute =>
                hardwareAttribute.Equals(componentsHardwareAttribute, StringComparison.InvariantCultureIgnoreCase));
        }

        private static bool FeatureMustBeRemoved(string? feature, List<int> features)
        {
            // Only a numeric Feature absent from the list causes removal: "5" with [1, 2] is
            // removed, "2" is kept, and null or "abc" fails TryParse and is kept.
            return int.TryParse(feature, out var featureValue) &&
                features.All(f => f != featureValue);
        }

        private static void RemoveElementsFromBase(IComponentContainer root, RemoPack remoPack)
        {
            // An explicit stack replaces recursion; each popped container is cleaned first and its
            // surviving child containers are pushed afterwards.
            var stack = new Stack<IComponentContainer>();
            stack.Push(root);

            while (stack.Count > 0)
            {
                var container = stack.Pop();
                // Guid is split on ';', so a component tagged "X;G" by AddAllItems is removed when
                // Guids contains "G".
                container.RemoveComponents(c => c?.Guid?.Split(';').Any(guid => remoPack.Guids.Contains(guid)) ?? false);
                container.RemoveComponents(c => c != null && remoPack.ParameterIds.Contains(c.ParameterId));
                // An AvlId of 0 is never matched, so components without one cannot be removed by
                // this pass.
                container.RemoveComponents(c => c != null && c.AvlId != 0 && remoPack.AvlIds.Contains(c.AvlId));

                foreach (var component in container.GetAllComponents())
                {
                    // IOItem and CanItem are checked before the container test; their
                    // property-held components are cleared, and they are not descended into even
                    // if they are containers.
                    if (component is IOItem or CanItem)
                    {
                        RemoveInnerComponentsByGuid(component, remoPack);
                        continue;
                    }
                    if (component is IComponentContainer innerContainer)
                    {
                        stack.Push(innerContainer);
                    }
                }
            }
        }

        private static void RemoveInnerComponentsByGuid<T>(T parentComponent, RemoPack remoPack)
            where T : Component
        {
            var innerComponents = GetInnerComponents(parentComponent.GetType());

            foreach (var propertyInfo in innerComponents)
            {
                var innerComponent = (Component)propertyInfo.GetValue(parentComponent);
                if (innerComponent == null) continue;

                // Here the Guid is compared whole, not split on ';'; a matching property is set to
                // null instead of being removed from a list.
                if (remoPack.Guids.Contains(innerComponent.Guid) ||
                    remoPack.ParameterIds.Contains(innerComponent.ParameterId) ||
                    (innerComponent.AvlId != 0 && remoPack.AvlIds.Contains(innerComponent.AvlId)))
                {
                    propertyInfo.SetValue(parentComponent, null);
                }
            }
        }

        private static PropertyInfo[] GetInnerComponents(Type type)
        {
            if (!ComponenTableProperties.TryGetValue(type, out var properties))
            {
                // Keeps properties whose type is a class assignable to Component, such as an
                // IOItem's Operand or Priority.
                properties = type.GetProperties()
                    .Where(prop => prop.PropertyType != typeof(string) &&
                                   prop.PropertyType.IsClass &&
                                   typeof(Component).IsAssignableFrom(prop.PropertyType))
                    .ToArray();

                // If two callers miss at once, both compute the same array and TryAdd keeps
                // whichever arrives first.
                ComponenTableProperties.TryAdd(type, properties);
            }
            return properties;
        }

        private static void ReplaceItemsByGuid(IComponentContainer container, Item replacement)
        {
            // The snapshot lets ReplaceComponents change the container during the loop; a replaced
            // component is not descended into.
            foreach (var component in container.GetAllComponents().ToArray())
            {
                if (CanReplaceComponent(component, replacement))
                {
                    container.ReplaceComponents(component, replacement);
                    continue;
                }

                if (component is IComponentContainer nestedContainer)
                {
                    ReplaceItemsByGuid(nestedContainer, replacement);
                }
            }
        }

        private static bool CanReplaceComponent(Component target, Item replacement)
        {
            // Both guids must be non-empty and equal case-sensitively, so a combined guid "A;B"
            // does not match ReplaceGuid "A".
            return !string.IsNullOrEmpty(target.Guid)
                && !string.IsNullOrEmpty(replacement.ReplaceGuid)
                && target.Guid.Equals(replacement.ReplaceGuid, StringComparison.InvariantCulture);
        }

        private static void SetGuidForNestedItems(IComponentContainer container, string? guid)
        {
            // An empty guid leaves the tree unchanged.
            if (string.IsNullOrEmpty(guid)) return;

            IEnumerable<Component> components = container?.GetAllComponents();
            if (components == null) return;

            foreach (var component in components)
            {
                // For example, with guid "G", a component with Guid "X" becomes "X;G", and one
                // with no Guid becomes "G"; nested containers get the same suffix.
                component.Guid = string.IsNullOrEmpty(component.Guid) ? guid : $"{component.Guid};{guid}";

                if (component is IComponentContainer innerContainer)
                {
                    SetGuidForNestedItems(innerContainer, guid);
                }
            }
        }

        /// <summary>
        /// Gathers the IOItem's Priority, EventOnly, Operand and CustomOptions, skipping nulls, as
        /// targets for collection lookup.
        /// </summary>
        private static List<Component> GetIoItemComponentsWithCollections(IOItem ioItem)
        {
            var components = new List<Component>();

            if (ioItem.Priority != null)
                components.Add(ioItem.Priority);

            if (ioItem.EventOnly != null)
                components.Add(ioItem.EventOnly);

            if (ioItem.Operand != null)
                components.Add(ioItem.Operand);

            if (ioItem.CustomOptions?.Any() ?? false)
                components.AddRange(ioItem.CustomOptions);

            return components;
        }

        /// <summary>
        /// Gathers the CanItem's Priority, Operand, CanType and CanSrc, skipping nulls.
        /// </summary>
        private static List<Component> GetCanItemComponentsWithCollections(CanItem canItem)
        {
            var components = new List<Component>();

            if (canItem.Priority != null)
                components.Add(canItem.Priority);

            if (canItem.Operand != null)
                components.Add(canItem.Operand);

            if (canItem.CanType != null)
                components.Add(canItem.CanType);

            if (canItem.CanSrc != null)
                components.Add(canItem.CanSrc);

            return components;
        }

        private static void AddIoTemplate(Component component, IOTemplates iOTemplates)
        {
            if (component is not IOItem ioItem) return;
            if (string.IsNullOrEmpty(ioItem.IoTemplate)) return;

            // The template is found by name, ignoring case; without a name or a match the item
            // stays unchanged.
            IoTemplate iotemplate = iOTemplates.Templates.Find(t => t.Name.Equals(ioItem.IoTemplate, StringComparison.InvariantCultureIgnoreCase));
            if (iotemplate == null) return;

            // The template's IoItem is cloned before CopyProperties, so the item works with its
            // own copy and not with the template instance.
            XmlClassCloneTool.CopyProperties(ioItem, MetadataCloner.Clone(iotemplate.IoItem));
        }

        private static void AddCanTemplate(Component component, IOTemplates iOTemplates)
        {
            if (component is not CanItem canItem) return;
            if (string.IsNullOrEmpty(canItem.IoTemplate)) return;

            // CanItem also uses its IoTemplate property for the lookup, but takes the template's
            // CanItem.
            IoTemplate iotemplate = iOTemplates.Templates.Find(t => t.Name.Equals(canItem.IoTemplate, StringComparison.InvariantCultureIgnoreCase));
            if (iotemplate == null) return;

            XmlClassCloneTool.CopyProperties(canItem, MetadataCloner.Clone(iotemplate.CanItem));
        }

        private static void TryAddCollectionValuesToNestedComponents(Component component, CollectionConfigurations collectionDocument)
        {
            // Case order matters: a component that is both a container and a TableControl takes
            // the container branch, and types not listed here have no nested components.
            switch (component)
            {
                case IComponentContainer componentsContainer:
                    AddCollectionValues(componentsContainer.GetAllComponents().ToList(), collectionDocument);
                    break;

                case TableControl tableControl:
                    foreach (var column in tableControl.Columns)
                    {
                        AddCollectionValues(column.GetAllComponents().ToList(), collectionDocument);
                    }
                    break;

                case IOItem ioItem:
                    AddCollectionValues(GetIoItemComponentsWithCollections(ioItem), collectionDocument);
                    break;

                case CanItem canItem:
                    AddCollectionValues(GetCanItemComponentsWithCollections(canItem), collectionDocument);
                    break;
            }
        }

        internal static void RemoveComponentsByRestrictedGuids(IComponentContainer container, string[] restrictedGuids)
        {
            if (container == null) return;

            container.RemoveComponents(c =>
            {
                // Null entries are kept.
                if (c == null) return false;

                if (c.Guid != null && restrictedGuids.Contains(c.Guid))
                {
                    Log.LogInformation("Removed element with Guid: {Guid}", c.Guid);
                    return true;
                }

                // A surviving child container is cleaned as a side effect of the predicate, so one
                // RemoveComponents call covers the whole subtree.
                if (c is IComponentContainer childContainer)
                {
                    RemoveComponentsByRestrictedGuids(childContainer, restrictedGuids);
                }

                return false;
            });
        }
    }
}
