/*
 * Passes each element that implements IRelativeParameterContainer to
 * RelativeParameterResolverFacade.Resolve and ignores all other elements. Finish does nothing.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using JetBrains.Annotations;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

[UsedImplicitly]
internal class RelativeParameterUpdater : ILayoutElementVisitor
{
    public void Visit(ILayoutElement element)
    {
        if (element is not IRelativeParameterContainer parameterContainer)
        {
            return;
        }

        RelativeParameterResolverFacade.Resolve(parameterContainer);
    }

    public void Finish()
    {
        //do nothing
    }
}
