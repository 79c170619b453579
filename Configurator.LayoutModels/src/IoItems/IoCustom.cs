/*
 * Component with an integer offset, used for an IO item's custom options.
 */
namespace Configurator.LayoutModels.IoItems;

public class IoCustom : Component
{
    public int Offset { get; set; }
}
