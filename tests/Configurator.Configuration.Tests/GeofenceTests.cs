using System.Text;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Geofence.Table;

namespace Configurator.Configuration.Tests;

public class GeofenceTests
{
    private static ManualGeozone Zone(int id)
    {
        var radius = Session.Number(3001 + id, "100");
        (radius.AliasId, radius.GeofenceId) = ("Radius", $"Radius{id}");
        return new ManualGeozone { Id = id, GeoShape = new GeoShape { Radius = radius } };
    }

    private static MemoryStream Csv(string text) => new(Encoding.ASCII.GetBytes(text));

    [Fact]
    public async Task GeofenceCsvIsExportedAndImported()
    {
        var session = await Session.WithLayoutAsync(Session.FtLayout(new Segment
        {
            ManualGeofence = new ManualGeofence
            {
                Version = "1", GeofenceTable = new GeofenceTable(), ManualGeozones = [Zone(0), Zone(1)],
                FileStructure = new FileStructure([new FileTable("Zones", "Id,Radius", false)]),
            },
        }));

        var exported = await session.Geofence.ExportGeofenceCsvAsync(default);
        Assert.Equal("Geofence,1\n\nZones\nId,Radius\n1,100\n2,100\n\n", Encoding.ASCII.GetString(exported.Value));

        var imported = await session.Geofence.ImportGeofenceCsvAsync(Csv("Geofence,1\n\nZones\nId,Radius\n1,250\n2,300\n"), default);
        Assert.True(imported.IsSuccess, imported.Error);
        Assert.Equal(("250", "300"), (session.Value(3001), session.Value(3002)));

        Assert.True((await session.Geofence.ImportGeofenceCsvAsync(Csv("Geofence,2\n\nZones\nId,Radius\n1,5\n"), default)).IsFailure);
        Assert.Equal("250", session.Value(3001));
    }
}
