/*
 * Rewrites a layout element in place and returns the parameters it holds afterwards. UpdateElement
 * makes one traversal with six visitors. It then runs passes that depend on what those visitors
 * gathered: list bindability, link-box search paths, hiding "None" priorities, and generated IO
 * collections. A second traversal collects parameters from the changed tree. The AvlIdsGatherer
 * and the DisabledTooltipCreator from the first traversal are reused when the two generated IO
 * collections are built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Configurator.Base.Device;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers.Visitors;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.CustomScenario;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using EnsureThat;
using GenericTable = Configurator.LayoutModels.GenericTable.GenericTable;

namespace Configurator.Configuration.LayoutModifiers;

public class LayoutManagement : ILayoutManagement
{
    private readonly ISearchPathCreator _searchPathCreator;
    private readonly IValidationProvider _validationProvider;

    public LayoutManagement(IValidationProvider validationProvider, ISearchPathCreator searchPathCreator)
    {
        _validationProvider = EnsureArg6.IsNotNull(validationProvider, null, nameof(validationProvider));
        _searchPathCreator = EnsureArg6.IsNotNull(searchPathCreator, null, nameof(searchPathCreator));
    }

    public ParameterCollector UpdateLayout(Layout layout, IConfigurationTranslator translator, CurrentDevice? onlineDevice, ICollection<RawParameter<int>>? externalParameters)
    {
        // The whole layout serves both as the element to update and as the layout that supplies
        // the device family, spec id and context to the visitors.
        return UpdateElement(layout, translator, layout, onlineDevice, externalParameters);
    }

    public ParameterCollector UpdateElement(ILayoutElement element, IConfigurationTranslator translator, Layout layout, CurrentDevice? onlineDevice = null, ICollection<RawParameter<int>>? externalParameters = null)
    {
        var avlIdsGatherer = new AvlIdsGatherer();
        var componentTracker = new ComponentTracker();
        var relativeParameterUpdater = new RelativeParameterUpdater();
        var validationUpdater = new ValidationUpdater(_validationProvider, layout.DeviceFamily, layout.SpecId);
        // The tooltip creator gets the same ComponentTracker instance that this traversal fills
        // with search paths, and it is used again after the traversal for the generated IO items.
        var disabledTooltipCreator = new DisabledTooltipCreator(translator, componentTracker, layout);
        var passwordUpdater = new PasswordUpdater(layout, onlineDevice, externalParameters);

        var visitors = new ILayoutElementVisitor[] { avlIdsGatherer, componentTracker, relativeParameterUpdater, validationUpdater, disabledTooltipCreator, passwordUpdater };

        // The gatherer's AvlId map and the tracker's search paths are complete only after this
        // call returns, so the passes below must run after it.
        LayoutTraveler.Traverse(element, visitors);
        UpdateSourceBindToListRelatedComponents(element);
        UpdateLinkBoxesWithSearchPathObjects(element, translator);
        HideNonePriorityForIo(element);
        // Builds its collections from the AvlIds gathered during the traversal, so calling it
        // before Traverse would give collections holding only the "None" item.
        AddDynamicIoCollections(element, avlIdsGatherer, disabledTooltipCreator);

        // Parameters are collected in a second traversal so that the collector sees the replaced
        // collections, link-box paths and hidden items set above.
        var parameterCollector = new ParameterCollector();
        var parameterCollectorVisitor = new ILayoutElementVisitor[] { parameterCollector };

        LayoutTraveler.Traverse(element, parameterCollectorVisitor);
        return parameterCollector;
    }

    private void UpdateLinkBoxesWithSearchPathObjects(ILayoutElement layoutElement, IConfigurationTranslator translator)
    {
        var linkBoxes = layoutElement.FindAllElements<LinkBox>();

        foreach (var linkBox in linkBoxes)
        {
            // Each path is built relative to the element being updated, which is the whole layout
            // only when called through UpdateLayout.
            linkBox.SearchPath = _searchPathCreator.CreateSearchPath(linkBox.Link, layoutElement, translator);
        }
    }

    private static void UpdateSourceBindToListRelatedComponents(ILayoutElement layoutElement)
    {
        // Names are distinct, and only the first ListConfiguration with a given name is marked. A
        // name with no matching list yields null, which UpdateIsBindablePropertyInList ignores.
        var bindableComponentsNames = layoutElement.FindAllComponents().Where(component => component.SourceBindToList != null)
            .Select(component => component.SourceBindToList).Distinct();

        foreach (var sourceBindToListValue in bindableComponentsNames)
        {
            UpdateIsBindablePropertyInList(layoutElement.FindAllElements<ListConfiguration>().FirstOrDefault(listConfig => listConfig.Name == sourceBindToListValue));
        }
    }

    private static void UpdateIsBindablePropertyInList(ListConfiguration? listConfiguration)
    {
        if (listConfiguration != null)
        {
            listConfiguration.IsBindable = true;
        }
    }

    private static void HideNonePriorityForIo(ILayoutElement layoutElement)
    {
        // Find all collection configurations that are related to the Ios
        var ioCollConfigs = layoutElement.FindAllElements<IoItemBase>(ioItem => ioItem.Priority?.CollectionConfig != null)
                                   .Select(ioItem => ioItem.Priority!.CollectionConfig);

        foreach (var ioCollConfig in ioCollConfigs)
        {
            // Only the first item whose value is "0" in each priority collection is hidden. A
            // collection reached through several IO items is visited again and just gets the same
            // flag set again.
            var collectionItem = ioCollConfig!.CollectionItems.FirstOrDefault(collItem => collItem.Value == "0");
            if (collectionItem != null)
            {
                collectionItem.IsInvisible = true;
            }
        }
    }

    private static void AddDynamicIoCollections(ILayoutElement layout, AvlIdsGatherer avlIdsGatherer, DisabledTooltipCreator disabledTooltipCreator)
    {
        var ioCollections = CreateIoCollections(avlIdsGatherer, disabledTooltipCreator);

        // Custom scenarios and their trigger sources get the variant without VisibilityDependOn or
        // disabled tooltips.
        AddIoCollectionToCustomScenario(layout, ioCollections["IoCollectionNoDependencies"]);
        AddDynamicIoCollections(layout, ioCollections);
    }

    private static void AddDynamicIoCollections(ILayoutElement layout, ReadOnlyDictionary<string, CollectionConfiguration> ioCollections)
    {
        // Any component whose collection name is exactly one of the two keys gets the generated
        // collection in place of its own; other collections are left as they are.
        foreach (var component in layout.FindAllElements<Component>(component => component.CollectionConfig != null && ioCollections.ContainsKey(component.CollectionConfig.Name)))
        {
            component.CollectionConfig = ioCollections[component.CollectionConfig!.Name];
        }

        foreach (var modal in layout.FindAllElements<Modal>(modal => modal.Type == ModalType.NotificationModal))
        {
            // Notification modals always look up in the dependency-aware collection.
            modal.CollectionLookup = ioCollections["IoCollection"];
        }
    }

    private static void AddIoCollectionToCustomScenario(ILayoutElement layout, CollectionConfiguration ioCollection)
    {
        var customScenarios = layout.FindAllElements<CustomScenario>().ToList();

        // customScenarios can be empty if the layout is not an ioConfiguration
        if (customScenarios.Count == 0)
        {
            return;
        }

        foreach (var customScenario in customScenarios)
        {
            customScenario.IoCollection = ioCollection;
            foreach (var trigger in customScenario.Triggers)
            {
                trigger.Source.CollectionConfig = ioCollection;
            }
        }
    }

    private static ReadOnlyDictionary<string, CollectionConfiguration> CreateIoCollections(AvlIdsGatherer avlIdsGatherer, DisabledTooltipCreator disabledTooltipCreator)
    {
        var ioCollections = new Dictionary<string, CollectionConfiguration>();

        ioCollections.Add("IoCollection", CreateIoCollection(avlIdsGatherer, ["IoCollection"], (avlId, inheritance) => CreateCollectionItemWithDependency(avlId, inheritance, disabledTooltipCreator)));
        ioCollections.Add("IoCollectionNoDependencies", CreateIoCollection(avlIdsGatherer, ["IoCollectionNoDependencies"], CreateCollectionItem));

        return ioCollections.AsReadOnly();
    }

    private static CollectionConfiguration CreateIoCollection(AvlIdsGatherer avlIdsGatherer, string[] inheritanceOrder, Func<IWithAvlId, string[], CollectionItem> createCollectionItemFunc)
    {
        // Each call builds fresh items, so the two collections share no CollectionItem instances.
        // Item order follows the gatherer's dictionary enumeration, and the result is marked for
        // ascending sort.
        var collectionItems = avlIdsGatherer.WithAvlIds.Values.Select(withAvlId => createCollectionItemFunc(withAvlId, inheritanceOrder)).ToList();

        // Add "None" CollectionItem
        collectionItems.Insert(0, new CollectionItem { Text = Configurator.StaticResources.Resources.None, LocalizationKey = "None", Value = "0", ContainingCollInheritanceOrder = inheritanceOrder, DependenceName = "0" });

        // The name is the last inheritance entry, for example ["IoCollection"] gives
        // "IoCollection". That name is the key AddDynamicIoCollections matches component
        // collections against.
        return new CollectionConfiguration()
        {
            Name = inheritanceOrder.Last(),
            InheritanceOrder = inheritanceOrder,
            CollectionItems = collectionItems,
            CollectionType = ParameterType.Static,
            SortBy = SortRule.Asc,
        };
    }

    private static CollectionItem CreateCollectionItem(IWithAvlId item, string[] inheritanceOrder)
    {
        // For example, AvlId 239 gives Value and DependenceName "239". Text and LocalizationKey
        // fall back to "Unknown" when the item is not Localized.
        var itemValue = item.AvlId.ToString();

        return new CollectionItem()
        {
            Text = item is Localized localized ? localized.Name : "Unknown",
            LocalizationKey = item is Localized localized1 ? localized1.LocalizationKey : "Unknown",
            Value = itemValue,
            ContainingCollInheritanceOrder = inheritanceOrder,
            DependenceName = itemValue,
            IsGenerated = true,
        };
    }

    private static CollectionItem CreateCollectionItemWithDependency(IWithAvlId item, string[] inheritanceOrder, DisabledTooltipCreator disabledTooltipCreator)
    {
        var collectionItem = CreateCollectionItem(item, inheritanceOrder);
        // For example, ParameterId 50001 gives VisibilityDependOn "!50001:0" and GoToTooltip
        // "50001".
        var parameterIdStr = item.ParameterId.ToString();

        collectionItem.VisibilityDependOn = $"!{parameterIdStr}:0"; // This collection item will be invisible (disabled) when the ParameterId of the item has a value 0
        collectionItem.GoToTooltip = parameterIdStr;                // GoToTooltip is the ParameterId that is used in search box

        disabledTooltipCreator.CreateDisabledTooltips(collectionItem, true);

        return collectionItem;
    }
}
