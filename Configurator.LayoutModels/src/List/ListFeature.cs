/*
 * List features: None at zero, then IBeacon, Eddystone and Unioversal, numbered 1 to 3.
 */
namespace Configurator.LayoutModels.List;
public enum ListFeature
{
    None,
    IBeacon,
    Eddystone,
    Unioversal
}
