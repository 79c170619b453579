/*
 * Builds one firmware bundle update step from a bundle item and the device's current identity. The
 * step pairs the target microcontroller and file kind with the item's file name, the device's
 * current firmware version and the item's version. The target comes from the item's sub type when
 * one is set. Otherwise it comes from the item's type and, for device tree and external firmware,
 * from substrings of the app id. Any value with no mapping throws NotSupportedException.
 */
using Configurator.Shared.Web.FirmwareBundleUpdate;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Helpers;

internal static class FirmwareBundleUpdateStepHelper
{
    public static FirmwareBundleUpdateStep Create(
        FirmwareBundleItem file,
        DfuIdentity currentVersion)
    {
        return new FirmwareBundleUpdateStep(
            GetMcuType(file),
            GetFileType(file),
            file.Filename,
            currentVersion.FwVersion,
            file.Version);
    }

    /// <summary>
    /// A set sub type takes precedence over type and app id, so an ExtFw item with sub type BleMcu
    /// maps to BleMcu whatever its app id holds.
    /// </summary>
    private static McuType GetMcuType(FirmwareBundleItem file)
    {
        if (file.SubType is not null)
        {
            return file.SubType switch
            {
                FirmwareBundleItemSubType.HostMcu => McuType.TappMcu,
                FirmwareBundleItemSubType.BleMcu => McuType.BleMcu,
                FirmwareBundleItemSubType.CanMcu => McuType.CanMcu,
                _ => throw new NotSupportedException($"Firmware sub type {file.SubType} is not supported"),
            };
        }
        
        return file.Type switch
        {
            FirmwareBundleItemType.MainFw => McuType.TappMcu,
            FirmwareBundleItemType.Dtb or FirmwareBundleItemType.ExtFw => file.Id.AppId switch
            {
                string appId when appId.Contains("tapp5g") => McuType.TappMcu,
                string appId when appId.Contains("bleapp") => McuType.BleMcu,
                string appId when appId.Contains("canapp") => McuType.CanMcu,
                _ => throw new NotSupportedException($"Firmware type {file.Type} with {file.Id.AppId} app id is not supported"),
            },
            _ => throw new NotSupportedException($"Firmware type {file.Type} is not supported"),
        };
    }

    /// <summary>
    /// Only the type is consulted here, not the sub type; main and external firmware are both plain
    /// binaries.
    /// </summary>
    private static BundleFileType GetFileType(FirmwareBundleItem file)
    {
        return file.Type switch
        {
            FirmwareBundleItemType.MainFw => BundleFileType.Binary,
            FirmwareBundleItemType.Dtb => BundleFileType.DeviceTreeBlob,
            FirmwareBundleItemType.ExtFw => BundleFileType.Binary,
            _ => throw new NotSupportedException($"Firmware type {file.Type} is not supported"),
        };
    }
}
