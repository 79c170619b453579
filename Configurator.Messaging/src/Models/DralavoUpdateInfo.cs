/*
 * Describes an update offer. NoUpdate returns a new unavailable instance with empty size and
 * version, dated by AssemblyHelpers.GetBuildDateUtc.
 */
using Configurator.Shared.Web;

namespace Configurator.Messaging.Models;

public record DralavoUpdateInfo(
    bool Available,
    DateTime ReleaseDate,
    string Size,
    string Version
)
{
    public static DralavoUpdateInfo NoUpdate =>
        new(false, AssemblyHelpers.GetBuildDateUtc(), string.Empty, string.Empty);
}
