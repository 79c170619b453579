/*
 * Text component type with no own members, used for the CAN data mask.
 */
namespace Configurator.LayoutModels.IoItems;

public class IoText : Component
{
}
