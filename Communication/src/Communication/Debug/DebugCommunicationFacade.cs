/*
 * Exposes one factory that builds a debug port listener from a message table locator and listener
 * options.
 */
using MessageTableInternals;
using Configurator.Base.Utils;

namespace Communication.Debug;

public static class DebugCommunicationFacade
{
    public static IDebugPortListener CreateDebugPortListener(IMessageTableLocator messageTableLocator, DebugPortListenerOptions options)
        => new DebugPortListener(messageTableLocator, options);
}
