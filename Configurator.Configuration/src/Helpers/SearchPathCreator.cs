/*
 * Locates where a link or device guide step lives in a layout and returns it as a translated
 * search path of menu item, optional frame and optional component index. Targets are parsed into
 * ids, then the layout's flattened menu items are scanned in order, followed by each item's frames
 * and each frame's components. Found paths are cached by target in this instance, and a cached
 * path is returned before the given layout element is looked at.
 */
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.Helpers;

public class SearchPathCreator : ISearchPathCreator
{
    private readonly ILogger _logger;
    private readonly Dictionary<SearchPathIds, SearchPath> _searchPaths = new();

    public SearchPathCreator(ILoggerFactory loggerFactory) {
        _logger = loggerFactory.GetLogger<SearchPathCreator>(this);
    }

    /// <summary>
    /// A null link gives null; otherwise the parsed link is searched without stop-on-first-match,
    /// so a frame match is taken only when no parameter id is given.
    /// </summary>
    public SearchPath? CreateSearchPath(string? link, ILayoutElement layoutElement, IConfigurationTranslator translator) {
        if (link is null) {
            return null;
        }

        var target = CreateSearchPathIds(link);

        return FindPath(layoutElement, target, translator);
    }

    /// <summary>
    /// Tries the parameter id first when it is positive, then each path to the step in order,
    /// returning the first path that resolves. If none resolves, the error is logged and an invalid
    /// path with index -1 is returned instead of null.
    /// </summary>
    public SearchPath CreateSearchPathForGuideStep(DeviceGuideModel guideModel, ILayoutElement layout, IConfigurationTranslator translator) {
        foreach (var target in CreateSearchPathIds(guideModel)) {
            var path = FindPath(layout, target, translator, true);

            if (path is not null) {
                return path;
            }
        }

        _logger.LogError(
            "No search path was found for device guide with ParameterId={ParameterId}, LocalizationKey={LocalizationKey}, PathsToStep={PathsToStep}",
            guideModel.ParameterId,
            guideModel.LocalizationKey,
            guideModel.PathsToStep);

        return CreateInvalidSearchPathInstance();
    }

    private SearchPath? FindPath(ILayoutElement layout, SearchPathIds target, IConfigurationTranslator translator, bool stopOnFirstMatch = false) {
        // Only found paths are stored, so a target that was not found is searched again on each
        // call.
        if (_searchPaths.TryGetValue(target, out var path)) {
            return path;
        }

        var flattedMenuItems = layout.FindAllMenuItems();

        path = FindPathInMenuItems(flattedMenuItems, target, translator, stopOnFirstMatch);

        if (path is not null) {
            _searchPaths[target] = path;
        }

        return path;
    }

    private static SearchPath? FindPathInMenuItems(IEnumerable<MenuItem> menuItems, SearchPathIds target, IConfigurationTranslator translator, bool stopOnFirstMatch) {
        foreach (var menuItem in menuItems) {
            // A menu item alone matches when its key equals the target's menu id and either
            // stop-on-first-match is set or the target has no frame id and no parameter id. Guide
            // path targets use the path as both menu and frame id, so a menu key equal to the path
            // is returned before that item's frames are checked.
            if (stopOnFirstMatch && menuItem.LocalizationKey == target.MenuItemId ||
                target is not null && target.FrameId == "" && target.ParameterId == 0 && menuItem.LocalizationKey == target.MenuItemId) {
                return CreateSearchPathObject(menuItem, null, translator);
            }

            var path = FindPathInFrames(menuItem, target, translator, stopOnFirstMatch);
            if (path is not null) {
                return path;
            }
        }

        return null;
    }

    private static SearchPath? FindPathInFrames(MenuItem containingMenuItem, SearchPathIds target, IConfigurationTranslator translator, bool stopOnFirstMatch) {
        foreach (var frame in containingMenuItem.Frames) {
            // A frame key match returns at once only with stop-on-first-match or no parameter id;
            // otherwise the frame's components are still searched for the parameter.
            if (frame.LocalizationKey == target.FrameId) {
                if (stopOnFirstMatch || target.ParameterId == 0) {
                    return CreateSearchPathObject(containingMenuItem, frame, translator);
                }
            }

            var component = CheckForAvailableComponent(frame, target.ParameterId);

            if (component is not null) {
                return CreateSearchPathObject(containingMenuItem, frame, translator, component);
            }
        }

        return null;
    }

    /// <summary>
    /// Splits on dots: "A" targets a menu item, "A.B" a frame within it, and "A.B.5" parameter 5
    /// inside that frame. Four or more parts give an empty target, and a third part that is not an
    /// integer makes int.Parse throw.
    /// </summary>
    private static SearchPathIds CreateSearchPathIds(string link) {
        var textParts = link.Split(".");

        return textParts.Length switch {
            1 => new SearchPathIds(textParts[0], "", 0),
            2 => new SearchPathIds(textParts[0], textParts[1], 0),
            3 => new SearchPathIds(textParts[0], textParts[1], int.Parse(textParts[2])),
            _ => new SearchPathIds(string.Empty, "", 0)
        };
    }

    private static IEnumerable<SearchPathIds> CreateSearchPathIds(DeviceGuideModel guideModel) {
        if (guideModel.ParameterId > 0) {
            yield return new SearchPathIds(string.Empty, string.Empty, guideModel.ParameterId);
        }

        foreach (var pathToStep in guideModel.PathsToStep) {
            yield return new SearchPathIds(pathToStep, pathToStep, 0);
        }
    }

    private static SearchPath CreateSearchPathObject(MenuItem menuItem, Frame? frame, IConfigurationTranslator translator, Component? component = null) {
        var searchPath = new SearchPath {
            MenuItem = new PathItem {
                Name = menuItem.Name,
                Index = menuItem.Index,
                LocalizationKey = menuItem.LocalizationKey
            },
            Frame = frame is null ? null : new PathItem {
                Name = frame.Name,
                Index = frame.Index,
                LocalizationKey = frame.LocalizationKey,
            },
            IsNested = frame?.AccordionName is not null || frame?.IoContainerName is not null,
            ComponentIndex = component?.Index
        };

        searchPath.Translate(translator);

        return searchPath;
    }

    private static Component? CheckForAvailableComponent(ILayoutElement frame, int parameterId) {
        // Parameter id 0 means there is no component target, so no component search is done.
        return parameterId == 0
            ? null
            : frame.FindAllComponents().FirstOrDefault(c => c.ParameterId == parameterId);
    }

    private static SearchPath CreateInvalidSearchPathInstance() {
        return new SearchPath {
            MenuItem = new PathItem {
                Index = -1,
                LocalizationKey = "InvalidSearchPath"
            }
        };
    }
}
