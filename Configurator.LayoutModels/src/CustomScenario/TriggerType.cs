/*
 * Trigger kinds; Activation aliases Trigger at value 1, after None at 0, and Unknown is 3.
 */
namespace Configurator.LayoutModels.CustomScenario;

public enum TriggerType
{
    None,
    Trigger,
    Deactivation,
    Unknown,
    Activation = Trigger
}
