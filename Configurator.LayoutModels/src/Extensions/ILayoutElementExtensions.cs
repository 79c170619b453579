/*
 * Queries a layout tree: AsEnumerable flattens an element and all its descendants, and each finder
 * filters that sequence by type and an optional predicate. The sequences are lazy, so each
 * enumeration walks the tree again and sees its current state. AsEnumerableExcept walks the same
 * way but prunes every subtree rooted at a child of the excluded type.
 */
using System.Collections.Immutable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.Extensions;

public static class ILayoutElementExtensions
{
    /// <summary>
    /// Pre-order, depth-first: the element comes before its children, and each child's whole
    /// subtree comes before the next sibling; e.g. root R with children A (holding A1) and B yields
    /// R, A, A1, B.
    /// </summary>
    public static IEnumerable<ILayoutElement> AsEnumerable(this ILayoutElement element)
        => new[] { element }.Concat(element.ChildElements.SelectMany(child => child.AsEnumerable()));

    public static IEnumerable<Component> FindAllComponents(this ILayoutElement element)
        => element.AsEnumerable().OfType<Component>();

    public static IEnumerable<Component> FindAllComponents(this ILayoutElement element, Func<Component, bool> predicate)
        => element.AsEnumerable().OfType<Component>().Where(predicate);
    
    public static Component? FindFirstComponent(this ILayoutElement element, Func<Component, bool> predicate)
        => element.AsEnumerable().OfType<Component>().FirstOrDefault(predicate);

    public static IEnumerable<MenuItem> FindAllMenuItems(this ILayoutElement element)
        => element.AsEnumerable().OfType<MenuItem>();

    public static IEnumerable<Frame> FindAllFrames(this ILayoutElement element)
        => element.AsEnumerable().OfType<Frame>();

    public static IEnumerable<Localized> FindAllLocalizedElements(this ILayoutElement element)
        => element.AsEnumerable().OfType<Localized>();

    public static T? FindElement<T>(this ILayoutElement element) => element.AsEnumerable().OfType<T>().FirstOrDefault();

    public static T? FindElement<T>(this ILayoutElement element, Func<T, bool> predicate)
        => element.AsEnumerable().OfType<T>().FirstOrDefault(predicate);

    public static IEnumerable<T> FindAllElements<T>(this ILayoutElement element)
        => element.AsEnumerable().OfType<T>();

    public static IEnumerable<T> FindAllElements<T>(this ILayoutElement element, Func<T, bool> predicate)
        => element.AsEnumerable().OfType<T>().Where(predicate);

    /// <summary>
    /// An element matching T1, T2 or both is yielded once, in tree order.
    /// </summary>
    public static IEnumerable<ILayoutElement> FindAllElements<T1, T2>(this ILayoutElement element)
    {
        foreach(ILayoutElement childElement in element.AsEnumerable())
            if (childElement is T1 || childElement is T2)
                yield return childElement;
    }

    public static IEnumerable<T1> FindAllElementsExcept<T1, TExcept>(this ILayoutElement element)
        => element.AsEnumerableExcept<TExcept>().OfType<T1>();

    /// <summary>
    /// A child of type T is dropped together with its whole subtree, but the starting element is
    /// always yielded even when it is itself a T.
    /// </summary>
    private static IEnumerable<ILayoutElement> AsEnumerableExcept<T>(this ILayoutElement element)
        => new[] { element }.Concat(
            element.ChildElements.SelectMany(child => child is T
                ? ILayoutElement.NoChildren
                : child.AsEnumerableExcept<T>()));

    public static IEnumerable<GroupBox> FindAllGroupBoxes(this ILayoutElement element)
        => element.AsEnumerable().OfType<GroupBox>();

    public static IEnumerable<IoItem> FindAllIoItems(this ILayoutElement element)
        => element.AsEnumerable().OfType<IoItem>();

    public static IEnumerable<CanItem> FindAllCanItems(this ILayoutElement element)
        => element.AsEnumerable().OfType<CanItem>();

    public static IEnumerable<ISwitchable> FindAllSwitchableElements(this ILayoutElement element)
        => element.AsEnumerable().OfType<ISwitchable>();

    /// <summary>
    /// The pattern "MirrorComponent or not Component" is tested first and IsDependent must then
    /// return true, so a Component that is not a MirrorComponent is never returned.
    /// </summary>
    public static IEnumerable<IDependable> FindAllDependableUiElements(this ILayoutElement element)
        => element.FindAllElements<IDependable>(dependable => dependable is MirrorComponent or not Component && dependable.IsDependent());
}
