/*
 * Pairs a port with an event type, and PortState holds State's enum name as text.
 */
namespace Configurator.Messaging.Models;

public record PortAvailability(string PortName, PortAvailabilityEventType State)
{
    public string PortName { get; init; } = PortName;
    public PortAvailabilityEventType State { get; init; } = State;
    public string PortState { get; init; } = $"{State}";
}
