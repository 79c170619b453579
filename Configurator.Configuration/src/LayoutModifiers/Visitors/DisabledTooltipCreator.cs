using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Search;
using Configurator.Base;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

/// <summary>
/// Creates DisabledTooltips for all dependable elements in layout
/// </summary>
internal class DisabledTooltipCreator : ILayoutElementVisitor
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    private readonly IConfigurationTranslator _translator;
    private readonly ComponentTracker _componentTracker;
    private readonly Layout _layout;
    /// <summary>
    /// Elements whose search path was not yet recorded by the tracker when visited; Finish retries
    /// them once the whole tree has been walked.
    /// </summary>
    private readonly List<IDisablable> _unresolvedNodes = new();

    public DisabledTooltipCreator(IConfigurationTranslator translator, ComponentTracker componentTracker, Layout layout)
    {
        _translator = translator;
        _componentTracker = componentTracker;
        _layout = layout;
    }

    /// <summary>
    /// Collection items are not reached through ChildElements here, so each component's collection
    /// items get their tooltips handled alongside the component itself.
    /// </summary>
    public void Visit(ILayoutElement element)
    {
        if (element is not IDisablable disablable)
        {
            return;
        }

        CreateDisabledTooltips(disablable);

        if (element is Component component && component.CollectionConfig != null)
        {
            foreach (var collectionItem in component.CollectionConfig.CollectionItems)
            {
                CreateDisabledTooltips(collectionItem);
            }
        }
    }

    /// <summary>
    /// Runs after traversal, when every visitor has seen every element. Passing false stops
    /// elements that still don't resolve from being queued again.
    /// </summary>
    public void Finish()
    {
        foreach (var disablable in _unresolvedNodes)
        {
            CreateDisabledTooltips(disablable, false);
        }
    }

    /// <summary>
    /// Creates a DisabledTooltip for the given disablable element if it is dependent (has depending Uis or Parameters).
    /// Also generates search path for the DisabledTooltip if it targets an actual layout element.
    /// </summary>
    /// <param name="disablable">Element used to create DisabledTooltip</param>
    /// <param name="putAsideOnUnresolved">Flag that defines whether to put the element aside for later processing if search path is not resolved</param>
    public void CreateDisabledTooltips(IDisablable disablable, bool putAsideOnUnresolved = true)
    {
        // Mirror components get a tooltip even when they are not dependent, because the container
        // id has to be carried.
        if (!disablable.IsDependent() && disablable is not MirrorComponent)
        {
            return;
        }

        var inheritanceOrder = (disablable as CollectionItem)?.ContainingCollInheritanceOrder;
        // A missing or non-numeric GoToTooltip becomes 0, which means "no redirect target", so the
        // search path lookup is skipped later.
        if (!int.TryParse(disablable.GoToTooltip, out var goToTooltip))
        {
            goToTooltip = 0;
        }

        var geofenceId = (disablable as Component)?.GeofenceId;
        var containerId = (disablable as MirrorComponent)?.ContainerId;

        disablable.DisabledTooltip = new DisabledTooltip(disablable.DependenceName, inheritanceOrder, goToTooltip, geofenceId, containerId);
        GenerateSearchPathItemFromLayout(disablable, _layout, putAsideOnUnresolved);
    }

    /// <summary>
    /// Uses the componentTracker to get SearchPath that points to the parameter with Id from disablable tooltip.
    /// It populates SearchPath from the layout and translates it in the process
    /// </summary>
    /// <param name="disablable">Element with disabled tooltip</param>
    /// <param name="layout">Layout with MenuItems and Frames</param>
    /// <param name="putAsideOnUnresolved">Flag that defines whether to put the element aside for later processing if search path is not resolved</param>
    private void GenerateSearchPathItemFromLayout(IDisablable disablable, Layout layout, bool putAsideOnUnresolved)
    {
        if (disablable.DisabledTooltip == null)
        {
            return;
        }

        // GoTo 0 means the tooltip has no target parameter: the tooltip stays but has no search
        // path.
        if (disablable.DisabledTooltip.GoTo == 0)
        {
            return;
        }

        // The tracker may only learn about a parameter when its element is visited later in the
        // tree, so a miss here is not final until Finish.
        if (!_componentTracker.SearchPaths.TryGetValue(disablable.DisabledTooltip.GoTo, out var searchPath))
        {
            if (putAsideOnUnresolved)
            {
                _unresolvedNodes.Add(disablable);
            }

            return;
        }

        if (!IsSearchPathValid(searchPath, disablable, layout))
        {
            return;
        }

        // IsSearchPathValid has already rejected negative and out-of-range ids. A null MenuItemId
        // maps to -1 and would fail this indexer.
        var menuItem = layout.MenuItems[searchPath.MenuItemId ?? -1];

        searchPath.MenuItem = new PathItem
        {
            Index = menuItem.Index,
            Name = menuItem.Name,
            LocalizationKey = menuItem.LocalizationKey
        };

        // The frame's upper bound depends on the chosen menu item, so it can only be checked here.
        // For example, FrameId 3 on a menu item with 3 frames is rejected.
        if (searchPath.FrameId.HasValue && searchPath.FrameId >= menuItem.Frames.Count)
        {
            Logger.LogWarning(
                "FrameId ({FrameId}) for disabled tooltip redirect to parameter {ParameterId} is out of range. " +
                "Menu item `{MenuItemName}` (Id: {MenuItemId}) has only {FrameCount}. Will not create tooltip",
                searchPath.FrameId, disablable.DisabledTooltip.GoTo,
                menuItem.LocalizationKey, menuItem.Index, menuItem.Frames.Count);
            
            return;
        }
        
        var dependableFrame = searchPath.FrameId.HasValue ? menuItem.Frames[searchPath.FrameId.Value] : null;

        searchPath.Frame = dependableFrame == null
            ? null
            : new PathItem
            {
                Index = dependableFrame.Index,
                Name = dependableFrame.Name,
                LocalizationKey = dependableFrame.LocalizationKey
            };

        // A path is nested when the target frame sits inside an accordion or IO container, so the
        // frame alone is not the final location.
        searchPath.IsNested = (dependableFrame?.AccordionName != null) || (dependableFrame?.IoContainerName != null);

        // Translation runs after MenuItem and Frame are filled, so their names get translated too.
        searchPath.Translate(_translator);

        disablable.DisabledTooltip.SearchPath = searchPath;
    }

    /// <summary>
    /// Validates the search path
    /// </summary>
    /// <param name="searchPath">Path we are validating</param>
    /// <param name="disablable">Element with disabled tooltip</param>
    /// <param name="layout">Layout with MenuItems and Frames to validate the path against</param>
    /// <returns>true if valid, false if not</returns>
    private static bool IsSearchPathValid(SearchPath searchPath, IDisablable disablable, Layout layout)
    {
        // A null id compares as false in these checks and passes through, so null MenuItemId or
        // FrameId is not rejected here.
        if (searchPath.MenuItemId < 0)
        {
            Logger.LogWarning(
                "MenuItemId ({MenuItemId}) for disabled tooltip redirect to parameter {ParameterId} is invalid. " +
                "Will not create tooltip",
                searchPath.MenuItemId, disablable.DisabledTooltip!.GoTo);
            
            return false;
        }

        if (searchPath.FrameId < 0)
        {
            Logger.LogWarning(
                "FrameId ({FrameId}) for disabled tooltip redirect to parameter {ParameterId} is invalid. " +
                "Will not create tooltip",
                searchPath.FrameId, disablable.DisabledTooltip!.GoTo);
            
            return false;
        }
        
        if (searchPath.MenuItemId >= layout.MenuItems.Count)
        {
            Logger.LogWarning(
                "MenuItemId ({MenuItemId}) for disabled tooltip redirect to parameter {ParameterId} is out of range. " +
                "Layout has only {MenuItemCount} menu items. Will not create tooltip",
                searchPath.MenuItemId, disablable.DisabledTooltip!.GoTo, layout.MenuItems.Count);
            
            return false;
        }

        return true;
    }
}
