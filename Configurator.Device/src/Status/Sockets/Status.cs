/*
 * Socket open state, where the zero default is Closed.
 */
namespace Configurator.Device.Status.Sockets;

public enum Status
{
    Closed = 0,
    Open = 1,
}
