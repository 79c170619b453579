/*
 * Logging helpers: one gets a logger whose category is the argument's static type, and one builds
 * a trace message only when Trace is enabled.
 */
using Microsoft.Extensions.Logging;

namespace Configurator.Base
{
    public static class LoggingExtensions
    {
        public static ILogger GetLogger<T>(this ILoggerFactory factory, T _) => factory.CreateLogger<T>();

        public static void LogTrace(this ILogger logger, Func<string> messageFactory)
        {
            if (!logger.IsEnabled(LogLevel.Trace)) return;
            logger.LogTrace(messageFactory());
        }
    }
}
