/*
 * Terminal line tagged with its port. The DateTime overload turns the time into text with
 * milliseconds.
 */
namespace Configurator.Messaging.Models;

public record TerminalMessage(
    string DralavoTime,
    string Message,
    string Port
)
{
    public TerminalMessage(DateTime dralavoTime, string message, string portName)
        : this(dralavoTime.ToString("yyyy-MM-dd HH:mm:ss.fff"), message, portName)
    { }
}
