using System.Diagnostics.Tracing;

namespace Configurator.Shared.Metrics;

/// <summary>
/// Publishes the number of open data-store sessions as an event counter.
/// </summary>
[EventSource(Name = "Configurator-Sessions")]
public sealed class SessionCountEventSource : EventSource
{
    /// <summary>
    /// The only instance, since the constructor is private.
    /// </summary>
    public static readonly SessionCountEventSource Log = new();

    private int _sessionCount;
    private PollingCounter? _counter;

    private SessionCountEventSource()
    {
    }

    /// <summary>
    /// Keeps just the latest value, so only the value current at each poll is published.
    /// </summary>
    public void SessionCount(int count) => _sessionCount = count;

    protected override void OnEventCommand(EventCommandEventArgs command)
    {
        if (command.Command == EventCommand.Enable)
        {
            // Created on the first Enable and reused for later ones.
            _counter ??= new PollingCounter("session-count", this, () => _sessionCount);
        }
    }
}
