/*
 * Builds DebugPortReader instances from the injected hub publisher, message table locator and
 * logger factory. Create blocks until the port is open and throws InvalidOperationException when
 * it cannot be opened.
 */
using Communication.Base;
using Communication.Debug;
using Configurator.Messaging;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Windows.DebugTerminal;

public class DebugPortReaderFactory(
    ITerminalHubPublisher  hubPublisher, IMessageTableLocator messageTableLocator,
    ILoggerFactory loggerFactory) : IDebugPortReaderFactory
{

    public IDebugPortReader Create(string portName, string? oldFilePath, CancellationToken cancellationToken)
    {
        return new DebugPortReader(portName, oldFilePath, hubPublisher, messageTableLocator, loggerFactory, cancellationToken);
    }
}
