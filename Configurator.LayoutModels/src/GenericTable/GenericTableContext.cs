/*
 * Supplies a row index as an IRelativeParameterContext.
 */
namespace Configurator.LayoutModels.GenericTable
{
    /// <summary>
    /// As a record, instances with equal RowIndex compare equal.
    /// </summary>
    public record GenericTableContext(int RowIndex) : IRelativeParameterContext;
}
