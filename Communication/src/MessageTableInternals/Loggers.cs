/*
 * Provides two shared loggers whose category is this namespace plus a suffix, for example
 * "MessageTableInternals.MessagesParsing" for message parsing.
 */
using Configurator.Base;

namespace MessageTableInternals;

internal static class Loggers
{
    public static readonly Microsoft.Extensions.Logging.ILogger MessagesParsingLogger = LoggingFacade.GetLogger($"{typeof(Loggers).Namespace}.MessagesParsing");
    public static readonly Microsoft.Extensions.Logging.ILogger CommunicationLogger = LoggingFacade.GetLogger($"{typeof(Loggers).Namespace}.Communication");
}
