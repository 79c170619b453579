/*
 * Contract for an item with a settable AvlId and Name, plus a read-only integer ParameterId.
 */
using Configurator.Shared.Web;

namespace Configurator.LayoutModels;

public interface IWithAvlId
{
    int AvlId { get; set; }
    int ParameterId { get; }
    string Name { get; set; }
}
