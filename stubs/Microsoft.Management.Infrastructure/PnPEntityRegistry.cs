// Stand-in for the Microsoft.Management.Infrastructure package (WMI/CIM) on non-Windows builds: the
// Plug and Play devices of this machine, as the device stand-in (or a test) publishes them.
namespace Microsoft.Management.Infrastructure;

/// <summary>
/// A device as Win32_PnPEntity shows it, e.g. DeviceID <c>USB\VID_1209&amp;PID_0001&amp;MI_00\7&amp;5A1B&amp;0&amp;0000</c>,
/// Caption <c>USB Serial Device (SIM1)</c>, ClassGuid of the Ports class.
/// </summary>
public sealed record PnPEntity(string DeviceId, string Caption, string ClassGuid);

public static class PnPEntityRegistry
{
    private static readonly List<Func<IEnumerable<PnPEntity>>> Sources = [];

    /// <summary>
    /// Each query reads the entities that <paramref name="source"/> gives at that moment, until the
    /// returned handle is disposed.
    /// </summary>
    public static IDisposable Publish(Func<IEnumerable<PnPEntity>> source)
    {
        lock (Sources) Sources.Add(source);
        return new Publication(source);
    }

    internal static IReadOnlyList<PnPEntity> Entities
    {
        get
        {
            Func<IEnumerable<PnPEntity>>[] sources;
            lock (Sources) sources = [.. Sources];
            return sources.SelectMany(source => source()).ToList();
        }
    }

    private sealed class Publication(Func<IEnumerable<PnPEntity>> source) : IDisposable
    {
        public void Dispose()
        {
            lock (Sources) Sources.Remove(source);
        }
    }
}
