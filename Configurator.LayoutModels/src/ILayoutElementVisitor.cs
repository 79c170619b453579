/*
 * Visitor over layout elements: Visit takes one element per call, and Finish is a separate call.
 */
namespace Configurator.LayoutModels;

public interface ILayoutElementVisitor
{
    void Visit(ILayoutElement element);

    void Finish();
}
