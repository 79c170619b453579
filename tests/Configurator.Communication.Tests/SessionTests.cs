using Configurator.Base.Communication;
using Configurator.Communication.Brirenex;
using Configurator.Communication.CommandExecutors;
using Configurator.Firmware.Models;
using Configurator.Firmware.Models.Enums;
using Configurator.LayoutModels.Enums;
using Configurator.Messaging.Models;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Tests;

/// <summary>
/// Session, configuration, text and identity jobs on the device stand-in.
/// </summary>
public class SessionTests
{
    /// <summary>
    /// Short alias so every call below can pass the same non-cancelling token.
    /// </summary>
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task ConnectReadsAllParametersReconnectsAndDisconnects()
    {
        await using var rig = new Rig();

        // The first connection's raw responses are parsed here; the reconnect below returns
        // already parsed key/value pairs.
        var connected = await rig.Service.ConnectAsync(Rig.Port, ConnectionType.COMPort, None);
        var reconnected = await rig.Service.ReconnectAsync(None);

        Assert.Equal("60", DeviceService.ValidateAndParseDeviceResponses(connected.Value).Value["1000"]);
        // Reconnecting reads the full set again: these nine keys, in this order, which is the same
        // count the configuration read expects further down.
        Assert.Equal(["10", "1000", "1001", "1002", "1003", "1004", "1005", "1006", "13003"], reconnected.Value.Select(p => p.Key));
        Assert.Equal("FT3000", rig.Current.FmType);
        Assert.True((await rig.Service.DisconnectAsync(None)).IsSuccess);
        Assert.False(rig.Current.Connected);
        // With no session open, a second disconnect reports failure instead of succeeding again.
        Assert.True((await rig.Service.DisconnectAsync(None)).IsFailure);
    }

    [Fact]
    public async Task IdentifyNamesTheHardwareOfTheProductDataAndMarksUnknownHardwareNotConfigurable()
    {
        await using var rig = new Rig();
        // A second simulated port whose hardware version matches no known family, so it is
        // identified but not configurable.
        rig.Factory.AddDevice("SIM2", new DeviceSimulator.SimulatedDeviceOptions { HwVersion = "FT9999ZZ", Imei = "350000000000002", SpecId = 1 });

        // Arrived gives every port a debug address of its own name plus "-debug", which is what
        // DebugPortName echoes back.
        var known = await rig.Identifier.IdentifyDeviceAsync(Arrived(Rig.Port), None);
        var unknown = await rig.Identifier.IdentifyDeviceAsync(Arrived("SIM2"), None);

        Assert.Equal(("FT3000", Base.Device.DeviceFamily.ATX, true, Rig.Imei, "SIM1-debug"),
            (known.Value.FmType, known.Value.DeviceFamily, known.Value.IsConfigurable, known.Value.Imei, known.Value.DebugPortName));
        Assert.Equal((Base.Device.DeviceFamily.Unknown, false), (unknown.Value.DeviceFamily, unknown.Value.IsConfigurable));
    }

    [Fact]
    public async Task DeviceInfoIsValidatedAgainstTheExpectedImei()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        var info = await rig.Executor.Generic.ValidateDeviceInfoAsync(Rig.Imei, None);

        Assert.Equal(("FT3000AA", "1.1.0", 1), (info.HwVersion, info.FirmwareVersion.ToString(), info.SpecId));
        // Any IMEI other than the connected device's throws, and the exception maps to the
        // InvalidImei update result.
        var wrong = await Assert.ThrowsAsync<ValidateVersionException>(() => rig.Executor.Generic.ValidateDeviceInfoAsync("350000000000002", None));
        Assert.Equal(FirmwareUpdateResultType.InvalidImei, FirmwareUpdateResult.ConvertFromValidateVersionException(wrong).Type);
    }

    [Fact]
    public async Task TextCommandReachesTheDeviceAndItsTextIsPublishedToTheTerminal()
    {
        await using var rig = new Rig();
        // Without a connection the text command fails before anything is sent.
        Assert.True((await rig.Service.SendTextCommandToDeviceAsync("getver", None)).IsFailure);
        await rig.ConnectAsync();

        Assert.True((await rig.Service.SendTextCommandToDeviceAsync("getver", None)).IsSuccess);

        // args[1] is the messages argument of SendPortMessagesForGroupAsync(portName, messages);
        // the sent command is echoed with a "> " prefix.
        var args = await rig.Events.WaitFor(nameof(Messaging.ITerminalHubPublisher.SendPortMessagesForGroupAsync));
        Assert.Contains(((IEnumerable<TerminalMessage>)args[1]!), m => m.Message.StartsWith("> getver"));
    }

    [Fact]
    public async Task WriteStoresAndSavesParametersAndReportsTheOnesTheDeviceRefuses()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        var stored = await rig.Executor.Configuration.StoreConfigurationAsync(
            [Parameter(1000, "120", ParameterType.UInt16), Parameter(1003, "apn.example", ParameterType.String)], None);
        // 1003 holds a string; sending it as a Byte is refused, and the error names the parameter
        // id.
        var refused = await rig.Executor.Configuration.StoreConfigurationAsync([Parameter(1003, "5", ParameterType.Byte)], None);
        var read = await rig.Executor.Configuration.ReadConfigurationAsyncCommand(None);

        Assert.True(stored.IsSuccess, stored.Error);
        Assert.Contains("1003", refused.Error);
        // Checked against the simulated device's own state, not just the returned result.
        Assert.Equal(("120", "apn.example"), (rig.Current.ParameterResponses["1000"], rig.Current.ParameterResponses["1003"]));
        Assert.Equal(9, read.Value.Count);
    }

    [Fact]
    public async Task ResetRestoresTheDefaultsAndClosesTheSession()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();
        await rig.Executor.Configuration.StoreConfigurationAsync([Parameter(1000, "120", ParameterType.UInt16)], None);

        // Reset also ends the session, so the check below has to connect again.
        Assert.True((await rig.Service.ResetConfigurationAsync(None)).IsSuccess);

        Assert.False(rig.Current.Connected);
        var parameters = await rig.Service.ConnectAsync(Rig.Port, ConnectionType.COMPort, None);
        // After the reset, 1000 is back at its default of 60 rather than the 120 stored earlier.
        Assert.Equal("60", parameters.Value.Single(p => p.Key == "1000").Value);
    }

    [Fact]
    public async Task DialogWithoutAnAnswerTimesOut()
    {
        await using var rig = new Rig();
        await rig.ConnectAsync();

        // No reply ever arrives, so only the dialog's own timeout can end the wait.
        var result = await rig.Executor.ProcessDialog(new UnansweredDialog(), None);

        Assert.Equal(ErrorType.Timeout, result.ErrorType);
    }

    private static Base.Device.PortChangedEventArgs Arrived(string port) =>
        new(port, ConnectionType.COMPort, new Base.Device.DiscoveredDevice(port) { DebugPortAddress = port + "-debug" });

    private static ParameterObjectWithType Parameter(int id, string value, ParameterType type) =>
        new() { Id = id, Value = value, ParameterType = type };

    /// <summary>
    /// A request the device cannot read, so no answer comes.
    /// </summary>
    private sealed class UnansweredDialog : BrirenexDialogBase
    {
        /// <summary>
        /// Kept short so the timeout test takes about 0.3 s.
        /// </summary>
        public override int TimeoutMs => 300;

        public override byte[] CreateRequest() => [0xFF];

        /// <summary>
        /// Reached only when a reply arrives, which never happens for this request.
        /// </summary>
        protected override void HandleResult(RootResponse data) => IsReceiveCompleted = true;
    }
}
