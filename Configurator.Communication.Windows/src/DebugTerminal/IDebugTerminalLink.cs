using System.IO.Ports;
using Communication.Base;
using Configurator.Shared.Web;

namespace Configurator.Communication.Windows.DebugTerminal;

/// <summary>
/// The debug port's link as <see cref="DebugPortReader"/> uses it: <see cref="SerialPortLink"/>.
/// </summary>
internal interface IDebugTerminalLink : ILink
{
    SerialPort SerialPort { get; }
    bool Connected { get; }
    Task<Result> OpenAsync(string address, CancellationToken ct);
    void Close();
}
