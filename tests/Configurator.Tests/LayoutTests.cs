namespace Configurator.Tests;

public class LayoutTests
{
    /// <summary>
    /// Every call starts a new host on a new folder, so no layout or language carries over between
    /// tests.
    /// </summary>
    private static async Task<string> RunAsync(string input)
    {
        using var host = StartSession.Host(StartSession.NewFolder());
        return string.Join(Environment.NewLine, await StartSession.RunAsync(host, input));
    }

    [Fact]
    public async Task MenuFramesAndHelpShowTheTextsOfTheProductData()
    {
        var output = await RunAsync("layout FT3000AA\nmenu\nframe 1 0\nhelp 1001\n");

        Assert.Contains("0 System: 0 System settings", output);
        Assert.Contains("1 Bluetooth: 0 BLE devices", output);
        Assert.Contains("2000 BLE device 1 (MAC) = ", output);
        Assert.Contains("2002 Device type = 0", output);
        Assert.Contains("2001 Scenario = 0", output);
        Assert.Contains("\"text\":\"GPS sleep\"", output);
        Assert.Contains("\"text\":\"The device does not sleep.\"", output);
        Assert.DoesNotContain("!!!", output);
    }

    [Fact]
    public async Task ALayoutIsBuiltForTheGivenSoftwareVersionThatTheProductDataHolds()
    {
        // One session runs a good version followed by two the command rejects; each answer is
        // checked by its line position.
        var lines = (await RunAsync("layout FT3000AA 1.0.0.0\nframe 0 0\nlayout FT3000AA 0.9.0.0\nlayout FT3000AA 1.x\n")).Split(Environment.NewLine);

        Assert.StartsWith("ok layout 1: FT3000AA FT3000 version 1.0.0.0 (01.00.00)", lines[0]);
        Assert.Equal("13003 FOTA WEB = 1", lines[4]);
        Assert.Contains("1011 Movement stop delay = 60", lines);
        Assert.Equal("error: Software version not found.", lines[^3]);
        Assert.Equal("usage: layout [hw version] [software version]", lines[^2]);
    }
}
