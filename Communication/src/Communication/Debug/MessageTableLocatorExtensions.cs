/*
 * Lets callers look up a message table by a MessageTableInfo, passing its version, build time and
 * CPU id to the locator.
 */
namespace Communication.Debug;

public static class MessageTableLocatorExtensions
{
    public static async Task<IMessageTable> FindMessageTableAsync(this IMessageTableLocator locator, MessageTableInfo messageTableInfo, CancellationToken ct)
        => await locator.FindMessageTableAsync(messageTableInfo.BuildVersion, messageTableInfo.BuildTime, messageTableInfo.CpuId, ct);
}
