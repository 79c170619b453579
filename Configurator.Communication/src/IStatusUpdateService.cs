/*
 * Declares starting and stopping status updating, plus two cancellable asynchronous status
 * operations.
 */
namespace Configurator.Communication;

public interface IStatusUpdateService
{
    void StartUpdating();
    void StopUpdating();
    Task TranslateCurrentStatusAsync(CancellationToken ct);
    Task TriggerStatusUpdateAsync(CancellationToken ct);
}
