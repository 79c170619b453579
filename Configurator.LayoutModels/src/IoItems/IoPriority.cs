/*
 * Priority component that exposes the constant string OnValue, set to "1".
 */
namespace Configurator.LayoutModels.IoItems;

public class IoPriority : Component
{
    public const string OnValue = "1";
}
