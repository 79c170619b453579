/*
 * Scenario descriptor: Name is init-only, while the display texts stay settable.
 */
namespace Configurator.LayoutModels.Bluetooth;

public class BleScenario
{
    public string? Name { get; init; }
    public string? LocalizedName { get; set; }
    public string? TooltipText { get; set; }
    public string? Description { get; set; }
}
