/*
 * Walks a layout tree depth-first, visiting each element before its children, and runs every
 * visitor on each element in array order. When the whole walk is done, each visitor's Finish is
 * called once.
 */
using Configurator.LayoutModels;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

internal static class LayoutTraveler
{
    public static void Traverse(ILayoutElement element, ILayoutElementVisitor[] visitors)
    {
        TraverseElement(element, visitors);
        foreach (var visitor in visitors)
        {
            // Finish runs only after the entire tree has been visited, so a visitor can act on
            // everything it gathered during the walk.
            visitor.Finish();
        }
    }

    private static void TraverseElement(ILayoutElement element, ILayoutElementVisitor[] visitors)
    {
        if (element == null)
        {
            return;
        }

        foreach (var visitor in visitors)
        {
            element.Accept(visitor);
        }

        foreach (var childElement in element.ChildElements)
        {
            TraverseElement(childElement, visitors);
        }
    }
}
