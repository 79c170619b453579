/*
 * Declares how port availability changes and terminal messages are published, either to one port's
 * group or as a general event.
 */
using Configurator.Messaging.Models;

namespace Configurator.Messaging;

public interface ITerminalHubPublisher
{
    Task SendPortAvailabilityEventAsync(PortAvailability portAvailability);
    Task SendPortMessagesForGroupAsync(string portName, IEnumerable<TerminalMessage> messages);
    Task SendPortMessagesEventAsync(IEnumerable<TerminalMessage> messages);
}
