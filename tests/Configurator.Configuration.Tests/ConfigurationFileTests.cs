using System.Text;
using Configurator.Configuration.CustomDeserializers;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Configuration.Tests;

public class ConfigurationFileTests
{
    private static MemoryStream Text(string text) => new(Encoding.UTF8.GetBytes(text));

    [Fact]
    public void OpensTheDefaultAndTheRetroFormat()
    {
        var open = new OpenConfiguration(NullLoggerFactory.Instance);

        // Entries are separated by ";" and split at the first ":" only, so "5:a:b" gives id 5 with
        // value "a:b". The title's underscores come back as colons.
        var configuration = open.GetConfiguration(Text("hwversion:FT3000AA;title:01_01_00;1001:1;5:a:b;"), "my.cfg").Value;
        Assert.Equal(("FT3000AA", "01:01:00"), (configuration.HwVersion, configuration.Title));
        Assert.Equal([(1001, "1"), (5, "a:b")], configuration.RawParameters.Select(p => (p.Id, p.Value)));

        var retro = open.GetConfiguration(Text("""
            <DeviceConfigurationParams><HwVersion>FT3000AA</HwVersion>
            <RawParameters><RawDeviceParameter><Id>1001</Id><Value>2</Value></RawDeviceParameter></RawParameters>
            </DeviceConfigurationParams>
            """), "old.config").Value;
        Assert.Equal(("FT3000AA", 1001, "2"), (retro.HwVersion, retro.RawParameters[0].Id, retro.RawParameters[0].Value));
    }

    [Fact]
    public async Task APackedConfigurationIsWrittenAndLoadedBack()
    {
        using var session = await Session.WithLayoutAsync();
        Assert.True((await session.Editing.UpdateParameterAsync(1, 1000, "120", false, false, default)).IsSuccess);

        // Only modified parameters are packed, so the file holds 1000 alone.
        var packed = (await session.Packer.PackAsync(1, onlyModified: true, skipPasswords: true)).Value;
        Assert.Equal(("FT3000AA", "1.1.0.0"), (packed.HwVersion, packed.ConfigurationVersion));
        Assert.Equal([(1000, "120")], packed.RawParameters.Select(p => (p.Id, p.Value)));
        var file = new MemoryStream();
        DefaultSerializer.Serialize(packed, file);

        // Resetting first means the load must visibly bring 120 back.
        await session.Editing.ResetParametersAsync(1, [1000]);
        Assert.Equal("60", session.Value(1000));
        var loaded = await session.Editing.LoadParametersFromPath(1, file, "saved.cfg");
        Assert.True(loaded.IsSuccess, loaded.Error);
        // Loading sets 1000 and leaves 1002, which is absent from the file, at 10.
        Assert.Equal(("120", "10"), (session.Value(1000), session.Value(1002)));

        // Another software version only warns; a hardware version of no known family is refused.
        var otherVersion = await session.Editing.CheckConfigFileCompatibilityAsync(1, Text("hwversion:FT3000AA;configurationversion:1.0.0.0;"), "a.cfg");
        // A different configuration version gives a Warning, not a failure.
        Assert.Equal(ErrorType.Warning, otherVersion.ErrorType);
        Assert.True((await session.Editing.LoadParametersFromPath(1, Text("hwversion:FMB920;1000:1;"), "b.cfg")).IsFailure);
    }
}
