namespace Configurator.Tests;

/// <summary>
/// The geofence without parameter ids (of FT3000AB) as the start's commands reach it.
/// </summary>
public class ParameterlessGeofenceTests
{
    [Fact]
    public async Task AGeofenceParameterIsSetAndExplainedByItsGeofenceIdAndTheExportShowsIt()
    {
        var folder = StartSession.NewFolder();
        var csv = Path.Combine(folder, "zones.csv");
        using var host = StartSession.Host(folder);

        // Index n holds the answer to the nth command, counting from 0: lines[1] is the zone
        // query, lines[3] the Priority set, and lines[4] the help.
        var lines = await StartSession.RunAsync(host,
            $"layout FT3000AB\ngeofence zone 0\ngeofence set Enable-0 1\ngeofence set Priority-0 High\nhelp Priority-0\ngeofence export {csv}\n");

        Assert.StartsWith("0 : Priority-0=None GenerateEvent-0=No event", lines[1]);
        Assert.Contains("\"updatedGeofenceParameters\":{\"Priority-0\":\"High\"}", lines[3]);
        Assert.Contains("\"text\":\"High (SMS parameter value = High);\"", lines[4]);
        // The exported file ends with zone 0's row followed by an empty line.
        Assert.EndsWith("\n1,1,High,No event,Circle,50,0:0\n\n", File.ReadAllText(csv));
    }
}
