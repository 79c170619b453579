/*
 * Two layout kinds: Regular, the zero default, and Custom at 1.
 */
namespace Configurator.LayoutModels.Enums;
public enum LayoutType
{
    Regular,
    Custom
}
