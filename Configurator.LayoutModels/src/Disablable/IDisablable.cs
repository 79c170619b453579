/*
 * Contract that adds an optional disabled tooltip and optional go-to tooltip text to IDependable.
 */
namespace Configurator.LayoutModels.Disablable;

public interface IDisablable : IDependable
{
    DisabledTooltip? DisabledTooltip { get; set; }
    string? GoToTooltip { get; set; }
}
