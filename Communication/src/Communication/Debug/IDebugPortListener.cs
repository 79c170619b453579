using Communication.Base;

namespace Communication.Debug;

/// <summary>
/// Decodes the bytes of a debug port into <see cref="DebugPacket"/>s with the message table of the
/// device's firmware.
/// </summary>
public interface IDebugPortListener : IEventBasedProtocolHandler<DebugPacket>
{
    /// <summary>
    /// Asks the device on <paramref name="link"/> for its build info; the table is resolved when
    /// the answer arrives.
    /// </summary>
    Task InitAfterConnectedToPortAsync(ILink link, CancellationToken ct);

    /// <summary>
    /// False, keeping the current table, when no table matches.
    /// </summary>
    Task<bool> ResolveMessageTableAsync(MessageTableInfo messageTableInfo, CancellationToken ct);
}
