using Configurator.Base.Communication;

namespace Communication.Base;

/// <summary>
/// The data link to a device, over which the protocol's frames are written and read.
/// </summary>
public interface IDeviceLink : IDisposable
{
    string LinkName { get; }
    int BytesToRead { get; }
    bool IsOpen { get; }

    void Write(byte[] buffer, int offset, int count);
    int Read(byte[] buffer, int offset, int count);

    /// <summary>
    /// Reopens a link that was closed, e.g. by a device reboot.
    /// </summary>
    Task TryOpenLink(CancellationToken ct);

    event EventHandler? Disposing;
}

public interface IDeviceLinkFactory
{
    /// <summary>
    /// Opens a link to the device at <paramref name="port"/>.
    /// </summary>
    Task<IDeviceLink> Create(string port, ConnectionType connectionType, CancellationToken ct);

    bool IsLinkPossible(string port, ConnectionType connectionType);
}
