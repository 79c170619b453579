/*
 * Bullet or numbered list styles; unlike the neighbouring enums, it carries no JSON converter
 * attribute.
 */
namespace Configurator.LayoutModels.FELayout;

public enum FEListType
{
    Bullet,
    Numbered
}
