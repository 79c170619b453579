/*
 * Collects, by AvlId, every visited element with a positive AvlId, excluding horizontal divider
 * components. TryAdd keeps the first element seen for each id.
 */
using System.Collections.Generic;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

internal class AvlIdsGatherer : ILayoutElementVisitor
{
    public Dictionary<int, IWithAvlId> WithAvlIds { get; } = new Dictionary<int, IWithAvlId>();

    public void Visit(ILayoutElement element)
    {
        if (element is IWithAvlId { AvlId: > 0 } withAvlId and not Component { ComponentType: ComponentType.DividerLineHorizontal })
        {
            WithAvlIds.TryAdd(withAvlId.AvlId, withAvlId);
        }
    }

    public void Finish()
    {
    }
}
