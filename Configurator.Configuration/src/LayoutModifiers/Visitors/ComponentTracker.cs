/*
 * Records where each parameter-bearing component sits by remembering the index of the most
 * recently visited MenuItem and Frame. For each component with a nonzero ParameterId, it stores a
 * SearchPath made of those indices and the component index. The recorded entries are read from
 * SearchPaths after traversal.
 */
using System.Collections.Generic;
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Search;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

internal class ComponentTracker : ILayoutElementVisitor
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// -1 means that no MenuItem or Frame has been visited yet. Values persist until the next
    /// MenuItem or Frame is visited.
    /// </summary>
    private int _currentMenuItemId = -1;
    private int _currentFrameId = -1;
    public Dictionary<int, SearchPath> SearchPaths { get; } = new Dictionary<int, SearchPath>();

    public void Visit(ILayoutElement element)
    {
        switch (element)
        {
            case MenuItem menuItem:
                _currentMenuItemId = menuItem.Index;
                break;
            case Frame frame:
                _currentFrameId = frame.Index;
                break;
            // This case comes before the Component case, so mirror components never record a path.
            case MirrorComponent:
                break;
            case Component { ParameterId: not 0 } component:
                if (_currentMenuItemId == -1 || _currentFrameId == -1)
                {
                    Logger.LogWarning("Component {Name} (ParameterId: {ParameterId}) is not inside a MenuItem (Id: {MenuItemId}) and Frame (Id: {FrameId}). Skipping",
                    component.Label, component.ParameterId, _currentMenuItemId, _currentFrameId);
                    return;
                }

                // TryAdd keeps the first location found for a ParameterId; later components with
                // the same id are ignored.
                SearchPaths.TryAdd(component.ParameterId, new SearchPath { MenuItemId = _currentMenuItemId, FrameId = _currentFrameId, ComponentIndex = component.Index });
                break;
        }
    }

    public void Finish()
    {
    }
}
