/*
 * Pairs a layout element with an optional context, compared by value as a record.
 */
namespace Configurator.LayoutModels
{
    /// <summary>
    /// Context is null when the caller omits it.
    /// </summary>
    public record LayoutElementWithContext(ILayoutElement LayoutElement, IRelativeParameterContext? Context = null)
    {

    }
}
