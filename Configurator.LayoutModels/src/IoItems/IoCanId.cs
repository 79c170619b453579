/*
 * Component type for a CAN identifier; it adds no members.
 */
namespace Configurator.LayoutModels.IoItems;

public class IoCanId : Component
{
}
