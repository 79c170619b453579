using Configurator.Base.Device;
using Configurator.Base.Functional;
using Configurator.Base.Utils;
using Configurator.Shared.Web;

namespace Configurator.Base.Tests;

public class ResultChainingTests
{
    [Fact]
    public async Task SuccessFlowsThroughAndFailureKeepsItsError()
    {
        // Ensure turns a value failing the check into a failure with the given error; OnSuccess
        // runs only on success.
        var ok = await Task.FromResult(Result.Ok(5))
            .Ensure(v => v > 0, "not positive")
            .OnSuccess(v => Task.FromResult(Result.Ok(v * 2)));
        Assert.Equal(10, ok.Value);

        var seen = -1;
        // Ensure fails here, so the mapping to string never runs; the failure keeps its error
        // through the type change, and OnFailure runs.
        var failed = await Task.FromResult(Result.Ok(-1))
            .Ensure(v => v > 0, "not positive")
            .OnSuccess(v => Result.Ok(v.ToString()))
            .OnFailure(() => seen = 0);
        Assert.True(failed.IsFailure);
        Assert.Equal("not positive", failed.Error);
        Assert.Equal(0, seen);
    }

    [Fact]
    public async Task TryTurnsFailuresAndExceptionsIntoEmptyMaybe()
    {
        var value = await Task.FromResult(Result.Ok("a")).Try(v => v + "b");
        Assert.Equal("ab", value.Value);

        // The explicit Func type picks the value-returning overload. The exception becomes an
        // empty Maybe instead of propagating.
        var thrown = await Task.FromResult(Result.Ok("a")).Try(new Func<string, string?>(_ => throw new InvalidOperationException()));
        Assert.True(thrown.HasNoValue);

        // A lambda with no result picks the action overload; a failure passes through with both
        // its error and its title.
        var failed = await Task.FromResult(Result.Fail<string>("x", "title")).Try(_ => { });
        Assert.Equal(("x", "title"), (failed.Error, failed.ErrorTitle));
    }
}

public class DeviceRulesTests
{
    [Fact]
    public void MacAddressParsesSeparatorsAndFormatsWithColons()
    {
        // Dashes, colons and no separator may be mixed, in either case; output is upper case with
        // colons.
        var mac = MacAddress.Parse("0a-1B:2c3D4e-5F");
        Assert.Equal("0A:1B:2C:3D:4E:5F", mac.ToString());
        Assert.Equal(mac, MacAddress.Parse("0A1B2C3D4E5F"));
        // Too few bytes: parsing fails and the out value is the shared None instance.
        Assert.False(MacAddress.TryParse("0A:1B", out var none));
        Assert.Same(MacAddress.None, none);
    }

    [Fact]
    public void FamiliesAreNamedOrderedAndClassified()
    {
        Assert.Equal(DeviceFamily.FTC, DeviceFamilyHelpers.GetFamilyName("ftc")!.Family);
        Assert.Null(DeviceFamilyHelpers.GetFamilyName("nope"));
        Assert.DoesNotContain(DeviceFamilyHelpers.GetActiveFamiliesWithNames(), f => f.Family == DeviceFamily.Unknown);
        Assert.True(DeviceFamilyRules.GetHardwareOrderIndex(DeviceFamily.FTC) < DeviceFamilyRules.GetHardwareOrderIndex(DeviceFamily.FT));
        Assert.True(DeviceFamily.ATX.IsNewPlatform());
        Assert.False(DeviceFamily.FMB.IsNewPlatform());
    }

    [Fact]
    public void TraceDumpsShowFramesAsHexAndTextAsEscapedAscii()
    {
        // Bytes that are not all printable are dumped as dashed hex. Text is kept, with CR and LF
        // written as \r and \n.
        Assert.Equal("46-4D-42-58-01", LogFormatHelpers.CommandToTraceString("FMBX\x01"u8.ToArray()));
        Assert.Equal("at\\r\\n", LogFormatHelpers.CommandToTraceString("at\r\n"u8.ToArray()));
        Assert.Equal("FF-00", LogFormatHelpers.CommandToTraceString([0xFF, 0x00]));
    }
}
