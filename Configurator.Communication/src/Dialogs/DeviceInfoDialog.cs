/*
 * Reads device information over the unframed text channel rather than protobuf. The ASCII request
 * goes out, the raw reply bytes are stored when they arrive, and GetDeviceInfo parses them
 * afterwards. GetDeviceInfo must therefore be called only after the dialog has finished. It fails
 * when nothing was received, when the text does not match, or when the parsed hardware is not an
 * FT-type device.
 */
using Configurator.Communication.Brirenex;
using Configurator.Device;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

using Microsoft.Extensions.Logging;

using System.Text;
using System.Text.RegularExpressions;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Dialogs;

public partial class DeviceInfoDialog : BrirenexDialogBase
{
    private byte[]? _deviceResponse;
    private const string Request = "BRIRENEX :cfg_info:?\n";

    public override DialogType DialogType => DialogType.Text;

    public override int TimeoutMs => 5000;

    /// <summary>
    /// Text channel, so replies arrive as raw bytes through the byte[] overload.
    /// </summary>
    public override byte BrirenexChannel => BrirenexProtocolHandler.UnframedTextChannel;

    protected override void HandleResult(byte[] data)
    {
        _deviceResponse = data;
        IsReceiveCompleted = true;
    }

    protected override void HandleResult(RootResponse data)
    {
        // Protobuf replies are not expected on the text channel.
        throw new NotSupportedException("This is text dialog");
    }

    public override byte[] CreateRequest()
    {
        Log.LogDebug("Channel {channel} request #{requestId}==>{message}", BrirenexChannel, RequestId, Request);
        return Encoding.ASCII.GetBytes(Request);
    }

    public Result<DeviceInfo> GetDeviceInfo()
    {
        if (_deviceResponse is null)
        {
            return Result.Fail<DeviceInfo>("No response received");
        }

        // ASCII decoding; bytes outside 0–127 become '?'.
        var decodedResponse = Encoding.ASCII.GetString(_deviceResponse);
        var responseMatch = GetBrirenexInfoRegex().Match(decodedResponse);
        if (!responseMatch.Success)
        {
            return Result.Fail<DeviceInfo>("Invalid response received");
        }

        // example ":cfg_info:? FWu9CP AA00 01162A|3.07.07_r20993 4f057|5.8.6 BLE5|1.5.19|Fri Feb 09 11:43:09 2024@1707519789"
        // :cfg_info:? FWu8BP AA00 007068|3.07.00 012bb|5.7.1 92ef4|5.7.1+1

        var infoPayload = responseMatch.Groups["info"].ToString();
        // Even a successful parse is rejected unless the hardware version is FT-type.
        var result = BrirenexInfoResponse.TryGetDeviceInformationFromResponsePayload(infoPayload);
        if (result.HasValue && result.Value.HwVersion.IsFtTypeDevice())
        {
            return Result.Ok(result.Value);
        }

        return Result.Fail<DeviceInfo>("Received device response not parsed");
    }

    /// <summary>
    /// Captures everything after ":cfg_info:? " up to the first newline, because '.' does not match
    /// '\n'.
    /// </summary>
    [GeneratedRegex(@":cfg_info:\? (?<info>.*)", RegexOptions.Compiled)]
    private static partial Regex GetBrirenexInfoRegex();
}
