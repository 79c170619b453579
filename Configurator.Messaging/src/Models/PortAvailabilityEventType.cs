/*
 * Kinds of port availability events, numbered from zero in declaration order.
 */
namespace Configurator.Messaging.Models;

public enum PortAvailabilityEventType
{
    Arrived,
    Connected,
    Disconnected,
    Removed,
    NewPortConnected,
    PortStateUpdated,
    PortSkipped,
    PortDisconnected,
}
