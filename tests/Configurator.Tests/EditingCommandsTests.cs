using System.IO.Compression;

namespace Configurator.Tests;

/// <summary>
/// The editing services as the start's commands join them: write, passwords, save and open, the
/// layout's messages, geozones, the other editing operations, bundle steps and list files.
/// </summary>
public class EditingCommandsTests
{
    /// <summary>
    /// Files from the tests of this class share one folder. Each session gets its own host folder.
    /// </summary>
    private static readonly string Folder = StartSession.NewFolder();

    /// <summary>Runs the commands in one session of the start on the device stand-in; the output lines.</summary>
    private static async Task<string[]> RunAsync(string commands, params string[] settings)
    {
        using var host = StartSession.Host(StartSession.NewFolder(), settings);
        // Event lines are dropped so indices count only command output.
        return (await StartSession.RunAsync(host, commands)).Where(line => !line.StartsWith("event ")).ToArray();
    }

    /// <summary>
    /// Inside this class, this method hides System.IO.File, hence the fully qualified calls.
    /// </summary>
    private static string File(string name, string text)
    {
        var path = Path.Combine(Folder, name);
        System.IO.File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public async Task WriteSendsAParameterOnceUntilItIsSetAgain()
    {
        // The second write sends nothing because 1001 is unchanged. Setting it again makes it go
        // out once more.
        var lines = await RunAsync("connect SIM1\nlayout\nset 1001 1\nwrite\nwrite\nset 1001 2\nwrite\n");

        Assert.Equal(["ok 1 parameters written 1001=1", "ok 0 parameters written", "ok 1 parameters written 1001=2"], lines.Where(l => l.Contains("written")));
    }

    [Fact]
    public async Task AKeywordSetAndWrittenProtectsTheDeviceUntilItIsClearedAndWritten()
    {
        // The feature setting puts parameter 10 into the layout. Writing it protects the device,
        // and writing it empty removes the protection, so the final connect needs no password.
        var lines = await RunAsync("connect SIM1\nlayout\nset 10 Secret12\nwrite\ndisconnect\nconnect SIM1\npassword enter Secret12\nlayout\nset 10 \nwrite\ndisconnect\nconnect SIM1\n",
            "--Features:CommBoxesPreConfiguration=true");

        Assert.Contains("ok Primary password set", lines);
        // Exactly one command is refused while the device is protected.
        Assert.StartsWith("error: Attempted to perform an unauthorized operation", lines.Single(l => l.StartsWith("error")));
        Assert.Contains("ok Primary password removed", lines);
        Assert.StartsWith("ok FT3000AA firmware", lines.Last(l => l.Length > 0));
    }

    [Fact]
    public async Task BothPasswordsAreWrittenInOneWriteAndTheSessionGoesOn()
    {
        // Both passwords go out in one write, and the session goes on to validate, check and read.
        var lines = await RunAsync("connect SIM1\nlayout\nset 10 Secret12\nset 11 Rec12345\nwrite\npassword validate Rec12345 recovery\npassword check Rec12345 recovery\nread\n",
            "--Features:CommBoxesPreConfiguration=true");

        var written = Array.IndexOf(lines, "ok Primary password set");
        Assert.Equal(["ok Primary password set", "ok Recovery password set", "ok", "ok"], lines[written..(written + 4)]);
        // The read follows the four password lines.
        Assert.StartsWith("1000=60", lines[written + 4]);
    }

    [Fact]
    public async Task SaveLeavesTheKeywordOutOfTheFile()
    {
        var file = Path.Combine(Folder, "keyword.cfg");

        // No device is connected; the layout is chosen by name.
        await RunAsync($"layout FT3000AA\nset 10 Secret12\nset 11 Rec12345\nsave {file}\n");

        // The password parameters 10 and 11 are left out of the saved file, while others like 1003
        // are written.
        Assert.DoesNotContain(";10:", System.IO.File.ReadAllText(file));
        Assert.DoesNotContain(";11:", System.IO.File.ReadAllText(file));
        Assert.Contains(";1003:internet;", System.IO.File.ReadAllText(file));
    }

    [Fact]
    public async Task OpenWarnsOfAFileOfAnotherHardwareVersionAndOpensIt()
    {
        var other = Path.Combine(Folder, "other.cfg");
        var own = Path.Combine(Folder, "own.cfg");

        var lines = await RunAsync($"layout FT3000AB\nset 1000 90\nsave {other}\nlayout FT3000AA\nsave {own}\nopen {other}\nopen {own}\n");

        // lines[5] answers the first open. The FT3000AB file warns but still opens with its
        // values.
        Assert.Equal("warning: The configuration file was made for another hardware version.", lines[5]);
        Assert.Contains("\"1000\":\"90\"", lines[6]);
        // The file of the current hardware version opens without a warning.
        Assert.StartsWith("{", lines[7]);
    }

    [Fact]
    public async Task LayoutPrintsTheWarningsOfTheGeneratedLayout()
    {
        // Without the keyword box the device's keyword parameter has no place in the layout.
        var lines = await RunAsync("connect SIM1\nlayout\n");

        // lines[2] is the first line after the layout's own output.
        Assert.Equal("warning: Parameter 10 does not exist.", lines[2]);
    }

    [Fact]
    public async Task GeozonesAreShownSetDeletedAndExported()
    {
        var csv = Path.Combine(Folder, "zones.csv");

        // Zone 3 is deleted twice so the second delete reports it missing. "Priority-0" is a
        // row-relative name that set and help do not resolve.
        var lines = await RunAsync($"layout\ngeofence zone 3\ngeofence zones\ngeofence delete 3\ngeofence delete 3\ngeofence set 4000 1\ngeofence set Priority-0 2\nhelp Priority-0\ngeofence export {csv}\n");

        Assert.StartsWith("3 : 4002=0", lines[1]);
        Assert.Equal(["0 : Priority=Disabled GenerateEvent=NoEvent", "1 : Priority=Disabled GenerateEvent=NoEvent", "3 Geozone 3 (disabled): Priority=Disabled GenerateEvent=NoEvent"], lines[2..5]);
        Assert.Equal(["ok", "error: Geozone 3 not found."], lines[5..7]);
        Assert.Contains("\"4000\":\"1\"", lines[7]);
        Assert.Equal(["error: Parameter Priority-0 does not exist.", "error: Parameter Priority-0 not found."], lines[8..10]);
        // The export ends with the remaining zone's row and a blank line.
        Assert.EndsWith("\n1,1,None,No Event,Circle,50,0:0\n\n", System.IO.File.ReadAllText(csv));
    }

    [Fact]
    public async Task ParametersGoBackToTheirDefaults()
    {
        var lines = await RunAsync("layout\nset 1000 90\nreset 1000 1001\n");

        // The defaults of 1000 and 1001 are 60 and 0.
        Assert.Contains("\"updatedParameters\":{\"1000\":\"60\",\"1001\":\"0\"}", lines[2]);
    }

    [Fact]
    public async Task AnEnteredPasswordIsCheckedAgainstTheEditedOne()
    {
        // Passwords are checked against the edited, unwritten values, and "recovery" picks
        // parameter 11.
        var lines = await RunAsync("layout\nset 10 Secret12\nset 11 Rec12345\npassword validate Secret12\npassword validate Other123\npassword validate Rec12345 recovery\npassword validate Secret12 recovery\n");

        Assert.Equal(["ok", "error: Incorrect password.", "ok", "error: Incorrect password."], lines[3..7]);
    }

    [Fact]
    public async Task PasswordCommandsTakeTheRecoveryKey()
    {
        var lines = await RunAsync("connect SIM1\npassword remove recovery\npassword set Secret12\npassword check Secret12\npassword check Secret12 recovery\npassword check Secret12 somekey\n");

        Assert.Contains("\"hasRecoveryPassword\":false", lines[1]);
        Assert.Equal(["ok", "ok", "error: Invalid password."], lines[2..5]);
        // An unknown key name prints usage rather than a password error.
        Assert.StartsWith("usage: password", lines[5]);
    }

    [Fact]
    public async Task SearchIdsFindsAnIoItemById()
    {
        var lines = await RunAsync("layout\nsearch ids 26\n");

        Assert.Equal("26 BLE temperature 2", lines[1]);
    }

    [Fact]
    public async Task HelpAnswersForABlock()
    {
        // Block names ignore case, and after "language de" the help text comes in German.
        var lines = await RunAsync("layout\nhelp block MovementDetection\nhelp block SystemSettings\nlanguage de\nhelp block movementdetection\n");

        Assert.Contains("\"text\":\"Movement detection\"", lines[1]);
        Assert.Contains("\"text\":\"When the device counts as moving and as stopped.\"", lines[1]);
        Assert.Contains("\"text\":\"How long the device must stand still before a movement stops.\"", lines[1]);
        Assert.Contains("\"text\":\"Minimum = 1, Maximum = 60, Default = \\u00222\\u0022;\"", lines[1]);
        Assert.Contains("No information is available for this block name (SystemSettings)", lines[2]);
        Assert.Contains("\"text\":\"Verz\\u00F6gerung des Bewegungsbeginns\"", lines[4]);
    }

    [Fact]
    public async Task AStepOfTheDeviceGuideIsCompleted()
    {
        var lines = await RunAsync("layout\nmenu guide 0\nmenu guide 1\n");

        Assert.Contains("\"parameterId\":1004", lines[1]);
        Assert.Contains("\"notCompletedSteps\":0", lines[1]);
        // The guide has only step 0, so index 1 is out of range.
        Assert.StartsWith("error: Device does not contain a step with index 1", lines[2]);
    }

    [Fact]
    public async Task ABundleStepOfAnUnchangedVersionIsUpdatedOnlyWhenChosen()
    {
        var bundle = Path.Combine(Folder, "bundle.zip");
        using (var zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
        {
            using (var manifest = new StreamWriter(zip.CreateEntry("manifest.json").Open()))
                manifest.Write("""{"schema_version":"1","files":[{"type":"mainFw","subType":"hostMcu","id":{"appId":"tapp","spec":1},"version":"1.1.0","ident":[{"id":"fw-ft3000"}],"filename":"fw.bin"},{"type":"dtb","subType":"hostMcu","id":{"appId":"tapp","spec":1},"version":"1.0.0","ident":[{"id":"dtb-ft3000"}],"filename":"dtb.bin"}]}""");
            foreach (var name in new[] { "fw.bin", "dtb.bin" })
                using (var image = new StreamWriter(zip.CreateEntry(name).Open()))
                    image.Write(name);
        }

        // A plain apply lists the steps and updates nothing. Naming step 2 chooses it, and that
        // apply succeeds.
        var lines = await RunAsync($"connect SIM1\nbundle {bundle} apply\nbundle {bundle} apply 2\n");

        Assert.Equal(["1 TappMcu Binary fw.bin 1.1.0 -> 1.1.0 may be chosen", "2 TappMcu DeviceTreeBlob dtb.bin 1.0.0 -> 1.0.0 may be chosen"], lines[1..3]);
        Assert.StartsWith("error: NothingToUpdate", lines[3]);
        Assert.Equal("ok", lines[6]);
    }

    [Fact]
    public async Task ListFilesAreFormattedByTheLayoutsListComponents()
    {
        // One entry has a ":1:2" suffix and one does not; both are accepted.
        var beacons = File("beacons.csv", "0123456789abcdef0123456789ABCDEF:1:2\n0123456789abcdef0123456789ABCDEF\n");
        var buttons = File("buttons.csv", "0123456789ABCDEF\n01234567\n");

        // list fails before layout because the list components come from the layout.
        var lines = await RunAsync($"list {beacons} IbeaconList\nlayout\nlist {beacons} IbeaconList\nlist {buttons} IbuttonList\n");

        Assert.StartsWith("error: ", lines[0]);
        // The items come back in a different order from the file.
        Assert.Equal(["ok 2 items", "0123456789abcdef0123456789ABCDEF", "0123456789abcdef0123456789ABCDEF:1:2"], lines[2..5]);
        // The 8-character entry is rejected, while the 16-character one is accepted.
        Assert.Equal("error: Failed to format file. Invalid values found: [01234567]", lines[5]);
    }
}
