/*
 * Process-wide static source of loggers that starts with null implementations, so logging before
 * setup is dropped. A factory and a provider can each be installed once. The factory is used
 * whenever it is set, and the provider only while no factory is installed. GetCurrentClassLogger
 * names the logger after the calling method's declaring type.
 */
using System.Diagnostics;
using System.Reflection;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Base
{
    public static class LoggingFacade
    {
        // Issue of reaching its logger when it does not exists, is done on pursose, so for log there is proper indicator there no caller assigned
        // In such case log visitor can spot unassigned library calls matches and can investigate.
        private const string NonExistentLoggerName = "LoggingFacade.Logger";

        private static ILoggerFactory _loggerFactory          = NullLoggerFactory.Instance;
        private static ILoggerProvider _loggerProvider        = NullLoggerProvider.Instance;

        public static void Setup(ILoggerFactory loggerFactory)
        {
            // A second Setup throws, so the factory cannot be swapped once it is installed.
            if (!ReferenceEquals(_loggerFactory, NullLoggerFactory.Instance))
            {
                throw new InvalidOperationException("Logging facade already configured");
            }
            _loggerFactory = loggerFactory;
        }

        public static void Setup(ILoggerProvider loggerProvider)
        {
            if (!ReferenceEquals(_loggerProvider, NullLoggerProvider.Instance))
            {
                throw new InvalidOperationException("Logger provider already configured");
            }
            _loggerProvider = loggerProvider;
        }

        public static ILogger GetLogger(string loggerName)
        {
            if (ReferenceEquals(_loggerFactory, NullLoggerFactory.Instance)
                && !ReferenceEquals(_loggerProvider, NullLoggerProvider.Instance))
            {
                return _loggerProvider.CreateLogger(loggerName);
            }
            return _loggerFactory.CreateLogger(loggerName);
        }

        public static ILogger GetCurrentClassLogger()
        {
            // Frame 1 is the method that called GetCurrentClassLogger, not this method itself.
            MethodBase? method = new StackFrame(1, false).GetMethod();
            // Without a declaring type, the fallback name goes through GetLogger, so the same
            // factory-or-provider choice applies.
            if (method?.DeclaringType == null) return GetLogger(NonExistentLoggerName);

            if (ReferenceEquals(_loggerFactory, NullLoggerFactory.Instance)
                && !ReferenceEquals(_loggerProvider, NullLoggerProvider.Instance))
            {
                return _loggerProvider.CreateLogger(method.DeclaringType.FullName ?? NonExistentLoggerName);
            }
            // This factory overload takes the Type itself and derives the category name from it.
            return _loggerFactory.CreateLogger(method.DeclaringType);
        }
    }
}
