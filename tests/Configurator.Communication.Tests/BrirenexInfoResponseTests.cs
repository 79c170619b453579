using Configurator.Communication.Brirenex;

namespace Configurator.Communication.Tests;

public class BrirenexInfoResponseTests
{
    /// <summary>
    /// The reply is the device fields, '|', then version and build hash; only the word "minified"
    /// after the hash marks minification support.
    /// </summary>
    [Theory]
    [InlineData("FTC9CP AA00 00C1F2 350000000000001|3.07.07_r20993 4f057 minified", true)]
    [InlineData("FTC9CP AA00 00C1F2 350000000000001|3.07.07_r20993 4f057", false)]
    public void TheDeviceTakesMinifiedImagesWhenItsReplySaysSoAfterTheBuildHash(string payload, bool minified)
    {
        var info = BrirenexInfoResponse.TryGetDeviceInformationFromResponsePayload(payload);

        Assert.Equal(minified, info.Value.SupportXimMinification);
    }
}
