using System.Globalization;
using Configurator.Device;
using Configurator.Shared.Web;
using Semver;

namespace Configurator.Communication.Brirenex;

/// <summary>
/// Reads the payload of the text reply to the raw cfg_info request, the part after ":cfg_info:? ".
/// Its fields are separated by '|'; the first two are read, the others (versions of further MCUs,
/// build time) are not:
/// 1. the hardware version, the specification id as hex, a configuration checksum as hex (not read)
///    and the IMEI, separated by spaces, e.g. "FTC9CP AA00 01162A 350000000000001";
/// 2. the firmware version, optionally with "_" and its revision, then the build hash and, from a
///    device that takes minified firmware images, the word "minified", e.g.
///    "3.07.07_r20993 4f057 minified" (version 3.7.7, revision r20993).
/// A reply without the IMEI parses with no IMEI. Every device that sends this reply takes the
/// configuration key requests, so the keyword is supported.
/// </summary>
public static class BrirenexInfoResponse
{
    public static Maybe<DeviceInfo> TryGetDeviceInformationFromResponsePayload(string payload)
    {
        var fields = payload.Trim().Split('|');
        var device = fields[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (fields.Length < 2 || device.Length < 2 ||
            !int.TryParse(device[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var specId))
        {
            return default;
        }

        var firmware = fields[1].Trim().Split(' ')[0].Split('_', 2);
        if (!SemVersion.TryParse(firmware[0], SemVersionStyles.AllowLeadingZeros, out var firmwareVersion))
        {
            return default;
        }

        return new DeviceInfo
        {
            HwVersion = device[0],
            SpecId = specId,
            Imei = device.Length > 3 ? device[3] : null,
            FirmwareVersion = firmwareVersion,
            FirmwareRevision = firmware.Length > 1 ? firmware[1] : null,
            KeywordSupported = true,
            SupportXimMinification = fields[1].Trim().Split(' ').Skip(2).Contains("minified"),
        };
    }
}
