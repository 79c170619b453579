/*
 * Maps numeric password ids to a device's keyword fields: id 10 is the keyword and id 11 the
 * recovery keyword.
 */
using Configurator.Device;

namespace Configurator.Configuration.Extensions;

public static class CurrentDeviceExtensions
{
    /// <summary>
    /// Any other id reports false rather than throwing, so callers can check here before calling
    /// GetPassword.
    /// </summary>
    public static bool IsPasswordSupported(this CurrentDevice device, int passwordId) {
        return passwordId switch {
            10 => device.KeywordSupported,
            11 => device.RecoveryKeywordSupported,
            _ => false
        };
    }

    public static string GetPassword(this CurrentDevice device, int passwordId) {
        return passwordId switch {
            10 => device.Keyword,
            11 => device.RecoveryKeyword,
            _ => throw new NotSupportedException($"Password with Id {passwordId} is not supported.")
        };
    }
}
