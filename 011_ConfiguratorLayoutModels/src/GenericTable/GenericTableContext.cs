using Configurator.LayoutModels.Layout;
using Configurator.Base.Types;
using Configurator.StaticResources.Types.Layout;
using Configurator.Shared.Web.Layout;

namespace Configurator.LayoutModels.GenericTable
{
    /// <summary>
    /// Record gives value equality and a readable ToString, both based on RowIndex.
    /// </summary>
    public record GenericTableContext(int RowIndex) : IRelativeParameterContext;
}
