/*
 * Base IO item contract with a settable priority and operand, extended by both ICanItem and
 * IIoItem.
 */
namespace Configurator.LayoutModels.IoItems;

public interface IIoItemBase
{
    IoPriority Priority { get; set; }

    IoOperand Operand { get; set; }
}
