using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.Models;

namespace Configurator.Configuration.Tests;

public class InformationTests
{
    [Fact]
    public void SystemInformationNamesTheSourceOfEachFamily()
    {
        var configurations = new ConfigurationsInfo();
        // An embedded source is reported as "built-in" with its commit hash cut to seven
        // characters.
        configurations.GetOrAddConfigurationInfo(DeviceFamily.FT).SetAsEmbedded(new PublishedConfigurationDetails(null, new CommitInfo("abcdef123")));
        // An external source is reported by its path, with no hash.
        configurations.GetOrAddConfigurationInfo(DeviceFamily.FMB).SetAsExternal("/cfg/FMB");

        // FMC has no entry in the configurations, so it is listed as "none".
        var information = SystemInformation.Create(configurations, [DeviceFamily.FT, DeviceFamily.FMB, DeviceFamily.FMC], "Configurator", "c0ffee");

        // The build hash is appended to the version after a "+".
        Assert.EndsWith("+c0ffee", information.ApplicationVersion);
        Assert.Equal([("built-in", "abcdef1"), ("/cfg/FMB", null), ("none", null)],
            information.ConfigurationInfo.Configurations.Select(source => (source.Source, source.Hash)));
    }
}
