/*
 * Tests the geofence CSV round trip on a session with a layout: export after parameter 4000 is set
 * to 1, import of a changed radius, refusal of a file whose header declares version 2, and import
 * of a row whose values need correcting.
 */
using System.Text;

namespace Configurator.Configuration.Tests;

public class GeofenceTests
{
    /// <summary>
    /// Version line, blank line, section title and column heading; every CSV in the test starts
    /// with it.
    /// </summary>
    private const string Header = "Geofence,1\n\nScenario-specific configs\nId,Enable,Priority,GenerateEvent,Shape,Radius,Points[<latitude>:<longitude>]\n";

    private static MemoryStream Csv(string text) => new(Encoding.ASCII.GetBytes(text));

    [Fact]
    public async Task GeofenceCsvIsExportedAndImported()
    {
        using var session = await Session.WithLayoutAsync();
        Assert.True((await session.Editing.UpdateParameterAsync(1, 4000, "1", false, false, default)).IsSuccess);

        var exported = await session.Geofence.ExportGeofenceCsvAsync(default);
        Assert.Equal(Header + "1,1,None,No Event,Circle,50,0:0\n\n", Encoding.ASCII.GetString(exported.Value));

        var imported = await session.Geofence.ImportGeofenceCsvAsync(Csv(Header + "1,1,None,No Event,Circle,250,0:0\n"), default);
        Assert.True(imported.IsSuccess, imported.Error);
        // The Radius column of the row lands in parameter 4004.
        Assert.Equal("250", session.Value(4004));

        // Only the version in the first line changes; the import fails and 4004 keeps 250.
        Assert.True((await session.Geofence.ImportGeofenceCsvAsync(Csv(Header.Replace(",1\n", ",2\n") + "1,1,None,No Event,Circle,5,0:0\n"), default)).IsFailure);
        Assert.Equal("250", session.Value(4004));

        // Errors are skipped: a value out of range is brought into it, and the row is imported.
        imported = await session.Geofence.ImportGeofenceCsvAsync(Csv(Header + "1,1,Low,No Event,Circle,999999999,0:0\n"), default);
        Assert.True(imported.IsSuccess, imported.Error);
        // Priority Low is stored as 1 in 4002, and the radius 999999999 is clamped to 100000.
        Assert.Equal(("1", "100000"), (session.Value(4002), session.Value(4004)));
    }
}
