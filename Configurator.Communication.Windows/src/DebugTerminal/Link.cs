/*
 * Creates the serial-port link that DebugPortReader's public constructor uses, returned as ILink.
 */
using Communication.Base;
using Communication.Debug;
using Microsoft.Extensions.Logging;
using ILogger=Microsoft.Extensions.Logging.ILogger;

namespace Configurator.Communication.Windows.DebugTerminal;


internal static class Link
{
    public static ILink SerialPort(ILoggerFactory loggerFactory) => new SerialPortLink(loggerFactory);

}
