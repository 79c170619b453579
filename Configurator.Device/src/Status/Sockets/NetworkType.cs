/*
 * Socket transport type. NotOpen is -1, so the zero default is Tcp.
 */
namespace Configurator.Device.Status.Sockets;

public enum NetworkType
{
    NotOpen = -1,
    Tcp = 0,
    Udp = 1,
}
