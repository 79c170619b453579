/*
 * Component type with no own members, used for level and interval settings.
 */
namespace Configurator.LayoutModels.IoItems;

public class IoLevel : Component
{
}
