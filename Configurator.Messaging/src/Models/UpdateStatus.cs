/*
 * Base progress report of percentage and stage. Both are init-only, so they are fixed after
 * creation.
 */
namespace Configurator.Messaging.Models;

public class UpdateStatus
{
    public int Percentage { get; init; }
    public UpdateStages Stage { get; init; }

    public override string ToString()
    {
        return $"[Percentage {Percentage},Stage {Stage}]";
    }
}
