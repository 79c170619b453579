using Configurator.Shared.Web;

namespace Communication.Debug;

/// <summary>
/// One open debug port session that logs the port's decoded packets to a file.
/// </summary>
public interface IDebugPortReader : IAsyncDisposable
{
    string PortName { get; }
    string? LogFileName { get; }
    bool Connected { get; }

    event EventHandler<string>? OnPortInaccessible;

    Task<Result> RedirectDebugPortLogAsync(string newFilePath);
}

public interface IDebugPortReaderFactory
{
    IDebugPortReader Create(string portName, string? oldFilePath, CancellationToken cancellationToken);
}
